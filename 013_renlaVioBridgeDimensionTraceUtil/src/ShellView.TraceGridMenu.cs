/*
 * Customises the DevExpress context menu of the selected-item details grid. It first strips the
 * stock grouping, sorting, column-chooser and best-fit entries, then adds its own buttons based on
 * what is selected and where the menu opened. When whole rows are selected, it offers Hide, Unhide
 * and Delete on the row or status column, and Select All and Clear All on the export column.
 * Otherwise, for a single-column cell selection, it offers Copy, Paste and Clear. Buttons are
 * enabled when the menu opens, while each click handler runs later and passes its items to the
 * shared _viewModel.
 */
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Bars;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellView : IShellView
    {
        /// <summary>
        /// Builds the menu in stages that end with early returns: a full-row branch, a guard for
        /// multi-column or empty cell selections, and a cell branch split by row or column menu
        /// type. Only the removal of stock items applies to every menu.
        /// </summary>
        private void gvSelectedItemDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Closes any open cell editor first, so the menu is not built while a cell is still
            // being edited.
            gvSelectedItemDetailsView.CloseEditor();
            // These removals are queued before any branch, so every menu variant loses grouping,
            // sorting, best-fit and column-chooser entries, including variants that add nothing of
            // their own.
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemUnGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemClearSorting" });
            // Null when the menu was not opened on a GridColumn; the full-row branch tolerates
            // that, while the cell path below returns early.
            var col = e.MenuInfo.Column as GridColumn;
            var groupColumn = GetSelectedColumns();

            // Treats the selection as whole rows only when items are selected and
            // GetSelectedColumns reports as many columns as are visible. For example, 3 rows
            // selected across all 8 visible columns enter here. The same rows selected in 2
            // columns fall through to the cell path and, spanning more than one column, get no
            // extra items.
            if (gvSelectedItemDetails.SelectedItems != null && gvSelectedItemDetails.SelectedItems.Count > 0 && groupColumn.Count == gvSelectedItemDetailsView.VisibleColumns.Count)
            {

                // Row-management buttons appear on a row menu or on the status column's menu.
                if ((e.MenuType == GridMenuType.Row) || (col != null && col.Name == "colStatus"))
                {
                    // Each flag enables one button: Unhide when at least one selected item is
                    // hidden, Hide when at least one is visible, so a mixed selection enables
                    // both.
                    bool showUnhide = false;
                    bool showHide = false;
                    foreach (DimensionTraceInfo item in gvSelectedItemDetails.SelectedItems)
                    {
                        if (item.IsHidden)
                        {
                            showUnhide = true;
                            break;
                        }
                    }
                    foreach (DimensionTraceInfo item in gvSelectedItemDetails.SelectedItems)
                    {
                        if (!item.IsHidden)
                        {
                            showHide = true;
                            break;
                        }
                    }
                    // The click handlers capture this list reference and enumerate it when
                    // clicked, not when the menu opens.
                    IList hiddenItemList = this.gvSelectedItemDetails.SelectedItems;
                    var btnHide = new BarButtonItem() { IsEnabled = showHide, Name = "btnHide", Content = "Hide" };
                    btnHide.ItemClick += (s, args) =>
                    {
                        if (hiddenItemList != null && hiddenItemList.Count > 0)
                        {
                            // Items are gathered into their own list before the grid selection is
                            // cleared below, so the view model still receives them afterwards.
                            List<DimensionTraceInfo> dlst = new List<DimensionTraceInfo>();
                            foreach (DimensionTraceInfo item in hiddenItemList)
                            {
                                dlst.Add(item);
                            }
                            // Confirmation is asked only when some item is marked for export;
                            // otherwise hiding goes ahead without a prompt. A negative answer
                            // leaves every item unchanged.
                            var showWarning = true;
                            if (dlst.Any(a => a.IsSelected))
                            {
                                showWarning =
                                    ServiceLocatorHelper.Instance.MessageService.ShowWarning(null,
                                    "You are hiding items which have been selected for EXPORT. Hidden items are 'removed' from the system and will not be Exported. OK to continue?",
                                    "Warning", false, "", MessageBoxButton.YesNo
                                    , false, true);
                            }
                            if (showWarning)
                            {
                                foreach (var item in dlst)
                                {
                                    item.IsHidden = true;
                                }
                                // The grid is refreshed before the selection is cleared, and the
                                // view model is then told which items changed.
                                gvSelectedItemDetails.RefreshData();
                                gvSelectedItemDetails.SelectedItems?.Clear();
                                _viewModel.OnItemHiddenStateChanged(dlst);
                            }
                        }
                    };

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnHide);

                    var btnUnHide = new BarButtonItem() { IsEnabled = showUnhide, Name = "btnUnHide", Content = "Unhide" };
                    // Unhide sets every selected item visible, including ones already visible, and
                    // reports all of them to the view model without asking for confirmation.
                    btnUnHide.ItemClick += (s, args) =>
                    {
                        List<DimensionTraceInfo> dimensionTraceInfoCollection = new List<DimensionTraceInfo>();
                        if (hiddenItemList != null && hiddenItemList.Count > 0)
                        {
                            foreach (DimensionTraceInfo item in hiddenItemList)
                            {
                                item.IsHidden = false;
                                dimensionTraceInfoCollection.Add(item);
                            }
                            gvSelectedItemDetails.SelectedItems?.Clear();
                            gvSelectedItemDetails.RefreshData();
                            _viewModel.OnItemHiddenStateChanged(dimensionTraceInfoCollection);
                        }
                    };

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnUnHide);

                    // Delete starts disabled, and its item list is fixed here when the menu opens,
                    // unlike Hide and Unhide, which read the selection on click.
                    var btnDelete = new BarButtonItem() { IsEnabled = false, Name = "btnDelete", Content = "Delete" };

                    List<DimensionTraceInfo> dimensionTraceInfoCollectionDelete = new List<DimensionTraceInfo>();
                    if (hiddenItemList != null && hiddenItemList.Count > 0)
                    {
                        foreach (DimensionTraceInfo item in gvSelectedItemDetails.SelectedItems)
                        {
                            dimensionTraceInfoCollectionDelete.Add(item);
                        }

                        // Enabled only if every selected item is a secondary trace item. For
                        // example, two secondary items plus one primary leave Delete disabled.
                        if (dimensionTraceInfoCollectionDelete.All(a => a.IsSecondaryTraceItem == true))
                        {
                            btnDelete.IsEnabled = true;
                        }
                    }

                    btnDelete.ItemClick += (s, args) =>
                    {
                        _viewModel.DeleteTraceItemCollection(dimensionTraceInfoCollectionDelete);
                    };
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnDelete);
                }

                // On the export column's header menu, bulk export-selection commands are added
                // instead.
                if ((e.MenuType == GridMenuType.Column) && col != null && col.Name == "colExport")
                {
                    // Select All is enabled when any row in the current view has a status other
                    // than Error; clicking it passes a new empty list to OnSelectAllSelections.
                    var btnSelectAllSelection = new BarButtonItem() { Name = "btnSelectAllSelection", IsEnabled = _viewModel.CurrentResourceItemCollectionView.Any(a => a.StatusId != (int)Core.Status.Error), Content = "Select All" };
                    btnSelectAllSelection.ItemClick += (s, args) =>
                    {
                        List<DimensionTraceInfo> dimensionTraceInfoCollection = new List<DimensionTraceInfo>();
                        _viewModel.OnSelectAllSelections(dimensionTraceInfoCollection);
                    };
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnSelectAllSelection);

                    // Clear All is enabled when any row in the current view is already selected
                    // for export.
                    var btnClearAllSelection = new BarButtonItem() { Name = "btnClearAllSelection", IsEnabled = _viewModel.CurrentResourceItemCollectionView.Any(a => a.IsSelected), Content = "Clear All" };
                    btnClearAllSelection.ItemClick += (s, args) =>
                    {
                        List<DimensionTraceInfo> dimensionTraceInfoCollection = new List<DimensionTraceInfo>();
                        _viewModel.OnClearAllSelections(dimensionTraceInfoCollection);
                    };
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnClearAllSelection);
                }
                // Full-row selections never reach the copy, paste and clear items below.
                return;
            }
            // Cell editing commands require the selection to span at most one column.
            if (this.GetSelectedColumns().Count > 1)
            {
                return;
            }
            // With nothing selected there is nothing to copy, paste or clear, so no items are
            // added.
            System.Collections.Generic.IList<GridCell> selectedCells = this.gvSelectedItemDetailsView.GetSelectedCells();
            if (selectedCells == null || selectedCells.Count() == 0)
            {
                return;
            }
            if (col == null) { return; }
            // On the row menu, Copy and Paste are added only when allowed, but Clear is always
            // added and is only disabled when it does not apply.
            if ((e.MenuType == GridMenuType.Row))
            {

                if (this.CanCopy() == true)
                {

                    var btnCopy = new BarButtonItem() { Name = "btnCopy", Content = "Copy" };
                    btnCopy.ItemClick += (s, args) =>
                    {
                        CopyCellValue();
                    };

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnCopy);


                }
                if (this.CanPaste(col.Name) == true)
                {

                    var btnPaste = new BarButtonItem() { Name = "btnPaste", Content = "Paste" };
                    btnPaste.ItemClick += (s, args) =>
                    {
                        PasteCellValue();
                    };

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnPaste);

                }

                // Clear first requires the column's Tag text to contain "clear", a case-sensitive
                // match.
                bool isClear = false;
                if (col.Tag != null && col.Tag.ToString().Contains("clear"))
                {
                    isClear = true;
                }
                // Re-evaluated over the selected cells, Clear stays enabled if at least one cell
                // lies on a non-secondary row. Cells on two secondary rows and one primary row
                // still enable it, while an all-secondary selection disables it. Rows that are not
                // DimensionTraceInfo are skipped.
                if (isClear == true && selectedCells != null && selectedCells.Count() > 0)
                {
                    isClear = false;
                    foreach (GridCell gc in selectedCells)
                    {
                        var rowitem = this.gvSelectedItemDetails.GetRow(gc.RowHandle) as DimensionTraceInfo;
                        if (rowitem != null && !rowitem.IsSecondaryTraceItem)
                        {
                            isClear = true;

                        }
                    }
                }

                var btnClear = new BarButtonItem() { Name = "btnClear", Content = "Clear", IsEnabled = isClear };
                btnClear.ItemClick += (s, args) =>
                {
                    ClearCellValue();
                };

                e.Customizations.Add(new BarItemLinkSeparator());
                e.Customizations.Add(btnClear);
                return;

            }
            // On the column menu, unlike the row menu, Clear is added only when it applies, and it
            // ignores whether rows are secondary.
            if ((e.MenuType == GridMenuType.Column))
            {

                if (this.CanPaste(col.Name) == true)
                {

                    var btnPaste = new BarButtonItem() { Name = "btnPaste", Content = "Paste" };
                    btnPaste.ItemClick += (s, args) =>
                    {
                        PasteCellValue();
                    };

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnPaste);

                }



                bool isClear = false;
                // The export column is excluded from Clear even if tagged, because its header gets
                // Select All and Clear All instead.
                if (col.Tag != null && col.Tag.ToString().Contains("clear") && col.Name != "colExport")
                {
                    isClear = true;
                }
                if (isClear == true)
                {

                    var btnClear = new BarButtonItem() { Name = "btnClear", Content = "Clear" };
                    btnClear.ItemClick += (s, args) =>
                    {
                        ClearCellValue();
                    };

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnClear);
                }


                // These are the same bulk export commands as in the full-row branch, so they are
                // also available when the selection is a single column of cells.
                if (col.Name == "colExport")
                {

                    var btnSelectAllSelection = new BarButtonItem() { Name = "btnSelectAllSelection", IsEnabled = _viewModel.CurrentResourceItemCollectionView.Any(a => a.StatusId != (int)Core.Status.Error), Content = "Select All" };
                    btnSelectAllSelection.ItemClick += (s, args) =>
                    {
                        List<DimensionTraceInfo> dimensionTraceInfoCollection = new List<DimensionTraceInfo>();
                        _viewModel.OnSelectAllSelections(dimensionTraceInfoCollection);
                    };
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnSelectAllSelection);

                    var btnClearAllSelection = new BarButtonItem() { Name = "btnClearAllSelection", IsEnabled = _viewModel.CurrentResourceItemCollectionView.Any(a => a.IsSelected), Content = "Clear All" };
                    btnClearAllSelection.ItemClick += (s, args) =>
                    {
                        List<DimensionTraceInfo> dimensionTraceInfoCollection = new List<DimensionTraceInfo>();
                        _viewModel.OnClearAllSelections(dimensionTraceInfoCollection);
                    };
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnClearAllSelection);
                }

            }

        }
    }
}
