using System.Windows;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.UILib;
using DevExpress.Xpf.Core;


namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for TkoProjectSelectionView.xaml
    /// </summary>
    [Export(typeof(ITkoProjectSelectionView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TkoProjectSelectionView : DXWindow, ITkoProjectSelectionView
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        public TkoProjectSelectionView()
        {
            InitializeComponent();

            // The main window owns the dialog only while visible; otherwise it opens without an
            // owner and the close handler activates nothing.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                Owner = System.Windows.Application.Current.MainWindow;
            }

            Closing += (sender, args) =>
            {
                // activate owner window
                if (Owner != null)
                {
                    Owner.Activate();
                }
            };
        }

        #endregion

        #region Implementation of ITkoProjectSelectionView

        /// <summary>
        ///     Shows the view as application modal dialog.
        /// </summary>
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// Updates the label text on the Select Bridge screen.
        /// </summary>
        public void UpdateSelectBridgeLabel()
        {
            lblSelectBridge.Text = "Select a Bridge to open";
        }

        /// <summary>
        /// Occurs on OK button clicked
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as TkoProjectSelectionViewModel;

            // Do not allow user to select bridge if there is no Bridge Selected.
            if (viewModel != null && viewModel.IsBridgeSelected())
            {
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Occurs on IncludeAllExistingBridges Checked event
        /// </summary>
        private void chkIncludeAllExistingBridges_Checked(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as TkoProjectSelectionViewModel;
            if (viewModel != null)
            {
                viewModel.IncludeAllExistingBridges(true);
            }
        }

        /// <summary>
        /// Occurs on IncludeAllExistingBridges Unchecked event
        /// </summary>
        private void chkIncludeAllExistingBridges_Unchecked(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as TkoProjectSelectionViewModel;
            if (viewModel != null)
            {
                viewModel.IncludeAllExistingBridges(false);
            }
        }

        #endregion Implementation of ITkoProjectSelectionView
    }
}
