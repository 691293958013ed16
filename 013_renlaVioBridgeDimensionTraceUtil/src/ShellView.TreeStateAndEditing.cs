/*
 * Manages the shell window's resource tree and its selected-item details grid: it saves and
 * restores tree state, expands and collapses nodes, and handles mouse and cell-edit events on the
 * details grid. A click on a column header selects the whole column. A click on a checkbox cell
 * flips its value through the view model, and with left Ctrl held it also flips the selected
 * cells, then schedules a refresh for when the application is idle. The click handler sets shared
 * flags, chiefly _suppressCellValueChangeEventMonitor and _disableExpandingNodes, and restores
 * them in finally. While they are set, its own SetCellValue calls are ignored by the
 * CellValueChanging and CellValueChanged handlers. Edits that pass those handlers are committed
 * and passed to the view model.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    #region using directives

    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Model;

    #endregion using directives

    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : DevExpress.Xpf.Ribbon.DXRibbonWindow, IShellView
    {
        /// <summary>
        /// An Assembly resource type restores the assembly tree's saved state, and every other type
        /// restores the item tree's.
        /// </summary>
        public void LoadState(ResourceType resourceType)
        {
            if(resourceType == ResourceType.Assembly)
                _assemblyTreeListViewState.LoadState();
            else
                _itemTreeListViewState.LoadState();
        }

        /// <summary>
        /// Saving follows the same split as LoadState, so each resource type must be saved and
        /// loaded as the same kind.
        /// </summary>
        public void SaveTreeState(ResourceType resourceType)
        {
            if (resourceType == ResourceType.Assembly)
                _assemblyTreeListViewState.SaveState();
            else
                _itemTreeListViewState.SaveState();
        }

        public void ExpandAllResources()
        {
            gvResourceListingView.ExpandAllNodes();
        }

        public void CollapseAllResources()
        {
            // After collapsing everything, the node at row handle 0 is expanded again so its
            // children stay visible; when no DataContext is bound this step is skipped.
            gvResourceListingView.CollapseAllNodes();
            if (gvResourceListingView.DataContext != null)
            {
                var treeList = this.gvResourceListingView.GetNodeByRowHandle(0);
                if (treeList != null)
                    treeList.IsExpanded = true;
            }
        }

        #region events

        #region view

        private void gvSelectedItemDetails_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The header branch sets the expansion flag to true, so its earlier value is kept here
            // and put back in finally.
            bool isExpansionDisabled = _disableExpandingNodes;
              try
            {
                _suppressCellValueChangeEventMonitor = true; //Set this flag to true so while updating cell values, it will not execute cell changed value logic.

                // Even when the hit test returns null and the method returns early, the finally
                // block still resets every flag.
                TableViewHitInfo hitinfo = ((TableView)this.gvSelectedItemDetails.View).CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hitinfo == null)
                    return;

                // A left click on a top header, or any click on a column's filter button, leads to
                // column selection instead of cell editing.
                if ((e.LeftButton == MouseButtonState.Pressed && hitinfo.HitTest == TableViewHitTest.TopHeaders) ||
                   hitinfo.HitTest == TableViewHitTest.ColumnHeaderFilterButton)
                {
                    DisableLoadingSelectedResourceItems = true;
                    _disableExpandingNodes = true;
                    gvSelectedItemDetails.UnselectAll();
                    DevExpress.Xpf.Grid.GridColumn clickedCol = hitinfo.Column;

                    if (clickedCol.Name != "colStatus") //status column selection is disabled
                    {
                        gvSelectedItemDetails.CurrentColumn = clickedCol;
                        //Select entire column by default
                        var selectedView = (this.gvSelectedItemDetails.View as TableView);
                        // The selection runs from row 0 to the last visible row in the clicked
                        // column; for example, with 5 visible rows, rows 0 to 4 are selected.
                        selectedView.SelectCells(0, clickedCol, this.gvSelectedItemDetails.VisibleRowCount - 1, clickedCol);
                    }
                    return;
                }

                if (hitinfo.InRowCell)
                {
                    // select multiple checkboxes at timein select mode
                    Point point = Mouse.GetPosition((IInputElement)this.gvSelectedItemDetails);
                    // The element under the mouse is hit-tested again so that only clicks inside a
                    // CheckEdit toggle the value, not clicks elsewhere in the cell.
                    DependencyObject element = (this.gvSelectedItemDetails.InputHitTest(point) as DependencyObject);

                    if (element != null && LayoutHelper.FindParentObject<CheckEdit>(element) != null)
                    {
                        var currentCellVal = gvSelectedItemDetails.GetCellValue(hitinfo.RowHandle, hitinfo.Column.FieldName);
                        if (currentCellVal == null)
                            return;

                        // The stored value is read as a bool and its negation is applied; for
                        // example, a true cell becomes false.
                        var value = (bool)currentCellVal;

                        var row = this.gvSelectedItemDetails.GetRow(hitinfo.RowHandle) as DimensionTraceInfo;
                        // The grid cell changes only when the view model accepts the new state, so
                        // a refused change leaves the checkbox as it was.
                        if (_viewModel.UpdateSelectedState(row, !value, hitinfo.Column.FieldName))
                        {
                            gvSelectedItemDetails.SetCellValue(hitinfo.RowHandle, hitinfo.Column, !value);
                        }

                        // check pressing ctrl key
                        if (Keyboard.IsKeyDown(Key.LeftCtrl))
                        {
                            var selectedCells = gvSelectedItemDetailsView.GetSelectedCells();
                            if (selectedCells != null && selectedCells.Count > 0)
                            {
                                // Every selected cell is written in the column of the first
                                // selected cell, which may differ from the column that was
                                // clicked, and each gets the same negated value.
                                var colunmField = selectedCells.FirstOrDefault().Column.FieldName;
                                foreach (var cell in selectedCells)
                                {
                                    row = this.gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                                    if (_viewModel.UpdateSelectedState(row, !value, colunmField))
                                    {
                                        gvSelectedItemDetails.SetCellValue(cell.RowHandle, colunmField, !value);
                                    }
                                }
                            }
                        }

                        // The selection-changed notification and RefreshData wait for
                        // ApplicationIdle, so they run after this handler's finally block has
                        // cleared the suppression flag.
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                                     new Action(() =>
                                     {
                                         _viewModel.OnItemSelectionChanged();
                                         gvSelectedItemDetails.RefreshData();
                                     }));
                    }
                }
            }
            finally
            {
                // These resets run on every path, so _selectAll is cleared after any mouse-down on
                // the grid, not just after a toggle.
                DisableLoadingSelectedResourceItems = false;
                _disableExpandingNodes = isExpansionDisabled;
                _suppressCellValueChangeEventMonitor = false;
                _selectAll = false;
            }
        }

        /// <summary>
        /// When new items are bound and a DataContext exists, the root node is expanded, in the
        /// same way as in CollapseAllResources.
        /// </summary>
        private void gvResourceListing_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            if (((DevExpress.Xpf.Grid.TreeListControl)sender).DataContext != null)
            {
                var treeList = this.gvResourceListingView.GetNodeByRowHandle(0);
                if (treeList != null)
                    treeList.IsExpanded = true;
            }
        }

        /// <summary>
        /// Unless suppressed, an edit commits the editor's value to the row at once, except for the
        /// fields and the Select All case excluded below.
        /// </summary>
        private void gvSelectedItemDetailsView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            /*
             * Commit editing should not be executed for few columns because of below reason
             * 1. Point size, Point transparency, Line transparency, Fill transparency and Line width are submitted from Textbox widget which internally initiate Commit action hence no need here (commit action initiate event cascading).
             * 2. Full description is again updated from text box widget after validation. 
             * 3. TextSize and Text are not editable fields.
             * 4. if row index is negative and RowData.Row.ShowQuantityOptions is selected then don't commit editing, vm method will manage it. This condition is executed when Select all item, In All section rows have -1 handle, so we don't have row data.
            */

            if (_suppressCellValueChangeEventMonitor)
                return;
            
            // The field names are matched as exact strings, so a column whose binding name differs
            // from these falls through to CommitEditing.
            if (e.Column.FieldName == "PointSize" ||
                e.Column.FieldName == "PointTransparency" || 
                e.Column.FieldName == "LineTransparency" || 
                e.Column.FieldName == "FillTransparency" || 
                e.Column.FieldName == "LineWidth" || 
                e.Column.FieldName == "FullDescription" || 
                e.Column.FieldName == "PointTextSize" || 
                e.Column.FieldName == "PointText" || 
                e.Column.FieldName == "LeaderSize" ||
                e.Column.FieldName == "SagrenlaVioUnit")
                return;

            // below row index -1 is considered for 'Select All' in selected resource pane for dimensiontrace, explanation in function header.
            if (e.RowHandle < 0 && e.Column.FieldName == "RowData.Row.ShowQuantityOptions")
                return;

            ((TableView)sender).CommitEditing();
        }

        private void gvSelectedItemDetailsView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_suppressCellValueChangeEventMonitor)
                return;
            // The deleted-extension warning flag is reset before and after the update, so whatever
            // the view model does with it, the next edit starts with it false.
            ShellViewModel.ExtensionDeletedWarningMessageDisplayed = false;
            DimensionTraceInfo dimTraceInfo = e.Row as DimensionTraceInfo;

            // The row is null when it is not a DimensionTraceInfo. The old value and row handle go
            // with it, together with the current data-type warning and randomize flags.
            _viewModel.OnTraceRecordUpdated(e.Column.FieldName, dimTraceInfo, e.OldValue, _supressDataTypeChangeWarning, _randomizeRecord, e.RowHandle);
            ShellViewModel.ExtensionDeletedWarningMessageDisplayed = false;
        }

        #endregion view

        #endregion events
    }
}
