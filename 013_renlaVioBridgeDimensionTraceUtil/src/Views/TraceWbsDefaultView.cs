/*
 * Hosts a grid for editing default WBS values. The window restores its last position and size from
 * the app configuration and writes them back when it closes. The TraceWbsDefaultViewModel in
 * DataContext receives committed cell edits and newly typed combo values. Closing clears the
 * owning ShellViewModel's ShowTraceDefaultWbsValues flag and then calls the view model's OnClose.
 * The configuration service is resolved through the service locator in the constructor and kept
 * for the closing handler.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.UILib;
using CommonServiceLocator;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for TraceWbsDefaultView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(ITraceWbsDefaultView))]
    public partial class TraceWbsDefaultView : DevExpress.Xpf.Core.DXWindow, ITraceWbsDefaultView
    {
        private TraceWbsDefaultViewModel _viewModel;
        private IAppConfigService _appConfigService;

        public TraceWbsDefaultView()
        {
            this.InitializeComponent();

            this.Loaded += (s, args) =>
            {
                // _viewModel is captured only once Loaded fires, so the closing handler depends on
                // the window having been loaded; the other handlers read DataContext directly.
                this._viewModel = this.DataContext as TraceWbsDefaultViewModel;
            };

            double? windowLeft = null;
            double? windowTop = null;
            double? windowHeight = null;
            double? windowWidth = null;

            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            // The saved height is the gate: when it is null, all four values stay null and the
            // window is centred.
            if (_appConfigService.Settings.UISetings.TraceWbsDefaultViewHeight != null)
            {
                if (_appConfigService.Settings.UISetings.TraceWbsDefaultViewTop != null)
                {
                    windowTop = _appConfigService.Settings.UISetings.TraceWbsDefaultViewTop;
                }
                if (_appConfigService.Settings.UISetings.TraceWbsDefaultViewLeft != null)
                {
                    windowLeft = _appConfigService.Settings.UISetings.TraceWbsDefaultViewLeft;
                }
                if (_appConfigService.Settings.UISetings.TraceWbsDefaultViewHeight != null)
                {
                    windowHeight = _appConfigService.Settings.UISetings.TraceWbsDefaultViewHeight;
                }
                if (_appConfigService.Settings.UISetings.TraceWbsDefaultViewWidth != null)
                {
                    windowWidth = _appConfigService.Settings.UISetings.TraceWbsDefaultViewWidth;
                }
            }

            // Saved geometry is reused only when all four values exist and Utility.IsOnScreen
            // accepts the rectangle; otherwise the window opens at CenterScreen.
            if (windowLeft.HasValue && windowTop.HasValue && windowWidth.HasValue && windowHeight.HasValue && Utility.IsOnScreen(windowLeft.Value, windowTop.Value, windowWidth.Value, windowHeight.Value))
            {
                this.Top = windowTop.Value;
                this.Left = windowLeft.Value;
                this.Height = windowHeight.Value;
                this.Width = windowWidth.Value;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            
            this.Owner = Application.Current.MainWindow;

            this.Closing += (s, args) =>
            {
                (this.Owner.DataContext as ShellViewModel).ShowTraceDefaultWbsValues = false;

                // The geometry is only written into the in-memory settings object here; storing it
                // depends on whatever later saves these settings.
                _appConfigService.Settings.UISetings.TraceWbsDefaultViewTop = this.Top;
                _appConfigService.Settings.UISetings.TraceWbsDefaultViewLeft = this.Left;
                _appConfigService.Settings.UISetings.TraceWbsDefaultViewHeight = this.Height;
                _appConfigService.Settings.UISetings.TraceWbsDefaultViewWidth = this.Width;

                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
                this._viewModel.OnClose();
            };
        }

        private void gvDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
        }

        public void OnResourceDragLeave()
        {
        }

        /// <summary>
        /// Searches the visual tree depth-first and returns the first descendant of type childItem,
        /// testing each child before descending into it; returns null if none matches.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)where childItem : DependencyObject
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }
        
        private void gvDetailsView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var wbsSelectedValue = e.Row as WbsSelectedValue;

            var viewModel = this.DataContext as TraceWbsDefaultViewModel;
            // Each committed cell edit passes the row to the view model, cast as WbsSelectedValue,
            // which is null when the row is of another type.
            viewModel.OnWbsValueUpdated(wbsSelectedValue);
        }
        
        /// <summary>
        /// Committing during the changing event pushes each edit into the row at once, so the
        /// CellValueChanged handler runs without waiting for the editor to close.
        /// </summary>
        private void gvDetailsView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            ((TableView)sender).CommitEditing();
        }

        /// <summary>
        /// A null or empty name gives the title "Extension"; "Pipe" gives "Extension - Pipe".
        /// </summary>
        public void UpdateTitle(string extensionName)
        {
            if (string.IsNullOrEmpty(extensionName))
            {
                this.Title = "Extension";
            }
            else
            {
                this.Title = $"Extension - {extensionName}";
            }
        }

        /// <summary>
        /// Text typed into the combo that is not in its list goes to OnNewWbsValue with the focused
        /// row, and the edit is then committed so the grid shows it; nothing happens when the
        /// focused row is not a WbsSelectedValue.
        /// </summary>
        private void cmbWbsValue_ProcessNewValue(DependencyObject sender, DevExpress.Xpf.Editors.ProcessNewValueEventArgs e)
        {
            var rowIndex = this.gvDetailsView.FocusedRowHandle;
            var wbsSelectedValue = this.gvDetailsView.FocusedRow as WbsSelectedValue;

            if(wbsSelectedValue != null)
            {
                var viewModel = this.DataContext as TraceWbsDefaultViewModel;
                viewModel.OnNewWbsValue(wbsSelectedValue, e.DisplayText);

                this.gvDetails.View.CommitEditing();
            }
        }

    }
}
