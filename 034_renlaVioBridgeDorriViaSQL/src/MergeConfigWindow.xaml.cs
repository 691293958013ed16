/*
 * Code-behind for the merge configuration window. Its DataContext must be a MergeConfigViewModel,
 * because the handlers cast to it. On load it fills the five option check boxes from the view
 * model's default config. GetConfig validates the typed estimate name through the view model and,
 * if the name is valid, builds a MergeConfig from the check boxes, the selected branch's FullPath
 * and the selected master estimate's Id. Branches are picked in a lookup popup holding a tree
 * list. Clicking a row cell or node image, or the popup's OK button, copies the focused node's
 * EstimateInfo into the view model and closes the popup.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.EstimatingInterface;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows.Markup;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// This controller and views allow user to configure the options for a merge operation 
    /// </summary>
    [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    [System.ComponentModel.Composition.Export(typeof(IMergeConfigView))]
    public partial class MergeConfigWindow : EstimateMergeConfigWindow, IMergeConfigView
    {
        /// <summary>
        /// Captured when the tree list inside the lookup popup loads, and null before then. Submit
        /// and the mouse handler both read it, so they rely on that load having happened.
        /// </summary>
        private DevExpress.Xpf.Grid.TreeListControl _gvEstimateListing;

        public MergeConfigWindow()
        {
            this.InitializeComponent();
            // The check boxes are filled on Loaded, and by then the view model must already be the
            // DataContext.
            this.Loaded += MergeConfigWindow_Loaded;
        }

        /// <summary>
        /// Handles the Loaded event of the MergeConfigWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void MergeConfigWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            MergeConfig currentConfig = (DataContext as MergeConfigViewModel).GetDefaultConfig();
            // Setting EditValue to bools here is what lets GetConfig later cast each EditValue
            // back to bool.
            ckApplyFactors.EditValue = currentConfig.ApplyFactors;
            ckClearUnitIfBlank.EditValue = currentConfig.ClearUnitIfBlank;
            ckClearLumpsumQuantities.EditValue = currentConfig.ClearLumpsumQuantities;
            ckClearQuantity.EditValue = currentConfig.ClearQuantity;
            ckDeleteEstimate.EditValue = currentConfig.DeleteEstimateAfterMerge;
        }

        /// <summary>
        /// Determines whether valid
        /// </summary>
        /// <param name="error">The error.</param>
        public override bool IsValid(out string error)
        {
            error = string.Empty;
            return (DataContext as MergeConfigViewModel).IsValid(txtEstimateName.Text, out error);
        }

        /// <summary>
        /// The get config.
        /// </summary>
        /// <returns></returns>
        public override IMergeConfig GetConfig()
        {
            string error = string.Empty;
            // An invalid name yields null rather than a partial config, so callers must check for
            // null. The error text is dropped here.
            if (!this.IsValid(out error))
            {
                return null;
            }

            MergeConfigViewModel mergeConfigModel = DataContext as MergeConfigViewModel;
            string masterEstimate = string.Empty;
            if (mergeConfigModel.SelectedMasterEstimate != null)
            {
                masterEstimate = mergeConfigModel.SelectedMasterEstimate.Id;
            }

            // Branch is sent as the selected entry's FullPath, so a typed-in branch travels as
            // plain text. With no selection, Branch is an empty string.
            return new MergeConfig()
            {
                EstimateName = txtEstimateName.Text,
                ApplyFactors = (bool)ckApplyFactors.EditValue,
                ClearUnitIfBlank = (bool)ckClearUnitIfBlank.EditValue,
                ClearLumpsumQuantities = (bool)ckClearLumpsumQuantities.EditValue,
                ClearQuantity = (bool)ckClearQuantity.EditValue,
                Branch = mergeConfigModel.SelectedEstimateBranch != null ? mergeConfigModel.SelectedEstimateBranch.FullPath : string.Empty,
                MasterEstimateId = masterEstimate,
                DeleteEstimateAfterMerge = (bool)ckDeleteEstimate.EditValue
            };
        }

        internal void Load(IEnumerable<string> estimateProjectIdCollection)
        {
           // nothing here
        }

        /// <summary>
        /// Handles the Click event of the OkBtn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void okBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Submit();
        }

        /// <summary>
        /// Handles the Click event of the CancelBtn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void cancelBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Do Nothing
        }

        private void Submit()
        {
            MergeConfigViewModel viewModel = DataContext as MergeConfigViewModel;
            // If nothing in the tree is focused, the popup stays open and the selected branch is
            // unchanged.
            if (_gvEstimateListing.View.FocusedNode == null)
            {
                return;
            }

            // The node is fetched by the focused node's row handle. Its Content becomes the
            // selected branch, or null if that content is not an EstimateInfo.
            TreeListNode node = _gvEstimateListing.View.GetNodeByRowHandle(_gvEstimateListing.View.FocusedNode.RowHandle);
            viewModel.SelectedEstimateBranch = node.Content as EstimateInfo;
            lookUp.ClosePopup();
        }

        private void LookUp_OnPopupClosing(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
        {
        }

        private void LookUp_OnPopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
        {
        }

        /// <summary>
        /// Text the lookup reports as a new value is handed to the view model, which adds it as a
        /// branch and selects it.
        /// </summary>
        private void lookUp_ProcessNewValue(System.Windows.DependencyObject sender, DevExpress.Xpf.Editors.ProcessNewValueEventArgs e)
        {
            (this.DataContext as MergeConfigViewModel).ProcessNewValue(e.DisplayText);
        }

        private void LookUp_OnPopupOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            // The popup's own OK and Cancel buttons are fetched when it opens. Either may be
            // absent, so each is checked for null before a handler is attached.
            System.Windows.Controls.Button okButton = DevExpress.Xpf.Editors.Helpers.PopupBaseEditHelper.GetOkButton(this.lookUp);
            if (okButton != null)
            {
                okButton.Click += okBtn_Click;
            }

            System.Windows.Controls.Button cancelButton = DevExpress.Xpf.Editors.Helpers.PopupBaseEditHelper.GetCancelButton(this.lookUp);
            if (cancelButton != null)
            {
                cancelButton.Click += cancelBtn_Click;
            }
        }

        private void LookUp_OnPopupOpening(object sender, DevExpress.Xpf.Editors.OpenPopupEventArgs e)
        {
        }

        private void gvEstimateListing_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The tree list is captured from the sender of its Loaded event rather than through a
            // named field.
            _gvEstimateListing = sender as DevExpress.Xpf.Grid.TreeListControl;
        }

        private void GvEstimateListing_OnPreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Hit testing means only clicks on a row cell or node image submit. Clicks elsewhere
            // in the tree leave the popup open.
            TreeListViewHitInfo hitInfo = _gvEstimateListing.View.CalcHitInfo(e.OriginalSource as System.Windows.DependencyObject);
            if (hitInfo.InRowCell || hitInfo.InNodeImage)
            {
                if (_gvEstimateListing.View.FocusedNode == null)
                {
                    return;
                }

                this.Submit();
            }
        }

        /// <summary>
        /// Handles the EditValueChanged event of the CbEstimateFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.Xpf.Editors.EditValueChangedEventArgs" /> instance containing the event data.</param>
        private void cbEstimateFiles_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // A cleared lookup, with a null SelectedItem, never reaches the view model, so
            // SelectedMasterEstimate keeps its previous pick.
            if (((DevExpress.Xpf.Editors.LookUpEditBase)sender).SelectedItem != null)
            {
                (DataContext as MergeConfigViewModel).OnMasterEstimateSelected(((DevExpress.Xpf.Editors.LookUpEditBase)sender).SelectedItem as EstimateInfo);
            }
        }
    }
}
