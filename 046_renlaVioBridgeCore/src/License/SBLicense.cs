/*
 * Holds one product license as a bindable model: identity fields, dates and concurrency flags,
 * plus four user choices that raise property-change notifications. Status and IsActive apply the
 * same ordered checks, so IsActive is true exactly when Status is Active. SaveToSettingString and
 * LoadFromSettingString round-trip the license as twelve semicolon-separated fields encrypted with
 * the product's own key. Loading checks the abbreviation and site id against this machine and
 * clears the license on any mismatch or bad date.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Infrastructure;
using System;

namespace renlaVio.Bridge.Core.License
{
    #region Using directives

    #endregion

    public class SbLicense : ModelBase
    {
        #region Declarations

        private bool _checkOutLicenseAtApplicationStart;
        private bool _checkoutSelectedLicensesNow;
        private bool _isSelected;
        private bool _checkoutSelectedLicensesForOfflineUse;
        /// <summary>
        /// This machine's site id, fixed at construction; it is the value that gets saved and the
        /// value a loaded string must match.
        /// </summary>
        private readonly string _currentSiteId;
        #endregion //DECLARATIONS

        public SbLicense(string currentSiteId)
        {
            _currentSiteId = currentSiteId;
            // A new license counts as validated at creation until loading or Clear overwrites this
            // date.
            LastValidationDate = DateTime.Now;
        }

        #region Properties

        public bool Expired { get; set; }

        /// <summary>
        /// Computed on each read, so it follows the flags below without raising any notification of
        /// its own.
        /// </summary>
        public SBLicenseStatus Status => GetStatus();

        public short ProductNumber { get; set; }

        public bool IsConcurrent { get; set; }

        /// <summary>
        /// True whenever an uninstall date is set; a stored "0" loads as null and leaves this
        /// false.
        /// </summary>
        public bool IsUnistalled => UnistallDate.HasValue;

        public DateTime LastValidationDate { get; set; }

        public DateTime MaintainenceExpirationDate { get; set; }

        public DateTime? UnistallDate { get; set; }

        public bool IsLicenseCheckedOut { get; set; }

        public bool LicenseCheckedOutAtApplicationStartUp { get; set; }

        public bool ValidationRequired { get; set; }

        public string InstallationPassword { get; set; }

        public string ActivationCode { get; set; }

        public string SiteId { get; set; }

        /// <summary>
        /// Looked up from SbProductManager by ProductNumber on every read.
        /// </summary>
        public SbProduct Product => GetProduct();

        /// <summary>
        /// Only this property and the three after it raise change notifications; all other
        /// properties change silently.
        /// </summary>
        public bool CheckOutLicenseAtApplicationStart
        {
            get { return _checkOutLicenseAtApplicationStart; }
            set
            {
                _checkOutLicenseAtApplicationStart = value;
                OnPropertyChanged("CheckOutLicenseAtApplicationStart");
            }
        }

        public bool CheckoutSelectedLicensesNow
        {
            get { return _checkoutSelectedLicensesNow; }
            set
            {
                _checkoutSelectedLicensesNow = value;
                OnPropertyChanged("CheckoutSelectedLicensesNow");
            }
        }

        public bool CheckoutSelectedLicensesForOfflineUse
        {
            get { return _checkoutSelectedLicensesForOfflineUse; }
            set
            {
                _checkoutSelectedLicensesForOfflineUse = value;
                OnPropertyChanged("CheckoutSelectedLicensesForOfflineUse");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        #endregion //PROPERTIES

        #region Methods

        /// <summary>
        /// The order settles overlaps: an expired license reports Expired even when it is also
        /// uninstalled, and a concurrent license reports NotCheckedOut only when it is neither
        /// expired nor uninstalled.
        /// </summary>
        private SBLicenseStatus GetStatus()
        {
            if (Expired)
                return SBLicenseStatus.Expired;
            if (IsUnistalled)
                return SBLicenseStatus.Uninstalled;
            // Concurrent Check 
            if (IsConcurrent && !IsLicenseCheckedOut)
                return SBLicenseStatus.NotCheckedOut;

            return SBLicenseStatus.Active;
        }

        /// <summary>
        /// Resets identity, dates and checkout state, but leaves SiteId, Expired,
        /// ValidationRequired and the four user choices as they were.
        /// </summary>
        public void Clear()
        {
            IsLicenseCheckedOut = false;
            IsConcurrent = false;
            ActivationCode = string.Empty;
            InstallationPassword = string.Empty;
            ProductNumber = 0;
            LastValidationDate = DateTime.MinValue;
            MaintainenceExpirationDate = DateTime.MinValue;
            UnistallDate = null;
        }

        public SbProduct GetProduct()
        {
            var product = SbProductManager.GetProduct(ProductNumber);
            return product;
        }

        public bool IsActive()
        {
            if (Expired)
                return false;
            if (IsUnistalled)
                return false;
            // Concurrent Check 
            if (IsConcurrent && !IsLicenseCheckedOut)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrypts settingString with product.EncodeKey and reads the fields by position, in the
        /// order SaveToSettingString writes them. On a wrong abbreviation, site id or date it sets
        /// a message, clears the license and returns false. Fewer than eleven fields throws
        /// IndexOutOfRangeException, while the twelfth field is optional.
        /// </summary>
        public bool LoadFromSettingString(SbProduct product, string settingString, out string error)
        {
            error = string.Empty;
            var values = Rc4Encoder.Decrypt(settingString, product.EncodeKey).Split(';');

            //Check product Abbreviation
            var exAbbr = values[0];
            if (exAbbr != product.Abbreviation)
            {
                error = string.Format("Registered Abbreviation {0} doesn't match {1}", exAbbr, product.Abbreviation);
                Clear();
                return false;
            }
            // The product number comes from the stored abbreviation, which at this point equals
            // product.Abbreviation.
            ProductNumber = SbProductManager.GetProduct(exAbbr).ProductNumber;
            ActivationCode = values[1];
            InstallationPassword = values[2];
            // SiteId is assigned before the comparison, and Clear does not reset it, so after a
            // mismatch the other site's id stays in SiteId.
            SiteId = values[3];
            //Check site ID
            if (SiteId != _currentSiteId)
            {
                error = string.Format("Registered SiteID {0} doesn't match {1}", SiteId, _currentSiteId);
                Clear();
                return false;
            }
            DateTime? maintainenceExpirationDate;
            if (
                LicenseUtils.TryExtractDateFromMMddyyyyFormat(values[4],
                                                              out maintainenceExpirationDate))
                MaintainenceExpirationDate = maintainenceExpirationDate.Value;
            else
            {
                error = string.Format("Invalid Registered License Expiration date", new object[] { });
                Clear();
                return false;
            }
            DateTime? dateTemp;
            // An uninstall date of "0" is accepted as null, so a license saved without one loads
            // as not uninstalled.
            if (LicenseUtils.TryExtractDateFromMMddyyyyFormat(values[5], out dateTemp))
            {
                UnistallDate = dateTemp;
            }
            else
            {
                error = string.Format("Invalid Registered Uninstall date", new object[] { });
                Clear();
                return false;
            }
            if (LicenseUtils.TryExtractDateFromMMddyyyyFormat(values[6], out dateTemp))
            {
                LastValidationDate = dateTemp.Value;
            }
            else
            {
                error = string.Format("Invalid Last Validation date", new object[] { });
                Clear();
                return false;
            }
            IsConcurrent = values[7] == "1";
            ValidationRequired = values[8] == "1";
            CheckOutLicenseAtApplicationStart = values[9] == "1";
            CheckoutSelectedLicensesNow = values[10] == "1";
            // A string with only eleven fields leaves the offline-use choice unchanged.
            if (values.Length > 11)
            {
                CheckoutSelectedLicensesForOfflineUse = values[11] == "1";
            }
            return true;
        }

        /// <summary>
        /// Writes the twelve fields in the order the load reads them: dates as MMddyyyy ("0" for no
        /// uninstall date) and flags as '1' or '0'. The result is RC4-encrypted with the product's
        /// key. The site id written is _currentSiteId, not SiteId.
        /// </summary>
        public string SaveToSettingString()
        {
            // "PRODUCT_ABV; ACTI_CODE; INST_ID; SITE_ID; EXP_DATE MMDDYYYY; UNINSTALL_DATE; LAST_VALIDATION_DATE; IS_CONCURRENT; VALIDATION_REQUIRED; Check_Out __As_Application_Start; Checkout_at_Once; Checkout_For_Offline_Use";
            var str = string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}",
                                    GetProduct().
                                        Abbreviation, ActivationCode, InstallationPassword, _currentSiteId,
                                    LicenseUtils.ConvertToMMddyyyyFormat(MaintainenceExpirationDate),
                                    LicenseUtils.ConvertToMMddyyyyFormat(UnistallDate),
                                    LicenseUtils.ConvertToMMddyyyyFormat(LastValidationDate),
                                    IsConcurrent ? '1' : '0', ValidationRequired ? '1' : '0',
                                    CheckOutLicenseAtApplicationStart ? '1' : '0',
                                    CheckoutSelectedLicensesNow ? '1' : '0',
                                    CheckoutSelectedLicensesForOfflineUse ? '1' : '0');
            // The same product lookup supplies the key, so LoadFromSettingString must be given a
            // product with this EncodeKey to decrypt the result.
            var key = GetProduct().EncodeKey;
            return Rc4Encoder.Encrypt(str, key);
        }

        #endregion //METHODS
    }
}
