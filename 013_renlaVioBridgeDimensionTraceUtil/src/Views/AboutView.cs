/*
 * Shows a modal about window, exported through MEF as a new instance for each import and owned by
 * the application's main window, which gets focus back when it closes. OK closes it, and the
 * error-log button hands the work to the AboutViewModel in DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IAboutView))]
    public partial class AboutView : DevExpress.Xpf.Core.DXWindow, IAboutView
    {
        public AboutView()
        {
            this.InitializeComponent();

            this.Owner = Application.Current.MainWindow;
            this.Closing += (sender, args) =>
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void btnSendErrorLogs_Click(object sender, RoutedEventArgs e)
        {
            // The button assumes DataContext holds an AboutViewModel by the time it is clicked.
            var viewModel = this.DataContext as AboutViewModel;
            viewModel.SendErrorLogs();
        }
    }
}
