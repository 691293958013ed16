/*
 * Runs a modal, multi-step merge-project wizard on a DevExpress window that MEF exports as
 * IMergeProjectView, with a new instance for each import. The constructor restores the window
 * layout and the saved grid column widths from user settings, and MergeProject_Closing writes them
 * back under the same "MergeProjects:<column>" keys. The Start, Next and Back handlers move
 * between screens by setting visibility flags on the MergeProjectViewModel held in DataContext.
 * The path runs from add-project to backup controls, then backup files, then bridge configuration,
 * then estimate configuration; when SkipBackup is set it goes straight from add-project to bridge
 * configuration. Each forward step first asks the view model to validate. ShowProjectSavedDialog
 * switches to a final screen, from which btnOpenProject_Click hands the chosen bridge id back
 * through the view model.
 */
namespace renlaVio.Bridge.Presentation.Views
{
    using renlaVio.Bridge.Application.ViewModels;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Infrastructure.Settings;
    using renlaVio.Bridge.UILib;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using renlaVio.Bridge.Core.Model;
    using System;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IMergeProjectView))]
    public partial class MergeProject : DXWindow, IMergeProjectView
    {
        /// <summary>
        /// Decides through RestoreLayout whether saved column widths are applied in the
        /// constructor, and stores the window layout again in MergeProject_Closing.
        /// </summary>
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;
        /// <summary>
        /// Per-user settings store that holds one width string per grid column. The constructor
        /// reads it and MergeProject_Closing writes it.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;

        /// <summary>
        /// The order matters: InitializeComponent must run first so that gvBridgeProjects and its
        /// columns exist before the saved widths are applied to them.
        /// </summary>
        public MergeProject()
        {
            this.InitializeComponent();
            this._bridgeSettings = CommonServiceLocator.ServiceLocator.Current.GetInstance<IBridgeSettings>();
            base.Owner = System.Windows.Application.Current.MainWindow;
            this._windowLayoutHelper = new ModalWindowLayoutHelper(this);
            // Saved column widths are applied only when RestoreLayout(true) returns true.
            // Otherwise every column keeps the width declared in markup.
            if (this._windowLayoutHelper.RestoreLayout(true))
            {
                string savedWidth = this._bridgeSettings.User.Get("MergeProjects:colName");
                double width = 0.0;
                GridColumn column = null;
                // Every block below follows one rule: the stored text must be non-empty, must
                // parse as a double and must be at least 0. For example, "120.5" sets the width to
                // 120.5, while "", "abc" or "-10" leave the column unchanged. FirstOrDefault means
                // a column whose name is not in the grid is skipped without throwing.
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colIsSelected");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colIsSelected");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
                // Same restore pattern for the bridge name column. The shared variables width and
                // column are overwritten in each block, so the blocks do not depend on one
                // another.
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colBridgeName");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colBridgeName");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colAssignmentHistoryCatalogName");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colAssignmentHistoryCatalogName");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
                // Restores the width of colTkoSystem. Each key here must match, character for
                // character, the key written in MergeProject_Closing, or the width saved there is
                // never found.
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colTkoSystem");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colTkoSystem");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colTakeoffProjectName");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colTakeoffProjectName");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colEstSystem");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colEstSystem");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colEstimateName");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colEstimateName");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
                // Restores the width of the last column. TryParse uses the current culture, as
                // does the ToString used when saving, so stored widths round-trip while that
                // culture stays the same.
                savedWidth = this._bridgeSettings.User.Get("MergeProjects:colCreatedOn");
                if ((!string.IsNullOrEmpty(savedWidth) && double.TryParse(savedWidth, out width)) && (width >= 0.0))
                {
                    column = this.gvBridgeProjects.Columns.FirstOrDefault<GridColumn>(a => a.Name == "colCreatedOn");
                    if (column != null)
                    {
                        column.Width = width;
                    }
                }
            }
            // Closing saves the widths restored above. Loaded starts the view model's asynchronous
            // load once the window is shown.
            base.Closing += MergeProject_Closing;
            base.Loaded += MergeProject_Loaded;
        }

        /// <summary>
        /// The explicit IModalView and IView members forward to the DXWindow base members. This
        /// lets the application layer drive the window through its interfaces without touching WPF
        /// types.
        /// </summary>
        void System.Waf.Applications.IModalView.Close()
        {
            base.Close();
        }

        /// <summary>
        /// Handlers added or removed through the interface go straight onto the window's own Closed
        /// event, so they fire exactly when the window closes.
        /// </summary>
        event EventHandler System.Waf.Applications.IModalView.Closed
        {
            add
            {
                base.Closed += value;
            }
            remove
            {
                base.Closed -= value;
            }
        }

        /// <summary>
        /// Reads and writes the WPF DialogResult. Setting it on a window opened with ShowDialog
        /// also closes that window.
        /// </summary>
        bool? System.Waf.Applications.IModalView.DialogResult
        {
            get
            {
                return base.DialogResult;
            }
            set
            {
                base.DialogResult = value;
            }
        }

        void System.Waf.Applications.IModalView.Show()
        {
            base.Show();
        }

        /// <summary>
        /// The view model is assigned through this property. Every handler below reads it back from
        /// DataContext as a MergeProjectViewModel.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get
            {
                return base.DataContext;
            }
            set
            {
                base.DataContext = value;
            }
        }

        /// <summary>
        /// Blocks until the window closes and ignores the nullable result that ShowDialog returns.
        /// Callers read the outcome from IModalView.DialogResult or from the view model, for
        /// example SelectedBridgeId.
        /// </summary>
        public void ShowDialogEx()
        {
            base.ShowDialog();
        }

        /// <summary>
        /// Hands the final submission to the view model's Submit. If DataContext is not a
        /// MergeProjectViewModel, the click does nothing.
        /// </summary>
        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            MergeProjectViewModel dataContext = base.DataContext as MergeProjectViewModel;
            if (dataContext != null)
            {
                dataContext.Submit();
            }
        }

        /// <summary>
        /// WPF allows setting DialogResult only on a window opened modally, as ShowDialogEx does.
        /// Setting it to false marks the dialog as cancelled for the caller.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            base.DialogResult = false;
            base.Close();
        }

        /// <summary>
        /// Validates the whole new text, not only the typed character. If any character appears in
        /// either invalid-character set from System.IO.Path, the edit is cancelled and the previous
        /// text stays. For example, changing "Job" to "Job/1" is refused because '/' is invalid in
        /// file names. A null new value, such as a cleared field, is accepted.
        /// </summary>
        private void txtProjectName_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (e.NewValue != null)
            {
                foreach (char ch in e.NewValue.ToString().ToCharArray())
                {
                    if (Path.GetInvalidFileNameChars().Contains(ch) || Path.GetInvalidPathChars().Contains(ch))
                    {
                        e.Handled = true;
                        e.IsCancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the add-project screen without calling IsProjectSelectionValid or
        /// AddSelectedProjects, unlike btnNext_Click. With SkipBackup it jumps to bridge
        /// configuration; otherwise it shows the backup controls.
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            MergeProjectViewModel dataContext = base.DataContext as MergeProjectViewModel;
            dataContext.BackActionVisible = true;
            dataContext.StartActionVisible = false;
            dataContext.NextActionVisible = true;
            dataContext.FinishActionVisible = false;
            dataContext.HelpTextVisible = false;
            dataContext.AddProjectScreenVisible = false;
            if (dataContext.MergeProjectData.SkipBackup)
            {
                dataContext.NextActionVisible = true;
                dataContext.FinishActionVisible = false;
                dataContext.HelpTextVisible = false;
                dataContext.AddProjectScreenVisible = false;
                dataContext.BackupControlsVisible = false;
                dataContext.BridgeConfigurationScreenVisible = true;
                dataContext.EstimateConfigurationScreenVisible = false;
                dataContext.BackupFilesVisible = false;
            }
            else
            {
                dataContext.BackupControlsVisible = true;
                dataContext.BridgeConfigurationScreenVisible = false;
                dataContext.EstimateConfigurationScreenVisible = false;
                dataContext.BackupFilesVisible = false;
            }
        }

        /// <summary>
        /// Finds the current screen by testing the flags in a fixed order: backup controls, bridge
        /// configuration, estimate configuration, then backup files. The first flag that is true
        /// picks the branch, so this relies on only one screen flag being set at a time. If none
        /// matches, for example on the add-project screen, only StartActionVisible changes.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            MergeProjectViewModel dataContext = base.DataContext as MergeProjectViewModel;
            dataContext.StartActionVisible = false;
            // Going back from backup controls returns to the first screen. Start and the help text
            // are shown again and Back is hidden, because there is no earlier step.
            if (dataContext.BackupControlsVisible)
            {
                dataContext.BackActionVisible = false;
                dataContext.StartActionVisible = true;
                dataContext.NextActionVisible = true;
                dataContext.FinishActionVisible = false;
                dataContext.HelpTextVisible = true;
                dataContext.AddProjectScreenVisible = true;
                dataContext.BackupControlsVisible = false;
                dataContext.BridgeConfigurationScreenVisible = false;
                dataContext.EstimateConfigurationScreenVisible = false;
                dataContext.BackupFilesVisible = false;
            }
            else if (dataContext.BridgeConfigurationScreenVisible)
            {
                // The step before bridge configuration depends on SkipBackup. With SkipBackup the
                // add-project screen returns, with the help text still hidden. Without it, the
                // backup files screen returns.
                if (dataContext.MergeProjectData.SkipBackup)
                {
                    dataContext.BackActionVisible = false;
                    dataContext.StartActionVisible = true;
                    dataContext.NextActionVisible = true;
                    dataContext.FinishActionVisible = false;
                    dataContext.HelpTextVisible = false;
                    dataContext.AddProjectScreenVisible = true;
                    dataContext.BackupControlsVisible = false;
                    dataContext.BridgeConfigurationScreenVisible = false;
                    dataContext.EstimateConfigurationScreenVisible = false;
                    dataContext.BackupFilesVisible = false;
                }
                else
                {
                    dataContext.BackActionVisible = true;
                    dataContext.NextActionVisible = true;
                    dataContext.FinishActionVisible = false;
                    dataContext.HelpTextVisible = false;
                    dataContext.AddProjectScreenVisible = false;
                    dataContext.BackupControlsVisible = false;
                    dataContext.BridgeConfigurationScreenVisible = false;
                    dataContext.EstimateConfigurationScreenVisible = false;
                    dataContext.BackupFilesVisible = true;
                }
            }
            else if (dataContext.EstimateConfigurationScreenVisible)
            {
                // Going back from the last screen swaps Finish for Next again and returns to
                // bridge configuration.
                dataContext.BackActionVisible = true;
                dataContext.NextActionVisible = true;
                dataContext.FinishActionVisible = false;
                dataContext.HelpTextVisible = false;
                dataContext.AddProjectScreenVisible = false;
                dataContext.BackupControlsVisible = false;
                dataContext.BridgeConfigurationScreenVisible = true;
                dataContext.EstimateConfigurationScreenVisible = false;
                dataContext.BackupFilesVisible = false;
            }
            else if (dataContext.BackupFilesVisible)
            {
                // Backup files goes back to backup controls, the screen that came before it on the
                // forward path.
                dataContext.BackActionVisible = true;
                dataContext.NextActionVisible = true;
                dataContext.FinishActionVisible = false;
                dataContext.HelpTextVisible = false;
                dataContext.AddProjectScreenVisible = false;
                dataContext.BackupControlsVisible = true;
                dataContext.BridgeConfigurationScreenVisible = false;
                dataContext.EstimateConfigurationScreenVisible = false;
                dataContext.BackupFilesVisible = false;
            }
        }

        /// <summary>
        /// Each branch moves forward only when its validation or save call on the view model
        /// returns true. If the check fails, the current screen stays and only the Start and Back
        /// flags set at the top change.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            MergeProjectViewModel dataContext = base.DataContext as MergeProjectViewModel;
            dataContext.StartActionVisible = false;
            dataContext.BackActionVisible = true;
            if (dataContext.AddProjectScreenVisible)
            {
                // Back is hidden while on the first screen and shown again only if the selection
                // is valid. An invalid selection therefore leaves both Start and Back hidden.
                dataContext.BackActionVisible = false;
                if (dataContext.IsProjectSelectionValid())
                {
                    dataContext.BackActionVisible = true;
                    // The selected projects are added to the view model only after validation
                    // passes, before the screen changes, so later steps work on the confirmed
                    // selection.
                    dataContext.AddSelectedProjects();
                    dataContext.StartActionVisible = false;
                    dataContext.NextActionVisible = true;
                    dataContext.FinishActionVisible = false;
                    dataContext.HelpTextVisible = false;
                    dataContext.AddProjectScreenVisible = false;
                    if (dataContext.MergeProjectData.SkipBackup)
                    {
                        dataContext.NextActionVisible = true;
                        dataContext.FinishActionVisible = false;
                        dataContext.HelpTextVisible = false;
                        dataContext.AddProjectScreenVisible = false;
                        dataContext.BackupControlsVisible = false;
                        dataContext.BridgeConfigurationScreenVisible = true;
                        dataContext.EstimateConfigurationScreenVisible = false;
                        dataContext.BackupFilesVisible = false;
                    }
                    else
                    {
                        dataContext.BackupControlsVisible = true;
                        dataContext.BridgeConfigurationScreenVisible = false;
                        dataContext.EstimateConfigurationScreenVisible = false;
                        dataContext.BackupFilesVisible = false;
                    }
                }
            }
            else if (dataContext.BackupControlsVisible)
            {
                // A valid backup setup is recorded with AddBridgeBackupConfiguration. The wizard
                // then goes on to the backup files screen instead of straight to bridge
                // configuration.
                if (dataContext.IsBackupConfigurationValid())
                {
                    dataContext.AddBridgeBackupConfiguration();
                    dataContext.NextActionVisible = true;
                    dataContext.FinishActionVisible = false;
                    dataContext.HelpTextVisible = false;
                    dataContext.AddProjectScreenVisible = false;
                    dataContext.BackupControlsVisible = false;
                    dataContext.BridgeConfigurationScreenVisible = false;
                    dataContext.EstimateConfigurationScreenVisible = false;
                    dataContext.BackupFilesVisible = true;
                }
            }
            else if (dataContext.BridgeConfigurationScreenVisible)
            {
                // Bridge configuration leads to estimate configuration, the last step, so Next is
                // swapped for Finish. Submitting from there goes through btnOk_Click.
                if (dataContext.IsBridgeConfigurationValid())
                {
                    dataContext.NextActionVisible = false;
                    dataContext.FinishActionVisible = true;
                    dataContext.HelpTextVisible = false;
                    dataContext.AddProjectScreenVisible = false;
                    dataContext.BackupControlsVisible = false;
                    dataContext.BridgeConfigurationScreenVisible = false;
                    dataContext.EstimateConfigurationScreenVisible = true;
                }
            }
            else if (dataContext.BackupFilesVisible && dataContext.SaveBackupFilePath())
            {
                dataContext.NextActionVisible = true;
                dataContext.FinishActionVisible = false;
                dataContext.HelpTextVisible = false;
                dataContext.AddProjectScreenVisible = false;
                dataContext.BackupControlsVisible = false;
                dataContext.BridgeConfigurationScreenVisible = true;
                dataContext.EstimateConfigurationScreenVisible = false;
                dataContext.BackupFilesVisible = false;
            }
        }

        /// <summary>
        /// Passes the checkbox's new state to SetBackupFolderPath. The cast expects EditValue to
        /// hold a bool, which .Value then unwraps.
        /// </summary>
        private void autoBackupEnabledCheckEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            MergeProjectViewModel dataContext = base.DataContext as MergeProjectViewModel;
            if (dataContext != null)
            {
                bool? editValue = (bool?)edit.EditValue;
                dataContext.SetBackupFolderPath(editValue.Value);
            }
        }

        /// <summary>
        /// Keeps three controls sized to the window with fixed margins. For example, an 800 by 600
        /// window gives a grid width of 755, a title width of 760 and a list height of 350.
        /// </summary>
        private void DXWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.gvBridgeProjects.Width = base.ActualWidth - 45.0;
            this.txtSuccessTitle.Width = base.ActualWidth - 40.0;
            this.lbProjects.Height = base.ActualHeight - 250.0;
        }

        /// <summary>
        /// Checking and unchecking call ToggleShowAllBridges with true and false, so the view
        /// model's bridge list follows the checkbox.
        /// </summary>
        private void chShowAllBridge_Checked(object sender, RoutedEventArgs e)
        {
            (base.DataContext as MergeProjectViewModel).ToggleShowAllBridges(true);
        }

        private void chShowAllBridge_Unchecked(object sender, RoutedEventArgs e)
        {
            (base.DataContext as MergeProjectViewModel).ToggleShowAllBridges(false);
        }

        /// <summary>
        /// Dispatcher.Invoke runs the update on the UI thread and blocks the caller until it
        /// finishes. ContextIdle priority defers it until higher-priority work, such as layout and
        /// rendering, has run. It selects the first project so Open has a default choice, hides
        /// every wizard screen and button, and shows the saved-project screen with its open action.
        /// </summary>
        public void ShowProjectSavedDialog()
        {
            base.Dispatcher.Invoke(new Action(delegate
            {
                this.lbProjects.SelectedIndex = 0;
                MergeProjectViewModel dataContext = base.DataContext as MergeProjectViewModel;
                dataContext.BackActionVisible = false;
                dataContext.NextActionVisible = false;
                dataContext.FinishActionVisible = false;
                dataContext.HelpTextVisible = false;
                dataContext.AddProjectScreenVisible = false;
                dataContext.BackupControlsVisible = false;
                dataContext.BridgeConfigurationScreenVisible = false;
                dataContext.EstimateConfigurationScreenVisible = false;
                dataContext.ProjectSavedDialogVisible = true;
                dataContext.OpenProjectActionVisible = true;
            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        /// <summary>
        /// Only a selected BridgeSummary sets SelectedBridgeId and a true DialogResult. Close runs
        /// in every case, so with no selection, or a selected item that is not a BridgeSummary, the
        /// window closes without reporting success.
        /// </summary>
        private void btnOpenProject_Click(object sender, RoutedEventArgs e)
        {
            if (this.lbProjects.SelectedItem != null)
            {
                MergeProjectViewModel dataContext = base.DataContext as MergeProjectViewModel;
                if (this.lbProjects.SelectedItem is BridgeSummary bridge)
                {
                    string bridgeId = bridge.BridgeId;
                    dataContext.SelectedBridgeId = bridgeId;
                    base.DialogResult = true;
                }
            }
            base.Close();
        }

        /// <summary>
        /// The owner window is activated on every close attempt so focus goes back to it. Layout
        /// and widths are saved only if no earlier Closing handler has cancelled the close.
        /// </summary>
        private void MergeProject_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            if (base.Owner != null)
            {
                base.Owner.Activate();
            }
            if (!args.Cancel)
            {
                this._windowLayoutHelper.SaveLayout();
                // Each column is looked up with First, which requires every named column to be in
                // the grid. ActualWidth stores the rendered width, including any resizing the user
                // did, which the constructor restores on the next opening.
                this._bridgeSettings.User.Save("MergeProjects:colIsSelected", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colIsSelected").ActualWidth.ToString());
                this._bridgeSettings.User.Save("MergeProjects:colBridgeName", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colBridgeName").ActualWidth.ToString());
                this._bridgeSettings.User.Save("MergeProjects:colAssignmentHistoryCatalogName", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colAssignmentHistoryCatalogName").ActualWidth.ToString());
                this._bridgeSettings.User.Save("MergeProjects:colTkoSystem", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colTkoSystem").ActualWidth.ToString());
                this._bridgeSettings.User.Save("MergeProjects:colTakeoffProjectName", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colTakeoffProjectName").ActualWidth.ToString());
                this._bridgeSettings.User.Save("MergeProjects:colEstSystem", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colEstSystem").ActualWidth.ToString());
                this._bridgeSettings.User.Save("MergeProjects:colEstimateName", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colEstimateName").ActualWidth.ToString());
                this._bridgeSettings.User.Save("MergeProjects:colCreatedOn", this.gvBridgeProjects.Columns.First<GridColumn>(a => a.Name == "colCreatedOn").ActualWidth.ToString());
            }
        }

        /// <summary>
        /// DataContext must already hold a MergeProjectViewModel when the window loads. Awaiting
        /// OnLoaded lets the Loaded event return while the view model's loading continues on the UI
        /// thread's context.
        /// </summary>
        private async void MergeProject_Loaded(object sender, RoutedEventArgs args)
        {
            var viewModel = DataContext as MergeProjectViewModel;

            await viewModel.OnLoaded();
        }
    }
}
