/*
 * Builds a new assignment listing view option that starts out matching the shell service's current
 * resource mode, display hierarchy and operation mode flags. Some of these choices are limited by
 * the license and by whether the estimate supports assembly takeoff. SaveAssignmentViewOption
 * validates the user's edits and turns the combined hierarchy choice back into separate hierarchy
 * and user-id fields. It then adds the option to the shell service's collection and writes that
 * collection to user settings. DeleteAssignmentViewOption removes options from the same
 * collection, persists the result and broadcasts a change message. Both methods work on that
 * shared shell collection.
 */
using renlaVio.Bridge.Application.Commands;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Each import gets a new instance, so each dialog starts with a freshly initialized
    /// configuration.
    /// </summary>
    [Export(typeof(AssignmentListingConfigurationViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AssignmentListingConfigurationViewModel : ViewModelBase<IAssignmentListingConfigurationView>
    {
        #region Fields

        private readonly IBridgeSettings _bridgeSettings;
        private readonly IShellService _shellService;
        /// <summary>
        /// This draft is edited by the view and joins the shell collection only when
        /// SaveAssignmentViewOption succeeds.
        /// </summary>
        private AssignmentListingConfiguration _assignmentListingConfiguration;
        private CustomAssignmentViewCommandType _viewType;
        private List<AssignmentListingConfiguration> _assignmentListingViewOptionCollection;
        private readonly IMessageService _messageService;
        private string _assignmentListingConfigurationTitle;
        private readonly SbLicenseManager _licenseManager;
        #endregion

        #region Constructor
        [ImportingConstructor]
        public AssignmentListingConfigurationViewModel(IAssignmentListingConfigurationView view) : base(view)
        {
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _shellService = ServiceLocator.Current.GetInstance<IShellService>();
            var bridgePreferenceService = ServiceLocator.Current.GetInstance<IBridgePreferenceService>();
            _messageService = ServiceLocatorHelper.Instance.MessageService;
           
            // This runs last in the constructor because initialization reads the shell service and
            // the license manager, which must already be assigned.
            InitializeAssignmentViewOption();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Both license checks must pass. For example, automatic true and manual false gives false.
        /// The same pair of checks gates the full and semi automatic flags during initialization.
        /// </summary>
        public bool CanPerformAutomaticAssignment => _licenseManager.CanPerformAutomaticAssignment && _licenseManager.CanPerformManualAssignment;
        public AssignmentListingConfiguration AssignmentListingConfiguration
        {
            get => _assignmentListingConfiguration;
            set
            {
                _assignmentListingConfiguration = value;
                RaisePropertyChanged(() => AssignmentListingConfiguration);
            }
        }
        public string AssignmentListingConfigurationTitle
        {
            get => _assignmentListingConfigurationTitle;
            set
            {
                _assignmentListingConfigurationTitle = value;
                RaisePropertyChanged(() => AssignmentListingConfigurationTitle);
            }
        }
        public CustomAssignmentViewCommandType ViewType
        {
            get => _viewType;
            set
            {
                _viewType = value;
                RaisePropertyChanged(() => ViewType);
            }
        }
        public List<AssignmentListingConfiguration> AssignmentListingViewOptionCollection
        {
            get => _assignmentListingViewOptionCollection;
            set
            {
                _assignmentListingViewOptionCollection = value;
                RaisePropertyChanged(() => AssignmentListingViewOptionCollection);

            }
        }
        #endregion

        #region Public Methods

        private void InitializeAssignmentViewOption()
        {

            // Short-circuit evaluation means that with no bridge in context, the Estimate chain is
            // never read and assemblies count as unsupported.
            var isAssemblyOptionSupported = BridgeContext.Instance.Bridge != null && BridgeContext.Instance.Bridge.Estimate.EstimateContext.IsAssemblyTakeoffSupported();

            AssignmentListingConfiguration = new AssignmentListingConfiguration();

            // Assemblies need both estimate support and the shell's Assembly flag, while items
            // need only the Item flag. Any flag that is not set here keeps the default of the new
            // configuration.
            if (isAssemblyOptionSupported && _shellService.ResourceTypeInCustomMode.HasFlag(ResourceType.Assembly))
            { AssignmentListingConfiguration.IncludeAssemblies = true; }
            if (_shellService.ResourceTypeInCustomMode.HasFlag(ResourceType.Item)) { AssignmentListingConfiguration.IncludeItems = true; }

            AssignmentListingConfiguration.DisplayHierarchy = _shellService.ReviewItemDisplayHierarchy;

            // Two settings are folded into one of four choices. For example, user id shown with
            // ResourceFirst gives UserIdResourceFirst, and user id hidden with any other hierarchy
            // gives TakeoffObjectFirst.
            if (BridgeContext.Instance.AssignmentViewSetting.DisplayUserIdInReviewItemHierarchy)
            {
                if (AssignmentListingConfiguration.DisplayHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst)
                {
                    AssignmentListingConfiguration.DisplayHierarchyConfig = ResourcrenlaVioDisplayHierarchyConfig.UserIdResourceFirst;
                }
                else
                {
                    AssignmentListingConfiguration.DisplayHierarchyConfig = ResourcrenlaVioDisplayHierarchyConfig.UserIdTakeoffObjectFirst;
                }
            }
            else
            {
                if (AssignmentListingConfiguration.DisplayHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst)
                {
                    AssignmentListingConfiguration.DisplayHierarchyConfig = ResourcrenlaVioDisplayHierarchyConfig.ResourceFirst;
                }
                else { AssignmentListingConfiguration.DisplayHierarchyConfig = ResourcrenlaVioDisplayHierarchyConfig.TakeoffObjectFirst; }
            }

            // The operation mode is a flags value, and each mode is tested on its own, so several
            // kinds can be included together. Only the full and semi automatic kinds also require
            // both licenses.
            if (_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment) && _licenseManager.CanPerformAutomaticAssignment && _licenseManager.CanPerformManualAssignment)
                AssignmentListingConfiguration.IncludeFullAutomaticAssignments = true;

            if (_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment) && _licenseManager.CanPerformAutomaticAssignment && _licenseManager.CanPerformManualAssignment)
                AssignmentListingConfiguration.IncludeSemiAutomaticAssignments = true;

            if (_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.ModifiedAssignment))
                AssignmentListingConfiguration.IncludeModifiedAutomaticAssignments = true;

            if (_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.UnModifiedAssignment))
                AssignmentListingConfiguration.IncludeUnModifiedAutomaticAssignments = true;

            // The view is told whether to show the assembly option. The license-based property is
            // raised so that bindings read it once the view model is constructed.
            ViewCore.SetAssemblyOptionVisibilityState(isAssemblyOptionSupported);
            RaisePropertyChanged(() => CanPerformAutomaticAssignment);
        }
        /// <summary>
        /// Validation runs in this order: a name is present, at least one resource type is set, at
        /// least one assignment kind is set, and the name is unique. The first check that fails
        /// shows its warning and returns false, and nothing is saved.
        /// </summary>
        public bool SaveAssignmentViewOption()
        {
            if (string.IsNullOrWhiteSpace(AssignmentListingConfiguration.Name))
            {
                _messageService.ShowWarning(Messages.W003);
                return false;
            }
            if ((!AssignmentListingConfiguration.IncludeAssemblies) && (!AssignmentListingConfiguration.IncludeItems))
            {
                _messageService.ShowWarning(Messages.W037);
                return false;
            }
            if ((!AssignmentListingConfiguration.IncludeFullAutomaticAssignments) && (!AssignmentListingConfiguration.IncludeSemiAutomaticAssignments) && (!AssignmentListingConfiguration.IncludeModifiedAutomaticAssignments) && (!AssignmentListingConfiguration.IncludeUnModifiedAutomaticAssignments))
            {
                _messageService.ShowWarning(Messages.W070);
                return false;
            }

            // The duplicate test ignores case using the invariant culture, so "Default" is
            // rejected when "default" already exists.
            if (_shellService.AssignmentListingViewOptionCollection.Any(view =>
                string.Equals(view.Name, AssignmentListingConfiguration.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                _messageService.ShowWarning(Messages.W012);
                return false;
            }

            AssignmentListingConfiguration.IsChecked = true;

            // This reverses the mapping done at initialization. The two UserId choices also set
            // the user-id field to true, and no branch here sets it to false. A value outside
            // these four leaves DisplayHierarchy as it was initialized.
            if (AssignmentListingConfiguration.DisplayHierarchyConfig == ResourcrenlaVioDisplayHierarchyConfig.ResourceFirst)
            {
                AssignmentListingConfiguration.DisplayHierarchy = ResourcrenlaVioDisplayHierarchy.ResourceFirst;
            }
            else if (AssignmentListingConfiguration.DisplayHierarchyConfig == ResourcrenlaVioDisplayHierarchyConfig.TakeoffObjectFirst)
            {
                AssignmentListingConfiguration.DisplayHierarchy = ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
            }
            else if (AssignmentListingConfiguration.DisplayHierarchyConfig == ResourcrenlaVioDisplayHierarchyConfig.UserIdResourceFirst)
            {
                AssignmentListingConfiguration.DisplayUserIdInReviewItemHierarchyUserId = true;
                AssignmentListingConfiguration.DisplayHierarchy = ResourcrenlaVioDisplayHierarchy.ResourceFirst;
            }
            else if (AssignmentListingConfiguration.DisplayHierarchyConfig == ResourcrenlaVioDisplayHierarchyConfig.UserIdTakeoffObjectFirst)
            {
                AssignmentListingConfiguration.DisplayUserIdInReviewItemHierarchyUserId = true;
                AssignmentListingConfiguration.DisplayHierarchy = ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
            }

            _shellService.AssignmentListingViewOptionCollection.Add(AssignmentListingConfiguration);
            // The settings are assigned after the add so that the persisted user collection
            // includes the new option.
            _bridgeSettings.User.AssignmentListingViewOptionCollection = _shellService.AssignmentListingViewOptionCollection;

            return true;
        }

        /// <summary>
        /// A null or empty selection shows warning W036 and returns false without changing
        /// anything.
        /// </summary>
        public bool DeleteAssignmentViewOption(IList<AssignmentListingConfiguration> selectedItems)
        {
            if (selectedItems != null && selectedItems.Any())
            {
                foreach (AssignmentListingConfiguration selectedItem in selectedItems)
                {
                    // The name match here is ordinal and case-sensitive. When it matches, the
                    // shell's active option name is cleared so it no longer refers to a removed
                    // option.
                    if (string.Equals(_shellService.SelectedAssignmentListingViewOption, selectedItem.Name)) _shellService.SelectedAssignmentListingViewOption = string.Empty;
                    _shellService.AssignmentListingViewOptionCollection.Remove(selectedItem);
                    _bridgeSettings.User.AssignmentListingViewOptionCollection = _shellService.AssignmentListingViewOptionCollection;
                }
                // One message is sent after all removals and carries the list of removed items.
                ServiceLocatorHelper.Instance.MessageBusService.SendMessage("AssignmentListingViewOptionCollectionChanged", new NotificationEventArgs<IList<AssignmentListingConfiguration>>(selectedItems));
               
                return true;
            }
            _messageService.ShowWarning(Messages.W036);
            return false;
        }

        #endregion
    }
}
