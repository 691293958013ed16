/*
 * Restores the main window's placement, the resource panel's item width and the column widths of
 * two grids from the saved UI settings, which it reads through services resolved from the service
 * locator. Saved window bounds are applied only when the window was not saved as maximized and the
 * bounds pass size and screen-fit checks; otherwise the window opens maximized. Each grid column
 * gets a width only when its setting has a value, and the column is found by its Name. After the
 * fixed columns, optional columns are loaded. ClearState separately empties two view-state
 * collections.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using CommonServiceLocator;

using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Grid;
using System.Windows.Forms;
using DevExpress.Xpf.Data;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellView : IShellView
    {
        private void RestoreLayout()
        {
            // Both services are resolved from ServiceLocator.Current on every call, so the locator
            // must already be configured when RestoreLayout runs.
            var appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            var presentationService = ServiceLocator.Current.GetInstance<IPresentationService>();
            // Only an explicit false enters the bounds-restoring branch; any other value sends the
            // window straight to the maximized state.
            if (appConfigService.Settings.UISetings.MainWindowMaximized == false)
            {
                // Each bound starts as null and takes the saved value only when one exists, so a
                // missing setting stays null and fails the check below.
                double? left = null, top = null, height = null, width = null;
                if (appConfigService.Settings.UISetings.MainWindowTop != null)
                    top = appConfigService.Settings.UISetings.MainWindowTop;
                if (appConfigService.Settings.UISetings.MainWindowLeft != null)
                    left = appConfigService.Settings.UISetings.MainWindowLeft;
                if (appConfigService.Settings.UISetings.MainWindowHeight != null)
                    height = appConfigService.Settings.UISetings.MainWindowHeight;
                if (appConfigService.Settings.UISetings.MainWindowWidth != null)
                    width = appConfigService.Settings.UISetings.MainWindowWidth;

                // The saved size must be strictly larger than these minimums, so a saved width of
                // exactly 250 is rejected.
                double minWidth = 250, minHeight = 250;

                // All four bounds must be present, left and top strictly positive, and the window
                // must fit inside the virtual screen. For example, left 100, top 50, width 800,
                // height 600 on a 1920 by 1080 virtual screen gives 900 <= 1920 and 650 <= 1080,
                // so the bounds are restored. A left of 0 or a right edge past 1920 maximizes
                // instead.
                if (left != null && left > 0 && top != null && top > 0 && width != null && height != null && width > minWidth &&
                    height > minHeight && left + width <= presentationService.VirtualScreenWidth && top + height <= presentationService.VirtualScreenHeight)
                {
                    // These casts cannot throw, because the condition above already ruled out null
                    // for every bound.
                    Top = (double)top;
                    Left = (double)left;
                    Height = (double)height;
                    Width = (double)width;
                }
                else
                {
                    // Bounds that are missing, too small, non-positive at the origin or off-screen
                    // are not partly applied; the window is maximized instead.
                    WindowState = WindowState.Maximized;
                }
            }
            else
            {
                WindowState = WindowState.Maximized;
            }

            // The resource panel item width is restored separately from the window, so it applies
            // whether or not the window is maximized.
            var resourceListingGridLengthWidth = appConfigService.Settings.UISetings.ResourceListingGridLengthWidth;
            // A missing, zero or negative saved width falls back to the 250 pixel default below.
            if (resourceListingGridLengthWidth != null && resourceListingGridLengthWidth > 0)
            {
                // The saved value is read as a pixel width, not a star or auto size.
                pnlResource.ItemWidth = new GridLength(resourceListingGridLengthWidth.Value, GridUnitType.Pixel);
            }
            else
            {
                // This default matches the minimum window dimension used above.
                pnlResource.ItemWidth = new GridLength(250, GridUnitType.Pixel);
            }

            // One variable is reused for every lookup. Each block overwrites it, so it never
            // carries a column from one block into the next.
            GridColumn column = null;
            // Each block follows the same pattern: skip the block when the setting has no value,
            // otherwise find the column by its Name and assign the stored width. FirstOrDefault
            // returns null when no column has that name, and the null check then leaves the grid
            // unchanged.
            if (appConfigService.Settings.UISetings.ColExportWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colExport");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColExportWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColNameWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colName");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColNameWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColSageUnitWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colSageUnit");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColSageUnitWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColDataTypeWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colDataType");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColDataTypeWidth.Value;
            }

            // The three numbered data-type columns each read their own setting, so they can be
            // restored to different widths.
            if (appConfigService.Settings.UISetings.ColDataType2Width != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colDataType2");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColDataType2Width.Value;
            }

            if (appConfigService.Settings.UISetings.ColDataType3Width != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colDataType3");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColDataType3Width.Value;
            }

            if (appConfigService.Settings.UISetings.ColDataType4Width != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colDataType4");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColDataType4Width.Value;
            }

            if (appConfigService.Settings.UISetings.ColPointColorWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colPointColor");
                column.Width = appConfigService.Settings.UISetings.ColPointColorWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColPointSizeWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colPointSize");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColPointSizeWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColPointTextWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colPointText");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColPointTextWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColPointTextSizeWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colPointTextSize");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColPointTextSizeWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColPointTextColorWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colPointTextColor");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColPointTextColorWidth.Value;
            }
            if (appConfigService.Settings.UISetings.ColLineColorWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colLineColor");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColLineColorWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColLineStyleWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colLineStyle");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColLineStyleWidth.Value;
            }
            // The setting and column names differ here: ColLineCloseWidth sizes the column named
            // colCloseLine.
            if (appConfigService.Settings.UISetings.ColLineCloseWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colCloseLine");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColLineCloseWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColCurvedLineWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colCurvedLine");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColCurvedLineWidth.Value;
            }

            // Another name mapping: ColShowSegmentLengthsWidth sizes the column named
            // colSegmentLength.
            if (appConfigService.Settings.UISetings.ColShowSegmentLengthsWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colSegmentLength");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColShowSegmentLengthsWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColFillColorWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colFillColor");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColFillColorWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColFillStyleWidth != null)
            {
                column = gvSelectedItemDetails.Columns.FirstOrDefault(a => a.Name == "colFillStyle");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColFillStyleWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColShowQuantitiesWidth != null)
            {
                // From here on, lookups use First rather than FirstOrDefault. If no column has the
                // requested name, an InvalidOperationException is raised instead of the block
                // being skipped, so each of these names must exist in its grid.
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colShowQuantities");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColShowQuantitiesWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColPointTransparencyWidth != null)
            {
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTransparency");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColPointTransparencyWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColLineTransparencyWidth != null)
            {
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colLineTransparency");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColLineTransparencyWidth.Value;
            }

            if (appConfigService.Settings.UISetings.ColFillTransparencyWidth != null)
            {
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colFillTransparency");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColFillTransparencyWidth.Value;
            }
            if (appConfigService.Settings.UISetings.ColLayerWidth != null)
            {
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colLayer");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColLayerWidth.Value;
            }
            // The setting ColDescQtyWidth sizes the column named colDescQuantity.
            if (appConfigService.Settings.UISetings.ColDescQtyWidth != null)
            {
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colDescQuantity");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColDescQtyWidth.Value;
            }
            if (appConfigService.Settings.UISetings.ColLeaderSizeWidth != null)
            {
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colLeaderSize");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColLeaderSizeWidth.Value;
            }
            // This setting has no Width suffix, but its value is still assigned as the column
            // width.
            if (appConfigService.Settings.UISetings.ColDisplayNegativeAreaWarning != null)
            {
                column = gvSelectedItemDetails.Columns.First(a => a.Name == "colDisplayNegativeAreaWarning");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ColDisplayNegativeAreaWarning.Value;
            }

            // The remaining blocks size columns of the second grid, gvExtensions, from settings
            // prefixed with ExtensionGrid. The lookup is again done by Name with First.
            if (appConfigService.Settings.UISetings.ExtensionGridColDescriptionWidth != null)
            {
                column = gvExtensions.Columns.First(a => a.Name == "colDescription");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ExtensionGridColDescriptionWidth.Value;
            }
            if (appConfigService.Settings.UISetings.ExtensionGridColUomWidth != null)
            {
                column = gvExtensions.Columns.First(a => a.Name == "colUom");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ExtensionGridColUomWidth.Value;
            }
            if (appConfigService.Settings.UISetings.ExtensionGridColCalcByGrpWidth != null)
            {
                column = gvExtensions.Columns.First(a => a.Name == "colCalcByGrp");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ExtensionGridColCalcByGrpWidth.Value;
            }
            if (appConfigService.Settings.UISetings.ExtensionGridColHelpLinkWidth != null)
            {
                column = gvExtensions.Columns.First(a => a.Name == "colHelpLink");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ExtensionGridColHelpLinkWidth.Value;
            }
            if (appConfigService.Settings.UISetings.ExtensionGridColHelpExtWidth != null)
            {
                column = gvExtensions.Columns.First(a => a.Name == "colHelpExt");
                if (column != null)
                    column.Width = appConfigService.Settings.UISetings.ExtensionGridColHelpExtWidth.Value;
            }
            // Runs after every fixed column width has been set, as the last step of the restore.
            LoadOptionalColumnCollection();
        }

        /// <summary>
        /// Empties the two view-state collections held by the shell view. Window placement and
        /// column widths are not touched.
        /// </summary>
        public void ClearState()
        {
            _assemblyTreeListViewState.Clear();
            _itemTreeListViewState.Clear();
        }
    }
}
