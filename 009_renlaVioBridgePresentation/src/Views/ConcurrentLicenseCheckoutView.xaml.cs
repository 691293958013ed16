/*
 * A modal dialog that checks out a concurrent license. It belongs to the main window only when
 * that window is visible, and it reactivates its owner on close. OK hands the work to the view
 * model's CheckOutLicense and closes the window from the callback only when the result is true.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IConcurrentLicenseCheckoutView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ConcurrentLicenseCheckoutView : DXWindow, IConcurrentLicenseCheckoutView
    {
        public ConcurrentLicenseCheckoutView()
        {
            InitializeComponent();
            // Owner is set only when the main window is visible. If this dialog appears before the
            // main window is shown, Owner stays null, and the Closing handler then skips
            // activation.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                Owner = System.Windows.Application.Current.MainWindow;
            }
            Closing += delegate(object sender, System.ComponentModel.CancelEventArgs args)
            {
                if (Owner != null)
                {
                    Owner.Activate();
                }
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ConcurrentLicenseCheckoutViewModel;
            if (viewModel != null)
            {
                // A false result leaves the dialog open so the user can try again. No DialogResult
                // is set, so ShowDialog does not report true.
                viewModel.CheckOutLicense(result =>
                    {
                        if (result)
                        {
                            Close();
                        }
                    });
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }
        
    }
}
