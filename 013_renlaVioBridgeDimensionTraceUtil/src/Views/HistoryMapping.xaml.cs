/*
 * Code-behind for a modal window that maps history values: the user drags a row from the Tko
 * variable grid onto a row of the resource or item variable assignment grid, and the view model
 * records the mapping. The constructor restores the window's position, layout widths and grid
 * column widths from the app config settings, and the Closing handler writes them back. A drag
 * start in the Tko grid stores the source row in _sourceCellValue, and OnResourceDrop later reads
 * it to find the target row under the mouse. Context menus, checkbox handlers and public show and
 * hide methods forward work to the view model, which is captured from DataContext on Loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Waf.Applications;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Bars;
using CommonServiceLocator;
using renlaVio.Bridge.UILib;
using System.Windows.Threading;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Controls;
using System.Collections;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.Common;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for HistoryMapping.xaml
    /// </summary>
    [Export(typeof(IHistoryMappingView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HistoryMapping : DXWindow, IHistoryMappingView, IModalView, IView, IDragDropView
    {
        /// <summary>
        /// Tko row recorded when a drag starts in the Tko grid. It is reset to null at every drag
        /// start and read by OnResourceDrop, which does nothing while it is null.
        /// </summary>
        private HistoryTkoVariable _sourceCellValue;

        private bool _gridDropMonitorTimerEnabled;

        /// <summary>
        /// View model taken from DataContext in the Loaded handler. It stays null until then, so
        /// every handler that calls it relies on the window having loaded.
        /// </summary>
        HistoryMappingViewModel _viewModel;

        /// <summary>
        /// Resolved from the service locator in the constructor. Its Settings.UISetings hold the
        /// window geometry and column widths that are read at construction and written back in the
        /// Closing handler.
        /// </summary>
        IAppConfigService _appConfigService;

        public HistoryMapping()
        {
            InitializeComponent();

            // Any change to the Tko grid's sort list moves focus back to the first row and scrolls
            // its panel to the top (see gvTkoDetailsSortInfo_CollectionChanged).
            gvTkoDetails.SortInfo.CollectionChanged += this.gvTkoDetailsSortInfo_CollectionChanged;

            // The view model is not yet the DataContext while the constructor runs, so it is
            // captured once the window has loaded.
            this.Loaded += delegate(object s, RoutedEventArgs args)
            {
                _viewModel = this.DataContext as HistoryMappingViewModel;
            };

            #region Read Previous UI Settings
            double? left = null;
            double? top = null;
            double? height = null;
            double? width = null;

            _appConfigService = ServiceLocator.Current.GetInstance(typeof(IAppConfigService)) as IAppConfigService;

            // A stored height serves as the sign that geometry was saved before. Without it all
            // four values stay null and the window is centered.
            if (_appConfigService.Settings.UISetings.HistoryMappingWindowHeight.HasValue)
            {
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTop.HasValue)
                    top = _appConfigService.Settings.UISetings.HistoryMappingWindowTop;
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowLeft.HasValue)
                    left = _appConfigService.Settings.UISetings.HistoryMappingWindowLeft;
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowHeight.HasValue)
                    height = _appConfigService.Settings.UISetings.HistoryMappingWindowHeight;
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowWidth.HasValue)
                    width = _appConfigService.Settings.UISetings.HistoryMappingWindowWidth;
            }

            // All four values must be present and the rectangle must pass Utility.IsOnScreen. If
            // either condition fails, none of the saved layout or column widths are applied and
            // the XAML defaults stay.
            if (left != null && top != null && width != null && height != null &&
               Utility.IsOnScreen(left.Value, top.Value, width.Value, height.Value))
            {
                Top = (double)top;
                Left = (double)left;
                Height = (double)height;
                Width = (double)width;

                #region - Left Right layout width -
                // Only stored widths greater than zero are applied; null or non-positive values
                // leave the XAML width untouched.
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth.Value > 0)
                        resourceLayout.Width = _appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth.Value;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth.Value > 0)
                        tkoLayoutGroup.Width = _appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth.Value;
                }
                #endregion

                #region - Grid From Var and To Var column width-
                // Columns are addressed by index 0 and 1. The Closing handler saves from the same
                // indexes, so the two must stay in step if the column order in XAML changes.
                if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth.Value > 0)
                        gvDetails.Columns[0].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth.Value;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth.Value > 0)
                        gvDetails.Columns[1].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth.Value;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth.Value > 0)
                        gvItemDetails.Columns[0].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth.Value;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth.Value > 0)
                        gvItemDetails.Columns[1].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth.Value;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth.Value > 0)
                        gvTkoDetails.Columns[0].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth.Value;
                }

                if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth != null)
                {
                    if (_appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth.Value > 0)
                        gvTkoDetails.Columns[1].Width = _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth.Value;
                }
                #endregion
            }
            else
            {
                // Used when no complete saved geometry exists or the saved rectangle fails the
                // on-screen check.
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            #endregion

            // Setting the main window as owner keeps this window above it. The Closing handler
            // also reads ShowMapping through Owner.DataContext.
            Owner = Application.Current.MainWindow;

            //Look for closing event raised by user closing the window via the windows close botton
            Closing += delegate(object s, System.ComponentModel.CancelEventArgs args) 
            {
                (this.Owner.DataContext as ShellViewModel).ShowMapping = false;

                #region -Persist UI layout settings-

                // Window position and size and the two layout group Width values are saved as they
                // stand at closing, so they are restored on the next open.
                _appConfigService.Settings.UISetings.HistoryMappingWindowTop = this.Top;
                _appConfigService.Settings.UISetings.HistoryMappingWindowLeft = this.Left;
                _appConfigService.Settings.UISetings.HistoryMappingWindowHeight = this.Height;
                _appConfigService.Settings.UISetings.HistoryMappingWindowWidth = this.Width;
                _appConfigService.Settings.UISetings.HistoryMappingWindowResourceLayoutWidth = this.resourceLayout.Width;
                _appConfigService.Settings.UISetings.HistoryMappingWindowTkoLayoutWidth = this.tkoLayoutGroup.Width;

                // Column widths are saved from ActualWidth, the rendered width, so the next open
                // gets a concrete pixel value.
                _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridFromVarColumnWidth = this.gvDetails.Columns[0].ActualWidth;
                _appConfigService.Settings.UISetings.HistoryMappingWindowResourceGridToVarColumnWidth = this.gvDetails.Columns[1].ActualWidth;

                _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridFromVarColumnWidth = this.gvItemDetails.Columns[0].ActualWidth;
                _appConfigService.Settings.UISetings.HistoryMappingWindowItemGridToVarColumnWidth = this.gvItemDetails.Columns[1].ActualWidth;

                _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridFromVarColumnWidth = this.gvTkoDetails.Columns[0].ActualWidth;
                _appConfigService.Settings.UISetings.HistoryMappingWindowTkoGridToVarColumnWidth = this.gvTkoDetails.Columns[1].ActualWidth;
                #endregion

                // Hands focus back to the main window as this one goes away.
                if (Owner != null)
                {
                    Owner.Activate();
                }

                // The view model is told last, after the layout values have been captured.
                _viewModel.OnClose();
            };

            #region -Drag Drop Custom-

            // The resource and item grids each get their own drop-target factory and drag-drop
            // manager. Each manager is built with this window, which implements IDragDropView
            // through OnResourceDragLeave, OnResourceDragOver and OnResourceDrop below.
            DragDropManagerFactory resourceFactory = new DragDropManagerFactory();

            DragManager.SetDropTargetFactory(gvDetails, resourceFactory);

            DragDropManager resourceDragDropManager = new DragDropManager(this);
            resourceDragDropManager.Attach(gvDetails);
            DragDropManagerBase.SetDragDropManager(gvDetails, resourceDragDropManager);

            
            

            // Same wiring as for gvDetails, applied to the item variable grid.
            DragDropManagerFactory itemFactory = new DragDropManagerFactory();

            DragManager.SetDropTargetFactory(gvItemDetails, itemFactory);

            DragDropManager itemDragDropManager = new DragDropManager(this);
            itemDragDropManager.Attach(gvItemDetails);
            DragDropManagerBase.SetDragDropManager(gvItemDetails, itemDragDropManager);
            
            #endregion
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AdjustGridSize();
        }

        private void pnlDetails_Loaded(object sender, RoutedEventArgs e)
        {
            AdjustGridSize();
        }

        private void AdjustGridSize()
        {
            // Caps both detail panels at the window height minus 110 px so their content scrolls
            // inside the window. For example, an ActualHeight of 600 gives a MaxHeight of 490. A
            // window 110 px tall or less returns early, because the cap would be zero or negative.
            if (ActualHeight <= 0 || ActualHeight - 110 <= 0)
            {
                return;
            }

            pnlVariableDetails.MaxHeight = ActualHeight - 110;
            pnlTkoDetails.MaxHeight = ActualHeight - 110;
        }

        /// <summary>
        /// Window and Grid auto resize
        /// </summary>
        public void HistoryMappingLoaded()
        {
            // Lets the view model apply the same panel height cap from outside.
            AdjustGridSize();
        }

        private void gvSystemDetails_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            GridControl grid = (sender as GridControl);

            // After the grid's data source is replaced, this clears the selection and sets focus
            // to InvalidRowHandle (no focused row), so nothing from the old data stays selected.
            if (grid != null)
            {
                grid.SelectedItems.Clear();
                grid.View.FocusedRowHandle = GridControl.InvalidRowHandle;
            }
        }

        private void gvDetails_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            GridControl grid = (sender as GridControl);

            // Same reset as gvSystemDetails_ItemsSourceChanged: clears the selection and focus
            // when the grid's data source changes.
            if (grid != null)
            {
                grid.SelectedItems.Clear();
                grid.View.FocusedRowHandle = GridControl.InvalidRowHandle;
            }
        }

        //This is to try prevent bug found in devexpress upgrade v13.2=> v14.1 that sort column stop working
        private void gvDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            // A header click on a column already sorted descending clears its sort and marks the
            // event handled, so the grid's own click handling does not run. Clicks on columns in
            // any other sort state pass through unchanged.
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        //This is to try prevent bug found in devexpress upgrade v13.2=> v14.1 that sort column stop working
        private void gvTkoDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            // Same descending-to-none handling as gvDetailsView_ColumnHeaderClick, for the Tko
            // grid.
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        //This is to try prevent bug found in devexpress upgrade v13.2=> v14.1 that sort column stop working
        private void gvItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            // Same descending-to-none handling as gvDetailsView_ColumnHeaderClick, for the item
            // grid.
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        //This is to try prevent bug found in devexpress upgrade v13.2=> v14.1 that sort column stop working
        private void gvTkoItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            // Same descending-to-none handling as gvDetailsView_ColumnHeaderClick.
            if (e.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only allow drag value out when the value is a variable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tkoVariableDragDropManager_StartDrag(object sender, DevExpress.Xpf.Grid.DragDrop.GridStartDragEventArgs e)
        {
            // Cleared first so that a refused or missed drag cannot leave an earlier row behind
            // for OnResourceDrop.
            _sourceCellValue = null;

            TableViewHitInfo hitInfo = e.HitInfo;
            if (hitInfo == null || hitInfo.Column == null)
            {
                return;
            }

            // The cell element under the hit position gives access to the row data through its
            // GridCellData DataContext. A hit with no column, or with no cell element, returns
            // without setting anything.
            FrameworkElement element = gvTkoDetailsView.GetCellElementByRowHandleAndColumn(hitInfo.RowHandle, hitInfo.Column);
            if (element == null || element.DataContext == null)
            {
                return;
            }

            // Only rows that are HistoryTkoVariable with TkoVariableVisible set can be dragged.
            // The args are cast to StartDragEventArgs to set CanDrag to false for every other row.
            HistoryTkoVariable historyTkoVariable = ((GridCellData)element.DataContext).RowData?.Row as HistoryTkoVariable;
            if (historyTkoVariable == null || !historyTkoVariable.TkoVariableVisible)
            {
                (e as DevExpress.Xpf.Grid.DragDrop.StartDragEventArgs).CanDrag = false;
                return;
            }

            _sourceCellValue = historyTkoVariable;

            // A row with a null or empty VariableDisplayName is also refused as a drag source.
            if (string.IsNullOrEmpty(_sourceCellValue?.VariableDisplayName?.ToString()))
            {
                (e as DevExpress.Xpf.Grid.DragDrop.StartDragEventArgs).CanDrag = false;
            }
        }

        private void gvDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // The menu targets the focused cell's row, not the row under the mouse.
            FrameworkElement element = gvDetailsView.GetCellElementByRowHandleAndColumn(
                                        gvDetailsView.FocusedRowHandle, gvDetailsView.FocusedColumn as GridColumn);
            if (element == null || element.DataContext == null)
                return;
            ResourceVariableAssignment rva = ((GridCellData)element.DataContext).RowData?.Row as ResourceVariableAssignment;
            // The selected rows are copied into a typed list when the menu opens, so Delete
            // Mapping acts on the selection as it was at that moment.
            IList selectedRows = gvDetails.SelectedItems;

            List<ResourceVariableAssignment> selectedRowsAsResource = new List<ResourceVariableAssignment>();

            foreach (ResourceVariableAssignment item in selectedRows)
            {
                selectedRowsAsResource.Add(item);
            }

            // Custom items are added only when the focused row is a ResourceVariableAssignment.
            if (rva != null)
            {
                //Delete mapping option
                var del = new BarButtonItem() { Name = "btnDeleteMapping", Content = "Delete Mapping" };
                // Delete is enabled when the focused row already has a FromVariableName and at
                // least one row is selected. Its click clears the mapping of every selected row,
                // not only the focused one.
                del.IsEnabled = !string.IsNullOrEmpty(rva.FromVariableName) && selectedRows.Count > 0;
                del.ItemClick += delegate(object s, ItemClickEventArgs args)
                {
                    foreach (var vaa in selectedRowsAsResource)
                    {
                        _viewModel.ClearMapping(vaa);
                    }
                };
                e.Customizations.Add(del);

                //Add secondary mapping option
                var addSecMeas = new BarButtonItem() { Name = "btnAddSecondaryMeasurement", Content = "Add Secondary Measurement" };
                // Enabled only for a single selected row that the view model accepts. On click,
                // the screen mouse position from the WinForms Control.MousePosition is passed
                // along with the focused row.
                addSecMeas.IsEnabled = _viewModel.CanAddSecondaryMeasurement(rva) && selectedRows.Count == 1;
                addSecMeas.ItemClick += delegate(object s, ItemClickEventArgs args)
                {
                    System.Drawing.Point pt = System.Windows.Forms.Control.MousePosition;
                    _viewModel.AddSecondaryMeasurement(rva, pt);
                };
                e.Customizations.Add(addSecMeas);
            }
        }

        private void gvItemDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Item grid menu: only a focused row with a FromVariableName gets a Delete Mapping
            // item, and it clears that single row's mapping.
            FrameworkElement element = gvItemDetailsView.GetCellElementByRowHandleAndColumn(
                                        gvItemDetailsView.FocusedRowHandle, gvItemDetailsView.FocusedColumn as GridColumn);
            if (element == null || element.DataContext == null)
                return;
            ItemVariableAssignment rva = ((GridCellData)element.DataContext).RowData?.Row as ItemVariableAssignment;
            if (string.IsNullOrEmpty(rva.FromVariableName))
            {
                return;
            }

            if (rva != null)
            {
                var del = new BarButtonItem() { Name = "btnDeleteMapping", Content = "Delete Mapping" };
                del.ItemClick += delegate(object s, ItemClickEventArgs args)
                {
                    _viewModel.ClearItemVariableMapping(rva);
                };
                e.Customizations.Add(del);
            }
        }

        public void OnResourceDragLeave()
        {

        }

        public void OnResourceDragOver(object objSourceManager, UIElement source, Point pt)
        {
        }
        /// <summary>
        /// Handles a drop that started in the Tko grid. The method ignores its parameters and
        /// hit-tests the current mouse position: first against gvDetails, and only if that finds
        /// nothing, against gvItemDetails. The matching row's assignment is then mapped to
        /// _sourceCellValue.
        /// </summary>
        public void OnResourceDrop(object sourceManager, UIElement source, Point pt)
        {
            if (_sourceCellValue != null)
            {
                #region - Dropped on Resource Variable Grid-
                Point pos = Mouse.GetPosition(gvDetails);
                // InputHitTest returns null when the point lies outside gvDetails, and that sends
                // control to the item grid branch.
                DependencyObject dependencyObject = gvDetails.InputHitTest(pos) as DependencyObject;
                if (dependencyObject != null)
                {
                    // Walks up from the hit element to its enclosing grid row. A hit on a header
                    // or an empty area gives no row, and nothing is mapped.
                    GridRow row = LayoutHelper.FindParentObject<GridRow>(dependencyObject) as GridRow;

                    if (row != null && row.DataContext != null)
                    {
                        ResourceVariableAssignment targetResourceVariable = (row.DataContext as RowData).Row as ResourceVariableAssignment;
                        _viewModel.UpdateResourceVariableMapping(targetResourceVariable, _sourceCellValue);
                    }
                }
                #endregion

                #region - Dropped on Item Variable Grid-
                else
                {
                    // The position is measured again relative to the item grid, because
                    // coordinates are local to each control.
                    pos = Mouse.GetPosition(gvItemDetails);
                    dependencyObject = gvItemDetails.InputHitTest(pos) as DependencyObject;
                    if (dependencyObject != null)
                    {
                        GridRow row = LayoutHelper.FindParentObject<GridRow>(dependencyObject) as GridRow;

                        if (row != null && row.DataContext != null)
                        {
                            ItemVariableAssignment targetItemVariable = (row.DataContext as RowData).Row as ItemVariableAssignment;
                            _viewModel.UpdateItemVariableMapping(targetItemVariable, _sourceCellValue);
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Depth-first search that returns the first visual descendant of type childItem, or null.
        /// Each child is tested before its own subtree is searched, and a whole subtree is searched
        /// before the next sibling. For example, with children [Border containing a TextBox,
        /// TextBox], a search for TextBox returns the one inside the Border.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }
            return null;
        }

        #region IModalView Members

        public void ShowDialogEx()
        {
            // Blocks the caller until the window closes.
            ShowDialog();
        }

        #endregion

        private void btnAssignmentHistory_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the history type: SemiAutomatic becomes FullyAutomatic, and any other value
            // becomes SemiAutomatic. Both are compared after conversion with ToBridgeHistoryType.
            if(_viewModel.SelectedAssignmentHistory.AssignmentHistoryType.ToBridgeHistoryType() == 
                AssignmentHistoryType.SemiAutomatic)
            {
                _viewModel.UpdateAssignmentHistoryType(AssignmentHistoryType.FullyAutomatic);
            }
            else
            {
                _viewModel.UpdateAssignmentHistoryType(AssignmentHistoryType.SemiAutomatic);
            }
        }

        /// <summary>
        /// This is called by the viewmodel after load
        /// </summary>
        public void LoadAssignmentHistory()
        {
            // With no selected history, the button keeps whatever label it already had.
            if(_viewModel.SelectedAssignmentHistory != null)
            {
                // FullyAutomatic shows its own label; every other type shows the Semi Automatic
                // label.
                if(_viewModel.SelectedAssignmentHistory.AssignmentHistoryType.ToBridgeHistoryType() == AssignmentHistoryType.FullyAutomatic)
                {
                    btnAssignmentHistory.Content = "Fully Automatic";
                }
                else
                    btnAssignmentHistory.Content = "Semi Automatic";
            }
        }

        private void tkoLayoutGroup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The grid is kept 2 px narrower than its layout group. The VariableDisplayName column
            // gets the rest after the IsRequired column and another 2 px. For example, a group
            // width of 400 gives a grid width of 398, and with IsRequired at 80 the name column
            // gets 398 - 2 - 80 = 316.
            gvTkoDetails.Width = tkoLayoutGroup.ActualWidth - 2; //Make sure it's small enough so no horizontal scroll creates
            gvTkoDetails.Columns.GetColumnByFieldName("VariableDisplayName").Width = gvTkoDetails.ActualWidth - 2 - gvTkoDetails.Columns.GetColumnByFieldName("IsRequired").ActualWidth;
        }

        private void resourceLayout_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both resource-side grids follow the same rule: grid width is the layout width minus
            // 2, and FromVariableDisplayName fills what remains after ToVariableName and 2 px.
            gvItemDetails.Width = resourceLayout.ActualWidth - 2;
            gvItemDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").Width = gvItemDetails.ActualWidth - 2 - gvItemDetails.Columns.GetColumnByFieldName("ToVariableName").ActualWidth;

            gvDetails.Width = resourceLayout.ActualWidth - 2; //Make sure it's small enough so no horizontal scroll creates
            gvDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").Width = gvDetails.ActualWidth - 2 - gvDetails.Columns.GetColumnByFieldName("ToVariableName").ActualWidth;
        }

        private void pnlRoot_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        private void pnlVariableDetails_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls the outer scroll viewer by the raw wheel Delta (WPF reports 120 per notch).
            // Wheel up gives a positive Delta and lowers the offset. Setting Handled stops the
            // grid inside from scrolling itself.
            pnlVariableDetailsScrollbar.ScrollToVerticalOffset(pnlVariableDetailsScrollbar.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void pnlTkoDetails_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same outer-scroll handling as pnlVariableDetails_PreviewMouseWheel, for the Tko
            // panel.
            pnlTkoScrollbar.ScrollToVerticalOffset(pnlTkoScrollbar.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        public void ShowMappingDetails()
        {
            // Makes sure the main panel is visible, shows the action and detail panels, and hides
            // the group history text and the no-mapping message.
            ShowMainView();
            pnlAssignmentHistoryAction.Visibility = Visibility.Visible;
            txtGroupAssignmentHistory.Visibility = Visibility.Collapsed;
            pnlDetails.Visibility = Visibility.Visible;
            txtNoMapping.Visibility = Visibility.Collapsed;
        }

        public void HideMappingDetails(string message = null)
        {
            // A null or empty message falls back to the default text about dimension quantities.
            if(string.IsNullOrEmpty(message))
            {
                message = "Bridge mapping cannot be displayed for incomplete traces until you have specified a Dimension Quantity (Count, Length, Perimeter, Area)";
            }
            txtNoMapping.Text = message;

            // Only the detail panel and the message change here. pnlMain and the assignment
            // history panel keep their current visibility.
            pnlDetails.Visibility = Visibility.Collapsed;

            txtNoMapping.Visibility = Visibility.Visible;
        }

        public void ShowMainView()
        {
            pnlMain.Visibility = Visibility.Visible;
        }

        public void HideMainView()
        {
            pnlMain.Visibility = Visibility.Collapsed;
        }

        private void ckRequired_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox is taken from OriginalSource. Its Tag, converted to a string,
            // identifies the extension variable, and a checkbox without a Tag is ignored.
            CheckBox ck = e.OriginalSource as CheckBox;

            if(ck != null && ck.Tag != null)
                _viewModel.UpdateExtensionVariableRequiredStatus(ck.Tag.ToString(), true);
        }

        private void ckRequired_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox ck = e.OriginalSource as CheckBox;

            if (ck != null && ck.Tag != null)
                _viewModel.UpdateExtensionVariableRequiredStatus(ck.Tag.ToString(), false);
        }

        public void ShowGroupEditActivateOption()
        {
            // The group edit option takes the place of the main panel; HideGroupEditActivateOption
            // swaps them back.
            pnlMain.Visibility = Visibility.Collapsed;
            pnlGroupEditOption.Visibility = Visibility.Visible;
        }

        public void HideGroupEditActivateOption()
        {
            pnlMain.Visibility = Visibility.Visible;
            pnlGroupEditOption.Visibility = Visibility.Collapsed;
        }

        private void btnStartGroupEdit_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as HistoryMappingViewModel).RequestGroupEdit();
        }

        private void gvTkoDetails_EndSorting(object sender, RoutedEventArgs e)
        {
        }

        private void gvTkoDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Removes the listed built-in items, including column chooser, grouping, best fit and
            // sorting, from every menu the Tko grid opens.
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser"  });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemUnGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemClearSorting" });

            GridColumn col = e.MenuInfo.Column as GridColumn;

            // Adds a Clear item only to the column header menu of colRequired. The view model
            // decides whether it is enabled.
            if (e.MenuType == GridMenuType.Column && col != null && col.Name == "colRequired")
            {
                var clear = new BarButtonItem() { Name = "btnClearRequiredStatus", Content = "Clear" };
                clear.ItemClick += delegate(object s, ItemClickEventArgs args)
                {
                    _viewModel.ClearRequiredStatus();
                };
                clear.IsEnabled = _viewModel.CanClearRequiredStatus();
                e.Customizations.Add(clear);
            }
        }

        private void gvTkoDetailsSortInfo_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // After any sort change, focus moves to row 0 and the outer panel scrolls to the top,
            // so the re-sorted list is shown from its start.
            gvTkoDetails.View.FocusedRowHandle = 0;
            pnlTkoScrollbar.ScrollToVerticalOffset(0);
        }

        /// <summary>
        /// Add secondary var mapping
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDetailsView_Drop(object sender, DragEventArgs e)
        {
            // Accepts only plain string drag data. The string is added as a secondary measurement
            // to the resource row under the drop point, provided the view model allows it for that
            // row. A drop outside any row does nothing.
            if (e.Data.GetDataPresent(typeof(string)))
            {
                object data = e.Data.GetData(typeof(string));

                if (data != null)
                {
                    Point pos = e.GetPosition(gvDetails);

                    DependencyObject dependencyObject = gvDetails.InputHitTest(pos) as DependencyObject;

                    if (dependencyObject == null)
                        return;

                    GridRow row = LayoutHelper.FindParentObject<GridRow>(dependencyObject) as GridRow;

                    if (row == null || row.DataContext == null)
                        return;

                    ResourceVariableAssignment targetResourceVariable = (row.DataContext as RowData).Row as ResourceVariableAssignment;

                    if (targetResourceVariable != null && _viewModel.CanAddSecondaryMeasurement(targetResourceVariable))
                    {
                        _viewModel.AddSecondaryMeasurement(targetResourceVariable, data.ToString());
                    }
                }
            }
        }

        #region IModalView Interface

        event EventHandler IModalView.Closed
        {
            // Forwards subscriptions on IModalView.Closed to the window's own Closed event.
            add
            {
                this.Closed += value;
            }

            remove
            {
                this.Closed -= value;
            }
        }

        bool? IModalView.DialogResult
        {
            get
            {
                // Forwards to Window.DialogResult. Setting it on a window shown with ShowDialog
                // closes that window.
                return base.DialogResult;
            }

            set
            {
                base.DialogResult = value;
            }
        }

        void IModalView.Close()
        {
            // Closing this way still raises the Closing handler, so layout settings are saved.
            base.Close();
        }

        #endregion

        #region IView interface

        void IModalView.Show()
        {
            // Non-blocking counterpart of ShowDialogEx.
            base.Show();
        }

        object IView.DataContext
        {
            get
            {
                // The view model set through IView becomes the window's DataContext, which the
                // Loaded handler later captures.
                return base.DataContext;
            }

            set
            {
                base.DataContext = value;
            }
        }
        #endregion
    }
}
