/*
 * Hosts a tree list of secondary takeoff items in a window owned by the main window. Closing it
 * only hides it: the layout is saved, the close is cancelled and the view model is asked to hide
 * the window. Users can drag a row to send the takeoff object returned by SecondaryTkoViewModel as
 * drag data. Double-clicking a row asks the view model to add a secondary measurement and checks
 * the node if that succeeds. Left and Right arrows collapse and expand nodes. A context menu,
 * rebuilt on every opening, offers drill-down on the row under the mouse. Public methods let
 * callers check or clear nodes and collapse or show the window.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Input;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.UILib;
using DevExpress.Xpf.Grid;
using CommonServiceLocator;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Core.Services;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Presentation.Controls;
using TreeListView = DevExpress.Xpf.Grid.TreeListView;
using WPFApplication = System.Windows.Application;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(ISecondaryTkoView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SecondaryTkoView : ISecondaryTkoView, IModalView
    {
        /// <summary>
        /// Created in the constructor, which restores the saved layout before the window is first
        /// shown. The layout is saved again on every close attempt.
        /// </summary>
        readonly ModalWindowLayoutHelper _windowLayoutHelper;
        /// <summary>
        /// Read only by the double-click handler. When true, a double click is processed even if
        /// the hit test did not land in a row cell.
        /// </summary>
        private bool _onImageClicked;

        #region IModalVew Methods

        /// <summary>
        /// These explicit interface members forward to the window's own event, properties and
        /// methods.
        /// </summary>
        event EventHandler IModalView.Closed
        {
            add { Closed += value; }
            remove { Closed -= value; }
        }

        bool? IModalView.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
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
            get { return DataContext; }
            set { DataContext = value; }
        }

        #endregion;

        /// <summary>
        /// Unlike the restore dialog, this window always takes the main window as its owner. The
        /// Loaded handler calls ViewModel.OnLoaded, so DataContext must already hold a
        /// SecondaryTkoViewModel before the window loads.
        /// </summary>
        public SecondaryTkoView()
        {
            this.InitializeComponent();

            Owner = WPFApplication.Current.MainWindow;
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(false);
            Loaded += (sender, args) => ViewModel.OnLoaded();

            // Cancelling the close keeps this instance alive, so it can be redisplayed later
            // through ShowWindow instead of being recreated.
            Closing += (sender, args) =>
            {
                _windowLayoutHelper.SaveLayout();
                args.Cancel = true;
                ViewModel.RequestHideWindow();
            };
        }

        /// <summary>
        /// Returns null when no node has focus.
        /// </summary>
        public TreeListNode FocusedNode
        {
            get
            {
                return this.tvSecondaryReviewItems.FocusedNode;
            }
        }

        /// <summary>
        /// Returns null whenever DataContext is not a SecondaryTkoViewModel.
        /// </summary>
        public SecondaryTkoViewModel ViewModel
        {
            get
            {
                return this.DataContext as SecondaryTkoViewModel;
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// The row style comes from the window resources. If the "SelectedRowStyle" resource is not
        /// a Style, the row style is set to null.
        /// </summary>
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.tvSecondaryReviewItems.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        /// <summary>
        /// Does nothing when screen is null. The startup location is switched to manual only before
        /// the window has loaded, because after loading the position is applied directly. Left
        /// lines up with the main window. Top is the main window's ActualHeight minus height minus
        /// 45; for example, 900 - 300 - 45 gives 555.
        /// </summary>
        public void SetWindowScreen(System.Windows.Window window, System.Windows.Forms.Screen screen, double height, double width)
        {
            if (screen != null)
            {
                if (!window.IsLoaded)
                {
                    window.WindowStartupLocation = WindowStartupLocation.Manual;
                }

                var bounds = screen.WorkingArea;

                window.Width = width;
                window.Left = WPFApplication.Current.MainWindow.Left;
                window.Top = WPFApplication.Current.MainWindow.ActualHeight - height - 45; //Bottom start position of takeoff window should be greater to display the Secondary window.
            }
        }

        /// <summary>
        /// Uses the window's Win32 handle to find the monitor that holds the largest part of the
        /// window.
        /// </summary>
        public System.Windows.Forms.Screen GetWindowScreen(System.Windows.Window window)
        {
            return System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle);
        }

        /// <summary>
        /// Drag state. startPoint holds window coordinates from the last mouse-down or mouse-move.
        /// startDrag is armed by a press over a row and cleared once the drag starts.
        /// currentRowHandle is the row that was pressed.
        /// </summary>
        Point startPoint = new Point();
        private bool startDrag;
        private int currentRowHandle;
        private bool dragFromGrid;

        /// <summary>
        /// Only left-button presses arm a drag. The row under the pointer is recorded here so the
        /// move handler drags that row, even if the pointer has since moved onto another one.
        /// </summary>
        private void tvSecondaryReviewItems_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            startPoint = e.GetPosition(null);
            startDrag = IsTreeNodeAvailable(e);
            currentRowHandle = tvSecondaryReviewItems.GetRowHandleByMouseEventArgs(e);
        }

        private void tvSecondaryReviewItems_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point wndPosition = e.GetPosition(null);
            // The movement limit is compared against the previous move event, not the press,
            // because startPoint is reset at the end of every call. For example, going from
            // (100,50) to (102,50) is a 2-pixel move, more than 1, so the drag starts.
            if (startDrag && e.LeftButton == MouseButtonState.Pressed && IsTreeNodeAvailable(e))
                if (Math.Abs(wndPosition.X - startPoint.X) > 1 || Math.Abs(wndPosition.Y - startPoint.Y) > 1)
                {
                    // Clearing startDrag first limits each press to one drag attempt, even if the
                    // checks below fail.
                    startDrag = false;
                    dragFromGrid = true;
                    var tkoData = tvSecondaryReviewItems.GetNodeByRowHandle(currentRowHandle).Content as SecondaryTkoNodeDto;
                    if (tkoData != null && tkoData.CanAddSecondaryMeasurements)
                    {
                        // The takeoff object is looked up through the service locator's view
                        // model, not through DataContext. A null result means the item cannot be
                        // retrieved, so an error is shown and no drag begins.
                        var safeToRetrieve = ServiceLocator.Current.GetInstance<SecondaryTkoViewModel>().GetBridgeAssignmentTakeoffObject(tkoData) != null;

                        if (!safeToRetrieve)
                        {
                            ServiceLocatorHelper.Instance.MessageService.ShowError("The selected measurement is not accessible or deleted. Please refresh the list and try again.", "Error");
                            return;
                        }

                        // DoDragDrop blocks until the drop finishes. It looks up the takeoff
                        // object again to use as the drag payload.
                        DragDrop.DoDragDrop(this.tvSecondaryReviewItems, GetTkoDataFromRow(currentRowHandle), DragDropEffects.Move);
                    }
                }
            startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// True only when the row handle under the pointer maps to a row object in the grid
        /// control, so presses on headers or empty space never start a drag.
        /// </summary>
        private bool IsTreeNodeAvailable(MouseEventArgs e)
        {
            int handle = this.tvSecondaryReviewItems.GetRowHandleByMouseEventArgs(e);
            var handle2 = tvSecondaryReviewItems.CalcHitInfo(e.OriginalSource as DependencyObject);
            var rowHandle = this.tvSecondaryReviewItemListing.GetRow(handle);
            return rowHandle != null;
        }

        private object GetTkoDataFromRow(int rowHandle)
        {
            SecondaryTkoNodeDto tkoData = this.tvSecondaryReviewItems.GetNodeByRowHandle(rowHandle).Content as SecondaryTkoNodeDto;
            return ServiceLocator.Current.GetInstance<SecondaryTkoViewModel>().GetBridgeAssignmentTakeoffObject(tkoData);
        }

        /// <summary>
        /// Right always expands the focused node. Left on a collapsed node that has a parent
        /// collapses the parent; in every other case Left collapses the focused node. e.Handled is
        /// never set, so the grid's own key handling still runs.
        /// </summary>
        private void tvSecondaryReviewItemListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                TreeListView view = e.Source as TreeListView;
                if (view?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                        view.FocusedNode.IsExpanded = true;
                    else if (!view.FocusedNode.IsExpanded && view.FocusedNode.ParentNode != null)
                        view.FocusedNode.ParentNode.IsExpanded = false;
                    else
                        view.FocusedNode.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// Double clicks made with the right button or with Shift or Ctrl held are ignored. Hits
        /// outside a row cell are ignored too, unless _onImageClicked is set.
        /// </summary>
        void tvSecondaryReviewItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if(e.ChangedButton == MouseButton.Right || Keyboard.IsKeyDown(Key.LeftShift)  ||
               Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl)     ||
               Keyboard.IsKeyDown(Key.RightCtrl))
                return;

            var treeListViewHitInfo = e.HitInfo as DevExpress.Xpf.Grid.TreeList.TreeListViewHitInfo;
            if (treeListViewHitInfo == null || !treeListViewHitInfo.InRowCell)
            {
                if (!_onImageClicked)
                {
                    return;
                }
            }

            var treeListNode = tvSecondaryReviewItems.GetNodeByRowHandle(treeListViewHitInfo.RowHandle);
            if (treeListNode == null)
            {
                return;
            }

            // The node is looked up again by its content, and the check box is changed only on
            // that node.
            var currentNode = tvSecondaryReviewItems.GetNodeByContent(treeListNode.Content);
            if (currentNode == null)
            {
                return;
            }
            
            var treeNode = (SecondaryTkoNodeDto)treeListNode.Content;
            // Only a true result marks the node as checked. A false result leaves its check state
            // as it was.
            var uploadIconResult = ViewModel.AddSecondaryMeasurement(treeNode);

            if (uploadIconResult)
                currentNode.IsChecked = uploadIconResult;
        }

        /// <summary>
        /// Clears both the check boxes and the grid's row selection.
        /// </summary>
        public void ClearAllSecondaryMeasurementSelection()
        {
            tvSecondaryReviewItems.UncheckAllNodes();
            tvSecondaryReviewItemListing.SelectedItems.Clear();
        }

        /// <summary>
        /// Does nothing when no node has the given key.
        /// </summary>
        public void AddSecondaryMeasurementSelection(string keyId)
        {
            var sameItem = tvSecondaryReviewItems.GetNodeByKeyValue(keyId);
            if (sameItem == null)
                return;
            sameItem.IsChecked = true;
        }
        /// <summary>
        /// Uses the focused node rather than the mouse position. If the content is not a
        /// SecondaryTkoNodeDto, null is passed to SubmitDrillDownRequest.
        /// </summary>
        private void drillDownToTakeoffItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            var node = tvSecondaryReviewItems.FocusedNode;
            if(node != null)
            {
                SecondaryTkoNodeDto tkoItem = node.Content as SecondaryTkoNodeDto;

                SecondaryTkoViewModel viewModel = this.DataContext as SecondaryTkoViewModel;
                if(viewModel != null)
                {
                    viewModel.SubmitDrillDownRequest(tkoItem);
                }
            }
        }

        #region ContextMenu
        
        /// <summary>
        /// The menu items are removed on every opening and added back only when the mouse is over a
        /// row cell, a node has focus and the row data can be found. Otherwise the menu opens with
        /// no items.
        /// </summary>
        private void reviewNodeContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var vm = this.DataContext as SecondaryTkoViewModel;
            var source = this.tvSecondaryReviewItems.InputHitTest(Mouse.GetPosition(this.tvSecondaryReviewItems));
            TreeListViewHitInfo hitInfo = this.tvSecondaryReviewItems.CalcHitInfo(source as DependencyObject);

            var reviewNodeContextMenu = sender as DevExpress.Xpf.Bars.PopupMenu;
            reviewNodeContextMenu.ItemLinks.Clear();
            if (hitInfo != null && hitInfo.InRowCell && FocusedNode != null)
            {
                var treeListRowData = GetTreeListRowData();
                if (treeListRowData == null)
                {
                    return;
                }

                var node = (SecondaryTkoNodeDto)treeListRowData.Node.Content;
                // The link points by name to the bar item whose ItemClick handler is
                // drillDownToTakeoffItem_ItemClick.
                reviewNodeContextMenu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "drillDownToTakeoffItem", IsEnabled = true });
            }
        }

        /// <summary>
        /// First hit-tests the tree view at the mouse position to make sure the pointer is over a
        /// row cell. Then it hit-tests the grid control and walks up to the enclosing GridRow,
        /// whose DataContext is the row data. Any miss along the way returns null.
        /// </summary>
        private TreeListRowData GetTreeListRowData()
        {
            var eventPosition = Mouse.GetPosition(this.tvSecondaryReviewItemListing);

            TreeListRowData treeListRowData = null;
            var source = this.tvSecondaryReviewItems.InputHitTest(Mouse.GetPosition(this.tvSecondaryReviewItems));
            TreeListViewHitInfo hitInfo = this.tvSecondaryReviewItems.CalcHitInfo(source as DependencyObject);
            if (hitInfo != null)
            {
                if (hitInfo.InRowCell)
                {
                    var dependencyObject = this.tvSecondaryReviewItemListing.InputHitTest(eventPosition) as DependencyObject;
                    if (dependencyObject != null)
                    {
                        var gridRow = DevExpress.Xpf.Core.Native.LayoutHelper.FindParentObject<GridRow>(dependencyObject);
                        if (gridRow != null)
                        {
                            treeListRowData = gridRow.DataContext as TreeListRowData;
                        }
                    }
                }
            }
            return treeListRowData;
        }

        #endregion ContextMenu

        /// <summary>
        /// Collapses the window instead of closing it. Together with the cancelled Closing event,
        /// this keeps the same instance available for ShowWindow.
        /// </summary>
        public void HideWindow() {
            this.Visibility = Visibility.Collapsed;
        }

        public void ShowWindow()
        {
            this.Visibility = Visibility.Visible;
        }

    }
}
