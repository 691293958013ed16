/*
 * Backs the dialog where the user picks installed concurrent licenses and chooses what to do with
 * them: check them out at each start, check them out now, check them out for offline use until a
 * given date and time, or create a desktop shortcut. The constructor loads only concurrent
 * licenses and ticks those already checked out. Save validates the options and rejects more than
 * one interface-type license per checkout mode. It then records the choices on each license and in
 * the license manager, saves every loaded license, and runs an online checkout when "now" was
 * chosen. Results go to the saved callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ConcurrentLicenseSelectionViewModel))]
    public class ConcurrentLicenseSelectionViewModel : ViewModelBase<IConcurrentLicenseSelectionView>
    {
        private readonly SbLicenseManager _licenseManager;
        private readonly IMessageService _messageService;
        private ConcurrentLicenseConfigurationDto _concurrentLicenseConfiguration;
        private bool _concurrentLicenseNotInstalled;

        [ImportingConstructor]
        public ConcurrentLicenseSelectionViewModel(IConcurrentLicenseSelectionView view) : base(view)
        {
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            // Filled once here; Save reuses this list to clear flags on unselected licenses and to
            // persist every entry.
            SbLicenseCollection = _licenseManager.InstalledLicenseCollection.Where((installedLicense) => installedLicense.IsConcurrent).ToList();

            // Selection mirrors the current checkout state, so a license already checked out
            // appears ticked when the dialog opens.
            foreach (SbLicense license in SbLicenseCollection)
            {
                if(license.IsLicenseCheckedOut)
                {
                    license.IsSelected = true;
                }
                else
                {
                    license.IsSelected = false;
                }

            }

            // The collection was already filtered to concurrent licenses, so this is true exactly
            // when the list is empty.
            ConcurrentLicenseNotInstalled = !SbLicenseCollection.Any(a => a.IsConcurrent);
            // Text naming the products currently set for checkout at startup, so the dialog can
            // show the existing choice.
            CurrentCheckOutLicense = _licenseManager.GetProductsToCheckOutAtStartUpDescString();
        }

        public List<SbLicense> SbLicenseCollection { get; set; }

        public string CurrentCheckOutLicense { get; set; }

        public ConcurrentLicenseConfigurationDto ConcurrentLicenseConfiguration
        {
            get
            {
                // Created on first read, so the getter never returns null and bindings can read
                // options before anything is assigned.
                if (_concurrentLicenseConfiguration == null)
                {
                    _concurrentLicenseConfiguration = new ConcurrentLicenseConfigurationDto();
                }

                return _concurrentLicenseConfiguration;
            }

            set
            {
                _concurrentLicenseConfiguration = value;
                RaisePropertyChanged(() => ConcurrentLicenseConfiguration);
            }
        }

        public IMessageService MessageService { get { return _messageService; } }

        public bool ConcurrentLicenseNotInstalled
        {
            set
            {
                _concurrentLicenseNotInstalled = value;
                RaisePropertyChanged(() => ConcurrentLicenseNotInstalled);
            }
            get { return _concurrentLicenseNotInstalled; }
        }

        public bool IsModified { get; set; }

        public void DisplayStatusReport()
        {
            // Does nothing unless the status report was requested; a null or empty URL from the
            // manager also skips opening it.
            if(!ConcurrentLicenseConfiguration.DisplayStatusReport)
                return;

            string statusURL = _licenseManager.GetStatusReportUrl();

            if (!string.IsNullOrEmpty(statusURL))
            {
                Process.Start(statusURL);
            }
        }

        public void Save(List<SbLicense> selectedLicenseCollection, Action<bool> saved)
        {
            // Reset on every call. Only the "check out now" branch sets it, and it decides near
            // the end whether an online checkout runs.
            IsModified = false;

            // return if user hasn't selected anything
            if (!ConcurrentLicenseConfiguration.CheckOutLicenseAtApplicationStart && !ConcurrentLicenseConfiguration.CheckoutSelectedLicensesForOfflineUse && !ConcurrentLicenseConfiguration.CheckoutSelectedLicensesNow && !ConcurrentLicenseConfiguration.CreateADesktopShortcut)
            {
                // Choosing no option counts as success, so nothing in the license manager is
                // touched.
                saved.Invoke(true);
                return;
            }

            // An empty selection with options chosen is allowed after confirmation. Answering Yes
            // continues with an empty list, which leaves the startup and offline default lists
            // empty in the branches below.
            if (selectedLicenseCollection.Count == 0)
            {
                // Not a fatal error just warn 
                if (ConcurrentLicenseConfiguration.CheckOutLicenseAtApplicationStart || ConcurrentLicenseConfiguration.CheckoutSelectedLicensesForOfflineUse || ConcurrentLicenseConfiguration.CheckoutSelectedLicensesNow || ConcurrentLicenseConfiguration.CreateADesktopShortcut)
                {
                    // Answering No passes false and stops before anything is stored.
                    if (_messageService.ShowYesNoQuestion(this, "You haven't selected any licenses. Is this what you intended ?", "Warning", false, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.No)
                    {
                        saved.Invoke(false);
                        return;
                    }
                }
            }

            // Validation is enabled just before IsValid is read; an invalid configuration ends
            // Save with false before any license state changes.
            ConcurrentLicenseConfiguration.IsValidationEnabled = true;

            // Make sure settings are valid
            if (!ConcurrentLicenseConfiguration.IsValid)
            {
                saved.Invoke(false);
                return;
            }

            // Validate the date and time
            if (ConcurrentLicenseConfiguration.CheckoutSelectedLicensesForOfflineUse)
            {
                // Date and time are entered as separate strings. Each must be non-blank and
                // parseable, and only the first one that fails is reported.
                bool isValid = true;
                TimeSpan time = TimeSpan.Zero;
                DateTime timeAsDate = DateTime.MinValue;
                DateTime dateAsDate = DateTime.MinValue;

                if (string.IsNullOrWhiteSpace(ConcurrentLicenseConfiguration.LicensesForOfflineUseToDateString) || !DateTime.TryParse(ConcurrentLicenseConfiguration.LicensesForOfflineUseToDateString, out dateAsDate))
                {
                    isValid = false;
                    _messageService.ShowError("Invalid extension date", "Error");
                }
                else if (string.IsNullOrWhiteSpace(ConcurrentLicenseConfiguration.LicensesForOfflineUseToTimeString) || !DateTime.TryParse(ConcurrentLicenseConfiguration.LicensesForOfflineUseToTimeString, out timeAsDate))
                {
                    isValid = false;
                    _messageService.ShowError("Invalid extension time", "Error");
                }
                
                if (isValid)
                {
                    // Only the hour, minute and second of the parsed time are used, joined to the
                    // date part of the parsed date. For example, a time string of 14:30 becomes
                    // 14:30:00 added to midnight of the chosen day.
                    time = new TimeSpan(timeAsDate.Hour, timeAsDate.Minute, timeAsDate.Second);

                    // The combined moment is compared with the local current time, so a time
                    // earlier today is rejected even when the date is today.
                    if (dateAsDate.Date + time < DateTime.Now)
                    {
                        isValid = false;
                        _messageService.ShowError("The extended checkout date/time must be in the future", "Error");
                    }
                }

                if (!isValid)
                {
                    saved.Invoke(false);
                    return;
                }

                // The combined value is stored back on the configuration, but the offline defaults
                // below still receive the raw strings.
                ConcurrentLicenseConfiguration.LicensesForOfflineUseToDate = dateAsDate.Date + time;
            }

            // Abbreviations of the selected products, used for the desktop shortcut and later to
            // mark licenses as checked out.
            List<string> products = new List<string>();

            foreach (SbLicense selectedLicense in selectedLicenseCollection)
            {
                products.Add(selectedLicense.Product.Abbreviation);
            }

            // Have to check for more than on license installed at start up
            if (ConcurrentLicenseConfiguration.CheckOutLicenseAtApplicationStart)
            {
                // At most one interface-type license may be chosen. Two or more show E053 and stop
                // before the stored startup defaults are replaced.
                if (selectedLicenseCollection.Where(license => license.IsConcurrent && license.Product.ProductType == SbProductType.TkoInterfaceLicense).ToList().Count > 1)
                {
                    if (ConcurrentLicenseConfiguration.CheckOutLicenseAtApplicationStart || ConcurrentLicenseConfiguration.CheckoutSelectedLicensesNow)
                    {
                        _messageService.ShowError(Messages.E053, "Error");
                        saved.Invoke(false);
                        return;
                    }
                }

                // Remove any previous checkouts
                _licenseManager.RemoveAllDefaultCheckoutProducts();

                // The startup default list was just emptied, so after this loop it holds exactly
                // the selected products, and each selected license carries the startup flag.
                foreach (SbLicense license in selectedLicenseCollection)
                {
                    license.CheckOutLicenseAtApplicationStart = true;
                    _licenseManager.AddDefaultCheckOutLicense(license.Product.Abbreviation);
                }

                // Licenses not marked IsSelected have the flag cleared, so a license dropped from
                // the choice stops being checked out at start.
                foreach (SbLicense license in SbLicenseCollection.Where((license) => !license.IsSelected))
                {
                    license.CheckOutLicenseAtApplicationStart = false;
                }
            }

            if (ConcurrentLicenseConfiguration.CheckoutSelectedLicensesNow)
            {
                // Flags the later online checkout, sets ExcludeDefaultCheckoutLicenses and checks
                // in all concurrent licenses. The E053 check below runs after this check-in, so a
                // rejected selection returns false with the licenses already checked in.
                IsModified = true;
                _licenseManager.ExcludeDefaultCheckoutLicenses = true;
                _licenseManager.CheckInAllConcurrent();

                if (selectedLicenseCollection.Where(license => license.IsConcurrent && license.Product.ProductType == SbProductType.TkoInterfaceLicense).ToList().Count > 1)
                {
                    if (ConcurrentLicenseConfiguration.CheckOutLicenseAtApplicationStart || ConcurrentLicenseConfiguration.CheckoutSelectedLicensesNow)
                    {
                        _messageService.ShowError(Messages.E053, "Error");
                        saved.Invoke(false);
                        return;
                    }
                }

                // Selected licenses get the "now" flag; the online checkout later sends the
                // installation passwords of exactly the licenses carrying it.
                foreach (SbLicense license in selectedLicenseCollection)
                {
                    license.CheckoutSelectedLicensesNow = true;
                }

                foreach (SbLicense license in SbLicenseCollection.Where((license) => !license.IsSelected))
                {
                    license.CheckoutSelectedLicensesNow = false;
                }
            }

            // Records that offline checkout was requested; this selects the second result branch
            // when no online checkout is needed.
            bool offlineUpdate = false;

            if (ConcurrentLicenseConfiguration.CheckoutSelectedLicensesForOfflineUse)
            {
                offlineUpdate = true;
                _licenseManager.ExcludeDefaultCheckoutLicenses = true;

                if (selectedLicenseCollection.Where(license => license.IsConcurrent && license.Product.ProductType == SbProductType.TkoInterfaceLicense).ToList().Count > 1)
                {
                    if (ConcurrentLicenseConfiguration.CheckOutLicenseAtApplicationStart || ConcurrentLicenseConfiguration.CheckoutSelectedLicensesForOfflineUse || ConcurrentLicenseConfiguration.CheckoutSelectedLicensesNow)
                    {
                        _messageService.ShowError(Messages.E053, "Error");
                        saved.Invoke(false);
                        return;
                    }
                }

                // Remove any previous checkouts
                _licenseManager.RemoveAllDefaultOfflineCheckoutProducts();

                // The offline default list was just emptied. Each selected product is then stored
                // with the raw date and time strings the user entered.
                foreach (SbLicense license in selectedLicenseCollection)
                {
                    license.CheckoutSelectedLicensesForOfflineUse = true;
                    _licenseManager.AddDefaultOfflineCheckOutLicense(license.Product.Abbreviation, ConcurrentLicenseConfiguration.LicensesForOfflineUseToDateString, ConcurrentLicenseConfiguration.LicensesForOfflineUseToTimeString);
                }

                foreach (SbLicense license in SbLicenseCollection.Where((license) => !license.IsSelected))
                {
                    license.CheckoutSelectedLicensesForOfflineUse = false;
                }
            }

            // The shortcut is created for all selected product abbreviations, using the user's
            // description.
            if(ConcurrentLicenseConfiguration.CreateADesktopShortcut)
            {
                string description = ConcurrentLicenseConfiguration.DesktopShortcutDescription;

                LicenseUtils.CreatDesktopShortcut(products,description);
            }

            // Every loaded license is saved for the current user, selected or not, so cleared
            // flags are stored too.
            foreach (SbLicense license in SbLicenseCollection)
            {
                _licenseManager.SaveLicense(_licenseManager.UserId, license);
            }
            if (IsModified)
            {
                // Installation passwords of every license flagged for checkout now are sent in one
                // call.
                var licenses = SbLicenseCollection.Where((license) => license.CheckoutSelectedLicensesNow).Select((license) => license.InstallationPassword).ToList();
                string message = string.Empty;
                // Starts at 1 and is overwritten by the call. An exception is logged and sets it
                // to 0.
                int result = 1;
                try
                {
                    result = _licenseManager.CheckoutConcurrentOnline(licenses, out message);
                }
                catch (Exception ex)
                {
                    result = 0;
                    ServiceLocator.Current.GetInstance<ILogger>().LogError(ex);
                }
                // Only codes 1 and 2 count as success. Any other code, including 0 from an
                // exception, shows the manager's message and passes false; license settings were
                // already saved above.
                if (result != 1 && result != 2)
                {
                    _messageService.ShowError(null, "The licenses you requested for checkout are not available. " + Environment.NewLine + message, "Error", false, System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxButton.OK);
                    saved.Invoke(false);
                    return;
                }

                List<string> selectedProducts = products;
                foreach (string product in selectedProducts)
                {
                    // Each selected abbreviation is matched case-insensitively to a loaded
                    // license. Only licenses carrying the "now" flag are marked checked out, and
                    // abbreviations with no match are skipped.
                    SbLicense license = SbLicenseCollection.FirstOrDefault(item => string.Equals(item.GetProduct().Abbreviation, product, StringComparison.InvariantCultureIgnoreCase));
                    if (license != null)
                    {
                        if (license.CheckoutSelectedLicensesNow)
                            license.IsLicenseCheckedOut = true;
                    }
                }
                    
                // The callback runs before the license-context event is raised, so the caller sees
                // success before that event's handlers run.
                saved.Invoke(true);
                if (ConcurrentLicenseConfiguration.CheckoutSelectedLicensesNow)
                    _licenseManager.RaiseLicenseContextChanged();
                return;
            }
            else if (offlineUpdate)
            {
                var licenses = SbLicenseCollection.Where((license) => license.CheckoutSelectedLicensesForOfflineUse).Select((license) => license.InstallationPassword).ToList();

                List<string> selectedProducts = products;
                // Same marking as the online branch but keyed on the offline flag; this branch
                // makes no online checkout call.
                foreach (string product in selectedProducts)
                {
                    SbLicense license = SbLicenseCollection.FirstOrDefault(item => string.Equals(item.GetProduct().Abbreviation, product, StringComparison.InvariantCultureIgnoreCase));
                    if (license != null)
                    {
                        if (license.CheckoutSelectedLicensesForOfflineUse)
                            license.IsLicenseCheckedOut = true;
                    }
                }

                saved.Invoke(true);
                if (ConcurrentLicenseConfiguration.CheckoutSelectedLicensesForOfflineUse)
                    _licenseManager.RaiseLicenseContextChanged();
                return;
            }

            // Reached when only startup checkout or a shortcut was requested; those settings are
            // stored without any immediate checkout.
            saved.Invoke(true);
        }
    }
}
