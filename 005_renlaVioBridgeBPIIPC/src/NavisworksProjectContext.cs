/*
 * Connects the takeoff engine interface to a separately running Navisworks process by sending
 * requests through a hidden ReciverWindow. Most calls follow the same sequence: OpenWindow creates
 * a ReciverWindow and starts Navisworks if needed, SetSerialData stores the request payload,
 * SendMessage sends it, GetSerialData reads any reply, and CloseWindow runs in a finally block.
 * The current project path is kept in a static field. It is set by IsProjectExisting, StreamIn and
 * ImportProject, and it is read by the backup checks, queries and persistence. Most methods
 * serialize their traffic by locking the static KeywordArray. Project lists fall back to
 * Navisworks recent-file registry entries when the running application returns none.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Win32;

using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Domain;
using renlaVio.Shared.IPC;
using renlaVio.Shared.Models;
using renlaVio.Shared.Utils;

namespace renlaVio.Bridge.BPI.IPC
{
    /// <summary>
    /// Because all three static fields are shared by every instance, the current project and the
    /// pending drill-down queue are effectively process-wide.
    /// </summary>
    [ExportTakeoffEngine("Naviswork", "Navisworks")]
    public class NavisworksProjectContext : TakeoffProjectContext
    {
        #region Static fields

        /// <summary>
        /// Holds the full path of the current Navisworks file, or null before any project is set;
        /// later calls for the project use this value.
        /// </summary>
        private static string projectId;
        /// <summary>
        /// Contains a single keyword that maps the ProjectId property to its enum name, used by
        /// StreamIn/StreamOut. The array also serves as the shared lock object, and lock is
        /// reentrant, so nested locking calls such as OpenNavisworksApplication do not deadlock.
        /// </summary>
        private static readonly RKwd[] KeywordArray =
            new RKwd[] { new RKwd((int)renlaVioProjectProperty.ProjectId, renlaVioProjectProperty.ProjectId.ToString()) };
        /// <summary>
        /// Holds drill-down guids that have been requested but not yet sent; it is only touched
        /// inside the KeywordArray lock.
        /// </summary>
        private static Queue<string> queueGuids = new Queue<string>();

        #endregion Static fields

        #region Fields

        /// <summary>
        /// Each OpenWindow call replaces this with a fresh window, and CloseWindow closes whichever
        /// window was stored last.
        /// </summary>
        private ReciverWindow reciverWindow;

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Fire-and-forget: the project id is sent and no reply is read. Unlike most other calls,
        /// this one does not take the KeywordArray lock.
        /// </summary>
        public override void ClearAssignmentCount(string tkoProjectId)
        {
            try
            {
                if (OpenWindow())
                {
                    reciverWindow.SetSerialData(tkoProjectId);
                    reciverWindow.SendMessage(TakeoffMethod.ClearAssignmentCount);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
            }
            finally
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// When the file is not .nwf, a save is requested through SaveChanges and its reply becomes
        /// the result. The error text is overwritten with the unsaved-changes message even when the
        /// save succeeds, so callers should read error only when the result is false.
        /// </summary>
        public override bool CanSupportBackup(string tkoProjectId, out string error)
        {
            bool result;
            // The comparison is case-insensitive via ToLower, so "Site.NWF" yields ".nwf" and is
            // refused.
            if (!string.IsNullOrEmpty(projectId) && Path.GetExtension(projectId).ToLower() == ".nwf")
            {
                error = "Cannot backup .NWF files";
                result = false;
            }
            else
            {
                result = this.CanSupportBackup(out error);
                if (result)
                {
                    result = this.SaveChanges(tkoProjectId);
                    error = "BRIDGE failed to export the project. There are unsaved changes detected in the file '" + projectId + "'.";
                }
            }
            return result;
        }

        /// <summary>
        /// This check looks only at the static projectId: with no project set, it returns true and
        /// an empty error.
        /// </summary>
        public override bool CanSupportBackup(out string error)
        {
            bool result = true;
            error = string.Empty;
            if (!string.IsNullOrEmpty(projectId) && Path.GetExtension(projectId).ToLower() == ".nwf")
            {
                result = false;
                error = "Cannot backup .NWF files";
            }
            return result;
        }

        /// <summary>
        /// Each guid is queued first. If ReciverWindow reports that a send is already in progress,
        /// the method returns and leaves the guid for the loop that is draining the queue.
        /// Otherwise this call sends every queued guid in order, one window per guid.
        /// </summary>
        public override void DrillDown(string guid)
        {
            lock (KeywordArray)
            {
                queueGuids.Enqueue(guid);
                if (!ReciverWindow.SendingMessage)
                {
                    while (queueGuids.Any())
                    {
                        try
                        {
                            if (OpenWindow())
                            {
                                // The guid is dequeued only after OpenWindow succeeds.
                                QueryInfo queryInfo = new QueryInfo(projectId, queueGuids.Dequeue());
                                reciverWindow.SetSerialData(queryInfo);
                                reciverWindow.SendMessage(TakeoffMethod.DrillDown);
                                // After the drill-down, the Navisworks main window is raised so
                                // that the user sees the selected item.
                                Process process = GetNavisworksApp();
                                if (process != null)
                                {
                                    SetForegroun(process.MainWindowHandle);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex);
                        }
                        finally
                        {
                            CloseWindow();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges three sources: paths reported by the running application, registry recent files
        /// if that list is empty, and the current projectId. Duplicates by Id keep the first entry.
        /// For example, the app returns "C:\a.nwd" and projectId is also "C:\a.nwd": the list
        /// briefly holds two entries, then one remains.
        /// </summary>
        public override ICollection<TakeoffProject> GetAllProjects()
        {
            lock (KeywordArray)
            {
                List<TakeoffProject> takeoffProjectCollection = new List<TakeoffProject>();
                try
                {
                    // The application is queried only if a sender already exists. Otherwise this
                    // step is skipped, so no Navisworks instance is started just to list projects.
                    if (ReciverWindow.IsSenderExist())
                    {
                        OpenWindow();
                        reciverWindow.SetSerialData(TakeoffMethod.GetAllProjects);
                        reciverWindow.SendMessage(TakeoffMethod.GetAllProjects);
                        // Each returned string is a file path: it becomes the Id, and the file
                        // name without its directory becomes the display Name.
                        takeoffProjectCollection = reciverWindow.GetSerialData<List<string>>()
                                                                    .Select(csvString => new TakeoffProject
                                                                    {
                                                                        Id = csvString,
                                                                        Name = Path.GetFileName(csvString),
                                                                    })
                                                                    .ToList();
                    }
                    // Registry projects are used only when the application returned nothing.
                    if (!takeoffProjectCollection.Any())
                    {
                        takeoffProjectCollection = GetRegistryProjects().ToList();
                    }
                    if (!string.IsNullOrEmpty(projectId))
                    {
                        takeoffProjectCollection.Add(
                            new TakeoffProject
                            {
                                Id = projectId,
                                Name = Path.GetFileName(projectId),
                            });
                    }
                    takeoffProjectCollection = takeoffProjectCollection
                        .GroupBy(x => x.Id)
                        .Select(x => x.First())
                        .ToList();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex);
                }
                finally
                {
                    CloseWindow();
                }
                return takeoffProjectCollection;
            }
        }

        /// <summary>
        /// Sends the project id together with the type id and item id filters. A null reply yields
        /// an empty collection, not null.
        /// </summary>
        public override ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId)
        {
            lock (KeywordArray)
            {
                List<TakeoffObject> takeoffObjectCollection = new List<TakeoffObject>();
                try
                {
                    OpenWindow();
                    QueryInfo queryInfo = new QueryInfo(tkoProjectId, tkoTypeIdCollection.ToList(), tkoIdCollection.ToList());
                    reciverWindow.SetSerialData(queryInfo);
                    reciverWindow.SendMessage(TakeoffMethod.GetAllUnusedTakeoffObjects);
                    List<TakeoffObjectItem> objects = reciverWindow.GetSerialData<List<TakeoffObjectItem>>();
                    if (objects != null)
                    {
                        foreach (TakeoffObjectItem takeoffObject in objects)
                        {
                            takeoffObjectCollection.Add(ParseNWItemToETkoItem(takeoffObject));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex);
                }
                finally
                {
                    CloseWindow();
                }
                return takeoffObjectCollection;
            }
        }

        /// <summary>
        /// The query uses the static projectId, not a parameter. The method returns null when the
        /// reply is null or the call fails without rethrowing.
        /// </summary>
        public override TakeoffObject GetTakeoffObject(string id)
        {
            lock (KeywordArray)
            {
                TakeoffObject takeoff = null;
                try
                {
                    OpenWindow();
                    QueryInfo queryInfo = new QueryInfo(projectId, id);
                    reciverWindow.SetSerialData(queryInfo);
                    reciverWindow.SendMessage(TakeoffMethod.GetTakeoffObject);
                    TakeoffObjectItem takeoffObject = reciverWindow.GetSerialData<TakeoffObjectItem>();
                    takeoff = ParseNWItemToETkoItem(takeoffObject);
                }
                catch (Exception ex)
                {
                    ShowMessage(ex);
                }
                finally
                {
                    CloseWindow();
                }
                return takeoff;
            }
        }

        /// <summary>
        /// Reports active when any of the install keys exists in the 64-bit HKLM view. The method
        /// returns at the first key found and returns false when none exists or an error occurs.
        /// </summary>
        public override bool IsActive()
        {
            try
            {
                using (var localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                                            RegistryView.Registry64))
                {
                    foreach (string registryItem in renlaVio.Shared.Utils.AppConstants.NavisworksRegistryInstall)
                    {
                        using (RegistryKey key = localKey.OpenSubKey(registryItem))
                        {
                            if (key != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
            }
            return false;
        }

        /// <summary>
        /// False unless the application replies; a failure that ShowMessage does not rethrow leaves
        /// the result false.
        /// </summary>
        public override bool IsAssignmentExisting(string tkoProjectId)
        {
            lock (KeywordArray)
            {
                bool result = false;
                try
                {
                    if (OpenWindow())
                    {
                        reciverWindow.SetSerialData(tkoProjectId);
                        reciverWindow.SendMessage(TakeoffMethod.IsAssignmentExisting);
                        result = reciverWindow.GetSerialData<bool>();
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex);
                }
                finally
                {
                    CloseWindow();
                }
                return result;
            }
        }

        /// <summary>
        /// Only data carrying a DragAndDropInfo object is accepted; other drag formats are
        /// rejected.
        /// </summary>
        public override bool IsDropOk(System.Windows.IDataObject data)
        {
            return data.GetDataPresent(typeof(DragAndDropInfo));
        }

        public override bool IsPasteOk(System.Windows.IDataObject data)
        {
            return IsDropOk(data);
        }

        /// <summary>
        /// No existence check is made: the id is stored as the current project and true is always
        /// returned. This is how StreamIn restores the project.
        /// </summary>
        public override bool IsProjectExisting(string tkoProjectId)
        {
            projectId = tkoProjectId;
            return true;
        }

        /// <summary>
        /// Clipboard pastes go through the same path as drag and drop, so both accept the same
        /// format.
        /// </summary>
        public override ICollection<TakeoffObject> LoadFromClip()
        {
            return LoadFromDrop(Clipboard.GetDataObject());
        }

        /// <summary>
        /// Returns an empty list when the data has no DragAndDropInfo. The window is opened only
        /// for accepted data.
        /// </summary>
        public override ICollection<TakeoffObject> LoadFromDrop(System.Windows.IDataObject data)
        {
            List<TakeoffObject> takeoffObjectCollection = new List<TakeoffObject>();
            if (IsDropOk(data))
            {
                try
                {
                    OpenWindow();
                    DragAndDropInfo keyIds = data.GetData(typeof(DragAndDropInfo)) as DragAndDropInfo;
                    // The type filter is sent as an empty list; only the dropped item ids select
                    // objects within the current project.
                    QueryInfo queryInfo = new QueryInfo(projectId, Enumerable.Empty<string>().ToList(), keyIds.TkoItemIds);
                    reciverWindow.SetSerialData(queryInfo);
                    reciverWindow.SendMessage(TakeoffMethod.LoadFromDrop);
                    List<TakeoffObjectItem> takeoffObjects = reciverWindow.GetSerialData<List<TakeoffObjectItem>>();
                    if (takeoffObjects != null)
                    {
                        // Null entries in the reply are skipped before conversion.
                        foreach (TakeoffObjectItem takeoffObjectItem in takeoffObjects.Where(x => x != null))
                        {
                            takeoffObjectCollection.Add(ParseNWItemToETkoItem(takeoffObjectItem));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex);
                }
                finally
                {
                    CloseWindow();
                }
            }
            return takeoffObjectCollection;
        }

        /// <summary>
        /// Reads properties until the stream ends. The ProjectId property restores projectId
        /// through IsProjectExisting, other properties are skipped, and any read error is
        /// swallowed.
        /// </summary>
        public override void StreamIn(RStrmIn reader)
        {
            lock (KeywordArray)
            {
                try
                {
                    while (reader.MoveNext())
                    {
                        if (reader.GetPropertyId(KeywordArray) == (int)renlaVioProjectProperty.ProjectId)
                        {
                            IsProjectExisting(reader.ReadString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    //ignored
                }
            }
        }

        /// <summary>
        /// Writes the ProjectId under its keyword name only when a project is set, so an empty
        /// projectId produces no entry.
        /// </summary>
        public override void StreamOut(RStrmOut writer)
        {
            lock (KeywordArray)
            {
                try
                {
                    foreach (RKwd rwd in KeywordArray)
                    {
                        if (rwd.Id == (int)renlaVioProjectProperty.ProjectId && !string.IsNullOrEmpty(projectId))
                        {
                            writer.WriteString(rwd.Name, projectId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    //ignored
                }
            }
        }

        /// <summary>
        /// Acts only when absolute is 0; any other value sends nothing. The count is reduced to a
        /// used/unused flag, for example 3 becomes used and 0 becomes unused.
        /// </summary>
        public override void UpdateUsedTakeOffObjectCount(string tkoId, short count, short absolute)
        {
            try
            {
                if (absolute == 0)
                {
                    if (OpenWindow())
                    {
                        bool isUsed = IsTkoObjectUsed(count);
                        QueryInfo queryInfo = new QueryInfo(projectId, tkoId, isUsed);
                        reciverWindow.SetSerialData(queryInfo);
                        reciverWindow.SendMessage(TakeoffMethod.UpdateUsedTakeOffObjectCount);
                    }
                }

            }
            catch (Exception ex)
            {
                ShowMessage(ex);
            }
            finally
            {
                CloseWindow();
            }
        }

        #region Backup Methods

        /// <summary>
        /// Copies the project file to path and then waits until the copy can be opened exclusively
        /// and is non-empty. Any failure is re-raised as a new Exception carrying only the message.
        /// </summary>
        public override void ExportProject(
            TakeoffBackupConfig takeoffBackupConfig, string path)
        {
            string exceptionMessage = string.Empty;
            try
            {
                // This checks the destination path, not the source file, for the .nwf extension.
                if (Path.GetExtension(path).ToLower() == ".nwf")
                {
                    throw new Exception("Cannot backup .NWF files");
                }
                if (!File.Exists(takeoffBackupConfig.ProjectId))
                {
                    throw new Exception(
                        "Cannot find the file " + takeoffBackupConfig.ProjectId + ". The file is moved or deleted.");
                }
                // File.Copy without overwrite throws if path already exists, and that error
                // surfaces through the re-raised message.
                File.Copy(takeoffBackupConfig.ProjectId, path);
                Func<bool> act = delegate()
                    {
                        try
                        {
                            // FileShare.None makes the open fail while another handle is still
                            // using the file, which keeps the loop below spinning.
                            using (FileStream File = System.IO.File.Open(
                                path,
                                System.IO.FileMode.Open,
                                System.IO.FileAccess.Read, System.IO.FileShare.None))
                            {
                                return File.Length > 0;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        return false;
                    };
                while (!act()) ;
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                throw new Exception(exceptionMessage);
            }
        }

        /// <summary>
        /// An empty extension means backups keep the project file's own format.
        /// </summary>
        public override string GetProjectBackupFileExtension()
        {
            return string.Empty;
        }

        /// <summary>
        /// Places the imported file next to the first known project, or in My Documents when none
        /// is known. For example, known "D:\Jobs\A.nwd" and ProjectName "Tower" give
        /// "D:\Jobs\Tower.nwd", which then becomes the current project. The measurement id map is
        /// returned empty.
        /// </summary>
        public override TkoProjectImportResult ImportProject(string tkoFilePath, TakeoffBackupConfig takeoffBackupConfig)
        {
            TkoProjectImportResult importResult = new TkoProjectImportResult();
            importResult.NewMeasurementIdCollection = new Dictionary<string, string>();
            importResult.ProjectName = takeoffBackupConfig.ProjectName;
            TakeoffProject knownProject = GetAllProjects().FirstOrDefault();
            string projectDir = knownProject != null ? Path.GetDirectoryName(knownProject.Id) : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            importResult.ProjectId =
                Path.Combine(projectDir, takeoffBackupConfig.ProjectName + ".nwd");
            // Throws if a file with that name already exists, because the copy does not overwrite.
            File.Copy(tkoFilePath, importResult.ProjectId);
            projectId = importResult.ProjectId;
            return importResult;
        }

        /// <summary>
        /// Asks the application to load the given project. No reply is read, and projectId is not
        /// changed here.
        /// </summary>
        public override void LoadTkoProject(string tkoProjectId)
        {
            lock (KeywordArray)
            {
                try
                {
                    if (OpenWindow())
                    {
                        reciverWindow.SetSerialData(tkoProjectId);
                        reciverWindow.SendMessage(TakeoffMethod.LoadTkoProject);
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex);
                }
                finally
                {
                    CloseWindow();
                }
            }
        }

        #endregion Backup Methods

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Sends the file name and returns the application's reply. If an error is not rethrown,
        /// the initial true is returned.
        /// </summary>
        private bool SaveChanges(string fileName)
        {
            bool result = true;
            lock (KeywordArray)
            {
                try
                {
                    OpenWindow();
                    reciverWindow.SetSerialData(fileName);
                    reciverWindow.SendMessage(TakeoffMethod.SaveChanges);
                    result = reciverWindow.GetSerialData<bool>();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex);
                }
                finally
                {
                    CloseWindow();
                }
            }
            return result;
        }

        /// <summary>
        /// The window is shown and immediately hidden, so it exists without staying visible. It
        /// then ensures that Navisworks is running, which either returns true or throws.
        /// </summary>
        private bool OpenWindow()
        {
            reciverWindow = new ReciverWindow();
            reciverWindow.Show();
            reciverWindow.Hide();
            return OpenNavisworksApplication();
        }

        /// <summary>
        /// Safe to call from finally blocks even when OpenWindow failed before assigning, because
        /// of the null check.
        /// </summary>
        private void CloseWindow()
        {
            if (reciverWindow != null)
            {
                reciverWindow.Close();
            }
        }

        /// <summary>
        /// Copies every variable, including DisplayString and Index, into domain objects and marks
        /// the result valid. A null item maps to null.
        /// </summary>
        private TakeoffObject ParseNWItemToETkoItem(TakeoffObjectItem takeoffItem)
        {
            if (takeoffItem == null)
            {
                return null;
            }
            List<TakeoffVariable> takeoffVariableCollection = new List<TakeoffVariable>();
            foreach (var tkoVar in takeoffItem.TakeoffVariableCollection)
            {
                takeoffVariableCollection.Add(new TakeoffVariable(tkoVar.Name, tkoVar.Quantity, tkoVar.Description, tkoVar.UnitOfMeasure) { DisplayString = tkoVar.DisplayString, Index = tkoVar.Index });
            }

            TakeoffObject takeoffObject =
                new TakeoffObject(takeoffItem.Id, takeoffItem.ProjectId, takeoffItem.ProjectName,
                    takeoffItem.TypeId, takeoffItem.Description)
                {
                    TakeoffVariableCollection = takeoffVariableCollection,
                    IsValid = true,
                };
            return takeoffObject;
        }

        /// <summary>
        /// Lazy iterator: the registry is read only while the caller enumerates. Each value under
        /// the recent-file keys whose text passes IsSavedFileFormat becomes a project whose Id
        /// drops the first two characters and whose Name is the file name.
        /// </summary>
        private IEnumerable<TakeoffProject> GetRegistryProjects()
        {
            foreach (string registryKeyName in renlaVio.Shared.Utils.AppConstants.RecentFilesNWx64)
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(registryKeyName))
                {
                    if (rk != null)
                    {
                        foreach (string valueName in rk.GetValueNames())
                        {
                            string fileName = rk.GetValue(valueName).ToString();
                            if (FilePathHelper.IsSavedFileFormat(fileName))
                            {
                                yield return new TakeoffProject()
                                {
                                    Id = fileName.Substring(2),
                                    Name = System.IO.Path.GetFileName(fileName)
                                };
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts Navisworks when no process is found or no sender window exists, then blocks in
        /// WaitNavisworksLoading. The method always returns true.
        /// </summary>
        private bool OpenNavisworksApplication()
        {
            lock (KeywordArray)
            {
                if (GetNavisworksApp() == null || !ReciverWindow.IsSenderExist())
                {
                    Process process = new Process
                    {
                        StartInfo =
                        {
                            FileName = Path.Combine(FilePathHelper.NavisworksLocationPath, AppConstants.NavisworksApplication)
                        }
                    };
                    process.Start();
                    ReciverWindow.WaitNavisworksLoading();
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the single matching process or null. Finding more than one instance raises a
        /// plain Exception with the multiple-instances message, which is not caught here.
        /// </summary>
        private Process GetNavisworksApp()
        {
            try
            {
                IEnumerable<Process> processes = AppConstants.NavisworksProcessesNames.SelectMany(x => Process.GetProcessesByName(x));

                if (processes.Count() > 1)
                {
                    throw new Exception(AppConstants.ExceptionMultipleInstancesMsg);
                }
                return processes.SingleOrDefault();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// A minimized window is restored first, because focus alone would leave it minimized. It
        /// is restored maximized when the placement flags say it was maximized before minimizing,
        /// otherwise to its normal size.
        /// </summary>
        private void SetForegroun(IntPtr hWnd)
        {
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
            // Win32 requires length to be set before GetWindowPlacement fills the structure.
            placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));

            NativeMethod.GetWindowPlacement(hWnd, ref placement);
            if (placement.showCmd == AppConstants.SW_SHOWMINIMIZED || placement.showCmd == AppConstants.SW_MINIMIZE)
            {
                placement.showCmd = placement.flags == AppConstants.WPF_RESTORETOMAXIMIZED
                    ? AppConstants.SW_SHOWMAXIMIZED
                    : AppConstants.SW_RESTORE;
                NativeMethod.SetWindowPlacement(hWnd, ref placement);
            }
            NativeMethod.SetForegroundWindow(hWnd);
        }

        /// <summary>
        /// Starts from the Error entry of the message map, or uses an ExceptionMsgInfo attached to
        /// ex.Data. That info decides whether a message box appears and whether the exception is
        /// rethrown. When it is rethrown, the caller's finally still closes the window before the
        /// exception propagates.
        /// </summary>
        private void ShowMessage(Exception ex)
        {
            ExceptionMsgInfo exceptionMsgInfo = AppConstants.ExceptionMsgsMap[System.Windows.Forms.MessageBoxIcon.Error];
            if (ex.Data.Contains(AppConstants.ExceptionMsgKey)
                && ex.Data[AppConstants.ExceptionMsgKey] is ExceptionMsgInfo)
            {
                exceptionMsgInfo = ex.Data[AppConstants.ExceptionMsgKey] as ExceptionMsgInfo;
            }

            if (exceptionMsgInfo.IsDisplayMsg)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.Message,
                    exceptionMsgInfo.Header,
                    exceptionMsgInfo.ButtonsType,
                    exceptionMsgInfo.IconType);
            }

            if (exceptionMsgInfo.IsTransferException)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts of 1 or more mean used; 0 and any negative value mean unused.
        /// </summary>
        private bool IsTkoObjectUsed(short count)
        {
            if (count == 0)
            {
                return false;
            }
            else if (count >= 1)
            {
                return true;
            }
            return false;
        }

        #endregion Private methods
    }
}
