/*
 * Drives the program's lifetime in the order PreInitialize, Run and OnExit; PreInitialize returns
 * false, after showing an error, when the licence or the database is not usable. The constructor
 * binds the shell's menu commands to modal dialogs or private handlers. It also answers three
 * message-bus requests from the review list by replacing the current view or deleting an
 * assignment, and reports success through each request's Completed callback. HandleNewRunRequest
 * sends each command-line argument to the bridge controller by keyword or file extension. The
 * shell service's IsProjectLoaded and IsBusy flags gate commands and window closing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using CommonServiceLocator;
using renlaVio.Bridge.Application.Commands;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;

namespace renlaVio.Bridge.Application.Controllers
{
    /// <summary>
    /// The program's controller: checks the licence and the database before the shell opens,
    /// creates the other controllers (which hand their commands to the shell), adds the commands
    /// of the dialogs no other controller owns, opens the assignment views asked for by the review
    /// list and handles command lines.
    /// </summary>
    [Export(typeof(IApplicationController))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ApplicationController : Controller, IApplicationController
    {
        private readonly ShellViewModel _shellViewModel;
        private readonly IShellService _shellService;
        private readonly BridgeController _bridgeController;
        private readonly IRecentBridgeHistoryController _recentBridgeHistoryController;
        private readonly IMessageBusService _messageBusService;
        private readonly SharedCommandsProxy _commandProxy;

        [ImportingConstructor]
        public ApplicationController(ShellViewModel shellViewModel, IShellService shellService, BridgeController bridgeController,
            ResourceItemListingController resourceItemListingController, ReviewItemListingController reviewItemListingController,
            AssignmentHistoryController assignmentHistoryController, IRecentBridgeHistoryController recentBridgeHistoryController,
            IMessageBusService messageBusService, SharedCommandsProxy commandProxy)
        {
            _shellViewModel = shellViewModel;
            _shellService = shellService;
            _bridgeController = bridgeController;
            _recentBridgeHistoryController = recentBridgeHistoryController;
            _messageBusService = messageBusService;
            _commandProxy = commandProxy;

            // Each dialog command gets its view model from the service locator when it runs,
            // through ShowDialog.
            _shellService.AboutApplicationCommand = new DelegateCommand(() => ShowDialog<AboutViewModel>());
            _shellService.NotificationCommand = new DelegateCommand(() => ShowDialog<NotificationViewModel>());
            // Clearing and refreshing counts need a loaded project. Refresh also reports it cannot
            // run while IsBusy is set, and RefreshAssignmentCount holds IsBusy for its whole run.
            _shellService.ClearAssignmentCountCommand = new DelegateCommand(() => ShowDialog<ClearTkoAssignmentCountViewModel>(), () => _shellService.IsProjectLoaded);
            _shellService.RefreshAssignmentCountCommand = new DelegateCommand(RefreshAssignmentCount, () => _shellService.IsProjectLoaded && !_shellService.IsBusy);
            _shellService.InstallSoftwareLicenseCommand = new DelegateCommand(InstallSoftwareLicense);
            _shellService.InstallMultipleLicenseCommand = new DelegateCommand(() => ShowDialog<ConcurrentLicenseSelectionViewModel>());
            _shellService.CheckOutCurrentLicenseCommand = new DelegateCommand(() => ShowDialog<ConcurrentLicenseCheckoutViewModel>());
            _shellService.ProtectBridgeDataCommand = new DelegateCommand(ProtectBridgeData);
            // false marks a call from the menu; PreInitialize passes true for the startup prompt.
            _shellService.UpdateCurrentUserIdCommand = new DelegateCommand(() => UpdateCurrentUserId(false));
            _shellService.EditUserPreferencesCommand = new DelegateCommand(() => ShowDialog<UserPreferencesViewModel>());

            // Each handler answers through args.Completed. The review request answers true when a
            // view model came back, and the delete request answers true when the assignment could
            // be opened.
            _messageBusService.RegisterToReceiveMessages<Collection<ReviewItemNodeDto>, bool>("LoadAutoAssignmentRequest", (sender, args) => args.Completed(LoadAutoAssignment(args.Data)));
            _messageBusService.RegisterToReceiveMessages<ReviewItemNodeDto, bool>("LoadAssignmentReviewRequest", (sender, args) => args.Completed(LoadAssignmentReview(args.Data) != null));
            _messageBusService.RegisterToReceiveMessages<ReviewItemNodeDto, bool>("LoadDeleteAssignmentRequest", (sender, args) => args.Completed(DeleteAssignment(args.Data)));
        }

        /// <summary>
        /// Becomes true only when the user accepts a restart after installing a licence, and it is
        /// set before Shutdown is called.
        /// </summary>
        public bool RestartRequested { get; private set; }

        /// <summary>
        /// The licence check stays in force: without an installed, loadable licence the licence
        /// dialog is offered, and the program stops when there still is none. Then the Bridge
        /// database is opened.
        /// </summary>
        public async Task<bool> PreInitialize()
        {
            var licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            var messageService = ServiceLocatorHelper.Instance.MessageService;
            string error = null;
            // The || short-circuits, so LoadFromSettings runs only when licences are installed.
            // With none installed, error stays null and the fallback message below is the one
            // shown.
            if (!licenseManager.HasInstalledLicenses() || !licenseManager.LoadFromSettings(out error))
            {
                // The dialog may install a licence, so both checks are repeated after it closes.
                ShowDialog<LicenseAdministrationViewModel>();
                if (!licenseManager.HasInstalledLicenses() || !licenseManager.LoadFromSettings(out error))
                {
                    messageService.ShowError(string.IsNullOrEmpty(error) ? "No valid renlaVio Bridge licence is installed." : error, Resources.ApplicationTitle);
                    return false;
                }
            }
            // Products are loaded only once a licence has loaded.
            licenseManager.LoadProducts();
            try
            {
                // Initialize runs on a worker thread. The await resumes on the UI context, where
                // the message box is shown.
                var status = await Task.Run(() => ServiceLocatorHelper.Instance.BridgeDataService.Initialize());
                // A newly created database counts as success just like an existing one; any other
                // status is named in the error.
                if (status != DatabaseStatus.OK && status != DatabaseStatus.NewDbCreated)
                {
                    messageService.ShowError($"The Bridge database cannot be opened ({status}).", Resources.ApplicationTitle);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception from Initialize is logged and its message shown, and startup then
                // fails the same way as with a bad status.
                ServiceLocatorHelper.Instance.Logger.LogError(ex);
                messageService.ShowError(ex.Message, Resources.ApplicationTitle);
                return false;
            }
            // The startup user prompt runs only after the licence and the database are ready.
            if (ServiceLocatorHelper.Instance.BridgeSettings.User.PromptForUserIdAtStartUp)
                UpdateCurrentUserId(true);
            return true;
        }

        /// <summary>Opens the shell with the recent bridge list, then handles the command line.</summary>
        public void Run(string[] args)
        {
            // The recent list is loaded and handed to the shell before the window appears.
            _recentBridgeHistoryController.Load();
            _shellService.RecentBridgeCollection = _recentBridgeHistoryController.RecentBridges;
            _shellService.ApplicationTitle = Resources.ApplicationTitle;
            var shellView = (IShellView)_shellViewModel.View;
            // Closing is cancelled only when a project is loaded and CloseBridge returns false;
            // with nothing loaded, CloseBridge is not called.
            shellView.Closing += (sender, e) => e.Cancel = _shellService.IsProjectLoaded && !_bridgeController.CloseBridge();
            // Closing the shell window ends the application.
            shellView.Closed += (sender, e) => System.Windows.Application.Current.Shutdown();
            System.Windows.Application.Current.MainWindow = shellView as Window;
            shellView.Show();
            HandleNewRunRequest(args);
        }

        /// <summary>
        /// A drill-down file from the estimating (.smbdd) or takeoff system (.smbjsn), a bridge
        /// backup (.bexp), a project backup (.betzip), or "LoadBridge" followed by a bridge id.
        /// </summary>
        public void HandleNewRunRequest(string[] args)
        {
            var shellView = (IShellView)_shellViewModel.View;
            // The shell is shown even when args is null or holds nothing to act on.
            shellView.Show();
            if (args == null)
                return;
            // Arguments are read left to right, so several items can open in turn. Keyword tests
            // come before extension tests. "LoadBridge" consumes the next argument as the bridge
            // id only when one follows; a trailing "LoadBridge" falls through and matches no
            // extension.
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                // A null argument gives an empty extension, so it matches no branch and is
                // skipped.
                var extension = Path.GetExtension(arg ?? string.Empty);
                // "/restart" and the argument after it are skipped together, by this i++ plus the
                // loop's own. For example, {"/restart", "x", "a.bexp"} restores only a.bexp.
                if (string.Equals(arg, "/restart", StringComparison.OrdinalIgnoreCase))
                    i++;
                else if (string.Equals(arg, Constants.LoadBridgeCommand, StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                    _bridgeController.LoadBridge(args[++i]);
                else if (string.Equals(extension, Constants.EstimatingDrillDownRequestFileExtension, StringComparison.OrdinalIgnoreCase))
                    _bridgeController.LoadBridgeFromEstimatingSystem(arg);
                else if (string.Equals(extension, Constants.TakeoffLoadBridgeRequestFileExtension, StringComparison.OrdinalIgnoreCase))
                    _bridgeController.LoadBridgeFromTakeoffSystem(arg);
                else if (string.Equals(extension, Constants.BridgeExportFileExtension, StringComparison.OrdinalIgnoreCase))
                    _bridgeController.RestoreBridge(arg);
                else if (string.Equals(extension, Constants.ProjectExportFileExtension, StringComparison.OrdinalIgnoreCase))
                    _bridgeController.RestoreProject(arg);
            }
        }

        /// <summary>Closes the open bridge, returns the concurrent licences and tells the shell.</summary>
        public void OnExit()
        {
            // Here CloseBridge gets both flags true, unlike the plain CloseBridge() in Run's
            // Closing handler.
            if (_shellService.IsProjectLoaded)
                _bridgeController.CloseBridge(true, true);
            // Concurrent licences are checked in whether or not a project was open.
            ServiceLocatorHelper.Instance.LicenseManager.CheckInAllConcurrent();
            _shellService.OnExit();
        }

        /// <summary>
        /// The completion callback does nothing, so the caller gets no result back from the dialog.
        /// </summary>
        private static void ShowDialog<TViewModel>() where TViewModel : ViewModel
        {
            var viewModel = ServiceLocator.Current.GetInstance<TViewModel>();
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog((IModalView)viewModel.View, viewModel, vm => { });
        }

        /// <summary>
        /// async void lets the command call it directly. The finally clears IsBusy whether the
        /// refresh completes or throws, which lets the refresh command run again.
        /// </summary>
        private async void RefreshAssignmentCount()
        {
            _shellService.IsBusy = true;
            try
            {
                var service = ServiceLocator.Current.GetInstance<IAssignmentHistoryService>();
                // The refresh is keyed by the estimate project id of the bridge held in
                // BridgeContext.
                await service.RefreshAssignmentCountFromEstimate(BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetEstimateProjectId());
            }
            finally
            {
                _shellService.IsBusy = false;
            }
        }

        /// <summary>A newly installed licence takes effect after a restart, which the user may ask for.</summary>
        private void InstallSoftwareLicense()
        {
            // Unlike ShowDialog, the view model is kept here so that NewLicenseInstalled can be
            // read after the dialog closes.
            var viewModel = ServiceLocator.Current.GetInstance<LicenseAdministrationViewModel>();
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog((IModalView)viewModel.View, viewModel, vm => { });
            // The && short-circuits, so the restart question is asked only when the dialog
            // installed a licence.
            if (viewModel.NewLicenseInstalled &&
                ServiceLocatorHelper.Instance.MessageService.ShowYesNoQuestion(null, "The new licence takes effect when renlaVio Bridge restarts. Restart now?", Resources.ApplicationTitle, false, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                RestartRequested = true;
                System.Windows.Application.Current.Shutdown();
            }
        }

        /// <summary>Changing the history password first asks for the current one, when there is one.</summary>
        private void ProtectBridgeData()
        {
            var security = ServiceLocator.Current.GetInstance<IBridgeSecurityService>();
            // The ?. treats a missing config like an empty password. Then no password is asked
            // for, and the protection dialog opens at once.
            if (!string.IsNullOrEmpty(security.GetSecurityConfig()?.Password))
            {
                var password = ServiceLocator.Current.GetInstance<PasswordViewModel>();
                var passwordView = (IPasswordView)password.View;
                ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(passwordView, password, vm => { });
                // Any dialog result other than true, including null, cancels before the protection
                // dialog.
                if (passwordView.DialogResult != true)
                    return;
            }
            var viewModel = ServiceLocator.Current.GetInstance<ProtectDataViewModel>();
            // Load fills the view model before its view is shown.
            viewModel.Load();
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog((IProtectDataView)viewModel.View, viewModel, vm => { });
        }

        /// <summary>Switches to another user's settings and tells every listener.</summary>
        private void UpdateCurrentUserId(bool isApplicationLoading)
        {
            var settings = ServiceLocatorHelper.Instance.BridgeSettings;
            var viewModel = ServiceLocator.Current.GetInstance<UserIdViewModel>();
            viewModel.IsApplicationLoading = isApplicationLoading;
            // The dialog starts from the current user id and the current startup-prompt flag.
            viewModel.NewUserId = settings.CurrentUserId;
            viewModel.PromptForUserId = settings.User.PromptForUserIdAtStartUp;
            var view = (IUserIdView)viewModel.View;
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, vm => { });
            // Nothing changes when the dialog is cancelled or the id is unchanged, so the prompt
            // flag is stored only together with a new id. The comparison is ordinal and
            // case-sensitive, so "abc" to "ABC" counts as a change.
            if (view.DialogResult != true || string.Equals(viewModel.NewUserId, settings.CurrentUserId))
                return;
            settings.UpdateCurrentUser(viewModel.NewUserId);
            settings.User.PromptForUserIdAtStartUp = viewModel.PromptForUserId;
            // Listeners are told only after the user and the flag are both updated.
            _messageBusService.SendMessage("CurrentUserChanged", new NotificationEventArgs());
        }

        /// <summary>Opens the proposed (automatic) assignments picked in the review list.</summary>
        private bool LoadAutoAssignment(Collection<ReviewItemNodeDto> reviewItems)
        {
            // The open view must close first. If it does not, nothing loads and the request
            // answers false.
            if (!_shellService.CloseCurrentView())
                return false;
            var viewModel = ServiceLocator.Current.GetInstance<AutoModeAssignmentDetailViewModel>();
            // The view is shown only when the view model accepts the picked items.
            if (!viewModel.LoadAutoAssignmentRequestWrapper(reviewItems))
                return false;
            ShowAssignmentView(viewModel);
            return true;
        }

        /// <summary>Opens a stored assignment picked in the review list for review.</summary>
        private ReviewModeAssignmentDetailViewModel LoadAssignmentReview(ReviewItemNodeDto reviewItem)
        {
            // A null item returns null before the current view is touched.
            if (reviewItem == null || !_shellService.CloseCurrentView())
                return null;
            var viewModel = ServiceLocator.Current.GetInstance<ReviewModeAssignmentDetailViewModel>();
            // The item's assignment id and pass index pick which stored pass opens.
            if (!viewModel.LoadWrapper(reviewItem.AssignmentId, reviewItem.PassIndex))
                return null;
            ShowAssignmentView(viewModel);
            return viewModel;
        }

        /// <summary>Deletes a stored assignment by opening it for review and deleting all its passes.</summary>
        private bool DeleteAssignment(ReviewItemNodeDto reviewItem)
        {
            // The assignment becomes the current view first, and the deletion then runs on that
            // view model.
            var viewModel = LoadAssignmentReview(reviewItem);
            if (viewModel == null)
                return false;
            viewModel.DeletePass(true);
            return true;
        }

        private void ShowAssignmentView(AssignmentDetailViewModel viewModel)
        {
            // The view's drill-down command joins the shared drill-down command while the view is
            // shown. It is removed when the view asks to close, so the shared command stops
            // reaching a closed view.
            _commandProxy.DrillDownCommand.RegisterCommand(viewModel.DrillDownCommand);
            viewModel.CloseViewRequested += delegate { _commandProxy.DrillDownCommand.UnregisterCommand(viewModel.DrillDownCommand); };
            // CurrentView is set last, so the command is already registered when the view appears.
            _shellService.CurrentView = viewModel.View;
        }
    }
}
