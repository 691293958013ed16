/*
 * Drives the dialog for creating, editing and deleting one bridge, which links an estimating
 * system's estimate to takeoff projects, an assignment history catalog and backup settings. The
 * owner first calls AddNew, Edit or Restore, which set ViewMode and Bridge; OnLoaded then fills
 * the system and catalog lists and picks defaults from that Bridge. OnLoaded must come after one
 * of them, because choosing an estimating system reads ViewMode and the catalog and project
 * defaults read Bridge. Takeoff projects are kept in two lists, Bridge.TakeoffProjectCollection
 * and the view's TakeoffProjectCollection, which every add and remove updates together. Save
 * validates the entries and then adds or updates the bridge on a worker thread.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using TakeoffProjectSettings = renlaVio.Bridge.TakeoffInterface.ProjectSettings;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The bridge details dialog: creates a bridge (estimating system and estimate, takeoff
    /// projects, assignment history catalog, backup settings), edits or deletes the open one, or
    /// saves a restored one under a new catalog.
    /// </summary>
    [Export(typeof(ManageBridgeViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ManageBridgeViewModel : ViewModelBase<IManageBridgeView>
    {
        /// <summary>
        /// Services are taken from the service locator in the constructor, not injected, so only
        /// the view comes in through the importing constructor.
        /// </summary>
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IMessageService _messageService;
        private readonly IEstimatingEngineFactory _estimatingEngineFactory;
        private readonly ITakeoffEngineFactory _takeoffEngineFactory;
        /// <summary>
        /// The bridge being shown. In Edit mode it is a new object filled from the caller's bridge;
        /// in Create mode it is a new or restored bridge.
        /// </summary>
        private Core.Model.Bridge _bridge;
        private bool _isBusy;
        private EstimatingSystemDto _selectedEstimatingSystem;
        /// <summary>
        /// The estimating system's own settings panel for the selected system; Save validates it,
        /// and Close can cancel it.
        /// </summary>
        private ProjectSettings _estimatingProjectConfigurationView;
        private TakeoffSystemDto _selectedTakeoffSystem;
        /// <summary>
        /// The takeoff system's project picker; its ProjectSelected event feeds AddTakeoffProject.
        /// </summary>
        private TakeoffProjectSettings _takeoffProjectConfigurationView;
        private AssignmentHistoryCatalog _selectedAssignmentHistoryCatalog;

        [ImportingConstructor]
        public ManageBridgeViewModel(IManageBridgeView view) : base(view)
        {
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _estimatingEngineFactory = ServiceLocatorHelper.Instance.EstimatingEngineFactory;
            _takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
        }

        public Core.Model.Bridge Bridge
        {
            get { return _bridge; }
            private set { _bridge = value; RaisePropertyChanged(() => Bridge); }
        }

        public OperationMode ViewMode { get; private set; }

        public bool IsBridgeDeleted { get; private set; }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged(() => IsBusy); }
        }

        /// <summary>False when no estimating or no takeoff system is registered: a bridge cannot be made.</summary>
        public bool IsAppsRegistered { get; private set; } = true;

        public ObservableCollection<EstimatingSystemDto> EstimatingSystemCollection { get; } = new ObservableCollection<EstimatingSystemDto>();

        public ObservableCollection<TakeoffSystemDto> TakeoffSystemCollection { get; } = new ObservableCollection<TakeoffSystemDto>();

        public ObservableCollection<SelectedTkoProject> TakeoffProjectCollection { get; } = new ObservableCollection<SelectedTkoProject>();

        public ObservableCollection<AssignmentHistoryCatalog> AssignmentHistoryCatalogCollection { get; } = new ObservableCollection<AssignmentHistoryCatalog>();

        public EstimatingSystemDto SelectedEstimatingSystem
        {
            get { return _selectedEstimatingSystem; }
            set
            {
                _selectedEstimatingSystem = value;
                // Edit mode asks for the settings window read-only (View), because an existing
                // bridge keeps its estimate; Create and Restore ask for a Create window. Selecting
                // null, or a system without an estimate context, leaves no settings view, and Save
                // in Create mode then refuses.
                EstimatingProjectConfigurationView = value?.EstimateContext?.GetProjectSettingsWindow(ViewMode == OperationMode.Edit ? OperationMode.View : OperationMode.Create);
                RaisePropertyChanged(() => SelectedEstimatingSystem);
            }
        }

        public ProjectSettings EstimatingProjectConfigurationView
        {
            get { return _estimatingProjectConfigurationView; }
            private set { _estimatingProjectConfigurationView = value; RaisePropertyChanged(() => EstimatingProjectConfigurationView); }
        }

        /// <summary>Choosing a takeoff system opens its project picker; a picked project joins the bridge.</summary>
        public TakeoffSystemDto SelectedTakeoffSystem
        {
            get { return _selectedTakeoffSystem; }
            set
            {
                // Each selection builds a fresh picker with its own handler; the old view is
                // cleared first so a system without an engine shows no picker.
                _selectedTakeoffSystem = value;
                TakeoffProjectConfigurationView = null;
                if (value != null && _takeoffEngineFactory.TryGetTakeoffEngine(value.Id, out var context))
                {
                    var settings = context.GetProjectSettingsWindow(TakeoffInterface.OperationMode.Create);
                    // The closure captures this system and context, so a project picked here is
                    // recorded with the system that was selected when the picker was built.
                    settings.ProjectSelected += (s, e) => AddTakeoffProject(value, context, e.Project);
                    TakeoffProjectConfigurationView = settings;
                }
                RaisePropertyChanged(() => SelectedTakeoffSystem);
            }
        }

        public TakeoffProjectSettings TakeoffProjectConfigurationView
        {
            get { return _takeoffProjectConfigurationView; }
            private set { _takeoffProjectConfigurationView = value; RaisePropertyChanged(() => TakeoffProjectConfigurationView); }
        }

        public AssignmentHistoryCatalog SelectedAssignmentHistoryCatalog
        {
            get { return _selectedAssignmentHistoryCatalog; }
            set { _selectedAssignmentHistoryCatalog = value; RaisePropertyChanged(() => SelectedAssignmentHistoryCatalog); }
        }

        public void AddNew(BridgrenlaVioProject bridgrenlaVioProject = null)
        {
            // A new bridge starts with the user's default backup folder, which stays null when no
            // user or backup preference is set.
            ViewMode = OperationMode.Create;
            Bridge = new Core.Model.Bridge { BackupFolderPath = ServiceLocatorHelper.Instance.BridgeSettings.User?.BackupPreference?.BackupFolderPath };
            // An optional takeoff project can be passed in, so the dialog opens with that project
            // already on the new bridge.
            if (bridgrenlaVioProject != null)
                Bridge.TakeoffProjectCollection.Add(bridgrenlaVioProject);
        }

        /// <summary>Edits a copy of the bridge; the caller copies the edited values back.</summary>
        public void Edit(Core.Model.Bridge bridge)
        {
            // Only these fields are carried over, so the caller must copy back whatever the dialog
            // changed.
            ViewMode = OperationMode.Edit;
            Bridge = new Core.Model.Bridge
            {
                Id = bridge.Id,
                BridgeId = bridge.BridgeId,
                Name = bridge.Name,
                Notes = bridge.Notes,
                BackupFolderPath = bridge.BackupFolderPath,
                AutoBackupEnabled = bridge.AutoBackupEnabled,
                AssignmentHistoryCatalogId = bridge.AssignmentHistoryCatalogId,
                Estimate = bridge.Estimate,
                TakeoffProjectCollection = bridge.TakeoffProjectCollection
            };
        }

        /// <summary>A bridge read from a backup is saved as a new bridge.</summary>
        public void Restore(Core.Model.Bridge bridge)
        {
            // The restored bridge object itself is used, not a copy, and Save then adds it as a
            // new bridge.
            ViewMode = OperationMode.Create;
            Bridge = bridge;
        }

        /// <summary>
        /// Fills the system and catalog lists. Without a registered estimating or takeoff system
        /// the user is told and the dialog closes.
        /// </summary>
        public async Task OnLoaded()
        {
            // Only active estimating systems are offered, sorted by name; takeoff systems must
            // also be registered.
            foreach (var system in _estimatingEngineFactory.GetAllEstimatingEngines().Where(system => system.IsActive).OrderBy(system => system.Name))
                EstimatingSystemCollection.Add(system);
            foreach (var system in _takeoffEngineFactory.GetAllTakeoffEngines().Where(system => system.IsActive && system.IsRegistered).OrderBy(system => system.Name))
                TakeoffSystemCollection.Add(system);
            // Both lists must be non-empty; if either is empty the catalogs are not loaded and no
            // defaults are chosen.
            IsAppsRegistered = EstimatingSystemCollection.Any() && TakeoffSystemCollection.Any();
            if (!IsAppsRegistered)
            {
                _messageService.ShowError(Messages.E060);
                return;
            }
            // The catalogs are read and sorted on a worker thread, and the results are added to
            // the bound collection back on the caller's context.
            foreach (var catalog in await Task.Run(() => _bridgeDataService.GetAssignmentHistoryCatalogCollection().OrderBy(catalog => catalog.Name).ToList()))
                AssignmentHistoryCatalogCollection.Add(catalog);
            // The catalog is chosen in three steps. The bridge's own catalog comes first, then the
            // one last used when creating a bridge, then the first one by name. For example, a new
            // bridge with no catalog id picks the last-used catalog if it still exists, otherwise
            // the alphabetically first.
            SelectedAssignmentHistoryCatalog = AssignmentHistoryCatalogCollection.FirstOrDefault(catalog => catalog.Id == Bridge.AssignmentHistoryCatalogId)
                                               ?? AssignmentHistoryCatalogCollection.FirstOrDefault(catalog => catalog.Id == ServiceLocatorHelper.Instance.BridgeSettings.User.LastUsedAssignmentHistoryCatalogIdInCreateBridgeScreen)
                                               ?? AssignmentHistoryCatalogCollection.FirstOrDefault();
            // Projects already on the bridge (edited, restored or passed to AddNew) are shown
            // ticked.
            foreach (var project in Bridge.TakeoffProjectCollection)
                TakeoffProjectCollection.Add(new SelectedTkoProject(project) { IsSelected = true });
            // The estimating system defaults to the one the bridge's estimate uses, otherwise the
            // first by name; this assignment also builds the settings view.
            SelectedEstimatingSystem = EstimatingSystemCollection.FirstOrDefault(system => system.Id == Bridge.Estimate?.EstSystemId) ?? EstimatingSystemCollection.FirstOrDefault();
        }

        /// <summary>
        /// Checks the entries and adds or updates the bridge. The callback gets true when the
        /// bridge was saved.
        /// </summary>
        public async Task Save(Action<bool> completed)
        {
            // The checks run in order and the first failure wins; its text is shown as a warning
            // and the callback gets false.
            string error = null;
            if (string.IsNullOrWhiteSpace(Bridge.Name))
                error = "Please enter a Bridge name.";
            else if (_bridgeDataService.GetBridgeByName(Bridge.Name) is BridgeSummary existing && existing.BridgeId != Bridge.BridgeId)
                error = string.Format("Bridge with the name '{0}' already exists in the database.", Bridge.Name);
            else if (!Bridge.TakeoffProjectCollection.Any())
                error = "Please select a takeoff project.";
            else if (SelectedAssignmentHistoryCatalog == null)
                error = "Please select an assignment history catalog.";
            else if (ViewMode == OperationMode.Create && (SelectedEstimatingSystem == null || EstimatingProjectConfigurationView == null))
                error = "Please select an estimate.";
            else
                EstimatingProjectConfigurationView?.IsValid(out error);
            if (!string.IsNullOrEmpty(error))
            {
                _messageService.ShowWarning(error);
                completed(false);
                return;
            }
            // The catalog is written to the bridge only here, so changing the selection has no
            // effect on the bridge until Save.
            Bridge.AssignmentHistoryCatalogId = SelectedAssignmentHistoryCatalog.Id;
            if (ViewMode == OperationMode.Create)
            {
                // A bridge that already has an estimate with a context, such as a restored one,
                // keeps it; otherwise the estimate is built from the selected system.
                if (Bridge.Estimate == null || Bridge.Estimate.EstimateContext == null)
                    Bridge.Estimate = new BridgeEstimate { EstSystemId = SelectedEstimatingSystem.Id, EstimateContext = SelectedEstimatingSystem.EstimateContext };
                // This remembered id becomes the second default in OnLoaded the next time a bridge
                // is created.
                ServiceLocatorHelper.Instance.BridgeSettings.User.LastUsedAssignmentHistoryCatalogIdInCreateBridgeScreen = SelectedAssignmentHistoryCatalog.Id;
                // The bridge is captured in a local for the worker thread; Bridge is then replaced
                // by the object AddBridge returns.
                var bridge = Bridge;
                Bridge = await Task.Run(() => _bridgeDataService.AddBridge(bridge));
            }
            else
            {
                var bridge = Bridge;
                await Task.Run(() => _bridgeDataService.UpdateBridge(bridge));
            }
            // The settings panel is told whether a create or an update finished.
            EstimatingProjectConfigurationView?.OnSaveCompleted(ViewMode == OperationMode.Create);
            completed(true);
        }

        /// <summary>Deletes the bridge after the user confirms; true when it was deleted.</summary>
        public async Task<bool> DeleteAsync()
        {
            // Anything but Yes leaves the bridge untouched and returns false.
            if (_messageService.ShowYesNoQuestion(null, $"Delete the bridge '{Bridge.Name}'?", Resources.ApplicationTitle, false, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return false;
            // IsBusy is reset in the finally block even when DeleteBridge throws; the exception
            // still reaches the caller, and IsBridgeDeleted stays false.
            IsBusy = true;
            try
            {
                var bridge = Bridge;
                await Task.Run(() => _bridgeDataService.DeleteBridge(bridge));
                IsBridgeDeleted = true;
                return true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>Turning automatic backup on fills an empty backup folder with the user's default.</summary>
        public void SetBackupFolderPath(bool autoBackupEnabled)
        {
            // Only switching backup on fills a missing folder; switching it off keeps any path
            // already set.
            Bridge.AutoBackupEnabled = autoBackupEnabled;
            if (autoBackupEnabled && string.IsNullOrEmpty(Bridge.BackupFolderPath))
                Bridge.BackupFolderPath = ServiceLocatorHelper.Instance.BridgeSettings.User?.BackupPreference?.BackupFolderPath;
            // The whole Bridge is announced as changed so bindings re-read its nested backup
            // values.
            RaisePropertyChanged(() => Bridge);
        }

        public void DeletrenlaVioProject(SelectedTkoProject project)
        {
            // The project is removed from both lists, keeping the view's list and the bridge's
            // list in step.
            TakeoffProjectCollection.Remove(project);
            Bridge.TakeoffProjectCollection.Remove(project.Project);
        }

        public void EnableExternalRequest()
        {
            ServiceLocatorHelper.Instance.ApplicationContext.EnableExternalRequests();
        }

        /// <summary>A cancelled new bridge leaves nothing behind in the estimating system.</summary>
        public void Close(bool isCancelled)
        {
            // Only a new bridge that is cancelled asks the estimating panel to cancel; closing
            // after a save or from edit calls nothing.
            if (isCancelled && ViewMode == OperationMode.Create)
                EstimatingProjectConfigurationView?.Cancel();
        }

        private void AddTakeoffProject(TakeoffSystemDto system, TakeoffInterface.ITakeoffProjectContext context, TakeoffInterface.TakeoffProject project)
        {
            // A project counts as a duplicate when the system id and project id pair is already on
            // the bridge. Picking the same project twice from one system adds it once, but the
            // same project id under another system is added.
            if (Bridge.TakeoffProjectCollection.Any(item => item.TkoSystemId == system.Id && item.TkoProjectId == project.Id))
                return;
            // The new project is added to both lists, shown ticked, and carries the takeoff
            // context it was picked through.
            var bridgrenlaVioProject = new BridgrenlaVioProject(true)
            {
                TkoSystemId = system.Id,
                TkoSystemName = system.Name,
                TkoProjectId = project.Id,
                TkoProjectName = project.Name,
                TakeoffProjectContext = context
            };
            Bridge.TakeoffProjectCollection.Add(bridgrenlaVioProject);
            TakeoffProjectCollection.Add(new SelectedTkoProject(bridgrenlaVioProject) { IsSelected = true });
        }
    }
}
