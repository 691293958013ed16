/*
 * Manages the admin security configuration and decides the current user's access level. The system
 * record is an RC4-encrypted, comma-separated string kept as preference "Ss" under common bridge
 * "-1" with a fixed user id. The per-user record is encrypted the same way, stored in a
 * current-user registry value and cached in memory. GetCurrentUserSecurityStatus compares the two
 * passwords to return Admin, TempUser or Unauthenticated. Temporary passwords carry an expiry
 * date, and the field order is TypeId, SiteID, Password, temporary flag, MMddyyyy expiry,
 * ProtectHistory.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Win32;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Infrastructure;
using System.Globalization;

namespace renlaVio.Bridge.Core.Services
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IBridgeSecurityService))]
    public class BridgeSecurityService:IBridgeSecurityService
    {
        /// <summary>
        /// The per-user record, loaded from the registry at most once and replaced by
        /// SaveCurrentUserSecurityConfig.
        /// </summary>
        private SecurityConfig _currentUserSecurityConfig;
        private SecurityConfig _securityConfig;
        private readonly RegistryHelper _registryHelper;
        private readonly SbLicenseManager _licenseManager;
        private readonly IBridgePreferenceService _bridgePreferenceService;

        public BridgeSecurityService()
        {
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _bridgePreferenceService = ServiceLocatorHelper.Instance.BridgePreferenceService;
            // Uses the current-user hive, so each Windows account keeps its own user record.
            _registryHelper = new RegistryHelper(Registry.CurrentUser, "SOFTWARE\\\\renlaVio\\\\raldaVo\\Settings");
        }

        public Boolean IsSecurityAdminSetup()
        {
            // Admin security counts as set up when the stored system password is non-empty.
            return !String.IsNullOrEmpty(GetSecurityConfig().Password);
        }

        public SecurityConfig GetSecurityConfig()
        {
            var passwdInfo = String.Empty;
            // Reads through the preference service, so the value is cached after the first load;
            // if nothing is stored, passwdInfo stays empty and a default type-1 record is
            // returned.
            var bridgePreference = _bridgePreferenceService.GetValue("-1", "Ss", "428A13DB-DF67-40E8-A94B-475B2CBD1796");
            if (bridgePreference != null)
            {
                passwdInfo = bridgePreference.PreferenceValue;
            }
            _securityConfig = DecryptSecurityPassword(passwdInfo);
            return _securityConfig;
        }

        public void SaveSecurityConfig(SecurityConfig config)
        {
            // Six fields whose order must match the indexes in DecryptSecurityPassword; a comma
            // inside any value would shift every later field.
            var data = string.Format("{0},{1},{2},{3},{4},{5}", config.TypeId, config.SiteID, config.Password,
                                     config.IsTemporaryPassword ? "1" : "0", FormatDate(config.ExpiryDateTime),
                                     config.ProtectHistory);
            var encryptedData = EncryptSecurityPassword(data);
            _bridgePreferenceService.SetValue(new BridgePreference
                                                  {
                                                      BridgeId = "-1",
                                                      PreferenceKey = "Ss",
                                                      PreferenceValue = encryptedData,
                                                      UserId = "428A13DB-DF67-40E8-A94B-475B2CBD1796"
                                                  });
        }

        public void SaveCurrentUserSecurityConfig(SecurityConfig config)
        {
            // Only five fields are written, so the user record always reads back with
            // ProtectHistory false.
            var data = string.Format("{0},{1},{2},{3},{4}", config.TypeId, config.SiteID, config.Password,
                config.IsTemporaryPassword ? "1" : "0", FormatDate(config.ExpiryDateTime)
                );
            var encryptedData = EncryptSecurityPassword(data);
            _registryHelper.Write("MainWindowLayoutHeight", encryptedData);
            // The cache keeps the caller's object itself, so later changes to it are seen by
            // GetCurrentUserSecurityConfig.
            _currentUserSecurityConfig = config;
        }

        public SecurityConfig GetCurrentUserSecurityConfig()
        {
            // Once cached, the record is never re-read from the registry.
            if (_currentUserSecurityConfig != null)
            {
                return _currentUserSecurityConfig;
            }
            var encryptedData = _registryHelper.ReadKey("MainWindowLayoutHeight");
            _currentUserSecurityConfig = DecryptSecurityPassword(encryptedData);
            return _currentUserSecurityConfig;
        }

        public string EncryptSecurityPassword(string data)
        {
            return Rc4Encoder.Encrypt(data, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        public string Decrypt(string data)
        {
            return Rc4Encoder.Decrypt(data, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        public SecurityConfig DecryptSecurityPassword(string encryptedPasswordInfoString)
        {
            // An empty input returns type 1 with null SiteID and Password and a default
            // ExpiryDateTime.
            var securityConfig = new SecurityConfig(1);
            if (String.IsNullOrEmpty(encryptedPasswordInfoString))
            {
                return securityConfig;
            }
            var passwdInfo = Decrypt(encryptedPasswordInfoString);
            // At least three fields are required, or indexing throws, and field 0 must parse as
            // Int16.
            var passwdInfos = passwdInfo.Split(',');
            securityConfig.TypeId = Convert.ToInt16(passwdInfos[0]);
            securityConfig.SiteID = passwdInfos[1];
            securityConfig.Password = passwdInfos[2];
            if (securityConfig.Password == "NOTIFY_PASSWORD_PLACEHOLDER")
            {
                // A fourth field, when present, overrides this to type 2; e.g. "1,S,P,0" ends as
                // type 2 whatever the password is.
                securityConfig.TypeId = 3;
            }
            if (passwdInfos.Length > 3)
            {
                if (passwdInfos[3] == "1")
                {
                    securityConfig.IsTemporaryPassword = true;
                }
                else
                {
                    securityConfig.IsTemporaryPassword = false;
                }
                securityConfig.TypeId = 2;
            }
            if (passwdInfos.Length > 4)
            {
                var tempDate = new DateTime?(DateTime.Now);
                var dataString = passwdInfos[4];
                // If the date is unreadable, or is "0" or "000000" (success with no value),
                // ExpiryDateTime keeps its default.
                if (TryExtractDateFromMMddyyyyFormat(dataString, out tempDate) && tempDate.HasValue)
                {
                    securityConfig.ExpiryDateTime = tempDate.Value;
                }
            }
            else
            {
                // A record with four or fewer fields never expires.
                securityConfig.ExpiryDateTime = DateTime.MaxValue;
            }
            if (passwdInfos.Length > 5)
            {
                var dataString = passwdInfos[5];
                var protectHistory = false;
                // Expects "True" or "False", which is what string.Format writes for a bool in
                // SaveSecurityConfig.
                if (Boolean.TryParse(dataString, out protectHistory))
                {
                    securityConfig.ProtectHistory = protectHistory;
                }
            }
            return securityConfig;
        }

        public bool IsAssignmentHistoryLockedForCurrentUser()
        {
            var securityConfig = GetSecurityConfig();
            // History is locked only when an admin password exists and ProtectHistory is on.
            if (string.IsNullOrEmpty(securityConfig.Password) || !securityConfig.ProtectHistory)
            {
                return false;
            }
            return GetCurrentUserSecurityStatus() == CurrentUserSecurityStatus.Unauthenticated;
        }

        public CurrentUserSecurityStatus GetCurrentUserSecurityStatus()
        {
            var systemconfig = GetSecurityConfig();
            var userConfig = GetCurrentUserSecurityConfig();
            // If both passwords are null, string.Equals is true, so with neither record set the
            // result is Admin.
            if (string.Equals(systemconfig.Password, userConfig.Password))
            {
                if (userConfig.IsTemporaryPassword)
                {
                    var expiryDatetimeWith0100Hrs = DateTime.MinValue;
                    // The temporary password stops working at 00:01 on its expiry day, so one
                    // generated today stops working just after the coming midnight.
                    expiryDatetimeWith0100Hrs = new DateTime(userConfig.ExpiryDateTime.Year, userConfig.ExpiryDateTime.Month, userConfig.ExpiryDateTime.Day, 0, 1, 0);
                    if (DateTime.Now > expiryDatetimeWith0100Hrs)
                    {
                        return CurrentUserSecurityStatus.Unauthenticated;
                    }
                    return CurrentUserSecurityStatus.TempUser;
                }
                return CurrentUserSecurityStatus.Admin;
            }
            // The special password grants Admin without matching the system password, but only
            // when its site id equals the license manager's.
            if (string.Equals("NOTIFY_PASSWORD_PLACEHOLDER", userConfig.Password) && string.Equals(userConfig.SiteID, this._licenseManager.SiteId))
            {
                return CurrentUserSecurityStatus.Admin;
            }
            return CurrentUserSecurityStatus.Unauthenticated;
        }

        /// <summary>
        /// Builds a type-2 temporary record for the given password, tied to this site id, with an
        /// expiry of the next calendar day written as MMddyyyy.
        /// </summary>
        public string GenerateTemporaryPassword(String password)
        {
            string encryptedData, data;
            var expiryDate = DateTime.Now;
            expiryDate = expiryDate.Date;
            expiryDate = expiryDate.AddDays(1);
            var expiryDateString = expiryDate.ToString("MMddyyyy");
            var securityConfig = GetSecurityConfig();
            data = string.Format("{0},{1},{2},{3},{4}", 2, _licenseManager.SiteId, password,
                                             1, expiryDateString);
            encryptedData = EncryptSecurityPassword(data);
            return encryptedData;
        }

        public string FormatDate(DateTime data)
        {
            return data.ToString("MMddyyyy");
        }

        public Boolean TryExtractDateFromMMddyyyyFormat(string input, out DateTime? result)
        {
            result = null;
            try
            {
                // Both forms mean "no date": the method succeeds and leaves result null.
                if (input == "0" || input == "000000")
                {
                    return true;
                }
                if (input.Length == 6)
                {
                    // A six-digit MMddyy value gets "20" inserted before its year, so it becomes
                    // MMdd20yy.
                    input = input.Insert(4, "20");
                }
                result = DateTime.ParseExact(input, "MMddyyyy", CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
                // Any failure, including a null input that throws on Length, returns false with
                // result null.
                return false;
            }
        }
    }
}
