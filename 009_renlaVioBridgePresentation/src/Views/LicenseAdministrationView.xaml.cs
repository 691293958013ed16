/*
 * Code-behind for a modal license administration dialog, exported through MEF so that each import
 * gets a new window. Every handler looks up the LicenseAdministrationViewModel in DataContext and
 * does nothing when it is missing. OK closes the window only when the view model's Save callback
 * reports success. Typing in the activation code field switches the license mode, and the password
 * box is copied by hand into the selected license.
 */
using System.ComponentModel.Composition;
using System.Windows;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(ILicenseAdministrationView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class LicenseAdministrationView : DXWindow, ILicenseAdministrationView
    {
        #region Constructors

        public LicenseAdministrationView()
        {
            InitializeComponent();

            // The main window becomes the owner only while it is visible; otherwise Owner stays
            // null and the closing handler skips reactivation.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
                Owner = System.Windows.Application.Current.MainWindow;

            // Activating the owner on close hands focus back to the window that opened the dialog.
            Closing += (sender, args) => { if (Owner != null) Owner.Activate(); };
        }

        #endregion

        #region Methods

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            LicenseAdministrationViewModel vmLicenseAdmin = this.DataContext as LicenseAdministrationViewModel;
            if (vmLicenseAdmin != null)
                vmLicenseAdmin.Save(result =>
                {
                    // Any result other than true, such as a failed validation, leaves the dialog
                    // open so the user can correct the input.
                    if(result == true)
                        this.Close();
                });
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
 
        /// <summary>
        /// PreviewKeyDown fires for any key, including arrows and Tab, before the text box handles
        /// it, so even moving through the field switches the license mode.
        /// </summary>
        private void txtActivationCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            LicenseAdministrationViewModel vmLicenseAdmin = this.DataContext as LicenseAdministrationViewModel;
            if (vmLicenseAdmin != null)
                vmLicenseAdmin.setLicenseMode(true);
        }

        /// <summary>
        /// A PasswordBox cannot be bound, so each change is copied to the selected license.
        /// </summary>
        private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            LicenseAdministrationViewModel vmLicenseAdmin = this.DataContext as LicenseAdministrationViewModel;
            if (vmLicenseAdmin != null && vmLicenseAdmin.SelectedLicense != null)
                vmLicenseAdmin.SelectedLicense.Password = txtPassword.Password;
        }

        #endregion
    }
}
