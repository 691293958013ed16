// Written for the typed DataSets: the nested tables that the DataSet's fields, InitClass and
// InitVars name. Their columns come from the table-valued parameter columns of the entity values
// classes (the database's column order, which the uploader aligns to); see TypedTableColumns.
using System;
using System.Data;
using DorriVia.Data.EntityValues;

namespace DorriVia.TypedDataSets {

    public partial class EstimateDB {
        /// <summary>
        /// Gives EstimateDB its table accessors and its nested typed tables, each pairing an
        /// XDataTable with its XRow class and caching DataColumn references in private fields.
        /// Where shown, the public constructor sets TableName and then runs InitClass between
        /// BeginInit and EndInit. InitClass hands TypedTableColumns.Add a column array, gives
        /// SetKey the key column name, and ends with InitVars, which resolves the cached columns by
        /// name and leaves a field null when no column carries that name. The internal DataTable
        /// constructor only calls TypedTableColumns.CopyTableSettings. SchemaChanged reruns the
        /// DataSet's InitVars after a table is removed.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            // Only a Remove leads to the refresh. CollectionChangeAction.Add and Refresh fall
            // through and change nothing. For example, dropping the Item table from Tables reaches
            // InitVars once, while adding a table skips it.
            if (e.Action == System.ComponentModel.CollectionChangeAction.Remove) {
                // This is the DataSet-level InitVars, not any nested table's internal InitVars of
                // the same name.
                this.InitVars();
            }
        }
        /// <summary>
        /// Each accessor in this run of 84 returns its backing field as it stands, with no lookup
        /// in the Tables collection. An accessor whose field has not been assigned therefore yields
        /// null rather than failing.
        /// </summary>
        public _BuildInfoDataTable _BuildInfo { get { return this.table_BuildInfo; } }
        public XmlStorageDataTable XmlStorage { get { return this.tableXmlStorage; } }
        public _CoverPageDataTable _CoverPage { get { return this.table_CoverPage; } }
        public _CrewCalcDataTable _CrewCalc { get { return this.table_CrewCalc; } }
        public _GeneralSettingsDataTable _GeneralSettings { get { return this.table_GeneralSettings; } }
        public _ProjectInfoDataTable _ProjectInfo { get { return this.table_ProjectInfo; } }
        public _TotalsDataTable _Totals { get { return this.table_Totals; } }
        public _UserFieldNamesDataTable _UserFieldNames { get { return this.table_UserFieldNames; } }
        public AddonDataTable Addon { get { return this.tableAddon; } }
        public AddonBasisDataTable AddonBasis { get { return this.tableAddonBasis; } }
        public AddonBondDataTable AddonBond { get { return this.tableAddonBond; } }
        public AddressBookCompanyDataTable AddressBookCompany { get { return this.tableAddressBookCompany; } }
        public AlternateDataTable Alternate { get { return this.tableAlternate; } }
        public AlternateStatusDataTable AlternateStatus { get { return this.tableAlternateStatus; } }
        public AssemblyDataTable Assembly { get { return this.tableAssembly; } }
        public AssemblyAttachmentDataTable AssemblyAttachment { get { return this.tableAssemblyAttachment; } }
        public AssemblyDetailDataTable AssemblyDetail { get { return this.tableAssemblyDetail; } }
        public BidGroupDataTable BidGroup { get { return this.tableBidGroup; } }
        public BidGroupSelectionDataTable BidGroupSelection { get { return this.tableBidGroupSelection; } }
        public CityCostIndexDataTable CityCostIndex { get { return this.tableCityCostIndex; } }
        public CityCostIndexDetailDataTable CityCostIndexDetail { get { return this.tableCityCostIndexDetail; } }
        public CrewDataTable Crew { get { return this.tableCrew; } }
        public CrewDetailDataTable CrewDetail { get { return this.tableCrewDetail; } }
        public CrewResourceDataTable CrewResource { get { return this.tableCrewResource; } }
        public DataSourceDataTable DataSource { get { return this.tableDataSource; } }
        public DefaultSpreadsheetLayoutDataTable DefaultSpreadsheetLayout { get { return this.tableDefaultSpreadsheetLayout; } }
        /// <summary>
        /// Estimate is one of the few tables here whose key is EstimateId itself. Many other tables
        /// carry an EstimateId column beside their own key.
        /// </summary>
        public EstimateDataTable Estimate { get { return this.tableEstimate; } }
        public EstimateGridLayoutDataTable EstimateGridLayout { get { return this.tableEstimateGridLayout; } }
        public EstimateGridLayoutCurrentDataTable EstimateGridLayoutCurrent { get { return this.tableEstimateGridLayoutCurrent; } }
        public EstimateRecommendedFieldDataTable EstimateRecommendedField { get { return this.tableEstimateRecommendedField; } }
        public EstimateSettingsGroupOrderDataTable EstimateSettingsGroupOrder { get { return this.tableEstimateSettingsGroupOrder; } }
        public ExternalReportDBConfigurationDataTable ExternalReportDBConfiguration { get { return this.tableExternalReportDBConfiguration; } }
        public ExternalReportDBErrorDataTable ExternalReportDBError { get { return this.tableExternalReportDBError; } }
        public ExternalReportDBEstimateDataTable ExternalReportDBEstimate { get { return this.tableExternalReportDBEstimate; } }
        public ExternalReportDBUserReadAccessDataTable ExternalReportDBUserReadAccess { get { return this.tableExternalReportDBUserReadAccess; } }
        public ExternalToolDataTable ExternalTool { get { return this.tableExternalTool; } }
        public FormattedFieldDataTable FormattedField { get { return this.tableFormattedField; } }
        public FormattedFieldListItemDataTable FormattedFieldListItem { get { return this.tableFormattedFieldListItem; } }
        public ImageDataDataTable ImageData { get { return this.tableImageData; } }
        /// <summary>
        /// ItemDataTable is the widest table in this file: 250 cached columns, of which 34 have
        /// public getters.
        /// </summary>
        public ItemDataTable Item { get { return this.tableItem; } }
        public ItemAttachmentDataTable ItemAttachment { get { return this.tableItemAttachment; } }
        public ItemCellFormatDataTable ItemCellFormat { get { return this.tableItemCellFormat; } }
        public LocationDataTable Location { get { return this.tableLocation; } }
        public MaterialClassDataTable MaterialClass { get { return this.tableMaterialClass; } }
        public ModelDataTable Model { get { return this.tableModel; } }
        public ModelAttachmentDataTable ModelAttachment { get { return this.tableModelAttachment; } }
        public ModelFieldDataTable ModelField { get { return this.tableModelField; } }
        public ModelFieldValueDataTable ModelFieldValue { get { return this.tableModelFieldValue; } }
        public ModelFormulaDataTable ModelFormula { get { return this.tableModelFormula; } }
        public ModelLineDataTable ModelLine { get { return this.tableModelLine; } }
        public ModelLineImageDataTable ModelLineImage { get { return this.tableModelLineImage; } }
        public ModelListItemDataTable ModelListItem { get { return this.tableModelListItem; } }
        public ModelTakeoffPassDataTable ModelTakeoffPass { get { return this.tableModelTakeoffPass; } }
        public ModelVariableDataTable ModelVariable { get { return this.tableModelVariable; } }
        public ModelVariablePassDataTable ModelVariablePass { get { return this.tableModelVariablePass; } }
        public ModelVariableValueDataTable ModelVariableValue { get { return this.tableModelVariableValue; } }
        public MultiCurrencyConversionDataTable MultiCurrencyConversion { get { return this.tableMultiCurrencyConversion; } }
        public NamedNoteDataTable NamedNote { get { return this.tableNamedNote; } }
        public OverlineDataTable Overline { get { return this.tableOverline; } }
        public PhaseDataTable Phase { get { return this.tablePhase; } }
        public RateTableDataTable RateTable { get { return this.tableRateTable; } }
        public RateTableColumnHeadingDataTable RateTableColumnHeading { get { return this.tableRateTableColumnHeading; } }
        public RateTableDetailDataTable RateTableDetail { get { return this.tableRateTableDetail; } }
        public ReportLayoutDataTable ReportLayout { get { return this.tableReportLayout; } }
        public ReportLayoutDetailDataTable ReportLayoutDetail { get { return this.tableReportLayoutDetail; } }
        /// <summary>
        /// The SelfPerform table also exposes four typed row events, unlike the other tables
        /// reached through these accessors.
        /// </summary>
        public SelfPerformDataTable SelfPerform { get { return this.tableSelfPerform; } }
        public SpreadsheetFilterDataTable SpreadsheetFilter { get { return this.tableSpreadsheetFilter; } }
        public SpreadsheetItemOrderDataTable SpreadsheetItemOrder { get { return this.tableSpreadsheetItemOrder; } }
        public SpreadsheetLayoutDataTable SpreadsheetLayout { get { return this.tableSpreadsheetLayout; } }
        public SpreadsheetLayoutDetailDataTable SpreadsheetLayoutDetail { get { return this.tableSpreadsheetLayoutDetail; } }
        public SpreadsheetSequenceDataTable SpreadsheetSequence { get { return this.tableSpreadsheetSequence; } }
        public StandardDBSettingsGroupOrderDataTable StandardDBSettingsGroupOrder { get { return this.tableStandardDBSettingsGroupOrder; } }
        public SubcategoryDataTable Subcategory { get { return this.tableSubcategory; } }
        public SubcontractorBidDataTable SubcontractorBid { get { return this.tableSubcontractorBid; } }
        /// <summary>
        /// The backing fields of the four TakeoffAudit accessors use the tablrenlaVio prefix rather
        /// than a tableTakeoff prefix. Only the field names differ; the property names and return
        /// types match the TakeoffAudit table classes.
        /// </summary>
        public TakeoffAuditDataTable TakeoffAudit { get { return this.tablrenlaVioAudit; } }
        public TakeoffAuditActionDataTable TakeoffAuditAction { get { return this.tablrenlaVioAuditAction; } }
        public TakeoffAuditDimensionDataTable TakeoffAuditDimension { get { return this.tablrenlaVioAuditDimension; } }
        public TakeoffAuditItemDataTable TakeoffAuditItem { get { return this.tablrenlaVioAuditItem; } }
        public UnitDataTable Unit { get { return this.tableUnit; } }
        public UnitConversionDataTable UnitConversion { get { return this.tableUnitConversion; } }
        public UnitConversionSystemDataTable UnitConversionSystem { get { return this.tableUnitConversionSystem; } }
        public WbsDefinitionDataTable WbsDefinition { get { return this.tableWbsDefinition; } }
        public WbsValueDataTable WbsValue { get { return this.tableWbsValue; } }
        /// <summary>
        /// User closes the list. Its table keys on a Guid column named ID rather than an int Id.
        /// </summary>
        public UserDataTable User { get { return this.tableUser; } }
        public partial class _BuildInfoDataTable : TypedTableBase<_BuildInfoRow> {
            /// <summary>
            /// Caches two columns. Id comes from the inline array in InitClass, while EstimateId is
            /// looked up by name even though that array does not hold it.
            /// </summary>
            private DataColumn columnId, columnEstimateId;
            /// <summary>
            /// TableName is set before InitClass, so _BuildInfo is already the table's name when
            /// Add and SetKey receive this table. BeginInit and EndInit bracket the column setup.
            /// </summary>
            public _BuildInfoDataTable() { this.TableName = "_BuildInfo"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Builds the table around an existing DataTable by passing both to CopyTableSettings.
            /// Neither InitClass nor InitVars runs here, so IdColumn and EstimateIdColumn stay null
            /// until InitVars is called.
            /// </summary>
            internal _BuildInfoDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Reads each column through the string indexer of base.Columns. That indexer returns
            /// null for a name no column carries, so a missing EstimateId leaves columnEstimateId
            /// null instead of throwing.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                // EstimateId is not in the array passed to Add in InitClass. This field is
                // non-null only if a column named EstimateId is present after Add and SetKey run.
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // Passes a one-element array holding an int column named Id, with true as the
                // third argument. Most other tables here take their arrays from a values class
                // instead.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("Id", typeof(int)) }, true);
                // SetKey comes after Add, whose array holds the Id column named here.
                TypedTableColumns.SetKey(this, "Id");
                // InitVars runs last, after Add and SetKey have finished with the column set, so
                // the cached fields reflect the final columns.
                this.InitVars();
            }
            /// <summary>
            /// The DataTable machinery calls this override when it builds a new row, so each row of
            /// this table is a _BuildInfoRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _BuildInfoRow(builder); }
            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates, so the row type the table
            /// reports agrees with the rows it makes.
            /// </summary>
            protected override Type GetRowType() { return typeof(_BuildInfoRow); }
        }
        public partial class _BuildInfoRow : DataRow { internal _BuildInfoRow(DataRowBuilder rb) : base(rb) { } }
        public partial class XmlStorageDataTable : TypedTableBase<XmlStorageRow> {
            /// <summary>
            /// Caches the key column XmlStorageId and the EstimateId column; both getters below
            /// return these fields without further checks.
            /// </summary>
            private DataColumn columnXmlStorageId, columnEstimateId;
            /// <summary>
            /// Follows the same order as the other public constructors in this file: set the name
            /// to XmlStorage first, then run InitClass between BeginInit and EndInit.
            /// </summary>
            public XmlStorageDataTable() { this.TableName = "XmlStorage"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Leaves all setup to CopyTableSettings. Until InitVars runs, XmlStorageIdColumn
            /// returns null.
            /// </summary>
            internal XmlStorageDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn XmlStorageIdColumn { get { return this.columnXmlStorageId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Both lookups go by name. Renaming a column in the values class without renaming it
            /// here turns the matching getter into null.
            /// </summary>
            internal void InitVars() {
                this.columnXmlStorageId = base.Columns["XmlStorageId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // The array comes from
                // XmlStorageValues.EstimateDBCreateTableValuedParameterColumns, with true as the
                // third argument. Adding, removing or renaming columns there changes this table as
                // well.
                TypedTableColumns.Add(this, XmlStorageValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // The key name XmlStorageId has to match a column from that array and the string
                // InitVars reads on the next call.
                TypedTableColumns.SetKey(this, "XmlStorageId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are XmlStorageRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new XmlStorageRow(builder); }
            protected override Type GetRowType() { return typeof(XmlStorageRow); }
        }
        public partial class XmlStorageRow : DataRow { internal XmlStorageRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _CoverPageDataTable : TypedTableBase<_CoverPageRow> {
            /// <summary>
            /// Caches two unit-name columns, DurationUnitName and JobUnitName, beside Id and
            /// EstimateId. All four have public getters.
            /// </summary>
            private DataColumn columnId, columnEstimateId, columnDurationUnitName, columnJobUnitName;
            /// <summary>
            /// Sets the table name _CoverPage before InitClass runs inside the BeginInit/EndInit
            /// pair.
            /// </summary>
            public _CoverPageDataTable() { this.TableName = "_CoverPage"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Skips InitClass. Whether DurationUnitName and JobUnitName exist depends on the table
            /// handed to CopyTableSettings, and their getters return null until InitVars runs.
            /// </summary>
            internal _CoverPageDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn DurationUnitNameColumn { get { return this.columnDurationUnitName; } }
            public DataColumn JobUnitNameColumn { get { return this.columnJobUnitName; } }
            /// <summary>
            /// Four independent lookups by name. If one name is absent, only that field ends up
            /// null and the other three still resolve.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnDurationUnitName = base.Columns["DurationUnitName"];
                this.columnJobUnitName = base.Columns["JobUnitName"];
            }
            private void InitClass() {
                // Columns come from _CoverPageValues. The key set on the next line is Id, the same
                // name InitVars reads into columnId.
                TypedTableColumns.Add(this, _CoverPageValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are _CoverPageRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _CoverPageRow(builder); }
            protected override Type GetRowType() { return typeof(_CoverPageRow); }
        }
        public partial class _CoverPageRow : DataRow { internal _CoverPageRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _CrewCalcDataTable : TypedTableBase<_CrewCalcRow> {
            /// <summary>
            /// Caches EqpRateTableId and LabRateTableId next to Id and EstimateId. ItemDataTable
            /// also caches columns under these two names.
            /// </summary>
            private DataColumn columnId, columnEstimateId, columnEqpRateTableId, columnLabRateTableId;
            public _CrewCalcDataTable() { this.TableName = "_CrewCalc"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings alone prepares the table, so all four column fields remain null
            /// until InitVars.
            /// </summary>
            internal _CrewCalcDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn EqpRateTableIdColumn { get { return this.columnEqpRateTableId; } }
            public DataColumn LabRateTableIdColumn { get { return this.columnLabRateTableId; } }
            /// <summary>
            /// Each lookup stands alone, so reordering these four lines changes nothing. A name
            /// missing from Columns yields a null field.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnEqpRateTableId = base.Columns["EqpRateTableId"];
                this.columnLabRateTableId = base.Columns["LabRateTableId"];
            }
            private void InitClass() {
                // _CrewCalcValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, _CrewCalcValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // Id is the key name here. The getter IdColumn returns the field InitVars fills
                // from that same name.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are _CrewCalcRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _CrewCalcRow(builder); }
            protected override Type GetRowType() { return typeof(_CrewCalcRow); }
        }
        public partial class _CrewCalcRow : DataRow { internal _CrewCalcRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _GeneralSettingsDataTable : TypedTableBase<_GeneralSettingsRow> {
            /// <summary>
            /// LastSpreadsheetSequenceId sits alongside Id and EstimateId. Its name ends in
            /// SpreadsheetSequenceId, the key name of SpreadsheetSequenceDataTable.
            /// </summary>
            private DataColumn columnId, columnEstimateId, columnLastSpreadsheetSequenceId;
            /// <summary>
            /// Names the table _GeneralSettings, then builds its columns inside BeginInit/EndInit.
            /// </summary>
            public _GeneralSettingsDataTable() { this.TableName = "_GeneralSettings"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so LastSpreadsheetSequenceIdColumn returns null until
            /// InitVars runs.
            /// </summary>
            internal _GeneralSettingsDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn LastSpreadsheetSequenceIdColumn { get { return this.columnLastSpreadsheetSequenceId; } }
            /// <summary>
            /// Resolves the three cached columns by name. Any absent name leaves its field null.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnLastSpreadsheetSequenceId = base.Columns["LastSpreadsheetSequenceId"];
            }
            private void InitClass() {
                // Columns come from _GeneralSettingsValues, with true as the third argument.
                TypedTableColumns.Add(this, _GeneralSettingsValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are _GeneralSettingsRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _GeneralSettingsRow(builder); }
            protected override Type GetRowType() { return typeof(_GeneralSettingsRow); }
        }
        public partial class _GeneralSettingsRow : DataRow { internal _GeneralSettingsRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _ProjectInfoDataTable : TypedTableBase<_ProjectInfoRow> {
            /// <summary>
            /// Caches only Id and EstimateId. Any other columns the values class supplies are
            /// reached through Columns by name, not through typed getters.
            /// </summary>
            private DataColumn columnId, columnEstimateId;
            /// <summary>
            /// Sets the _ProjectInfo name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public _ProjectInfoDataTable() { this.TableName = "_ProjectInfo"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal _ProjectInfoDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Two lookups by name. A missing column gives a null getter rather than an exception.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // _ProjectInfoValues provides the array, so this table's full column set is
                // defined there, not in this class.
                TypedTableColumns.Add(this, _ProjectInfoValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // Id is passed to SetKey after Add has received the array from _ProjectInfoValues.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are _ProjectInfoRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _ProjectInfoRow(builder); }
            protected override Type GetRowType() { return typeof(_ProjectInfoRow); }
        }
        public partial class _ProjectInfoRow : DataRow { internal _ProjectInfoRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _TotalsDataTable : TypedTableBase<_TotalsRow> {
            /// <summary>
            /// Caches TemplateParentDataSourceId beside Id and EstimateId. The first and last come
            /// from the inline array in InitClass.
            /// </summary>
            private DataColumn columnId, columnEstimateId, columnTemplateParentDataSourceId;
            /// <summary>
            /// Sets the _Totals name before the column setup inside BeginInit/EndInit.
            /// </summary>
            public _TotalsDataTable() { this.TableName = "_Totals"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// With only CopyTableSettings run, TemplateParentDataSourceIdColumn is null until
            /// InitVars.
            /// </summary>
            internal _TotalsDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn TemplateParentDataSourceIdColumn { get { return this.columnTemplateParentDataSourceId; } }
            /// <summary>
            /// EstimateId is read here although the inline array below has no such column. Its
            /// field is non-null only if a column of that name exists after Add and SetKey.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnTemplateParentDataSourceId = base.Columns["TemplateParentDataSourceId"];
            }
            private void InitClass() {
                // Two int columns are written out inline, Id and TemplateParentDataSourceId, with
                // true as the third argument. No values class is involved.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("Id", typeof(int)), new DataColumn("TemplateParentDataSourceId", typeof(int)) }, true);
                // SetKey receives Id, which is the first column of the inline array.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are _TotalsRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _TotalsRow(builder); }
            protected override Type GetRowType() { return typeof(_TotalsRow); }
        }
        public partial class _TotalsRow : DataRow { internal _TotalsRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _UserFieldNamesDataTable : TypedTableBase<_UserFieldNamesRow> {
            /// <summary>
            /// Caches Id and EstimateId only.
            /// </summary>
            private DataColumn columnId, columnEstimateId;
            /// <summary>
            /// Sets the _UserFieldNames name, then builds columns between BeginInit and EndInit.
            /// </summary>
            public _UserFieldNamesDataTable() { this.TableName = "_UserFieldNames"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal _UserFieldNamesDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Name lookups that leave a field null when the column is absent.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // _UserFieldNamesValues defines the columns, with true as the third argument.
                TypedTableColumns.Add(this, _UserFieldNamesValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are _UserFieldNamesRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _UserFieldNamesRow(builder); }
            protected override Type GetRowType() { return typeof(_UserFieldNamesRow); }
        }
        public partial class _UserFieldNamesRow : DataRow { internal _UserFieldNamesRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AddonDataTable : TypedTableBase<AddonRow> {
            /// <summary>
            /// Caches AddonId, EstimateId and SubcategoryId. The last shares its name with the key
            /// of SubcategoryDataTable.
            /// </summary>
            private DataColumn columnAddonId, columnEstimateId, columnSubcategoryId;
            /// <summary>
            /// The table name is Addon, while InitClass draws columns from a values class with a
            /// different name, EstimateAddonValues.
            /// </summary>
            public AddonDataTable() { this.TableName = "Addon"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only. AddonIdColumn, EstimateIdColumn and SubcategoryIdColumn stay
            /// null until InitVars.
            /// </summary>
            internal AddonDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AddonIdColumn { get { return this.columnAddonId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn SubcategoryIdColumn { get { return this.columnSubcategoryId; } }
            /// <summary>
            /// Three lookups by name. The string must match the column names EstimateAddonValues
            /// produces.
            /// </summary>
            internal void InitVars() {
                this.columnAddonId = base.Columns["AddonId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnSubcategoryId = base.Columns["SubcategoryId"];
            }
            private void InitClass() {
                // Uses EstimateAddonValues, not a class named AddonValues, with true as the third
                // argument.
                TypedTableColumns.Add(this, EstimateAddonValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // AddonId is the key name. AddonBondDataTable also caches a column named AddonId.
                TypedTableColumns.SetKey(this, "AddonId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AddonRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddonRow(builder); }
            protected override Type GetRowType() { return typeof(AddonRow); }
        }
        public partial class AddonRow : DataRow { internal AddonRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AddonBasisDataTable : TypedTableBase<AddonBasisRow> {
            /// <summary>
            /// Caches the key AddonBasisId and EstimateId.
            /// </summary>
            private DataColumn columnAddonBasisId, columnEstimateId;
            /// <summary>
            /// Sets the AddonBasis name, then runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public AddonBasisDataTable() { this.TableName = "AddonBasis"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal AddonBasisDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AddonBasisIdColumn { get { return this.columnAddonBasisId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Name lookups. An absent name yields null.
            /// </summary>
            internal void InitVars() {
                this.columnAddonBasisId = base.Columns["AddonBasisId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // AddonBasisValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, AddonBasisValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // AddonBasisId is the key name given to SetKey, matching the first lookup in
                // InitVars.
                TypedTableColumns.SetKey(this, "AddonBasisId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AddonBasisRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddonBasisRow(builder); }
            protected override Type GetRowType() { return typeof(AddonBasisRow); }
        }
        public partial class AddonBasisRow : DataRow { internal AddonBasisRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AddonBondDataTable : TypedTableBase<AddonBondRow> {
            /// <summary>
            /// Caches AddonBondId, AddonId and EstimateId. AddonId matches the key name of
            /// AddonDataTable.
            /// </summary>
            private DataColumn columnAddonBondId, columnAddonId, columnEstimateId;
            /// <summary>
            /// Sets the AddonBond name before InitClass.
            /// </summary>
            public AddonBondDataTable() { this.TableName = "AddonBond"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// With only CopyTableSettings run, all three column fields are null until InitVars
            /// runs.
            /// </summary>
            internal AddonBondDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AddonBondIdColumn { get { return this.columnAddonBondId; } }
            public DataColumn AddonIdColumn { get { return this.columnAddonId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Three name lookups, each independent of the others.
            /// </summary>
            internal void InitVars() {
                this.columnAddonBondId = base.Columns["AddonBondId"];
                this.columnAddonId = base.Columns["AddonId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // AddonBondValues defines the columns, with true as the third argument.
                TypedTableColumns.Add(this, AddonBondValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // The key is AddonBondId, not AddonId. AddonId is only a cached column here.
                TypedTableColumns.SetKey(this, "AddonBondId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AddonBondRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddonBondRow(builder); }
            protected override Type GetRowType() { return typeof(AddonBondRow); }
        }
        public partial class AddonBondRow : DataRow { internal AddonBondRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AddressBookCompanyDataTable : TypedTableBase<AddressBookCompanyRow> {
            /// <summary>
            /// Caches AddressBookCompanyId and EstimateId.
            /// </summary>
            private DataColumn columnAddressBookCompanyId, columnEstimateId;
            /// <summary>
            /// Sets the AddressBookCompany name, then builds columns between BeginInit and EndInit.
            /// </summary>
            public AddressBookCompanyDataTable() { this.TableName = "AddressBookCompany"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal AddressBookCompanyDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AddressBookCompanyIdColumn { get { return this.columnAddressBookCompanyId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Lookups by name. A missing column leaves its getter returning null.
            /// </summary>
            internal void InitVars() {
                this.columnAddressBookCompanyId = base.Columns["AddressBookCompanyId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // Columns come from AddressBookCompanyValues, with true as the third argument.
                TypedTableColumns.Add(this, AddressBookCompanyValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "AddressBookCompanyId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AddressBookCompanyRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AddressBookCompanyRow(builder); }
            protected override Type GetRowType() { return typeof(AddressBookCompanyRow); }
        }
        public partial class AddressBookCompanyRow : DataRow { internal AddressBookCompanyRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AlternateDataTable : TypedTableBase<AlternateRow> {
            /// <summary>
            /// Caches four columns. AlternateStatusId matches the key name of
            /// AlternateStatusDataTable, and UnitName is a name column rather than an id.
            /// </summary>
            private DataColumn columnAlternateId, columnEstimateId, columnAlternateStatusId, columnUnitName;
            /// <summary>
            /// Sets the Alternate name, then runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public AlternateDataTable() { this.TableName = "Alternate"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the four getters return null until InitVars.
            /// </summary>
            internal AlternateDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AlternateIdColumn { get { return this.columnAlternateId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn AlternateStatusIdColumn { get { return this.columnAlternateStatusId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Four lookups by name. One absent column nulls only its own field.
            /// </summary>
            internal void InitVars() {
                this.columnAlternateId = base.Columns["AlternateId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnAlternateStatusId = base.Columns["AlternateStatusId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // AlternateValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, AlternateValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // AlternateId is the key. OverlineDataTable and ItemDataTable also cache columns
                // named AlternateId.
                TypedTableColumns.SetKey(this, "AlternateId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AlternateRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AlternateRow(builder); }
            protected override Type GetRowType() { return typeof(AlternateRow); }
        }
        public partial class AlternateRow : DataRow { internal AlternateRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AlternateStatusDataTable : TypedTableBase<AlternateStatusRow> {
            /// <summary>
            /// Caches AlternateStatusId and EstimateId.
            /// </summary>
            private DataColumn columnAlternateStatusId, columnEstimateId;
            /// <summary>
            /// Sets the AlternateStatus name before InitClass.
            /// </summary>
            public AlternateStatusDataTable() { this.TableName = "AlternateStatus"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal AlternateStatusDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AlternateStatusIdColumn { get { return this.columnAlternateStatusId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Name lookups with null for an absent name.
            /// </summary>
            internal void InitVars() {
                this.columnAlternateStatusId = base.Columns["AlternateStatusId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // AlternateStatusValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, AlternateStatusValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "AlternateStatusId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AlternateStatusRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AlternateStatusRow(builder); }
            protected override Type GetRowType() { return typeof(AlternateStatusRow); }
        }
        public partial class AlternateStatusRow : DataRow { internal AlternateStatusRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AssemblyDataTable : TypedTableBase<AssemblyRow> {
            /// <summary>
            /// Caches six columns: the key AssemblyId, EstimateId, ParentDataSourceId,
            /// TakeoffAuditId, and the two name columns ProdRateUnitName and UnitName.
            /// </summary>
            private DataColumn columnAssemblyId, columnEstimateId, columnParentDataSourceId, columnProdRateUnitName,
                    columnTakeoffAuditId, columnUnitName;
            /// <summary>
            /// Sets the Assembly name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public AssemblyDataTable() { this.TableName = "Assembly"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings alone leaves all six fields null until InitVars.
            /// </summary>
            internal AssemblyDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ParentDataSourceIdColumn { get { return this.columnParentDataSourceId; } }
            public DataColumn ProdRateUnitNameColumn { get { return this.columnProdRateUnitName; } }
            public DataColumn TakeoffAuditIdColumn { get { return this.columnTakeoffAuditId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Six lookups by name. Each string must match a column the values class produces, or
            /// its getter returns null.
            /// </summary>
            internal void InitVars() {
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnParentDataSourceId = base.Columns["ParentDataSourceId"];
                this.columnProdRateUnitName = base.Columns["ProdRateUnitName"];
                this.columnTakeoffAuditId = base.Columns["TakeoffAuditId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // Uses EstimateAssemblyValues, whose name differs from the table's, with true as
                // the third argument.
                TypedTableColumns.Add(this, EstimateAssemblyValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // AssemblyId is the key. AssemblyAttachment, AssemblyDetail, Overline,
                // ModelTakeoffPass and Item each cache a column of this name too.
                TypedTableColumns.SetKey(this, "AssemblyId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AssemblyRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssemblyRow(builder); }
            protected override Type GetRowType() { return typeof(AssemblyRow); }
        }
        public partial class AssemblyRow : DataRow { internal AssemblyRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AssemblyAttachmentDataTable : TypedTableBase<AssemblyAttachmentRow> {
            /// <summary>
            /// Caches the attachment key, EstimateId, AssemblyId and ParentDataSourceId.
            /// </summary>
            private DataColumn columnAssemblyAttachmentId, columnEstimateId, columnAssemblyId,
                    columnParentDataSourceId;
            /// <summary>
            /// Sets the AssemblyAttachment name before InitClass.
            /// </summary>
            public AssemblyAttachmentDataTable() { this.TableName = "AssemblyAttachment"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the four getters are null until InitVars.
            /// </summary>
            internal AssemblyAttachmentDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AssemblyAttachmentIdColumn { get { return this.columnAssemblyAttachmentId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn ParentDataSourceIdColumn { get { return this.columnParentDataSourceId; } }
            /// <summary>
            /// Four independent lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnAssemblyAttachmentId = base.Columns["AssemblyAttachmentId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnParentDataSourceId = base.Columns["ParentDataSourceId"];
            }
            private void InitClass() {
                // AssemblyAttachmentValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, AssemblyAttachmentValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // The key is AssemblyAttachmentId. AssemblyId here is an ordinary cached column.
                TypedTableColumns.SetKey(this, "AssemblyAttachmentId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AssemblyAttachmentRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssemblyAttachmentRow(builder); }
            protected override Type GetRowType() { return typeof(AssemblyAttachmentRow); }
        }
        public partial class AssemblyAttachmentRow : DataRow { internal AssemblyAttachmentRow(DataRowBuilder rb) : base(rb) { } }
        public partial class AssemblyDetailDataTable : TypedTableBase<AssemblyDetailRow> {
            /// <summary>
            /// Caches five columns, among them PhaseCode and SelectAtTakeoffUnitOfMeasure, beside
            /// the key, EstimateId and AssemblyId.
            /// </summary>
            private DataColumn columnAssemblyDetailId, columnEstimateId, columnAssemblyId, columnPhaseCode,
                    columnSelectAtTakeoffUnitOfMeasure;
            /// <summary>
            /// Sets the AssemblyDetail name, then builds columns between BeginInit and EndInit.
            /// </summary>
            public AssemblyDetailDataTable() { this.TableName = "AssemblyDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so all five column fields stay null until InitVars runs.
            /// </summary>
            internal AssemblyDetailDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn AssemblyDetailIdColumn { get { return this.columnAssemblyDetailId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            public DataColumn SelectAtTakeoffUnitOfMeasureColumn { get { return this.columnSelectAtTakeoffUnitOfMeasure; } }
            /// <summary>
            /// Five lookups by name. An absent SelectAtTakeoffUnitOfMeasure, for instance, nulls
            /// just that one getter.
            /// </summary>
            internal void InitVars() {
                this.columnAssemblyDetailId = base.Columns["AssemblyDetailId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnSelectAtTakeoffUnitOfMeasure = base.Columns["SelectAtTakeoffUnitOfMeasure"];
            }
            private void InitClass() {
                // AssemblyDetailValues defines the array, with true as the third argument.
                TypedTableColumns.Add(this, AssemblyDetailValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // AssemblyDetailId is the key name. ItemDataTable caches a column under the same
                // name.
                TypedTableColumns.SetKey(this, "AssemblyDetailId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are AssemblyDetailRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssemblyDetailRow(builder); }
            protected override Type GetRowType() { return typeof(AssemblyDetailRow); }
        }
        public partial class AssemblyDetailRow : DataRow { internal AssemblyDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class BidGroupDataTable : TypedTableBase<BidGroupRow> {
            /// <summary>
            /// Caches BidGroupId and EstimateId.
            /// </summary>
            private DataColumn columnBidGroupId, columnEstimateId;
            /// <summary>
            /// Sets the BidGroup name before InitClass.
            /// </summary>
            public BidGroupDataTable() { this.TableName = "BidGroup"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal BidGroupDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn BidGroupIdColumn { get { return this.columnBidGroupId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Name lookups that yield null for a missing column.
            /// </summary>
            internal void InitVars() {
                this.columnBidGroupId = base.Columns["BidGroupId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // BidGroupValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, BidGroupValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // BidGroupId is the key. BidGroupSelection, SubcontractorBid and Item also cache a
                // BidGroupId column.
                TypedTableColumns.SetKey(this, "BidGroupId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are BidGroupRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BidGroupRow(builder); }
            protected override Type GetRowType() { return typeof(BidGroupRow); }
        }
        public partial class BidGroupRow : DataRow { internal BidGroupRow(DataRowBuilder rb) : base(rb) { } }
        public partial class BidGroupSelectionDataTable : TypedTableBase<BidGroupSelectionRow> {
            /// <summary>
            /// Caches five columns: the key, EstimateId, BidGroupId, and the two selection ids
            /// SelectedItemId and SelectedSubcontractorBidId.
            /// </summary>
            private DataColumn columnBidGroupSelectionId, columnEstimateId, columnBidGroupId, columnSelectedItemId,
                    columnSelectedSubcontractorBidId;
            /// <summary>
            /// Sets the BidGroupSelection name, then runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public BidGroupSelectionDataTable() { this.TableName = "BidGroupSelection"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// With only CopyTableSettings run, all five getters are null until InitVars.
            /// </summary>
            internal BidGroupSelectionDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn BidGroupSelectionIdColumn { get { return this.columnBidGroupSelectionId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn BidGroupIdColumn { get { return this.columnBidGroupId; } }
            public DataColumn SelectedItemIdColumn { get { return this.columnSelectedItemId; } }
            public DataColumn SelectedSubcontractorBidIdColumn { get { return this.columnSelectedSubcontractorBidId; } }
            /// <summary>
            /// Five independent lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnBidGroupSelectionId = base.Columns["BidGroupSelectionId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnBidGroupId = base.Columns["BidGroupId"];
                this.columnSelectedItemId = base.Columns["SelectedItemId"];
                this.columnSelectedSubcontractorBidId = base.Columns["SelectedSubcontractorBidId"];
            }
            private void InitClass() {
                // BidGroupSelectionValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, BidGroupSelectionValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // The key is BidGroupSelectionId. BidGroupId here is a plain cached column.
                TypedTableColumns.SetKey(this, "BidGroupSelectionId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are BidGroupSelectionRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BidGroupSelectionRow(builder); }
            protected override Type GetRowType() { return typeof(BidGroupSelectionRow); }
        }
        public partial class BidGroupSelectionRow : DataRow { internal BidGroupSelectionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CityCostIndexDataTable : TypedTableBase<CityCostIndexRow> {
            /// <summary>
            /// Caches CityCostIndexId and EstimateId.
            /// </summary>
            private DataColumn columnCityCostIndexId, columnEstimateId;
            /// <summary>
            /// Sets the CityCostIndex name before building the columns.
            /// </summary>
            public CityCostIndexDataTable() { this.TableName = "CityCostIndex"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal CityCostIndexDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn CityCostIndexIdColumn { get { return this.columnCityCostIndexId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Lookups by name. A missing column yields a null field.
            /// </summary>
            internal void InitVars() {
                this.columnCityCostIndexId = base.Columns["CityCostIndexId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // CityCostIndexValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, CityCostIndexValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // CityCostIndexId is the key. CityCostIndexDetailDataTable caches a column of the
                // same name.
                TypedTableColumns.SetKey(this, "CityCostIndexId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are CityCostIndexRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CityCostIndexRow(builder); }
            protected override Type GetRowType() { return typeof(CityCostIndexRow); }
        }
        public partial class CityCostIndexRow : DataRow { internal CityCostIndexRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CityCostIndexDetailDataTable : TypedTableBase<CityCostIndexDetailRow> {
            /// <summary>
            /// Caches the detail key, EstimateId and CityCostIndexId.
            /// </summary>
            private DataColumn columnCityCostIndexDetailId, columnEstimateId, columnCityCostIndexId;
            /// <summary>
            /// Sets the CityCostIndexDetail name, then runs InitClass between BeginInit and
            /// EndInit.
            /// </summary>
            public CityCostIndexDetailDataTable() { this.TableName = "CityCostIndexDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so the three fields remain null until InitVars.
            /// </summary>
            internal CityCostIndexDetailDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn CityCostIndexDetailIdColumn { get { return this.columnCityCostIndexDetailId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn CityCostIndexIdColumn { get { return this.columnCityCostIndexId; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnCityCostIndexDetailId = base.Columns["CityCostIndexDetailId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnCityCostIndexId = base.Columns["CityCostIndexId"];
            }
            private void InitClass() {
                // CityCostIndexDetailValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, CityCostIndexDetailValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "CityCostIndexDetailId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are CityCostIndexDetailRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CityCostIndexDetailRow(builder); }
            protected override Type GetRowType() { return typeof(CityCostIndexDetailRow); }
        }
        public partial class CityCostIndexDetailRow : DataRow { internal CityCostIndexDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CrewDataTable : TypedTableBase<CrewRow> {
            /// <summary>
            /// Caches CrewId and EstimateId.
            /// </summary>
            private DataColumn columnCrewId, columnEstimateId;
            /// <summary>
            /// Sets the Crew name before InitClass.
            /// </summary>
            public CrewDataTable() { this.TableName = "Crew"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal CrewDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn CrewIdColumn { get { return this.columnCrewId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Name lookups that leave a field null when the column is absent.
            /// </summary>
            internal void InitVars() {
                this.columnCrewId = base.Columns["CrewId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // CrewValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, CrewValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // CrewId is the key. CrewDetailDataTable and ItemDataTable also cache a CrewId
                // column.
                TypedTableColumns.SetKey(this, "CrewId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are CrewRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CrewRow(builder); }
            protected override Type GetRowType() { return typeof(CrewRow); }
        }
        public partial class CrewRow : DataRow { internal CrewRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CrewDetailDataTable : TypedTableBase<CrewDetailRow> {
            /// <summary>
            /// Caches CrewDetailId, EstimateId, CrewId and CrewResourceId. The last two match the
            /// key names of CrewDataTable and CrewResourceDataTable.
            /// </summary>
            private DataColumn columnCrewDetailId, columnEstimateId, columnCrewId, columnCrewResourceId;
            /// <summary>
            /// Sets the CrewDetail name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public CrewDetailDataTable() { this.TableName = "CrewDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the four getters are null until InitVars.
            /// </summary>
            internal CrewDetailDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn CrewDetailIdColumn { get { return this.columnCrewDetailId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn CrewIdColumn { get { return this.columnCrewId; } }
            public DataColumn CrewResourceIdColumn { get { return this.columnCrewResourceId; } }
            /// <summary>
            /// Four independent lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnCrewDetailId = base.Columns["CrewDetailId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnCrewId = base.Columns["CrewId"];
                this.columnCrewResourceId = base.Columns["CrewResourceId"];
            }
            private void InitClass() {
                // CrewDetailValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, CrewDetailValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // The key is CrewDetailId. The two other id columns are ordinary cached columns.
                TypedTableColumns.SetKey(this, "CrewDetailId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are CrewDetailRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CrewDetailRow(builder); }
            protected override Type GetRowType() { return typeof(CrewDetailRow); }
        }
        public partial class CrewDetailRow : DataRow { internal CrewDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class CrewResourceDataTable : TypedTableBase<CrewResourceRow> {
            /// <summary>
            /// Caches the key CrewResourceId, EstimateId and Name.
            /// </summary>
            private DataColumn columnCrewResourceId, columnEstimateId, columnName;
            /// <summary>
            /// Sets the CrewResource name before InitClass.
            /// </summary>
            public CrewResourceDataTable() { this.TableName = "CrewResource"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal CrewResourceDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn CrewResourceIdColumn { get { return this.columnCrewResourceId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            /// <summary>
            /// Three lookups by name. Name is looked up with the same string that
            /// LocationDataTable, MaterialClassDataTable and UnitDataTable use.
            /// </summary>
            internal void InitVars() {
                this.columnCrewResourceId = base.Columns["CrewResourceId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // CrewResourceValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, CrewResourceValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "CrewResourceId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are CrewResourceRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CrewResourceRow(builder); }
            protected override Type GetRowType() { return typeof(CrewResourceRow); }
        }
        public partial class CrewResourceRow : DataRow { internal CrewResourceRow(DataRowBuilder rb) : base(rb) { } }
        public partial class DataSourceDataTable : TypedTableBase<DataSourceRow> {
            /// <summary>
            /// Caches DataSourceId and EstimateId.
            /// </summary>
            private DataColumn columnDataSourceId, columnEstimateId;
            /// <summary>
            /// Sets the DataSource name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public DataSourceDataTable() { this.TableName = "DataSource"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal DataSourceDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn DataSourceIdColumn { get { return this.columnDataSourceId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Name lookups. An absent column leaves its getter null.
            /// </summary>
            internal void InitVars() {
                this.columnDataSourceId = base.Columns["DataSourceId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // DataSourceValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, DataSourceValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "DataSourceId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are DataSourceRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DataSourceRow(builder); }
            protected override Type GetRowType() { return typeof(DataSourceRow); }
        }
        public partial class DataSourceRow : DataRow { internal DataSourceRow(DataRowBuilder rb) : base(rb) { } }
        public partial class DefaultSpreadsheetLayoutDataTable : TypedTableBase<DefaultSpreadsheetLayoutRow> {
            /// <summary>
            /// Caches Id and SpreadsheetLayoutId. Unlike the tables above it, this one has no
            /// EstimateId field.
            /// </summary>
            private DataColumn columnId, columnSpreadsheetLayoutId;
            /// <summary>
            /// Sets the DefaultSpreadsheetLayout name before InitClass.
            /// </summary>
            public DefaultSpreadsheetLayoutDataTable() { this.TableName = "DefaultSpreadsheetLayout"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so both getters return null until InitVars.
            /// </summary>
            internal DefaultSpreadsheetLayoutDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn SpreadsheetLayoutIdColumn { get { return this.columnSpreadsheetLayoutId; } }
            /// <summary>
            /// Two lookups. SpreadsheetLayoutId is also looked up by
            /// SpreadsheetLayoutDetailDataTable.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnSpreadsheetLayoutId = base.Columns["SpreadsheetLayoutId"];
            }
            private void InitClass() {
                // DefaultSpreadsheetLayoutValues supplies the array, with false as the third
                // argument. This is the first table in the file to pass false.
                TypedTableColumns.Add(this, DefaultSpreadsheetLayoutValues.EstimateDBCreateTableValuedParameterColumns(), false);
                // Id is given to SetKey after Add has received the DefaultSpreadsheetLayoutValues
                // array.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are DefaultSpreadsheetLayoutRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DefaultSpreadsheetLayoutRow(builder); }
            protected override Type GetRowType() { return typeof(DefaultSpreadsheetLayoutRow); }
        }
        public partial class DefaultSpreadsheetLayoutRow : DataRow { internal DefaultSpreadsheetLayoutRow(DataRowBuilder rb) : base(rb) { } }
        public partial class EstimateDataTable : TypedTableBase<EstimateRow> {
            /// <summary>
            /// Caches EstimateId, which is this table's key, and BranchId. Both come from the
            /// inline array in InitClass.
            /// </summary>
            private DataColumn columnEstimateId, columnBranchId;
            /// <summary>
            /// Sets the Estimate name, then builds its two columns inside BeginInit/EndInit.
            /// </summary>
            public EstimateDataTable() { this.TableName = "Estimate"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so EstimateIdColumn and BranchIdColumn are null until
            /// InitVars.
            /// </summary>
            internal EstimateDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn BranchIdColumn { get { return this.columnBranchId; } }
            /// <summary>
            /// Both names appear in the inline array below, so after InitClass both fields hold
            /// columns whenever Add keeps the columns under those names.
            /// </summary>
            internal void InitVars() {
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnBranchId = base.Columns["BranchId"];
            }
            private void InitClass() {
                // Writes the columns inline: EstimateId as int and BranchId as Guid, with false as
                // the third argument. No values class supplies them.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("EstimateId", typeof(int)), new DataColumn("BranchId", typeof(global::System.Guid)) }, false);
                // The key here is EstimateId, the column most other tables carry as a plain cached
                // column.
                TypedTableColumns.SetKey(this, "EstimateId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are EstimateRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EstimateRow(builder); }
            protected override Type GetRowType() { return typeof(EstimateRow); }
        }
        public partial class EstimateRow : DataRow { internal EstimateRow(DataRowBuilder rb) : base(rb) { } }
        public partial class EstimateGridLayoutDataTable : TypedTableBase<EstimateGridLayoutRow> {
            /// <summary>
            /// Caches a single column, Id.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the EstimateGridLayout name before InitClass.
            /// </summary>
            public EstimateGridLayoutDataTable() { this.TableName = "EstimateGridLayout"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so IdColumn is null until InitVars.
            /// </summary>
            internal EstimateGridLayoutDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup. If no column is named Id, IdColumn stays null.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // EstimateGridLayoutValues supplies the array, with false as the third argument.
                TypedTableColumns.Add(this, EstimateGridLayoutValues.EstimateDBCreateTableValuedParameterColumns(), false);
                // Id is the key. EstimateGridLayoutCurrentDataTable caches a column named
                // EstimateGridLayoutId.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are EstimateGridLayoutRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EstimateGridLayoutRow(builder); }
            protected override Type GetRowType() { return typeof(EstimateGridLayoutRow); }
        }
        public partial class EstimateGridLayoutRow : DataRow { internal EstimateGridLayoutRow(DataRowBuilder rb) : base(rb) { } }
        public partial class EstimateGridLayoutCurrentDataTable : TypedTableBase<EstimateGridLayoutCurrentRow> {
            /// <summary>
            /// Caches Id and EstimateGridLayoutId, with no EstimateId field.
            /// </summary>
            private DataColumn columnId, columnEstimateGridLayoutId;
            /// <summary>
            /// Sets the EstimateGridLayoutCurrent name, then runs InitClass between BeginInit and
            /// EndInit.
            /// </summary>
            public EstimateGridLayoutCurrentDataTable() { this.TableName = "EstimateGridLayoutCurrent"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal EstimateGridLayoutCurrentDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateGridLayoutIdColumn { get { return this.columnEstimateGridLayoutId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateGridLayoutId = base.Columns["EstimateGridLayoutId"];
            }
            private void InitClass() {
                // EstimateGridLayoutCurrentValues supplies the columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, EstimateGridLayoutCurrentValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are EstimateGridLayoutCurrentRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EstimateGridLayoutCurrentRow(builder); }
            protected override Type GetRowType() { return typeof(EstimateGridLayoutCurrentRow); }
        }
        public partial class EstimateGridLayoutCurrentRow : DataRow { internal EstimateGridLayoutCurrentRow(DataRowBuilder rb) : base(rb) { } }
        public partial class EstimateRecommendedFieldDataTable : TypedTableBase<EstimateRecommendedFieldRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the EstimateRecommendedField name before InitClass.
            /// </summary>
            public EstimateRecommendedFieldDataTable() { this.TableName = "EstimateRecommendedField"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal EstimateRecommendedFieldDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One name lookup that leaves columnId null if the column is absent.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // EstimateRecommendedFieldValues supplies the columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, EstimateRecommendedFieldValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are EstimateRecommendedFieldRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EstimateRecommendedFieldRow(builder); }
            protected override Type GetRowType() { return typeof(EstimateRecommendedFieldRow); }
        }
        public partial class EstimateRecommendedFieldRow : DataRow { internal EstimateRecommendedFieldRow(DataRowBuilder rb) : base(rb) { } }
        public partial class EstimateSettingsGroupOrderDataTable : TypedTableBase<EstimateSettingsGroupOrderRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the EstimateSettingsGroupOrder name before building columns.
            /// </summary>
            public EstimateSettingsGroupOrderDataTable() { this.TableName = "EstimateSettingsGroupOrder"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal EstimateSettingsGroupOrderDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // EstimateSettingsGroupOrderValues supplies the columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, EstimateSettingsGroupOrderValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are EstimateSettingsGroupOrderRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EstimateSettingsGroupOrderRow(builder); }
            protected override Type GetRowType() { return typeof(EstimateSettingsGroupOrderRow); }
        }
        public partial class EstimateSettingsGroupOrderRow : DataRow { internal EstimateSettingsGroupOrderRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ExternalReportDBConfigurationDataTable : TypedTableBase<ExternalReportDBConfigurationRow> {
            /// <summary>
            /// Caches Id only. Three other tables cache a column named
            /// ExternalReportDBConfigurationId.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the ExternalReportDBConfiguration name, then runs InitClass inside
            /// BeginInit/EndInit.
            /// </summary>
            public ExternalReportDBConfigurationDataTable() { this.TableName = "ExternalReportDBConfiguration"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ExternalReportDBConfigurationDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup. Its result is null when no Id column exists.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // ExternalReportDBConfigurationValues supplies the array, with false as the third
                // argument.
                TypedTableColumns.Add(this, ExternalReportDBConfigurationValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ExternalReportDBConfigurationRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ExternalReportDBConfigurationRow(builder); }
            protected override Type GetRowType() { return typeof(ExternalReportDBConfigurationRow); }
        }
        public partial class ExternalReportDBConfigurationRow : DataRow { internal ExternalReportDBConfigurationRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ExternalReportDBErrorDataTable : TypedTableBase<ExternalReportDBErrorRow> {
            /// <summary>
            /// Caches Id and ExternalReportDBConfigurationId.
            /// </summary>
            private DataColumn columnId, columnExternalReportDBConfigurationId;
            /// <summary>
            /// Sets the ExternalReportDBError name before InitClass.
            /// </summary>
            public ExternalReportDBErrorDataTable() { this.TableName = "ExternalReportDBError"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so both getters are null until InitVars.
            /// </summary>
            internal ExternalReportDBErrorDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn ExternalReportDBConfigurationIdColumn { get { return this.columnExternalReportDBConfigurationId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnExternalReportDBConfigurationId = base.Columns["ExternalReportDBConfigurationId"];
            }
            private void InitClass() {
                // ExternalReportDBErrorValues supplies the columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, ExternalReportDBErrorValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ExternalReportDBErrorRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ExternalReportDBErrorRow(builder); }
            protected override Type GetRowType() { return typeof(ExternalReportDBErrorRow); }
        }
        public partial class ExternalReportDBErrorRow : DataRow { internal ExternalReportDBErrorRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ExternalReportDBEstimateDataTable : TypedTableBase<ExternalReportDBEstimateRow> {
            /// <summary>
            /// Caches Id, EstimateId and ExternalReportDBConfigurationId. It is one of the few
            /// tables passing false that still caches EstimateId.
            /// </summary>
            private DataColumn columnId, columnEstimateId, columnExternalReportDBConfigurationId;
            /// <summary>
            /// Sets the ExternalReportDBEstimate name, then builds columns between BeginInit and
            /// EndInit.
            /// </summary>
            public ExternalReportDBEstimateDataTable() { this.TableName = "ExternalReportDBEstimate"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the three fields remain null until InitVars.
            /// </summary>
            internal ExternalReportDBEstimateDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ExternalReportDBConfigurationIdColumn { get { return this.columnExternalReportDBConfigurationId; } }
            /// <summary>
            /// Three lookups by name. Whether EstimateId resolves depends on what the values class
            /// array and Add leave in place.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnExternalReportDBConfigurationId = base.Columns["ExternalReportDBConfigurationId"];
            }
            private void InitClass() {
                // ExternalReportDBEstimateValues supplies the array, with false as the third
                // argument, unlike most tables with an EstimateId field.
                TypedTableColumns.Add(this, ExternalReportDBEstimateValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ExternalReportDBEstimateRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ExternalReportDBEstimateRow(builder); }
            protected override Type GetRowType() { return typeof(ExternalReportDBEstimateRow); }
        }
        public partial class ExternalReportDBEstimateRow : DataRow { internal ExternalReportDBEstimateRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ExternalReportDBUserReadAccessDataTable : TypedTableBase<ExternalReportDBUserReadAccessRow> {
            /// <summary>
            /// Caches Id and ExternalReportDBConfigurationId.
            /// </summary>
            private DataColumn columnId, columnExternalReportDBConfigurationId;
            /// <summary>
            /// Sets the ExternalReportDBUserReadAccess name before InitClass.
            /// </summary>
            public ExternalReportDBUserReadAccessDataTable() { this.TableName = "ExternalReportDBUserReadAccess"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ExternalReportDBUserReadAccessDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn ExternalReportDBConfigurationIdColumn { get { return this.columnExternalReportDBConfigurationId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnExternalReportDBConfigurationId = base.Columns["ExternalReportDBConfigurationId"];
            }
            private void InitClass() {
                // ExternalReportDBUserReadAccessValues supplies the columns, with false as the
                // third argument.
                TypedTableColumns.Add(this, ExternalReportDBUserReadAccessValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ExternalReportDBUserReadAccessRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ExternalReportDBUserReadAccessRow(builder); }
            protected override Type GetRowType() { return typeof(ExternalReportDBUserReadAccessRow); }
        }
        public partial class ExternalReportDBUserReadAccessRow : DataRow { internal ExternalReportDBUserReadAccessRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ExternalToolDataTable : TypedTableBase<ExternalToolRow> {
            /// <summary>
            /// Caches Id and ExternalReportDBConfigurationId, the same pair as the error and
            /// read-access tables.
            /// </summary>
            private DataColumn columnId, columnExternalReportDBConfigurationId;
            /// <summary>
            /// Sets the ExternalTool name, then runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public ExternalToolDataTable() { this.TableName = "ExternalTool"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ExternalToolDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn ExternalReportDBConfigurationIdColumn { get { return this.columnExternalReportDBConfigurationId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnExternalReportDBConfigurationId = base.Columns["ExternalReportDBConfigurationId"];
            }
            private void InitClass() {
                // ExternalToolValues supplies the array, with false as the third argument.
                TypedTableColumns.Add(this, ExternalToolValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ExternalToolRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ExternalToolRow(builder); }
            protected override Type GetRowType() { return typeof(ExternalToolRow); }
        }
        public partial class ExternalToolRow : DataRow { internal ExternalToolRow(DataRowBuilder rb) : base(rb) { } }
        public partial class FormattedFieldDataTable : TypedTableBase<FormattedFieldRow> {
            /// <summary>
            /// Caches FormattedFieldId and EstimateId.
            /// </summary>
            private DataColumn columnFormattedFieldId, columnEstimateId;
            /// <summary>
            /// Sets the FormattedField name before InitClass.
            /// </summary>
            public FormattedFieldDataTable() { this.TableName = "FormattedField"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FormattedFieldDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn FormattedFieldIdColumn { get { return this.columnFormattedFieldId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Name lookups. A missing column nulls its field.
            /// </summary>
            internal void InitVars() {
                this.columnFormattedFieldId = base.Columns["FormattedFieldId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // FormattedFieldValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, FormattedFieldValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // FormattedFieldId is the key. FormattedFieldListItemDataTable caches a column of
                // the same name.
                TypedTableColumns.SetKey(this, "FormattedFieldId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are FormattedFieldRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FormattedFieldRow(builder); }
            protected override Type GetRowType() { return typeof(FormattedFieldRow); }
        }
        public partial class FormattedFieldRow : DataRow { internal FormattedFieldRow(DataRowBuilder rb) : base(rb) { } }
        public partial class FormattedFieldListItemDataTable : TypedTableBase<FormattedFieldListItemRow> {
            /// <summary>
            /// Caches the list-item key, EstimateId and FormattedFieldId.
            /// </summary>
            private DataColumn columnFormattedFieldListItemId, columnEstimateId, columnFormattedFieldId;
            /// <summary>
            /// Sets the FormattedFieldListItem name, then builds columns between BeginInit and
            /// EndInit.
            /// </summary>
            public FormattedFieldListItemDataTable() { this.TableName = "FormattedFieldListItem"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so all three getters are null until InitVars.
            /// </summary>
            internal FormattedFieldListItemDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn FormattedFieldListItemIdColumn { get { return this.columnFormattedFieldListItemId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn FormattedFieldIdColumn { get { return this.columnFormattedFieldId; } }
            /// <summary>
            /// Three independent lookups.
            /// </summary>
            internal void InitVars() {
                this.columnFormattedFieldListItemId = base.Columns["FormattedFieldListItemId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnFormattedFieldId = base.Columns["FormattedFieldId"];
            }
            private void InitClass() {
                // FormattedFieldListItemValues supplies the array, with true as the third
                // argument.
                TypedTableColumns.Add(this, FormattedFieldListItemValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "FormattedFieldListItemId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are FormattedFieldListItemRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FormattedFieldListItemRow(builder); }
            protected override Type GetRowType() { return typeof(FormattedFieldListItemRow); }
        }
        public partial class FormattedFieldListItemRow : DataRow { internal FormattedFieldListItemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ImageDataDataTable : TypedTableBase<ImageDataRow> {
            /// <summary>
            /// Caches ImageDataId, EstimateId and UnitName.
            /// </summary>
            private DataColumn columnImageDataId, columnEstimateId, columnUnitName;
            /// <summary>
            /// Sets the ImageData name before InitClass.
            /// </summary>
            public ImageDataDataTable() { this.TableName = "ImageData"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ImageDataDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ImageDataIdColumn { get { return this.columnImageDataId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnImageDataId = base.Columns["ImageDataId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // ImageDataValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, ImageDataValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // ImageDataId is the key, the first name read in InitVars.
                TypedTableColumns.SetKey(this, "ImageDataId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ImageDataRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ImageDataRow(builder); }
            protected override Type GetRowType() { return typeof(ImageDataRow); }
        }
        public partial class ImageDataRow : DataRow { internal ImageDataRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ItemDataTable : TypedTableBase<ItemRow> {
            /// <summary>
            /// Caches 250 columns: item codes and text, 40 Wbs columns, a run of 21 per-kind
            /// settings repeated for Lab, Mat, Sub, Eqp and Oth, crew and rate-table links,
            /// per-kind foreign currency values, audit and adjustment data, and later per-kind
            /// factors and dates. Only 34 of them have public getters.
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
                    columnLabPrice, columnLabAmount, columnLabIncluded, columnLabLump, columnLabSubcategoryId,
                    columnLabIsTaxable, columnLabJcCostCode, columnLabJcCategory, columnLabUnitsToJc,
                    columnLabAdjustmentType, columnLabOriginalPrice, columnLabOriginalAmount,
                    columnLabOriginalConversion, columnLabUnroundedPrice, columnLabFactor, columnMatUseWaste,
                    columnMatOrderUnitName, columnMatConversionFactor, columnMatMultDiv, columnMatRoundDirection,
                    columnMatRoundUnit, columnMatPrice, columnMatAmount, columnMatIncluded, columnMatLump,
                    columnMatSubcategoryId, columnMatIsTaxable, columnMatJcCostCode, columnMatJcCategory,
                    columnMatUnitsToJc, columnMatAdjustmentType, columnMatOriginalPrice, columnMatOriginalAmount,
                    columnMatOriginalConversion, columnMatUnroundedPrice, columnMatFactor, columnSubUseWaste,
                    columnSubOrderUnitName, columnSubConversionFactor, columnSubMultDiv, columnSubRoundDirection,
                    columnSubRoundUnit, columnSubPrice, columnSubAmount, columnSubIncluded, columnSubLump,
                    columnSubSubcategoryId, columnSubIsTaxable, columnSubJcCostCode, columnSubJcCategory,
                    columnSubUnitsToJc, columnSubAdjustmentType, columnSubOriginalPrice, columnSubOriginalAmount,
                    columnSubOriginalConversion, columnSubUnroundedPrice, columnSubFactor, columnEqpUseWaste,
                    columnEqpOrderUnitName, columnEqpConversionFactor, columnEqpMultDiv, columnEqpRoundDirection,
                    columnEqpRoundUnit, columnEqpPrice, columnEqpAmount, columnEqpIncluded, columnEqpLump,
                    columnEqpSubcategoryId, columnEqpIsTaxable, columnEqpJcCostCode, columnEqpJcCategory,
                    columnEqpUnitsToJc, columnEqpAdjustmentType, columnEqpOriginalPrice, columnEqpOriginalAmount,
                    columnEqpOriginalConversion, columnEqpUnroundedPrice, columnEqpFactor, columnOthUseWaste,
                    columnOthOrderUnitName, columnOthConversionFactor, columnOthMultDiv, columnOthRoundDirection,
                    columnOthRoundUnit, columnOthPrice, columnOthAmount, columnOthIncluded, columnOthLump,
                    columnOthSubcategoryId, columnOthIsTaxable, columnOthJcCostCode, columnOthJcCategory,
                    columnOthUnitsToJc, columnOthAdjustmentType, columnOthOriginalPrice, columnOthOriginalAmount,
                    columnOthOriginalConversion, columnOthUnroundedPrice, columnOthFactor,
                    columnLabProductivityFactor, columnEqpProductivityFactor, columnCrewId, columnIsOneTimeCrew,
                    columnLabRateTableId, columnEqpRateTableId, columnLabCrewTotalPrice, columnLabCrewBasePrice,
                    columnEqpCrewTotalPrice, columnEqpCrewBasePrice, columnTakeoffAuditId, columnAssemblyName,
                    columnAssemblyOrdinality, columnBidGroupId, columnModelId, columnModelName,
                    columnCombinedAssemblyId, columnUpdateDatabase, columnLabCurrencyAbbrev,
                    columnLabForeignCurrencyPrice, columnLabForeignCurrencyAmount,
                    columnLabForeignCurrencyControlPrice, columnLabManHours, columnLabCount, columnMatCurrencyAbbrev,
                    columnMatForeignCurrencyPrice, columnMatForeignCurrencyAmount,
                    columnMatForeignCurrencyControlPrice, columnSubCurrencyAbbrev, columnSubForeignCurrencyPrice,
                    columnSubForeignCurrencyAmount, columnSubForeignCurrencyControlPrice, columnEqpCurrencyAbbrev,
                    columnEqpForeignCurrencyPrice, columnEqpForeignCurrencyAmount,
                    columnEqpForeignCurrencyControlPrice, columnEqpManHours, columnEqpCount, columnOthCurrencyAbbrev,
                    columnOthForeignCurrencyPrice, columnOthForeignCurrencyAmount,
                    columnOthForeignCurrencyControlPrice, columnTakeoffQuantity, columnQuantityAdjustmentType,
                    columnOriginalQuantity, columnQuantityIncluded, columnLocation, columnAuditDate, columnAssemblyId,
                    columnAssemblyDetailId, columnLabConversionFactorAdjustmentType,
                    columnLabOriginalConversionFactor, columnTotalAdjustmentType, columnTotalOriginalPrice,
                    columnTotalOriginalAmt, columnSubcontractorCompanyId, columnSubcontractorCompanySortAs,
                    columnVendorCompanyId, columnVendorCompanySortAs, columnParentDataSourceId, columnSequenceNumber,
                    columnLinkedUri, columnEstimateId, columnAlternateId, columnLabCurrencyConversionFactor,
                    columnMatCurrencyConversionFactor, columnSubCurrencyConversionFactor,
                    columnEqpCurrencyConversionFactor, columnOthCurrencyConversionFactor,
                    columnEqpConversionFactorAdjustmentType, columnLabOriginalFactor, columnMatOriginalFactor,
                    columnSubOriginalFactor, columnEqpOriginalFactor, columnOthOriginalFactor,
                    columnEqpOriginalConversionFactor, columnLabOriginalProductivityFactor,
                    columnEqpOriginalProductivityFactor, columnLabPriceChangedDate, columnMatPriceChangedDate,
                    columnSubPriceChangedDate, columnEqpPriceChangedDate, columnOthPriceChangedDate,
                    columnSubPriceLink, columnOthPriceLink, columnRenlaVioDimensionProjectId,
                    columnRenlaVioDimensionQuantityId, columnRenlaVioDimensionVariableName;
            /// <summary>
            /// Sets the Item name, then runs InitClass between BeginInit and EndInit, like the
            /// other public constructors.
            /// </summary>
            public ItemDataTable() { this.TableName = "Item"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs here, so all 250 fields, including the 34 behind public
            /// getters, stay null until InitVars.
            /// </summary>
            internal ItemDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            /// <summary>
            /// The public getters expose ids, unit names, currency abbreviations, subcategory ids
            /// and phase codes. Prices, amounts and factors have no getter and are reached through
            /// Columns by name.
            /// </summary>
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn BidGroupIdColumn { get { return this.columnBidGroupId; } }
            public DataColumn AlternateIdColumn { get { return this.columnAlternateId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn AssemblyDetailIdColumn { get { return this.columnAssemblyDetailId; } }
            public DataColumn BomClassColumn { get { return this.columnBomClass; } }
            public DataColumn CrewIdColumn { get { return this.columnCrewId; } }
            public DataColumn ParentDataSourceIdColumn { get { return this.columnParentDataSourceId; } }
            /// <summary>
            /// Getters for the same kind of column appear once per cost kind. EqpCurrencyAbbrev
            /// here matches LabCurrencyAbbrev, MatCurrencyAbbrev, OthCurrencyAbbrev and
            /// SubCurrencyAbbrev further down.
            /// </summary>
            public DataColumn EqpCurrencyAbbrevColumn { get { return this.columnEqpCurrencyAbbrev; } }
            public DataColumn EqpOrderUnitNameColumn { get { return this.columnEqpOrderUnitName; } }
            public DataColumn EqpSubcategoryIdColumn { get { return this.columnEqpSubcategoryId; } }
            public DataColumn GroupPhaseColumn { get { return this.columnGroupPhase; } }
            public DataColumn LabCurrencyAbbrevColumn { get { return this.columnLabCurrencyAbbrev; } }
            public DataColumn LabOrderUnitNameColumn { get { return this.columnLabOrderUnitName; } }
            public DataColumn LabSubcategoryIdColumn { get { return this.columnLabSubcategoryId; } }
            public DataColumn LocationColumn { get { return this.columnLocation; } }
            public DataColumn MatCurrencyAbbrevColumn { get { return this.columnMatCurrencyAbbrev; } }
            public DataColumn MatOrderUnitNameColumn { get { return this.columnMatOrderUnitName; } }
            public DataColumn MatSubcategoryIdColumn { get { return this.columnMatSubcategoryId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn OthCurrencyAbbrevColumn { get { return this.columnOthCurrencyAbbrev; } }
            public DataColumn OthOrderUnitNameColumn { get { return this.columnOthOrderUnitName; } }
            public DataColumn OthSubcategoryIdColumn { get { return this.columnOthSubcategoryId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            /// <summary>
            /// EqpRateTableId and LabRateTableId match two columns _CrewCalcDataTable also caches
            /// by the same names.
            /// </summary>
            public DataColumn EqpRateTableIdColumn { get { return this.columnEqpRateTableId; } }
            public DataColumn LabRateTableIdColumn { get { return this.columnLabRateTableId; } }
            public DataColumn SubCurrencyAbbrevColumn { get { return this.columnSubCurrencyAbbrev; } }
            public DataColumn SubOrderUnitNameColumn { get { return this.columnSubOrderUnitName; } }
            public DataColumn SubSubcategoryIdColumn { get { return this.columnSubSubcategoryId; } }
            public DataColumn TakeoffAuditIdColumn { get { return this.columnTakeoffAuditId; } }
            public DataColumn TakeoffUnitNameColumn { get { return this.columnTakeoffUnitName; } }
            public DataColumn SubcontractorCompanyIdColumn { get { return this.columnSubcontractorCompanyId; } }
            public DataColumn VendorCompanyIdColumn { get { return this.columnVendorCompanyId; } }
            /// <summary>
            /// Runs 250 lookups by name, one per field. Each absent name leaves only its own field
            /// null, so a partial column set still yields usable getters for the columns that
            /// exist.
            /// </summary>
            internal void InitVars() {
                this.columnItemId = base.Columns["ItemId"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnItemCode = base.Columns["ItemCode"];
                this.columnDescription = base.Columns["Description"];
                this.columnTakeoffUnitName = base.Columns["TakeoffUnitName"];
                this.columnFormula = base.Columns["Formula"];
                this.columnWastePercent = base.Columns["WastePercent"];
                this.columnCategoryCodes = base.Columns["CategoryCodes"];
                this.columnBomClass = base.Columns["BomClass"];
                this.columnBomPosition = base.Columns["BomPosition"];
                this.columnBomDescription = base.Columns["BomDescription"];
                this.columnPriceUpdateCode = base.Columns["PriceUpdateCode"];
                // The Wbs lookups run from Wbs01 to Wbs40: 40 columns with two-digit suffixes. A
                // column named Wbs1, for example, would not match Wbs01 and would leave
                // columnWbs01 null.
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
                // GroupPhase and Note sit between the Wbs block and the first price links.
                this.columnGroupPhase = base.Columns["GroupPhase"];
                this.columnNote = base.Columns["Note"];
                // Price links for Lab, Mat and Eqp are read here. The Sub and Oth price links come
                // near the end of InitVars.
                this.columnLabPriceLink = base.Columns["LabPriceLink"];
                this.columnMatPriceLink = base.Columns["MatPriceLink"];
                this.columnEqpPriceLink = base.Columns["EqpPriceLink"];
                // The Lab block begins: 21 lookups through LabFactor, in the same suffix order
                // that the Mat, Sub, Eqp and Oth blocks repeat, for 105 lookups across the five
                // kinds.
                this.columnLabUseWaste = base.Columns["LabUseWaste"];
                this.columnLabOrderUnitName = base.Columns["LabOrderUnitName"];
                this.columnLabConversionFactor = base.Columns["LabConversionFactor"];
                this.columnLabMultDiv = base.Columns["LabMultDiv"];
                this.columnLabRoundDirection = base.Columns["LabRoundDirection"];
                this.columnLabRoundUnit = base.Columns["LabRoundUnit"];
                this.columnLabPrice = base.Columns["LabPrice"];
                this.columnLabAmount = base.Columns["LabAmount"];
                this.columnLabIncluded = base.Columns["LabIncluded"];
                this.columnLabLump = base.Columns["LabLump"];
                this.columnLabSubcategoryId = base.Columns["LabSubcategoryId"];
                this.columnLabIsTaxable = base.Columns["LabIsTaxable"];
                this.columnLabJcCostCode = base.Columns["LabJcCostCode"];
                this.columnLabJcCategory = base.Columns["LabJcCategory"];
                this.columnLabUnitsToJc = base.Columns["LabUnitsToJc"];
                this.columnLabAdjustmentType = base.Columns["LabAdjustmentType"];
                this.columnLabOriginalPrice = base.Columns["LabOriginalPrice"];
                this.columnLabOriginalAmount = base.Columns["LabOriginalAmount"];
                this.columnLabOriginalConversion = base.Columns["LabOriginalConversion"];
                this.columnLabUnroundedPrice = base.Columns["LabUnroundedPrice"];
                this.columnLabFactor = base.Columns["LabFactor"];
                // The Mat block repeats the Lab suffixes in the same order.
                this.columnMatUseWaste = base.Columns["MatUseWaste"];
                this.columnMatOrderUnitName = base.Columns["MatOrderUnitName"];
                this.columnMatConversionFactor = base.Columns["MatConversionFactor"];
                this.columnMatMultDiv = base.Columns["MatMultDiv"];
                this.columnMatRoundDirection = base.Columns["MatRoundDirection"];
                this.columnMatRoundUnit = base.Columns["MatRoundUnit"];
                this.columnMatPrice = base.Columns["MatPrice"];
                this.columnMatAmount = base.Columns["MatAmount"];
                this.columnMatIncluded = base.Columns["MatIncluded"];
                this.columnMatLump = base.Columns["MatLump"];
                this.columnMatSubcategoryId = base.Columns["MatSubcategoryId"];
                this.columnMatIsTaxable = base.Columns["MatIsTaxable"];
                this.columnMatJcCostCode = base.Columns["MatJcCostCode"];
                this.columnMatJcCategory = base.Columns["MatJcCategory"];
                this.columnMatUnitsToJc = base.Columns["MatUnitsToJc"];
                this.columnMatAdjustmentType = base.Columns["MatAdjustmentType"];
                this.columnMatOriginalPrice = base.Columns["MatOriginalPrice"];
                this.columnMatOriginalAmount = base.Columns["MatOriginalAmount"];
                this.columnMatOriginalConversion = base.Columns["MatOriginalConversion"];
                this.columnMatUnroundedPrice = base.Columns["MatUnroundedPrice"];
                this.columnMatFactor = base.Columns["MatFactor"];
                // The Sub block, with the same 21 suffixes. SubSubcategoryId is the Sub prefix
                // followed by the SubcategoryId suffix.
                this.columnSubUseWaste = base.Columns["SubUseWaste"];
                this.columnSubOrderUnitName = base.Columns["SubOrderUnitName"];
                this.columnSubConversionFactor = base.Columns["SubConversionFactor"];
                this.columnSubMultDiv = base.Columns["SubMultDiv"];
                this.columnSubRoundDirection = base.Columns["SubRoundDirection"];
                this.columnSubRoundUnit = base.Columns["SubRoundUnit"];
                this.columnSubPrice = base.Columns["SubPrice"];
                this.columnSubAmount = base.Columns["SubAmount"];
                this.columnSubIncluded = base.Columns["SubIncluded"];
                this.columnSubLump = base.Columns["SubLump"];
                this.columnSubSubcategoryId = base.Columns["SubSubcategoryId"];
                this.columnSubIsTaxable = base.Columns["SubIsTaxable"];
                this.columnSubJcCostCode = base.Columns["SubJcCostCode"];
                this.columnSubJcCategory = base.Columns["SubJcCategory"];
                this.columnSubUnitsToJc = base.Columns["SubUnitsToJc"];
                this.columnSubAdjustmentType = base.Columns["SubAdjustmentType"];
                this.columnSubOriginalPrice = base.Columns["SubOriginalPrice"];
                this.columnSubOriginalAmount = base.Columns["SubOriginalAmount"];
                this.columnSubOriginalConversion = base.Columns["SubOriginalConversion"];
                this.columnSubUnroundedPrice = base.Columns["SubUnroundedPrice"];
                this.columnSubFactor = base.Columns["SubFactor"];
                // The Eqp block, with the same 21 suffixes.
                this.columnEqpUseWaste = base.Columns["EqpUseWaste"];
                this.columnEqpOrderUnitName = base.Columns["EqpOrderUnitName"];
                this.columnEqpConversionFactor = base.Columns["EqpConversionFactor"];
                this.columnEqpMultDiv = base.Columns["EqpMultDiv"];
                this.columnEqpRoundDirection = base.Columns["EqpRoundDirection"];
                this.columnEqpRoundUnit = base.Columns["EqpRoundUnit"];
                this.columnEqpPrice = base.Columns["EqpPrice"];
                this.columnEqpAmount = base.Columns["EqpAmount"];
                this.columnEqpIncluded = base.Columns["EqpIncluded"];
                this.columnEqpLump = base.Columns["EqpLump"];
                this.columnEqpSubcategoryId = base.Columns["EqpSubcategoryId"];
                this.columnEqpIsTaxable = base.Columns["EqpIsTaxable"];
                this.columnEqpJcCostCode = base.Columns["EqpJcCostCode"];
                this.columnEqpJcCategory = base.Columns["EqpJcCategory"];
                this.columnEqpUnitsToJc = base.Columns["EqpUnitsToJc"];
                this.columnEqpAdjustmentType = base.Columns["EqpAdjustmentType"];
                this.columnEqpOriginalPrice = base.Columns["EqpOriginalPrice"];
                this.columnEqpOriginalAmount = base.Columns["EqpOriginalAmount"];
                this.columnEqpOriginalConversion = base.Columns["EqpOriginalConversion"];
                this.columnEqpUnroundedPrice = base.Columns["EqpUnroundedPrice"];
                this.columnEqpFactor = base.Columns["EqpFactor"];
                // The Oth block, the last of the five 21-column runs.
                this.columnOthUseWaste = base.Columns["OthUseWaste"];
                this.columnOthOrderUnitName = base.Columns["OthOrderUnitName"];
                this.columnOthConversionFactor = base.Columns["OthConversionFactor"];
                this.columnOthMultDiv = base.Columns["OthMultDiv"];
                this.columnOthRoundDirection = base.Columns["OthRoundDirection"];
                this.columnOthRoundUnit = base.Columns["OthRoundUnit"];
                this.columnOthPrice = base.Columns["OthPrice"];
                this.columnOthAmount = base.Columns["OthAmount"];
                this.columnOthIncluded = base.Columns["OthIncluded"];
                this.columnOthLump = base.Columns["OthLump"];
                this.columnOthSubcategoryId = base.Columns["OthSubcategoryId"];
                this.columnOthIsTaxable = base.Columns["OthIsTaxable"];
                this.columnOthJcCostCode = base.Columns["OthJcCostCode"];
                this.columnOthJcCategory = base.Columns["OthJcCategory"];
                this.columnOthUnitsToJc = base.Columns["OthUnitsToJc"];
                this.columnOthAdjustmentType = base.Columns["OthAdjustmentType"];
                this.columnOthOriginalPrice = base.Columns["OthOriginalPrice"];
                this.columnOthOriginalAmount = base.Columns["OthOriginalAmount"];
                this.columnOthOriginalConversion = base.Columns["OthOriginalConversion"];
                this.columnOthUnroundedPrice = base.Columns["OthUnroundedPrice"];
                this.columnOthFactor = base.Columns["OthFactor"];
                // Productivity factors exist only for Lab and Eqp. There are no Mat, Sub or Oth
                // counterparts.
                this.columnLabProductivityFactor = base.Columns["LabProductivityFactor"];
                this.columnEqpProductivityFactor = base.Columns["EqpProductivityFactor"];
                // CrewId, IsOneTimeCrew and the two rate-table ids are crew-related columns. The
                // four CrewTotalPrice and CrewBasePrice lookups that follow are again split
                // between Lab and Eqp only.
                this.columnCrewId = base.Columns["CrewId"];
                this.columnIsOneTimeCrew = base.Columns["IsOneTimeCrew"];
                this.columnLabRateTableId = base.Columns["LabRateTableId"];
                this.columnEqpRateTableId = base.Columns["EqpRateTableId"];
                this.columnLabCrewTotalPrice = base.Columns["LabCrewTotalPrice"];
                this.columnLabCrewBasePrice = base.Columns["LabCrewBasePrice"];
                this.columnEqpCrewTotalPrice = base.Columns["EqpCrewTotalPrice"];
                this.columnEqpCrewBasePrice = base.Columns["EqpCrewBasePrice"];
                // TakeoffAuditId and the assembly, bid-group and model columns follow. Of these,
                // TakeoffAuditId, BidGroupId and ModelId have public getters.
                this.columnTakeoffAuditId = base.Columns["TakeoffAuditId"];
                this.columnAssemblyName = base.Columns["AssemblyName"];
                this.columnAssemblyOrdinality = base.Columns["AssemblyOrdinality"];
                this.columnBidGroupId = base.Columns["BidGroupId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelName = base.Columns["ModelName"];
                this.columnCombinedAssemblyId = base.Columns["CombinedAssemblyId"];
                this.columnUpdateDatabase = base.Columns["UpdateDatabase"];
                // The per-kind foreign currency group begins. Each kind gets CurrencyAbbrev and
                // three ForeignCurrency values, and Lab and Eqp also get ManHours and Count, so
                // Lab has six lookups here and Mat has four.
                this.columnLabCurrencyAbbrev = base.Columns["LabCurrencyAbbrev"];
                this.columnLabForeignCurrencyPrice = base.Columns["LabForeignCurrencyPrice"];
                this.columnLabForeignCurrencyAmount = base.Columns["LabForeignCurrencyAmount"];
                this.columnLabForeignCurrencyControlPrice = base.Columns["LabForeignCurrencyControlPrice"];
                this.columnLabManHours = base.Columns["LabManHours"];
                this.columnLabCount = base.Columns["LabCount"];
                this.columnMatCurrencyAbbrev = base.Columns["MatCurrencyAbbrev"];
                this.columnMatForeignCurrencyPrice = base.Columns["MatForeignCurrencyPrice"];
                this.columnMatForeignCurrencyAmount = base.Columns["MatForeignCurrencyAmount"];
                this.columnMatForeignCurrencyControlPrice = base.Columns["MatForeignCurrencyControlPrice"];
                this.columnSubCurrencyAbbrev = base.Columns["SubCurrencyAbbrev"];
                this.columnSubForeignCurrencyPrice = base.Columns["SubForeignCurrencyPrice"];
                this.columnSubForeignCurrencyAmount = base.Columns["SubForeignCurrencyAmount"];
                this.columnSubForeignCurrencyControlPrice = base.Columns["SubForeignCurrencyControlPrice"];
                this.columnEqpCurrencyAbbrev = base.Columns["EqpCurrencyAbbrev"];
                this.columnEqpForeignCurrencyPrice = base.Columns["EqpForeignCurrencyPrice"];
                this.columnEqpForeignCurrencyAmount = base.Columns["EqpForeignCurrencyAmount"];
                this.columnEqpForeignCurrencyControlPrice = base.Columns["EqpForeignCurrencyControlPrice"];
                // EqpManHours and EqpCount mirror LabManHours and LabCount above. No other kind
                // has them.
                this.columnEqpManHours = base.Columns["EqpManHours"];
                this.columnEqpCount = base.Columns["EqpCount"];
                this.columnOthCurrencyAbbrev = base.Columns["OthCurrencyAbbrev"];
                this.columnOthForeignCurrencyPrice = base.Columns["OthForeignCurrencyPrice"];
                this.columnOthForeignCurrencyAmount = base.Columns["OthForeignCurrencyAmount"];
                this.columnOthForeignCurrencyControlPrice = base.Columns["OthForeignCurrencyControlPrice"];
                // Quantity columns: takeoff quantity, adjustment type, original quantity and an
                // included flag.
                this.columnTakeoffQuantity = base.Columns["TakeoffQuantity"];
                this.columnQuantityAdjustmentType = base.Columns["QuantityAdjustmentType"];
                this.columnOriginalQuantity = base.Columns["OriginalQuantity"];
                this.columnQuantityIncluded = base.Columns["QuantityIncluded"];
                // Location is looked up under the same name as LocationDataTable's table name.
                // This is a column name here, not a table reference.
                this.columnLocation = base.Columns["Location"];
                this.columnAuditDate = base.Columns["AuditDate"];
                // AssemblyId and AssemblyDetailId match the key names of AssemblyDataTable and
                // AssemblyDetailDataTable.
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnAssemblyDetailId = base.Columns["AssemblyDetailId"];
                // Conversion-factor adjustment columns for Lab appear here. The Eqp pair is read
                // further down.
                this.columnLabConversionFactorAdjustmentType = base.Columns["LabConversionFactorAdjustmentType"];
                this.columnLabOriginalConversionFactor = base.Columns["LabOriginalConversionFactor"];
                this.columnTotalAdjustmentType = base.Columns["TotalAdjustmentType"];
                this.columnTotalOriginalPrice = base.Columns["TotalOriginalPrice"];
                this.columnTotalOriginalAmt = base.Columns["TotalOriginalAmt"];
                // Subcontractor and vendor company ids each come with a SortAs column. Only the
                // two id columns have getters.
                this.columnSubcontractorCompanyId = base.Columns["SubcontractorCompanyId"];
                this.columnSubcontractorCompanySortAs = base.Columns["SubcontractorCompanySortAs"];
                this.columnVendorCompanyId = base.Columns["VendorCompanyId"];
                this.columnVendorCompanySortAs = base.Columns["VendorCompanySortAs"];
                // ParentDataSourceId, SequenceNumber and LinkedUri follow. ParentDataSourceId has
                // a public getter.
                this.columnParentDataSourceId = base.Columns["ParentDataSourceId"];
                this.columnSequenceNumber = base.Columns["SequenceNumber"];
                this.columnLinkedUri = base.Columns["LinkedUri"];
                // EstimateId is read late in this list, not near the start, but the position of a
                // lookup does not affect the result.
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnAlternateId = base.Columns["AlternateId"];
                // One currency conversion factor per kind, in the order Lab, Mat, Sub, Eqp, Oth:
                // five lookups.
                this.columnLabCurrencyConversionFactor = base.Columns["LabCurrencyConversionFactor"];
                this.columnMatCurrencyConversionFactor = base.Columns["MatCurrencyConversionFactor"];
                this.columnSubCurrencyConversionFactor = base.Columns["SubCurrencyConversionFactor"];
                this.columnEqpCurrencyConversionFactor = base.Columns["EqpCurrencyConversionFactor"];
                this.columnOthCurrencyConversionFactor = base.Columns["OthCurrencyConversionFactor"];
                // The Eqp conversion-factor adjustment type, the counterpart of the Lab one read
                // earlier.
                this.columnEqpConversionFactorAdjustmentType = base.Columns["EqpConversionFactorAdjustmentType"];
                // One original factor per kind, in the same Lab, Mat, Sub, Eqp, Oth order.
                this.columnLabOriginalFactor = base.Columns["LabOriginalFactor"];
                this.columnMatOriginalFactor = base.Columns["MatOriginalFactor"];
                this.columnSubOriginalFactor = base.Columns["SubOriginalFactor"];
                this.columnEqpOriginalFactor = base.Columns["EqpOriginalFactor"];
                this.columnOthOriginalFactor = base.Columns["OthOriginalFactor"];
                // The Eqp original conversion factor and the Lab and Eqp original productivity
                // factors follow.
                this.columnEqpOriginalConversionFactor = base.Columns["EqpOriginalConversionFactor"];
                this.columnLabOriginalProductivityFactor = base.Columns["LabOriginalProductivityFactor"];
                this.columnEqpOriginalProductivityFactor = base.Columns["EqpOriginalProductivityFactor"];
                // One price-changed date per kind, five lookups in the usual kind order.
                this.columnLabPriceChangedDate = base.Columns["LabPriceChangedDate"];
                this.columnMatPriceChangedDate = base.Columns["MatPriceChangedDate"];
                this.columnSubPriceChangedDate = base.Columns["SubPriceChangedDate"];
                this.columnEqpPriceChangedDate = base.Columns["EqpPriceChangedDate"];
                this.columnOthPriceChangedDate = base.Columns["OthPriceChangedDate"];
                // The Sub and Oth price links complete the set of five begun with Lab, Mat and Eqp
                // earlier.
                this.columnSubPriceLink = base.Columns["SubPriceLink"];
                this.columnOthPriceLink = base.Columns["OthPriceLink"];
                // Three RenlaVioDimension lookups end InitVars. Their names are kept exactly as
                // the columns carry them.
                this.columnRenlaVioDimensionProjectId = base.Columns["RenlaVioDimensionProjectId"];
                this.columnRenlaVioDimensionQuantityId = base.Columns["RenlaVioDimensionQuantityId"];
                this.columnRenlaVioDimensionVariableName = base.Columns["RenlaVioDimensionVariableName"];
            }
            /// <summary>
            /// Rows created by this table are ItemRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemRow(builder); }
            /// <summary>
            /// Must name the same class NewRowFromBuilder creates, ItemRow.
            /// </summary>
            protected override Type GetRowType() { return typeof(ItemRow); }
        }
        public partial class ItemRow : DataRow { internal ItemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ItemAttachmentDataTable : TypedTableBase<ItemAttachmentRow> {
            /// <summary>
            /// Caches ItemAttachmentId, EstimateId, ItemId and ParentDataSourceId.
            /// </summary>
            private DataColumn columnItemAttachmentId, columnEstimateId, columnItemId, columnParentDataSourceId;
            /// <summary>
            /// Sets the ItemAttachment name before InitClass.
            /// </summary>
            public ItemAttachmentDataTable() { this.TableName = "ItemAttachment"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so the four getters are null until InitVars.
            /// </summary>
            internal ItemAttachmentDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ItemAttachmentIdColumn { get { return this.columnItemAttachmentId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            public DataColumn ParentDataSourceIdColumn { get { return this.columnParentDataSourceId; } }
            /// <summary>
            /// Four lookups by name. ItemId matches the key name of ItemDataTable.
            /// </summary>
            internal void InitVars() {
                this.columnItemAttachmentId = base.Columns["ItemAttachmentId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnItemId = base.Columns["ItemId"];
                this.columnParentDataSourceId = base.Columns["ParentDataSourceId"];
            }
            private void InitClass() {
                // ItemAttachmentValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, ItemAttachmentValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ItemAttachmentId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ItemAttachmentRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemAttachmentRow(builder); }
            protected override Type GetRowType() { return typeof(ItemAttachmentRow); }
        }
        public partial class ItemAttachmentRow : DataRow { internal ItemAttachmentRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ItemCellFormatDataTable : TypedTableBase<ItemCellFormatRow> {
            /// <summary>
            /// Caches ItemCellFormatId, EstimateId and ItemId.
            /// </summary>
            private DataColumn columnItemCellFormatId, columnEstimateId, columnItemId;
            /// <summary>
            /// Sets the ItemCellFormat name, then runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public ItemCellFormatDataTable() { this.TableName = "ItemCellFormat"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ItemCellFormatDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ItemCellFormatIdColumn { get { return this.columnItemCellFormatId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnItemCellFormatId = base.Columns["ItemCellFormatId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnItemId = base.Columns["ItemId"];
            }
            private void InitClass() {
                // ItemCellFormatValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, ItemCellFormatValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ItemCellFormatId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ItemCellFormatRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemCellFormatRow(builder); }
            protected override Type GetRowType() { return typeof(ItemCellFormatRow); }
        }
        public partial class ItemCellFormatRow : DataRow { internal ItemCellFormatRow(DataRowBuilder rb) : base(rb) { } }
        public partial class LocationDataTable : TypedTableBase<LocationRow> {
            /// <summary>
            /// Caches LocationId, EstimateId and Name.
            /// </summary>
            private DataColumn columnLocationId, columnEstimateId, columnName;
            /// <summary>
            /// Sets the Location name before building columns.
            /// </summary>
            public LocationDataTable() { this.TableName = "Location"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal LocationDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn LocationIdColumn { get { return this.columnLocationId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            /// <summary>
            /// Three lookups. Name is read with the same string as in several other tables.
            /// </summary>
            internal void InitVars() {
                this.columnLocationId = base.Columns["LocationId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // LocationValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, LocationValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "LocationId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are LocationRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LocationRow(builder); }
            protected override Type GetRowType() { return typeof(LocationRow); }
        }
        public partial class LocationRow : DataRow { internal LocationRow(DataRowBuilder rb) : base(rb) { } }
        public partial class MaterialClassDataTable : TypedTableBase<MaterialClassRow> {
            /// <summary>
            /// Caches MaterialClassId, EstimateId and Name.
            /// </summary>
            private DataColumn columnMaterialClassId, columnEstimateId, columnName;
            /// <summary>
            /// Sets the MaterialClass name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public MaterialClassDataTable() { this.TableName = "MaterialClass"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal MaterialClassDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn MaterialClassIdColumn { get { return this.columnMaterialClassId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnMaterialClassId = base.Columns["MaterialClassId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // MaterialClassValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, MaterialClassValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "MaterialClassId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are MaterialClassRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MaterialClassRow(builder); }
            protected override Type GetRowType() { return typeof(MaterialClassRow); }
        }
        public partial class MaterialClassRow : DataRow { internal MaterialClassRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelDataTable : TypedTableBase<ModelRow> {
            /// <summary>
            /// Caches ModelId, EstimateId and ParentDataSourceId.
            /// </summary>
            private DataColumn columnModelId, columnEstimateId, columnParentDataSourceId;
            /// <summary>
            /// Sets the Model name before InitClass.
            /// </summary>
            public ModelDataTable() { this.TableName = "Model"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so all three getters stay null until InitVars.
            /// </summary>
            internal ModelDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ParentDataSourceIdColumn { get { return this.columnParentDataSourceId; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnModelId = base.Columns["ModelId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnParentDataSourceId = base.Columns["ParentDataSourceId"];
            }
            private void InitClass() {
                // Uses EstimateModelValues, whose name differs from the table's, with true as the
                // third argument.
                TypedTableColumns.Add(this, EstimateModelValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // ModelId is the key. Every Model-prefixed table below, and also Overline and
                // Item, caches a column named ModelId.
                TypedTableColumns.SetKey(this, "ModelId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelRow(builder); }
            protected override Type GetRowType() { return typeof(ModelRow); }
        }
        public partial class ModelRow : DataRow { internal ModelRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelAttachmentDataTable : TypedTableBase<ModelAttachmentRow> {
            /// <summary>
            /// Caches the attachment key, EstimateId, ModelId and ParentDataSourceId, the same
            /// shape as AssemblyAttachmentDataTable and ItemAttachmentDataTable.
            /// </summary>
            private DataColumn columnModelAttachmentId, columnEstimateId, columnModelId, columnParentDataSourceId;
            /// <summary>
            /// Sets the ModelAttachment name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public ModelAttachmentDataTable() { this.TableName = "ModelAttachment"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ModelAttachmentDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelAttachmentIdColumn { get { return this.columnModelAttachmentId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ParentDataSourceIdColumn { get { return this.columnParentDataSourceId; } }
            /// <summary>
            /// Four lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnModelAttachmentId = base.Columns["ModelAttachmentId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnParentDataSourceId = base.Columns["ParentDataSourceId"];
            }
            private void InitClass() {
                // ModelAttachmentValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, ModelAttachmentValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelAttachmentId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelAttachmentRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelAttachmentRow(builder); }
            protected override Type GetRowType() { return typeof(ModelAttachmentRow); }
        }
        public partial class ModelAttachmentRow : DataRow { internal ModelAttachmentRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelFieldDataTable : TypedTableBase<ModelFieldRow> {
            /// <summary>
            /// Caches ModelFieldId, EstimateId, ModelId and ModelLineId.
            /// </summary>
            private DataColumn columnModelFieldId, columnEstimateId, columnModelId, columnModelLineId;
            /// <summary>
            /// Sets the ModelField name before InitClass.
            /// </summary>
            public ModelFieldDataTable() { this.TableName = "ModelField"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the four fields stay null until InitVars.
            /// </summary>
            internal ModelFieldDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelFieldIdColumn { get { return this.columnModelFieldId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            /// <summary>
            /// Four lookups. ModelLineId matches the key name of ModelLineDataTable.
            /// </summary>
            internal void InitVars() {
                this.columnModelFieldId = base.Columns["ModelFieldId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
            }
            private void InitClass() {
                // ModelFieldValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, ModelFieldValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelFieldId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelFieldRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelFieldRow(builder); }
            protected override Type GetRowType() { return typeof(ModelFieldRow); }
        }
        public partial class ModelFieldRow : DataRow { internal ModelFieldRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelFieldValueDataTable : TypedTableBase<ModelFieldValueRow> {
            /// <summary>
            /// Caches five columns, adding ModelTakeoffPassId to the ModelField set.
            /// </summary>
            private DataColumn columnModelFieldValueId, columnEstimateId, columnModelId, columnModelLineId,
                    columnModelTakeoffPassId;
            /// <summary>
            /// Sets the ModelFieldValue name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public ModelFieldValueDataTable() { this.TableName = "ModelFieldValue"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ModelFieldValueDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelFieldValueIdColumn { get { return this.columnModelFieldValueId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            public DataColumn ModelTakeoffPassIdColumn { get { return this.columnModelTakeoffPassId; } }
            /// <summary>
            /// Five lookups by name. ModelTakeoffPassId matches the key of
            /// ModelTakeoffPassDataTable.
            /// </summary>
            internal void InitVars() {
                this.columnModelFieldValueId = base.Columns["ModelFieldValueId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
                this.columnModelTakeoffPassId = base.Columns["ModelTakeoffPassId"];
            }
            private void InitClass() {
                // ModelFieldValueValues supplies the array, with true as the third argument. The
                // doubled Value in the class name is the class name as it stands.
                TypedTableColumns.Add(this, ModelFieldValueValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelFieldValueId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelFieldValueRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelFieldValueRow(builder); }
            protected override Type GetRowType() { return typeof(ModelFieldValueRow); }
        }
        public partial class ModelFieldValueRow : DataRow { internal ModelFieldValueRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelFormulaDataTable : TypedTableBase<ModelFormulaRow> {
            /// <summary>
            /// Caches ModelFormulaId, EstimateId and ModelId.
            /// </summary>
            private DataColumn columnModelFormulaId, columnEstimateId, columnModelId;
            /// <summary>
            /// Sets the ModelFormula name before InitClass.
            /// </summary>
            public ModelFormulaDataTable() { this.TableName = "ModelFormula"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ModelFormulaDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelFormulaIdColumn { get { return this.columnModelFormulaId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnModelFormulaId = base.Columns["ModelFormulaId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
            }
            private void InitClass() {
                // ModelFormulaValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, ModelFormulaValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelFormulaId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelFormulaRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelFormulaRow(builder); }
            protected override Type GetRowType() { return typeof(ModelFormulaRow); }
        }
        public partial class ModelFormulaRow : DataRow { internal ModelFormulaRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelLineDataTable : TypedTableBase<ModelLineRow> {
            /// <summary>
            /// Caches ModelLineId, EstimateId, ModelId and ModelLineImageId.
            /// </summary>
            private DataColumn columnModelLineId, columnEstimateId, columnModelId, columnModelLineImageId;
            /// <summary>
            /// Sets the ModelLine name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public ModelLineDataTable() { this.TableName = "ModelLine"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so the four getters remain null until InitVars.
            /// </summary>
            internal ModelLineDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineImageIdColumn { get { return this.columnModelLineImageId; } }
            /// <summary>
            /// Four lookups. ModelLineImageId matches the key of ModelLineImageDataTable.
            /// </summary>
            internal void InitVars() {
                this.columnModelLineId = base.Columns["ModelLineId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineImageId = base.Columns["ModelLineImageId"];
            }
            private void InitClass() {
                // ModelLineValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, ModelLineValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // ModelLineId is the key. ModelField, ModelFieldValue, ModelListItem,
                // ModelTakeoffPass and the three ModelVariable tables cache a column of this name.
                TypedTableColumns.SetKey(this, "ModelLineId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelLineRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelLineRow(builder); }
            protected override Type GetRowType() { return typeof(ModelLineRow); }
        }
        public partial class ModelLineRow : DataRow { internal ModelLineRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelLineImageDataTable : TypedTableBase<ModelLineImageRow> {
            /// <summary>
            /// Caches ModelLineImageId and EstimateId.
            /// </summary>
            private DataColumn columnModelLineImageId, columnEstimateId;
            /// <summary>
            /// Sets the ModelLineImage name before InitClass.
            /// </summary>
            public ModelLineImageDataTable() { this.TableName = "ModelLineImage"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ModelLineImageDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelLineImageIdColumn { get { return this.columnModelLineImageId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnModelLineImageId = base.Columns["ModelLineImageId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // ModelLineImageValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, ModelLineImageValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelLineImageId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelLineImageRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelLineImageRow(builder); }
            protected override Type GetRowType() { return typeof(ModelLineImageRow); }
        }
        public partial class ModelLineImageRow : DataRow { internal ModelLineImageRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelListItemDataTable : TypedTableBase<ModelListItemRow> {
            /// <summary>
            /// Caches ModelListItemId, EstimateId, ModelId and ModelLineId.
            /// </summary>
            private DataColumn columnModelListItemId, columnEstimateId, columnModelId, columnModelLineId;
            /// <summary>
            /// Sets the ModelListItem name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public ModelListItemDataTable() { this.TableName = "ModelListItem"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ModelListItemDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelListItemIdColumn { get { return this.columnModelListItemId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            /// <summary>
            /// Four lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnModelListItemId = base.Columns["ModelListItemId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
            }
            private void InitClass() {
                // ModelListItemValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, ModelListItemValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelListItemId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelListItemRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelListItemRow(builder); }
            protected override Type GetRowType() { return typeof(ModelListItemRow); }
        }
        public partial class ModelListItemRow : DataRow { internal ModelListItemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelTakeoffPassDataTable : TypedTableBase<ModelTakeoffPassRow> {
            /// <summary>
            /// Caches six columns: the pass key, EstimateId, and the ids named AssemblyId, ItemId,
            /// ModelId and ModelLineId.
            /// </summary>
            private DataColumn columnModelTakeoffPassId, columnEstimateId, columnAssemblyId, columnItemId,
                    columnModelId, columnModelLineId;
            /// <summary>
            /// Sets the ModelTakeoffPass name before InitClass.
            /// </summary>
            public ModelTakeoffPassDataTable() { this.TableName = "ModelTakeoffPass"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so all six getters stay null until InitVars.
            /// </summary>
            internal ModelTakeoffPassDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelTakeoffPassIdColumn { get { return this.columnModelTakeoffPassId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            /// <summary>
            /// Six independent lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnModelTakeoffPassId = base.Columns["ModelTakeoffPassId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnItemId = base.Columns["ItemId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
            }
            private void InitClass() {
                // ModelTakeoffPassValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, ModelTakeoffPassValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // ModelTakeoffPassId is the key. ModelFieldValue, ModelVariablePass and
                // ModelVariableValue cache a column of this name.
                TypedTableColumns.SetKey(this, "ModelTakeoffPassId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelTakeoffPassRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelTakeoffPassRow(builder); }
            protected override Type GetRowType() { return typeof(ModelTakeoffPassRow); }
        }
        public partial class ModelTakeoffPassRow : DataRow { internal ModelTakeoffPassRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelVariableDataTable : TypedTableBase<ModelVariableRow> {
            /// <summary>
            /// Caches six columns, including Name and IsQuantity, beside the key, EstimateId,
            /// ModelId and ModelLineId.
            /// </summary>
            private DataColumn columnModelVariableId, columnEstimateId, columnModelId, columnModelLineId, columnName,
                    columnIsQuantity;
            /// <summary>
            /// Sets the ModelVariable name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public ModelVariableDataTable() { this.TableName = "ModelVariable"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so NameColumn and IsQuantityColumn, like the rest, are null
            /// until InitVars.
            /// </summary>
            internal ModelVariableDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelVariableIdColumn { get { return this.columnModelVariableId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn IsQuantityColumn { get { return this.columnIsQuantity; } }
            /// <summary>
            /// Six lookups by name. Name and IsQuantity are looked up again under the same strings
            /// in ModelVariableValueDataTable.
            /// </summary>
            internal void InitVars() {
                this.columnModelVariableId = base.Columns["ModelVariableId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
                this.columnName = base.Columns["Name"];
                this.columnIsQuantity = base.Columns["IsQuantity"];
            }
            private void InitClass() {
                // ModelVariableValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, ModelVariableValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelVariableId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelVariableRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelVariableRow(builder); }
            protected override Type GetRowType() { return typeof(ModelVariableRow); }
        }
        public partial class ModelVariableRow : DataRow { internal ModelVariableRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelVariablePassDataTable : TypedTableBase<ModelVariablePassRow> {
            /// <summary>
            /// Caches five columns: the pass key, EstimateId, ModelId, ModelLineId and
            /// ModelTakeoffPassId.
            /// </summary>
            private DataColumn columnModelVariablePassId, columnEstimateId, columnModelId, columnModelLineId,
                    columnModelTakeoffPassId;
            public ModelVariablePassDataTable() { this.TableName = "ModelVariablePass"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ModelVariablePassDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelVariablePassIdColumn { get { return this.columnModelVariablePassId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            public DataColumn ModelTakeoffPassIdColumn { get { return this.columnModelTakeoffPassId; } }
            /// <summary>
            /// Five lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnModelVariablePassId = base.Columns["ModelVariablePassId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
                this.columnModelTakeoffPassId = base.Columns["ModelTakeoffPassId"];
            }
            private void InitClass() {
                // ModelVariablePassValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, ModelVariablePassValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // ModelVariablePassId is the key. ModelVariableValueDataTable caches a column of
                // the same name.
                TypedTableColumns.SetKey(this, "ModelVariablePassId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelVariablePassRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelVariablePassRow(builder); }
            protected override Type GetRowType() { return typeof(ModelVariablePassRow); }
        }
        public partial class ModelVariablePassRow : DataRow { internal ModelVariablePassRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ModelVariableValueDataTable : TypedTableBase<ModelVariableValueRow> {
            /// <summary>
            /// Caches eight columns, the most among the Model tables, combining the ModelVariable
            /// names with ModelTakeoffPassId and ModelVariablePassId.
            /// </summary>
            private DataColumn columnModelVariableValueId, columnEstimateId, columnModelId, columnModelLineId,
                    columnModelTakeoffPassId, columnName, columnIsQuantity, columnModelVariablePassId;
            /// <summary>
            /// Sets the ModelVariableValue name, then builds columns between BeginInit and EndInit.
            /// </summary>
            public ModelVariableValueDataTable() { this.TableName = "ModelVariableValue"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so all eight getters stay null until InitVars runs.
            /// </summary>
            internal ModelVariableValueDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn ModelVariableValueIdColumn { get { return this.columnModelVariableValueId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn ModelLineIdColumn { get { return this.columnModelLineId; } }
            public DataColumn ModelTakeoffPassIdColumn { get { return this.columnModelTakeoffPassId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn IsQuantityColumn { get { return this.columnIsQuantity; } }
            public DataColumn ModelVariablePassIdColumn { get { return this.columnModelVariablePassId; } }
            /// <summary>
            /// Eight lookups by name. Any one that misses nulls only its own getter.
            /// </summary>
            internal void InitVars() {
                this.columnModelVariableValueId = base.Columns["ModelVariableValueId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnModelLineId = base.Columns["ModelLineId"];
                this.columnModelTakeoffPassId = base.Columns["ModelTakeoffPassId"];
                this.columnName = base.Columns["Name"];
                this.columnIsQuantity = base.Columns["IsQuantity"];
                this.columnModelVariablePassId = base.Columns["ModelVariablePassId"];
            }
            private void InitClass() {
                // ModelVariableValueValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, ModelVariableValueValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "ModelVariableValueId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ModelVariableValueRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ModelVariableValueRow(builder); }
            protected override Type GetRowType() { return typeof(ModelVariableValueRow); }
        }
        public partial class ModelVariableValueRow : DataRow { internal ModelVariableValueRow(DataRowBuilder rb) : base(rb) { } }
        public partial class MultiCurrencyConversionDataTable : TypedTableBase<MultiCurrencyConversionRow> {
            /// <summary>
            /// Caches MultiCurrencyConversionId, EstimateId and ForeignCurrency.
            /// </summary>
            private DataColumn columnMultiCurrencyConversionId, columnEstimateId, columnForeignCurrency;
            /// <summary>
            /// Sets the MultiCurrencyConversion name before InitClass.
            /// </summary>
            public MultiCurrencyConversionDataTable() { this.TableName = "MultiCurrencyConversion"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal MultiCurrencyConversionDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn MultiCurrencyConversionIdColumn { get { return this.columnMultiCurrencyConversionId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ForeignCurrencyColumn { get { return this.columnForeignCurrency; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnMultiCurrencyConversionId = base.Columns["MultiCurrencyConversionId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnForeignCurrency = base.Columns["ForeignCurrency"];
            }
            private void InitClass() {
                // MultiCurrencyConversionValues supplies the columns, with true as the third
                // argument.
                TypedTableColumns.Add(this, MultiCurrencyConversionValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "MultiCurrencyConversionId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are MultiCurrencyConversionRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MultiCurrencyConversionRow(builder); }
            protected override Type GetRowType() { return typeof(MultiCurrencyConversionRow); }
        }
        public partial class MultiCurrencyConversionRow : DataRow { internal MultiCurrencyConversionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class NamedNoteDataTable : TypedTableBase<NamedNoteRow> {
            /// <summary>
            /// Caches NamedNoteId and EstimateId.
            /// </summary>
            private DataColumn columnNamedNoteId, columnEstimateId;
            /// <summary>
            /// Sets the NamedNote name, then runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public NamedNoteDataTable() { this.TableName = "NamedNote"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal NamedNoteDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn NamedNoteIdColumn { get { return this.columnNamedNoteId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnNamedNoteId = base.Columns["NamedNoteId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // NamedNoteValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, NamedNoteValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "NamedNoteId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are NamedNoteRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new NamedNoteRow(builder); }
            protected override Type GetRowType() { return typeof(NamedNoteRow); }
        }
        public partial class NamedNoteRow : DataRow { internal NamedNoteRow(DataRowBuilder rb) : base(rb) { } }
        public partial class OverlineDataTable : TypedTableBase<OverlineRow> {
            /// <summary>
            /// Caches seven columns: the key, EstimateId, AlternateId, AlternateStatusId,
            /// AssemblyId, ModelId and UnitName.
            /// </summary>
            private DataColumn columnOverlineId, columnEstimateId, columnAlternateId, columnAlternateStatusId,
                    columnAssemblyId, columnModelId, columnUnitName;
            /// <summary>
            /// Sets the Overline name before InitClass.
            /// </summary>
            public OverlineDataTable() { this.TableName = "Overline"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the seven getters are null until InitVars.
            /// </summary>
            internal OverlineDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn OverlineIdColumn { get { return this.columnOverlineId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn AlternateIdColumn { get { return this.columnAlternateId; } }
            public DataColumn AlternateStatusIdColumn { get { return this.columnAlternateStatusId; } }
            public DataColumn AssemblyIdColumn { get { return this.columnAssemblyId; } }
            public DataColumn ModelIdColumn { get { return this.columnModelId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Seven lookups. AlternateId, AlternateStatusId, AssemblyId and ModelId match the key
            /// names of other tables in this file.
            /// </summary>
            internal void InitVars() {
                this.columnOverlineId = base.Columns["OverlineId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnAlternateId = base.Columns["AlternateId"];
                this.columnAlternateStatusId = base.Columns["AlternateStatusId"];
                this.columnAssemblyId = base.Columns["AssemblyId"];
                this.columnModelId = base.Columns["ModelId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // OverlineValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, OverlineValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "OverlineId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are OverlineRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OverlineRow(builder); }
            protected override Type GetRowType() { return typeof(OverlineRow); }
        }
        public partial class OverlineRow : DataRow { internal OverlineRow(DataRowBuilder rb) : base(rb) { } }
        public partial class PhaseDataTable : TypedTableBase<PhaseRow> {
            /// <summary>
            /// Caches PhaseId, EstimateId, PhaseCode and UnitName. PhaseCode is also cached by
            /// AssemblyDetailDataTable and ItemDataTable.
            /// </summary>
            private DataColumn columnPhaseId, columnEstimateId, columnPhaseCode, columnUnitName;
            /// <summary>
            /// Sets the Phase name, then builds columns between BeginInit and EndInit.
            /// </summary>
            public PhaseDataTable() { this.TableName = "Phase"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal PhaseDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn PhaseIdColumn { get { return this.columnPhaseId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn PhaseCodeColumn { get { return this.columnPhaseCode; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Four lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnPhaseId = base.Columns["PhaseId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnPhaseCode = base.Columns["PhaseCode"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // PhaseValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, PhaseValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // The key is PhaseId. PhaseCode here is an ordinary cached column.
                TypedTableColumns.SetKey(this, "PhaseId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are PhaseRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PhaseRow(builder); }
            protected override Type GetRowType() { return typeof(PhaseRow); }
        }
        public partial class PhaseRow : DataRow { internal PhaseRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RateTableDataTable : TypedTableBase<RateTableRow> {
            /// <summary>
            /// Caches RateTableId and EstimateId.
            /// </summary>
            private DataColumn columnRateTableId, columnEstimateId;
            /// <summary>
            /// Sets the RateTable name before InitClass.
            /// </summary>
            public RateTableDataTable() { this.TableName = "RateTable"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal RateTableDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn RateTableIdColumn { get { return this.columnRateTableId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnRateTableId = base.Columns["RateTableId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // RateTableValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, RateTableValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // RateTableId is the key. RateTableColumnHeadingDataTable and
                // RateTableDetailDataTable cache a column of this name.
                TypedTableColumns.SetKey(this, "RateTableId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are RateTableRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RateTableRow(builder); }
            protected override Type GetRowType() { return typeof(RateTableRow); }
        }
        public partial class RateTableRow : DataRow { internal RateTableRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RateTableColumnHeadingDataTable : TypedTableBase<RateTableColumnHeadingRow> {
            /// <summary>
            /// Caches the heading key, EstimateId and RateTableId.
            /// </summary>
            private DataColumn columnRateTableColumnHeadingId, columnEstimateId, columnRateTableId;
            /// <summary>
            /// Sets the RateTableColumnHeading name, then runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public RateTableColumnHeadingDataTable() { this.TableName = "RateTableColumnHeading"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal RateTableColumnHeadingDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn RateTableColumnHeadingIdColumn { get { return this.columnRateTableColumnHeadingId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn RateTableIdColumn { get { return this.columnRateTableId; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnRateTableColumnHeadingId = base.Columns["RateTableColumnHeadingId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnRateTableId = base.Columns["RateTableId"];
            }
            private void InitClass() {
                // RateTableColumnHeadingValues supplies the columns, with true as the third
                // argument.
                TypedTableColumns.Add(this, RateTableColumnHeadingValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "RateTableColumnHeadingId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are RateTableColumnHeadingRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RateTableColumnHeadingRow(builder); }
            protected override Type GetRowType() { return typeof(RateTableColumnHeadingRow); }
        }
        public partial class RateTableColumnHeadingRow : DataRow { internal RateTableColumnHeadingRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RateTableDetailDataTable : TypedTableBase<RateTableDetailRow> {
            /// <summary>
            /// Caches five columns: the detail key, EstimateId, RateTableId, Name and UnitName.
            /// </summary>
            private DataColumn columnRateTableDetailId, columnEstimateId, columnRateTableId, columnName,
                    columnUnitName;
            /// <summary>
            /// Sets the RateTableDetail name before InitClass.
            /// </summary>
            public RateTableDetailDataTable() { this.TableName = "RateTableDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so all five getters are null until InitVars.
            /// </summary>
            internal RateTableDetailDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn RateTableDetailIdColumn { get { return this.columnRateTableDetailId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn RateTableIdColumn { get { return this.columnRateTableId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Five lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnRateTableDetailId = base.Columns["RateTableDetailId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnRateTableId = base.Columns["RateTableId"];
                this.columnName = base.Columns["Name"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // RateTableDetailValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, RateTableDetailValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "RateTableDetailId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are RateTableDetailRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RateTableDetailRow(builder); }
            protected override Type GetRowType() { return typeof(RateTableDetailRow); }
        }
        public partial class RateTableDetailRow : DataRow { internal RateTableDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ReportLayoutDataTable : TypedTableBase<ReportLayoutRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the ReportLayout name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public ReportLayoutDataTable() { this.TableName = "ReportLayout"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ReportLayoutDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // ReportLayoutValues supplies the columns, with false as the third argument.
                TypedTableColumns.Add(this, ReportLayoutValues.EstimateDBCreateTableValuedParameterColumns(), false);
                // Id is the key. ReportLayoutDetailDataTable caches a column named ReportLayoutId.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ReportLayoutRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReportLayoutRow(builder); }
            protected override Type GetRowType() { return typeof(ReportLayoutRow); }
        }
        public partial class ReportLayoutRow : DataRow { internal ReportLayoutRow(DataRowBuilder rb) : base(rb) { } }
        public partial class ReportLayoutDetailDataTable : TypedTableBase<ReportLayoutDetailRow> {
            /// <summary>
            /// Caches Id and ReportLayoutId.
            /// </summary>
            private DataColumn columnId, columnReportLayoutId;
            /// <summary>
            /// Sets the ReportLayoutDetail name before InitClass.
            /// </summary>
            public ReportLayoutDetailDataTable() { this.TableName = "ReportLayoutDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ReportLayoutDetailDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn ReportLayoutIdColumn { get { return this.columnReportLayoutId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnReportLayoutId = base.Columns["ReportLayoutId"];
            }
            private void InitClass() {
                // ReportLayoutDetailValues supplies the array, with false as the third argument.
                TypedTableColumns.Add(this, ReportLayoutDetailValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are ReportLayoutDetailRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReportLayoutDetailRow(builder); }
            protected override Type GetRowType() { return typeof(ReportLayoutDetailRow); }
        }
        public partial class ReportLayoutDetailRow : DataRow { internal ReportLayoutDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SelfPerformDataTable : TypedTableBase<SelfPerformRow> {
            /// <summary>
            /// Declares 59 column fields: SelfPerformId, ItemId, SelfPerformCategories and
            /// EstimateId, ten per cost kind across Lab, Mat, Sub, Eqp and Oth (50 in all), and
            /// five currency conversion factors. Only 13 fields have public getters.
            /// </summary>
            private DataColumn columnSelfPerformId, columnItemId, columnSelfPerformCategories, columnLabProductivity,
                    columnLabPrice, columnLabAmount, columnLabLump, columnLabMultDiv, columnLabUnit,
                    columnLabCurrencyAbbrev, columnLabCurrencyPrice, columnLabCurrencyAmount,
                    columnIsLabForeignCurrencyControl, columnMatProductivity, columnMatPrice, columnMatAmount,
                    columnMatLump, columnMatMultDiv, columnMatUnit, columnMatCurrencyAbbrev, columnMatCurrencyPrice,
                    columnMatCurrencyAmount, columnIsMatForeignCurrencyControl, columnSubProductivity, columnSubPrice,
                    columnSubAmount, columnSubLump, columnSubMultDiv, columnSubUnit, columnSubCurrencyAbbrev,
                    columnSubCurrencyPrice, columnSubCurrencyAmount, columnIsSubForeignCurrencyControl,
                    columnEqpProductivity, columnEqpPrice, columnEqpAmount, columnEqpLump, columnEqpMultDiv,
                    columnEqpUnit, columnEqpCurrencyAbbrev, columnEqpCurrencyPrice, columnEqpCurrencyAmount,
                    columnIsEqpForeignCurrencyControl, columnOthProductivity, columnOthPrice, columnOthAmount,
                    columnOthLump, columnOthMultDiv, columnOthUnit, columnOthCurrencyAbbrev, columnOthCurrencyPrice,
                    columnOthCurrencyAmount, columnIsOthForeignCurrencyControl, columnEstimateId,
                    columnLabCurrencyConversionFactor, columnMatCurrencyConversionFactor,
                    columnSubCurrencyConversionFactor, columnEqpCurrencyConversionFactor,
                    columnOthCurrencyConversionFactor;
            /// <summary>
            /// Sets the SelfPerform name, then runs InitClass inside BeginInit/EndInit like the
            /// other public constructors.
            /// </summary>
            public SelfPerformDataTable() { this.TableName = "SelfPerform"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the 13 exposed getters return null until the column
            /// fields are filled.
            /// </summary>
            internal SelfPerformDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn SelfPerformIdColumn { get { return this.columnSelfPerformId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// The getters expose, for each kind, the currency abbreviation and unit columns, plus
            /// the key, EstimateId and ItemId. Amounts and prices are reached through Columns by
            /// name.
            /// </summary>
            public DataColumn EqpCurrencyAbbrevColumn { get { return this.columnEqpCurrencyAbbrev; } }
            public DataColumn EqpUnitColumn { get { return this.columnEqpUnit; } }
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            public DataColumn LabCurrencyAbbrevColumn { get { return this.columnLabCurrencyAbbrev; } }
            public DataColumn LabUnitColumn { get { return this.columnLabUnit; } }
            public DataColumn MatCurrencyAbbrevColumn { get { return this.columnMatCurrencyAbbrev; } }
            public DataColumn MatUnitColumn { get { return this.columnMatUnit; } }
            public DataColumn OthCurrencyAbbrevColumn { get { return this.columnOthCurrencyAbbrev; } }
            public DataColumn OthUnitColumn { get { return this.columnOthUnit; } }
            public DataColumn SubCurrencyAbbrevColumn { get { return this.columnSubCurrencyAbbrev; } }
            public DataColumn SubUnitColumn { get { return this.columnSubUnit; } }
            /// <summary>
            /// A field-like event, null until a handler subscribes, so any code raising it must
            /// check for null first. Its handler receives the row already typed as SelfPerformRow.
            /// </summary>
            public event SelfPerformRowChangeEventHandler SelfPerformRowChanging;
            /// <summary>
            /// Same delegate type as SelfPerformRowChanging. Subscribers tell the events apart by
            /// which one they attach to and by the Action in the event data.
            /// </summary>
            public event SelfPerformRowChangeEventHandler SelfPerformRowChanged;
            /// <summary>
            /// Another field-like event of the same handler type, separate from the two change
            /// events. Subscribing to one does not attach to the others.
            /// </summary>
            public event SelfPerformRowChangeEventHandler SelfPerformRowDeleting;
            /// <summary>
            /// The fourth event, with the same null-until-subscribed behaviour as the three above.
            /// </summary>
            public event SelfPerformRowChangeEventHandler SelfPerformRowDeleted;
        }
        public partial class SelfPerformRow : DataRow { internal SelfPerformRow(DataRowBuilder rb) : base(rb) { } }
        /// <summary>
        /// Handler signature for the SelfPerform events: a sender plus a SelfPerformRowChangeEvent
        /// carrying the row and the action.
        /// </summary>
        public delegate void SelfPerformRowChangeEventHandler(object sender, SelfPerformRowChangeEvent e);
        /// <summary>
        /// Event data pairing a SelfPerformRow with a DataRowAction. Both properties are get-only,
        /// so they cannot change after construction.
        /// </summary>
        public class SelfPerformRowChangeEvent : EventArgs {
            /// <summary>
            /// Stores both arguments without checks. A null row is kept as null, and any
            /// DataRowAction value, including Nothing, is accepted.
            /// </summary>
            public SelfPerformRowChangeEvent(SelfPerformRow row, DataRowAction action) { this.Row = row; this.Action = action; }
            /// <summary>
            /// Read-only auto-property, set only by the constructor above.
            /// </summary>
            public SelfPerformRow Row { get; }
            /// <summary>
            /// Holds the DataRowAction passed in, such as Add, Change or Delete.
            /// </summary>
            public DataRowAction Action { get; }
        }
        public partial class SpreadsheetFilterDataTable : TypedTableBase<SpreadsheetFilterRow> {
            /// <summary>
            /// Five lookups: Id, UserName, Name, Description and Expression. Unlike most tables
            /// here, this one reads no EstimateId.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnUserName = base.Columns["UserName"];
                this.columnName = base.Columns["Name"];
                this.columnDescription = base.Columns["Description"];
                this.columnExpression = base.Columns["Expression"];
            }
            private void InitClass() {
                // SpreadsheetFilterValues supplies the columns, with false as the third argument.
                TypedTableColumns.Add(this, SpreadsheetFilterValues.EstimateDBCreateTableValuedParameterColumns(), false);
                // Id is given to SetKey before InitVars runs, the same order as in the other
                // tables.
                TypedTableColumns.SetKey(this, "Id");
                // Runs last, so the five lookups see the columns Add and SetKey leave behind.
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are SpreadsheetFilterRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpreadsheetFilterRow(builder); }
            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates, SpreadsheetFilterRow.
            /// </summary>
            protected override Type GetRowType() { return typeof(SpreadsheetFilterRow); }
        }
        public partial class SpreadsheetFilterRow : DataRow { internal SpreadsheetFilterRow(DataRowBuilder rb) : base(rb) { } }
        /// <summary>
        /// Handler signature for SpreadsheetFilter row events, built like the SelfPerform one but
        /// carrying a SpreadsheetFilterRowChangeEvent.
        /// </summary>
        public delegate void SpreadsheetFilterRowChangeEventHandler(object sender, SpreadsheetFilterRowChangeEvent e);
        /// <summary>
        /// Event data pairing a SpreadsheetFilterRow with a DataRowAction, immutable once
        /// constructed.
        /// </summary>
        public class SpreadsheetFilterRowChangeEvent : EventArgs {
            /// <summary>
            /// Stores row and action exactly as given. There is no null check on row.
            /// </summary>
            public SpreadsheetFilterRowChangeEvent(SpreadsheetFilterRow row, DataRowAction action) { this.Row = row; this.Action = action; }
            /// <summary>
            /// Read-only auto-property, set only by the constructor.
            /// </summary>
            public SpreadsheetFilterRow Row { get; }
            /// <summary>
            /// Holds the DataRowAction passed to the constructor.
            /// </summary>
            public DataRowAction Action { get; }
        }
        public partial class SpreadsheetItemOrderDataTable : TypedTableBase<SpreadsheetItemOrderRow> {
            /// <summary>
            /// Caches Id, EstimateId and SpreadsheetSequenceId.
            /// </summary>
            private DataColumn columnId, columnEstimateId, columnSpreadsheetSequenceId;
            /// <summary>
            /// Sets the SpreadsheetItemOrder name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public SpreadsheetItemOrderDataTable() { this.TableName = "SpreadsheetItemOrder"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal SpreadsheetItemOrderDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn SpreadsheetSequenceIdColumn { get { return this.columnSpreadsheetSequenceId; } }
            /// <summary>
            /// Three lookups. SpreadsheetSequenceId matches the key of
            /// SpreadsheetSequenceDataTable.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnSpreadsheetSequenceId = base.Columns["SpreadsheetSequenceId"];
            }
            private void InitClass() {
                // SpreadsheetItemOrderValues supplies the columns, with true as the third
                // argument. This is one of the few tables keyed on Id that pass true.
                TypedTableColumns.Add(this, SpreadsheetItemOrderValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are SpreadsheetItemOrderRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpreadsheetItemOrderRow(builder); }
            protected override Type GetRowType() { return typeof(SpreadsheetItemOrderRow); }
        }
        public partial class SpreadsheetItemOrderRow : DataRow { internal SpreadsheetItemOrderRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SpreadsheetLayoutDataTable : TypedTableBase<SpreadsheetLayoutRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the SpreadsheetLayout name before InitClass.
            /// </summary>
            public SpreadsheetLayoutDataTable() { this.TableName = "SpreadsheetLayout"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal SpreadsheetLayoutDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // SpreadsheetLayoutValues supplies the columns, with false as the third argument.
                TypedTableColumns.Add(this, SpreadsheetLayoutValues.EstimateDBCreateTableValuedParameterColumns(), false);
                // Id is the key. DefaultSpreadsheetLayout and SpreadsheetLayoutDetail cache a
                // column named SpreadsheetLayoutId.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are SpreadsheetLayoutRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpreadsheetLayoutRow(builder); }
            protected override Type GetRowType() { return typeof(SpreadsheetLayoutRow); }
        }
        public partial class SpreadsheetLayoutRow : DataRow { internal SpreadsheetLayoutRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SpreadsheetLayoutDetailDataTable : TypedTableBase<SpreadsheetLayoutDetailRow> {
            /// <summary>
            /// Caches Id and SpreadsheetLayoutId.
            /// </summary>
            private DataColumn columnId, columnSpreadsheetLayoutId;
            /// <summary>
            /// Sets the SpreadsheetLayoutDetail name, then runs InitClass between BeginInit and
            /// EndInit.
            /// </summary>
            public SpreadsheetLayoutDetailDataTable() { this.TableName = "SpreadsheetLayoutDetail"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal SpreadsheetLayoutDetailDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn SpreadsheetLayoutIdColumn { get { return this.columnSpreadsheetLayoutId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnSpreadsheetLayoutId = base.Columns["SpreadsheetLayoutId"];
            }
            private void InitClass() {
                // SpreadsheetLayoutDetailValues supplies the array, with false as the third
                // argument.
                TypedTableColumns.Add(this, SpreadsheetLayoutDetailValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are SpreadsheetLayoutDetailRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpreadsheetLayoutDetailRow(builder); }
            protected override Type GetRowType() { return typeof(SpreadsheetLayoutDetailRow); }
        }
        public partial class SpreadsheetLayoutDetailRow : DataRow { internal SpreadsheetLayoutDetailRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SpreadsheetSequenceDataTable : TypedTableBase<SpreadsheetSequenceRow> {
            /// <summary>
            /// Caches SpreadsheetSequenceId and EstimateId.
            /// </summary>
            private DataColumn columnSpreadsheetSequenceId, columnEstimateId;
            /// <summary>
            /// Sets the SpreadsheetSequence name before InitClass.
            /// </summary>
            public SpreadsheetSequenceDataTable() { this.TableName = "SpreadsheetSequence"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal SpreadsheetSequenceDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn SpreadsheetSequenceIdColumn { get { return this.columnSpreadsheetSequenceId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnSpreadsheetSequenceId = base.Columns["SpreadsheetSequenceId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // SpreadsheetSequenceValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, SpreadsheetSequenceValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // SpreadsheetSequenceId is the key, the name that SpreadsheetItemOrder also
                // caches.
                TypedTableColumns.SetKey(this, "SpreadsheetSequenceId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are SpreadsheetSequenceRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpreadsheetSequenceRow(builder); }
            protected override Type GetRowType() { return typeof(SpreadsheetSequenceRow); }
        }
        public partial class SpreadsheetSequenceRow : DataRow { internal SpreadsheetSequenceRow(DataRowBuilder rb) : base(rb) { } }
        public partial class StandardDBSettingsGroupOrderDataTable : TypedTableBase<StandardDBSettingsGroupOrderRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the StandardDBSettingsGroupOrder name, then builds columns inside
            /// BeginInit/EndInit.
            /// </summary>
            public StandardDBSettingsGroupOrderDataTable() { this.TableName = "StandardDBSettingsGroupOrder"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal StandardDBSettingsGroupOrderDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // StandardDBSettingsGroupOrderValues supplies the columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, StandardDBSettingsGroupOrderValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are StandardDBSettingsGroupOrderRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new StandardDBSettingsGroupOrderRow(builder); }
            protected override Type GetRowType() { return typeof(StandardDBSettingsGroupOrderRow); }
        }
        public partial class StandardDBSettingsGroupOrderRow : DataRow { internal StandardDBSettingsGroupOrderRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SubcategoryDataTable : TypedTableBase<SubcategoryRow> {
            /// <summary>
            /// Caches SubcategoryId, EstimateId and UnitName.
            /// </summary>
            private DataColumn columnSubcategoryId, columnEstimateId, columnUnitName;
            /// <summary>
            /// Sets the Subcategory name before InitClass.
            /// </summary>
            public SubcategoryDataTable() { this.TableName = "Subcategory"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal SubcategoryDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn SubcategoryIdColumn { get { return this.columnSubcategoryId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnSubcategoryId = base.Columns["SubcategoryId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // SubcategoryValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, SubcategoryValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // SubcategoryId is the key. AddonDataTable caches a column of this name, and
                // ItemDataTable has one per cost kind with a kind prefix.
                TypedTableColumns.SetKey(this, "SubcategoryId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are SubcategoryRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SubcategoryRow(builder); }
            protected override Type GetRowType() { return typeof(SubcategoryRow); }
        }
        public partial class SubcategoryRow : DataRow { internal SubcategoryRow(DataRowBuilder rb) : base(rb) { } }
        public partial class SubcontractorBidDataTable : TypedTableBase<SubcontractorBidRow> {
            /// <summary>
            /// Caches five columns: the bid key, EstimateId, BidCurrencyAbbrev, BidGroupId and
            /// UnitName.
            /// </summary>
            private DataColumn columnSubcontractorBidId, columnEstimateId, columnBidCurrencyAbbrev, columnBidGroupId,
                    columnUnitName;
            /// <summary>
            /// Sets the SubcontractorBid name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public SubcontractorBidDataTable() { this.TableName = "SubcontractorBid"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so all five getters are null until InitVars.
            /// </summary>
            internal SubcontractorBidDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn SubcontractorBidIdColumn { get { return this.columnSubcontractorBidId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn BidCurrencyAbbrevColumn { get { return this.columnBidCurrencyAbbrev; } }
            public DataColumn BidGroupIdColumn { get { return this.columnBidGroupId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Five lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnSubcontractorBidId = base.Columns["SubcontractorBidId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnBidCurrencyAbbrev = base.Columns["BidCurrencyAbbrev"];
                this.columnBidGroupId = base.Columns["BidGroupId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // SubcontractorBidValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, SubcontractorBidValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // SubcontractorBidId is the key. BidGroupSelectionDataTable caches a
                // SelectedSubcontractorBidId column.
                TypedTableColumns.SetKey(this, "SubcontractorBidId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are SubcontractorBidRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SubcontractorBidRow(builder); }
            protected override Type GetRowType() { return typeof(SubcontractorBidRow); }
        }
        public partial class SubcontractorBidRow : DataRow { internal SubcontractorBidRow(DataRowBuilder rb) : base(rb) { } }
        public partial class TakeoffAuditDataTable : TypedTableBase<TakeoffAuditRow> {
            /// <summary>
            /// Caches TakeoffAuditId and EstimateId.
            /// </summary>
            private DataColumn columnTakeoffAuditId, columnEstimateId;
            /// <summary>
            /// Sets the TakeoffAudit name before InitClass.
            /// </summary>
            public TakeoffAuditDataTable() { this.TableName = "TakeoffAudit"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TakeoffAuditDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn TakeoffAuditIdColumn { get { return this.columnTakeoffAuditId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnTakeoffAuditId = base.Columns["TakeoffAuditId"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // TakeoffAuditValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, TakeoffAuditValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // TakeoffAuditId is the key. The other three TakeoffAudit tables, Assembly and
                // Item each cache a column of this name.
                TypedTableColumns.SetKey(this, "TakeoffAuditId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are TakeoffAuditRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TakeoffAuditRow(builder); }
            protected override Type GetRowType() { return typeof(TakeoffAuditRow); }
        }
        public partial class TakeoffAuditRow : DataRow { internal TakeoffAuditRow(DataRowBuilder rb) : base(rb) { } }
        public partial class TakeoffAuditActionDataTable : TypedTableBase<TakeoffAuditActionRow> {
            /// <summary>
            /// Caches the action key, EstimateId and TakeoffAuditId.
            /// </summary>
            private DataColumn columnTakeoffAuditActionId, columnEstimateId, columnTakeoffAuditId;
            /// <summary>
            /// Sets the TakeoffAuditAction name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public TakeoffAuditActionDataTable() { this.TableName = "TakeoffAuditAction"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TakeoffAuditActionDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn TakeoffAuditActionIdColumn { get { return this.columnTakeoffAuditActionId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn TakeoffAuditIdColumn { get { return this.columnTakeoffAuditId; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnTakeoffAuditActionId = base.Columns["TakeoffAuditActionId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnTakeoffAuditId = base.Columns["TakeoffAuditId"];
            }
            private void InitClass() {
                // TakeoffAuditActionValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, TakeoffAuditActionValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // TakeoffAuditActionId is the key. The Dimension and Item audit tables cache a
                // column of this name.
                TypedTableColumns.SetKey(this, "TakeoffAuditActionId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are TakeoffAuditActionRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TakeoffAuditActionRow(builder); }
            protected override Type GetRowType() { return typeof(TakeoffAuditActionRow); }
        }
        public partial class TakeoffAuditActionRow : DataRow { internal TakeoffAuditActionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class TakeoffAuditDimensionDataTable : TypedTableBase<TakeoffAuditDimensionRow> {
            /// <summary>
            /// Caches the dimension key, EstimateId, TakeoffAuditId and TakeoffAuditActionId.
            /// </summary>
            private DataColumn columnTakeoffAuditDimensionId, columnEstimateId, columnTakeoffAuditId,
                    columnTakeoffAuditActionId;
            /// <summary>
            /// Sets the TakeoffAuditDimension name before InitClass.
            /// </summary>
            public TakeoffAuditDimensionDataTable() { this.TableName = "TakeoffAuditDimension"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so the four fields stay null until InitVars.
            /// </summary>
            internal TakeoffAuditDimensionDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn TakeoffAuditDimensionIdColumn { get { return this.columnTakeoffAuditDimensionId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn TakeoffAuditIdColumn { get { return this.columnTakeoffAuditId; } }
            public DataColumn TakeoffAuditActionIdColumn { get { return this.columnTakeoffAuditActionId; } }
            /// <summary>
            /// Four lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnTakeoffAuditDimensionId = base.Columns["TakeoffAuditDimensionId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnTakeoffAuditId = base.Columns["TakeoffAuditId"];
                this.columnTakeoffAuditActionId = base.Columns["TakeoffAuditActionId"];
            }
            private void InitClass() {
                // TakeoffAuditDimensionValues supplies the array, with true as the third argument.
                TypedTableColumns.Add(this, TakeoffAuditDimensionValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "TakeoffAuditDimensionId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are TakeoffAuditDimensionRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TakeoffAuditDimensionRow(builder); }
            protected override Type GetRowType() { return typeof(TakeoffAuditDimensionRow); }
        }
        public partial class TakeoffAuditDimensionRow : DataRow { internal TakeoffAuditDimensionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class TakeoffAuditItemDataTable : TypedTableBase<TakeoffAuditItemRow> {
            /// <summary>
            /// Caches five columns: the key, EstimateId, ItemId, TakeoffAuditId and
            /// TakeoffAuditActionId.
            /// </summary>
            private DataColumn columnTakeoffAuditItemId, columnEstimateId, columnItemId, columnTakeoffAuditId,
                    columnTakeoffAuditActionId;
            /// <summary>
            /// Sets the TakeoffAuditItem name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public TakeoffAuditItemDataTable() { this.TableName = "TakeoffAuditItem"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TakeoffAuditItemDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn TakeoffAuditItemIdColumn { get { return this.columnTakeoffAuditItemId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn ItemIdColumn { get { return this.columnItemId; } }
            public DataColumn TakeoffAuditIdColumn { get { return this.columnTakeoffAuditId; } }
            public DataColumn TakeoffAuditActionIdColumn { get { return this.columnTakeoffAuditActionId; } }
            /// <summary>
            /// Five lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnTakeoffAuditItemId = base.Columns["TakeoffAuditItemId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnItemId = base.Columns["ItemId"];
                this.columnTakeoffAuditId = base.Columns["TakeoffAuditId"];
                this.columnTakeoffAuditActionId = base.Columns["TakeoffAuditActionId"];
            }
            private void InitClass() {
                // TakeoffAuditItemValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, TakeoffAuditItemValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "TakeoffAuditItemId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are TakeoffAuditItemRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TakeoffAuditItemRow(builder); }
            protected override Type GetRowType() { return typeof(TakeoffAuditItemRow); }
        }
        public partial class TakeoffAuditItemRow : DataRow { internal TakeoffAuditItemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class UnitDataTable : TypedTableBase<UnitRow> {
            /// <summary>
            /// Caches UnitId, EstimateId and Name.
            /// </summary>
            private DataColumn columnUnitId, columnEstimateId, columnName;
            /// <summary>
            /// Sets the Unit name before InitClass.
            /// </summary>
            public UnitDataTable() { this.TableName = "Unit"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal UnitDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn UnitIdColumn { get { return this.columnUnitId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnUnitId = base.Columns["UnitId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // UnitValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, UnitValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "UnitId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are UnitRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UnitRow(builder); }
            protected override Type GetRowType() { return typeof(UnitRow); }
        }
        public partial class UnitRow : DataRow { internal UnitRow(DataRowBuilder rb) : base(rb) { } }
        public partial class UnitConversionDataTable : TypedTableBase<UnitConversionRow> {
            /// <summary>
            /// Caches Id and UnitConversionSystemId, with no EstimateId field.
            /// </summary>
            private DataColumn columnId, columnUnitConversionSystemId;
            /// <summary>
            /// Sets the UnitConversion name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public UnitConversionDataTable() { this.TableName = "UnitConversion"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal UnitConversionDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn UnitConversionSystemIdColumn { get { return this.columnUnitConversionSystemId; } }
            /// <summary>
            /// Two lookups. UnitConversionSystemId has the name of UnitConversionSystemDataTable
            /// plus Id, although that table's key is a column named Id.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnUnitConversionSystemId = base.Columns["UnitConversionSystemId"];
            }
            private void InitClass() {
                // UnitConversionValues supplies the columns, with false as the third argument.
                TypedTableColumns.Add(this, UnitConversionValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are UnitConversionRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UnitConversionRow(builder); }
            protected override Type GetRowType() { return typeof(UnitConversionRow); }
        }
        public partial class UnitConversionRow : DataRow { internal UnitConversionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class UnitConversionSystemDataTable : TypedTableBase<UnitConversionSystemRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the UnitConversionSystem name before InitClass.
            /// </summary>
            public UnitConversionSystemDataTable() { this.TableName = "UnitConversionSystem"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal UnitConversionSystemDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // UnitConversionSystemValues supplies the columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, UnitConversionSystemValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are UnitConversionSystemRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UnitConversionSystemRow(builder); }
            protected override Type GetRowType() { return typeof(UnitConversionSystemRow); }
        }
        public partial class UnitConversionSystemRow : DataRow { internal UnitConversionSystemRow(DataRowBuilder rb) : base(rb) { } }
        public partial class WbsDefinitionDataTable : TypedTableBase<WbsDefinitionRow> {
            /// <summary>
            /// Caches WbsDefinitionId, EstimateId and UnitName.
            /// </summary>
            private DataColumn columnWbsDefinitionId, columnEstimateId, columnUnitName;
            /// <summary>
            /// Sets the WbsDefinition name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public WbsDefinitionDataTable() { this.TableName = "WbsDefinition"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal WbsDefinitionDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn WbsDefinitionIdColumn { get { return this.columnWbsDefinitionId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnWbsDefinitionId = base.Columns["WbsDefinitionId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // WbsDefinitionValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, WbsDefinitionValues.EstimateDBCreateTableValuedParameterColumns(), true);
                TypedTableColumns.SetKey(this, "WbsDefinitionId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are WbsDefinitionRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WbsDefinitionRow(builder); }
            protected override Type GetRowType() { return typeof(WbsDefinitionRow); }
        }
        public partial class WbsDefinitionRow : DataRow { internal WbsDefinitionRow(DataRowBuilder rb) : base(rb) { } }
        public partial class WbsValueDataTable : TypedTableBase<WbsValueRow> {
            /// <summary>
            /// Caches WbsId, EstimateId and UnitName. The key name is WbsId, not WbsValueId.
            /// </summary>
            private DataColumn columnWbsId, columnEstimateId, columnUnitName;
            /// <summary>
            /// Sets the WbsValue name before InitClass.
            /// </summary>
            public WbsValueDataTable() { this.TableName = "WbsValue"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal WbsValueDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn WbsIdColumn { get { return this.columnWbsId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            public DataColumn UnitNameColumn { get { return this.columnUnitName; } }
            /// <summary>
            /// Three lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnWbsId = base.Columns["WbsId"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnUnitName = base.Columns["UnitName"];
            }
            private void InitClass() {
                // WbsValueValues supplies the columns, with true as the third argument.
                TypedTableColumns.Add(this, WbsValueValues.EstimateDBCreateTableValuedParameterColumns(), true);
                // The key name passed to SetKey is WbsId, the same string InitVars reads, so
                // renaming it means changing both places.
                TypedTableColumns.SetKey(this, "WbsId");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are WbsValueRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WbsValueRow(builder); }
            protected override Type GetRowType() { return typeof(WbsValueRow); }
        }
        public partial class WbsValueRow : DataRow { internal WbsValueRow(DataRowBuilder rb) : base(rb) { } }
        public partial class UserDataTable : TypedTableBase<UserRow> {
            /// <summary>
            /// Caches one column, ID, spelled in capitals as in the inline array below.
            /// </summary>
            private DataColumn columnID;
            /// <summary>
            /// Sets the User name, then builds its single column inside BeginInit/EndInit.
            /// </summary>
            public UserDataTable() { this.TableName = "User"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// CopyTableSettings only, so IDColumn is null until InitVars.
            /// </summary>
            internal UserDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IDColumn { get { return this.columnID; } }
            /// <summary>
            /// Looks up ID, the exact name the inline array gives the column.
            /// </summary>
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
            }
            private void InitClass() {
                // A single Guid column named ID is written inline, with false as the third
                // argument. This table's key is a Guid, not an int.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("ID", typeof(global::System.Guid)) }, false);
                // ID is passed to SetKey, the one column the inline array holds.
                TypedTableColumns.SetKey(this, "ID");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are UserRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserRow(builder); }
            protected override Type GetRowType() { return typeof(UserRow); }
        }
        public partial class UserRow : DataRow { internal UserRow(DataRowBuilder rb) : base(rb) { } }
        public partial class Role_UserDataTable : TypedTableBase<Role_UserRow> {
            /// <summary>
            /// Caches RoleID and UserID, two Guid columns from the inline array.
            /// </summary>
            private DataColumn columnRoleID, columnUserID;
            /// <summary>
            /// Sets the Role_User name, then runs InitClass between BeginInit and EndInit.
            /// </summary>
            public Role_UserDataTable() { this.TableName = "Role_User"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            /// <summary>
            /// Only CopyTableSettings runs, so RoleIDColumn and UserIDColumn are null until
            /// InitVars.
            /// </summary>
            internal Role_UserDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn RoleIDColumn { get { return this.columnRoleID; } }
            public DataColumn UserIDColumn { get { return this.columnUserID; } }
            /// <summary>
            /// Two lookups, matching the two names in the inline array.
            /// </summary>
            internal void InitVars() {
                this.columnRoleID = base.Columns["RoleID"];
                this.columnUserID = base.Columns["UserID"];
            }
            private void InitClass() {
                // Two Guid columns, RoleID and UserID, are written inline, with false as the third
                // argument.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("RoleID", typeof(global::System.Guid)), new DataColumn("UserID", typeof(global::System.Guid)) }, false);
                // Here InitVars follows Add directly. Role_User and Role_Feature are the only
                // InitClass methods in this file with no SetKey call between them.
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are Role_UserRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Role_UserRow(builder); }
            protected override Type GetRowType() { return typeof(Role_UserRow); }
        }
        public partial class Role_UserRow : DataRow { internal Role_UserRow(DataRowBuilder rb) : base(rb) { } }
        public partial class Role_FeatureDataTable : TypedTableBase<Role_FeatureRow> {
            /// <summary>
            /// Caches FeatureID and RoleID, two Guid columns from the inline array.
            /// </summary>
            private DataColumn columnFeatureID, columnRoleID;
            /// <summary>
            /// Sets the Role_Feature name before InitClass.
            /// </summary>
            public Role_FeatureDataTable() { this.TableName = "Role_Feature"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Role_FeatureDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn FeatureIDColumn { get { return this.columnFeatureID; } }
            public DataColumn RoleIDColumn { get { return this.columnRoleID; } }
            /// <summary>
            /// Two lookups, matching the inline names.
            /// </summary>
            internal void InitVars() {
                this.columnFeatureID = base.Columns["FeatureID"];
                this.columnRoleID = base.Columns["RoleID"];
            }
            private void InitClass() {
                // FeatureID and RoleID are written inline as Guid columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("FeatureID", typeof(global::System.Guid)), new DataColumn("RoleID", typeof(global::System.Guid)) }, false);
                // As in Role_User, no SetKey call comes before InitVars.
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are Role_FeatureRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Role_FeatureRow(builder); }
            protected override Type GetRowType() { return typeof(Role_FeatureRow); }
        }
        public partial class Role_FeatureRow : DataRow { internal Role_FeatureRow(DataRowBuilder rb) : base(rb) { } }
        public partial class RoleDataTable : TypedTableBase<RoleRow> {
            /// <summary>
            /// Caches ID, a single Guid column.
            /// </summary>
            private DataColumn columnID;
            /// <summary>
            /// Sets the Role name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public RoleDataTable() { this.TableName = "Role"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal RoleDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IDColumn { get { return this.columnID; } }
            /// <summary>
            /// One lookup, ID.
            /// </summary>
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
            }
            private void InitClass() {
                // A single Guid column named ID is written inline, with false as the third
                // argument.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("ID", typeof(global::System.Guid)) }, false);
                // ID is the key. Role_User and Role_Feature cache a column named RoleID.
                TypedTableColumns.SetKey(this, "ID");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are RoleRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RoleRow(builder); }
            protected override Type GetRowType() { return typeof(RoleRow); }
        }
        public partial class RoleRow : DataRow { internal RoleRow(DataRowBuilder rb) : base(rb) { } }
        public partial class FeatureDataTable : TypedTableBase<FeatureRow> {
            /// <summary>
            /// Caches ID and ParentFeatureID, both Guid columns from the inline array.
            /// </summary>
            private DataColumn columnID, columnParentFeatureID;
            /// <summary>
            /// Sets the Feature name before InitClass.
            /// </summary>
            public FeatureDataTable() { this.TableName = "Feature"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FeatureDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IDColumn { get { return this.columnID; } }
            public DataColumn ParentFeatureIDColumn { get { return this.columnParentFeatureID; } }
            /// <summary>
            /// Two lookups, matching the inline names.
            /// </summary>
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnParentFeatureID = base.Columns["ParentFeatureID"];
            }
            private void InitClass() {
                // ID and ParentFeatureID are written inline as Guid columns, with false as the
                // third argument.
                TypedTableColumns.Add(this, new DataColumn[] { new DataColumn("ID", typeof(global::System.Guid)), new DataColumn("ParentFeatureID", typeof(global::System.Guid)) }, false);
                // ID is the key. ParentFeatureID is an ordinary cached column with the same Guid
                // type.
                TypedTableColumns.SetKey(this, "ID");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are FeatureRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FeatureRow(builder); }
            protected override Type GetRowType() { return typeof(FeatureRow); }
        }
        public partial class FeatureRow : DataRow { internal FeatureRow(DataRowBuilder rb) : base(rb) { } }
        public partial class Estimate_User_TasksDataTable : TypedTableBase<Estimate_User_TasksRow> {
            /// <summary>
            /// Caches Id and EstimateId.
            /// </summary>
            private DataColumn columnId, columnEstimateId;
            /// <summary>
            /// Sets the Estimate_User_Tasks name, then runs InitClass between BeginInit and
            /// EndInit.
            /// </summary>
            public Estimate_User_TasksDataTable() { this.TableName = "Estimate_User_Tasks"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Estimate_User_TasksDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            public DataColumn EstimateIdColumn { get { return this.columnEstimateId; } }
            /// <summary>
            /// Two lookups by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
                this.columnEstimateId = base.Columns["EstimateId"];
            }
            private void InitClass() {
                // Estimate_User_TasksValues supplies the columns, with false as the third
                // argument, although this table caches EstimateId.
                TypedTableColumns.Add(this, Estimate_User_TasksValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are Estimate_User_TasksRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Estimate_User_TasksRow(builder); }
            protected override Type GetRowType() { return typeof(Estimate_User_TasksRow); }
        }
        public partial class Estimate_User_TasksRow : DataRow { internal Estimate_User_TasksRow(DataRowBuilder rb) : base(rb) { } }
        public partial class DeletedEstimateAuditDataTable : TypedTableBase<DeletedEstimateAuditRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the DeletedEstimateAudit name before InitClass.
            /// </summary>
            public DeletedEstimateAuditDataTable() { this.TableName = "DeletedEstimateAudit"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal DeletedEstimateAuditDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // DeletedEstimateAuditValues supplies the columns, with false as the third
                // argument.
                TypedTableColumns.Add(this, DeletedEstimateAuditValues.EstimateDBCreateTableValuedParameterColumns(), false);
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are DeletedEstimateAuditRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeletedEstimateAuditRow(builder); }
            protected override Type GetRowType() { return typeof(DeletedEstimateAuditRow); }
        }
        public partial class DeletedEstimateAuditRow : DataRow { internal DeletedEstimateAuditRow(DataRowBuilder rb) : base(rb) { } }
        public partial class BranchDataTable : TypedTableBase<BranchRow> {
            /// <summary>
            /// Caches ID and ParentBranchID, spelled with capital ID as in the User, Role and
            /// Feature tables.
            /// </summary>
            private DataColumn columnID, columnParentBranchID;
            /// <summary>
            /// Sets the Branch name, then builds columns inside BeginInit/EndInit.
            /// </summary>
            public BranchDataTable() { this.TableName = "Branch"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal BranchDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IDColumn { get { return this.columnID; } }
            public DataColumn ParentBranchIDColumn { get { return this.columnParentBranchID; } }
            /// <summary>
            /// Two lookups. EstimateDataTable caches a column named BranchId, spelled with a
            /// lowercase d.
            /// </summary>
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnParentBranchID = base.Columns["ParentBranchID"];
            }
            private void InitClass() {
                // BranchValues supplies the columns, with false as the third argument.
                TypedTableColumns.Add(this, BranchValues.EstimateDBCreateTableValuedParameterColumns(), false);
                // ID is the key name, the string InitVars reads into columnID.
                TypedTableColumns.SetKey(this, "ID");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are BranchRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BranchRow(builder); }
            protected override Type GetRowType() { return typeof(BranchRow); }
        }
        public partial class BranchRow : DataRow { internal BranchRow(DataRowBuilder rb) : base(rb) { } }
        public partial class _TotalsViewDataTable : TypedTableBase<_TotalsViewRow> {
            /// <summary>
            /// Caches Id only.
            /// </summary>
            private DataColumn columnId;
            /// <summary>
            /// Sets the _TotalsView name before InitClass.
            /// </summary>
            public _TotalsViewDataTable() { this.TableName = "_TotalsView"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal _TotalsViewDataTable(DataTable table) { TypedTableColumns.CopyTableSettings(this, table); }
            public DataColumn IdColumn { get { return this.columnId; } }
            /// <summary>
            /// One lookup by name.
            /// </summary>
            internal void InitVars() {
                this.columnId = base.Columns["Id"];
            }
            private void InitClass() {
                // _TotalsViewValues supplies the columns, with false as the third argument.
                // _TotalsDataTable passes true with an inline array instead.
                TypedTableColumns.Add(this, _TotalsViewValues.EstimateDBCreateTableValuedParameterColumns(), false);
                // Id is the key, the same name _TotalsDataTable passes to SetKey.
                TypedTableColumns.SetKey(this, "Id");
                this.InitVars();
            }
            /// <summary>
            /// Rows created by this table are _TotalsViewRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new _TotalsViewRow(builder); }
            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates, _TotalsViewRow.
            /// </summary>
            protected override Type GetRowType() { return typeof(_TotalsViewRow); }
        }
        public partial class _TotalsViewRow : DataRow { internal _TotalsViewRow(DataRowBuilder rb) : base(rb) { } }
    }
}
