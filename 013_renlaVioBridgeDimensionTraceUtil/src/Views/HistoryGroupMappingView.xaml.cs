/*
 * Code-behind for a modal DevExpress window where the user maps TKO variables onto resource and
 * item variable rows, sets required flags and switches the group assignment history type. The
 * HistoryGroupMappingViewModel taken from DataContext makes the actual data changes. The
 * constructor restores window bounds, layout widths and column widths from IAppConfigService
 * settings, and the Closing handler writes them back once the view model agrees to close. A drag
 * starts in the TKO grid, where the StartDrag handler stores the dragged HistoryTkoVariable in
 * _sourceCellValue. The drop callback then hit-tests the resource grid, falls back to the item
 * grid, and passes the target row and variable name to the view model. Most handlers use
 * _viewModel, which is assigned only in the Loaded handler, so they depend on the window having
 * loaded.
 */
using DevExpress.Data;
using renlaVio.Bridge.DimensionTraceUtility.Controls;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.UILib;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Collections.Specialized;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Common;
using DevExpress.Xpf.Bars;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IHistoryGroupMappingView))]
    public partial class HistoryGroupMappingView : DevExpress.Xpf.Core.DXWindow, IHistoryGroupMappingView, IDragDropView
    {
        /// <summary>
        /// Drag source shared between the two drag handlers: tkoVariableDragDropManager_StartDrag
        /// sets it, and OnResourceDrop reads its VariableName to build the mapping.
        /// </summary>
        HistoryTkoVariable _sourceCellValue = null;
        private bool _gridDropMonitorTimerEnabled;
        /// <summary>
        /// Assigned from DataContext in the Loaded handler, not in the constructor, so any handler
        /// that uses it must run after the window has loaded.
        /// </summary>
        private HistoryGroupMappingViewModel _viewModel;
        private IAppConfigService _appConfigService;
        /// <summary>
        /// Re-entrancy guard for ckEdit_EditValueChanging, set while the view model updates a
        /// required status so that change events raised during that update pass straight through.
        /// </summary>
        private bool _updateIsRequiredStatus;

        public HistoryGroupMappingView()
        {
            this.InitializeComponent();
            // Resets focus and scroll position of the TKO grid whenever its sort columns change;
            // see gvTkoDetailsSortInfo_CollectionChanged.
            this.gvTkoDetails.SortInfo.CollectionChanged += new NotifyCollectionChangedEventHandler(gvTkoDetailsSortInfo_CollectionChanged);
            this.Loaded += (s, args) =>
            {
                // DataContext is read here because it is not yet available in the constructor;
                // every later use of _viewModel relies on this assignment.
                _viewModel = this.DataContext as HistoryGroupMappingViewModel;
                if (_viewModel.GroupEditModeActive)
                {
                    _viewModel.LoadAssignmentHistoryGroup();
                }
            };

            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            double? top = null;
            double? left = null;
            double? height = null;
            double? width = null;

            // Saved height acts as the marker that any bounds were stored at all; the four values
            // are then copied one by one, so a partly saved set leaves some of them null.
            if (_appConfigService.Settings.UISetings.HistoryMappingWindowHeight.HasValue)
            {
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTop.HasValue)
                {
                    top = _appConfigService.Settings.UISetings.HistoryMappingWindowTop;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowLeft.HasValue)
                {
                    left = _appConfigService.Settings.UISetings.HistoryMappingWindowLeft;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowHeight.HasValue)
                {
                    height = _appConfigService.Settings.UISetings.HistoryMappingWindowHeight;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowWidth.HasValue)
                {
                    width = _appConfigService.Settings.UISetings.HistoryMappingWindowWidth;
                }
            }

            // Saved bounds are applied only when all four exist and the rectangle is still on a
            // screen, so a window last closed on a monitor that is now gone opens centred instead.
            if (left.HasValue && top.HasValue && width.HasValue && height.HasValue && UILib.Utility.IsOnScreen(left.Value, top.Value,
                    width.Value, height.Value))
            {
                this.Top = top.Value;
                this.Left = left.Value;
                this.Height = height.Value;
                this.Width = width.Value;

                // Layout and column widths are restored only with the saved position, and only
                // when positive. A saved Width that was never set explicitly is NaN, and NaN > 0
                // is false, so such a value is skipped.
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth.Value > 0)
                    {
                        this.resourceLayout.Width = _appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth.Value;
                    }
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth.Value > 0)
                    {
                        this.tkoLayoutGroup.Width = _appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth.Value;
                    }
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth.Value > 0)
                    {
                        // Columns[0] and Columns[1] are taken by index here and in the Closing
                        // handler, so the column order in the XAML must stay fixed for saved
                        // widths to land on the right columns.
                        this.gvDetails.Columns[0].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth.Value;
                    }
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth.Value > 0)
                    {
                        this.gvDetails.Columns[1].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth.Value;
                    }
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth.Value > 0)
                    {
                        this.gvItemDetails.Columns[0].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth.Value;
                    }
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth.Value > 0)
                    {
                        this.gvItemDetails.Columns[1].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth.Value;
                    }
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth.Value > 0)
                    {
                        this.gvTkoDetails.Columns[0].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth.Value;
                    }
                }


                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth.HasValue)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth.Value > 0)
                    {
                        this.gvTkoDetails.Columns[1].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth.Value;
                    }
                }               
            }
            else
            {
                // Fallback when any bound is missing or the saved rectangle is off screen.
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // Owner is the application's main window, which the Closing handler reactivates and
            // whose ShellViewModel it updates.
            this.Owner = Application.Current.MainWindow;

            this.Closing += (s, args) =>
            {
                // If the view model refuses to close, the event is cancelled before anything is
                // saved, so the window stays open and the settings keep their old values.
                if (!(this.DataContext as HistoryGroupMappingViewModel).CanClose())
                {
                    args.Cancel = true;
                    return;
                }

                _viewModel.OnClose();
                (this.Owner.DataContext as ShellViewModel).ShowMapping = false;

                // Writes the current geometry into the in-memory settings object. Column widths
                // use ActualWidth, while the two layout groups store Width, which can be NaN if it
                // was never set.
                _appConfigService.Settings.UISetings.HistoryMappingWindowTop = this.Top;
                _appConfigService.Settings.UISetings.HistoryMappingWindowLeft = this.Left;
                _appConfigService.Settings.UISetings.HistoryMappingWindowHeight = this.Height;
                _appConfigService.Settings.UISetings.HistoryMappingWindowWidth = this.Width;

                _appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth = resourceLayout.Width;

                _appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth = tkoLayoutGroup.Width;

                _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth = this.gvDetails.Columns[0].ActualWidth;

                _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth = this.gvDetails.Columns[1].ActualWidth;

                _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth = this.gvItemDetails.Columns[0].ActualWidth;

                _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth = this.gvItemDetails.Columns[1].ActualWidth;

                _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth = this.gvTkoDetails.Columns[0].ActualWidth;

                _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth = this.gvTkoDetails.Columns[1].ActualWidth;

                _viewModel.OnClose();
                // Returns focus to the main window after this dialog closes.
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }                
            };

            //Resource Variable
            DragManager.SetDropTargetFactory(this.gvDetails, new DragDropManagerFactory());
            // Both variable grids get the same setup: a drop-target factory plus a DragDropManager
            // built with this view, which is then attached to the grid and registered on it.
            DragDropManager gridResourceVariableDragDropManager = new DragDropManager(this);
            gridResourceVariableDragDropManager.Attach(gvDetails);
            DragDropManagerBase.SetDragDropManager(gvDetails, gridResourceVariableDragDropManager);

            //Item Variable
            DragManager.SetDropTargetFactory(this.gvItemDetails, new DragDropManagerFactory());
            // Item grid is wired exactly like the resource grid above, so a TKO variable can be
            // dropped on either one.
            DragDropManager gridItemVariableDragDropManager = new DragDropManager(this);
            gridItemVariableDragDropManager.Attach(gvItemDetails);
            DragDropManagerBase.SetDragDropManager(gvItemDetails, gridItemVariableDragDropManager);
        }

        /// <summary>
        /// Window resizes and the detail panel's load both recompute the panel height limits.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AdjustGridSize();
        }

        private void pnlDetails_Loaded(object sender, RoutedEventArgs e)
        {
            AdjustGridSize();
        }

        /// <summary>
        /// Caps both detail panels at the window height minus 140 so they scroll inside the window
        /// instead of growing past it. A 600-high window gives MaxHeight 460; at 140 or less
        /// nothing changes and the previous limits remain.
        /// </summary>
        private void AdjustGridSize()
        {
            if (this.ActualHeight <= 0 || (this.ActualHeight - 140) <= 0)
            {
                return;
            }

            this.pnlVariableDetails.MaxHeight = this.ActualHeight - 140;
            this.pnlTkoDetails.MaxHeight = this.ActualHeight - 140;
        }

        /// <summary>
        /// Public entry point that recomputes panel heights on request.
        /// </summary>
        public void HistoryMappingLoaded()
        {
            AdjustGridSize();
        }

        /// <summary>
        /// Clears selection and sets the focused handle to int.MinValue, DevExpress's invalid row
        /// handle, so new items start with no row selected or focused.
        /// </summary>
        private void gvSystemDetails_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            GridControl control = sender as GridControl;
            if (control != null) { 
                control.SelectedItems.Clear();
                control.View.FocusedRowHandle = int.MinValue;
            }
        }

        /// <summary>
        /// Same reset as above for the resource grid: a new ItemsSource leaves no stale selection
        /// or focused row.
        /// </summary>
        private void gvDetails_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            GridControl control = sender as GridControl;
            if (control != null)
            {
                control.SelectedItems.Clear();
                control.View.FocusedRowHandle = int.MinValue;
            }
        }

        /// <summary>
        /// Gives column headers a three-state cycle. After ascending and descending, the next click
        /// removes sorting, and marking the event handled stops the grid from flipping back to
        /// ascending.
        /// </summary>
        private void gvDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same three-state sort cycle for the TKO grid's headers.
        /// </summary>
        private void gvTkoDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same three-state sort cycle for the item grid's headers.
        /// </summary>
        private void gvItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same three-state sort cycle, for the view named gvTkoItemDetailsView.
        /// </summary>
        private void gvTkoItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = ColumnSortOrder.None;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Decides whether a drag from the TKO grid may start and records its source. The field is
        /// cleared first so that a rejected or aborted drag leaves no earlier variable for
        /// OnResourceDrop to use.
        /// </summary>
        private void tkoVariableDragDropManager_StartDrag(object sender, DevExpress.Xpf.Grid.DragDrop.GridStartDragEventArgs e)
        {
            this._sourceCellValue = null;

            TableViewHitInfo hitInfo = e.HitInfo;
            if (hitInfo == null || hitInfo.Column == null)
            {
                return;
            }

            // Resolves the cell under the pointer to its bound row, because the event gives only a
            // hit position.
            FrameworkElement cell = gvTkoDetailsView.GetCellElementByRowHandleAndColumn(hitInfo.RowHandle, hitInfo.Column);
            if (cell == null || cell.DataContext == null)
            {
                return;
            }

            HistoryTkoVariable historyTkoVariable = ((DevExpress.Xpf.Grid.GridCellData)cell.DataContext).RowData?.Row as HistoryTkoVariable;
            // Hidden TKO variables cannot be dragged.
            if (historyTkoVariable == null || !historyTkoVariable.TkoVariableVisible)
            {
                e.CanDrag = false;
                return;
            }

            _sourceCellValue = historyTkoVariable;

            // A variable with an empty display name cannot be dragged either, though it remains
            // stored in _sourceCellValue.
            if (string.IsNullOrEmpty(_sourceCellValue?.VariableDisplayName?.ToString()))
            {
                e.CanDrag = false;
            }
        }

        /// <summary>
        /// Adds a Delete Mapping entry to the resource grid's context menu when at least one
        /// selected row has a FromVariableName. The click clears every row selected when the menu
        /// opened, including unmapped ones, because the lambda captures this list.
        /// </summary>
        private void gvDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            List<ResourceVariableAssignment> selectedItems = new List<ResourceVariableAssignment>();
            foreach (var handle in this.gvDetails.GetSelectedRowHandles())
            {
                var rowData = this.gvDetails.GetRow(handle) as ResourceVariableAssignment;
                selectedItems.Add(rowData);
            }

            bool hasMapping = false;
            foreach (var sourceItem in selectedItems)
            {
                if (!string.IsNullOrEmpty(sourceItem.FromVariableName))
                {
                    hasMapping = true;
                }
            }

            if (hasMapping)
            {
                BarButtonItem resetButtonItem = new BarButtonItem() { Name = "btnDeleteMapping", Content = "Delete Mapping" };
                resetButtonItem.ItemClick += (s, args) => 
                {
                    _viewModel.ClearResourceVariableMapping(selectedItems);
                };

                e.Customizations.Add(resetButtonItem);
            }
        }

        /// <summary>
        /// Item grid version of the menu above: the Delete Mapping entry appears only when a
        /// selected row is already mapped, and clicking it passes the whole captured selection to
        /// ClearItemVariableMapping.
        /// </summary>
        private void gvItemDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            List<ItemVariableAssignment> selectedItems = new List<ItemVariableAssignment>();
            foreach (var handle in this.gvItemDetails.GetSelectedRowHandles())
            {
                var rowData = this.gvItemDetails.GetRow(handle) as ItemVariableAssignment;
                selectedItems.Add(rowData);
            }

            bool hasMapping = false;
            foreach (var sourceItem in selectedItems)
            {
                if (!string.IsNullOrEmpty(sourceItem.FromVariableName))
                {
                    hasMapping = true;
                }
            }

            if (hasMapping)
            {
                BarButtonItem resetButtonItem = new BarButtonItem() { Name = "btnDeleteMapping", Content = "Delete Mapping" };
                resetButtonItem.ItemClick += (s, args) =>
                {
                    _viewModel.ClearItemVariableMapping(selectedItems);
                };

                e.Customizations.Add(resetButtonItem);
            }
        }

        /// <summary>
        /// Drag-leave and drag-over callbacks do nothing; all drop logic is in OnResourceDrop.
        /// </summary>
        public void OnResourceDragLeave()
        {          
        }

        public void OnResourceDragOver(object objSourceManager, UIElement source, Point pt)
        {
        }

        /// <summary>
        /// Completes a drop by hit-testing the current mouse position. The resource grid is tried
        /// first, and the item grid only when nothing in the resource grid is under the pointer.
        /// The hit element is walked up to its GridRow to find the target assignment, which is
        /// passed with the dragged variable's VariableName.
        /// </summary>
        public void OnResourceDrop(object sourceManager, UIElement source, Point pt)
        {
            if (_sourceCellValue != null)
            {
                var mousePos = Mouse.GetPosition(this.gvDetails);
                var hitTest = this.gvDetails.InputHitTest(mousePos) as DependencyObject;
                if (hitTest != null)
                {
                    // Hit-testing returns an inner visual such as text inside a cell, so the code
                    // climbs to the enclosing GridRow to reach its RowData.
                    FrameworkElement row = LayoutHelper.FindParentObject<GridRow>(hitTest);
                    if (row != null && row.DataContext != null)
                    {
                        ResourceVariableAssignment targetItem = (row.DataContext as RowData).Row as ResourceVariableAssignment;
                        _viewModel.UpdateResourceVariableMapping(targetItem, _sourceCellValue.VariableName.ToString());
                    }
                }
                else
                {
                    mousePos = Mouse.GetPosition(this.gvItemDetails);
                    hitTest = this.gvItemDetails.InputHitTest(mousePos) as DependencyObject;
                    if (hitTest != null)
                    {
                        FrameworkElement row = LayoutHelper.FindParentObject<GridRow>(hitTest);
                        if (row != null && row.DataContext != null)
                        {
                            ItemVariableAssignment targetItem = (row.DataContext as RowData).Row as ItemVariableAssignment;
                            _viewModel.UpdateItemVariableMapping(targetItem, _sourceCellValue.VariableName.ToString());
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Depth-first, pre-order search of the visual tree that returns the first descendant of
        /// type childItem, or null. Each child is tested before its own descendants and before
        /// later siblings, so for children A and B it searches A, then A's subtree, then B.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
           where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the window modally and blocks the caller until it closes.
        /// </summary>
        public void ShowDialogEx()
        {
            base.ShowDialog();
        }

        /// <summary>
        /// Shows the group's history type as text. Any type other than FullyAutomatic shows as Semi
        /// Automatic, and with no GroupAssignmentHistory the text is left unchanged.
        /// </summary>
        public void LoadGroupAssignmentHistory()
        {
            if (_viewModel.GroupAssignmentHistory != null)
            {
                if(_viewModel.GroupAssignmentHistoryType == AssignmentHistoryType.FullyAutomatic)
                {
                    this.txtAssignmentHistory.Text = "Fully Automatic";
                }
                else
                {
                    this.txtAssignmentHistory.Text = "Semi Automatic";
                }
            }
        }

        /// <summary>
        /// Stretches the TKO grid to the layout group minus 2 and gives VariableDisplayName
        /// whatever IsRequired leaves. With a grid ActualWidth of 398 and IsRequired at 80, the
        /// display column gets 398 - 2 - 80 = 316.
        /// </summary>
        private void tkoLayoutGroup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.gvTkoDetails.Width = tkoLayoutGroup.ActualWidth - 2;
            this.gvTkoDetails.Columns.GetColumnByFieldName("VariableDisplayName").Width = this.gvTkoDetails.ActualWidth - 2 - this.gvTkoDetails.Columns.GetColumnByFieldName("IsRequired").ActualWidth;
        }

        /// <summary>
        /// Same stretching for both variable grids: each fills the resource layout minus 2, and its
        /// FromVariableDisplayName column takes the width left after ToVariableName.
        /// </summary>
        private void resourceLayout_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.gvItemDetails.Width = resourceLayout.ActualWidth - 2;
            this.gvItemDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").Width = this.gvItemDetails.ActualWidth - 2 - this.gvItemDetails.Columns.GetColumnByFieldName("ToVariableName").ActualWidth;
            this.gvDetails.Width = resourceLayout.ActualWidth - 2;
            this.gvDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").Width = this.gvDetails.ActualWidth - 2 - this.gvDetails.Columns.GetColumnByFieldName("ToVariableName").ActualWidth;
        }

        private void pnlRoot_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {           
        }

        /// <summary>
        /// Scrolls the outer panel by the wheel delta and marks the event handled, so the grids
        /// inside don't take the wheel. One notch (Delta 120) moves the offset up by 120; a
        /// negative delta moves it down.
        /// </summary>
        private void pnlVariableDetails_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            this.pnlVariableDetailsScrollbar.ScrollToVerticalOffset(this.pnlVariableDetailsScrollbar.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Same wheel handling for the TKO panel's scroll viewer.
        /// </summary>
        private void pnlTkoDetails_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            this.pnlTkoScrollbar.ScrollToVerticalOffset(this.pnlTkoScrollbar.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Replaces the detail panel with a message. A null or empty message gets the default text
        /// about a missing Dimension Quantity.
        /// </summary>
        public void HideMappingDetails(string message = null)
        {
            if(string.IsNullOrEmpty(message))
            {
                message = "Bridge mapping cannot be displayed for incomplete traces until you have specified a Dimension Quantity (Count, Length, Perimeter, Area)";
            }

            this.txtNoMapping.Text = message;
            this.pnlDetails.Visibility = Visibility.Collapsed;
            this.txtNoMapping.Visibility = Visibility.Visible;
        }

        public void ShowMainView()
        {
            this.pnlMain.Visibility = Visibility.Visible;
        }

        public void HideMainView()
        {
            this.pnlMain.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sends user changes of a required-flag checkbox to the view model, with the checkbox Tag
        /// as the key. Only changes made while the box is under the mouse or has keyboard focus are
        /// sent.
        /// </summary>
        private void ckEdit_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (_updateIsRequiredStatus)
            {
                return;
            }

            var ckEdit = e.OriginalSource as CheckEdit;
            if (ckEdit != null && ckEdit.Tag != null) 
            {
                if (ckEdit.IsMouseOver || ckEdit.IsKeyboardFocused)
                {
                    _updateIsRequiredStatus = true;
                    // If the view model returns a status other than the requested value, the edit
                    // is cancelled. For example, a click to check that gets back false or null
                    // leaves the box unchecked.
                    bool? status = _viewModel.UpdateExtensionVariableRequiredStatus(ckEdit.Tag.ToString(), true);
                    if (status != (bool)e.NewValue)
                    {
                        e.IsCancel = true;
                        e.Handled = true;
                    }
                    // Guard is lowered after the update so the next user edit is processed again.
                    _updateIsRequiredStatus = false;
                }
            }
        }

        /// <summary>
        /// Reverses HideMappingDetails and also shows the group assignment history action and text.
        /// </summary>
        public void ShowGroupMappingDetails()
        {
            this.pnlMain.Visibility = Visibility.Visible;
            this.pnlGroupAssignmentHistoryAction.Visibility = Visibility.Visible;
            this.txtGroupAssignmentHistory.Visibility = Visibility.Visible;
            this.pnlDetails.Visibility  = Visibility.Visible;
            this.txtNoMapping.Visibility = Visibility.Collapsed;
        }

        public void HideGroupEditView()
        {
        }

        /// <summary>
        /// Swaps the main panel for the group edit prompt; HideGroupEditActivateOption swaps them
        /// back.
        /// </summary>
        public void ShowGroupEditActivateOption()
        {
            this.pnlMain.Visibility = Visibility.Collapsed;            
            this.pnlGroupEditOption.Visibility = Visibility.Visible;
        }

        public void HideGroupEditActivateOption()
        {
            this.pnlMain.Visibility = Visibility.Visible;
            this.pnlGroupEditOption.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Asks the view model for group edit mode; this handler reads DataContext directly instead
        /// of _viewModel.
        /// </summary>
        private void btnStartGroupEdit_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as HistoryGroupMappingViewModel).RequestGroupEdit();
        }

        /// <summary>
        /// Closing runs the Closing handler, which can cancel the close if the view model's
        /// CanClose returns false.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Toggles the history type: SemiAutomatic becomes FullyAutomatic, and any other value,
        /// FullyAutomatic included, becomes SemiAutomatic.
        /// </summary>
        private void btnGroupAssignmentHistory_Click(object sender, RoutedEventArgs e)
        {
            bool showAssignmentHistory = false;
            if (_viewModel.GroupAssignmentHistoryType == AssignmentHistoryType.SemiAutomatic)
            {
                showAssignmentHistory = true;
            }

            if(showAssignmentHistory)
            {
                _viewModel.UpdateGroupAssignmentHistoryType(AssignmentHistoryType.FullyAutomatic);
            }
            else
            {
                _viewModel.UpdateGroupAssignmentHistoryType(AssignmentHistoryType.SemiAutomatic);
            }
        }

        /// <summary>
        /// These three setters only copy the given text into the matching tooltip text blocks.
        /// </summary>
        public void UpdateApproveHistoryTooltip(string value)
        {
            this.txtApproveHistoryTooltip.Text = value;
        }

        public void UpdateHistoryTypeSelectionTooltip(string value)
        {
            this.txtHistoryTypeSelectionTooltip.Text = value;
        }

        public void UpdateExtensionTooltip(string value)
        {
            this.txtExtensionTooltip.Text = value;
        }

        private void gvTkoDetails_EndSorting(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Trims the TKO grid's built-in context menu to remove column chooser, grouping, best fit
        /// and sorting entries. On the header menu of the colRequired column, it also adds a Clear
        /// entry.
        /// </summary>
        private void gvTkoDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Remove column chooser
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });

            // Remove grouping options from the menu
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemUnGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });

            // Remove Best Fit commands
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });

            // Remove sorting commands from the context menu
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemClearSorting" });

            GridColumn gridColumn = e.MenuInfo.Column as GridColumn;
            if (e.MenuType == GridMenuType.Column && gridColumn != null && gridColumn.Name == "colRequired")
            {
                BarButtonItem resetButtonItem = new BarButtonItem() { Name = "btnClearRequiredStatus", Content = "Clear" };
                resetButtonItem.ItemClick += (s, args) =>
                {
                    _viewModel.ClearRequiredStatus();
                };
                // Enabled state is read once when the menu opens, so it reflects the view model at
                // that moment.
                resetButtonItem.IsEnabled = _viewModel.CanClearRequiredStatus();

                e.Customizations.Add(resetButtonItem);
            }


        }
        /// <summary>
        /// Any change to the TKO grid's sort columns focuses row 0 and scrolls the panel to the
        /// top, so the user sees the start of the newly sorted list.
        /// </summary>
        void gvTkoDetailsSortInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.gvTkoDetails.View.FocusedRowHandle = 0;
            this.pnlTkoScrollbar.ScrollToVerticalOffset(0);
        }
    }
}
