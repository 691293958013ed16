/*
 * Dialog for choosing a substitute resource item from a tree that expands on demand; it works with
 * the SubstituteItemViewModel found in its DataContext. ModalWindowLayoutHelper restores the
 * window layout during construction and saves it when the window closes. Expanding a node asks the
 * view model to load its children. OK or a double-click accepts a Level 0 record, writes it to
 * SelectedResourceItem and closes with DialogResult true, and the Left and Right arrow keys
 * collapse and expand nodes.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.DorriVia
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISubstituteItemView))]
    public partial class SubstituteItemView : DXWindow, ISubstituteItemView
    {
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        public SubstituteItemView()
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout();
            // After the layout is saved, the main window is reactivated.
            Closing += (sender, args) =>
            {
                _windowLayoutHelper.SaveLayout();
                Owner?.Activate();
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedResourceItem();
        }

        /// <summary>
        /// Accepts only a Level 0 record. A selection at any other level, no selection, or a
        /// DataContext of another type leaves the dialog open.
        /// </summary>
        private void SetSelectedResourceItem()
        {
            ResourceItemTreeRecord selectedRecord = gvResourceListing.SelectedItem as ResourceItemTreeRecord;
            if (selectedRecord != null)
            {
                if (DataContext is SubstituteItemViewModel viewModel)
                {
                    if (selectedRecord.Level == 0)
                    {
                        viewModel.SelectedResourceItem = selectedRecord;
                        DialogResult = true;
                        Close();
                    }
                }
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void gvResourceItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Ignore a (right) double-click in the data area.
            if (e.ChangedButton == MouseButton.Right)
            {
                return;
            }

            // Toggles the focused node before trying the selection, so on a nonzero-level row a
            // double-click only opens or closes it.
            TreeListNode node = gvResourceItems.GetNodeByRowHandle(gvResourceItems.FocusedNode.RowHandle);
            if (node.IsExpanded)
            {
                node.IsExpanded = false;
            }
            else
            {
                node.IsExpanded = true;
            }
            SetSelectedResourceItem();
        }

        /// <summary>
        /// Fires before a node expands, so the view model can swap the placeholder child for the
        /// real children on the first expansion.
        /// </summary>
        private void gvResourceItems_NodeExpanding(object sender, DevExpress.Xpf.Grid.TreeList.TreeListNodeAllowEventArgs e)
        {
            ResourceItemTreeRecord treeRecord = e.Node.Content as ResourceItemTreeRecord;
            if (treeRecord != null)
            {
                if (DataContext is SubstituteItemViewModel viewModel)
                {
                    viewModel.PopulateChildren(treeRecord);
                }
            }
        }

        /// <summary>
        /// Focuses the node whose key value equals keyId; when nothing matches, focus stays where
        /// it was.
        /// </summary>
        public void SelectTreeNode(int keyId)
        {
            var foundNode = gvResourceItems.GetNodeByKeyValue(keyId);
            if (foundNode != null)
            {
                gvResourceItems.FocusedNode = foundNode; ;
            }
        }

        public void ExpandTreeNode(int keyId)
        {
            var foundNode = gvResourceItems.GetNodeByKeyValue(keyId);
            if (foundNode != null)
            {
                foundNode.IsExpanded = true;
            }
        }
        private void gvResourceListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Right always expands the focused node; the key still reaches the grid because the
            // event is not marked handled.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                TreeListView view = e.Source as TreeListView;
                if (view?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                    {
                        view.FocusedNode.IsExpanded = true;
                    }
                    else
                    {
                        // Left on a collapsed child collapses its parent. Left on an expanded
                        // node, or on a node with no parent, collapses the node itself.
                        if (!view.FocusedNode.IsExpanded && view.FocusedNode.ParentNode != null)
                        {
                            view.FocusedNode.ParentNode.IsExpanded = false;
                        }
                        else
                        {
                            view.FocusedNode.IsExpanded = false;
                        }
                    }
                }
            }
        }
    }
}
