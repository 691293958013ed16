namespace renlaVio.Bridge.TakeoffInterface
{
    using System.Collections.Generic;
    using System.Windows;
    using renlaVio.Domain;
    using global::System;

    /// <summary>
    /// Contract each pluggable takeoff engine implements for projects, measured items, backup and
    /// input.
    /// </summary>
    public interface ITakeoffProjectContext
    {
        /// <summary>
        /// This method is responsible to initialize the clearing of AssignmentCount.
        /// </summary>
        void ClearAssignmentCount(string projectId);

        /// <summary>
        /// The returned object is the handle to pass to EndBatchOperation and to the batched
        /// UpdateUsedTakeOffObjectCount overload.
        /// </summary>
        object StartBatchOperation();

        void EndBatchOperation(object renlaVioObject);

        void DrillDown(string guid);

        ICollection<TakeoffProject> GetAllProjects();

        ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId);

        /// <summary>
        /// The progress callback takes two integers per report; engines that cannot report may be
        /// detected with CanReportTkoLoadProgress.
        /// </summary>
        ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, Action<int, int> reportProgres);

        ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, string userId);

        ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, string userId, Action<int, int> reportProgres);

        TakeoffObject GetTakeoffObject(string id);

        ProjectSettings GetProjectSettingsWindow(OperationMode operationMode);

        bool IsActive();

        string GetPluginLoadFailureReason();

        bool CanReportTkoLoadProgress();

        bool CanFilterTakeoffObject();

        bool IgnorrenlaVioVariableFromUnusedTakeoffObjects();

        bool IsDropOk(IDataObject data);

        bool IsProjectExisting(string tkoProjectId);

        bool IsPasteOk(IDataObject data);

        void RefreshProject(string tkoProjectId);

        ICollection<TakeoffObject> LoadFromClip();

        ICollection<TakeoffObject> LoadFromDrop(IDataObject data);

        void StreamIn(RStrmIn reader);

        void StreamOut(RStrmOut writer);

        /// <summary>
        /// The object must be one returned by StartBatchOperation, so calls between the two run as
        /// one batch.
        /// </summary>
        void UpdateUsedTakeOffObjectCount(object renlaVioObject, string guid, short count, short absolute);

        void UpdateUsedTakeOffObjectCount(string tkoId, short count, short absolute);

        bool IsAssignmentExisting(string tkoProjectId);

        void CachrenlaVioObjects(ICollection<string> tkoTypeIdCollection);

        void ClearTakeoffObjectCache();

        void UpdateUsedComplete();

        string GetVersion();

        /// <summary>
        /// This API gets if there's possibility for backup and restore of project in a library of the Takeoff Engine.
        /// </summary>
        bool CanSupportBackup(string projectId, out string error);

        /// <summary>
        /// This API gets if there's possibility for backup and restore of project in a library of the Takeoff Engine.
        /// </summary>
        bool CanSupportBackup(out string error);

        bool CanReturnUserData();

        /// <summary>
        /// This API returns the Backup Configuration of the library of the Takeoff Engine.
        /// We have to cast the object returned to the appropriate Takeoff Backup Configuration Type.
        /// </summary>
        TakeoffBackupConfig GetBackupConfiguration(string tkoProjectId);

        TakeoffBackupConfigWindow GetBackupConfigurationWindow(List<string> tkoProjectIdCollection);

        TakeoffRestoreConfigWindow GetRestoreConfigurationWindow(IEnumerable<TakeoffBackupConfig> takeoffBackupConfigCollection);

        TakeoffBackupConfig ReadBackupStream(RStrmIn reader);

        void ExportProject(TakeoffBackupConfig takeoffBackupConfig, string path);

        string GetProjectBackupFileExtension();

        TkoProjectImportResult ImportProject(string tkoFilePath, TakeoffBackupConfig takeoffBackupConfig);

        void LoadTkoProject(string tkoProjectId);

        bool IsProjectDeleted(string tkoProjectId);

        bool CanGrabTakeoffQuantity();

        /// <summary>
        /// The window handle and object id let the engine answer asynchronously through a window
        /// message.
        /// </summary>
        bool GrabTkoQuantity(int windowHandle, int objectId, string tkoProjectId);

        /// <summary>
        /// Decodes the message sent after GrabTkoQuantity; the object id must match the one passed
        /// there.
        /// </summary>
        TakeoffObject ReadGrabTkoQuantityResponse(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, int objectId, out string error);

        /// <summary>
        /// Pairs with DisableAutoRefresh; RefreshDrawing refreshes on demand.
        /// </summary>
        void EnableAutoRefresh();

        void DisableAutoRefresh();

        void RefreshDrawing();

        /// <summary>
        /// The out error tells why the listed projects cannot be merged.
        /// </summary>
        bool CanMerge(List<string> projectIdCollection, out string error);

        bool CanMergeUsingMultipleCatalog();
    }
}
