/*
 * Partial code-behind for the main ribbon window that prepares the details grid and hands loading
 * and filtering to the view model. The column named colExtension is hidden during initialization
 * and again when the load task runs. The load task takes the view model from DataContext, binds it
 * to the main panel, checks chkItems, marks the control as loaded, shows the panel and then awaits
 * the view model's own load. Grid filter changes are passed on to that same stored view model.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.ThemeKeys;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Docking;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System;
using System.Windows;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Linq;
using renlaVio.Bridge.DimensionTraceUtility.Properties;
using System.Windows.Shell;
using System.Windows.Controls;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellView : DXRibbonWindow,IShellView
    {

        protected override void OnInitialized(EventArgs e)
        {
            // A static DevExpress switch, so it covers every data controller in the process, not
            // just this window's grid.
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;
            // First throws InvalidOperationException if no column has this name.
            var dimensionCodeColumn = gvSelectedItemDetails.Columns.First(a => a.Name == "colExtension");
            dimensionCodeColumn.Visible = false;
            base.OnInitialized(e);
        }

        private async System.Threading.Tasks.Task ShellView_LoadedTask()
        {
            gvSelectedItemDetails.Columns.First(a => a.Name == "colExtension").Visible = false;
            _viewModel = this.DataContext as ShellViewModel;
            pnlMainRegion.DataContext = _viewModel;


            if (_viewModel == null)
            {
                _viewModel = this.DataContext as ShellViewModel;
            }
            chkItems.IsChecked = true;
            // Set before awaiting OnLoaded, so the flag is already true while the view model
            // loads.
            _controlLoaded = true;
            pnlMainRegion.Visibility = System.Windows.Visibility.Visible;

            await _viewModel.OnLoaded();

        }

        private void GridFilter_Changed(object sender, GridFilterChangedEventArgs e)
        {
            // Assumes ShellView_LoadedTask has already set the view model; a filter change before load
            // would hit a null reference.
            _viewModel.OnGridFilterChanged(e);
        }
    }
}
