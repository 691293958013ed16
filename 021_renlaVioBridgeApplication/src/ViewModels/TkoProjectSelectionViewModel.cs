/*
 * Backs a view where the user picks an existing bridge project to link to a TKO project, or asks
 * to link a new bridge instead. Load must be called first. It filters the full and the associated
 * bridge lists by creator when the user settings ask for that, and keeps both lists. It then
 * chooses the mode and the list to show: the associated (matching) bridges if any remain,
 * otherwise all bridges. IncludeAllExistingBridges later switches the shown list between the two
 * kept lists, and IsBridgeSelected checks the user's choice before the caller goes on. Every
 * property setter raises a change notification so the view stays bound.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// NonShared makes MEF create a new instance for each import, so selection state is never
    /// shared between two dialogs.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(TkoProjectSelectionViewModel))]
    public class TkoProjectSelectionViewModel : ViewModelBase<ITkoProjectSelectionView>
    {
        #region Fields

        private readonly IMessageService _messageBoxService;
        private readonly SbLicenseManager _licenseManager;
        private ObservableCollection<BridgrenlaVioProjectSummary> _tkoBridges;
        private BridgrenlaVioProjectSummary _selectedBridge;
        private BridgrenlaVioProject _bridgrenlaVioProject;
        private string _warningMessage;
        private TkoProjectSelectionMode _tkoProjectSelectionMode;
        private bool _isLinkToNewBridgeRequested;
        private bool _bridgeSelected;
        /// <summary>
        /// The filtered lists kept by Load, unsorted. IncludeAllExistingBridges reads them to
        /// change what TkoBridges shows.
        /// </summary>
        private ObservableCollection<BridgrenlaVioProjectSummary> _allBridges;
        private ObservableCollection<BridgrenlaVioProjectSummary> _associatedBridgesToTkoProject;
        private bool _showAllProjectsVisible;
        private bool _filteredByCurrentUserId;
        private readonly IBridgeSettings _bridgeSettings;

        #endregion Fields

        #region Constructors

        [ImportingConstructor]
        public TkoProjectSelectionViewModel(ITkoProjectSelectionView view)
            : base(view)
        {
            // Services come from the locator singleton rather than through the importing
            // constructor.
            _messageBoxService = ServiceLocatorHelper.Instance.MessageService;
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;

            // Gives the view an empty list to bind to before Load fills it.
            TkoBridges = new ObservableCollection<BridgrenlaVioProjectSummary>();
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
        }

        public bool FilteredByCurrentUserId
        {
            get => _filteredByCurrentUserId;
            set
            {
                _filteredByCurrentUserId = value;
                RaisePropertyChanged(() => FilteredByCurrentUserId);
            }
        }

        #endregion Constructors

        #region Properties
        public bool ShowAllProjectsVisible
        {
            get => _showAllProjectsVisible;
            set
            {
                _showAllProjectsVisible = value;
                RaisePropertyChanged(() => ShowAllProjectsVisible);
            }
        }

        public bool IsLinkToNewBridgeRequested
        {
            get => _isLinkToNewBridgeRequested;
            set
            {
                _isLinkToNewBridgeRequested = value;
                RaisePropertyChanged(() => IsLinkToNewBridgeRequested);
            }
        }

        public ObservableCollection<BridgrenlaVioProjectSummary> TkoBridges
        {
            get { return _tkoBridges; }
            set
            {
                // Builds a new collection sorted by Name, so items later added to the passed
                // collection do not show up; e.g. "B","A" is shown as "A","B".
                if (value != null)
                    _tkoBridges = new ObservableCollection<BridgrenlaVioProjectSummary>(value.OrderBy(a => a.Name));
                else
                    _tkoBridges = null;
                RaisePropertyChanged(() => TkoBridges);
            }
        }

        public BridgrenlaVioProjectSummary SelectedBridge
        {
            get { return _selectedBridge; }
            set
            {
                _selectedBridge = value;
                RaisePropertyChanged(() => SelectedBridge);
            }
        }

        public TkoProjectSelectionMode TkoProjectSelectionMode
        {
            get => _tkoProjectSelectionMode;
            set
            {
                _tkoProjectSelectionMode = value;
                RaisePropertyChanged(() => TkoProjectSelectionMode);
            }
        }

        public string WarningMessage
        {
            get => _warningMessage;
            set
            {
                _warningMessage = value;
                RaisePropertyChanged(() => WarningMessage);
            }
        }

        public BridgrenlaVioProject BridgrenlaVioProject
        {
            get => _bridgrenlaVioProject;
            set
            {
                _bridgrenlaVioProject = value;
                RaisePropertyChanged(() => BridgrenlaVioProject);
            }
        }

        public bool BridgeSelected
        {
            get => _bridgeSelected;
            set
            {
                _bridgeSelected = value;
                RaisePropertyChanged(() => BridgeSelected);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// true shows every bridge and switches to FromExistingBridges. false shows the associated
        /// bridges when there are any, otherwise all bridges, and leaves the mode as it was.
        /// </summary>
        public void IncludeAllExistingBridges(bool includeAllExistingBridges)
        {
            if (includeAllExistingBridges)
            {
                TkoBridges = _allBridges;
                TkoProjectSelectionMode = TkoProjectSelectionMode.FromExistingBridges;
            }
            else
            {
                TkoBridges = (_associatedBridgesToTkoProject != null && _associatedBridgesToTkoProject.Any()) ? _associatedBridgesToTkoProject : _allBridges;
            }
        }

        public bool IsBridgeSelected()
        {
            // Neither a new link nor the BridgeSelected flag gives W035. If the flag is set but no
            // summary is chosen, W001 is shown. The method returns true only for a new-link
            // request or a chosen summary.
            if (!IsLinkToNewBridgeRequested && !BridgeSelected)
            {
                _messageBoxService.ShowWarning(renlaVio.Bridge.Common.Properties.Messages.W035);
                return false;
            }
            if ((SelectedBridge == null && !IsLinkToNewBridgeRequested))
            {
                _messageBoxService.ShowWarning(Messages.W001);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Filtering runs before the lists are stored, so both the kept lists and the shown list
        /// respect the user-ID setting. bridgrenlaVioProject is dereferenced below, so it must not
        /// be null.
        /// </summary>
        internal void Load(BridgrenlaVioProject bridgrenlaVioProject, ObservableCollection<BridgrenlaVioProjectSummary> bridgeCollection,
                           ObservableCollection<BridgrenlaVioProjectSummary> associatedBridgesToTkoProject)
        {
            bridgeCollection = FilterBridgesByCurrentUserId(bridgeCollection);
            associatedBridgesToTkoProject = FilterBridgesByCurrentUserId(associatedBridgesToTkoProject);
            _allBridges = bridgeCollection;
            _associatedBridgesToTkoProject = associatedBridgesToTkoProject;

            BridgrenlaVioProject = bridgrenlaVioProject;

            // A non-empty associated list selects FromMatchingBridges. The "show all" option
            // appears only when the license allows multiple engines.
            if (_associatedBridgesToTkoProject != null && _associatedBridgesToTkoProject.Any())
            {
                TkoProjectSelectionMode = TkoProjectSelectionMode.FromMatchingBridges;
                TkoBridges = _associatedBridgesToTkoProject;
                ShowAllProjectsVisible = _licenseManager.CanUseMultiplrenlaVioEngines;
                // The resource text holds a literal backslash-n, which is turned into real line
                // breaks before the text is formatted with the TKO project name.
                WarningMessage = string.Format(Messages.W032.Replace("\\n", Environment.NewLine), bridgrenlaVioProject.TkoProjectName);
                base.ViewCore.UpdateSelectBridgeLabel();
            }
            else
            {
                TkoProjectSelectionMode = TkoProjectSelectionMode.FromExistingBridges;
                TkoBridges = _allBridges;
                ShowAllProjectsVisible = false;
                WarningMessage = string.Format(Messages.W033.Replace("\\n", Environment.NewLine), bridgrenlaVioProject.TkoProjectName);
            }
        }

        private ObservableCollection<BridgrenlaVioProjectSummary> FilterBridgesByCurrentUserId(ObservableCollection<BridgrenlaVioProjectSummary> bridgeCollection)
        {
            // Raised before the early return, so the view re-reads the flag even when no filtering
            // takes place.
            RaisePropertyChanged(() => FilteredByCurrentUserId);

            // A null collection, or the filter setting being off, returns the input unchanged.
            if (bridgeCollection == null || !_bridgeSettings.User.AssignmentPreference.ApplyUserIdFilter)
            {
                return bridgeCollection;
            }

            FilteredByCurrentUserId = true;
            // CreatedBy is compared with the current user ID ignoring case under the current
            // culture, so "JDoe" matches "jdoe". A null CreatedBy does not match a non-null ID.
            bridgeCollection = new ObservableCollection<BridgrenlaVioProjectSummary>(bridgeCollection.Where(bridge =>
                                                                                                                string.Equals(bridge.CreatedBy,
                                                                                                                              _bridgeSettings.CurrentUserId,
                                                                                                                              StringComparison.CurrentCultureIgnoreCase)));
            return bridgeCollection;
        }

        #endregion Methods
    }
}
