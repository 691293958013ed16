/*
 * Code-behind for a modal window that browses a tree of resource records and returns a chosen leaf
 * through its SubstituteItemViewModel data context. The tree is filled when the window loads, and
 * children are loaded as nodes expand. OK or a double-click hands a Level 0 record to
 * UpdateSelectedItem and closes the window with a true DialogResult. Search and Enter run the view
 * model's filter; on success _searchModeActive drives a custom node filter that keeps only
 * matching leaves and nodes with a matching descendant, and the button becomes Clear. Closing
 * leaves search mode, saves the layout and reactivates the owner.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Waf.Applications;
using System.Windows.Controls;

using renlaVio.Bridge.UILib;
using renlaVio.Bridge.Infrastructure;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Binding = System.Windows.Data.Binding;

namespace renlaVio.Bridge.DorriVia.SQL
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISubstituteItemView))]
    public partial class SubstituteItemView : DXWindow, ISubstituteItemView
    {
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;
        public SubstituteItemView()
        {
            this.InitializeComponent();
            // Owned by the application's main window, which is activated again when this one
            // closes.
            this.Owner = Application.Current.MainWindow;
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(useDefault: true);

            this.Loaded += OnLoaded;
            // Runs on every close, including after OK, so the view model leaves search mode before
            // the layout is saved.
            this.Closing += (sender, args) =>
            {
                var viewModel = DataContext as SubstituteItemViewModel;
                viewModel?.ClearSearch();
                _windowLayoutHelper.SaveLayout();
                Owner?.Activate();
            };
        }

        /// <summary>
        /// The tree is filled only after the window has loaded; nothing happens when DataContext is
        /// not a SubstituteItemViewModel.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SubstituteItemViewModel;
            viewModel?.Load();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedResourceItem();
        }

        /// <summary>
        /// Only Level 0 records are accepted; with a group or phase row selected the dialog stays
        /// open and nothing happens. For a leaf, the view model records the choice before the
        /// dialog closes with a true result.
        /// </summary>
        private void SetSelectedResourceItem()
        {
            var item = gvResourceListing.SelectedItem as ResourceItemTreeRecord;
            if (item != null)
            {
                var viewModel = DataContext as SubstituteItemViewModel;
                if (viewModel == null) return;
                if (item.Level == 0) //leaf
                {
                    viewModel.UpdateSelectedItem(item);
                    DialogResult = true;
                    Close();
                }
            }
        }
        public void ShowDialogEx()
        {
            base.ShowDialog();
        }
        /// <summary>
        /// Right-button double-clicks are ignored. Otherwise the focused node is toggled, and
        /// expanding a group or phase row loads its children through NodeExpanding. The selection
        /// is tried next, so a double-click on a leaf closes the dialog.
        /// </summary>
        private void gvResourceItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                return;
            }
            var node = gvResourceItems.GetNodeByRowHandle(gvResourceItems.FocusedNode.RowHandle);
            if (node.IsExpanded)
                node.IsExpanded = false;
            else
                node.IsExpanded = true;
            SetSelectedResourceItem();
        }

        /// <summary>
        /// Runs before a node expands, so the view model can replace the node's dummy child with
        /// its real children.
        /// </summary>
        private void gvResourceItems_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            if (e.Node.Content is ResourceItemTreeRecord record)
            {
                var viewModel = DataContext as SubstituteItemViewModel;
                viewModel?.PopulateChildren(record);
            }
        }

        /// <summary>
        /// Nodes are looked up by key value; an unknown key leaves focus unchanged.
        /// </summary>
        public void SelectTreeNode(int keyId)
        {
            var node = gvResourceItems.GetNodeByKeyValue(keyId);
            if (node != null)
                gvResourceItems.FocusedNode = node;
        }

        public void ExpandTreeNode(int keyId)
        {
            var node = gvResourceItems.GetNodeByKeyValue(keyId);
            if (node != null)
                node.IsExpanded = true;
        }

        /// <summary>
        /// True only between a successful filter and CloseSearchPanel; while it is false,
        /// IsNodeVisible treats every node as visible and the custom node filter leaves nodes
        /// alone.
        /// </summary>
        private bool _searchModeActive = false;
        /// <summary>
        /// The view model reloads the unfiltered tree first. The flag and text are cleared before
        /// RefreshData, so the node filter lets every node through again, and the button reads
        /// Search again.
        /// </summary>
        private void CloseSearchPanel()
        {
            (DataContext as SubstituteItemViewModel).OnCloseSearch();
            _searchModeActive = false;
            txtSearch.Text = null;
            gvResourceListing.RefreshData();
            gvResourceListing.Focus();
            gvResourceItems.ScrollIntoView(0);
            txtNoRecordsFound.Visibility = Visibility.Collapsed;
            btnSearch.Content = "Search";
            gvResourceListing.Visibility = Visibility.Visible;
        }

        private async void btnSearch_OnClick(object sender, RoutedEventArgs e)
        {
            // While a search is active, the same button clears it instead of searching.
            if (btnSearch.Content == "Clear")
            {
                CloseSearchPanel();
                return;
            }
            await Search();
        }

        private async Task Search()
        {
            await FilterResourceListing(txtSearch.Text);
        }

        /// <summary>
        /// Search mode starts only when the view model reports success; a failed validation or a
        /// logged error leaves the tree and the button unchanged. After the refresh, the no-records
        /// text and the grid swap visibility depending on whether any row passed the filter.
        /// </summary>
        private async Task FilterResourceListing(string searchText)
        {
            if (await ((SubstituteItemViewModel)this.DataContext).FilterResource(searchText))
            {
                _searchModeActive = true;
                gvResourceListing.RefreshData();
                btnSearch.Content = "Clear";
                txtNoRecordsFound.Visibility = gvResourceListing.VisibleRowCount == 0 ? Visibility.Visible : Visibility.Collapsed;
                gvResourceListing.Visibility = gvResourceListing.VisibleRowCount == 0 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private async void txtSearch_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }
            await Search();
        }

        /// <summary>
        /// Only acts in search mode with non-empty text; otherwise the event is not marked handled.
        /// The condition reads (matching leaf) or (any descendant matches), since &amp;&amp; binds
        /// tighter than ||. Each passing node also gets its ancestors expanded. Example: if only
        /// item A1 under phase P in group G matches, A1 passes as a matching leaf, P and G pass
        /// through IsChildNodeVisible, and sibling item A2 is hidden.
        /// </summary>
        private void gvResourceItems_CustomNodeFilter(object sender, TreeListNodeFilterEventArgs e)
        {
            if (_searchModeActive && !string.IsNullOrEmpty(txtSearch.Text))
            {
                if (IsNodeVisible(e.Node) && (e.Node.Nodes == null || !e.Node.Nodes.Any()) || IsChildNodeVisible(e.Node))
                {
                    MakeNodeVisible(e.Node);
                    e.Visible = true;
                }
                else
                {
                    e.Visible = false;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Walks up from the node and expands each ancestor; it stops at a root, which has no
        /// parent.
        /// </summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node.ParentNode == null) //root node
                return;
            node.ParentNode.IsExpanded = true;
            MakeNodeVisible(node.ParentNode);
        }
        /// <summary>
        /// Depth-first search over all descendants that returns true at the first node whose own
        /// record matches.
        /// </summary>
        public bool IsChildNodeVisible(TreeListNode node)
        {
            foreach (var child in node.Nodes)
            {
                if (IsNodeVisible(child))
                {
                    return true;
                }
                if (IsChildNodeVisible(child))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Dummy placeholders and content that is not a ResourceItemTreeRecord never match, so a
        /// branch whose only child is still a dummy shows nothing below it. A record matches when
        /// its Description or ResourceId contains the text, ignoring case.
        /// </summary>
        public bool IsNodeVisible(TreeListNode node)
        {
            if (!_searchModeActive || string.IsNullOrEmpty(txtSearch.Text))
                return true;
            var drv = node.Content as ResourceItemTreeRecord;
            if (drv != null)
            {
                if (!drv.IsDummy)
                {
                    if (drv.Description.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0 || drv.ResourceId.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Right expands the focused node. Left collapses the focused node's parent when the node
        /// is already collapsed and has a parent, and otherwise collapses the node itself; a
        /// collapsed root stays as it is.
        /// </summary>
        private void gvResourceListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                var treeView = e.Source as TreeListView;
                if (treeView?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                    {
                        treeView.FocusedNode.IsExpanded = true;
                    }
                    else //left
                    {
                        if (!treeView.FocusedNode.IsExpanded && treeView.FocusedNode.ParentNode != null)
                        {
                            treeView.FocusedNode.ParentNode.IsExpanded = false;
                        }
                        else
                        {
                            treeView.FocusedNode.IsExpanded = false;
                        }
                    }
                }
            }
        }
    }
}
