/*
 * Runs a modal dialog for picking a top-level resource item from a tree, with text search. The
 * AddItemViewModel in DataContext loads the data when the window loads, fills children when a node
 * expands, and applies the server-side filter. The view then applies its own node filter, which
 * keeps matching nodes and their ancestors visible. The OK button or a double-click hands a
 * level-0 record to UpdateSelectedItem and closes with DialogResult true. _searchModeActive is
 * shared between the search methods and the filter callbacks, and the window layout is restored on
 * construction and saved on closing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.UILib;
using DevExpress.Xpf.Core;
using CommonServiceLocator;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interaction logic for AddItemView.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IAddItemView))]
    [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class AddItemView : IAddItemView
    {
        public AddItemView()
        {
            InitializeComponent();
            // Setting the main window as Owner ties the dialog to it, and the closing handler
            // reactivates that owner.
            Owner = Application.Current.MainWindow;
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            // Applies the stored layout before the window is shown, so position and size come from
            // the last SaveLayout.
            _windowLayoutHelper.RestoreLayout(true);
            Owner = Application.Current.MainWindow;
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);

            // On closing, the view model's search is cleared and the current layout is saved for
            // the next instance.
            Closing += (sender, args) =>
            {
                var viewModel = DataContext as AddItemViewModel;
                viewModel?.ClearSearch();

                _windowLayoutHelper.SaveLayout();
                Owner?.Activate();
            };
        }

        private readonly IBridgeSettings _bridgeSettings;
        /// <summary>
        /// Becomes true only after FilterResource succeeds, and false again in CloseSearchPanel.
        /// While false, the node filter lets every node through.
        /// </summary>
        private bool _searchModeActive;
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedResourceItem();
        }

        /// <summary>
        /// Accepts only level-0 records. Selecting a child row, having no selection, or a
        /// DataContext that is not an AddItemViewModel leaves the dialog open and changes nothing.
        /// </summary>
        private void SetSelectedResourceItem()
        {
            var selectedItem = gvResourceListing.SelectedItem as ResourceItemTreeRecord;
            if (selectedItem != null)
            {
                var viewModel = DataContext as AddItemViewModel;
                if (viewModel != null)
                {
                    if (selectedItem.Level == 0) // just added item to select parent item only 
                    {
                        viewModel.UpdateSelectedItem(selectedItem);
                        DialogResult = true;
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Blocks until the dialog closes.
        /// </summary>
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// Right-button double-clicks are ignored. Otherwise the focused node's expansion is
        /// toggled and then selection is tried, so a level-0 row closes the dialog while a deeper
        /// row only toggles.
        /// </summary>
        private void gvResourceItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Right && gvResourceItems.FocusedNode != null)
            {
                var hitInfo = e.HitInfo as TreeListViewHitInfo;
                // The expander button already toggles the node, so acting here would toggle it a
                // second time.
                if (hitInfo != null && hitInfo.InNodeExpandButton) return; // do not execute double click over the expander ('+'/'-') button
                var focusedNode = gvResourceItems.GetNodeByRowHandle(gvResourceItems.FocusedNode.RowHandle);
                if (focusedNode.IsExpanded)
                    focusedNode.IsExpanded = false;
                else
                    focusedNode.IsExpanded = true;

                SetSelectedResourceItem();
            }
        }

        /// <summary>
        /// Runs before a node expands, so the view model can add the record's children before they
        /// are displayed.
        /// </summary>
        private void gvResourceItems_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            var record = e.Node.Content as ResourceItemTreeRecord;
            if (record != null)
            {
                var viewModel = DataContext as AddItemViewModel;
                viewModel?.PopulateChildren(record);
            }
        }

        /// <summary>
        /// An unknown key is ignored and focus stays where it was.
        /// </summary>
        public void SelectTreeNode(int keyId)
        {
            var node = gvResourceItems.GetNodeByKeyValue(keyId);
            if (node != null)
            {
                gvResourceItems.FocusedNode = node;
            }
        }

        /// <summary>
        /// An unknown key is ignored.
        /// </summary>
        public void ExpandTreeNode(int keyId)
        {
            var node = gvResourceItems.GetNodeByKeyValue(keyId);
            if (node != null)
            {
                node.IsExpanded = true;
            }
        }

        private void AddItemView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var addItemViewModel = DataContext as AddItemViewModel;

            addItemViewModel?.Load();
        }

        /// <summary>
        /// Only the Enter key starts a search.
        /// </summary>
        private async void txtSearch_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;

            await Search();
        }

        /// <summary>
        /// A node is shown if it matches and has no children, or if any descendant matches; every
        /// shown node's ancestors are expanded. A matching node whose children are loaded but none
        /// match is hidden. A node whose children are not loaded yet counts as a leaf.
        /// </summary>
        private void gvResourceItems_CustomNodeFilter(object sender, TreeListNodeFilterEventArgs e)
        {
            if (!_searchModeActive || string.IsNullOrEmpty(txtSearch.Text)) return;
            if ((IsNodeVisible(e.Node) && (e.Node.Nodes == null || !e.Node.Nodes.Any())) || IsChildNodeVisible(e.Node))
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

        /// <summary>
        /// Climbs recursively to the root and expands each ancestor. The recursion stops at a node
        /// without a parent.
        /// </summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node.ParentNode == null) return;

            node.ParentNode.IsExpanded = true;
            MakeNodeVisible(node.ParentNode);
        }

        /// <summary>
        /// Depth-first walk over all descendants that returns on the first match, so it is true for
        /// any matching grandchild even when no direct child matches.
        /// </summary>
        public bool IsChildNodeVisible(TreeListNode node)
        {
            foreach (TreeListNode childNode in node.Nodes)
            {
                if (IsNodeVisible(childNode)) return true;
                if (IsChildNodeVisible(childNode)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when no search is active. Otherwise dummy records never match, and a real
        /// record matches by a case-insensitive substring in Description or ResourceId; for
        /// example, the text "ab" matches the ResourceId "XAB1".
        /// </summary>
        public bool IsNodeVisible(TreeListNode node)
        {
            if (!_searchModeActive || string.IsNullOrEmpty(txtSearch.Text)) return true;

            var record = node.Content as ResourceItemTreeRecord;
            if (record != null && !record.IsDummy)
            {
                if (record.Description.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0 || record.ResourceId.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            }

            return false;
        }

        /// <summary>
        /// The flag is cleared before RefreshData so the filter passes every node again. The button
        /// label returns to "Search", which btnSearch_OnClick reads as the mode.
        /// </summary>
        private void CloseSearchPanel()
        {
            (DataContext as AddItemViewModel).OnCloseSearch();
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
            // The button's label doubles as the search state: "Clear" means a filter is applied.
            if (btnSearch.Content.ToString() == "Clear")
            {
                CloseSearchPanel();
            }
            else
            {
                await Search();
            }
        }

        private async Task Search()
        {
            await FilterResourceListing(txtSearch.Text);
        }

        private async Task FilterResourceListing(string searchText)
        {
            // If FilterResource returns false, the search state and the UI are left unchanged.
            if (await (DataContext as AddItemViewModel).FilterResource(searchText))
            {
                // Set before RefreshData so the custom node filter takes effect during the
                // refresh.
                _searchModeActive = true;
                gvResourceListing.RefreshData();
                btnSearch.Content = "Clear";
                // With zero visible rows, the grid is hidden and the no-records text is shown in
                // its place.
                txtNoRecordsFound.Visibility = gvResourceListing.VisibleRowCount == 0 ? Visibility.Visible : Visibility.Collapsed;
                gvResourceListing.Visibility = gvResourceListing.VisibleRowCount == 0 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Arrow navigation for expand/collapse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvResourceListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                // A key from any other element than the view is left to the grid.
                var tlv = (e.Source as TreeListView);
                if (tlv?.FocusedNode == null) return;
                if (e.Key == Key.Right)   //Expand the focused node
                {
                    tlv.FocusedNode.IsExpanded = true;
                }
                else if (e.Key == Key.Left)  //Collapse the focused node
                {
                    // Left on a node that is already collapsed collapses its parent instead, so
                    // pressing Left twice on an expanded child folds its branch.
                    if (!tlv.FocusedNode.IsExpanded)  //Focused node is already collapsed
                    {
                        //Collapse the parent node
                        if (tlv.FocusedNode.ParentNode != null)
                            tlv.FocusedNode.ParentNode.IsExpanded = false;
                    }
                    else
                        tlv.FocusedNode.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// These explicit interface members forward to the Window's own members, so the view can be
        /// driven through IModalView and IView.
        /// </summary>
        event EventHandler IModalView.Closed
        {
            add
            {
                Closed += value;
            }
            remove
            {
                Closed -= value;
            }
        }

        bool? IModalView.DialogResult
        {
            get
            {
                return DialogResult;
            }

            set
            {
                DialogResult = value;
            }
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
            get
            {
                return DataContext;
            }

            set
            {
                DataContext = value;
            }
        }
    }
}
