/*
 * Dialog window for picking a resource item from a tree that loads its children on demand; it
 * works through the AddItemViewModel found in its DataContext. The constructor restores the window
 * position and size from user settings, and the Closing handler saves them back. Loaded calls the
 * view model's Load, and expanding a node calls PopulateChildren. OK or a double-click stores a
 * Level 0 record in SelectedResourceItem and closes with DialogResult true. The Left and Right
 * arrow keys collapse and expand nodes.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using System.Windows.Input;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.DorriVia
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAddItemView))]
    public partial class AddItemView : DXWindow, IAddItemView
    {
        /// <summary>
        /// Settings store read in the constructor and written in the Closing handler; its User
        /// section keeps the window geometry as strings under the SAGEAddItem keys.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;
        public AddItemView()
        {
            InitializeComponent();
            // The owner is captured here so the Closing handler can reactivate the main window
            // after this dialog goes away.
            Owner = System.Windows.Application.Current.MainWindow; 
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();

            double doubleHold;
            string top = _bridgeSettings.User.Get("SAGEAddItemTop");
            // Geometry is restored only when a Top value has been saved; with no Top entry, Left,
            // Height and Width also keep their defaults.
            if (!string.IsNullOrEmpty(_bridgeSettings.User.Get("SAGEAddItemTop")))
            {
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out doubleHold))
                    {
                        // A negative position is ignored, so a stored Top of -10 keeps the default
                        // while a stored 0 is applied.
                        if (doubleHold >= 0)
                        {
                            Top = doubleHold;
                        }
                    }
                }

                top = _bridgeSettings.User.Get("SAGEAddItemLeft");
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out doubleHold))
                    {
                        if (doubleHold >= 0)
                        {
                            Left = doubleHold;
                        }
                    }
                }

                top = _bridgeSettings.User.Get("SAGEAddItemHeight");
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out doubleHold))
                    {
                        // Any nonzero parsed size is applied; a stored 0 leaves the default size.
                        if (doubleHold != 0)
                        {
                            Height = doubleHold;
                        }
                    }
                }

                top = _bridgeSettings.User.Get("SAGEAddItemWidth");
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out doubleHold))
                    {
                        if (doubleHold != 0)
                        {
                            Width = doubleHold;
                        }
                    }
                }
            }

            // Values are written with the current culture's number format, which matches the
            // culture-sensitive TryParse used when restoring.
            Closing += (sender, args) => 
            {
                _bridgeSettings.User.Save("SAGEAddItemTop", Top.ToString());
                _bridgeSettings.User.Save("SAGEAddItemLeft", Left.ToString());
                _bridgeSettings.User.Save("SAGEAddItemHeight", Height.ToString());
                _bridgeSettings.User.Save("SAGEAddItemWidth", Width.ToString());
                Owner?.Activate();
            };

        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedResourceItem();
        }

        /// <summary>
        /// Passes the selected row to the view model and closes the dialog with DialogResult true.
        /// This happens only when the row is a Level 0 record and the DataContext is an
        /// AddItemViewModel; otherwise nothing happens and the dialog stays open.
        /// </summary>
        private void SetSelectedResourceItem()
        {
            ResourceItemTreeRecord selectedRecord = gvResourceListing.SelectedItem as ResourceItemTreeRecord;
            if (selectedRecord != null)
            {
                if (DataContext is AddItemViewModel viewModel)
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

            // The focused node's expansion is toggled first, and then the same row is tried as a
            // selection. Double-clicking a nonzero-level row therefore opens or closes it, while a
            // Level 0 row ends the dialog.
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
        /// Runs before a node expands, so the view model can replace the node's placeholder child
        /// with its real children on the first expansion.
        /// </summary>
        private void gvResourceItems_NodeExpanding(object sender, DevExpress.Xpf.Grid.TreeList.TreeListNodeAllowEventArgs e)
        {
            ResourceItemTreeRecord treeRecord = e.Node.Content as ResourceItemTreeRecord;
            if (treeRecord != null)
            {
                var viewModel = DataContext as AddItemViewModel;
                viewModel?.PopulateChildren(treeRecord);
            }
        }

        /// <summary>
        /// Focuses the node whose key value equals keyId; an unknown key leaves focus unchanged.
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

        /// <summary>
        /// Load runs only once the window has loaded and its DataContext is available; it fills
        /// ResourceItemCollection with the root rows.
        /// </summary>
        private void AddItemView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddItemViewModel;
            viewModel?.Load();
        }

        private void gvResourceListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Right always expands the focused node. The event is not marked handled, so the grid
            // still receives the key afterwards.
            if(e.Key == Key.Left || e.Key == Key.Right)
            {
                TreeListView view = e.Source as TreeListView;
                if (view?.FocusedNode!=null)
                {
                    if (e.Key == Key.Right)
                    {
                        view.FocusedNode.IsExpanded = true;
                    }
                    else
                    {
                        // Left on a collapsed node that has a parent collapses that parent; for
                        // example, Left on a closed child of an open group closes the group.
                        // Otherwise the focused node itself collapses.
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
