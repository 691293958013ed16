/*
 * Dialog view for creating a new estimate, bound to a CreateEstimateViewModel through DataContext.
 * On load it focuses the file name box and fills both folder paths from user settings saved in
 * earlier sessions. The browse buttons seed a folder picker from the current text and push the
 * choice into the view model. OK hands validation and creation to the view model's Save and closes
 * with a true DialogResult only when Save reports success. Closing is refused while the view model
 * is busy, and the same two settings keys are written back there, so they must match the keys read
 * on load.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.UILib;
using CommonServiceLocator;
using System.ComponentModel.Composition;
using System.IO;
using Button = System.Windows.Controls.Button;

namespace renlaVio.Bridge.DorriVia
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICreateEstimateView))]
    public partial class CreateEstimate : ICreateEstimateView
    {
        /// <summary>
        /// User settings store shared by the Loaded and Closing handlers to remember the last
        /// folders used.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        public CreateEstimate()
        {
            InitializeComponent();

            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            // Restores the saved size and position before the window is shown; SaveLayout in the
            // Closing handler writes it back.
            _windowLayoutHelper.RestoreLayout();

            Closing += (sender, args) =>
            {
                var vm = (DataContext as CreateEstimateViewModel);
                // Blocks closing while creation is running or the delayed progress bar is showing.
                args.Cancel = vm.IsBusy || vm.IsProgresssBarVisible;
                // Runs even when the close is cancelled. Only folders that exist on disk are
                // remembered, so an empty or mistyped path never replaces a saved one.
                if (!string.IsNullOrEmpty(txtEstimateFolder.Text) && Directory.Exists(txtEstimateFolder.Text))
                {
                    _bridgeSettings.User.Save("PervCreateEstimateFolderPath", txtEstimateFolder.Text);
                }
                if (!string.IsNullOrEmpty(txtDatabaseFolder.Text) && Directory.Exists(txtDatabaseFolder.Text))
                {
                    _bridgeSettings.User.Save("PervCreateEstimateDatabaseFolderPath", txtDatabaseFolder.Text);
                }
                _windowLayoutHelper.SaveLayout();
            };
        }

        /// <summary>
        /// Return true if left, top, width and height are on screen, false otherwise.
        /// </summary>
        private static bool IsOnScreen(int left, int top, int width, int height)
        {
            foreach (var screen in Screen.AllScreens)
            {
                // The rectangle must fit wholly inside one screen's working area, so a window
                // spanning two monitors counts as off screen.
                var rect = new Rectangle(left, top, width, height);
                if (screen.WorkingArea.Contains(rect))
                {
                    return true;
                }
            }

            return false;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var vm = (DataContext as CreateEstimateViewModel);
            // Save reports through the callback; on false the dialog stays open so the user can
            // correct the error that was shown.
            vm.Save(result =>
            {
                if (result)
                {
                    DialogResult = true;
                    Close();
                }
            });
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        void btnBrowseEstimateFolder_Click(object sender, RoutedEventArgs e)
        {
            var folderDlg = new FolderBrowserDialog();

            if (!string.IsNullOrEmpty(txtEstimateFolder.Text) && Directory.Exists(txtEstimateFolder.Text))
            {
                folderDlg.SelectedPath = txtEstimateFolder.Text;
            }

            // Cancelling the picker leaves the view model's path unchanged.
            if (folderDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            var vm = (DataContext as CreateEstimateViewModel);
            vm.EstimateFolderPath = folderDlg.SelectedPath;
        }

        void btnBrowseDatabaseFolder_Click(object sender, RoutedEventArgs e)
        {
            var folderDlg = new FolderBrowserDialog();

            if (!string.IsNullOrEmpty(txtDatabaseFolder.Text) && Directory.Exists(txtDatabaseFolder.Text))
            {
                folderDlg.SelectedPath = txtDatabaseFolder.Text;
            }

            if (folderDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            var vm = (DataContext as CreateEstimateViewModel);
            vm.DatabaseFolderPath = folderDlg.SelectedPath;
        }

        public void SetOwner(Window parentWindow)
        {
            Owner = parentWindow;
        }

        void CreateEstimate_OnLoaded(object sender, RoutedEventArgs e)
        {
            txtEstimateFileName.Focus();

            var vm = (DataContext as CreateEstimateViewModel);
            // Saved paths are not checked here; Save and the view model's field validation report
            // folders that no longer exist.
            if (!string.IsNullOrEmpty(_bridgeSettings.User.Get("PervCreateEstimateFolderPath")))
            {
                vm.EstimateFolderPath = _bridgeSettings.User.Get("PervCreateEstimateFolderPath");
            }
            if (!string.IsNullOrEmpty(_bridgeSettings.User.Get("PervCreateEstimateDatabaseFolderPath")))
            {
                vm.DatabaseFolderPath = _bridgeSettings.User.Get("PervCreateEstimateDatabaseFolderPath");
            }
        }

        public void UpdateProgressManagerType(bool isInderminateProgress)
        {
        }

        public void SetProgressManagerMaximum(double value)
        {
        }

        public void SetProgressManagerValue(double value)
        {
        }
    }
}
