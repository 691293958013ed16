/*
 * Holds the main window's state and switches its assignment layouts. The constructor creates the
 * three layout commands, each enabled only while a project is loaded, and the IsProjectLoaded
 * setter re-raises their CanExecute; the other commands are assigned from outside after
 * construction. Mode switches go through SetRootAssignmentViewOperationMode, which first asks
 * IShellService to close the current view, then updates the shared AssignmentViewSetting, the
 * ribbon and the main region, and last publishes the change on the message bus. Saved custom views
 * are read from user settings in OnLoaded and turned into mode flags and resource types by
 * LoadAssignmentListingConfiguration, which ends in the same mode switch.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows.Input;
using CommonServiceLocator;
using renlaVio.Bridge.Application.Commands;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The main window's state: the commands the controllers hand over through IShellService,
    /// the current assignment mode and the view shown in the main region. Changing the root mode
    /// switches the main region to the manual assignment view or to the review request view and
    /// tells every listener on the message bus.
    /// </summary>
    [Export(typeof(ShellViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ShellViewModel : ViewModelBase<IShellView>
    {
        private IView _contentView;
        private IView _itemDetailsView;
        private bool _isBusy;
        private bool _isMainWindowEnabled = true;
        private bool _isProjectLoaded;
        private bool _isAssignmentInProgress;
        private bool _resourcePaneCollapsed;
        private string _statusbarCenterText;
        private string _title = Resources.ApplicationTitle;
        private AssignmentViewOperationMode _assignmentViewOperationMode;
        /// <summary>
        /// Starts at None, so no layout is active until one is chosen;
        /// SetRootAssignmentViewOperationMode compares the new mode against this value to decide
        /// whether the current view must be closed first.
        /// </summary>
        private RootAssignmentViewOperationMode _rootAssignmentViewOperationMode = RootAssignmentViewOperationMode.None;
        private ResourceType _resourceTypeInManualMode = ResourceType.Item;
        /// <summary>
        /// ResourceType is combined as flags, so custom mode starts out showing both items and
        /// assemblies, while manual mode shows items only.
        /// </summary>
        private ResourceType _resourceTypeInCustomMode = ResourceType.Item | ResourceType.Assembly;
        private ReadOnlyObservableCollection<RecentBridge> _recentBridgeCollection;
        /// <summary>
        /// Starts as an empty collection so the Custom menu getter can enumerate it before OnLoaded
        /// replaces it with the saved views.
        /// </summary>
        private ObservableCollection<AssignmentListingConfiguration> _assignmentListingViewOptionCollection = new ObservableCollection<AssignmentListingConfiguration>();

        /// <summary>
        /// The part is exported as shared, so the container creates one instance with the view and
        /// the message bus, and every GetInstance call returns that same instance.
        /// </summary>
        [ImportingConstructor]
        public ShellViewModel(IShellView view, IMessageBusService messageBusService) : base(view)
        {
            MessageBusService = messageBusService;
            // Each layout command can run only while IsProjectLoaded is true; a DelegateCommand
            // does not re-check this on its own, so the IsProjectLoaded setter raises
            // CanExecuteChanged for all three.
            LoadManualAssignmentLayoutCommand = new DelegateCommand(() => SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode.Manual), () => IsProjectLoaded);
            LoadAutomaticAssignmentLayoutCommand = new DelegateCommand(() => SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode.Automatic), () => IsProjectLoaded);
            LoadAssignmentReviewLayoutCommand = new DelegateCommand(() => SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode.Review), () => IsProjectLoaded);
            // Taken from SharedCommands, so this is the same command instance used wherever that
            // shared command is bound.
            DrillDownCommand = SharedCommands.DrillDownCommand;
            // Exit gets a default here, but the property has a public setter, so a controller may
            // replace it; OnViewClosed runs whatever command is set at that time.
            ExitCommand = new DelegateCommand(() => ViewCore.Close());
        }

        public IMessageBusService MessageBusService { get; }

        #region Commands set by the controllers

        /// <summary>
        /// These commands stay null until a controller assigns them, so bindings to an unassigned
        /// command do nothing.
        /// </summary>
        public ICommand NewCommand { get; set; }
        public ICommand OpenCommand { get; set; }
        public ICommand EditCommand { get; set; }
        public ICommand CloseProjectCommand { get; set; }
        public ICommand CloseBridgeAndOpenEstimateCommand { get; set; }
        public ICommand BackupBridgeCommand { get; set; }
        public ICommand RestoreBridgeCommand { get; set; }
        public ICommand BackupProjectCommand { get; set; }
        public ICommand CopyProjectCommand { get; set; }
        public ICommand RestoreProjectCommand { get; set; }
        public ICommand OpenRecentBridgeCommand { get; set; }
        public ICommand RemoveRecentBridgeCommand { get; set; }
        public ICommand DisplayItemsCommand { get; set; }
        public ICommand DisplayAssembliesCommand { get; set; }
        public ICommand SearchResourceCommand { get; set; }
        public ICommand ClearAssignmentCountCommand { get; set; }
        public ICommand RefreshAssignmentCountCommand { get; set; }
        public ICommand ExitCommand { get; set; }
        public ICommand CheckForUpdatesCommand { get; set; }
        public ICommand LoadManualAssignmentLayoutCommand { get; set; }
        public ICommand LoadAutomaticAssignmentLayoutCommand { get; set; }
        public ICommand LoadAssignmentReviewLayoutCommand { get; set; }
        public ICommand DrillDownCommand { get; set; }
        public ICommand ExportAssignmentHistoryCommand { get; set; }
        public ICommand ImportAssignmentHistoryCommand { get; set; }
        public ICommand InstallSoftwareLicenseCommand { get; set; }
        public ICommand InstallMultipleLicenseCommand { get; set; }
        public ICommand ProtectBridgeDataCommand { get; set; }
        public ICommand UpdateCurrentUserIdCommand { get; set; }
        public ICommand CheckOutCurrentLicenseCommand { get; set; }
        public ICommand EditUserPreferencesCommand { get; set; }
        public ICommand HelpCommand { get; set; }
        public ICommand DisplayOnlineHelpCommand { get; set; }
        public ICommand DisplayBridgeEssentialHelpCommand { get; set; }
        public ICommand DisplayBridgeTipsCommand { get; set; }
        public ICommand NotificationCommand { get; set; }
        public ICommand AboutApplicationCommand { get; set; }

        #endregion

        #region State

        public string Title
        {
            get { return _title; }
            set { _title = value; RaisePropertyChanged(() => Title); }
        }

        public string StatusbarCenterText
        {
            get { return _statusbarCenterText; }
            set { _statusbarCenterText = value; RaisePropertyChanged(() => StatusbarCenterText); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            // The view's busy state is set before the change is raised, so listeners of IsBusy see
            // the view already updated; the setter runs even when the value does not change.
            set { _isBusy = value; ViewCore.SetBusyState(value); RaisePropertyChanged(() => IsBusy); }
        }

        public bool IsMainWindowEnabled
        {
            get { return _isMainWindowEnabled; }
            set { _isMainWindowEnabled = value; ViewCore.IsMainWindowEnabled = value; RaisePropertyChanged(() => IsMainWindowEnabled); }
        }

        public bool IsProjectLoaded
        {
            get { return _isProjectLoaded; }
            set
            {
                _isProjectLoaded = value;
                RaisePropertyChanged(() => IsProjectLoaded);
                // OfType<DelegateCommand> skips a command that is null or has been replaced with
                // another ICommand type, since only DelegateCommand offers RaiseCanExecuteChanged.
                foreach (var command in new[] { LoadManualAssignmentLayoutCommand, LoadAutomaticAssignmentLayoutCommand, LoadAssignmentReviewLayoutCommand }.OfType<DelegateCommand>())
                    command.RaiseCanExecuteChanged();
            }
        }

        public bool IsAssignmentInProgress
        {
            get { return _isAssignmentInProgress; }
            set { _isAssignmentInProgress = value; RaisePropertyChanged(() => IsAssignmentInProgress); }
        }

        /// <summary>
        /// Plain auto property without change notification, so a binding to it does not update when
        /// it is set.
        /// </summary>
        public bool IsAssignmentReviewInProgress { get; set; }

        public bool SyncSelectedTakeoffObjectInSource { get; set; }

        public bool ResourcePaneCollapsed
        {
            get { return _resourcePaneCollapsed; }
            set { _resourcePaneCollapsed = value; RaisePropertyChanged(() => ResourcePaneCollapsed); }
        }

        /// <summary>The view of the main region.</summary>
        public IView ContentView
        {
            get { return _contentView; }
            // The help keyword is refreshed after every change, including when the region is
            // emptied by setting null.
            set { _contentView = value; RaisePropertyChanged(() => ContentView); ViewCore.SetHelpKeyWord(); }
        }

        public IView ItemDetailsView
        {
            get { return _itemDetailsView; }
            set { _itemDetailsView = value; RaisePropertyChanged(() => ItemDetailsView); }
        }
        public IView ResourceListingView { get; set; }
        public IView ReviewItemListingView { get; set; }

        public AssignmentViewOperationMode AssignmentViewOperationMode
        {
            get { return _assignmentViewOperationMode; }
            set { _assignmentViewOperationMode = value; RaisePropertyChanged(() => AssignmentViewOperationMode); }
        }

        public RootAssignmentViewOperationMode RootAssignmentViewOperationMode
        {
            get { return _rootAssignmentViewOperationMode; }
            set { _rootAssignmentViewOperationMode = value; RaisePropertyChanged(() => RootAssignmentViewOperationMode); }
        }

        public ResourceType ResourceTypeInManualMode
        {
            get { return _resourceTypeInManualMode; }
            // The view is told about the new manual resource type before the change is raised, so
            // it has switched by the time listeners react.
            set { _resourceTypeInManualMode = value; ViewCore.HandleManualModeResourceTypeChange(value); RaisePropertyChanged(() => ResourceTypeInManualMode); }
        }

        public ResourceType ResourceTypeInCustomMode
        {
            get { return _resourceTypeInCustomMode; }
            set { _resourceTypeInCustomMode = value; RaisePropertyChanged(() => ResourceTypeInCustomMode); }
        }

        /// <summary>
        /// Set from a saved view by LoadAssignmentListingConfiguration.
        /// </summary>
        public ResourcrenlaVioDisplayHierarchy ReviewItemDisplayHierarchy { get; set; }

        public string SelectedAssignmentListingViewOption { get; set; }

        public ReadOnlyObservableCollection<RecentBridge> RecentBridgeCollection
        {
            get { return _recentBridgeCollection; }
            // RecentBridges only returns this collection, so both names are raised for bindings on
            // either one.
            set { _recentBridgeCollection = value; RaisePropertyChanged(() => RecentBridgeCollection); RaisePropertyChanged(() => RecentBridges); }
        }

        /// <summary>The back-stage list binds to this name.</summary>
        public ReadOnlyObservableCollection<RecentBridge> RecentBridges => RecentBridgeCollection;

        public ObservableCollection<AssignmentListingConfiguration> AssignmentListingViewOptionCollection
        {
            get { return _assignmentListingViewOptionCollection; }
            set { _assignmentListingViewOptionCollection = value; RaisePropertyChanged(() => AssignmentListingViewOptionCollection); }
        }

        /// <summary>The entries of the Custom drop-down: the saved views, the audit view, save and delete.</summary>
        public ObservableCollection<BarSubItemLinkModel> AssignmentViewCustomConfigurationMenuItems
        {
            get
            {
                // A new list is built on every read, so the menu reflects the current saved views
                // only when this property is raised again. Example: two saved views give six
                // entries, the two views, the audit view, the separator, save and delete.
                var items = new ObservableCollection<BarSubItemLinkModel>();
                foreach (var configuration in AssignmentListingViewOptionCollection)
                    items.Add(new CustomAssignmentViewCommand(this, CustomAssignmentViewCommandType.SelectConfiguration, configuration)
                    {
                        Caption = configuration.Name,
                        IsChecked = string.Equals(configuration.Name, SelectedAssignmentListingViewOption)
                    });
                items.Add(new CustomAssignmentViewCommand(this, CustomAssignmentViewCommandType.ModifiedAssignmentsOnly, new AssignmentListingConfiguration()) { Caption = Resources.AuditLabel });
                // This entry carries no command; only its caption sets it apart from the other
                // entries.
                items.Add(new BarSubItemLinkModel { Caption = "Seperator" });
                items.Add(new CustomAssignmentViewCommand(this, CustomAssignmentViewCommandType.SaveCurrentConfiguration) { Caption = "Save Current View" });
                // Deleting is disabled while no view is saved.
                items.Add(new CustomAssignmentViewCommand(this, CustomAssignmentViewCommandType.DeleteConfiguration) { Caption = "Delete Views", IsEnabled = AssignmentListingViewOptionCollection.Any() });
                return items;
            }
        }

        #endregion

        #region Methods

        public void OnLoaded()
        {
            var settings = ServiceLocatorHelper.Instance.BridgeSettings;
            // A null list in user settings gives an empty collection; the saved entries are copied
            // into a new ObservableCollection rather than bound directly.
            AssignmentListingViewOptionCollection = new ObservableCollection<AssignmentListingConfiguration>(
                settings.User.AssignmentListingViewOptionCollection ?? Enumerable.Empty<AssignmentListingConfiguration>());
            // All modes are deactivated at start, matching the initial root mode of None.
            ViewCore.DeactivateAllAssignmentMode();
        }

        /// <summary>Closing the window from the tray runs the Exit command.</summary>
        public void OnViewClosed(object sender, EventArgs e)
        {
            // Nothing happens when the command is unset or reports that it cannot run.
            if (ExitCommand != null && ExitCommand.CanExecute(null))
                ExitCommand.Execute(null);
        }

        /// <summary>A WM_COPYDATA message from a takeoff system is handed on over the message bus.</summary>
        public void ReadWMCopyData(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // The four raw message values are passed on unchanged and lParam is not read here;
            // under Win32 the data it points to is valid only while the message is being handled.
            MessageBusService.SendMessage("WM_COPYDATA_Received", new NotificationEventArgs<WMCopyData>(new WMCopyData { Hwnd = hwnd, Msg = msg, WParam = wParam, LParam = lParam }));
        }

        /// <summary>
        /// Switches the root assignment mode: the ribbon and navigation follow, the main region
        /// shows the manual assignment view (Manual) or the review request view (the others), and
        /// the change is announced with the old and new value.
        /// </summary>
        public void SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode value, bool suppressTreeRefresh = false)
        {
            // The old mode is kept for the change announcement sent at the end.
            var oldValue = RootAssignmentViewOperationMode;
            var shellService = ServiceLocator.Current.GetInstance<IShellService>();
            // Only a real change asks the shell service to close the current view; if it refuses,
            // the method returns with nothing changed and no message. Choosing the current mode
            // again skips the close but still refreshes the ribbon and sends the message.
            if (oldValue != value && !shellService.CloseCurrentView())
                return;
            RootAssignmentViewOperationMode = value;
            // None is never written to the shared setting, so it keeps the last real mode.
            if (BridgeContext.Instance.AssignmentViewSetting != null && value != RootAssignmentViewOperationMode.None)
                BridgeContext.Instance.AssignmentViewSetting.RootAssignmentViewOperationMode = value;
            switch (value)
            {
                case RootAssignmentViewOperationMode.Manual:
                    ViewCore.ActivateManualAssignmentMode();
                    // The detail view is fetched only when another view is shown, so choosing
                    // Manual again keeps the current one.
                    if (IsProjectLoaded && !(ContentView is IAssignmentDetailView))
                        ContentView = ServiceLocator.Current.GetInstance<AssignmentDetailViewModel>().View;
                    break;
                case RootAssignmentViewOperationMode.Automatic:
                case RootAssignmentViewOperationMode.Review:
                    if (value == RootAssignmentViewOperationMode.Automatic)
                        ViewCore.ActivateAutomaticAssignmentMode();
                    else
                        ViewCore.ActivateAssignmentReviewMode();
                    // Automatic and Review differ only in the ribbon activation and share the
                    // review request view; without a loaded project the main region is left as it
                    // is.
                    if (IsProjectLoaded)
                        ContentView = ServiceLocator.Current.GetInstance<ReviewItemRequestHandlerViewModel>().View;
                    break;
                case RootAssignmentViewOperationMode.Custom:
                    // Custom mode gets IsProjectLoaded so the ribbon can be set up for whether a
                    // project is loaded.
                    ViewCore.ActivateCustomAssignmentMode(IsProjectLoaded);
                    if (IsProjectLoaded)
                        ContentView = ServiceLocator.Current.GetInstance<ReviewItemRequestHandlerViewModel>().View;
                    break;
                // None and any other value deactivate every mode but leave ContentView unchanged.
                default:
                    ViewCore.DeactivateAllAssignmentMode();
                    break;
            }
            // The message goes out after the view is switched, so listeners already see the new
            // main region; suppressTreeRefresh is passed through for them to decide.
            MessageBusService.SendMessage("AssignmentModeChanged", new NotificationEventArgs<RootAssignmentViewOperationModeChangedArgs>(
                new RootAssignmentViewOperationModeChangedArgs(oldValue, value, suppressTreeRefresh)));
        }

        /// <summary>Custom mode shows items, assemblies or both; the view's check boxes follow when asked.</summary>
        public void SetResourceTypeInCustomMode(ResourceType value, bool suppressTreeRefresh, bool updateView)
        {
            // The order is property, shared setting, optional check boxes in the view, then the
            // message; the shared setting stores this value as ResourceTypeInMixedMode.
            ResourceTypeInCustomMode = value;
            if (BridgeContext.Instance.AssignmentViewSetting != null)
                BridgeContext.Instance.AssignmentViewSetting.ResourceTypeInMixedMode = value;
            if (updateView)
                ViewCore.SetResourceTypeInCustomMode(value);
            MessageBusService.SendMessage("ResourceTypeInCustomModeChanged", new NotificationEventArgs<ResourceTypeInCustomModeChangedArgs>(
                new ResourceTypeInCustomModeChangedArgs(value, suppressTreeRefresh)));
        }

        /// <summary>Shows the assignment list of a saved custom view.</summary>
        public void LoadAssignmentListingConfiguration(AssignmentListingConfiguration configuration)
        {
            SelectedAssignmentListingViewOption = configuration.Name;
            ReviewItemDisplayHierarchy = configuration.DisplayHierarchy;
            // Each included kind adds its flag. Example: full automatic and modified included
            // gives FullAutomaticAssignment | ModifiedAssignment; nothing included leaves None.
            var mode = AssignmentViewOperationMode.None;
            if (configuration.IncludeFullAutomaticAssignments) mode |= AssignmentViewOperationMode.FullAutomaticAssignment;
            if (configuration.IncludeSemiAutomaticAssignments) mode |= AssignmentViewOperationMode.SemiAutomaticAssignment;
            if (configuration.IncludeModifiedAutomaticAssignments) mode |= AssignmentViewOperationMode.ModifiedAssignment;
            if (configuration.IncludeUnModifiedAutomaticAssignments) mode |= AssignmentViewOperationMode.UnModifiedAssignment;
            AssignmentViewOperationMode = mode;
            var resourceType = ResourceType.None;
            if (configuration.IncludeItems) resourceType |= ResourceType.Item;
            if (configuration.IncludeAssemblies) resourceType |= ResourceType.Assembly;
            // The resource type message suppresses the tree refresh; the mode switch that follows
            // is called with the default false, so its message is the one that allows a refresh.
            SetResourceTypeInCustomMode(resourceType, true, true);
            // If the shell service refuses to close the current view, the mode stays as it was,
            // but the name, hierarchy, flags and resource type set above are already applied.
            SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode.Custom);
        }

        /// <summary>
        /// Save and delete open the same dialog, told apart only by the view type.
        /// </summary>
        public void SaveAssignmentListingConfiguration() => ShowAssignmentListingConfiguration(CustomAssignmentViewCommandType.AddNew);

        public void DeleteAssignmentListingConfiguration() => ShowAssignmentListingConfiguration(CustomAssignmentViewCommandType.Delete);

        public void ActivateAssignmentControls() => ViewCore.ActivateAssignmentControls();

        public void HideAssignmentControls() => ViewCore.HideAssignmentControls();

        /// <summary>Empties the main region.</summary>
        public void HideView()
        {
            // Setting ContentView to null also refreshes the help keyword.
            ContentView = null;
            ViewCore.HideAllWindows();
        }

        public void HideNavigationPane() => ViewCore.HideNavigationPane();

        public void ShowNavigationPane() => ViewCore.ShowNavigationPane();

        public void OnBridgeProjectClosed()
        {
            // The mode is set directly instead of through SetRootAssignmentViewOperationMode, so
            // no view is closed, the shared setting is not touched and no mode change message is
            // sent.
            ContentView = null;
            RootAssignmentViewOperationMode = RootAssignmentViewOperationMode.None;
            ViewCore.DeactivateAllAssignmentMode();
        }

        public void MergeBridge() => ServiceLocator.Current.GetInstance<BridgeController>().MergeBridge();

        public string GetAssemblyCheckItemTooltip()
        {
            // The null-conditional chain gives null when no bridge or estimate is open, which
            // leads to the plain Show assemblies tooltip.
            var estimate = BridgeContext.Instance.Bridge?.Estimate?.EstimateContext;
            return estimate != null && !estimate.IsAssemblyTakeoffSupported()
                ? "The estimate of this bridge does not support assembly takeoff."
                : "Show assemblies";
        }

        public string GetRefreshAssignmentCountTooltip()
        {
            return "Counts again how often each takeoff object of the bridge is assigned and updates the takeoff system.";
        }

        private void ShowAssignmentListingConfiguration(CustomAssignmentViewCommandType viewType)
        {
            var viewModel = ServiceLocator.Current.GetInstance<AssignmentListingConfigurationViewModel>();
            viewModel.ViewType = viewType;
            // The dialog gets a copy of the saved views, so adding to or removing from its list
            // does not change this collection.
            viewModel.AssignmentListingViewOptionCollection = AssignmentListingViewOptionCollection.ToList();
            // The callback runs whatever the dialog result and only re-raises the Custom menu,
            // which then rebuilds its entries from AssignmentListingViewOptionCollection.
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog((IAssignmentListingConfigurationView)viewModel.View, viewModel, vm =>
                RaisePropertyChanged(() => AssignmentViewCustomConfigurationMenuItems));
        }

        #endregion
    }
}
