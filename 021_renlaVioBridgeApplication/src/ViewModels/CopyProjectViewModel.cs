/*
 * Runs a wizard that copies the open bridge, and every bridge sharing its estimating system and
 * first takeoff project, into new bridges under a user-chosen project name. Init must run first:
 * it calls LoadLinkedProjects to build the linked-bridge list, collects one estimate backup
 * configuration per bridge name, and asks the engines for restore configuration windows.
 * AddBridgeProjects then turns the chosen entries into ExportProjectData. The
 * IsProjectDetailsValid, IsSelectedProjectDetailsValid and IsSingleProjectDataValid checks and
 * ShowBackupFiles read that shared state. CopyProject closes the bridge, exports it to a temporary
 * archive, reads it back, renames each entry, restores it and publishes the new bridges.
 */
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Application.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation;
using System.Waf.Presentation.Services;
using System.Windows;

using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.Model;
using System.Threading.Tasks;
using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Bridge.EstimatingInterface;
using System.IO;

using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Core;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// MEF export with a NonShared creation policy, so each import gets its own instance and wizard
    /// state is not carried between uses.
    /// </summary>
    [Export(typeof(CopyProjectViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CopyProjectViewModel : ViewModelBase<ICopyProjectView>
    {
        #region Data Members
        private readonly IMessageService _messageService;
        private readonly IBridgeDataService _bridgeDataService;
        /// <summary>
        /// Supplied by the estimating engine in Init; when it is null, the validators skip its
        /// IsValid check.
        /// </summary>
        private RestoreConfigWindow _estimatingRestoreConfigurationView;
        private string _projectName;
        private string _assignmentHistoryCatalog;
        private string _bridgeBackupFileName;
        private string _notes;
        private RestoreParametersConfigWindow _estimatingRestoreParametersConfigView;
        private TakeoffRestoreConfigWindow _tkoRestoreConfigurationView;
        /// <summary>
        /// Cache filled on the first LoadLinkedProjects call; later calls rebuild the info list
        /// from it without querying the data service again.
        /// </summary>
        private List<BridgeSummary> _linkedBridgeProjects;
        private readonly ILogger _logger;
        private IBridgeSettings _bridgeSettings;
        /// <summary>
        /// Injected through the importing constructor; performs the close, export, read-back and
        /// restore steps used by CopyProject.
        /// </summary>
        private BridgeController _bridgeController;
        private BridgeSummary _bridgeSummary;
        /// <summary>
        /// Position in this list drives the "(n)" name suffixes used by the validators and
        /// ShowBackupFiles, so reordering or filtering it changes generated names.
        /// </summary>
        private ObservableCollection<LinkedBridgeProjectInfo> _linkedBridgeProjectInfoCollection;
        /// <summary>
        /// These visibility flags are bound by the view; the constructor opens on the details page
        /// with Next shown and Finish hidden.
        /// </summary>
        private bool _addProjectScreenVisible;
        private bool _projectDetailsVisible;
        private bool _projectSavedDialogVisible;
        private ObservableCollection<BridgeSummary> _bridgeProjectCollection;
        private bool _backActionVisible;
        private bool _nextActionVisible;
        private bool _finishActionVisible;
        /// <summary>
        /// Keyed by original bridge name and filled in Init; only the first configuration per name
        /// is kept, and CopyProject and IsSelectedProjectDetailsValid look entries up by that name.
        /// </summary>
        private Dictionary<string, EstimateBackupConfig> _estimateBackupConfigCollection;
        private string _successMessage;
        private bool _backupFilesVisible;
        private ObservableCollection<string> _bridgeBackupFileNameCollection;
        private ObservableCollection<string> _assignmentHistoryCatalogCollection;
        private ObservableCollection<string> _tkoProjectNameCollection;
        private ObservableCollection<string> _estimateProjectNameCollection;
        /// <summary>
        /// Guard set while CopyProject runs so a repeated call returns early instead of starting a
        /// second export.
        /// </summary>
        private bool _restoreInProgress;
        #endregion

        #region Property Notify
        /// <summary>
        /// Set only after a restore returns at least one bridge.
        /// </summary>
        public string SuccessMessage
        {
            get { return _successMessage; }
            set
            {
                _successMessage = value;
                RaisePropertyChanged(() => SuccessMessage);
            }
        }

        public bool ProjectDetailsVisible
        {
            get { return _projectDetailsVisible; }
            set
            {
                _projectDetailsVisible = value;
                RaisePropertyChanged(() => ProjectDetailsVisible);
            }
        }

        public bool AddProjectScreenVisible
        {
            get { return _addProjectScreenVisible; }
            set
            {
                _addProjectScreenVisible = value;
                RaisePropertyChanged(() => AddProjectScreenVisible);
            }
        }

        /// <summary>
        /// Replaced in CopyProject with the restored bridges, sorted by name.
        /// </summary>
        public ObservableCollection<BridgeSummary> BridgeProjectCollection
        {
            get { return _bridgeProjectCollection; }
            set
            {
                _bridgeProjectCollection = value;
                RaisePropertyChanged(() => BridgeProjectCollection);
            }
        }

        public bool BackActionVisible
        {
            get { return _backActionVisible; }
            set
            {
                _backActionVisible = value;
                RaisePropertyChanged(() => BackActionVisible);
            }
        }

        public bool NextActionVisible
        {
            get { return _nextActionVisible; }
            set
            {
                _nextActionVisible = value;
                RaisePropertyChanged(() => NextActionVisible);
            }
        }

        public bool FinishActionVisible
        {
            get { return _finishActionVisible; }
            set
            {
                _finishActionVisible = value;
                RaisePropertyChanged(() => FinishActionVisible);
            }
        }

        public bool BackupFilesVisible
        {
            get { return _backupFilesVisible; }
            set
            {
                _backupFilesVisible = value;
                RaisePropertyChanged(() => BackupFilesVisible);
            }
        }

        /// <summary>
        /// Filled by ShowBackupFiles with one ".bpx" name per distinct assignment history catalog
        /// among the selected entries.
        /// </summary>
        public ObservableCollection<string> AssignmentHistoryCatalogCollection
        {
            get { return _assignmentHistoryCatalogCollection; }
            set
            {
                _assignmentHistoryCatalogCollection = value;
                RaisePropertyChanged(() => AssignmentHistoryCatalogCollection);
            }
        }

        public ObservableCollection<string> EstimateProjectNameCollection
        {
            get { return _estimateProjectNameCollection; }
            set
            {
                _estimateProjectNameCollection = value;
                RaisePropertyChanged(() => EstimateProjectNameCollection);
            }
        }

        public ObservableCollection<string> TkoProjectNameCollection
        {
            get { return _tkoProjectNameCollection; }
            set
            {
                _tkoProjectNameCollection = value;
                RaisePropertyChanged(() => TkoProjectNameCollection);
            }
        }

        /// <summary>
        /// Returns true only when the restore yields at least one bridge; cancellation, export
        /// errors and exceptions show a message and return false, and an empty or null restore
        /// result returns false without a message.
        /// </summary>
        public async Task<bool> CopyProject()
        {
            List<BridgeExportDto> backupDataCollection = null;
            var progressManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<IProgressManager>();
            try
            {
                // A call made while a copy is running reports true without doing any work.
                if (_restoreInProgress)
                {
                    return true;
                }
                _restoreInProgress = true;
                // A GUID file name with the ".betzip" extension keeps each export archive in the
                // temp folder unique.
                string tempArchiveFullPath = Path.Combine(_bridgeSettings.GetTempDirectoryFolderPath(), string.Format("{0}{1}", Guid.NewGuid().ToString(), ".betzip"));

                // The open bridge is closed before exporting, with the auto-backup check on and
                // unsaved changes not ignored.
                _bridgeController.CloseBridge(checkForAutoBackup: true, ignoreUnsavedChanges: false, openEstimateAtSource: false);

                progressManager.BeginWaiting(true, canCancel: true, text: string.Empty);

                // Exports the bridges listed in ExportProjectData, so AddBridgeProjects must have
                // filled it beforehand.
                var result = await _bridgeController.ExportProject(ExportProjectData, tempArchiveFullPath, progressManager, false);

                // The warning says files may already exist because the export can create projects
                // in the other applications before it is cancelled.
                if (result.IsCancelled)
                {
                    _messageService.ShowWarning(null, "The COPY operation was cancelled. Please note that the new files may already have been created in the estimate and takeoff applications.");
                    return false;
                }

                if (!result.IsSuccess)
                {
                    _messageService.ShowError(result.Error);
                    return false;
                }

                // Waiting is started again for the read-back of the archive just written.
                progressManager.BeginWaiting(true, canCancel: true, text: string.Empty);
                backupDataCollection = await _bridgeController.ReadProjectExportFileContent(tempArchiveFullPath, progressManager);

                // Names follow position: with ProjectName "Tower" and three entries they become
                // "Tower(1)", "Tower(2)" and "Tower(3)"; with a single entry the name stays
                // "Tower".
                for (int i = 0; i < backupDataCollection.Count; i++)
                {
                    string name = ProjectName;
                    if (backupDataCollection.Count > 1)
                    {
                        name = string.Format("{0}({1})", name, i + 1);
                    }
                    BridgeExportDto backupData = backupDataCollection[i];

                    // The configuration gathered in Init overrides the exported one only when Init
                    // stored one under this bridge name.
                    if (_estimateBackupConfigCollection.ContainsKey(backupData.Bridge.Name))
                    {
                        backupData.BridgeExportPreference.EstimateBackupConfig = _estimateBackupConfigCollection[backupData.Bridge.Name]; ;
                    }

                    // The new bridge name comes from the user-edited linked entry matched on the
                    // original bridge name, while the estimate and takeoff names both use the
                    // suffixed project name.
                    backupData.NewBridgeName = LinkedBridgeProjectInfoCollection.FirstOrDefault(a => a.BridgeName == backupData.Bridge.Name).NewBridgeName;
                    backupData.NewEstimateName = name;
                    backupData.NewTkoProjectName = name;
                    backupData.BridgeExportPreference.ProjectName = name;
                }

                // Restores every renamed entry in one call; the returned summaries become the
                // bridge list the user picks from.
                var result1 = await _bridgeController.RestoreProject(backupDataCollection);

                progressManager.EndWaiting();
                if (result1 != null && result1.Count > 0)
                {
                    BridgeProjectCollection = new ObservableCollection<BridgeSummary>(result1.OrderBy(a => a.Name));
                    SuccessMessage = string.Format("The takeoff project '{0}' has been successfully copied. Please select a Bridge and click OK to load it.", ProjectName);

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                progressManager.EndWaiting();
                _logger.LogError(ex);

                string strException = "An error occured when copying the project. Please note that the new files may already have been created in the estimate and takeoff applications." + Environment.NewLine + Environment.NewLine + ex.Message;
                _messageService.ShowError(strException);
                return false;
            }
            finally
            {
                _restoreInProgress = false;
            }
        }

        /// <summary>
        /// Takeoff engine window built in Init from the current takeoff project's backup
        /// configuration; it validates with the suffixed or plain project name.
        /// </summary>
        public TakeoffRestoreConfigWindow TkoRestoreConfigurationView
        {
            get { return _tkoRestoreConfigurationView; }
            set
            {
                _tkoRestoreConfigurationView = value;
                RaisePropertyChanged(() => TkoRestoreConfigurationView);
            }
        }

        /// <summary>
        /// Estimating engine window built in Init from all collected estimate backup
        /// configurations.
        /// </summary>
        public RestoreConfigWindow EstimatingRestoreConfigurationView
        {
            get { return _estimatingRestoreConfigurationView; }
            set
            {
                _estimatingRestoreConfigurationView = value;
                RaisePropertyChanged(() => EstimatingRestoreConfigurationView);
            }
        }

        /// <summary>
        /// Estimating restore-parameters window; its IsValid takes no name, so it checks the same
        /// settings for every bridge.
        /// </summary>
        public RestoreParametersConfigWindow EstimatingRestoreParametersConfigView
        {
            get { return _estimatingRestoreParametersConfigView; }
            set
            {
                _estimatingRestoreParametersConfigView = value;
                RaisePropertyChanged(() => EstimatingRestoreParametersConfigView);
            }
        }

        /// <summary>
        /// Base name for every generated bridge, estimate, takeoff and catalog name; Init resets it
        /// to empty.
        /// </summary>
        public string ProjectName
        {
            get { return _projectName; }
            set
            {
                _projectName = value;
                RaisePropertyChanged(() => ProjectName);
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Services come from the service locator while the controller is injected by MEF; the
        /// export data starts empty until AddBridgeProjects fills it.
        /// </summary>
        [ImportingConstructor]
        public CopyProjectViewModel(ICopyProjectView view, BridgeController bridgeController)
            : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;

            ExportProjectData = new ExportProjectData();
            ProjectDetailsVisible = true;
            FinishActionVisible = false;
            NextActionVisible = true;

            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;

            _bridgeController = bridgeController;
            _logger = ServiceLocatorHelper.Instance.Logger;
        }
        #endregion

        #region
        /// <summary>
        /// Builds the preview lists of backup file names the copy will produce, using the same
        /// suffix rule as CopyProject, and sets the titles of the view's backup tiles.
        /// </summary>
        public void ShowBackupFiles()
        {
            List<string> bridgeBackupFileNameCollection = new List<string>();
            // Only selected entries count; each contributes NewBridgeName plus ".bexp", and
            // Distinct collapses repeated names before sorting.
            bridgeBackupFileNameCollection.AddRange(LinkedBridgeProjectInfoCollection.Where(a => a.IsSelected == true).Select(a => $"{a.NewBridgeName}.bexp"));
            BridgeBackupFileNameCollection = new ObservableCollection<string>(bridgeBackupFileNameCollection.Distinct().OrderBy(a => a));

            // Keyed by catalog id, so entries sharing a catalog yield one name; the suffix uses
            // the index in the full list, so with "Tower", entry 0 unselected and entries 1 and 2
            // sharing a catalog, only "Tower(2).bpx" appears.
            Dictionary<string, string> assignmentHistoryCatalogCollection = new Dictionary<string, string>();
            List<string> assignmentHistoryNames = new List<string>();
            for (int i = 0; i < LinkedBridgeProjectInfoCollection.Count; i++)
            {
                LinkedBridgeProjectInfo linkedBridgeProjectInfo = LinkedBridgeProjectInfoCollection[i];
                if (linkedBridgeProjectInfo.IsSelected)
                {
                    if (!assignmentHistoryCatalogCollection.ContainsKey(linkedBridgeProjectInfo.AssignmentHistoryCatalogId))
                    {
                        string name = ProjectName;
                        if (LinkedBridgeProjectInfoCollection.Count > 1)
                        {
                            name = string.Format("{0}({1})", name, i + 1);
                        }
                        assignmentHistoryNames.Add(string.Format("{0}.bpx", name));

                        assignmentHistoryCatalogCollection.Add(linkedBridgeProjectInfo.AssignmentHistoryCatalogId, string.Format("{0}.bpx", name));
                        // Reassigned after each new catalog, so the final assignment holds every
                        // name, sorted.
                        AssignmentHistoryCatalogCollection = new ObservableCollection<string>(assignmentHistoryNames.Distinct().OrderBy(a => a));
                    }
                }
            }

            List<string> tkoSaveFileNames = new List<string>();


            // A single takeoff name is shown because LoadLinkedProjects keeps only bridges whose
            // first takeoff project matches the current one.
            ITakeoffProjectContext takeoffProjectContext = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First().TakeoffProjectContext;
            string extension = takeoffProjectContext.GetProjectBackupFileExtension();
            string tkoProjectName = ProjectName;
            // The takeoff name gets the "(1)" suffix whenever the list has more than one entry,
            // matching the name the first entry receives in CopyProject.
            if (LinkedBridgeProjectInfoCollection.Count > 1)
            {
                tkoProjectName = string.Format("{0}({1})", tkoProjectName, 1);
            }
            TkoProjectNameCollection = new ObservableCollection<string>() { tkoProjectName };

            // The tile title comes from the display name on the takeoff context type's
            // ExportTakeoffEngineAttribute; one specific display name is shortened, and " Project"
            // is appended in every case.
            var engineAttribute = (ExportTakeoffEngineAttribute)Attribute.GetCustomAttribute(takeoffProjectContext.GetType(), typeof(ExportTakeoffEngineAttribute));
            var engineName = engineAttribute.ApplicationDisplayName;
            if (engineName.ToLowerInvariant() == "renlavio dimension")
            {
                engineName = "Dimension";
            }
            engineName += " Project";
            ViewCore.SetTkoProjectBackupTile(engineName);

            // Estimate names are keyed by estimate project id and use the ".zip" extension, with
            // the same index-based suffix as the catalog names.
            Dictionary<string, string> estimateSaveFileNameHash = new Dictionary<string, string>();
            List<string> estimateSaveFileNames = new List<string>();
            for (int i = 0; i < LinkedBridgeProjectInfoCollection.Count; i++)
            {
                LinkedBridgeProjectInfo linkedBridgeProjectInfo = LinkedBridgeProjectInfoCollection[i];
                if (linkedBridgeProjectInfo.IsSelected)
                {
                    if (!estimateSaveFileNameHash.ContainsKey(linkedBridgeProjectInfo.EstProjectId))
                    {
                        string name = ProjectName;
                        if (LinkedBridgeProjectInfoCollection.Count > 1)
                        {
                            name = string.Format("{0}({1})", name, i + 1);
                        }
                        estimateSaveFileNames.Add(string.Format("{0}.zip", name));

                        estimateSaveFileNameHash.Add(linkedBridgeProjectInfo.EstProjectId, string.Format("{0}.zip", name));
                        EstimateProjectNameCollection = new ObservableCollection<string>(estimateSaveFileNames.Distinct().OrderBy(a => a));

                        // The estimate tile title is set only when at least one selected entry
                        // adds an estimate name.
                        ViewCore.SetEstimateProjectBackupTile("Sage Estimate");
                    }
                }
            }
        }
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                RaisePropertyChanged(() => Notes);
            }
        }

        public string BridgeBackupFileName
        {
            get { return _bridgeBackupFileName; }
            set
            {
                _bridgeBackupFileName = value;
                RaisePropertyChanged(() => BridgeBackupFileName);
            }
        }
        public string AssignmentHistoryCatalog
        {
            get { return _assignmentHistoryCatalog; }
            set
            {
                _assignmentHistoryCatalog = value;
                RaisePropertyChanged(() => AssignmentHistoryCatalog);
            }
        }
        public ObservableCollection<LinkedBridgeProjectInfo> LinkedBridgeProjectInfoCollection
        {
            get { return _linkedBridgeProjectInfoCollection; }
            set
            {
                _linkedBridgeProjectInfoCollection = value;
                RaisePropertyChanged(() => LinkedBridgeProjectInfoCollection);
            }
        }
        /// <summary>
        /// Filled by AddBridgeProjects and read by IsSelectedProjectDetailsValid and by the export
        /// in CopyProject.
        /// </summary>
        public ExportProjectData ExportProjectData { get; set; }

        /// <summary>
        /// Plain auto-property; setting it raises no change notification.
        /// </summary>
        public string SelectedBridgeId
        {
            get;
            set;
        }

        public bool ProjectSavedDialogVisible
        {
            get { return _projectSavedDialogVisible; }
            set
            {
                _projectSavedDialogVisible = value;
                RaisePropertyChanged(() => ProjectSavedDialogVisible);
            }
        }

        public ObservableCollection<string> BridgeBackupFileNameCollection
        {
            get { return _bridgeBackupFileNameCollection; }
            set
            {
                _bridgeBackupFileNameCollection = value;
                RaisePropertyChanged(() => BridgeBackupFileNameCollection);
            }
        }

        /// <summary>
        /// Read-only view of the CopyProject guard flag; it raises no property-change notification.
        /// </summary>
        public bool RestoreInProgress { get { return _restoreInProgress; } }
        #endregion

        #region Methods
        /// <summary>
        /// With no argument the view's selected projects are used and an empty selection is
        /// rejected with a message; with an argument only that entry is used.
        /// </summary>
        public bool AddBridgeProjects(LinkedBridgeProjectInfo projectInfo = null)
        {
            List<LinkedBridgeProjectInfo> linkedBridgeProjectInfoCollection = new List<LinkedBridgeProjectInfo>();
            if (projectInfo == null)
            {
                linkedBridgeProjectInfoCollection = ViewCore.GetSelectedProjects().ToList();
                if (!linkedBridgeProjectInfoCollection.Any())
                {
                    _messageService.ShowError("Please select at least one project");
                    return false;
                }
            }
            else
            {
                linkedBridgeProjectInfoCollection.Add(projectInfo);
            }

            // The backup list is replaced on each call, so the export reflects only the most
            // recent selection.
            ExportProjectData.BridgeBackupProjectInfoCollection = new List<BridgeBackupProjectInfo>();
            List<string> estimateProjectIdCollection = new List<string>();
            List<string> tkoProjectIdCollection = new List<string>();
            foreach (LinkedBridgeProjectInfo linkedBridgeProjectInfo in linkedBridgeProjectInfoCollection)
            {
                estimateProjectIdCollection.Add(linkedBridgeProjectInfo.EstProjectId);
                tkoProjectIdCollection.Add(linkedBridgeProjectInfo.TkoProjectId);
                // Bridge identity, estimating system and takeoff projects come from the stored
                // summary, while the estimate project id comes from the linked entry.
                ExportProjectData.BridgeBackupProjectInfoCollection.Add(new BridgeBackupProjectInfo()
                {
                    Id = linkedBridgeProjectInfo.BridgeSummary.Id,
                    BridgeId = linkedBridgeProjectInfo.BridgeSummary.BridgeId,
                    Name = linkedBridgeProjectInfo.BridgeSummary.Name,
                    EstSystemId = linkedBridgeProjectInfo.BridgeSummary.EstSystemId,
                    EstProjectId = linkedBridgeProjectInfo.EstProjectId,
                    TakeoffProjectCollection = linkedBridgeProjectInfo.BridgeSummary.TakeoffProjectCollection
                });
            }
            return true;
        }

        /// <summary>
        /// With several entries, blank NewBridgeName values get a positional suffix and typed names
        /// are kept, so "Tower" over three entries with the second named "Annex" gives "Tower(1)",
        /// "Annex" and "Tower(3)"; with one entry its name is always overwritten with ProjectName.
        /// </summary>
        public bool IsProjectDetailsValid()
        {
            if (string.IsNullOrWhiteSpace(ProjectName))
            {
                _messageService.ShowError("Please enter Project Name");
                return false;
            }

            if (LinkedBridgeProjectInfoCollection.Count > 1)
            {
                for (int i = 0; i < LinkedBridgeProjectInfoCollection.Count; i++)
                {
                    LinkedBridgeProjectInfo linkedBridgeInfo = LinkedBridgeProjectInfoCollection[i];
                    if (string.IsNullOrWhiteSpace(linkedBridgeInfo.NewBridgeName))
                    {
                        linkedBridgeInfo.NewBridgeName = string.Format("{0}({1})", ProjectName, i + 1);
                    }
                }
            }
            else
            {
                LinkedBridgeProjectInfoCollection[0].NewBridgeName = ProjectName;
            }
            return true;
        }

        /// <summary>
        /// Validates the multi-bridge copy: the base name, unique new bridge names among selected
        /// entries, names not already in the database, and each restore window for every bridge in
        /// the export list.
        /// </summary>
        public bool IsSelectedProjectDetailsValid()
        {
            if (string.IsNullOrWhiteSpace(ProjectName))
            {
                _messageService.ShowError("Please enter Project Name");
                return false;
            }

            // Grouping the selected names and skipping the first of each group leaves only
            // repeats, so ["A", "B", "A"] yields "A"; the default string comparison is
            // case-sensitive, so "a" and "A" are not treated as duplicates.
            IEnumerable<string> duplicates2 = LinkedBridgeProjectInfoCollection.Where(a => a.IsSelected == true).Select(a => a.NewBridgeName).GroupBy(s => s).SelectMany(grp => grp.Skip(1));
            if (duplicates2.Any())
            {
                _messageService.ShowError(string.Format("The Bridge Name {0} is already in use. Please specify a different project name.", duplicates2.First()));
                return false;
            }

            // Runs over the export list built by AddBridgeProjects, so the suffix index here
            // follows that list rather than the linked-entry list.
            for (int i = 0; i < ExportProjectData.BridgeBackupProjectInfoCollection.Count; i++)
            {
                BridgeBackupProjectInfo backupBridge = ExportProjectData.BridgeBackupProjectInfoCollection[i];

                EstimateBackupConfig estimateBackupConfig = _estimateBackupConfigCollection[backupBridge.Name];

                string name = ProjectName;
                if (ExportProjectData.BridgeBackupProjectInfoCollection.Count > 1)
                {
                    name = string.Format("{0}({1})", name, i + 1);
                }

                // The new name is taken from the linked entry with the same BridgeId as the export
                // entry.
                string newBridgeName = LinkedBridgeProjectInfoCollection.First(a => a.BridgeId == backupBridge.BridgeId).NewBridgeName;
                if (string.IsNullOrWhiteSpace(newBridgeName))
                {
                    _messageService.ShowError("Bridge name cannot be empty.");
                    return false;
                }
                // A name already stored in the database is rejected, so the restore never collides
                // with an existing bridge.
                if (_bridgeDataService.GetBridgeByName(newBridgeName) != null)
                {
                    _messageService.ShowError(string.Format("Bridge with the name '{0}' already exists in the database.", newBridgeName) + "\nPlease specify a different name.");
                    return false;
                }

                if (EstimatingRestoreParametersConfigView != null)
                {
                    string message = string.Empty;
                    if (!EstimatingRestoreParametersConfigView.IsValid(out message))
                    {
                        _messageService.ShowError(message);
                        return false;
                    }
                }

                if (EstimatingRestoreConfigurationView != null)
                {
                    string message = string.Empty;
                    // The estimating window is checked with the per-bridge suffixed name, the same
                    // name CopyProject gives the estimate.
                    if (!EstimatingRestoreConfigurationView.IsValid(name, out message))
                    {
                        _messageService.ShowError(message);
                        return false;
                    }
                }

                if (TkoRestoreConfigurationView != null)
                {
                    string message = string.Empty;
                    if (!TkoRestoreConfigurationView.IsValid(name, out message))
                    {
                        _messageService.ShowError(message);
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Single-project variant: ProjectName itself is the new bridge name, so it is checked
        /// against the database and passed unsuffixed to the restore windows.
        /// </summary>
        public bool IsSingleProjectDataValid()
        {
            if (string.IsNullOrWhiteSpace(ProjectName))
            {
                _messageService.ShowError("Please enter Project Name");
                return false;
            }

            if (_bridgeDataService.GetBridgeByName(ProjectName) != null)
            {
                _messageService.ShowError(string.Format("Bridge with the name '{0}' already exists in the database. ", ProjectName) + "Please specify a different name.");
                return false;
            }

            if (EstimatingRestoreParametersConfigView != null)
            {
                string message = string.Empty;
                if (!EstimatingRestoreParametersConfigView.IsValid(out message))
                {
                    _messageService.ShowError(message);
                    return false;
                }
            }

            if (EstimatingRestoreConfigurationView != null)
            {
                string message = string.Empty;
                if (!EstimatingRestoreConfigurationView.IsValid(ProjectName, out message))
                {
                    _messageService.ShowError(message);
                    return false;
                }
            }

            if (TkoRestoreConfigurationView != null)
            {
                string message = string.Empty;
                if (!TkoRestoreConfigurationView.IsValid(ProjectName, out message))
                {
                    _messageService.ShowError(message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Prepares wizard state for the currently open bridge; the other methods depend on the
        /// lists and windows set here.
        /// </summary>
        public void Init()
        {
            // Clears any name left from earlier use of this instance.
            ProjectName = string.Empty;
            Core.Model.Bridge currentBridge = BridgeContext.Instance.Bridge;

            _bridgeSummary = _bridgeDataService.GetBridgeSummary(currentBridge.BridgeId,
                Core.Services.ServiceLocatorHelper.Instance.EstimatingEngineFactory.MultipleEstSourceExists);

            // One estimating engine, chosen by the current bridge's system, serves every linked
            // bridge, which holds because LoadLinkedProjects keeps only bridges on that same
            // estimating system.
            IEstimateContext estimateContextBridge = ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetEstimatingEngine(currentBridge.Estimate.EstSystemId);

            LoadLinkedProjects();

            // A bridge whose estimate backup configuration raises EstimateEngineException is
            // logged and marked deleted so it is dropped below; other exceptions are not caught
            // here.
            _estimateBackupConfigCollection = new Dictionary<string, EstimateBackupConfig>();
            foreach (LinkedBridgeProjectInfo linkedBridgeProjectInfo in LinkedBridgeProjectInfoCollection)
            {
                EstimateBackupConfig estimateBackupConfig = null;
                try
                {
                    estimateBackupConfig = estimateContextBridge.GetBackupConfiguration(linkedBridgeProjectInfo.EstProjectId);
                }
                catch (EstimateEngineException ex)
                {
                    _logger.LogError(ex);
                    linkedBridgeProjectInfo.IsDeleted = true;
                    continue;
                }

                // When two entries share a bridge name, the first configuration is kept.
                if (!_estimateBackupConfigCollection.ContainsKey(linkedBridgeProjectInfo.BridgeName))
                {
                    _estimateBackupConfigCollection.Add(linkedBridgeProjectInfo.BridgeName, estimateBackupConfig);
                }
            }
            // Rebuilding the collection drops the deleted entries and raises a change notification
            // for the new instance.
            LinkedBridgeProjectInfoCollection = new ObservableCollection<LinkedBridgeProjectInfo>(LinkedBridgeProjectInfoCollection.Where(a => a.IsDeleted == false));

            // The takeoff engine comes from the current bridge's first takeoff project, whose
            // backup configuration alone feeds the takeoff restore window.
            ITakeoffProjectContext takeoffProjectContextBridge = ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetTakeoffEngine(currentBridge.TakeoffProjectCollection.First().TkoSystemId);
            EstimatingRestoreConfigurationView = estimateContextBridge.GetRestoreConfigurationWindow(_estimateBackupConfigCollection.Values.ToList());
            EstimatingRestoreParametersConfigView = estimateContextBridge.GetRestoreParamatersConfigurationWindow(_estimateBackupConfigCollection.Values.ToList());
            TkoRestoreConfigurationView = takeoffProjectContextBridge.GetRestoreConfigurationWindow(new List<TakeoffBackupConfig>() {
                takeoffProjectContextBridge.GetBackupConfiguration(currentBridge.TakeoffProjectCollection.First().TkoProjectId) });
        }

        /// <summary>
        /// Builds the linked-entry list from bridges that use the current bridge's estimating
        /// system and whose first takeoff project is the current one; every entry starts selected.
        /// </summary>
        public void LoadLinkedProjects()
        {
            BridgrenlaVioProject currentTkoProject = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First();
            // The data-service query runs only once per instance; later calls reuse the cached
            // bridge list.
            if (_linkedBridgeProjects == null)
            {
                //Select bridges which have a takeoff project
                var bridgeSummaryCollection = _bridgeDataService.GetBridgeSummaryCollection(Core.Services.ServiceLocatorHelper.Instance.EstimatingEngineFactory.MultipleEstSourceExists); ;

                // Bridges without takeoff projects are logged here and then filtered out, because
                // the matching below reads their first takeoff project.
                foreach (var item in bridgeSummaryCollection)
                {
                    if (item.TakeoffProjectCollection == null || item.TakeoffProjectCollection.Any() == false)
                    {
                        _logger.Log(string.Format("The takeoff project does not exist for the BRIDGE {0}", item.Name));
                    }
                }

                bridgeSummaryCollection = bridgeSummaryCollection.Where(a => (a.TakeoffProjectCollection != null && a.TakeoffProjectCollection.Any()));

                _linkedBridgeProjects = bridgeSummaryCollection.Where(a => a.EstSystemId == BridgeContext.Instance.Bridge.Estimate.EstSystemId &&
                a.TakeoffProjectCollection.First().TkoProjectId == currentTkoProject.TkoProjectId).ToList();
            }
            // A fresh collection is built on each call, so any earlier selection or typed bridge
            // names are reset.
            LinkedBridgeProjectInfoCollection = new ObservableCollection<LinkedBridgeProjectInfo>();
            for (int i = 0; i < _linkedBridgeProjects.Count; i++)
            {
                BridgeSummary item = _linkedBridgeProjects[i];
                if (item.TakeoffProjectCollection.Any())
                {
                    // The estimate project id is fetched from the data service once for each
                    // bridge as its entry is built.
                    LinkedBridgeProjectInfoCollection.Add(new LinkedBridgeProjectInfo()
                    {
                        IsSelected = true,
                        BridgeSummary = item,
                        BridgeId = item.BridgeId,
                        BridgeName = item.Name,
                        TkoProjectId = item.TakeoffProjectCollection.First().TkoProjectId,
                        EstProjectId = _bridgeDataService.GetBridgeEstimateProject(item.BridgeId).EstimateProjectId,
                        AssignmentHistoryCatalogId = item.AssignmentHistoryCatalogId,
                        CreatedBy = item.CreatedBy,
                        CreatedOn = item.CreatedOn
                    });
                }
            }
        }
        #endregion
    }
}
