/*
 * Runs the bridge lifecycle for the shell. The constructor builds the menu commands, hands them to
 * the shell service and subscribes to message-bus and license events. The handlers then create,
 * open, edit, close, back up, copy, restore and merge bridges. Most paths end in LoadBridge, which
 * checks that the takeoff and estimating engines are active, loads the estimate, publishes the
 * bridge into the shared BridgeContext singleton and reapplies saved view settings. CloseBridge
 * reverses this and may run an auto-backup. Project backup and restore move per-bridge takeoff,
 * estimate, catalog and bridge files through a temporary folder and a zip archive. The shell
 * service's IsProjectLoaded, IsBusy and IsMainWindowEnabled flags carry state between these steps.
 */
using renlaVio.Bridge.Application.Commands;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.TakeoffInterface;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MessageBox = System.Windows.MessageBox;
using Resources = renlaVio.Bridge.Common.Properties.Resources;

namespace renlaVio.Bridge.Application.Controllers
{
    /// <summary>
    /// The Shared creation policy makes the MEF container hand out one instance. The commands
    /// assigned to the shell service, and the message-bus and license registrations made in the
    /// constructor, therefore exist once.
    /// </summary>
    [Export(typeof(BridgeController))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class BridgeController :
#pragma warning restore CS0618 // Type or member is obsolete
        Controller
    {
        /// <summary>
        /// Shell state holder. Several CanExecute predicates read its IsProjectLoaded and IsBusy
        /// flags, and most flows toggle IsMainWindowEnabled on it.
        /// </summary>
        private readonly IShellService _shellService;
        /// <summary>
        /// Used only by the estimating-system drill-down. It registers the review view model's
        /// drill-down command while that view is open and unregisters it when the view asks to
        /// close.
        /// </summary>
        private readonly SharedCommandsProxy _commandProxy; 
        #region #private Variables

        /// <summary>
        /// Persistence gateway for bridges, assignments, assignment history, catalogs and
        /// preferences. Backup and restore read from it and write through it.
        /// </summary>
        private readonly IBridgeDataService _bridgeDataService;
        /// <summary>
        /// Supplies the temporary directory used by project backup and restore, and the user's
        /// backup and assignment preferences.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;
        private readonly DelegateCommand _newCommand;
        private readonly DelegateCommand _openCommand;
        private readonly DelegateCommand _editCommand;
        private readonly DelegateCommand _closeProjectCommand;
        private readonly DelegateCommand _backupBridgeCommand;
        private readonly DelegateCommand _restoreBridgeCommand;
        private readonly DelegateCommand _backupProjectCommand;
        private readonly DelegateCommand _copyProjectCommand;
        private readonly DelegateCommand _restoreProjectCommand;
        /// <summary>
        /// Shows the save and open dialogs that choose .bexp and .betzip files. An invalid result
        /// ends the calling flow without any message.
        /// </summary>
        private readonly IFileDialogService _fileDialogService;
        /// <summary>
        /// Shows modal dialogs with a callback. Several flows read the view's DialogResult after
        /// ShowDialog returns, so they rely on the call blocking until the dialog closes.
        /// </summary>
        private readonly IModalDialogService _dialogService;
        private readonly IMessageService _messageService;
        /// <summary>
        /// String-keyed publish/subscribe channel. This controller listens for user-change and edit
        /// requests and announces load, close, update and delete events.
        /// </summary>
        private readonly IMessageBusService _messageBusService;
        private readonly DelegateCommand _openRecentBridgeCommand;
        private readonly DelegateCommand _removeRecentBridgeCommand;
        private readonly ILogger _logger;
        /// <summary>
        /// Keeps the list of recently opened bridges. Successful loads add an entry, and stale
        /// entries are removed on request.
        /// </summary>
        private readonly IRecentBridgeHistoryController _recentBridgeHistoryController;
        /// <summary>
        /// Its CanManageBridge flag gates the New and Edit commands. A LicenseContextChanged event
        /// re-evaluates them.
        /// </summary>
        private readonly SbLicenseManager _licenseManager;
        /// <summary>
        /// Holds cached resource, assignment-history and takeoff collections. CloseBridge clears
        /// all three before closing the bridge context.
        /// </summary>
        private readonly IEstimateCacheService _estimateCacheService;
        /// <summary>
        /// Gates external drill-down requests. Both external load paths disable requests while
        /// running and enable them again when done.
        /// </summary>
        private readonly IApplicationContext _applicationContext;
        /// <summary>
        /// Unlike the other commands it is typed as ICommand. It is not included in RefreshCommands
        /// or OnLicenseContextChanged.
        /// </summary>
        private ICommand _closeBridgeAndOpenEstimateCommand;
        #endregion

        #region #ctor
        /// <summary>
        /// MEF supplies only the three parameters. Every other dependency is pulled from the
        /// service locator, so those services must be registered before this controller is
        /// composed.
        /// </summary>
        [ImportingConstructor]
        // ReSharper disable once TooManyDependencies
        public BridgeController(IShellService shellService, IFileDialogService fileDialogService, SharedCommandsProxy commandProxy)
        {
            this._shellService = shellService;
            _commandProxy = commandProxy;
            _applicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _logger = ServiceLocatorHelper.Instance.Logger;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _fileDialogService = fileDialogService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            _dialogService = ServiceLocatorHelper.Instance.ModalDialogService;
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            _recentBridgeHistoryController = ServiceLocator.Current.GetInstance<IRecentBridgeHistoryController>();
            _estimateCacheService = ServiceLocatorHelper.Instance.EstimateCacheService;
            // Each CanExecute predicate is re-evaluated by WPF on demand. Predicates that read
            // license or shell state stay current only because RefreshCommands and
            // OnLicenseContextChanged raise CanExecuteChanged.
            _newCommand = new DelegateCommand(AddNew, () => _licenseManager.CanManageBridge);
            _openCommand = new DelegateCommand(this.OpenProject);
            // Edit needs a license that allows bridge management, a loaded bridge and an idle
            // shell. Edit reads BridgeContext.Instance.Bridge directly.
            _editCommand = new DelegateCommand(Edit, () => _licenseManager.CanManageBridge && _shellService.IsProjectLoaded && !_shellService.IsBusy);
            _closeProjectCommand = new DelegateCommand(() => this.CloseBridge(), () => _shellService.IsProjectLoaded && !_shellService.IsBusy);
            // The && chain short-circuits after IsProjectLoaded, so the estimate context of
            // BridgeContext.Instance.Bridge is reached only while a bridge is loaded.
            _closeBridgeAndOpenEstimateCommand = new DelegateCommand(() => this.CloseBridgeAndOpenEstimate(), () => _shellService.IsProjectLoaded && BridgeContext.Instance.Bridge.Estimate.EstimateContext.CanSupportSageParallelRun() && !_shellService.IsBusy);
            _backupBridgeCommand = new DelegateCommand(ExportBridge, () => _shellService.IsProjectLoaded && !_shellService.IsBusy);
            _restoreBridgeCommand = new DelegateCommand(RestoreBridge);
            // The async lambda becomes a plain Action. Execute returns when ExportProject first
            // awaits, and the rest continues on the UI context.
            _backupProjectCommand = new DelegateCommand(async () => await ExportProject(), () => _shellService.IsProjectLoaded && !_shellService.IsBusy);
            _copyProjectCommand = new DelegateCommand(CopyProject, () => _shellService.IsProjectLoaded && !_shellService.IsBusy);
            // Calling the restore entry with its default empty file name makes it show an
            // open-file dialog first.
            _restoreProjectCommand = new DelegateCommand(() => RestoreProject());
            _openRecentBridgeCommand = new DelegateCommand(OpenRecentBridge);
            _removeRecentBridgeCommand = new DelegateCommand(RemoveRecentBridge);
            // Publishing the commands on the shell service is how the menus and ribbon reach them.
            // The controller itself exposes none of them.
            _shellService.NewCommand = _newCommand;
            _shellService.OpenCommand = _openCommand;
            _shellService.EditCommand = _editCommand;
            _shellService.CloseProjectCommand = _closeProjectCommand;
            _shellService.CloseBridgeAndOpenEstimateCommand = _closeBridgeAndOpenEstimateCommand;
            _shellService.BackupBridgeCommand = _backupBridgeCommand;
            _shellService.RestoreBridgeCommand = _restoreBridgeCommand;
            _shellService.BackupProjectCommand = _backupProjectCommand;
            _shellService.CopyProjectCommand = _copyProjectCommand;
            _shellService.RestoreProjectCommand = _restoreProjectCommand;
            _shellService.OpenRecentBridgeCommand = _openRecentBridgeCommand;
            _shellService.RemoveRecentBridgeCommand = _removeRecentBridgeCommand;
            // Handlers are keyed by message name, so any sender publishing CurrentUserChanged or
            // EditBridgeRequested triggers them. EditBridgeRequested calls Edit without the
            // command's guard.
            _messageBusService.RegisterToReceiveMessages("CurrentUserChanged", (sender, args) => OnCurrentUserChanged());
            _messageBusService.RegisterToReceiveMessages("EditBridgeRequested", (sender, args) => Edit());
            // New and Edit are the only commands whose predicates read the license manager, so a
            // license change refreshes just those two.
            _licenseManager.LicenseContextChanged += OnLicenseContextChanged;
        }

        
        #endregion
        #region MyRegoin
        /// <summary>
        /// Clears the current view, shows the manage-bridge dialog in add mode and, on OK, loads
        /// the saved bridge through LoadBridge. LoadBridge closes any other loaded bridge first.
        /// </summary>
        private void AddNew()
        {
            // A false result means the current view declined to close, for example over pending
            // changes. Nothing else happens then.
            if (!_shellService.CloseCurrentView(true))
            {
                return;
            }
            var viewModel = ServiceLocator.Current.GetInstance<ManageBridgeViewModel>();
            var view = viewModel.View as IManageBridgeView;
            viewModel.AddNew();
            // The callback runs after the dialog closes. A null result (closed without a choice)
            // or false leaves the shell untouched.
            _dialogService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        var bridge = viewModel.Bridge;
                        //Notes: Initially tried to switch views, but as views gets information from BridgeContext, it was failing because
                        //BridgeContext loading was asynchronous. To Keep things simple, the bridge is reloaded on add.
                        LoadBridge(bridge);
                    }
                }
            });
        }

        /// <summary>
        /// Writes the loaded bridge to a .bexp file. An empty or null file name returns without
        /// writing. The auto-backup and manual backup flows both use this method.
        /// </summary>
        private void ExportBridge(string exportFileName, BridgeExportPreference preferenceData)
        {
            if (string.IsNullOrEmpty(exportFileName))
            {
                return;
            }
            //add assignment history catalog.
            var catalog = _bridgeDataService.GetAssignmentHistoryCatalog(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId);
            // This assigns onto the bridge held in BridgeContext, not onto a copy, so the catalog
            // stays attached to the loaded bridge after the export.
            BridgeContext.Instance.Bridge.AssignmentHistoryCatalog = catalog;
            ExportFileHelper.WriteBridge(exportFileName, BridgeContext.Instance.Bridge, preferenceData);
        }
        /// <summary>
        /// Manual bridge backup. It suggests the bridge name in a .bexp save dialog and writes the
        /// file on a worker thread while a wait indicator shows. Any exception is logged and its
        /// message shown. Being async void, it returns to the command at the first await.
        /// </summary>
        private async void ExportBridge()
        {
            // The starting folder is the bridge's own backup folder, then the user's backup
            // preference. If both are empty, the dialog falls back to its own default.
            var initialPath = BridgeContext.Instance.Bridge.BackupFolderPath;
            if (string.IsNullOrEmpty(initialPath))
            {
                initialPath = _bridgeSettings?.User?.BackupPreference?.BackupFolderPath;
            }
            var result = _fileDialogService.ShowSaveFileDialog(new FileType(Resources.BridgeLabel, ".bexp"), BridgeContext.Instance.Bridge.Name, initialPath);
            if (!result.IsValid)
            {
                return;
            }
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            try
            {
                progressManager.BeginWaiting(true, false, "Backing up Bridge . . . ", 1000, "Stop");
                // Task.Run keeps the UI responsive. The lambda reads BridgeContext.Instance.Bridge
                // on the worker thread, so it uses whatever bridge is loaded when it runs.
                await Task.Run(() =>
                {
                    BridgeExportPreference preferenceData = new BridgeExportPreference();
                    preferenceData.EstimateSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
                    // Marks the estimate as excluded, so this backup holds bridge data only. The
                    // estimate system id is still recorded.
                    preferenceData.IncludeEstimate = false; 
                    ExportBridge(result.FileName, preferenceData);
                });
                
                // EndWaiting appears in both the success path and the catch rather than in a
                // finally. Each exit from the try closes the indicator.
                progressManager.EndWaiting();                
            }
            catch (Exception e)
            {
                progressManager.EndWaiting();
                _logger.LogError(e);
                _messageService.ShowError(e.Message);
            }
        }
        /// <summary>
        /// Interactive project backup. It validates that every takeoff project and the estimate can
        /// be backed up and that no takeoff project is deleted. It then collects export options,
        /// asks for a .betzip target, closes the bridge and runs the archive export, reporting
        /// cancel, failure or success.
        /// </summary>
        private async Task ExportProject()
        {
            string error = string.Empty;
            // All stops at the first project that refuses, so error holds that project's out
            // message when it is shown.
            if (!BridgeContext.Instance.Bridge.TakeoffProjectCollection.All(a => a.TakeoffProjectContext.CanSupportBackup(a.TkoProjectId, out error)))
            {
                _messageService.ShowError(error);
                return;
            }

            // Stops at the first deleted takeoff project and reports only that one. Other deleted
            // projects are found on a later attempt.
            foreach (var bridgrenlaVioProject in BridgeContext.Instance.Bridge.TakeoffProjectCollection)
            {
                var isProjectDeleted = bridgrenlaVioProject.TakeoffProjectContext.IsProjectDeleted(bridgrenlaVioProject.TkoProjectId);
                if (isProjectDeleted)
                {
                    error = string.Format(
                        "The takeoff project {0} associated with the BRIDGE is deleted in {1}.",
                        bridgrenlaVioProject.TkoProjectName, bridgrenlaVioProject.TkoSystemName);
                    _messageService.ShowError(error);
                    return;
                }
            }

            // The estimate check runs after the takeoff checks, so an estimate problem shows only
            // once every takeoff project passes.
            if (!BridgeContext.Instance.Bridge.Estimate.EstimateContext.CanSupportBackup(out error))
            {
                _messageService.ShowError(error);
                return;
            }

            var viewModel = ServiceLocator.Current.GetInstance<ExportBridgeViewModel>();
            var view = viewModel.View as IExportBridgeView;
            // The callback is empty. The result is read after ShowDialog returns, which relies on
            // the dialog being modal.
            _dialogService.ShowDialog(view, viewModel, data => { });
            // Three ways out: the dialog closed without a result, it was cancelled, or the view
            // model's own validation fails.
            if (view.DialogResult == null || view.DialogResult == false || !viewModel.IsValid())
            {
                return;
            }

            var initialPath = BridgeContext.Instance.Bridge.BackupFolderPath;
            if (string.IsNullOrEmpty(initialPath))
            {
                initialPath = _bridgeSettings?.User?.BackupPreference?.BackupFolderPath;
            }
            // Produces "<ProjectName>.[yyyy.MM.dd] [HH.mm.ss]" from the current clock. For a
            // project named Tower, this is "Tower.[" + date + "] [" + time + "]". DateTime.Now is
            // read twice, once for the date part and once for the time part.
            var suggestedFileName = string.Format("{0}.", viewModel.ExportProjectData.ProjectName) +
                                    string.Format("{0} ", System.DateTime.Now.ToString("[yyyy.MM.dd]")) +
                                    string.Format("{0}", System.DateTime.Now.ToString("[HH.mm.ss]"));

            var result = _fileDialogService.ShowSaveFileDialog(new FileType(Resources.BridgeLabel, ".betzip"), suggestedFileName, initialPath);
            if (!result.IsValid)
            {
                return;
            }
            // Closes the open bridge, with the default auto-backup check, before export starts.
            // The return value is not checked. The export below reads every bridge fresh through
            // the data service and engine factories, not from BridgeContext.
            CloseBridge();
            var exportResult = await ExportProject(viewModel.ExportProjectData, result.FileName);
            // Cancellation is tested first because a cancelled export also leaves IsSuccess false.
            // Testing success first would report a cancel as an error.
            if (exportResult.IsCancelled)
            {
                _messageService.ShowWarning(null, "The BACKUP operation was cancelled.", "Warning");
            }
            else if (!exportResult.IsSuccess)
            {
                _messageService.ShowError(exportResult.Error);
            }
            else
            {
                _messageService.ShowInformation(null, "The project backup is saved successfully.");
            }
        }

        /// <summary>
        /// Builds one archive covering every bridge in exportData. It creates a temp folder, writes
        /// each bridge's takeoff, estimate, catalog and .bexp files into it, zips the folder and
        /// copies the zip to backupFileFullPath. The temp folder and temp zip are removed in
        /// finally. When no progress manager is passed, it creates one sized bridges × 5; otherwise
        /// it reports into the caller's. Cancellation returns early, sets IsCancelled and deletes
        /// any written backup.
        /// </summary>
        public async Task<ExportProjectResult> ExportProject(ExportProjectData exportData, string backupFileFullPath, IProgressManager progressManager = null, bool suppressProgressMessages = false)
        {
            var result = new ExportProjectResult();
            // ReSharper disable once ConvertToConstant.Local
            var tempArchiveName = string.Format("{0}{1}", Guid.NewGuid().ToString(), ".betzip");
            var tempFolderPath = Path.Combine(_bridgeSettings.GetTempDirectoryFolderPath(), Path.GetFileNameWithoutExtension(tempArchiveName));
            if (!Directory.Exists(tempFolderPath))
            {
                Directory.CreateDirectory(tempFolderPath);
            }
            var tempArchiveFullPath = Path.Combine(_bridgeSettings.GetTempDirectoryFolderPath(), tempArchiveName);
            bool isCancelRequested = false;
            bool isBackupFileWritten = false;

            try
            {
                // Records ownership of the progress manager. Only when this method created the
                // manager does it call BeginWaiting per bridge and EndWaiting after compression.
                bool closeProgressManager = false;
                if (progressManager == null)
                {
                    closeProgressManager = true;
                    progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
                    // Five steps per bridge: read, takeoff, estimate, catalog and bridge file.
                    // Three bridges give a maximum of 15, and each bridge advances the bar five
                    // times when messages are not suppressed.
                    progressManager.SetMaximumProgress(exportData.BridgeBackupProjectInfoCollection.Count * 5);
                    progressManager.ReportProgress(0);
                }

                // Starts from the manager's current value, so a caller-supplied manager keeps
                // counting from where the caller left it.
                var progressValue = progressManager.ProgressValue;
                // The handler only sets this call's flag. Work already running inside Task.Run is
                // not interrupted; the flag is checked after each step finishes.
                progressManager.OnCancelRequested += (s, e) => { isCancelRequested = true; };
                foreach (var bridgeSummary in exportData.BridgeBackupProjectInfoCollection)
                {
                    if (!suppressProgressMessages)
                    {
                        if (closeProgressManager)
                        {
                            progressManager.BeginWaiting(false, true, $"Reading Bridge '{bridgeSummary.Name}' . . . ", 1000, "Stop");
                        }
                        else
                        {
                            progressManager.ReportStatus($"Reading Bridge '{bridgeSummary.Name}' . . . ");
                        }
                    }
                    // The engines are chosen from the first takeoff project of each bridge, and
                    // only that project is backed up. An empty takeoff collection makes First
                    // throw, which the catch turns into result.Error.
                    var tkoContext = ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetTakeoffEngine(bridgeSummary.TakeoffProjectCollection.First().TkoSystemId);
                    var estimateContext = ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetEstimatingEngine(bridgeSummary.EstSystemId);

                    var bridge = _bridgeDataService.GetBridge(bridgeSummary.BridgeId, false);

                    if (!suppressProgressMessages)
                    {
                        progressManager.ReportProgress(++progressValue);
                    }
                    var takeoffBackupConfig = tkoContext.GetBackupConfiguration(bridgeSummary.TakeoffProjectCollection.First().TkoProjectId);
                    EstimateBackupConfig estimateBackupConfig = estimateContext.GetBackupConfiguration(bridgeSummary.EstProjectId);
                    // Invalid file-name characters are removed, because bridge, estimate, takeoff and
                    // catalog names become file names in the archive.
                    var tkoFileName = string.Concat(takeoffBackupConfig.FileName.Split(Path.GetInvalidFileNameChars()));
                    var estFileName = string.Concat(estimateBackupConfig.FileName.Split(Path.GetInvalidFileNameChars()));
                    // For example, a bridge named "North/South" gives "North/South.bexp".
                    // Splitting on the invalid '/' and concatenating yields "NorthSouth.bexp".
                    var bridgeFileName = string.Concat(string.Format("{0}.bexp", bridge.Name).Split(Path.GetInvalidFileNameChars()));
                    var assignmentHistoryCatalog = _bridgeDataService.GetAssignmentHistoryCatalog(bridge.AssignmentHistoryCatalogId);
                    // The catalog file uses the .bpx extension, and its name is cleaned the same
                    // way as the bridge file name.
                    var catalogFileName = string.Concat(string.Format("{0}{1}", assignmentHistoryCatalog.Name, ".bpx").Split(Path.GetInvalidFileNameChars()));
                    var estimateBackupFullPath = Path.Combine(tempFolderPath, estFileName);
                    var bridgeBackupFullPath = Path.Combine(tempFolderPath, bridgeFileName);
                    var tkoBackupFullPath = Path.Combine(tempFolderPath, tkoFileName);
                    string projectName = exportData.ProjectName;
                    string notes = exportData.Notes;
                    // The file names written here are the ones restore later matches,
                    // case-insensitively, against the extracted archive entries to find each
                    // bridge's companion files.
                    var exportProjectPreference = new BridgeExportPreference()
                    {
                        ProjectName = projectName,
                        EstimateFileName = estFileName,
                        BridgeFileName = bridgeFileName,
                        TkoFileName = tkoFileName,
                        Notes = notes,
                        AssignmentHistoryCatalogFileName = catalogFileName,
                        TakeoffSystemId = bridge.TakeoffProjectCollection.First().TkoSystemId,
                        EstimateSystemId = bridge.Estimate.EstSystemId,
                        EstimateBackupConfig = estimateBackupConfig,
                        TakeoffBackupConfig = takeoffBackupConfig,
                        IncludeEstimate = true,
                        IncludeTkoProject = true
                    };

                    // Bridges that share a takeoff project produce the same file name. The second
                    // bridge skips the export and reuses the file already in the temp folder,
                    // though the progress bar still advances.
                    if (!File.Exists(tkoBackupFullPath))
                    {
                        if (!suppressProgressMessages)
                        {
                            progressManager.ReportStatus($"Backing up Takeoff project '{takeoffBackupConfig.ProjectName}' . . . ");
                        }
                        //backup the tko project
                        await Task.Run(() =>
                        {
                            tkoContext.ExportProject(takeoffBackupConfig, tkoBackupFullPath);
                        });

                        if (isCancelRequested)
                        {
                            // An early return still passes through finally, which deletes the temp
                            // files, ends waiting and marks the result as cancelled.
                            return result;
                        }
                    }

                    if (!suppressProgressMessages)
                    {
                        progressManager.ReportProgress(++progressValue);
                    }

                    // The same file-name reuse applies to estimates shared by several bridges.
                    if (!File.Exists(estimateBackupFullPath))
                    {
                        if (!suppressProgressMessages)
                        {
                            progressManager.ReportStatus($"Backing up Estimate '{estimateBackupConfig.EstimateName}' . . . ");
                        }
                        //backup the est project
                        await Task.Run(() =>
                        {
                            estimateContext.ExportEstimate(estimateBackupFullPath, bridgeSummary.EstProjectId);
                        });
                        if (isCancelRequested)
                        {
                            return result;
                        }
                    }
                    if (!suppressProgressMessages)
                    {
                        progressManager.ReportProgress(++progressValue);
                    }

                    //backup catalog
                    var catalogBackupFullPath = Path.Combine(tempFolderPath, catalogFileName);
                    // The catalog is attached to the bridge object so that the WriteProject call
                    // further down writes the bridge together with its catalog.
                    var catalog = _bridgeDataService.GetAssignmentHistoryCatalog(bridge.AssignmentHistoryCatalogId);
                    bridge.AssignmentHistoryCatalog = catalog;
                    
                    // A catalog shared by several bridges is written once. Its records are fetched
                    // and serialized only when its .bpx file is not yet in the temp folder.
                    if (!File.Exists(catalogBackupFullPath))
                    {
                        if (!suppressProgressMessages)
                        { 
                            // Two status calls run back to back, and the second, which names the
                            // catalog, replaces the first on screen.
                            progressManager.ReportStatus("Backing up Catalog . . . ");
                        }

                        if (!suppressProgressMessages)
                        {
                            progressManager.ReportStatus($"Backing up Catalog '{catalog.Name}' . . . ");
                        }
                        
                        if (isCancelRequested)
                        {
                            return result;
                        }
                        
                        // Loading every history record of the catalog can be large, so it runs on
                        // a worker thread. Cancellation is checked before and after.
                        var records = await Task.Run(() => _bridgeDataService.GetAllAssignmentHistoryRecords(catalog.Id));
                        if (isCancelRequested)
                        {
                            return result;
                        }
                        
                        await Task.Run(() =>
                        {
                            ExportFileHelper.WriteAssignmentHistory(catalogBackupFullPath, catalog, records);
                        });
                        if (isCancelRequested)
                        {
                            return result;
                        }
                    }

                    if (!suppressProgressMessages)
                    {
                        progressManager.ReportProgress(++progressValue);
                        //now backup the bridge settings data
                        progressManager.ReportStatus($"Backing up Bridge '{bridgeSummary.Name}' . . . ");
                    }

                    // The bridge file is written on the calling thread, once per bridge, after its
                    // takeoff, estimate and catalog files.
                    ExportFileHelper.WriteProject(bridgeBackupFullPath, bridge, exportProjectPreference);
                    if (isCancelRequested)
                    {
                        return result;
                    }

                    if (!suppressProgressMessages)
                    {
                        progressManager.ReportProgress(++progressValue);
                    }

                }
                if (!suppressProgressMessages)
                {
                    progressManager.ReportStatus("Compressing the files . . . ");
                }
                // Passing false for includeBaseDirectory puts the files at the archive root. The
                // restore side lists only the top level of its extraction folder.
                ZipFile.CreateFromDirectory(tempFolderPath, tempArchiveFullPath, CompressionLevel.Fastest, false);
                // Set before the copy. On cancel, finally deletes the destination only when this
                // flag is set and the file exists, so a pre-existing file at that path is never
                // removed when cancelling earlier.
                isBackupFileWritten = true;
                // Overwrites any file already at the chosen destination.
                File.Copy(tempArchiveFullPath, backupFileFullPath, true);
                // Blocks until the copied file can be opened exclusively and is non-empty, so the
                // method does not return while the copy is still locked.
                WaitForFileAccess(backupFileFullPath);
                if (closeProgressManager)
                {
                    progressManager.EndWaiting();
                }
                // A cancel that arrives during compression or copying still returns before
                // IsSuccess is set. Finally then deletes the copied backup.
                if (isCancelRequested)
                {
                    return result;
                }
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                // The catch ends waiting even when the progress manager came from the caller, so
                // the caller's indicator closes on any failure.
                progressManager.EndWaiting();
                _logger.LogError(ex);
                result.Error = ex.Message;
                return result;
            }
            finally
            {
                // The temp zip is waited on before deletion so that a handle still held from the
                // copy does not make File.Delete fail.
                if (File.Exists(tempArchiveFullPath))
                {
                    WaitForFileAccess(tempArchiveFullPath);
                    File.Delete(tempArchiveFullPath);
                }

                if (Directory.Exists(tempFolderPath))
                {
                    // Deletes the whole temp folder recursively, whether the export succeeded,
                    // failed or was cancelled.
                    Directory.Delete(tempFolderPath, true);
                }

                if (isCancelRequested)
                {
                    result.IsCancelled = true;
                    progressManager.EndWaiting();
                    //Remove outfile here
                    if (isBackupFileWritten && File.Exists(backupFileFullPath))
                    {
                        File.Delete(backupFileFullPath);
                    }
                }
            }
        }

        /// <summary>
        /// Polls in a tight loop with no delay. It returns only when the file opens for reading
        /// with FileShare.None and has a length above zero. Any exception, such as a sharing
        /// violation, counts as not ready, so an empty or permanently locked file keeps it looping.
        /// </summary>
        private static void WaitForFileAccess(string filename)
        {
            Func<bool> isReady = () =>
            {
                try
                {
                    using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        return stream.Length > 0;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            };

            while (!isReady());
        }

        /// <summary>
        /// Creates a new bridge pre-filled with the given takeoff project, for external requests
        /// from a takeoff application. Unlike AddNew it does not close the current view first. On
        /// cancel or no result it re-enables the main window; on OK, LoadBridge's finally does so.
        /// </summary>
        private void LinkTkoProjectToNewBridge(BridgrenlaVioProject bridgrenlaVioProject)
        {
            var viewModel = ServiceLocator.Current.GetInstance<ManageBridgeViewModel>();
            var view = viewModel.View as IManageBridgeView;
            viewModel.AddNew(bridgrenlaVioProject);
            _dialogService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        var bridge = viewModel.Bridge;
                        //Notes: Initially tried to switch views, but as views gets information from BridgeContext, it was failing because
                        //BridgeContext loading was asynchronous. To Keep things simple, the bridge is reloaded on add.
                        LoadBridge(bridge);
                    }
                    else
                    {
                        _shellService.IsMainWindowEnabled = true;
                    }
                }
                else
                {
                    _shellService.IsMainWindowEnabled = true;
                }
            });
        }

        #endregion

        /// <summary>
        /// Runs after a successful load. It re-evaluates the project-dependent commands, then
        /// broadcasts BridgeLoaded so other views can read the new BridgeContext.
        /// </summary>
        private void OnBridgeLoaded()
        {
            RefreshCommands();

            _messageBusService.SendMessage("BridgeLoaded", new NotificationEventArgs());
        }

        /// <summary>
        /// When the user changes, reloads per-user settings into BridgeContext and pushes the
        /// assignment view settings to the shell. This runs only if a bridge is loaded and no
        /// assignment is in progress; otherwise the change is not applied here.
        /// </summary>
        private void OnCurrentUserChanged()
        {
            if (_shellService.IsProjectLoaded 
                && _shellService.IsAssignmentInProgress == false)
            {
                BridgeContext.Instance.ReloadSettings();
                var assignmentViewSetting = BridgeContext.Instance.AssignmentViewSetting;
                _shellService.ReviewItemDisplayHierarchy = assignmentViewSetting.ReviewItemDisplayHierarchy;
                // The manual-mode resource type comes from the user's preferences. The other
                // values come from the bridge context's assignment view settings.
                _shellService.ResourceTypeInManualMode = _bridgeSettings.User.AssignmentPreference.ResourceTypeInManualMode;
                _shellService.ResourceTypeInCustomMode = assignmentViewSetting.ResourceTypeInMixedMode;
                _shellService.SelectedAssignmentListingViewOption = assignmentViewSetting.SelectedAssignmentListingViewOption;
                _shellService.AssignmentViewOperationMode = assignmentViewSetting.AssignmentViewOperationMode;
                _shellService.RootAssignmentViewOperationMode = assignmentViewSetting.RootAssignmentViewOperationMode;
            }
        }

        /// <summary>
        /// The license context affects only the CanManageBridge check, which New and Edit use.
        /// </summary>
        private void OnLicenseContextChanged(object sender, EventArgs e)
        {
            _newCommand.RaiseCanExecuteChanged();
            _editCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Raises CanExecuteChanged for the project-dependent commands so bound buttons refresh
        /// after load or close. New, Open, the recent-bridge commands and the
        /// close-and-open-estimate command are not raised here.
        /// </summary>
        private void RefreshCommands()
        {
            if (this._editCommand != null)
            {
                this._editCommand.RaiseCanExecuteChanged();
            }

            if (this._backupBridgeCommand != null)
            {
                this._backupBridgeCommand.RaiseCanExecuteChanged();
            }

            if (this._restoreBridgeCommand != null)
            {
                this._restoreBridgeCommand.RaiseCanExecuteChanged();
            }

            if (this._backupProjectCommand != null)
            {
                this._backupProjectCommand.RaiseCanExecuteChanged();
            }

            if (this._copyProjectCommand != null)
            {
                this._copyProjectCommand.RaiseCanExecuteChanged();
            }

            if (this._restoreProjectCommand != null)
            {
                this._restoreProjectCommand.RaiseCanExecuteChanged();
            }

            if (this._closeProjectCommand != null)
            {
                this._closeProjectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Called when a close leaves the bridge loaded, so the assignment view's operation mode
        /// handlers run again for the current mode.
        /// </summary>
        private void RestoreOperationMode()
        {
            //Notes: Need to build binding chain so that SetAssignmentViewOperationMode is called to handle
            //combined mode change event. Valid Review mode cannot be covered just by calling SetRootAssignmentOperationMode 
            _shellService.AssignmentViewOperationMode = _shellService.AssignmentViewOperationMode;
        }

        /// <summary>
        /// Closes the loaded bridge. It returns true when nothing was loaded, when the close
        /// completed, or when a DbException ended it. It returns false when the view declined to
        /// close or another exception occurred. checkForAutoBackup controls the auto-backup,
        /// ignoreUnsavedChanges is passed to the view close, and openEstimateAtSource is passed to
        /// the context close.
        /// </summary>
        public bool CloseBridge(bool checkForAutoBackup = true, bool ignoreUnsavedChanges = false, bool openEstimateAtSource = false)
        {
            bool result = true;
            bool projectUnLoaded = false;
            // The manager is fetched even when nothing is loaded. showProgressDialog ensures
            // EndWaiting runs only if a close was attempted.
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            bool showProgressDialog = false;
            try
            {
                if (_shellService.IsProjectLoaded)
                {
                    showProgressDialog = true;
                    // The main window is disabled for the whole close. finally enables it again on
                    // every exit, including exceptions.
                    _shellService.IsMainWindowEnabled = false;
                    if (_shellService.CloseCurrentView(false, ignoreUnsavedChanges, true))
                    {
                        progressManager.BeginWaiting(true, false, $"Closing bridge '{BridgeContext.Instance.Bridge.Name}' . . .", 1000, "Stop");
                        // Saves the current view choices back to the bridge's settings but forces
                        // manual assignment and the manual root mode. The next load of this bridge
                        // therefore starts in manual mode.
                        BridgeContext.Instance.AssignmentViewSetting.ResourceTypeInMixedMode = _shellService.ResourceTypeInCustomMode;
                        BridgeContext.Instance.AssignmentViewSetting.AssignmentViewOperationMode = AssignmentViewOperationMode.ManualAssignment;
                        BridgeContext.Instance.AssignmentViewSetting.ReviewItemDisplayHierarchy = _shellService.ReviewItemDisplayHierarchy;
                        BridgeContext.Instance.AssignmentViewSetting.SelectedAssignmentListingViewOption = _shellService.SelectedAssignmentListingViewOption;
                        BridgeContext.Instance.AssignmentViewSetting.RootAssignmentViewOperationMode = RootAssignmentViewOperationMode.Manual;
                        // The three caches hold data for the bridge being closed. They are cleared
                        // before the context closes, so the next bridge cannot see stale entries.
                        _estimateCacheService.ClearResourceCollectionCache();
                        _estimateCacheService.ClearAssignmentHistoryCache();
                        _estimateCacheService.ClearTkoCollectionCache();
                        var error = string.Empty;
                        // Status messages from the close are forwarded only after a 3-second
                        // delay, and only if the close has not finished by then. projectUnLoaded,
                        // set in finally, suppresses messages that arrive late, so quick closes
                        // show no intermediate text.
                        BridgeContext.Instance.Close(a =>
                        {
                            Task.Delay(3000).ContinueWith(t =>
                            {
                                if (!projectUnLoaded)
                                {
                                    progressManager.ReportStatus(a);
                                }
                            });
                        }, openEstimateAtSource, out error);
                        // A close error is shown, but the rest of the teardown continues and the
                        // bridge is still treated as closed.
                        if (!string.IsNullOrEmpty(error))
                        {
                            _messageService.ShowError(error);
                        }

                        try
                        {
                            // Auto-backup reads BridgeContext.Instance.Bridge, so it must run
                            // before Bridge is set to null below. Its failures are shown but do
                            // not stop the close.
                            ExecuteAutoBackup(checkForAutoBackup);
                        }
                        catch (Exception backupException)
                        {
                            _logger.LogError(backupException);
                            _messageService.ShowError(backupException.Message);
                        }
                        // IsProjectLoaded is cleared before RefreshCommands so the predicates
                        // re-evaluate against the closed state. BridgeClosed is sent only after
                        // BridgeContext.Bridge is null.
                        _shellService.IsProjectLoaded = false;
                        BridgeContext.Instance.Bridge = null;
                        RefreshCommands();
                        _shellService.ApplicationTitle = Resources.ApplicationTitle;
                        _messageBusService.SendMessage("BridgeClosed", new NotificationEventArgs());
                        _messageBusService.SendMessage("NotifyItemDetailsViewOnBridgeClosed", new NotificationEventArgs());
                        _shellService.IsAssignmentInProgress = false;
                        _shellService.OnBridgeProjectClosed();
                        _shellService.AssignmentViewOperationMode = AssignmentViewOperationMode.None;
                    }
                }

                // Still loaded means the view declined to close or an earlier step did not reach
                // the reset. The assignment view is reactivated with its mode reapplied, and false
                // tells callers to abort.
                if (_shellService.IsProjectLoaded)
                {
                    _shellService.ActivateAssignmentView();
                    RestoreOperationMode();
                    result = false;
                }
            }
            catch (DbException dbException)
            {
                _logger.LogError(dbException);
                result = true;
            }
            catch (Exception exception)
            {
                _logger.LogError(exception);
                result = false;
            }
            finally
            {
                projectUnLoaded = true;
                _shellService.IsMainWindowEnabled = true;
                if (showProgressDialog)
                {
                    progressManager.EndWaiting();
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the bridge open and asks its estimate context to open the estimate in the
        /// estimating application alongside it, with a wait indicator. Errors are logged only, and
        /// finally re-enables the main window.
        /// </summary>
        private void OpenEstimateInParallel()
        {
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            bool projectWasLoaded = false;
            try
            {
                if (_shellService.IsProjectLoaded)
                {
                    // The estimate context must exist on the loaded bridge. Otherwise nothing is
                    // opened and no indicator is shown.
                    if (BridgeContext.Instance.Bridge != null && BridgeContext.Instance.Bridge.Estimate.EstimateContext != null)
                    {
                        projectWasLoaded = true;
                        var error = string.Empty;
                        var estName = BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetEstimateProjectName();
                        progressManager.BeginWaiting(true, false, $"Opening estimate '{estName}' . . .", 1000, "Stop");
                        BridgeContext.Instance.Bridge.Estimate.EstimateContext.OpenEstimateInParallel(a =>
                        {
                            Task.Delay(3000).ContinueWith(t =>
                            {
                                if (!projectWasLoaded)
                                {
                                    progressManager.ReportStatus(a);
                                }
                            });
                        }, out error);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception);
            }
            finally
            {
                _shellService.IsMainWindowEnabled = true;
                if (projectWasLoaded)
                {
                    progressManager.EndWaiting();
                }
            }
        }
        /// <summary>
        /// If the estimate supports running in parallel, the bridge stays loaded and the estimate
        /// opens alongside it. Otherwise the bridge is closed with openEstimateAtSource set,
        /// auto-backup checked and unsaved changes not ignored.
        /// </summary>
        private void CloseBridgeAndOpenEstimate()
        {
            if (BridgeContext.Instance.Bridge.Estimate.EstimateContext.CanSupportSageParallelRun())
            {
                OpenEstimateInParallel();
            }
            else
            {
                CloseBridge(true, false, true);
            }
        }

        /// <summary>
        /// Edits the loaded bridge in the manage dialog and copies the four editable fields back to
        /// BridgeContext.Instance.Bridge. A loaded bridge is required because its properties are
        /// read before the dialog. The command guards this, while the EditBridgeRequested handler
        /// calls Edit directly.
        /// </summary>
        public void Edit()
        {
            var viewModel = ServiceLocator.Current.GetInstance<ManageBridgeViewModel>();
            var view = viewModel.View as IManageBridgeView;
            viewModel.Edit(BridgeContext.Instance.Bridge);
            // The id is captured before the dialog opens so that the BridgeDeleted message can
            // still carry it after the dialog removes the bridge.
            var bridgeId = BridgeContext.Instance.Bridge.BridgeId;
            _dialogService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        if (!viewModel.IsBridgeDeleted)
                        {
                            //Notes: BridgeProject properties are not bound to ViewModel so will not automatically updated. 
                            //Need to manually update behind the scene
                            BridgeContext.Instance.Bridge.Name = viewModel.Bridge.Name;
                            BridgeContext.Instance.Bridge.Notes = viewModel.Bridge.Notes;
                            BridgeContext.Instance.Bridge.BackupFolderPath = viewModel.Bridge.BackupFolderPath;
                            BridgeContext.Instance.Bridge.AutoBackupEnabled = viewModel.Bridge.AutoBackupEnabled;
                            // BridgeUpdated carries the context's bridge object itself, so
                            // listeners see the fields just copied.
                            _messageBusService.SendMessage("BridgeUpdated",
                                new NotificationEventArgs<Bridge.Core.Model.Bridge>(BridgeContext.Instance.Bridge));
                        }
                    }
                }

                // This check sits outside the DialogResult test. A deletion is announced however
                // the dialog was closed.
                if (viewModel.IsBridgeDeleted)
                {
                    _messageBusService.SendMessage("BridgeDeleted", new NotificationEventArgs<string>("BridgeDeleted", bridgeId));
                }
            });
        }

        /// <summary>
        /// Writes an automatic .bexp backup of the loaded bridge when both the bridge's
        /// AutoBackupEnabled and checkForAutoBackup are true. A bridge without a folder throws. A
        /// folder that does not exist shows an error and writes nothing. Otherwise it stamps
        /// LastBackupProcessedOn, saves the bridge and writes the file.
        /// </summary>
        public void ExecuteAutoBackup(bool checkForAutoBackup)
        {
            // The non-short-circuit & evaluates both operands. For two bools the outcome equals
            // &&, so the bridge is always read here and must not be null.
            if (BridgeContext.Instance.Bridge.AutoBackupEnabled & checkForAutoBackup)
            {
                //auto-backup
                BridgeUserSettings settings = _bridgeSettings.User;
                string backupLocation = BridgeContext.Instance.Bridge.BackupFolderPath;
                if (string.IsNullOrEmpty(backupLocation))
                {
                    // Auto-backup without a folder throws; inside CloseBridge this is caught and
                    // shown, and the close goes on.
                    throw new InvalidOperationException(string.Format("The folder path is not specified for the bridge {0}", BridgeContext.Instance.Bridge.BridgeId));
                }
                if (!Directory.Exists(backupLocation))
                {
                    _messageService.ShowError(string.Format(Messages.E062, backupLocation));
                }
                else
                {
                    var fixedPartOfFileName = settings.BackupPreference.FixedPartOfFileName;
                    var seperateFilesByDay = settings.BackupPreference.SeperateFilesByDay;
                    var bridge = BridgeContext.Instance.Bridge;
                    var name = bridge.Name;
                    // The timestamp is saved before the file is written, so a failure while
                    // writing still leaves the new LastBackupProcessedOn stored.
                    bridge.LastBackupProcessedOn = System.DateTime.Now;
                    _bridgeDataService.UpdateBridge(bridge);
                    // With bridge "Tower", fixed part "bak" and per-day files on, the name becomes
                    // "Tower_bak" + "_" + short day name + ".bexp", for example
                    // "Tower_bak_Mon.bexp". The same weekday in a later week produces the same
                    // name.
                    if (!string.IsNullOrWhiteSpace(fixedPartOfFileName))
                    {
                        name = string.Format("{0}_{1}", name, fixedPartOfFileName);
                    }
                    
                    if (seperateFilesByDay)
                    {
                        // "ddd" gives the abbreviated day name in the current culture, so the name
                        // depends on the machine's locale.
                        name = string.Format("{0}_{1}", name, DateTime.Now.ToString("ddd"));
                    }
                    name = string.Format("{0}{1}", name, ".bexp");
                    var fileName = Path.Combine(backupLocation, name);
                    ExportBridge(fileName, new BridgeExportPreference{IncludeEstimate=false});
                }
            }
        }

        /// <summary>
        /// Loads a bridge into BridgeContext and the shell. The same bridge already loaded only
        /// closes the backstage view and optionally switches to review mode. A different loaded
        /// bridge is closed first, and if that close is declined the load is abandoned. Then
        /// engines are checked, the estimate is loaded or reconnected, settings are applied and the
        /// assignment view is activated. Failures clear the context.
        /// </summary>
        public void LoadBridge(Bridge.Core.Model.Bridge bridge, bool loadInReviewMode = false, ResourceType resourceTypeInCustomMode = ResourceType.None)
        {
            // A bridge left in the context while IsProjectLoaded is false skips the close and goes
            // straight to loading.
            if (BridgeContext.Instance.Bridge != null)
            {
                if(_shellService.IsProjectLoaded)
                {
                    // Ids match, so this is a re-open of the bridge already shown. No reload
                    // happens and the estimate context stays as it is.
                    if (bridge.BridgeId == BridgeContext.Instance.Bridge.BridgeId)
                    {
                        _messageBusService.SendMessage("CloseBackStageView", new NotificationEventArgs());
                        
                        if (loadInReviewMode)
                        {
                            _shellService.AssignmentViewOperationMode = AssignmentViewOperationMode.InitializingAutomatic;
                            _shellService.SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode.Review, true);                                                        
                        }

                        return;
                    }
                    if (!CloseBridge())
                    {
                        return;
                    }
                }
            }
            var result = false;
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            try
            {
                _shellService.IsMainWindowEnabled = false;
                progressManager.BeginWaiting(true, false, $"Loading bridge '{bridge.Name}' . . .", 1000, "Stop");
                var error = string.Empty;
                var reconnectRequired = false;
                // The first takeoff project whose system has no engine, or an inactive one, blocks
                // the load. Later projects are not checked.
                var takeoffSystems = ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetAllTakeoffEngines();
                BridgrenlaVioProject inActiveTko = null;
                foreach (var item in bridge.TakeoffProjectCollection)
                {
                    var takeoffEngine = takeoffSystems.FirstOrDefault(a => a.Id == item.TkoSystemId);
                    if (takeoffEngine == null || !takeoffEngine.IsActive)
                    {
                        inActiveTko = item;
                        break;
                    }
                }
                if (inActiveTko != null)
                {
                    // Looked up again to get the engine's display name. The plugin's own
                    // load-failure reason is preferred, and the generic text is used when that
                    // lookup returns nothing or throws.
                    var tkoSystem = ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetAllTakeoffEngines()
                        .FirstOrDefault(item => item.Id == inActiveTko.TkoSystemId);

                    if (tkoSystem != null)
                    {
                        string error1 = string.Empty;
                        try
                        {
                            error1 = ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetTakeoffEngine(tkoSystem.Id)
                                .GetPluginLoadFailureReason();
                        }
                        catch{ }

                        if (string.IsNullOrEmpty(error1))
                        {
                            error1 = string.Format("The takeoff application '{0}' associated with this bridge is either uninstalled or not responding. Please contact IT support.", tkoSystem.Name);
                        }
                        _messageService.ShowError(error1);
                    }
                    else
                    {
                        _messageService.ShowError("The takeoff application associated with this bridge is either uninstalled or not responding. Please contact IT support.");
                    }

                    // Returning here still runs finally, which calls EndWaiting and re-enables the
                    // window again.
                    progressManager.EndWaiting();
                    _shellService.IsMainWindowEnabled = true;
                    return;
                }
                
                // The estimating engine must exist and be active. The name for the message is
                // taken with First, so an engine id missing from the factory throws and lands in
                // the general catch, which shows Messages.E001.
                var estimatingSystem = ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetAllEstimatingEngines().FirstOrDefault(item => bridge.Estimate.EstSystemId == item.Id);
                if (estimatingSystem == null || !estimatingSystem.IsActive)
                {
                    var est = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>()
                        .GetAllEstimatingEngines().First(item => item.Id == bridge.Estimate.EstSystemId).Name;
                    _messageService.ShowError(string.Format("The '{0}' application associated with this bridge is either uninstalled or not responding. Please contact IT support.", est));
                    progressManager.EndWaiting();
                    _shellService.IsMainWindowEnabled = true;
                    return;
                }
                // Load reports success and whether a reconnect can repair a failure. On failure
                // the message, defaulting to E001, is shown first. A reconnect is tried only if
                // flagged, and the bridge is saved after it. A successful reconnect continues the
                // load.
                result = bridge.Estimate.EstimateContext.Load(out error,out reconnectRequired);
                if (result == false)
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        error = Messages.E001;
                    }
                    progressManager.EndWaiting();
                    _shellService.IsMainWindowEnabled = true;
                    _messageService.ShowError(error, Messages.C021);
                    if (reconnectRequired)
                    {
                        result = bridge.Estimate.EstimateContext.Reconnect();
                        ServiceLocatorHelper.Instance.BridgeDataService.UpdateBridge(bridge);
                    }
                    
                    if (!result)
                    {
                        return;
                    }
                }

                // For a bridge named "Tower" the title becomes "<application title> - Tower".
                _shellService.ApplicationTitle = $"{Resources.ApplicationTitle} - {bridge.Name}";
                // The bridge is published before BridgeContext.Load, which works on the bridge
                // already set on the context.
                BridgeContext.Instance.Bridge = bridge;
                BridgeContext.Instance.Load();                                
                // The recent list gains an unpinned entry with the bridge's id, name and notes.
                _recentBridgeHistoryController.AddBridge(bridge.BridgeId, bridge.Name, bridge.Notes, isPinned:false);
                _shellService.IsProjectLoaded = true;
                var assignmentViewSetting = BridgeContext.Instance.AssignmentViewSetting;
                // When no takeoff project can return user data, the user id is hidden in the
                // review hierarchy. With an empty takeoff collection, All returns true and it is
                // hidden too.
                if (BridgeContext.Instance.Bridge.TakeoffProjectCollection.All(a => !a.TakeoffProjectContext.CanReturnUserData()))
                {
                    assignmentViewSetting.DisplayUserIdInReviewItemHierarchy = false;
                }
                _shellService.ReviewItemDisplayHierarchy = assignmentViewSetting.ReviewItemDisplayHierarchy;
                _shellService.ResourceTypeInManualMode = _bridgeSettings.User.AssignmentPreference.ResourceTypeInManualMode;
                // In review mode the requested resource type is added to the mixed-mode set. If
                // the set holds A and B is requested, it becomes A | B. A type already present
                // leaves the set unchanged.
                if (loadInReviewMode)
                {
                    if (!assignmentViewSetting.ResourceTypeInMixedMode.HasFlag(resourceTypeInCustomMode))
                    {
                        assignmentViewSetting.ResourceTypeInMixedMode = assignmentViewSetting.ResourceTypeInMixedMode | resourceTypeInCustomMode;
                    }
                }
                _shellService.SetResourceTypeInCustomMode(assignmentViewSetting.ResourceTypeInMixedMode, true);
                _shellService.SelectedAssignmentListingViewOption = assignmentViewSetting.SelectedAssignmentListingViewOption;
                // Review-mode loads start in InitializingAutomatic with the root set to Review.
                // Other loads restore the saved modes, which CloseBridge saved as manual.
                if (loadInReviewMode)
                {
                    _shellService.AssignmentViewOperationMode = AssignmentViewOperationMode.InitializingAutomatic;
                    _shellService.SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode.Review, true);
                }
                else
                {
                    _shellService.AssignmentViewOperationMode = assignmentViewSetting.AssignmentViewOperationMode;
                    _shellService.SetRootAssignmentViewOperationMode(assignmentViewSetting.RootAssignmentViewOperationMode, true);
                }

                progressManager.EndWaiting();
                // OnBridgeLoaded refreshes commands and broadcasts BridgeLoaded before the
                // assignment view is activated.
                OnBridgeLoaded();
                _shellService.ActivateAssignmentView();
                return;
            }
            catch (EstimateEngineException eeEx)
            {
                var errorLogs = string.Empty;
                // result is true only if the estimate context loaded. In that case the estimate is
                // closed again so a half-loaded bridge does not keep it open.
                if (result)
                {
                    bridge.Estimate.EstimateContext.Close(a =>
                    {
                    }, false, out errorLogs);
                }
                _logger.LogError(eeEx);
                _messageService.ShowError(eeEx.Message, Messages.C016);
                BridgeContext.Instance.Bridge = null;
                _shellService.IsProjectLoaded = false;
            }
            catch (Exception ex)
            {
                var errorLogs = string.Empty;
                if (result)
                {
                    bridge.Estimate.EstimateContext.Close(a =>
                    {
                    }, false, out errorLogs);
                }
                _logger.LogError(ex);
                // Unexpected exceptions show the generic E001 text instead of the exception
                // message. The estimate-engine branch above shows the engine's own message.
                _messageService.ShowError(Messages.E001,Messages.C016);
                BridgeContext.Instance.Bridge = null;
                _shellService.IsProjectLoaded = false;
            }
            finally
            {
                progressManager.EndWaiting();
                _shellService.IsMainWindowEnabled = true;
            }
        }
        
        /// <summary>
        /// Handles a drill-down request file from the estimating system. It finds the assignment
        /// for the request's record id and loads its bridge in review mode with the assignment's
        /// resource type. It then opens the review detail view for that assignment. External
        /// requests stay disabled until the request finishes.
        /// </summary>
        public void LoadBridgeFromEstimatingSystem(string fileName)
        {
            _applicationContext.DisableExternalRequests();
            _applicationContext.LoadBridgeFromEstimatingSystemRequestInProgress = true;
            
            SmbDrillDownFileData drillDownFileData;
            // A Fail result means the request file could not be used. Other results go on to the
            // lookup.
            var result = ExternalRequestHelper.LoadEstimateSystemRequest(fileName, out drillDownFileData);            
            if (result == EstimateSystemRequestResult.Fail)
            {
                // ReSharper disable once LocalizableElement
                _messageService.ShowError(Messages.E097, Messages.C015);
                // This early return skips the finally block, so its reset is done here.
                _applicationContext.EnableExternalRequests();
                _applicationContext.LoadBridgeFromEstimatingSystemRequestInProgress = false;
                _messageBusService.SendMessage("LoadBridgeFromEstimatingSystemRequestCompleted", new NotificationEventArgs());
                _shellService.IsMainWindowEnabled = true;
                return;
            }

            try
            {
                var assignment = _bridgeDataService.GetBridgeAssignmentFromRecordId(drillDownFileData.BuildingElementId);
                if (assignment == null)
                {
                    throw new AssignmentNotFoundException($@"The request ID {drillDownFileData.BuildingElementId} is invalid. There are no assignments found matching the request ID");
                }
                var bridge = _bridgeDataService.GetBridge(assignment.BridgeId, false);                
                // The bridge owning the assignment must match the project id in the request. A
                // mismatch is reported exactly like a missing assignment.
                if (bridge.Id != drillDownFileData.CadProjectId)
                {
                    throw new AssignmentNotFoundException($@"The request ID {drillDownFileData.BuildingElementId} is invalid. There are no assignments found matching the request ID");
                }
                
                // If the current view declines to close, the request ends quietly. The finally
                // block still resets the request state.
                if (!_shellService.CloseCurrentView())
                {
                    return;
                }
                
                LoadBridge(bridge, true, assignment.ResourceType);
                //Close Assignment View and Now switch to Review View            
                _shellService.CloseCurrentView(false, true);

                //Switch to review view
                if (_shellService.IsProjectLoaded)
                {                    
                    var viewModel = ServiceLocator.Current.GetInstance<ReviewModeAssignmentDetailViewModel>();
                    // While the detail view is open, the shared drill-down command forwards to its
                    // view model. Closing the view unregisters it, so later drill-downs do not
                    // reach a closed view.
                    _commandProxy.DrillDownCommand.RegisterCommand(viewModel.DrillDownCommand);
                    viewModel.CloseViewRequested += delegate
                    {
                        _commandProxy.DrillDownCommand.UnregisterCommand(viewModel.DrillDownCommand);
                    };

                    viewModel.Load(assignment.AssignmentId);
                    _shellService.CurrentView = viewModel.View;
                }
            }
            catch (EstimateEngineNotRegisteredException ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E060, "Error");
            }
            catch (TkoSystemUnRegisteredException ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E082, "Error");
            }
            catch (AssignmentNotFoundException ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E098, "Error");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E042, Messages.C015);
            }
            finally
            {
                _applicationContext.EnableExternalRequests();
                _applicationContext.LoadBridgeFromEstimatingSystemRequestInProgress = false;
                _messageBusService.SendMessage("LoadBridgeFromEstimatingSystemRequestCompleted", new NotificationEventArgs());
                _shellService.IsMainWindowEnabled = true;
            }
           
        }        

        /// <summary>
        /// Handles a drill-down request file from a takeoff application. It validates the takeoff
        /// system license, engine and project, then links the project to a bridge. With no bridges,
        /// or no linked bridge on a single-engine license, it offers a new bridge. With exactly one
        /// linked bridge it loads it. Otherwise a selection dialog lets the user choose.
        /// </summary>
        public void LoadBridgeFromTakeoffSystem(string fileName)
        {
            _applicationContext.DisableExternalRequests();
            try
            {
                SmbXmlFileData drillDownRequest;
                var result = ExternalRequestHelper.LoadTakeoffSystemRequest(fileName, out drillDownRequest);
                if (result == TakeoffSystemRequestResult.Fail)
                {
                    // ReSharper disable once LocalizableElement
                    _messageService.ShowError(Messages.E031, Messages.C015);
                    _shellService.IsMainWindowEnabled = true;
                    return;
                }

                ITakeoffProjectContext takeoffContext;
                try
                {
                    var engineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
                    // The license check comes before getting the engine, so an unlicensed system
                    // gets E083 with the system's description and no engine is created.
                    if (!_licenseManager.IsTakeoffInterfaceRegistered(drillDownRequest.TkoSystemId))
                    {
                        _messageService.ShowError(this, string.Format(Messages.E083, engineFactory.GetTkoSystemDescription(drillDownRequest.TkoSystemId)), "License Not Found");
                        return;
                    }
                    takeoffContext = engineFactory.GetTakeoffEngine(drillDownRequest.TkoSystemId);
                    if (takeoffContext != null)
                    {
                        // A takeoff project the engine does not know ends the request without a
                        // message.
                        if (!takeoffContext.IsProjectExisting(drillDownRequest.TkoProjectId))
                        {
                            return;
                        }
                    }
                    else
                    {
                        _messageService.ShowError(string.Format(Messages.E041, drillDownRequest.TkoSystemId), "Load Failed");
                    }
                }
                catch (TkoSystemUnRegisteredException ex)
                {
                    _logger.LogError(ex);
                    // ReSharper disable once LocalizableElement
                    _messageService.ShowError(Messages.E082, Messages.C015);
                    return;
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex);
                    // ReSharper disable once LocalizableElement
                    _messageService.ShowError(Messages.E031, Messages.C015);
                    return;
                }

                // The braces that follow are an ordinary statement block, not an object
                // initializer. The properties are set after construction.
                var bridgrenlaVioProject = new BridgrenlaVioProject(false);
                {
                    bridgrenlaVioProject.TkoProjectId = drillDownRequest.TkoProjectId;
                    bridgrenlaVioProject.TkoSystemId = drillDownRequest.TkoSystemId;
                    bridgrenlaVioProject.TkoProjectName = drillDownRequest.TkoProjectName;
                    bridgrenlaVioProject.TakeoffProjectContext = takeoffContext;
                };

                //Check if any brdge exists
                if (!_bridgeDataService.IsAnyBridgeCreated())
                {
                    // Yes means the user wants a new bridge built around this takeoff project. No
                    // only re-enables the main window.
                    if (_messageService.ShowWarning(this, string.Format(Messages.W031, drillDownRequest.TkoProjectName), Resources.NoBridgesExistsTitle, false, "", MessageBoxButton.YesNo))
                    {
                        LinkTkoProjectToNewBridge(bridgrenlaVioProject);
                    }
                    else
                    {
                        _shellService.IsMainWindowEnabled = true;
                    }
                    return;
                }

                // If bridges exist but this summary list is empty, neither branch below runs and
                // the request ends without a message.
                var bridgeSummaryCollection = _bridgeDataService.GetBridgeTkoProjectSummaryCollection().ToList();

                if (bridgeSummaryCollection.Any())
                {
                    //Bridges already linked to the takeoff project.
                    var filteredCollection = new ObservableCollection<BridgrenlaVioProjectSummary>(bridgeSummaryCollection
                        .SelectMany(bridge => bridge.TakeoffProjectCollection, (bridge, tkoProject) =>
                            new
                            {
                                bridge,
                                tkoProject
                            })
                        .Where(a => a.bridge.TakeoffProjectCollection.Any() && a.bridge.TakeoffProjectCollection.Any(item =>
                            string.Equals(item.TkoProjectId, bridgrenlaVioProject.TkoProjectId,
                                StringComparison.InvariantCultureIgnoreCase)))
                        .Select(a => a.bridge)
                        .Distinct()
                        .ToList());

                    // A single-engine license with no linked bridge can only offer a new bridge.
                    // With a multi-engine license the flow goes on to the selection dialog, where
                    // an existing bridge can be chosen.
                    if (!_licenseManager.CanUseMultiplrenlaVioEngines && !filteredCollection.Any())
                    {
                        if (_messageService.ShowWarning(this, string.Format(Messages.W031, drillDownRequest.TkoProjectName), Resources.NoBridgesExistsTitle, false, "", MessageBoxButton.YesNo))
                        {
                            LinkTkoProjectToNewBridge(bridgrenlaVioProject);
                        }
                        else
                        {
                            _shellService.IsMainWindowEnabled = true;
                        }
                        return;

                    }
                    // Exactly one linked bridge is loaded directly with no dialog. Engine
                    // registration errors are shown instead.
                    if (filteredCollection.Count == 1)
                    {
                        try
                        {
                            var bridgeProject = _bridgeDataService.GetBridge(filteredCollection.First().BridgeId, false);
                            LoadBridge(bridgeProject);
                        }
                        catch (EstimateEngineNotRegisteredException ex)
                        {
                            _logger.LogError(ex);
                            _messageService.ShowError(Messages.E060, "Error");
                        }
                        catch (TkoSystemUnRegisteredException ex)
                        {
                            _logger.LogError(ex);
                            _messageService.ShowError(Messages.E082, "Error");
                        }
                        return;
                    }
                    
                    //show other bridiges
                    var viewModel = ServiceLocator.Current.GetInstance<TkoProjectSelectionViewModel>();
                    var view = viewModel.View as ITkoProjectSelectionView;
                    // The dialog receives every bridge summary and the filtered linked subset. The
                    // user either picks a bridge or asks for a new one.
                    viewModel.Load(bridgrenlaVioProject, new ObservableCollection<BridgrenlaVioProjectSummary>(bridgeSummaryCollection), filteredCollection);
                    _dialogService.ShowDialog(view, viewModel, data =>
                    {
                        if (view.DialogResult.HasValue)
                        {
                            if (view.DialogResult.Value)
                            {
                                if (viewModel.IsLinkToNewBridgeRequested)
                                {
                                    LinkTkoProjectToNewBridge(bridgrenlaVioProject);
                                }
                                else
                                {
                                    Bridge.Core.Model.Bridge bridge;
                                    try
                                    {
                                        bridge = _bridgeDataService.GetBridge(viewModel.SelectedBridge.BridgeId, false);
                                    }
                                    catch (EstimateEngineNotRegisteredException ex)
                                    {
                                        _logger.LogError(ex);
                                        _messageService.ShowError(Messages.E060, "Error");
                                        return;
                                    }
                                    catch (TkoSystemUnRegisteredException ex)
                                    {
                                        _logger.LogError(ex);
                                        _messageService.ShowError(Messages.E082, "Error");
                                        return;
                                    }
                                    //Link and Load Bridge
                                    if (!bridge.TakeoffProjectCollection.Any(tkoProject => string.Equals(tkoProject.TkoProjectId, bridgrenlaVioProject.TkoProjectId, StringComparison.CurrentCultureIgnoreCase)))
                                    {
                                        bridge.TakeoffProjectCollection.Add(bridgrenlaVioProject);
                                        _bridgeDataService.UpdateBridge(bridge);
                                    }
                                    LoadBridge(bridge);
                                }
                            }
                            else
                            {
                                _shellService.IsMainWindowEnabled = true;
                            }
                        }
                        else
                        {
                            _shellService.IsMainWindowEnabled = true;
                        }
                    });
                }
            }
            catch
            {
                // The catch re-enables requests and rethrows. finally also runs, so requests are
                // enabled on every exit path.
                _applicationContext.EnableExternalRequests();
                throw;
            }
            finally
            {
                _applicationContext.EnableExternalRequests();
            }
        }

        /// <summary>
        /// Clears the current view, lets the user pick from the bridge list, and loads the chosen
        /// bridge with a fresh copy from the data service. A null selection returns quietly, and a
        /// cancel re-enables the main window.
        /// </summary>
        public void OpenProject()
        {
            if (!_shellService.CloseCurrentView(true))
            {
                return;
            }

            var viewModel = ServiceLocator.Current.GetInstance<BridgeListingViewModel>();
            var view = viewModel.View as IBridgeListingView;
            _dialogService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        try
                        {
                            var bridgeProject = viewModel.SelectedBridge;
                            if (bridgeProject == null)
                            {
                                return;
                            }
                            // Bridges whose estimating system id equals this literal are refused
                            // with an error and never loaded.
                            if (string.Equals(bridgeProject.EstSystemId, "PECom"))
                            {
                                this._messageService.ShowError(string.Format("Cannot open bridge project '<b>{0}</b>'. ", bridgeProject.Name) +
                                       Environment.NewLine + $@"The bridge project '<b>{bridgeProject.Name}</b>' uses Sage Pervasive Estimating system and is no longer supported in BRIDGE.", @"Error");
                                return;
                            }

                            LoadBridge(_bridgeDataService.GetBridge(bridgeProject.BridgeId, false));
                        }
                        catch (EstimateEngineNotRegisteredException)
                        {
                            _messageService.ShowError(Messages.E060);
                        }
                        catch (TkoSystemUnRegisteredException)
                        {
                            _messageService.ShowError(Messages.E082);
                        }
                    }
                    else
                    {
                        _shellService.IsMainWindowEnabled = true;
                    }
                }
                else
                {
                    _shellService.IsMainWindowEnabled = true;
                }
            });
        }
        
        #region Recent Bridges

        /// <summary>
        /// Opens a recent-list entry. A bridge that no longer exists, or whose name differs from
        /// the entry, leads to a Yes/No prompt, and the entry is removed on Yes or OK. Otherwise
        /// the bridge is loaded.
        /// </summary>
        public void OpenRecentBridge(object parameter)
        {
            var recentBridge = parameter as RecentBridge;
            Bridge.Core.Model.Bridge bridge;
            try
            {
                bridge = _bridgeDataService.GetBridge(recentBridge.BridgeId, false);
            }
            catch (EstimateEngineNotRegisteredException ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E060, "Error");
                return;
            }
            catch (TkoSystemUnRegisteredException ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E082, "Error");
                return;
            }
            if (bridge == null)
            {
                var result = _messageService.ShowYesNoQuestion(System.Windows.Application.Current.MainWindow, Messages.E014, Messages.C002);
                //remove from list
                if (result == MessageBoxResult.OK || result == MessageBoxResult.Yes)
                {
                    _recentBridgeHistoryController.RemoveBridge(recentBridge);
                }
            }
            else if (recentBridge.BridgeName != bridge.Name)
            {
                var result = _messageService.ShowYesNoQuestion(System.Windows.Application.Current.MainWindow, Messages.E014, Messages.C002);
                if (result == MessageBoxResult.OK || result == MessageBoxResult.Yes)
                {
                    _recentBridgeHistoryController.RemoveBridge(recentBridge);
                }
            }
            else
            {
                LoadBridge(bridge);
            }
        }
        
        /// <summary>
        /// Loads a bridge by id, used after a merge. Engine registration failures are logged and
        /// shown, and nothing is loaded.
        /// </summary>
        public void LoadBridge(string bridgeId)
        {
            Bridge.Core.Model.Bridge bridge;
            try
            {
                bridge = _bridgeDataService.GetBridge(bridgeId, false);
            }
            catch (EstimateEngineNotRegisteredException ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E060, "Error");
                return;
            }
            catch (TkoSystemUnRegisteredException ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E082, "Error");
                return;
            }
            LoadBridge(bridge);
        }

        /// <summary>
        /// Removes a recent-list entry passed as the command parameter. A parameter that is not a
        /// RecentBridge is passed on as null.
        /// </summary>
        public void RemoveRecentBridge(object parameter)
        {
            var recentBridge = parameter as RecentBridge;
            _recentBridgeHistoryController.RemoveBridge(recentBridge);
        }
        #endregion

        #region Backup / Restore

        /// <summary>
        /// Lets the user pick a .bexp file and hands a valid choice to the restore overload.
        /// Cancelling the dialog does nothing.
        /// </summary>
        public void RestoreBridge()
        {
            var result = _fileDialogService.ShowOpenFileDialog(new FileType(Resources.BridgeLabel, ".bexp"));
            if (result.IsValid)
            {
                RestoreBridge(result.FileName);
            }
        }

        /// <summary>
        /// Restores a single-bridge .bexp file. The read runs on a worker thread, and each failed
        /// read result shows its own message. A duplicate shows a warning. On success, assignments,
        /// history and preferences are read from the file. If the bridge's catalog exists locally
        /// the bridge is added directly; otherwise the user confirms it in the manage dialog with a
        /// default catalog. The new bridge is then loaded.
        /// </summary>
        public async void RestoreBridge(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            BridgeExportDto bridgeExportFileContent = null;
            BridgeExportFileReadResult result;
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            progressManager.BeginWaiting(true, false, "Loading file . . . ", 1000, "Stop");
            try
            {
                result = await Task.Run(() => ExportFileHelper.ReadBridge(fileName, out bridgeExportFileContent));
                if (result == BridgeExportFileReadResult.InvalidFile || result == BridgeExportFileReadResult.Fail)
                {
                    progressManager.EndWaiting();
                    _messageService.ShowError(Messages.E032, Messages.C004);
                }
                else if (result == BridgeExportFileReadResult.EstimateInterfaceNotRegistered)
                {
                    progressManager.EndWaiting();
                    _messageService.ShowError(Messages.E060, Messages.C004);
                }
                else if (result == BridgeExportFileReadResult.TakeoffInterfaceNotRegistered)
                {
                    progressManager.EndWaiting();
                    _messageService.ShowError(Messages.E082, Messages.C004);
                }
                // Every other result falls into the else branch. There only DuplicateExists and
                // Success are acted on.
                else if (result == BridgeExportFileReadResult.TakeoffInterfaceNotLicensed)
                {
                    progressManager.EndWaiting();
                    // Finds the first takeoff system in the file that is not registered and names
                    // it in the license message. If the file lists no takeoff projects, no message
                    // is shown.
                    if (bridgeExportFileContent.Bridge.TakeoffProjectCollection != null && bridgeExportFileContent.Bridge.TakeoffProjectCollection.Any())
                    {
                        var licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
                        var itemUnregistered = bridgeExportFileContent.Bridge.TakeoffProjectCollection.FirstOrDefault(item => !licenseManager.IsTakeoffInterfaceRegistered(item.TkoSystemId));
                        if (itemUnregistered != null)
                        {
                            var engineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
                            _messageService.ShowError(this, string.Format(Messages.E083, engineFactory.GetTkoSystemDescription(itemUnregistered.TkoSystemId)), "License Not Found");
                        }
                    }
                }
                else
                {
                    progressManager.EndWaiting();
                    // historyExists is true only when the catalog id stored in the file matches a
                    // catalog in the local database. A missing id leaves it false.
                    bool historyExists = false;
                    if (!string.IsNullOrEmpty(bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId))
                    {
                        await Task.Run(() =>
                        {
                            historyExists = _bridgeDataService.GetAssignmentHistoryCatalog(bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId) == null ? false : true;
                        });
                    }
                                            
                    if (result == BridgeExportFileReadResult.DuplicateExists)
                    {
                        progressManager.EndWaiting();
                        _messageService.ShowWarning(System.Windows.Application.Current.MainWindow, "The bridge you’re restoring already exists. Duplicate Bridges are not allowed. Please delete the existing bridge - back up if necessary - then perform the Restore again.",
                            Resources.RestoreBridgeLabel);
                    }
                    else if (result == BridgeExportFileReadResult.Success)
                    {
                        //Now Restore the Items
                        Collection<BridgeAssignment> bridgeAssignmentCollection = new Collection<BridgeAssignment>();
                        // The three collections are read one after another from the same bridge
                        // file path recorded by the read step.
                        await Task.Run(() =>
                        {
                            ExportFileHelper.ReadBridgeAssignmentCollection(bridgeExportFileContent.BridgeExportPreference.BridgeFilePath, out bridgeAssignmentCollection);
                        });
                        Collection<BridgeAssignmentHistory> bridgeAssignmentHistoryCollection = new Collection<BridgeAssignmentHistory>();
                        await Task.Run(() =>
                        {
                            ExportFileHelper.ReadBridgeAssignmentHistoryCollection(bridgeExportFileContent.BridgeExportPreference.BridgeFilePath, out bridgeAssignmentHistoryCollection);
                        });
                        Collection<BridgePreference> bridgePreferenceCollection = new Collection<BridgePreference>();
                        await Task.Run(() =>
                        {
                            ExportFileHelper.ReadBridgeExportPreferenceCollection(bridgeExportFileContent.BridgeExportPreference.BridgeFilePath, out bridgePreferenceCollection);
                        });

                        if (historyExists)
                        {
                            //Create new Bridge
                            var newBridge = await Task.Run(() =>
                            {
                                progressManager.BeginWaiting(true, false, "Saving Bridge . . .", 1000, "Stop");
                                // The bridge is added first so its new id can be stamped onto
                                // every assignment, history record and preference before they are
                                // saved.
                                var newBridgeResult = _bridgeDataService.AddBridge(bridgeExportFileContent.Bridge);
                                //Add assignment items
                                foreach (var assignmentItem in bridgeAssignmentCollection)
                                {
                                    assignmentItem.BridgeId = newBridgeResult.BridgeId;
                                    _bridgeDataService.SaveBridgeAssignment(assignmentItem, false);
                                }
                                //Create history items
                                foreach (var history in bridgeAssignmentHistoryCollection)
                                {
                                    history.BridgeId = newBridgeResult.BridgeId;
                                    _bridgeDataService.SaveBridgeAssignmentHistory(history);
                                }
                                //Add bridge Preferences
                                foreach (var preference in bridgePreferenceCollection)
                                {
                                    preference.BridgeId = newBridgeResult.BridgeId;
                                    _bridgeDataService.SaveBridgePreference(preference);
                                }
                                bridgeExportFileContent = null;
                                return newBridgeResult;
                            });
                            progressManager.EndWaiting();
                            // No auto-backup check, and unsaved changes are ignored, so switching
                            // to the restored bridge never prompts.
                            CloseBridge(false, true);
                            LoadBridge(newBridge);
                        }
                        else
                        {
                            progressManager.EndWaiting();
                            _messageService.ShowWarning(null, Messages.W090, Messages.C023);
                            // The file's catalog is not in this database, so the bridge is pointed
                            // at a default catalog before the dialog shows it.
                            bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId = await GetDefaultAssignmentHistoryCatalog();
                            var viewModel = ServiceLocator.Current.GetInstance<ManageBridgeViewModel>();
                            var view = viewModel.View as IManageBridgeView;
                            viewModel.Restore(bridgeExportFileContent.Bridge);
                            _dialogService.ShowDialog(view, viewModel, async data =>
                            {
                                if (view.DialogResult.HasValue)
                                {
                                    if (view.DialogResult.Value)
                                    {
                                        Bridge.Core.Model.Bridge newBridge = null;
                                        progressManager.BeginWaiting(true, false, "Saving Bridge . . .", 1000, "Stop");
                                        await Task.Run(() =>
                                        {
                                            //Add assignment items
                                            foreach (var assignmentItem in bridgeAssignmentCollection)
                                            {
                                                // Children are saved under the id the dialog's view
                                                // model holds after OK. The bridge is then re-read
                                                // from the data service by that id.
                                                assignmentItem.BridgeId = viewModel.Bridge.BridgeId;
                                                _bridgeDataService.SaveBridgeAssignment(assignmentItem, false);
                                            }

                                            //Create history items
                                            foreach (var history in bridgeAssignmentHistoryCollection)
                                            {
                                                history.BridgeId = viewModel.Bridge.BridgeId;
                                                _bridgeDataService.SaveBridgeAssignmentHistory(history);
                                            }

                                            //Add bridge Preferences
                                            foreach (var preference in bridgePreferenceCollection)
                                            {
                                                preference.BridgeId = viewModel.Bridge.BridgeId;
                                                _bridgeDataService.SaveBridgePreference(preference);
                                            }

                                            bridgeExportFileContent = null;
                                            newBridge = _bridgeDataService.GetBridge(viewModel.Bridge.BridgeId, false);
                                        });

                                        progressManager.EndWaiting();
                                        CloseBridge(false, true);
                                        LoadBridge(newBridge);
                                    }
                                }
                            });
                        }
                    }
                }
            }
            catch (EstimateEngineException ex)
            {
                progressManager.EndWaiting();
                _logger.LogError(ex);
                _messageService.ShowError(ex.Message, "Error");
            }
            catch (DbException exception)
            {
                // Database errors are rethrown rather than shown. In an async void method they
                // surface on the UI synchronization context.
                throw exception;
            }
            catch (Exception ex)
            {
                progressManager.EndWaiting();
                _logger.LogError(ex);
                _messageService.ShowError(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Copies the loaded project using the same takeoff, deleted-project and estimate checks as
        /// the project backup. The copy dialog then runs. If it ends with OK and names a bridge,
        /// the current bridge is closed without auto-backup and that bridge is loaded. Its first
        /// takeoff project is also opened in the takeoff application.
        /// </summary>
        private void CopyProject()
        {
            string error = null;

            if (!BridgeContext.Instance.Bridge.TakeoffProjectCollection.All(a => a.TakeoffProjectContext.CanSupportBackup(a.TkoProjectId, out error)))
            {
                _messageService.ShowError(error);
                return;
            }            

            foreach (var bridgrenlaVioProject in BridgeContext.Instance.Bridge.TakeoffProjectCollection)
            {
                var isProjectDeleted = bridgrenlaVioProject.TakeoffProjectContext.IsProjectDeleted(bridgrenlaVioProject.TkoProjectId);
                if (isProjectDeleted)
                {
                    error = string.Format(
                        "The takeoff project {0} associated with the BRIDGE is deleted in {1}.",
                        bridgrenlaVioProject.TkoProjectName, bridgrenlaVioProject.TkoSystemName);
                    _messageService.ShowError(error);
                    return;
                }
            }

            if (!BridgeContext.Instance.Bridge.Estimate.EstimateContext.CanSupportBackup(out error))
            {
                _messageService.ShowError(error);
                return;
            }

            bool bridgeRestoreResult = false;
            var viewModel = ServiceLocator.Current.GetInstance<CopyProjectViewModel>();
            var view = viewModel.View as ICopyProjectView;
            // The callback only records an OK. The flag is read after ShowDialog returns, which
            // relies on the dialog being modal.
            _dialogService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        bridgeRestoreResult = true;
                    }
                }

            });

            if (!bridgeRestoreResult)
            {
                return;
            }

            if (!string.IsNullOrEmpty(viewModel.SelectedBridgeId))
            {
                CloseBridge(false, true);
                var newBridge = _bridgeDataService.GetBridge(viewModel.SelectedBridgeId, false);
                LoadBridge(newBridge);
                // Only the first takeoff project of the loaded copy is opened. A bridge without
                // takeoff projects makes First throw.
                var bridgrenlaVioProject = newBridge.TakeoffProjectCollection.First();
                ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetTakeoffEngine(bridgrenlaVioProject.TkoSystemId)
                    .LoadTkoProject(bridgrenlaVioProject.TkoProjectId);
            }
        }

        /// <summary>
        /// Restores every bridge read from a project archive, in order. Bridges that shared a
        /// catalog, estimate or takeoff project in the backup share the restored one as well.
        /// Progress is sized four steps per bridge, so two bridges give 8. Afterwards each restored
        /// estimate has its assignment references cleaned for its new bridges, and the temp
        /// extraction folder is deleted. It returns null on cancel and throws on failure.
        /// </summary>
        public async Task<List<BridgeSummary>> RestoreProject(List<BridgeExportDto> bridgeExportFileContentCollection)
        {
            Bridge.Core.Model.Bridge firstBridge = null;
            int bridgeIndex = 0;
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            progressManager.BeginWaiting(false, true, "Restoring Project . . .", 1000, "Stop");
            progressManager.SetMaximumProgress(bridgeExportFileContentCollection.Count * 4);
            progressManager.ReportProgress(0);
            List<TkoProjectImportResult> tkoImportResultCollection = new List<TkoProjectImportResult>();
            Dictionary<string, string> catalogDictionary = new Dictionary<string, string>();
            Dictionary<string, EstimateRestoreTempData> estimateDictionary = new Dictionary<string, EstimateRestoreTempData>();
            List<string> newBridgeIdCollection = new List<string>();
            List<BridgeSummary> bridgeProjectCollection = new List<BridgeSummary>();
            foreach (var bridgeExportFileContent in bridgeExportFileContentCollection)
            {
                bridgeIndex++;
                var oldCatalogId = bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId;
                var oldEstimateName = bridgeExportFileContent.BridgeExportPreference.EstimateBackupConfig.EstimateName;
                string catalogId = null;
                string estimateProjectId = null;
                // Maps an old catalog id to the new catalog id. When a second bridge used the same
                // catalog, its id is reused and the catalog is not imported again.
                if (catalogDictionary.ContainsKey(oldCatalogId))
                {
                    catalogId = catalogDictionary[oldCatalogId];
                }

                // Estimates are keyed by their old name, not an id. Bridges whose backups name the
                // same estimate attach to the one estimate restored first.
                if (estimateDictionary.ContainsKey(oldEstimateName))
                {
                    estimateProjectId = estimateDictionary[oldEstimateName].NewEstimateId;
                }

                var oldBridgeId = bridgeExportFileContent.Bridge.Id;
                // With OldBridgeName "Tower" and notes "site A", the notes become "This Bridge was
                // restored from the Bridge 'Tower'" followed by a blank line and "site A". Empty
                // notes get only the first sentence.
                if (!string.IsNullOrEmpty(bridgeExportFileContent.Bridge.Notes))
                {
                    bridgeExportFileContent.Bridge.Notes = string.Format("This Bridge was restored from the Bridge '{0}'",
                                                                      bridgeExportFileContent.OldBridgeName) 
                                                                      +  string.Format("\n\n{0}", 
                                                                            bridgeExportFileContent.Bridge.Notes);
                }
                else
                {
                    bridgeExportFileContent.Bridge.Notes = string.Format("This Bridge was restored from the Bridge '{0}'",
                                                                     bridgeExportFileContent.OldBridgeName);
                }
                var restoreResult = await RestoreProject(oldBridgeId, bridgeExportFileContent, progressManager, catalogId, estimateProjectId, tkoImportResultCollection);
                if (restoreResult.IsCancelled)
                {
                    // Returns null at the first cancelled bridge. Bridges restored earlier in this
                    // loop stay, and the cancelled bridge itself is deleted by the inner restore.
                    _messageService.ShowWarning(null, "The RESTORE operation was cancelled. Please note that the new files may already have been created in the estimate and takeoff applications.", "Warning");
                    return null;
                }
                if (!restoreResult.IsSuccess)
                {
                    // The inner restore has already ended waiting and logged the error. Its
                    // message is rethrown here as a plain Exception.
                    throw new Exception(restoreResult.Error);
                }

                var tkoImportResult = restoreResult.TkoProjectImportResult;
                // Takeoff imports are recorded once per old project id and name, so later bridges
                // that share that project find and reuse it.
                if (!tkoImportResultCollection.Any(a => a.ProjectId == tkoImportResult.OldProjectId && a.ProjectName == tkoImportResult.OldProjectName))
                {
                    tkoImportResultCollection.Add(tkoImportResult);
                }
                bridgeProjectCollection.Add(new BridgeSummary
                {
                    BridgeId = restoreResult.NewBridge.BridgeId,
                    Name = restoreResult.NewBridge.Name
                });
                var bridge = restoreResult.NewBridge;
                if (!catalogDictionary.ContainsKey(oldCatalogId))
                {
                    catalogDictionary.Add(oldCatalogId, restoreResult.NewBridge.AssignmentHistoryCatalogId);
                }
                if (!estimateDictionary.ContainsKey(oldEstimateName))
                {
                    var estData = new EstimateRestoreTempData();
                    estData.NewEstimateId = restoreResult.EstimateProjectId;
                    estData.NewBridgeIdCollection.Add(bridge.Id);
                    estimateDictionary.Add(oldEstimateName, estData);
                }
                else
                {
                    estimateDictionary[oldEstimateName].NewBridgeIdCollection.Add(bridge.Id);
                }

                if (firstBridge == null)
                {
                    firstBridge = bridge;
                }                
                newBridgeIdCollection.Add(bridge.BridgeId);
            }

            // The first file's estimate system id is used to open every restored estimate during
            // cleanup.
            var estimateSystemId =
                bridgeExportFileContentCollection.First().BridgeExportPreference.EstimateSystemId;
            (estimateDictionary.Select(a => a.Value)).ToList().ForEach((estimateRestoreData) =>
                {
                    CleanUpAssignmentReference(estimateSystemId, estimateRestoreData.NewEstimateId, estimateRestoreData.NewBridgeIdCollection);
                });

            if (bridgeExportFileContentCollection.Any())
            {
                // Every entry read from one archive shares the same temp folder, so deleting the
                // first entry's folder removes the extracted files for all of them.
                var tempFolderPath = bridgeExportFileContentCollection.FirstOrDefault().BridgeExportPreference.TempFolderPath;

                if(Directory.Exists(tempFolderPath))
                {
                    Directory.Delete(tempFolderPath, true);
                }
            }

            progressManager.EndWaiting();
            return bridgeProjectCollection;
        }

        //cleanup assignment reference
        private void CleanUpAssignmentReference(string estimateSystemId, string estimateProjectId,
            IEnumerable<string> bridgeIdCollection)
        {
            var error = string.Empty;
            var estimateContext = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>()
                            .GetEstimatingEngine(estimateSystemId);
            var reconnectRequired = false;
            estimateContext.Load(estimateProjectId, out error, out reconnectRequired);
            estimateContext.CleanupAssignmentReference(bridgeIdCollection);
            estimateContext.Close(x => { }, false, out error);            
        }

        /// <summary>
        /// Interactive project restore. An empty file name shows a .betzip open dialog. The archive
        /// is read behind a wait indicator, and the restore dialog is initialized with its
        /// contents. If the dialog ends with OK and names a bridge, the current bridge is closed
        /// without auto-backup, the new one is loaded, and its first takeoff project is opened in
        /// the takeoff application.
        /// </summary>
        public async void RestoreProject(string fileName = "")
        {            
            List<BridgeExportDto> bridgeExportFileContentCollection;

            if (string.IsNullOrEmpty(fileName))
            {
                var result = _fileDialogService.ShowOpenFileDialog(new FileType(renlaVio.Bridge.Common.Properties.Resources.BridgeLabel, ".betzip"));
                if (!result.IsValid)
                {
                    return;
                }
                fileName = result.FileName;    
            }
            
            bridgeExportFileContentCollection = null;
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            progressManager.BeginWaiting(true, false, "Reading file . . . ", 1000, "Stop");
            var bridgeExportFileContentCollection1 = await ReadProjectExportFileContent(fileName, progressManager);
            bridgeExportFileContentCollection = bridgeExportFileContentCollection1;
            progressManager.EndWaiting();
            // A null collection means reading failed and a message was already shown by the
            // reader.
            if (bridgeExportFileContentCollection == null)
            {
                return;
            }

            var viewModel = ServiceLocator.Current.GetInstance<RestoreBridgeViewModel>();
            bool bridgeRestoreResult = false;
            viewModel.Init(bridgeExportFileContentCollection);
            var view = viewModel.View as IRestoreBridgeView;
            _dialogService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        bridgeRestoreResult = true;
                    }
                }

            });

            if (!bridgeRestoreResult)
            {
                return;
            }

            if (!string.IsNullOrEmpty(viewModel.SelectedBridgeId))
            {
                CloseBridge(false, true);                
                var newBridge = _bridgeDataService.GetBridge(viewModel.SelectedBridgeId, false);                
                LoadBridge(newBridge);
                var bridgrenlaVioProject = newBridge.TakeoffProjectCollection.First();
                 ServiceLocatorHelper.Instance.TakeoffEngineFactory
                    .GetTakeoffEngine(bridgrenlaVioProject.TkoSystemId)
                    .LoadTkoProject(bridgrenlaVioProject.TkoProjectId);
            }
        }

        /// <summary>
        /// Extracts a .betzip into a new GUID-named temp folder and reads each top-level .bexp file
        /// in it. Each entry gets the paths of its companion takeoff, estimate and catalog files.
        /// Entries are kept only for DuplicateExists or Success results. It returns null if any
        /// takeoff or estimate engine cannot restore backups, or on exceptions. The temp folder is
        /// left for RestoreProject to delete.
        /// </summary>
        public async Task<List<BridgeExportDto>> ReadProjectExportFileContent(string fileName, IProgressManager progressManager )
        {
            List<BridgeExportDto> result = new List<BridgeExportDto>();
            var error = string.Empty;
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            BridgeExportDto bridgeExportFileContent = null;
            Guid tempFolderGuid = Guid.NewGuid();
            string tempFolderPath = Path.Combine(_bridgeSettings.GetTempDirectoryFolderPath(),
                                                              tempFolderGuid.ToString());
            if (!Directory.Exists(tempFolderPath))
            {
                Directory.CreateDirectory(tempFolderPath);
            }
            try
            {
                var tempArchivePath = Path.Combine(tempFolderPath, Path.GetFileName(fileName));
                // The archive is copied into the new folder before extraction, so the copy sits
                // beside the extracted files. It is skipped later because only .bexp names are
                // processed.
                File.Copy(fileName, tempArchivePath);
                ZipFile.ExtractToDirectory(tempArchivePath, tempFolderPath);
                var tempPath = tempFolderPath;
                var fileCollection = Directory.GetFiles(tempPath).ToList();
                // EndsWith uses a case-sensitive culture comparison, so an entry named with
                // ".BEXP" is not processed.
                var bridgeExportFileCollection = fileCollection.Where(a => a.EndsWith(".bexp"));
                
                foreach (var bridgeExportFileFullPath in bridgeExportFileCollection)
                {
                    var readResult = await Task.Run(() => ExportFileHelper.ReadProject(bridgeExportFileFullPath, out bridgeExportFileContent));
                    // These three results show a message but do not skip the file. Whether the
                    // entry is kept is decided by the result check at the end of the loop body.
                    if (readResult == BridgeExportFileReadResult.InvalidFile || readResult == BridgeExportFileReadResult.Fail)
                    {
                        progressManager.EndWaiting();
                        _messageService.ShowError(Messages.E032, Messages.C004);
                    }
                    if (readResult == BridgeExportFileReadResult.EstimateInterfaceNotRegistered)
                    {
                        progressManager.EndWaiting();
                        _messageService.ShowError(Messages.E060, Messages.C004);
                    }
                    if (readResult == BridgeExportFileReadResult.TakeoffInterfaceNotRegistered)
                    {
                        progressManager.EndWaiting();
                        _messageService.ShowError(Messages.E082, Messages.C004);
                    }
                    if (readResult == BridgeExportFileReadResult.TakeoffInterfaceNotLicensed)
                    {
                        progressManager.EndWaiting();
                        if (bridgeExportFileContent.Bridge.TakeoffProjectCollection != null && bridgeExportFileContent.Bridge.TakeoffProjectCollection.Any())
                        {
                            var licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
                            var itemUnregistered = bridgeExportFileContent.Bridge.TakeoffProjectCollection.FirstOrDefault(item => !licenseManager.IsTakeoffInterfaceRegistered(item.TkoSystemId));
                            if (itemUnregistered != null)
                            {
                                var engineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
                                _messageService.ShowError(this, string.Format(Messages.E083, engineFactory.GetTkoSystemDescription(itemUnregistered.TkoSystemId)), "License Not Found");
                            }
                        }
                        // Unlike the other error results, an unlicensed takeoff interface skips
                        // this entry and moves on to the next .bexp file.
                        continue;
                    }

                    // The estimate, takeoff and catalog files are matched by their exact file name.
                    var estimateFileName = fileCollection.FirstOrDefault(a => string.Equals(Path.GetFileName(a), bridgeExportFileContent.BridgeExportPreference.EstimateFileName, StringComparison.OrdinalIgnoreCase));
                    var tkoFileName = fileCollection.FirstOrDefault(a => string.Equals(Path.GetFileName(a), bridgeExportFileContent.BridgeExportPreference.TkoFileName, StringComparison.OrdinalIgnoreCase));
                    
                    var catalogFileName =
                            fileCollection.FirstOrDefault(
                                a =>
                                    string.Equals(Path.GetFileName(a),
                                        bridgeExportFileContent.BridgeExportPreference
                                            .AssignmentHistoryCatalogFileName, StringComparison.OrdinalIgnoreCase));

                    // Every entry records the same temp folder path, which RestoreProject uses to
                    // delete the extracted files once.
                    bridgeExportFileContent.BridgeExportPreference.TempFolderPath = tempFolderPath;
                    //project level information available here
                    if (
                        !bridgeExportFileContent.Bridge.TakeoffProjectCollection.All(
                            a => a.TakeoffProjectContext.CanSupportBackup(out error)))
                    {
                        progressManager.EndWaiting();
                        _messageService.ShowError(error);
                        return null;
                    }
                    if (
                        !ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetEstimatingEngine(bridgeExportFileContent.BridgeExportPreference.EstimateSystemId)
                            .CanSupportBackup(out error))
                    {
                        progressManager.EndWaiting();
                        _messageService.ShowError(error);
                        return null;
                    }

                    bridgeExportFileContent.BridgeExportPreference.BridgeFilePath = bridgeExportFileFullPath;
                    bridgeExportFileContent.BridgeExportPreference.TkoFilePath = tkoFileName;
                    bridgeExportFileContent.BridgeExportPreference.EstimateFilePath = estimateFileName;
                    bridgeExportFileContent.BridgeExportPreference.AssignmentHistoryCatalogFilePath = catalogFileName;
                    // The name from the file is kept before the restore dialog can rename the
                    // bridge, because the restored notes cite the original name.
                    bridgeExportFileContent.OldBridgeName = bridgeExportFileContent.Bridge.Name;
                    if (readResult == BridgeExportFileReadResult.DuplicateExists ||
                        readResult == BridgeExportFileReadResult.Success)
                    {
                        result.Add(bridgeExportFileContent);
                    }
                }
            }
            catch (EstimateEngineException ex)
            {
                progressManager.EndWaiting();
                _logger.LogError(ex);
                _messageService.ShowError(ex.Message, "Error");
                return null;
            }
            catch (Exception ex)
            {
                progressManager.EndWaiting();
                _logger.LogError(ex);
                _messageService.ShowError(ex.Message, "Error");
                return null;
            }
            return result;
        }

        /// <summary>
        /// Restores one bridge from an extracted backup. It reuses or imports the takeoff project
        /// and reuses or imports the catalog, then adds the bridge under its new name and relinks
        /// its first takeoff project. Assignments are saved with new ids and remapped measurement
        /// ids, and history follows through an id map. The estimate is either imported or, when
        /// estimateProjectId is given, updated using an old-to-new id map. Cancellation deletes the
        /// new bridge.
        /// </summary>
        public async Task<RestoreProjectResult> RestoreProject(string oldBridgeId, BridgeExportDto bridgeExportFileContent, IProgressManager progressManager,
            string catalogId = null, string estimateProjectId = null, List<TkoProjectImportResult> tkoImportResultCollection = null)
        {
            Bridge.Core.Model.Bridge newBridge = null;
            var result = new RestoreProjectResult();
            
            bool isCancelRequested = false;
            TkoProjectImportResult tkoImportResult = null;
            try
            {
                // Clearing the id makes AddBridge create a new record instead of matching the
                // backed-up one.
                bridgeExportFileContent.Bridge.Id = string.Empty; //clear bridge Id
                var progressValue = progressManager.ProgressValue;
                // Each restored bridge adds its own handler to the shared progress manager.
                // Cancellation is noticed only at the checks between steps.
                progressManager.OnCancelRequested += (s, e) => { isCancelRequested = true; };
                progressManager.ReportStatus("Restoring Takeoff project . . .");
                //Restore Takeoff Project information
                if( tkoImportResultCollection != null)
                {
                    // An earlier bridge in the same restore may already have imported this takeoff
                    // project. A match on both old id and old name reuses that import.
                    tkoImportResult = tkoImportResultCollection.FirstOrDefault(a=>a.OldProjectId== bridgeExportFileContent.BridgeExportPreference.TakeoffBackupConfig.ProjectId &&
                    a.OldProjectName == bridgeExportFileContent.BridgeExportPreference.TakeoffBackupConfig.ProjectName);
                }
                if (tkoImportResult == null)
                {
                    // RestoreTkoProject returns null when the backup preference excludes the
                    // takeoff project.
                    tkoImportResult = RestoreTkoProject(bridgeExportFileContent);
                }
                result.TkoProjectImportResult = tkoImportResult;
                progressManager.ReportProgress(++progressValue);
                //Import Assignment history Catalog.
                progressManager.ReportStatus("Restoring Catalog . . . " );

                if (string.IsNullOrEmpty(catalogId))
                {                    
                    var catalog = await RestoreAssignmentHistoryCatalog(bridgeExportFileContent, progressManager);
                    // A null catalog means the user declined the duplicate-catalog dialog or
                    // cancelled the import. It is treated as a cancel, so finally marks the
                    // result.
                    if (catalog == null)
                    {
                        isCancelRequested = true;
                        return result;
                    }
                    bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId = catalog.Id;
                }
                else
                {
                    bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId = catalogId;
                }

                if (isCancelRequested)
                {
                    return result;
                }
                progressManager.ReportProgress(++progressValue);
                //Restore Bridge
                progressManager.ReportStatus("Restoring Bridge . . ." );

                // The bridge takes the new name chosen in the restore dialog, not the name stored
                // in the backup.
                bridgeExportFileContent.Bridge.Name = bridgeExportFileContent.NewBridgeName;
                newBridge = _bridgeDataService.AddBridge(bridgeExportFileContent.Bridge);
                
                // Old-to-new id map handed to the estimate so its references follow the restored
                // records. Keys ignore case. The first entry maps the old bridge id to the new
                // bridge's Id.
                Dictionary<string, string> takeoffSourceMetadata = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                Dictionary<string, string> assignmentHistoryIdMapping = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                takeoffSourceMetadata.Add(oldBridgeId, newBridge.Id);

                if (isCancelRequested)
                {
                    return result;
                }
                // Only the first takeoff link is redirected to the imported project, and the
                // change is saved before assignments are written.
                newBridge.TakeoffProjectCollection.First().TkoProjectId = tkoImportResult.ProjectId;
                newBridge.TakeoffProjectCollection.First().TkoProjectName = tkoImportResult.ProjectName;
                newBridge.TakeoffProjectCollection.First().TakeoffProjectContext = tkoImportResult.TakeoffProjectContext;
                _bridgeDataService.UpdateBridge(newBridge);
                //Restore assignment items, Immediately
                Collection<BridgeAssignment> bridgeAssignmentCollection = new Collection<BridgeAssignment>();
                await Task.Run(() =>
                {
                    ExportFileHelper.ReadBridgeAssignmentCollection(bridgeExportFileContent.BridgeExportPreference.BridgeFilePath, out bridgeAssignmentCollection);
                });
                Collection<BridgeAssignmentHistory> bridgeAssignmentHistoryCollection = new Collection<BridgeAssignmentHistory>();
                await Task.Run(() =>
                {
                    ExportFileHelper.ReadBridgeAssignmentHistoryCollection(bridgeExportFileContent.BridgeExportPreference.BridgeFilePath, out bridgeAssignmentHistoryCollection);
                });
                Collection<BridgePreference> bridgePreferenceCollection = new Collection<BridgePreference>();
                await Task.Run(() =>
                {
                    ExportFileHelper.ReadBridgeExportPreferenceCollection(bridgeExportFileContent.BridgeExportPreference.BridgeFilePath, out bridgePreferenceCollection);
                });
                await Task.Run(() =>
                {
                    foreach (var assignmentItem in bridgeAssignmentCollection)
                    {
                        // The old Id and AssignmentId are kept, then cleared so
                        // SaveBridgeAssignment assigns new ones. The new values are read back from
                        // the same object after saving.
                        var assignmentIdForHistory = assignmentItem.Id;                        
                        
                        var assignmentId = assignmentItem.AssignmentId;
                        assignmentItem.AssignmentId = null;
                        assignmentItem.Id = string.Empty;
                        assignmentItem.BridgeId = newBridge.BridgeId;
                        //assignment items are always assigned items
                        if (assignmentItem.PrimaryTkoCollection != null)
                        {
                            foreach (var takeoffObject in assignmentItem.PrimaryTkoCollection)
                            {
                                takeoffObject.TkoProjectId = tkoImportResult.ProjectId;
                                // Measurement ids the import renumbered are replaced. Ids missing
                                // from the import's map keep their backed-up value.
                                if (tkoImportResult.NewMeasurementIdCollection.ContainsKey(takeoffObject.TkoId))
                                {
                                    takeoffObject.TkoId = tkoImportResult.NewMeasurementIdCollection[takeoffObject.TkoId];
                                }
                            }
                        }

                        if (assignmentItem.SecondaryTkoCollection != null)
                        {
                            foreach (var takeoffObject in assignmentItem.SecondaryTkoCollection)
                            {
                                takeoffObject.TkoProjectId = tkoImportResult.ProjectId;
                                if (tkoImportResult.NewMeasurementIdCollection.ContainsKey(takeoffObject.TkoId))
                                {
                                    takeoffObject.TkoId = tkoImportResult.NewMeasurementIdCollection[takeoffObject.TkoId];
                                }
                            }
                        }
                        _bridgeDataService.SaveBridgeAssignment(assignmentItem, false);
                        takeoffSourceMetadata.Add(assignmentIdForHistory, assignmentItem.Id);
                        // History rows refer to assignments as AssignmentId plus "H". An
                        // assignment "17" saved as "42" maps "17H" to "42H", so a history row with
                        // "17H" is rewritten to "42H".
                        assignmentHistoryIdMapping.Add(assignmentId+"H", assignmentItem.AssignmentId+"H");
                    }
                    
                    //Create history items
                    foreach (var history in bridgeAssignmentHistoryCollection)
                    {
                        // History rows whose assignment id is not in the map keep their original
                        // value. All rows are stamped with the new bridge id.
                        if (assignmentHistoryIdMapping.ContainsKey(history.AssignmentId))
                        {
                            history.AssignmentId = assignmentHistoryIdMapping[history.AssignmentId];
                        }
                        history.BridgeId = newBridge.BridgeId;
                        _bridgeDataService.SaveBridgeAssignmentHistory(history);
                    }

                    //Add bridge Preferences
                    foreach (var preference in bridgePreferenceCollection)
                    {
                        preference.BridgeId = newBridge.BridgeId;
                        _bridgeDataService.SaveBridgePreference(preference);
                    }
                });

                if (isCancelRequested)
                {
                    return result;
                }
                progressManager.ReportProgress(++progressValue);
                //Restore Estimate
                progressManager.ReportStatus("Restoring Estimate . . .");
                if (takeoffSourceMetadata == null)
                {
                    takeoffSourceMetadata = new Dictionary<string, string>();
                }
                // The takeoff project id mapping is added after the assignment ids. Measurement
                // mappings are added upper-cased in the invariant culture, and only when the old
                // key is not already present.
                takeoffSourceMetadata.Add(tkoImportResult.OldProjectId, tkoImportResult.ProjectId);
                foreach (var item in tkoImportResult.NewMeasurementIdCollection)
                {
                    if (!takeoffSourceMetadata.ContainsKey(item.Key))
                    {
                        takeoffSourceMetadata.Add(item.Key, item.Value.ToUpperInvariant());
                    }
                }
                // An empty estimateProjectId means this is the first bridge with its estimate, so
                // the estimate file is imported. Otherwise the estimate restored for an earlier
                // bridge is reopened and only its references are updated.
                if (string.IsNullOrEmpty(estimateProjectId))
                {
                    var projectId = await RestoreEstimate(newBridge, bridgeExportFileContent, takeoffSourceMetadata);
                    result.EstimateProjectId = projectId;
                }
                else
                {
                    await Task.Run(() =>
                    {
                        UpdateAssignmentReference(newBridge, estimateProjectId, bridgeExportFileContent,
                            takeoffSourceMetadata);
                    });
                    result.EstimateProjectId = estimateProjectId;
                }
                if (isCancelRequested)
                {
                    return result;
                }
                progressManager.ReportProgress(++progressValue);
                result.IsSuccess = true;
                result.NewBridge = newBridge;
                return result;
            }
            catch (Exception e)
            {
                progressManager.EndWaiting();
                _logger.LogError(e);
                result.IsSuccess = false;
                result.Error = e.Message;
                return result;
            }
            finally
            {
                // On cancel only the new bridge record is deleted. The takeoff project, catalog
                // and estimate already imported remain in their applications.
                if (isCancelRequested)
                {
                    progressManager.EndWaiting();
                    if (newBridge != null)
                    {
                        _bridgeDataService.DeleteBridge(newBridge);
                    }
                    result.IsCancelled = true;
                }
            }
        }

        /// <summary>
        /// Imports the backup's catalog under a new GUID, named after the backup's project name. If
        /// a catalog with that name exists, a dialog lets the user pick a replacement, with
        /// "&lt;name&gt;-Copy" suggested, and the chosen catalog is returned. Otherwise the records
        /// are read from the file, two hidden variables are added where missing, and the catalog
        /// and records are saved. Null means declined or cancelled.
        /// </summary>
        private async Task<AssignmentHistoryCatalog> RestoreAssignmentHistoryCatalog(BridgeExportDto bridgeExportFileContent, IProgressManager progressManager)
        {
            AssignmentHistoryCatalog catalog = null;
            AssignmentHistoryCatalog newCatalog = null;
            bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId = Guid.NewGuid().ToString();
            // The backup's catalog object is renamed in place and must be present on the bridge.
            // Its name drives the duplicate lookup below.
            bridgeExportFileContent.Bridge.AssignmentHistoryCatalog.Name = bridgeExportFileContent.BridgeExportPreference.ProjectName;
            if(!string.IsNullOrEmpty(bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId))
            {
                catalog = await Task.Run(() => _bridgeDataService.GetAssignmentHistoryCatalogByName(bridgeExportFileContent.Bridge.AssignmentHistoryCatalog.Name));
            }
            //If catalog exists in BRIDGE, confirm with the user to replace or create a new catalog.
            Collection<AssignmentHistory> assignmentHistoryCollection = null;
            if (catalog != null)
            {
                progressManager.EndWaiting();
                var duplicateHistoryWarningViewModel = ServiceLocator.Current.GetInstance<DuplicateCatalogWarningViewModel>();
                var duplicateHistoryWarningView = duplicateHistoryWarningViewModel.View as IDuplicateCatalogWarning;
                duplicateHistoryWarningViewModel.Init(catalog.Name, string.Format("{0}-Copy", catalog.Name), assignmentHistoryCollection);
                _dialogService.ShowDialog(duplicateHistoryWarningView, duplicateHistoryWarningViewModel, (data) =>
                {
                    if (duplicateHistoryWarningView.DialogResult.HasValue && 
                        duplicateHistoryWarningView.DialogResult.Value)
                    {
                        newCatalog = duplicateHistoryWarningViewModel.AssignmentHistoryCatalog;
                        catalog = newCatalog;
                    }
                });
                // Declining the dialog leaves newCatalog null. The caller treats that as
                // cancellation.
                if (newCatalog == null)
                {
                    return null;
                }
            }
            else
            {
                bool isCancelRequested = false;
                progressManager.OnCancelRequested += (s, e) => { isCancelRequested = true; };
                // The out parameter replaces the null catalog from the name lookup with the one
                // stored in the file.
                await Task.Run(()=>ExportFileHelper.ReadAssignmentHistory(bridgeExportFileContent.BridgeExportPreference.AssignmentHistoryCatalogFilePath, (data) => { }, out assignmentHistoryCollection,out catalog));
                catalog.Id = bridgeExportFileContent.Bridge.AssignmentHistoryCatalogId;
                catalog.Name = bridgeExportFileContent.Bridge.AssignmentHistoryCatalog.Name;

                foreach (var history in assignmentHistoryCollection)
                {
                    // History rows without a variable collection are left unchanged, and no hidden
                    // variables are added to them.
                    if (history.ResourceVariableCollection != null)
                    {
                        if (
                            !history.ResourceVariableCollection.Any(
                                a => a.VariableName == Constants.AssemblyDescriptionVariableName))
                        {
                            history.ResourceVariableCollection.Add(new HistoryVariable
                            {
                                VariableName = Constants.AssemblyDescriptionVariableName,
                                Order = -3 //not to be displayed
                            });
                        }
                        if (
                            !history.ResourceVariableCollection.Any(
                                a => a.VariableName == Constants.NotesVariableName))
                        {
                            history.ResourceVariableCollection.Add(new HistoryVariable
                            {
                                VariableName = Constants.NotesVariableName,
                                Order = -4 //not to be displayed
                            });
                        }
                    }
                }
                // Cancellation is checked only after the file is read and the variables are
                // patched, and before anything is saved, so a cancel leaves no catalog in the
                // database.
                if (isCancelRequested)
                {
                    progressManager.EndWaiting();
                    return null;
                }
                // The catalog record is saved first on the calling thread, then its history
                // records are saved on a worker thread under the catalog's new id.
                _bridgeDataService.SaveAssignmentHistoryCatalog(catalog);
                await Task.Run(() => _bridgeDataService.SaveAssignmentHistory(catalog.Id, assignmentHistoryCollection, false, false));                
            }
            
            return catalog;
        }

        /// <summary>
        /// Imports the backed-up takeoff project under the name chosen in the restore dialog, using
        /// the first takeoff link's system. The result records the old id and name so later bridges
        /// can reuse this import. Returns null when the preference is missing or excludes the
        /// takeoff project.
        /// </summary>
        private TkoProjectImportResult RestoreTkoProject(BridgeExportDto bridgeExportFileContent)
        {
            TkoProjectImportResult result = null;
            if (bridgeExportFileContent.BridgeExportPreference != null && bridgeExportFileContent.BridgeExportPreference.IncludeTkoProject)
            {
                // The old id and name are read before ProjectName is overwritten with the new name
                // on the next line.
                var oldProjectId = bridgeExportFileContent.BridgeExportPreference?.TakeoffBackupConfig?.ProjectId;
                var oldProjectName = bridgeExportFileContent.BridgeExportPreference?.TakeoffBackupConfig?.ProjectName;
                var path = bridgeExportFileContent.BridgeExportPreference.TkoFilePath;
                bridgeExportFileContent.BridgeExportPreference.TakeoffBackupConfig.ProjectName = bridgeExportFileContent.NewTkoProjectName;
                var takeoffContext = ServiceLocator.Current.GetInstance<ITakeoffEngineFactory>().GetTakeoffEngine(bridgeExportFileContent.Bridge.TakeoffProjectCollection.First().TkoSystemId);
                result = takeoffContext.ImportProject(path, bridgeExportFileContent.BridgeExportPreference.TakeoffBackupConfig);
                result.TakeoffProjectContext = takeoffContext;
                result.OldProjectId = oldProjectId;
                result.OldProjectName = oldProjectName;
            }
            return result;
        }

        /// <summary>
        /// Imports the backed-up estimate under its new name and opens it, applies the old-to-new
        /// id map, attaches the context to the bridge, saves the bridge and closes the estimate.
        /// Returns the new estimate project id, or an empty string when the preference is missing
        /// or excludes the estimate.
        /// </summary>
        private async Task<string> RestoreEstimate(Bridge.Core.Model.Bridge newBridge, BridgeExportDto bridgeExportFileContent, Dictionary<string, string> takeoffSourceMetadata)
        {
            var errorLogs = string.Empty;
            var projectId = string.Empty;            
            if (bridgeExportFileContent.BridgeExportPreference != null && bridgeExportFileContent.BridgeExportPreference.IncludeEstimate)
            {                
                var path = bridgeExportFileContent.BridgeExportPreference.EstimateFilePath;                
                var estimateContext = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>().GetEstimatingEngine(bridgeExportFileContent.Bridge.Estimate.EstSystemId);
                bridgeExportFileContent.BridgeExportPreference.EstimateBackupConfig.EstimateName = bridgeExportFileContent.NewEstimateName;
                projectId = await estimateContext.ImportEstimate(path, bridgeExportFileContent.BridgeExportPreference.EstimateBackupConfig);
                bool reconnectRequired = false;
                estimateContext.Load(projectId, out errorLogs, out reconnectRequired);
                estimateContext.UpdateAssignmentReference(takeoffSourceMetadata);
                newBridge.Estimate.EstimateContext = estimateContext;
                _bridgeDataService.UpdateBridge(newBridge);
                estimateContext.Close(a => { }, false, out errorLogs);
            }
            return projectId;
        }

        /// <summary>
        /// Used when the estimate was already imported for an earlier bridge. It opens that
        /// estimate by id, applies this bridge's id map, saves the context onto the bridge and
        /// closes the estimate.
        /// </summary>
        private void UpdateAssignmentReference(Bridge.Core.Model.Bridge newBridge, string estimateProjectId, BridgeExportDto bridgeExportFileContent,
            Dictionary<string, string> takeoffSourceMetadata)
        {
            var estimateContext = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>()
                .GetEstimatingEngine(bridgeExportFileContent.Bridge.Estimate.EstSystemId);
            var errorLogs = string.Empty;
            var reconnectRequired = false;            
            estimateContext.Load(estimateProjectId, out errorLogs, out reconnectRequired);
            estimateContext.UpdateAssignmentReference(takeoffSourceMetadata);
            newBridge.Estimate.EstimateContext = estimateContext;
            _bridgeDataService.UpdateBridge(newBridge);
            estimateContext.Close(a => { }, false, out errorLogs);            
        }
        
        /// <summary>
        /// Picks a catalog id for a restored bridge whose own catalog is absent. It tries the
        /// user's last-used catalog if that still exists, then the catalog with the fixed id below,
        /// then the first catalog by name. With no catalogs at all, FirstOrDefault yields null and
        /// reading Id throws.
        /// </summary>
        private async Task<string> GetDefaultAssignmentHistoryCatalog()
        {
            var catalogCollection = await Task.Run(() => new ObservableCollection<Bridge.Core.Model.AssignmentHistoryCatalog>(
                _bridgeDataService.GetAssignmentHistoryCatalogCollection().OrderBy(item => item.Name)));
            // The user's stored choice is kept only if it is still in the catalog list; a removed
            // catalog falls through to the next option.
            var assignmentHistoryCatalogId = _bridgeSettings.User.LastUsedAssignmentHistoryCatalogIdInCreateBridgeScreen;
            if (!string.IsNullOrEmpty(assignmentHistoryCatalogId))
            {
                var displayedItemCatalog = catalogCollection.FirstOrDefault(a => a.Id == assignmentHistoryCatalogId);
                if (displayedItemCatalog != null)
                {
                    assignmentHistoryCatalogId = displayedItemCatalog.Id;
                }
                else
                {
                    assignmentHistoryCatalogId = string.Empty;
                }
            }

            if (string.IsNullOrEmpty(assignmentHistoryCatalogId))
            {
                var defaultCatalog =
                    catalogCollection.FirstOrDefault(
                        a => a.Id == "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a");
                if (defaultCatalog != null)
                {
                    assignmentHistoryCatalogId = defaultCatalog.Id;
                }
                else
                {
                    assignmentHistoryCatalogId = string.Empty;
                }
            }
            if (string.IsNullOrEmpty(assignmentHistoryCatalogId))
            {
                // The list was sorted by name, so this is the alphabetically first catalog.
                assignmentHistoryCatalogId = catalogCollection.FirstOrDefault().Id;
            }
            return assignmentHistoryCatalogId;
        }
        #endregion

        /// <summary>
        /// Shows the merge dialog with the loaded bridge as target, or null when none is loaded.
        /// This checks BridgeContext's IsProjectLoaded rather than the shell's. On OK it loads the
        /// bridge the dialog selected, by id.
        /// </summary>
        public void MergeBridge()
        {
            var viewModel = ServiceLocator.Current.GetInstance<MergeProjectViewModel>();
            var view = viewModel.View as IMergeProjectView;
            Bridge.Core.Model.Bridge mergeTo = null;
            if (BridgeContext.Instance.IsProjectLoaded)
            {
                mergeTo = BridgeContext.Instance.Bridge;
            }
            viewModel.Load(mergeTo);
            var dialogService = ServiceLocatorHelper.Instance.ModalDialogService;
            bool result = false;
            dialogService.ShowDialog(view, viewModel, data =>
            {
                result = view.DialogResult.HasValue && view.DialogResult.Value;
            });
            if (result)
            {
                LoadBridge(viewModel.SelectedBridgeId);
            }
        }        
    }
}
