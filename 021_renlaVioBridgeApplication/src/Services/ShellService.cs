/*
 * Acts as a single shared facade through which other services drive the main shell, forwarding
 * almost every property and call to the ShellViewModel resolved from the service locator. Most
 * command and state properties read from the view model, and many setters then raise
 * PropertyChanged on this service as well. The constructor builds the catalog filter list for the
 * history screen from the estimating and takeoff engine factories. It also subscribes to two
 * message-bus messages, both of which close the backstage view. CloseAssignmentView and
 * CloseCurrentView ask the current view's IClosable data context whether it may close, then close
 * it and clear the content view.
 */
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows.Input;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Application.Services
{
    /// <summary>
    /// The Shared creation policy makes MEF hand out one instance per container, so every importer
    /// of IShellService sees the same filter list, flags and stored values.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IShellService))]
    public class ShellService : DataModel, IShellService
    {
        /// <summary>
        /// Resolved once in the constructor; the properties and methods below read and write
        /// through it, so only the few auto-properties and the measurement flag keep state on this
        /// service itself.
        /// </summary>
        private readonly ShellViewModel _shellViewModel;
        private readonly IMessageBusService _messageBusService;
        /// <summary>
        /// Built once in the constructor and never reassigned; HistoryScreenFilter hands out this
        /// same list, so entries or Selected flags changed by one caller are seen by all others.
        /// </summary>
        private readonly List<CatalogFilter> _historyScreenFilter;
        /// <summary>
        /// The only backing field whose value lives here rather than in the view model; it starts
        /// false.
        /// </summary>
        private bool _showSecondaryMeasurements = false;

        [ImportingConstructor]
        public ShellService(IMessageBusService messageBusService)
        {
            // GetFilterCollection resolves the estimating and takeoff engine factories through the
            // service locator, so both must be resolvable when this service is composed or
            // construction fails.
            this._historyScreenFilter = this.GetFilterCollection();
            this._messageBusService = messageBusService;
            // Both handlers ignore sender and args; on "BridgeLoaded" OnBridgeLoaded runs, which
            // closes the backstage view just as the "CloseBackStageView" handler below does.
            _messageBusService.RegisterToReceiveMessages("BridgeLoaded", (sender, args) =>
            {
                this.OnBridgeLoaded();
            });

            _messageBusService.RegisterToReceiveMessages("CloseBackStageView", (sender, args) =>
            {
                // IShellView is looked up each time the message arrives instead of being cached,
                // so the handler uses whatever shell view the locator returns at that moment.
                ServiceLocator.Current.GetInstance<IShellView>().CloseBackStageView();
            });

            // The handlers registered above do not touch this field, so their registration before
            // this assignment does not depend on it being set.
            _shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
        }

        #region Public Property

        /// <summary>
        /// Command properties follow one pattern: the getter returns the view model's command, and
        /// the setter stores the new command in the view model, then raises PropertyChanged for the
        /// same name on this service so bindings to the service refresh.
        /// </summary>
        public ICommand ClearAssignmentCountCommand
        {
            get => _shellViewModel.ClearAssignmentCountCommand;
            set
            {
                _shellViewModel.ClearAssignmentCountCommand = value;
                RaisePropertyChanged(() => ClearAssignmentCountCommand);
            }
        }

        public ICommand SearchResourceCommand
        {
            get => _shellViewModel.SearchResourceCommand;
            set
            {
                _shellViewModel.SearchResourceCommand = value;
                RaisePropertyChanged(() => SearchResourceCommand);
            }
        }

        public ICommand RefreshAssignmentCountCommand
        {
            get => _shellViewModel.RefreshAssignmentCountCommand;
            set
            {
                _shellViewModel.RefreshAssignmentCountCommand = value;
                RaisePropertyChanged(() => RefreshAssignmentCountCommand);
            }
        }

        public ICommand NewCommand
        {
            get => _shellViewModel.NewCommand;
            set
            {
                _shellViewModel.NewCommand = value;
                RaisePropertyChanged(() => NewCommand);
            }
        }

        public ICommand OpenCommand
        {
            get => _shellViewModel.OpenCommand;
            set
            {
                _shellViewModel.OpenCommand = value;
                RaisePropertyChanged(() => OpenCommand);
            }
        }

        public ICommand EditCommand
        {
            get => _shellViewModel.EditCommand;
            set
            {
                _shellViewModel.EditCommand = value;
                RaisePropertyChanged(() => EditCommand);
            }
        }

        public ICommand CloseBridgeAndOpenEstimateCommand
        {
            get => _shellViewModel.CloseBridgeAndOpenEstimateCommand;
            set
            {
                _shellViewModel.CloseBridgeAndOpenEstimateCommand = value;
                RaisePropertyChanged(() => CloseBridgeAndOpenEstimateCommand);
            }
        }

        public ICommand CloseProjectCommand
        {
            get => _shellViewModel.CloseProjectCommand;
            set
            {
                _shellViewModel.CloseProjectCommand = value;
                RaisePropertyChanged(() => CloseProjectCommand);
            }
        }

        public ICommand DisplayItemsCommand
        {
            get => _shellViewModel.DisplayItemsCommand;
            set
            {
                _shellViewModel.DisplayItemsCommand = value;
                RaisePropertyChanged(() => DisplayItemsCommand);
            }
        }

        public ICommand DisplayAssembliesCommand
        {
            get => _shellViewModel.DisplayAssembliesCommand;
            set
            {
                _shellViewModel.DisplayAssembliesCommand = value;
                RaisePropertyChanged(() => DisplayAssembliesCommand);
            }
        }

        public ICommand ExitCommand
        {
            get => _shellViewModel.ExitCommand;
            set
            {
                _shellViewModel.ExitCommand = value;
                RaisePropertyChanged(() => ExitCommand);
            }
        }

        public ICommand CheckForUpdatesCommand
        {
            get => _shellViewModel.CheckForUpdatesCommand;
            set
            {
                _shellViewModel.CheckForUpdatesCommand = value;
                RaisePropertyChanged(() => CheckForUpdatesCommand);
            }
        }

        /// <summary>
        /// Stored on this service rather than forwarded, and set without any change notification.
        /// </summary>
        public Common.AssignmentHistoryType SelectedAssignmentHistoryType { get; set; }

        public ICommand LoadManualAssignmentLayoutCommand
        {
            get => _shellViewModel.LoadManualAssignmentLayoutCommand;
            set
            {
                _shellViewModel.LoadManualAssignmentLayoutCommand = value;
                RaisePropertyChanged(() => LoadManualAssignmentLayoutCommand);
            }
        }

        public ICommand LoadAutomaticAssignmentLayoutCommand
        {
            get => _shellViewModel.LoadAutomaticAssignmentLayoutCommand;
            set
            {
                _shellViewModel.LoadAutomaticAssignmentLayoutCommand = value;
                RaisePropertyChanged(() => LoadAutomaticAssignmentLayoutCommand);
            }
        }

        public ICommand LoadAssignmentReviewLayoutCommand
        {
            get => _shellViewModel.LoadAssignmentReviewLayoutCommand;
            set
            {
                _shellViewModel.LoadAssignmentReviewLayoutCommand = value;
                RaisePropertyChanged(() => LoadAssignmentReviewLayoutCommand);
            }
        }

        public ICommand DrillDownCommand
        {
            get => _shellViewModel.DrillDownCommand;
            set
            {
                _shellViewModel.DrillDownCommand = value;
                RaisePropertyChanged(() => DrillDownCommand);
            }
        }

        public ICommand BackupBridgeCommand
        {
            get => _shellViewModel.BackupBridgeCommand;
            set
            {
                _shellViewModel.BackupBridgeCommand = value;
                RaisePropertyChanged(() => BackupBridgeCommand);
            }
        }

        public ICommand CopyProjectCommand
        {
            get => _shellViewModel.CopyProjectCommand;
            set
            {
                _shellViewModel.CopyProjectCommand = value;
                RaisePropertyChanged(() => CopyProjectCommand);
            }
        }

        public ICommand BackupProjectCommand
        {
            get => _shellViewModel.BackupProjectCommand;
            set
            {
                _shellViewModel.BackupProjectCommand = value;
                RaisePropertyChanged(() => BackupProjectCommand);
            }
        }

        public ICommand RestoreBridgeCommand
        {
            get => _shellViewModel.RestoreBridgeCommand;
            set
            {
                _shellViewModel.RestoreBridgeCommand = value;
                RaisePropertyChanged(() => RestoreBridgeCommand);
            }
        }

        public ICommand RestoreProjectCommand
        {
            get => _shellViewModel.RestoreProjectCommand;
            set
            {
                _shellViewModel.RestoreProjectCommand = value;
                RaisePropertyChanged(() => RestoreProjectCommand);
            }
        }

        public ICommand ExportAssignmentHistoryCommand
        {
            get => _shellViewModel.ExportAssignmentHistoryCommand;
            set
            {
                _shellViewModel.ExportAssignmentHistoryCommand = value;
                RaisePropertyChanged(() => ExportAssignmentHistoryCommand);
            }
        }

        public ICommand ImportAssignmentHistoryCommand
        {
            get => _shellViewModel.ImportAssignmentHistoryCommand;
            set
            {
                _shellViewModel.ImportAssignmentHistoryCommand = value;
                RaisePropertyChanged(() => ImportAssignmentHistoryCommand);
            }
        }

        public ICommand InstallSoftwareLicenseCommand
        {
            get => _shellViewModel.InstallSoftwareLicenseCommand;
            set
            {
                _shellViewModel.InstallSoftwareLicenseCommand = value;
                RaisePropertyChanged(() => InstallSoftwareLicenseCommand);
            }
        }

        public ICommand InstallMultipleLicenseCommand
        {
            get => _shellViewModel.InstallMultipleLicenseCommand;
            set
            {
                _shellViewModel.InstallMultipleLicenseCommand = value;
                RaisePropertyChanged(() => InstallMultipleLicenseCommand);
            }
        }

        public ICommand ProtectBridgeDataCommand
        {
            get => _shellViewModel.ProtectBridgeDataCommand;
            set
            {
                _shellViewModel.ProtectBridgeDataCommand = value;
                RaisePropertyChanged(() => ProtectBridgeDataCommand);
            }
        }

        public ICommand UpdateCurrentUserIdCommand
        {
            get => _shellViewModel.UpdateCurrentUserIdCommand;
            set
            {
                _shellViewModel.UpdateCurrentUserIdCommand = value;
                RaisePropertyChanged(() => UpdateCurrentUserIdCommand);
            }
        }

        public ICommand CheckOutCurrentLicenseCommand
        {
            get => _shellViewModel.CheckOutCurrentLicenseCommand;
            set
            {
                _shellViewModel.CheckOutCurrentLicenseCommand = value;
                RaisePropertyChanged(() => CheckOutCurrentLicenseCommand);
            }
        }

        public ICommand EditUserPreferencesCommand
        {
            get => _shellViewModel.EditUserPreferencesCommand;
            set
            {
                _shellViewModel.EditUserPreferencesCommand = value;
                RaisePropertyChanged(() => EditUserPreferencesCommand);
            }
        }

        /// <summary>
        /// Unlike most command properties, this setter and RemoveRecentBridgeCommand's forward the
        /// value without raising PropertyChanged on this service.
        /// </summary>
        public ICommand OpenRecentBridgeCommand
        {
            get => _shellViewModel.OpenRecentBridgeCommand;
            set => _shellViewModel.OpenRecentBridgeCommand = value;
        }

        public ICommand RemoveRecentBridgeCommand
        {
            get => _shellViewModel.RemoveRecentBridgeCommand;
            set => _shellViewModel.RemoveRecentBridgeCommand = value;
        }

        public ICommand HelpCommand
        {
            get => _shellViewModel.HelpCommand;
            set
            {
                _shellViewModel.HelpCommand = value;
                RaisePropertyChanged(() => HelpCommand);
            }
        }

        public ICommand DisplayOnlineHelpCommand
        {
            get => _shellViewModel.DisplayOnlineHelpCommand;
            set
            {
                _shellViewModel.DisplayOnlineHelpCommand = value;
                RaisePropertyChanged(() => DisplayOnlineHelpCommand);
            }
        }

        public ICommand DisplayBridgeEssentialHelpCommand
        {
            get => _shellViewModel.DisplayBridgeEssentialHelpCommand;
            set
            {
                _shellViewModel.DisplayBridgeEssentialHelpCommand = value;
                RaisePropertyChanged(() => DisplayBridgeEssentialHelpCommand);
            }
        }

        public ICommand DisplayBridgeTipsCommand
        {
            get => _shellViewModel.DisplayBridgeTipsCommand;
            set
            {
                _shellViewModel.DisplayBridgeTipsCommand = value;
                RaisePropertyChanged(() => DisplayBridgeTipsCommand);
            }
        }

        public ICommand NotificationCommand
        {
            get => _shellViewModel.NotificationCommand;
            set
            {
                _shellViewModel.NotificationCommand = value;
                RaisePropertyChanged(() => NotificationCommand);
            }
        }

        public ICommand AboutApplicationCommand
        {
            get => _shellViewModel.AboutApplicationCommand;
            set
            {
                _shellViewModel.AboutApplicationCommand = value;
                RaisePropertyChanged(() => AboutApplicationCommand);
            }
        }

        /// <summary>
        /// Forwards without raising PropertyChanged here, so only notification raised by the view
        /// model itself reaches bindings.
        /// </summary>
        public bool IsBusy
        {
            get => _shellViewModel.IsBusy;
            set => _shellViewModel.IsBusy = value;
        }

        public string StatusbarCenterText
        {
            get => _shellViewModel.StatusbarCenterText;
            set
            {
                _shellViewModel.StatusbarCenterText = value;
                RaisePropertyChanged(() => StatusbarCenterText);
            }
        }

        public bool IsMainWindowEnabled
        {
            get => _shellViewModel.IsMainWindowEnabled;
            set
            {
                _shellViewModel.IsMainWindowEnabled = value;
                RaisePropertyChanged(() => IsMainWindowEnabled);
            }
        }

        public bool IsProjectLoaded
        {
            get => _shellViewModel.IsProjectLoaded;
            set => _shellViewModel.IsProjectLoaded = value;
        }

        /// <summary>
        /// This flag and the next two are plain auto-properties kept on this service, with no
        /// change notification and no link to the view model.
        /// </summary>
        public bool IsAssignmentBusy { get; set; }

        public bool LoadingAutoAssignmentRequest { get; set; }

        public bool IsProcessingInAutoMode { get; set; }

        /// <summary>
        /// Besides storing the flag, the setter toggles the assignment controls: true calls
        /// ActivateAssignmentControls and false calls HideAssignmentControls. It does so on every
        /// set, even when the value is unchanged, and raises no PropertyChanged here.
        /// </summary>
        public bool IsAssignmentInProgress
        {
            get => _shellViewModel.IsAssignmentInProgress;
            set
            {
                _shellViewModel.IsAssignmentInProgress = value;
                if (value)
                    _shellViewModel.ActivateAssignmentControls();
                else
                    _shellViewModel.HideAssignmentControls();
            }
        }

        /// <summary>
        /// Held on this service only; nothing in this class reads it.
        /// </summary>
        public string CurrentAssemblyResourceId { get; set; }

        public bool SyncSelectedTakeoffObjectInSource
        {
            get => _shellViewModel.SyncSelectedTakeoffObjectInSource;
            set => _shellViewModel.SyncSelectedTakeoffObjectInSource = value;
        }

        public bool IsAssignmentReviewInProgress
        {
            get => _shellViewModel.IsAssignmentReviewInProgress;
            set => _shellViewModel.IsAssignmentReviewInProgress = value;
        }

        /// <summary>
        /// Maps to the view model's ContentView; both close methods clear the shown view by setting
        /// this to null.
        /// </summary>
        public IView CurrentView
        {
            get => _shellViewModel.ContentView;
            set => _shellViewModel.ContentView = value;
        }

        public IView ItemDetailsView
        {
            get => _shellViewModel.ItemDetailsView;
            set => _shellViewModel.ItemDetailsView = value;
        }

        public IView ResourceListingView
        {
            get => _shellViewModel.ResourceListingView;
            set => _shellViewModel.ResourceListingView = value;
        }

        public IView ReviewItemListingView
        {
            get => _shellViewModel.ReviewItemListingView;
            set => _shellViewModel.ReviewItemListingView = value;
        }

        /// <summary>
        /// Forwards to the view model and also raises PropertyChanged here;
        /// SetRootAssignmentViewOperationMode further down offers an extra suppressTreeRefresh
        /// choice for the root mode.
        /// </summary>
        public AssignmentViewOperationMode AssignmentViewOperationMode
        {
            get => _shellViewModel.AssignmentViewOperationMode;
            set
            {
                _shellViewModel.AssignmentViewOperationMode = value;
                RaisePropertyChanged(() => AssignmentViewOperationMode);
            }
        }

        public RootAssignmentViewOperationMode RootAssignmentViewOperationMode
        {
            get => _shellViewModel.RootAssignmentViewOperationMode;
            set
            {
                _shellViewModel.RootAssignmentViewOperationMode = value;
                RaisePropertyChanged(() => RootAssignmentViewOperationMode);
            }
        }

        public ResourceType ResourceTypeInManualMode
        {
            get => _shellViewModel.ResourceTypeInManualMode;
            set
            {
                _shellViewModel.ResourceTypeInManualMode = value;
                RaisePropertyChanged(() => ResourceTypeInManualMode);
            }
        }

        /// <summary>
        /// Setting this property forwards the value and raises PropertyChanged.
        /// SetResourceTypeInCustomMode below instead calls a view model method with extra
        /// arguments.
        /// </summary>
        public ResourceType ResourceTypeInCustomMode
        {
            get => _shellViewModel.ResourceTypeInCustomMode;
            set
            {
                _shellViewModel.ResourceTypeInCustomMode = value;
                RaisePropertyChanged(() => ResourceTypeInCustomMode);
            }
        }

        /// <summary>
        /// Exposed under a different name: it reads and writes the view model's Title.
        /// </summary>
        public string ApplicationTitle
        {
            get => _shellViewModel.Title;
            set => _shellViewModel.Title = value;
        }

        public System.Collections.ObjectModel.ReadOnlyObservableCollection<RecentBridge> RecentBridgeCollection
        {
            get => _shellViewModel.RecentBridgeCollection;
            set => _shellViewModel.RecentBridgeCollection = value;
        }

        public System.Collections.ObjectModel.ObservableCollection<AssignmentListingConfiguration>
            AssignmentListingViewOptionCollection
        {
            get => _shellViewModel.AssignmentListingViewOptionCollection;
            set => _shellViewModel.AssignmentListingViewOptionCollection = value;
        }

        public ResourcrenlaVioDisplayHierarchy ReviewItemDisplayHierarchy
        {
            get => _shellViewModel.ReviewItemDisplayHierarchy;
            set => _shellViewModel.ReviewItemDisplayHierarchy = value;
        }

        public string SelectedAssignmentListingViewOption
        {
            get => _shellViewModel.SelectedAssignmentListingViewOption;
            set => _shellViewModel.SelectedAssignmentListingViewOption = value;
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change.
        /// </summary>
        public bool ShowSecondaryMeasurements
        {
            get => _showSecondaryMeasurements;
            set
            {
                _showSecondaryMeasurements = value;
                RaisePropertyChanged(() => ShowSecondaryMeasurements);
            }
        }

        public ReviewItemNodeDto CurrentSecondaryMeasurementReviewItemNode { get; set; }

        /// <summary>
        /// Builds the filters in two blocks, estimating engines first and then takeoff engines,
        /// each block sorted by name and every entry Selected. For example, estimating engines "B"
        /// and "A" plus takeoff engines "Z" and "Y" give A, B (EstimatingSystem) followed by Y, Z
        /// (TakeoffSystem), not one mixed sort. If both factories return nothing, the list is
        /// empty.
        /// </summary>
        private List<CatalogFilter> GetFilterCollection()
        {
            var filterCollection = new List<CatalogFilter>();
            // Only the estimating engine whose Id equals "MockEst" is dropped; takeoff engines get
            // no such filter.
            var sortedEngines = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>().GetAllEstimatingEngines().Where(a => a.Id != "MockEst").OrderBy(a => a.Name);

            foreach (var engine in sortedEngines)
            {
                // Id and Name are copied from the engine, and FilterType records which factory the
                // entry came from, so callers can tell the two groups apart.
                filterCollection.Add(new CatalogFilter
                {
                    Id = engine.Id,
                    Name = engine.Name,
                    FilterType = CatalogFilterType.EstimatingSystem,
                    Selected = true
                });
            }

            var sortedTakeoffEngines = ServiceLocator.Current.GetInstance<ITakeoffEngineFactory>().GetAllTakeoffEngines().OrderBy(a => a.Name);
            foreach (var engine in sortedTakeoffEngines)
            {
                filterCollection.Add(new CatalogFilter
                {
                    Id = engine.Id,
                    Name = engine.Name,
                    FilterType = CatalogFilterType.TakeoffSystem,
                    Selected = true
                });
            }
            // The caller stores this list in _historyScreenFilter, where it lives for as long as
            // the service does.
            return filterCollection;
        }

        #endregion Public Property

        #region Public Method implementation

        /// <summary>
        /// Resolves the shell view on each call and delegates to it; the view model is not
        /// involved.
        /// </summary>
        public void ActivateAssignmentView()
        {
            ServiceLocator.Current.GetInstance<IShellView>().ActivateAssignmentView();
        }

        /// <summary>
        /// Returns true when there is nothing to close, when the view is not an IMainRegionView
        /// (the view is cleared), or when its data context is not IClosable (the view is left in
        /// place). With forceClose, Close runs without asking CanClose and the result is true.
        /// Otherwise CanClose decides the result, and the view is closed and cleared only when
        /// onlyIfUnsaved is false. Example: onlyIfUnsaved true and CanClose true returns true and
        /// leaves the view open.
        /// </summary>
        public bool CloseAssignmentView(bool onlyIfUnsaved = false, bool forceClose = false, bool isAssignmentCancelled = true)
        {
            // A missing view counts as already closed, with no side effects.
            if (CurrentView == null)
                return true;

            var servedObj = CurrentView as IMainRegionView;
            if (servedObj == null)
            {
                // A view that is not an IMainRegionView is dropped without any CanClose check.
                CurrentView = null;
                return true;
            }

            if(servedObj.DataContext is IClosable)
            {
                var result = servedObj.DataContext as IClosable;
                var success = false;

                // On the forced path Close is called before CurrentView is cleared. On the normal
                // path below, the order is reversed.
                if (forceClose)
                {
                    result.Close(isAssignmentCancelled);
                    result = null;
                    CurrentView = null;
                    success = true;
                }
                else
                    success = result.CanClose();

                // Requiring !forceClose keeps a forced close from calling Close a second time;
                // requiring !onlyIfUnsaved makes that flag a pure check that closes nothing.
                if (success && !onlyIfUnsaved && !forceClose)
                {
                    CurrentView = null;
                    result.Close(isAssignmentCancelled);
                    result = null;
                }

                return success;
            }
            else
            {
                // When the data context is not IClosable, the result is true, but CurrentView
                // stays set and nothing is closed.
                return true;
            }
        }

        /// <summary>
        /// Follows the same rules as CloseAssignmentView, with three differences: a null view is
        /// handled by the non-IMainRegionView branch, Close always gets true, and hideAll calls
        /// HideView on each path that proceeds. When CanClose returns false, the method returns
        /// false without hiding anything. With onlyIfUnsaved and CanClose true, it returns true and
        /// neither hides nor closes.
        /// </summary>
        public bool CloseCurrentView(bool onlyIfUnsaved = false, bool forceClose = false, bool hideAll = false)
        {
            var servedObj = CurrentView as IMainRegionView;
            if (servedObj == null)
            {
                // With hideAll, the view is hidden even when there is no view or it is not an
                // IMainRegionView.
                if (hideAll)
                    _shellViewModel.HideView();

                CurrentView = null;
                return true;
            }

            if (servedObj.DataContext is IClosable)
            {
                var result = servedObj.DataContext as IClosable;
                var success = false;

                if (forceClose)
                {
                    // On the forced path HideView runs before Close, and CurrentView is cleared
                    // last.
                    if (hideAll)
                        _shellViewModel.HideView();

                    result.Close(true);
                    result = null;
                    CurrentView = null;
                    success = true;
                }
                else
                    success = result.CanClose();

                if (success && !onlyIfUnsaved && !forceClose)
                {
                    // On the normal path HideView runs first, then CurrentView is cleared, then
                    // Close is called.
                    if (hideAll)
                        _shellViewModel.HideView();

                    CurrentView = null;
                    result.Close(true);
                    result = null;
                }

                return success;
            }
            
            // Reached only when the data context is not IClosable. The view is hidden if hideAll
            // is set, but CurrentView is not cleared, unlike the other paths that return true.
            if (hideAll)
                _shellViewModel.HideView();

            return true;
        }

        /// <summary>
        /// Goes straight to the shell view; this service's state and the content view are left as
        /// they are.
        /// </summary>
        public void HideAllWindows()
        {
            ServiceLocator.Current.GetInstance<IShellView>().HideAllWindows();
        }

        /// <summary>
        /// Has the same effect as the "CloseBackStageView" message; it is also called by the
        /// "BridgeLoaded" handler registered in the constructor.
        /// </summary>
        public void OnBridgeLoaded()
        {
            ServiceLocator.Current.GetInstance<IShellView>().CloseBackStageView();
        }

        /// <summary>
        /// Only delegates to the shell view; no view is closed through the close methods here, so
        /// callers that need CanClose checks must run them first.
        /// </summary>
        public void OnExit()
        {
            ServiceLocator.Current.GetInstance<IShellView>().OnExit();
        }

        /// <summary>
        /// Always passes true as the third argument to the view model. Unlike the
        /// ResourceTypeInCustomMode setter, it raises no PropertyChanged on this service.
        /// </summary>
        public void SetResourceTypeInCustomMode(ResourceType value, bool suppressTreeRefresh = false)
        {
            _shellViewModel.SetResourceTypeInCustomMode(value, suppressTreeRefresh, true);
        }

        /// <summary>
        /// Passes suppressTreeRefresh through, which the RootAssignmentViewOperationMode setter
        /// cannot do; it raises no PropertyChanged here.
        /// </summary>
        public void SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode value,
            bool suppressTreeRefresh = false)
        {
            _shellViewModel.SetRootAssignmentViewOperationMode(value, suppressTreeRefresh);
        }

        /// <summary>
        /// Returns the list built in the constructor, not a copy, so it holds one entry per engine
        /// found at construction and does not pick up engines registered later.
        /// </summary>
        public List<CatalogFilter> HistoryScreenFilter
        {
            get => _historyScreenFilter;
        }

        /// <summary>
        /// Kept on this service only, with no change notification.
        /// </summary>
        public ResourceItemTreeRecord FocussedResourceItemNode { get; set; }

        #endregion Public Method implementation


        /// <summary>
        /// This method, ShowNavigationPane and OnBridgeProjectClosed only delegate to the view
        /// model; this service keeps no state about the pane or the project.
        /// </summary>
        public void HideNavigationPane()
        {
            _shellViewModel.HideNavigationPane();
        }

        public void ShowNavigationPane()
        {
            _shellViewModel.ShowNavigationPane();
        }

        public void OnBridgeProjectClosed()
        {
            _shellViewModel.OnBridgeProjectClosed();
        }
    }
}
