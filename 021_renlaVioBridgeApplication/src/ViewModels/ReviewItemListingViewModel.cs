/*
 * This view model drives the review-item listing and is exported to MEF as a single shared
 * instance. Its constructor takes the view, controllers and message bus by injection and pulls the
 * other services from ServiceLocator or ServiceLocatorHelper. It then subscribes to bus messages
 * about the bridge lifecycle, assignments, users, filters, history and secondary measurements, and
 * wires the commands to their toggle and processing methods. Review nodes are kept in a concurrent
 * string-keyed cache: ReviewItemNodeCollection copies it on every read, while
 * ReviewItemNodeCollectionView is the collection the view binds to. Operation modes, display
 * hierarchy and assignment-in-progress are read from and written to the shell service, so the
 * listing and the shell share one copy of that state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Input;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.License;

namespace renlaVio.Bridge.Application.ViewModels
{
    [Export(typeof(ReviewItemListingViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        /// <summary>
        /// Services fixed for the life of this shared instance; they are set once in the
        /// constructor, from injection or the service locators.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IMessageService _messageService;
        private readonly IMessageBusService _messageBusService;
        private readonly IBridgeDataService _bridgeDataService;
        private readonly ITakeoffEngineFactory _takeoffEngineFactory;
        private readonly IShellService _shellService;
        private readonly IBridgePreferenceService _bridgePreferenceService;
        private readonly IBridgeSettings _bridgeSettings;
        private readonly IEstimateCacheService _estimateCacheService;
        /// <summary>
        /// Backing field for the collection the view binds to. It is separate from the node cache,
        /// so it can hold a subset or an ordering of cached nodes.
        /// </summary>
        private ObservableCollection<ReviewItemNodeDto> _reviewItemNodeCollectionView;

        private ICommand _refreshCommand;
        private DelegateCommand _executeFullAutomaticAssignmentsCommand;
        private DelegateCommand _executeChangedAssignmentsCommand;
        private DelegateCommand _executeUnchangedAssignmentsCommand;
        private ICommand _transferAssignmentCommand;
        private ICommand _editReviewItemSettingsCommand;
        private DelegateCommand _processAllNodesCommand;
        private DelegateCommand _showSecondaryMeasurementsCommand;
        private bool _childNodesLoadingEnabled;
        private DelegateCommand _executeSemiAutomaticAssignmentsCommand;
        private ObservableCollection<ReviewItemNodeDto> _selectedReviewItemNodeCollection;
        private ObservableCollection<BarSubItemLinkModel> _reviewSubMenuItems;
        /// <summary>
        /// The constructor subscribes to this manager's LicenseContextChanged event, so the manager
        /// holds a reference to this view model from then on.
        /// </summary>
        private readonly SbLicenseManager _licenseManager;
        private readonly AssignmentHistoryController _historyController;
        private Uri _selectedItemImageUri;
        private bool _imageVisible;
        private List<AutoSubmissionErrorInfo> _fullAutoSubmisstionErrorInfo;
        private List<AutoSubmissionErrorInfo> _modifiedAssignmentAutoSubmissionErrorInfo;
        private bool _isBusy;
        private bool _noRecordsExist;
        private string _reviewItemListingStatusDisplayText;
        /// <summary>
        /// Node cache keyed by string, created empty in the constructor. ConcurrentDictionary
        /// allows reads and writes from different threads without extra locking.
        /// </summary>
        private ConcurrentDictionary<string, ReviewItemNodeDto> _reviewItemNodeCollectionCache;
        /// <summary>
        /// Four sets of string keys, all created empty in the constructor, one per field name. They
        /// record which nodes were expanded, so expansion can be restored after the tree is
        /// rebuilt.
        /// </summary>
        private HashSet<string> _expandedTakeoffObjectNodeCollectionCache;
        private HashSet<string> _expandedResourceNodeCollectionCache;
        private HashSet<string> _expandedUserIdTakeoffObjectNodeCollectionCache;
        private HashSet<string> _expandedUserIdResourceNodeCollectionCache;
        private readonly IAssignmentHistoryService _assignmentHistoryService;
        private readonly IApplicationContext _applicationContext;
        private ObservableCollection<BarSubItemLinkModel> _reviewItemHierarchyCollection;
        /// <summary>
        /// Only values up to 1 get past the SelectedReviewItemHierarchy setter; larger values are
        /// dropped without any change.
        /// </summary>
        private int _selectedReviewItemHierarchy;
        private bool _updateRequiredForNewManualAssignment;
        private bool _restoringExpandedNodes;
        private string _currentProjectId;
        /// <summary>
        /// Starts from the user's ApplyUserIdFilter preference when the constructor runs.
        /// </summary>
        private bool _userIdFilterActivated;
        private bool _isFullAutomaticAssignmentLoaded, _isSemiAutomaticAssignmentLoaded, _isModifiedAssignmentLoaded, _isUnModifiedAssignmentLoaded;
        private Dictionary<string, int> _userIdMap;
        /// <summary>
        /// Never handed out directly: the GetUnusedSecondaryTkoCollection reply sends a copy or an
        /// empty list instead.
        /// </summary>
        private List<BridgeAssignmentTakeoffObject> _unusedSecondaryTkoObjectCollection;
        private bool _showSecondaryMeasurementsActivated;
        /// <summary>
        /// Starts from the AutoAssignSecondaryMeasurements preference;
        /// ShowSecondaryMeasurementsCommand reads it through its can-execute delegate.
        /// </summary>
        private bool _canShowSecondaryMeasurements;
        private BridgrenlaVioProject _currentTkoProjectForAutoAssignment;
        private readonly IModalDialogService _dialogService;
        private readonly IBridgeSecurityService _bridgeSecurityService;

        /// <summary>
        /// MEF builds the instance through this constructor with the four injected arguments. Every
        /// other dependency is resolved inside the body, before any bus registration that could
        /// need it.
        /// </summary>
        [ImportingConstructor]
        public ReviewItemListingViewModel(IReviewItemListingView view,
            BridgeController bridgeController,
            AssignmentHistoryController historyController,
            IMessageBusService messageBusService)
            : base(view)
        {
            _bridgeSecurityService = ServiceLocator.Current.GetInstance<IBridgeSecurityService>();
            _unusedSecondaryTkoObjectCollection = new List<BridgeAssignmentTakeoffObject>();
            _assignmentHistoryService = ServiceLocator.Current.GetInstance<IAssignmentHistoryService>();
            _applicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _historyController = historyController;
            // This field must be assigned before the registrations below, because every one of
            // them goes through it.
            _messageBusService = messageBusService;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _bridgePreferenceService = ServiceLocatorHelper.Instance.BridgePreferenceService;
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            _logger = ServiceLocatorHelper.Instance.Logger;
            _takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
            _shellService = ServiceLocator.Current.GetInstance<IShellService>();
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _estimateCacheService = ServiceLocator.Current.GetInstance<IEstimateCacheService>();

            // Parameterless lambdas drop the sender and arguments; the handlers only need to know
            // that the message arrived.
            _messageBusService.RegisterToReceiveMessages("BridgeLoaded",
                (sender, args) => OnBridgeLoaded());

            _messageBusService.RegisterToReceiveMessages("LoadBridgeFromEstimatingSystemRequestCompleted",
                (sender, args) => OnLoadBridgeFromEstimatingSystemRequestCompleted());

            _messageBusService.RegisterToReceiveMessages("BridgeClosed",
                (sender, args) => OnBridgeClosed());

            // The typed registration delivers the mode-change payload to the handler unchanged.
            _messageBusService.RegisterToReceiveMessages<RootAssignmentViewOperationModeChangedArgs>("AssignmentModeChanged",
                OnAssignmentViewOperationModeChanged);

            _messageBusService.RegisterToReceiveMessages("AssignmentActivated",
                OnNewAssignmentInitiated);

            _messageBusService.RegisterToReceiveMessages(MessageTokens.AssignmentCancelled,
                OnCancelAssignment);

            _messageBusService.RegisterToReceiveMessages("ManualModeAssignmentSubmitted",
                OnManualModeAssignmentSubmitted);

            _messageBusService.RegisterToReceiveMessages("PassIndexChanged",
                OnPassIndexChanged);

            _messageBusService.RegisterToReceiveMessages<ReviewAssignmentRequestInfo>("ReviewItemRequested",
                OnFocusReviewItemNodeRequest);

            // Only args.Data, the resource type payload, is passed on to the handler.
            _messageBusService.RegisterToReceiveMessages<ResourceTypeInCustomModeChangedArgs>(
                "ResourceTypeInCustomModeChanged",
                (sender, args) => OnResourceTypeChange(args.Data));

            // Assign Commands
            RefreshCommand = new DelegateCommand(() => OnRefreshActionRequest());
            // Each filter command gets a second delegate, which decides whether the bound control
            // is enabled.
            ExecuteFullAutomaticAssignmentsCommand = new DelegateCommand(ToggleFullAutomaticAssignments, CanExecuteFullAutomaticAssignments);
            ExecuteSemiAutomaticAssignmentsCommand = new DelegateCommand(ToggleSemiAutomaticAssignments, CanExecuteSemiAutomaticAssignments);
            ExecuteUnchangedAssignmentsCommand = new DelegateCommand(ToggleUnModifiedAssignments, CanExecuteUnchangedAssignments);
            ExecuteChangedAssignmentsCommand = new DelegateCommand(ToggleModifiedAssignments, CanExecuteChangedAssignments);


            // Created after the bus registrations above, so a handler that runs this early would
            // still see a null cache.
            _reviewItemNodeCollectionCache = new ConcurrentDictionary<string, ReviewItemNodeDto>();

            EditReviewItemSettingsCommand = new DelegateCommand(EditReviewItemSettings);
            ProcessAllNodesCommand = new DelegateCommand(ProcessAllNodes, CanProcessAllNodes);
            // Created empty here, so bindings never see a null collection.
            _selectedReviewItemNodeCollection = new ObservableCollection<ReviewItemNodeDto>();

            _messageBusService.RegisterToReceiveMessages("CurrentUserChanged",
                (sender, args) => OnCurrentUserChanged());

            _messageBusService.RegisterToReceiveMessages("UserFilterValueChanged",
                (sender, args) => OnUserIDFilterValueChanged());

            _expandedResourceNodeCollectionCache = new HashSet<string>();
            _expandedTakeoffObjectNodeCollectionCache = new HashSet<string>();
            _expandedUserIdResourceNodeCollectionCache = new HashSet<string>();
            _expandedUserIdTakeoffObjectNodeCollectionCache = new HashSet<string>();

            // Builds the review sub-menu once during construction, after the commands it can refer
            // to exist.
            BuildReviewSubMenuItems();

            _licenseManager.LicenseContextChanged += OnLicenseContextChanged;
            // Initial icon for the selected display hierarchy, given as an absolute pack URI into
            // the UILib assembly's resources; the SelectedItemImageUri setter replaces it.
            _selectedItemImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-16x16.png", UriKind.Absolute);

            _messageBusService.RegisterToReceiveMessages<Collection<ReviewItemNodeDto>>("RemoveFocusOnReviewItemRequested",
                (sender, args) => OnFocusChanged(args.Data));

            // Import and change of assignment history both go to the same handler, which takes the
            // bool payload.
            _messageBusService.RegisterToReceiveMessages<bool>("AssignmentHistoryImported",
                OnAssignmentHistoryChanged);
            _messageBusService.RegisterToReceiveMessages<bool>("AssignmentHistoryChanged",
                OnAssignmentHistoryChanged);

            // The user-id filter starts from the saved preference. The user-id to int map starts
            // empty.
            _userIdFilterActivated = _bridgeSettings.User.AssignmentPreference.ApplyUserIdFilter;
            _userIdMap = new Dictionary<string, int>();

            CanShowSecondaryMeasurements = _bridgeSettings.User.AssignmentPreference.AutoAssignSecondaryMeasurements;
            // The can-execute lambda reads CanShowSecondaryMeasurements each time it runs, so a
            // later change to that property takes effect on the command.
            ShowSecondaryMeasurementsCommand = new DelegateCommand(ToggleShowSecondaryMeasurements, () => CanShowSecondaryMeasurements);

            _messageBusService.RegisterToReceiveMessages<AssignmentSubmittedEventArgs>("AssignmentSubmitted", (sender, args) => OnAssignmentSubmitted(sender, args));

            _dialogService = ServiceLocatorHelper.Instance.ModalDialogService;
            // Request/reply registration: the sender gets its answer through args.Completed rather
            // than a return value.
            _messageBusService.RegisterToReceiveMessages<bool, List<BridgeAssignmentTakeoffObject>>("GetUnusedSecondaryTkoCollection",
                (sender, args) =>
                {
                    // A null list is answered with a new empty list, so the requester always gets
                    // a list back.
                    if (_unusedSecondaryTkoObjectCollection == null)
                    {
                        var emptyList = new List<BridgeAssignmentTakeoffObject>();
                        args.Completed(emptyList);
                    }
                    else
                    {
                        // ToList makes a new list, so the requester can change its copy without
                        // touching the internal collection.
                        var duplicateListToBeReturned = _unusedSecondaryTkoObjectCollection.ToList();
                        args.Completed(duplicateListToBeReturned);
                    }
                });

            _messageBusService.RegisterToReceiveMessages<bool, ReviewItemNodeDto>("GetFocussedReviewItemNode",
                (sender, args) =>
                {
                    // The answer comes straight from the view's current focus, not from
                    // SelectedReviewItem.
                    args.Completed(ViewCore.GetFocusedReviewItem());
                });

            _messageBusService.RegisterToReceiveMessages("OnSecondaryMeasurementsWindowHidden",
            (sender,args) => 
            {
                // When the secondary-measurements window is hidden, the toggle is cleared so it
                // matches the window's state.
                ShowSecondaryMeasurements = false;
            });

            // Another request/reply registration; OnRequestReviewItemListingPosition answers
            // through the args it receives.
            _messageBusService.RegisterToReceiveMessages<bool, ReviewItemListingPosition>(
                "OnRequestReviewItemListingPosition", OnRequestReviewItemListingPosition);

            _messageBusService.RegisterToReceiveMessages("AutoAssignSecondaryMeasurementsValueChanged", (sender, args) =>
            {
                OnAutoAssignSecondaryMeasurementsValueChanged();
            });
        }

        /// <summary>
        /// Command properties store the new command and raise a change so bindings pick up a
        /// replacement.
        /// </summary>
        public ICommand RefreshCommand
        {
            get { return _refreshCommand; }
            set
            {
                _refreshCommand = value;
                RaisePropertyChanged(() => RefreshCommand);
            }
        }


        public ICommand TransferAssignmentCommand
        {
            get { return _transferAssignmentCommand; }
            set
            {
                _transferAssignmentCommand = value;
                RaisePropertyChanged(() => TransferAssignmentCommand);
            }
        }

        public DelegateCommand ExecuteUnchangedAssignmentsCommand
        {
            get { return _executeUnchangedAssignmentsCommand; }
            set
            {
                _executeUnchangedAssignmentsCommand = value;
                RaisePropertyChanged(() => ExecuteUnchangedAssignmentsCommand);
            }
        }

        public DelegateCommand ExecuteChangedAssignmentsCommand
        {
            get { return _executeChangedAssignmentsCommand; }
            set
            {
                _executeChangedAssignmentsCommand = value;
                RaisePropertyChanged(() => ExecuteChangedAssignmentsCommand);
            }
        }

        public DelegateCommand ExecuteFullAutomaticAssignmentsCommand
        {
            get { return _executeFullAutomaticAssignmentsCommand; }
            set
            {
                _executeFullAutomaticAssignmentsCommand = value;
                RaisePropertyChanged(() => ExecuteFullAutomaticAssignmentsCommand);
            }
        }

        public DelegateCommand ExecuteSemiAutomaticAssignmentsCommand
        {
            get { return _executeSemiAutomaticAssignmentsCommand; }
            set
            {
                _executeSemiAutomaticAssignmentsCommand = value;
                RaisePropertyChanged(() => ExecuteSemiAutomaticAssignmentsCommand);
            }
        }


        public ICommand EditReviewItemSettingsCommand
        {
            get { return _editReviewItemSettingsCommand; }
            set
            {
                _editReviewItemSettingsCommand = value;
                RaisePropertyChanged(() => EditReviewItemSettingsCommand);
            }
        }

        public DelegateCommand ProcessAllNodesCommand
        {
            get { return _processAllNodesCommand; }
            set
            {
                _processAllNodesCommand = value;
                RaisePropertyChanged(() => ProcessAllNodesCommand);
            }
        }

        public DelegateCommand ShowSecondaryMeasurementsCommand
        {
            get { return _showSecondaryMeasurementsCommand; }
            set
            {
                _showSecondaryMeasurementsCommand = value;
                RaisePropertyChanged(() => ShowSecondaryMeasurementsCommand);
            }
        }

        /// <summary>
        /// Read-only access to the shell service resolved in the constructor.
        /// </summary>
        public IShellService ShellService
        {
            get { return _shellService; }
        }

        public Collection<ReviewItemNodeDto> LastSelectedNodes { get; set; }

        public bool IsSelectAllNodesInProgress { get; set; }

        /// <summary>
        /// Setting true also picks the empty-list message. Setting false leaves the message text as
        /// it was.
        /// </summary>
        public bool NoRecordsExist
        {
            get
            {
                return _noRecordsExist;
            }
            set
            {
                if (value)
                {
                    // Reads the live setting, not _userIdFilterActivated, so a preference changed
                    // since construction is honoured.
                    if (_bridgeSettings.User.AssignmentPreference.ApplyUserIdFilter)
                    {
                        ReviewItemListingStatusDisplayText = "There are no assignments to display. Some measurements may be filtered by User-ID";
                    }
                    else
                    {
                        ReviewItemListingStatusDisplayText = Common.Properties.Resources.NoAssignmentstoDisplayLabel;
                    }
                }
                _noRecordsExist = value;
                RaisePropertyChanged(() => NoRecordsExist);
                // Raised on every set, including false, so the bound message refreshes together
                // with the flag.
                RaisePropertyChanged(() => ReviewItemListingStatusDisplayText);
            }
        }

        /// <summary>
        /// Each read builds a new collection from the cache, so changes to the result do not reach
        /// the cache. Item order follows dictionary enumeration, which ConcurrentDictionary does
        /// not define.
        /// </summary>
        public ObservableCollection<ReviewItemNodeDto> ReviewItemNodeCollection
        {
            get
            {
                return new ObservableCollection<ReviewItemNodeDto>(_reviewItemNodeCollectionCache.Select(item => item.Value).ToList());
            }
        }

        public ObservableCollection<ReviewItemNodeDto> ReviewItemNodeCollectionView
        {
            get { return _reviewItemNodeCollectionView; }
            set
            {
                _reviewItemNodeCollectionView = value;

                RaisePropertyChanged(() => ReviewItemNodeCollectionView);
            }
        }

        public ObservableCollection<BarSubItemLinkModel> ReviewItemHierarchyCollection
        {
            // Built lazily by GetReviewItemHierarchyCollection on first read. Setting null makes
            // the next read build it again.
            get { return _reviewItemHierarchyCollection ?? (_reviewItemHierarchyCollection = GetReviewItemHierarchyCollection()); }
            set
            {
                _reviewItemHierarchyCollection = value;
                RaisePropertyChanged(() => ReviewItemHierarchyCollection);
            }
        }

        /// <summary>
        /// Computed from the shell service with no change notification of its own, so bindings see
        /// a new value only when they are refreshed by other means.
        /// </summary>
        public bool IsAssignmentInProgress
        {
            get { return _shellService.IsAssignmentInProgress; }
        }

        public int SelectedReviewItemHierarchy
        {
            get { return _selectedReviewItemHierarchy; }

            // Example: setting 2 returns at once, leaving field, shell and menu untouched. Setting
            // 0 stores 0, casts it to the display hierarchy enum for the shell and the context,
            // and checks the menu item whose Id is "0".
            set
            {
                if (value > 1)
                {
                    return;
                }

                _selectedReviewItemHierarchy = value;
                _shellService.ReviewItemDisplayHierarchy = (ResourcrenlaVioDisplayHierarchy)value;
                // Copies the shell's value, not the raw int, so BridgeContext and the shell hold
                // the same enum.
                BridgeContext.Instance.AssignmentViewSetting.ReviewItemDisplayHierarchy = _shellService.ReviewItemDisplayHierarchy;
                

                // Reading the property here can build the collection lazily, so this check fails
                // only if the builder returned null.
                if (ReviewItemHierarchyCollection != null)
                {
                    // The match needs both the user-id display flag and the Id string. Invariant
                    // culture keeps the number-to-text conversion the same in every locale.
                    var selReviewItemHierarchyItem = ReviewItemHierarchyCollection.FirstOrDefault(
                        item => (item.DisplayUserData == DisplayUserIdInReviewItemHierarchyUserId) && string.Equals(item.Id, _selectedReviewItemHierarchy.ToString(CultureInfo.InvariantCulture)));

                    if (selReviewItemHierarchyItem != null)
                    {

                        // Only marks the matching item as checked; no other item is unchecked
                        // here.
                        selReviewItemHierarchyItem.IsChecked = true;
                    }
                }

                // The icon is updated before the change notification goes out.
                SetReviewItemDisplayHierarchyImageSource(value);

                RaisePropertyChanged(() => SelectedReviewItemHierarchy);
            }
        }

        public Uri SelectedItemImageUri
        {
            get
            {
                return _selectedItemImageUri;
            }
            set
            {
                _selectedItemImageUri = value;
                RaisePropertyChanged(() => SelectedItemImageUri);
            }
        }
        public bool ImageVisible
        {
            get { return _imageVisible; }
            set
            {
                _imageVisible = value;
                RaisePropertyChanged(() => ImageVisible);
            }
        }

        /// <summary>
        /// The mode is stored in the shell service. This property only passes it through and raises
        /// the change for the view.
        /// </summary>
        public AssignmentViewOperationMode CurrentAssignmentViewOperationMode
        {
            get { return _shellService.AssignmentViewOperationMode; }
            set
            {
                _shellService.AssignmentViewOperationMode = value;
                RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);
            }
        }

        /// <summary>
        /// The root mode is likewise stored in the shell service and only passed through here.
        /// </summary>
        public RootAssignmentViewOperationMode CurrentRootAssignmentViewOperationMode
        {
            get { return _shellService.RootAssignmentViewOperationMode; }
            set
            {
                _shellService.RootAssignmentViewOperationMode = value;
                RaisePropertyChanged(() => CurrentRootAssignmentViewOperationMode);
            }
        }

        /// <summary>
        /// Returns null when the bridge has no estimate loaded, so callers must check for null
        /// before use.
        /// </summary>
        protected EstimatingInterface.IEstimateContext Estimate
        {
            get
            {
                if (BridgeContext.Instance.Bridge.Estimate != null)
                    return BridgeContext.Instance.Bridge.Estimate.EstimateContext;

                return null;
            }
        }

        public ObservableCollection<BarSubItemLinkModel> ReviewSubMenuItems
        {
            get { return _reviewSubMenuItems; }
            set
            {
                _reviewSubMenuItems = value;
                RaisePropertyChanged(() => ReviewSubMenuItems);
            }
        }

        public ReviewItemNodeDto SelectedReviewItem { get; set; }

        /// <summary>
        /// Computed from the auto-property SelectedReviewItem, so neither raises a change
        /// notification.
        /// </summary>
        public bool IsAnyReviewItemSelected => SelectedReviewItem != null;

        /// <summary>
        /// The last submission's status: its action followed by the name of the
        /// TakeoffSuccessfullyAssigned text, for the view to resolve.
        /// </summary>
        public string LastAssignedReviewItemStatus { get; set; }

        /// <summary>
        /// Read from the license manager on every access; the value is not cached.
        /// </summary>
        public bool CanUseMultiplrenlaVioEngines
        {
            get
            {
                return _licenseManager.CanUseMultiplrenlaVioEngines;
            }
        }

        /// <summary>
        /// Also set by the NoRecordsExist setter, which raises this property's change again.
        /// </summary>
        public string ReviewItemListingStatusDisplayText
        {
            get { return _reviewItemListingStatusDisplayText; }
            set
            {
                _reviewItemListingStatusDisplayText = value;

                RaisePropertyChanged(() => ReviewItemListingStatusDisplayText);
            }
        }
    }

}
