/*
 * Drives a DevExpress tree list of review items and turns its clicks, double-clicks, drags and
 * context-menu choices into calls on ReviewItemListingViewModel. It keeps its own selection list,
 * _customSelection, next to the grid's selection and outlines the selected rows with borders
 * placed in the scroll presenter's adorner layer. Tree levels are measured from an offset that
 * becomes 1 when user-id nodes add an extra top level, so roots sit at level 0 or 1 and their
 * children one level below. A grid selection change flows through
 * UpdateCustomSelectionOnNodeSelectionChanged into _customSelection, and then DestroyAdorner
 * followed by UpdateAdorner redraws the borders. Public methods let the view model check, focus
 * and expand nodes, and save and restore the focused position around tree rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Infrastructure;
using CommonServiceLocator;
using System.Windows.Input;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ReviewItemListingView.xaml
    /// </summary>
    [Export(typeof(IReviewItemListingView))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class ReviewItemListingView : UserControl, IReviewItemListingView
    {
        /// <summary>
        /// Stroke and thickness shared by every selection border that CreateAdorner builds.
        /// </summary>
        private readonly Brush _adornerBrush;
        private readonly double _adornerBorderThickness;
        /// <summary>
        /// Every AdornerContainer added to the adorner layer, kept so DestroyAdorner can remove
        /// them all before the next redraw.
        /// </summary>
        private readonly List<AdornerContainer> _adorners;
        /// <summary>
        /// Set when a row image receives a mouse press, which lets a double-click outside a row
        /// cell still load the row; the next single click on a cell resets it.
        /// </summary>
        private bool _onImageClicked = false;
        /// <summary>
        /// Nodes gathered for a drag or transfer; SetFocusForSelectedNodes checks them later, once
        /// the view model reports which items were invalid.
        /// </summary>
        private List<DevExpress.Xpf.Grid.TreeListNode> _dropNodes = new List<TreeListNode>();
        /// <summary>
        /// Drags are refused until a single click on a row cell sets this in
        /// UpdateReviewItemTreeNodeStyle.
        /// </summary>
        private bool _isDraggable = false;
        /// <summary>
        /// Resolved once from the scroll presenter and then reused, whereas DestroyAdorner drops
        /// the canvas so it is rebuilt.
        /// </summary>
        private AdornerLayer _adornerLayer;
        private Canvas _canvas;
        /// <summary>
        /// True after a Ctrl selection; CreateAdorner then draws one border per row instead of a
        /// single border around the whole block.
        /// </summary>
        private bool _multipleBorder;
        /// <summary>
        /// The view's own selection, kept apart from the grid's SelectedItems; the adorners,
        /// GetSelectedTreeNodes and GetSelectedChildTreeNodes all read this list.
        /// </summary>
        private List<TreeListNode> _customSelection = new List<TreeListNode>();
        /// <summary>
        /// Nodes marked checked by focus operations; ClearFocusedNodes unchecks and empties them.
        /// </summary>
        private readonly List<TreeListNode> _selectedNodeCollection = new List<TreeListNode>();
        /// <summary>
        /// True only while RowDoubleClick runs, so SetFocusForSelectedNode leaves FocusedNode where
        /// the double-click put it.
        /// </summary>
        private bool _loadSelectedNodesOnDoubleClick = false;
        /// <summary>
        /// Anchor node, captured when the selection changes with neither Shift nor Ctrl held;
        /// UpdateCustomSelection uses it to decide between replacing and toggling the selection.
        /// </summary>
        private TreeListNode _initialSelectedNode = null;
        private bool _isDefaultNodeSelected = false;
        private bool _isNoNodesSelected = false;
        private bool _isSelectAll;
        /// <summary>
        /// Set around the child branch of a drag so that UpdateCustomSelection keeps
        /// _customSelection if the grid reports an empty selection while SelectedReviewItem is
        /// being assigned.
        /// </summary>
        private bool _isDragInProgress = false;
        /// <summary>
        /// Position saved by GetCurrentFocussedNode and read by SetFocusOnAdjacentNode: the focused
        /// root's index among roots, the root's Key, and the child index, with -1 meaning no child.
        /// </summary>
        private int _parentRowId = 0;
        private String _parentRowKey = String.Empty;
        private int _childRowId = -1;
        /// <summary>
        /// Raised while this class edits SelectedItems itself, so
        /// tvReviewItemListing_SelectionChanged does not re-enter the custom-selection logic.
        /// </summary>
        private bool _suppressTreeSelectionEvent = false;
        /// <summary>
        /// Wrapped loader that tvReviewItems_FocusedRowChanged invokes instead of notifying the
        /// view model directly.
        /// </summary>
        private Action _loadSecondaryMeasurementAction;

        /// <summary>
        /// Builds the border style and wraps the local loadMeasurement with Debounce(250). The
        /// local function reads FocusedNode at the moment it executes, not when the focus event
        /// fired, so it reports whichever node is focused at that time.
        /// </summary>
        public ReviewItemListingView()
        {
            InitializeComponent();

            // CheckBarItemNames is static, so this setting applies to every bar manager in the
            // process and not only to this view's menus.
            BarManager.CheckBarItemNames = false;
            _adorners = new List<AdornerContainer>();

            _adornerBrush = new SolidColorBrush(Color.FromRgb(0x00, 0xA2, 0xE8));
            _adornerBorderThickness = 1.5d;


            _isSelectAll = false;
            _isDefaultNodeSelected = true;

            this._loadSecondaryMeasurementAction = new Action(loadMeasurement).Debounce(250);

            void loadMeasurement() {
                // Nothing focused means nothing to report; a focused node whose Content is not a
                // ReviewItemNodeDto is also skipped below.
                if (Equals(this.FocusedNode, null) == true) return;
                var focusedReviewItem = this.FocusedNode.Content as ReviewItemNodeDto;
                var reviewItemViewModel = this.DataContext as ReviewItemListingViewModel;
                if (focusedReviewItem != null) {
                    reviewItemViewModel.OnReviewItemNodeSelectionChanged(focusedReviewItem);
                }
            }

        }

        /// <summary>
        /// Handled in the preview stage so the arrow keys drive expansion: Right expands the
        /// focused node, and Left collapses it. Left on a child that is already collapsed collapses
        /// the child's parent instead and leaves focus on the child.
        /// </summary>
        private void tvReviewItemListing_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
                {
                TreeListView ExpanderKeyDown = e.Source as TreeListView;
                if (ExpanderKeyDown?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                        ExpanderKeyDown.FocusedNode.IsExpanded = true;
                    else
                    {
                        // Example: focus is on a collapsed child of root R, so Left sets
                        // R.IsExpanded to false. A collapsed root has no parent, so Left only
                        // keeps it collapsed.
                        if (!ExpanderKeyDown.FocusedNode.IsExpanded && ExpanderKeyDown.FocusedNode.ParentNode != null)
                        {
                            TreeListNode parent = ExpanderKeyDown.FocusedNode.ParentNode;
                            parent.IsExpanded = false;
                        }
                        else
                            ExpanderKeyDown.FocusedNode.IsExpanded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only raises a flag; tvReviewItems_RowDoubleClick reads it to accept a double-click whose
        /// hit info is not in a row cell.
        /// </summary>
        private void reviewItemNodeImage_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _onImageClicked = true;
        }   

        /// <summary>
        /// Decides whether a drag may start and fills DraggingRows. The list holds the view model's
        /// SelectedReviewItemHierarchy value first and then the review item DTOs being dragged, and
        /// the same nodes are stored in _dropNodes for checking afterwards. The view model comes
        /// from the service locator, not from DataContext.
        /// </summary>
        private void reviewItemNode_StartDrag(object sender, TreeListStartDragEventArgs e)
        {
            if (!_isDraggable)
            {
                e.CanDrag = false;
                return;
            }
            _dropNodes.Clear();
            ReviewItemListingViewModel viewModel = ServiceLocator.Current.GetInstance<ReviewItemListingViewModel>();
            if (viewModel != null && viewModel.IsAssignmentInProgress)
            {
                e.CanDrag = false;
                return;
            }
            // With no DraggingRows list there is nothing to fill, and CanDrag is left unchanged.
            if (e.Manager.DraggingRows == null)
            {
                return;
            }
            // The hierarchy value goes in first, so a receiver finds it at index 0, ahead of the
            // dragged items.
            e.Manager.DraggingRows.Clear();
            e.Manager.DraggingRows.Add(viewModel.SelectedReviewItemHierarchy);

            if (e.HitInfo != null && e.HitInfo.InRowCell)
            {
                if (FocusedNode == null)
                {
                    e.CanDrag = false;
                    return;
                }
                
                var draggedNode = FocusedNode;
                viewModel.SaveExpandedNodeCollectionView();

                // Shifts the level tests by one when user-id nodes form an extra top level; with
                // that view on, roots are at level 1 and their children at level 2.
                int levelAdjustValue = 0;
                if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
                {
                    levelAdjustValue = 1;
                }

                // Dragging a root carries only the selected children whose ParentId equals the
                // root's Id. The drag is cancelled when none of them qualify or when no child is
                // selected.
                if (draggedNode.Level == 0 + levelAdjustValue)
                {
                    if (GetSelectedChildTreeNodes().Any() && !viewModel.IsAssignmentInProgress)
                    {
                        GetSelectedChildTreeNodes().ForEach(node =>
                        {
                            if (((ReviewItemNodeDto)node.Content).ParentId == ((ReviewItemNodeDto)draggedNode.Content).Id)
                            {
                                _dropNodes.Add(node);
                                e.Manager.DraggingRows.Add(node.Content as ReviewItemNodeDto);
                            }
                        });
                        if (!_dropNodes.Any())
                        {
                            e.CanDrag = false;
                        }
                    }
                    else
                    {
                        e.CanDrag = false;
                    }
                }
                else if (draggedNode.Level == 1 + levelAdjustValue)
                {
                    // The dragged child is always included. If it belongs to the current child
                    // selection, the whole selection replaces the list; otherwise it becomes the
                    // view model's SelectedReviewItem and is recorded in _selectedNodeCollection.
                    ReviewItemNodeDto selectedReviewItem = draggedNode.Content as ReviewItemNodeDto;
                    e.Manager.DraggingRows.Add(selectedReviewItem);
                    _dropNodes.Add(draggedNode);
                    // Guards UpdateCustomSelection while SelectedReviewItem is assigned below,
                    // because that assignment may change the grid selection; the flag is cleared
                    // when this branch ends.
                    _isDragInProgress = true;
                    if (GetSelectedChildTreeNodes().Any() && !viewModel.IsAssignmentInProgress)
                    {

                        if (GetSelectedChildTreeNodes().Any(node => node == draggedNode))
                        {
                            // The dragged node is already part of the selection, so the list is
                            // rebuilt from the hierarchy value and the selected children rather
                            // than extended.
                            e.Manager.DraggingRows.Clear();
                            e.Manager.DraggingRows.Add(viewModel.SelectedReviewItemHierarchy);
                            GetSelectedChildTreeNodes().ForEach(node =>
                            {
                                e.Manager.DraggingRows.Add(node.Content as ReviewItemNodeDto);
                                _dropNodes.Add(node);
                            });
                        }
                        else
                        {
                            viewModel.SelectedReviewItem = selectedReviewItem;
                            if (draggedNode != null)
                            {
                                _selectedNodeCollection.Add(draggedNode);
                            }
                        }
                    }
                    else
                    {
                        viewModel.SelectedReviewItem = selectedReviewItem;
                        if (draggedNode != null)
                        {
                            _selectedNodeCollection.Add(draggedNode);
                        }
                    }
                    _isDragInProgress = false;
                }
                else
                {
                    // Nodes below the child level cannot be dragged.
                    e.CanDrag = false;
                }
            }
            else
            {
                // Cancel dragging
                e.CanDrag = false;
            }           
        }

        /// <summary>
        /// Clears the check state of the focused root's children by unchecking a range of rows,
        /// then resets the custom selection and its borders; it does nothing unless the focused
        /// node is a root with children.
        /// </summary>
        private void clearAllTreeListRootNodeItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {

            // Get the node in which we right clicked 
            TreeListNode focusedNode = this.FocusedNode;
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;

            int levelAdjustValue = 0;
            if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
            {
                levelAdjustValue = 1;
            }

            if (focusedNode != null && focusedNode.Level == 0 + levelAdjustValue)
            {
                int currentRow = focusedNode.RowHandle;
                TreeListNodeCollection nodes = tvReviewItems.GetNodeByRowHandle(currentRow).Nodes;

                if (nodes != null && nodes.Any())
                {
                    // endRow is one past the last child's handle, and
                    // RemoveSelectionFromTreeListNodeByRange includes that row, so a root at
                    // handle 4 with children at 5 to 7 processes rows 4 to 8.
                    int endRow = nodes.LastOrDefault().RowHandle + 1;

                    RemoveSelectionFromTreeListNodeByRange(currentRow, endRow);
                    _isSelectAll = false;
                }
            }
        }

        /// <summary>
        /// Both conversion items take the same path: the focused root item is passed to
        /// UpdateAssignmentHistoryType on the view model, and nothing here chooses between semi and
        /// full.
        /// </summary>
        private void convertToFullAutomaticItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            UpdateAssignmentHistoryType();
        }

        private void convertToSemiAutomaticItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            UpdateAssignmentHistoryType();
        }

        private void deletefromAssignmentHistoryItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {

            // With no child nodes in the custom selection, the focused item alone is passed;
            // otherwise every selected child is passed and the focused node is ignored.
            if (GetSelectedChildTreeNodes() == null || GetSelectedChildTreeNodes().Count == 0)
            {
                TreeListNode focusedNode = this.FocusedNode;
                if (focusedNode != null)
                {
                    ReviewItemNodeDto focusedReviewItem = focusedNode.Content as ReviewItemNodeDto;
                    ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                    if (viewModel != null)
                    {
                        viewModel.DeleteAssignmentHistory(new List<ReviewItemNodeDto>() { focusedReviewItem });
                    }
                }
            }
            else
            {
                List<ReviewItemNodeDto> selectedReviewItems = new List<ReviewItemNodeDto>();
                foreach (TreeListNode treeNode in GetSelectedChildTreeNodes())
                {
                    selectedReviewItems.Add(treeNode.Content as ReviewItemNodeDto);
                }
                ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                if (viewModel != null)
                {
                    viewModel.DeleteAssignmentHistory(selectedReviewItems);
                }
            }
        }

        /// <summary>
        /// Passes the focused item to SubmitDrillDownRequest; whether this menu item is enabled was
        /// decided when the context menu opened.
        /// </summary>
        private void drillDownToTakeoffItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Get the node in which we right clicked 
            TreeListNode focusedNode = this.FocusedNode;
            if (focusedNode != null)
            {
                ReviewItemNodeDto focusedReviewItem = focusedNode.Content as ReviewItemNodeDto;
                ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                if (viewModel != null)
                {
                    viewModel.SubmitDrillDownRequest(focusedReviewItem);
                }
            }
        }

        /// <summary>
        /// Matches the clicked item's text against resource strings. Each hierarchy choice saves
        /// the expanded state, sets the user-id flag and hierarchy, clears the view model and
        /// rebuilds the tree. TakeoffObjectFirst passes 1 and ResourceFirst passes 0 as the first
        /// argument, and the third argument repeats the user-id flag.
        /// </summary>
        private void reviewItemHierarchyBarCheckItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The old selection refers to nodes of the tree about to be rebuilt, so the selection
            // and its borders are dropped first.
            ClearCustomSelection();
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;

            if (e.Item.Content.ToString() == Common.Properties.Resources.TakeoffObjectFirstComboboxItem)
            {
                // Saved before Clear and the rebuild, while the current nodes still exist.
                viewModel.SaveExpandedNodeCollectionView();
                viewModel.DisplayUserIdInReviewItemHierarchyUserId = false;
                viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
                viewModel.Clear();
                viewModel.OnTreeDisplayHierarchySelected(1, false, false);
            }
            else if(e.Item.Content.ToString() == Common.Properties.Resources.ResourceFirstComboboxItem)
            {
                viewModel.SaveExpandedNodeCollectionView();
                viewModel.DisplayUserIdInReviewItemHierarchyUserId = false;
                viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst;
                viewModel.Clear();
                viewModel.OnTreeDisplayHierarchySelected(0, false, false);
            }
            else if (e.Item.Content.ToString() == Common.Properties.Resources.UserIDTakeoffComboboxItem)
            {
                viewModel.SaveExpandedNodeCollectionView();
                viewModel.DisplayUserIdInReviewItemHierarchyUserId = true;
                viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
                viewModel.Clear();
                viewModel.OnTreeDisplayHierarchySelected(1, false, true);
            }
            else if (e.Item.Content.ToString() == Common.Properties.Resources.UserIDResourceComboboxItem)
            {
                viewModel.SaveExpandedNodeCollectionView();
                viewModel.DisplayUserIdInReviewItemHierarchyUserId = true;
                viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst;
                viewModel.Clear();
                viewModel.OnTreeDisplayHierarchySelected(0, false, true);
            }
            else if ((e.Item.Content.ToString() == Common.Properties.Resources.ExpandAllLabel))
            {
                // Expanding is followed by RefreshData on the grid control; the collapse branch
                // does no refresh here.
                tvReviewItems.ExpandAllNodes();
                tvReviewItemListing.RefreshData();
            }
            else if ((e.Item.Content.ToString() == Common.Properties.Resources.CollapseAllLabel))
                tvReviewItems.CollapseAllNodes();
        }

        /// <summary>
        /// Matches the clicked item's text against resource strings; refresh and source-change run
        /// the view model's commands with a null parameter.
        /// </summary>
        private void reviewSubMenuItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;

            if (e.Item.Content.ToString() == Common.Properties.Resources.RefreshLabel)
            {
                viewModel.RefreshCommand.Execute(null);
            }
            else if (e.Item.Content.ToString() == Common.Properties.Resources.ChangrenlaVioSourceLabel)
            {
                viewModel.EditReviewItemSettingsCommand.Execute(null);
            }
        }

        private void selectAllTreeListRootNodeItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Passes the focused node's row handle; SelectAllChildNodes ignores anything that is
            // not a root with children.
            if (FocusedNode != null)
            {
                SelectAllChildNodes(FocusedNode.RowHandle);
            }

        }

        /// <summary>
        /// Selects every checked child of a root. The view model's SelectAllChildNodes runs first,
        /// and UpdateSelectedItems then rebuilds _customSelection from the rows in the inclusive
        /// range from the root's handle to one past its last child whose item reports IsChecked.
        /// </summary>
        private void SelectAllChildNodes(int startIndex)
        {
            TreeListNode node = tvReviewItems.GetNodeByRowHandle(startIndex);
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;

            int levelAdjustValue = 0;
            if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
            {
                levelAdjustValue = 1;
            }


            if (node != null && node.Level == 0 + levelAdjustValue)
            {

                ReviewItemNodeDto reviewItemNode = node.Content as ReviewItemNodeDto;
                TreeListNodeCollection nodes = tvReviewItems.GetNodeByRowHandle(startIndex).Nodes;

                if (reviewItemNode != null && nodes != null && nodes.Any())
                {
                    // Roots flagged Concrete or StandaloneVariable are left alone; because HasFlag
                    // is used, a root carrying either flag among others is skipped too.
                    if (reviewItemNode.ReviewItemType.HasFlag(ReviewItemType.Concrete) || reviewItemNode.ReviewItemType.HasFlag(ReviewItemType.StandaloneVariable))
                    {
                        return;
                    }


                    int endIndex = nodes.LastOrDefault().RowHandle + 1;
                    viewModel.SelectAllChildNodes(reviewItemNode);

                    UpdateSelectedItems(startIndex, endIndex);
                    _isSelectAll = true;
                }
            }
        }

        /// <summary>
        /// Runs RefreshCommand and resets the local flags; the tree's selection and borders are not
        /// cleared here.
        /// </summary>
        private void refresh_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            (this.DataContext as ReviewItemListingViewModel).RefreshCommand.Execute(null);
            _isSelectAll = false;
            _isNoNodesSelected = true;
        }

        /// <summary>
        /// Toggles the tree layout through a fixed cycle. When user-id views are not allowed, it
        /// alternates between TakeoffObjectFirst and ResourceFirst.
        /// </summary>
        private void resourceType_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
            viewModel.SaveExpandedNodeCollectionView();

            // Clear runs before any branch, so every transition rebuilds from an emptied view
            // model.
            viewModel.Clear();

            if (!viewModel.CanDisplayUserIdView())
            {
                if (viewModel.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                {
                    viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst;
                    _isSelectAll = false;
                    _isNoNodesSelected = false;
                    viewModel.OnTreeDisplayHierarchySelected(0, false, false);
                }
                else
                {
                    viewModel.DisplayUserIdInReviewItemHierarchyUserId = false;
                    viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
                    _isSelectAll = false;
                    _isNoNodesSelected = false;
                    viewModel.OnTreeDisplayHierarchySelected(1, false, false);
                }
            }
            else
            {
                // With user-id views allowed, the states cycle in four steps: TakeoffObjectFirst
                // without user ids, then ResourceFirst with them, then TakeoffObjectFirst with
                // them, then ResourceFirst without them, and back to the start.
                if (!viewModel.DisplayUserIdInReviewItemHierarchyUserId)
                {
                    if (viewModel.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                    {
                        viewModel.DisplayUserIdInReviewItemHierarchyUserId = true;
                        viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst;
                        _isSelectAll = false;
                        _isNoNodesSelected = false;
                        viewModel.OnTreeDisplayHierarchySelected(0, false, viewModel.DisplayUserIdInReviewItemHierarchyUserId);
                    }
                    else
                    {
                        viewModel.DisplayUserIdInReviewItemHierarchyUserId = false;
                        viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
                        _isSelectAll = false;
                        _isNoNodesSelected = false;
                        viewModel.OnTreeDisplayHierarchySelected(1, false, viewModel.DisplayUserIdInReviewItemHierarchyUserId);
                    }
                }
                else
                {
                    if (viewModel.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                    {
                        viewModel.DisplayUserIdInReviewItemHierarchyUserId = false;
                        viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst;
                        _isSelectAll = false;
                        _isNoNodesSelected = false;
                        viewModel.OnTreeDisplayHierarchySelected(0, false, viewModel.DisplayUserIdInReviewItemHierarchyUserId);
                    }
                    else
                    {
                        viewModel.SelectedReviewItemHierarchy = (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
                        _isSelectAll = false;
                        _isNoNodesSelected = false;
                        viewModel.OnTreeDisplayHierarchySelected(1, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the context menu on each opening from links named after bar items, so
        /// enablement follows the row under the mouse. A right-click outside a row cell, or with
        /// nothing focused, leaves the menu empty.
        /// </summary>
        private void reviewNodeContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
            IInputElement element = tvReviewItems.InputHitTest(Mouse.GetPosition(tvReviewItems));
            TreeListViewHitInfo hitInfo = tvReviewItems.CalcHitInfo(element as DependencyObject);

            PopupMenu menu = sender as PopupMenu;
            menu.ItemLinks.Clear();

            if (hitInfo != null && hitInfo.InRowCell && FocusedNode != null)
            {
                TreeListRowData rowData = GetTreeListRowData();
                if (rowData != null)
                {
                    var reviewItemNode = (ReviewItemNodeDto)rowData.Node.Content;
                    var reviewItemType = reviewItemNode.ReviewItemType;

                    // Items whose own Level is -1 get no menu entries at all.
                    if (reviewItemNode.Level == -1)
                    {
                        return;
                    }

                    // Root rows are at grid level 0 normally and at level 1 when user-id nodes sit
                    // above them. This test uses the grid row's level, while the check above used
                    // the item's own Level.
                    if ((!viewModel.DisplayUserIdInReviewItemHierarchyUserId && rowData.Level == 0) ||
                        (viewModel.DisplayUserIdInReviewItemHierarchyUserId && rowData.Level == 1))
                    {
                        // Root actions are enabled only for roots with a semi or full automatic
                        // flag, and only while no assignment is running.
                        bool isEnabled = (reviewItemType.HasFlag(ReviewItemType.SemiAutomaticAssignment) || reviewItemType.HasFlag(ReviewItemType.FullAutomaticAssignment)) && !viewModel.IsAssignmentInProgress;
                        var isMultiSelect = GetSelectedTreeNodes() != null ? GetSelectedTreeNodes().Count > 1 : false;

                        if (viewModel.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                        {
                            // Drill-down needs a single selected node, a mapped measurement that
                            // has not been removed, and a non-standalone assignment.
                            menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "drillDownToTakeoffItem", IsEnabled = !reviewItemNode.IsMappedMeasurementRemoved && !isMultiSelect && !reviewItemNode.StandaloneAssignment });
                            menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarItemLinkSeparator());
                        }

                        menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "selectAllTreeListRootNodeItem", IsEnabled = isEnabled });
                        menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "clearAllTreeListRootNodeItem", IsEnabled = isEnabled });
                        // Transfer also needs at least one selected child row.
                        menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "transferAssignmentItem", IsEnabled = isEnabled && GetSelectedChildTreeNodes().Any() });

                        // A root carrying both flags offers only the semi-automatic conversion,
                        // because that test comes first.
                        if (reviewItemType.HasFlag(ReviewItemType.SemiAutomaticAssignment))
                        {
                            menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "convertToSemiAutomaticItem", IsEnabled = isEnabled });
                        }
                        else if (reviewItemType.HasFlag(ReviewItemType.FullAutomaticAssignment))
                        {
                            menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "convertToFullAutomaticItem", IsEnabled = isEnabled });
                        }
                    }
                    else
                    {
                        // Child rows get drill-down only in ResourceFirst, and a transfer link is
                        // always added to them without an IsEnabled setting.
                        var sourceResourceNode = (ReviewItemNodeDto)rowData.Node.Content;
                        var isMultiSelect = GetSelectedTreeNodes() != null ? GetSelectedTreeNodes().Count > 1 : false;

                        if (viewModel.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst)
                        {
                            menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "drillDownToTakeoffItem", IsEnabled = !((ReviewItemNodeDto)rowData.Node.Content).IsMappedMeasurementRemoved && !isMultiSelect && !reviewItemNode.StandaloneAssignment });
                            menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarItemLinkSeparator());
                        }

                        viewModel.IsAssignmentHistoryExisting(sourceResourceNode);
                        menu.ItemLinks.Add(new DevExpress.Xpf.Bars.BarButtonItemLink() { BarItemName = "transferAssignmentItem" }); 
                    }
                }
            }
        }
        
        /// <summary>
        /// Deletes the focused item's assignment through the view model. Roots and child rows take
        /// the same call, and nothing happens while an assignment is in progress.
        /// </summary>
        private void btnDelete_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Get the node in which we right clicked 
            TreeListNode focusedNode = this.FocusedNode;
            ReviewItemNodeDto focusedReviewItem = null;

            if (focusedNode != null)
            {
                ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                viewModel.SaveExpandedNodeCollectionView();

                int levelAdjustValue = 0;
                if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
                {
                    levelAdjustValue = 1;
                }


                if (focusedNode.Level == 0 + levelAdjustValue)
                {
                    focusedReviewItem = focusedNode.Content as ReviewItemNodeDto;
                    if (focusedReviewItem != null && !viewModel.IsAssignmentInProgress)
                    {
                        viewModel.DeleteAssignment(focusedReviewItem);
                    }
                }
                else // this is for resource node
                {
                    focusedReviewItem = focusedNode.Content as ReviewItemNodeDto;
                    if (focusedReviewItem != null && !viewModel.IsAssignmentInProgress)
                    {
                        viewModel.DeleteAssignment(focusedReviewItem);
                    }
                }
            }
        }


        /// <summary>
        /// Loads items for transfer into the view model and records their nodes in _dropNodes so
        /// SetFocusForSelectedNodes can check them afterwards. A focused root transfers its
        /// selected children; a focused child transfers either the whole child selection or itself.
        /// </summary>
        private void transferAssignmentItem_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            _dropNodes.Clear();
            TreeListNode focusedNode = this.FocusedNode;
            if (focusedNode != null)
            {
                ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                viewModel.SaveExpandedNodeCollectionView();

                int levelAdjustValue = 0;
                if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
                {
                    levelAdjustValue = 1;
                }


                if (focusedNode.Level == 0 + levelAdjustValue)
                {
                    if (GetSelectedChildTreeNodes().Any() && !viewModel.IsAssignmentInProgress)
                    {

                        Collection<ReviewItemNodeDto> selectedReviewItems = new Collection<ReviewItemNodeDto>();
                        // Only the selected children that belong to the focused root are kept, so
                        // children selected under other roots are not transferred.
                        _customSelection = GetSelectedChildTreeNodes()
                                                .Where(node => ((ReviewItemNodeDto)node.Content).ParentId == ((ReviewItemNodeDto)focusedNode.Content).Id)
                                                .ToList();
                        _customSelection.ForEach(node =>
                        {
                            if (((ReviewItemNodeDto)node.Content).ParentId == ((ReviewItemNodeDto)focusedNode.Content).Id)
                            {
                                selectedReviewItems.Add(node.Content as ReviewItemNodeDto);
                                _dropNodes.Add(node);
                            }
                        });
                        viewModel.LoadSelectedNodes(new Collection<ReviewItemNodeDto>(selectedReviewItems));
                        // The selection is cleared after loading, so the transferred rows are
                        // marked later through _dropNodes rather than through _customSelection.
                        ClearCustomSelection();
                    }
                }
                else
                {
                    ReviewItemNodeDto selectedTransferReviewItem = focusedNode.Content as ReviewItemNodeDto;
                    bool multiSelectionFound = false;
                    if (GetSelectedChildTreeNodes() != null)
                    {
                        // Uses exact equality, not HasFlag, so an item whose type combines other
                        // flags does not take the multi-selection path.
                        if (selectedTransferReviewItem.ReviewItemType == ReviewItemType.SemiAutomaticAssignment || selectedTransferReviewItem.ReviewItemType == ReviewItemType.FullAutomaticAssignment)
                        {
                            // Multi-transfer applies only when the focused child is itself one of
                            // the selected children.
                            if (GetSelectedChildTreeNodes().Any() && !viewModel.IsAssignmentInProgress && GetSelectedChildTreeNodes().Any(node => node == focusedNode))
                            {
                                Collection<ReviewItemNodeDto> selectedReviewItems = new Collection<ReviewItemNodeDto>();
                                GetSelectedChildTreeNodes().ForEach(node =>
                                {
                                    _dropNodes.Add(node);
                                    selectedReviewItems.Add(node.Content as ReviewItemNodeDto);
                                });
                                viewModel.LoadSelectedNodes(new Collection<ReviewItemNodeDto>(selectedReviewItems));
                                multiSelectionFound = true;
                            }
                        }
                    }
                    if (!multiSelectionFound)
                    {
                        // LoadSelectedNodes reports whether the item is valid, and only a valid
                        // single item is refocused.
                        bool isItemValid = viewModel.LoadSelectedNodes(new Collection<ReviewItemNodeDto>() { selectedTransferReviewItem });
                        if (isItemValid)
                        {
                            // Concrete and StandaloneVariable items are focused through
                            // SetFocusedReviewItem and become the view model's SelectedReviewItem;
                            // other types only get the checked focus style.
                            if (selectedTransferReviewItem.ReviewItemType == ReviewItemType.Concrete || selectedTransferReviewItem.ReviewItemType == ReviewItemType.StandaloneVariable)
                            {
                                SetFocusedReviewItem(selectedTransferReviewItem);
                                viewModel.SelectedReviewItem = selectedTransferReviewItem;
                            }
                            else
                            {
                                SetFocusForSelectedNode(focusedNode);
                            }
                        }
                    }
                    ClearCustomSelection();
                }
            }
        }
        /// <summary>
        /// Keeps the grid 10 units shorter than its host.
        /// </summary>
        private void treeHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            tvReviewItemListing.Height = e.NewSize.Height - 10;
        }

        private void tvReviewItemListing_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only Shift-clicks matter here. During an assignment they are swallowed by marking
            // the event handled, so range selection cannot change the tree.
            bool isShiftSelected = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
            if (!isShiftSelected)
            {
                return;
            }

            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
            if (viewModel != null && viewModel.ShellService.IsAssignmentInProgress)
            {
                e.Handled = true;
                return;
            }
            GetTreeListRowData();

        }

        /// <summary>
        /// Borders are placed in viewport coordinates, so every scroll discards them and draws them
        /// again.
        /// </summary>
        private void tvReviewItemListing_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            DestroyAdorner();
            UpdateAdorner();

        }

        private void tvReviewItemListing_SelectionChanged(object sender, TreeListSelectionChangedEventArgs e)
        {
            // Skips selection changes that this class raises itself while editing SelectedItems.
            if (!_suppressTreeSelectionEvent) {
                UpdateCustomSelectionOnNodeSelectionChanged();
            }
        }

        /// <summary>
        /// filter for the treelist. Will not display a node that has been removed from display.
        /// </summary>
        private void tvReviewItems_CustomNodeFilter(object sender, DevExpress.Xpf.Grid.TreeList.TreeListNodeFilterEventArgs e)
        {
            // Decides visibility for each node. User-id nodes show unless they are at Level -1 and
            // the view model reports them as not visible; roots follow their item's IsVisible;
            // deeper nodes show only when they have a visible parent.
            int levelAdjustValue = 0;
            var viewModel = this.DataContext as ReviewItemListingViewModel;
            if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
            {
                levelAdjustValue = 1;
            }

            if (e.Node != null)
            {
                var item = e.Node.Content as ReviewItemNodeDto;

                // User-id nodes are checked first, so the root-level test below never sees them.
                if (viewModel.DisplayUserIdInReviewItemHierarchyUserId && item.IsUserIdNode)
                {
                    e.Visible = true;
                    if (item.Level == -1)
                    {
                        if (!viewModel.IsReviewItemVisible(item))
                        {
                            e.Visible = false;
                        }
                    }

                    e.Handled = true;
                    return;
                }

                if (e.Node.Level == 0 + levelAdjustValue && e.Node.Content != null)
                {
                    if (item != null)
                    {
                        e.Visible = item.IsVisible;
                        e.Handled = true;
                    }
                }
                else
                {
                    if (e.Node.VisibleParent == null)
                    {
                        e.Visible = false;
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        e.Visible = true;
                        e.Handled = true;
                    }
                }
            }
        }

        #region TreeViewItem Methods

        private void tvReviewItems_NodeCollapsing(object sender, TreeListNodeAllowEventArgs e)
        {
            // Collapsing clears both IsExpanded and WasExpanded on the item and removes it from
            // the view model's expanded set.
            var item = e.Node.Content as ReviewItemNodeDto;
            if (item != null)
            {
                ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                item.IsExpanded = false;
                item.WasExpanded = false;
                viewModel.RemoveExpandedNode(item);
            }
        }

        private void tvReviewItems_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            // Children are populated on demand before the node opens, and the item is then
            // recorded as expanded.
            ReviewItemNodeDto item = e.Node.Content as ReviewItemNodeDto;
            if (item != null)
            {
                ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                viewModel.PopulateChildren(item);
                viewModel.AddExpandedNode(item);
            }
        }

        /// <summary>
        /// Preview mouse down to get row event. Single click.
        /// </summary>
        private void tvReviewItems_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hit info comes from the original event source, so it reflects the element actually
            // pressed inside the tree.
            TreeListViewHitInfo hit = this.tvReviewItems.CalcHitInfo((DependencyObject)e.OriginalSource);

            UpdateReviewItemTreeNodeStyle(hit, e.ClickCount);
        }

        private void tvReviewItemListing_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void tvReviewItemListing_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// A double-click loads a row for assignment. Right-button double-clicks and double-clicks
        /// with Shift or Ctrl held are ignored, which leaves multi-selection gestures alone.
        /// </summary>
        private void tvReviewItems_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (Equals(e.ChangedButton, MouseButton.Right) == true) {
                return;
            }

            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                return;
            }
            TreeListViewHitInfo hitInfo = e.HitInfo as TreeListViewHitInfo;
            // A hit outside a row cell is accepted only when the row image was pressed.
            if (hitInfo == null || hitInfo.InRowCell == false)   // if user double clicks on a tree row that is not a review item, exit
            {
                if (!_onImageClicked)
                {
                    return;
                }
            }

            TreeListNode myNode = tvReviewItems.GetNodeByRowHandle(hitInfo.RowHandle);

            if (myNode == null)
            {
                return;
            }

            // Raised for the whole load so that SetFocusForSelectedNode, reached here and possibly
            // inside LoadSelectedNodesOnDoubleClick, leaves FocusedNode unchanged.
            _loadSelectedNodesOnDoubleClick = true;
            // Only a valid child row returns true; a root double-click may load children, but it
            // never refocuses here.
            if (LoadSelectedNodesOnDoubleClick(myNode))
            {
                SetFocusForSelectedNode(myNode);
            }
            _loadSelectedNodesOnDoubleClick = false;
        }

        #endregion

        #region tvReviewItemListing methods

        private void tvReviewItems_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Border sizes come from row sizes, so a resize redraws them.
            DestroyAdorner();
            UpdateAdorner();
        }

        private void tvReviewItems_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            try
            {
                // Every focus change goes through the wrapped loader rather than calling the view
                // model directly, and exceptions it throws are caught here.
                this._loadSecondaryMeasurementAction.Invoke();
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// Draws selection borders over the given nodes in the scroll presenter's adorner layer, in
        /// one of two modes. With _multipleBorder, each row gets its own canvas, container and
        /// border. Otherwise one border spans all the rows, its height the sum of the row heights,
        /// starting at the first node whose cell is realized.
        /// </summary>
        private void CreateAdorner(List<DevExpress.Xpf.Grid.TreeListNode> nodes)
        {
            FrameworkElement row = null;
            // Finds the first node that has a realized first-column cell; rows scrolled out of
            // view have none.
            for (var i = 0; i < nodes.Count; i++)
            {
                if (row == null)
                {
                    row = this.tvReviewItems.GetCellElementByRowHandleAndColumn(nodes[i].RowHandle, this.tvReviewItemListing.Columns[0]);
                }
            }

            //screen does not refresh after an edit to the tree resources hierarchy, getting a null exception in a following edit operation.
            if (null == row)
            {
                // No realized row means there is nothing on screen to outline, which also covers
                // an empty node list.
                return;
            }
            ScrollContentPresenter scrolling = this.tvReviewItems.ScrollContentPresenter as ScrollContentPresenter;

            // Reused until DestroyAdorner sets it to null, which is why callers destroy before
            // they update.
            if (this._canvas == null)
            {
                this._canvas = new Canvas()
                {
                    IsHitTestVisible = true
                };
            }
            if (this._adornerLayer == null)
            {
                this._adornerLayer = AdornerLayer.GetAdornerLayer(scrolling);
            }
            if (this._multipleBorder)
            {
                for (var i = 0; i < nodes.Count; i++)
                {
                    var rowTemporary = this.tvReviewItems.GetCellElementByRowHandleAndColumn(nodes[i].RowHandle, this.tvReviewItemListing.Columns[0]);
                    if (rowTemporary == null)
                    {
                        continue;
                    }

                    this._canvas = new Canvas()
                    {
                        IsHitTestVisible = true
                    };
                    var adorner = new AdornerContainer(scrolling, this._canvas);
                    this._adorners.Add(adorner);

                    var start = rowTemporary.TranslatePoint(new Point(0, 0), scrolling);

                    var rectangle = new Border()
                    {
                        BorderBrush = this._adornerBrush,
                        BorderThickness = new Thickness(this._adornerBorderThickness)
                    };

                    var rowTemporarySecondary = this.tvReviewItems.GetRowElementByRowHandle(nodes[i].RowHandle);
                    rectangle.Width = rowTemporarySecondary.ActualWidth;
                    var height = rowTemporarySecondary.ActualHeight;
                    var delta = start.Y + height - scrolling.ActualHeight;
                    // Clips a border that runs past the bottom of the viewport. Example: top 380,
                    // row height 24 and viewport 390 give a delta of 14, so the height becomes 10.
                    // A delta of zero or less, or one larger than the row height, leaves the full
                    // height.
                    rectangle.Height = height - (delta <= 0 || delta > height ? 0 : delta);
                    // The left offset works out to zero, so every border starts at the canvas's
                    // left edge.
                    rectangle.SetValue(Canvas.LeftProperty, start.X - start.X);
                    rectangle.SetValue(Canvas.TopProperty, start.Y);

                    this._canvas.Children.Add(rectangle);
                    this._adornerLayer.Add(adorner);
                }
                return;
            }

            var startCoordinate = row.TranslatePoint(new Point(0, 0), scrolling);
            double offsetHeight = 0;
            double acutalWidth = 0;

            // sum all selected height and widht for multiple selection
            for (int i = 0; i < nodes.Count; i++)
            {
                // The width comes from the last realized row, and unrealized rows add no height.
                FrameworkElement customRow = this.tvReviewItems.GetRowElementByRowHandle(nodes[i].RowHandle);
                if (customRow != null)
                {
                    offsetHeight += customRow.ActualHeight;
                    acutalWidth = customRow.ActualWidth;
                }
            }

            var adorner1 = new AdornerContainer(scrolling, this._canvas);
            this._adorners.Add(adorner1);

            Border rectangle1 = null;

            if (rectangle1 == null)
            {
                rectangle1 = new Border()
                {
                    BorderBrush = this._adornerBrush,
                };
            }

            FrameworkElement temp = this.tvReviewItems.GetRowElementByRowHandle(nodes[0].RowHandle);

            rectangle1.Width = acutalWidth;

            var height1 = offsetHeight;
            var delta1 = startCoordinate.Y + height1 - scrolling.ActualHeight;
            // Applies the same clipping to the combined height. Three 24-unit rows starting at 350
            // in a 400 viewport give a delta of 22, so the height becomes 72 minus 22, which is
            // 50.
            rectangle1.Height = height1 - (delta1 <= 0 || delta1 > height1 ? 0 : delta1);
            // Edges cut off by the viewport get no stroke: no left edge when the row starts at or
            // left of zero, no top edge when it starts above the viewport, and no bottom edge when
            // it is clipped below.
            rectangle1.BorderThickness = new Thickness(
                startCoordinate.X <= 0 ? 0 : this._adornerBorderThickness,
                startCoordinate.Y < 0 ? 0 : this._adornerBorderThickness,
                this._adornerBorderThickness,
                delta1 > 0 ? 0 : this._adornerBorderThickness
            );
            rectangle1.SetValue(Canvas.LeftProperty, startCoordinate.X - startCoordinate.X);
            rectangle1.SetValue(Canvas.TopProperty, startCoordinate.Y);

            this._canvas.Children.Add(rectangle1);
            this._adornerLayer.Add(adorner1);
        }

        /// <summary>
        /// Removes every container added so far and drops the canvas, so the next CreateAdorner
        /// starts a new one; it does nothing before an adorner layer has been found.
        /// </summary>
        private void DestroyAdorner()
        {
            if (this._adornerLayer != null && this._adorners != null)
            {
                foreach (AdornerContainer adorner in this._adorners)
                {
                    this._adornerLayer.Remove(adorner);
                }
                this._adorners.Clear();
                this._canvas = null;
            }
        }

        /// <summary>
        /// Walks from the element under the mouse up to its GridRow and returns that row's data
        /// item, or null when the mouse is not over a row holding a ReviewItemNodeDto.
        /// </summary>
        private ReviewItemNodeDto GetResourceItemByMousePosition()
        {
            var mouse = Mouse.GetPosition(tvReviewItems);
            var element = tvReviewItems.InputHitTest(mouse) as DependencyObject;
            ReviewItemNodeDto item = null;
            if (element != null)
            {
                var row = LayoutHelper.FindParentObject<GridRow>(element);
                if (row != null && row.DataContext != null)
                {
                    RowData rowData = row.DataContext as RowData;
                    if (rowData != null)
                    {
                        item = rowData.Row as ReviewItemNodeDto;
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Returns the grid row data under the mouse, but only when the tree's hit test places the
        /// mouse in a row cell; the row itself is found by a second hit test on
        /// tvReviewItemListing.
        /// </summary>
        private TreeListRowData GetTreeListRowData()
        {
            Point mouse = Mouse.GetPosition(tvReviewItemListing);
            TreeListRowData rowData = null;

            IInputElement mouseElement = tvReviewItems.InputHitTest(Mouse.GetPosition(tvReviewItems));
            TreeListViewHitInfo hitInfo = tvReviewItems.CalcHitInfo(mouseElement as DependencyObject);

            if (hitInfo != null && hitInfo.InRowCell)
            {
                var mouseDownAncestor = tvReviewItemListing.InputHitTest(mouse) as DependencyObject;
                if (mouseDownAncestor != null)
                {
                    var row = LayoutHelper.FindParentObject<GridRow>(mouseDownAncestor);
                    if (row != null)
                    {
                        rowData = row.DataContext as TreeListRowData;
                    }
                }
            }

            return rowData;
        }

        /// <summary>
        /// Loads the double-clicked row into the view model. For a root, it loads only the selected
        /// children whose ParentId matches the root, or resets the row style when none are
        /// selected, and returns false either way. For a child, it loads that item and returns true
        /// when the view model accepts it.
        /// </summary>
        private bool LoadSelectedNodesOnDoubleClick(TreeListNode selectedNode)
        {
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
            viewModel.SaveExpandedNodeCollectionView();

            try
            {
                int levelAdjustValue = 0;

                if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
                {
                    levelAdjustValue = 1;
                }

                if (selectedNode.Level == 0 + levelAdjustValue)
                {
                    if (GetSelectedChildTreeNodes().Any() && !viewModel.IsAssignmentInProgress)
                    {
                        Collection<ReviewItemNodeDto> selectedReviewItems = new Collection<ReviewItemNodeDto>();
                        GetSelectedChildTreeNodes().ForEach(node =>
                        {
                            if (((ReviewItemNodeDto)node.Content).ParentId == ((ReviewItemNodeDto)selectedNode.Content).Id)
                            {
                                selectedReviewItems.Add(node.Content as ReviewItemNodeDto);
                            }
                        });
                        viewModel.LoadSelectedNodes(new Collection<ReviewItemNodeDto>(selectedReviewItems));
                    }
                    else
                    {
                        // With no child selection, a root double-click only resets the row style
                        // and loads nothing.
                        tvReviewItems.RowStyle = this.Resources["RowStyle"] as Style;
                    }
                }
                else  //resource node doubleclick
                {
                    var selectedReviewItem = selectedNode.Content as ReviewItemNodeDto;
                    if (selectedReviewItem != null)
                    {
                        bool isItemValid = viewModel.LoadSelectedNodes(new Collection<ReviewItemNodeDto>() { selectedReviewItem });
                        if (isItemValid)
                        {
                            // Only Concrete and StandaloneVariable children are focused and made
                            // the SelectedReviewItem here; other valid children are focused by the
                            // caller.
                            if (selectedReviewItem.ReviewItemType == ReviewItemType.Concrete || selectedReviewItem.ReviewItemType == ReviewItemType.StandaloneVariable)
                            {
                                SetFocusedReviewItem(selectedReviewItem);
                                viewModel.SelectedReviewItem = selectedReviewItem;
                            }

                            return true;

                        }

                    }
                    else
                        return false;
                }
            }
            catch
            {
                throw;
            }

            return false;
        }

        /// <summary>
        /// Unchecks every review item in the inclusive handle range and removes those nodes from
        /// _customSelection. selectedItems receives nothing, so the custom selection ends up empty
        /// before the borders are redrawn.
        /// </summary>
        private void RemoveSelectionFromTreeListNodeByRange(int startIndex, int endIndex)
        {
            Collection<TreeListNode> selectedItems = new Collection<TreeListNode>();
            // The upper bound is inclusive, so the row at endIndex is processed too.
            for (int i = startIndex; i <= endIndex; i++)
            {
                TreeListNode node = tvReviewItems.GetNodeByRowHandle(i);
                if (node != null)
                {
                    ReviewItemNodeDto reviewItem = node.Content as ReviewItemNodeDto;

                    if (reviewItem != null && this.DataContext is ReviewItemListingViewModel)
                    {
                        
                        _customSelection.Remove(node);

                        reviewItem.IsChecked = false;
                    }
                }
            }

            _multipleBorder = false;
            _customSelection.Clear();
            _customSelection.AddRange(selectedItems);
            DestroyAdorner();
            UpdateAdorner();
        }

        /// <summary>
        /// Draws from _customSelection; DestroyAdorner has to run first, or the earlier containers
        /// stay in the layer and the single-mode canvas is reused.
        /// </summary>
        private void UpdateAdorner()
        {
            this.CreateAdorner(_customSelection);
        }

        private void UpdateAssignmentHistoryType()
        {
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
            int levelAdjustValue = 0;
            if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
            {
                levelAdjustValue = 1;
            }

            if (viewModel != null)
            {
                TreeListNode focusedNode = this.FocusedNode;
                // Acts only when the focused node is a root at the current level offset.
                if (focusedNode != null && focusedNode.Level == 0 + levelAdjustValue)
                {
                    ReviewItemNodeDto focusedReviewItem = focusedNode.Content as ReviewItemNodeDto;
                    if (focusedReviewItem != null)
                    {
                        viewModel.UpdateAssignmentHistoryType(focusedReviewItem);
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles _customSelection with the grid's selection. A change with no modifier held
        /// re-anchors on the focused node, and the grid selection is then copied over. Clicking the
        /// anchor again while it is in both selections removes it from both.
        /// </summary>
        private void UpdateCustomSelection()
        {
            var selectedNodes = tvReviewItemListing.GetSelectedNodes().Where(node => node != null).ToList();

            if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
            {
                _initialSelectedNode = FocusedNode;
            }

            // An empty grid selection during a drag is ignored so the dragged set survives;
            // otherwise only Ctrl clears the custom selection.
            if (selectedNodes.Count == 0)
            {
                if (_isDragInProgress)
                {
                    return;
                }
                if (FocusedNode != null)
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        _customSelection.Clear();
                    }
                }
                return;
            }

            if (_initialSelectedNode != null)
            {
                if (_initialSelectedNode != null && _initialSelectedNode == FocusedNode && _customSelection != null && _customSelection.Contains(FocusedNode) && selectedNodes.Contains(FocusedNode))
                {
                    selectedNodes.Remove(FocusedNode);
                    if (tvReviewItemListing.SelectedItems.Contains(_initialSelectedNode))
                    {
                        // Removing from SelectedItems raises SelectionChanged, and the flag keeps
                        // that event from re-entering this logic.
                        _suppressTreeSelectionEvent = true;
                        tvReviewItemListing.SelectedItems.Remove(_initialSelectedNode);
                        _suppressTreeSelectionEvent = false;
                    }
                    _initialSelectedNode = null;
                }

                _customSelection.Clear();
                _customSelection.AddRange(selectedNodes);
                return;
            }

            // Reached only while Shift or Ctrl kept the anchor null. Ctrl starts over, then a left
            // press adds new nodes without duplicates and a right press clears everything.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                _customSelection.Clear();

            if (Mouse.LeftButton == MouseButtonState.Pressed)   // Add new selections
            {
                foreach (TreeListNode node in selectedNodes)
                {
                    if (!_customSelection.Contains(node))
                    {
                        _customSelection.Add(node);
                    }
                }
            }
            else if (Mouse.RightButton == MouseButtonState.Pressed) // Disables all selections
            {
                _customSelection.Clear();
            }
        }

        /// <summary>
        /// Entry point for grid selection changes; it does nothing during an assignment. Shift
        /// keeps range selection with one outline and drops focus, Ctrl switches to per-row
        /// outlines, and a plain click resets the selection to the focused node alone. Afterwards
        /// the custom selection is rebuilt and the borders redrawn.
        /// </summary>
        private void UpdateCustomSelectionOnNodeSelectionChanged()
        {
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;

            if (viewModel != null && viewModel.IsAssignmentInProgress)
            {
                return;
            }
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))   // if user selects with shift, then keep multiple borders
            {
                tvReviewItems.RowStyle = null;

                _multipleBorder = false;

                FocusedNode = null;
                _isNoNodesSelected = false;
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) // if user selects with ctrl, show multiple borders
            {
                // When a Ctrl selection starts with no custom selection but several grid rows
                // selected, the grid selection is cleared first.
                if (_customSelection.Count <= 0 && tvReviewItemListing.SelectedItems.Count > 1)  // if the count is greater then 1, clear
                {
                    ClearSelectedTreeItems();
                }
                tvReviewItems.RowStyle = null;
                _multipleBorder = true;
                _isNoNodesSelected = false;
            }
            else                                  // clear it out when user click once 
            {
                _customSelection?.Clear();
                _initialSelectedNode = null;

                ClearSelectedTreeItems();
                // Setting SelectedItem would raise this same event again, and the flag stops that
                // recursion.
                _suppressTreeSelectionEvent = true;
                tvReviewItemListing.SelectedItem = FocusedNode;
                _suppressTreeSelectionEvent = false;
                _isNoNodesSelected = false;
            }
            if (tvReviewItemListing.SelectedItem != null)
            {
                UpdateCustomSelection();
            }
            else
            {
                _customSelection?.Clear();
                _initialSelectedNode = null;
            }

            DestroyAdorner();
            UpdateAdorner();
        }

        /// <summary>
        /// A single click on a row cell focuses the node under the mouse, clears the image flag,
        /// allows dragging and gives the tree keyboard focus; double clicks leave all of these
        /// untouched.
        /// </summary>
        private void UpdateReviewItemTreeNodeStyle(DevExpress.Xpf.Grid.TreeList.TreeListViewHitInfo hitInfo, int clickCount)
        {
            var resourceItem = GetResourceItemByMousePosition();
            if (hitInfo.InRow && hitInfo.InRowCell && clickCount == 1 && resourceItem != null)
            {
                TreeListNode selectedNode = tvReviewItems.GetNodeByContent(resourceItem);
                FocusedNode = selectedNode;

               
                _onImageClicked = false;
                _isDraggable = true;

                tvReviewItems.Focus();
            }
        }
        
        /// <summary>
        /// Replaces the custom selection with the checked nodes in the inclusive handle range,
        /// clears the grid selection, switches to a single outline and redraws the borders.
        /// </summary>
        private void UpdateSelectedItems(int startIndex, int endIndex)
        {
            Collection<TreeListNode> selectedItems = new Collection<TreeListNode>();
            for (int i = startIndex; i <= endIndex; i++)
            {
                TreeListNode node = tvReviewItems.GetNodeByRowHandle(i);
                if (node != null)
                {
                    ReviewItemNodeDto reviewItem = node.Content as ReviewItemNodeDto;
                    if (reviewItem != null && reviewItem.IsChecked && this.DataContext is ReviewItemListingViewModel)
                    {
                        selectedItems.Add(node);
                    }
                }
            }
            ClearSelectedTreeItems();
            _multipleBorder = false;
            _customSelection.Clear();
            _customSelection.AddRange(selectedItems);
            DestroyAdorner();
            UpdateAdorner();
        }

        private void ClearSelectedTreeItems()
        {
            // Clearing SelectedItems fires SelectionChanged, and the flag makes
            // tvReviewItemListing_SelectionChanged skip it, so the custom selection is not rebuilt
            // from an empty grid selection.
            _suppressTreeSelectionEvent = true;
            tvReviewItemListing.SelectedItems.Clear();
            _suppressTreeSelectionEvent = false;
        }

        #endregion

        #region ReviewItemListingView public methods

        /// <summary>
        /// Clears the custom selection.
        /// </summary>
        /// <param name="isAssignmentInProgress">if set to <c>true</c> [is assignment in progress].</param>
        public void ClearCustomSelection(bool isAssignmentInProgress = false)
        {
            DestroyAdorner();
            UpdateAdorner();
            _customSelection?.Clear();
            // During an assignment the grid's own selection is kept, and only the custom list is
            // emptied.
            if (!isAssignmentInProgress)
            {
                ClearSelectedTreeItems();
            }
            tvReviewItemListing.RefreshData();
            _initialSelectedNode = null;
        }

        /// <summary>
        /// Collapse all nodes in the treeview.
        /// </summary>
        public void CollapseAll()
        {
            tvReviewItems.CollapseAllNodes();
        }

        /// <summary>
        /// Looks the node up by its Id key, then expands its parent and the node itself. Focus
        /// moves to it only when focusNode is true and the node has a parent, so a root is expanded
        /// but not focused.
        /// </summary>
        public void ExpandTreeListRowData(ReviewItemNodeDto reviewItemNode, bool focusNode = false)
        {
            TreeListNode selectedRowData = tvReviewItems.GetNodeByKeyValue(reviewItemNode.Id);
            if (focusNode)
            {
                tvReviewItemListing.Focus();
            }
            if (selectedRowData != null)
            {
                TreeListNode parentNode = selectedRowData.ParentNode;
                if (parentNode != null)
                {
                    parentNode.IsExpanded = true;
                    if (focusNode)
                    {
                        FocusedNode = selectedRowData;
                    }
                }
                selectedRowData.IsExpanded = true;
            }
        }

        public ReviewItemNodeDto GetFocusedReviewItem()
        {
            // Null when nothing is focused or when the focused content is not a review item.
            ReviewItemNodeDto selectedReviewItem = null;

            if (this.FocusedNode != null)
            {
                selectedReviewItem = this.FocusedNode.Content as ReviewItemNodeDto;
            }

            return selectedReviewItem;
        }

        public void RefreshList()
        {
            tvReviewItemListing.RefreshData();
        }

        public void SetBusyState(bool isBusy)
        {
            // Disables the whole main panel while busy, so input cannot reach the tree.
            pnlMain.IsEnabled = !isBusy;
        }

        /// <summary>
        /// Focuses the grid and picks the row style: the normal style when no assignment runs, and
        /// the selected style during an assignment or without a view model. A null item clears all
        /// checked nodes with a refresh. Otherwise the node found by content is checked and
        /// focused, after first being expanded when the hierarchy is ResourceFirst and an
        /// assignment is in progress.
        /// </summary>
        public void SetFocusedReviewItem(ReviewItemNodeDto focusedReviewItem)
        {
            tvReviewItemListing.Focus();

            ReviewItemListingViewModel viewmodel = this.DataContext as ReviewItemListingViewModel;
            if (viewmodel != null && !viewmodel.IsAssignmentInProgress)
            {
                tvReviewItems.RowStyle = this.Resources["RowStyle"] as Style;
            }
            else
            {
                tvReviewItems.RowStyle = this.Resources["SelectedRowStyle"] as Style;
            }
            if (focusedReviewItem != null)
            {
                TreeListNode selectedNode = tvReviewItems.GetNodeByContent(focusedReviewItem);
                if (selectedNode != null)
                {
                    if (viewmodel.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst && viewmodel.IsAssignmentInProgress)
                    {
                        ExpandTreeListRowData(selectedNode.Content as ReviewItemNodeDto);
                    }
                    SetFocusForSelectedNode(selectedNode);
                }
            }
            else
            {
                ClearFocusedNodes(true);
            }

        }

        /// <summary>
        /// Called after drops and transfers. It checks or unchecks every node in _dropNodes except
        /// those whose Id is in invalidReviewItemCollection, and sets the matching row style. With
        /// no drop nodes, it refocuses the first node in _selectedNodeCollection.
        /// </summary>
        public void SetFocusForSelectedNodes(bool isChecked = true, Collection<ReviewItemNodeDto>
            invalidReviewItemCollection = null)
        {
            DestroyAdorner();

            if (_dropNodes != null && _dropNodes.Any())
            {

                // ClearFocusedNodes empties _selectedNodeCollection first, so afterwards the
                // collection holds only the nodes checked in this loop.
                ClearFocusedNodes(false);
                ClearSelectedTreeItems();

                foreach (var dropNode in _dropNodes)
                {
                    if (invalidReviewItemCollection != null && invalidReviewItemCollection.Any())
                    {
                        ReviewItemNodeDto reviewItem = dropNode.Content as ReviewItemNodeDto;
                        if (invalidReviewItemCollection.Any(rec => rec.Id == reviewItem.Id))
                            continue;
                    }

                    // Resolved again by content, so the node the tree holds for that item is the
                    // one that gets checked.
                    TreeListNode selectedNode = tvReviewItems.GetNodeByContent(dropNode.Content);
                    if (selectedNode != null)
                    {
                        selectedNode.IsChecked = isChecked;
                        if (isChecked)
                            _selectedNodeCollection.Add(selectedNode);
                    }
                }

                if (isChecked)
                {
                    tvReviewItems.RowStyle = this.Resources["SelectedRowStyle"] as Style;
                }
                else { tvReviewItems.RowStyle = this.Resources["RowStyle"] as Style; }

                tvReviewItemListing.RefreshData();
            }
            else
            {
                var selectedNode = _selectedNodeCollection.FirstOrDefault();
                if (selectedNode != null)
                {
                    SetFocusForSelectedNode(selectedNode);
                }
            }
        }

        /// <summary>
        /// Makes one node the checked, focused node. Earlier checked nodes are unchecked, the grid
        /// selection is cleared and the selected row style is applied; FocusedNode is not moved
        /// during a double-click load.
        /// </summary>
        private void SetFocusForSelectedNode(TreeListNode selectedNode)
        {
            ClearFocusedNodes(false);

            ClearSelectedTreeItems();

            if (selectedNode != null)
            {
                TreeListNode selectedNodeInSource = tvReviewItems.GetNodeByContent(selectedNode.Content);
                if (selectedNodeInSource != null)
                {
                    selectedNodeInSource.IsChecked = true;
                }

                _selectedNodeCollection.Add(selectedNodeInSource);
            }

            tvReviewItems.RowStyle = this.Resources["SelectedRowStyle"] as Style;
            if (!_loadSelectedNodesOnDoubleClick)
            {
                FocusedNode = selectedNode;
            }
            tvReviewItemListing.RefreshData();
        }

        /// <summary>
        /// Records where focus is, so SetFocusOnAdjacentNode can restore a nearby node after the
        /// tree changes. Example: roots at handles 0, 5 and 9, and a focused child at handle 7
        /// under root 5, whose children sit at 6, 7 and 8; this gives root index 1 and child index
        /// 1. It returns the focused row handle, or -1 when nothing is focused or an exception
        /// occurs.
        /// </summary>
        public int GetCurrentFocussedNode()
        {
            try
            {
                    ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                    int levelAdjustValue = 0;
                if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
                {
                    levelAdjustValue = 1;
                }


                if (FocusedNode != null)
                {
                    int rowHandle = FocusedNode.RowHandle;
                    int rowHandleParent = -1;

                    if (FocusedNode.Level == 1 + levelAdjustValue)
                    {
                        rowHandleParent = FocusedNode.ParentNode.RowHandle;
                    }
                    else
                    {
                        rowHandleParent = FocusedNode.RowHandle;
                    }

                    // The defaults are reset first; a node at any other level matches no root and
                    // keeps them.
                    _parentRowId = 0;
                    _parentRowKey = String.Empty;
                    _childRowId = -1;

                    var Root = tvReviewItems.Nodes
                        .Where(a => a.Level == 0 + levelAdjustValue)
                        .OrderBy(a => a.RowHandle).ToList();

                    for (int i = 0; i < Root.Count; i++)
                    {
                        if (Root[i].RowHandle == rowHandleParent)
                        {
                            _parentRowId = i;
                            ReviewItemNodeDto item = Root[i].Content as ReviewItemNodeDto;
                            if (item != null)
                            {
                                _parentRowKey = item.Key;
                            }

                            var selectedParentRow = Root[i];
                            // do not search for a child node if resource filter is selected
                            if (FocusedNode.Level != 1 + levelAdjustValue)
                            {
                                break;
                            }

                            // The loop variable i is reused here; the break below ends the outer
                            // loop as well.
                            for (i = 0; i < selectedParentRow.Nodes.Count; i++)
                            {
                                if (selectedParentRow.Nodes[i].RowHandle == rowHandle)
                                {
                                    _childRowId = i;
                                    break;
                                }
                            }

                            break;

                        }
                    }
                }

                if (FocusedNode != null)
                {
                    return FocusedNode.RowHandle;
                }
            }
            catch { }
            return -1;
        }

        /// <summary>
        /// Restores focus from the position saved by GetCurrentFocussedNode, running at
        /// ApplicationIdle priority after higher-priority dispatcher work such as layout. Only
        /// roots with children are candidates: the root at the saved index is used, or the last
        /// root when the index is past the end. A matching Key on an expanded root with a saved
        /// child index focuses that child; otherwise the root itself is focused.
        /// </summary>
        public void SetFocusOnAdjacentNode(int rowHandle)
        {
            this.Dispatcher.Invoke(() =>
            {
                ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
                int levelAdjustValue = 0;
                if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
                {
                    levelAdjustValue = 1;
                }

                try
                {
                    if (!tvReviewItems.Nodes.Any())
                    {
                        return;
                    }

                    // Cleared first so that the null checks below can tell whether a candidate was
                    // found.
                    FocusedNode = null;

                    var root = tvReviewItems.Nodes
                        .Where(a => a.Level == 0 + levelAdjustValue && a.HasChildren)
                        .OrderBy(a => a.RowHandle).ToList();

                    // A saved root index past the end falls back to the last root, and the loop
                    // below then finds no index that high.
                    if (_parentRowId >= root.Count)
                    {
                        FocusedNode = root.LastOrDefault();
                    }

                    for (int i = 0; i < root.Count; i++)
                    {
                        if (i >= _parentRowId)
                        {
                            TreeListNode deepestNode = root[i];
                            ReviewItemNodeDto item = root[i].Content as ReviewItemNodeDto;
                            if (item != null)
                            {
                                String parentRowKey = item.Key;
                                if (!String.IsNullOrEmpty(_parentRowKey) && !String.IsNullOrEmpty(parentRowKey) && _parentRowKey == parentRowKey)
                                {
                                    // Example: saved child index 2 under an expanded root with key
                                    // K that now has two children; no index 2 exists, so the last
                                    // child, at index 1, is focused.
                                    if (root[i].IsExpanded && _childRowId != -1)
                                    {
                                        for (i = 0; i < deepestNode.Nodes.Count; i++)
                                        {
                                            if (i >= _childRowId)
                                            {
                                                FocusedNode = deepestNode.Nodes[i];
                                                break;
                                            }
                                        }

                                        if (FocusedNode != null)
                                        {
                                            break;
                                        }

                                        FocusedNode = deepestNode.Nodes.LastOrDefault();
                                        break;
                                    }
                                }


                                FocusedNode = deepestNode;
                                break;
                            }
                            else
                            {
                                FocusedNode = deepestNode;
                                break;
                            }
                        }
                    }

                    // Final fallback when no candidate root exists: the last top-level node.
                    if (FocusedNode == null)
                    {
                        FocusedNode = tvReviewItems.Nodes.LastOrDefault();
                    }
                }
                catch { }

            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        public TreeListNode FocusedNode
        {
            get { return tvReviewItems.FocusedNode; }
            set
            {
                tvReviewItems.FocusedNode = value;
            }
        }

        /// <summary>
        /// Unchecks every node recorded in _selectedNodeCollection, resolving each one again by
        /// content, then empties that collection and the grid selection. The selected row style is
        /// applied either way, and the data is refreshed only when isRefresh is true.
        /// </summary>
        public void ClearFocusedNodes(bool isRefresh = false)
        {
            if (_selectedNodeCollection != null && _selectedNodeCollection.Any())
            {
                foreach (var selectedNode in _selectedNodeCollection)
                {
                    if (selectedNode != null)
                    {
                        TreeListNode selectedNodeInSource = tvReviewItems.GetNodeByContent(selectedNode.Content);
                        if (selectedNodeInSource != null)
                        {
                            selectedNodeInSource.IsChecked = false;
                        }
                    }
                }

                _selectedNodeCollection.Clear();
            }

            ClearSelectedTreeItems();
            tvReviewItems.RowStyle = this.Resources["SelectedRowStyle"] as Style;
            if (isRefresh)
            {
                tvReviewItemListing.RefreshData();
            }
            _initialSelectedNode = null;
        }

        public List<ReviewItemNodeDto> GetExpandedNodeCollection()
        {
            // Collects the review item of each expanded node the iterator visits; a node whose
            // content is not a ReviewItemNodeDto adds a null entry.
            List<ReviewItemNodeDto> expandedRecviewItemList = new List<ReviewItemNodeDto>();

            TreeListNodeIterator iterator = new TreeListNodeIterator(tvReviewItems.Nodes, true);
            while (iterator.MoveNext())
            {
                TreeListNode node = iterator.Current;
                if (node.IsExpanded)
                {
                    ReviewItemNodeDto reviewItem = node.Content as ReviewItemNodeDto;
                    expandedRecviewItemList.Add(reviewItem);
                }
            }

            return expandedRecviewItemList;
        }

        public List<ReviewItemNodeDto> GetSelectedNodes()
        {
            // Converts every node in the custom selection, roots included, to its review item.
            var selectedReviewItems = new List<ReviewItemNodeDto>();
            if (GetSelectedTreeNodes().Any())
            {
                GetSelectedTreeNodes().ForEach(node =>
                {
                    selectedReviewItems.Add(node.Content as ReviewItemNodeDto);
                });
            }

            return selectedReviewItems;
        }

        public List<DevExpress.Xpf.Grid.TreeListNode> GetSelectedChildTreeNodes()
        {
            // Narrows the custom selection to child rows one level below the roots, which is level
            // 2 when the user-id level is on.
            ReviewItemListingViewModel viewModel = this.DataContext as ReviewItemListingViewModel;
            int levelAdjustValue = 0;
            if (viewModel.DisplayUserIdInReviewItemHierarchyUserId)
            {
                levelAdjustValue = 1;
            }

            if (_customSelection != null)
            {
                return _customSelection.Where(a => a.Level == 1 + levelAdjustValue).ToList();
            }
            else { return new List<TreeListNode>(); }

        }

        public List<DevExpress.Xpf.Grid.TreeListNode> GetSelectedTreeNodes()
        {
            // Returns the list itself, not a copy.
            return _customSelection;
        }

        public ReviewItemListingPosition GetReviewItemListingPosition()
        {
            // Height and width are the main panel's rendered size, and Top comes from GetTop on
            // that panel.
            return new ReviewItemListingPosition { Height = this.pnlMain.ActualHeight, Top = this.pnlMain.GetTop(), Width = this.pnlMain.ActualWidth };
        }

        #endregion
    }
}
