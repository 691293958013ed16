namespace DorriVia.TypedDataSets {
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("EstimateDB")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class EstimateDB : global::System.Data.DataSet {
        
        private _BuildInfoDataTable table_BuildInfo;
        
        private XmlStorageDataTable tableXmlStorage;
        
        private _CoverPageDataTable table_CoverPage;
        
        private _CrewCalcDataTable table_CrewCalc;
        
        private _GeneralSettingsDataTable table_GeneralSettings;
        
        private _ProjectInfoDataTable table_ProjectInfo;
        
        private _TotalsDataTable table_Totals;
        
        private _UserFieldNamesDataTable table_UserFieldNames;
        
        private AddonDataTable tableAddon;
        
        private AddonBasisDataTable tableAddonBasis;
        
        private AddonBondDataTable tableAddonBond;
        
        private AddressBookCompanyDataTable tableAddressBookCompany;
        
        private AlternateDataTable tableAlternate;
        
        private AlternateStatusDataTable tableAlternateStatus;
        
        private AssemblyDataTable tableAssembly;
        
        private AssemblyAttachmentDataTable tableAssemblyAttachment;
        
        private AssemblyDetailDataTable tableAssemblyDetail;
        
        private BidGroupDataTable tableBidGroup;
        
        private BidGroupSelectionDataTable tableBidGroupSelection;
        
        private CityCostIndexDataTable tableCityCostIndex;
        
        private CityCostIndexDetailDataTable tableCityCostIndexDetail;
        
        private CrewDataTable tableCrew;
        
        private CrewDetailDataTable tableCrewDetail;
        
        private CrewResourceDataTable tableCrewResource;
        
        private DataSourceDataTable tableDataSource;
        
        private DefaultSpreadsheetLayoutDataTable tableDefaultSpreadsheetLayout;
        
        private EstimateDataTable tableEstimate;
        
        private EstimateGridLayoutDataTable tableEstimateGridLayout;
        
        private EstimateGridLayoutCurrentDataTable tableEstimateGridLayoutCurrent;
        
        private EstimateRecommendedFieldDataTable tableEstimateRecommendedField;
        
        private EstimateSettingsGroupOrderDataTable tableEstimateSettingsGroupOrder;
        
        private ExternalReportDBConfigurationDataTable tableExternalReportDBConfiguration;
        
        private ExternalReportDBErrorDataTable tableExternalReportDBError;
        
        private ExternalReportDBEstimateDataTable tableExternalReportDBEstimate;
        
        private ExternalReportDBUserReadAccessDataTable tableExternalReportDBUserReadAccess;
        
        private ExternalToolDataTable tableExternalTool;
        
        private FormattedFieldDataTable tableFormattedField;
        
        private FormattedFieldListItemDataTable tableFormattedFieldListItem;
        
        private ImageDataDataTable tableImageData;
        
        private ItemDataTable tableItem;
        
        private ItemAttachmentDataTable tableItemAttachment;
        
        private ItemCellFormatDataTable tableItemCellFormat;
        
        private LocationDataTable tableLocation;
        
        private MaterialClassDataTable tableMaterialClass;
        
        private ModelDataTable tableModel;
        
        private ModelAttachmentDataTable tableModelAttachment;
        
        private ModelFieldDataTable tableModelField;
        
        private ModelFieldValueDataTable tableModelFieldValue;
        
        private ModelFormulaDataTable tableModelFormula;
        
        private ModelLineDataTable tableModelLine;
        
        private ModelLineImageDataTable tableModelLineImage;
        
        private ModelListItemDataTable tableModelListItem;
        
        private ModelTakeoffPassDataTable tableModelTakeoffPass;
        
        private ModelVariableDataTable tableModelVariable;
        
        private ModelVariablePassDataTable tableModelVariablePass;
        
        private ModelVariableValueDataTable tableModelVariableValue;
        
        private MultiCurrencyConversionDataTable tableMultiCurrencyConversion;
        
        private NamedNoteDataTable tableNamedNote;
        
        private OverlineDataTable tableOverline;
        
        private PhaseDataTable tablePhase;
        
        private RateTableDataTable tableRateTable;
        
        private RateTableColumnHeadingDataTable tableRateTableColumnHeading;
        
        private RateTableDetailDataTable tableRateTableDetail;
        
        private ReportLayoutDataTable tableReportLayout;
        
        private ReportLayoutDetailDataTable tableReportLayoutDetail;
        
        private SelfPerformDataTable tableSelfPerform;
        
        private SpreadsheetFilterDataTable tableSpreadsheetFilter;
        
        private SpreadsheetItemOrderDataTable tableSpreadsheetItemOrder;
        
        private SpreadsheetLayoutDataTable tableSpreadsheetLayout;
        
        private SpreadsheetLayoutDetailDataTable tableSpreadsheetLayoutDetail;
        
        private SpreadsheetSequenceDataTable tableSpreadsheetSequence;
        
        private StandardDBSettingsGroupOrderDataTable tableStandardDBSettingsGroupOrder;
        
        private SubcategoryDataTable tableSubcategory;
        
        private SubcontractorBidDataTable tableSubcontractorBid;
        
        private TakeoffAuditDataTable tablrenlaVioAudit;
        
        private TakeoffAuditActionDataTable tablrenlaVioAuditAction;
        
        private TakeoffAuditDimensionDataTable tablrenlaVioAuditDimension;
        
        private TakeoffAuditItemDataTable tablrenlaVioAuditItem;
        
        private UnitDataTable tableUnit;
        
        private UnitConversionDataTable tableUnitConversion;
        
        private UnitConversionSystemDataTable tableUnitConversionSystem;
        
        private WbsDefinitionDataTable tableWbsDefinition;
        
        private WbsValueDataTable tableWbsValue;
        
        private UserDataTable tableUser;
        
        private Role_UserDataTable tableRole_User;
        
        private Role_FeatureDataTable tableRole_Feature;
        
        private RoleDataTable tableRole;
        
        private FeatureDataTable tableFeature;
        
        private Estimate_User_TasksDataTable tableEstimate_User_Tasks;
        
        private DeletedEstimateAuditDataTable tableDeletedEstimateAudit;
        
        private BranchDataTable tableBranch;
        
        private _TotalsViewDataTable table_TotalsView;
        
        private global::System.Data.DataRelation relationFK__BuildInfo_EstimateId;
        
        private global::System.Data.DataRelation relationFK_XmlStorage_EstimateId;
        
        private global::System.Data.DataRelation relationFK__CoverPage_DurationUnitName_Name;
        
        private global::System.Data.DataRelation relationFK__CoverPage_EstimateId;
        
        private global::System.Data.DataRelation relationFK__CoverPage_JobUnitName_Name;
        
        private global::System.Data.DataRelation relationFK__CrewCalc_EqpRateTable;
        
        private global::System.Data.DataRelation relationFK__CrewCalc_EstimateId;
        
        private global::System.Data.DataRelation relationFK__CrewCalc_LabRateTable;
        
        private global::System.Data.DataRelation relationFK__GeneralSettings_EstimateId;
        
        private global::System.Data.DataRelation relationFK__GeneralSettings_LastSpreadsheetSequenceId;
        
        private global::System.Data.DataRelation relationFK__ProjectInfo_EstimateId;
        
        private global::System.Data.DataRelation relationFK__Totals_DataSource;
        
        private global::System.Data.DataRelation relationFK__Totals_EstimateId;
        
        private global::System.Data.DataRelation relationFK__UserFieldNames_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Addon_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Addon_SubcategoryId_Subcategory;
        
        private global::System.Data.DataRelation relationFK_AddonBasis_EstimateId;
        
        private global::System.Data.DataRelation relationFK_AddonBond_AddonId;
        
        private global::System.Data.DataRelation relationFK_AddonBond_EstimateId;
        
        private global::System.Data.DataRelation relationFK_AddressBookCompany_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Alternate_AlternateStatusId;
        
        private global::System.Data.DataRelation relationFK_Alternate_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Alternate_Unit;
        
        private global::System.Data.DataRelation relationFK_AlternateStatus_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Assembly_DataSource_Parent;
        
        private global::System.Data.DataRelation relationFK_Assembly_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Assembly_ProdRateUnitName;
        
        private global::System.Data.DataRelation relationFK_Assembly_TakeoffAuditId;
        
        private global::System.Data.DataRelation relationFK_Assembly_Unit;
        
        private global::System.Data.DataRelation relationFK_AssemblyAttachment_Assembly;
        
        private global::System.Data.DataRelation relationFK_AssemblyAttachment_EstimateId;
        
        private global::System.Data.DataRelation relationFK_AssemblyAttachment_ParentDataSourceId;
        
        private global::System.Data.DataRelation relationFK_AssemblyDetail_Assembly;
        
        private global::System.Data.DataRelation relationFK_AssemblyDetail_EstimateId;
        
        private global::System.Data.DataRelation relationFK_AssemblyDetail_PhaseCode;
        
        private global::System.Data.DataRelation relationFK_AssemblyDetail_Unit;
        
        private global::System.Data.DataRelation relationFK_BidGroup_EstimateId;
        
        private global::System.Data.DataRelation relationFK_BidGroupSelection_BidGroupId;
        
        private global::System.Data.DataRelation relationFK_BidGroupSelection_EstimateId;
        
        private global::System.Data.DataRelation relationFK_BidGroupSelection_SelectedItemId;
        
        private global::System.Data.DataRelation relationFK_BidGroupSelection_SelectedSubcontractorBidId;
        
        private global::System.Data.DataRelation relationFK_CityCostIndex_EstimateId;
        
        private global::System.Data.DataRelation relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId;
        
        private global::System.Data.DataRelation relationFK_CityCostIndexDetail_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Crew_EstimateId;
        
        private global::System.Data.DataRelation relationFK_CrewDetail_Crew;
        
        private global::System.Data.DataRelation relationFK_CrewDetail_CrewResource;
        
        private global::System.Data.DataRelation relationFK_CrewDetail_EstimateId;
        
        private global::System.Data.DataRelation relationFK_CrewResource_EstimateId;
        
        private global::System.Data.DataRelation relationFK_DataSource_EstimateId;
        
        private global::System.Data.DataRelation relationFK_DefaultSpreadsheetLayout_SpreadsheetLayoutId;
        
        private global::System.Data.DataRelation relationFK_Secured_Estimate_BranchId;
        
        private global::System.Data.DataRelation relationFK_EstimateGridLayoutCurrent_EstimateGridLayout;
        
        private global::System.Data.DataRelation relationFK_ExternalReportDBError_ExternalReportDBConfigurationId;
        
        private global::System.Data.DataRelation relationFK_ExternalReportDBEstimate_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ExternalReportDBEstimate_ExternalReportDBConfigurationId;
        
        private global::System.Data.DataRelation relationFK_ExternalReportDBUserReadAccess_ExternalReportDBConfigurationId;
        
        private global::System.Data.DataRelation relationFK_ExternalTool_ExternalReportDBConfigurationId;
        
        private global::System.Data.DataRelation relationFK_FormattedField_EstimateId;
        
        private global::System.Data.DataRelation relationFK_FormattedFieldListItem_AlternateStatusId;
        
        private global::System.Data.DataRelation relationFK_FormattedFieldListItem_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ImageData_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ImageData_Unit;
        
        private global::System.Data.DataRelation relationFK_BidGroupId;
        
        private global::System.Data.DataRelation relationFK_Item_Alternate;
        
        private global::System.Data.DataRelation relationFK_Item_Assembly_AssemblyId;
        
        private global::System.Data.DataRelation relationFK_Item_AssemblyDetail_AssemblyDetailId;
        
        private global::System.Data.DataRelation relationFK_Item_BomClass;
        
        private global::System.Data.DataRelation relationFK_Item_Crew;
        
        private global::System.Data.DataRelation relationFK_Item_DataSource_Parent;
        
        private global::System.Data.DataRelation relationFK_Item_EqpCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_Item_EqpOrderUnitName_Unit;
        
        private global::System.Data.DataRelation relationFK_Item_EqpSubcategoryId_Subcategory;
        
        private global::System.Data.DataRelation relationFK_Item_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Item_GroupPhase;
        
        private global::System.Data.DataRelation relationFK_Item_LabCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_Item_LabOrderUnitName_Unit;
        
        private global::System.Data.DataRelation relationFK_Item_LabSubcategoryId_Subcategory;
        
        private global::System.Data.DataRelation relationFK_Item_Location;
        
        private global::System.Data.DataRelation relationFK_Item_MatCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_Item_MatOrderUnitName_Unit;
        
        private global::System.Data.DataRelation relationFK_Item_MatSubcategoryId_Subcategory;
        
        private global::System.Data.DataRelation relationFK_Item_Model_ModelId;
        
        private global::System.Data.DataRelation relationFK_Item_OthCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_Item_OthOrderUnitName_Unit;
        
        private global::System.Data.DataRelation relationFK_Item_OthSubcategoryId_Subcategory;
        
        private global::System.Data.DataRelation relationFK_Item_PhaseCode;
        
        private global::System.Data.DataRelation relationFK_Item_RateTable_EqpRateTableId;
        
        private global::System.Data.DataRelation relationFK_Item_RateTable_LabRateTableId;
        
        private global::System.Data.DataRelation relationFK_Item_SubCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_Item_SubOrderUnitName_Unit;
        
        private global::System.Data.DataRelation relationFK_Item_SubSubcategoryId_Subcategory;
        
        private global::System.Data.DataRelation relationFK_Item_TakeoffAudit_TakeoffAuditId;
        
        private global::System.Data.DataRelation relationFK_Item_Unit;
        
        private global::System.Data.DataRelation relationFK_ItemAttachment_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ItemAttachment_Item;
        
        private global::System.Data.DataRelation relationFK_ItemAttachment_ParentDataSourceId;
        
        private global::System.Data.DataRelation relationFK_ItemCellFormat_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ItemCellFormat_ItemId;
        
        private global::System.Data.DataRelation relationFK_Location_EstimateId;
        
        private global::System.Data.DataRelation relationFK_MaterialClass_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Model_DataSource_Parent;
        
        private global::System.Data.DataRelation relationFK_Model_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelAttachment_Model;
        
        private global::System.Data.DataRelation relationFK_ModelAttachment_ParentDataSourceId;
        
        private global::System.Data.DataRelation relationFK_ModelField_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelField_Model;
        
        private global::System.Data.DataRelation relationFK_ModelField_ModelLine;
        
        private global::System.Data.DataRelation relationFK_ModelFieldValue_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelFieldValue_Model;
        
        private global::System.Data.DataRelation relationFK_ModelFieldValue_ModelLine;
        
        private global::System.Data.DataRelation relationFK_ModelFieldValue_ModelTakeoffPass;
        
        private global::System.Data.DataRelation relationFK_ModelFormula_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelFormula_Model;
        
        private global::System.Data.DataRelation relationFK_ModelLine_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelLine_Model;
        
        private global::System.Data.DataRelation relationFK_ModelLine_ModelLineImage;
        
        private global::System.Data.DataRelation relationFK_ModelLineImage_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelListItem_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelListItem_Model;
        
        private global::System.Data.DataRelation relationFK_ModelListItem_ModelLine;
        
        private global::System.Data.DataRelation relationFK_ModelTakeoffPass_Assembly;
        
        private global::System.Data.DataRelation relationFK_ModelTakeoffPass_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelTakeoffPass_ItemId;
        
        private global::System.Data.DataRelation relationFK_ModelTakeoffPass_Model;
        
        private global::System.Data.DataRelation relationFK_ModelTakeoffPass_ModelLine;
        
        private global::System.Data.DataRelation relationFK_ModelVariable_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelVariable_Model;
        
        private global::System.Data.DataRelation relationFK_ModelVariable_ModelLine;
        
        private global::System.Data.DataRelation relationFK_ModelVariablePass_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelVariablePass_Model;
        
        private global::System.Data.DataRelation relationFK_ModelVariablePass_ModelLine;
        
        private global::System.Data.DataRelation relationFK_ModelVariablePass_ModelTakeoffPass;
        
        private global::System.Data.DataRelation relationFK_ModelVariableValue_EstimateId;
        
        private global::System.Data.DataRelation relationFK_ModelVariableValue_Model;
        
        private global::System.Data.DataRelation relationFK_ModelVariableValue_ModelLine;
        
        private global::System.Data.DataRelation relationFK_ModelVariableValue_ModelTakeoffPass;
        
        private global::System.Data.DataRelation relationFK_ModelVariableValue_ModelVariable;
        
        private global::System.Data.DataRelation relationFK_ModelVariableValue_ModelVariablePass;
        
        private global::System.Data.DataRelation relationFK_MultiCurrencyConversion_EstimateId;
        
        private global::System.Data.DataRelation relationFK_NamedNote_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Overline_Alternate;
        
        private global::System.Data.DataRelation relationFK_Overline_AlternateStatus;
        
        private global::System.Data.DataRelation relationFK_Overline_AssemblyId_Assembly;
        
        private global::System.Data.DataRelation relationFK_Overline_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Overline_ModelId_Model;
        
        private global::System.Data.DataRelation relationFK_Overline_Unit;
        
        private global::System.Data.DataRelation relationFK_Phase_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Phase_Unit;
        
        private global::System.Data.DataRelation relationFK_RateTable_EstimateId;
        
        private global::System.Data.DataRelation relationFK_RateTableColumnHeading_EstimateId;
        
        private global::System.Data.DataRelation relationFK_RateTableColumnHeading_RateTable;
        
        private global::System.Data.DataRelation relationFK_RateTableDetail_EstimateId;
        
        private global::System.Data.DataRelation relationFK_RateTableDetail_RateTable;
        
        private global::System.Data.DataRelation relationFK_RateTableDetail_ResourceName;
        
        private global::System.Data.DataRelation relationFK_RateTableDetail_Unit;
        
        private global::System.Data.DataRelation relationFK_ReportLayoutDetail_ReportLayoutId;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_EqpCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_EqpUnit;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_EstimateId;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_ItemId;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_LabCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_LabUnit;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_MatCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_MatUnit;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_OthCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_OthUnit;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_SubCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_SelfPerform_SubUnit;
        
        private global::System.Data.DataRelation relationFK_SpreadsheetItemOrder_EstimateId;
        
        private global::System.Data.DataRelation relationFK_SpreadsheetItemOrder_SpreadsheetSequenceId;
        
        private global::System.Data.DataRelation relationFK_SpreadsheetLayoutDetail_SpreadsheetLayoutId;
        
        private global::System.Data.DataRelation relationFK_SpreadsheetSequence_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Subcategory_EstimateId;
        
        private global::System.Data.DataRelation relationFK_Subcategory_Unit;
        
        private global::System.Data.DataRelation relationFK_SubcontractorBid_BidCurrencyAbbrev;
        
        private global::System.Data.DataRelation relationFK_SubcontractorBid_BidGroup;
        
        private global::System.Data.DataRelation relationFK_SubcontractorBid_EstimateId;
        
        private global::System.Data.DataRelation relationFK_SubcontractorBid_UnitName;
        
        private global::System.Data.DataRelation relationFK_TakeoffAudit_EstimateId;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditAction_EstimateId;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditAction_TakeoffAudit;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditDimension_EstimateId;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditDimension_TakeoffAudit;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditDimension_TakeoffAuditAction;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditItem_EstimateId;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditItem_ItemId;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditItem_TakeoffAudit;
        
        private global::System.Data.DataRelation relationFK_TakeoffAuditItem_TakeoffAuditAction;
        
        private global::System.Data.DataRelation relationFK_Unit_EstimateId;
        
        private global::System.Data.DataRelation relationFK_UnitConversion_UnitConversionSystemId;
        
        private global::System.Data.DataRelation relationFK_WbsDefinition_EstimateId;
        
        private global::System.Data.DataRelation relationFK_WbsDefinition_Unit;
        
        private global::System.Data.DataRelation relationFK_WbsValue_EstimateId;
        
        private global::System.Data.DataRelation relationFK_WbsValue_Unit;

        private global::System.Data.DataRelation _relationFK_Security_Role_User_Role;

        private global::System.Data.DataRelation _relationFK_Security_Role_User_User;

        private global::System.Data.DataRelation _relationSecurity_FK_Role_Feature_Featrue;

        private global::System.Data.DataRelation _relationSecurity_FK_Role_Feature_Role;

        private global::System.Data.DataRelation _relationSecurity_FK_Feature_ParentFeatureID;

        private global::System.Data.DataRelation relationFK_Estimate_User_Tasks_EstimateId;

        private global::System.Data.DataRelation _relationFK_Security_Branch_ParentBranchID;
        
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public EstimateDB() {
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        
    }
}
