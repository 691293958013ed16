/*
 * An export wizard dialog built from a grid of linked bridge projects and several screens. Which
 * screen shows is held in boolean visibility flags on ExportBridgeViewModel. Back and Next work
 * out the current screen from whichever flag is set, checked in the order backup controls, project
 * selection, backup files, and then rewrite every flag for the target screen. With exactly one
 * linked project, the project-selection screen is skipped in both directions. On load, the grid's
 * first column is checked for projects already marked IsSelected, and GetSelectedProjects reads
 * those checkboxes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ExportBridge.xaml
    /// </summary>
    [Export(typeof(IExportBridgeView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ExportBridge : DXWindow, IExportBridgeView
    {
        public ExportBridge()
        {
            this.InitializeComponent();
            // The main window becomes Owner only when it is visible. The Closing handler below
            // reactivates it so focus goes back there after the dialog closes.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                this.Owner = System.Windows.Application.Current.MainWindow;
            }

            this.Closing += (sender, args) =>
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };

            // Each visible index is turned into a row handle before the row is read, because the
            // grid addresses rows by handle. Rows whose IsSelected is set get the first column
            // checked. Other rows are left as the grid has them, and only rows counted by
            // VisibleRowCount are visited.
            this.Loaded += (sender, args) =>
            {
                for (int i = 0; i < this.gvBridgeProjects.VisibleRowCount; i++)
                {
                    int visibleRowHandle = this.gvBridgeProjects.GetRowHandleByVisibleIndex(i);
                    var info = this.gvBridgeProjects.GetRow(visibleRowHandle) as LinkedBridgeProjectInfo;

                    if (info.IsSelected)
                    {
                        this.gvBridgeProjects.SetCellValue(visibleRowHandle, this.gvBridgeProjects.Columns[0], true);
                    }
                }
            };
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// The dialog closes with a true result only when the view model validates. Otherwise it
        /// stays open, and nothing happens if DataContext is not an ExportBridgeViewModel.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.ExportBridgeViewModel;
            if (viewModel != null)
            {
                if (viewModel.IsValid())
                {
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Topmost is set on the first activation and never cleared, so the window stays above
        /// others for the rest of its life.
        /// </summary>
        private void ExportBridgeView_Activated(object sender, System.EventArgs e)
        {
            if (!this.Topmost)
                this.Topmost = true;
        }

        /// <summary>
        /// Each character of the proposed text is checked against both the invalid file-name and
        /// invalid path character sets. The first match cancels the edit, so the box keeps its
        /// previous value; for example, typing "a/b" is rejected at '/'. A null value, as when the
        /// box is cleared, passes through.
        /// </summary>
        private void txtProjectName_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (e.NewValue != null)
            {
                foreach (char c in e.NewValue.ToString().ToCharArray())
                {
                    if (Path.GetInvalidFileNameChars().Contains(c) || Path.GetInvalidPathChars().Contains(c))
                    {
                        e.Handled = true;
                        e.IsCancel = true;
                        return;
                    }
                }
            }
        }


        #region Wizard

        /// <summary>
        /// Start leaves the help screen for the backup-controls screen and shows Back and Next.
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.ExportBridgeViewModel;
            viewModel.BackActionVisible = true;
            viewModel.StartActionVisible = false;
            viewModel.NextActionVisible = true;
            viewModel.FinishActionVisible = false;
            viewModel.HelpTextVisible = false;
            viewModel.BackupControlsVisible = true;
            viewModel.AddProjectScreenVisible = false;
            viewModel.BackupFilesVisible = false;
        }

        /// <summary>
        /// Start is hidden first and made visible again only when going back from backup controls
        /// to the help screen. The branch taken depends on the first screen flag found set.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.ExportBridgeViewModel;
            viewModel.StartActionVisible = false;

            if (viewModel.BackupControlsVisible)
            {
                viewModel.BackActionVisible = false;
                viewModel.StartActionVisible = true;
                viewModel.NextActionVisible = false;
                viewModel.FinishActionVisible = false;
                viewModel.HelpTextVisible = true;
                viewModel.BackupControlsVisible = false;
                viewModel.AddProjectScreenVisible = false;
                viewModel.BackupFilesVisible = false;
            }
            else if (viewModel.AddProjectScreenVisible)
            {
                viewModel.BackActionVisible = true;
                viewModel.NextActionVisible = true;
                viewModel.FinishActionVisible = false;
                viewModel.HelpTextVisible = false;
                viewModel.BackupControlsVisible = true;
                viewModel.AddProjectScreenVisible = false;
                viewModel.BackupFilesVisible = false;
            }
            else if (viewModel.BackupFilesVisible)
            {
                // With a single linked project, Next skipped the selection screen, so Back returns
                // straight to backup controls. With more projects, Back returns to project
                // selection.
                if (viewModel.LinkedBridgeProjectInfoCollection.Count == 1)
                {
                    viewModel.BackActionVisible = true;
                    viewModel.NextActionVisible = true;
                    viewModel.FinishActionVisible = false;
                    viewModel.HelpTextVisible = false;
                    viewModel.BackupControlsVisible = true;
                    viewModel.AddProjectScreenVisible = false;
                    viewModel.BackupFilesVisible = false;
                }
                else
                {
                    viewModel.BackActionVisible = true;
                    viewModel.NextActionVisible = true;
                    viewModel.FinishActionVisible = false;
                    viewModel.HelpTextVisible = false;
                    viewModel.BackupControlsVisible = false;
                    viewModel.AddProjectScreenVisible = true;
                    viewModel.BackupFilesVisible = false;
                }

 
            }
        }

        /// <summary>
        /// Back is made visible on every Next. From backup controls the wizard moves on only when
        /// IsValid passes, otherwise all flags stay as they are.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.ExportBridgeViewModel;
            viewModel.StartActionVisible = false;
            viewModel.BackActionVisible = true;

            if (viewModel.BackupControlsVisible)
            {
                if (viewModel.IsValid())
                {
                    // A single linked project is added at once and the wizard jumps to the
                    // backup-files screen with Finish. Any other count goes to the selection
                    // screen.
                    if (viewModel.LinkedBridgeProjectInfoCollection.Count == 1)
                    {
                        viewModel.AddBridgeProjects(viewModel.LinkedBridgeProjectInfoCollection.First());

                        viewModel.NextActionVisible = false;
                        viewModel.FinishActionVisible = true;
                        viewModel.HelpTextVisible = false;
                        viewModel.BackupControlsVisible = false;
                        viewModel.AddProjectScreenVisible = false;
                        viewModel.BackupFilesVisible = true;
                    }
                    else
                    {
                        viewModel.NextActionVisible = true;
                        viewModel.FinishActionVisible = false;
                        viewModel.HelpTextVisible = false;
                        viewModel.BackupControlsVisible = false;
                        viewModel.AddProjectScreenVisible = true;
                        viewModel.BackupFilesVisible = false;
                    }
                }
            }
            else if (viewModel.AddProjectScreenVisible)
            {
                // From the selection screen, AddBridgeProjects is called with null rather than a
                // specific project. The wizard moves to backup files only if it returns true,
                // otherwise it stays on selection.
                if (viewModel.AddBridgeProjects(null))
                {
                    

                    viewModel.NextActionVisible = false;
                    viewModel.FinishActionVisible = true;
                    viewModel.HelpTextVisible = false;
                    viewModel.BackupControlsVisible = false;
                    viewModel.AddProjectScreenVisible = false;
                    viewModel.BackupFilesVisible = true;
                }
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The first column's value is converted through ToString and Convert.ToBoolean, so a
        /// checked box reads as "True". Checked rows get IsSelected set to true, which lets the
        /// Loaded handler check them again next time. IsSelected is not cleared on unchecked rows.
        /// Results come back in visible row order.
        /// </summary>
        public IEnumerable<LinkedBridgeProjectInfo> GetSelectedProjects()
        {
            List<LinkedBridgeProjectInfo> selectedEntities = new List<LinkedBridgeProjectInfo>();
            for (int i = 0; i < this.gvBridgeProjects.VisibleRowCount; i++)
            {
                int visibleRowHandle = this.gvBridgeProjects.GetRowHandleByVisibleIndex(i);
                
                if (Convert.ToBoolean(this.gvBridgeProjects.GetCellValue(visibleRowHandle, this.gvBridgeProjects.Columns.First()).ToString()))
                {
                    var info = this.gvBridgeProjects.GetRow(visibleRowHandle) as LinkedBridgeProjectInfo;
                    info.IsSelected = true;
                    selectedEntities.Add(info);
                }
            }

            return selectedEntities;
        }

        #endregion
    }
}
