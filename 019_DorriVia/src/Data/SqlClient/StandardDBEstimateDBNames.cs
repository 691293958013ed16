namespace DorriVia.Data.SqlClient
{
   using System.CodeDom.Compiler;

   /// <summary>
   /// Contains database-specific (DatabaseType = Sql) string constants required by the persistence layers of the generated types
   /// </summary>
   [GeneratedCode("Entity Values Generator", "1.0.0.0")]
   internal static class StandardDBEstimateDBNames
   {
      internal const string AddonBasisSelectByParentAddonNumberStoredProcName = "[dbo].[est_AddonBasis_SelectByParentAddonNumber]";

      internal const string AddonBasisSelectStoredProcName = "[dbo].[est_AddonBasis_Select]";

      internal const string AddonBondSelectByAddonIdStoredProcName = "[dbo].[est_AddonBond_SelectByAddonId]";

      internal const string AddonBondSelectStoredProcName = "[dbo].[est_AddonBond_Select]";

      internal const string AddonSelectByAddonNumberStoredProcName = "[dbo].[est_Addon_SelectByAddonNumber]";

      internal const string AddonSelectStoredProcName = "[dbo].[est_Addon_Select]";

      internal const string AddonSelectUISearchStoredProcName = "[dbo].[est_Addon_SelectUISearch]";

      internal const string AddonSelectUIStoredProcName = "[dbo].[est_Addon_SelectUI]";

      internal const string AlternateStatusSelectByIdStoredProcName = "[dbo].[est_AlternateStatus_SelectById]";

      internal const string AlternateStatusSelectCountStoredProcName = "[dbo].[est_AlternateStatus_SelectCount]";

      internal const string AlternateStatusSelectStoredProcName = "[dbo].[est_AlternateStatus_Select]";

      internal const string AssemblyAttachmentSelectByAssemblyIdAndNameStoredProcName = "[dbo].[est_AssemblyAttachment_SelectByAssemblyIdAndName]";

      internal const string AssemblyAttachmentSelectByAssemblyIdStoredProcName = "[dbo].[est_AssemblyAttachment_SelectByAssemblyId]";

      internal const string AssemblyAttachmentSelectCountStoredProcName = "[dbo].[est_AssemblyAttachment_SelectCount]";

      internal const string AssemblyAttachmentSelectStoredProcName = "[dbo].[est_AssemblyAttachment_Select]";

      internal const string AssemblyDetailSelectByAssemblyIdStoredProcName = "[dbo].[est_AssemblyDetail_SelectByAssemblyId]";

      internal const string AssemblyDetailSelectByModelStoredProcName = "[dbo].[est_AssemblyDetail_SelectByModel]";

      internal const string AssemblySelectByGroupAssemblyNameStoredProcName = "[dbo].[est_Assembly_SelectByGroupAssemblyName]";

      internal const string AssemblySelectByIdentitiesTableStoredProcName = "[dbo].[est_Assembly_SelectByIdentitiesTable]";

      internal const string AssemblySelectByIdStoredProcName = "[dbo].[est_Assembly_SelectById]";

      internal const string AssemblySelectByModelStoredProcName = "[dbo].[est_Assembly_SelectByModel]";

      internal const string AssemblySelectByNameStoredProcName = "[dbo].[est_Assembly_SelectByName]";

      internal const string AssemblySelectCountStoredProcName = "[dbo].[est_Assembly_SelectCount]";

      internal const string AssemblySelectGroupAssemblyStoredProcName = "[dbo].[est_Assembly_SelectGroupAssembly]";

      internal const string AssemblySelectStoredProcName = "[dbo].[est_Assembly_Select]";

      internal const string AssemblySelectUIIsGroupStoredProcName = "[dbo].[est_Assembly_SelectUIIsGroup]";

      internal const string AssemblySelectUINextGroupStoredProcName = "[dbo].[est_Assembly_SelectUINextGroup]";

      internal const string AssemblySelectUISearchStoredProcName = "[dbo].[est_Assembly_SelectUISearch]";

      internal const string AssemblySelectUIUnassignedCountStoredProcName = "[dbo].[est_Assembly_SelectUIUnassignedCount]";

      internal const string AssemblySelectUIUnassignedStoredProcName = "[dbo].[est_Assembly_SelectUIUnassigned]";

      internal const string CityCostIndexDetailSelectByCityCostIndexIdStoredProcName = "[dbo].[est_CityCostIndexDetail_SelectByCityCostIndexId]";

      internal const string CityCostIndexDetailSelectByStatusCityStoredProcName = "[dbo].[est_CityCostIndexDetail_SelectByStatusCity]";

      internal const string CityCostIndexSelectByStatusCityStoredProcName = "[dbo].[est_CityCostIndex_SelectByStatusCity]";

      internal const string CityCostIndexSelectCountStoredProcName = "[dbo].[est_CityCostIndex_SelectCount]";

      internal const string CityCostIndexSelectStoredProcName = "[dbo].[est_CityCostIndex_Select]";

      internal const string CityCostIndexSelectUISearchStoredProcName = "[dbo].[est_CityCostIndex_SelectUISearch]";

      internal const string CityCostIndexSelectUIStoredProcName = "[dbo].[est_CityCostIndex_SelectUI]";

      internal const string ConvertPhaseSuffixFunctionName = "[dbo].[est_ConvertPhaseSuffix]";

      internal const string CrewCalcSelectStoredProcName = "[dbo].[est__CrewCalc_Select]";

      internal const string CrewDetailSelectByCrewIdentitiesTableStoredProcName = "[dbo].[est_CrewDetail_SelectByCrewIdentitiesTable]";

      internal const string CrewDetailSelectByCrewIdStoredProcName = "[dbo].[est_CrewDetail_SelectByCrewId]";

      internal const string CrewResourceRateTableDetailSelectStoredProcName = "[dbo].[est_CrewResource_RateTableDetail_Select]";

      internal const string CrewResourceSelectByIdentitiesTableStoredProcName = "[dbo].[est_CrewResource_SelectByIdentitiesTable]";

      internal const string CrewResourceSelectByIdStoredProcName = "[dbo].[est_CrewResource_SelectById]";

      internal const string CrewResourceSelectByNamesTableStoredProcName = "[dbo].[est_CrewResource_SelectByNamesTable]";

      internal const string CrewResourceSelectByNameStoredProcName = "[dbo].[est_CrewResource_SelectByName]";

      internal const string CrewResourceSelectStoredProcName = "[dbo].[est_CrewResource_Select]";

      internal const string CrewResourceSelectUIByCategoryStoredProcName = "[dbo].[est_CrewResource_SelectUIByCategory]";

      internal const string CrewResourceSelectUIByNameCategoryStoredProcName = "[dbo].[est_CrewResource_SelectUIByNameCategory]";

      internal const string CrewResourceSelectUIByNameStoredProcName = "[dbo].[est_CrewResource_SelectUIByName]";

      internal const string CrewResourceSelectUIStoredProcName = "[dbo].[est_CrewResource_SelectUI]";

      internal const string CrewResourceUpdateNameStoredProcName = "[dbo].[est_CrewResource_UpdateName]";

      internal const string CrewSelectByIdentitiesTableStoredProcName = "[dbo].[est_Crew_SelectByIdentitiesTable]";

      internal const string CrewSelectByIdStoredProcName = "[dbo].[est_Crew_SelectById]";

      internal const string CrewSelectByNameStoredProcName = "[dbo].[est_Crew_SelectByName]";

      internal const string CrewSelectCountStoredProcName = "[dbo].[est_Crew_SelectCount]";

      internal const string CrewSelectGroupCrewsStoredProcName = "[dbo].[est_Crew_SelectGroupCrews]";

      internal const string CrewSelectGroupCrewStoredProcName = "[dbo].[est_Crew_SelectGroupCrew]";

      internal const string CrewSelectStoredProcName = "[dbo].[est_Crew_Select]";

      internal const string CrewSelectUIByNameRangeStoredProcName = "[dbo].[est_Crew_SelectUIByNameRange]";

      internal const string CrewSelectUINextGroupStoredProcName = "[dbo].[est_Crew_SelectUINextGroup]";

      internal const string CrewSelectUISearchStoredProcName = "[dbo].[est_Crew_SelectUISearch]";

      internal const string CrewSelectUIStoredProcName = "[dbo].[est_Crew_SelectUI]";

      internal const string CrewSelectUIUnassignedCountStoredProcName = "[dbo].[est_Crew_SelectUIUnassignedCount]";

      internal const string CrewSelectUIUnassignedStoredProcName = "[dbo].[est_Crew_SelectUIUnassigned]";

      internal const string DBMutexAcquireStoredProcName = "[Security].[DBMutex_Acquire]";

      internal const string DelimitedSplitN4KFunctionName = "[dbo].[DelimitedSplitN4K]";

      internal const string FormattedFieldListItemSelectByFormattedFieldIdStoredProcName = "[dbo].[est_FormattedFieldListItem_SelectByFormattedFieldId]";

      internal const string FormattedFieldListItemSelectStoredProcName = "[dbo].[est_FormattedFieldListItem_Select]";

      internal const string FormattedFieldSelectStoredProcName = "[dbo].[est_FormattedField_Select]";

      internal const string GeneralSettingsSelectStoredProcName = "[dbo].[est__GeneralSettings_Select]";

      internal const string GroupPhaseFinderStoredProcName = "[dbo].[est_GroupPhaseFinder]";

      internal const string IsDigitFunctionName = "[dbo].[est_IsDigit]";

      internal const string IsFormattedFieldValueLengthInRangeFunctionName = "[dbo].[est_IsFormattedFieldValueLengthInRange]";

      internal const string ItemAttachmentSelectByAssemblyIdStoredProcName = "[dbo].[est_ItemAttachment_SelectByAssemblyId]";

      internal const string ItemAttachmentSelectCountStoredProcName = "[dbo].[est_ItemAttachment_SelectCount]";

      internal const string ItemIsBomClassAssignedStoredProcName = "[dbo].[est_Item_IsBomClassAssigned]";

      internal const string ItemReassignBomClassStoredProcName = "[dbo].[est_Item_ReassignBomClass]";

      internal const string ItemSegmentListStoredProcName = "[dbo].[est_ItemSegmentList]";

      internal const string ItemSelectByGroupPhaseCodeStoredProcName = "[dbo].[est_Item_SelectByGroupPhaseCode]";

      internal const string ItemSelectByIdentitiesTableStoredProcName = "[dbo].[est_Item_SelectByIdentitiesTable]";

      internal const string ItemSelectByModelLineAssembliesStoredProcName = "[dbo].[est_Item_SelectByModelLineAssemblies]";

      internal const string ItemSelectByPhaseCodeStoredProcName = "[dbo].[est_Item_SelectByPhaseCode]";

      internal const string ItemSelectCountStoredProcName = "[dbo].[est_Item_SelectCount]";

      internal const string ItemSelectNonAssemblyItemsStoredProcName = "[dbo].[est_Item_SelectNonAssemblyItems]";

      internal const string ItemSelectStoredProcName = "[dbo].[est_Item_Select]";

      internal const string ItemSelectUIByPhaseCodeRangeStoredProcName = "[dbo].[est_Item_SelectUIByPhaseCodeRange]";

      internal const string ItemSelectUICustomSortStoredProcName = "[dbo].[est_Item_SelectUICustomSort]";

      internal const string ItemSelectUIOrderByDescriptionStoredProcName = "[dbo].[est_Item_SelectUIOrderByDescription]";

      internal const string ItemSelectUIOrderByPhaseItemStoredProcName = "[dbo].[est_Item_SelectUIOrderByPhaseItem]";

      internal const string ItemSelectUIPriceUpdateCodeStoredProcName = "[dbo].[est_Item_SelectUIPriceUpdateCode]";

      internal const string ItemSelectUISearchPriceUpdateCodeStoredProcName = "[dbo].[est_Item_SelectUISearchPriceUpdateCode]";

      internal const string ItemSelectUIStoredProcName = "[dbo].[est_Item_SelectUI]";

      internal const string ItemUnassignBomClassStoredProcName = "[dbo].[est_Item_UnassignBomClass]";

      internal const string ItemUpdateGroupPhaseStoredProcName = "[dbo].[est_Item_UpdateGroupPhase]";

      internal const string ItemUpdateJobCostStoredProcName = "[dbo].[est_Item_UpdateJobCost]";

      internal const string LeftJustifyFunctionName = "[dbo].[est_LeftJustify]";

      internal const string MaterialClassSelectByNamesTableStoredProcName = "[dbo].[est_MaterialClass_SelectByNamesTable]";

      internal const string MaterialClassSelectByNameStoredProcName = "[dbo].[est_MaterialClass_SelectByName]";

      internal const string MaterialClassSelectCountStoredProcName = "[dbo].[est_MaterialClass_SelectCount]";

      internal const string MaterialClassSelectStoredProcName = "[dbo].[est_MaterialClass_Select]";

      internal const string MaterialClassSelectUISearchStoredProcName = "[dbo].[est_MaterialClass_SelectUISearch]";

      internal const string MaterialClassSelectUIStoredProcName = "[dbo].[est_MaterialClass_SelectUI]";

      internal const string ModelAttachmentSelectByModelIdAndNameStoredProcName = "[dbo].[est_ModelAttachment_SelectByModelIdAndName]";

      internal const string ModelAttachmentSelectByModelIdStoredProcName = "[dbo].[est_ModelAttachment_SelectByModelId]";

      internal const string ModelAttachmentSelectCountStoredProcName = "[dbo].[est_ModelAttachment_SelectCount]";

      internal const string ModelAttachmentSelectStoredProcName = "[dbo].[est_ModelAttachment_Select]";

      internal const string ModelFieldSelectByModelIdStoredProcName = "[dbo].[est_ModelField_SelectByModelId]";

      internal const string ModelFieldSelectByModelLineIdStoredProcName = "[dbo].[est_ModelField_SelectByModelLineId]";

      internal const string ModelFieldSelectStoredProcName = "[dbo].[est_ModelField_Select]";

      internal const string ModelFormulaSelectByModelIdStoredProcName = "[dbo].[est_ModelFormula_SelectByModelId]";

      internal const string ModelFormulaSelectStoredProcName = "[dbo].[est_ModelFormula_Select]";

      internal const string ModelLineImageDeleteUnreferencedStoredProcName = "[dbo].[est_ModelLineImage_DeleteUnreferenced]";

      internal const string ModelLineImageSelectByIdStoredProcName = "[dbo].[est_ModelLineImage_SelectById]";

      internal const string ModelLineImageSelectByModelIdStoredProcName = "[dbo].[est_ModelLineImage_SelectByModelId]";

      internal const string ModelLineImageSelectStoredProcName = "[dbo].[est_ModelLineImage_Select]";

      internal const string ModelLineSelectByModelIdStoredProcName = "[dbo].[est_ModelLine_SelectByModelId]";

      internal const string ModelLineSelectCountByModelIdStoredProcName = "[dbo].[est_ModelLine_SelectCountByModelId]";

      internal const string ModelLineSelectCountStoredProcName = "[dbo].[est_ModelLine_SelectCount]";

      internal const string ModelLineSelectStoredProcName = "[dbo].[est_ModelLine_Select]";

      internal const string ModelListItemSelectByModelIdStoredProcName = "[dbo].[est_ModelListItem_SelectByModelId]";

      internal const string ModelListItemSelectByModelLineIdStoredProcName = "[dbo].[est_ModelListItem_SelectByModelLineId]";

      internal const string ModelListItemSelectStoredProcName = "[dbo].[est_ModelListItem_Select]";

      internal const string ModelSelectByIdentitiesTableStoredProcName = "[dbo].[est_Model_SelectByIdentitiesTable]";

      internal const string ModelSelectByModelIdStoredProcName = "[dbo].[est_Model_SelectByModelId]";

      internal const string ModelSelectByNameStoredProcName = "[dbo].[est_Model_SelectByName]";

      internal const string ModelSelectStoredProcName = "[dbo].[est_Model_Select]";

      internal const string ModelSelectUIByIsGroupStoredProcName = "[dbo].[est_Model_SelectUIByIsGroup]";

      internal const string ModelSelectUIByNameDescriptionStoredProcName = "[dbo].[est_Model_SelectUIByNameDescription]";

      internal const string ModelSelectUIByNameRangeStoredProcName = "[dbo].[est_Model_SelectUIByNameRange]";

      internal const string ModelSelectUINextGroupStoredProcName = "[dbo].[est_Model_SelectUINextGroup]";

      internal const string ModelSelectUIUnassignedCountStoredProcName = "[dbo].[est_Model_SelectUIUnassignedCount]";

      internal const string ModelSelectUIUnassignedStoredProcName = "[dbo].[est_Model_SelectUIUnassigned]";

      internal const string ModelVariableSelectByModelIdStoredProcName = "[dbo].[est_ModelVariable_SelectByModelId]";

      internal const string ModelVariableSelectByModelLineIdStoredProcName = "[dbo].[est_ModelVariable_SelectByModelLineId]";

      internal const string ModelVariableSelectStoredProcName = "[dbo].[est_ModelVariable_Select]";

      internal const string PhaseSelectByNamesTableStoredProcName = "[dbo].[est_Phase_SelectByNamesTable]";

      internal const string PhaseSelectByPhaseCodeStoredProcName = "[dbo].[est_Phase_SelectByPhaseCode]";

      internal const string PhaseSelectCountStoredProcName = "[dbo].[est_Phase_SelectCount]";

      internal const string PhaseSelectGroupPhaseStoredProcName = "[dbo].[est_Phase_SelectGroupPhase]";

      internal const string PhaseSelectInGroupPhaseStoredProcName = "[dbo].[est_Phase_SelectInGroupPhase]";

      internal const string PhaseSelectLastNonGroupStoredProcName = "[dbo].[est_Phase_SelectLastNonGroup]";

      internal const string PhaseSelectReferencedStoredProcName = "[dbo].[est_Phase_SelectReferenced]";

      internal const string PhaseSelectStoredProcName = "[dbo].[est_Phase_Select]";

      internal const string PhaseSelectUIByPhaseCodeRangeStoredProcName = "[dbo].[est_Phase_SelectUIByPhaseCodeRange]";

      internal const string PhaseSelectUINextGroupStoredProcName = "[dbo].[est_Phase_SelectUINextGroup]";

      internal const string PhaseSelectUINextStoredProcName = "[dbo].[est_Phase_SelectUINext]";

      internal const string PhaseSelectUIPreviousGroupStoredProcName = "[dbo].[est_Phase_SelectUIPreviousGroup]";

      internal const string PhaseSelectUISearchStoredProcName = "[dbo].[est_Phase_SelectUISearch]";

      internal const string PhaseSelectUIStoredProcName = "[dbo].[est_Phase_SelectUI]";

      internal const string PhaseSelectUIUnassignedCountStoredProcName = "[dbo].[est_Phase_SelectUIUnassignedCount]";

      internal const string PhaseSelectUIUnassignedStoredProcName = "[dbo].[est_Phase_SelectUIUnassigned]";

      internal const string RateTableColumnHeadingSelectByRateTableIdentitiesTableStoredProcName = "[dbo].[est_RateTableColumnHeading_SelectByRateTableIdentitiesTable]";

      internal const string RateTableColumnHeadingSelectByRateTableIdStoredProcName = "[dbo].[est_RateTableColumnHeading_SelectByRateTableId]";

      internal const string RateTableColumnHeadingSelectDefaultsStoredProcName = "[dbo].[est_RateTableColumnHeading_SelectDefaults]";

      internal const string RateTableDetailSelectByRateTableIdentitiesTableStoredProcName = "[dbo].[est_RateTableDetail_SelectByRateTableIdentitiesTable]";

      internal const string RateTableSelectByIdentitiesTableStoredProcName = "[dbo].[est_RateTable_SelectByIdentitiesTable]";

      internal const string RateTableSelectByIdStoredProcName = "[dbo].[est_RateTable_SelectById]";

      internal const string RateTableSelectByNameAndCategoryStoredProcName = "[dbo].[est_RateTable_SelectByNameAndCategory]";

      internal const string RateTableSelectCountStoredProcName = "[dbo].[est_RateTable_SelectCount]";

      internal const string RateTableSelectStoredProcName = "[dbo].[est_RateTable_Select]";

      internal const string RateTableSelectUIByCategoryStoredProcName = "[dbo].[est_RateTable_SelectUIByCategory]";

      internal const string RateTableSelectUIByNameCategoryStoredProcName = "[dbo].[est_RateTable_SelectUIByNameCategory]";

      internal const string RateTableSelectUIByNameStoredProcName = "[dbo].[est_RateTable_SelectUIByName]";

      internal const string RateTableSelectUIStoredProcName = "[dbo].[est_RateTable_SelectUI]";

      internal const string RethrowErrorStoredProcName = "[Security].[RethrowError]";

      internal const string RightJustifyFunctionName = "[dbo].[est_RightJustify]";

      internal const string SpreadsheetSequenceSelectByIdStoredProcName = "[dbo].[est_SpreadsheetSequence_SelectById]";

      internal const string SpreadsheetSequenceSelectStoredProcName = "[dbo].[est_SpreadsheetSequence_Select]";

      internal const string SubcategorySelectAddonsReferencedByIdentitiesTableStoredProcName = "[dbo].[est_Subcategory_SelectAddonsReferencedByIdentitiesTable]";

      internal const string SubcategorySelectByIdentitiesTableStoredProcName = "[dbo].[est_Subcategory_SelectByIdentitiesTable]";

      internal const string SubcategorySelectByNamesTableStoredProcName = "[dbo].[est_Subcategory_SelectByNamesTable]";

      internal const string SubcategorySelectCountStoredProcName = "[dbo].[est_Subcategory_SelectCount]";

      internal const string SubcategorySelectItemsReferencedByIdentitiesTableStoredProcName = "[dbo].[est_Subcategory_SelectItemsReferencedByIdentitiesTable]";

      internal const string SubcategorySelectStoredProcName = "[dbo].[est_Subcategory_Select]";

      internal const string SubcategorySelectUISearchStoredProcName = "[dbo].[est_Subcategory_SelectUISearch]";

      internal const string SubcategorySelectUIStoredProcName = "[dbo].[est_Subcategory_SelectUI]";

      internal const string UnitSelectByIdStoredProcName = "[dbo].[est_Unit_SelectById]";

      internal const string UnitSelectByNameStoredProcName = "[dbo].[est_Unit_SelectByName]";

      internal const string UnitSelectCountStoredProcName = "[dbo].[est_Unit_SelectCount]";

      internal const string UnitSelectReferencedByIdentitiesTableStoredProcName = "[dbo].[est_Unit_SelectReferencedByIdentitiesTable]";

      internal const string UnitSelectStoredProcName = "[dbo].[est_Unit_Select]";

      internal const string UnitSelectUISearchStoredProcName = "[dbo].[est_Unit_SelectUISearch]";

      internal const string UnitSelectUIStoredProcName = "[dbo].[est_Unit_SelectUI]";

      internal const string UpdateAddressBookReferencesStoredProcName = "[dbo].[est_UpdateAddressBookReferences]";

      internal const string UpdateSortAsFromAddressBookStoredProcName = "[dbo].[est_UpdateSortAsFromAddressBook]";

      internal const string UserFieldNamesSelectStoredProcName = "[dbo].[est__UserFieldNames_Select]";

      internal const string WbsDefinitionSelectStoredProcName = "[dbo].[est_WbsDefinition_Select]";

      internal const string WbsValueInsertMissingFromItemStoredProcName = "[dbo].[est_WbsValue_InsertMissingFromItem]";

      internal const string WbsValueSelectBySequenceStoredProcName = "[dbo].[est_WbsValue_SelectBySequence]";

      internal const string WbsValueSelectBySequenceValuesTableStoredProcName = "[dbo].[est_WbsValue_SelectBySequenceValuesTable]";

      internal const string WbsValueSelectBySequenceValueStoredProcName = "[dbo].[est_WbsValue_SelectBySequenceValue]";

      internal const string WbsValueSelectReferencedByIdentitiesTableStoredProcName = "[dbo].[est_WbsValue_SelectReferencedByIdentitiesTable]";

      internal const string WbsValueSelectStoredProcName = "[dbo].[est_WbsValue_Select]";

      internal const string WbsValueSelectUIBySequenceOrderByDescriptionStoredProcName = "[dbo].[est_WbsValue_SelectUIBySequenceOrderByDescription]";

      internal const string WbsValueSelectUIBySequenceOrderByValueStoredProcName = "[dbo].[est_WbsValue_SelectUIBySequenceOrderByValue]";

      internal const string WbsValueSelectUIBySequenceValueDescriptionOrderByDescriptionStoredProcName = "[dbo].[est_WbsValue_SelectUIBySequenceValueDescriptionOrderByDescription]";

      internal const string WbsValueSelectUIBySequenceValueDescriptionOrderByValueStoredProcName = "[dbo].[est_WbsValue_SelectUIBySequenceValueDescriptionOrderByValue]";

      internal const string WbsValueSelectUIMaxValueLengthStoredProcName = "[dbo].[est_WbsValue_SelectUIMaxValueLength]";

      internal const string XmlStorageSelectByNameStoredProcName = "[dbo].[est_XmlStorage_SelectByName]";

      internal const string XmlStorageSelectCountStoredProcName = "[dbo].[est_XmlStorage_SelectCount]";

      internal const string XmlStorageSelectStoredProcName = "[dbo].[est_XmlStorage_Select]";
   }
}
