/*
 * Runs a modal dialog for picking a resource item from a tree whose children are filled in by the
 * view model on expansion. Only top-level (Level 0) records can be chosen, either with OK or by
 * double-clicking. The choice is passed to the view model's UpdateSelectedItem before the dialog
 * closes. Search asks the view model to filter, then turns on _searchModeActive. The tree's custom
 * node filter then shows matching nodes along with their ancestors. Clear, or closing the window,
 * resets the search. The caller can set the title and focus or expand nodes by key.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Waf.Applications;
using System.Windows.Input;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interaction logic for SelectItemAtTakeoffView.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ISelectItemAtTakeoffView)),
     System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class SelectItemAtTakeoffView : ISelectItemAtTakeoffView
    {
        #region fields

        private readonly ModalWindowLayoutHelper _windowLayoutHelper;
        /// <summary>
        /// True from a successful search until Clear. While it is false, the custom filter and
        /// IsNodeVisible let every node through.
        /// </summary>
        private bool _searchModeActive;

        #endregion

        #region ctor

        public SelectItemAtTakeoffView()
        {
            InitializeComponent();
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);
            Owner = Application.Current.MainWindow;
            // Runs on every close. DataContext may not be this view model, hence the
            // null-conditional calls.
            Closing += (sender, args) =>
            {
                var vm = DataContext as SelectItemAtTakeoffViewModel;
                vm?.ClearSearch();
                _windowLayoutHelper.SaveLayout();
                Owner?.Activate();
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedResourceItem();
        }

        /// <summary>
        /// Falls back to the listing grid's selected item when none is passed in. A record below
        /// Level 0 leaves the dialog open with no feedback.
        /// </summary>
        private void SetSelectedResourceItem(ResourceItemTreeRecord selectedItem = null)
        {
            if (selectedItem == null)
            {
                selectedItem = gvResourceListing.SelectedItem as ResourceItemTreeRecord;  
            }
            var vm = DataContext as SelectItemAtTakeoffViewModel;

            if (selectedItem != null)
            {

                if (vm != null)
                {
                    if (selectedItem.Level == 0)
                    {
                        vm.UpdateSelectedItem(selectedItem);
                        DialogResult = true;
                        Close();
                    }
                }
            }
        }

        #endregion

        #region methods
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        #endregion

        #region event handlers

        private void gvResourceItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // A right-button double-click is ignored.
            if (e.ChangedButton == MouseButton.Right)
            {
                return;
            }

            // A double-click on the expander is left to the control. A double-click anywhere else
            // on the row toggles expansion here, and on a Level 0 record it also selects and
            // closes.
            if (!IsExpandButton((e.OriginalSource as DependencyObject)))
            {
                TreeListNode treeListNode = gvResourceItems.GetNodeByRowHandle(e.HitInfo.RowHandle);
                if (treeListNode.IsExpanded)
                {
                    treeListNode.IsExpanded = false;
                }
                else
                {
                    treeListNode.IsExpanded = true;
                }

                var record = treeListNode.Content as ResourceItemTreeRecord;

                if (record.Level == 0)
                {
                    this.SetSelectedResourceItem(record);
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree from the click. An element holding its own row handle, or the
        /// view itself, stops the walk, so only clicks inside the button's own visuals count.
        /// </summary>
        private bool IsExpandButton(DependencyObject obj)
        {
            while (obj != null)
            {
                // An element whose RowHandle is set on itself, rather than inherited, belongs to a
                // row. Reaching it means no expand button was found below it.
                if (DataViewBase.GetRowHandle(obj) != null
                    && DependencyPropertyHelper.GetValueSource(obj, DataViewBase.RowHandleProperty).BaseValueSource != BaseValueSource.Inherited)
                    return false;
                if (obj is TreeListView)
                    return false;
                if (obj is TreeListNodeExpandButton)
                    return true;
                // Uses the layout-tree parent so the walk can pass through the grid's templated
                // parts.
                obj = LayoutHelper.GetParent(obj);
            }
            return false;
        }

        /// <summary>
        /// Asks the view model to fill the node's children before it opens. Content that is not a
        /// ResourceItemTreeRecord is ignored.
        /// </summary>
        private void gvResourceItems_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            var record = e.Node.Content as ResourceItemTreeRecord;

            if (record != null)
            {
                var vm = DataContext as SelectItemAtTakeoffViewModel;

                if (vm != null)
                {
                    vm.PopulateChildren(record);
                }
            }
        }

        /// <summary>
        /// keyId is matched against the tree's key field. An unknown key leaves focus unchanged.
        /// </summary>
        public void SelectTreeNode(int keyId)
        {
            TreeListNode node = gvResourceItems.GetNodeByKeyValue(keyId);
            if (node != null)
            {
                gvResourceItems.FocusedNode = node;
            }
        }

        /// <summary>
        /// Expanding here goes through the same expansion path the user triggers by opening a node.
        /// </summary>
        public void ExpandTreeNode(int keyId)
        {
            TreeListNode node = gvResourceItems.GetNodeByKeyValue(keyId);
            if (node != null)
            {
                node.IsExpanded = true;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as SelectItemAtTakeoffViewModel;
            vm?.Load();
        }

        /// <summary>
        /// A null or empty description falls back to "Select Item".
        /// </summary>
        public void UpdateTitle(string selectAtTakeoffDescription)
        {
            if (!string.IsNullOrEmpty(selectAtTakeoffDescription))
            {
                Title = selectAtTakeoffDescription;
            }
            else
            {
                Title = "Select Item";
            }
        }

        /// <summary>
        /// The flag and text are cleared before RefreshData, so the filter then passes every node.
        /// The grid is shown again, since it may have been hidden by an empty result.
        /// </summary>
        private void CloseSearchPanel()
        {
            (DataContext as SelectItemAtTakeoffViewModel).OnCloseSearch();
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
            // The button's caption also tracks the mode: it reads "Clear" after a successful
            // search.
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

        private async Task FilterResourceListing(string searchText)
        {
            // When the view model reports no records, the view is left exactly as it was,
            // including any earlier search state.
            bool recordsFound = await (DataContext as SelectItemAtTakeoffViewModel).FilterResource(searchText);
            if (recordsFound)
            {
                // The flag is set before RefreshData so that the custom node filter applies the
                // search text.
                _searchModeActive = true;
                this.gvResourceListing.RefreshData();
                btnSearch.Content = "Clear";
                // Both visibilities depend on the count after filtering. Zero visible rows shows
                // the "no records" text and hides the grid; one or more does the reverse.
                txtNoRecordsFound.Visibility = gvResourceListing.VisibleRowCount == 0 ? Visibility.Visible : Visibility.Collapsed;
                gvResourceListing.Visibility= gvResourceListing.VisibleRowCount == 0 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private async void txtSearch_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only the Enter key starts a search, and it does so when the key is released.
            if (e.Key != Key.Return)
            {
                return;
            }
            await Search();
        }


        /// <summary>
        /// When search is off, the handler returns without setting Handled, so the grid's default
        /// filtering applies. Otherwise a node is shown if it is a matching leaf or has any
        /// matching descendant, and its ancestors are expanded. A matching node whose children all
        /// fail to match is hidden.
        /// </summary>
        private void gvResourceItems_CustomNodeFilter(object sender, TreeListNodeFilterEventArgs e)
        {
            if (!this._searchModeActive || string.IsNullOrEmpty(txtSearch.Text))
                return;
            if ((IsNodeVisible(e.Node) && (e.Node.Nodes == null || !e.Node.Nodes.Any())) || this.IsChildNodeVisible(e.Node))
            {
                this.MakeNodeVisible(e.Node);
                e.Visible = true;
            }
            else
            {
                e.Visible = false;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Recursively expands every ancestor up to the root. The node itself is not expanded.
        /// </summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node.ParentNode == null)
                return;
            node.ParentNode.IsExpanded = true;
            this.MakeNodeVisible(node.ParentNode);
        }

        /// <summary>
        /// A depth-first search of all descendants that stops at the first match.
        /// </summary>
        public bool IsChildNodeVisible(TreeListNode node)
        {
            foreach (TreeListNode childNode in node.Nodes)
            {
                if (this.IsNodeVisible(childNode))
                    return true;
                if (this.IsChildNodeVisible(childNode))
                    return true;
            }
            return false;
        }

        public bool IsNodeVisible(TreeListNode node)
        {
            // With search off, every node counts as visible.
            if (!this._searchModeActive || string.IsNullOrEmpty(this.txtSearch.Text))
                return true;
            var record = node.Content as ResourceItemTreeRecord;
            // Placeholder records never match, so an unloaded branch cannot match through its
            // placeholder.
            if (record != null && !record.IsDummy)
            {
                // A case-insensitive substring test on either Description or ResourceId. For
                // example, "pipe" matches "Steel PIPE 20mm".
                if (record.Description.IndexOf(this.txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0 || record.ResourceId.IndexOf(this.txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Right expands the focused node. Left collapses it, or, if it is already collapsed and
        /// has a parent, collapses the parent.
        /// </summary>
        private void gvResourceListing_PreviewKeyDown(object sender, KeyEventArgs e)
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
        #endregion
    }
}
