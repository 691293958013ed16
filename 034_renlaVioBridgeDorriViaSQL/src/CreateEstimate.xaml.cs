/*
 * Code-behind for a dialog that creates an estimate, working against a CreateEstimateViewModel
 * taken from DataContext. When the window loads it runs the view model's Load on a worker thread,
 * and it reports progress through a progress bar that is always updated on the UI thread. The
 * lookup editor's own popup is cancelled and replaced by a panel holding a branch tree list. A
 * click, double-click, key press or the popup OK button submits the focused node to the view
 * model. A second popup adds a named branch under the selected node, and closing the window saves
 * its layout and the chosen branch and database.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.UILib;
using CommonServiceLocator;
using System.Runtime.CompilerServices;

namespace renlaVio.Bridge.DorriVia.SQL {
    using System.IO;
    using System.ComponentModel.Composition;
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICreateEstimateView))]
    public partial class CreateEstimate : DXWindow, ICreateEstimateView {
        /// <summary>
        /// Resolved through the service locator; the closing handler writes the chosen branch id
        /// and standard database name to its user store.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;

        /// <summary>
        /// Set only when the tree list raises Loaded; the handlers that read its View assume this
        /// has already happened.
        /// </summary>
        private TreeListControl _gvEstimateListing;

        /// <summary>
        /// Holds the global grid threading-detection flag from before the constructor switched it
        /// off, so it can be put back on a real close.
        /// </summary>
        private bool _oldValue;

        /// <summary>
        /// Set true by a submit or a cancel, and set false whenever the lookup's dropdown button
        /// toggles the branch panel.
        /// </summary>
        private bool _valueSelected = false;

        /// <summary>
        /// The branch selected when Add Branch was clicked, used as the parent of the new branch;
        /// it is null if nothing was selected.
        /// </summary>
        private EstimateInfo _addBranchRequestNode;

        private readonly ModalWindowLayoutHelper _windowLayoutHelper;
        public string Branch => lookUp.Text;
        public CreateEstimate() {
            InitializeComponent();
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();

            // The static flag is turned off because Load fills view model data from a worker
            // thread; the old value is saved first so it can be restored.
            _oldValue = DXGridDataController.DisableThreadingProblemsDetection;
            DXGridDataController.DisableThreadingProblemsDetection = true;

            _windowLayoutHelper= new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);

            Closing += (sender, args) => {
                _windowLayoutHelper.SaveLayout();
                var viewmodel = this.DataContext as CreateEstimateViewModel;
                // The close is refused while loading or saving; the layout and the settings below
                // are still written even when the close is refused.
                args.Cancel = viewmodel.IsBusy || viewmodel.IsProgresssBarVisible;

                if (viewmodel.SelectedEstimateBranch != null) {
                    _bridgeSettings.User.Save("SAGESQLCreateEstimateBranch", viewmodel.SelectedEstimateBranch.Id);
                }

                if (viewmodel.SelectedStandardDatabase != null) {
                    _bridgeSettings.User.Save("SAGESQLCreateStandardDatabase", viewmodel.SelectedStandardDatabase.Name);
                }

                // Detection is restored only when the window really closes, so it stays off for as
                // long as a cancelled close keeps the window open.
                if (!args.Cancel) {
                    DXGridDataController.DisableThreadingProblemsDetection = _oldValue;
                }
                Owner?.Activate();
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e) {
            (this.DataContext as CreateEstimateViewModel).Save(result => {
                // Save reports its outcome through the callback; on false the dialog stays open so
                // the user can correct the input.
                if (result) {
                    this.DialogResult = true;
                    Close();
                }
            });
        }

        public void ShowDialogEx() {
            ShowDialog();
        }

        public void SetOwner(Window parentWindow) {
            Owner = parentWindow;
        }

        /// <summary>
        /// Marks the view model busy and shows a marquee before the await; because the continuation
        /// runs back on the UI thread, IsBusy is cleared there.
        /// </summary>
        private async void CreateEstimate_OnLoaded(object sender, RoutedEventArgs e) {
            var viewModel = (this.DataContext as CreateEstimateViewModel);
            viewModel.IsBusy = true;
            viewModel.StatusText = "Please wait...";
            UpdateProgressManagerType(true);
            
            this.txtEstimateName.Focus();

            await Task.Run(() => viewModel.Load());
            viewModel.IsBusy = false;
        }

        /// <summary>
        /// True selects an indeterminate marquee; false clears the style settings so the bar shows
        /// Value against Maximum.
        /// </summary>
        public void UpdateProgressManagerType(bool isInderminateProgress) {
            this.Dispatcher.Invoke(() => {
                if (isInderminateProgress) {
                    progressBar.StyleSettings = new ProgressBarMarqueeStyleSettings();
                }
                else {
                    progressBar.StyleSettings = null;
                }
            });
        }

        /// <summary>
        /// Resets the bar for a counted phase: with a maximum of 50, a later
        /// SetProgressManagerValue(25) shows the bar half full.
        /// </summary>
        public void SetProgressManagerMaximum(double value) {
            this.Dispatcher.Invoke(() => {
                progressBar.Value = 0;
                progressBar.Maximum = value;
                UpdateProgressManagerType(false);
            });
        }

        public void SetProgressManagerValue(double value) {
            this.Dispatcher.Invoke(() => { progressBar.Value = value; });
        }

        private void GvEstimateListingView_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            if (_gvEstimateListing.View.FocusedNode == null) {
                return;
            }
            Submit();
        }

        /// <summary>
        /// This needs a focused node; every caller checks for null first.
        /// </summary>
        private void Submit() {
            var viewModel = (this.DataContext as CreateEstimateViewModel);
            // The focused node's row handle maps back to its node; content that is not an
            // EstimateInfo leaves the selected branch null.
            var treeNode = this._gvEstimateListing.View.GetNodeByRowHandle(_gvEstimateListing.View.FocusedNode.RowHandle);
            viewModel.SelectedEstimateBranch = (treeNode.Content as EstimateInfo);
            _valueSelected = true;
            // Hiding the panel acts as closing the dropdown, since the lookup's real popup is
            // never allowed to open.
            pnlBranch.Visibility = Visibility.Collapsed;
            lookUp.ClosePopup();
        }

        /// <summary>
        /// Any key pressed in the tree submits the focused node, and every key is marked handled,
        /// so none of them reaches the tree's own navigation.
        /// </summary>
        private void gvEstimateListing_OnPreviewKeyDown(object sender, KeyEventArgs e) {
            if (_gvEstimateListing.View.FocusedNode != null) {
                Submit();
            }
            e.Handled = true;
        }

        private void gvEstimateListing_OnLoaded(object sender, RoutedEventArgs e) {
            _gvEstimateListing = sender as TreeListControl;
        }

        private void BtnClearStandardDatabase_OnClick(object sender, RoutedEventArgs e) {
            var viewModel = (this.DataContext as CreateEstimateViewModel);
            viewModel.SelectedStandardDatabase = null;
        }

        private void btnAddBranch_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            _addBranchRequestNode = _gvEstimateListing.SelectedItem as EstimateInfo;
            MyPopup.IsOpen = true;
            txtBranch.Text = "New Branch";
            txtBranch.Focus();
            txtBranch.SelectAll();
        }

        private void LookUp_OnPopupClosing(object sender, ClosePopupEventArgs e) {
        }

        private void LookUp_OnPopupClosed(object sender, ClosePopupEventArgs e) {
        }

        /// <summary>
        /// Cancels the lookup's own popup, so each press of its dropdown button alternates between
        /// showing and hiding the branch panel.
        /// </summary>
        private void LookUp_OnPopupOpening(object sender, OpenPopupEventArgs e) {
            e.Cancel = true;
            e.Handled = true;
            if (pnlBranch.Visibility==Visibility.Visible) {
                pnlBranch.Visibility = Visibility.Collapsed;
            } else {
                pnlBranch.Visibility = Visibility.Visible;
            }
            _valueSelected = false;
        }

        void okBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (_gvEstimateListing.View.FocusedNode != null) {
                Submit();
            }
        }

        void cancelBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            _valueSelected = true;
        }

        /// <summary>
        /// Wires the popup's OK and Cancel buttons when they exist; OK submits the focused node,
        /// and Cancel only marks a value as selected.
        /// </summary>
        private void LookUp_OnPopupOpened(object sender, RoutedEventArgs e) {
            Button okButton = PopupBaseEditHelper.GetOkButton(lookUp);
            if (okButton!=null) {
                okButton.Click += new RoutedEventHandler(okBtn_Click);
            }

            Button cancelButton= PopupBaseEditHelper.GetCancelButton(lookUp);
            if (cancelButton!=null) {
                cancelButton.Click+=new RoutedEventHandler(cancelBtn_Click);
            }
        }

        private void btnSaveBranch_Click(object sender, RoutedEventArgs e) {
            // An empty name is ignored and the add-branch popup stays open; it also stays open
            // when AddBranch returns false.
            if (string.IsNullOrEmpty(txtBranch.Text)) {
                return;
            }

            var viewModel = (this.DataContext as CreateEstimateViewModel);
            if (viewModel.AddBranch(txtBranch.Text,_addBranchRequestNode)) {
                // Expands the parent captured in btnAddBranch_ItemClick so the new branch shows.
                var parentNode = _addBranchRequestNode == null ? null : _gvEstimateListing.View.GetNodeByContent(_addBranchRequestNode);
                if (parentNode != null) {
                    parentNode.IsExpanded = true;
                }
                MyPopup.IsOpen = false;
            }
        }

        private void btnBranchCancel_Click(object sender, RoutedEventArgs e) {
            MyPopup.IsOpen = false;
        }

        /// <summary>
        /// A press anywhere outside both the branch panel and the lookup hides the panel, while a
        /// press inside either one keeps it open.
        /// </summary>
        private void CreateEstimate_OnPreviewMouseDown(object sender, MouseButtonEventArgs e) {
            if (pnlBranch.InputHitTest(Mouse.GetPosition(pnlBranch))!=null) {
                return;
            }

            if (lookUp.InputHitTest(Mouse.GetPosition(lookUp))!=null) {
                return;
            }
            pnlBranch.Visibility = Visibility.Collapsed;
        }

        private void GvEstimateListing_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            TreeListViewHitInfo hi = gvEstimateListingView.CalcHitInfo(e.OriginalSource as DependencyObject);
            // Only a press on a row cell or node image submits, so using an expand button or the
            // header keeps the panel open.
            if (hi.InRowCell || hi.InNodeImage) {
                if (_gvEstimateListing.View.FocusedNode == null) {
                    return;
                }
                Submit();
            }
        }

        /// <summary>
        /// Typed text that is not in the list goes to the view model as plain display text.
        /// </summary>
        private void lookUp_ProcessNewValue(DependencyObject sender, ProcessNewValueEventArgs e) {
            (this.DataContext as CreateEstimateViewModel).ProcessNewValue(e.DisplayText);
        }

        /// <summary>
        /// Rejects the whole edit when any character is invalid in a file name or path: typing
        /// "Job/1" is refused because '/' is invalid in a file name, so the previous text stays.
        /// </summary>
        private void txtEstimateName_EditValueChanging(object sender, EditValueChangingEventArgs e) {
            if (e.NewValue!=null) {
                var newChars= e.NewValue.ToString().ToCharArray();
                var invalidFileNameChars=new string(Path.GetInvalidFileNameChars());
                var invalidDirectoryChars=new string(Path.GetInvalidPathChars());
              
                foreach (var c in newChars) {
                    if (invalidFileNameChars.Contains(c) || invalidDirectoryChars.Contains(c)) {
                        e.Handled = true;
                        e.IsCancel = true;
                        break;
                    }
                }
            }
        }
    }
}
