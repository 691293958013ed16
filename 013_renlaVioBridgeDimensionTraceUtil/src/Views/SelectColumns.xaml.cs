/*
 * A column selection dialog that restores its last position and size from IAppConfigService
 * settings and saves them back when it closes. The constructor gets the config service from the
 * service locator and reads the saved bounds. It applies them only when all four are present and
 * Utility.IsOnScreen accepts them, and centres the window otherwise. On Loaded it caches the
 * SelectColumnsViewModel from DataContext and calls OnLoaded. Cancel calls the view model's
 * OnCancel before closing, and Close(bool) sets DialogResult first, which requires the window to
 * have been opened through ShowDialogEx.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using CommonServiceLocator;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for SelectColumns.xaml
    /// </summary>
    [Export(typeof(ISelectColumnsView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectColumns : DXWindow, ISelectColumnsView
    {
        /// <summary>
        /// Resolved once in the constructor. The Closing handler assigns the window's final bounds
        /// to the Settings object it holds.
        /// </summary>
        IAppConfigService _appConfigService;
        /// <summary>
        /// Assigned only in the Loaded handler, so it is null until the window has loaded.
        /// </summary>
        SelectColumnsViewModel _viewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectColumns()
        {
            InitializeComponent();

            double? left = null;
            double? top = null;
            double? height = null;
            double? width = null;

            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            // Saved bounds are read only when a height was saved. Each value is then copied
            // separately, so a partial record leaves the missing ones null and forces centring
            // below.
            if (_appConfigService.Settings.UISetings.SelectColumnWindowHeight != null)
            {
                if (_appConfigService.Settings.UISetings.SelectColumnWindowTop != null && _appConfigService.Settings.UISetings.SelectColumnWindowTop.HasValue)
                    top = _appConfigService.Settings.UISetings.SelectColumnWindowTop.Value;

                if (_appConfigService.Settings.UISetings.SelectColumnWindowLeft != null && _appConfigService.Settings.UISetings.SelectColumnWindowLeft.HasValue)
                    left = _appConfigService.Settings.UISetings.SelectColumnWindowLeft.Value;

                if (_appConfigService.Settings.UISetings.SelectColumnWindowHeight != null && _appConfigService.Settings.UISetings.SelectColumnWindowHeight.HasValue)
                    height = _appConfigService.Settings.UISetings.SelectColumnWindowHeight.Value;

                if (_appConfigService.Settings.UISetings.SelectColumnWindowWidth != null && _appConfigService.Settings.UISetings.SelectColumnWindowWidth.HasValue)
                    width = _appConfigService.Settings.UISetings.SelectColumnWindowWidth.Value;
            }

            // Any missing value, or a rectangle that IsOnScreen rejects, falls to the else branch.
            // There the window is centred and keeps whatever size is set elsewhere.
            if (left != null && top != null && width != null && height != null && left.HasValue && top.HasValue && width.HasValue && height.HasValue && Utility.IsOnScreen(Convert.ToDouble(left), Convert.ToDouble(top), Convert.ToDouble(width), Convert.ToDouble(height)))
            {
                this.Top = top.Value;
                this.Left = left.Value;
                this.Height = height.Value;
                this.Width = width.Value;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            this.Owner = Application.Current.MainWindow;

            // Bounds are saved on every close path, including Cancel and Close(bool). This handler
            // only assigns them to the settings object.
            this.Closing += (object sender, CancelEventArgs args) =>
            {
                _appConfigService.Settings.UISetings.SelectColumnWindowTop = this.Top;
                _appConfigService.Settings.UISetings.SelectColumnWindowLeft = this.Left;
                _appConfigService.Settings.UISetings.SelectColumnWindowHeight = this.Height;
                _appConfigService.Settings.UISetings.SelectColumnWindowWidth = this.Width;
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };

            this.Loaded += (object s, RoutedEventArgs e) =>
            {
                // A DataContext that is not a SelectColumnsViewModel leaves _viewModel null, and
                // the OnLoaded call then throws.
                _viewModel = this.DataContext as SelectColumnsViewModel;
                _viewModel.OnLoaded();
            };
        }

        /// <summary>
        /// On ResourceDragLeave
        /// </summary>
        public void OnResourceDragLeave()
        {

        }
        /// <summary>
        /// Show Dialog
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();

        }
        //cancel and close the window
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the Loaded handler, Cancel tolerates a missing view model and still closes
            // the window.
            SelectColumnsViewModel dataContext = this.DataContext as SelectColumnsViewModel;
            if (dataContext != null)
            {
                dataContext.OnCancel();
            }
            Close();
        }
        /// <summary>
        /// Close
        /// </summary>
        /// <param name="result">boolen</param>
        public void Close(bool result)
        {
            // In WPF, assigning DialogResult throws InvalidOperationException unless the window
            // was shown with ShowDialog, so callers must open it through ShowDialogEx.
            DialogResult = result;
            this.Close();
        }
    }
}
