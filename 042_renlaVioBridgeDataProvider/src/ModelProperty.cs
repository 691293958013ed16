namespace renlaVio.Bridge.Core
{
    // The current keyword names of the stored models, which the models of renlaVio.Bridge.Core
    // read by these names. ModelSchema builds its current arrays from them; each enum keeps the
    // values of the short enum of the same model in renlaVio.Bridge.DataProvider, which the old
    // arrays use, so a keyword from either array gives the same property.

    public enum BridgeProperty { Id, BridgeId, Estimate, TakeoffProjectCollection, Name, BackupFolderPath, AutoBackupEnabled, LastAssignmentId, LastBackupProcessedOn, Notes, CreatedBy, CreatedOn, AssignmentHistoryCatalogId }

    public enum BridgeAssignmentProperty { BridgeId, AssignmentId, TakeoffObjectCollection, ResourceCollection, ResourceType, AssignmentPassCollection, ItemDetailCollection, LastTkoObjectIndex, Id, EstAssignmentContext, CanDelete, AssignmentHistoryType, AppendAssemblyDescription, CreatedByCollection, CreatedOn, LastUpdatedBy, LastUpdatedOn }

    public enum BridgeAssignmentEstItemProperty { EstItemId, QuantityGenerated, Description, VariableAssignmentList, Index, LineType, ItemTableName }

    public enum BridgeAssignmentPassProperty { PrimaryTakeoffNumber, SecondaryTakeoffNumberCollection, VariableAssignmentList, PassId }

    public enum BridgeAssignmentResourceProperty { ResourceId, ResourceType, Description, AppendedDescription, FullDescription }

    public enum BridgeAssignmentTakeoffObjectProperty { TkoSystemId, TkoProjectId, TkoId, TkoTypeId, TkoRefId, Description }

    public enum BridgeAssignmentHistoryProperty { AssignmentId, BridgeId, AssignmentHistoryCollection }

    public enum BridgeEstimateProperty { EstSystemId, EstimateContext }

    public enum BridgeExportPreferenceProperty { IncludeEstimate, EstimateFileName, EstimateSystemId, EstimateBackupConfig, ProjectName, BridgeFileName, TakeoffSystemId, TakeoffBackupConfig, Notes, AssignmentHistoryCatalogFileName, IncludeTkoProject, TkoFileName }

    public enum BridgePreferenceProperty { BridgeId, UserId, PreferenceKey, PreferenceValue }

    public enum BridgrenlaVioProjectProperty { TakeoffSystemId, TakeoffProjectId, TakeoffProjectName, TakeoffProjectContext }

    public enum AssignmentHistoryCatalogProperty { Id, Name, Notes }

    /// <summary>
    /// Invalid is what a keyword found in neither array gives. The upper-case members are other
    /// names for the same values, so ModelSchema takes the keyword text with nameof.
    /// </summary>
    public enum AssignmentHistoryProperty
    {
        Invalid = -1, TakeoffSystemId, EstSystemId, TakeoffObjectType, EstResourceId, EstResourceType, EstResourceDesc, AssignList, EstItemList, AssignmentHistoryType, ItemHeaderDropInfo,
        AssignmentHistoryCatalogId, TkoVariableCollection, ResourceVariableCollection, AppendAssemblyDescription, ItemVariableCollection, TkoCollection, ItemTableHeaderDropInfo,
        TKOSYSTEMID = TakeoffSystemId, ESTSYSTEMID = EstSystemId, TKOOBJTYPE = TakeoffObjectType, ESTRESID = EstResourceId, ESTRESTYPE = EstResourceType, ESTRESDESC = EstResourceDesc, ASGTYPE = AssignmentHistoryType, HISTORYTKO = TkoCollection
    }

    public enum HistoryTkoProperty { TakeoffObjectType, TkoVariableCollection, IsPrimaryTko }

    public enum HistoryVariableProperty { VariableName, Order }

    public enum ItemDetailColumnPrefProperty { ColId = 0, Value = 2 }

    public enum ItemDetailPrefProperty { Column = 0 }

    /// <summary>ItemTableName has no old keyword; only ItemTableVariableAssignment stores it.</summary>
    public enum VariableAssignmentProperty { FromTakeoffNumber, FromVariableName, ToVariableName, VariableValue, ActualFromValue, ToOverrideValue, DefaultValueExists, CacheValueApplied, ItemTableName }

    public enum VariableAssignmentPropertyId { FromTakeoffNumberId, FromVariableNameId, ToVariableNameId, VariableValueId, ActualFromValueId, ToOverrideValueId, DefaultValueExistsId, CacheValueAppliedId }
}
