namespace DorriVia.TypedDataSets {
    
    
    public partial class EstimateDB : global::System.Data.DataSet {

        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal void InitVars(bool initTable) {
            this.table_BuildInfo = ((_BuildInfoDataTable)(base.Tables["_BuildInfo"]));
            if ((initTable == true)) {
                if ((this.table_BuildInfo != null)) {
                    this.table_BuildInfo.InitVars();
                }
            }
            this.tableXmlStorage = ((XmlStorageDataTable)(base.Tables["XmlStorage"]));
            if ((initTable == true)) {
                if ((this.tableXmlStorage != null)) {
                    this.tableXmlStorage.InitVars();
                }
            }
            this.table_CoverPage = ((_CoverPageDataTable)(base.Tables["_CoverPage"]));
            if ((initTable == true)) {
                if ((this.table_CoverPage != null)) {
                    this.table_CoverPage.InitVars();
                }
            }
            this.table_CrewCalc = ((_CrewCalcDataTable)(base.Tables["_CrewCalc"]));
            if ((initTable == true)) {
                if ((this.table_CrewCalc != null)) {
                    this.table_CrewCalc.InitVars();
                }
            }
            this.table_GeneralSettings = ((_GeneralSettingsDataTable)(base.Tables["_GeneralSettings"]));
            if ((initTable == true)) {
                if ((this.table_GeneralSettings != null)) {
                    this.table_GeneralSettings.InitVars();
                }
            }
            this.table_ProjectInfo = ((_ProjectInfoDataTable)(base.Tables["_ProjectInfo"]));
            if ((initTable == true)) {
                if ((this.table_ProjectInfo != null)) {
                    this.table_ProjectInfo.InitVars();
                }
            }
            this.table_Totals = ((_TotalsDataTable)(base.Tables["_Totals"]));
            if ((initTable == true)) {
                if ((this.table_Totals != null)) {
                    this.table_Totals.InitVars();
                }
            }
            this.table_UserFieldNames = ((_UserFieldNamesDataTable)(base.Tables["_UserFieldNames"]));
            if ((initTable == true)) {
                if ((this.table_UserFieldNames != null)) {
                    this.table_UserFieldNames.InitVars();
                }
            }
            this.tableAddon = ((AddonDataTable)(base.Tables["Addon"]));
            if ((initTable == true)) {
                if ((this.tableAddon != null)) {
                    this.tableAddon.InitVars();
                }
            }
            this.tableAddonBasis = ((AddonBasisDataTable)(base.Tables["AddonBasis"]));
            if ((initTable == true)) {
                if ((this.tableAddonBasis != null)) {
                    this.tableAddonBasis.InitVars();
                }
            }
            this.tableAddonBond = ((AddonBondDataTable)(base.Tables["AddonBond"]));
            if ((initTable == true)) {
                if ((this.tableAddonBond != null)) {
                    this.tableAddonBond.InitVars();
                }
            }
            this.tableAddressBookCompany = ((AddressBookCompanyDataTable)(base.Tables["AddressBookCompany"]));
            if ((initTable == true)) {
                if ((this.tableAddressBookCompany != null)) {
                    this.tableAddressBookCompany.InitVars();
                }
            }
            this.tableAlternate = ((AlternateDataTable)(base.Tables["Alternate"]));
            if ((initTable == true)) {
                if ((this.tableAlternate != null)) {
                    this.tableAlternate.InitVars();
                }
            }
            this.tableAlternateStatus = ((AlternateStatusDataTable)(base.Tables["AlternateStatus"]));
            if ((initTable == true)) {
                if ((this.tableAlternateStatus != null)) {
                    this.tableAlternateStatus.InitVars();
                }
            }
            this.tableAssembly = ((AssemblyDataTable)(base.Tables["Assembly"]));
            if ((initTable == true)) {
                if ((this.tableAssembly != null)) {
                    this.tableAssembly.InitVars();
                }
            }
            this.tableAssemblyAttachment = ((AssemblyAttachmentDataTable)(base.Tables["AssemblyAttachment"]));
            if ((initTable == true)) {
                if ((this.tableAssemblyAttachment != null)) {
                    this.tableAssemblyAttachment.InitVars();
                }
            }
            this.tableAssemblyDetail = ((AssemblyDetailDataTable)(base.Tables["AssemblyDetail"]));
            if ((initTable == true)) {
                if ((this.tableAssemblyDetail != null)) {
                    this.tableAssemblyDetail.InitVars();
                }
            }
            this.tableBidGroup = ((BidGroupDataTable)(base.Tables["BidGroup"]));
            if ((initTable == true)) {
                if ((this.tableBidGroup != null)) {
                    this.tableBidGroup.InitVars();
                }
            }
            this.tableBidGroupSelection = ((BidGroupSelectionDataTable)(base.Tables["BidGroupSelection"]));
            if ((initTable == true)) {
                if ((this.tableBidGroupSelection != null)) {
                    this.tableBidGroupSelection.InitVars();
                }
            }
            this.tableCityCostIndex = ((CityCostIndexDataTable)(base.Tables["CityCostIndex"]));
            if ((initTable == true)) {
                if ((this.tableCityCostIndex != null)) {
                    this.tableCityCostIndex.InitVars();
                }
            }
            this.tableCityCostIndexDetail = ((CityCostIndexDetailDataTable)(base.Tables["CityCostIndexDetail"]));
            if ((initTable == true)) {
                if ((this.tableCityCostIndexDetail != null)) {
                    this.tableCityCostIndexDetail.InitVars();
                }
            }
            this.tableCrew = ((CrewDataTable)(base.Tables["Crew"]));
            if ((initTable == true)) {
                if ((this.tableCrew != null)) {
                    this.tableCrew.InitVars();
                }
            }
            this.tableCrewDetail = ((CrewDetailDataTable)(base.Tables["CrewDetail"]));
            if ((initTable == true)) {
                if ((this.tableCrewDetail != null)) {
                    this.tableCrewDetail.InitVars();
                }
            }
            this.tableCrewResource = ((CrewResourceDataTable)(base.Tables["CrewResource"]));
            if ((initTable == true)) {
                if ((this.tableCrewResource != null)) {
                    this.tableCrewResource.InitVars();
                }
            }
            this.tableDataSource = ((DataSourceDataTable)(base.Tables["DataSource"]));
            if ((initTable == true)) {
                if ((this.tableDataSource != null)) {
                    this.tableDataSource.InitVars();
                }
            }
            this.tableDefaultSpreadsheetLayout = ((DefaultSpreadsheetLayoutDataTable)(base.Tables["DefaultSpreadsheetLayout"]));
            if ((initTable == true)) {
                if ((this.tableDefaultSpreadsheetLayout != null)) {
                    this.tableDefaultSpreadsheetLayout.InitVars();
                }
            }
            this.tableEstimate = ((EstimateDataTable)(base.Tables["Estimate"]));
            if ((initTable == true)) {
                if ((this.tableEstimate != null)) {
                    this.tableEstimate.InitVars();
                }
            }
            this.tableEstimateGridLayout = ((EstimateGridLayoutDataTable)(base.Tables["EstimateGridLayout"]));
            if ((initTable == true)) {
                if ((this.tableEstimateGridLayout != null)) {
                    this.tableEstimateGridLayout.InitVars();
                }
            }
            this.tableEstimateGridLayoutCurrent = ((EstimateGridLayoutCurrentDataTable)(base.Tables["EstimateGridLayoutCurrent"]));
            if ((initTable == true)) {
                if ((this.tableEstimateGridLayoutCurrent != null)) {
                    this.tableEstimateGridLayoutCurrent.InitVars();
                }
            }
            this.tableEstimateRecommendedField = ((EstimateRecommendedFieldDataTable)(base.Tables["EstimateRecommendedField"]));
            if ((initTable == true)) {
                if ((this.tableEstimateRecommendedField != null)) {
                    this.tableEstimateRecommendedField.InitVars();
                }
            }
            this.tableEstimateSettingsGroupOrder = ((EstimateSettingsGroupOrderDataTable)(base.Tables["EstimateSettingsGroupOrder"]));
            if ((initTable == true)) {
                if ((this.tableEstimateSettingsGroupOrder != null)) {
                    this.tableEstimateSettingsGroupOrder.InitVars();
                }
            }
            this.tableExternalReportDBConfiguration = ((ExternalReportDBConfigurationDataTable)(base.Tables["ExternalReportDBConfiguration"]));
            if ((initTable == true)) {
                if ((this.tableExternalReportDBConfiguration != null)) {
                    this.tableExternalReportDBConfiguration.InitVars();
                }
            }
            this.tableExternalReportDBError = ((ExternalReportDBErrorDataTable)(base.Tables["ExternalReportDBError"]));
            if ((initTable == true)) {
                if ((this.tableExternalReportDBError != null)) {
                    this.tableExternalReportDBError.InitVars();
                }
            }
            this.tableExternalReportDBEstimate = ((ExternalReportDBEstimateDataTable)(base.Tables["ExternalReportDBEstimate"]));
            if ((initTable == true)) {
                if ((this.tableExternalReportDBEstimate != null)) {
                    this.tableExternalReportDBEstimate.InitVars();
                }
            }
            this.tableExternalReportDBUserReadAccess = ((ExternalReportDBUserReadAccessDataTable)(base.Tables["ExternalReportDBUserReadAccess"]));
            if ((initTable == true)) {
                if ((this.tableExternalReportDBUserReadAccess != null)) {
                    this.tableExternalReportDBUserReadAccess.InitVars();
                }
            }
            this.tableExternalTool = ((ExternalToolDataTable)(base.Tables["ExternalTool"]));
            if ((initTable == true)) {
                if ((this.tableExternalTool != null)) {
                    this.tableExternalTool.InitVars();
                }
            }
            this.tableFormattedField = ((FormattedFieldDataTable)(base.Tables["FormattedField"]));
            if ((initTable == true)) {
                if ((this.tableFormattedField != null)) {
                    this.tableFormattedField.InitVars();
                }
            }
            this.tableFormattedFieldListItem = ((FormattedFieldListItemDataTable)(base.Tables["FormattedFieldListItem"]));
            if ((initTable == true)) {
                if ((this.tableFormattedFieldListItem != null)) {
                    this.tableFormattedFieldListItem.InitVars();
                }
            }
            this.tableImageData = ((ImageDataDataTable)(base.Tables["ImageData"]));
            if ((initTable == true)) {
                if ((this.tableImageData != null)) {
                    this.tableImageData.InitVars();
                }
            }
            this.tableItem = ((ItemDataTable)(base.Tables["Item"]));
            if ((initTable == true)) {
                if ((this.tableItem != null)) {
                    this.tableItem.InitVars();
                }
            }
            this.tableItemAttachment = ((ItemAttachmentDataTable)(base.Tables["ItemAttachment"]));
            if ((initTable == true)) {
                if ((this.tableItemAttachment != null)) {
                    this.tableItemAttachment.InitVars();
                }
            }
            this.tableItemCellFormat = ((ItemCellFormatDataTable)(base.Tables["ItemCellFormat"]));
            if ((initTable == true)) {
                if ((this.tableItemCellFormat != null)) {
                    this.tableItemCellFormat.InitVars();
                }
            }
            this.tableLocation = ((LocationDataTable)(base.Tables["Location"]));
            if ((initTable == true)) {
                if ((this.tableLocation != null)) {
                    this.tableLocation.InitVars();
                }
            }
            this.tableMaterialClass = ((MaterialClassDataTable)(base.Tables["MaterialClass"]));
            if ((initTable == true)) {
                if ((this.tableMaterialClass != null)) {
                    this.tableMaterialClass.InitVars();
                }
            }
            this.tableModel = ((ModelDataTable)(base.Tables["Model"]));
            if ((initTable == true)) {
                if ((this.tableModel != null)) {
                    this.tableModel.InitVars();
                }
            }
            this.tableModelAttachment = ((ModelAttachmentDataTable)(base.Tables["ModelAttachment"]));
            if ((initTable == true)) {
                if ((this.tableModelAttachment != null)) {
                    this.tableModelAttachment.InitVars();
                }
            }
            this.tableModelField = ((ModelFieldDataTable)(base.Tables["ModelField"]));
            if ((initTable == true)) {
                if ((this.tableModelField != null)) {
                    this.tableModelField.InitVars();
                }
            }
            this.tableModelFieldValue = ((ModelFieldValueDataTable)(base.Tables["ModelFieldValue"]));
            if ((initTable == true)) {
                if ((this.tableModelFieldValue != null)) {
                    this.tableModelFieldValue.InitVars();
                }
            }
            this.tableModelFormula = ((ModelFormulaDataTable)(base.Tables["ModelFormula"]));
            if ((initTable == true)) {
                if ((this.tableModelFormula != null)) {
                    this.tableModelFormula.InitVars();
                }
            }
            this.tableModelLine = ((ModelLineDataTable)(base.Tables["ModelLine"]));
            if ((initTable == true)) {
                if ((this.tableModelLine != null)) {
                    this.tableModelLine.InitVars();
                }
            }
            this.tableModelLineImage = ((ModelLineImageDataTable)(base.Tables["ModelLineImage"]));
            if ((initTable == true)) {
                if ((this.tableModelLineImage != null)) {
                    this.tableModelLineImage.InitVars();
                }
            }
            this.tableModelListItem = ((ModelListItemDataTable)(base.Tables["ModelListItem"]));
            if ((initTable == true)) {
                if ((this.tableModelListItem != null)) {
                    this.tableModelListItem.InitVars();
                }
            }
            this.tableModelTakeoffPass = ((ModelTakeoffPassDataTable)(base.Tables["ModelTakeoffPass"]));
            if ((initTable == true)) {
                if ((this.tableModelTakeoffPass != null)) {
                    this.tableModelTakeoffPass.InitVars();
                }
            }
            this.tableModelVariable = ((ModelVariableDataTable)(base.Tables["ModelVariable"]));
            if ((initTable == true)) {
                if ((this.tableModelVariable != null)) {
                    this.tableModelVariable.InitVars();
                }
            }
            this.tableModelVariablePass = ((ModelVariablePassDataTable)(base.Tables["ModelVariablePass"]));
            if ((initTable == true)) {
                if ((this.tableModelVariablePass != null)) {
                    this.tableModelVariablePass.InitVars();
                }
            }
            this.tableModelVariableValue = ((ModelVariableValueDataTable)(base.Tables["ModelVariableValue"]));
            if ((initTable == true)) {
                if ((this.tableModelVariableValue != null)) {
                    this.tableModelVariableValue.InitVars();
                }
            }
            this.tableMultiCurrencyConversion = ((MultiCurrencyConversionDataTable)(base.Tables["MultiCurrencyConversion"]));
            if ((initTable == true)) {
                if ((this.tableMultiCurrencyConversion != null)) {
                    this.tableMultiCurrencyConversion.InitVars();
                }
            }
            this.tableNamedNote = ((NamedNoteDataTable)(base.Tables["NamedNote"]));
            if ((initTable == true)) {
                if ((this.tableNamedNote != null)) {
                    this.tableNamedNote.InitVars();
                }
            }
            this.tableOverline = ((OverlineDataTable)(base.Tables["Overline"]));
            if ((initTable == true)) {
                if ((this.tableOverline != null)) {
                    this.tableOverline.InitVars();
                }
            }
            this.tablePhase = ((PhaseDataTable)(base.Tables["Phase"]));
            if ((initTable == true)) {
                if ((this.tablePhase != null)) {
                    this.tablePhase.InitVars();
                }
            }
            this.tableRateTable = ((RateTableDataTable)(base.Tables["RateTable"]));
            if ((initTable == true)) {
                if ((this.tableRateTable != null)) {
                    this.tableRateTable.InitVars();
                }
            }
            this.tableRateTableColumnHeading = ((RateTableColumnHeadingDataTable)(base.Tables["RateTableColumnHeading"]));
            if ((initTable == true)) {
                if ((this.tableRateTableColumnHeading != null)) {
                    this.tableRateTableColumnHeading.InitVars();
                }
            }
            this.tableRateTableDetail = ((RateTableDetailDataTable)(base.Tables["RateTableDetail"]));
            if ((initTable == true)) {
                if ((this.tableRateTableDetail != null)) {
                    this.tableRateTableDetail.InitVars();
                }
            }
            this.tableReportLayout = ((ReportLayoutDataTable)(base.Tables["ReportLayout"]));
            if ((initTable == true)) {
                if ((this.tableReportLayout != null)) {
                    this.tableReportLayout.InitVars();
                }
            }
            this.tableReportLayoutDetail = ((ReportLayoutDetailDataTable)(base.Tables["ReportLayoutDetail"]));
            if ((initTable == true)) {
                if ((this.tableReportLayoutDetail != null)) {
                    this.tableReportLayoutDetail.InitVars();
                }
            }
            this.tableSelfPerform = ((SelfPerformDataTable)(base.Tables["SelfPerform"]));
            if ((initTable == true)) {
                if ((this.tableSelfPerform != null)) {
                    this.tableSelfPerform.InitVars();
                }
            }
            this.tableSpreadsheetFilter = ((SpreadsheetFilterDataTable)(base.Tables["SpreadsheetFilter"]));
            if ((initTable == true)) {
                if ((this.tableSpreadsheetFilter != null)) {
                    this.tableSpreadsheetFilter.InitVars();
                }
            }
            this.tableSpreadsheetItemOrder = ((SpreadsheetItemOrderDataTable)(base.Tables["SpreadsheetItemOrder"]));
            if ((initTable == true)) {
                if ((this.tableSpreadsheetItemOrder != null)) {
                    this.tableSpreadsheetItemOrder.InitVars();
                }
            }
            this.tableSpreadsheetLayout = ((SpreadsheetLayoutDataTable)(base.Tables["SpreadsheetLayout"]));
            if ((initTable == true)) {
                if ((this.tableSpreadsheetLayout != null)) {
                    this.tableSpreadsheetLayout.InitVars();
                }
            }
            this.tableSpreadsheetLayoutDetail = ((SpreadsheetLayoutDetailDataTable)(base.Tables["SpreadsheetLayoutDetail"]));
            if ((initTable == true)) {
                if ((this.tableSpreadsheetLayoutDetail != null)) {
                    this.tableSpreadsheetLayoutDetail.InitVars();
                }
            }
            this.tableSpreadsheetSequence = ((SpreadsheetSequenceDataTable)(base.Tables["SpreadsheetSequence"]));
            if ((initTable == true)) {
                if ((this.tableSpreadsheetSequence != null)) {
                    this.tableSpreadsheetSequence.InitVars();
                }
            }
            this.tableStandardDBSettingsGroupOrder = ((StandardDBSettingsGroupOrderDataTable)(base.Tables["StandardDBSettingsGroupOrder"]));
            if ((initTable == true)) {
                if ((this.tableStandardDBSettingsGroupOrder != null)) {
                    this.tableStandardDBSettingsGroupOrder.InitVars();
                }
            }
            this.tableSubcategory = ((SubcategoryDataTable)(base.Tables["Subcategory"]));
            if ((initTable == true)) {
                if ((this.tableSubcategory != null)) {
                    this.tableSubcategory.InitVars();
                }
            }
            this.tableSubcontractorBid = ((SubcontractorBidDataTable)(base.Tables["SubcontractorBid"]));
            if ((initTable == true)) {
                if ((this.tableSubcontractorBid != null)) {
                    this.tableSubcontractorBid.InitVars();
                }
            }
            this.tablrenlaVioAudit = ((TakeoffAuditDataTable)(base.Tables["TakeoffAudit"]));
            if ((initTable == true)) {
                if ((this.tablrenlaVioAudit != null)) {
                    this.tablrenlaVioAudit.InitVars();
                }
            }
            this.tablrenlaVioAuditAction = ((TakeoffAuditActionDataTable)(base.Tables["TakeoffAuditAction"]));
            if ((initTable == true)) {
                if ((this.tablrenlaVioAuditAction != null)) {
                    this.tablrenlaVioAuditAction.InitVars();
                }
            }
            this.tablrenlaVioAuditDimension = ((TakeoffAuditDimensionDataTable)(base.Tables["TakeoffAuditDimension"]));
            if ((initTable == true)) {
                if ((this.tablrenlaVioAuditDimension != null)) {
                    this.tablrenlaVioAuditDimension.InitVars();
                }
            }
            this.tablrenlaVioAuditItem = ((TakeoffAuditItemDataTable)(base.Tables["TakeoffAuditItem"]));
            if ((initTable == true)) {
                if ((this.tablrenlaVioAuditItem != null)) {
                    this.tablrenlaVioAuditItem.InitVars();
                }
            }
            this.tableUnit = ((UnitDataTable)(base.Tables["Unit"]));
            if ((initTable == true)) {
                if ((this.tableUnit != null)) {
                    this.tableUnit.InitVars();
                }
            }
            this.tableUnitConversion = ((UnitConversionDataTable)(base.Tables["UnitConversion"]));
            if ((initTable == true)) {
                if ((this.tableUnitConversion != null)) {
                    this.tableUnitConversion.InitVars();
                }
            }
            this.tableUnitConversionSystem = ((UnitConversionSystemDataTable)(base.Tables["UnitConversionSystem"]));
            if ((initTable == true)) {
                if ((this.tableUnitConversionSystem != null)) {
                    this.tableUnitConversionSystem.InitVars();
                }
            }
            this.tableWbsDefinition = ((WbsDefinitionDataTable)(base.Tables["WbsDefinition"]));
            if ((initTable == true)) {
                if ((this.tableWbsDefinition != null)) {
                    this.tableWbsDefinition.InitVars();
                }
            }
            this.tableWbsValue = ((WbsValueDataTable)(base.Tables["WbsValue"]));
            if ((initTable == true)) {
                if ((this.tableWbsValue != null)) {
                    this.tableWbsValue.InitVars();
                }
            }
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            if ((initTable == true)) {
                if ((this.tableUser != null)) {
                    this.tableUser.InitVars();
                }
            }
            this.tableRole_User = ((Role_UserDataTable)(base.Tables["Role_User"]));
            if ((initTable == true)) {
                if ((this.tableRole_User != null)) {
                    this.tableRole_User.InitVars();
                }
            }
            this.tableRole_Feature = ((Role_FeatureDataTable)(base.Tables["Role_Feature"]));
            if ((initTable == true)) {
                if ((this.tableRole_Feature != null)) {
                    this.tableRole_Feature.InitVars();
                }
            }
            this.tableRole = ((RoleDataTable)(base.Tables["Role"]));
            if ((initTable == true)) {
                if ((this.tableRole != null)) {
                    this.tableRole.InitVars();
                }
            }
            this.tableFeature = ((FeatureDataTable)(base.Tables["Feature"]));
            if ((initTable == true)) {
                if ((this.tableFeature != null)) {
                    this.tableFeature.InitVars();
                }
            }
            this.tableEstimate_User_Tasks = ((Estimate_User_TasksDataTable)(base.Tables["Estimate_User_Tasks"]));
            if ((initTable == true)) {
                if ((this.tableEstimate_User_Tasks != null)) {
                    this.tableEstimate_User_Tasks.InitVars();
                }
            }
            this.tableDeletedEstimateAudit = ((DeletedEstimateAuditDataTable)(base.Tables["DeletedEstimateAudit"]));
            if ((initTable == true)) {
                if ((this.tableDeletedEstimateAudit != null)) {
                    this.tableDeletedEstimateAudit.InitVars();
                }
            }
            this.tableBranch = ((BranchDataTable)(base.Tables["Branch"]));
            if ((initTable == true)) {
                if ((this.tableBranch != null)) {
                    this.tableBranch.InitVars();
                }
            }
            this.table_TotalsView = ((_TotalsViewDataTable)(base.Tables["_TotalsView"]));
            if ((initTable == true)) {
                if ((this.table_TotalsView != null)) {
                    this.table_TotalsView.InitVars();
                }
            }
            this.relationFK__BuildInfo_EstimateId = this.Relations["FK__BuildInfo_EstimateId"];
            this.relationFK_XmlStorage_EstimateId = this.Relations["FK_XmlStorage_EstimateId"];
            this.relationFK__CoverPage_DurationUnitName_Name = this.Relations["FK__CoverPage_DurationUnitName_Name"];
            this.relationFK__CoverPage_EstimateId = this.Relations["FK__CoverPage_EstimateId"];
            this.relationFK__CoverPage_JobUnitName_Name = this.Relations["FK__CoverPage_JobUnitName_Name"];
            this.relationFK__CrewCalc_EqpRateTable = this.Relations["FK__CrewCalc_EqpRateTable"];
            this.relationFK__CrewCalc_EstimateId = this.Relations["FK__CrewCalc_EstimateId"];
            this.relationFK__CrewCalc_LabRateTable = this.Relations["FK__CrewCalc_LabRateTable"];
            this.relationFK__GeneralSettings_EstimateId = this.Relations["FK__GeneralSettings_EstimateId"];
            this.relationFK__GeneralSettings_LastSpreadsheetSequenceId = this.Relations["FK__GeneralSettings_LastSpreadsheetSequenceId"];
            this.relationFK__ProjectInfo_EstimateId = this.Relations["FK__ProjectInfo_EstimateId"];
            this.relationFK__Totals_DataSource = this.Relations["FK__Totals_DataSource"];
            this.relationFK__Totals_EstimateId = this.Relations["FK__Totals_EstimateId"];
            this.relationFK__UserFieldNames_EstimateId = this.Relations["FK__UserFieldNames_EstimateId"];
            this.relationFK_Addon_EstimateId = this.Relations["FK_Addon_EstimateId"];
            this.relationFK_Addon_SubcategoryId_Subcategory = this.Relations["FK_Addon_SubcategoryId_Subcategory"];
            this.relationFK_AddonBasis_EstimateId = this.Relations["FK_AddonBasis_EstimateId"];
            this.relationFK_AddonBond_AddonId = this.Relations["FK_AddonBond_AddonId"];
            this.relationFK_AddonBond_EstimateId = this.Relations["FK_AddonBond_EstimateId"];
            this.relationFK_AddressBookCompany_EstimateId = this.Relations["FK_AddressBookCompany_EstimateId"];
            this.relationFK_Alternate_AlternateStatusId = this.Relations["FK_Alternate_AlternateStatusId"];
            this.relationFK_Alternate_EstimateId = this.Relations["FK_Alternate_EstimateId"];
            this.relationFK_Alternate_Unit = this.Relations["FK_Alternate_Unit"];
            this.relationFK_AlternateStatus_EstimateId = this.Relations["FK_AlternateStatus_EstimateId"];
            this.relationFK_Assembly_DataSource_Parent = this.Relations["FK_Assembly_DataSource_Parent"];
            this.relationFK_Assembly_EstimateId = this.Relations["FK_Assembly_EstimateId"];
            this.relationFK_Assembly_ProdRateUnitName = this.Relations["FK_Assembly_ProdRateUnitName"];
            this.relationFK_Assembly_TakeoffAuditId = this.Relations["FK_Assembly_TakeoffAuditId"];
            this.relationFK_Assembly_Unit = this.Relations["FK_Assembly_Unit"];
            this.relationFK_AssemblyAttachment_Assembly = this.Relations["FK_AssemblyAttachment_Assembly"];
            this.relationFK_AssemblyAttachment_EstimateId = this.Relations["FK_AssemblyAttachment_EstimateId"];
            this.relationFK_AssemblyAttachment_ParentDataSourceId = this.Relations["FK_AssemblyAttachment_ParentDataSourceId"];
            this.relationFK_AssemblyDetail_Assembly = this.Relations["FK_AssemblyDetail_Assembly"];
            this.relationFK_AssemblyDetail_EstimateId = this.Relations["FK_AssemblyDetail_EstimateId"];
            this.relationFK_AssemblyDetail_PhaseCode = this.Relations["FK_AssemblyDetail_PhaseCode"];
            this.relationFK_AssemblyDetail_Unit = this.Relations["FK_AssemblyDetail_Unit"];
            this.relationFK_BidGroup_EstimateId = this.Relations["FK_BidGroup_EstimateId"];
            this.relationFK_BidGroupSelection_BidGroupId = this.Relations["FK_BidGroupSelection_BidGroupId"];
            this.relationFK_BidGroupSelection_EstimateId = this.Relations["FK_BidGroupSelection_EstimateId"];
            this.relationFK_BidGroupSelection_SelectedItemId = this.Relations["FK_BidGroupSelection_SelectedItemId"];
            this.relationFK_BidGroupSelection_SelectedSubcontractorBidId = this.Relations["FK_BidGroupSelection_SelectedSubcontractorBidId"];
            this.relationFK_CityCostIndex_EstimateId = this.Relations["FK_CityCostIndex_EstimateId"];
            this.relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId = this.Relations["FK_CityCostIndexDetail_CityCostIndex_CityCostIndexId"];
            this.relationFK_CityCostIndexDetail_EstimateId = this.Relations["FK_CityCostIndexDetail_EstimateId"];
            this.relationFK_Crew_EstimateId = this.Relations["FK_Crew_EstimateId"];
            this.relationFK_CrewDetail_Crew = this.Relations["FK_CrewDetail_Crew"];
            this.relationFK_CrewDetail_CrewResource = this.Relations["FK_CrewDetail_CrewResource"];
            this.relationFK_CrewDetail_EstimateId = this.Relations["FK_CrewDetail_EstimateId"];
            this.relationFK_CrewResource_EstimateId = this.Relations["FK_CrewResource_EstimateId"];
            this.relationFK_DataSource_EstimateId = this.Relations["FK_DataSource_EstimateId"];
            this.relationFK_DefaultSpreadsheetLayout_SpreadsheetLayoutId = this.Relations["FK_DefaultSpreadsheetLayout_SpreadsheetLayoutId"];
            this.relationFK_Secured_Estimate_BranchId = this.Relations["FK_Secured_Estimate_BranchId"];
            this.relationFK_EstimateGridLayoutCurrent_EstimateGridLayout = this.Relations["FK_EstimateGridLayoutCurrent_EstimateGridLayout"];
            this.relationFK_ExternalReportDBError_ExternalReportDBConfigurationId = this.Relations["FK_ExternalReportDBError_ExternalReportDBConfigurationId"];
            this.relationFK_ExternalReportDBEstimate_EstimateId = this.Relations["FK_ExternalReportDBEstimate_EstimateId"];
            this.relationFK_ExternalReportDBEstimate_ExternalReportDBConfigurationId = this.Relations["FK_ExternalReportDBEstimate_ExternalReportDBConfigurationId"];
            this.relationFK_ExternalReportDBUserReadAccess_ExternalReportDBConfigurationId = this.Relations["FK_ExternalReportDBUserReadAccess_ExternalReportDBConfigurationId"];
            this.relationFK_ExternalTool_ExternalReportDBConfigurationId = this.Relations["FK_ExternalTool_ExternalReportDBConfigurationId"];
            this.relationFK_FormattedField_EstimateId = this.Relations["FK_FormattedField_EstimateId"];
            this.relationFK_FormattedFieldListItem_AlternateStatusId = this.Relations["FK_FormattedFieldListItem_AlternateStatusId"];
            this.relationFK_FormattedFieldListItem_EstimateId = this.Relations["FK_FormattedFieldListItem_EstimateId"];
            this.relationFK_ImageData_EstimateId = this.Relations["FK_ImageData_EstimateId"];
            this.relationFK_ImageData_Unit = this.Relations["FK_ImageData_Unit"];
            this.relationFK_BidGroupId = this.Relations["FK_BidGroupId"];
            this.relationFK_Item_Alternate = this.Relations["FK_Item_Alternate"];
            this.relationFK_Item_Assembly_AssemblyId = this.Relations["FK_Item_Assembly_AssemblyId"];
            this.relationFK_Item_AssemblyDetail_AssemblyDetailId = this.Relations["FK_Item_AssemblyDetail_AssemblyDetailId"];
            this.relationFK_Item_BomClass = this.Relations["FK_Item_BomClass"];
            this.relationFK_Item_Crew = this.Relations["FK_Item_Crew"];
            this.relationFK_Item_DataSource_Parent = this.Relations["FK_Item_DataSource_Parent"];
            this.relationFK_Item_EqpCurrencyAbbrev = this.Relations["FK_Item_EqpCurrencyAbbrev"];
            this.relationFK_Item_EqpOrderUnitName_Unit = this.Relations["FK_Item_EqpOrderUnitName_Unit"];
            this.relationFK_Item_EqpSubcategoryId_Subcategory = this.Relations["FK_Item_EqpSubcategoryId_Subcategory"];
            this.relationFK_Item_EstimateId = this.Relations["FK_Item_EstimateId"];
            this.relationFK_Item_GroupPhase = this.Relations["FK_Item_GroupPhase"];
            this.relationFK_Item_LabCurrencyAbbrev = this.Relations["FK_Item_LabCurrencyAbbrev"];
            this.relationFK_Item_LabOrderUnitName_Unit = this.Relations["FK_Item_LabOrderUnitName_Unit"];
            this.relationFK_Item_LabSubcategoryId_Subcategory = this.Relations["FK_Item_LabSubcategoryId_Subcategory"];
            this.relationFK_Item_Location = this.Relations["FK_Item_Location"];
            this.relationFK_Item_MatCurrencyAbbrev = this.Relations["FK_Item_MatCurrencyAbbrev"];
            this.relationFK_Item_MatOrderUnitName_Unit = this.Relations["FK_Item_MatOrderUnitName_Unit"];
            this.relationFK_Item_MatSubcategoryId_Subcategory = this.Relations["FK_Item_MatSubcategoryId_Subcategory"];
            this.relationFK_Item_Model_ModelId = this.Relations["FK_Item_Model_ModelId"];
            this.relationFK_Item_OthCurrencyAbbrev = this.Relations["FK_Item_OthCurrencyAbbrev"];
            this.relationFK_Item_OthOrderUnitName_Unit = this.Relations["FK_Item_OthOrderUnitName_Unit"];
            this.relationFK_Item_OthSubcategoryId_Subcategory = this.Relations["FK_Item_OthSubcategoryId_Subcategory"];
            this.relationFK_Item_PhaseCode = this.Relations["FK_Item_PhaseCode"];
            this.relationFK_Item_RateTable_EqpRateTableId = this.Relations["FK_Item_RateTable_EqpRateTableId"];
            this.relationFK_Item_RateTable_LabRateTableId = this.Relations["FK_Item_RateTable_LabRateTableId"];
            this.relationFK_Item_SubCurrencyAbbrev = this.Relations["FK_Item_SubCurrencyAbbrev"];
            this.relationFK_Item_SubOrderUnitName_Unit = this.Relations["FK_Item_SubOrderUnitName_Unit"];
            this.relationFK_Item_SubSubcategoryId_Subcategory = this.Relations["FK_Item_SubSubcategoryId_Subcategory"];
            this.relationFK_Item_TakeoffAudit_TakeoffAuditId = this.Relations["FK_Item_TakeoffAudit_TakeoffAuditId"];
            this.relationFK_Item_Unit = this.Relations["FK_Item_Unit"];
            this.relationFK_ItemAttachment_EstimateId = this.Relations["FK_ItemAttachment_EstimateId"];
            this.relationFK_ItemAttachment_Item = this.Relations["FK_ItemAttachment_Item"];
            this.relationFK_ItemAttachment_ParentDataSourceId = this.Relations["FK_ItemAttachment_ParentDataSourceId"];
            this.relationFK_ItemCellFormat_EstimateId = this.Relations["FK_ItemCellFormat_EstimateId"];
            this.relationFK_ItemCellFormat_ItemId = this.Relations["FK_ItemCellFormat_ItemId"];
            this.relationFK_Location_EstimateId = this.Relations["FK_Location_EstimateId"];
            this.relationFK_MaterialClass_EstimateId = this.Relations["FK_MaterialClass_EstimateId"];
            this.relationFK_Model_DataSource_Parent = this.Relations["FK_Model_DataSource_Parent"];
            this.relationFK_Model_EstimateId = this.Relations["FK_Model_EstimateId"];
            this.relationFK_ModelAttachment_Model = this.Relations["FK_ModelAttachment_Model"];
            this.relationFK_ModelAttachment_ParentDataSourceId = this.Relations["FK_ModelAttachment_ParentDataSourceId"];
            this.relationFK_ModelField_EstimateId = this.Relations["FK_ModelField_EstimateId"];
            this.relationFK_ModelField_Model = this.Relations["FK_ModelField_Model"];
            this.relationFK_ModelField_ModelLine = this.Relations["FK_ModelField_ModelLine"];
            this.relationFK_ModelFieldValue_EstimateId = this.Relations["FK_ModelFieldValue_EstimateId"];
            this.relationFK_ModelFieldValue_Model = this.Relations["FK_ModelFieldValue_Model"];
            this.relationFK_ModelFieldValue_ModelLine = this.Relations["FK_ModelFieldValue_ModelLine"];
            this.relationFK_ModelFieldValue_ModelTakeoffPass = this.Relations["FK_ModelFieldValue_ModelTakeoffPass"];
            this.relationFK_ModelFormula_EstimateId = this.Relations["FK_ModelFormula_EstimateId"];
            this.relationFK_ModelFormula_Model = this.Relations["FK_ModelFormula_Model"];
            this.relationFK_ModelLine_EstimateId = this.Relations["FK_ModelLine_EstimateId"];
            this.relationFK_ModelLine_Model = this.Relations["FK_ModelLine_Model"];
            this.relationFK_ModelLine_ModelLineImage = this.Relations["FK_ModelLine_ModelLineImage"];
            this.relationFK_ModelLineImage_EstimateId = this.Relations["FK_ModelLineImage_EstimateId"];
            this.relationFK_ModelListItem_EstimateId = this.Relations["FK_ModelListItem_EstimateId"];
            this.relationFK_ModelListItem_Model = this.Relations["FK_ModelListItem_Model"];
            this.relationFK_ModelListItem_ModelLine = this.Relations["FK_ModelListItem_ModelLine"];
            this.relationFK_ModelTakeoffPass_Assembly = this.Relations["FK_ModelTakeoffPass_Assembly"];
            this.relationFK_ModelTakeoffPass_EstimateId = this.Relations["FK_ModelTakeoffPass_EstimateId"];
            this.relationFK_ModelTakeoffPass_ItemId = this.Relations["FK_ModelTakeoffPass_ItemId"];
            this.relationFK_ModelTakeoffPass_Model = this.Relations["FK_ModelTakeoffPass_Model"];
            this.relationFK_ModelTakeoffPass_ModelLine = this.Relations["FK_ModelTakeoffPass_ModelLine"];
            this.relationFK_ModelVariable_EstimateId = this.Relations["FK_ModelVariable_EstimateId"];
            this.relationFK_ModelVariable_Model = this.Relations["FK_ModelVariable_Model"];
            this.relationFK_ModelVariable_ModelLine = this.Relations["FK_ModelVariable_ModelLine"];
            this.relationFK_ModelVariablePass_EstimateId = this.Relations["FK_ModelVariablePass_EstimateId"];
            this.relationFK_ModelVariablePass_Model = this.Relations["FK_ModelVariablePass_Model"];
            this.relationFK_ModelVariablePass_ModelLine = this.Relations["FK_ModelVariablePass_ModelLine"];
            this.relationFK_ModelVariablePass_ModelTakeoffPass = this.Relations["FK_ModelVariablePass_ModelTakeoffPass"];
            this.relationFK_ModelVariableValue_EstimateId = this.Relations["FK_ModelVariableValue_EstimateId"];
            this.relationFK_ModelVariableValue_Model = this.Relations["FK_ModelVariableValue_Model"];
            this.relationFK_ModelVariableValue_ModelLine = this.Relations["FK_ModelVariableValue_ModelLine"];
            this.relationFK_ModelVariableValue_ModelTakeoffPass = this.Relations["FK_ModelVariableValue_ModelTakeoffPass"];
            this.relationFK_ModelVariableValue_ModelVariable = this.Relations["FK_ModelVariableValue_ModelVariable"];
            this.relationFK_ModelVariableValue_ModelVariablePass = this.Relations["FK_ModelVariableValue_ModelVariablePass"];
            this.relationFK_MultiCurrencyConversion_EstimateId = this.Relations["FK_MultiCurrencyConversion_EstimateId"];
            this.relationFK_NamedNote_EstimateId = this.Relations["FK_NamedNote_EstimateId"];
            this.relationFK_Overline_Alternate = this.Relations["FK_Overline_Alternate"];
            this.relationFK_Overline_AlternateStatus = this.Relations["FK_Overline_AlternateStatus"];
            this.relationFK_Overline_AssemblyId_Assembly = this.Relations["FK_Overline_AssemblyId_Assembly"];
            this.relationFK_Overline_EstimateId = this.Relations["FK_Overline_EstimateId"];
            this.relationFK_Overline_ModelId_Model = this.Relations["FK_Overline_ModelId_Model"];
            this.relationFK_Overline_Unit = this.Relations["FK_Overline_Unit"];
            this.relationFK_Phase_EstimateId = this.Relations["FK_Phase_EstimateId"];
            this.relationFK_Phase_Unit = this.Relations["FK_Phase_Unit"];
            this.relationFK_RateTable_EstimateId = this.Relations["FK_RateTable_EstimateId"];
            this.relationFK_RateTableColumnHeading_EstimateId = this.Relations["FK_RateTableColumnHeading_EstimateId"];
            this.relationFK_RateTableColumnHeading_RateTable = this.Relations["FK_RateTableColumnHeading_RateTable"];
            this.relationFK_RateTableDetail_EstimateId = this.Relations["FK_RateTableDetail_EstimateId"];
            this.relationFK_RateTableDetail_RateTable = this.Relations["FK_RateTableDetail_RateTable"];
            this.relationFK_RateTableDetail_ResourceName = this.Relations["FK_RateTableDetail_ResourceName"];
            this.relationFK_RateTableDetail_Unit = this.Relations["FK_RateTableDetail_Unit"];
            this.relationFK_ReportLayoutDetail_ReportLayoutId = this.Relations["FK_ReportLayoutDetail_ReportLayoutId"];
            this.relationFK_SelfPerform_EqpCurrencyAbbrev = this.Relations["FK_SelfPerform_EqpCurrencyAbbrev"];
            this.relationFK_SelfPerform_EqpUnit = this.Relations["FK_SelfPerform_EqpUnit"];
            this.relationFK_SelfPerform_EstimateId = this.Relations["FK_SelfPerform_EstimateId"];
            this.relationFK_SelfPerform_ItemId = this.Relations["FK_SelfPerform_ItemId"];
            this.relationFK_SelfPerform_LabCurrencyAbbrev = this.Relations["FK_SelfPerform_LabCurrencyAbbrev"];
            this.relationFK_SelfPerform_LabUnit = this.Relations["FK_SelfPerform_LabUnit"];
            this.relationFK_SelfPerform_MatCurrencyAbbrev = this.Relations["FK_SelfPerform_MatCurrencyAbbrev"];
            this.relationFK_SelfPerform_MatUnit = this.Relations["FK_SelfPerform_MatUnit"];
            this.relationFK_SelfPerform_OthCurrencyAbbrev = this.Relations["FK_SelfPerform_OthCurrencyAbbrev"];
            this.relationFK_SelfPerform_OthUnit = this.Relations["FK_SelfPerform_OthUnit"];
            this.relationFK_SelfPerform_SubCurrencyAbbrev = this.Relations["FK_SelfPerform_SubCurrencyAbbrev"];
            this.relationFK_SelfPerform_SubUnit = this.Relations["FK_SelfPerform_SubUnit"];
            this.relationFK_SpreadsheetItemOrder_EstimateId = this.Relations["FK_SpreadsheetItemOrder_EstimateId"];
            this.relationFK_SpreadsheetItemOrder_SpreadsheetSequenceId = this.Relations["FK_SpreadsheetItemOrder_SpreadsheetSequenceId"];
            this.relationFK_SpreadsheetLayoutDetail_SpreadsheetLayoutId = this.Relations["FK_SpreadsheetLayoutDetail_SpreadsheetLayoutId"];
            this.relationFK_SpreadsheetSequence_EstimateId = this.Relations["FK_SpreadsheetSequence_EstimateId"];
            this.relationFK_Subcategory_EstimateId = this.Relations["FK_Subcategory_EstimateId"];
            this.relationFK_Subcategory_Unit = this.Relations["FK_Subcategory_Unit"];
            this.relationFK_SubcontractorBid_BidCurrencyAbbrev = this.Relations["FK_SubcontractorBid_BidCurrencyAbbrev"];
            this.relationFK_SubcontractorBid_BidGroup = this.Relations["FK_SubcontractorBid_BidGroup"];
            this.relationFK_SubcontractorBid_EstimateId = this.Relations["FK_SubcontractorBid_EstimateId"];
            this.relationFK_SubcontractorBid_UnitName = this.Relations["FK_SubcontractorBid_UnitName"];
            this.relationFK_TakeoffAudit_EstimateId = this.Relations["FK_TakeoffAudit_EstimateId"];
            this.relationFK_TakeoffAuditAction_EstimateId = this.Relations["FK_TakeoffAuditAction_EstimateId"];
            this.relationFK_TakeoffAuditAction_TakeoffAudit = this.Relations["FK_TakeoffAuditAction_TakeoffAudit"];
            this.relationFK_TakeoffAuditDimension_EstimateId = this.Relations["FK_TakeoffAuditDimension_EstimateId"];
            this.relationFK_TakeoffAuditDimension_TakeoffAudit = this.Relations["FK_TakeoffAuditDimension_TakeoffAudit"];
            this.relationFK_TakeoffAuditDimension_TakeoffAuditAction = this.Relations["FK_TakeoffAuditDimension_TakeoffAuditAction"];
            this.relationFK_TakeoffAuditItem_EstimateId = this.Relations["FK_TakeoffAuditItem_EstimateId"];
            this.relationFK_TakeoffAuditItem_ItemId = this.Relations["FK_TakeoffAuditItem_ItemId"];
            this.relationFK_TakeoffAuditItem_TakeoffAudit = this.Relations["FK_TakeoffAuditItem_TakeoffAudit"];
            this.relationFK_TakeoffAuditItem_TakeoffAuditAction = this.Relations["FK_TakeoffAuditItem_TakeoffAuditAction"];
            this.relationFK_Unit_EstimateId = this.Relations["FK_Unit_EstimateId"];
            this.relationFK_UnitConversion_UnitConversionSystemId = this.Relations["FK_UnitConversion_UnitConversionSystemId"];
            this.relationFK_WbsDefinition_EstimateId = this.Relations["FK_WbsDefinition_EstimateId"];
            this.relationFK_WbsDefinition_Unit = this.Relations["FK_WbsDefinition_Unit"];
            this.relationFK_WbsValue_EstimateId = this.Relations["FK_WbsValue_EstimateId"];
            this.relationFK_WbsValue_Unit = this.Relations["FK_WbsValue_Unit"];
            this._relationFK_Security_Role_User_Role = this.Relations["FK:Security.Role_User.Role"];
            this._relationFK_Security_Role_User_User = this.Relations["FK:Security.Role_User.User"];
            this._relationSecurity_FK_Role_Feature_Featrue = this.Relations["Security.FK_Role_Feature_Featrue"];
            this._relationSecurity_FK_Role_Feature_Role = this.Relations["Security.FK_Role_Feature_Role"];
            this._relationSecurity_FK_Feature_ParentFeatureID = this.Relations["Security.FK_Feature_ParentFeatureID"];
            this.relationFK_Estimate_User_Tasks_EstimateId = this.Relations["FK_Estimate_User_Tasks_EstimateId"];
            this._relationFK_Security_Branch_ParentBranchID = this.Relations["FK:Security.Branch.ParentBranchID"];
        }
    }
}
