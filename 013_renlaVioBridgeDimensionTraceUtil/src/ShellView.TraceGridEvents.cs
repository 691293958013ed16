/*
 * Handles keyboard, mouse, selection, editor and display events for two grids in the shell window:
 * a tree listing of resources, and a detail table of DimensionTraceInfo rows for the selected
 * resource. Selecting in the listing asks the view model to reload the detail collection.
 * Selecting rows in the detail table asks it to load history mapping, extension variables and WBS
 * defaults for those items. The DisableLoadingSelectedResourceItems flag and the
 * _disableExpandingNodes field are raised around selection or focus changes that the code makes
 * itself, so the selection handlers skip their reloads while they are set. The FullDescription
 * column becomes editable on a double-click and is locked again when the editor hides; its cell
 * shows code plus description, while the open editor shows the bare description.
 */
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellView : DXRibbonWindow, IShellView
    {
        /// <summary>
        /// Ctrl+C, Ctrl+V and Delete are marked handled so the key stops routing once this code has
        /// acted on it. Delete clears the cell only when no editor is open, so inside an open
        /// editor it still deletes text normally. Escape cancels the row edit but leaves e.Handled
        /// false, so the key keeps routing.
        /// </summary>
        private void gvSelectedItemDetails_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The mask test only requires that Ctrl be among the pressed modifiers, so
            // Ctrl+Shift+C also copies.
            if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                CopyCellValue();
                e.Handled = true;
            }
            else if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                PasteCellValue();
                e.Handled = true;
            }
            else if (e.Key == Key.Delete)
            {
                // sender is cast to GridControl, so this handler must be attached to the grid
                // control itself and not to its view.
                if (((GridControl)sender).View.ActiveEditor == null)
                {
                    ClearCellValue();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape)
            {
                gvSelectedItemDetailsView.CancelRowEdit();
            }
            

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// A null FilterCriteria removes every column filter; the search filter is then cleared
        /// separately.
        /// </summary>
        public void ClearAllFilters()
        {
            gvSelectedItemDetails.FilterCriteria = null;
            ClearSearchFilter(false);
        }

        /// <summary>
        /// Passes the newly focused row to the view model unless code elsewhere is moving focus
        /// itself. A row that is not a DimensionTraceInfo becomes null through the as cast.
        /// </summary>
        private void gvResourceItems_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!DisableLoadingSelectedResourceItems)
            {
                
              _viewModel.SelectedTreeResourceItem = e.NewRow as DimensionTraceInfo;
            }

        }

        /// <summary>
        /// Collects the distinct columns that hold at least one selected cell. For example,
        /// selected cells (row1,A), (row2,A) and (row1,B) give {A, B}; the HashSet would ignore the
        /// duplicate A even without the Contains check.
        /// </summary>
        private HashSet<GridColumn> GetSelectedColumns()
        {
            var cells = this.gvSelectedItemDetailsView.GetSelectedCells();
            var columns = new HashSet<GridColumn>();

            foreach(var cell in cells)
            {
                if(!columns.Contains(cell.Column))
                {
                    columns.Add(cell.Column);
                }
            }

            return columns;
        }
        /// <summary>
        /// Tree navigation: Right expands the focused node, and Left collapses it. When the node is
        /// already collapsed and has a parent, Left collapses the parent instead. e.Handled is not
        /// set here.
        /// </summary>
        private void gvResourceItems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                var gridView = e.Source as TreeListView;
                // When e.Source is not a TreeListView, or nothing is focused, the key is ignored.
                if (gridView?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                    {
                        gridView.FocusedNode.IsExpanded = true;
                    }
                    else
                    {
                        // Example: a collapsed child under an expanded parent, so Left collapses
                        // the parent. On a collapsed root, ParentNode is null and the else branch
                        // sets IsExpanded to false again, with no visible change.
                        if (!gridView.FocusedNode.IsExpanded && gridView.FocusedNode.ParentNode != null)
                        {
                            gridView.FocusedNode.ParentNode.IsExpanded = false;
                        }
                        else
                        {
                            gridView.FocusedNode.IsExpanded = false;
                        }
                    }
                }
            }
        }       

        /// <summary>
        /// Makes the resource listing follow the detail table by focusing the listing node of the
        /// selected row's parent. SelectFirstTraceItem sets _disableExpandingNodes so that its own
        /// selection change is ignored here.
        /// </summary>
        private void gvSelectedItemDetails_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            if (_disableExpandingNodes)
            {
                return;
            }

            var dimInfo = e.NewItem as DimensionTraceInfo;

            if (dimInfo != null)//this is a resource item
            {
                // The previous flag value is saved and restored in finally instead of being reset
                // to false, so a caller that had already suppressed loading stays suppressed.
                // Without the suppression, moving focus in the listing would reload the detail
                // collection the user is browsing.
                var dataMode = DisableLoadingSelectedResourceItems;
                DisableLoadingSelectedResourceItems = true;
                try
                {
                    // The listing is keyed so that ParentId finds the parent node; when no node
                    // matches, focus stays where it was.
                    var gridViewNode = gvResourceListingView.GetNodeByKeyValue(dimInfo.ParentId);

                    if (gridViewNode != null)
                        gvResourceListingView.FocusedRowHandle = gridViewNode.RowHandle;
                }
                finally
                {
                    DisableLoadingSelectedResourceItems = dataMode;
                }
            }
        }

        /// <summary>
        /// Each listing selection change reloads the detail collection through the view model,
        /// unless the flag is set.
        /// </summary>
        private void gvResourceListing_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            if (DisableLoadingSelectedResourceItems)
                return;

            _viewModel.LoadSelectedResourceItemCollection();
        }

        /// <summary>
        /// When a text editor opens, the work is posted to the dispatcher so that it runs after the
        /// grid has finished setting up the editor. Any exception raised while posting is caught
        /// and ignored.
        /// </summary>
        private void gvSelectedItemDetailsView_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                if (gvSelectedItemDetailsView.ActiveEditor != null && gvSelectedItemDetailsView.ActiveEditor is TextEdit)
                {
                    base.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    // For FullDescription the editor's value is replaced with the
                                    // plain Description, so the user edits the text without the
                                    // code prefix shown in the cell.
                                    if (e.Column.FieldName == "FullDescription")
                                    {
                                        var traceInfo = e.Row as DimensionTraceInfo;
                                        if (traceInfo != null)
                                        {
                                            var editor = this.gvSelectedItemDetailsView.ActiveEditor as TextEdit;
                                            if (editor != null)
                                            {
                                                    editor.EditValue = traceInfo.Description;
                                            }
                                        }
                                    }
                                    // ActiveEditor is read again inside the callback because the
                                    // editor may have closed before the callback runs. SelectAll
                                    // highlights the text so that typing replaces it.
                                    if (((TableView)sender).ActiveEditor != null)
                                        ((TableView)sender).ActiveEditor.SelectAll();
                                }));
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Column index 2 is locked again as soon as any editor hides. Only the double-click
        /// handler unlocks it, so FullDescription opens for editing only through a double-click.
        /// </summary>
        private void gvSelectedItemDetailsView_HiddenEditor(object sender, EditorEventArgs e)
        {
            gvSelectedItemDetails.Columns[2].AllowEditing = DefaultBoolean.False;
          
           
           // The deferred callback turns the edited text back into the combined cell value after
           // the grid has committed the edit.
           Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (e.Column.FieldName == "FullDescription")
                        {
                            var traceInfo = e.Row as DimensionTraceInfo;
                            if (traceInfo != null)
                            {
                                var oldDescription = string.Empty;

                                // A null edit value becomes an empty description; otherwise the
                                // text is passed through Truncate with 260.
                                if(e.Value != null)
                                {
                                    oldDescription = e.Value.ToString();
                                    oldDescription = oldDescription.Truncate(260);
                                }
                                
                                // A value that already starts with the code followed by three
                                // spaces is taken as already combined and left untouched, so the
                                // prefix is never added twice. Example: Code "A1" and value "A1
                                // Wall" return here.
                                if (e.Value != null && e.Value.ToString().StartsWith(string.Format("{0}   ", traceInfo.Code)))
                                    return;

                                // Description is updated before the cell is rewritten, so the data
                                // item keeps the plain text while the cell shows the combined
                                // form.
                                traceInfo.Description = oldDescription;

                                // Secondary items put six spaces between code and description, and
                                // others put three. With Code "A1" and description "Wall", that
                                // gives "A1      Wall" or "A1   Wall". With an empty or null code,
                                // the cell holds just the description.
                                if(traceInfo.IsSecondaryTraceItem)
                                {
                                    if (!string.IsNullOrEmpty(traceInfo.Code))
                                    {
                                        gvSelectedItemDetails.SetCellValue(e.RowHandle, e.Column, string.Format("{0}      {1}", traceInfo.Code, oldDescription));
                                    }
                                    else
                                    {
                                        gvSelectedItemDetails.SetCellValue(e.RowHandle, e.Column, oldDescription);
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(traceInfo.Code))
                                    {
                                        gvSelectedItemDetails.SetCellValue(e.RowHandle, e.Column, string.Format("{0}   {1}", traceInfo.Code, oldDescription));
                                    }
                                    else
                                    {
                                        gvSelectedItemDetails.SetCellValue(e.RowHandle, e.Column, oldDescription);
                                    }
                                }
                            }
                        }
                    }));
        }

        /// <summary>
        /// Makes a check editor cycle through three states on a left click: null becomes true,
        /// false becomes null and true becomes false. The target is computed from the value before
        /// the click, and only when the focused row handle is not negative.
        /// </summary>
        private void gvSelectedItemDetailsView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (gvSelectedItemDetailsView.ActiveEditor is CheckEdit && gvSelectedItemDetailsView.FocusedRowHandle > -1)
                {
                    var checkEditor = (CheckEdit)gvSelectedItemDetailsView.ActiveEditor;

                    bool? editValue = null;   

                    if(gvSelectedItemDetailsView.ActiveEditor.EditValue == null)
                    {
                        editValue = true;
                    }
                    else if (!(bool)gvSelectedItemDetailsView.ActiveEditor.EditValue)
                    {
                        editValue = null;
                    }
                    else
                    {
                        editValue = false;
                    }



                    // The new value is applied at Render priority after this mouse event returns,
                    // overwriting whatever the editor holds by then. The editor is checked again
                    // because it may have closed in the meantime.
                    base.Dispatcher.BeginInvoke(new Action(() =>
                                {

                                    try
                                    {
                                        if(gvSelectedItemDetailsView.ActiveEditor != null)
                                        gvSelectedItemDetailsView.ActiveEditor.EditValue = editValue;
                                    }
                                    catch 
                                    {

                                        
                                    }

                                }), System.Windows.Threading.DispatcherPriority.Render);
                }

            }
            catch
            {

            }
           
        }

        /// <summary>
        /// Colours a filter cell's Border from its column's auto-filter value. A value that
        /// BrushConverter can parse, such as "Red" or "#FFFF0000", becomes the background.
        /// </summary>
        private void colorFilter_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var element = (Border)sender;

                // DataContext must be a GridColumnData whose Column is a GridColumn; anything else
                // throws, and the exception is swallowed by the catch below.
                var filterValue = ((GridColumn)((GridColumnData)element.DataContext).Column).AutoFilterValue;

                // With no filter value, the border brush is cleared and the background is left
                // unchanged.
                if (filterValue == null)
                {
                    element.BorderBrush = null;
                    return;
                }

                var converter = new BrushConverter();
                var brush = (Brush)converter.ConvertFromString(filterValue.ToString());
                element.Background = brush;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Keeps the detail table's selection and the view model's detail panels in step.
        /// </summary>
        private void gvSelectedItemDetails_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            if (DisableLoadingSelectedResourceItems)
                return;

            // When _selectAll is set, history mapping is loaded for the whole current collection
            // view, and the row checks and other loads are skipped.
            if(_selectAll)
            {
                _viewModel.LoadHistoryMappingDetails(_viewModel.CurrentResourceItemCollectionView);
                return;
            }
             var selectedTextCells = gvSelectedItemDetailsView.GetSelectedCells().ToList();

            // The distinct row handles that have at least one selected cell, in order of first
            // appearance.
            var selectedRowHandles = selectedTextCells.Select(a => a.RowHandle).Distinct();

            // Stays true unless a partly selected row is found; the scan then stops and the
            // selection is left as cells.
            bool hasFullRowSelection = true;
            var colCount = gvSelectedItemDetailsView.VisibleColumns.Count;

            var fullRowQuery = new List<int>();

            foreach (var row in selectedRowHandles)
            {
                var texts = selectedTextCells.Where(a => a.RowHandle == row);
                var textCount = texts.Count();

                // Example with 8 visible columns. A row with 8 selected cells counts as full, and
                // one with 7 is skipped without being added. A row with 1 cell counts as full only
                // when that cell is in StatusId. Any other count, such as 3, ends the scan.
                if (textCount == colCount) //either we full row selection, edited cells are excluded from this, when we press ctrl + A
                {
                    fullRowQuery.Add(row);
                }
                else if (textCount == colCount - 1) //or we select 1 extra due to memboxes
                {
                    continue;
                }
                else if (textCount == 1)
                {
                    if (texts.First().Column.FieldName == "StatusId")
                    {
                        fullRowQuery.Add(row);
                        continue;
                    }
                    hasFullRowSelection = false;
                    break;
                }
                else
                {
                    hasFullRowSelection = false;
                    break;
                }
            }
          
            // When no cells are selected, the loop never runs and the flag stays true, so
            // SelectedItems is set to an empty list.
            if (hasFullRowSelection)
            {
                // Stops this handler from re-entering while the cell selection is replaced by
                // whole-row item selection. The flag is set back to false afterwards instead of
                // being restored to its earlier value.
                DisableLoadingSelectedResourceItems = true;
                gvSelectedItemDetails.SelectedItems?.Clear();

                var selectedItems = new List<DimensionTraceInfo>();

                foreach (var rowHandle in fullRowQuery)
                {
                    var traceInfo = gvSelectedItemDetails.GetRow(rowHandle) as DimensionTraceInfo;

                    selectedItems.Add(traceInfo);
                }

                this.gvSelectedItemDetails.SelectedItems = selectedItems;
                DisableLoadingSelectedResourceItems = false;
            }

            // Each load calls GetSelectedItems again, so each receives its own list built from the
            // current selection.
            _viewModel.LoadHistoryMappingDetails(this.GetSelectedItems());
            _viewModel.LoadTraceExtensionVariableCollection(this.GetSelectedItems());
            _viewModel.LoadTraceWbsDefaultValues(this.GetSelectedItems());
        }

        /// <summary>
        /// Copies the grid's selected items into a new list using as, so an item that is not a
        /// DimensionTraceInfo becomes a null entry. Returns null rather than an empty list when the
        /// grid's SelectedItems is null.
        /// </summary>
        public IEnumerable<DimensionTraceInfo> GetSelectedItems()
        {
            
           var selectedItems = new List<DimensionTraceInfo>();

            var items = this.gvSelectedItemDetails.SelectedItems;

            if(items == null)
            {
                return null;
            }

            foreach (var item in items)
            {
                var selectedItem = item as DimensionTraceInfo;
                selectedItems.Add(selectedItem);
            }

            return selectedItems;
        }   
        /// <summary>
        /// Before a context menu opens, this decides whether the right-click keeps the current cell
        /// selection or collapses it to the focused cell in the current column.
        /// </summary>
        private void gvSelectedItemDetails_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (gvSelectedItemDetailsView.GetSelectedCells().Count <= 1)//to support context menu.
            {
                //this block of code is to support context menu where it can deselect current selectedCells without preserving other selected cells. otherwise, the user will expereince a weird ux.
                this.gvSelectedItemDetails.UnselectAll();
                this.gvSelectedItemDetailsView.SelectCell(this.gvSelectedItemDetailsView.FocusedRowHandle, this.gvSelectedItemDetails.CurrentColumn as GridColumn);
            }
            else
            {
                // Only columns are compared, so a right-click on any row of a column that already
                // has selected cells keeps the whole selection.
                var matchSelectedCell = this.gvSelectedItemDetailsView.GetSelectedCells().Any(el => el.Column == this.gvSelectedItemDetails.CurrentColumn);

                if (!matchSelectedCell)
                {
                    //this block of code is to support context menu where it can deselect current selectedCells without preserving other selected cells. otherwise, the user will expereince a weird ux.
                    this.gvSelectedItemDetails.UnselectAll();
                    this.gvSelectedItemDetailsView.SelectCell(this.gvSelectedItemDetailsView.FocusedRowHandle, this.gvSelectedItemDetails.CurrentColumn as GridColumn);
                }
            }

        }

        /// <summary>
        /// Selects exactly the given item, or clears the selection when it is null. Both
        /// suppression flags are raised so the change neither moves focus in the resource listing
        /// nor reloads the view model. In finally, both are reset to false rather than restored,
        /// even if the assignment throws.
        /// </summary>
        public void SelectFirstTraceItem(DimensionTraceInfo currentResourceItem)
        {
            try
            {
                _disableExpandingNodes = true;
                DisableLoadingSelectedResourceItems = true;
                if (currentResourceItem != null)
                {
                    var items = new List<DimensionTraceInfo>();
                    items.Add(currentResourceItem);
                    gvSelectedItemDetails.SelectedItems = items;
                }
                else
                {
                    gvSelectedItemDetails.SelectedItems = null;
                }
            }
            finally
            {
                DisableLoadingSelectedResourceItems = false;
                _disableExpandingNodes = false;
            }
        }

        /// <summary>
        /// Hit information is computed from the element under the pointer. Only a double-click on a
        /// FullDescription cell unlocks column index 2 and opens the editor; HiddenEditor locks it
        /// again when the editor closes.
        /// </summary>
        private void gvSelectedItemDetailsView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Grid.TableViewHitInfo ttvHitInfo = ((TableView)gvSelectedItemDetails.View).CalcHitInfo(e.OriginalSource as DependencyObject);
            if (ttvHitInfo != null && ttvHitInfo.Column != null && ttvHitInfo.Column.FieldName == "FullDescription")
            {
                gvSelectedItemDetails.Columns[2].AllowEditing = DefaultBoolean.True;
                gvSelectedItemDetailsView.ShowEditor();
            }
        }

        /// <summary>
        /// Builds a new help menu on every click and opens it at the clicked bar item, so sender
        /// must be a BarButtonItem. The video entry comes first and is added only when the view
        /// model's install check returns true. The user guide and About entries follow it.
        /// </summary>
        private void btnHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            var item = sender as BarButtonItem;

            ContextMenu cmHelp = new ContextMenu();
            MenuItem miUserGuide = new MenuItem { Header = "User Guide" };
            miUserGuide.Click += (a, b) =>
            {
                // Process.Start is given an address, which the shell opens with its default
                // handler.
                Process.Start("http://docs.example/uploads/DimensionTraceUtility.pdf");
            };
            MenuItem miDisplayVideo = new MenuItem { Header = "Display Sage Essential Help Videos" };
            miDisplayVideo.Click += (a, b) =>
            {
                Process.Start("https://videos.example/sage-essential-dimension-trace-utility");
            };

            MenuItem miAbout = new MenuItem { Header = "About" };
            miAbout.Click += (a, b) =>
            {
                _viewModel.ShowAboutWindow();
            };

            if(_viewModel.IsSageEssentialInstalled())
            {
                cmHelp.Items.Add(miDisplayVideo);
            }

            cmHelp.Items.Add(miUserGuide);
            cmHelp.Items.Add(miAbout);
            item.ContextMenu = cmHelp;

            item.ContextMenu.IsOpen = true;
        }

        public void UpdateTitle(string title)
        {
            this.Title = title;
        }

        /// <summary>
        /// Mirrors the view model's resource type in the check boxes. For Item, a Tsx source checks
        /// Traces and other sources check Items. For any other type, Assemblies is checked and
        /// Items cleared, while chkTraces keeps its state.
        /// </summary>
        public void UpdateCurrentResourceType()
        {
            if (this._viewModel.CurrentResourceType == ResourceType.Item)
            {
                if (this._viewModel.DatabaseSource == DatabaseSource.Tsx)
                {
                    this.chkTraces.IsChecked = true;
                    this.chkItems.IsChecked = false;
                    this.chkAssemblies.IsChecked = false;
                }
                else
                {
                    this.chkItems.IsChecked = true;
                    this.chkTraces.IsChecked = false;
                    this.chkAssemblies.IsChecked = false;
                }
            }
            else
            {
                this.chkItems.IsChecked = false;
                this.chkAssemblies.IsChecked = true;
            }
        }

        /// <summary>
        /// Supplies display text for lookup columns; columns not named here keep the grid's default
        /// text. A null value always shows as empty text.
        /// </summary>
        private void gvSelectedItemDetails_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Value == null)
            {
                e.DisplayText = string.Empty;
            }
            else
            {
                if (e.Column.FieldName == "DimensionQuantityRefId")
                {
                    int quantityRefId = 0;
                    // TryParse on the string form decides whether the lookup runs; for example, a
                    // value of 5 parses and the data type with Id 5 supplies its Name. With no
                    // match, the default text stays.
                    if (int.TryParse(e.Value.ToString(), out quantityRefId))
                    {
                        var item = this._viewModel.ReferenceDataService.DataTypeCollection.FirstOrDefault(a => a.Id == (int)e.Value);
                        if (item != null)
                        {
                            e.DisplayText = item.Name;
                        }
                    }
                }
                else if (e.Column.FieldName == "StatusId")
                {
                    if (e.Value != null)
                    {
                        int statusId = 0;
                        // For StatusId, a parsed id with no matching status shows empty text
                        // rather than the raw number.
                        if (int.TryParse(e.Value.ToString(), out statusId))
                        {
                            var status = this._viewModel.ReferenceDataService.StatusCollection.FirstOrDefault(a => a.Id == statusId);
                            if (status != null)
                            {
                                e.DisplayText = status.Name.ToString();
                            }
                            else
                            {
                                e.DisplayText = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        e.DisplayText = string.Empty;
                    }
                }
                else if (e.Column.FieldName == "PointStyle")
                {
                    // The style columns hold an ImageItem, which is matched to its reference entry
                    // by Id; a value of any other type shows empty text.
                    var imageItem = e.Value as ImageItem;
                    if (imageItem != null)
                    {
                        var item = this._viewModel.ReferenceDataService.PointStyleItemCollection.FirstOrDefault(a => a.Id == imageItem.Id);
                        e.DisplayText = item.Name;
                    }
                    else
                        e.DisplayText = string.Empty;
                }
                else if (e.Column.FieldName == "LineStyle")
                {
                    var imageItem = e.Value as ImageItem;
                    if (imageItem != null)
                    {
                        var item = this._viewModel.ReferenceDataService.LineStyleItemCollection.FirstOrDefault(a => a.Id == imageItem.Id);
                        e.DisplayText = item.Name;
                    }
                    else
                        e.DisplayText = string.Empty;
                }
                else if (e.Column.FieldName == "FillStyle")
                {
                    var imageItem = e.Value as ImageItem;
                    if (imageItem != null)
                    {
                        var item = this._viewModel.ReferenceDataService.FillStyleItemCollection.FirstOrDefault(a => a.Id == imageItem.Id);
                        e.DisplayText = item.Name;
                    }
                    else
                        e.DisplayText = string.Empty;
                }
            }
        }

        private void gvSelectedItemDetailsView_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {

        }

        /// <summary>
        /// On each scroll change, rows from the top visible index up to a computed bound that still
        /// have no AssignmentHistory are passed to the view model for default mapping. This way
        /// only rows reached by scrolling are processed.
        /// </summary>
        private void gvSelectedItemDetailsView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = FindVisualChild<ScrollViewer>(gvSelectedItemDetailsView);
            if (scrollViewer == null)
                return;

            // The loop bound is ViewportHeight plus VerticalOffset, rounded to the nearest integer
            // (20 + 15.6 = 35.6 gives 36), and it is inclusive. Handles past the last row are
            // skipped by IsValidRowHandle.
            int viewable = Convert.ToInt32(scrollViewer.ViewportHeight + scrollViewer.VerticalOffset);

            var dimInfoList = new List<DimensionTraceInfo>();

            for (var viewableIndex = this.gvSelectedItemDetails.View.TopRowIndex; viewableIndex <= viewable; viewableIndex++)
            {
                var viewableRowHandle = this.gvSelectedItemDetails.GetRowHandleByVisibleIndex(viewableIndex);

                if (this.gvSelectedItemDetails.IsValidRowHandle(viewableRowHandle))
                {
                    var dimInfo = gvSelectedItemDetails.GetRow(viewableRowHandle) as DimensionTraceInfo;
                    if (dimInfo != null && dimInfo.AssignmentHistory == null)
                        dimInfoList.Add(dimInfo);
                }
            }

            // ApplyDefaultMapping runs only when at least one row in range still lacks history.
            if(dimInfoList != null && dimInfoList.Any())
            {
                    _viewModel.ApplyDefaultMapping(dimInfoList);
            }

        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of type T. Each
        /// child is tested before its own subtree, and earlier siblings' subtrees are searched
        /// before later siblings. depObj itself is never tested. The result is null when depObj is
        /// null or no match is found.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        return (T)child;
                    }

                    T childOfChild = FindVisualChild<T>(child);
                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }

            return default(T);
        }
    }
}
