// Written for the typed DataSets: the nested tables that the DataSet's fields, InitClass and
// InitVars name. Their columns come from the table-valued parameter columns of the entity values
// classes (the database's column order, which the uploader aligns to); see TypedTableColumns.
using System;
using System.Data;
using DorriVia.Data.EntityValues;

namespace DorriVia.TypedDataSets {

    public partial class StandardDB {
        /// <summary>
        /// Each field holds one nested typed table and backs the same-named read-only property
        /// further down. The fields do not create tables themselves; they only hold references, so
        /// they stay valid only while InitVars is rerun whenever the Tables collection changes in a
        /// way that could leave them pointing at tables this DataSet no longer holds.
        /// </summary>
        private _BuildInfoDataTable table_BuildInfo;
        private XmlStorageDataTable tableXmlStorage;
        private _ConstructDataTable table_Construct;
        private _CrewCalcDataTable table_CrewCalc;
        private _GeneralSettingsDataTable table_GeneralSettings;
        private _UserFieldNamesDataTable table_UserFieldNames;
        private AddonDataTable tableAddon;
        private AddonBasisDataTable tableAddonBasis;
        private AddonBondDataTable tableAddonBond;
        private AssemblyDataTable tableAssembly;
        private AssemblyAttachmentDataTable tableAssemblyAttachment;
        private AssemblyDetailDataTable tableAssemblyDetail;
        private CityCostIndexDataTable tableCityCostIndex;
        private CityCostIndexDetailDataTable tableCityCostIndexDetail;
        private CrewDataTable tableCrew;
        private CrewDetailDataTable tableCrewDetail;
        private CrewResourceDataTable tableCrewResource;
        private DataImportLogDataTable tableDataImportLog;
        private FormattedFieldDataTable tableFormattedField;
        private FormattedFieldListItemDataTable tableFormattedFieldListItem;
        private FormulaDataTable tableFormula;
        private FormulaTableDataTable tableFormulaTable;
        private ItemDataTable tableItem;
        private ItemAttachmentDataTable tableItemAttachment;
        private ItemTableDataTable tableItemTable;
        private ItemTableDetailDataTable tableItemTableDetail;
        private MaterialClassDataTable tableMaterialClass;
        private ModelDataTable tableModel;
        private ModelAttachmentDataTable tableModelAttachment;
        private ModelFieldDataTable tableModelField;
        private ModelFormulaDataTable tableModelFormula;
        private ModelLineDataTable tableModelLine;
        private ModelLineImageDataTable tableModelLineImage;
        private ModelListItemDataTable tableModelListItem;
        private ModelVariableDataTable tableModelVariable;
        private PhaseDataTable tablePhase;
        private RateTableDataTable tableRateTable;
        private RateTableColumnHeadingDataTable tableRateTableColumnHeading;
        private RateTableDetailDataTable tableRateTableDetail;
        private SpreadsheetSequenceDataTable tableSpreadsheetSequence;
        private StandardDBItemSequenceDataTable tableStandardDBItemSequence;
        private SubcategoryDataTable tableSubcategory;
        private TotalsPageTemplateDataTable tableTotalsPageTemplate;
        private TotalsPageTemplateDetailDataTable tableTotalsPageTemplateDetail;
        private UnitDataTable tableUnit;
        private VariableDataTable tableVariable;
        private WbsDefinitionDataTable tableWbsDefinition;
        private WbsValueDataTable tableWbsValue;
        /// <summary>
        /// The relation fields are named after foreign keys in the form child table, then column or
        /// parent, so FK_Item_Crew joins Item to Crew and FK_AddonBasis_Addon_ChildAddonNumber
        /// joins AddonBasis to Addon through ChildAddonNumber. They are declared together, and the
        /// column properties exposed by each nested table line up by name with the columns these
        /// relations mention.
        /// </summary>
        private DataRelation relationFK__CrewCalc_EqpRateTable, relationFK__CrewCalc_LabRateTable, relationFK__GeneralSettings_LastSpreadsheetSequenceId, relationFK__GeneralSettings_TotalsPageTemplateId, relationFK_Addon_SubcategoryId_Subcategory, relationFK_AddonBasis_Addon_ChildAddonNumber, relationFK_AddonBasis_Addon_ParentAddonNumber, relationFK_AddonBond_ItemId, relationFK_Assembly_ProdRateUnitName, relationFK_Assembly_Unit, relationFK_AssemblyAttachment_Assembly, relationFK_AssemblyDetail_Assembly, relationFK_AssemblyDetail_Item, relationFK_AssemblyDetail_PhaseCode, relationFK_AssemblyDetail_Unit, relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId, relationFK_CrewDetail_Crew, relationFK_CrewDetail_CrewResource, relationFK_FormattedFieldListItem_AlternateStatusId, relationFK_Formula_Unit, relationFK_Item_BomClass, relationFK_Item_Crew, relationFK_Item_EqpOrderUnitName_Unit, relationFK_Item_EqpSubcategoryId_Subcategory, relationFK_Item_Formula, relationFK_Item_GroupPhase, relationFK_Item_LabOrderUnitName_Unit, relationFK_Item_LabSubcategoryId_Subcategory, relationFK_Item_MatOrderUnitName_Unit, relationFK_Item_MatSubcategoryId_Subcategory, relationFK_Item_OthOrderUnitName_Unit, relationFK_Item_OthSubcategoryId_Subcategory, relationFK_Item_PhaseCode, relationFK_Item_SubOrderUnitName_Unit, relationFK_Item_SubSubcategoryId_Subcategory, relationFK_Item_Unit, relationFK_ItemAttachment_Item, relationFK_ItemTableDetail_Item, relationFK_ItemTableDetail_ItemTable, relationFK_ModelAttachment_Model, relationFK_ModelField_Model, relationFK_ModelField_ModelLine, relationFK_ModelFormula_Model, relationFK_ModelLine_AssemblyName, relationFK_ModelLine_Model, relationFK_ModelLine_ModelLineImage, relationFK_ModelLine_PhaseCode_ItemCode, relationFK_ModelListItem_Model, relationFK_ModelListItem_ModelLine, relationFK_ModelVariable_Model, relationFK_ModelVariable_ModelLine, relationFK_Phase_Unit, relationFK_RateTableColumnHeading_RateTable, relationFK_RateTableDetail_RateTable, relationFK_RateTableDetail_ResourceName, relationFK_RateTableDetail_Unit, relationFK_Subcategory_Unit, relationFK_TemplateDetail_RowAddonNumber, relationFK_TemplateDetail_Template, relationFK_Variable_Assembly, relationFK_Variable_Unit, relationFK_WbsDefinition_Unit, relationFK_WbsValue_Unit;
        /// <summary>
        /// The constructor builds the whole schema inside BeginInit and EndInit, so the tables and
        /// relations are set up as one initialization. The SchemaChanged handler is attached only
        /// after InitClass has run. As a result, adding the initial tables and relations never
        /// calls it, and only later changes to the collections reach InitVars.
        /// </summary>
        public StandardDB() {
            this.BeginInit();
            this.InitClass();
            // One delegate instance is shared by both collections, so a change to either the table
            // list or the relation list goes through the same SchemaChanged method.
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            // EndInit closes the initialization opened by BeginInit. Code that reads the typed
            // properties should do so only after the constructor returns, when the schema is
            // complete.
            this.EndInit();
        }
        /// <summary>
        /// DataSet.Clone copies the schema without the data and returns an instance of the runtime
        /// type, which makes the cast to StandardDB hold. The clone's typed fields must then be
        /// pointed at the tables inside the clone's own Tables collection. Without the InitVars
        /// call, properties such as Item or Unit on the clone would not be bound to the clone's own
        /// tables.
        /// </summary>
        public override DataSet Clone() {
            StandardDB cln = (StandardDB)base.Clone();
            // InitVars runs after base.Clone has finished copying. By then every table the fields
            // look up already exists in the clone's collection.
            cln.InitVars();
            return cln;
        }
        /// <summary>
        /// This parameterless overload forwards to InitVars(bool) with true. It is the single entry
        /// point used by Clone and by SchemaChanged to re-read the table and relation fields from
        /// the current collections.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }
        /// <summary>
        /// SchemaChanged rebinds the cached fields after a collection change, so the typed
        /// properties do not keep returning a table or relation that has left this DataSet. For
        /// example, removing the Unit table from Tables raises CollectionChanged with Remove, and
        /// InitVars then re-reads every field from the updated collections.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            // Only Remove triggers a rebind. Add and Refresh actions leave the fields untouched,
            // so a table added later under an existing name is not picked up by the typed property
            // until something else calls InitVars.
            if (e.Action == System.ComponentModel.CollectionChangeAction.Remove) {
                this.InitVars();
            }
        }
        /// <summary>
        /// Each property returns the cached field as it stands and does no lookup of its own. The
        /// value reflects the last InitClass or InitVars run, not a live search of the Tables
        /// collection.
        /// </summary>
        public _BuildInfoDataTable _BuildInfo { get { return this.table_BuildInfo; } }
        public XmlStorageDataTable XmlStorage { get { return this.tableXmlStorage; } }
        public _ConstructDataTable _Construct { get { return this.table_Construct; } }
        public _CrewCalcDataTable _CrewCalc { get { return this.table_CrewCalc; } }
        public _GeneralSettingsDataTable _GeneralSettings { get { return this.table_GeneralSettings; } }
        public _UserFieldNamesDataTable _UserFieldNames { get { return this.table_UserFieldNames; } }
        public AddonDataTable Addon { get { return this.tableAddon; } }
        public AddonBasisDataTable AddonBasis { get { return this.tableAddonBasis; } }
        public AddonBondDataTable AddonBond { get { return this.tableAddonBond; } }
        public AssemblyDataTable Assembly { get { return this.tableAssembly; } }
        public AssemblyAttachmentDataTable AssemblyAttachment { get { return this.tableAssemblyAttachment; } }
        public AssemblyDetailDataTable AssemblyDetail { get { return this.tableAssemblyDetail; } }
        public CityCostIndexDataTable CityCostIndex { get { return this.tableCityCostIndex; } }
        public CityCostIndexDetailDataTable CityCostIndexDetail { get { return this.tableCityCostIndexDetail; } }
        public CrewDataTable Crew { get { return this.tableCrew; } }
        public CrewDetailDataTable CrewDetail { get { return this.tableCrewDetail; } }
        public CrewResourceDataTable CrewResource { get { return this.tableCrewResource; } }
        public DataImportLogDataTable DataImportLog { get { return this.tableDataImportLog; } }
        public FormattedFieldDataTable FormattedField { get { return this.tableFormattedField; } }
        public FormattedFieldListItemDataTable FormattedFieldListItem { get { return this.tableFormattedFieldListItem; } }
        public FormulaDataTable Formula { get { return this.tableFormula; } }
        public FormulaTableDataTable FormulaTable { get { return this.tableFormulaTable; } }
        public ItemDataTable Item { get { return this.tableItem; } }
        public ItemAttachmentDataTable ItemAttachment { get { return this.tableItemAttachment; } }
        public ItemTableDataTable ItemTable { get { return this.tableItemTable; } }
        public ItemTableDetailDataTable ItemTableDetail { get { return this.tableItemTableDetail; } }
        public MaterialClassDataTable MaterialClass { get { return this.tableMaterialClass; } }
        public ModelDataTable Model { get { return this.tableModel; } }
        public ModelAttachmentDataTable ModelAttachment { get { return this.tableModelAttachment; } }
        public ModelFieldDataTable ModelField { get { return this.tableModelField; } }
        public ModelFormulaDataTable ModelFormula { get { return this.tableModelFormula; } }
        public ModelLineDataTable ModelLine { get { return this.tableModelLine; } }
        public ModelLineImageDataTable ModelLineImage { get { return this.tableModelLineImage; } }
        public ModelListItemDataTable ModelListItem { get { return this.tableModelListItem; } }
        public ModelVariableDataTable ModelVariable { get { return this.tableModelVariable; } }
        public PhaseDataTable Phase { get { return this.tablePhase; } }
        public RateTableDataTable RateTable { get { return this.tableRateTable; } }
        public RateTableColumnHeadingDataTable RateTableColumnHeading { get { return this.tableRateTableColumnHeading; } }
        public RateTableDetailDataTable RateTableDetail { get { return this.tableRateTableDetail; } }
        public SpreadsheetSequenceDataTable SpreadsheetSequence { get { return this.tableSpreadsheetSequence; } }
        public StandardDBItemSequenceDataTable StandardDBItemSequence { get { return this.tableStandardDBItemSequence; } }
        public SubcategoryDataTable Subcategory { get { return this.tableSubcategory; } }
        public TotalsPageTemplateDataTable TotalsPageTemplate { get { return this.tableTotalsPageTemplate; } }
        public TotalsPageTemplateDetailDataTable TotalsPageTemplateDetail { get { return this.tableTotalsPageTemplateDetail; } }
        public UnitDataTable Unit { get { return this.tableUnit; } }
        public VariableDataTable Variable { get { return this.tableVariable; } }
        public WbsDefinitionDataTable WbsDefinition { get { return this.tableWbsDefinition; } }
        public WbsValueDataTable WbsValue { get { return this.tableWbsValue; } }
        public partial class _BuildInfoDataTable : TypedTableBase<_BuildInfoRow> {
            /// <summary>
            /// This table's only column is an integer Id, cached here once InitVars has found it by
            /// name.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// The name is set before InitClass, so the table already carries "_BuildInfo" while
            /// its columns and key are added. BeginInit and EndInit bracket the column and key
            /// setup the same way the DataSet brackets its own schema build. The same order, name
            /// first and then InitClass inside BeginInit and EndInit, is used by every table
            /// constructor in this class.
            /// </summary>
            public _BuildInfoDataTable() { this.TableName = "_BuildInfo"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// The property returns the field filled by InitVars. It stays null until InitVars has
            /// run after the column was added.
            /// </summary>
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// Columns are looked up by name, and DataColumnCollection's string indexer returns
            /// null for a name it does not hold. If the column were missing, this field would
            /// quietly become null instead of throwing, and the failure would surface later
            /// wherever IdColumn is used.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            /// <summary>
            /// The steps have a fixed order: add the columns, name the key column, then cache the
            /// column fields. SetKey names the key by string, so it needs the column to exist
            /// already. InitVars also has to come last, because each lookup made before Add would
            /// return null.
            /// </summary>
            private void InitClass() {
                // Unlike most tables here, this one does not take its columns from an entity
                // values class. It builds a one-element array holding a single Int32 column called
                // Id.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("Id", typeof(int)) }, false);
                // The key is passed by column name. It must match the name given in the column
                // array above exactly, here "Id".
                TypedTableColumns.SetKey(this, "Id");
                // Caching runs only after Add, so base.Columns["Id"] finds the column that was
                // just added.
                this.InitVars();
            }
            /// <summary>
            /// DataTable calls this override whenever it needs a new row. Returning the typed row
            /// class makes NewRow and loaded rows instances of _BuildInfoRow. This matters because
            /// enumerating a TypedTableBase casts each row to that type, and a plain DataRow would
            /// fail that cast.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _BuildInfoRow(builder); }
            /// <summary>
            /// GetRowType reports the same row class that NewRowFromBuilder creates. DataTable
            /// relies on this type when it builds row arrays, so the two overrides must always name
            /// the same class.
            /// </summary>
            protected override Type GetRowType() { return typeof(_BuildInfoRow); }
        }
        public partial class _BuildInfoRow : DataRow { internal _BuildInfoRow(DataRowBuilder rb) : base(rb) { } }
        public partial class XmlStorageDataTable : TypedTableBase<XmlStorageRow> {
            /// <summary>
            /// XmlStorageId is the key column and the only column this table caches. Any other
            /// columns supplied by the values class are still reachable through the base Columns
            /// collection by name.
            /// </summary>
            private DataColumn columnXmlStorageId;
            /// <summary>
            /// The table name "XmlStorage" is set before InitClass and matches the property name on
            /// StandardDB. That lets a lookup in the DataSet's Tables collection by that string
            /// resolve to this table.
            /// </summary>
            public XmlStorageDataTable() { this.TableName = "XmlStorage"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn XmlStorageIdColumn { get { return this.columnXmlStorageId; } }
            internal void InitVars() {
                this.columnXmlStorageId = base.Columns["XmlStorageId"];
            }
            private void InitClass() {
                // The column set comes from XmlStorageValues rather than from a literal array.
                // This table's shape therefore follows whatever that method returns, and the key
                // named on the next line must be one of those columns.
                TypedTableColumns.Add(this, XmlStorageValues.StandardDBCreateTableValuedParameterColumns(), false);
                // If XmlStorageValues ever stopped returning a column named XmlStorageId, this
                // call would be asked to key on a name the table does not have.
                TypedTableColumns.SetKey(this, "XmlStorageId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new XmlStorageRow(builder); }
            protected override Type GetRowType() { return typeof(XmlStorageRow); }
        }
        public partial class XmlStorageRow : DataRow { internal XmlStorageRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _ConstructDataTable : TypedTableBase<_ConstructRow> {
            /// <summary>
            /// Like _BuildInfo, _Construct holds a single integer Id column that is built inline
            /// here, not taken from a values class.
            /// </summary>
            private DataColumn columnId;
            public _ConstructDataTable() { this.TableName = "_Construct"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn IdColumn { get { return this.columnId; } }
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // The inline array is the whole schema. Any further columns would have to be added
                // to this array, because no values class contributes to this table.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("Id", typeof(int)) }, false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _ConstructRow(builder); }
            protected override Type GetRowType() { return typeof(_ConstructRow); }
        }
        public partial class _ConstructRow : DataRow { internal _ConstructRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _CrewCalcDataTable : TypedTableBase<_CrewCalcRow> {
            /// <summary>
            /// Besides the Id key, this table caches two rate table references, one for equipment
            /// and one for labour. Their names match the relationFK__CrewCalc_EqpRateTable and
            /// relationFK__CrewCalc_LabRateTable fields on the DataSet.
            /// </summary>
            private DataColumn columnId, columnEqpRateTableId, columnLabRateTableId;
            public _CrewCalcDataTable() { this.TableName = "_CrewCalc"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EqpRateTableIdColumn { get { return this.columnEqpRateTableId; } }
            public DataColumn LabRateTableIdColumn { get { return this.columnLabRateTableId; } }
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                // The lookup names are the exact strings EqpRateTableId and LabRateTableId. If
                // _CrewCalcValues spelled them differently, these fields would be null without any
                // error being raised.
                this.columnEqpRateTableId = base.Columns["EqpRateTableId"];
                this.columnLabRateTableId = base.Columns["LabRateTableId"];
            }
            private void InitClass() {
                // _CrewCalcValues supplies the columns, and the key is the plain name Id rather
                // than a table-prefixed name such as _CrewCalcId.
                TypedTableColumns.Add(this, _CrewCalcValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _CrewCalcRow(builder); }
            protected override Type GetRowType() { return typeof(_CrewCalcRow); }
        }
        public partial class _CrewCalcRow : DataRow { internal _CrewCalcRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _GeneralSettingsDataTable : TypedTableBase<_GeneralSettingsRow> {
            /// <summary>
            /// Besides Id, this table caches LastSpreadsheetSequenceId and DefaultTotalsTemplateId.
            /// By their names, they pair with the DataSet's
            /// relationFK__GeneralSettings_LastSpreadsheetSequenceId and
            /// relationFK__GeneralSettings_TotalsPageTemplateId fields.
            /// </summary>
            private DataColumn columnId, columnLastSpreadsheetSequenceId, columnDefaultTotalsTemplateId;
            public _GeneralSettingsDataTable() { this.TableName = "_GeneralSettings"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn LastSpreadsheetSequenceIdColumn { get { return this.columnLastSpreadsheetSequenceId; } }
            public DataColumn DefaultTotalsTemplateIdColumn { get { return this.columnDefaultTotalsTemplateId; } }
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                // The lookup strings must match the names returned by _GeneralSettingsValues
                // exactly, including case as DataColumnCollection compares it. A renamed column
                // leaves the matching property null.
                this.columnLastSpreadsheetSequenceId = base.Columns["LastSpreadsheetSequenceId"];
                this.columnDefaultTotalsTemplateId = base.Columns["DefaultTotalsTemplateId"];
            }
            private void InitClass() {
                // This table takes its columns from _GeneralSettingsValues and keys them on Id,
                // following the same pattern as _CrewCalc.
                TypedTableColumns.Add(this, _GeneralSettingsValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _GeneralSettingsRow(builder); }
            protected override Type GetRowType() { return typeof(_GeneralSettingsRow); }
        }
        public partial class _GeneralSettingsRow : DataRow { internal _GeneralSettingsRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _UserFieldNamesDataTable : TypedTableBase<_UserFieldNamesRow> {
            /// <summary>
            /// Only the Id key column is cached. Other columns from _UserFieldNamesValues are left
            /// to lookups by name through Columns.
            /// </summary>
            private DataColumn columnId;
            public _UserFieldNamesDataTable() { this.TableName = "_UserFieldNames"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn IdColumn { get { return this.columnId; } }
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // Unlike _BuildInfo, this underscore-named table gets its columns from a values
                // class. The underscore prefix alone therefore does not show where a table's
                // columns come from.
                TypedTableColumns.Add(this, _UserFieldNamesValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _UserFieldNamesRow(builder); }
            protected override Type GetRowType() { return typeof(_UserFieldNamesRow); }
        }
        public partial class _UserFieldNamesRow : DataRow { internal _UserFieldNamesRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AddonDataTable : TypedTableBase<AddonRow> {
            /// <summary>
            /// Addon caches three columns: its AddonId key, the SubcategoryId that points toward
            /// Subcategory, and AddonNumber. AddonNumber is the column named by the AddonBasis
            /// relations for both the child and the parent side.
            /// </summary>
            private DataColumn columnAddonId, columnSubcategoryId, columnAddonNumber;
            public AddonDataTable() { this.TableName = "Addon"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn AddonIdColumn { get { return this.columnAddonId; } }
            public DataColumn SubcategoryIdColumn { get { return this.columnSubcategoryId; } }
            public DataColumn AddonNumberColumn { get { return this.columnAddonNumber; } }
            internal void InitVars() {
                this.columnAddonId = base.Columns["AddonId"];
                this.columnSubcategoryId = base.Columns["SubcategoryId"];
                this.columnAddonNumber = base.Columns["AddonNumber"];
            }
            private void InitClass() {
                // The columns come from StandardDBAddonValues, a differently named class from the
                // plain <Table>Values classes most other tables here use. A change to Addon's
                // columns has to be made in that class.
                TypedTableColumns.Add(this, StandardDBAddonValues.StandardDBCreateTableValuedParameterColumns(), false);
                // The key is AddonId, not AddonNumber. So AddonNumber carries no key set by this
                // InitClass, even though other tables refer to it.
                TypedTableColumns.SetKey(this, "AddonId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddonRow(builder); }
            protected override Type GetRowType() { return typeof(AddonRow); }
        }
        public partial class AddonRow : DataRow { internal AddonRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AddonBasisDataTable : TypedTableBase<AddonBasisRow> {
            /// <summary>
            /// AddonBasis caches its key plus two addon numbers. ChildAddonNumber and
            /// ParentAddonNumber both refer to Addon's AddonNumber, as the relation names
            /// FK_AddonBasis_Addon_ChildAddonNumber and FK_AddonBasis_Addon_ParentAddonNumber show.
            /// </summary>
            private DataColumn columnAddonBasisId, columnChildAddonNumber, columnParentAddonNumber;
            public AddonBasisDataTable() { this.TableName = "AddonBasis"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn AddonBasisIdColumn { get { return this.columnAddonBasisId; } }
            public DataColumn ChildAddonNumberColumn { get { return this.columnChildAddonNumber; } }
            public DataColumn ParentAddonNumberColumn { get { return this.columnParentAddonNumber; } }
            internal void InitVars() {
                this.columnAddonBasisId = base.Columns["AddonBasisId"];
                // Child and parent are looked up separately by name, so swapping the two strings
                // would quietly swap what the two properties return.
                this.columnChildAddonNumber = base.Columns["ChildAddonNumber"];
                this.columnParentAddonNumber = base.Columns["ParentAddonNumber"];
            }
            private void InitClass() {
                TypedTableColumns.Add(this, AddonBasisValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "AddonBasisId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddonBasisRow(builder); }
            protected override Type GetRowType() { return typeof(AddonBasisRow); }
        }
        public partial class AddonBasisRow : DataRow { internal AddonBasisRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AddonBondDataTable : TypedTableBase<AddonBondRow> {
            /// <summary>
            /// AddonBond caches its AddonBondId key and an AddonId column. AddonId is the one
            /// column of this table that can point back at an Addon row.
            /// </summary>
            private DataColumn columnAddonBondId, columnAddonId;
            public AddonBondDataTable() { this.TableName = "AddonBond"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn AddonBondIdColumn { get { return this.columnAddonBondId; } }
            public DataColumn AddonIdColumn { get { return this.columnAddonId; } }
            internal void InitVars() {
                this.columnAddonBondId = base.Columns["AddonBondId"];
                this.columnAddonId = base.Columns["AddonId"];
            }
            private void InitClass() {
                // The columns come from AddonBondValues, and the key named next must be among
                // them.
                TypedTableColumns.Add(this, AddonBondValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "AddonBondId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddonBondRow(builder); }
            protected override Type GetRowType() { return typeof(AddonBondRow); }
        }
        public partial class AddonBondRow : DataRow { internal AddonBondRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AssemblyDataTable : TypedTableBase<AssemblyRow> {
            /// <summary>
            /// Assembly holds two separate unit name columns: ProdRateUnitName and UnitName. They
            /// match the relationFK_Assembly_ProdRateUnitName and relationFK_Assembly_Unit fields,
            /// so one assembly row can name two different units.
            /// </summary>
            private DataColumn columnAssemblyId, columnProdRateUnitName, columnUnitName, columnName;
            public AssemblyDataTable() { this.TableName = "Assembly"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn ProdRateUnitNameColumn { get { return this.columnProdRateUnitName; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            internal void InitVars() {
                this.columnAssemblyId = base.Columns["AssemblyId"];
                // ProdRateUnitName and UnitName are distinct strings looked up independently. Code
                // must pick the matching property rather than assume a single unit column.
                this.columnProdRateUnitName = base.Columns["ProdRateUnitName"];
                this.columnUnitName = base.Columns["UnitName"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // This is a second table whose values class carries the StandardDB prefix,
                // StandardDBAssemblyValues, as Addon's does.
                TypedTableColumns.Add(this, StandardDBAssemblyValues.StandardDBCreateTableValuedParameterColumns(), false);
                // The key is the numeric AssemblyId. The Name column is also cached, but InitClass
                // sets no key on it.
                TypedTableColumns.SetKey(this, "AssemblyId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssemblyRow(builder); }
            protected override Type GetRowType() { return typeof(AssemblyRow); }
        }
        public partial class AssemblyRow : DataRow { internal AssemblyRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AssemblyAttachmentDataTable : TypedTableBase<AssemblyAttachmentRow> {
            /// <summary>
            /// The attachment table caches its own key and the AssemblyId that ties each attachment
            /// to an Assembly row.
            /// </summary>
            private DataColumn columnAssemblyAttachmentId, columnAssemblyId;
            public AssemblyAttachmentDataTable() { this.TableName = "AssemblyAttachment"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn AssemblyAttachmentIdColumn { get { return this.columnAssemblyAttachmentId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            internal void InitVars() {
                this.columnAssemblyAttachmentId = base.Columns["AssemblyAttachmentId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
            }
            private void InitClass() {
                // AssemblyAttachmentValues decides the full column set, and only the two columns
                // named in InitVars get typed properties.
                TypedTableColumns.Add(this, AssemblyAttachmentValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "AssemblyAttachmentId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssemblyAttachmentRow(builder); }
            protected override Type GetRowType() { return typeof(AssemblyAttachmentRow); }
        }
        public partial class AssemblyAttachmentRow : DataRow { internal AssemblyAttachmentRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AssemblyDetailDataTable : TypedTableBase<AssemblyDetailRow> {
            /// <summary>
            /// AssemblyDetail links an assembly to a phase and item. It caches AssemblyId,
            /// PhaseCode and ItemCode, plus SelectAtTakeoffUnitOfMeasure, which is the column the
            /// relationFK_AssemblyDetail_Unit name suggests.
            /// </summary>
            private DataColumn columnAssemblyDetailId, columnAssemblyId, columnPhaseCode, columnItemCode,
                    columnSelectAtTakeoffUnitOfMeasure;
            public AssemblyDetailDataTable() { this.TableName = "AssemblyDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn AssemblyDetailIdColumn { get { return this.columnAssemblyDetailId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            public DataColumn ItemCodeColumn { get { return this.columnItemCode; } }
            public DataColumn SelectAtTakeoffUnitOfMeasureColumn { get { return this.columnSelectAtTakeoffUnitOfMeasure; } }
            internal void InitVars() {
                this.columnAssemblyDetailId = base.Columns["AssemblyDetailId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
                // PhaseCode and ItemCode are cached separately, one field each. Any lookup of an
                // item needs both values taken from the row.
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnItemCode = base.Columns["ItemCode"];
                this.columnSelectAtTakeoffUnitOfMeasure = base.Columns["SelectAtTakeoffUnitOfMeasure"];
            }
            private void InitClass() {
                // The columns come from AssemblyDetailValues and are keyed on AssemblyDetailId.
                TypedTableColumns.Add(this, AssemblyDetailValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "AssemblyDetailId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssemblyDetailRow(builder); }
            protected override Type GetRowType() { return typeof(AssemblyDetailRow); }
        }
        public partial class AssemblyDetailRow : DataRow { internal AssemblyDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CityCostIndexDataTable : TypedTableBase<CityCostIndexRow> {
            /// <summary>
            /// CityCostIndex caches only its key. Any other columns from CityCostIndexValues are
            /// reached through Columns by name.
            /// </summary>
            private DataColumn columnCityCostIndexId;
            public CityCostIndexDataTable() { this.TableName = "CityCostIndex"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn CityCostIndexIdColumn { get { return this.columnCityCostIndexId; } }
            internal void InitVars() {
                this.columnCityCostIndexId = base.Columns["CityCostIndexId"];
            }
            private void InitClass() {
                // CityCostIndexValues supplies the columns, and the CityCostIndexId key must be
                // one of them.
                TypedTableColumns.Add(this, CityCostIndexValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "CityCostIndexId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CityCostIndexRow(builder); }
            protected override Type GetRowType() { return typeof(CityCostIndexRow); }
        }
        public partial class CityCostIndexRow : DataRow { internal CityCostIndexRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CityCostIndexDetailDataTable : TypedTableBase<CityCostIndexDetailRow> {
            /// <summary>
            /// The detail table caches its own key and a CityCostIndexId column. That column shares
            /// its name with the parent table's key, which is the column the CityCostIndexDetail
            /// relation is named after.
            /// </summary>
            private DataColumn columnCityCostIndexDetailId, columnCityCostIndexId;
            public CityCostIndexDetailDataTable() { this.TableName = "CityCostIndexDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn CityCostIndexDetailIdColumn { get { return this.columnCityCostIndexDetailId; } }
            public DataColumn CityCostIndexIdColumn { get { return this.columnCityCostIndexId; } }
            internal void InitVars() {
                this.columnCityCostIndexDetailId = base.Columns["CityCostIndexDetailId"];
                this.columnCityCostIndexId = base.Columns["CityCostIndexId"];
            }
            private void InitClass() {
                // CityCostIndexDetailValues provides the column list, and the detail rows are
                // keyed on CityCostIndexDetailId.
                TypedTableColumns.Add(this, CityCostIndexDetailValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "CityCostIndexDetailId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CityCostIndexDetailRow(builder); }
            protected override Type GetRowType() { return typeof(CityCostIndexDetailRow); }
        }
        public partial class CityCostIndexDetailRow : DataRow { internal CityCostIndexDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CrewDataTable : TypedTableBase<CrewRow> {
            /// <summary>
            /// Crew caches only its CrewId key. CrewDetail and Item each cache a column with the
            /// same name that refers back to it.
            /// </summary>
            private DataColumn columnCrewId;
            public CrewDataTable() { this.TableName = "Crew"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn CrewIdColumn { get { return this.columnCrewId; } }
            internal void InitVars() {
                this.columnCrewId = base.Columns["CrewId"];
            }
            private void InitClass() {
                // The columns come from CrewValues, and CrewId is named as the key.
                TypedTableColumns.Add(this, CrewValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "CrewId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CrewRow(builder); }
            protected override Type GetRowType() { return typeof(CrewRow); }
        }
        public partial class CrewRow : DataRow { internal CrewRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CrewDetailDataTable : TypedTableBase<CrewDetailRow> {
            /// <summary>
            /// CrewDetail sits between Crew and CrewResource. It caches a CrewId and a
            /// CrewResourceId alongside its own key, and these are the two columns the
            /// FK_CrewDetail_Crew and FK_CrewDetail_CrewResource relation names point to.
            /// </summary>
            private DataColumn columnCrewDetailId, columnCrewId, columnCrewResourceId;
            public CrewDetailDataTable() { this.TableName = "CrewDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn CrewDetailIdColumn { get { return this.columnCrewDetailId; } }
            public DataColumn CrewIdColumn { get { return this.columnCrewId; } }
            public DataColumn CrewResourceIdColumn { get { return this.columnCrewResourceId; } }
            internal void InitVars() {
                this.columnCrewDetailId = base.Columns["CrewDetailId"];
                this.columnCrewId = base.Columns["CrewId"];
                this.columnCrewResourceId = base.Columns["CrewResourceId"];
            }
            private void InitClass() {
                // CrewDetailValues supplies the columns, and the key is CrewDetailId.
                TypedTableColumns.Add(this, CrewDetailValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "CrewDetailId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CrewDetailRow(builder); }
            protected override Type GetRowType() { return typeof(CrewDetailRow); }
        }
        public partial class CrewDetailRow : DataRow { internal CrewDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CrewResourceDataTable : TypedTableBase<CrewResourceRow> {
            /// <summary>
            /// CrewResource caches its key and a Name column. Name is the column the
            /// RateTableDetail_ResourceName relation name refers to.
            /// </summary>
            private DataColumn columnCrewResourceId, columnName;
            public CrewResourceDataTable() { this.TableName = "CrewResource"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn CrewResourceIdColumn { get { return this.columnCrewResourceId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            internal void InitVars() {
                this.columnCrewResourceId = base.Columns["CrewResourceId"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // CrewResourceValues gives the columns. The key is the numeric CrewResourceId,
                // while Name gets no key set here.
                TypedTableColumns.Add(this, CrewResourceValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "CrewResourceId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CrewResourceRow(builder); }
            protected override Type GetRowType() { return typeof(CrewResourceRow); }
        }
        public partial class CrewResourceRow : DataRow { internal CrewResourceRow(DataRowBuilder rb) : base(rb) { } }
        public partial class DataImportLogDataTable : TypedTableBase<DataImportLogRow> {
            /// <summary>
            /// DataImportLog's schema is just one integer Id column, built inline like _BuildInfo
            /// and _Construct.
            /// </summary>
            private DataColumn columnId;
            public DataImportLogDataTable() { this.TableName = "DataImportLog"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn IdColumn { get { return this.columnId; } }
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // No values class is involved, so this array is the only place the table's columns
                // are defined.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("Id", typeof(int)) }, false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DataImportLogRow(builder); }
            protected override Type GetRowType() { return typeof(DataImportLogRow); }
        }
        public partial class DataImportLogRow : DataRow { internal DataImportLogRow(DataRowBuilder rb) : base(rb) { } }
        public partial class FormattedFieldDataTable : TypedTableBase<FormattedFieldRow> {
            /// <summary>
            /// FormattedField caches only its own key. The list-item table below refers to it
            /// through a column of the same name.
            /// </summary>
            private DataColumn columnFormattedFieldId;
            public FormattedFieldDataTable() { this.TableName = "FormattedField"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn FormattedFieldIdColumn { get { return this.columnFormattedFieldId; } }
            internal void InitVars() {
                this.columnFormattedFieldId = base.Columns["FormattedFieldId"];
            }
            private void InitClass() {
                // FormattedFieldValues supplies the columns, and FormattedFieldId is named as the
                // key.
                TypedTableColumns.Add(this, FormattedFieldValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "FormattedFieldId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FormattedFieldRow(builder); }
            protected override Type GetRowType() { return typeof(FormattedFieldRow); }
        }
        public partial class FormattedFieldRow : DataRow { internal FormattedFieldRow(DataRowBuilder rb) : base(rb) { } }
        public partial class FormattedFieldListItemDataTable : TypedTableBase<FormattedFieldListItemRow> {
            /// <summary>
            /// The list-item table caches its own key and the FormattedFieldId it belongs to. Other
            /// columns from its values class stay reachable only through Columns by name.
            /// </summary>
            private DataColumn columnFormattedFieldListItemId, columnFormattedFieldId;
            public FormattedFieldListItemDataTable() { this.TableName = "FormattedFieldListItem"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn FormattedFieldListItemIdColumn { get { return this.columnFormattedFieldListItemId; } }
            public DataColumn FormattedFieldIdColumn { get { return this.columnFormattedFieldId; } }
            internal void InitVars() {
                this.columnFormattedFieldListItemId = base.Columns["FormattedFieldListItemId"];
                this.columnFormattedFieldId = base.Columns["FormattedFieldId"];
            }
            private void InitClass() {
                // FormattedFieldListItemValues gives the columns, and the key is
                // FormattedFieldListItemId.
                TypedTableColumns.Add(this, FormattedFieldListItemValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "FormattedFieldListItemId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FormattedFieldListItemRow(builder); }
            protected override Type GetRowType() { return typeof(FormattedFieldListItemRow); }
        }
        public partial class FormattedFieldListItemRow : DataRow { internal FormattedFieldListItemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class FormulaDataTable : TypedTableBase<FormulaRow> {
            /// <summary>
            /// Formula caches its key, a UnitName column matching relationFK_Formula_Unit, and a
            /// Name column that InitClass does not set as a key.
            /// </summary>
            private DataColumn columnFormulaId, columnUnitName, columnName;
            public FormulaDataTable() { this.TableName = "Formula"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn FormulaIdColumn { get { return this.columnFormulaId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            internal void InitVars() {
                this.columnFormulaId = base.Columns["FormulaId"];
                this.columnUnitName = base.Columns["UnitName"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // The columns come from FormulaValues, and the rows are keyed on FormulaId.
                TypedTableColumns.Add(this, FormulaValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "FormulaId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FormulaRow(builder); }
            protected override Type GetRowType() { return typeof(FormulaRow); }
        }
        public partial class FormulaRow : DataRow { internal FormulaRow(DataRowBuilder rb) : base(rb) { } }
        public partial class FormulaTableDataTable : TypedTableBase<FormulaTableRow> {
            /// <summary>
            /// FormulaTable caches only its FormulaTableId key.
            /// </summary>
            private DataColumn columnFormulaTableId;
            public FormulaTableDataTable() { this.TableName = "FormulaTable"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn FormulaTableIdColumn { get { return this.columnFormulaTableId; } }
            internal void InitVars() {
                this.columnFormulaTableId = base.Columns["FormulaTableId"];
            }
            private void InitClass() {
                // FormulaTableValues supplies the column list.
                TypedTableColumns.Add(this, FormulaTableValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "FormulaTableId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FormulaTableRow(builder); }
            protected override Type GetRowType() { return typeof(FormulaTableRow); }
        }
        public partial class FormulaTableRow : DataRow { internal FormulaTableRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ItemDataTable : TypedTableBase<ItemRow> {
            /// <summary>
            /// Item is the widest table here. It holds identity and coding columns, forty numbered
            /// Wbs columns, and five parallel groups of pricing columns prefixed Lab, Mat, Sub, Eqp
            /// and Oth. Each group has the same members: use-waste, order unit, conversion factor,
            /// mult/div, rounding direction and unit, price and its change date, subcategory,
            /// taxable flag, three Jc columns, and a price link.
            /// </summary>
            private DataColumn columnItemId, columnPhaseCode, columnItemCode, columnDescription,
                    columnTakeoffUnitName, columnFormula, columnWastePercent, columnCategoryCodes, columnBomClass,
                    columnBomPosition, columnBomDescription, columnPriceUpdateCode, columnWbs01, columnWbs02,
                    columnWbs03, columnWbs04, columnWbs05, columnWbs06, columnWbs07, columnWbs08, columnWbs09,
                    columnWbs10, columnWbs11, columnWbs12, columnWbs13, columnWbs14, columnWbs15, columnWbs16,
                    columnWbs17, columnWbs18, columnWbs19, columnWbs20, columnWbs21, columnWbs22, columnWbs23,
                    columnWbs24, columnWbs25, columnWbs26, columnWbs27, columnWbs28, columnWbs29, columnWbs30,
                    columnWbs31, columnWbs32, columnWbs33, columnWbs34, columnWbs35, columnWbs36, columnWbs37,
                    columnWbs38, columnWbs39, columnWbs40, columnGroupPhase, columnNote, columnLabPriceLink,
                    columnMatPriceLink, columnEqpPriceLink, columnLabUseWaste, columnLabOrderUnitName,
                    columnLabConversionFactor, columnLabMultDiv, columnLabRoundDirection, columnLabRoundUnit,
                    columnLabPrice, columnLabPriceChangedDate, columnLabSubcategoryId, columnLabIsTaxable,
                    columnLabJcCostCode, columnLabJcCategory, columnLabUnitsToJc, columnMatUseWaste,
                    columnMatOrderUnitName, columnMatConversionFactor, columnMatMultDiv, columnMatRoundDirection,
                    columnMatRoundUnit, columnMatPrice, columnMatPriceChangedDate, columnMatSubcategoryId,
                    columnMatIsTaxable, columnMatJcCostCode, columnMatJcCategory, columnMatUnitsToJc,
                    columnSubUseWaste, columnSubOrderUnitName, columnSubConversionFactor, columnSubMultDiv,
                    columnSubRoundDirection, columnSubRoundUnit, columnSubPrice, columnSubPriceChangedDate,
                    columnSubSubcategoryId, columnSubIsTaxable, columnSubJcCostCode, columnSubJcCategory,
                    columnSubUnitsToJc, columnEqpUseWaste, columnEqpOrderUnitName, columnEqpConversionFactor,
                    columnEqpMultDiv, columnEqpRoundDirection, columnEqpRoundUnit, columnEqpPrice,
                    columnEqpPriceChangedDate, columnEqpSubcategoryId, columnEqpIsTaxable, columnEqpJcCostCode,
                    columnEqpJcCategory, columnEqpUnitsToJc, columnOthUseWaste, columnOthOrderUnitName,
                    columnOthConversionFactor, columnOthMultDiv, columnOthRoundDirection, columnOthRoundUnit,
                    columnOthPrice, columnOthPriceChangedDate, columnOthSubcategoryId, columnOthIsTaxable,
                    columnOthJcCostCode, columnOthJcCategory, columnOthUnitsToJc, columnCrewId, columnLinkedUri,
                    columnSubPriceLink, columnOthPriceLink;
            /// <summary>
            /// The constructor follows the same order as every other table: name first, then
            /// InitClass between BeginInit and EndInit.
            /// </summary>
            public ItemDataTable() { this.TableName = "Item"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only some of Item's cached columns get public properties. These are its key,
            /// PhaseCode and ItemCode, and the columns that the relationFK_Item_* field names point
            /// to. The rest, such as Description, the Wbs columns and the prices, are held in
            /// private fields only.
            /// </summary>
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            public DataColumn ItemCodeColumn { get { return this.columnItemCode; } }
            public DataColumn BomClassColumn { get { return this.columnBomClass; } }
            public DataColumn CrewIdColumn { get { return this.columnCrewId; } }
            /// <summary>
            /// The five OrderUnitName and five SubcategoryId properties come in matching Eqp, Lab,
            /// Mat, Oth and Sub pairs. Each pair lines up with one
            /// relationFK_Item_&lt;prefix&gt;OrderUnitName_Unit field and one
            /// relationFK_Item_&lt;prefix&gt;SubcategoryId_Subcategory field.
            /// </summary>
            public DataColumn EqpOrderUnitNameColumn { get { return this.columnEqpOrderUnitName; } }
            public DataColumn EqpSubcategoryIdColumn { get { return this.columnEqpSubcategoryId; } }
            public DataColumn FormulaColumn { get { return this.columnFormula; } }
            public DataColumn GroupPhaseColumn { get { return this.columnGroupPhase; } }
            public DataColumn LabOrderUnitNameColumn { get { return this.columnLabOrderUnitName; } }
            public DataColumn LabSubcategoryIdColumn { get { return this.columnLabSubcategoryId; } }
            public DataColumn MatOrderUnitNameColumn { get { return this.columnMatOrderUnitName; } }
            public DataColumn MatSubcategoryIdColumn { get { return this.columnMatSubcategoryId; } }
            public DataColumn OthOrderUnitNameColumn { get { return this.columnOthOrderUnitName; } }
            public DataColumn OthSubcategoryIdColumn { get { return this.columnOthSubcategoryId; } }
            public DataColumn SubOrderUnitNameColumn { get { return this.columnSubOrderUnitName; } }
            public DataColumn SubSubcategoryIdColumn { get { return this.columnSubSubcategoryId; } }
            /// <summary>
            /// TakeoffUnitName is the column this table exposes for the plain relationFK_Item_Unit
            /// name. It is separate from the five per-category order unit columns.
            /// </summary>
            public DataColumn TakeoffUnitNameColumn { get { return this.columnTakeoffUnitName; } }
            /// <summary>
            /// Item's InitVars makes more than a hundred name lookups against the column set its
            /// InitClass adds. Each string must match that column name exactly. A mismatch in any
            /// one leaves only that field null and raises no error.
            /// </summary>
            internal void InitVars() {
                this.columnItemId = base.Columns["ItemId"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnItemCode = base.Columns["ItemCode"];
                this.columnDescription = base.Columns["Description"];
                this.columnTakeoffUnitName = base.Columns["TakeoffUnitName"];
                this.columnFormula = base.Columns["Formula"];
                // WastePercent is cached next to the per-category UseWaste flags further down.
                // Those flags are separate columns, one for each of the five groups.
                this.columnWastePercent = base.Columns["WastePercent"];
                this.columnCategoryCodes = base.Columns["CategoryCodes"];
                this.columnBomClass = base.Columns["BomClass"];
                this.columnBomPosition = base.Columns["BomPosition"];
                this.columnBomDescription = base.Columns["BomDescription"];
                this.columnPriceUpdateCode = base.Columns["PriceUpdateCode"];
                // The Wbs columns run from Wbs01 to Wbs40, using two-digit zero-padded suffixes. A
                // lookup for "Wbs1" instead of "Wbs01" would therefore return null.
                this.columnWbs01 = base.Columns["Wbs01"];
                this.columnWbs02 = base.Columns["Wbs02"];
                this.columnWbs03 = base.Columns["Wbs03"];
                this.columnWbs04 = base.Columns["Wbs04"];
                this.columnWbs05 = base.Columns["Wbs05"];
                this.columnWbs06 = base.Columns["Wbs06"];
                this.columnWbs07 = base.Columns["Wbs07"];
                this.columnWbs08 = base.Columns["Wbs08"];
                this.columnWbs09 = base.Columns["Wbs09"];
                this.columnWbs10 = base.Columns["Wbs10"];
                this.columnWbs11 = base.Columns["Wbs11"];
                this.columnWbs12 = base.Columns["Wbs12"];
                this.columnWbs13 = base.Columns["Wbs13"];
                this.columnWbs14 = base.Columns["Wbs14"];
                this.columnWbs15 = base.Columns["Wbs15"];
                this.columnWbs16 = base.Columns["Wbs16"];
                this.columnWbs17 = base.Columns["Wbs17"];
                this.columnWbs18 = base.Columns["Wbs18"];
                this.columnWbs19 = base.Columns["Wbs19"];
                this.columnWbs20 = base.Columns["Wbs20"];
                this.columnWbs21 = base.Columns["Wbs21"];
                this.columnWbs22 = base.Columns["Wbs22"];
                this.columnWbs23 = base.Columns["Wbs23"];
                this.columnWbs24 = base.Columns["Wbs24"];
                this.columnWbs25 = base.Columns["Wbs25"];
                this.columnWbs26 = base.Columns["Wbs26"];
                this.columnWbs27 = base.Columns["Wbs27"];
                this.columnWbs28 = base.Columns["Wbs28"];
                this.columnWbs29 = base.Columns["Wbs29"];
                this.columnWbs30 = base.Columns["Wbs30"];
                this.columnWbs31 = base.Columns["Wbs31"];
                this.columnWbs32 = base.Columns["Wbs32"];
                this.columnWbs33 = base.Columns["Wbs33"];
                this.columnWbs34 = base.Columns["Wbs34"];
                this.columnWbs35 = base.Columns["Wbs35"];
                this.columnWbs36 = base.Columns["Wbs36"];
                this.columnWbs37 = base.Columns["Wbs37"];
                this.columnWbs38 = base.Columns["Wbs38"];
                this.columnWbs39 = base.Columns["Wbs39"];
                this.columnWbs40 = base.Columns["Wbs40"];
                // GroupPhase is the column that the relationFK_Item_GroupPhase field name refers
                // to. It is looked up separately from PhaseCode, which has its own relation name.
                this.columnGroupPhase = base.Columns["GroupPhase"];
                this.columnNote = base.Columns["Note"];
                // Lab, Mat and Eqp price links are looked up here. The Sub and Oth price links are
                // looked up at the end of the method instead, so the five link columns do not
                // appear as one contiguous group.
                this.columnLabPriceLink = base.Columns["LabPriceLink"];
                this.columnMatPriceLink = base.Columns["MatPriceLink"];
                this.columnEqpPriceLink = base.Columns["EqpPriceLink"];
                // The Lab group starts here. Its thirteen lookups are repeated, with only the
                // prefix changed, for Mat, Sub, Eqp and Oth below, so any change to one group's
                // naming has to be made in all five.
                this.columnLabUseWaste = base.Columns["LabUseWaste"];
                this.columnLabOrderUnitName = base.Columns["LabOrderUnitName"];
                this.columnLabConversionFactor = base.Columns["LabConversionFactor"];
                this.columnLabMultDiv = base.Columns["LabMultDiv"];
                this.columnLabRoundDirection = base.Columns["LabRoundDirection"];
                this.columnLabRoundUnit = base.Columns["LabRoundUnit"];
                this.columnLabPrice = base.Columns["LabPrice"];
                // Each group has its own PriceChangedDate column next to its price, so every
                // category's price can be tracked on its own.
                this.columnLabPriceChangedDate = base.Columns["LabPriceChangedDate"];
                this.columnLabSubcategoryId = base.Columns["LabSubcategoryId"];
                this.columnLabIsTaxable = base.Columns["LabIsTaxable"];
                this.columnLabJcCostCode = base.Columns["LabJcCostCode"];
                this.columnLabJcCategory = base.Columns["LabJcCategory"];
                this.columnLabUnitsToJc = base.Columns["LabUnitsToJc"];
                // The Mat group repeats the Lab column pattern with the Mat prefix.
                this.columnMatUseWaste = base.Columns["MatUseWaste"];
                this.columnMatOrderUnitName = base.Columns["MatOrderUnitName"];
                this.columnMatConversionFactor = base.Columns["MatConversionFactor"];
                this.columnMatMultDiv = base.Columns["MatMultDiv"];
                this.columnMatRoundDirection = base.Columns["MatRoundDirection"];
                this.columnMatRoundUnit = base.Columns["MatRoundUnit"];
                this.columnMatPrice = base.Columns["MatPrice"];
                this.columnMatPriceChangedDate = base.Columns["MatPriceChangedDate"];
                this.columnMatSubcategoryId = base.Columns["MatSubcategoryId"];
                this.columnMatIsTaxable = base.Columns["MatIsTaxable"];
                this.columnMatJcCostCode = base.Columns["MatJcCostCode"];
                this.columnMatJcCategory = base.Columns["MatJcCategory"];
                this.columnMatUnitsToJc = base.Columns["MatUnitsToJc"];
                // The Sub group carries the Sub prefix, which makes names such as SubSubcategoryId
                // repeat the prefix. That doubled form is the exact string being looked up.
                this.columnSubUseWaste = base.Columns["SubUseWaste"];
                this.columnSubOrderUnitName = base.Columns["SubOrderUnitName"];
                this.columnSubConversionFactor = base.Columns["SubConversionFactor"];
                this.columnSubMultDiv = base.Columns["SubMultDiv"];
                this.columnSubRoundDirection = base.Columns["SubRoundDirection"];
                this.columnSubRoundUnit = base.Columns["SubRoundUnit"];
                this.columnSubPrice = base.Columns["SubPrice"];
                this.columnSubPriceChangedDate = base.Columns["SubPriceChangedDate"];
                this.columnSubSubcategoryId = base.Columns["SubSubcategoryId"];
                this.columnSubIsTaxable = base.Columns["SubIsTaxable"];
                this.columnSubJcCostCode = base.Columns["SubJcCostCode"];
                this.columnSubJcCategory = base.Columns["SubJcCategory"];
                this.columnSubUnitsToJc = base.Columns["SubUnitsToJc"];
                // The Eqp group follows the same thirteen-column pattern.
                this.columnEqpUseWaste = base.Columns["EqpUseWaste"];
                this.columnEqpOrderUnitName = base.Columns["EqpOrderUnitName"];
                this.columnEqpConversionFactor = base.Columns["EqpConversionFactor"];
                this.columnEqpMultDiv = base.Columns["EqpMultDiv"];
                this.columnEqpRoundDirection = base.Columns["EqpRoundDirection"];
                this.columnEqpRoundUnit = base.Columns["EqpRoundUnit"];
                this.columnEqpPrice = base.Columns["EqpPrice"];
                this.columnEqpPriceChangedDate = base.Columns["EqpPriceChangedDate"];
                this.columnEqpSubcategoryId = base.Columns["EqpSubcategoryId"];
                this.columnEqpIsTaxable = base.Columns["EqpIsTaxable"];
                this.columnEqpJcCostCode = base.Columns["EqpJcCostCode"];
                this.columnEqpJcCategory = base.Columns["EqpJcCategory"];
                this.columnEqpUnitsToJc = base.Columns["EqpUnitsToJc"];
                // The Oth group is the last of the five pricing groups.
                this.columnOthUseWaste = base.Columns["OthUseWaste"];
                this.columnOthOrderUnitName = base.Columns["OthOrderUnitName"];
                this.columnOthConversionFactor = base.Columns["OthConversionFactor"];
                this.columnOthMultDiv = base.Columns["OthMultDiv"];
                this.columnOthRoundDirection = base.Columns["OthRoundDirection"];
                this.columnOthRoundUnit = base.Columns["OthRoundUnit"];
                this.columnOthPrice = base.Columns["OthPrice"];
                this.columnOthPriceChangedDate = base.Columns["OthPriceChangedDate"];
                this.columnOthSubcategoryId = base.Columns["OthSubcategoryId"];
                this.columnOthIsTaxable = base.Columns["OthIsTaxable"];
                this.columnOthJcCostCode = base.Columns["OthJcCostCode"];
                this.columnOthJcCategory = base.Columns["OthJcCategory"];
                this.columnOthUnitsToJc = base.Columns["OthUnitsToJc"];
                // CrewId is looked up after all the pricing groups. The order here does not have
                // to follow the column order, because each field is found by name rather than by
                // position.
                this.columnCrewId = base.Columns["CrewId"];
                this.columnLinkedUri = base.Columns["LinkedUri"];
                // The Sub and Oth price links complete the set of five link columns begun earlier
                // with the Lab, Mat and Eqp links.
                this.columnSubPriceLink = base.Columns["SubPriceLink"];
                this.columnOthPriceLink = base.Columns["OthPriceLink"];
            }
            /// <summary>
            /// ItemRow is returned here, so every row the Item table creates is an ItemRow. The
            /// enumeration provided by TypedTableBase&lt;ItemRow&gt; depends on that.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemRow(builder); }
            protected override Type GetRowType() { return typeof(ItemRow); }
        }
        public partial class ItemRow : DataRow { internal ItemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ItemAttachmentDataTable : TypedTableBase<ItemAttachmentRow> {
            /// <summary>
            /// ItemAttachment caches its key and the ItemId of the owning Item row.
            /// </summary>
            private DataColumn columnItemAttachmentId, columnItemId;
            public ItemAttachmentDataTable() { this.TableName = "ItemAttachment"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ItemAttachmentIdColumn { get { return this.columnItemAttachmentId; } }
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            internal void InitVars() {
                this.columnItemAttachmentId = base.Columns["ItemAttachmentId"];
                this.columnItemId = base.Columns["ItemId"];
            }
            private void InitClass() {
                // ItemAttachmentValues supplies the columns, and the key is ItemAttachmentId.
                TypedTableColumns.Add(this, ItemAttachmentValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ItemAttachmentId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemAttachmentRow(builder); }
            protected override Type GetRowType() { return typeof(ItemAttachmentRow); }
        }
        public partial class ItemAttachmentRow : DataRow { internal ItemAttachmentRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ItemTableDataTable : TypedTableBase<ItemTableRow> {
            /// <summary>
            /// ItemTable caches only its own ItemTableId key.
            /// </summary>
            private DataColumn columnItemTableId;
            public ItemTableDataTable() { this.TableName = "ItemTable"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ItemTableIdColumn { get { return this.columnItemTableId; } }
            internal void InitVars() {
                this.columnItemTableId = base.Columns["ItemTableId"];
            }
            private void InitClass() {
                // ItemTableValues provides the columns.
                TypedTableColumns.Add(this, ItemTableValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ItemTableId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemTableRow(builder); }
            protected override Type GetRowType() { return typeof(ItemTableRow); }
        }
        public partial class ItemTableRow : DataRow { internal ItemTableRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ItemTableDetailDataTable : TypedTableBase<ItemTableDetailRow> {
            /// <summary>
            /// ItemTableDetail caches the PhaseCode and ItemCode pair that identifies an item, plus
            /// the ItemTableId of the table it belongs to. These columns match the
            /// relationFK_ItemTableDetail_Item and relationFK_ItemTableDetail_ItemTable names.
            /// </summary>
            private DataColumn columnItemTableDetailId, columnPhaseCode, columnItemCode, columnItemTableId;
            public ItemTableDetailDataTable() { this.TableName = "ItemTableDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ItemTableDetailIdColumn { get { return this.columnItemTableDetailId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            public DataColumn ItemCodeColumn { get { return this.columnItemCode; } }
            public DataColumn ItemTableIdColumn { get { return this.columnItemTableId; } }
            internal void InitVars() {
                this.columnItemTableDetailId = base.Columns["ItemTableDetailId"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnItemCode = base.Columns["ItemCode"];
                this.columnItemTableId = base.Columns["ItemTableId"];
            }
            private void InitClass() {
                // ItemTableDetailValues supplies the columns, and the key is ItemTableDetailId.
                TypedTableColumns.Add(this, ItemTableDetailValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ItemTableDetailId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemTableDetailRow(builder); }
            protected override Type GetRowType() { return typeof(ItemTableDetailRow); }
        }
        public partial class ItemTableDetailRow : DataRow { internal ItemTableDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class MaterialClassDataTable : TypedTableBase<MaterialClassRow> {
            /// <summary>
            /// MaterialClass caches its key and a Name column. Item's BomClass column is named
            /// after the FK_Item_BomClass relation rather than after MaterialClass.
            /// </summary>
            private DataColumn columnMaterialClassId, columnName;
            public MaterialClassDataTable() { this.TableName = "MaterialClass"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn MaterialClassIdColumn { get { return this.columnMaterialClassId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            internal void InitVars() {
                this.columnMaterialClassId = base.Columns["MaterialClassId"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // MaterialClassValues gives the columns, and the key is the numeric
                // MaterialClassId.
                TypedTableColumns.Add(this, MaterialClassValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "MaterialClassId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MaterialClassRow(builder); }
            protected override Type GetRowType() { return typeof(MaterialClassRow); }
        }
        public partial class MaterialClassRow : DataRow { internal MaterialClassRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelDataTable : TypedTableBase<ModelRow> {
            /// <summary>
            /// Model caches only its ModelId key. Six tables below cache a column of that name
            /// pointing back to it: attachment, field, formula, line, list item and variable.
            /// </summary>
            private DataColumn columnModelId;
            public ModelDataTable() { this.TableName = "Model"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            internal void InitVars() {
                this.columnModelId = base.Columns["ModelId"];
            }
            private void InitClass() {
                // This is the third table fed by a StandardDB-prefixed values class,
                // StandardDBModelValues.
                TypedTableColumns.Add(this, StandardDBModelValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelRow(builder); }
            protected override Type GetRowType() { return typeof(ModelRow); }
        }
        public partial class ModelRow : DataRow { internal ModelRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelAttachmentDataTable : TypedTableBase<ModelAttachmentRow> {
            /// <summary>
            /// ModelAttachment caches its own key and ModelId.
            /// </summary>
            private DataColumn columnModelAttachmentId, columnModelId;
            public ModelAttachmentDataTable() { this.TableName = "ModelAttachment"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelAttachmentIdColumn { get { return this.columnModelAttachmentId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            internal void InitVars() {
                this.columnModelAttachmentId = base.Columns["ModelAttachmentId"];
                this.columnModelId = base.Columns["ModelId"];
            }
            private void InitClass() {
                // ModelAttachmentValues supplies the columns.
                TypedTableColumns.Add(this, ModelAttachmentValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelAttachmentId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelAttachmentRow(builder); }
            protected override Type GetRowType() { return typeof(ModelAttachmentRow); }
        }
        public partial class ModelAttachmentRow : DataRow { internal ModelAttachmentRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelFieldDataTable : TypedTableBase<ModelFieldRow> {
            /// <summary>
            /// ModelField caches both ModelId and ModelLineId. A field row can therefore refer to
            /// its Model and to a ModelLine, matching the two relation names FK_ModelField_Model
            /// and FK_ModelField_ModelLine.
            /// </summary>
            private DataColumn columnModelFieldId, columnModelId, columnModelLineId;
            public ModelFieldDataTable() { this.TableName = "ModelField"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelFieldIdColumn { get { return this.columnModelFieldId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            internal void InitVars() {
                this.columnModelFieldId = base.Columns["ModelFieldId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
            }
            private void InitClass() {
                // ModelFieldValues gives the columns, and the key is ModelFieldId.
                TypedTableColumns.Add(this, ModelFieldValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelFieldId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelFieldRow(builder); }
            protected override Type GetRowType() { return typeof(ModelFieldRow); }
        }
        public partial class ModelFieldRow : DataRow { internal ModelFieldRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelFormulaDataTable : TypedTableBase<ModelFormulaRow> {
            /// <summary>
            /// ModelFormula caches its key and ModelId but no ModelLineId, unlike the field, list
            /// item and variable tables.
            /// </summary>
            private DataColumn columnModelFormulaId, columnModelId;
            public ModelFormulaDataTable() { this.TableName = "ModelFormula"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelFormulaIdColumn { get { return this.columnModelFormulaId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            internal void InitVars() {
                this.columnModelFormulaId = base.Columns["ModelFormulaId"];
                this.columnModelId = base.Columns["ModelId"];
            }
            private void InitClass() {
                // ModelFormulaValues supplies the columns.
                TypedTableColumns.Add(this, ModelFormulaValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelFormulaId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelFormulaRow(builder); }
            protected override Type GetRowType() { return typeof(ModelFormulaRow); }
        }
        public partial class ModelFormulaRow : DataRow { internal ModelFormulaRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelLineDataTable : TypedTableBase<ModelLineRow> {
            /// <summary>
            /// ModelLine caches its key and several columns that refer to other tables: ModelId for
            /// its Model, ModelLineImageId for an image, AssemblyName for an Assembly, and a
            /// PhaseCode and ItemCode pair. These match the relationFK_ModelLine_* names.
            /// </summary>
            private DataColumn columnModelLineId, columnAssemblyName, columnModelId, columnModelLineImageId,
                    columnPhaseCode, columnItemCode;
            public ModelLineDataTable() { this.TableName = "ModelLine"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            public DataColumn AssemblyNameColumn { get { return this.columnAssemblyName; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineImageIdColumn { get { return this.columnModelLineImageId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            public DataColumn ItemCodeColumn { get { return this.columnItemCode; } }
            internal void InitVars() {
                this.columnModelLineId = base.Columns["ModelLineId"];
                // AssemblyName is cached as a name column, while AssemblyDetail and Variable cache
                // a numeric AssemblyId. So a ModelLine refers to its assembly by a different
                // column than those tables do.
                this.columnAssemblyName = base.Columns["AssemblyName"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineImageId = base.Columns["ModelLineImageId"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnItemCode = base.Columns["ItemCode"];
            }
            private void InitClass() {
                // ModelLineValues supplies the columns, and the key is ModelLineId.
                TypedTableColumns.Add(this, ModelLineValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelLineId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelLineRow(builder); }
            protected override Type GetRowType() { return typeof(ModelLineRow); }
        }
        public partial class ModelLineRow : DataRow { internal ModelLineRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelLineImageDataTable : TypedTableBase<ModelLineImageRow> {
            /// <summary>
            /// ModelLineImage caches only its key. ModelLine's ModelLineImageId column refers to
            /// it.
            /// </summary>
            private DataColumn columnModelLineImageId;
            public ModelLineImageDataTable() { this.TableName = "ModelLineImage"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelLineImageIdColumn { get { return this.columnModelLineImageId; } }
            internal void InitVars() {
                this.columnModelLineImageId = base.Columns["ModelLineImageId"];
            }
            private void InitClass() {
                // ModelLineImageValues gives the columns.
                TypedTableColumns.Add(this, ModelLineImageValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelLineImageId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelLineImageRow(builder); }
            protected override Type GetRowType() { return typeof(ModelLineImageRow); }
        }
        public partial class ModelLineImageRow : DataRow { internal ModelLineImageRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelListItemDataTable : TypedTableBase<ModelListItemRow> {
            /// <summary>
            /// ModelListItem caches ModelId and ModelLineId alongside its own key, with the same
            /// shape as ModelField and ModelVariable.
            /// </summary>
            private DataColumn columnModelListItemId, columnModelId, columnModelLineId;
            public ModelListItemDataTable() { this.TableName = "ModelListItem"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelListItemIdColumn { get { return this.columnModelListItemId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            internal void InitVars() {
                this.columnModelListItemId = base.Columns["ModelListItemId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
            }
            private void InitClass() {
                // ModelListItemValues supplies the columns, and the key is ModelListItemId.
                TypedTableColumns.Add(this, ModelListItemValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelListItemId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelListItemRow(builder); }
            protected override Type GetRowType() { return typeof(ModelListItemRow); }
        }
        public partial class ModelListItemRow : DataRow { internal ModelListItemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelVariableDataTable : TypedTableBase<ModelVariableRow> {
            /// <summary>
            /// ModelVariable caches ModelId and ModelLineId, matching the
            /// relationFK_ModelVariable_Model and relationFK_ModelVariable_ModelLine names.
            /// </summary>
            private DataColumn columnModelVariableId, columnModelId, columnModelLineId;
            public ModelVariableDataTable() { this.TableName = "ModelVariable"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn ModelVariableIdColumn { get { return this.columnModelVariableId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            internal void InitVars() {
                this.columnModelVariableId = base.Columns["ModelVariableId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
            }
            private void InitClass() {
                // ModelVariableValues supplies the columns.
                TypedTableColumns.Add(this, ModelVariableValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "ModelVariableId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelVariableRow(builder); }
            protected override Type GetRowType() { return typeof(ModelVariableRow); }
        }
        public partial class ModelVariableRow : DataRow { internal ModelVariableRow(DataRowBuilder rb) : base(rb) { } }
        public partial class PhaseDataTable : TypedTableBase<PhaseRow> {
            /// <summary>
            /// Phase caches a numeric PhaseId key, the PhaseCode that Item, AssemblyDetail and
            /// ModelLine also carry, and a UnitName column matching relationFK_Phase_Unit.
            /// </summary>
            private DataColumn columnPhaseId, columnPhaseCode, columnUnitName;
            public PhaseDataTable() { this.TableName = "Phase"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn PhaseIdColumn { get { return this.columnPhaseId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            internal void InitVars() {
                this.columnPhaseId = base.Columns["PhaseId"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                TypedTableColumns.Add(this, PhaseValues.StandardDBCreateTableValuedParameterColumns(), false);
                // The key is PhaseId, not PhaseCode, even though the other tables hold PhaseCode
                // values. InitClass sets no key on PhaseCode.
                TypedTableColumns.SetKey(this, "PhaseId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PhaseRow(builder); }
            protected override Type GetRowType() { return typeof(PhaseRow); }
        }
        public partial class PhaseRow : DataRow { internal PhaseRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RateTableDataTable : TypedTableBase<RateTableRow> {
            /// <summary>
            /// RateTable caches only its key. _CrewCalc, RateTableColumnHeading and RateTableDetail
            /// all hold columns that refer to it.
            /// </summary>
            private DataColumn columnRateTableId;
            public RateTableDataTable() { this.TableName = "RateTable"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn RateTableIdColumn { get { return this.columnRateTableId; } }
            internal void InitVars() {
                this.columnRateTableId = base.Columns["RateTableId"];
            }
            private void InitClass() {
                // RateTableValues supplies the columns.
                TypedTableColumns.Add(this, RateTableValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "RateTableId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RateTableRow(builder); }
            protected override Type GetRowType() { return typeof(RateTableRow); }
        }
        public partial class RateTableRow : DataRow { internal RateTableRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RateTableColumnHeadingDataTable : TypedTableBase<RateTableColumnHeadingRow> {
            /// <summary>
            /// The heading table caches its key and the RateTableId it belongs to.
            /// </summary>
            private DataColumn columnRateTableColumnHeadingId, columnRateTableId;
            public RateTableColumnHeadingDataTable() { this.TableName = "RateTableColumnHeading"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn RateTableColumnHeadingIdColumn { get { return this.columnRateTableColumnHeadingId; } }
            public DataColumn RateTableIdColumn { get { return this.columnRateTableId; } }
            internal void InitVars() {
                this.columnRateTableColumnHeadingId = base.Columns["RateTableColumnHeadingId"];
                this.columnRateTableId = base.Columns["RateTableId"];
            }
            private void InitClass() {
                // RateTableColumnHeadingValues gives the columns, and the key is
                // RateTableColumnHeadingId.
                TypedTableColumns.Add(this, RateTableColumnHeadingValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "RateTableColumnHeadingId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RateTableColumnHeadingRow(builder); }
            protected override Type GetRowType() { return typeof(RateTableColumnHeadingRow); }
        }
        public partial class RateTableColumnHeadingRow : DataRow { internal RateTableColumnHeadingRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RateTableDetailDataTable : TypedTableBase<RateTableDetailRow> {
            /// <summary>
            /// RateTableDetail caches its RateTableId parent and a Name column. Name matches the
            /// relationFK_RateTableDetail_ResourceName field, and UnitName matches
            /// relationFK_RateTableDetail_Unit.
            /// </summary>
            private DataColumn columnRateTableDetailId, columnRateTableId, columnName, columnUnitName;
            public RateTableDetailDataTable() { this.TableName = "RateTableDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn RateTableDetailIdColumn { get { return this.columnRateTableDetailId; } }
            public DataColumn RateTableIdColumn { get { return this.columnRateTableId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            internal void InitVars() {
                this.columnRateTableDetailId = base.Columns["RateTableDetailId"];
                this.columnRateTableId = base.Columns["RateTableId"];
                this.columnName = base.Columns["Name"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // RateTableDetailValues supplies the columns, and the key is RateTableDetailId.
                TypedTableColumns.Add(this, RateTableDetailValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "RateTableDetailId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RateTableDetailRow(builder); }
            protected override Type GetRowType() { return typeof(RateTableDetailRow); }
        }
        public partial class RateTableDetailRow : DataRow { internal RateTableDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SpreadsheetSequenceDataTable : TypedTableBase<SpreadsheetSequenceRow> {
            /// <summary>
            /// SpreadsheetSequence caches only its key, the column that _GeneralSettings'
            /// LastSpreadsheetSequenceId relation name points toward.
            /// </summary>
            private DataColumn columnSpreadsheetSequenceId;
            public SpreadsheetSequenceDataTable() { this.TableName = "SpreadsheetSequence"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn SpreadsheetSequenceIdColumn { get { return this.columnSpreadsheetSequenceId; } }
            internal void InitVars() {
                this.columnSpreadsheetSequenceId = base.Columns["SpreadsheetSequenceId"];
            }
            private void InitClass() {
                // SpreadsheetSequenceValues gives the columns.
                TypedTableColumns.Add(this, SpreadsheetSequenceValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "SpreadsheetSequenceId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpreadsheetSequenceRow(builder); }
            protected override Type GetRowType() { return typeof(SpreadsheetSequenceRow); }
        }
        public partial class SpreadsheetSequenceRow : DataRow { internal SpreadsheetSequenceRow(DataRowBuilder rb) : base(rb) { } }
        public partial class StandardDBItemSequenceDataTable : TypedTableBase<StandardDBItemSequenceRow> {
            /// <summary>
            /// StandardDBItemSequence caches only its StandardDBItemSequenceId key. Any other
            /// columns come through Columns by name.
            /// </summary>
            private DataColumn columnStandardDBItemSequenceId;
            public StandardDBItemSequenceDataTable() { this.TableName = "StandardDBItemSequence"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn StandardDBItemSequenceIdColumn { get { return this.columnStandardDBItemSequenceId; } }
            internal void InitVars() {
                this.columnStandardDBItemSequenceId = base.Columns["StandardDBItemSequenceId"];
            }
            private void InitClass() {
                // StandardDBItemSequenceValues supplies the columns.
                TypedTableColumns.Add(this, StandardDBItemSequenceValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "StandardDBItemSequenceId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new StandardDBItemSequenceRow(builder); }
            protected override Type GetRowType() { return typeof(StandardDBItemSequenceRow); }
        }
        public partial class StandardDBItemSequenceRow : DataRow { internal StandardDBItemSequenceRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SubcategoryDataTable : TypedTableBase<SubcategoryRow> {
            /// <summary>
            /// Subcategory caches its key and a UnitName column. Its SubcategoryId is the column
            /// that Addon and the five per-category columns on Item refer to.
            /// </summary>
            private DataColumn columnSubcategoryId, columnUnitName;
            public SubcategoryDataTable() { this.TableName = "Subcategory"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn SubcategoryIdColumn { get { return this.columnSubcategoryId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            internal void InitVars() {
                this.columnSubcategoryId = base.Columns["SubcategoryId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // SubcategoryValues gives the columns, and the key is SubcategoryId.
                TypedTableColumns.Add(this, SubcategoryValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "SubcategoryId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SubcategoryRow(builder); }
            protected override Type GetRowType() { return typeof(SubcategoryRow); }
        }
        public partial class SubcategoryRow : DataRow { internal SubcategoryRow(DataRowBuilder rb) : base(rb) { } }
        public partial class TotalsPageTemplateDataTable : TypedTableBase<TotalsPageTemplateRow> {
            /// <summary>
            /// TotalsPageTemplate caches only its own key.
            /// </summary>
            private DataColumn columnTotalsPageTemplateId;
            public TotalsPageTemplateDataTable() { this.TableName = "TotalsPageTemplate"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn TotalsPageTemplateIdColumn { get { return this.columnTotalsPageTemplateId; } }
            internal void InitVars() {
                this.columnTotalsPageTemplateId = base.Columns["TotalsPageTemplateId"];
            }
            private void InitClass() {
                // TotalsPageTemplateValues supplies the columns.
                TypedTableColumns.Add(this, TotalsPageTemplateValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "TotalsPageTemplateId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TotalsPageTemplateRow(builder); }
            protected override Type GetRowType() { return typeof(TotalsPageTemplateRow); }
        }
        public partial class TotalsPageTemplateRow : DataRow { internal TotalsPageTemplateRow(DataRowBuilder rb) : base(rb) { } }
        public partial class TotalsPageTemplateDetailDataTable : TypedTableBase<TotalsPageTemplateDetailRow> {
            /// <summary>
            /// The detail table names its parent reference TemplateId, not TotalsPageTemplateId,
            /// and it also caches a RowAddonNumber. These match the
            /// relationFK_TemplateDetail_Template and relationFK_TemplateDetail_RowAddonNumber
            /// names.
            /// </summary>
            private DataColumn columnTotalsPageTemplateDetailId, columnRowAddonNumber, columnTemplateId;
            public TotalsPageTemplateDetailDataTable() { this.TableName = "TotalsPageTemplateDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn TotalsPageTemplateDetailIdColumn { get { return this.columnTotalsPageTemplateDetailId; } }
            public DataColumn RowAddonNumberColumn { get { return this.columnRowAddonNumber; } }
            public DataColumn TemplateIdColumn { get { return this.columnTemplateId; } }
            internal void InitVars() {
                this.columnTotalsPageTemplateDetailId = base.Columns["TotalsPageTemplateDetailId"];
                this.columnRowAddonNumber = base.Columns["RowAddonNumber"];
                // The string "TemplateId" must match the column from
                // TotalsPageTemplateDetailValues exactly. Using the parent's key name here would
                // return null.
                this.columnTemplateId = base.Columns["TemplateId"];
            }
            private void InitClass() {
                // TotalsPageTemplateDetailValues supplies the columns, and the key is
                // TotalsPageTemplateDetailId.
                TypedTableColumns.Add(this, TotalsPageTemplateDetailValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "TotalsPageTemplateDetailId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TotalsPageTemplateDetailRow(builder); }
            protected override Type GetRowType() { return typeof(TotalsPageTemplateDetailRow); }
        }
        public partial class TotalsPageTemplateDetailRow : DataRow { internal TotalsPageTemplateDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class UnitDataTable : TypedTableBase<UnitRow> {
            /// <summary>
            /// Unit caches a numeric UnitId key and a Name column. Name is the value held by the
            /// many UnitName and OrderUnitName columns elsewhere, so those tables refer to units by
            /// name, not by UnitId.
            /// </summary>
            private DataColumn columnUnitId, columnName;
            public UnitDataTable() { this.TableName = "Unit"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn UnitIdColumn { get { return this.columnUnitId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            internal void InitVars() {
                this.columnUnitId = base.Columns["UnitId"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // UnitValues supplies the columns. The key is UnitId, and InitClass sets no key on
                // Name.
                TypedTableColumns.Add(this, UnitValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "UnitId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UnitRow(builder); }
            protected override Type GetRowType() { return typeof(UnitRow); }
        }
        public partial class UnitRow : DataRow { internal UnitRow(DataRowBuilder rb) : base(rb) { } }
        public partial class VariableDataTable : TypedTableBase<VariableRow> {
            /// <summary>
            /// Variable caches its key, the AssemblyId of its owning Assembly and a UnitName
            /// column, matching the relationFK_Variable_Assembly and relationFK_Variable_Unit
            /// names.
            /// </summary>
            private DataColumn columnVariableId, columnAssemblyId, columnUnitName;
            public VariableDataTable() { this.TableName = "Variable"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn VariableIdColumn { get { return this.columnVariableId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            internal void InitVars() {
                this.columnVariableId = base.Columns["VariableId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // VariableValues supplies the columns, and the key is VariableId.
                TypedTableColumns.Add(this, VariableValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "VariableId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VariableRow(builder); }
            protected override Type GetRowType() { return typeof(VariableRow); }
        }
        public partial class VariableRow : DataRow { internal VariableRow(DataRowBuilder rb) : base(rb) { } }
        public partial class WbsDefinitionDataTable : TypedTableBase<WbsDefinitionRow> {
            /// <summary>
            /// WbsDefinition caches its key and a UnitName column matching
            /// relationFK_WbsDefinition_Unit.
            /// </summary>
            private DataColumn columnWbsDefinitionId, columnUnitName;
            public WbsDefinitionDataTable() { this.TableName = "WbsDefinition"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn WbsDefinitionIdColumn { get { return this.columnWbsDefinitionId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            internal void InitVars() {
                this.columnWbsDefinitionId = base.Columns["WbsDefinitionId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // WbsDefinitionValues supplies the columns.
                TypedTableColumns.Add(this, WbsDefinitionValues.StandardDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "WbsDefinitionId");
                this.InitVars();
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WbsDefinitionRow(builder); }
            protected override Type GetRowType() { return typeof(WbsDefinitionRow); }
        }
        public partial class WbsDefinitionRow : DataRow { internal WbsDefinitionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class WbsValueDataTable : TypedTableBase<WbsValueRow> {
            /// <summary>
            /// This table's key column is called WbsId, not WbsValueId, so the field and property
            /// are named after that column rather than after the table.
            /// </summary>
            private DataColumn columnWbsId, columnUnitName;
            public WbsValueDataTable() { this.TableName = "WbsValue"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            public DataColumn WbsIdColumn { get { return this.columnWbsId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            internal void InitVars() {
                this.columnWbsId = base.Columns["WbsId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                TypedTableColumns.Add(this, WbsValueValues.StandardDBCreateTableValuedParameterColumns(), false);
                // SetKey is given "WbsId" to match the name cached in InitVars. Changing one of
                // these strings without the other would leave the key and the typed field out of
                // step.
                TypedTableColumns.SetKey(this, "WbsId");
                this.InitVars();
            }
            /// <summary>
            /// WbsValueRow is created here, the last of the typed row classes. Every table in this
            /// class pairs its NewRowFromBuilder and GetRowType with a row class declared right
            /// after the table.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WbsValueRow(builder); }
            protected override Type GetRowType() { return typeof(WbsValueRow); }
        }
        public partial class WbsValueRow : DataRow { internal WbsValueRow(DataRowBuilder rb) : base(rb) { } }
    }
}
