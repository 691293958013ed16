/*
 * Wraps another ITakeoffProjectContext and forwards each public method to it. Every forwarded call
 * runs inside a delegate handed to Invoke on an IContext built from the WPF application's
 * dispatcher. Return values and out results are stored in locals inside the delegate and read
 * after Invoke returns, so callers see an ordinary synchronous interface. The wrapper keeps no
 * state beyond the inner context and the dispatcher wrapper. It adds no checks, caching or
 * ordering of its own, so any call sequence the inner context needs is still up to callers.
 */
using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.Windows;

namespace renlaVio.Bridge.Core.Integration
{
    //To ensure all callbacks from RenlaVio code happen on the UI thread context
    public class TakeoffProjectContextWrapper : ITakeoffProjectContext
    {
        /// <summary>
        /// Inner context that does the real work. It is set once by the constructor and never
        /// replaced; every method reaches it only from inside a dispatcher delegate.
        /// </summary>
        private readonly ITakeoffProjectContext _tkoContext;
        /// <summary>
        /// The field initializer runs as part of constructing each wrapper, so the dispatcher is
        /// the one the current WPF Application has at that moment. If no Application exists,
        /// Application.Current is null and reading its Dispatcher throws, so construction fails
        /// before the constructor body runs.
        /// </summary>
        private readonly IContext _dispatcher = new WpfContext(System.Windows.Application.Current.Dispatcher);

        /// <summary>
        /// The argument is stored as given with no null check, so a null inner context only shows
        /// up when a forwarded method first touches it inside a delegate.
        /// </summary>
        public TakeoffProjectContextWrapper(ITakeoffProjectContext tkoContext)
        {
            _tkoContext = tkoContext;
        }

        public string GetVersion()
        {
            // The local must start with a value because the compiler does not count the assignment
            // inside the anonymous method as definitely assigning it for the read after Invoke.
            // The same initial value is what the caller gets back if the delegate has not run by
            // the time Invoke returns.
            string version = string.Empty;
            _dispatcher.Invoke(delegate
            {
                version = _tkoContext.GetVersion();
            });
            return version;
        }

        public void ClearAssignmentCount(string projectId)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.ClearAssignmentCount(projectId);
            });
        }

        /// <summary>
        /// The batch object from the inner context is passed back as the same reference without
        /// being inspected; null is returned if the delegate did not set it.
        /// </summary>
        public object StartBatchOperation()
        {
            object result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.StartBatchOperation();
            });

            return result;
        }

        /// <summary>
        /// The object is forwarded unchanged; nothing here checks that it came from
        /// StartBatchOperation or that starts and ends are paired.
        /// </summary>
        public void EndBatchOperation(object renlaVioObject)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.EndBatchOperation(renlaVioObject);
            });
        }

        public void DrillDown(string guid)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.DrillDown(guid);
            });
        }

        /// <summary>
        /// Follows the same capture pattern as GetVersion, with null as the fallback. The
        /// collection reference from the inner context is handed back as it is.
        /// </summary>
        public ICollection<TakeoffProject> GetAllProjects()
        {
            ICollection<TakeoffProject> result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetAllProjects();
            });

            return result;
        }

        /// <summary>
        /// Four overloads of this query follow. Each overload forwards the same arguments to the
        /// matching inner overload, and the one with the fewest parameters passes no user id or
        /// progress callback.
        /// </summary>
        public ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                     ICollection<string> tkoIdCollection,
                                                                     string tkoProjectId)
        {
            ICollection<TakeoffObject> result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, tkoIdCollection, tkoProjectId);
            });

            return result;
        }
        /// <summary>
        /// The progress callback is passed to the inner context as given, not wrapped in the
        /// dispatcher. This wrapper therefore does not change which thread its calls arrive on.
        /// </summary>
        public ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, Action<int, int> reportProgres)
        {
            ICollection<TakeoffObject> result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, tkoIdCollection, tkoProjectId, reportProgres);
            });

            return result;
        }
        /// <summary>
        /// Same forwarding as the first overload, plus the user id string, which is passed through
        /// unvalidated.
        /// </summary>
        public ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                     ICollection<string> tkoIdCollection,
                                                                     string tkoProjectId,
                                                                     string userId)
        {
            ICollection<TakeoffObject> result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetAllUnusedTakeoffObjects(tkoTypeIdCollection,
                                                                tkoIdCollection,
                                                                tkoProjectId,
                                                                userId);
            });

            return result;
        }

        /// <summary>
        /// Combines the user id and the unwrapped progress callback. It returns null when no result
        /// was captured.
        /// </summary>
        public ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                        ICollection<string> tkoIdCollection, string tkoProjectId,
                                                        string userId, Action<int, int> reportProgres)
        {
            ICollection<TakeoffObject> result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetAllUnusedTakeoffObjects(tkoTypeIdCollection,
                                                                tkoIdCollection,
                                                                tkoProjectId,
                                                                userId,
                                                                reportProgres);
            });

            return result;
        }

        /// <summary>
        /// Returns the inner lookup result for the id, or null if the delegate did not set one; an
        /// unknown id gives whatever the inner context returns.
        /// </summary>
        public TakeoffObject GetTakeoffObject(string id)
        {
            TakeoffObject result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetTakeoffObject(id);
            });

            return result;
        }

        /// <summary>
        /// The operation mode is forwarded unchanged, and the settings object is passed back by
        /// reference, or null by default.
        /// </summary>
        public ProjectSettings GetProjectSettingsWindow(OperationMode operationMode)
        {
            ProjectSettings result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetProjectSettingsWindow(operationMode);
            });

            return result;
        }

        /// <summary>
        /// The WPF IDataObject is handed to the inner context inside the dispatcher delegate, and
        /// false is the fallback answer.
        /// </summary>
        public Boolean IsDropOk(IDataObject data)
        {
            Boolean result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.IsDropOk(data);
            });

            return result;
        }

        /// <summary>
        /// Like the other Boolean queries below, this falls back to false, so a call whose delegate
        /// did not run reads as "not deleted".
        /// </summary>
        public Boolean IsProjectDeleted(string tkoProjectId)
        {
            Boolean result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.IsProjectDeleted(tkoProjectId);
            });

            return result;
        }

        public Boolean IsProjectExisting(string tkoProjectId)
        {
            Boolean result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.IsProjectExisting(tkoProjectId);
            });

            return result;
        }

        public Boolean IsPasteOk(IDataObject data)
        {
            Boolean result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.IsPasteOk(data);
            });

            return result;
        }

        public void RefreshProject(string tkoProjectId)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.RefreshProject(tkoProjectId);
            });
        }

        /// <summary>
        /// Clipboard loading is forwarded with no arguments; null is returned if nothing was
        /// captured.
        /// </summary>
        public ICollection<TakeoffObject> LoadFromClip()
        {
            ICollection<TakeoffObject> result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.LoadFromClip();
            });

            return result;
        }

        /// <summary>
        /// Same as LoadFromClip but with the dropped data object forwarded.
        /// </summary>
        public ICollection<TakeoffObject> LoadFromDrop(IDataObject data)
        {
            ICollection<TakeoffObject> result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.LoadFromDrop(data);
            });

            return result;
        }

        /// <summary>
        /// Both count overloads pass the short values through unchanged, so callers must already
        /// keep them within short's range of -32768 to 32767. This overload also forwards the
        /// object returned by StartBatchOperation.
        /// </summary>
        public void UpdateUsedTakeOffObjectCount(object renlaVioObject, string tkoId, short count, short absolute)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.UpdateUsedTakeOffObjectCount(renlaVioObject, tkoId, count, absolute);
            });
        }

        /// <summary>
        /// Overload without the batch object; otherwise identical forwarding.
        /// </summary>
        public void UpdateUsedTakeOffObjectCount(string tkoId, short count, short absolute)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.UpdateUsedTakeOffObjectCount(tkoId, count, absolute);
            });
        }

        public Boolean IsAssignmentExisting(string tkoProjectId)
        {
            Boolean result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.IsAssignmentExisting(tkoProjectId);
            });

            return result;
        }

        public Boolean IsActive()
        {
            Boolean result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.IsActive();
            });

            return result;
        }

        /// <summary>
        /// Unlike GetProjectBackupFileExtension, the fallback here is an empty string rather than
        /// null.
        /// </summary>
        public string GetPluginLoadFailureReason()
        {
             string result = "";

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetPluginLoadFailureReason();
            });

            return result;
        }

        public bool CanReportTkoLoadProgress()
        {
            bool result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanReportTkoLoadProgress();
            });

            return result;
        }
        public bool CanFilterTakeoffObject()
        {
            bool result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanFilterTakeoffObject();
            });

            return result;
        }

        public bool IgnorrenlaVioVariableFromUnusedTakeoffObjects()
        {
            bool result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.IgnorrenlaVioVariableFromUnusedTakeoffObjects();
            });

            return result;
        }

        /// <summary>
        /// The reader is used by the inner context inside the delegate, so any reads it performs
        /// happen during that dispatcher call.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {

            _dispatcher.Invoke(delegate
            {
                _tkoContext.StreamIn(reader);
            });
        }

        /// <summary>
        /// Mirror of StreamIn for the writer.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {


            _dispatcher.Invoke(delegate
            {
                _tkoContext.StreamOut(writer);
            });
        }
       
        /// <summary>
        /// Forwards the type id collection to the inner cache call. The wrapper keeps no cache
        /// itself, so ClearTakeoffObjectCache is likewise only forwarded.
        /// </summary>
        public void CachrenlaVioObjects(ICollection<string> tkoTypeIdCollection)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.CachrenlaVioObjects(tkoTypeIdCollection);
            });
        }

        public void ClearTakeoffObjectCache()
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.ClearTakeoffObjectCache();
            });
        }
        public void UpdateUsedComplete()
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.UpdateUsedComplete();
            });
        }

        /// <summary>
        /// An out parameter cannot be used inside an anonymous method, so the inner call writes to
        /// the captured local errorDescription, and its value is copied into error after Invoke.
        /// Example: if the delegate never runs, the caller gets false and an empty error string.
        /// </summary>
        public bool CanSupportBackup(out string error)
        {
            bool result = false;
            error = string.Empty;
            string errorDescription = string.Empty;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanSupportBackup(out errorDescription);
            });

            error = errorDescription;
            return result;
        }

        /// <summary>
        /// Per-project variant of the same out-parameter pattern: projectId is forwarded, and the
        /// error text is copied back only after Invoke returns.
        /// </summary>
        public bool CanSupportBackup(string projectId, out string error)
        {
            bool result = false;
            error = string.Empty;
            string errorDescription = string.Empty;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanSupportBackup(projectId, out errorDescription);
            });

            error = errorDescription;
            return result;
        }

        public TakeoffBackupConfig GetBackupConfiguration(string tkoProjectId)
        {
            TakeoffBackupConfig result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetBackupConfiguration(tkoProjectId);
            });

            return result;
        }

        /// <summary>
        /// The project id list is forwarded as the same List instance, and the window object comes
        /// back by reference, or null if nothing was captured.
        /// </summary>
        public TakeoffBackupConfigWindow GetBackupConfigurationWindow(List<string> tkoProjectIdCollection)
        {
            TakeoffBackupConfigWindow result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetBackupConfigurationWindow(tkoProjectIdCollection);
            });

            return result;
        }

        /// <summary>
        /// Forwards the backup configuration sequence unchanged. It is not enumerated here, so any
        /// enumeration happens inside the inner call.
        /// </summary>
        public TakeoffRestoreConfigWindow GetRestoreConfigurationWindow(IEnumerable<TakeoffBackupConfig> takeoffBackupConfigCollection)
        {
            TakeoffRestoreConfigWindow result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetRestoreConfigurationWindow(takeoffBackupConfigCollection);
            });

            return result;
        }

        /// <summary>
        /// Reads the backup configuration through the given reader inside the dispatcher delegate,
        /// returning null if none was captured.
        /// </summary>
        public TakeoffBackupConfig ReadBackupStream(RStrmIn reader)
        {
            TakeoffBackupConfig result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.ReadBackupStream(reader);
            });

            return result;
        }
        /// <summary>
        /// Path and configuration are forwarded with no validation or existence check.
        /// </summary>
        public void ExportProject(TakeoffBackupConfig takeoffBackupConfig, string path)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.ExportProject(takeoffBackupConfig, path);
            });
        }
        /// <summary>
        /// The fallback is null here, unlike the empty-string defaults of GetVersion and
        /// GetPluginLoadFailureReason.
        /// </summary>
        public string GetProjectBackupFileExtension()
        {
            string result = null;


            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GetProjectBackupFileExtension();

            });

            return result;
        }

        /// <summary>
        /// The import result object from the inner context is returned by reference, or null if the
        /// delegate did not set it.
        /// </summary>
        public TkoProjectImportResult ImportProject(string tkoFilePath, TakeoffBackupConfig takeoffBackupConfig)
        {
            TkoProjectImportResult result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.ImportProject(tkoFilePath, takeoffBackupConfig);
            });

            return result;
        }

        public bool CanReturnUserData()
        {
            bool result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanReturnUserData();
            });

            return result;
        }

        public void LoadTkoProject(string tkoProjectId)
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.LoadTkoProject(tkoProjectId);
            });
        }

        /// <summary>
        /// The window handle arrives as an int and is forwarded unchanged along with the object id
        /// and project id.
        /// </summary>
        public bool GrabTkoQuantity(int windowHandle, int objectId, string tkoProjectId)
        {
            bool result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.GrabTkoQuantity(windowHandle, objectId, tkoProjectId);
            });

            return result;
        }

        /// <summary>
        /// The window-message values are forwarded as received, and the error string uses the same
        /// captured-local pattern as CanSupportBackup. With no captured result, the caller gets
        /// null and an empty error.
        /// </summary>
        public TakeoffObject ReadGrabTkoQuantityResponse(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, int objectId, out string error)
        {
            error = string.Empty;
            string errorDescription = string.Empty;
            TakeoffObject result = null;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.ReadGrabTkoQuantityResponse(hwnd, msg, wParam, lParam, objectId, out errorDescription);
            });

            error = errorDescription;
            return result;
        }

        public bool CanGrabTakeoffQuantity()
        {
            bool result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanGrabTakeoffQuantity();
            });

            return result;
        }

        /// <summary>
        /// DisableAutoRefresh and EnableAutoRefresh are forwarded independently. The wrapper
        /// neither tracks whether auto refresh is on nor enforces that the two calls are paired.
        /// </summary>
        public void DisableAutoRefresh()
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.DisableAutoRefresh();
            });
        }

        public void EnableAutoRefresh()
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.EnableAutoRefresh();
            });
        }

        /// <summary>
        /// Forwards the drawing refresh with no arguments and no return value.
        /// </summary>
        public void RefreshDrawing()
        {
            _dispatcher.Invoke(delegate
            {
                _tkoContext.RefreshDrawing();
            });
        }

        /// <summary>
        /// Same out-parameter pattern as CanSupportBackup. The project id list is forwarded as is,
        /// so an empty or duplicate-containing list reaches the inner context unchanged.
        /// </summary>
        public bool CanMerge(List<string> projectIdCollection, out string error)
        {
            bool result = false;
            error = string.Empty;
            string errorDescription = string.Empty;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanMerge(projectIdCollection, out errorDescription);
            });

            error = errorDescription;
            return result;
        }

        /// <summary>
        /// Last of the Boolean capability queries; it falls back to false like the others.
        /// </summary>
        public bool CanMergeUsingMultipleCatalog()
        {
            bool result = false;

            _dispatcher.Invoke(delegate
            {
                result = _tkoContext.CanMergeUsingMultipleCatalog();
            });

            return result;
        }

    }
}
