// Written for the typed DataSets: the address book's tables, keyed and related by their id
// columns. Their columns come from the table-valued parameter columns of the entity values
// classes (the database's column order, which the uploader aligns to); see TypedTableColumns.
using System;
using System.Data;
using DorriVia.Data.EntityValues;

namespace DorriVia.TypedDataSets {

    /// <summary>
    /// The schema of an address book database, as the import and export of its tables use it.
    /// </summary>
    [Serializable]
    public partial class AddressBookDB : DataSet {
        /// <summary>
        /// Typed references to the six tables in base.Tables; InitClass sets them when the DataSet
        /// is built, and InitVars re-reads them by table name after a clone or a removal, so any of
        /// them can later be null.
        /// </summary>
        private AddressDataTable tableAddress;
        private RegionDataTable tableRegion;
        private TradeDataTable tableTrade;
        private CompanyDataTable tableCompany;
        private CompanyTradeDataTable tableCompanyTrade;
        private PersonDataTable tablePerson;
        /// <summary>
        /// Builds the whole schema between BeginInit and EndInit: InitClass adds the six tables and
        /// nine relations. The schema handler is attached only after that, so the adds made during
        /// construction never reach SchemaChanged.
        /// </summary>
        public AddressBookDB() {
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            // One handler watches both the table and the relation collections; it acts only on
            // removals.
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        /// <summary>
        /// These properties return the cached fields rather than looking the tables up, so they
        /// reflect the last InitClass or InitVars run; once a table is removed from Tables, its
        /// property returns null.
        /// </summary>
        public AddressDataTable Address { get { return this.tableAddress; } }
        public RegionDataTable Region { get { return this.tableRegion; } }
        public TradeDataTable Trade { get { return this.tableTrade; } }
        public CompanyDataTable Company { get { return this.tableCompany; } }
        public CompanyTradeDataTable CompanyTrade { get { return this.tableCompanyTrade; } }
        public PersonDataTable Person { get { return this.tablePerson; } }
        /// <summary>
        /// base.Clone returns a new AddressBookDB with the same schema and no rows. InitVars then
        /// makes the clone's fields refer to the tables actually held in the clone's own Tables
        /// collection, found by name.
        /// </summary>
        public override DataSet Clone() {
            AddressBookDB cln = (AddressBookDB)base.Clone();
            cln.InitVars();
            return cln;
        }
        /// <summary>
        /// Looks each table up by its TableName. The indexer returns null for a table that isn't
        /// present, and the ?. then skips that table's column refresh, so a missing table leaves
        /// its field null instead of throwing.
        /// </summary>
        internal void InitVars() {
            this.tableAddress = (AddressDataTable)base.Tables["Address"];
            this.tableAddress?.InitVars();
            this.tableRegion = (RegionDataTable)base.Tables["Region"];
            this.tableRegion?.InitVars();
            this.tableTrade = (TradeDataTable)base.Tables["Trade"];
            this.tableTrade?.InitVars();
            this.tableCompany = (CompanyDataTable)base.Tables["Company"];
            this.tableCompany?.InitVars();
            this.tableCompanyTrade = (CompanyTradeDataTable)base.Tables["CompanyTrade"];
            this.tableCompanyTrade?.InitVars();
            this.tablePerson = (PersonDataTable)base.Tables["Person"];
            this.tablePerson?.InitVars();
        }
        /// <summary>
        /// EnforceConstraints true makes row changes be checked against the constraints the tables
        /// hold; the relations below add none of their own.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "AddressBookDB";
            this.EnforceConstraints = true;
            // All tables are added before any relation, because a relation's parent and child
            // columns must belong to tables already in this DataSet.
            this.tableAddress = new AddressDataTable();
            base.Tables.Add(this.tableAddress);
            this.tableRegion = new RegionDataTable();
            base.Tables.Add(this.tableRegion);
            this.tableTrade = new TradeDataTable();
            base.Tables.Add(this.tableTrade);
            this.tableCompany = new CompanyDataTable();
            base.Tables.Add(this.tableCompany);
            this.tableCompanyTrade = new CompanyTradeDataTable();
            base.Tables.Add(this.tableCompanyTrade);
            this.tablePerson = new PersonDataTable();
            base.Tables.Add(this.tablePerson);
            // Every relation passes false for createConstraints, so no ForeignKeyConstraint is
            // made. A child row whose id matches no parent row is still accepted, and the relation
            // serves only navigation such as GetChildRows and GetParentRow. Parent and child
            // columns must share a DataType, or the constructor throws.
            this.Relations.Add(new DataRelation("FK_Company_RegionId", this.tableRegion.RegionIdColumn, this.tableCompany.RegionIdColumn, false));
            // Company refers to Address four times, once per address role. Each role needs its own
            // relation and unique name, and all four use AddressIdColumn as the parent.
            this.Relations.Add(new DataRelation("FK_Company_ShippingAddressId", this.tableAddress.AddressIdColumn, this.tableCompany.ShippingAddressIdColumn, false));
            this.Relations.Add(new DataRelation("FK_Company_RemittanceAddressId", this.tableAddress.AddressIdColumn, this.tableCompany.RemittanceAddressIdColumn, false));
            this.Relations.Add(new DataRelation("FK_Company_StreetAddressId", this.tableAddress.AddressIdColumn, this.tableCompany.StreetAddressIdColumn, false));
            this.Relations.Add(new DataRelation("FK_Company_OtherAddressId", this.tableAddress.AddressIdColumn, this.tableCompany.OtherAddressIdColumn, false));
            // CompanyTrade pairs companies with trades: each of its rows points at one Company row
            // and one Trade row.
            this.Relations.Add(new DataRelation("FK_CompanyTrade_CompanyId", this.tableCompany.CompanyIdColumn, this.tableCompanyTrade.CompanyIdColumn, false));
            this.Relations.Add(new DataRelation("FK_CompanyTrade_TradeId", this.tableTrade.TradeIdColumn, this.tableCompanyTrade.TradeIdColumn, false));
            // Person rows refer to both Company and Address. Relation names must be unique within
            // Relations, or Add throws.
            this.Relations.Add(new DataRelation("FK_Person_CompanyId", this.tableCompany.CompanyIdColumn, this.tablePerson.CompanyIdColumn, false));
            this.Relations.Add(new DataRelation("FK_Person_PersonAddressId", this.tableAddress.AddressIdColumn, this.tablePerson.PersonAddressIdColumn, false));
        }
        /// <summary>
        /// After a table or a relation is removed, InitVars re-resolves the fields, so a removed
        /// table's field becomes null and no longer points at a table outside the set. Additions
        /// leave the fields as they are.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if (e.Action == System.ComponentModel.CollectionChangeAction.Remove) {
                this.InitVars();
            }
        }
        public partial class AddressDataTable : TypedTableBase<AddressRow> {
            /// <summary>
            /// Cached by InitVars; it is null if AddressValues' column list has no column named
            /// AddressId.
            /// </summary>
            private DataColumn columnAddressId;
            /// <summary>
            /// TableName is set before InitClass, because AddressBookDB.InitVars and the Tables
            /// indexer find the table by this exact name.
            /// </summary>
            public AddressDataTable() { this.TableName = "Address"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn AddressIdColumn { get { return this.columnAddressId; } }
            /// <summary>
            /// Called from InitClass and from AddressBookDB.InitVars. Reading by name refreshes the
            /// field to whatever column the table holds now.
            /// </summary>
            internal void InitVars() {
                this.columnAddressId = base.Columns["AddressId"];
            }
            /// <summary>
            /// The order matters: the columns must exist before SetKey names one, and InitVars must
            /// run last, or the field stays null.
            /// </summary>
            private void InitClass() {
                TypedTableColumns.Add(this, AddressValues.AddressBookDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "AddressId");
                this.InitVars();
            }
            /// <summary>
            /// DataTable calls this for every row it creates, so NewRow and loaded data yield
            /// AddressRow objects. GetRowType must name the same type.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddressRow(builder); }
            protected override Type GetRowType() { return typeof(AddressRow); }
        }
        public partial class AddressRow : DataRow { internal AddressRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RegionDataTable : TypedTableBase<RegionRow> {
            /// <summary>
            /// Parent column for Company's RegionId relation.
            /// </summary>
            private DataColumn columnRegionId;
            public RegionDataTable() { this.TableName = "Region"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn RegionIdColumn { get { return this.columnRegionId; } }
            internal void InitVars() {
                this.columnRegionId = base.Columns["RegionId"];
            }
            private void InitClass() {
                // RegionId is named as the key here and is also the parent side of
                // FK_Company_RegionId, so both rely on the same column name.
                TypedTableColumns.Add(this, RegionValues.AddressBookDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "RegionId");
                // Runs after the columns and the key are in place, so the field refers to a column
                // that already exists.
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RegionRow(builder); }
            protected override Type GetRowType() { return typeof(RegionRow); }
        }
        public partial class RegionRow : DataRow { internal RegionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class TradeDataTable : TypedTableBase<TradeRow> {
            /// <summary>
            /// Parent column for CompanyTrade's TradeId relation.
            /// </summary>
            private DataColumn columnTradeId;
            public TradeDataTable() { this.TableName = "Trade"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn TradeIdColumn { get { return this.columnTradeId; } }
            internal void InitVars() {
                this.columnTradeId = base.Columns["TradeId"];
            }
            private void InitClass() {
                // Columns come from TradeValues, keyed by TradeId; a Trade row can be the parent
                // of many CompanyTrade rows.
                TypedTableColumns.Add(this, TradeValues.AddressBookDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "TradeId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TradeRow(builder); }
            protected override Type GetRowType() { return typeof(TradeRow); }
        }
        public partial class TradeRow : DataRow { internal TradeRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CompanyDataTable : TypedTableBase<CompanyRow> {
            /// <summary>
            /// Company holds its own key and five reference columns. Each reference column is the
            /// child side of one relation, and CompanyId is also a parent for CompanyTrade and
            /// Person.
            /// </summary>
            private DataColumn columnCompanyId, columnRegionId, columnShippingAddressId, columnRemittanceAddressId,
                    columnStreetAddressId, columnOtherAddressId;
            public CompanyDataTable() { this.TableName = "Company"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn CompanyIdColumn { get { return this.columnCompanyId; } }
            public DataColumn RegionIdColumn { get { return this.columnRegionId; } }
            public DataColumn ShippingAddressIdColumn { get { return this.columnShippingAddressId; } }
            public DataColumn RemittanceAddressIdColumn { get { return this.columnRemittanceAddressId; } }
            public DataColumn StreetAddressIdColumn { get { return this.columnStreetAddressId; } }
            public DataColumn OtherAddressIdColumn { get { return this.columnOtherAddressId; } }
            /// <summary>
            /// Each column named here must exist in CompanyValues' column list. A missing one
            /// leaves its field null, and adding the matching relation in AddressBookDB.InitClass
            /// then fails.
            /// </summary>
            internal void InitVars() {
                this.columnCompanyId = base.Columns["CompanyId"];
                this.columnRegionId = base.Columns["RegionId"];
                this.columnShippingAddressId = base.Columns["ShippingAddressId"];
                this.columnRemittanceAddressId = base.Columns["RemittanceAddressId"];
                this.columnStreetAddressId = base.Columns["StreetAddressId"];
                this.columnOtherAddressId = base.Columns["OtherAddressId"];
            }
            private void InitClass() {
                // CompanyId is the key; the address and region columns are only referenced through
                // relations that add no constraints.
                TypedTableColumns.Add(this, CompanyValues.AddressBookDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "CompanyId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CompanyRow(builder); }
            protected override Type GetRowType() { return typeof(CompanyRow); }
        }
        public partial class CompanyRow : DataRow { internal CompanyRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CompanyTradeDataTable : TypedTableBase<CompanyTradeRow> {
            /// <summary>
            /// CompanyTradeId is this table's own key; CompanyId and TradeId are the child columns
            /// of two relations.
            /// </summary>
            private DataColumn columnCompanyTradeId, columnCompanyId, columnTradeId;
            public CompanyTradeDataTable() { this.TableName = "CompanyTrade"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn CompanyTradeIdColumn { get { return this.columnCompanyTradeId; } }
            public DataColumn CompanyIdColumn { get { return this.columnCompanyId; } }
            public DataColumn TradeIdColumn { get { return this.columnTradeId; } }
            internal void InitVars() {
                this.columnCompanyTradeId = base.Columns["CompanyTradeId"];
                this.columnCompanyId = base.Columns["CompanyId"];
                this.columnTradeId = base.Columns["TradeId"];
            }
            private void InitClass() {
                // Because CompanyTradeId is the key, the same company and trade pair can appear in
                // more than one row unless those rows differ in CompanyTradeId.
                TypedTableColumns.Add(this, CompanyTradeValues.AddressBookDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "CompanyTradeId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CompanyTradeRow(builder); }
            protected override Type GetRowType() { return typeof(CompanyTradeRow); }
        }
        public partial class CompanyTradeRow : DataRow { internal CompanyTradeRow(DataRowBuilder rb) : base(rb) { } }
        public partial class PersonDataTable : TypedTableBase<PersonRow> {
            /// <summary>
            /// PersonId is the key; CompanyId and PersonAddressId are child columns, linking each
            /// person to a company and to an address.
            /// </summary>
            private DataColumn columnPersonId, columnCompanyId, columnPersonAddressId;
            public PersonDataTable() { this.TableName = "Person"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn PersonIdColumn { get { return this.columnPersonId; } }
            public DataColumn CompanyIdColumn { get { return this.columnCompanyId; } }
            public DataColumn PersonAddressIdColumn { get { return this.columnPersonAddressId; } }
            internal void InitVars() {
                this.columnPersonId = base.Columns["PersonId"];
                this.columnCompanyId = base.Columns["CompanyId"];
                this.columnPersonAddressId = base.Columns["PersonAddressId"];
            }
            private void InitClass() {
                // Columns come from PersonValues and must include PersonAddressId, which
                // FK_Person_PersonAddressId needs.
                TypedTableColumns.Add(this, PersonValues.AddressBookDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "PersonId");
                this.InitVars();
            }
            /// <summary>
            /// New rows are PersonRow objects, matching GetRowType below.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PersonRow(builder); }
            protected override Type GetRowType() { return typeof(PersonRow); }
        }
        public partial class PersonRow : DataRow { internal PersonRow(DataRowBuilder rb) : base(rb) { } }
    }
}
