using System;
using System.Windows.Controls;
using System.Windows.Input;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.UILib;
using System.Linq;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for TkoObjectListing.xaml
    /// </summary>
    public partial class TkoObjectListing : UserControl, ITkoObjectListing
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TkoObjectListing()
        {
            InitializeComponent();

            // The view creates its own view model and passes itself, so any DataContext set from
            // outside would replace it and break the casts below.
            DataContext = new TkoObjectListingViewModel(this);

            Interaction.GetBehaviors(tkoObjectListingView).Add(new FocusNullRowBehavior());
        }

        /// <summary>
        /// Loads data
        /// </summary>
        public void Load()
        {
            (DataContext as TkoObjectListingViewModel).LoadTkoObjects();
            // The selection is cleared after reloading so that the next left click, which drills
            // into the selected row, never acts on a row from the previous data.
            gvTkoObjectListing.SelectedItem = null;
            gvTkoObjectListing.RefreshData();
        }

        /// <summary>
        /// Gets whether grids has at least one row.
        /// </summary>
        public bool HasData
        {
            get
            {
                var viewModel = DataContext as TkoObjectListingViewModel;
                return viewModel != null &&
                       viewModel.TakeoffObjectCollection != null &&
                       viewModel.TakeoffObjectCollection.Any();
            }
        }

        /// <summary>
        /// Gets whether grids has at least one row selected.
        /// </summary>
        public bool HasSelection
        {
            get
            {
                var viewModel = DataContext as TkoObjectListingViewModel;
                return viewModel != null &&
                       viewModel.TakeoffObjectCollection != null &&
                       viewModel.TakeoffObjectCollection.Any(item => item.IsSelected);
            }
        }

        /// <summary>
        /// Process Catalog Drill Down
        /// </summary>
        public void SubmitDrillDownRequest()
        {
            var viewModel = DataContext as TkoObjectListingViewModel;
            BridgeAssignmentTakeoffObject selectedItem = viewModel.TakeoffObjectCollection.FirstOrDefault(item => item.IsSelected);
            if (selectedItem != null)
            {
                viewModel.SubmitDrillDownRequest(selectedItem);
            }
        }

        /// <summary>
        /// Refresh Grid Data
        /// </summary>
        public void RefreshTkoGrid()
        {
            gvTkoObjectListing.RefreshData();
        }

        /// <summary>
        /// Occurs on the drill down on the grid
        /// </summary>
        private void gvTkoObjectListing_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This runs on mouse down before the grid updates its selection, so the drill down is
            // queued to run after the grid has selected the clicked row.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                var viewModel = DataContext as TkoObjectListingViewModel;
                var selectedItem = gvTkoObjectListing.SelectedItem as BridgeAssignmentTakeoffObject;

                if (selectedItem != null)
                {
                    viewModel.SubmitDrillDownRequest(selectedItem);
                }
            }));
        }

        /// <summary>
        /// Occurs on right clicking the grid
        /// </summary>
        private void gvTkoObjectListing_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The right click is marked handled so the grid neither selects the row under the
            // pointer nor leaves a row selected for a later drill down.
            gvTkoObjectListing.SelectedItem = null;
            e.Handled = true;
        }
    }
}
