/*
 * Customizes the context menu of the extensions grid and makes a click on a column header select
 * that whole column. The menu handler first removes built-in grid commands. It then adds Copy,
 * Paste or Clear only when the selection lies in one column and the menu belongs to a grid column.
 * Those items call the `...ExtensionVariableCellValue` methods, whose `Can...` checks decide
 * whether Copy and Paste appear. The mouse-down handler keeps
 * `_suppressCellValueChangeEventMonitor` true while it changes the selection.
 */
using System.Linq;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellView : DXRibbonWindow
    {
        /// <summary>
        /// Runs each time `gvExtensionsView` opens a context menu and builds that menu through
        /// `e.Customizations`.
        /// </summary>
        private void gvExtensionsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Ends any active cell edit before the menu items are decided.
            gvExtensionsView.CloseEditor();

            // These removals drop the built-in column chooser, grouping, best-fit and sorting
            // commands. They are applied before any early return, so every menu loses them.
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemUnGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemClearSorting" });

            GridColumn column = e.MenuInfo.Column as GridColumn;

            // If the selected cells span more than one column, the method returns with only the
            // removals applied. For example, cells in columns A and B give a count of 2, so no
            // Copy, Paste or Clear is added.
            var selColums = GetSelectedColumnsInExtensionGrid();

            if (selColums.Count > 1)
                return;

            System.Collections.Generic.IList<GridCell> gridCells = this.gvExtensionsView.GetSelectedCells();

            // The method also stops when no cells are selected or when the menu's column is not a
            // `GridColumn`.
            if (gridCells == null || gridCells.Count() == 0)
                return;
            if (column == null)
                return;

            // On a cell menu, Copy and Paste each appear only if their check passes, and each
            // follows a separator. Clear is always added but is enabled only for clearable
            // columns.
            if (e.MenuType == GridMenuType.RowCell)
            {
                if (CanCopyExtensionVariableCellValue())
                {
                    var btnCopy = new BarButtonItem()
                    {
                        Name = "btnCopy",
                        Content = "Copy",
                    };
                    btnCopy.ItemClick += new ItemClickEventHandler((s, args) =>
                    {
                        this.CopyExtensionVariableCellValue();
                    });

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnCopy);
                }

                if (CanPasteExtensionVariableCellValue(column.Name))
                {
                    var btnPaste = new BarButtonItem()
                    {
                        Name = "btnPaste",
                        Content = "Paste",
                    };

                    btnPaste.ItemClick += new ItemClickEventHandler((s, args) =>
                    {
                        this.PasteExtensionVariableCellValue();
                    });

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnPaste);
                }

                bool isClearable = false;

                // A column is clearable when its `Tag` text contains "clear" as a case-sensitive
                // substring. For example, a `Tag` of "clear-all" qualifies.
                if (column.Tag != null && column.Tag.ToString().Contains("clear"))
                {
                    isClearable = true;
                }

                var btnClear = new BarButtonItem()
                {
                    Name = "btnClear",
                    Content = "Clear",
                    IsEnabled = isClearable
                };
                btnClear.ItemClick += new ItemClickEventHandler((s, args) =>
                {
                    this.ClearExtensionVariableCellValue();
                });
                e.Customizations.Add(new BarItemLinkSeparator());
                e.Customizations.Add(btnClear);
            }
            else if (e.MenuType == GridMenuType.Column)
            {
                // On a column header menu there is no Copy. Paste uses the same column check as on
                // a cell.
                if (CanPasteExtensionVariableCellValue(column.Name))
                {
                    var btnPaste = new BarButtonItem()
                    {
                        Name = "btnPaste",
                        Content = "Paste",
                    };

                    btnPaste.ItemClick += new ItemClickEventHandler((s, args) =>
                    {
                        this.PasteExtensionVariableCellValue();
                    });

                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnPaste);
                }

                bool isClearable = false;

                if (column.Tag != null && column.Tag.ToString().Contains("clear"))
                {
                    isClearable = true;
                }

                // Unlike the cell menu, Clear is left out entirely here for a non-clearable column
                // rather than shown disabled.
                if (isClearable)
                {
                    var btnClear = new BarButtonItem()
                    {
                        Name = "btnClear",
                        Content = "Clear",
                    };
                    btnClear.ItemClick += new ItemClickEventHandler((s, args) =>
                    {
                        this.ClearExtensionVariableCellValue();
                    });
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnClear);
                }
            }
        }

        /// <summary>
        /// Collects the distinct columns of the selected cells. The `HashSet` keeps each column
        /// once, so three selected cells in one column give a count of 1.
        /// </summary>
        private System.Collections.Generic.HashSet<GridColumn> GetSelectedColumnsInExtensionGrid()
        {
            var gridCells = this.gvExtensionsView.GetSelectedCells();

            System.Collections.Generic.HashSet<GridColumn> selColums = new System.Collections.Generic.HashSet<GridColumn>();

            foreach (GridCell cell in gridCells)
            {
                if (!selColums.Contains(cell.Column))
                {
                    selColums.Add(cell.Column);
                }
            }

            return selColums;
        }

        /// <summary>
        /// Handles mouse-down on `gvExtensions`, before the grid's own handling. A left-button
        /// press on a column header, or any press on a header's filter button, replaces the
        /// selection with that column's cells.
        /// </summary>
        private void gvExtensions_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // The flag stays true while the selection changes. The `finally` block resets it,
                // including on the early return when the hit test yields null.
                _suppressCellValueChangeEventMonitor = true;

                TableViewHitInfo hitInfo = ((TableView)this.gvExtensions.View).CalcHitInfo(e.OriginalSource as System.Windows.DependencyObject);

                if (hitInfo == null)
                    return;

                // By operator precedence, the left-button requirement applies only to the header,
                // and the filter button matches with any button.
                if ((e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && hitInfo.HitTest == TableViewHitTest.ColumnHeader) || hitInfo.HitTest == TableViewHitTest.ColumnHeaderFilterButton)
                {
                    this.gvExtensions.UnselectAll();

                    GridColumn column = hitInfo.Column;
                    // The column becomes current, and the selection runs from row 0 to
                    // `VisibleRowCount - 1` in that column. With 5 visible rows, that is rows 0
                    // through 4.
                    this.gvExtensions.CurrentColumn = column;
                    (this.gvExtensions.View as TableView).SelectCells(0, column, this.gvExtensions.VisibleRowCount - 1, column);
                }
            }
            finally
            {
                _suppressCellValueChangeEventMonitor = false;
            }
        }
    }
}
