/*
 * A modal password prompt, owned by the main window when that window is visible. OK passes the
 * text box contents to PasswordViewModel.ValidatePassword and closes with a true result only when
 * the password is accepted. Cancel closes with false, closing reactivates the owner, and
 * activation keeps the window topmost.
 */
using System;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Core;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for PasswordView.xaml
    /// </summary>
    [Export(typeof(IPasswordView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PasswordView : DXWindow, IPasswordView
    {
        public PasswordView()
        {
            this.InitializeComponent();
            // Owner is set only when the main window is visible, and the Closing handler gives
            // focus back to it.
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
            var viewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.PasswordViewModel;
            if (viewModel != null)
            {
                // A rejected password leaves the dialog open so the user can retry. Nothing
                // happens if DataContext is not a PasswordViewModel.
                if (viewModel.ValidatePassword(this.txtPassword.Text))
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
        /// Topmost is turned on at the first activation and stays on.
        /// </summary>
        private void PasswordView_Activated(object sender, System.EventArgs e)
        {
            if (!this.Topmost)
                this.Topmost = true;
        }
    }
}
