/*
 * Modal picker window that lists resource items in a tree and hands the chosen one back to the
 * PhaseListingViewModel held in its DataContext. Expanding a node, by mouse or by the Right key,
 * raises NodeExpanding, which asks the view model to load that node's children on demand. A choice
 * is accepted from the OK button or from a left-button double-click, but only for rows at Level 1.
 * Accepting sets SelectedResourceItem, sets DialogResult to true and closes the window. Window
 * layout is restored on construction and saved when the window closes.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.DorriVia
{
    using DevExpress.Xpf.Grid;

    /// <summary>
    /// Interaction logic for PhaseListingView.xaml
    /// </summary>
    [Export(typeof(IPhaseListingView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PhaseListingView : DXWindow, IPhaseListingView
    {
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        public PhaseListingView()
        {
            this.InitializeComponent();
            // Making the main window the owner keeps this window above it, and lets the Closing
            // handler hand focus back to it.
            Owner = System.Windows.Application.Current.MainWindow;

            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            // The saved layout is applied before the window is shown and saved again in Closing,
            // so every way of closing, including OK, stores it.
            _windowLayoutHelper.RestoreLayout();

            this.Closing += (sender, args) =>
            {
                _windowLayoutHelper.SaveLayout();
                Owner?.Activate();
            };
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.SetSelectedResourceItem();
        }

        private void gvResourceItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Right-button double-clicks are ignored, so they neither toggle the node nor accept
            // it.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
            {
                return;
            }

            // Toggles the focused node, and expanding it raises NodeExpanding and so loads its
            // children; the accept step below still only closes the dialog for a Level 1 row.
            var selectedItem = this.gvResourceItems.GetNodeByRowHandle(this.gvResourceItems.FocusedNode.RowHandle);
            if (selectedItem.IsExpanded)
            {
                selectedItem.IsExpanded = false;
            }
            else
            {
                selectedItem.IsExpanded = true;
            }

            this.SetSelectedResourceItem();
        }

        private void gvResourceItems_NodeExpanding(object sender, DevExpress.Xpf.Grid.TreeList.TreeListNodeAllowEventArgs e)
        {
            // Nodes whose content is not a ResourceItemTreeRecord, or a DataContext of another
            // type, are left alone; PopulateChildren itself does nothing for a node already
            // expanded once.
            var resourceTreeRecord = e.Node.Content as ResourceItemTreeRecord;
            if (resourceTreeRecord != null)
            {
                var viewModel = this.DataContext as PhaseListingViewModel;
                viewModel?.PopulateChildren(resourceTreeRecord);
            }
        }

        private void SetSelectedResourceItem()
        {
            var selectedRow = this.gvResourceListing.SelectedItem as ResourceItemTreeRecord;
            if (selectedRow != null)
            {
                var viewModel = this.DataContext as PhaseListingViewModel;
                if (viewModel != null)
                {
                    // A row at any level other than 1 is not accepted, and the dialog stays open
                    // with no result set.
                    if (selectedRow.Level != 1)
                    {
                        return;
                    }
                    viewModel.SelectedResourceItem = selectedRow;
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        public void ShowDialogEx()
        {
            // Blocks until the window closes; an accepted row is then on the view model's
            // SelectedResourceItem.
            this.ShowDialog();
        }

        private void gvResourceListing_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right)
            {
                // If this event comes from an element other than the TreeListView, the cast gives
                // null and the key is left to the grid.
                var source = e.Source as TreeListView;
                if (source?.FocusedNode != null)
                {
                    if (e.Key == System.Windows.Input.Key.Right)
                    {
                        // The key is not marked handled, so the grid still receives it after this
                        // runs.
                        source.FocusedNode.IsExpanded = true;                        
                    }
                    else
                    {
                        //ensure all parents collapse if all the levels expanded (only when the selected item is a child item and it is already collapsed)
                        if (source.FocusedNode.IsExpanded == false && source.FocusedNode.ParentNode != null)
                        {
                            // Example: Left on a collapsed child under an expanded parent
                            // collapses the parent rather than doing nothing.
                            source.FocusedNode.ParentNode.IsExpanded = false;
                        }
                        else
                        {
                            // An expanded node collapses itself; for a collapsed root this changes
                            // nothing.
                            source.FocusedNode.IsExpanded = false;
                        }
                    }
                }
            }
        }
    }
}
