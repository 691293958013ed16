#pragma warning disable 1591

namespace DorriVia.TypedDataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class EstimateDB : global::System.Data.DataSet {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitClass() {
            this.DataSetName = "EstimateDB";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/EstimateDB.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.table_BuildInfo = new _BuildInfoDataTable();
            base.Tables.Add(this.table_BuildInfo);
            this.tableXmlStorage = new XmlStorageDataTable();
            base.Tables.Add(this.tableXmlStorage);
            this.table_CoverPage = new _CoverPageDataTable();
            base.Tables.Add(this.table_CoverPage);
            this.table_CrewCalc = new _CrewCalcDataTable();
            base.Tables.Add(this.table_CrewCalc);
            this.table_GeneralSettings = new _GeneralSettingsDataTable();
            base.Tables.Add(this.table_GeneralSettings);
            this.table_ProjectInfo = new _ProjectInfoDataTable();
            base.Tables.Add(this.table_ProjectInfo);
            this.table_Totals = new _TotalsDataTable();
            base.Tables.Add(this.table_Totals);
            this.table_UserFieldNames = new _UserFieldNamesDataTable();
            base.Tables.Add(this.table_UserFieldNames);
            this.tableAddon = new AddonDataTable();
            base.Tables.Add(this.tableAddon);
            this.tableAddonBasis = new AddonBasisDataTable();
            base.Tables.Add(this.tableAddonBasis);
            this.tableAddonBond = new AddonBondDataTable();
            base.Tables.Add(this.tableAddonBond);
            this.tableAddressBookCompany = new AddressBookCompanyDataTable();
            base.Tables.Add(this.tableAddressBookCompany);
            this.tableAlternate = new AlternateDataTable();
            base.Tables.Add(this.tableAlternate);
            this.tableAlternateStatus = new AlternateStatusDataTable();
            base.Tables.Add(this.tableAlternateStatus);
            this.tableAssembly = new AssemblyDataTable();
            base.Tables.Add(this.tableAssembly);
            this.tableAssemblyAttachment = new AssemblyAttachmentDataTable();
            base.Tables.Add(this.tableAssemblyAttachment);
            this.tableAssemblyDetail = new AssemblyDetailDataTable();
            base.Tables.Add(this.tableAssemblyDetail);
            this.tableBidGroup = new BidGroupDataTable();
            base.Tables.Add(this.tableBidGroup);
            this.tableBidGroupSelection = new BidGroupSelectionDataTable();
            base.Tables.Add(this.tableBidGroupSelection);
            this.tableCityCostIndex = new CityCostIndexDataTable();
            base.Tables.Add(this.tableCityCostIndex);
            this.tableCityCostIndexDetail = new CityCostIndexDetailDataTable();
            base.Tables.Add(this.tableCityCostIndexDetail);
            this.tableCrew = new CrewDataTable();
            base.Tables.Add(this.tableCrew);
            this.tableCrewDetail = new CrewDetailDataTable();
            base.Tables.Add(this.tableCrewDetail);
            this.tableCrewResource = new CrewResourceDataTable();
            base.Tables.Add(this.tableCrewResource);
            this.tableDataSource = new DataSourceDataTable();
            base.Tables.Add(this.tableDataSource);
            this.tableDefaultSpreadsheetLayout = new DefaultSpreadsheetLayoutDataTable();
            base.Tables.Add(this.tableDefaultSpreadsheetLayout);
            this.tableEstimate = new EstimateDataTable();
            base.Tables.Add(this.tableEstimate);
            this.tableEstimateGridLayout = new EstimateGridLayoutDataTable();
            base.Tables.Add(this.tableEstimateGridLayout);
            this.tableEstimateGridLayoutCurrent = new EstimateGridLayoutCurrentDataTable();
            base.Tables.Add(this.tableEstimateGridLayoutCurrent);
            this.tableEstimateRecommendedField = new EstimateRecommendedFieldDataTable();
            base.Tables.Add(this.tableEstimateRecommendedField);
            this.tableEstimateSettingsGroupOrder = new EstimateSettingsGroupOrderDataTable();
            base.Tables.Add(this.tableEstimateSettingsGroupOrder);
            this.tableExternalReportDBConfiguration = new ExternalReportDBConfigurationDataTable();
            base.Tables.Add(this.tableExternalReportDBConfiguration);
            this.tableExternalReportDBError = new ExternalReportDBErrorDataTable();
            base.Tables.Add(this.tableExternalReportDBError);
            this.tableExternalReportDBEstimate = new ExternalReportDBEstimateDataTable();
            base.Tables.Add(this.tableExternalReportDBEstimate);
            this.tableExternalReportDBUserReadAccess = new ExternalReportDBUserReadAccessDataTable();
            base.Tables.Add(this.tableExternalReportDBUserReadAccess);
            this.tableExternalTool = new ExternalToolDataTable();
            base.Tables.Add(this.tableExternalTool);
            this.tableFormattedField = new FormattedFieldDataTable();
            base.Tables.Add(this.tableFormattedField);
            this.tableFormattedFieldListItem = new FormattedFieldListItemDataTable();
            base.Tables.Add(this.tableFormattedFieldListItem);
            this.tableImageData = new ImageDataDataTable();
            base.Tables.Add(this.tableImageData);
            this.tableItem = new ItemDataTable();
            base.Tables.Add(this.tableItem);
            this.tableItemAttachment = new ItemAttachmentDataTable();
            base.Tables.Add(this.tableItemAttachment);
            this.tableItemCellFormat = new ItemCellFormatDataTable();
            base.Tables.Add(this.tableItemCellFormat);
            this.tableLocation = new LocationDataTable();
            base.Tables.Add(this.tableLocation);
            this.tableMaterialClass = new MaterialClassDataTable();
            base.Tables.Add(this.tableMaterialClass);
            this.tableModel = new ModelDataTable();
            base.Tables.Add(this.tableModel);
            this.tableModelAttachment = new ModelAttachmentDataTable();
            base.Tables.Add(this.tableModelAttachment);
            this.tableModelField = new ModelFieldDataTable();
            base.Tables.Add(this.tableModelField);
            this.tableModelFieldValue = new ModelFieldValueDataTable();
            base.Tables.Add(this.tableModelFieldValue);
            this.tableModelFormula = new ModelFormulaDataTable();
            base.Tables.Add(this.tableModelFormula);
            this.tableModelLine = new ModelLineDataTable();
            base.Tables.Add(this.tableModelLine);
            this.tableModelLineImage = new ModelLineImageDataTable();
            base.Tables.Add(this.tableModelLineImage);
            this.tableModelListItem = new ModelListItemDataTable();
            base.Tables.Add(this.tableModelListItem);
            this.tableModelTakeoffPass = new ModelTakeoffPassDataTable();
            base.Tables.Add(this.tableModelTakeoffPass);
            this.tableModelVariable = new ModelVariableDataTable();
            base.Tables.Add(this.tableModelVariable);
            this.tableModelVariablePass = new ModelVariablePassDataTable();
            base.Tables.Add(this.tableModelVariablePass);
            this.tableModelVariableValue = new ModelVariableValueDataTable();
            base.Tables.Add(this.tableModelVariableValue);
            this.tableMultiCurrencyConversion = new MultiCurrencyConversionDataTable();
            base.Tables.Add(this.tableMultiCurrencyConversion);
            this.tableNamedNote = new NamedNoteDataTable();
            base.Tables.Add(this.tableNamedNote);
            this.tableOverline = new OverlineDataTable();
            base.Tables.Add(this.tableOverline);
            this.tablePhase = new PhaseDataTable();
            base.Tables.Add(this.tablePhase);
            this.tableRateTable = new RateTableDataTable();
            base.Tables.Add(this.tableRateTable);
            this.tableRateTableColumnHeading = new RateTableColumnHeadingDataTable();
            base.Tables.Add(this.tableRateTableColumnHeading);
            this.tableRateTableDetail = new RateTableDetailDataTable();
            base.Tables.Add(this.tableRateTableDetail);
            this.tableReportLayout = new ReportLayoutDataTable();
            base.Tables.Add(this.tableReportLayout);
            this.tableReportLayoutDetail = new ReportLayoutDetailDataTable();
            base.Tables.Add(this.tableReportLayoutDetail);
            this.tableSelfPerform = new SelfPerformDataTable();
            base.Tables.Add(this.tableSelfPerform);
            this.tableSpreadsheetFilter = new SpreadsheetFilterDataTable();
            base.Tables.Add(this.tableSpreadsheetFilter);
            this.tableSpreadsheetItemOrder = new SpreadsheetItemOrderDataTable();
            base.Tables.Add(this.tableSpreadsheetItemOrder);
            this.tableSpreadsheetLayout = new SpreadsheetLayoutDataTable();
            base.Tables.Add(this.tableSpreadsheetLayout);
            this.tableSpreadsheetLayoutDetail = new SpreadsheetLayoutDetailDataTable();
            base.Tables.Add(this.tableSpreadsheetLayoutDetail);
            this.tableSpreadsheetSequence = new SpreadsheetSequenceDataTable();
            base.Tables.Add(this.tableSpreadsheetSequence);
            this.tableStandardDBSettingsGroupOrder = new StandardDBSettingsGroupOrderDataTable();
            base.Tables.Add(this.tableStandardDBSettingsGroupOrder);
            this.tableSubcategory = new SubcategoryDataTable();
            base.Tables.Add(this.tableSubcategory);
            this.tableSubcontractorBid = new SubcontractorBidDataTable();
            base.Tables.Add(this.tableSubcontractorBid);
            this.tablrenlaVioAudit = new TakeoffAuditDataTable();
            base.Tables.Add(this.tablrenlaVioAudit);
            this.tablrenlaVioAuditAction = new TakeoffAuditActionDataTable();
            base.Tables.Add(this.tablrenlaVioAuditAction);
            this.tablrenlaVioAuditDimension = new TakeoffAuditDimensionDataTable();
            base.Tables.Add(this.tablrenlaVioAuditDimension);
            this.tablrenlaVioAuditItem = new TakeoffAuditItemDataTable();
            base.Tables.Add(this.tablrenlaVioAuditItem);
            this.tableUnit = new UnitDataTable();
            base.Tables.Add(this.tableUnit);
            this.tableUnitConversion = new UnitConversionDataTable();
            base.Tables.Add(this.tableUnitConversion);
            this.tableUnitConversionSystem = new UnitConversionSystemDataTable();
            base.Tables.Add(this.tableUnitConversionSystem);
            this.tableWbsDefinition = new WbsDefinitionDataTable();
            base.Tables.Add(this.tableWbsDefinition);
            this.tableWbsValue = new WbsValueDataTable();
            base.Tables.Add(this.tableWbsValue);
            this.tableUser = new UserDataTable();
            base.Tables.Add(this.tableUser);
            this.tableRole_User = new Role_UserDataTable();
            base.Tables.Add(this.tableRole_User);
            this.tableRole_Feature = new Role_FeatureDataTable();
            base.Tables.Add(this.tableRole_Feature);
            this.tableRole = new RoleDataTable();
            base.Tables.Add(this.tableRole);
            this.tableFeature = new FeatureDataTable();
            base.Tables.Add(this.tableFeature);
            this.tableEstimate_User_Tasks = new Estimate_User_TasksDataTable();
            base.Tables.Add(this.tableEstimate_User_Tasks);
            this.tableDeletedEstimateAudit = new DeletedEstimateAuditDataTable();
            base.Tables.Add(this.tableDeletedEstimateAudit);
            this.tableBranch = new BranchDataTable();
            base.Tables.Add(this.tableBranch);
            this.table_TotalsView = new _TotalsViewDataTable();
            base.Tables.Add(this.table_TotalsView);
            this.relationFK__BuildInfo_EstimateId = new global::System.Data.DataRelation("FK__BuildInfo_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_BuildInfo.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK__BuildInfo_EstimateId);
            this.relationFK_XmlStorage_EstimateId = new global::System.Data.DataRelation("FK_XmlStorage_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableXmlStorage.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_XmlStorage_EstimateId);
            this.relationFK__CoverPage_DurationUnitName_Name = new global::System.Data.DataRelation("FK__CoverPage_DurationUnitName_Name", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.table_CoverPage.EstimateIdColumn,
                        this.table_CoverPage.DurationUnitNameColumn}, false);
            this.Relations.Add(this.relationFK__CoverPage_DurationUnitName_Name);
            this.relationFK__CoverPage_EstimateId = new global::System.Data.DataRelation("FK__CoverPage_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_CoverPage.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK__CoverPage_EstimateId);
            this.relationFK__CoverPage_JobUnitName_Name = new global::System.Data.DataRelation("FK__CoverPage_JobUnitName_Name", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.table_CoverPage.EstimateIdColumn,
                        this.table_CoverPage.JobUnitNameColumn}, false);
            this.Relations.Add(this.relationFK__CoverPage_JobUnitName_Name);
            this.relationFK__CrewCalc_EqpRateTable = new global::System.Data.DataRelation("FK__CrewCalc_EqpRateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.EstimateIdColumn,
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_CrewCalc.EstimateIdColumn,
                        this.table_CrewCalc.EqpRateTableIdColumn}, false);
            this.Relations.Add(this.relationFK__CrewCalc_EqpRateTable);
            this.relationFK__CrewCalc_EstimateId = new global::System.Data.DataRelation("FK__CrewCalc_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_CrewCalc.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK__CrewCalc_EstimateId);
            this.relationFK__CrewCalc_LabRateTable = new global::System.Data.DataRelation("FK__CrewCalc_LabRateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.EstimateIdColumn,
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_CrewCalc.EstimateIdColumn,
                        this.table_CrewCalc.LabRateTableIdColumn}, false);
            this.Relations.Add(this.relationFK__CrewCalc_LabRateTable);
            this.relationFK__GeneralSettings_EstimateId = new global::System.Data.DataRelation("FK__GeneralSettings_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_GeneralSettings.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK__GeneralSettings_EstimateId);
            this.relationFK__GeneralSettings_LastSpreadsheetSequenceId = new global::System.Data.DataRelation("FK__GeneralSettings_LastSpreadsheetSequenceId", new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetSequence.EstimateIdColumn,
                        this.tableSpreadsheetSequence.SpreadsheetSequenceIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_GeneralSettings.EstimateIdColumn,
                        this.table_GeneralSettings.LastSpreadsheetSequenceIdColumn}, false);
            this.Relations.Add(this.relationFK__GeneralSettings_LastSpreadsheetSequenceId);
            this.relationFK__ProjectInfo_EstimateId = new global::System.Data.DataRelation("FK__ProjectInfo_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_ProjectInfo.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK__ProjectInfo_EstimateId);
            this.relationFK__Totals_DataSource = new global::System.Data.DataRelation("FK__Totals_DataSource", new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn,
                        this.tableDataSource.DataSourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_Totals.EstimateIdColumn,
                        this.table_Totals.TemplateParentDataSourceIdColumn}, false);
            this.Relations.Add(this.relationFK__Totals_DataSource);
            this.relationFK__Totals_EstimateId = new global::System.Data.DataRelation("FK__Totals_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_Totals.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK__Totals_EstimateId);
            this.relationFK__UserFieldNames_EstimateId = new global::System.Data.DataRelation("FK__UserFieldNames_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_UserFieldNames.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK__UserFieldNames_EstimateId);
            this.relationFK_Addon_EstimateId = new global::System.Data.DataRelation("FK_Addon_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddon.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Addon_EstimateId);
            this.relationFK_Addon_SubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Addon_SubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn,
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddon.EstimateIdColumn,
                        this.tableAddon.SubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Addon_SubcategoryId_Subcategory);
            this.relationFK_AddonBasis_EstimateId = new global::System.Data.DataRelation("FK_AddonBasis_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddonBasis.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_AddonBasis_EstimateId);
            this.relationFK_AddonBond_AddonId = new global::System.Data.DataRelation("FK_AddonBond_AddonId", new global::System.Data.DataColumn[] {
                        this.tableAddon.AddonIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddonBond.AddonIdColumn}, false);
            this.Relations.Add(this.relationFK_AddonBond_AddonId);
            this.relationFK_AddonBond_EstimateId = new global::System.Data.DataRelation("FK_AddonBond_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddonBond.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_AddonBond_EstimateId);
            this.relationFK_AddressBookCompany_EstimateId = new global::System.Data.DataRelation("FK_AddressBookCompany_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddressBookCompany.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_AddressBookCompany_EstimateId);
            this.relationFK_Alternate_AlternateStatusId = new global::System.Data.DataRelation("FK_Alternate_AlternateStatusId", new global::System.Data.DataColumn[] {
                        this.tableAlternateStatus.EstimateIdColumn,
                        this.tableAlternateStatus.AlternateStatusIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAlternate.EstimateIdColumn,
                        this.tableAlternate.AlternateStatusIdColumn}, false);
            this.Relations.Add(this.relationFK_Alternate_AlternateStatusId);
            this.relationFK_Alternate_EstimateId = new global::System.Data.DataRelation("FK_Alternate_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAlternate.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Alternate_EstimateId);
            this.relationFK_Alternate_Unit = new global::System.Data.DataRelation("FK_Alternate_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableAlternate.EstimateIdColumn,
                        this.tableAlternate.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Alternate_Unit);
            this.relationFK_AlternateStatus_EstimateId = new global::System.Data.DataRelation("FK_AlternateStatus_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAlternateStatus.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_AlternateStatus_EstimateId);
            this.relationFK_Assembly_DataSource_Parent = new global::System.Data.DataRelation("FK_Assembly_DataSource_Parent", new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn,
                        this.tableDataSource.DataSourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.ParentDataSourceIdColumn}, false);
            this.Relations.Add(this.relationFK_Assembly_DataSource_Parent);
            this.relationFK_Assembly_EstimateId = new global::System.Data.DataRelation("FK_Assembly_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Assembly_EstimateId);
            this.relationFK_Assembly_ProdRateUnitName = new global::System.Data.DataRelation("FK_Assembly_ProdRateUnitName", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.ProdRateUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Assembly_ProdRateUnitName);
            this.relationFK_Assembly_TakeoffAuditId = new global::System.Data.DataRelation("FK_Assembly_TakeoffAuditId", new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAudit.EstimateIdColumn,
                        this.tablrenlaVioAudit.TakeoffAuditIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.TakeoffAuditIdColumn}, false);
            this.Relations.Add(this.relationFK_Assembly_TakeoffAuditId);
            this.relationFK_Assembly_Unit = new global::System.Data.DataRelation("FK_Assembly_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Assembly_Unit);
            this.relationFK_AssemblyAttachment_Assembly = new global::System.Data.DataRelation("FK_AssemblyAttachment_Assembly", new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyAttachment.EstimateIdColumn,
                        this.tableAssemblyAttachment.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyAttachment_Assembly);
            this.relationFK_AssemblyAttachment_EstimateId = new global::System.Data.DataRelation("FK_AssemblyAttachment_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyAttachment.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyAttachment_EstimateId);
            this.relationFK_AssemblyAttachment_ParentDataSourceId = new global::System.Data.DataRelation("FK_AssemblyAttachment_ParentDataSourceId", new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn,
                        this.tableDataSource.DataSourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyAttachment.EstimateIdColumn,
                        this.tableAssemblyAttachment.ParentDataSourceIdColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyAttachment_ParentDataSourceId);
            this.relationFK_AssemblyDetail_Assembly = new global::System.Data.DataRelation("FK_AssemblyDetail_Assembly", new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.EstimateIdColumn,
                        this.tableAssemblyDetail.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_Assembly);
            this.relationFK_AssemblyDetail_EstimateId = new global::System.Data.DataRelation("FK_AssemblyDetail_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_EstimateId);
            this.relationFK_AssemblyDetail_PhaseCode = new global::System.Data.DataRelation("FK_AssemblyDetail_PhaseCode", new global::System.Data.DataColumn[] {
                        this.tablePhase.EstimateIdColumn,
                        this.tablePhase.PhaseCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.EstimateIdColumn,
                        this.tableAssemblyDetail.PhaseCodeColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_PhaseCode);
            this.relationFK_AssemblyDetail_Unit = new global::System.Data.DataRelation("FK_AssemblyDetail_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.EstimateIdColumn,
                        this.tableAssemblyDetail.SelectAtTakeoffUnitOfMeasureColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_Unit);
            this.relationFK_BidGroup_EstimateId = new global::System.Data.DataRelation("FK_BidGroup_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBidGroup.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_BidGroup_EstimateId);
            this.relationFK_BidGroupSelection_BidGroupId = new global::System.Data.DataRelation("FK_BidGroupSelection_BidGroupId", new global::System.Data.DataColumn[] {
                        this.tableBidGroup.EstimateIdColumn,
                        this.tableBidGroup.BidGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBidGroupSelection.EstimateIdColumn,
                        this.tableBidGroupSelection.BidGroupIdColumn}, false);
            this.Relations.Add(this.relationFK_BidGroupSelection_BidGroupId);
            this.relationFK_BidGroupSelection_EstimateId = new global::System.Data.DataRelation("FK_BidGroupSelection_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBidGroupSelection.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_BidGroupSelection_EstimateId);
            this.relationFK_BidGroupSelection_SelectedItemId = new global::System.Data.DataRelation("FK_BidGroupSelection_SelectedItemId", new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ItemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBidGroupSelection.EstimateIdColumn,
                        this.tableBidGroupSelection.SelectedItemIdColumn}, false);
            this.Relations.Add(this.relationFK_BidGroupSelection_SelectedItemId);
            this.relationFK_BidGroupSelection_SelectedSubcontractorBidId = new global::System.Data.DataRelation("FK_BidGroupSelection_SelectedSubcontractorBidId", new global::System.Data.DataColumn[] {
                        this.tableSubcontractorBid.EstimateIdColumn,
                        this.tableSubcontractorBid.SubcontractorBidIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBidGroupSelection.EstimateIdColumn,
                        this.tableBidGroupSelection.SelectedSubcontractorBidIdColumn}, false);
            this.Relations.Add(this.relationFK_BidGroupSelection_SelectedSubcontractorBidId);
            this.relationFK_CityCostIndex_EstimateId = new global::System.Data.DataRelation("FK_CityCostIndex_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCityCostIndex.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_CityCostIndex_EstimateId);
            this.relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId = new global::System.Data.DataRelation("FK_CityCostIndexDetail_CityCostIndex_CityCostIndexId", new global::System.Data.DataColumn[] {
                        this.tableCityCostIndex.EstimateIdColumn,
                        this.tableCityCostIndex.CityCostIndexIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCityCostIndexDetail.EstimateIdColumn,
                        this.tableCityCostIndexDetail.CityCostIndexIdColumn}, false);
            this.Relations.Add(this.relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId);
            this.relationFK_CityCostIndexDetail_EstimateId = new global::System.Data.DataRelation("FK_CityCostIndexDetail_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCityCostIndexDetail.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_CityCostIndexDetail_EstimateId);
            this.relationFK_Crew_EstimateId = new global::System.Data.DataRelation("FK_Crew_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrew.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Crew_EstimateId);
            this.relationFK_CrewDetail_Crew = new global::System.Data.DataRelation("FK_CrewDetail_Crew", new global::System.Data.DataColumn[] {
                        this.tableCrew.EstimateIdColumn,
                        this.tableCrew.CrewIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrewDetail.EstimateIdColumn,
                        this.tableCrewDetail.CrewIdColumn}, false);
            this.Relations.Add(this.relationFK_CrewDetail_Crew);
            this.relationFK_CrewDetail_CrewResource = new global::System.Data.DataRelation("FK_CrewDetail_CrewResource", new global::System.Data.DataColumn[] {
                        this.tableCrewResource.EstimateIdColumn,
                        this.tableCrewResource.CrewResourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrewDetail.EstimateIdColumn,
                        this.tableCrewDetail.CrewResourceIdColumn}, false);
            this.Relations.Add(this.relationFK_CrewDetail_CrewResource);
            this.relationFK_CrewDetail_EstimateId = new global::System.Data.DataRelation("FK_CrewDetail_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrewDetail.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_CrewDetail_EstimateId);
            this.relationFK_CrewResource_EstimateId = new global::System.Data.DataRelation("FK_CrewResource_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrewResource.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_CrewResource_EstimateId);
            this.relationFK_DataSource_EstimateId = new global::System.Data.DataRelation("FK_DataSource_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_DataSource_EstimateId);
            this.relationFK_DefaultSpreadsheetLayout_SpreadsheetLayoutId = new global::System.Data.DataRelation("FK_DefaultSpreadsheetLayout_SpreadsheetLayoutId", new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetLayout.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDefaultSpreadsheetLayout.SpreadsheetLayoutIdColumn}, false);
            this.Relations.Add(this.relationFK_DefaultSpreadsheetLayout_SpreadsheetLayoutId);
            this.relationFK_Secured_Estimate_BranchId = new global::System.Data.DataRelation("FK_Secured_Estimate_BranchId", new global::System.Data.DataColumn[] {
                        this.tableBranch.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableEstimate.BranchIdColumn}, false);
            this.Relations.Add(this.relationFK_Secured_Estimate_BranchId);
            this.relationFK_EstimateGridLayoutCurrent_EstimateGridLayout = new global::System.Data.DataRelation("FK_EstimateGridLayoutCurrent_EstimateGridLayout", new global::System.Data.DataColumn[] {
                        this.tableEstimateGridLayout.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableEstimateGridLayoutCurrent.EstimateGridLayoutIdColumn}, false);
            this.Relations.Add(this.relationFK_EstimateGridLayoutCurrent_EstimateGridLayout);
            this.relationFK_ExternalReportDBError_ExternalReportDBConfigurationId = new global::System.Data.DataRelation("FK_ExternalReportDBError_ExternalReportDBConfigurationId", new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBConfiguration.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBError.ExternalReportDBConfigurationIdColumn}, false);
            this.Relations.Add(this.relationFK_ExternalReportDBError_ExternalReportDBConfigurationId);
            this.relationFK_ExternalReportDBEstimate_EstimateId = new global::System.Data.DataRelation("FK_ExternalReportDBEstimate_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBEstimate.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ExternalReportDBEstimate_EstimateId);
            this.relationFK_ExternalReportDBEstimate_ExternalReportDBConfigurationId = new global::System.Data.DataRelation("FK_ExternalReportDBEstimate_ExternalReportDBConfigurationId", new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBConfiguration.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBEstimate.ExternalReportDBConfigurationIdColumn}, false);
            this.Relations.Add(this.relationFK_ExternalReportDBEstimate_ExternalReportDBConfigurationId);
            this.relationFK_ExternalReportDBUserReadAccess_ExternalReportDBConfigurationId = new global::System.Data.DataRelation("FK_ExternalReportDBUserReadAccess_ExternalReportDBConfigurationId", new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBConfiguration.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBUserReadAccess.ExternalReportDBConfigurationIdColumn}, false);
            this.Relations.Add(this.relationFK_ExternalReportDBUserReadAccess_ExternalReportDBConfigurationId);
            this.relationFK_ExternalTool_ExternalReportDBConfigurationId = new global::System.Data.DataRelation("FK_ExternalTool_ExternalReportDBConfigurationId", new global::System.Data.DataColumn[] {
                        this.tableExternalReportDBConfiguration.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableExternalTool.ExternalReportDBConfigurationIdColumn}, false);
            this.Relations.Add(this.relationFK_ExternalTool_ExternalReportDBConfigurationId);
            this.relationFK_FormattedField_EstimateId = new global::System.Data.DataRelation("FK_FormattedField_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFormattedField.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_FormattedField_EstimateId);
            this.relationFK_FormattedFieldListItem_AlternateStatusId = new global::System.Data.DataRelation("FK_FormattedFieldListItem_AlternateStatusId", new global::System.Data.DataColumn[] {
                        this.tableFormattedField.EstimateIdColumn,
                        this.tableFormattedField.FormattedFieldIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFormattedFieldListItem.EstimateIdColumn,
                        this.tableFormattedFieldListItem.FormattedFieldIdColumn}, false);
            this.Relations.Add(this.relationFK_FormattedFieldListItem_AlternateStatusId);
            this.relationFK_FormattedFieldListItem_EstimateId = new global::System.Data.DataRelation("FK_FormattedFieldListItem_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFormattedFieldListItem.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_FormattedFieldListItem_EstimateId);
            this.relationFK_ImageData_EstimateId = new global::System.Data.DataRelation("FK_ImageData_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableImageData.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ImageData_EstimateId);
            this.relationFK_ImageData_Unit = new global::System.Data.DataRelation("FK_ImageData_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableImageData.EstimateIdColumn,
                        this.tableImageData.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_ImageData_Unit);
            this.relationFK_BidGroupId = new global::System.Data.DataRelation("FK_BidGroupId", new global::System.Data.DataColumn[] {
                        this.tableBidGroup.EstimateIdColumn,
                        this.tableBidGroup.BidGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.BidGroupIdColumn}, false);
            this.Relations.Add(this.relationFK_BidGroupId);
            this.relationFK_Item_Alternate = new global::System.Data.DataRelation("FK_Item_Alternate", new global::System.Data.DataColumn[] {
                        this.tableAlternate.EstimateIdColumn,
                        this.tableAlternate.AlternateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.AlternateIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_Alternate);
            this.relationFK_Item_Assembly_AssemblyId = new global::System.Data.DataRelation("FK_Item_Assembly_AssemblyId", new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_Assembly_AssemblyId);
            this.relationFK_Item_AssemblyDetail_AssemblyDetailId = new global::System.Data.DataRelation("FK_Item_AssemblyDetail_AssemblyDetailId", new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.EstimateIdColumn,
                        this.tableAssemblyDetail.AssemblyDetailIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.AssemblyDetailIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_AssemblyDetail_AssemblyDetailId);
            this.relationFK_Item_BomClass = new global::System.Data.DataRelation("FK_Item_BomClass", new global::System.Data.DataColumn[] {
                        this.tableMaterialClass.EstimateIdColumn,
                        this.tableMaterialClass.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.BomClassColumn}, false);
            this.Relations.Add(this.relationFK_Item_BomClass);
            this.relationFK_Item_Crew = new global::System.Data.DataRelation("FK_Item_Crew", new global::System.Data.DataColumn[] {
                        this.tableCrew.EstimateIdColumn,
                        this.tableCrew.CrewIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.CrewIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_Crew);
            this.relationFK_Item_DataSource_Parent = new global::System.Data.DataRelation("FK_Item_DataSource_Parent", new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn,
                        this.tableDataSource.DataSourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ParentDataSourceIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_DataSource_Parent);
            this.relationFK_Item_EqpCurrencyAbbrev = new global::System.Data.DataRelation("FK_Item_EqpCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.EqpCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_Item_EqpCurrencyAbbrev);
            this.relationFK_Item_EqpOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_EqpOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.EqpOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_EqpOrderUnitName_Unit);
            this.relationFK_Item_EqpSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_EqpSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn,
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.EqpSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_EqpSubcategoryId_Subcategory);
            this.relationFK_Item_EstimateId = new global::System.Data.DataRelation("FK_Item_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_EstimateId);
            this.relationFK_Item_GroupPhase = new global::System.Data.DataRelation("FK_Item_GroupPhase", new global::System.Data.DataColumn[] {
                        this.tablePhase.EstimateIdColumn,
                        this.tablePhase.PhaseCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.GroupPhaseColumn}, false);
            this.Relations.Add(this.relationFK_Item_GroupPhase);
            this.relationFK_Item_LabCurrencyAbbrev = new global::System.Data.DataRelation("FK_Item_LabCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.LabCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_Item_LabCurrencyAbbrev);
            this.relationFK_Item_LabOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_LabOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.LabOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_LabOrderUnitName_Unit);
            this.relationFK_Item_LabSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_LabSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn,
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.LabSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_LabSubcategoryId_Subcategory);
            this.relationFK_Item_Location = new global::System.Data.DataRelation("FK_Item_Location", new global::System.Data.DataColumn[] {
                        this.tableLocation.EstimateIdColumn,
                        this.tableLocation.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.LocationColumn}, false);
            this.Relations.Add(this.relationFK_Item_Location);
            this.relationFK_Item_MatCurrencyAbbrev = new global::System.Data.DataRelation("FK_Item_MatCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.MatCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_Item_MatCurrencyAbbrev);
            this.relationFK_Item_MatOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_MatOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.MatOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_MatOrderUnitName_Unit);
            this.relationFK_Item_MatSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_MatSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn,
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.MatSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_MatSubcategoryId_Subcategory);
            this.relationFK_Item_Model_ModelId = new global::System.Data.DataRelation("FK_Item_Model_ModelId", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_Model_ModelId);
            this.relationFK_Item_OthCurrencyAbbrev = new global::System.Data.DataRelation("FK_Item_OthCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.OthCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_Item_OthCurrencyAbbrev);
            this.relationFK_Item_OthOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_OthOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.OthOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_OthOrderUnitName_Unit);
            this.relationFK_Item_OthSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_OthSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn,
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.OthSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_OthSubcategoryId_Subcategory);
            this.relationFK_Item_PhaseCode = new global::System.Data.DataRelation("FK_Item_PhaseCode", new global::System.Data.DataColumn[] {
                        this.tablePhase.EstimateIdColumn,
                        this.tablePhase.PhaseCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.PhaseCodeColumn}, false);
            this.Relations.Add(this.relationFK_Item_PhaseCode);
            this.relationFK_Item_RateTable_EqpRateTableId = new global::System.Data.DataRelation("FK_Item_RateTable_EqpRateTableId", new global::System.Data.DataColumn[] {
                        this.tableRateTable.EstimateIdColumn,
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.EqpRateTableIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_RateTable_EqpRateTableId);
            this.relationFK_Item_RateTable_LabRateTableId = new global::System.Data.DataRelation("FK_Item_RateTable_LabRateTableId", new global::System.Data.DataColumn[] {
                        this.tableRateTable.EstimateIdColumn,
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.LabRateTableIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_RateTable_LabRateTableId);
            this.relationFK_Item_SubCurrencyAbbrev = new global::System.Data.DataRelation("FK_Item_SubCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.SubCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_Item_SubCurrencyAbbrev);
            this.relationFK_Item_SubOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_SubOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.SubOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_SubOrderUnitName_Unit);
            this.relationFK_Item_SubSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_SubSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn,
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.SubSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_SubSubcategoryId_Subcategory);
            this.relationFK_Item_TakeoffAudit_TakeoffAuditId = new global::System.Data.DataRelation("FK_Item_TakeoffAudit_TakeoffAuditId", new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAudit.EstimateIdColumn,
                        this.tablrenlaVioAudit.TakeoffAuditIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.TakeoffAuditIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_TakeoffAudit_TakeoffAuditId);
            this.relationFK_Item_Unit = new global::System.Data.DataRelation("FK_Item_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.TakeoffUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_Unit);
            this.relationFK_ItemAttachment_EstimateId = new global::System.Data.DataRelation("FK_ItemAttachment_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemAttachment.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ItemAttachment_EstimateId);
            this.relationFK_ItemAttachment_Item = new global::System.Data.DataRelation("FK_ItemAttachment_Item", new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ItemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemAttachment.EstimateIdColumn,
                        this.tableItemAttachment.ItemIdColumn}, false);
            this.Relations.Add(this.relationFK_ItemAttachment_Item);
            this.relationFK_ItemAttachment_ParentDataSourceId = new global::System.Data.DataRelation("FK_ItemAttachment_ParentDataSourceId", new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn,
                        this.tableDataSource.DataSourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemAttachment.EstimateIdColumn,
                        this.tableItemAttachment.ParentDataSourceIdColumn}, false);
            this.Relations.Add(this.relationFK_ItemAttachment_ParentDataSourceId);
            this.relationFK_ItemCellFormat_EstimateId = new global::System.Data.DataRelation("FK_ItemCellFormat_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemCellFormat.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ItemCellFormat_EstimateId);
            this.relationFK_ItemCellFormat_ItemId = new global::System.Data.DataRelation("FK_ItemCellFormat_ItemId", new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ItemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemCellFormat.EstimateIdColumn,
                        this.tableItemCellFormat.ItemIdColumn}, false);
            this.Relations.Add(this.relationFK_ItemCellFormat_ItemId);
            this.relationFK_Location_EstimateId = new global::System.Data.DataRelation("FK_Location_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLocation.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Location_EstimateId);
            this.relationFK_MaterialClass_EstimateId = new global::System.Data.DataRelation("FK_MaterialClass_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableMaterialClass.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_MaterialClass_EstimateId);
            this.relationFK_Model_DataSource_Parent = new global::System.Data.DataRelation("FK_Model_DataSource_Parent", new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn,
                        this.tableDataSource.DataSourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ParentDataSourceIdColumn}, false);
            this.Relations.Add(this.relationFK_Model_DataSource_Parent);
            this.relationFK_Model_EstimateId = new global::System.Data.DataRelation("FK_Model_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Model_EstimateId);
            this.relationFK_ModelAttachment_Model = new global::System.Data.DataRelation("FK_ModelAttachment_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelAttachment.EstimateIdColumn,
                        this.tableModelAttachment.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelAttachment_Model);
            this.relationFK_ModelAttachment_ParentDataSourceId = new global::System.Data.DataRelation("FK_ModelAttachment_ParentDataSourceId", new global::System.Data.DataColumn[] {
                        this.tableDataSource.EstimateIdColumn,
                        this.tableDataSource.DataSourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelAttachment.EstimateIdColumn,
                        this.tableModelAttachment.ParentDataSourceIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelAttachment_ParentDataSourceId);
            this.relationFK_ModelField_EstimateId = new global::System.Data.DataRelation("FK_ModelField_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelField.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelField_EstimateId);
            this.relationFK_ModelField_Model = new global::System.Data.DataRelation("FK_ModelField_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelField.EstimateIdColumn,
                        this.tableModelField.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelField_Model);
            this.relationFK_ModelField_ModelLine = new global::System.Data.DataRelation("FK_ModelField_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelField.EstimateIdColumn,
                        this.tableModelField.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelField_ModelLine);
            this.relationFK_ModelFieldValue_EstimateId = new global::System.Data.DataRelation("FK_ModelFieldValue_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelFieldValue.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelFieldValue_EstimateId);
            this.relationFK_ModelFieldValue_Model = new global::System.Data.DataRelation("FK_ModelFieldValue_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelFieldValue.EstimateIdColumn,
                        this.tableModelFieldValue.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelFieldValue_Model);
            this.relationFK_ModelFieldValue_ModelLine = new global::System.Data.DataRelation("FK_ModelFieldValue_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelFieldValue.EstimateIdColumn,
                        this.tableModelFieldValue.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelFieldValue_ModelLine);
            this.relationFK_ModelFieldValue_ModelTakeoffPass = new global::System.Data.DataRelation("FK_ModelFieldValue_ModelTakeoffPass", new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn,
                        this.tableModelTakeoffPass.ModelTakeoffPassIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelFieldValue.EstimateIdColumn,
                        this.tableModelFieldValue.ModelTakeoffPassIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelFieldValue_ModelTakeoffPass);
            this.relationFK_ModelFormula_EstimateId = new global::System.Data.DataRelation("FK_ModelFormula_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelFormula.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelFormula_EstimateId);
            this.relationFK_ModelFormula_Model = new global::System.Data.DataRelation("FK_ModelFormula_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelFormula.EstimateIdColumn,
                        this.tableModelFormula.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelFormula_Model);
            this.relationFK_ModelLine_EstimateId = new global::System.Data.DataRelation("FK_ModelLine_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelLine_EstimateId);
            this.relationFK_ModelLine_Model = new global::System.Data.DataRelation("FK_ModelLine_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelLine_Model);
            this.relationFK_ModelLine_ModelLineImage = new global::System.Data.DataRelation("FK_ModelLine_ModelLineImage", new global::System.Data.DataColumn[] {
                        this.tableModelLineImage.EstimateIdColumn,
                        this.tableModelLineImage.ModelLineImageIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineImageIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelLine_ModelLineImage);
            this.relationFK_ModelLineImage_EstimateId = new global::System.Data.DataRelation("FK_ModelLineImage_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLineImage.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelLineImage_EstimateId);
            this.relationFK_ModelListItem_EstimateId = new global::System.Data.DataRelation("FK_ModelListItem_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelListItem.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelListItem_EstimateId);
            this.relationFK_ModelListItem_Model = new global::System.Data.DataRelation("FK_ModelListItem_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelListItem.EstimateIdColumn,
                        this.tableModelListItem.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelListItem_Model);
            this.relationFK_ModelListItem_ModelLine = new global::System.Data.DataRelation("FK_ModelListItem_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelListItem.EstimateIdColumn,
                        this.tableModelListItem.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelListItem_ModelLine);
            this.relationFK_ModelTakeoffPass_Assembly = new global::System.Data.DataRelation("FK_ModelTakeoffPass_Assembly", new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn,
                        this.tableModelTakeoffPass.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelTakeoffPass_Assembly);
            this.relationFK_ModelTakeoffPass_EstimateId = new global::System.Data.DataRelation("FK_ModelTakeoffPass_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelTakeoffPass_EstimateId);
            this.relationFK_ModelTakeoffPass_ItemId = new global::System.Data.DataRelation("FK_ModelTakeoffPass_ItemId", new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ItemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn,
                        this.tableModelTakeoffPass.ItemIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelTakeoffPass_ItemId);
            this.relationFK_ModelTakeoffPass_Model = new global::System.Data.DataRelation("FK_ModelTakeoffPass_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn,
                        this.tableModelTakeoffPass.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelTakeoffPass_Model);
            this.relationFK_ModelTakeoffPass_ModelLine = new global::System.Data.DataRelation("FK_ModelTakeoffPass_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn,
                        this.tableModelTakeoffPass.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelTakeoffPass_ModelLine);
            this.relationFK_ModelVariable_EstimateId = new global::System.Data.DataRelation("FK_ModelVariable_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariable.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariable_EstimateId);
            this.relationFK_ModelVariable_Model = new global::System.Data.DataRelation("FK_ModelVariable_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariable.EstimateIdColumn,
                        this.tableModelVariable.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariable_Model);
            this.relationFK_ModelVariable_ModelLine = new global::System.Data.DataRelation("FK_ModelVariable_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariable.EstimateIdColumn,
                        this.tableModelVariable.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariable_ModelLine);
            this.relationFK_ModelVariablePass_EstimateId = new global::System.Data.DataRelation("FK_ModelVariablePass_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariablePass.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariablePass_EstimateId);
            this.relationFK_ModelVariablePass_Model = new global::System.Data.DataRelation("FK_ModelVariablePass_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariablePass.EstimateIdColumn,
                        this.tableModelVariablePass.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariablePass_Model);
            this.relationFK_ModelVariablePass_ModelLine = new global::System.Data.DataRelation("FK_ModelVariablePass_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariablePass.EstimateIdColumn,
                        this.tableModelVariablePass.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariablePass_ModelLine);
            this.relationFK_ModelVariablePass_ModelTakeoffPass = new global::System.Data.DataRelation("FK_ModelVariablePass_ModelTakeoffPass", new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn,
                        this.tableModelTakeoffPass.ModelTakeoffPassIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariablePass.EstimateIdColumn,
                        this.tableModelVariablePass.ModelTakeoffPassIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariablePass_ModelTakeoffPass);
            this.relationFK_ModelVariableValue_EstimateId = new global::System.Data.DataRelation("FK_ModelVariableValue_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariableValue.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariableValue_EstimateId);
            this.relationFK_ModelVariableValue_Model = new global::System.Data.DataRelation("FK_ModelVariableValue_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariableValue.EstimateIdColumn,
                        this.tableModelVariableValue.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariableValue_Model);
            this.relationFK_ModelVariableValue_ModelLine = new global::System.Data.DataRelation("FK_ModelVariableValue_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.EstimateIdColumn,
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariableValue.EstimateIdColumn,
                        this.tableModelVariableValue.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariableValue_ModelLine);
            this.relationFK_ModelVariableValue_ModelTakeoffPass = new global::System.Data.DataRelation("FK_ModelVariableValue_ModelTakeoffPass", new global::System.Data.DataColumn[] {
                        this.tableModelTakeoffPass.EstimateIdColumn,
                        this.tableModelTakeoffPass.ModelTakeoffPassIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariableValue.EstimateIdColumn,
                        this.tableModelVariableValue.ModelTakeoffPassIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariableValue_ModelTakeoffPass);
            this.relationFK_ModelVariableValue_ModelVariable = new global::System.Data.DataRelation("FK_ModelVariableValue_ModelVariable", new global::System.Data.DataColumn[] {
                        this.tableModelVariable.EstimateIdColumn,
                        this.tableModelVariable.ModelIdColumn,
                        this.tableModelVariable.ModelLineIdColumn,
                        this.tableModelVariable.NameColumn,
                        this.tableModelVariable.IsQuantityColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariableValue.EstimateIdColumn,
                        this.tableModelVariableValue.ModelIdColumn,
                        this.tableModelVariableValue.ModelLineIdColumn,
                        this.tableModelVariableValue.NameColumn,
                        this.tableModelVariableValue.IsQuantityColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariableValue_ModelVariable);
            this.relationFK_ModelVariableValue_ModelVariablePass = new global::System.Data.DataRelation("FK_ModelVariableValue_ModelVariablePass", new global::System.Data.DataColumn[] {
                        this.tableModelVariablePass.EstimateIdColumn,
                        this.tableModelVariablePass.ModelVariablePassIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariableValue.EstimateIdColumn,
                        this.tableModelVariableValue.ModelVariablePassIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariableValue_ModelVariablePass);
            this.relationFK_MultiCurrencyConversion_EstimateId = new global::System.Data.DataRelation("FK_MultiCurrencyConversion_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_MultiCurrencyConversion_EstimateId);
            this.relationFK_NamedNote_EstimateId = new global::System.Data.DataRelation("FK_NamedNote_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableNamedNote.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_NamedNote_EstimateId);
            this.relationFK_Overline_Alternate = new global::System.Data.DataRelation("FK_Overline_Alternate", new global::System.Data.DataColumn[] {
                        this.tableAlternate.EstimateIdColumn,
                        this.tableAlternate.AlternateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableOverline.EstimateIdColumn,
                        this.tableOverline.AlternateIdColumn}, false);
            this.Relations.Add(this.relationFK_Overline_Alternate);
            this.relationFK_Overline_AlternateStatus = new global::System.Data.DataRelation("FK_Overline_AlternateStatus", new global::System.Data.DataColumn[] {
                        this.tableAlternateStatus.EstimateIdColumn,
                        this.tableAlternateStatus.AlternateStatusIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableOverline.EstimateIdColumn,
                        this.tableOverline.AlternateStatusIdColumn}, false);
            this.Relations.Add(this.relationFK_Overline_AlternateStatus);
            this.relationFK_Overline_AssemblyId_Assembly = new global::System.Data.DataRelation("FK_Overline_AssemblyId_Assembly", new global::System.Data.DataColumn[] {
                        this.tableAssembly.EstimateIdColumn,
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableOverline.EstimateIdColumn,
                        this.tableOverline.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_Overline_AssemblyId_Assembly);
            this.relationFK_Overline_EstimateId = new global::System.Data.DataRelation("FK_Overline_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableOverline.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Overline_EstimateId);
            this.relationFK_Overline_ModelId_Model = new global::System.Data.DataRelation("FK_Overline_ModelId_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.EstimateIdColumn,
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableOverline.EstimateIdColumn,
                        this.tableOverline.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_Overline_ModelId_Model);
            this.relationFK_Overline_Unit = new global::System.Data.DataRelation("FK_Overline_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableOverline.EstimateIdColumn,
                        this.tableOverline.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Overline_Unit);
            this.relationFK_Phase_EstimateId = new global::System.Data.DataRelation("FK_Phase_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePhase.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Phase_EstimateId);
            this.relationFK_Phase_Unit = new global::System.Data.DataRelation("FK_Phase_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tablePhase.EstimateIdColumn,
                        this.tablePhase.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Phase_Unit);
            this.relationFK_RateTable_EstimateId = new global::System.Data.DataRelation("FK_RateTable_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTable.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_RateTable_EstimateId);
            this.relationFK_RateTableColumnHeading_EstimateId = new global::System.Data.DataRelation("FK_RateTableColumnHeading_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableColumnHeading.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_RateTableColumnHeading_EstimateId);
            this.relationFK_RateTableColumnHeading_RateTable = new global::System.Data.DataRelation("FK_RateTableColumnHeading_RateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.EstimateIdColumn,
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableColumnHeading.EstimateIdColumn,
                        this.tableRateTableColumnHeading.RateTableIdColumn}, false);
            this.Relations.Add(this.relationFK_RateTableColumnHeading_RateTable);
            this.relationFK_RateTableDetail_EstimateId = new global::System.Data.DataRelation("FK_RateTableDetail_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableDetail.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_RateTableDetail_EstimateId);
            this.relationFK_RateTableDetail_RateTable = new global::System.Data.DataRelation("FK_RateTableDetail_RateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.EstimateIdColumn,
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableDetail.EstimateIdColumn,
                        this.tableRateTableDetail.RateTableIdColumn}, false);
            this.Relations.Add(this.relationFK_RateTableDetail_RateTable);
            this.relationFK_RateTableDetail_ResourceName = new global::System.Data.DataRelation("FK_RateTableDetail_ResourceName", new global::System.Data.DataColumn[] {
                        this.tableCrewResource.EstimateIdColumn,
                        this.tableCrewResource.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableDetail.EstimateIdColumn,
                        this.tableRateTableDetail.NameColumn}, false);
            this.Relations.Add(this.relationFK_RateTableDetail_ResourceName);
            this.relationFK_RateTableDetail_Unit = new global::System.Data.DataRelation("FK_RateTableDetail_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableDetail.EstimateIdColumn,
                        this.tableRateTableDetail.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_RateTableDetail_Unit);
            this.relationFK_ReportLayoutDetail_ReportLayoutId = new global::System.Data.DataRelation("FK_ReportLayoutDetail_ReportLayoutId", new global::System.Data.DataColumn[] {
                        this.tableReportLayout.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableReportLayoutDetail.ReportLayoutIdColumn}, false);
            this.Relations.Add(this.relationFK_ReportLayoutDetail_ReportLayoutId);
            this.relationFK_SelfPerform_EqpCurrencyAbbrev = new global::System.Data.DataRelation("FK_SelfPerform_EqpCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.EqpCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_EqpCurrencyAbbrev);
            this.relationFK_SelfPerform_EqpUnit = new global::System.Data.DataRelation("FK_SelfPerform_EqpUnit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.EqpUnitColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_EqpUnit);
            this.relationFK_SelfPerform_EstimateId = new global::System.Data.DataRelation("FK_SelfPerform_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_EstimateId);
            this.relationFK_SelfPerform_ItemId = new global::System.Data.DataRelation("FK_SelfPerform_ItemId", new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ItemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.ItemIdColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_ItemId);
            this.relationFK_SelfPerform_LabCurrencyAbbrev = new global::System.Data.DataRelation("FK_SelfPerform_LabCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.LabCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_LabCurrencyAbbrev);
            this.relationFK_SelfPerform_LabUnit = new global::System.Data.DataRelation("FK_SelfPerform_LabUnit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.LabUnitColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_LabUnit);
            this.relationFK_SelfPerform_MatCurrencyAbbrev = new global::System.Data.DataRelation("FK_SelfPerform_MatCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.MatCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_MatCurrencyAbbrev);
            this.relationFK_SelfPerform_MatUnit = new global::System.Data.DataRelation("FK_SelfPerform_MatUnit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.MatUnitColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_MatUnit);
            this.relationFK_SelfPerform_OthCurrencyAbbrev = new global::System.Data.DataRelation("FK_SelfPerform_OthCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.OthCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_OthCurrencyAbbrev);
            this.relationFK_SelfPerform_OthUnit = new global::System.Data.DataRelation("FK_SelfPerform_OthUnit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.OthUnitColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_OthUnit);
            this.relationFK_SelfPerform_SubCurrencyAbbrev = new global::System.Data.DataRelation("FK_SelfPerform_SubCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.SubCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_SubCurrencyAbbrev);
            this.relationFK_SelfPerform_SubUnit = new global::System.Data.DataRelation("FK_SelfPerform_SubUnit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSelfPerform.EstimateIdColumn,
                        this.tableSelfPerform.SubUnitColumn}, false);
            this.Relations.Add(this.relationFK_SelfPerform_SubUnit);
            this.relationFK_SpreadsheetItemOrder_EstimateId = new global::System.Data.DataRelation("FK_SpreadsheetItemOrder_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetItemOrder.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_SpreadsheetItemOrder_EstimateId);
            this.relationFK_SpreadsheetItemOrder_SpreadsheetSequenceId = new global::System.Data.DataRelation("FK_SpreadsheetItemOrder_SpreadsheetSequenceId", new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetSequence.EstimateIdColumn,
                        this.tableSpreadsheetSequence.SpreadsheetSequenceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetItemOrder.EstimateIdColumn,
                        this.tableSpreadsheetItemOrder.SpreadsheetSequenceIdColumn}, false);
            this.Relations.Add(this.relationFK_SpreadsheetItemOrder_SpreadsheetSequenceId);
            this.relationFK_SpreadsheetLayoutDetail_SpreadsheetLayoutId = new global::System.Data.DataRelation("FK_SpreadsheetLayoutDetail_SpreadsheetLayoutId", new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetLayout.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetLayoutDetail.SpreadsheetLayoutIdColumn}, false);
            this.Relations.Add(this.relationFK_SpreadsheetLayoutDetail_SpreadsheetLayoutId);
            this.relationFK_SpreadsheetSequence_EstimateId = new global::System.Data.DataRelation("FK_SpreadsheetSequence_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetSequence.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_SpreadsheetSequence_EstimateId);
            this.relationFK_Subcategory_EstimateId = new global::System.Data.DataRelation("FK_Subcategory_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Subcategory_EstimateId);
            this.relationFK_Subcategory_Unit = new global::System.Data.DataRelation("FK_Subcategory_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSubcategory.EstimateIdColumn,
                        this.tableSubcategory.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Subcategory_Unit);
            this.relationFK_SubcontractorBid_BidCurrencyAbbrev = new global::System.Data.DataRelation("FK_SubcontractorBid_BidCurrencyAbbrev", new global::System.Data.DataColumn[] {
                        this.tableMultiCurrencyConversion.EstimateIdColumn,
                        this.tableMultiCurrencyConversion.ForeignCurrencyColumn}, new global::System.Data.DataColumn[] {
                        this.tableSubcontractorBid.EstimateIdColumn,
                        this.tableSubcontractorBid.BidCurrencyAbbrevColumn}, false);
            this.Relations.Add(this.relationFK_SubcontractorBid_BidCurrencyAbbrev);
            this.relationFK_SubcontractorBid_BidGroup = new global::System.Data.DataRelation("FK_SubcontractorBid_BidGroup", new global::System.Data.DataColumn[] {
                        this.tableBidGroup.EstimateIdColumn,
                        this.tableBidGroup.BidGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSubcontractorBid.EstimateIdColumn,
                        this.tableSubcontractorBid.BidGroupIdColumn}, false);
            this.Relations.Add(this.relationFK_SubcontractorBid_BidGroup);
            this.relationFK_SubcontractorBid_EstimateId = new global::System.Data.DataRelation("FK_SubcontractorBid_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSubcontractorBid.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_SubcontractorBid_EstimateId);
            this.relationFK_SubcontractorBid_UnitName = new global::System.Data.DataRelation("FK_SubcontractorBid_UnitName", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSubcontractorBid.EstimateIdColumn,
                        this.tableSubcontractorBid.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_SubcontractorBid_UnitName);
            this.relationFK_TakeoffAudit_EstimateId = new global::System.Data.DataRelation("FK_TakeoffAudit_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAudit.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAudit_EstimateId);
            this.relationFK_TakeoffAuditAction_EstimateId = new global::System.Data.DataRelation("FK_TakeoffAuditAction_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditAction.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditAction_EstimateId);
            this.relationFK_TakeoffAuditAction_TakeoffAudit = new global::System.Data.DataRelation("FK_TakeoffAuditAction_TakeoffAudit", new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAudit.EstimateIdColumn,
                        this.tablrenlaVioAudit.TakeoffAuditIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditAction.EstimateIdColumn,
                        this.tablrenlaVioAuditAction.TakeoffAuditIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditAction_TakeoffAudit);
            this.relationFK_TakeoffAuditDimension_EstimateId = new global::System.Data.DataRelation("FK_TakeoffAuditDimension_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditDimension.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditDimension_EstimateId);
            this.relationFK_TakeoffAuditDimension_TakeoffAudit = new global::System.Data.DataRelation("FK_TakeoffAuditDimension_TakeoffAudit", new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAudit.EstimateIdColumn,
                        this.tablrenlaVioAudit.TakeoffAuditIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditDimension.EstimateIdColumn,
                        this.tablrenlaVioAuditDimension.TakeoffAuditIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditDimension_TakeoffAudit);
            this.relationFK_TakeoffAuditDimension_TakeoffAuditAction = new global::System.Data.DataRelation("FK_TakeoffAuditDimension_TakeoffAuditAction", new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditAction.EstimateIdColumn,
                        this.tablrenlaVioAuditAction.TakeoffAuditActionIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditDimension.EstimateIdColumn,
                        this.tablrenlaVioAuditDimension.TakeoffAuditActionIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditDimension_TakeoffAuditAction);
            this.relationFK_TakeoffAuditItem_EstimateId = new global::System.Data.DataRelation("FK_TakeoffAuditItem_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditItem.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditItem_EstimateId);
            this.relationFK_TakeoffAuditItem_ItemId = new global::System.Data.DataRelation("FK_TakeoffAuditItem_ItemId", new global::System.Data.DataColumn[] {
                        this.tableItem.EstimateIdColumn,
                        this.tableItem.ItemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditItem.EstimateIdColumn,
                        this.tablrenlaVioAuditItem.ItemIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditItem_ItemId);
            this.relationFK_TakeoffAuditItem_TakeoffAudit = new global::System.Data.DataRelation("FK_TakeoffAuditItem_TakeoffAudit", new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAudit.EstimateIdColumn,
                        this.tablrenlaVioAudit.TakeoffAuditIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditItem.EstimateIdColumn,
                        this.tablrenlaVioAuditItem.TakeoffAuditIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditItem_TakeoffAudit);
            this.relationFK_TakeoffAuditItem_TakeoffAuditAction = new global::System.Data.DataRelation("FK_TakeoffAuditItem_TakeoffAuditAction", new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditAction.EstimateIdColumn,
                        this.tablrenlaVioAuditAction.TakeoffAuditActionIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablrenlaVioAuditItem.EstimateIdColumn,
                        this.tablrenlaVioAuditItem.TakeoffAuditActionIdColumn}, false);
            this.Relations.Add(this.relationFK_TakeoffAuditItem_TakeoffAuditAction);
            this.relationFK_Unit_EstimateId = new global::System.Data.DataRelation("FK_Unit_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Unit_EstimateId);
            this.relationFK_UnitConversion_UnitConversionSystemId = new global::System.Data.DataRelation("FK_UnitConversion_UnitConversionSystemId", new global::System.Data.DataColumn[] {
                        this.tableUnitConversionSystem.IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnitConversion.UnitConversionSystemIdColumn}, false);
            this.Relations.Add(this.relationFK_UnitConversion_UnitConversionSystemId);
            this.relationFK_WbsDefinition_EstimateId = new global::System.Data.DataRelation("FK_WbsDefinition_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableWbsDefinition.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_WbsDefinition_EstimateId);
            this.relationFK_WbsDefinition_Unit = new global::System.Data.DataRelation("FK_WbsDefinition_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableWbsDefinition.EstimateIdColumn,
                        this.tableWbsDefinition.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_WbsDefinition_Unit);
            this.relationFK_WbsValue_EstimateId = new global::System.Data.DataRelation("FK_WbsValue_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableWbsValue.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_WbsValue_EstimateId);
            this.relationFK_WbsValue_Unit = new global::System.Data.DataRelation("FK_WbsValue_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.EstimateIdColumn,
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableWbsValue.EstimateIdColumn,
                        this.tableWbsValue.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_WbsValue_Unit);
            this._relationFK_Security_Role_User_Role = new global::System.Data.DataRelation("FK:Security.Role_User.Role", new global::System.Data.DataColumn[] {
                        this.tableRole.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRole_User.RoleIDColumn}, false);
            this.Relations.Add(this._relationFK_Security_Role_User_Role);
            this._relationFK_Security_Role_User_User = new global::System.Data.DataRelation("FK:Security.Role_User.User", new global::System.Data.DataColumn[] {
                        this.tableUser.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRole_User.UserIDColumn}, false);
            this.Relations.Add(this._relationFK_Security_Role_User_User);
            this._relationSecurity_FK_Role_Feature_Featrue = new global::System.Data.DataRelation("Security.FK_Role_Feature_Featrue", new global::System.Data.DataColumn[] {
                        this.tableFeature.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRole_Feature.FeatureIDColumn}, false);
            this.Relations.Add(this._relationSecurity_FK_Role_Feature_Featrue);
            this._relationSecurity_FK_Role_Feature_Role = new global::System.Data.DataRelation("Security.FK_Role_Feature_Role", new global::System.Data.DataColumn[] {
                        this.tableRole.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRole_Feature.RoleIDColumn}, false);
            this.Relations.Add(this._relationSecurity_FK_Role_Feature_Role);
            this._relationSecurity_FK_Feature_ParentFeatureID = new global::System.Data.DataRelation("Security.FK_Feature_ParentFeatureID", new global::System.Data.DataColumn[] {
                        this.tableFeature.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFeature.ParentFeatureIDColumn}, false);
            this.Relations.Add(this._relationSecurity_FK_Feature_ParentFeatureID);
            this.relationFK_Estimate_User_Tasks_EstimateId = new global::System.Data.DataRelation("FK_Estimate_User_Tasks_EstimateId", new global::System.Data.DataColumn[] {
                        this.tableEstimate.EstimateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableEstimate_User_Tasks.EstimateIdColumn}, false);
            this.Relations.Add(this.relationFK_Estimate_User_Tasks_EstimateId);
            this._relationFK_Security_Branch_ParentBranchID = new global::System.Data.DataRelation("FK:Security.Branch.ParentBranchID", new global::System.Data.DataColumn[] {
                        this.tableBranch.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableBranch.ParentBranchIDColumn}, false);
            this.Relations.Add(this._relationFK_Security_Branch_ParentBranchID);
        }
    }
}

#pragma warning restore 1591
