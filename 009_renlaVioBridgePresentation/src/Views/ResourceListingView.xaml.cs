/*
 * Code-behind for a WPF tree-list view that lists resource records, either items or assemblies,
 * and shows only the records whose type matches the view model's manual-mode resource type. The
 * view model, taken from DataContext, loads children, sorts, filters and builds assignments, while
 * this class handles the UI side. It drags top-level records out, accepts takeoff drops onto rows,
 * and draws blue borders around Shift or Ctrl selections. For each resource type it keeps its own
 * expansion state and scroll offset, and it runs a search panel that filters nodes by description
 * or id. Shared flags such as _searchModeActive, _blockScrollPositionUpdate and _ignoreScroll tie
 * these paths together. LoadState does nothing until the grid's Loaded handler has run, and the
 * scroll interface is only found once the user control has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Presentation.Controls;
using PopupMenu = DevExpress.Xpf.Bars.PopupMenu;
using BarButtonItem = DevExpress.Xpf.Bars.BarButtonItem;

namespace renlaVio.Bridge.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IResourceListingView))]
    public partial class ResourceListingView : IResourceListingView
    {
        #region Constructors

        /// <summary>
        /// The XAML tree is built first, because every later line refers to named controls such as
        /// gvResourceItems and txtSearch.
        /// </summary>
        public ResourceListingView()
        {
            InitializeComponent();

            // This is a static setting on the grid base class, so it applies to every data control
            // in the process, not only this view.
            DevExpress.Xpf.Grid.DataControlBase.AllowInfiniteGridSize = true;

            // There are two state objects, one per resource type, and both wrap the same tree
            // view; SaveTreeState, ClearState and LoadState pick one by resource type, so
            // switching types restores each type's own expansion.
            _assemblyTreeListViewState = new TreeListViewState(gvResourceItems);
            _itemTreeListViewState = new TreeListViewState(gvResourceItems);
            _adorners = new List<AdornerContainer>();
            // The brush and the thickness below are shared by every selection border that
            // CreateAdorner draws.
            _adornerBrush = new SolidColorBrush(Color.FromRgb(0, 162, 232)); // Light blue border.
            _adornerBorderThickness = 1.5;
            // The search box handles Escape itself, so the panel closes even while the text box
            // has focus; the grid's preview key handler covers Escape elsewhere.
            txtSearch.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    CloseSearchPanel();
                }
            };
        }

        #endregion

        #region Fields

        private TreeListViewState _assemblyTreeListViewState;
        /// <summary>
        /// Set by OnSearchCompleted for the type that was just searched and cleared for the other
        /// type; LoadState re-runs the search for a type whose flag is still false while search
        /// mode is on.
        /// </summary>
        private bool _itemSearchCompleted;
        private bool _assemblySearchCompleted;
        private TreeListViewState _itemTreeListViewState;
        private readonly Brush _adornerBrush;
        private readonly double _adornerBorderThickness;
        private readonly List<AdornerContainer> _adorners;
        /// <summary>
        /// Nodes picked with Shift or Ctrl held down; borders are drawn around these nodes, and the
        /// list is emptied on a plain click release and after a drag.
        /// </summary>
        private readonly List<TreeListNode> _customSelection = new List<TreeListNode>();
        /// <summary>
        /// Recomputed on every mouse press and true only when the press landed in a row cell, so a
        /// drag that starts on headers or empty space is ignored.
        /// </summary>
        private bool _isDraggable;
        /// <summary>
        /// Set by SetTreeListMultiSelectMode; when it is Assembly, selection borders are skipped
        /// and double-click selection also depends on IsAssemblySelected.
        /// </summary>
        private ResourceType _resourceViewFilter;
        /// <summary>
        /// The node under the pointer during a drag, and below it the time it was first seen, used
        /// to expand a child node after a 1.5 second hover.
        /// </summary>
        private TreeListNode _lastDragDestination;
        private DateTime _lastDragDestinationTime;
        /// <summary>
        /// Last vertical scroll offset for each resource type, written by ScrollChanged and
        /// SaveTreeState and restored by LoadState.
        /// </summary>
        private double _itemScrollViewerVerticalOffset;
        private double _assemblyScrollViewerVerticalOffset;
        /// <summary>
        /// The adorner layer is looked up once, on the first CreateAdorner call, and kept; the
        /// canvas is dropped by DestroyAdorner so that the next draw builds a fresh one.
        /// </summary>
        private AdornerLayer _adornerLayer;
        private Canvas _canvas;
        /// <summary>
        /// True after a Ctrl selection, which draws one border per row; false after a Shift
        /// selection, which draws one outline around the whole block.
        /// </summary>
        private bool _multipleBorder;

        /// <summary>
        /// Filled when the grid loads, or lazily by the node filter if that runs first.
        /// </summary>
        private ResourceListingViewModel _viewModel;
        private bool _controlLoaded;

        /// <summary>
        /// While true, ScrollChanged does not record offsets, so scrolling caused by a state
        /// restore cannot overwrite the saved position; LoadState sets it and its queued callback
        /// clears it.
        /// </summary>
        private bool _blockScrollPositionUpdate;
        /// <summary>
        /// Found once in UserControl_Loaded; every offset read and write is skipped while it is
        /// null.
        /// </summary>
        private IScrollInfo scrollInfo;
        /// <summary>
        /// Turned on only by OnSearchCompleted and turned off by closing the panel, closing the
        /// bridge or changing the sort order; while on, the node filter applies the search text and
        /// node expansion does not ask for children.
        /// </summary>
        private bool _searchModeActive;
        /// <summary>
        /// Set when a resource is selected programmatically, so the next queued scroll restore
        /// leaves the focused node in view; the queued callback resets it.
        /// </summary>
        private bool _ignoreScroll;
        #endregion

        #region Event Handlers

        #region Drag

        /// <summary>
        /// Starts dragging the selected top level resources
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeListControlDragDropManager_StartDrag(object sender, DevExpress.Xpf.Grid.DragDrop.TreeListStartDragEventArgs e)
        {
            // The whole drag runs inside a try block so that a COMException raised during
            // DoDragDrop is swallowed instead of escaping the handler.
            try
            {
                // Collects only top-level records; this list is what drop targets read back under
                // its own type.
                var draggingList =
                    new List<ResourceItemTreeRecord>();

                var viewModel = DataContext as ResourceListingViewModel;

                //Drag only if shift key isn't pressed and its not a multiple drag
                if (_isDraggable && !Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    var isResourceItemSelected = false;
                    // With no dragging rows, the handler returns before CanDrag is touched.
                    if (e.Manager == null || e.Manager.DraggingRows == null || e.Manager.DraggingRows.Count <= 0) { return; }
                    var count = e.Manager.DraggingRows.Count;
                    // The count is read again after each step because rows are removed inside the
                    // loop. With three rows where the second is a child: at i=1 it is removed and
                    // i drops to 0, then i becomes 1 and count becomes 2, so the former third row
                    // is checked next.
                    for (int i = 0; i < count; i++, count = e.Manager.DraggingRows.Count)
                    {
                        if (e.Manager.DraggingRows[i] == null)
                        {
                            e.Manager.DraggingRows.RemoveAt(i);
                        }
                        // Container Record
                        if (((TreeListNode)e.Manager.DraggingRows[i]).Content == null)
                        {
                            return;
                        }

                        var draggedResourceItem =
                            ((TreeListNode)e.Manager.DraggingRows[i]).Content as ResourceItemTreeRecord;

                        // Child records are removed from the dragging rows, and i steps back so
                        // that the row shifted into this index is still checked.
                        if (draggedResourceItem.Level != 0)
                        {
                            e.Manager.DraggingRows.RemoveAt(i);
                            i--;
                        }
                        else
                        {
                            draggingList.Add(draggedResourceItem);
                            if (!isResourceItemSelected)
                            {
                                isResourceItemSelected = true;
                            }
                        }
                    }

                    var wholeData = new DataObject();

                    // The count left after filtering decides this; only a single remaining record
                    // also gets its resource XML as text, and if the view model cannot produce
                    // that stream, the drag is abandoned.
                    if (count == 1)
                    {
                        var rbi =
                            ((TreeListNode)e.Manager.DraggingRows[0]).Content as ResourceItemTreeRecord;
                        if (rbi != null)
                        {
                            string xml = string.Empty;
                            if (!viewModel.GetResourceStream(rbi.ResourceId, rbi.IsItem, out xml))
                            {
                                return;
                            }

                            wholeData.SetData(DataFormats.Text, xml);
                            
                        }
                    }
                 
                    // The record list is attached on every drag, keyed by its type, next to the
                    // optional text format.
                    wholeData.SetData(typeof(List<ResourceItemTreeRecord>), draggingList);

                    // WPF's DoDragDrop blocks until the drop completes or is cancelled, so the
                    // custom selection is cleared only after the drag has ended.
                    DragDrop.DoDragDrop(System.Windows.Application.Current.MainWindow, wholeData, DragDropEffects.Copy | DragDropEffects.Move);

                    ClearCustomSelection();
                }
                // Whenever the handler gets this far, the control's built-in drag is turned off;
                // any real drag has already been run through DoDragDrop above.
                e.CanDrag = false;
            }
            catch (COMException)
            {
                //Workaround to handle the COM Exception (Do NOT remove) - This exception can be a result of the MSOffice 
                // OpenOffice or some other 3rd party application. Currently, we do not know about their behavior.
            }
        }

        #endregion Drag

        /// <summary>
        /// Main Resource item lisitng expand event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvResourceItems_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            // Shows the WinForms wait cursor and pumps messages so that it appears before child
            // loading starts; the finally block restores it even on the early return.
            var cur = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            System.Windows.Forms.Application.DoEvents();

            try
            {
                // when search enabled child objects are already populated
                // since all the treenode structure is loaded at one go
                // in search enabled mode
                if (_searchModeActive)
                {
                    return;
                }
                var row = e.Node;
                ExpandChildNode(row);

            }
            finally
            {
                System.Windows.Forms.Cursor.Current = cur;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Hit-tests the point under the mouse; only a press inside a row cell allows the next drag
        /// to start.
        /// </summary>
        private void gvResourceItems_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var element = gvResourceItems.InputHitTest(Mouse.GetPosition(gvResourceItems));
            var tvHitInfo = gvResourceItems.CalcHitInfo(element as DependencyObject);
            if (tvHitInfo == null || !tvHitInfo.InRowCell)
            {
                _isDraggable = false;
                return;
            }

            _isDraggable = true;
        }

        /// <summary>
        /// A left-button release with no Shift or Ctrl held clears the multi-row selection and its
        /// borders.
        /// </summary>
        private void gvResourceItems_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
            {
                ClearCustomSelection();
            }
        }

        /// <summary>
        /// Walks the grid's visual tree and returns the first DataPresenter as the scroll
        /// interface, or null if none is found.
        /// </summary>
        private IScrollInfo GetScrollInfo()
        {
            VisualTreeEnumerator enumerator = new VisualTreeEnumerator(gvResourceListing);
            while (enumerator.MoveNext())
            {
                if (enumerator.Current is DataPresenter)
                    return enumerator.Current as IScrollInfo;
            }
            return null;
        }
        /// <summary>
        /// Double click and expand node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvResourceItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {

            //if double cliked is perfomed by right click then return from here 
            if (e.ChangedButton == MouseButton.Right || gvResourceItems.FocusedNode == null) { return; }

            // A double-click on the expand button is ignored here, since the button itself already
            // toggles the node.
            var hi = e.HitInfo as TreeListViewHitInfo;
            if (hi != null && hi.InNodeExpandButton)
            {
                return;
            }

            // The node is fetched again through the focused node's row handle; a missing node ends
            // the handler.
            TreeListNode node = gvResourceItems.GetNodeByRowHandle(gvResourceItems.FocusedNode.RowHandle);

            if (node == null) { return; }
            // to toggle current treenodes on double click
            if (node.IsExpanded)
            {
                node.IsExpanded = false;
            }
            else
            {
                node.IsExpanded = true;
            }

            // After the toggle, the record is offered to the view model; IsSelected shows whether
            // AddResource accepted it, and in assembly view it also requires IsAssemblySelected.
            var record = node.Content as ResourceItemTreeRecord;
            var viewModel = DataContext as ResourceListingViewModel;
            if (_resourceViewFilter == ResourceType.Assembly)
            {
                record.IsSelected = viewModel.AddResource(record) && viewModel.IsAssemblySelected;
            }
            else
            {
                record.IsSelected = viewModel.AddResource(record);
            }
        }

        /// <summary>
        /// Row positions change with the size, so the borders are removed and drawn again.
        /// </summary>
        private void gvResourceItems_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DestroyAdorner();
            UpdateAdorner();
        }

        #region Drop

        /// <summary>
        /// Gives focus to the main window and then to the grid when a drag enters the list.
        /// </summary>
        private void gvResourceListing_DragEnter(object sender, DragEventArgs e)
        {
            System.Windows.Application.Current.MainWindow.Focus();
            gvResourceListing.Focus();
        }

        /// <summary>
        /// Clears the drop-preview adorners and any row selection that the drag-over left behind.
        /// </summary>
        private void gvResourceListing_DragLeave(object sender, DragEventArgs e)
        {
            RemoveAdorners(gvResourceListing);
            gvResourceListing.SelectedItems.Clear();
        }

        /// <summary>
        /// For each drag-over event this finds the row under the pointer, asks the view model
        /// whether the data may drop there, and then shows a preview, expands after a hover, or
        /// auto-scrolls; in every other case the effect is set to None.
        /// </summary>
        private void gvResourceListing_DragOver(object sender, DragEventArgs e)
        {
            var currentMousePosition = e.GetPosition(gvResourceListing);

            var viewModel = DataContext as ResourceListingViewModel;

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(gvResourceListing);
            DependencyObject hitResult = gvResourceListing.InputHitTest(currentMousePosition) as DependencyObject;

            if (hitResult != null)
            {
                // Walks up from the hit element to its GridRow; resourceItem stays null when the
                // pointer is not over a row.
                var parentRow = LayoutHelper.FindParentObject<GridRow>(hitResult);
                ResourceItemTreeRecord resourceItem = null;

                if (parentRow != null && parentRow.DataContext != null)
                {
                    resourceItem = (parentRow.DataContext as TreeListRowData).Row as ResourceItemTreeRecord;
                }

                string errMessage = string.Empty;
                // A drop is allowed only over a row that the view model accepts; errMessage is
                // filled but not shown here.
                if ((parentRow != null) && viewModel.AllowTakeoffDropObject(e.Data, resourceItem, out errMessage))
                {
                    // Assign drag and drop preview message
                    var treeNode = gvResourceItems.GetNodeByContent(resourceItem);
                    // The focus follows the pointer, so the target row is highlighted.
                    if (treeNode != null)
                    {
                        gvResourceItems.FocusedNode = treeNode;
                    }
                    //only one time items can be dropped in the root node
                    if (resourceItem.Level == 0)
                    {
                        // A new preview adorner with the view model's message is added on each
                        // drag-over event; RemoveAdorners later removes every adorner of that
                        // type.
                        layer.Add(new PreviewDragAdorner(gvResourceListing, viewModel.GetResourceItemDropAreaPreviewMessage()));
                    }
                    else if (treeNode != null)
                    {
                        // Hover expansion: the first event over a node records it and the time,
                        // and later events over the same node expand it once more than 1.5 seconds
                        // have passed, for example entering at 0 s and expanding at the event
                        // after 1.5 s.
                        if (treeNode != _lastDragDestination)
                        {
                            _lastDragDestination = treeNode;
                            _lastDragDestinationTime = DateTime.Now;
                        }
                        else
                        {
                            var t = DateTime.Now.Subtract(_lastDragDestinationTime);
                            if (t.TotalSeconds > 1.5)
                            {
                                treeNode.IsExpanded = true;
                            }
                        }
                    }

                    //// Auto scroll when cursor is near the edge.
                    if (currentMousePosition.Y < 8 && gvResourceListing.View.TopRowIndex != 0)
                    {
                        // Within 8 pixels of the top or bottom edge, each drag-over event scrolls
                        // one row, and never above the first row.
                        gvResourceListing.View.TopRowIndex--;
                    }

                    if (currentMousePosition.Y > gvResourceListing.ActualHeight - 8)
                    {
                        gvResourceListing.View.TopRowIndex++;
                    }
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }

            // The event is always marked handled, so the grid's own drag-over handling does not
            // run.
            e.Handled = true;
        }

        private void gvResourceListing_Drop(object sender, DragEventArgs e)
        {
            // Preview adorners are removed first, even when the drop then does nothing.
            RemoveAdorners(gvResourceListing);

            var currentMousePosition = e.GetPosition(gvResourceListing);
            DependencyObject hitResult = gvResourceListing.InputHitTest(currentMousePosition) as DependencyObject;
            if (hitResult == null) { return; }

            var parentRow = LayoutHelper.FindParentObject<GridRow>(hitResult);
            // Null when the drop point is not inside a row.
            ResourceItemTreeRecord resourceItem = (parentRow != null) ? (parentRow?.DataContext as TreeListRowData)?.Row as ResourceItemTreeRecord : null;
            var viewModel = DataContext as ResourceListingViewModel;
            var takeoffObjects = viewModel.GetTkoFromDropObject(e.Data);
            // Data the view model cannot turn into takeoff objects ends the drop with no effect.
            if (takeoffObjects == null) { return; }

            // Any record that is not top-level takes the one-time item path; a drop with no row
            // under it also lands here, because a null level compares unequal to 0.
            if (resourceItem?.Level != 0)
            {
                // A one-time item is added only for exactly one takeoff object, with no assignment
                // in progress and the view model's approval.
                if (takeoffObjects.Count() == 1 && !_viewModel.IsAssignmentInProgress && _viewModel.CanAddOneTimeItem(resourceItem))
                {
                    _viewModel.AddOneTimeItem(resourceItem, takeoffObjects);
                }
            }
            else
            {
                // Top-level drops build an assignment request, queued at ContextIdle so that it
                // runs after this drop handler has returned.
                Dispatcher.CurrentDispatcher.InvokeAsync(() => viewModel.BuildNewAssignmentRequest(takeoffObjects, resourceItem), DispatcherPriority.ContextIdle);
            }
        }

        #endregion Drop

        /// <summary>
        /// During the scroll background update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvResourceListing_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Borders are tied to row positions, so they are redrawn on every scroll, even when
            // the offset is not recorded.
            DestroyAdorner();
            UpdateAdorner();
            //Remember the scroll position of the current resource type
            if (_blockScrollPositionUpdate)
            {
                return;
            }
            // The view model's manual-mode type picks the slot: Item offsets go to the item field
            // and any other type to the assembly field.
            if ((DataContext as ResourceListingViewModel).ResourceTypeInManualMode ==
                ResourceType.Item)
            {
                _itemScrollViewerVerticalOffset = e.VerticalOffset;
            }
            else
            {
                _assemblyScrollViewerVerticalOffset = e.VerticalOffset;
            }
        }
        /// <summary>
        /// When multiple records are selected the bounding rectangles are calculated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvResourceListing_SelectionChanged(object sender, TreeListSelectionChangedEventArgs e)
        {
            // reset FocusedResourceItemNode
            if (_viewModel != null)
            {
                // Any selection change first clears the view model's focused record;
                // UpdateCustomSelection may set it again.
                _viewModel.FocussedResourceItemNode = null;
            }
            var selectedRows = gvResourceListing.GetSelectedNodes();
            // Returns when nothing is selected, and also in assembly view, so assembly selections
            // never get custom borders.
            if (!selectedRows.Any())
            {
                return;
            }

            if (_resourceViewFilter == ResourceType.Assembly)
            {
                return;
            }
            // Shift gives one outline and Ctrl gives per-row borders, and both clear the focused
            // node; without a modifier the previous border mode is kept.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                _multipleBorder = false;
                gvResourceItems.FocusedNode = null;
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                _multipleBorder = true;
                gvResourceItems.FocusedNode = null;
            }

            // The custom selection is updated first, because the redraw below reads it.
            UpdateCustomSelection();

            DestroyAdorner();
            UpdateAdorner(true);
        }

        private void oneTimeItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sends a one-time item request over the message bus for the grid's selected record,
            // which may be null if no record is selected.
            var viewModel = DataContext as ResourceListingViewModel;
            if (viewModel != null)
            {
                var record = gvResourceListing.SelectedItem as ResourceItemTreeRecord;

                viewModel.MessageBusService.SendMessage("NewOneTimeItemRequested", new NotificationEventArgs<OneTimeItemRequest>(new OneTimeItemRequest() { ResourceItemTreeRecord = record }));
            }
        }

        #endregion

        #region Methods

        #region Adorner

        /// <summary>
        /// Draws selection borders for the given nodes in the adorner layer above the grid's scroll
        /// content, either one border per row or one outline around all rows, clipped at the bottom
        /// of the viewport.
        /// </summary>
        private void CreateAdorner(List<TreeListNode> nodes)
        {
            if (nodes == null) { return; }

            FrameworkElement parentElement = null;
            // Finds the first node whose first-column cell element exists; if none of the nodes
            // has one, nothing is drawn.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (parentElement == null)
                {
                    //get the parent element of a row and highlight only that row
                    parentElement = gvResourceItems.GetCellElementByRowHandleAndColumn(nodes[i].RowHandle,
                        gvResourceListing.Columns[0]);
                }
            }
            if (parentElement == null)
            {
                return;
            }

            // Borders are positioned relative to the scroll content presenter, and that presenter
            // is the element the adorners are attached to.
            ScrollContentPresenter scrollContent =
                gvResourceItems.ScrollContentPresenter as ScrollContentPresenter;

            if (_canvas == null)
            {
                _canvas = new Canvas() { IsHitTestVisible = true };
            }

            if (_adornerLayer == null)
            {
                _adornerLayer = AdornerLayer.GetAdornerLayer(scrollContent);
            }
            //create borders per row instead of one outer border
            if (_multipleBorder)
            {
                // Per-row mode: each row gets its own canvas, container and border, and every
                // container is tracked in _adorners for removal.
                for (int i = 0; i < nodes.Count; i++)
                {
                    var element = gvResourceItems.GetCellElementByRowHandleAndColumn(nodes[i].RowHandle,
                        gvResourceListing.Columns[0]);
                    if (element != null)
                    {
                        _canvas = new Canvas() { IsHitTestVisible = true };
                        var adorner = new AdornerContainer(scrollContent, _canvas);
                        _adorners.Add(adorner);

                        var pos = element.TranslatePoint(new Point(0, 0), scrollContent);

                        var border = new Border
                        {
                            BorderBrush = _adornerBrush,
                            BorderThickness = new Thickness(_adornerBorderThickness)
                        };

                        var row = gvResourceItems.GetRowElementByRowHandle(nodes[i].RowHandle);
                        border.Width = row.ActualWidth;
                        var height = row.ActualHeight;
                        // diff is how far the row reaches below the viewport. With pos.Y 380, a
                        // row height of 30 and a viewport of 400, diff is 10 and the border is 20
                        // tall; diff at or below 0, or larger than the row, leaves the full
                        // height.
                        var diff = (pos.Y + height) - scrollContent.ActualHeight;
                        border.Height = height - ((diff <= 0 || diff > height) ? 0 : diff);
                        // Left is pos.X minus itself, which is 0, so every border starts at the
                        // canvas's left edge while Top follows the row.
                        border.SetValue(Canvas.LeftProperty, pos.X - pos.X);
                        border.SetValue(Canvas.TopProperty, pos.Y);
                        _canvas.Children.Add(border);
                        _adornerLayer.Add(adorner);
                    }
                }
            }
            else
            {
                // Single-outline mode: the top comes from the first found cell, the height is the
                // sum of the heights of the rows that have elements, and the width is the width of
                // the last such row.
                var pos = parentElement.TranslatePoint(new Point(0, 0), scrollContent);
                var totalHeight = 0.0;
                double width = 0.0;
                for (int i = 0; i < nodes.Count; i++)
                {
                    var row = gvResourceItems.GetRowElementByRowHandle(nodes[i].RowHandle);
                    if (row != null)
                    {
                        totalHeight = totalHeight + row.ActualHeight;
                        width = row.ActualWidth;
                    }
                }

                // Uses the current canvas, which is either the one built earlier in this method or
                // one kept since the last DestroyAdorner.
                var totalPropertyAdorner = new AdornerContainer(scrollContent, _canvas);
                _adorners.Add(totalPropertyAdorner);

                var singleBorder = default(Border);

                // singleBorder starts as null, so a new border is created on every call.
                if (singleBorder == null)
                {
                    singleBorder = new Border
                    {
                        BorderBrush = _adornerBrush
                    };
                }

                singleBorder.Width = width;

                // Same clipping as per row; then each side's line is dropped where the outline is
                // cut off: no left line when pos.X is 0 or less, no top line when the outline
                // starts at or above the viewport top, for example pos.Y −5, and no bottom line
                // when diff is above 0.
                var diff = (pos.Y + totalHeight) - scrollContent.ActualHeight;
                singleBorder.Height = totalHeight - ((diff <= 0 || diff > totalHeight) ? 0 : diff);
                singleBorder.BorderThickness = new Thickness(pos.X <= 0 ? 0 : _adornerBorderThickness,
                    pos.Y <= 0 ? 0 : _adornerBorderThickness, _adornerBorderThickness, diff > 0 ? 0 : _adornerBorderThickness);
                singleBorder.SetValue(Canvas.LeftProperty, pos.X - pos.X);
                singleBorder.SetValue(Canvas.TopProperty, pos.Y);
                _canvas.Children.Add(singleBorder);
                _adornerLayer.Add(totalPropertyAdorner);
            }
        }
        //Destroys the adornment layer
        private void DestroyAdorner()
        {
            // Does nothing until CreateAdorner has cached the layer; otherwise it removes every
            // tracked container and drops the canvas so that the next draw starts fresh.
            if (_adornerLayer != null && _adorners != null)
            {
                foreach (var container in _adorners)
                {
                    _adornerLayer.Remove(container);
                }
                _adorners.Clear();
                _canvas = null;
            }
        }
        //Get the record at the clicked node and populate the record's children
        private void ExpandChildNode(TreeListNode node)
        {
            // Asks the view model to populate the children of the expanded record; nodes without a
            // record, or a missing view model, are skipped.
            var record = node.Content as ResourceItemTreeRecord;
            if (record != null)
            {
                var viewModel = DataContext as ResourceListingViewModel;
                if (viewModel != null)
                {
                    viewModel.PopulateChildren(record, false);
                }
            }
        }
        //Removes the visual feedback displayed while dragging
        private void RemoveAdorners(TreeListControl treeListControl)
        {
            // Removes only the PreviewDragAdorner instances on the control, leaves selection
            // borders in place, and resets the background to white.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(treeListControl);

            if (layer == null) { return; }
            var adorners = layer.GetAdorners(treeListControl);

            if (adorners == null) { return; }



            var previewDroppedAdorners = adorners.OfType<PreviewDragAdorner>();
            treeListControl.Background = new SolidColorBrush(Colors.White);
            foreach (var adorner in previewDroppedAdorners)
            {
                layer.Remove(adorner);
            }
        }

        /// <summary>
        /// Checks to Update Adorner
        /// </summary>
        private void UpdateAdorner(bool checkShiftKey = false)
        {
            // Redraws from the custom selection; when that list is empty, CreateAdorner finds no
            // cell and draws nothing.
            CreateAdorner(_customSelection);
        }

        #endregion

        #region Custom selection

        #region Custom Methods
        /// <summary>
        /// Updates the custom selection
        /// </summary>
        private void UpdateCustomSelection()
        {
            // Without Shift or Ctrl, the custom selection is left alone and, when exactly one node
            // is selected, its record becomes the view model's focused record; with a modifier,
            // the custom selection is replaced by the selected nodes.
            var selectedNodes = gvResourceListing.GetSelectedNodes();

            if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) &&
                !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (_viewModel != null)
                {
                    if (selectedNodes != null && selectedNodes.Count() == 1)
                    {
                        _viewModel.FocussedResourceItemNode = selectedNodes[0].Content as ResourceItemTreeRecord;
                    }
                }
            }
            else
            {
                if (_customSelection != null)
                {
                    _customSelection.Clear();
                }

                _customSelection.AddRange(selectedNodes);
            }
        }


        private void treeHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The grid follows the host's height minus 10, for example 310 gives 300; a host
            // height of 10 or less is ignored and the grid keeps its last height.
            var newHeight = e.NewSize.Height - 10;
            //height get to -ve when no items present in resource listing treelist view
            if (newHeight <= 0) return;
                     
            gvResourceListing.Height = newHeight;
        }
        /// <summary>
        /// Clears the custom selection
        /// </summary>
        public void ClearCustomSelection(bool isRefreshRequired = false)
        {
            // Remembers the node with the lowest row handle before clearing, then redraws, which
            // removes the borders. With a refresh, focus moves to that node, or else to the
            // selected item's node if nothing is focused, and RefreshData runs the node filter
            // again.
            var firstCustomSelectedNode = default(TreeListNode);

            if (_customSelection != null)
            {
                firstCustomSelectedNode = _customSelection.OrderBy(node => node.RowHandle).FirstOrDefault();
                _customSelection.Clear();
            }

            DestroyAdorner();
            UpdateAdorner();

            if (isRefreshRequired)
            {
                if (firstCustomSelectedNode != null)
                {
                    gvResourceItems.FocusedNode = firstCustomSelectedNode;
                }
                else if (gvResourceListing.SelectedItem != null && gvResourceItems.FocusedNode == null)
                {
                    gvResourceItems.FocusedNode = gvResourceItems.GetNodeByContent(gvResourceListing.SelectedItem);
                }
                gvResourceListing.RefreshData();
            }
        }

        public void SetTreeListMultiSelectMode(ResourceType resourceViewFilter)
        {
            _resourceViewFilter = resourceViewFilter;

            // Item view allows multi-row selection; every other type turns multi-selection off.
            gvResourceItems.MultiSelectMode = resourceViewFilter == ResourceType.Item ?
                                                    TableViewSelectMode.Row :
                                                    TableViewSelectMode.None;
        }
        #endregion Custom Methods

        #endregion Custom selection

        #region Filter

        /// <summary>
        /// Hides every record of the other resource type. With search on and text present, assembly
        /// view shows only matching top-level records, while item view shows matching leaves and
        /// any node with a matching descendant and expands its ancestors; a parent that matches but
        /// has no matching descendant is hidden. When search is off, Handled stays false for
        /// records of the right type.
        /// </summary>
        private void gvResourceItems_CustomNodeFilter(object sender, TreeListNodeFilterEventArgs e)
        {
            if (_viewModel == null)
            {
                _viewModel = DataContext as ResourceListingViewModel;
            }
            var record = e.Node.Content as ResourceItemTreeRecord;
            if (record.ResourceType != _viewModel.ResourceTypeInManualMode)
            {
                e.Visible = false;
                e.Handled = true; return;
            }
            if (_searchModeActive && !string.IsNullOrEmpty(txtSearch.Text))
            {
                if (_viewModel.ResourceTypeInManualMode == ResourceType.Assembly)
                {
                    // node filter condition changed to show only top nodes in case of assembly filter
                    if (record.Level == 0 && IsNodeVisible(e.Node))
                    {
                        e.Visible = true;
                    }
                    else
                    {
                        e.Visible = false;
                    }
                }
                else
                {
                    // show the nodes that meets the search criteria and
                    // all its child nodes
                    if ((IsNodeVisible(e.Node) && (e.Node.Nodes == null || !e.Node.Nodes.Any())) ||
                        (IsChildNodeVisible(e.Node)))
                    {
                        MakeNodeVisible(e.Node);
                        e.Visible = true;
                    }
                    else
                    {
                        e.Visible = false;
                    }
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Depth-first search of the descendants that stops at the first match.
        /// </summary>
        public bool IsChildNodeVisible(TreeListNode node)
        {
            foreach (TreeListNode childNode in node.Nodes)
            {
                if (IsNodeVisible(childNode))
                {
                    return true;
                }
                if (IsChildNodeVisible(childNode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true for every node while search is off or the text is empty; otherwise dummy
        /// records never match and others match on a case-insensitive substring of Description or
        /// ResourceId, so "lab" matches "Slab".
        /// </summary>
        public bool IsNodeVisible(TreeListNode node)
        {
            if (!_searchModeActive || string.IsNullOrEmpty(txtSearch.Text))
            {
                return true;
            }
            var record = node.Content as ResourceItemTreeRecord;

            if (record != null && record.IsDummy == false)
            {
                if (record.Description.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0
                    || record.ResourceId.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Expands every ancestor up to the root, but not the node itself.
        /// </summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node.ParentNode == null) return;
            node.ParentNode.IsExpanded = true;
            MakeNodeVisible(node.ParentNode);
        }
        #endregion Filter

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The scroll interface can only be found once the visual tree exists, so it is looked
            // up at load.
            scrollInfo = GetScrollInfo();
        }
        /// <summary>
        /// Replaces both state objects, which throws away saved expansion, zeroes both offsets,
        /// hides and empties the search panel, clears all search flags and shows the listing again.
        /// </summary>
        public void OnBridgeClosed()
        {
            _assemblyTreeListViewState = new TreeListViewState(gvResourceItems);
            _assemblyScrollViewerVerticalOffset = 0;
            _itemScrollViewerVerticalOffset = 0;
            _itemTreeListViewState = new TreeListViewState(gvResourceItems);
            this.searchPanel.Visibility = Visibility.Collapsed;
            _searchModeActive = false;
            _assemblySearchCompleted = false;
            _itemSearchCompleted = false;
            // Without braces, only the next statement depends on this check.
            if (_viewModel != null && _viewModel.SearchViewModel != null)

                _viewModel.SearchViewModel.IsValidationEnabled = false;
            txtSearch.Text = null;

            if (_viewModel != null)
            {
                _viewModel.IsResourceListingVisible = true;
            }
        }

        /// <summary>
        /// Save the state of tree for the current resource type upon resource filtering 
        /// or scroll position change
        /// </summary>
        /// <param name="resourceType">The resource type of the current data</param>
        public void SaveTreeState(ResourceType resourceType)
        {
            // Stores the tree's expansion and the current scroll offset in the slot for the given
            // type; anything other than Assembly goes to the item slot.
            if (resourceType == ResourceType.Assembly)
            {
                _assemblyTreeListViewState.SaveState();
                if (scrollInfo != null)
                {
                    _assemblyScrollViewerVerticalOffset = scrollInfo.VerticalOffset;
                }
            }
            else
            {
                _itemTreeListViewState.SaveState();
                if(scrollInfo!=null)
                   _itemScrollViewerVerticalOffset = scrollInfo.VerticalOffset;
            }
        }
           
        /// <summary>
        /// Erases all saved nodes states of the resource type passed in the params.
        /// </summary>
        /// <param name="resourceType"></param>
        public void ClearState(ResourceType resourceType)
        {
            // Clears only the chosen type's saved expansion; the saved scroll offsets are left as
            // they are.
            if (resourceType == ResourceType.Assembly)
            {
                _assemblyTreeListViewState.Clear();
            }
            else
            {
                _itemTreeListViewState.Clear();
            }
        }

        /// <summary>
        /// Loads the saved state of the tree in the control corresponding to the resource type being filtered.
        /// </summary>
        /// <param name="resourceType"></param>
        public async Task LoadState(ResourceType resourceType)
        {
            // Does nothing until the grid has loaded. It restores the type's expansion and blocks
            // offset recording, then either runs the search again, when search mode is on and this
            // type has not been searched yet, or queues the scroll restore.
            if (!_controlLoaded)
            {
                return;
            }

            if (resourceType == ResourceType.Assembly)
            {
                _assemblyTreeListViewState.LoadState();

                //to prevent updation of assembly scroll positions when it loads up after item scroll param has been saved
                _blockScrollPositionUpdate = true;

                if (_searchModeActive && !_assemblySearchCompleted)
                {
                    await Search();
                }
                else
                {
                    // loading assembly scrollViewer with a wait to ensure that assembly scrollviewer has loaded
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        if (scrollInfo != null && !_ignoreScroll)
                        {
                            scrollInfo.SetVerticalOffset(_assemblyScrollViewerVerticalOffset);
                        }
                        _blockScrollPositionUpdate = false;
                        _ignoreScroll = false;
                    }), DispatcherPriority.ApplicationIdle);
                }
            }
            else
            {
                _itemTreeListViewState.LoadState();

                //to prevent updation of item scroll positions when it loads up after assembly scroll param has been saved
                _blockScrollPositionUpdate = true;

                if (_searchModeActive && !_itemSearchCompleted)
                {
                    await Search();
                }
                else
                {
                    // loading item scrollViewer with a wait to ensure that item scrollviewer has loaded
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        if (scrollInfo != null && !_ignoreScroll)
                        {
                            scrollInfo?.SetVerticalOffset(_itemScrollViewerVerticalOffset);
                        }
                        _blockScrollPositionUpdate = false;
                        _ignoreScroll = false;
                    }), DispatcherPriority.ApplicationIdle);
                }
            }
        }

        private async void gvResourceListing_Loaded(object sender, RoutedEventArgs e)
        {
            // Marks the control as loaded, which LoadState checks, and keeps the view model before
            // awaiting its load work.
            _controlLoaded = true;
            _viewModel = DataContext as ResourceListingViewModel;
            await _viewModel.OnLoaded();
        }

        /// <summary>
        /// Exposes whether the grid's Loaded handler has run.
        /// </summary>
        public bool TreeControlLoaded
        {
            get
            {
                return _controlLoaded;
            }
        }

        #region Search
        private void GvResourceListing_OnPreviewKeyDown(object sender, KeyEventArgs e) {
            // Ctrl+F opens the search panel, and only with the left Ctrl key. Enter filters only
            // while the panel is visible and has text. Right expands the focused node; Left
            // collapses it if it is expanded or is a root, and otherwise collapses its parent, so
            // a collapsed child collapses its parent.
            if (e.Key == Key.F && e.KeyboardDevice.IsKeyDown(Key.LeftCtrl))
            {
                OpenSearchPanel();
            }
            else if (e.Key == Key.Escape)
            {
                CloseSearchPanel();
            }
            else if (e.Key == Key.Return)
            {
                if (this.searchPanel.Visibility == Visibility.Visible)
                {
                    if (!string.IsNullOrEmpty(txtSearch.Text))
                    {
                        FilterResourceListing(txtSearch.Text);
                    }
                }
            }
            else if (e.Key == Key.Left || e.Key == Key.Right)
            {
                var treeView = e.Source as TreeListView;
                if (treeView?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                    {
                        treeView.FocusedNode.IsExpanded = true;
                    }
                    else
                    {
                        if (treeView.FocusedNode.IsExpanded || treeView.FocusedNode.ParentNode == null)
                        {
                            treeView.FocusedNode.IsExpanded = false;
                        }
                        else
                        {
                            treeView.FocusedNode.ParentNode.IsExpanded = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// If the panel is already open, it only takes focus again and keeps the text; otherwise it
        /// opens with an empty box.
        /// </summary>
        public void OpenSearchPanel()
        {
            if (this.searchPanel.Visibility == Visibility.Visible)
            {
                this.txtSearch.Focus();
                return;
            }
            this.searchPanel.Visibility = Visibility.Visible;
            this.txtSearch.Text = null;
            this.txtSearch.Focus();
        }

        private void btnCloseSearchPanel_OnClick(object sender, RoutedEventArgs e)
        {
            CloseSearchPanel();
        }

        private void CloseSearchPanel()
        {
            // The focused row handle is saved before the refresh, with -1 meaning none, so that
            // the same row can be scrolled back into view.
            var focussedRowHandle = -1;
            if (gvResourceItems.FocusedNode != null)
            {
                focussedRowHandle = gvResourceItems.FocusedNode.RowHandle;
            }
            this.searchPanel.Visibility = Visibility.Collapsed;
            _searchModeActive = false;
            this.txtSearch.Text = null;
            // With search mode off, RefreshData runs the node filter again and all nodes of the
            // current type come back.
            gvResourceListing.RefreshData();

            gvResourceListing.Focus();

            // Both completion flags are cleared, so a later LoadState does not search again.
            _assemblySearchCompleted = false;
            _itemSearchCompleted = false;

            if (focussedRowHandle != -1)
            {
                gvResourceItems.ScrollIntoView(focussedRowHandle);
            }

            this.txtNoRecordsFound.Visibility = Visibility.Collapsed;

            _viewModel.OnCloseSearchPanel();
        }
        
        /// <summary>
        /// Clicks are ignored while the view model is busy.
        /// </summary>
        private async void btnSearch_OnClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel.IsBusy)
                return;
            await Search();

        }
        /// <summary>
        /// search results
        /// </summary>
        /// <returns></returns>
        private async Task Search()
        {
            if (this.searchPanel.Visibility == Visibility.Visible)
            {
                FilterResourceListing(txtSearch.Text);
            }
        }

        private async Task FilterResourceListing(string searchText)
        {
            await _viewModel.FilterResource(searchText);
        }

        /// <summary>
        /// Turns search mode on and marks only the current type as searched, so that switching
        /// types makes LoadState run the search for the other type. After the refresh, zero visible
        /// rows shows the no-records text and tells the view model the listing is hidden.
        /// </summary>
        public void OnSearchCompleted()
        {
            _searchModeActive = true;
            if (_viewModel.ResourceTypeInManualMode == ResourceType.Assembly)
            {
                _assemblySearchCompleted = true;
                _itemSearchCompleted = false;
            }
            else
            {
                _itemSearchCompleted = true;
                _assemblySearchCompleted = false;
            }

            gvResourceListing.RefreshData();

            if (gvResourceListing.VisibleRowCount == 0)
            {
                this.txtNoRecordsFound.Visibility = Visibility.Visible;
                _viewModel.IsResourceListingVisible = false;
            }
            else
            {
                this.txtNoRecordsFound.Visibility = Visibility.Collapsed;
                _viewModel.IsResourceListingVisible = true;
            }
        }

        /// <summary>
        /// Only the Enter key release searches, and not while the view model is busy.
        /// </summary>
        private async void txtSearch_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            if (_viewModel.IsBusy)
                return;
            await Search();

        }

        /// <summary>
        /// Runs synchronously on the UI dispatcher at Render priority, so it can be called from any
        /// thread, and the caller waits until the button is disabled.
        /// </summary>
        public void DisableSearch()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() =>
            {
                this.btnSearch.IsEnabled = false;
            }));
        }

        /// <summary>
        /// Same dispatch as DisableSearch, enabling the button again.
        /// </summary>
        public void EnableSearch()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() =>
            {
                this.btnSearch.IsEnabled = true;
            }));
        }

        #endregion

        #region Context Menu
        /// <summary>
        /// The menu is rebuilt on every opening; while the view model is busy it returns before
        /// clearing, so the previous items stay.
        /// </summary>
        private void resourceItemNodeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            var viewmodel = DataContext as ResourceListingViewModel;
            if (viewmodel.IsBusy)
            {
                return;
            }
            var element = gvResourceItems.InputHitTest(Mouse.GetPosition(gvResourceItems));

            var tvHitInfo = gvResourceItems.CalcHitInfo(element as DependencyObject);

            var contextMenu = sender as PopupMenu;

            contextMenu?.Items.Clear();
            contextMenu?.ItemLinks.Clear();
            // The sort submenu is added only when no assignment is in progress and sort options
            // exist; it checks the option that matches the current order, ignoring case, and names
            // the items btn1, btn2 and so on.
            if (!viewmodel.IsAssignmentInProgress)
            {
                //add the sort submenu
                BarSubItem sortMenu = new BarSubItem()
                {
                    Content = "Sort item list by",
                    BarItemName = "sortResource"
                };
                var sortOptions = _viewModel.GetResourceSortOptions();
                if (sortOptions.Any())
                {

                    var sortingOrder = viewmodel.GetCurrentSortOrder();
                    var counter = 0;
                    foreach (var sortOption in sortOptions)
                    {
                        counter++;
                        bool check = (!string.IsNullOrEmpty(sortingOrder)) && sortingOrder.Equals(sortOption, StringComparison.CurrentCultureIgnoreCase);
                        var checkItem = new BarCheckItem { IsChecked = check, Name = string.Format("btn{0}", counter), Content = sortOption };
                        checkItem.CheckedChanged += sort_CheckedChanged;
                        sortMenu.ItemLinks.Add(checkItem.CreateLink());
                    }
                    contextMenu.Items.Add(sortMenu);
                }
            }
            // Search
            contextMenu?.ItemLinks.Add(new BarButtonItemLink() { BarItemName = "searchResource" });

            contextMenu?.ItemLinks.Add(new BarItemLinkSeparator());

            // The one-time item entry needs the pointer over a row cell, a focused top-level item
            // record and exactly one selected item.
            if (tvHitInfo != null && tvHitInfo.InRowCell)
            {
                var node = gvResourceItems.FocusedNode;
                if (node != null && !(node.Content == null))
                {
                    var record = node.Content as ResourceItemTreeRecord;
                    if (record.IsItem)
                    {
                        // AddOneTimeItem
                        if (gvResourceListing.SelectedItems != null && gvResourceListing.SelectedItems.Count == 1 && record.Level == 0)
                        {
                            contextMenu?.ItemLinks.Add(new BarButtonItemLink() { BarItemName = "oneTimeItem" });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only a newly checked option acts; an order the view model reports as unchanged is
        /// ignored, and otherwise search mode ends and resources are shown in the new order.
        /// </summary>
        private void sort_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            var barItem = e.Item as BarCheckItem;
            if (!barItem.IsChecked.Value)
            {
                return;
            }
            if (!_viewModel.SortOrderModified(barItem.Content.ToString()))
            {
                return;
            }
            _searchModeActive = false;
            _viewModel.DisplayResources(barItem.Content.ToString());
        }

        private void searchResource_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenSearchPanel();
        }

        private void gvResourceItems_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Adds a Search button to the grid's own menu customizations.
            var items = e.Customizations;
            items.Add(new BarButtonItem { Content = "Search" });
        }
        #endregion Context Menu
        #endregion Methods

        #region Public Methods
        /// <summary>
        /// Finds the top-level node whose formatted string equals FormattedFieldString2. When
        /// FormattedFieldString1 is empty, the id is looked for directly below that node; otherwise
        /// the second-level node that matches FormattedFieldString1 is expanded and the id is
        /// looked for below it. For example, with "A", "B" and id "X", it expands A, then B, and
        /// selects X.
        /// </summary>
        public void SelectItemResource(EstResourceItem data)
        {
            foreach (var node in gvResourceItems.Nodes)
            {

                var rec = node.Content as Core.Model.ResourceItemTreeRecord;
                if (rec.FormattedFieldString == data.FormattedFieldString2)
                {
                    node.IsExpanded = true;
                    if (string.IsNullOrEmpty(data.FormattedFieldString1))
                    {
                        foreach (var child in node.Nodes)
                        {
                            var childRec = child.Content as ResourceItemTreeRecord;
                            if (childRec.ResourceId == data.Id)
                            {
                                childRec.IsSelected = true;
                                gvResourceItems.FocusedNode = child;
                                // Stops the next queued scroll restore from moving the newly
                                // focused node out of view.
                                _ignoreScroll = true;
                                return;
                            }
                        }
                        // The search ends at the first matching group, even when no child has the
                        // id.
                        return;
                    }
                    foreach (var chNode2 in node.Nodes)
                    {
                        var rec2 = chNode2.Content as ResourceItemTreeRecord;
                        if (rec2.FormattedFieldString == data.FormattedFieldString1)
                        {
                            chNode2.IsExpanded = true;
                            foreach (var chNode3 in chNode2.Nodes)
                            {
                                var rec3 = chNode3.Content as ResourceItemTreeRecord;
                                if (rec3.ResourceId == data.Id)
                                {
                                    rec3.IsSelected = true;
                                    gvResourceItems.FocusedNode = chNode3;
                                    _ignoreScroll = true;
                                    return;
                                }
                            }
                            return;
                        }
                    }

                    return;
                }
            }
        }
        /// <summary>
        /// Same approach with one level: the top-level node matching FormattedFieldString1 is
        /// expanded and the child with the id is selected and focused; the search ends at the first
        /// matching group.
        /// </summary>
        public void SelectAssemblyResource(EstResourceAssembly data)
        {
            foreach (var node in gvResourceItems.Nodes)
            {

                var rec = node.Content as ResourceItemTreeRecord;
                if (rec.FormattedFieldString == data.FormattedFieldString1)
                {
                    node.IsExpanded = true;
                    foreach (var child in node.Nodes)
                    {
                        var childRec = child.Content as ResourceItemTreeRecord;
                        if (childRec.ResourceId == data.Id)
                        {
                            childRec.IsSelected = true;
                            gvResourceItems.FocusedNode = child;
                            _ignoreScroll = true;
                            return;
                        }
                    }
                    return;
                }
            }
        }
        #endregion


    }
}
