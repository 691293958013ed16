/*
 * Abstract base for a takeoff engine plugin. It declares operations to list projects, fetch and
 * count takeoff objects, handle clipboard and drag-drop data, stream its own state, and back up or
 * restore projects. Abstract members must be supplied by each engine. Virtual ones carry defaults,
 * often a no-op, false, an empty result or NotImplementedException, so an engine turns on optional
 * features by overriding them. The project-level helpers near the end build on GetAllProjects and
 * GetProjectBackupFileExtension and create the default settings, backup and restore windows,
 * passing this context to them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using renlaVio.Domain;

namespace renlaVio.Bridge.TakeoffInterface
{
	/// <summary>
	/// This class comprises the members providing users with data access with cell objects
    /// including retrieving configuration and loading / saving data to takeoff engines
	/// </summary>
	public abstract class TakeoffProjectContext : IRStreamable, ITakeoffProjectContext
	{
        public abstract void DrillDown(string guid);
        
        /// <summary>
        /// Empty virtual members like this one are optional callbacks; an engine that ignores them
        /// inherits the no-op.
        /// </summary>
        public virtual void ClearAssignmentCount(string projectId)
        {
            
        }

        /// <summary>
        /// The default token is a plain new object. The base EndBatchOperation and the
        /// object-taking UpdateUsedTakeOffObjectCount overload ignore whatever token they receive.
        /// </summary>
        public virtual object StartBatchOperation()
        {
            return new object();
        }

        public virtual void EndBatchOperation(object renlaVioObject)
        {

        }

        /// <summary>
        /// Several helpers below call this afresh each time rather than caching, so its cost is
        /// paid on every call.
        /// </summary>
        public abstract ICollection<TakeoffProject> GetAllProjects();

        public abstract ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId);

        public virtual string GetPluginLoadFailureReason()
        {
            return string.Empty;
        }

        /// <summary>
        /// Engines get the shared ProjectConfig picker unless they supply their own settings page.
        /// </summary>
        public virtual ProjectSettings GetProjectSettingsWindow(OperationMode operationMode)
        {
            return new ProjectConfig(this, operationMode);
        }

        public abstract TakeoffObject GetTakeoffObject(string id);

        public abstract bool IsActive();

        public abstract bool IsDropOk(IDataObject data);

        public abstract bool IsPasteOk(IDataObject data);

        public abstract bool IsProjectExisting(string tkoProjectId);

        public virtual bool CanReportTkoLoadProgress()
        {
            return false;
        }

        public virtual bool CanFilterTakeoffObject()
        {
            return false;
        }

        public virtual bool IgnorrenlaVioVariableFromUnusedTakeoffObjects()
        {
            return false;
        }

        /// <summary>
        /// This progress-reporting overload does not call the abstract three-argument one. Unless
        /// overridden it returns an empty collection, and CanReportTkoLoadProgress defaults to
        /// false.
        /// </summary>
        public virtual ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, Action<int, int> reportProgres)
        {
            return new Collection<TakeoffObject>();
        }

        public virtual void UpdateUsedTakeOffObjectCount(object renlaVioObject, string tkoId, short count, short absolute)
        {
            // Drops the batch token and forwards to the abstract overload, so engines without
            // batching only implement that one.
            UpdateUsedTakeOffObjectCount(tkoId, count, absolute);
        }

        public abstract void UpdateUsedTakeOffObjectCount(string tkoId, short count, short absolute);

        public virtual void RefreshProject(string tkoProjectId)
        {
            
        }

        public virtual bool IsAssignmentExisting(string tkoProjectId)
        {
            return false;
        }

        public abstract ICollection<TakeoffObject> LoadFromClip();

        public abstract ICollection<TakeoffObject> LoadFromDrop(IDataObject data);

        public virtual void CachrenlaVioObjects(ICollection<string> tkoTypeIdCollection)
        {

        }

        public virtual void ClearTakeoffObjectCache()
        {
		    
        }

        public virtual void UpdateUsedComplete()
        {
            
        }

        public virtual string GetVersion()
        {
            return string.Empty;
        }

		#region IRStreamable
        public abstract void StreamIn(RStrmIn reader);
        public abstract void StreamOut(RStrmOut writer);
		#endregion

        /// <summary>
        /// Both userId overloads throw NotImplementedException unless an engine overrides them.
        /// </summary>
        public virtual ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, string userId)
        {
            throw new NotImplementedException();
        }

        public virtual ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, string userId, Action<int, int> reportProgres)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Backup is off by default: both overloads return false with a message that an engine
        /// replaces by overriding.
        /// </summary>
        public virtual bool CanSupportBackup(out string error)
        {
            error = "The takeoff application does not support the 'Backup Project' function. ";
            return false;
        }

        public virtual bool CanSupportBackup(string projectId, out string error)
        {
            error = "The takeoff application does not support the 'Backup Project' function. ";
            return false;
        }


        #region IONTakeoffContext Members

        /// <summary>
        /// True when no project from a fresh GetAllProjects call has exactly this Id (ordinal
        /// comparison). An empty project list makes every id count as deleted.
        /// </summary>
        public bool IsProjectDeleted(string tkoProjectId)
        {
            return !GetAllProjects().Any(a => a.Id == tkoProjectId);
        }

        public TakeoffBackupConfig GetBackupConfiguration(string tkoProjectId)
        {
            // First throws InvalidOperationException when no project has the id. Because the list
            // is sorted by name first, duplicate ids resolve to the first name in that order. A
            // project named 'Tower' with an extension of '.tko' gets the file name 'Tower.tko'.
            var project = GetAllProjects().OrderBy(a => a.Name).ToList().First(a => a.Id == tkoProjectId);

            var takeoffBackupConfig = new TakeoffBackupConfig()
                                        {
                                            ProjectId = project.Id,
                                            ProjectName = project.Name,
                                            FileName = string.Format("{0}{1}", project.Name, GetProjectBackupFileExtension())
            };
            return takeoffBackupConfig;
        }

        public TakeoffBackupConfigWindow GetBackupConfigurationWindow(List<string> tkoProjectIdCollection)
        {
            return new TakeoffBackupConfigWindowImpl(this, tkoProjectIdCollection);
        }

        public TakeoffRestoreConfigWindow GetRestoreConfigurationWindow(IEnumerable<TakeoffBackupConfig> takeoffBackupConfigCollection)
        {
            return new TakeoffRestoreConfigWindowImpl(this, takeoffBackupConfigCollection);
        }

        /// <summary>
        /// Properties missing from the stream stay null, since a fresh config starts with all three
        /// unset.
        /// </summary>
        public TakeoffBackupConfig ReadBackupStream(RStrmIn reader)
        {
            TakeoffBackupConfig takeoffBackupConfig = new TakeoffBackupConfig();
            takeoffBackupConfig.StreamIn(reader);
            return takeoffBackupConfig;
        }

        public virtual void ExportProject(TakeoffBackupConfig takeoffBackupConfig, string path)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Backup naming needs this override: GetBackupConfiguration and the backup window both
        /// call it, and the base version throws.
        /// </summary>
        public virtual string GetProjectBackupFileExtension()
        {
            throw new NotImplementedException();
        }

        public virtual TkoProjectImportResult ImportProject(string tkoFilePath, TakeoffBackupConfig takeoffBackupConfig)
        {
            throw new NotImplementedException();
        }

        #endregion

        public virtual bool CanReturnUserData()
        {
            return false;
        }

        public virtual void LoadTkoProject(string tkoProjectId)
        {
            
        }

        /// <summary>
        /// The handling of this function is needed when using IMediaWindow approach 
        /// of getting takeoff quantity. This function is not required when using
        /// the OnGrabTakeoffQuantity interface approach.
        /// </summary>
        public virtual bool GrabTkoQuantity(int windowHandle, int objectId, string tkoProjectId)
        {
            return false;
        }

        /// <summary>
        /// The handling of this function is needed when using IMediaWindow approach 
        /// of getting takeoff quantity. This function is not required when using
        /// the OnGrabTakeoffQuantity interface approach.
        /// </summary>
        public virtual TakeoffObject ReadGrabTkoQuantityResponse(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, int objectId, out string error)
        {
            // Default response handling reports no object and an empty error.
            error = string.Empty;
            return null;
        }

        public virtual bool CanGrabTakeoffQuantity()
        {
            return false;
        }

        public virtual void DisableAutoRefresh()
        {

        }

        public virtual void EnableAutoRefresh()
        {

        }

        public virtual void RefreshDrawing()
        {

        }

        /// <summary>
        /// Merging defaults to allowed, with an empty error, and so does merging across multiple
        /// catalogs.
        /// </summary>
        public virtual bool CanMerge(List<string> projectIdCollection, out string error)
        {
            error = string.Empty;
            return true;
        }

        public virtual bool CanMergeUsingMultipleCatalog()
        {
            return true;
        }
	}
}
