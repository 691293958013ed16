/*
 * A modal user-id prompt, owned by the main window when that window is visible. OK asks
 * UserIdViewModel.OnUserIdEntered, which takes nothing from the window, and closes with a true
 * result only when it returns true. Cancel closes with false, closing reactivates the owner, and
 * activation keeps the window topmost.
 */
using System;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Core;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Application.ViewModels;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for UserIdView.xaml
    /// </summary>
    [Export(typeof(IUserIdView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class UserIdView : DXWindow, IUserIdView
    {
        public UserIdView()
        {
            this.InitializeComponent();
            // Ownership depends on the main window being visible, and the Closing handler below
            // returns focus to that owner.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                this.Owner = System.Windows.Application.Current.MainWindow;
            }

            this.Closing += (sender, args) =>
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as UserIdViewModel;
            if (viewModel != null)
            {
                // A false result keeps the dialog open. If DataContext is not a UserIdViewModel,
                // OK does nothing.
                if (viewModel.OnUserIdEntered())
                {
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Topmost is set at the first activation and never cleared.
        /// </summary>
        private void UserIdView_Activated(object sender, System.EventArgs e)
        {
            if (!this.Topmost)
                this.Topmost = true;
        }
    }
}
