namespace DorriVia.Data.SqlClient {
    using System.CodeDom.Compiler;
    
    
    [GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal static class EstimateDBNames {
        
        internal const string AddFeatureToRoleStoredProcName = "[Security].[AddFeatureToRole]";
        
        internal const string AddonSelectByOrdinalityStoredProcName = "[dbo].[est_Addon_SelectByOrdinality]";
        
        internal const string AddonSelectSumAddonAmountStoredProcName = "[dbo].[est_Addon_SelectSumAddonAmount]";
        
        internal const string AddressBookCompanySelectAllEstimatesStoredProcName = "[dbo].[est_AddressBookCompany_SELECT_AllEstimates]";
        
        internal const string AddressBookCompanySelectByCompanyIdStoredProcName = "[dbo].[est_AddressBookCompany_SelectByCompanyId]";
        
        internal const string AddressBookCompanySelectCountStoredProcName = "[dbo].[est_AddressBookCompany_SelectCount]";
        
        internal const string AddressBookCompanySelectStoredProcName = "[dbo].[est_AddressBookCompany_Select]";
        
        internal const string AddUserToRoleStoredProcName = "[Security].[AddUserToRole]";
        
        internal const string AggregateOverlineQuantitiesStoredProcName = "[SecuredReportStaging].[AggregateOverlineQuantities]";
        
        internal const string AlternateSelectByIdStoredProcName = "[dbo].[est_Alternate_SelectById]";
        
        internal const string AlternateSelectCountStoredProcName = "[dbo].[est_Alternate_SelectCount]";
        
        internal const string AlternateSelectReferencedByIdentitiesTableStoredProcName = "[dbo].[est_Alternate_SelectReferencedByIdentitiesTable]";
        
        internal const string AlternateSelectStoredProcName = "[dbo].[est_Alternate_Select]";
        
        internal const string AlternateStatusSelectReferencedByIdentitiesTableStoredProcName = "[dbo].[est_AlternateStatus_SelectReferencedByIdentitiesTable]";
        
        internal const string ApplyUnitConversionsStoredProcName = "[SecuredReportStaging].[ApplyUnitConversions]";
        
        internal const string AssemblyGetCombinedAssemblyIdStoredProcName = "[dbo].[est_Assembly_GetCombinedAssemblyId]";
        
        internal const string AssemblyGetExistingCombinedAssemblyIdsStoredProcName = "[dbo].[est_Assembly_GetExistingCombinedAssemblyIds]";
        
        internal const string AssemblyGetNextCombAssemblyIdStoredProcName = "[dbo].[est_Assembly_GetNextCombAssemblyId]";
        
        internal const string AssemblySelectUIOneTimeAssembliesStoredProcName = "[dbo].[est_Assembly_SelectUIOneTimeAssemblies]";
        
        internal const string AssemblyUpdateGroupAssemblyIdsStoredProcName = "[ReportStaging].[Assembly_UpdateGroupAssemblyIds]";
        
        internal const string AssignAddressBookDatabasePermissionsAllUsersStoredProcName = "[Security].[AssignAddressBookDatabasePermmisions_AllUsers]";
        
        internal const string AssignAddressBookDatabasePermissionsStoredProcName = "[Security].[AssignAddressBookDatabasePermmisions]";
        
        internal const string AssignAddressBookDatabasePermsAllDatabasesAllUsersStoredProcName = "[Security].[AssignAddressBookDatabasePerms_AllDatabases_AllUsers]";
        
        internal const string AssignAddressBookDatabasePermsAllDatabasesStoredProcName = "[Security].[AssignAddressBookDatabasePerms_AllDatabases]";
        
        internal const string AssignExternalDatabasePermissionsStoredProcName = "[Security].[AssignExternalDatabasePermissions]";
        
        internal const string AssignStandardDatabasePermissionsAllUsersStoredProcName = "[Security].[AssignStandardDatabasePermmisions_AllUsers]";
        
        internal const string AssignStandardDatabasePermissionsStoredProcName = "[Security].[AssignStandardDatabasePermmisions]";
        
        internal const string AssignStandardDatabasePermsAllDatabasesAllUsersStoredProcName = "[Security].[AssignStandardDatabasePerms_AllDatabases_AllUsers]";
        
        internal const string AssignStandardDatabasePermsAllDatabasesStoredProcName = "[Security].[AssignStandardDatabasePerms_AllDatabases]";
        
        internal const string AuthorizedFeaturesStoredProcName = "[Security].[AuthorizedFeatures]";
        
        internal const string BidGroupSelectionSelectByBidGroupIdStoredProcName = "[dbo].[est_BidGroupSelection_SelectByBidGroupId]";
        
        internal const string BidGroupSelectionSelectStoredProcName = "[dbo].[est_BidGroupSelection_Select]";
        
        internal const string BidGroupSelectStoredProcName = "[dbo].[est_BidGroup_Select]";
        
        internal const string BranchDatabaseUpdateSharedStoredProcName = "[Security].[Branch_Database_UPDATE_SHARED]";
        
        internal const string BranchDeleteBulkSharedStoredProcName = "[Security].[Branch_DELETE_BULK_SHARED]";
        
        internal const string BranchDeleteStoredProcName = "[Security].[Branch_DELETE]";
        
        internal const string BranchEstimateUpdateSharedStoredProcName = "[Security].[Branch_Estimate_UPDATE_SHARED]";
        
        internal const string BranchExternalReportDBConfigurationSelectStoredProcName = "[Security].[Branch_ExternalReportDBConfiguration_SELECT]";
        
        internal const string BranchExternalReportDBConfigurationUpdateSharedStoredProcName = "[Security].[Branch_ExternalReportDBConfiguration_UPDATE_SHARED]";
        
        internal const string BranchInsertSharedStoredProcName = "[Security].[Branch_INSERT_SHARED]";
        
        internal const string BranchInsertStoredProcName = "[Security].[Branch_INSERT]";
        
        internal const string BranchReportUpdateSharedStoredProcName = "[Security].[Branch_Report_UPDATE_SHARED]";
        
        internal const string BranchSelectByIDStoredProcName = "[Security].[Branch_SELECT_ByID]";
        
        internal const string BranchSelectSimpleStoredProcName = "[Security].[Branch_SELECT_Simple]";
        
        internal const string BranchSelectStoredProcName = "[Security].[Branch_SELECT]";
        
        internal const string BranchUpdateSharedStoredProcName = "[Security].[Branch_UPDATE_SHARED]";
        
        internal const string BranchUpdateStoredProcName = "[Security].[Branch_UPDATE]";
        
        internal const string BuildInfoSelectAllEstimatesStoredProcName = "[dbo].[est__BuildInfo_SELECT_AllEstimates]";
        
        internal const string CanUserEditCatalogFunctionName = "[Security].[CanUserEditCatalog]";
        
        internal const string CanUserEditEstimateFunctionName = "[Security].[CanUserEditEstimate]";
        
        internal const string CanUserExecuteFeatureFunctionName = "[Security].[CanUserExecuteFeature]";
        
        internal const string CanUserExecuteFeatureSPStoredProcName = "[Security].[CanUserExecuteFeatureSP]";
        
        internal const string CanUserIdExecuteFeatureFunctionName = "[Security].[CanUserIdExecuteFeature]";
        
        internal const string CanUserIdExecuteFeatureSPStoredProcName = "[Security].[CanUserIdExecuteFeatureSP]";
        
        internal const string CanUserViewEstimateFunctionName = "[Security].[CanUserViewEstimate]";
        
        internal const string CityCostIndexSelectAllEstimatesStoredProcName = "[dbo].[est_CityCostIndex_SELECT_AllEstimates]";
        
        internal const string ColumnDefaultsFunctionName = "[Security].[ColumnDefaults]";
        
        internal const string CopyEstimateToReportStagingStoredProcName = "[ReportStaging].[CopyEstimateToReportStaging]";
        
        internal const string CoverPageMultiEstUpdateStoredProcName = "[dbo].[est__CoverPage_MultiEstUpdate]";
        
        internal const string CoverPageSelectAllEstimatesStoredProcName = "[dbo].[est__CoverPage_SELECT_AllEstimates]";
        
        internal const string CoverPageSelectByEstimateIdsStoredProcName = "[dbo].[est__CoverPage_SelectByEstimateIds]";
        
        internal const string CoverPageSelectStoredProcName = "[dbo].[est__CoverPage_Select]";
        
        internal const string CreateCaseDefaultedInsertColumnListFunctionName = "[Security].[CreateCaseDefaultedInsertColumnList]";
        
        internal const string CreateChangeSubscriptionDeleteTriggerStoredProcName = "[Security].[CreateChangeSubscriptionDeleteTrigger]";
        
        internal const string CreateChangeSubscriptionInsertTriggerStoredProcName = "[Security].[CreateChangeSubscriptionInsertTrigger]";
        
        internal const string CreateChangeSubscriptionUpdateTriggerStoredProcName = "[Security].[CreateChangeSubscriptionUpdateTrigger]";
        
        internal const string CreateColumnListFunctionName = "[Security].[CreateColumnList]";
        
        internal const string CreateMissingDatabaseRolesStoredProcName = "[Security].[CreateMissingDatabaseRoles]";
        
        internal const string CreateMissingDatabaseUsersAndLoginsStoredProcName = "[Security].[CreateMissingDatabaseUsersAndLogins]";
        
        internal const string CreateMissingRoleToUserAssignmentsStoredProcName = "[Security].[CreateMissingRoleToUserAssignments]";
        
        internal const string CreateMissingSageAdminForSQLSysAdminStoredProcName = "[Security].[CreateMissingSageAdminForSQLSysAdmin]";
        
        internal const string CreateMissingServerLoginsStoredProcName = "[Security].[CreateMissingServerLogins]";
        
        internal const string CreateMissingSqlDbCreatorForSageStandardDatabaseManagerStoredProcName = "[Security].[CreateMissingSqlDbCreatorForSageStandardDatabaseManager]";
        
        internal const string CreateMissingSQLSysAdminForSageAdminStoredProcName = "[Security].[CreateMissingSQLSysAdminForSageAdmin]";
        
        internal const string CreatePermissionBitMaskFunctionName = "[Security].[CreatePermissionBitMask]";
        
        internal const string CreateRlsViewStoredProcName = "[Security].[CreateRLSView]";
        
        internal const string CreateSimpleViewStoredProcName = "[Security].[CreateSimpleView]";
        
        internal const string CreateSqlDbCreatorStoredProcName = "[Security].[CreateSqlDbCreator]";
        
        internal const string CreateSQLSysAdminStoredProcName = "[Security].[CreateSQLSysAdmin]";
        
        internal const string CrewCalcMultiEstUpdateStoredProcName = "[dbo].[est__CrewCalc_MultiEstUpdate]";
        
        internal const string CrewCalcSelectAllEstimatesStoredProcName = "[dbo].[est__CrewCalc_SELECT_AllEstimates]";
        
        internal const string CrewCalcSelectByEstimateIdsStoredProcName = "[dbo].[est__CrewCalc_SelectByEstimateIds]";
        
        internal const string CrewUpdateGroupCrewIdsStoredProcName = "[ReportStaging].[Crew_UpdateGroupCrewIds]";
        
        internal const string DatabaseDeleteStoredProcName = "[Security].[Database_DELETE]";
        
        internal const string DatabaseSelectAllStoredProcName = "[Security].[Database_SELECT_ALL]";
        
        internal const string DatabaseSelectCandidatesStoredProcName = "[Security].[Database_SELECT_Candidates]";
        
        internal const string DatabaseSelectStoredProcName = "[Security].[Database_SELECT]";
        
        internal const string DatabaseUpsertSharedStoredProcName = "[Security].[Database_UPSERT_SHARED]";
        
        internal const string DatabaseWithBranchInfoSelectAllStoredProcName = "[Security].[DatabaseWithBranchInfo_SELECT_ALL]";
        
        internal const string DatabaseWithBranchInfoSelectByIDStoredProcName = "[Security].[DatabaseWithBranchInfo_SELECT_ByID]";
        
        internal const string DatabaseWithBranchInfoSelectStoredProcName = "[Security].[DatabaseWithBranchInfo_SELECT]";
        
        internal const string DataSourceInsertUpdateActiveStoredProcName = "[dbo].[est_DataSource_InsertUpdateActive]";
        
        internal const string DataSourceSelectCountStoredProcName = "[dbo].[est_DataSource_SelectCount]";
        
        internal const string DataSourceSelectIsActiveAllEstimatesStoredProcName = "[dbo].[est_DataSource_SELECT_IsActiveAllEstimates]";
        
        internal const string DataSourceSelectStoredProcName = "[dbo].[est_DataSource_Select]";
        
        internal const string DefaultSpreadsheetLayoutSelectCurrentUserStoredProcName = "[dbo].[est_DefaultSpreadsheetLayout_SelectCurrentUser]";
        
        internal const string DefaultSpreadsheetLayoutSelectStoredProcName = "[dbo].[est_DefaultSpreadsheetLayout_Select]";
        
        internal const string DeletedEstimateAuditSelectStoredProcName = "[dbo].[est_DeletedEstimateAudit_Select]";
        
        internal const string DemoteAllUsersFromAutoEnrollersStoredProcName = "[Security].[DemoteAllUsersFromAutoEnrollers]";
        
        internal const string DisableUserRolesStoredProcName = "[Security].[DisableUserRoles]";
        
        internal const string DropStatisticsForColumnIgnoreErrorsStoredProcName = "[Security].[DropStatisticsForColumnIgnoreErrors]";
        
        internal const string EnableUserRolesStoredProcName = "[Security].[EnableUserRoles]";
        
        internal const string EstimateBulkLockTemporarilyStoredProcName = "[Security].[Estimate_BulkLock_Temporarily]";
        
        internal const string EstimateBulkUnlockTemporarilyStoredProcName = "[Security].[Estimate_BulkUnlock_Temporarily]";
        
        internal const string EstimateClearQuantitiesAndAmountsStoredProcName = "[dbo].[est_Estimate_ClearQuantitiesAndAmounts]";
        
        internal const string EstimateCopyStoredProcName = "[dbo].[est_Estimate_Copy]";
        
        internal const string EstimateGetLockStateStoredProcName = "[dbo].[est_Estimate_GetLockState]";
        
        internal const string EstimateGridLayoutCurrentSelectByCurrentUserStoredProcName = "[dbo].[est_EstimateGridLayoutCurrent_SelectByCurrentUser]";
        
        internal const string EstimateGridLayoutSelectByIdStoredProcName = "[dbo].[est_EstimateGridLayout_SelectById]";
        
        internal const string EstimateGridLayoutSelectStoredProcName = "[dbo].[est_EstimateGridLayout_Select]";
        
        internal const string EstimateGuidExistsFunctionName = "[Security].[EstimateGuidExists]";
        
        internal const string EstimateInfoSelectByBuildInfoGlobalDataSourceIdStoredProcName = "[dbo].[EstimateInfo_SelectByBuildInfoGlobalDataSourceId]";
        
        internal const string EstimateInfoSelectByEstimateIdsStoredProcName = "[Security].[EstimateInfo_SELECT_ByEstimateIds]";
        
        internal const string EstimateInfoSelectByEstimateIdStoredProcName = "[dbo].[EstimateInfo_SelectByEstimateId]";
        
        internal const string EstimateInfoSelectByEstimateNameStoredProcName = "[dbo].[EstimateInfo_SelectByEstimateName]";
        
        internal const string EstimateInfoSelectStoredProcName = "[Security].[EstimateInfo_SELECT]";
        
        internal const string EstimateInfoSelectValidOnlyStoredProcName = "[Security].[EstimateInfo_SELECT_ValidOnly]";
        
        internal const string EstimateLockStoredProcName = "[dbo].[est_Estimate_Lock]";
        
        internal const string EstimateLockTemporarilyStoredProcName = "[Security].[Estimate_Lock_Temporarily]";
        
        internal const string EstimateMarkMruStoredProcName = "[dbo].[est_Estimate_MarkMru]";
        
        internal const string EstimateMergeItemCombineStoredProcName = "[dbo].[est_Estimate_Merge_Item_Combine]";
        
        internal const string EstimateMergeItemNoCombineStoredProcName = "[dbo].[est_Estimate_Merge_Item_NoCombine]";
        
        internal const string EstimateMergeStoredProcName = "[dbo].[est_Estimate_Merge]";
        
        internal const string EstimateNameExistsFunctionName = "[Security].[est_EstimateNameExists]";
        
        internal const string EstimateNameExistsInBranchFunctionName = "[Security].[est_EstimateNameExistsInBranch]";
        
        internal const string EstimateNextDefaultNameByBranchIdStoredProcName = "[dbo].[est_Estimate_NextDefaultNameByBranchId]";
        
        internal const string EstimateNextDefaultNameStoredProcName = "[dbo].[est_Estimate_NextDefaultName]";
        
        internal const string EstimatePermissionsSelectByEstimateIdStoredProcName = "[Security].[EstimatePermissions_Select_ByEstimateId]";
        
        internal const string EstimateRecommendedFieldSelectStoredProcName = "[dbo].[est_EstimateRecommendedField_Select]";
        
        internal const string EstimateSearchInfoSelectByBranchIDStoredProcName = "[dbo].[est_EstimateSearchInfo_SelectByBranchID]";
        
        internal const string EstimateSearchInfoSelectByRangeStoredProcName = "[dbo].[est_EstimateSearchInfo_SelectByRange]";
        
        internal const string EstimateSearchInfoSelectStoredProcName = "[dbo].[est_EstimateSearchInfo_Select]";
        
        internal const string EstimateSelectAssemblyDetailCountsByTakenOffAssemblyStoredProcName = "[dbo].[est_Estimate_SelectAssemblyDetailCountsByTakenOffAssembly]";
        
        internal const string EstimateSelectByBranchIdStoredProcName = "[Security].[Estimate_SELECT_ByBranchId]";
        
        internal const string EstimateSelectByDatabaseAndEstimateIdStoredProcName = "[Security].[Estimate_SELECT_ByDatabaseAndEstimateId]";
        
        internal const string EstimateSelectByGlobalDataSourceIdStoredProcName = "[Security].[Estimate_SELECT_ByGlobalDataSourceId]";
        
        internal const string EstimateSelectByIDStoredProcName = "[Security].[Estimate_SELECT_ByID]";
        
        internal const string EstimateSelectByMruStoredProcName = "[Security].[Estimate_SELECT_ByMru]";
        
        internal const string EstimateSelectNextItemSequenceNumberStoredProcName = "[dbo].[est_Estimate_SelectNextItemSequenceNumber]";
        
        internal const string EstimateSelectStoredProcName = "[Security].[Estimate_SELECT]";
        
        internal const string EstimateSettingsGroupOrderSelectStoredProcName = "[dbo].[est_EstimateSettingsGroupOrder_Select]";
        
        internal const string EstimateSoftDeleteStoredProcName = "[dbo].[est_Estimate_SoftDelete]";
        
        internal const string EstimateUnlockStoredProcName = "[dbo].[est_Estimate_Unlock]";
        
        internal const string EstimateUpdateBranchStoredProcName = "[dbo].[est_Estimate_UpdateBranch]";
        
        internal const string EstimateUpdateNameStoredProcName = "[dbo].[est_Estimate_UpdateName]";
        
        internal const string EstimateUpdateNextItemSequenceNumberStoredProcName = "[dbo].[est_Estimate_UpdateNextItemSequenceNumber]";
        
        internal const string EstimateUpdateSharedStoredProcName = "[Security].[Estimate_UPDATE_SHARED]";
        
        internal const string EstimateUserTasksBulkDeleteStoredProcName = "[Security].[Estimate_User_Tasks_BulkDelete]";
        
        internal const string EstimateUserTasksBulkUpsertStoredProcName = "[Security].[Estimate_User_Tasks_BulkUpsert]";
        
        internal const string EstimateUserTasksDeleteStoredProcName = "[Security].[Estimate_User_Tasks_Delete]";
        
        internal const string EstimateUserTasksSelectByEstimateIdStoredProcName = "[Security].[Estimate_User_Tasks_SELECT_ByEstimateId]";
        
        internal const string EstimateUserTasksSelectByEstimateIdTableStoredProcName = "[Security].[Estimate_User_Tasks_SELECT_ByEstimateIdTable]";
        
        internal const string EstimateUserTasksSelectByEstimateIdUserIdTableStoredProcName = "[Security].[Estimate_User_Tasks_SELECT_ByEstimateIdUserIdTable]";
        
        internal const string EstimateUserTasksSelectByUserNameStoredProcName = "[Security].[Estimate_User_Tasks_SELECT_ByUserName]";
        
        internal const string EstimateUserTasksSelectStoredProcName = "[Security].[Estimate_User_Tasks_SELECT]";
        
        internal const string ExternalReportDBConfigurationSelectByUniqueIdStoredProcName = "[dbo].[est_ExternalReportDBConfiguration_SelectByUniqueId]";
        
        internal const string ExternalReportDBConfigurationSelectStoredProcName = "[dbo].[est_ExternalReportDBConfiguration_Select]";
        
        internal const string ExternalReportDBErrorSelectByConfigurationIdStoredProcName = "[dbo].[est_ExternalReportDBError_SelectByConfigurationId]";
        
        internal const string ExternalReportDBErrorSelectStoredProcName = "[dbo].[est_ExternalReportDBError_Select]";
        
        internal const string ExternalReportDBEstimateEstimateIncludedFunctionName = "[dbo].[ExternalReportDBEstimate_EstimateIncluded]";
        
        internal const string ExternalReportDBEstimateSelectByConfigurationIdStoredProcName = "[dbo].[est_ExternalReportDBEstimate_SelectByConfigurationId]";
        
        internal const string ExternalReportDBEstimateSelectStoredProcName = "[dbo].[est_ExternalReportDBEstimate_Select]";
        
        internal const string ExternalReportDBUserReadAccessSelectByConfigurationIdStoredProcName = "[dbo].[est_ExternalReportDBUserReadAccess_SelectByConfigurationId]";
        
        internal const string ExternalReportDBUserReadAccessSelectStoredProcName = "[dbo].[est_ExternalReportDBUserReadAccess_Select]";
        
        internal const string ExternalToolSelectSharedAndCurrentUserStoredProcName = "[dbo].[est_ExternalTool_SelectSharedAndCurrentUser]";
        
        internal const string FeatureSelectByRoleStoredProcName = "[Security].[Feature_SELECT_ByRole]";
        
        internal const string FeatureSelectGriByCurrentUserStoredProcName = "[Security].[Feature_SelectGriByCurrentUser]";
        
        internal const string FeatureSelectPublicStoredProcName = "[Security].[Feature_SELECT_Public]";
        
        internal const string FeatureSelectStoredProcName = "[Security].[Feature_SELECT]";
        
        internal const string FixStoredProcName = "[Security].[Fix]";
        
        internal const string FormattedFieldListItemMultiEstDeleteStoredProcName = "[dbo].[est_FormattedFieldListItem_MultiEstDelete]";
        
        internal const string FormattedFieldListItemMultiEstInsertStoredProcName = "[dbo].[est_FormattedFieldListItem_MultiEstInsert]";
        
        internal const string FormattedFieldListItemMultiEstUpdateStoredProcName = "[dbo].[est_FormattedFieldListItem_MultiEstUpdate]";
        
        internal const string FormattedFieldListItemSelectAllEstimatesStoredProcName = "[dbo].[est_FormattedFieldListItem_SELECT_AllEstimates]";
        
        internal const string FormattedFieldListItemSelectByEstimateIdsStoredProcName = "[dbo].[est_FormattedFieldListItem_SelectByEstimateIds]";
        
        internal const string FormattedFieldMultiEstDeleteStoredProcName = "[dbo].[est_FormattedField_MultiEstDelete]";
        
        internal const string FormattedFieldMultiEstInsertStoredProcName = "[dbo].[est_FormattedField_MultiEstInsert]";
        
        internal const string FormattedFieldMultiEstUpdateStoredProcName = "[dbo].[est_FormattedField_MultiEstUpdate]";
        
        internal const string FormattedFieldSelectAllEstimatesStoredProcName = "[dbo].[est_FormattedField_SELECT_AllEstimates]";
        
        internal const string FormattedFieldSelectByEstimateIdsStoredProcName = "[dbo].[est_FormattedField_SelectByEstimateIds]";
        
        internal const string GeneralSettingsMultiEstUpdateStoredProcName = "[dbo].[est__GeneralSettings_MultiEstUpdate]";
        
        internal const string GeneralSettingsSelectAllEstimatesStoredProcName = "[dbo].[est__GeneralSettings_SELECT_AllEstimates]";
        
        internal const string GeneralSettingsSelectByEstimateIdsStoredProcName = "[dbo].[est__GeneralSettings_SelectByEstimateIds]";
        
        internal const string GetAllItemCountStoredProcName = "[Security].[GetAllItemCount]";
        
        internal const string GetAllowEditAllEstimatesFunctionName = "[Security].[GetAllowEditAllEstimates]";
        
        internal const string GetAllowViewAllEstimatesFunctionName = "[Security].[GetAllowViewAllEstimates]";
        
        internal const string GetAutoDeskIntegrationFunctionName = "[Security].[GetAutoDeskIntegration]";
        
        internal const string GetAutoDeskUrlFunctionName = "[Security].[GetAutoDeskUrl]";
        
        internal const string GetCasedLogOnNameStoredProcName = "[Security].[GetCasedLogOnName]";
        
        internal const string GetCheckedOutDBNameStoredProcName = "[Security].[GetCheckedOutDBName]";
        
        internal const string GetDefaultAllowEditNewEstimatesFunctionName = "[Security].[GetDefaultAllowEditNewEstimates]";
        
        internal const string GetDefaultAllowViewNewEstimatesFunctionName = "[Security].[GetDefaultAllowViewNewEstimates]";
        
        internal const string GetEosEstimateOverrideFunctionName = "[Security].[GetEosEstimateOverride]";
        
        internal const string GetEosHideEstimateMruFunctionName = "[Security].[GetEosHideEstimateMru]";
        
        internal const string GetEstimatingColumnsFunctionName = "[Security].[GetEstimatingColumns]";
        
        internal const string GetOverlineSequenceSortColumnsStoredProcName = "[ReportStaging].[GetOverlineSequenceSortColumns]";
        
        internal const string GetRlsInstalledFunctionName = "[Security].[GetRLSInstalled]";
        
        internal const string GetTablePermissionsFunctionName = "[Security].[GetTablePermissions]";
        
        internal const string HumanReadablePermissionsFunctionName = "[Security].[HumanReadablePermissions]";
        
        internal const string ImageDataSelectStoredProcName = "[dbo].[est_ImageData_Select]";
        
        internal const string InsertPersonStoredProcName = "[ReportStaging].[Insert_Person]";
        
        internal const string InstallRealRlsStoredProcName = "[Security].[InstallRealRLS]";
        
        internal const string IntegrationCredentialsInsertStoredProcName = "[Security].[IntegrationCredentials_INSERT]";
        
        internal const string IntegrationCredentialsSelectByPlugIdCompanyNameStoredProcName = "[Security].[IntegrationCredentials_SELECT_ByPlugIdCompanyName]";
        
        internal const string IsAdminFunctionName = "[Security].[IsAdmin]";
        
        internal const string IsAuthorizedFunctionName = "[Security].[IsAuthorized]";
        
        internal const string IsLoginAdminFunctionName = "[Security].[IsLoginAdmin]";
        
        internal const string IsLoginFunctionName = "[Security].[IsLogin]";
        
        internal const string IsSecurityEnabledFunctionName = "[Security].[IsSecurityEnabled]";
        
        internal const string IsStandardDBCheckedOutStoredProcName = "[Security].[IsStandardDBCheckedOut]";
        
        internal const string IsUserAdminFunctionName = "[Security].[IsUserAdmin]";
        
        internal const string ItemCellFormatSelectStoredProcName = "[dbo].[est_ItemCellFormat_Select]";
        
        internal const string ItemGetAssemblyIdStoredProcName = "[dbo].[est_Item_GetAssemblyId]";
        
        internal const string ItemSelectByIdStoredProcName = "[dbo].[est_Item_SelectById]";
        
        internal const string ItemSelectBySequenceNumberStoredProcName = "[dbo].[est_Item_SelectBySequenceNumber]";
        
        internal const string ItemSelectBySequenceNumberTableStoredProcName = "[dbo].[est_Item_SelectBySequenceNumberTable]";
        
        internal const string ItemSelectByTakeoffAuditActionIdStoredProcName = "[dbo].[est_Item_SelectByTakeoffAuditActionId]";
        
        internal const string ItemSelectByTakeoffAuditIdStoredProcName = "[dbo].[est_Item_SelectByTakeoffAuditId]";
        
        internal const string ItemSelectCOUNTAllEstimatesStoredProcName = "[dbo].[est_Item_SELECT_COUNT_AllEstimates]";
        
        internal const string ItemSelectCountByEstimateIdsStoredProcName = "[dbo].[est_Item_SelectCountByEstimateIds]";
        
        internal const string ItemSelectNoteBidGroupStoredProcName = "[dbo].[est_Item_SelectNoteBidGroup]";
        
        internal const string ItemTakeoffAuditBulkUpdateStoredProcName = "[dbo].[est_Item_TakeoffAudit_BulkUpdate]";
        
        internal const string ItemTakeoffAuditUpdateStoredProcName = "[dbo].[est_Item_TakeoffAudit_Update]";
        
        internal const string ItemUpdateNoteStoredProcName = "[dbo].[est_Item_UpdateNote]";
        
        internal const string ItemUpdateSequenceNumberStoredProcName = "[dbo].[est_Item_UpdateSequenceNumber]";
        
        internal const string LocationSelectByNameStoredProcName = "[dbo].[est_Location_SelectByName]";
        
        internal const string LocationSelectCountStoredProcName = "[dbo].[est_Location_SelectCount]";
        
        internal const string LocationSelectReferencedByIdentitiesTableStoredProcName = "[dbo].[est_Location_SelectReferencedByIdentitiesTable]";
        
        internal const string LocationSelectStoredProcName = "[dbo].[est_Location_Select]";
        
        internal const string MergeCombineDescriptionsFunctionName = "[dbo].[est_Merge_CombineDescriptions]";
        
        internal const string MergeCombineLevelQuantityFlagsFunctionName = "[dbo].[est_Merge_CombineLevelQuantityFlags]";
        
        internal const string MergeCombineNotesFunctionName = "[dbo].[est_Merge_CombineNotes]";
        
        internal const string MergeCombineQuantitiesFunctionName = "[dbo].[est_Merge_CombineQuantities]";
        
        internal const string MergeCombineUnitNamesFunctionName = "[dbo].[est_Merge_CombineUnitNames]";
        
        internal const string MergeGetMappedSequenceStringStoredProcName = "[dbo].[est_Merge_GetMappedSequenceString]";
        
        internal const string MergeMakeLinkedUriAbsoluteFunctionName = "[dbo].[est_Merge_MakeLinkedUriAbsolute]";
        
        internal const string MergeMakeUniqueStringFunctionName = "[dbo].[est_Merge_MakeUniqueString]";
        
        internal const string MergePrepareForFirstEstimateStoredProcName = "[dbo].[est_Merge_PrepareForFirstEstimate]";
        
        internal const string ModelDeleteModelOnlyDataStoredProcName = "[dbo].[est_Model_DeleteModelOnlyData]";
        
        internal const string ModelFieldValueSelectByModelIdStoredProcName = "[dbo].[est_ModelFieldValue_SelectByModelId]";
        
        internal const string ModelFieldValueSelectByModelTakeoffPassIdStoredProcName = "[dbo].[est_ModelFieldValue_SelectByModelTakeoffPassId]";
        
        internal const string ModelFieldValueSelectStoredProcName = "[dbo].[est_ModelFieldValue_Select]";
        
        internal const string ModelGetNextNumberStoredProcName = "[dbo].[est_Model_GetNextNumber]";
        
        internal const string ModelSelectNoAssembliesItemsStoredProcName = "[dbo].[est_Model_SelectNoAssembliesItems]";
        
        internal const string ModelTakeoffPassSelectByIdStoredProcName = "[dbo].[est_ModelTakeoffPass_SelectById]";
        
        internal const string ModelTakeoffPassSelectByModelIdStoredProcName = "[dbo].[est_ModelTakeoffPass_SelectByModelId]";
        
        internal const string ModelTakeoffPassSelectByModelLineIdStoredProcName = "[dbo].[est_ModelTakeoffPass_SelectByModelLineId]";
        
        internal const string ModelTakeoffPassSelectStoredProcName = "[dbo].[est_ModelTakeoffPass_Select]";
        
        internal const string ModelVariablePassSelectByModelIdStoredProcName = "[dbo].[est_ModelVariablePass_SelectByModelId]";
        
        internal const string ModelVariablePassSelectByModelTakeoffPassIdStoredProcName = "[dbo].[est_ModelVariablePass_SelectByModelTakeoffPassId]";
        
        internal const string ModelVariablePassSelectStoredProcName = "[dbo].[est_ModelVariablePass_Select]";
        
        internal const string ModelVariableSelectByNameIsQuantityStoredProcName = "[dbo].[est_ModelVariable_SelectByNameIsQuantity]";
        
        internal const string ModelVariableValueSelectByModelIdStoredProcName = "[dbo].[est_ModelVariableValue_SelectByModelId]";
        
        internal const string ModelVariableValueSelectByModelVariablePassIdStoredProcName = "[dbo].[est_ModelVariableValue_SelectByModelVariablePassId]";
        
        internal const string ModelVariableValueSelectStoredProcName = "[dbo].[est_ModelVariableValue_Select]";
        
        internal const string MultiCurrencyConversionForeignCurrencyReferencedStoredProcName = "[dbo].[est_MultiCurrencyConversion_ForeignCurrencyReferenced]";
        
        internal const string MultiCurrencyConversionSelectStoredProcName = "[dbo].[est_MultiCurrencyConversion_Select]";
        
        internal const string NamedNoteMultiEstDeleteStoredProcName = "[dbo].[est_NamedNote_MultiEstDelete]";
        
        internal const string NamedNoteMultiEstInsertStoredProcName = "[dbo].[est_NamedNote_MultiEstInsert]";
        
        internal const string NamedNoteMultiEstUpdateStoredProcName = "[dbo].[est_NamedNote_MultiEstUpdate]";
        
        internal const string NamedNoteSelectAllEstimatesStoredProcName = "[dbo].[est_NamedNote_SELECT_AllEstimates]";
        
        internal const string NamedNoteSelectByEstimateIdsStoredProcName = "[dbo].[est_NamedNote_SelectByEstimateIds]";
        
        internal const string NamedNoteSelectStoredProcName = "[dbo].[est_NamedNote_Select]";
        
        internal const string NextDefaultExternalReportDBNameStoredProcName = "[dbo].[est_NextDefaultExternalReportDBName]";
        
        internal const string OverlineDataJoinStoredProcName = "[dbo].[est_Overline_Data_Join]";
        
        internal const string OverlineDeleteUnusedAllEstimatesStoredProcName = "[dbo].[est_Overline_DeleteUnused_AllEstimates]";
        
        internal const string OverlineDeleteUnusedStoredProcName = "[dbo].[est_Overline_DeleteUnused]";
        
        internal const string OverlineSelectStoredProcName = "[dbo].[est_Overline_Select]";
        
        internal const string OverlineSelectTotalStoredProcName = "[ReportStaging].[est_Overline_SelectTotal]";
        
        internal const string PhaseUpdateGroupPhaseCodesStoredProcName = "[ReportStaging].[Phase_UpdateGroupPhaseCodes]";
        
        internal const string PopulateItemWbsValueTableStoredProcName = "[ReportStaging].[PopulateItemWbsValueTable]";
        
        internal const string PrepareToCheckInStandardDBStoredProcName = "[Security].[PrepareToCheckInStandardDB]";
        
        internal const string ProjectInfoMultiEstUpdateStoredProcName = "[dbo].[est__ProjectInfo_MultiEstUpdate]";
        
        internal const string ProjectInfoSelectAllEstimatesStoredProcName = "[dbo].[est__ProjectInfo_SELECT_AllEstimates]";
        
        internal const string ProjectInfoSelectByEstimateIdsStoredProcName = "[dbo].[est__ProjectInfo_SelectByEstimateIds]";
        
        internal const string ProjectInfoSelectStoredProcName = "[dbo].[est__ProjectInfo_Select]";
        
        internal const string PromoteAllUsersToAutoEnrollersStoredProcName = "[Security].[PromoteAllUsersToAutoEnrollers]";
        
        internal const string RefreshAllViewsStoredProcName = "[Security].[RefreshAllViews]";
        
        internal const string RemoveFeatureFromRoleStoredProcName = "[Security].[RemoveFeatureFromRole]";
        
        internal const string RemoveSqlDbCreatorStoredProcName = "[Security].[RemoveSqlDbCreator]";
        
        internal const string RemoveSQLSysAdminStoredProcName = "[Security].[RemoveSQLSysAdmin]";
        
        internal const string RemoveUserFromRoleStoredProcName = "[Security].[RemoveUserFromRole]";
        
        internal const string RepairLoginRolesUserStoredProcName = "[Security].[RepairLoginRolesUser]";
        
        internal const string ReparentAssemblyDetailsStoredProcName = "[dbo].[est_ReparentAssemblyDetails]";
        
        internal const string ReplaceTemplateTokensInStatementStoredProcName = "[ReportStaging].[ReplaceTemplateTokensInStatement]";
        
        internal const string ReportCheckInStoredProcName = "[Security].[Report_CheckIn]";
        
        internal const string ReportCheckOutStoredProcName = "[Security].[Report_CheckOut]";
        
        internal const string ReportDeleteStoredProcName = "[Security].[Report_DELETE]";
        
        internal const string ReportDesignDeleteAllEstimatesStoredProcName = "[ReportStaging].[ReportDesign_DeleteAllEstimates]";
        
        internal const string ReportGetCheckOutStateStoredProcName = "[Security].[Report_GetCheckOutState]";
        
        internal const string ReportInsertStoredProcName = "[Security].[Report_INSERT]";
        
        internal const string ReportLayoutDetailSelectByReportLayoutIdsStoredProcName = "[dbo].[est_ReportLayoutDetail_SelectByReportLayoutIds]";
        
        internal const string ReportLayoutDetailSelectByReportLayoutIdStoredProcName = "[dbo].[est_ReportLayoutDetail_SelectByReportLayoutId]";
        
        internal const string ReportLayoutDetailSelectStoredProcName = "[dbo].[est_ReportLayoutDetail_Select]";
        
        internal const string ReportLayoutSelectByIdStoredProcName = "[dbo].[est_ReportLayout_SelectById]";
        
        internal const string ReportLayoutSelectByTypeNameSharedStoredProcName = "[dbo].[est_ReportLayout_SelectByTypeNameShared]";
        
        internal const string ReportLayoutSelectSharedAndCurrentUserStoredProcName = "[dbo].[est_ReportLayout_SelectSharedAndCurrentUser]";
        
        internal const string ReportLayoutSelectStoredProcName = "[dbo].[est_ReportLayout_Select]";
        
        internal const string ReportRenameStoredProcName = "[Security].[Report_Rename]";
        
        internal const string ReportSelectByIDStoredProcName = "[Security].[Report_SELECT_ByID]";
        
        internal const string ReportSelectByNameStoredProcName = "[Security].[Report_SELECT_ByName]";
        
        internal const string ReportSelectStoredProcName = "[Security].[Report_SELECT]";
        
        internal const string ReportStagingDeleteEstimatesStoredProcName = "[ReportStaging].[ReportStaging_DeleteEstimates]";
        
        internal const string ReportStagingEstimateDeleteEstimateStoredProcName = "[ReportStaging].[ReportStagingEstimate_Delete_Estimate]";
        
        internal const string ReportStagingEstimateDeleteStoredProcName = "[ReportStaging].[ReportStagingEstimate_Delete]";
        
        internal const string ReportStagingEstimateSelectByEstimateGlobalDataSourceIdStoredProcName = "[ReportStaging].[ReportStagingEstimate_SelectByEstimateGlobalDataSourceId]";
        
        internal const string ReportStagingEstimateSelectByEstimateIdStoredProcName = "[ReportStaging].[ReportStagingEstimate_SelectByEstimateId]";
        
        internal const string ReportStagingEstimateSelectStoredProcName = "[ReportStaging].[ReportStagingEstimate_Select]";
        
        internal const string ReportStagingExternalReportEstimateDeleteStoredProcName = "[ReportStaging].[ReportStagingExternalReportEstimate_Delete]";
        
        internal const string ReportUpdateStoredProcName = "[Security].[Report_UPDATE]";
        
        internal const string RoleDeleteStoredProcName = "[Security].[Role_DELETE]";
        
        internal const string RoleFeatureDeleteStoredProcName = "[Security].[Role_Feature_DELETE]";
        
        internal const string RoleFeatureInsertStoredProcName = "[Security].[Role_Feature_INSERT]";
        
        internal const string RoleFeatureSelectPublicStoredProcName = "[Security].[Role_Feature_SELECT_Public]";
        
        internal const string RoleFeatureSelectStoredProcName = "[Security].[Role_Feature_SELECT]";
        
        internal const string RoleFeatureUpdateStoredProcName = "[Security].[Role_Feature_UPDATE]";
        
        internal const string RoleInsertStoredProcName = "[Security].[Role_INSERT]";
        
        internal const string RoleSelectByFeatureStoredProcName = "[Security].[Role_SELECT_ByFeature]";
        
        internal const string RoleSelectByUserStoredProcName = "[Security].[Role_SELECT_ByUser]";
        
        internal const string RoleSelectPublicStoredProcName = "[Security].[Role_SELECT_Public]";
        
        internal const string RoleSelectStoredProcName = "[Security].[Role_SELECT]";
        
        internal const string RoleUpdateStoredProcName = "[Security].[Role_UPDATE]";
        
        internal const string RoleUserDeleteStoredProcName = "[Security].[Role_User_DELETE]";
        
        internal const string RoleUserInsertStoredProcName = "[Security].[Role_User_INSERT]";
        
        internal const string RoleUserSelectPublicStoredProcName = "[Security].[Role_User_SELECT_Public]";
        
        internal const string RoleUserSelectStoredProcName = "[Security].[Role_User_SELECT]";
        
        internal const string RoleUserUpdateStoredProcName = "[Security].[Role_User_UPDATE]";
        
        internal const string SelfPerformSelectByItemIdStoredProcName = "[dbo].[est_SelfPerform_SelectByItemId]";
        
        internal const string SelfPerformSelectStoredProcName = "[dbo].[est_SelfPerform_Select]";
        
        internal const string SetAllowEditAllEstimatesStoredProcName = "[Security].[SetAllowEditAllEstimates]";
        
        internal const string SetAllowViewAllEstimatesStoredProcName = "[Security].[SetAllowViewAllEstimates]";
        
        internal const string SetAllUsersViewEditDeleteEstimateStoredProcName = "[Security].[SetAllUsersViewEditDeleteEstimate]";
        
        internal const string SetAutoDeskIntegrationStoredProcName = "[Security].[SetAutoDeskIntegration]";
        
        internal const string SetAutoDeskUrlStoredProcName = "[Security].[SetAutoDeskUrl]";
        
        internal const string SetDefaultAllowEditNewEstimatesStoredProcName = "[Security].[SetDefaultAllowEditNewEstimates]";
        
        internal const string SetDefaultAllowViewNewEstimatesStoredProcName = "[Security].[SetDefaultAllowViewNewEstimates]";
        
        internal const string SetEosEstimateOverrideStoredProcName = "[Security].[SetEosEstimateOverride]";
        
        internal const string SetEosHideEstimateMruStoredProcName = "[Security].[SetEosHideEstimateMru]";
        
        internal const string SetEstimateValidStoredProcName = "[ReportStaging].[SetEstimateValid]";
        
        internal const string SpreadsheetFilterSelectByIdStoredProcName = "[dbo].[est_SpreadsheetFilter_SelectById]";
        
        internal const string SpreadsheetFilterSelectStoredProcName = "[dbo].[est_SpreadsheetFilter_Select]";
        
        internal const string SpreadsheetItemOrderSelectBySpreadsheetSequenceIdStoredProcName = "[dbo].[est_SpreadsheetItemOrder_SelectBySpreadsheetSequenceId]";
        
        internal const string SpreadsheetItemOrderSelectStoredProcName = "[dbo].[est_SpreadsheetItemOrder_Select]";
        
        internal const string SpreadsheetLayoutDetailSelectBySpreadsheetLayoutIdsStoredProcName = "[dbo].[est_SpreadsheetLayoutDetail_SelectBySpreadsheetLayoutIds]";
        
        internal const string SpreadsheetLayoutDetailSelectBySpreadsheetLayoutIdStoredProcName = "[dbo].[est_SpreadsheetLayoutDetail_SelectBySpreadsheetLayoutId]";
        
        internal const string SpreadsheetLayoutDetailSelectStoredProcName = "[dbo].[est_SpreadsheetLayoutDetail_Select]";
        
        internal const string SpreadsheetLayoutSelectByIdStoredProcName = "[dbo].[est_SpreadsheetLayout_SelectById]";
        
        internal const string SpreadsheetLayoutSelectByNameSharedStoredProcName = "[dbo].[est_SpreadsheetLayout_SelectByNameShared]";
        
        internal const string SpreadsheetLayoutSelectSharedAndCurrentUserStoredProcName = "[dbo].[est_SpreadsheetLayout_SelectSharedAndCurrentUser]";
        
        internal const string SpreadsheetLayoutSelectStoredProcName = "[dbo].[est_SpreadsheetLayout_Select]";
        
        internal const string StandardDBSettingsGroupOrderSelectStoredProcName = "[dbo].[est_StandardDBSettingsGroupOrder_Select]";
        
        internal const string SubcontractorBidSelectByBidGroupIdStoredProcName = "[dbo].[est_SubcontractorBid_SelectByBidGroupId]";
        
        internal const string SubcontractorBidSelectByIdStoredProcName = "[dbo].[est_SubcontractorBid_SelectById]";
        
        internal const string SubcontractorBidSelectStoredProcName = "[dbo].[est_SubcontractorBid_Select]";
        
        internal const string TakeoffAuditActionSelectByIdStoredProcName = "[dbo].[est_TakeoffAuditAction_SelectById]";
        
        internal const string TakeoffAuditActionSelectByTakeoffAuditIdStoredProcName = "[dbo].[est_TakeoffAuditAction_SelectByTakeoffAuditId]";
        
        internal const string TakeoffAuditDeleteUnreferencedStoredProcName = "[dbo].[est_TakeoffAudit_DeleteUnreferenced]";
        
        internal const string TakeoffAuditDimensionSelectByActionIdStoredProcName = "[dbo].[est_TakeoffAuditDimension_SelectByActionId]";
        
        internal const string TakeoffAuditItemSelectByActionIdStoredProcName = "[dbo].[est_TakeoffAuditItem_SelectByActionId]";
        
        internal const string TakeoffAuditSelectAllByTakeoffAuditIdStoredProcName = "[dbo].[est_TakeoffAudit_SelectAllByTakeoffAuditId]";
        
        internal const string TakeoffAuditSelectByIdStoredProcName = "[dbo].[est_TakeoffAudit_SelectById]";
        
        internal const string TakeoffAuditSelectCountStoredProcName = "[dbo].[est_TakeoffAudit_SelectCount]";
        
        internal const string TakeoffAuditSelectStoredProcName = "[dbo].[est_TakeoffAudit_Select]";
        
        internal const string TotalsMultiEstUpdateStoredProcName = "[dbo].[est__Totals_MultiEstUpdate]";
        
        internal const string TotalsSelectAllEstimatesStoredProcName = "[dbo].[est__Totals_SELECT_AllEstimates]";
        
        internal const string TotalsSelectByEstimateIdsStoredProcName = "[dbo].[est__Totals_SelectByEstimateIds]";
        
        internal const string TotalsSelectOnlyStoredStoredProcName = "[dbo].[est__Totals_SelectOnlyStored]";
        
        internal const string TotalsSelectStoredProcName = "[dbo].[est__Totals_Select]";
        
        internal const string TotalsUpdateSetRequiresRecalculationStoredProcName = "[dbo].[est__Totals_UpdateSetRequiresRecalculation]";
        
        internal const string TotalsViewSelectAllEstimatesStoredProcName = "[dbo].[est__TotalsView_SELECT_AllEstimates]";
        
        internal const string UninstallRealRlsStoredProcName = "[Security].[UninstallRealRLS]";
        
        internal const string UnitConversionSelectByIdStoredProcName = "[dbo].[est_UnitConversion_SelectById]";
        
        internal const string UnitConversionSelectByUnitConversionSystemIdStoredProcName = "[dbo].[est_UnitConversion_SelectByUnitConversionSystemId]";
        
        internal const string UnitConversionSelectStoredProcName = "[dbo].[est_UnitConversion_Select]";
        
        internal const string UnitConversionSystemInsertMissingDefaultsStoredProcName = "[dbo].[est_UnitConversionSystem_InsertMissingDefaults]";
        
        internal const string UnitConversionSystemSelectByIdStoredProcName = "[dbo].[est_UnitConversionSystem_SelectById]";
        
        internal const string UnitConversionSystemSelectByNameStoredProcName = "[dbo].[est_UnitConversionSystem_SelectByName]";
        
        internal const string UnitConversionSystemSelectStoredProcName = "[dbo].[est_UnitConversionSystem_Select]";
        
        internal const string UnitMultiEstInsertStoredProcName = "[dbo].[est_Unit_MultiEstInsert]";
        
        internal const string UnitSelectAllEstimatesStoredProcName = "[dbo].[est_Unit_SELECT_AllEstimates]";
        
        internal const string UnitSelectByEstimateIdsStoredProcName = "[dbo].[est_Unit_SelectByEstimateIds]";
        
        internal const string UpdateEstimatePermissionsStoredProcName = "[Security].[UpdateEstimatePermissions]";
        
        internal const string UpdatePlainTextNotesStoredProcName = "[SecuredReportStaging].[UpdatePlainTextNotes]";
        
        internal const string UpdateQueryRlsEnabledFunctionsStoredProcName = "[Security].[UpdateQueryRLSEnabledFunctions]";
        
        internal const string UserDeleteStoredProcName = "[Security].[User_DELETE]";
        
        internal const string UserFieldNamesMultiEstUpdateStoredProcName = "[dbo].[est__UserFieldNames_MultiEstUpdate]";
        
        internal const string UserFieldNamesSelectAllEstimatesStoredProcName = "[dbo].[est__UserFieldNames_SELECT_AllEstimates]";
        
        internal const string UserFieldNamesSelectByEstimateIdsStoredProcName = "[dbo].[est__UserFieldNames_SelectByEstimateIds]";
        
        internal const string UserInsertStoredProcName = "[Security].[User_INSERT]";
        
        internal const string UserSelectByFeatureStoredProcName = "[Security].[User_SELECT_ByFeature]";
        
        internal const string UserSelectByRoleStoredProcName = "[Security].[User_SELECT_ByRole]";
        
        internal const string UserSelectCurrentUserStoredProcName = "[Security].[User_SELECT_CurrentUser]";
        
        internal const string UserSelectPublicStoredProcName = "[Security].[User_SELECT_Public]";
        
        internal const string UserSelectStoredProcName = "[Security].[User_SELECT]";
        
        internal const string UserUpdateStoredProcName = "[Security].[User_UPDATE]";
        
        internal const string VerifyCreateEstimateStoredProcName = "[dbo].[VerifyCreateEstimate]";
        
        internal const string VerifyEditEstimatesStoredProcName = "[dbo].[VerifyEditEstimates]";
        
        internal const string VerifyEditEstimateStoredProcName = "[dbo].[VerifyEditEstimate]";
        
        internal const string WbsDefinitionMultiEstUpdateStoredProcName = "[dbo].[est_WbsDefinition_MultiEstUpdate]";
        
        internal const string WbsDefinitionSelectAllEstimatesStoredProcName = "[dbo].[est_WbsDefinition_SELECT_AllEstimates]";
        
        internal const string WbsDefinitionSelectByEstimateIdsStoredProcName = "[dbo].[est_WbsDefinition_SelectByEstimateIds]";
        
        internal const string WBSSeqCharToWbsIndexFunctionName = "[dbo].[est_WBS_SeqCharToWbsIndex]";
        
        internal const string WBSWbsIndexToSeqCharFunctionName = "[dbo].[est_WBS_WbsIndexToSeqChar]";
    }
}
