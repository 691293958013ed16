/*
 * Code-behind for a modal export-options window, exported through MEF as a non-shared
 * IExportParametersView so each import gets a new instance. The window attaches itself to the
 * application's main window, runs the view model's OnLoaded once loaded, and on OK saves the
 * parameters only when the view model reports them valid. Each category checkbox's
 * EditValueChanging handler asks the view model whether that category may be switched on or off,
 * and cancels the edit if not. Public methods switch panels and help text between a trace layout
 * and an item/assembly layout, and relabel the open-file checkbox.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using DevExpress.Xpf.Editors;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    [Export(typeof(IExportParametersView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ExportParameters : IExportParametersView
    {

        public ExportParameters()
        {
            InitializeComponent();
            // Setting Owner keeps this window tied to the main window, so Application.Current must
            // exist when the constructor runs.
            Owner = Application.Current.MainWindow;
            // Reactivating the owner on close returns focus to the main window instead of leaving
            // it with another application.
            Closing += delegate {
                if (Owner != null) Owner.Activate();
                              };
            Loaded += (s, e) =>
                {
                    // OnLoaded is called without a null check, so DataContext must already hold an
                    // ExportParametersViewModel when the window loads.
                    ExportParametersViewModel vm = DataContext as ExportParametersViewModel;
                    vm.OnLoaded();
                };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ExportParametersViewModel vm = DataContext as ExportParametersViewModel;
            // When validation fails nothing is saved and the dialog stays open, so the user can
            // correct the input.
            if (vm != null && vm.IsValid())
            {
                vm.SaveExportParameters();
                // This true value is what ShowDialog hands back to the caller as confirmation.
                DialogResult = true;
                Close();
            }
        }

        public void ShowDialogEx()
        {
            // Blocks until the window closes; the dialog result is not returned from here.
            ShowDialog();
        }

        /// <summary>
        /// Unchecking asks CanExcludeWbsCodes(false), checking asks CanInclueWbsCodes; a refusal
        /// sets Handled and IsCancel so the editor keeps its old value. NewValue is read as text,
        /// so it must be non-null and parse as a boolean.
        /// </summary>
        private void ckWbsCode_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (!Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanExcludeWbsCodes(false))
                {
                    e.Handled = true;
                    e.IsCancel = true;
                    return;
                }
            }
            else if (Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanInclueWbsCodes())
                {
                    e.Handled = true;
                    e.IsCancel = true;
                }
            }
        }

        /// <summary>
        /// Only the checkbox label changes here; whether a bridge file is actually produced is
        /// decided elsewhere.
        /// </summary>
        public void AllowBpxFile(bool createBpxFile)
        {
            if (createBpxFile)
                ckOpenFile.Content = "Open Dimension & Bridge Import dialog after Export is finished";
            else
                ckOpenFile.Content = "Open Dimension Import dialog after Export is finished";
        }

        /// <summary>
        /// Trace layout: shows traces and hides the assembly and item panels.
        /// </summary>
        public void ActivateTsxView()
        {
            pnlTraces.Visibility = Visibility.Visible;
            pnlAssemblies.Visibility = Visibility.Collapsed;
            pnlItems.Visibility = Visibility.Collapsed;

            txtHelpText.Text = "Select Traces, Extensions and WBS codes to be exported";
        }

        /// <summary>
        /// Item/assembly layout: hides traces and shows the assembly and item panels.
        /// </summary>
        public void ActivateJsonView()
        {
            pnlTraces.Visibility = Visibility.Collapsed;
            pnlAssemblies.Visibility = Visibility.Visible;
            pnlItems.Visibility = Visibility.Visible;

            txtHelpText.Text = "Select Items, Assemblies, Extensions and WBS codes to be exported";
        }

        /// <summary>
        /// Same pattern as the WBS handler, using the bid-code checks on the view model.
        /// </summary>
        private void ckBidCode_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (!Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanExcludeBidCodes(false))
                {
                    e.Handled = true;
                    e.IsCancel = true;
                    return;
                }
            }
            else if (Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanIncludeBidCodes())
                {
                    e.Handled = true;
                    e.IsCancel = true;
                }
            }
        }

        /// <summary>
        /// Same pattern, using the layer checks.
        /// </summary>
        private void chkLayer_EdiValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (!Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanExcludeLayers(false))
                {
                    e.Handled = true;
                    e.IsCancel = true;
                    return;
                }
            }
            else if (Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanIncludeLayers())
                {
                    e.Handled = true;
                    e.IsCancel = true;
                }
            }
        }

        /// <summary>
        /// Same pattern, using the extension checks.
        /// </summary>
        private void ckExtensions_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (!Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanExcludeExtensions(false))
                {
                    e.Handled = true;
                    e.IsCancel = true;
                    return;
                }
            }
            else if (Convert.ToBoolean(e.NewValue.ToString()))
            {
                if (!(DataContext as ExportParametersViewModel).CanIncludeExtensions())
                {
                    e.Handled = true;
                    e.IsCancel = true;
                }
            }
        }

        /// <summary>
        /// Runs only when the view model's ImportTsxFile is set, and after the value has changed
        /// rather than before.
        /// </summary>
        private void ckItem_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ExportParametersViewModel vm = DataContext as ExportParametersViewModel;
            if (vm.ImportTsxFile)
            {
                if (e.NewValue != null)
                {
                    // Boolean.Parse throws unless the text reads as true or false.
                    if (!Boolean.Parse(e.NewValue.ToString()))
                    {
                        // Unchecking items clears and disables the resource-extensions-only
                        // option.
                        vm.ExportParameter.SelectResourceExtensionsOnly = false;
                        vm.ExportParameter.SelectResourceExtensionsOnlyEnabled = false;

                    }
                    else
                    {
                        if (Boolean.Parse(e.NewValue.ToString()) || vm.ExportParameter.ExportItems)
                        {
                            vm.ExportParameter.SelectResourceExtensionsOnlyEnabled = true;
                            // Each category that is currently off is switched on unless the view
                            // model allows excluding it. For example, if ExportExtensions is false
                            // and CanExcludeExtensions(true) returns false, ExportExtensions
                            // becomes true.
                            if (!vm.ExportParameter.ExportExtensions) vm.ExportParameter.ExportExtensions = !vm.CanExcludeExtensions(true);
                            if (!vm.ExportParameter.ExportWbsCodes) vm.ExportParameter.ExportWbsCodes = !vm.CanExcludeWbsCodes(true);
                            if (!vm.ExportParameter.ExportBidCodes) vm.ExportParameter.ExportBidCodes = !vm.CanExcludeBidCodes(true);
                            if (!vm.ExportParameter.ExportLayers) vm.ExportParameter.ExportLayers = !vm.CanExcludeLayers(true);
                        }

                    }
                }

            }

        }
    }
}
