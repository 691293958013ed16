/*
 * Part of the ShellView window that configures its grids and relays grid focus changes to the view
 * model. LoadOptionalColumnCollection reads saved UI settings through the service locator and
 * shows or hides the optional columns of the selected-item details grid. RevertTsxViewGridChanges
 * puts that grid back to a fixed column order, headers and visibility, and hides some columns in
 * the extensions grid. The two focus handlers pass the newly focused row to the view model. These
 * methods share the _viewModel field and the gvSelectedItemDetails and gvExtensions grid controls.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Ribbon;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using CommonServiceLocator;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellView : DXRibbonWindow, IShellView
    {
        /// <summary>
        /// Applies the saved column choices to the details grid. IAppConfigService is resolved from
        /// ServiceLocator.Current on each call, so the locator must be set up before this runs.
        /// Columns are looked up by their Name with First, which throws InvalidOperationException
        /// if a name is not present in the grid.
        /// </summary>
        public void LoadOptionalColumnCollection()
        {
            var appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            // Each setting is a nullable bool, and a missing value counts as unchecked. For
            // example, a null PointTextSelected gives pointText false, so colPointText is hidden.
            // The same pattern applies to the eleven settings that follow.
            bool pointText = appConfigService.Settings.UISetings.PointTextSelected.HasValue && appConfigService.Settings.UISetings.PointTextSelected.Value;
            bool pointTextSize = appConfigService.Settings.UISetings.PointTextSizeSelected.HasValue && appConfigService.Settings.UISetings.PointTextSizeSelected.Value;
            bool pointTextColor = appConfigService.Settings.UISetings.PointTextColorSelected.HasValue && appConfigService.Settings.UISetings.PointTextColorSelected.Value;
            bool closeLine = appConfigService.Settings.UISetings.CloseLineSelected.HasValue && appConfigService.Settings.UISetings.CloseLineSelected.Value;
            bool curvedLine = appConfigService.Settings.UISetings.CurvedLineSelected.HasValue && appConfigService.Settings.UISetings.CurvedLineSelected.Value;
            bool showSegLength = appConfigService.Settings.UISetings.ShowSegmentLengthSelected.HasValue && appConfigService.Settings.UISetings.ShowSegmentLengthSelected.Value;
            bool leaderSize = appConfigService.Settings.UISetings.LeaderSizeSelected.HasValue && appConfigService.Settings.UISetings.LeaderSizeSelected.Value;
            bool negativeAreaWarning = appConfigService.Settings.UISetings.DisplayNegativeAreaWarningSelected.HasValue && appConfigService.Settings.UISetings.DisplayNegativeAreaWarningSelected.Value;
            bool descQty = appConfigService.Settings.UISetings.DescQtySelected.HasValue && appConfigService.Settings.UISetings.DescQtySelected.Value;
            bool datatype2 = appConfigService.Settings.UISetings.DataType2Selected.HasValue && appConfigService.Settings.UISetings.DataType2Selected.Value;
            bool datatype3 = appConfigService.Settings.UISetings.DataType3Selected.HasValue && appConfigService.Settings.UISetings.DataType3Selected.Value;
            bool datatype4 = appConfigService.Settings.UISetings.DataType4Selected.HasValue && appConfigService.Settings.UISetings.DataType4Selected.Value;
            // Columns are matched by their Name, not by their header text, so these strings must
            // match the names declared for the grid.
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointText").Visible = pointText;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTextSize").Visible = pointTextSize;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTextColor").Visible = pointTextColor;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colCloseLine").Visible = closeLine;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colCurvedLine").Visible = curvedLine;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colSegmentLength").Visible = showSegLength;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLeaderSize").Visible = leaderSize;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDisplayNegativeAreaWarning").Visible = negativeAreaWarning;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDescQuantity").Visible = descQty;
            // DataType2-4 also need a view model whose source is DatabaseSource.Tsx. If _viewModel
            // is still null, or the source is anything else, these columns stay hidden whatever
            // the user saved.
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType2").Visible = (this._viewModel != null && this._viewModel.DatabaseSource == DatabaseSource.Tsx) && datatype2;
            // The same condition is evaluated separately for each of these three columns. They
            // differ only in which saved flag is combined with it.
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType3").Visible = (this._viewModel != null && this._viewModel.DatabaseSource == DatabaseSource.Tsx) && datatype3;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType4").Visible = (this._viewModel != null && this._viewModel.DatabaseSource == DatabaseSource.Tsx) && datatype4;
        }

        /// <summary>
        /// Restores the details grid to a fixed layout. Columns receive VisibleIndex values 2
        /// through 31, and each value is used once. Indexes 0 and 1 are not assigned here, so
        /// whatever columns occupy them keep their position. To add a column, pick a free slot or
        /// renumber the entries that follow it.
        /// </summary>
        private void RevertTsxViewGridChanges()
        {
            // The order of these assignments follows the intended left-to-right order of the
            // columns, one index higher per line.
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colName").VisibleIndex = 2;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colSageUnit").VisibleIndex = 3;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType").VisibleIndex = 4;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType2").VisibleIndex = 5;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType3").VisibleIndex = 6;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType4").VisibleIndex = 7;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colExtension").VisibleIndex = 8;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointStyle").VisibleIndex = 9;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointColor").VisibleIndex = 10;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTransparency").VisibleIndex = 11;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointSize").VisibleIndex = 12;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointText").VisibleIndex = 13;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTextColor").VisibleIndex = 14;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colPointTextSize").VisibleIndex = 15;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLineStyle").VisibleIndex = 16;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLineColor").VisibleIndex = 17;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLineTransparency").VisibleIndex = 18;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLineWidth").VisibleIndex = 19;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colCloseLine").VisibleIndex = 20;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colCurvedLine").VisibleIndex = 21;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colSegmentLength").VisibleIndex = 22;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colFillStyle").VisibleIndex = 23;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colFillColor").VisibleIndex = 24;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colFillTransparency").VisibleIndex = 25;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLayer").VisibleIndex = 26;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDescQuantity").VisibleIndex = 27;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colLeaderSize").VisibleIndex = 28;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colBidCode").VisibleIndex = 29;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDisplayNegativeAreaWarning").VisibleIndex = 30;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colShowQuantities").VisibleIndex = 31;
            // Resets the two headers that this method changes to fixed text. colName shows "Name"
            // and colDataType shows "Dimension Quantity".
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colName").Header = "Name";
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType").Header = "Dimension Quantity";
            // Hides DataType2-4 regardless of the saved settings, overriding what
            // LoadOptionalColumnCollection set. They stay hidden until that method runs again with
            // a Tsx source.
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType2").Visible = false;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType3").Visible = false;
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colDataType4").Visible = false;
            // colSageUnit is made visible unconditionally here. No setting in this file controls
            // it.
            this.gvSelectedItemDetails.Columns.First(a => a.Name == "colSageUnit").Visible = true;
            // Hides four columns of the extensions grid by Name. As with the details grid, a
            // missing name makes First throw.
            this.gvExtensions.Columns.First(a => a.Name == "colUom").Visible = false;
            this.gvExtensions.Columns.First(a => a.Name == "colCalcByGrp").Visible = false;
            this.gvExtensions.Columns.First(a => a.Name == "colHelpLink").Visible = false;
            this.gvExtensions.Columns.First(a => a.Name == "colHelpExt").Visible = false;
        }


        /// <summary>
        /// Forwards the newly focused WBS row to the view model. The row is cast with as, so
        /// LoadWbsItem receives null when no row is focused or the row is not a WbsCode.
        /// </summary>
        private void gvWBSCode_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            _viewModel.LoadWbsItem(e.NewRow as Core.Model.WbsCode);
        }

        /// <summary>
        /// Forwards the newly focused extension row to the view model. LoadExtension receives null
        /// when the focused row is missing or is not a DimensionExtension.
        /// </summary>
        private void gvExtensions_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            _viewModel.LoadExtension(e.NewRow as Core.Model.DimensionExtension);
        }
    }
}
