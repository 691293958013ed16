using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.DimensionTraceUtility.Controls;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Waf.Applications;
using renlaVio.Bridge.Presentation.Views;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    [Export(typeof(IShellView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ShellView : IShellView
    {
        #region Declarations
        /// <summary>
        /// Variable to identify whether the controls are already loaded on WPF Main Window 
        /// </summary>
        private bool _controlLoaded = false;
        /// <summary>
        /// Variable to reference main ViewModel class instance of this View
        /// </summary>
        private ShellViewModel _viewModel;
        /// <summary>
        /// Holds the tree list state used while assemblies are shown.
        /// </summary>
        private TreeListViewState _assemblyTreeListViewState;
        /// <summary>
        /// Holds the tree list state used while items are shown.
        /// </summary>
        private TreeListViewState _itemTreeListViewState;
        /// <summary>
        /// Variable to identify whether the search mode is active
        /// </summary>
        private bool _searchModeActive = false;
        /// <summary>
        /// disable expanding the nodes
        /// </summary>
        private bool _disableExpandingNodes = false;
        /// <summary>
        ///  disable loading the selected resource items
        /// </summary>
        private bool _disableLoadingSelectedResourceItems = false;
        /// <summary>
        ///  Supress data type datatype change warning
        /// </summary>
        private bool _supressDataTypeChangeWarning = false;
        /// <summary>
        ///  Randomize record
        /// </summary>
        private bool _randomizeRecord = false;
        /// <summary>
        ///  To suppress CellValueChangedEvent Monitor
        /// </summary>
        private bool _suppressCellValueChangeEventMonitor;
        /// <summary>
        ///  Select All items
        /// </summary>
        private bool _selectAll;
        /// <summary>
        ///  Check whether Layer validation in progress
        /// </summary>
        private bool _layerValidationInProgress;
        /// <summary>
        ///  Check whether WBS Item validation in progress
        /// </summary>
        private bool _wbsItemValidationInProgress;
        /// <summary>
        ///  Check whether BidCode validation in progress
        /// </summary>
        private bool _bidCodeValidationInProgress;
        /// <summary>
        ///  Do not show layer modified warning message
        /// </summary>
        private bool _doNotShowLayerModifiedWarningMessage = false;
        /// <summary>
        ///  Do not show wbscode modified warning message
        /// </summary>
        private bool _doNotShowWbsCodeModifiedWarningMessage = false;
        /// <summary>
        ///  Do not show extension name modified warning message
        /// </summary>
        private bool _doNotShowExtensionNameModifiedWarningMessage = false;
        /// <summary>
        ///  Do not show bidcode modified warning message
        /// </summary>
        private bool _doNotShowBidcodeModifiedWarningMessage = false;
        /// <summary>
        ///  Check whether extension validation in progress
        /// </summary>
        private bool _extensionValidationInProgress;
        #endregion

        /// <summary>
        /// The view is exported per request (NonShared), so each import gets its own window
        /// instance.
        /// </summary>
        public ShellView()
        {
            InitializeComponent();
            // This is a static DevExpress setting, so it applies to every grid control in the
            // process, not only to this view.
            DataControlBase.AllowInfiniteGridSize = true;
            // Both tree states are bound to the same grid view, so the assembly and item states
            // track one control and differ only by which field holds them.
            _assemblyTreeListViewState = new TreeListViewState(gvResourceListingView, false);
            _itemTreeListViewState = new TreeListViewState(gvResourceListingView, false);
            // The layout is restored after InitializeComponent because the controls it targets
            // must already exist.
            RestoreLayout();
            Loaded += (s, e) =>
            {
                // This runs synchronously on Loaded, before the deferred load work queued below.
                ActivateSageDbImportView();
                // The remaining load work is queued at ContextIdle so it runs only after the
                // window has finished layout and rendering, leaving the UI responsive while it
                // loads.
                Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
                {
                    await ShellView_LoadedAsync();
                }));
            };

            DataContextChanged += (s, e) =>
            {
                // This shows the main window every time the data context is replaced, not only the
                // first time it is set.
                Application.Current.MainWindow.Show();
            };

            Closing += (s, e) =>
            {
                // The close is cancelled unless the view model allows exit, so declining the exit
                // prompt keeps the window open.
                if (_viewModel.CanExit())
                {
                    // Shutdown ends the whole application rather than only this window, and the
                    // early return leaves the close uncancelled.
                    Application.Current.Shutdown();
                    return;
                }
                e.Cancel = true;
            };
        }
        /// <summary>
        /// Initialize variable , controls and attaches the required events and call required functions
        /// when the main window is loaded.
        /// </summary>
        private async Task ShellView_LoadedAsync()
        {
            // The load work is awaited here so it finishes before this method's task completes.
            await ShellView_LoadedTask();

        }
        /// <summary>
        /// Determine whether the main window is loaded
        /// </summary>
        /// <returns>True/False</returns>
        public bool MainWindowLoaded { get { return _controlLoaded; } }
        /// <summary>
        /// Determine whether the search mode is active
        /// </summary>
        /// <returns>True/False</returns>
        public bool SearchModeActive { get { return _searchModeActive; } }
        /// <summary>
        /// Gets or sets whether loading of selected resource items are disabled
        /// </summary>
        /// <returns>True/false</returns>
        public bool DisableLoadingSelectedResourceItems
        {
            get
            {
                return _disableLoadingSelectedResourceItems;
            }
            set
            {
                this._disableLoadingSelectedResourceItems = value;
            }
        }
    }
}
