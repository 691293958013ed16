/*
 * Code-behind for the modal dialog that creates or edits a bridge, exported through MEF so that
 * each import gets a new window. The saved window layout is restored in the constructor and saved
 * again when the window closes. On load, the view model is initialised, the window closes at once
 * if the apps are not registered, and the help keyword is chosen by ViewMode. OK and Delete await
 * the view model and close with DialogResult true only on success. IsBusy ties these handlers
 * together: OnClosing refuses to close while it is set, so every path that closes the window must
 * clear it first.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IManageBridgeView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ManageBridgeView : DXWindow, IManageBridgeView
    {
        #region Fields

        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        #endregion

        #region Constructors

        public ManageBridgeView()
        {
            InitializeComponent();

            if (System.Windows.Application.Current.MainWindow.IsVisible)
                Owner = System.Windows.Application.Current.MainWindow;

            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);

            Loaded += (s, e) =>
            {
                if (DataContext != null)
                {
                    var viewModel = DataContext as ManageBridgeViewModel;

                    // OnLoaded runs before IsAppsRegistered is read, so the check sees the state
                    // after loading.
                    viewModel.OnLoaded();

                    if (!viewModel.IsAppsRegistered)
                    {
                        // Close does not end this handler, so the help keyword is still assigned.
                        // OnClosing then runs with DialogResult unset and calls Close(true) on the
                        // view model.
                        Close();
                    }

                    if (viewModel.ViewMode == OperationMode.Create)
                        BridgeHelpProvider.SetKeyword(this, "BridgeDetails.html#CreateBridge");
                    else if (viewModel.ViewMode == OperationMode.Edit)
                        BridgeHelpProvider.SetKeyword(this, "BridgeDetails.html#EditBridge");
                } 
            };
        }

        #endregion

        #region Methods

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ManageBridgeViewModel viewModel = this.DataContext as ManageBridgeViewModel;
            if (viewModel != null)
            {
                // The WinForms cursor is saved here so it can be restored on every path, and
                // DoEvents lets the wait cursor appear before the await.
                System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();

                try
                {
                    viewModel.IsBusy = true;

                    // The callback clears IsBusy before Close, because OnClosing cancels the close
                    // while IsBusy is true.
                    await viewModel.Save(result =>
                        {
                            viewModel.IsBusy = false;

                            if (result)
                            {
                                DialogResult = true;
                                Close();
                            }
                        });

                    // This covers the case where Save finishes without calling the callback, or
                    // fails with false, so the window stays usable.
                    viewModel.IsBusy = false;
                }
                catch (DbException ex)
                {
                    // Database errors go on to the application's handler (size limit offer, or
                    // E005 and exit); busy and the wait cursor are cleared first.
                    viewModel.IsBusy = false;
                    System.Windows.Forms.Cursor.Current = cursor;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    throw ex;
                }
                catch (Exception ex)
                {
                    viewModel.IsBusy = false;

                    // Other errors are logged and reported with E020, and the dialog stays open
                    // for another attempt.
                    ServiceLocatorHelper.Instance.Logger.LogError(ex);
                    ServiceLocatorHelper.Instance.MessageService.ShowError(this, Messages.E020, "Error");
                }

                // Runs after both a successful save and a handled error, including after the
                // window has already closed.
                System.Windows.Forms.Cursor.Current = cursor;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            var vmMnageBridge = DataContext as ManageBridgeViewModel;

            // Close(true) runs here, so DialogResult false stops OnClosing from calling it a
            // second time.
            if (vmMnageBridge != null)
                vmMnageBridge.Close(true);

            DialogResult = false;
            Close();
        }

        private async void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ManageBridgeViewModel;

            if (viewModel != null)
            {
                // The window closes only when DeleteAsync returns true. A false result leaves the
                // dialog open.
                var result = await viewModel.DeleteAsync();

                if (result)
                {
                    DialogResult = true;
                    Close();
                }
            }
        }

        private void autoBackupEnabledCheckEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            var checkbox = sender as CheckEdit;

            var viewModel = DataContext as ManageBridgeViewModel;

            if (viewModel != null)
                viewModel.SetBackupFolderPath((bool)checkbox.EditValue);
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as System.Windows.Controls.Primitives.ButtonBase;

            // The remove button sits in a grid cell whose DataContext is GridCellData, and
            // RowData.Row is the bound row. Rows that are not SelectedTkoProject are ignored.
            var project = (button.DataContext as GridCellData).RowData.Row as SelectedTkoProject;

            if (project != null)
            {
                var viewModel = DataContext as ManageBridgeViewModel;
                if(viewModel != null)
                    viewModel.DeletrenlaVioProject(project);
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            var viewModel = DataContext as ManageBridgeViewModel;

            // While a save is running, every close attempt is refused, including the title bar
            // button.
            e.Cancel = viewModel.IsBusy;

            if (e.Cancel)
                return;

            viewModel.EnableExternalRequest();

            // A null DialogResult means neither OK, Delete nor Cancel closed the window, for
            // example the title bar button. Only then is the view model closed here.
            if (DialogResult == null || !DialogResult.HasValue)
                viewModel.Close(true);

            _windowLayoutHelper.SaveLayout();

            Owner?.Activate();
        }

        private void txtName_Loaded(object sender, RoutedEventArgs e)
        {
            var txtBridgeTitle = sender as DevExpress.Xpf.Editors.TextEdit;

            // The name field gets focus as soon as it loads, so the user can type straight away.
            txtBridgeTitle.Focus();
        }

        private void txtName_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            var newValue = e.NewValue;

            // Each character of the new text is checked against the invalid file name and path
            // characters. For example, typing "Site:A" is cancelled at the ':', and the field
            // keeps its previous text.
            if (newValue != null)
                foreach (var c in newValue.ToString().ToCharArray())
                    if (System.IO.Path.GetInvalidFileNameChars().Contains(c) ||
                        System.IO.Path.GetInvalidPathChars().Contains(c))
                    {
                        e.Handled = true;
                        e.IsCancel = true;
                        return;
                    }
        }

        #endregion
    }
}
