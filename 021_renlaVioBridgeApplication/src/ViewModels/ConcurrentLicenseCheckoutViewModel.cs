/*
 * Decides whether the concurrent license in License may be checked out, and gives the answer
 * through a callback instead of a return value. The constructor takes the license manager and
 * message service from the shared service locator and sets both checkout flags. CheckOutLicense
 * resolves the product. When either flag is set, it looks for a conflicting interface-type
 * license. If another product's concurrent interface license is already in the manager's checkout
 * list, it shows error E052 and passes false; otherwise it passes true.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ConcurrentLicenseCheckoutViewModel))]
    public class ConcurrentLicenseCheckoutViewModel : ViewModelBase<IConcurrentLicenseCheckoutView>
    {
        private readonly SbLicenseManager _licenseManager;
        private readonly IMessageService _messageService;
        private bool _checkOutLicenseAtAplicationStart;
        private bool _checkOutLicenseNow;

        [ImportingConstructor]
        public ConcurrentLicenseCheckoutViewModel(IConcurrentLicenseCheckoutView view) : base(view)
        {
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            // Both flags start true, so the conflict check in CheckOutLicense runs unless the view
            // clears both. The first is set through its property and so notifies the view; the
            // second is written straight to the field.
            CheckOutLicenseAtAplicationStart = true;
            _checkOutLicenseNow = true;
        }

        public bool CheckOutLicenseAtAplicationStart
        {
            set
            {
                _checkOutLicenseAtAplicationStart = value;
                RaisePropertyChanged(() => CheckOutLicenseAtAplicationStart);
            }
            get { return _checkOutLicenseAtAplicationStart; }
        }

        public bool CheckOutLicenseNow
        {
            set
            {
                _checkOutLicenseNow = value;
                RaisePropertyChanged(() => CheckOutLicenseNow);
            }
            get { return _checkOutLicenseNow; }
        }

        public LicenseInfoDto License { get; set; }

        public void CheckOutLicense(Action<bool> checkedout)
        {
            // License must be assigned before this call; its Product value supplies the
            // abbreviation and type compared below.
            SbProduct product = SbProductManager.GetProduct(License.Product);

            // Check to see if a different license of the same product 
            // type has been checked out on startup or now
            if (CheckOutLicenseNow || CheckOutLicenseAtAplicationStart)
            {  
                // Keeps concurrent interface-type licenses of a different product whose
                // abbreviation is in the manager's checkout list. The requested product is
                // excluded by abbreviation, so checking it out again is not a conflict.
                var checkedOutLicenses = _licenseManager.InstalledLicenseCollection.Where((license) =>
                                                       license.IsConcurrent && license.Product.ProductType == SbProductType.TkoInterfaceLicense &&
                                            license.Product.Abbreviation != product.Abbreviation && _licenseManager.GetProductsToCheckOut().Contains(license.Product.Abbreviation)).ToList();

                // Example: if the checkout list holds interface product A and the user requests
                // interface product B, the list contains A, the error names A's description and
                // the callback gets false. A request for a non-interface product passes even then.
                if (checkedOutLicenses.Any() && product.ProductType == SbProductType.TkoInterfaceLicense)
                {
                    _messageService.ShowError(string.Format(Messages.E052, checkedOutLicenses.FirstOrDefault().Product.Description), "Error");
                    checkedout.Invoke(false);
                    return;
                }
            }

            checkedout.Invoke(true);
        }
    }
}
