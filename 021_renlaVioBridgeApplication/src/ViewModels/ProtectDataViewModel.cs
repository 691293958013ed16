/*
 * Edits the data-protection settings: the password and whether assignment history is protected.
 * Load copies the stored config into the bound properties and keeps the loaded password in
 * _oldPassword. Save later uses it to decide whether clearing the password needs confirmation.
 * Save checks a non-empty password, builds a new SecurityConfig with no expiry and the license's
 * site id, and writes it as both the shared config and the current user's before closing the view.
 * An empty password saves an unprotected config instead. GenerateTempPassword shows a temporary
 * password made from the current field value and can copy it to the clipboard.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using System;
	using System.Linq;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.Core.Services;
    using renlaVio.Bridge.Core.License;
    using CommonServiceLocator;
	using System.Windows;
    using renlaVio.Bridge.Infrastructure.Settings;

    [Export(typeof(ProtectDataViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ProtectDataViewModel : ViewModelBase<IProtectDataView>
    {
        private string _password;
        private bool _protectAssignmentHistory;
        private bool _adminMode;
        /// <summary>
        /// The password as it was at Load. It stays null if Load never ran, and Save then clears
        /// protection without asking.
        /// </summary>
        private string _oldPassword;
        private readonly IBridgeSettings _bridgeSettings;
        private readonly SbLicenseManager _licenseManager;
        private readonly IBridgeSecurityService _bridgeSecurityService;

        [ImportingConstructor]
        public ProtectDataViewModel(IProtectDataView view) : base(view)
        {
            _bridgeSettings = renlaVio.Bridge.Core.Services.ServiceLocatorHelper.Instance.BridgeSettings;
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _bridgeSecurityService = ServiceLocator.Current.GetInstance<IBridgeSecurityService>();
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public bool ProtectAssignmentHistory
        {
            get { return _protectAssignmentHistory; }
            set
            {
                _protectAssignmentHistory = value;
                RaisePropertyChanged(() => ProtectAssignmentHistory);
            }
        }

        public void Load()
        {
            var currentUserSecurityConfig = _bridgeSecurityService.GetSecurityConfig();
            Password = currentUserSecurityConfig.Password;
            _oldPassword = Password;
            ProtectAssignmentHistory = currentUserSecurityConfig.ProtectHistory;
        }

        public void Save()
        {
            // A non-empty password must have no whitespace and no commas. For example "ab c" fails
            // the first check and "a,b" the second. Each failure shows an error and returns with
            // the view still open and nothing saved.
            if (!string.IsNullOrEmpty(Password))
            {
                if (Password.Any(char.IsWhiteSpace))
                {
                    ServiceLocatorHelper.Instance.MessageService.ShowError(null, "The password is invalid. White space is not allowed.");
                    return;
                }
                if (Password.Any(x => x == ','))
                {
                    ServiceLocatorHelper.Instance.MessageService.ShowError(null, "The password is invalid. The character , is not allowed.");
                    return;
                }
                SecurityConfig securityConfig = new SecurityConfig();
                securityConfig.Password = Password;
                securityConfig.ProtectHistory = ProtectAssignmentHistory;
                securityConfig.ExpiryDateTime = DateTime.MaxValue;
                securityConfig.SiteID = _licenseManager.SiteId;
                // The same object is written to both stores, so the shared config and the current
                // user's config stay the same.
                _bridgeSecurityService.SaveSecurityConfig(securityConfig);
                _bridgeSecurityService.SaveCurrentUserSecurityConfig(securityConfig);
                ViewCore.Close();
            }
            else
            {
                // Clearing a password that existed at Load needs a Yes from the user. If the user
                // answers No, nothing is saved and the view stays open.
                if (!string.IsNullOrEmpty(_oldPassword))
                {
                    if (ServiceLocatorHelper.Instance.MessageService.ShowYesNoQuestion(null, $"You haven't specified a password. That means NO Assignment History will be protected. {Environment.NewLine}Is that what you intended?", "Warning", false,
                            MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        SecurityConfig securityConfig = new SecurityConfig();
                        // An empty password always turns history protection off, whatever the
                        // checkbox says.
                        securityConfig.Password = "";
                        securityConfig.ProtectHistory = false;
                        securityConfig.ExpiryDateTime = DateTime.MaxValue;
                        securityConfig.SiteID = _licenseManager.SiteId;
                        _bridgeSecurityService.SaveSecurityConfig(securityConfig);
                        _bridgeSecurityService.SaveCurrentUserSecurityConfig(securityConfig);
                        ViewCore.Close();
                    }
                }
                else
                {
                    // No password was loaded, so saving the empty, unprotected config needs no
                    // confirmation.
                    SecurityConfig securityConfig = new SecurityConfig();
                    securityConfig.Password = "";
                    securityConfig.ProtectHistory = false;
                    securityConfig.ExpiryDateTime = DateTime.MaxValue;
                    securityConfig.SiteID = _licenseManager.SiteId;
                    _bridgeSecurityService.SaveSecurityConfig(securityConfig);
                    _bridgeSecurityService.SaveCurrentUserSecurityConfig(securityConfig);
                    ViewCore.Close();
                }
            }
        }
        public void GenerateTempPassword()
        {
            // With an empty field this does nothing, because a temporary password is only made
            // from an existing one.
            if(!string.IsNullOrEmpty(Password))
            {
                // The value is made from the text in the field, which may be an edit not yet saved
                // and not the stored password.
                string tempPassword = _bridgeSecurityService.GenerateTemporaryPassword(Password);
                if(ServiceLocatorHelper.Instance.MessageService.ShowYesNoQuestion(null, $"The temporary password is '{tempPassword}'.{Environment.NewLine} Do you want to copy it to the clipboard ? ", "Warning", false,
                           MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Only a Yes answer copies the password, so after No it is shown only in the
                    // dialog.
                    Clipboard.SetText(tempPassword);
                }                
            }            
        }
    }
}
