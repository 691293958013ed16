/*
 * Copies the main window's size, position and maximized state, the resource panel width and the
 * column widths of two grids into the UI settings object held by the view model's configuration
 * service. Everything is read from live WPF and DevExpress controls and written into that one
 * shared settings instance, so a later load of these settings can rebuild the layout. The method
 * only assigns values in memory.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.Linq;
    using System.Windows;
    using DevExpress.Xpf.Ribbon;

    public partial class ShellView : DXRibbonWindow, IShellView
    {
        /// <summary>
        /// Every assignment goes through _viewModel.ApplicationConfigService.Settings.UISetings, so
        /// the view model and its service must be set before this runs. A null anywhere on that
        /// chain throws before any value is stored.
        /// </summary>
        public void SaveLayout()
        {
            // Geometry is skipped while minimized because a minimized window's Top, Left, Height
            // and Width do not describe a usable restored layout. In that case the four stored
            // values keep whatever they held before.
            if (this.WindowState != WindowState.Minimized)
            {
                _viewModel.ApplicationConfigService.Settings.UISetings.MainWindowTop = this.Top;
                _viewModel.ApplicationConfigService.Settings.UISetings.MainWindowLeft = this.Left;
                _viewModel.ApplicationConfigService.Settings.UISetings.MainWindowHeight = this.Height;
                _viewModel.ApplicationConfigService.Settings.UISetings.MainWindowWidth = this.Width;
            }

            // This flag is written in every state, including minimized. A window that was
            // maximized and then minimized is stored as false here, because WindowState is
            // Minimized, not Maximized.
            _viewModel.ApplicationConfigService.Settings.UISetings.MainWindowMaximized = WindowState == WindowState.Maximized;

            // A collapsed or not yet rendered panel reports an ActualWidth of 0. Skipping that
            // case keeps the earlier saved width instead of storing a zero width, for example
            // keeping 240 rather than replacing it with 0.
            if (this.pnlResource.ActualWidth > 0)
            {
                _viewModel.ApplicationConfigService.Settings.UISetings.ResourceListingGridLengthWidth = this.pnlResource.ActualWidth;
            }

            // Each column is found by its Name with First, which throws InvalidOperationException
            // if no column matches. If a column is renamed or removed in the markup, this line and
            // the ones after it fail. Values assigned before the failing line stay in the
            // settings, and later ones are not written. ActualWidth is the rendered width, not any
            // width set in markup.
            _viewModel.ApplicationConfigService.Settings.UISetings.ColExportWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colExport").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColNameWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colName").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColSageUnitWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colSageUnit").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColDataTypeWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColDataType2Width = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType2").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColDataType3Width = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType3").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColDataType4Width = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType4").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColPointColorWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointColor").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColPointStyleWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointStyle").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColPointSizeWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointSize").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColPointTextWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointText").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColPointTextSizeWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTextSize").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColPointTextColorWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTextColor").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColPointTransparencyWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTransparency").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColLineColorWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLineColor").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColLineStyleWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLineStyle").ActualWidth;
            // The lookup string must match the column's Name in the grid, not the setting name.
            // Here ColLineCloseWidth reads "colCloseLine". Two lines below,
            // ColShowSegmentLengthsWidth reads "colSegmentLength", and ColDescQtyWidth reads
            // "colDescQuantity".
            _viewModel.ApplicationConfigService.Settings.UISetings.ColLineCloseWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colCloseLine").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColCurvedLineWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colCurvedLine").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColShowSegmentLengthsWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colSegmentLength").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColLineTransparencyWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLineTransparency").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColFillColorWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colFillColor").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColFillStyleWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colFillStyle").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColFillTransparencyWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colFillTransparency").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColShowQuantitiesWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colShowQuantities").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColLayerWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLayer").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColDescQtyWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDescQuantity").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColLeaderSizeWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLeaderSize").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColBidCodeWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colBidCode").ActualWidth;
            // Unlike its neighbours, this setting name has no Width suffix, but it still receives
            // the ActualWidth of the "colDisplayNegativeAreaWarning" column.
            _viewModel.ApplicationConfigService.Settings.UISetings.ColDisplayNegativeAreaWarning = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDisplayNegativeAreaWarning").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ColExtensionWidth = this.gvSelectedItemDetails.Columns.First(a => a.Name == "colExtension").ActualWidth;

            // The extensions grid is searched separately through gvExtensions. Its column names
            // only need to be unique within that grid, and each missing name throws in the same
            // way as the lookups above.
            _viewModel.ApplicationConfigService.Settings.UISetings.ExtensionGridColDescriptionWidth = this.gvExtensions.Columns.First(a => a.Name == "colDescription").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ExtensionGridColUomWidth = this.gvExtensions.Columns.First(a => a.Name == "colUom").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ExtensionGridColCalcByGrpWidth = this.gvExtensions.Columns.First(a => a.Name == "colCalcByGrp").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ExtensionGridColHelpLinkWidth = this.gvExtensions.Columns.First(a => a.Name == "colHelpLink").ActualWidth;
            _viewModel.ApplicationConfigService.Settings.UISetings.ExtensionGridColHelpExtWidth = this.gvExtensions.Columns.First(a => a.Name == "colHelpExt").ActualWidth;
        }
    }
}
