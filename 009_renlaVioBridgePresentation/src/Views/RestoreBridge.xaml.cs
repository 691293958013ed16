/*
 * Runs a modal, step-by-step wizard for restoring a bridge project from a backup. The navigation
 * buttons switch pages by setting visibility flags on the view model, and every button handler
 * ignores clicks while RestoreInProgress is set. The OK button works in two phases. The first
 * click validates the input and awaits RestoreProject, then shows the success page. The next click
 * stores the chosen bridge id and closes the window. The project-name editor rejects any value
 * that contains characters not allowed in file names or paths.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Core.Model;
using DevExpress.Xpf.Editors;
using WPFApplication = System.Windows.Application;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IRestoreBridgeView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RestoreBridge : IRestoreBridgeView, IModalView
    {
        #region IModalView Methods

        /// <summary>
        /// The IModalView members simply forward to the window's own Closed event, DialogResult,
        /// Close, Show and DataContext, so callers holding only the interface drive the real
        /// window.
        /// </summary>
        event EventHandler IModalView.Closed
        {
            add { Closed += value; }
            remove { Closed -= value; }
        }

        bool? IModalView.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        void IModalView.Close()
        {
            Close();
        }

        void IModalView.Show()
        {
            Show();
        }

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        #endregion;

        /// <summary>
        /// The main window becomes the owner only if it is visible at construction time. On
        /// closing, the owner is reactivated so focus goes back to it instead of to another
        /// application.
        /// </summary>
        public RestoreBridge()
        {
            this.InitializeComponent();

            if (WPFApplication.Current.MainWindow.IsVisible)
            {
                this.Owner = WPFApplication.Current.MainWindow;
            }

            this.Closing += (sender, args) =>
            {
                if (Owner != null)
                {
                    Owner.Activate();
                }
            };
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// This handler is async void. The RestoreInProgress check is what stops a second click
        /// from starting another restore while the await below is still pending.
        /// </summary>
        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var bridgeRestoreViewModel = DataContext as RestoreBridgeViewModel;
            if (bridgeRestoreViewModel == null)
                return;

            if (bridgeRestoreViewModel.RestoreInProgress)
                return;

            // This is the second phase, after a successful restore. DialogResult becomes true only
            // when the selected list item is a BridgeSummary. Otherwise the window closes without
            // DialogResult having been set.
            if(bridgeRestoreViewModel.ProjectRestoreCompleted)
            {
                if(lbProjects.SelectedItem!=null)
                {
                    BridgeSummary bridgeSummary = lbProjects.SelectedItem as BridgeSummary;
                    if (bridgeSummary != null)
                    {
                        bridgeRestoreViewModel.SelectedBridgeId = bridgeSummary.BridgeId;
                        DialogResult = true;
                    }
                }

                Close();

                return;
            }

            // IsProjectDetailsValid is checked here only when exactly one linked project exists,
            // because in that case Next jumps straight to Finish and skips the details validation.
            // IsSelectedProjectDetailsValid runs only if that check passed. Any failure keeps the
            // wizard open on the current page.
            var projectRestored = true;
            if (bridgeRestoreViewModel.LinkedBridgeProjectInfoCollection.Count == 1)
                projectRestored = bridgeRestoreViewModel.IsProjectDetailsValid();

            if (projectRestored)
                projectRestored = bridgeRestoreViewModel.IsSelectedProjectDetailsValid();

            if (!projectRestored)
                return;

            projectRestored = await bridgeRestoreViewModel.RestoreProject();

            // If the restore fails, the dialog ends with DialogResult false instead of showing the
            // success page.
            if (!projectRestored)
            {
                DialogResult = false;
                Close();
                return;
            }

            // These lines hide every wizard page and leave only Finish visible. This is how the
            // next OK click reaches the completed branch above.
            bridgeRestoreViewModel.AddProjectScreenVisible = false;
            bridgeRestoreViewModel.BackupFileVisible = false;
            bridgeRestoreViewModel.ProjectDetailsVisible = false;
            bridgeRestoreViewModel.BackupFileVisible = false;
            bridgeRestoreViewModel.NextActionVisible = false;
            bridgeRestoreViewModel.BackActionVisible = false;
            bridgeRestoreViewModel.FinishActionVisible = true;
            txtSuccessTitle.Text = string.Format("{0} Successfully Restored", bridgeRestoreViewModel.ProjectName);
            bridgeRestoreViewModel.ProjectSavedDialogVisible = true;
            // Preselecting the first project means that, when the list has items, the finishing
            // click has a selection to report.
            lbProjects.SelectedIndex = 0;
        }

        /// <summary>
        /// Back moves one step toward the start of the order: backup file, project details, add
        /// project. On the backup-file page there is no earlier step, so the handler does nothing.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            RestoreBridgeViewModel viewModel = DataContext as RestoreBridgeViewModel;
            if (viewModel.RestoreInProgress)
                return;

            if (viewModel.AddProjectScreenVisible)
            {
                viewModel.ProjectDetailsVisible = true;
                viewModel.AddProjectScreenVisible = false;
                viewModel.BackupFileVisible = false;
                viewModel.BackActionVisible = true;
                viewModel.NextActionVisible = true;
                viewModel.FinishActionVisible = false;
            }
            else if (viewModel.ProjectDetailsVisible)
            {
                viewModel.ProjectDetailsVisible = false;
                viewModel.BackupFileVisible = true;
                viewModel.BackActionVisible = false;
                viewModel.NextActionVisible = true;
                viewModel.FinishActionVisible = false;
            }
        }

        /// <summary>
        /// Next moves forward through the same order. With exactly one linked project, the details
        /// page is the last step, so Finish replaces Next there. Leaving the details page requires
        /// IsProjectDetailsValid to pass.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            RestoreBridgeViewModel viewModel = DataContext as RestoreBridgeViewModel;
            if (viewModel.RestoreInProgress)
                return;

            if (viewModel.BackupFileVisible)
            {
                viewModel.ProjectDetailsVisible = true;
                viewModel.AddProjectScreenVisible = false;
                viewModel.BackupFileVisible = false;
                viewModel.NextActionVisible = true;
                viewModel.BackActionVisible = true;
                viewModel.FinishActionVisible = false;

                if (viewModel.LinkedBridgeProjectInfoCollection.Count == 1)
                {
                    viewModel.NextActionVisible = false;
                    viewModel.FinishActionVisible = true;
                    return;
                }
            }
            else if (viewModel.ProjectDetailsVisible && viewModel.IsProjectDetailsValid())
            {
                viewModel.AddProjectScreenVisible = true;
                viewModel.ProjectDetailsVisible = false;
                viewModel.BackupFileVisible = false;
                viewModel.NextActionVisible = false;
                viewModel.BackActionVisible = true;
                viewModel.FinishActionVisible = true;
            }
        }

        /// <summary>
        /// Cancel is also blocked while a restore is running, so the window cannot close partway
        /// through.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RestoreBridgeViewModel viewModel = DataContext as RestoreBridgeViewModel;
            if (viewModel.RestoreInProgress)
                return;

            DialogResult = false;
            Close();
        }

        /// <summary>
        /// The window makes itself topmost the first time it is activated and stays topmost after
        /// that.
        /// </summary>
        private void RestoreBridgeView_Activated(object sender, EventArgs e)
        {
            if (!this.Topmost)
            {
                this.Topmost = true;
            }
        }

        /// <summary>
        /// One bad character cancels the whole edit; it is not stripped out. For example, typing
        /// "A/B" is rejected because '/' is an invalid file-name character. ';' is rejected as
        /// well, in addition to the framework's invalid file-name and path sets.
        /// </summary>
        private void txtProjectName_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (e.NewValue != null)
            {
                var newValue = e.NewValue.ToString();
                var charArray = newValue.ToCharArray();
                foreach (var newChar in charArray)
                {
                    if (Path.GetInvalidFileNameChars().Contains(newChar) // Check invalid chars
                        || newChar == ';'
                        || Path.GetInvalidPathChars().Contains(newChar))
                    {
                        e.Handled = true;
                        e.IsCancel = true;
                        return;
                    }
                }
            }
        }

    }
}
