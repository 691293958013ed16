/*
 * Holds the user's choices for concurrent-license checkout as bindable properties: checkout at
 * start, checkout now, checkout for offline use until a date, desktop shortcut creation and a
 * status report. Each setter stores the value and calls OnPropertyChanged. SelfValidate runs
 * ConcurrentLicenseConfigurationValidator through ValidationHelper and returns a FluentValidation
 * ValidationResult, but only when IsValidationEnabled is set.
 */
using System;
using System.ComponentModel;
using FluentValidation.Results;

namespace renlaVio.Bridge.Core.Model
{
    public class ConcurrentLicenseConfigurationDto : ModelBase, IDataErrorInfo
    {
        private bool _checkOutLicenseAtApplicationStart;
        public bool CheckOutLicenseAtApplicationStart
        {
            get { return _checkOutLicenseAtApplicationStart; }
            set
            {
                _checkOutLicenseAtApplicationStart = value;
                OnPropertyChanged("CheckOutLicenseAtApplicationStart");
            }
        }

        private bool _checkoutSelectedLicensesNow;
        public bool CheckoutSelectedLicensesNow
        {
            get { return _checkoutSelectedLicensesNow; }
            set
            {
                _checkoutSelectedLicensesNow = value;
                OnPropertyChanged("CheckoutSelectedLicensesNow");
            }
        }

        private bool _checkoutSelectedLicensesForOfflineUse;
        public bool CheckoutSelectedLicensesForOfflineUse
        {
            get { return _checkoutSelectedLicensesForOfflineUse; }
            set
            {
                _checkoutSelectedLicensesForOfflineUse = value;
                OnPropertyChanged("CheckoutSelectedLicensesForOfflineUse");
            }
        }

        private bool _createADesktopShortcut;
        public bool CreateADesktopShortcut
        {
            get { return _createADesktopShortcut; }
            set
            {
                _createADesktopShortcut = value;
                OnPropertyChanged("CreateADesktopShortcut");
            }
        }
        
        /// <summary>
        /// The offline-until date and the date and time strings below are separate fields. No
        /// setter here updates the others, so code that edits one must keep the rest in step.
        /// </summary>
        private DateTime _licensesForOfflineUseToDate;
        public DateTime LicensesForOfflineUseToDate { 
            get { return _licensesForOfflineUseToDate; }
            set
            {
                _licensesForOfflineUseToDate = value;
                OnPropertyChanged("LicensesForOfflineUseToDate");
            }
        }

        private string _licensesForOfflineUseToDateString;
        public string LicensesForOfflineUseToDateString
        {
            get { return _licensesForOfflineUseToDateString; }
            set
            {
                _licensesForOfflineUseToDateString = value;
                OnPropertyChanged("LicensesForOfflineUseToDateString");
            }
        }

        private string _licensesForOfflineUseToTimeString;
        public string LicensesForOfflineUseToTimeString
        {
            get { return _licensesForOfflineUseToTimeString; }
            set
            {
                _licensesForOfflineUseToTimeString = value;
                OnPropertyChanged("LicensesForOfflineUseToTimeString");
            }
        }

        private string _desktopShortcutDescription;
        public string DesktopShortcutDescription
        {
            get { return _desktopShortcutDescription; }
            set
            {
                _desktopShortcutDescription = value;
                OnPropertyChanged("DesktopShortcutDescription");
            }
        }

        private bool _displayStatusReport;
        public bool DisplayStatusReport
        {
            get { return _displayStatusReport; }
            set
            {
                _displayStatusReport = value;
                OnPropertyChanged("DisplayStatusReport");
            }
        }

        /// <summary>
        /// False by default, so a new instance is not validated until a caller enables this.
        /// </summary>
        private bool _isValidationEnabled;
        public bool IsValidationEnabled
        {
            get { return _isValidationEnabled; }
            set
            {
                _isValidationEnabled = value;
                OnPropertyChanged("DesktopShortcutDescription");
            }
        }

        /// <summary>
        /// Returns null, not an empty ValidationResult, while IsValidationEnabled is false, so
        /// callers must treat null as "no validation run"; when it is enabled, the validator's
        /// result for this instance is returned.
        /// </summary>
        public override ValidationResult SelfValidate()
        {
            ValidationResult result = null;

            if (IsValidationEnabled)
            {
                // Passes this instance to ValidationHelper together with the validator type, which
                // is given as the first type argument.
                result = ValidationHelper.Validate<Validation.ConcurrentLicenseConfigurationValidator, ConcurrentLicenseConfigurationDto>(this);
            }

            return result;
        }
    }
}
