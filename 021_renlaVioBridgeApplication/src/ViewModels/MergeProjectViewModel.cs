/*
 * Runs the merge wizard, which combines several bridges of one estimating system into a new
 * composite bridge. Load sets the open bridge and OnLoaded lists all bridge summaries. The view
 * then steps through the Is…Valid checks and the setup methods in order, and the visibility flags
 * switch its screens. AddSelectedProjects stores the chosen bridges in _selectedBridges, and the
 * backup setup and Merge both rely on that list, so it must run first. Submit makes an optional
 * backup export and then calls Merge on a worker thread. Merge patches every assignment context
 * before and after the estimating engine merges the estimates, saves the composite bridge with all
 * the assignments, and can delete the sources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The Merge wizard: bridges of one estimating system are picked, optionally backed up,
    /// their estimates merged into one, and a composite bridge is created that holds all their
    /// takeoff projects and assignments. The source bridges can be deleted afterwards.
    /// </summary>
    [Export(typeof(MergeProjectViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MergeProjectViewModel : ViewModelBase<IMergeProjectView>
    {
        private readonly BridgeController _bridgeController;
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IMessageService _messageService;
        /// <summary>
        /// The bridge open when the wizard started, or null. It pre-ticks that bridge and sets the
        /// estimating-system filter.
        /// </summary>
        private Core.Model.Bridge _mergeTo;
        /// <summary>
        /// Every bridge summary, kept so the shown list can be filtered again without reloading.
        /// </summary>
        private List<LinkedBridgeProjectInfo> _allBridges = new List<LinkedBridgeProjectInfo>();
        private ObservableCollection<LinkedBridgeProjectInfo> _bridgeCollection = new ObservableCollection<LinkedBridgeProjectInfo>();
        private ObservableCollection<BridgeSummary> _mergedBridgeCollection = new ObservableCollection<BridgeSummary>();
        /// <summary>
        /// The bridges fixed by AddSelectedProjects; later steps use this list rather than the
        /// current ticks.
        /// </summary>
        private List<LinkedBridgeProjectInfo> _selectedBridges = new List<LinkedBridgeProjectInfo>();
        private EstimateMergeConfigWindow _estimateMergeConfigurationView;
        private bool _helpTextVisible = true, _addProjectScreenVisible = true, _startActionVisible = true, _nextActionVisible = true;
        private bool _backActionVisible, _finishActionVisible, _backupControlsVisible, _backupFilesVisible, _bridgeConfigurationScreenVisible;
        private bool _estimateConfigurationScreenVisible, _projectSavedDialogVisible, _openProjectActionVisible;

        [ImportingConstructor]
        public MergeProjectViewModel(IMergeProjectView view, BridgeController bridgeController) : base(view)
        {
            _bridgeController = bridgeController;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            // All wizard entries (names, backup options, delete flag) are gathered in this one
            // object, which the view binds to.
            MergeProjectData = new MergeProjectData();
        }

        public MergeProjectData MergeProjectData { get; }

        /// <summary>
        /// Set to the composite bridge's id after a merge, so the view can offer it for opening.
        /// </summary>
        public string SelectedBridgeId { get; set; }

        public ObservableCollection<LinkedBridgeProjectInfo> BridgeCollection
        {
            get { return _bridgeCollection; }
            private set { _bridgeCollection = value; RaisePropertyChanged(() => BridgeCollection); }
        }

        /// <summary>The composite bridge once saved, offered for opening.</summary>
        public ObservableCollection<BridgeSummary> MergedBridgeCollection
        {
            get { return _mergedBridgeCollection; }
            private set { _mergedBridgeCollection = value; RaisePropertyChanged(() => MergedBridgeCollection); }
        }

        public EstimateMergeConfigWindow EstimateMergeConfigurationView
        {
            get { return _estimateMergeConfigurationView; }
            private set { _estimateMergeConfigurationView = value; RaisePropertyChanged(() => EstimateMergeConfigurationView); }
        }

        public bool HelpTextVisible { get { return _helpTextVisible; } set { _helpTextVisible = value; RaisePropertyChanged(() => HelpTextVisible); } }
        public bool AddProjectScreenVisible { get { return _addProjectScreenVisible; } set { _addProjectScreenVisible = value; RaisePropertyChanged(() => AddProjectScreenVisible); } }
        public bool BackupControlsVisible { get { return _backupControlsVisible; } set { _backupControlsVisible = value; RaisePropertyChanged(() => BackupControlsVisible); } }
        public bool BackupFilesVisible { get { return _backupFilesVisible; } set { _backupFilesVisible = value; RaisePropertyChanged(() => BackupFilesVisible); } }
        public bool BridgeConfigurationScreenVisible { get { return _bridgeConfigurationScreenVisible; } set { _bridgeConfigurationScreenVisible = value; RaisePropertyChanged(() => BridgeConfigurationScreenVisible); } }
        public bool EstimateConfigurationScreenVisible { get { return _estimateConfigurationScreenVisible; } set { _estimateConfigurationScreenVisible = value; RaisePropertyChanged(() => EstimateConfigurationScreenVisible); } }
        public bool ProjectSavedDialogVisible { get { return _projectSavedDialogVisible; } set { _projectSavedDialogVisible = value; RaisePropertyChanged(() => ProjectSavedDialogVisible); } }
        public bool StartActionVisible { get { return _startActionVisible; } set { _startActionVisible = value; RaisePropertyChanged(() => StartActionVisible); } }
        public bool NextActionVisible { get { return _nextActionVisible; } set { _nextActionVisible = value; RaisePropertyChanged(() => NextActionVisible); } }
        public bool BackActionVisible { get { return _backActionVisible; } set { _backActionVisible = value; RaisePropertyChanged(() => BackActionVisible); } }
        public bool FinishActionVisible { get { return _finishActionVisible; } set { _finishActionVisible = value; RaisePropertyChanged(() => FinishActionVisible); } }
        public bool OpenProjectActionVisible { get { return _openProjectActionVisible; } set { _openProjectActionVisible = value; RaisePropertyChanged(() => OpenProjectActionVisible); } }

        /// <summary>The open bridge, if any, is ticked and its estimating system decides which bridges are listed.</summary>
        public void Load(Core.Model.Bridge mergeTo)
        {
            _mergeTo = mergeTo;
        }

        public async Task OnLoaded()
        {
            // This flag is passed to both summary reads, here and at the end of Merge.
            var multipleEstSources = ServiceLocatorHelper.Instance.EstimatingEngineFactory.MultipleEstSourceExists;
            var summaries = await Task.Run(() => _bridgeDataService.GetBridgeSummaryCollection(multipleEstSources).OrderBy(bridge => bridge.Name).ToList());
            // Each bridge is listed with its first takeoff project only; the takeoff ids are null
            // when it has none.
            _allBridges = summaries.Select(summary => new LinkedBridgeProjectInfo
            {
                BridgeSummary = summary,
                BridgeId = summary.BridgeId,
                BridgeName = summary.Name,
                EstProjectId = summary.EstimateProjectId,
                TkoProjectId = summary.TakeoffProjectCollection?.FirstOrDefault()?.TkoProjectId,
                TkoSystemId = summary.TakeoffProjectCollection?.FirstOrDefault()?.TkoSystemId,
                AssignmentHistoryCatalogId = summary.AssignmentHistoryCatalogId,
                IsSelected = _mergeTo != null && summary.BridgeId == _mergeTo.BridgeId
            }).ToList();
            // Without an open bridge everything is listed; with one, the list starts filtered to
            // its estimating system.
            ToggleShowAllBridges(_mergeTo == null);
            MergeProjectData.BackupFolderPathDuringMerge = ServiceLocatorHelper.Instance.BridgeSettings.User?.BackupPreference?.BackupFolderPathDuringMerge;
        }

        /// <summary>Lists every bridge, or only those on the estimating system of the open bridge.</summary>
        public void ToggleShowAllBridges(bool showAll)
        {
            // The new collection holds the same info objects as _allBridges, so ticks survive
            // toggling. When the open bridge has no estimate system id, or there is no open
            // bridge, no filter applies.
            var estSystemId = _mergeTo?.Estimate?.EstSystemId;
            BridgeCollection = new ObservableCollection<LinkedBridgeProjectInfo>(
                _allBridges.Where(bridge => showAll || estSystemId == null || bridge.BridgeSummary.EstSystemId == estSystemId));
        }

        /// <summary>At least two bridges, all on one estimating system, whose estimates can be merged.</summary>
        public bool IsProjectSelectionValid()
        {
            // Only bridges in the shown list are counted, so a ticked bridge hidden by the filter
            // is ignored.
            var selected = BridgeCollection.Where(bridge => bridge.IsSelected).ToList();
            if (selected.Count < 2)
            {
                _messageService.ShowWarning("Please select at least two bridges to merge.");
                return false;
            }
            // Summaries whose EstSystemId differ are refused; for example, two bridges on system A
            // and one on B give a distinct count of 2.
            if (selected.Select(bridge => bridge.BridgeSummary.EstSystemId).Distinct().Count() > 1)
            {
                _messageService.ShowWarning("Only bridges of the same estimating system can be merged.");
                return false;
            }
            // The engine of the first selected bridge checks every selected estimate, and the
            // first refusal stops the check with the engine's message.
            var estimate = ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetEstimatingEngine(selected[0].BridgeSummary.EstSystemId);
            foreach (var bridge in selected)
            {
                if (!estimate.CanMergeEstimate(bridge.EstProjectId, out var error))
                {
                    _messageService.ShowWarning(error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>Keeps the chosen bridges and proposes the composite bridge from the first of them.</summary>
        public void AddSelectedProjects()
        {
            // The ticks are read again here and fixed for the rest of the wizard.
            _selectedBridges = BridgeCollection.Where(bridge => bridge.IsSelected).ToList();
            var first = _selectedBridges.First().BridgeSummary;
            // A name is only proposed while empty, so stepping back and forward keeps a name the
            // user typed; for example, "Main" proposes "Main (Merged)".
            if (string.IsNullOrEmpty(MergeProjectData.CompositeBridgeName))
                MergeProjectData.CompositeBridgeName = first.Name + " (Merged)";
            // The catalog name and backup folder always follow the current first bridge, unlike
            // the name.
            MergeProjectData.CompositeBridgeAssignmentHistoryCatalogName = first.AssignmentHistoryCatalogName;
            MergeProjectData.CompositeBridgeBackupFolderPath = first.BackupFolderPath;
            var estimate = ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetEstimatingEngine(first.EstSystemId);
            // The engine builds its merge options window from the estimate project ids of all
            // chosen bridges, in list order.
            EstimateMergeConfigurationView = estimate.GetMergeConfigurationWindow(_selectedBridges.Select(bridge => bridge.EstProjectId).ToList());
        }

        public bool IsBackupConfigurationValid()
        {
            // A backup name is needed only when a backup was chosen.
            if (MergeProjectData.BackupProject && string.IsNullOrWhiteSpace(MergeProjectData.BackupProjectName))
            {
                _messageService.ShowWarning("Please enter a backup name.");
                return false;
            }
            return true;
        }

        /// <summary>The backup covers every chosen bridge.</summary>
        public void AddBridgeBackupConfiguration()
        {
            // SkipBackup is what Submit reads; it is the inverse of the user's choice.
            MergeProjectData.SkipBackup = !MergeProjectData.BackupProject;
            MergeProjectData.BridgeBackupProjectInfoCollection = _selectedBridges.Select(bridge => new BridgeBackupProjectInfo
            {
                Id = bridge.BridgeSummary.Id,
                BridgeId = bridge.BridgeId,
                Name = bridge.BridgeName,
                EstSystemId = bridge.BridgeSummary.EstSystemId,
                EstProjectId = bridge.EstProjectId,
                TakeoffProjectCollection = bridge.BridgeSummary.TakeoffProjectCollection
            }).ToList();
        }

        /// <summary>The backup file goes to the merge backup folder under the backup name.</summary>
        public bool SaveBackupFilePath()
        {
            // The folder must already exist; it is not created.
            if (string.IsNullOrWhiteSpace(MergeProjectData.BackupFolderPathDuringMerge) || !Directory.Exists(MergeProjectData.BackupFolderPathDuringMerge))
            {
                _messageService.ShowWarning("Please select an existing backup folder.");
                return false;
            }
            // The file name is the backup name with ".betzip" added; for example, folder "Backups"
            // and name "Jan" give "Backups\Jan.betzip".
            MergeProjectData.BackupProjectFileFullPath = Path.Combine(MergeProjectData.BackupFolderPathDuringMerge, MergeProjectData.BackupProjectName + ".betzip");
            return true;
        }

        public void SetBackupFolderPath(bool autoBackupEnabled)
        {
            // As in the bridge dialog, only switching on fills an empty folder, here with the
            // user's default backup folder.
            MergeProjectData.AutoBackupEnabled = autoBackupEnabled;
            if (autoBackupEnabled && string.IsNullOrEmpty(MergeProjectData.CompositeBridgeBackupFolderPath))
                MergeProjectData.CompositeBridgeBackupFolderPath = ServiceLocatorHelper.Instance.BridgeSettings.User?.BackupPreference?.BackupFolderPath;
        }

        public bool IsBridgeConfigurationValid()
        {
            if (string.IsNullOrWhiteSpace(MergeProjectData.CompositeBridgeName))
            {
                _messageService.ShowWarning("Please enter a Bridge name.");
                return false;
            }
            // Any existing bridge with this name blocks the merge, since the composite bridge is
            // always new.
            if (_bridgeDataService.GetBridgeByName(MergeProjectData.CompositeBridgeName) != null)
            {
                _messageService.ShowWarning(string.Format("Bridge with the name '{0}' already exists in the database.", MergeProjectData.CompositeBridgeName));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the merge: backup, assignment contexts patched around the estimate merge, the
        /// composite bridge saved with every assignment, and the source bridges deleted when asked.
        /// </summary>
        public async void Submit()
        {
            string error = null;
            // The merge options are validated first; with no options window this check is skipped
            // and error stays null.
            if (EstimateMergeConfigurationView != null && !EstimateMergeConfigurationView.IsValid(out error))
            {
                _messageService.ShowWarning(error);
                return;
            }
            try
            {
                // A failed backup stops the wizard before anything is merged.
                if (!MergeProjectData.SkipBackup)
                {
                    var exportData = new ExportProjectData { ProjectName = MergeProjectData.BackupProjectName, Notes = MergeProjectData.BackupProjectNotes, BridgeBackupProjectInfoCollection = MergeProjectData.BridgeBackupProjectInfoCollection };
                    var backup = await _bridgeController.ExportProject(exportData, MergeProjectData.BackupProjectFileFullPath);
                    if (!backup.IsSuccess)
                    {
                        _messageService.ShowError(backup.Error);
                        return;
                    }
                }
                // Merge runs on a worker thread. Any exception from the backup or the merge,
                // including a failed assignment patch, is logged and shown in the catch below, and
                // the saved dialog is not shown.
                var summary = await Task.Run(() => Merge());
                MergedBridgeCollection = new ObservableCollection<BridgeSummary> { summary };
                SelectedBridgeId = summary.BridgeId;
                ViewCore.ShowProjectSavedDialog();
            }
            catch (Exception ex)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(ex);
                _messageService.ShowError(ex.Message);
            }
        }

        private BridgeSummary Merge()
        {
            // Full bridges are read for each chosen bridge; sources[0] supplies the estimating
            // system and the catalog, so the list must not be empty.
            var sources = _selectedBridges.Select(info => _bridgeDataService.GetBridge(info.BridgeId, false)).ToList();
            var estSystemId = sources[0].Estimate.EstSystemId;
            var estimate = ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetEstimatingEngine(estSystemId);
            // Assignments from every source are collected, and any whose details come back null
            // are dropped.
            var assignments = sources.SelectMany(bridge => _bridgeDataService.GetBridgeAssignmentSummaryCollection(bridge.BridgeId)
                    .Select(item => _bridgeDataService.GetAssignmentDetails(bridge.BridgeId, item.AssignmentId)))
                .Where(assignment => assignment != null).ToList();
            // The before-merge patch runs while the source estimates are still separate. If any
            // patch fails, Patch throws before MergeEstimates is called, so nothing has been
            // merged or saved yet.
            foreach (var assignment in assignments)
                assignment.EstAssignmentContext = Patch(estimate.PatchAssignmentContextBeforeMerge(assignment.EstAssignmentContext, assignment.ResourceType == Common.ResourceType.Item), assignment);
            // The config is null when there is no merge options window. The returned id names the
            // merged estimate project.
            var estimateId = estimate.MergeEstimates(sources.Select(bridge => bridge.Estimate.EstimateContext.GetEstimateProjectId()).ToList(), EstimateMergeConfigurationView?.GetConfig());
            // The after-merge patch runs once the merged estimate exists; a failure here throws
            // after MergeEstimates but before the composite bridge is added.
            foreach (var assignment in assignments)
                assignment.EstAssignmentContext = Patch(estimate.PatchAssignmentContextAfterMerge(assignment.EstAssignmentContext, assignment.ResourceType == Common.ResourceType.Item), assignment);
            // The engine is pointed at the merged project before it is stored as the composite
            // bridge's estimate context.
            estimate.SetEstimateProjectId(estimateId);
            var composite = new Core.Model.Bridge
            {
                Name = MergeProjectData.CompositeBridgeName,
                Notes = MergeProjectData.CompositeBridgeNotes,
                BackupFolderPath = MergeProjectData.CompositeBridgeBackupFolderPath,
                AutoBackupEnabled = MergeProjectData.AutoBackupEnabled,
                AssignmentHistoryCatalogId = sources[0].AssignmentHistoryCatalogId,
                Estimate = new BridgeEstimate { EstSystemId = estSystemId, EstimateContext = estimate }
            };
            // Takeoff projects are combined without duplicates, keyed on the system id and project
            // id pair; the first occurrence in source order is kept.
            foreach (var project in sources.SelectMany(bridge => bridge.TakeoffProjectCollection))
            {
                if (!composite.TakeoffProjectCollection.Any(item => item.TkoSystemId == project.TkoSystemId && item.TkoProjectId == project.TkoProjectId))
                    composite.TakeoffProjectCollection.Add(project);
            }
            // The returned bridge carries the BridgeId that the assignments are moved to.
            composite = _bridgeDataService.AddBridge(composite);
            foreach (var assignment in assignments)
            {
                // Each assignment is retargeted to the composite bridge before it is saved.
                assignment.BridgeId = composite.BridgeId;
                _bridgeDataService.SaveBridgeAssignment(assignment, false);
            }
            // Sources are deleted only when asked, and only after the composite bridge and all
            // assignments are saved.
            if (MergeProjectData.DeleteBridge)
            {
                foreach (var bridge in sources)
                    _bridgeDataService.DeleteBridge(bridge);
            }
            return _bridgeDataService.GetBridgeSummary(composite.BridgeId, ServiceLocatorHelper.Instance.EstimatingEngineFactory.MultipleEstSourceExists);
        }

        private static string Patch(AssignmentResult result, BridgeAssignment assignment)
        {
            // A null or failed result stops the merge, with the engine's error or a message naming
            // the assignment.
            if (result == null || !result.IsSuccess)
                throw new InvalidOperationException(result?.Error ?? $"The assignment '{assignment.AssignmentId}' could not be prepared for the merge.");
            return result.Context;
        }
    }
}
