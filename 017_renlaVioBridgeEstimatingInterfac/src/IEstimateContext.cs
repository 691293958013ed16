/*
 * Declares the contract a bridge uses to drive an estimating engine. It covers loading and closing
 * an estimate project, browsing resource items and assemblies, adding passes and items, editing
 * variables, running takeoff, and backup, restore, merge and export. It extends IRStreamable, so
 * every implementation must also satisfy that contract. Capability members such as
 * CanEditAssignments, CanSubstituteItem and CanAddPass let a caller check support before calling
 * the matching operation. Many operations report problems through an out string error beside their
 * return value, so callers need to read both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    public interface IEstimateContext : IRStreamable
    {
        string Notes { get; set; }
		void RegisterResourceItemUpdateListener(Action<string> parentResourceId);
        void RegisterNotification(Action<string> handler);
        bool UseDefaultForSelectAtTakeoffItems { get; set; }
        bool IsInitialized { get; }
        bool CanEditAssignments { get; }
        bool CanAddItemsDuringAssemblyTakeoff { get; }
        bool HasSelectAtTakeoffItems();
        /// <summary>
        /// Assembly-scoped overload: besides the bool result, the out flag reports whether default
        /// items are specified for that assembly.
        /// </summary>
        bool HasSelectAtTakeoffItems(string assemblyId, out bool hasDefaultItemsSpecified);
        bool CanSelectItemsAtTakeoff { get; }
        bool CanOpenEstimate { get; }
        bool CanSubstituteItem { get; }
        bool CanDeleteItem { get; }
        bool CanQueryAllWbsCodes { get; }
        bool CanSubmitSelectAtTakeoffAssembliesInFullAutoMode { get; }
        /// <summary>
        /// Both checks return the verdict as bool and pass any message back through error.
        /// </summary>
        bool CanAccessEstimate(string estimateId, out string error);
        bool CanMergeEstimate(string estimateId, out string error);
        string GetStandardDatabaseName(string estimateId);
        string GetEstimateProjectId();
        void SetEstimateProjectId(string estimateId);
        string GetEstimateProjectName();
        bool IsAssemblyTakeoffSupported();
        string GetApplicationDisplayName(bool includeVersion = false);
        void ActivateResourceSearch();
        void CloseResourceSearch();
        /// <summary>
        /// Nullable, so null is a third state beside true and false and cannot be read as a plain
        /// flag.
        /// </summary>
        bool? WriteZeroQuantityItems { get; }
        bool FaultedState { get; }
        bool IsActive();
        bool CanEditItem(int rowId);
        /// <summary>
        /// Takes the whole item definition in one call, including the target pass by index, and
        /// returns an ItemResource with any problem text in error.
        /// </summary>
        ItemResource AddOneTimeItem(EstRowData selectedResource, bool isItem, string phase, string description, string unit, double quantity, int passIndex, bool supressUI, out string error);
        bool AddItem(out string error);
        ItemResource AddAndSubstituteItem(string newItemCode, int itemIndex, out string error);
        bool AddPass(out string error);
        EstMapping AddResource(string resourceId, int passIndex, bool isItem);
        bool CanAddPass(out string error);
        void Clear();
        /// <summary>
        /// Takes an Action&lt;string&gt; callback for status text during closing, plus an error out
        /// parameter.
        /// </summary>
        void Close(Action<string> reportStatus, bool openEstimateAtSource, out string error);
        bool DeletePass(int passSequenceId);
        string GetResourceAssemblyName(string assemblyId);
        string GetResourceAssemblyFullName(string assemblyId);
        EstResourceAssembly GetResourceAssembly(string assemblyId);
        EstResourceItem GetResourceItem(string itemId);
        string GetResourceItemDescription(string itemId);
        string GetResourceStream(string assemblyId, bool isItem);
        string GetCurrentAssemblyName(out string error);
        string GetCurrentAssemblyFullName(out string error);
        EstResSchema GetItemDetailSchema();
        ICollection<EstMapItem> GetItems();
        ProjectSettings GetProjectSettingsWindow(OperationMode operationMode);
        /// <summary>
        /// With a bool and one string, C# binds to this overload, because it needs no default value
        /// filled in, so the string becomes sortOrder and not searchText.
        /// </summary>
        Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string sortOrder = "");
        /// <summary>
        /// The overload with searchText must be called with all three arguments, or with a named
        /// searchText, to be chosen over the one above.
        /// </summary>
        Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string searchText, string sortOrder = "");
        ICollection<EstResVariable> GetResourceVariableCollection(bool isItem, string resourceId);
        ICollection<EstResVariable> GetResourceVariableCollection(int passIndex);
        ICollection<EstResVariable> GetAllResourceVariableCollection();
        bool IsResourceAvailable(string estResId, bool isItem);
        /// <summary>
        /// The second overload names the project explicitly; both return success as bool with error
        /// and editConnection as out values.
        /// </summary>
        bool Load(out string error, out bool editConnection);
        bool Load(string projectId, out string error, out bool editConnection);
        bool LoadAssignment(bool isItem, string context, out string error);
        string SaveCurrentAssemblyName(string assemblyId, string description);
        bool SetItemVariableValue(int rowIndex, string variableName, string variableValue, out string error);
        UpdateVariableResult SavePassVariableCollection(int passIndex, List<ModifiedVariableInput> variableCollection);
        /// <summary>
        /// Single-variable update; evaluateVariables is passed through to the implementation.
        /// </summary>
        UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables);
        /// <summary>
        /// Collection overload returns a PassVariableUpdateResult instead of an
        /// UpdateVariableResult.
        /// </summary>
        PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex);
        void SetTakeoffSourceDetails(string assignmentId, string bridgeId, string fileExtension, string description);
        AssignmentResult Takeoff();
        bool SubstituteItem(int itemIndex, string resourceId);
        string DeleteItem(int itemIndex);
        bool Reconnect();
        List<string> GetWbsFieldNames();
        List<string> GetResourceSortOptions(bool isItem);
        bool IsAnyItemAddedInFirstPass();
        /// <summary>
        /// Asynchronous; the caller awaits a string result from the file at filePath.
        /// </summary>
        Task<string> ImportEstimate(string filePath, EstimateBackupConfig backupConfig);
        void CleanupAssignmentReference(IEnumerable<string> projectIdCollection);
        void UpdateAssignmentReference(Dictionary<string, string> attachments);
        void ExportEstimate(string filePath, string estimateId);
        bool EstimateExists(string estimateName);
        bool EstimateExists(string estimateName, string branchId);
        bool CanSupportBackup(out string error);
        EstimateBackupConfig GetBackupConfiguration(string estimateProjectId);
        EstimateBackupConfigWindow GetBackupConfigurationWindow(IEnumerable<string> estimateProjectIdCollection);
        EstimateMergeConfigWindow GetMergeConfigurationWindow(IEnumerable<string> estimateProjectIdCollection);
        EstimateBackupConfig ReadBackupStream(RStrmIn reader);
        RestoreConfigWindow GetRestoreConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection);
        RestoreParametersConfigWindow GetRestoreParamatersConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection);
        /// <summary>
        /// codeSuffix defaults to an empty string when omitted.
        /// </summary>
        string GetResourceVariableStream(List<string> resourceIdCollection, bool isItem, string name, string codeSuffix = "");
        string MergeEstimates(List<string> estimateIdCollection, object mergeConfig);
        void DeleteEstimate(string estimateId);
        /// <summary>
        /// Before and after variants share one signature, so a caller can run each on the same
        /// context around MergeEstimates.
        /// </summary>
        AssignmentResult PatchAssignmentContextBeforeMerge(string context, bool isItem);
        AssignmentResult PatchAssignmentContextAfterMerge(string context, bool isItem);
        string GetResourceDefaultNotes(string resourceId, bool isItem);
        Task<CurrentEstimateInfo> GetEstimateInfo();
        /// <summary>
        /// Returns the EstimateLockInfo that EndBulkTakeoffMode takes, so the caller must keep it
        /// to end the mode.
        /// </summary>
        EstimateLockInfo InitiateBulkTakeoffMode();
        void EndBulkTakeoffMode(EstimateLockInfo lockInfo);
        void OpenEstimateInParallel(Action<string> reportStatus, out string error);
        void CloseProgressWindow(Guid tabGuid);
		/// <summary>
		/// The returned Guid is the identifier that UpdateProgressWindow and CloseProgressWindow
		/// take to address that window.
		/// </summary>
		Guid OpenProgressWindow(EstimateProgressWindow options);
        void UpdateProgressWindow(Guid tabId, EstimateProgressWindow options);
        bool CanSupportSageParallelRun();
        ICollection<SageTkoAssignment> GetAllTkoAssignments(string tkoSystemId);
        bool CanSupportTakeoffIntegration();
        ICollection<string> GetAllBridgeProjects();
    }
}
