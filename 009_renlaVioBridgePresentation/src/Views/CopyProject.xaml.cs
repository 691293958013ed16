/*
 * A multi-step copy-project wizard whose steps are controlled by visibility flags on
 * CopyProjectViewModel. The steps run from project details, to project selection when there are
 * several linked projects, to backup files, and then to a success list. The Next, Back and OK
 * handlers read those flags to decide which step is showing. They validate through the view model
 * and flip the flags to move to the next step. Each handler does nothing while RestoreInProgress
 * is true. The dialog closes with a true result once SelectedBridgeId holds the bridge the caller
 * should open.
 */
#region References

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICopyProjectView))]
    public partial class CopyProject : DXWindow, ICopyProjectView
    {
        #region Constructors

        public CopyProject()
        {
            this.InitializeComponent();
            // The main window becomes the owner only if it is visible, so the owner can stay null.
            // The Closing handler checks for that before it calls Activate.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
                this.Owner = System.Windows.Application.Current.MainWindow;
            // The view model's Init runs on Loaded. By then the DataContext assigned to the window
            // is in place.
            this.Loaded += (sender, args) => (this.DataContext as CopyProjectViewModel).Init();
            this.Closing += (sender, args) =>
            {
                if (this.Owner != null)
                    this.Owner.Activate();
            };
        }

        #endregion

        #region Methods

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// OK acts as Finish. It does nothing unless both the project details and the add-project
        /// screens are hidden. That leaves either the backup-files step or the success list as the
        /// active step.
        /// </summary>
        private async void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CopyProjectViewModel context = this.DataContext as CopyProjectViewModel;

            if (context.RestoreInProgress)
                return;

            if (!context.ProjectDetailsVisible && !context.AddProjectScreenVisible)
            {
                if (context.BackupFilesVisible)
                {
                    // With no argument, AddBridgeProjects works from the current selection. The
                    // copy runs only if that call and the selected-project validation both
                    // succeed.
                    if (context.AddBridgeProjects(null) && context.IsSelectedProjectDetailsValid())
                    {
                        // This handler is async void, so the UI stays responsive during the await.
                        // RestoreInProgress is the only guard the handlers check against clicks
                        // during the copy.
                        bool result = await context.CopyProject();

                        // A failed copy closes the wizard with a false result. Nothing else is
                        // shown here.
                        if (result == false)
                        {
                            this.DialogResult = false;
                            this.Close();
                        }
                        else
                        {
                            // When exactly one backup entry was copied, the first bridge in
                            // BridgeProjectCollection is returned and the dialog closes. When
                            // there are several, the success list is shown instead so the user can
                            // choose which bridge to open.
                            if (context.ExportProjectData.BridgeBackupProjectInfoCollection.Count == 1)
                            {
                                context.SelectedBridgeId = context.BridgeProjectCollection.First().BridgeId;
                                this.DialogResult = true;
                                this.Close();
                            }
                            else
                            {
                                this.txtSuccessTitle.Text = $"{context.ProjectName} Successfully Copied";
                                context.AddProjectScreenVisible = false;
                                context.BackupFilesVisible = false;
                                context.NextActionVisible = false;
                                context.BackActionVisible = false;
                                context.FinishActionVisible = true;
                                // Only Finish stays visible. A later OK click then takes the
                                // ProjectSavedDialogVisible branch below.
                                context.ProjectSavedDialogVisible = true;
                            }
                        }
                    }
                }
                else if (context.ProjectSavedDialogVisible && this.lbProjects.SelectedItem != null)
                {
                    var backupSummary = this.lbProjects.SelectedItem as BridgeSummary;
                    if (backupSummary != null)
                    {
                        context.SelectedBridgeId = backupSummary.BridgeId;
                        this.DialogResult = true;
                        this.Close();
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.DataContext as CopyProjectViewModel).RestoreInProgress)
                return;
            this.DialogResult = false;
            this.Close();
        }

        private void RestoreBridgeView_Activated(object sender, EventArgs e)
        {
            // Sets Topmost the first time the window is activated. Later activations leave it as
            // it is.
            if (!this.Topmost)
                this.Topmost = true;
        }

        /// <summary>
        /// Rejects the whole edit if the new text contains any character that is invalid in a file
        /// name or a path, or a semicolon. For example, typing "A/B" is cancelled at '/', and the
        /// previous value stays. A null new value, such as a cleared field, is allowed.
        /// </summary>
        private void txtProjectName_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (e.NewValue != null)
            {
                var input = e.NewValue.ToString();
                foreach (var character in input.ToCharArray())
                {
                    if (Path.GetInvalidFileNameChars().Contains(character) ||
                        Path.GetInvalidPathChars().Contains(character) || character == ';')
                    {
                        e.Handled = true;
                        e.IsCancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Collects only the visible grid rows, so rows hidden by filtering are skipped. Rows are
        /// read in visible order. Each collected row object has IsSelected set to true on the row
        /// itself.
        /// </summary>
        public IEnumerable<LinkedBridgeProjectInfo> GetSelectedProjects()
        {
            var toReturn = new List<LinkedBridgeProjectInfo>();
            for (int i = 0; i < this.gvBridgeProjects.VisibleRowCount; ++i)
            {
                int rowHandle = this.gvBridgeProjects.GetRowHandleByVisibleIndex(i);
                // Reads the first column's cell as text and converts it. "True" and "False" parse,
                // ignoring case. Any other text makes Convert.ToBoolean throw a FormatException.
                var isOk =
                    Convert.ToBoolean(
                        this.gvBridgeProjects.GetCellValue(rowHandle, this.gvBridgeProjects.Columns.First()).ToString());
                if (isOk)
                {
                    LinkedBridgeProjectInfo source = this.gvBridgeProjects.GetRow(rowHandle) as LinkedBridgeProjectInfo;
                    source.IsSelected = true;
                    toReturn.Add(source);
                }
            }
            return toReturn;
        }

        private void btnBack_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = this.DataContext as CopyProjectViewModel;
            if (viewModel.RestoreInProgress)
                return;
            // Back from the add-project screen returns to project details. Back is hidden there
            // because details is the first step.
            if (viewModel.AddProjectScreenVisible)
            {
                viewModel.ProjectDetailsVisible = true;
                viewModel.AddProjectScreenVisible = false;
                viewModel.BackActionVisible = false;
                viewModel.NextActionVisible = true;
                viewModel.FinishActionVisible = false;
            }
            else if (viewModel.BackupFilesVisible)
            {
                // Mirrors Next. With a single linked project the add-project screen was skipped,
                // so Back returns straight to project details. Otherwise it returns to the
                // add-project screen.
                if (viewModel.LinkedBridgeProjectInfoCollection.Count == 1)
                {
                    viewModel.ProjectDetailsVisible = true;
                    viewModel.AddProjectScreenVisible = false;
                    viewModel.BackupFilesVisible = false;
                    viewModel.BackActionVisible = true;
                    viewModel.NextActionVisible = true;
                    viewModel.FinishActionVisible = false;
                }
                else
                {
                    viewModel.ProjectDetailsVisible = false;
                    viewModel.AddProjectScreenVisible = true;
                    viewModel.BackupFilesVisible = false;
                    viewModel.BackActionVisible = true;
                    viewModel.NextActionVisible = true;
                    viewModel.FinishActionVisible = false;
                }
            }
        }

        private void btnNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = this.DataContext as CopyProjectViewModel;
            if (viewModel.RestoreInProgress)
                return;

            if (viewModel.ProjectDetailsVisible && viewModel.IsProjectDetailsValid())
            {
                if (viewModel.IsProjectDetailsValid())
                {
                    // With one linked project, that project is added directly and the wizard jumps
                    // to backup files, skipping the add-project screen. With several, the user
                    // first picks projects on the add-project screen.
                    if (viewModel.LinkedBridgeProjectInfoCollection.Count == 1)
                    {
                        if (viewModel.IsSingleProjectDataValid())
                        {
                            viewModel.AddBridgeProjects(viewModel.LinkedBridgeProjectInfoCollection.First());
                            viewModel.ProjectDetailsVisible = false;
                            // ShowBackupFiles is called before BackupFilesVisible is set, so the
                            // view model prepares the backup list before the step appears.
                            viewModel.ShowBackupFiles();
                            viewModel.BackupFilesVisible = true;
                            viewModel.AddProjectScreenVisible = false;
                            viewModel.NextActionVisible = false;
                            viewModel.BackActionVisible = true;
                            viewModel.FinishActionVisible = true;
                        }
                    }
                    else
                    {
                        viewModel.ProjectDetailsVisible = false;
                        viewModel.BackupFilesVisible = false;
                        viewModel.AddProjectScreenVisible = true;
                        viewModel.NextActionVisible = true;
                        viewModel.BackActionVisible = true;
                        viewModel.FinishActionVisible = false;
                    }
                }
            }
            else if (viewModel.AddProjectScreenVisible)
            {
                // Moving from the add-project screen requires AddBridgeProjects(null) to succeed
                // and the selected projects to validate. If either fails, the wizard stays on this
                // step.
                if (viewModel.AddBridgeProjects(null) && viewModel.IsSelectedProjectDetailsValid())
                {
                    viewModel.ProjectDetailsVisible = false;
                    viewModel.ShowBackupFiles();
                    viewModel.BackupFilesVisible = true;
                    viewModel.AddProjectScreenVisible = false;
                    viewModel.NextActionVisible = false;
                    viewModel.BackActionVisible = true;
                    viewModel.FinishActionVisible = true;
                }
            }
        }

        /// <summary>
        /// Double-clicking an entry in the success list does the same as selecting it and clicking
        /// OK. Unlike the other handlers, it does not check RestoreInProgress.
        /// </summary>
        private void lbProjects_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var viewModel = this.DataContext as CopyProjectViewModel;
            if (this.lbProjects.SelectedItem != null)
            {
                var backupSummary = this.lbProjects.SelectedItem as BridgeSummary;
                if (backupSummary != null)
                {
                    viewModel.SelectedBridgeId = backupSummary.BridgeId;
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        public void SetTkoProjectBackupTile(string applicationDisplayName)
        {
            this.txtTkoTitle.Text = applicationDisplayName;
            // The container width grows with the title length. For example, a 10-character title
            // gives a width of 10 * 9 = 90.
            this.tkoContainer.Width = this.txtTkoTitle.Text.Length*9;
        }

        public void SetEstimateProjectBackupTile(string applicationDisplayName)
        {
            this.txtEstimateTitle.Text = applicationDisplayName;
            // Uses the same sizing as the other tile. An 8-character title gives a width of 72.
            this.estimateContainer.Width = this.txtEstimateTitle.Text.Length * 9;
        }

        #endregion
    }
}
