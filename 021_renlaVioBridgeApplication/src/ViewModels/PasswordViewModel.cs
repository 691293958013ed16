/*
 * Checks a typed password against the stored security config, chooses an account type and saves
 * the result as the current user's config. Empty text and text with whitespace are rejected first.
 * An exact match with the stored password gives a User with no expiry. Other text goes through
 * DecryptSecurityPassword, and the record it returns is matched two ways. When its password equals
 * the stored one, the temporary flag and expiry carry over, and a temporary one becomes SuperUser.
 * When it holds a fixed admin literal and the license's site id, the user becomes Admin.
 * Decryption failures are logged and count as a rejection.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using System;
    using System.Linq;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Waf.Applications;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Core.Services;
    using renlaVio.Bridge.Infrastructure.Logging;
    using renlaVio.Bridge.Core.License;
    using CommonServiceLocator;

    [Export(typeof(PasswordViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PasswordViewModel : ViewModelBase<IPasswordView>
    {
        private readonly IBridgeSecurityService _bridgeSecurityService;
        private readonly ILogger _logger;
        private readonly SbLicenseManager _licenseManager;

        [ImportingConstructor]
        public PasswordViewModel(IPasswordView view)
            : base(view)
        {
            _bridgeSecurityService = ServiceLocator.Current.GetInstance<IBridgeSecurityService>();
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
        }

        /// <summary>
        /// The text last offered to ValidatePassword; the PECom engine (006) reads it as the entered
        /// estimate password.
        /// </summary>
        public string Password { get; private set; }

        public bool ValidatePassword(string text)
        {
            // Password is set before any check, so it keeps the text even when validation fails.
            Password = text;
            var messageService = ServiceLocatorHelper.Instance.MessageService;
            if (string.IsNullOrEmpty(text))
            {
                messageService.ShowError(this, "Please enter a password.");
                return false;
            }

            if (text.Any(char.IsWhiteSpace))
            {
                messageService = ServiceLocatorHelper.Instance.MessageService;
                messageService.ShowError(this, "The password is incorrect.");
                return false;
            }

            var app = ServiceLocatorHelper.Instance.BridgeSettings;
            var currentUserSecurityConfig = _bridgeSecurityService.GetSecurityConfig();
            var newUserSecurityConfig = new SecurityConfig();
            newUserSecurityConfig.Password = text;

            // Only the three matching branches below set this to true, so every other path ends in
            // the error message.
            bool validated = false;
            if (string.Equals(text, currentUserSecurityConfig.Password))
            {
                newUserSecurityConfig.SiteID= _licenseManager.SiteId;
                newUserSecurityConfig.TypeId = (int)AccountTypes.User;
                newUserSecurityConfig.Password = text;
                newUserSecurityConfig.ExpiryDateTime = DateTime.MaxValue;
                validated = true;
            }
            else
            {
                // Text that is not the plain stored password is treated as an encrypted token. An
                // exception while decrypting is logged and treated as a wrong password instead of
                // being rethrown.
                try
                {
                    var tempUser = _bridgeSecurityService.DecryptSecurityPassword(text);
                    // Matches when the token wraps the current stored password, for example one
                    // made by GenerateTemporaryPassword from that password.
                    if (string.Equals(currentUserSecurityConfig.Password, tempUser.Password))
                    {
                        validated = true;
                        newUserSecurityConfig.SiteID = _licenseManager.SiteId;
                        newUserSecurityConfig.Password = tempUser.Password;
                        newUserSecurityConfig.IsTemporaryPassword = tempUser.IsTemporaryPassword;
                        newUserSecurityConfig.ExpiryDateTime = tempUser.ExpiryDateTime;
                        // Only a temporary token raises the account to SuperUser. A non-temporary
                        // match leaves TypeId at whatever the new SecurityConfig holds by default.
                        if(tempUser.IsTemporaryPassword)
                            newUserSecurityConfig.TypeId = (int)AccountTypes.SuperUser;
                    }
                    else if (string.Equals("ADMIN_PASSWORD_PLACEHOLDER", tempUser.Password) && string.Equals(tempUser.SiteID, _licenseManager.SiteId))
                    {
                        newUserSecurityConfig.SiteID = _licenseManager.SiteId;
                        newUserSecurityConfig.TypeId = (int)AccountTypes.Admin;
                        validated = true;
                        newUserSecurityConfig.Password = tempUser.Password;
                        newUserSecurityConfig.IsTemporaryPassword = false;
                        newUserSecurityConfig.ExpiryDateTime = DateTime.MaxValue;
                    }
                }
                catch (Exception e)
                {
                    _logger.LogError(e);
                    validated = false;
                }
            }

            if (!validated)
                messageService.ShowError(this, "The password is incorrect.");
            else
            {
                // The license manager's site id is applied once more on every successful path
                // before the config is stored as the current user's.
                newUserSecurityConfig.SiteID = _licenseManager.SiteId;
                _bridgeSecurityService.SaveCurrentUserSecurityConfig(newUserSecurityConfig);
            }
            return validated;
        }

    }

}
