/*
 * Runs a modal dialog where the user picks one estimate from a lazily filled tree of branches and
 * their estimates. On load it asks the view model to build the top-level list. Expanding a node
 * asks the view model to fetch that branch's estimates. Focus changes keep the view model's
 * SelectedEstimatingInfo and the OK button in step. OK, or a double-click on a leaf that is not a
 * folder, closes the dialog with DialogResult true. The saved window layout is restored when the
 * dialog is built and saved when it closes.
 */
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.UILib;
namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interaction logic for SelectEstimateView.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ISelectEstimateView)),
     System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class SelectEstimateView : ISelectEstimateView
    {
        #region fields

        /// <summary>
        /// Restores the saved size and position in the constructor and writes them back in the
        /// Closing handler.
        /// </summary>
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        #endregion

        #region ctor
        public SelectEstimateView()
        {
            InitializeComponent();
            // The main window becomes the owner, so the dialog stays above it and the Closing
            // handler can hand focus back to it.
            Owner = Application.Current.MainWindow;
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);
            // Runs on every close, whether by OK, double-click or cancel, so the layout is saved
            // in each case.
            Closing += (sender, args) =>
                                                {
                                                    _windowLayoutHelper.SaveLayout();
                                                    Owner?.Activate();
                                                };
        }
        #endregion

        #region methods
        /// <summary>
        /// The bool? returned by ShowDialog is discarded here.
        /// </summary>
        public void ShowDialogEx()
        {
            ShowDialog();
        }
        #endregion

        #region events

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // OK does nothing until the focus handler has stored a selectable estimate. That value
            // is null while a folder or a node with children is focused.
            if (((SelectEstimateViewModel)DataContext).SelectedEstimatingInfo != null)
            {
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// LoadEstimateCollection calls back into ExpandRootNode on this view, so it runs once the
        /// tree control exists.
        /// </summary>
        private void SelectEstimateView_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SelectEstimateViewModel)DataContext).LoadEstimateCollection();
        }

        private void GvEstimateListingView_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Reads the grid's focused node rather than the row hit by the click in e.
            TreeListNode treeListNode = gvEstimateListingView.GetNodeByRowHandle(gvEstimateListingView.FocusedNode.RowHandle);
            if (treeListNode != null)
            {
                // A branch that still holds its placeholder child has children, so double-clicking
                // it does not close the dialog.
                if (!treeListNode.HasChildren)
                {
                    var record = treeListNode.Content as EstimateInfo;
                    // A folder with no children, such as a branch that turned out empty, is
                    // rejected and the event is marked handled.
                    if (record.IsFolder)
                    {
                        e.Handled = true;
                        return;
                    }
                    ((SelectEstimateViewModel) DataContext).SelectedEstimatingInfo = record;
                    DialogResult = true;
                    Close();
                }
            }
        }

        private void GvEstimateListing_OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            var selecEstimateVM = ((SelectEstimateViewModel) DataContext);
            // The selection is cleared first, so every path that does not reach a valid estimate
            // leaves it null.
            selecEstimateVM.SelectedEstimatingInfo = null;
            TreeListNode treeListNode = gvEstimateListingView.GetNodeByRowHandle(gvEstimateListingView.FocusedNode.RowHandle);
            if (treeListNode != null && !treeListNode.HasChildren)
            {
                var record = treeListNode.Content as EstimateInfo;
                // A folder leaf returns before the OK button is touched, while the selection stays
                // null.
                if (record.IsFolder)
                {
                    e.Handled = true;
                    return;
                }
                selecEstimateVM.SelectedEstimatingInfo = record;
                // OK is enabled only for a leaf that is not a folder.
                btnOk.IsEnabled = true;
            }
            else
            {
                btnOk.IsEnabled = false;
            }
        }

        /// <summary>
        /// Fires before the node opens, so the view model can swap the placeholder child for real
        /// estimates. It does nothing for a branch already loaded.
        /// </summary>
        private void gvEstimateListingView_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            var eInfo = e.Node.Content as EstimateInfo;
            ((SelectEstimateViewModel) this.DataContext).ExpandNode(eInfo);
        }

        #endregion

        /// <summary>
        /// Does nothing on an empty tree. Otherwise it climbs from the first node to its topmost
        /// ancestor and expands that node.
        /// </summary>
        public void ExpandRootNode()
        {
            TreeListNode node = this.gvEstimateListingView.Nodes.FirstOrDefault();
            if (node == null)
            {
                return;
            }
            while (node.ParentNode != null)
            {
                node = node.ParentNode;
            }
            node.IsExpanded = true;
        }

        /// <summary>
        /// Right expands the focused node. Left collapses it, or, if it is already collapsed and
        /// has a parent, collapses the parent. The event is not marked handled, so the grid's own
        /// key handling still runs.
        /// </summary>
        private void gvEstimateListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                var treeListView = e.Source as TreeListView;
                if (treeListView?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                    {
                        treeListView.FocusedNode.IsExpanded = true;
                    }
                    else
                    {
                        if (treeListView.FocusedNode.IsExpanded == false && treeListView.FocusedNode.ParentNode != null)
                        {
                            treeListView.FocusedNode.ParentNode.IsExpanded = false;
                        }
                        else
                        {
                            treeListView.FocusedNode.IsExpanded = false;
                        }
                    }
                }
            }
        }
    }
}
