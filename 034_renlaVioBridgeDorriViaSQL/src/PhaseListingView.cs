/*
 * A modal window showing phases in a tree list for the user to pick from, with
 * PhaseListingViewModel as its DataContext. Children load on demand: expanding a node asks the
 * view model to fill them in. OK and double-click accept only level-1 records. They store the
 * record and its group phase code in the view model and close with DialogResult true. Other levels
 * leave the dialog open. Left and Right keys collapse and expand nodes, and the window layout is
 * restored on open and saved on close.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using renlaVio.Bridge.UILib;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.DorriVia.SQL
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IPhaseListingView))]
    public partial class PhaseListingView : DXWindow, IPhaseListingView
    {
        #region CONSTRUCTORS

        readonly ModalWindowLayoutHelper _windowLayoutHelper;

        public PhaseListingView()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout();
            Closing += (object sender, CancelEventArgs args) =>
            {
                _windowLayoutHelper.SaveLayout();
                Owner?.Activate();
            };
        }
        #endregion

        /// <summary>
        /// Does nothing unless the selected record is at level 1.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedResourceItem();
        }

        private void gvResourceItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Right-button double-clicks are ignored.
            if (e.ChangedButton == MouseButton.Right)
                return;

            // The focused node's expansion is toggled before selection is attempted, so
            // double-clicking a node that is not at level 1 just expands or collapses it.
            var record = gvResourceItems.GetNodeByRowHandle(gvResourceItems.FocusedNode.RowHandle);

            if (record.IsExpanded)
                record.IsExpanded = false;
            else
                record.IsExpanded = true;

            SetSelectedResourceItem();
        }

        /// <summary>
        /// Runs only when the node holds a ResourceItemTreeRecord and the DataContext is a
        /// PhaseListingViewModel; the view model loads the node's children.
        /// </summary>
        private void gvResourceItems_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            var record = e.Node.Content as ResourceItemTreeRecord;
            if (record != null)
            {
                var vm = this.DataContext as PhaseListingViewModel;
                if (vm != null)
                {
                    vm.PopulateChildren(record);
                }
            }
        }

        private void SetSelectedResourceItem()
        {
            var record = this.gvResourceListing.SelectedItem as ResourceItemTreeRecord;
            if (record != null)
            {
                var vm = this.DataContext as PhaseListingViewModel;
                if (vm != null)
                {
                    // Only level-1 records are accepted; any other level leaves the dialog open
                    // without a result.
                    if (record.Level == 1)
                    {
                        vm.SelectedResourceItem = record;
                        // Null when the row data is not an EstRowDataIPhase; OneTimeItemViewModel
                        // then keeps its earlier group phase.
                        var groupPhaseCode = ((record.RowData as EstRowDataIPhase)?.GroupPhaseCode);
                        vm.SelectedGroupPhaseCode = groupPhaseCode;
                        this.DialogResult = true;
                        this.Close();
                    }
                }
            }
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Right always expands the focused node. Left collapses the focused node if it is
        /// expanded; if it is already collapsed and has a parent, Left collapses the parent,
        /// folding the whole branch. The key event is not marked handled.
        /// </summary>
        private void gvResourceListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                var collectionView = e.Source as TreeListView;
                if (collectionView?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                    {
                        collectionView.FocusedNode.IsExpanded = true;
                    }
                    else
                    {
                        if (collectionView.FocusedNode.IsExpanded == false && collectionView.FocusedNode.ParentNode != null)
                        {
                            collectionView.FocusedNode.ParentNode.IsExpanded = false;
                        }
                        else
                        {
                            collectionView.FocusedNode.IsExpanded = false;
                        }
                    }
                }
            }
        }
    }


    public interface IPhaseListingView : IModalView
    {
    }


}
