/*
 * A modal window, exported through MEF as a new instance per request, that lists items in a grid
 * for choosing from assignment history. On load it starts its view model's asynchronous
 * initialisation. It belongs to the main window, and the main window is reactivated when it
 * closes. OK closes it with a true dialog result only when the view model reports a selected item.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using DevExpress.Xpf.Core;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IAssignmentHistoryCatalogListingView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AssignmentHistoryCatalogListingView : DXWindow, IAssignmentHistoryCatalogListingView
    {
        public AssignmentHistoryCatalogListingView()
        {
            InitializeComponent();
            // Clearing the grid's current item right after InitializeComponent means no row is
            // current when the window first opens.
            gvBridgeProjectList.CurrentItem = null;
            Owner = System.Windows.Application.Current.MainWindow;
            // Reactivating the owner on close hands focus back to the main window. The null check
            // skips this when no main window was available as owner.
            Closing += delegate ( object sender, CancelEventArgs args ) 
            {
                if (Owner != null)
                    Owner.Activate();
            };
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            (DataContext as AssignmentHistoryCatalogListingViewModel).InitAsync();
        }

        /// <summary>
        /// ShowDialog blocks until the window closes, so a caller can read DialogResult once this
        /// returns.
        /// </summary>
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as BridgeListingViewModel;
            if (viewModel != null)
            {
                if (viewModel.IsItemSelected(true))
                {
                    DialogResult = true;
                    Close();
                } 
            }
        }

        private void gridView_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
