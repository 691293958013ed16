/*
 * Controls whether the resource listing shows assemblies or items. The constructor wires two
 * delegate commands into the shell service, hands the listing view to the shell and subscribes to
 * message-bus tokens. Bridge load and close, assignment activation, mode change, cancel and submit
 * only re-evaluate the commands. The display-request tokens switch the resource type first and
 * then re-evaluate. A switch writes the user preference, updates the shell's manual-mode type,
 * reloads the listing and broadcasts ResourceFilterChanged. The can-execute checks read shell
 * state when they run, so RefreshCommands has to follow every change to that state.
 */
using System.ComponentModel.Composition;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using CommonServiceLocator;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.Controllers
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ResourceItemListingController : Controller
    {
        #region Attributes

        private readonly IShellService _shellService;
        private readonly DelegateCommand _displayItemsCommand;
        private readonly DelegateCommand _displayAssembliesCommand;
        private readonly ResourceListingViewModel _resourceListingViewModel;
        private readonly IMessageBusService _messageBusService;
        private readonly IBridgeSettings _bridgeSettings;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// A shared MEF part: one instance serves the shell, and the bus subscriptions made here
        /// last as long as the container.
        /// </summary>
        [ImportingConstructor]
        public ResourceItemListingController(IShellService shellService, BridgeController bridgeController)
        {
            _shellService = shellService;
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            _resourceListingViewModel = ServiceLocator.Current.GetInstance<ResourceListingViewModel>();

             _messageBusService.RegisterToReceiveMessages("BridgeLoaded", (sender, args) => OnBridgeLoaded());
             _messageBusService.RegisterToReceiveMessages("BridgeClosed", (sender, args) => OnBridgeClosed());

            _displayItemsCommand = new DelegateCommand(DisplayItems, CanDisplayItems);
            _displayAssembliesCommand = new DelegateCommand(DisplayAssemblies, CanDisplayAssemblies);
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;

            _shellService.DisplayAssembliesCommand = _displayAssembliesCommand;
            _shellService.DisplayItemsCommand = _displayItemsCommand;

            _messageBusService.RegisterToReceiveMessages("AssignmentActivated", (sender, args) => { RefreshCommands(); });
            _messageBusService.RegisterToReceiveMessages<RootAssignmentViewOperationModeChangedArgs>("AssignmentModeChanged", (sender, args) => { RefreshCommands(); });

            _shellService.ResourceListingView = _resourceListingViewModel.View;

            _messageBusService.RegisterToReceiveMessages(MessageTokens.AssignmentCancelled, (sender, args) => { RefreshCommands(); });
            _messageBusService.RegisterToReceiveMessages<AssignmentSubmittedEventArgs>("AssignmentSubmitted", (sender, args) => { RefreshCommands(); });
            // Display runs before refresh so the can-execute checks see the new manual-mode type.
            _messageBusService.RegisterToReceiveMessages("DisplayAssemblyResources", (sender, args) => { DisplayAssemblies(); RefreshCommands(); });
            _messageBusService.RegisterToReceiveMessages("DisplayItemResources", (sender, args) => { DisplayItems(); RefreshCommands(); });
        }

        #endregion Constructors

        #region Methods

        #region Commands Methods

        /// <summary>
        /// During an assignment, assemblies are allowed only when the manual mode is already
        /// Assembly, so the type cannot change mid-assignment. Otherwise a loaded, non-busy project
        /// is enough. The estimate's assembly-takeoff check runs last and only if the shell checks
        /// passed. For example, with a project loaded, not busy and no assignment, the result
        /// equals IsAssemblyTakeoffSupported().
        /// </summary>
        private bool CanDisplayAssemblies()
        {
            var canDisplay = false;
            if (_shellService.IsAssignmentInProgress)
            {
                canDisplay = _shellService.IsProjectLoaded && !_shellService.IsBusy && _shellService.ResourceTypeInManualMode == Common.ResourceType.Assembly;
            }
            else
            {
                canDisplay = _shellService.IsProjectLoaded && !_shellService.IsBusy;
            }
            if (canDisplay)
            {
                canDisplay = BridgeContext.Instance.Bridge.Estimate.EstimateContext.IsAssemblyTakeoffSupported();
            }
            return canDisplay;
        }

        /// <summary>
        /// Same shell rules as CanDisplayAssemblies for the Item type, without the estimate support
        /// check.
        /// </summary>
        private bool CanDisplayItems()
        {
            if (_shellService.IsAssignmentInProgress)
            {
                return _shellService.IsProjectLoaded && !_shellService.IsBusy && _shellService.ResourceTypeInManualMode == Common.ResourceType.Item;
            }
            return _shellService.IsProjectLoaded && !_shellService.IsBusy;
        }

        private void DisplayAssemblies()
        {
            // The preference is written before the early return, so it is saved even when the mode
            // is already Assembly or no project is loaded.
            _bridgeSettings.User.AssignmentPreference.ResourceTypeInManualMode = Common.ResourceType.Assembly;

            // When assemblies are already shown, the listing reload and the ResourceFilterChanged
            // broadcast are skipped.
            if (_shellService.ResourceTypeInManualMode == Common.ResourceType.Assembly) return;

             if (_shellService.IsProjectLoaded)
             {
                  _shellService.ResourceTypeInManualMode = Common.ResourceType.Assembly;

                  _resourceListingViewModel.DisplayResources("");

                  // The broadcast carries the type read back from the shell after it was set.
                  _messageBusService.SendMessage("ResourceFilterChanged", new NotificationEventArgs<Common.ResourceType>(_shellService.ResourceTypeInManualMode));
             }
        }

        private void DisplayItems()
        {
            // Mirrors DisplayAssemblies for items, with the same order: preference first, then the
            // early return.
            _bridgeSettings.User.AssignmentPreference.ResourceTypeInManualMode = Common.ResourceType.Item;

            if (_shellService.ResourceTypeInManualMode == Common.ResourceType.Item) return;

            if (_shellService.IsProjectLoaded)
            {
                _shellService.ResourceTypeInManualMode = Common.ResourceType.Item;

                _resourceListingViewModel.DisplayResources("");

                _messageBusService.SendMessage("ResourceFilterChanged", new NotificationEventArgs<Common.ResourceType>(_shellService.ResourceTypeInManualMode));
            }
        }

        private void OnBridgeClosed()
        {
           // The listing view model handles the close before the commands are re-evaluated against
           // the closed state.
           _resourceListingViewModel.OnBridgeClosed();

            RefreshCommands();
        }

        private void OnBridgeLoaded()
        {           
            RefreshCommands();
        }
        
        /// <summary>
        /// Raises CanExecuteChanged on both commands so bound UI calls the Can methods again. The
        /// commands cannot detect changes in shell state on their own.
        /// </summary>
        private void RefreshCommands()
        {
            _displayAssembliesCommand.RaiseCanExecuteChanged();
            _displayItemsCommand.RaiseCanExecuteChanged();
        }

        #endregion Commands Methods

        #endregion Methods
    }
}
