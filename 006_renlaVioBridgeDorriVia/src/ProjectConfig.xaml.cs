/*
 * Settings panel for choosing the estimate file a bridge uses. The user browses for a .PEE file or
 * creates a new estimate, and the file is opened read-only through the COM estimating server held
 * by SageEstimateContext. A successful connection copies the estimate's GUID, database path, file
 * path, project name and password into the SageProjectInfo in ProjectMetadata and shows them,
 * while a wrong password sends Browse_Click into a prompt-and-retry loop. The host fills the panel
 * with Load and checks it with IsValid, which also runs the callback given to
 * RegisterProjectChangeNotification. It finishes with Cancel or OnSaveCompleted, which release the
 * COM server if this panel connected through it.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.InteropServices;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Interop.PEDataObj;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.DorriVia.Properties;

namespace renlaVio.Bridge.DorriVia
{
    using renlaVio.Bridge.EstimatingInterface;
    using CommonServiceLocator;
    using System.Windows.Forms;
    using System.Waf.Applications.Services;
    using Cursors = System.Windows.Input.Cursors;
    using renlaVio.Bridge.Application.ViewModels;
    using renlaVio.Bridge.Application.Views;

    /// <summary>
    /// Project Configuration view
    /// </summary>
    public partial class ProjectConfig : ProjectSettings
    {
        /// <summary>
        /// COM error codes compared with ExternalException.ErrorCode in TryConnect; each selects a
        /// different message or, for InvalidPasswordErrorCode, a retry.
        /// </summary>
        private const int ServerFailedErrorCode = -2147220486;
        private const int InvalidPasswordErrorCode = -2147219502;
        private const int EstimateCorruptedErrorCode = -2147220488;

        private readonly SageEstimateContext _sageEstimateContext;

        private SageProjectInfo _projectMetadata;

        /// <summary>
        /// Callback run each time IsValid passes; only the most recently registered one is kept.
        /// </summary>
        private Action _onSuccess;
        private readonly IMessageService _messageService;
        private readonly ICache _cacheService;
        /// <summary>
        /// Set once TryConnect has reached an estimate; Cancel and OnSaveCompleted release the COM
        /// server only when it is true.
        /// </summary>
        private bool _sagePEComConnectionUsed = false;

        public ProjectConfig(SageEstimateContext sageEstimateContext)
        {
            _sageEstimateContext = sageEstimateContext;
            InitializeComponent();

            _projectMetadata = new SageProjectInfo();
            // The panel is its own binding source.
            this.DataContext = this;
            // Project details stay hidden until a connection succeeds, or until Load is given
            // metadata with a file name.
            estimatingProjectDetails.Visibility = Visibility.Collapsed;
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
            _cacheService = ServiceLocator.Current.GetInstance<ICache>();
        }


        internal SageProjectInfo ProjectMetadata
        {
            get { return this._projectMetadata; }
            set
            {
                this._projectMetadata = value;
            }
        }

        /// <summary>
        /// Opens the create-estimate dialog owned by this panel's window; when it closes with OK,
        /// the new file is connected without a password.
        /// </summary>
        private void btnAdd_OnClick(Object sender, RoutedEventArgs e)
        {
            Window _dlgOwner = Window.GetWindow(this);
            var _reportOptionsService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewModel = ServiceLocator.Current.GetInstance<CreateEstimateViewModel>();
            
            viewModel.Load(this._sageEstimateContext);
            var view = viewModel.View as ICreateEstimateView;
            view.SetOwner(_dlgOwner);
            _reportOptionsService.ShowDialog(view, viewModel, async (data) =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        //populate
                        this.TryConnect(viewModel.EstimateFullFileName);
                    }
                }
            });
        }

        private void ProjectConfig_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // While TryConnect shows the wait cursor, mouse presses on the panel are marked
            // handled, so nothing else can be clicked.
            if (Mouse.OverrideCursor == Cursors.Wait)
            {
                e.Handled = true;
            }
        }

        private async void Browse_Click(Object sender, RoutedEventArgs e)
        {
            var openFileDlg = new OpenFileDialog {Filter = @"PEE Files|*.PEE"};
            
            var cachedPath = this._cacheService.Get(Constants.InitialEstimateFilePath);
            // The last used folder is offered only if it still exists on disk.
            if (!string.IsNullOrEmpty(cachedPath) && Directory.Exists(cachedPath))
            {
                openFileDlg.InitialDirectory = cachedPath;
            }

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                var path = Path.GetDirectoryName(openFileDlg.FileName);
                // The folder is cached before connecting, so it is remembered even if the
                // connection fails.
                this._cacheService.Save(Constants.InitialEstimateFilePath, path);
                var isSuccess = this.TryConnect(openFileDlg.FileName);

                // Keeps prompting while the estimate rejects the password. For example, two wrong
                // passwords and then the right one make four TryConnect calls in all. An empty
                // password, which ConfirmPassword returns when the dialog is not confirmed, ends
                // the loop.
                while (!isSuccess.IsSuccess && isSuccess.ErrorCode == "InvalidPassword")
                {
                    var password = this.ConfirmPassword();
                    if (string.IsNullOrEmpty(password))
                    {
                        break;
                    }

                    isSuccess = this.TryConnect(openFileDlg.FileName, password);
                }
            }
        }

        /// <summary>
        /// Validates the project metadata and notifies the registered callback on success.
        /// </summary>
        public override bool IsValid(out string error)
        {
            // The callback runs only when validation passes, and runs again on each passing call.
            var isValid = _projectMetadata.IsValid(out error);

            if (isValid && _onSuccess != null)
            {
                _onSuccess.Invoke();
            }

            return isValid;
        }

        /// <summary>
        /// Connects to the estimate file and reads its project details
        /// </summary>
        private ConnectionStatus TryConnect(string fileName, string password = "")
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The server object is shared through the context; Cancel and OnSaveCompleted
                // release it later.
                var estimatingApp = _sageEstimateContext.PecomServer;
                var dataAccess = estimatingApp.NewAccess();
                dataAccess.OpenFlags = eOPEN_FLAGS.eOPENEST_CLOSED;

                // Empty on the first attempt; Browse_Click supplies a password on retries.
                dataAccess.EstimatePassword = password;
                dataAccess.Add(eOPEN_EST_DB_FLAGS.eOPENFILE_READ);
                var estimate = estimatingApp.Estimates.Connect(fileName, dataAccess);

                _projectMetadata.ProjectId = estimate.GUID;
                _projectMetadata.DataBasePath = estimate.DatabasePath;
                _projectMetadata.EstimatingFileName = estimate.Path;
                _projectMetadata.ProjectName = estimate.EstInformation.Project.Name;
                _projectMetadata.Password = password;
                // The estimate is closed as soon as its details are read; only the copied values
                // are kept.
                estimatingApp.Estimates.Close(fileName);
                _sagePEComConnectionUsed = true;

                // An estimate with no database path is rejected with message E003, the path box is
                // cleared and the details are hidden.
                if (string.IsNullOrEmpty(_projectMetadata.DataBasePath))
                {
                    Mouse.OverrideCursor = null;
                    this.txtFolderPath.Text = string.Empty;
                    estimatingProjectDetails.Visibility = Visibility.Collapsed;
                    _messageService.ShowError(string.Format(Properties.Messages.E003, _projectMetadata.ProjectName), "Error");
                    return new ConnectionStatus { IsSuccess = false };
                }

                // On success, the file and its details are shown and the wait cursor is cleared.
                this.txtFolderPath.Text = fileName;
                txtProjectName.Text = _projectMetadata.ProjectName;
                txtDatabasePath.Text = _projectMetadata.DataBasePath;
                estimatingProjectDetails.Visibility = Visibility.Visible;
                Mouse.OverrideCursor = null;
                return new ConnectionStatus { IsSuccess = true };
            }
            catch (Exception e)
            {
                // Every failure clears the cursor and the three text boxes before choosing a
                // message.
                Mouse.OverrideCursor = null;
                this.txtFolderPath.Text = string.Empty;
                txtProjectName.Text = string.Empty;
                txtDatabasePath.Text = string.Empty;
                if (e is ExternalException)
                {
                    if (((ExternalException)e).ErrorCode == ServerFailedErrorCode)
                    {
                        _messageService.ShowError(string.Format(Messages.E002, fileName), "Error");
                    }
                    else if (((ExternalException)e).ErrorCode == InvalidPasswordErrorCode)
                    {
                        // No message is shown here: Browse_Click sees this ErrorCode and asks for
                        // a password.
                        return new ConnectionStatus { IsSuccess = false, ErrorCode = "InvalidPassword"};
                    }
                    else if (((ExternalException)e).ErrorCode == EstimateCorruptedErrorCode)
                    {
                        _messageService.ShowError("The data in this estimate is corrupted.", "Error");
                    }
                    else if (!string.IsNullOrEmpty(e.Message))
                    {
                        // For any other COM error, the exception's own message is shown, or E001
                        // if it has none.
                        _messageService.ShowError(e.Message, "Error");
                    }
                    else
                    {
                        _messageService.ShowError(Messages.E001, "Error");
                    }
                }
                else if (!string.IsNullOrEmpty(e.Message))
                {
                    _messageService.ShowError(e.Message, "Error");
                }
                else
                {
                    _messageService.ShowError(Messages.E001, "Error");
                }

                return new ConnectionStatus { IsSuccess = false };
            }
        }

        /// <summary>
        /// Shows the password dialog and returns the password stored by its callback, or an empty
        /// string if the dialog did not close with OK, in which case the project details are also
        /// hidden.
        /// </summary>
        private string ConfirmPassword()
        {
            var _reportOptionsService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewModel = ServiceLocator.Current.GetInstance<PasswordViewModel>();
            var view = viewModel.View as IPasswordView;
            string password = string.Empty;
            _reportOptionsService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                    {
                        password = viewModel.Password;
                        return;
                    }
                }

                estimatingProjectDetails.Visibility = Visibility.Collapsed;
            });
            return password;
        }

        public override void HideAddNewOption()
        {
            // Only disables creating a new estimate; Browse stays available.
            btnAdd.IsEnabled = false;
        }

        /// <summary>
        /// The PECom settings show the one estimate file that Load was given; there is no list of
        /// estimates to select from.
        /// </summary>
        public override void SelectEstimate(string estimateId)
        {
        }

        public void RegisterProjectChangeNotification(Action onSuccess)
        {
            this._onSuccess = onSuccess;
        }

        /// <summary>
        /// Fills the panel from stored metadata without connecting, and shows the details only when
        /// the metadata has a file name. In View mode the file cannot be changed: the path box is
        /// disabled and Browse and Add are hidden.
        /// </summary>
        internal void Load(SageProjectInfo projectMetadata, OperationMode operationMode)
        {
            ProjectMetadata = projectMetadata;
            txtFolderPath.Text = this._projectMetadata.EstimatingFileName;
            if (!string.IsNullOrEmpty(this._projectMetadata.EstimatingFileName))
            {
                estimatingProjectDetails.Visibility = Visibility.Visible;
            }

            this.txtProjectName.Text = this._projectMetadata.ProjectName;
            this.txtDatabasePath.Text = this._projectMetadata.DataBasePath;
            this.ViewMode = operationMode;
            //Prompt for bridge config not expecting edit option
            if (this.ViewMode == OperationMode.View)
            {
                this.txtFolderPath.IsEnabled = false;
                this.btnBrowse.Visibility = Visibility.Collapsed;
                this.btnAdd.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.txtFolderPath.IsEnabled = true;
                this.btnBrowse.Visibility = Visibility.Visible;
                this.btnAdd.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Releases the COM server only if this panel connected through it, removes it from the
        /// context and sends the PECOMClosed message on the message bus.
        /// </summary>
        public override void Cancel()
        {
            if (this._sagePEComConnectionUsed)
            {
                Marshal.ReleaseComObject(this._sageEstimateContext.PecomServer);
                this._sageEstimateContext.DeletePecomServer();
                ServiceLocator.Current.GetInstance<IMessageBusService>().SendMessage("PECOMClosed", new NotificationEventArgs());
            }
        }

        public override void OnSaveCompleted(bool newBridge)
        {
            if (this._sagePEComConnectionUsed)
            {
                // Same release as Cancel, but no PECOMClosed message is sent.
                Marshal.ReleaseComObject(this._sageEstimateContext.PecomServer);
                this._sageEstimateContext.DeletePecomServer();
            }
        }
    }

    /// <summary>
    /// Result of TryConnect; ErrorCode is "InvalidPassword" for a rejected password and null in
    /// every other case.
    /// </summary>
    internal struct ConnectionStatus
    {
        public bool IsSuccess { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
    }
}
