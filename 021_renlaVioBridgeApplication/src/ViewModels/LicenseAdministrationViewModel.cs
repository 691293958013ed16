/*
 * Backs the license administration view. It lists the installed licenses plus one placeholder row
 * for adding a license, and runs the install, uninstall, maintenance-date refresh and save actions
 * against the license manager. The constructor fills LicenseInfoCollection from the manager's
 * installed licenses and appends the placeholder whose IsAddCommand is true. The selected row
 * decides which commands can run. A new license comes either from the license server, when
 * GenerateActivationCode gets no code, or from an activation code the user typed, which Save
 * parses and then passes on. Both paths save the license through the manager, add a row and
 * reselect. Save also stores the chosen emulated product and raises the manager's license context
 * change, reporting the outcome through its callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using Microsoft.Win32;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;


namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// NonShared creation gives each import its own instance, so the row collection and selection
    /// are not shared between separate uses of the view.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class LicenseAdministrationViewModel : ViewModelBase<ILicenseAdministrationView>
    {
        #region Fields

        private readonly ILogger _logger;

        private readonly SbLicenseManager _licenseManager;

        private readonly ILicenseServerAgent _licenseServerAgent;

        private readonly RegistryHelper _registryHelper;

        private readonly IMessageService _messageService;

        /// <summary>
        /// ReorderLicenseInfoCollection replaces this instance rather than sorting it in place, so
        /// bindings must go through the LicenseInfoCollection property to see the new list.
        /// </summary>
        private ObservableCollection<LicenseInfoDto> _licenseInfoCollection = new ObservableCollection<LicenseInfoDto>();

        private DelegateCommand _uninstallCommand;

        private DelegateCommand _generateActivationCodeCommand;

        private DelegateCommand _refreshExpirationDateCommand;

        private LicenseInfoDto _selectedLicense;

        private bool _isEmulationAllowed;

        private ObservableCollection<string> _emulatedProductCollection;

        private string _selectedEmulatedProduct;

        /// <summary>
        /// Set from outside through setLicenseMode; the server install path in
        /// GenerateActivationCode resets it to false.
        /// </summary>
        private bool _manualLicenseInstallation;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public LicenseAdministrationViewModel(ILicenseAdministrationView view, ILicenseServerAgent licenseServerAgent)
            : base(view)
        {
            // The license manager and message service come from ServiceLocatorHelper, the logger
            // from the common service locator, and the server agent from the importing
            // constructor.
            this._licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            this._logger = ServiceLocator.Current.GetInstance<ILogger>();
            this._licenseServerAgent = licenseServerAgent;
            this._messageService = ServiceLocatorHelper.Instance.MessageService;
            // The commands must exist before PopulateLicenses runs, because it assigns
            // SelectedLicense, whose setter calls RaiseCanExecuteChanged on all three commands.
            this._uninstallCommand = new DelegateCommand(Uninstall, CanUnistall);
            this._refreshExpirationDateCommand = new DelegateCommand(RefreshExpirationDate, CanRefreshExpirationDate);
            this._generateActivationCodeCommand = new DelegateCommand(() => GenerateActivationCode(), CanGenerateActivationCode);
            // RefreshExpirationDate writes reserialized licenses under this current-user key, one
            // value per product abbreviation.
            this._registryHelper = new RegistryHelper(Registry.CurrentUser, @"SOFTWARE\\renlaVio\\raldaVo\License");

            this.PopulateLicenses();
            this.IsEmulationAllowed = false;
            this.EmulatedProductCollection = new ObservableCollection<string>();
            this.LoadEmulatedProducts();
        }

        #endregion

        #region Properties

        public void setLicenseMode(bool value)
        {
            this._manualLicenseInstallation = value;
        }
        /// <summary>
        /// Set to true, together with NewLicense, only after GenerateActivationCode succeeds;
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool NewLicenseInstalled { get; private set; }

        public LicenseInfoDto NewLicense { get; private set; }

        public ObservableCollection<LicenseInfoDto> LicenseInfoCollection
        {
            get
            {
                return _licenseInfoCollection;
            }
            set
            {
                _licenseInfoCollection = value;
                RaisePropertyChanged(() => LicenseInfoCollection);
            }
        }

        public ObservableCollection<string> EmulatedProductCollection
        {
            get
            {
                return this._emulatedProductCollection;
            }
            set
            {
                this._emulatedProductCollection = value;
                this.RaisePropertyChanged(() => this.EmulatedProductCollection);
            }
        }

        public bool IsEmulationAllowed
        {
            get
            {
                return this._isEmulationAllowed;
            }
            set
            {
                this._isEmulationAllowed = value;
                this.RaisePropertyChanged(() => this.IsEmulationAllowed);
            }
        }
        /// <summary>
        /// True only while the placeholder row is selected. The view is told to re-read it each
        /// time the generate command re-evaluates its availability.
        /// </summary>
        public bool CanEditActivationCode
        {
            get
            {
                return this.SelectedLicense != null && this.SelectedLicense.IsAddCommand;
            }
        }

        public string SelectedEmulatedProduct
        {
            get
            {
                return this._selectedEmulatedProduct;
            }
            set
            {
                this._selectedEmulatedProduct = value;
                this.RaisePropertyChanged(() => this.SelectedEmulatedProduct);
            }
        }
        public LicenseInfoDto SelectedLicense
        {
            get
            {
                return _selectedLicense;
            }
            set
            {
                // Leaving a row turns its validation off, so errors raised for that row do not
                // stay visible once another row is chosen. Reassigning the same row keeps its
                // flag.
                if (_selectedLicense != null && _selectedLicense != value)
                {
                    _selectedLicense.IsValidationEnabled = false;
                }
                _selectedLicense = value;
                RaisePropertyChanged(() => SelectedLicense);
                // Each command's availability depends on the selected row, so every selection
                // change asks all three to re-query.
                GenerateActivationCodeCommand.RaiseCanExecuteChanged();
                RefreshExpirationDateCommand.RaiseCanExecuteChanged();
                UninstallCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand UninstallCommand
        {
            get
            {
                return _uninstallCommand;
            }
            set
            {
                _uninstallCommand = value;
                RaisePropertyChanged(() => UninstallCommand);
            }
        }

        public DelegateCommand RefreshExpirationDateCommand
        {
            get
            {
                return _refreshExpirationDateCommand;
            }
            set
            {
                _refreshExpirationDateCommand = value;
                RaisePropertyChanged(() => RefreshExpirationDateCommand);
            }
        }

        public DelegateCommand GenerateActivationCodeCommand
        {
            get
            {
                return _generateActivationCodeCommand;
            }
            set
            {
                _generateActivationCodeCommand = value;
                RaisePropertyChanged(() => GenerateActivationCodeCommand);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Raises CanEditActivationCode as a side effect. Because the command queries this on every
        /// selection change, the editable state of the activation code follows the selection.
        /// </summary>
        private bool CanGenerateActivationCode()
        {
            RaisePropertyChanged(() => CanEditActivationCode);
            return SelectedLicense != null && SelectedLicense.IsAddCommand;
        }

        /// <summary>
        /// Refreshing and uninstalling apply only to real license rows, never to the placeholder.
        /// </summary>
        private bool CanRefreshExpirationDate()
        {
            return SelectedLicense != null && !SelectedLicense.IsAddCommand;
        }

        private bool CanUnistall()
        {
            return SelectedLicense != null && !SelectedLicense.IsAddCommand;
        }

        /// <summary>
        /// With an empty activationCode the license is requested from the license server; otherwise
        /// the given code is parsed locally. The method returns true only when a new row has been
        /// added and selected, and every early return first restores the cursor.
        /// </summary>
        private bool GenerateActivationCode(string activationCode = "")
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            // Pumping pending messages lets the wait cursor appear before the blocking server
            // call.
            System.Windows.Forms.Application.DoEvents();

            // Turning validation on lets the row show its missing-field state before the
            // credential check below returns false.
            this.ValidateLicense();
            if (string.IsNullOrEmpty(SelectedLicense.Password) || string.IsNullOrEmpty(SelectedLicense.UserName))
            {
                Cursor.Current = currentCursor;
                System.Windows.Forms.Application.UseWaitCursor = false;
                return false;
            }
            SbLicense license = null;
            string errorMessage = string.Empty;
            // Offline path: the parsed license takes the row's password, the typed code and the
            // manager's SiteId.
            if (!string.IsNullOrEmpty(activationCode))
            {
                this._licenseManager.ParseActivationCode(activationCode, out license, out errorMessage);
                license.InstallationPassword = SelectedLicense.Password;
                license.ActivationCode = activationCode;
                license.SiteId = this._licenseManager.SiteId;
            }
            else
            {
                this._manualLicenseInstallation = false;
                InstallLicenseResponse installLicenseResponse;
                // The status code picks the outcome: 2 means the server could not be reached, and
                // 0 means a failure whose text comes from the agent's Error. Any other value, for
                // example 1, continues and builds the license from the response.
                int statusCode = this._licenseServerAgent.InstallLicense(this._licenseManager.SiteId, SelectedLicense.Password, SelectedLicense.UserName, out installLicenseResponse);
                if (statusCode == 2)
                {
                    this._messageService.ShowError(this, "The renlaVio License Manager could not be reached.  Make sure you have Internet access." + Environment.NewLine + Environment.NewLine + "If the problem continues, please contact support", "Error");
                    Cursor.Current = currentCursor;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();

                    return false;
                }
                if (statusCode == 0)
                {
                    string error = this._licenseServerAgent.Error;
                    this._logger.Log(error, Category.Information, Priority.Low);
                    // When the agent gives no error text, the empty string is still logged and a
                    // generic message is shown to the user instead.
                    if (string.IsNullOrEmpty(error))
                    {
                        error = "Error occurred when installing the license. Please contact support.";
                    }
                    this._messageService.ShowError(this, error, "Error");
                    Cursor.Current = currentCursor;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                    return false;
                }
                // Here the site id comes from LicenseUtils, not from the manager's SiteId as in
                // the offline path.
                string siteId = LicenseUtils.GetSiteId();
                license = new SbLicense(siteId)
                {
                    SiteId = siteId,
                    InstallationPassword = SelectedLicense.Password,
                    IsConcurrent = installLicenseResponse.IsConcurrentLicense,
                    ValidationRequired = installLicenseResponse.ValidationRequired,
                    MaintainenceExpirationDate = installLicenseResponse.MaintainenceExpirationDate,
                    ProductNumber = SbProductManager.GetProduct(installLicenseResponse.Product).ProductNumber
                };
            }

            // Rows are matched by product abbreviation, so a second license for a product that
            // already has a row is refused before anything is saved.
            if (this.LicenseInfoCollection.Any(item => item.Product == license.Product.Abbreviation))
            {
                Cursor.Current = currentCursor;
                System.Windows.Forms.Application.UseWaitCursor = false;
                this._messageService.ShowError(this, $"The '{license.Product.Abbreviation}' license has already been installed on your machine. ", "Error");
                return false;
            }

            // Server licenses get a newly created code; offline installs keep the code the user
            // typed.
            if (string.IsNullOrEmpty(activationCode))
            {
                activationCode = this._licenseManager.CreateActivationCode(license);
            }
            license.ActivationCode = activationCode;
            this._licenseManager.SaveLicense(SelectedLicense.UserName, license);

            LicenseInfoDto dto = new LicenseInfoDto
            {
                IsConcurrent = license.IsConcurrent,
                ActivationCode = license.ActivationCode,
                ComputerId = license.SiteId,
                UserName = SelectedLicense.UserName,
                MaintainanceExpirationDate = license.MaintainenceExpirationDate,
                Product = license.GetProduct().Abbreviation,
                Password = SelectedLicense.Password
            };
            // The reorder replaces the collection and selects the first real row. The placeholder
            // is then found in the new list and its credentials are cleared, so the next install
            // starts blank, and finally the new row is selected.
            this._licenseInfoCollection.Add(dto);
            this.ReorderLicenseInfoCollection();
            var newLicenseCommand = _licenseInfoCollection.First(item => item.IsAddCommand);
            newLicenseCommand.Password = string.Empty;
            newLicenseCommand.UserName = string.Empty;
            this.NewLicenseInstalled = true;
            this.NewLicense = dto;
            this.SelectedLicense = dto;

            this.LoadEmulatedProducts();

            Cursor.Current = currentCursor;
            System.Windows.Forms.Application.UseWaitCursor = false;
            System.Windows.Forms.Application.DoEvents();
            return true;
        }
        /// <summary>
        /// Every installed row gets the manager's UserId as its user name, and its validation flag
        /// starts from the license's ValidationRequired. The placeholder is appended last and moved
        /// to the top by the reorder.
        /// </summary>
        private void PopulateLicenses()
        {
            if (this._licenseManager.InstalledLicenseCollection != null && this._licenseManager.InstalledLicenseCollection.Any())
            {
                foreach (SbLicense license in this._licenseManager.InstalledLicenseCollection)
                {
                    this._licenseInfoCollection.Add(new LicenseInfoDto
                    {
                        Product = license.GetProduct().Abbreviation,
                        UserName = this._licenseManager.UserId,
                        ComputerId = license.SiteId,
                        Password = license.InstallationPassword,
                        ActivationCode = license.ActivationCode,
                        MaintainanceExpirationDate = license.MaintainenceExpirationDate,
                        IsValidationEnabled = license.ValidationRequired,
                        IsAddCommand = false
                    });
                }
            }
            this._licenseInfoCollection.Add(new LicenseInfoDto
            {
                Product = "Install new License",
                IsAddCommand = true,
                UserName = this._licenseManager.UserId,
                ComputerId = this._licenseManager.SiteId,
            });
            this.ReorderLicenseInfoCollection();
        }

        /// <summary>
        /// Runs only for a selected real row, as CanRefreshExpirationDate allows.
        /// </summary>
        private void RefreshExpirationDate()
        {
            if (SelectedLicense != null)
            {

                DateTime? activationDateUtc = null;
                DateTime? expirationDateUtc = null;

                int statusCode = 0;
                // The update happens only when the manager returns 1 and supplies an activation
                // date. That value is copied into the row, into the stored license and, after
                // reserializing, into the registry.
                if (this._licenseManager.GetMaintenanceExpiration(SelectedLicense.Password, out statusCode, out activationDateUtc, out expirationDateUtc) == 1 && activationDateUtc.HasValue)
                {
                    SelectedLicense.MaintainanceExpirationDate = activationDateUtc;


                    // First throws if no installed license has the row's product abbreviation.
                    SbLicense license = this._licenseManager.InstalledLicenseCollection.First(item => item.GetProduct().Abbreviation == SelectedLicense.Product);
                    license.MaintainenceExpirationDate = activationDateUtc.Value;
                    string serializedString = license.SaveToSettingString();
                    this._registryHelper.Write(license.GetProduct().Abbreviation, serializedString);
                }
            }
        }

        /// <summary>
        /// Sorting by !IsAddCommand puts the placeholder first, because false orders before true.
        /// Example: rows [A, B, Install] become [Install, A, B], and A is selected. With only one
        /// row, which is the placeholder when no license is installed, that row is selected.
        /// </summary>
        private void ReorderLicenseInfoCollection()
        {
            if (_licenseInfoCollection.Count() > 1)
            {
                // Assigning through the property raises PropertyChanged, so the view rebinds to
                // the new list.
                LicenseInfoCollection = new ObservableCollection<LicenseInfoDto>(_licenseInfoCollection.OrderBy(lic => !lic.IsAddCommand));
                SelectedLicense = LicenseInfoCollection.First(lic => lic.IsAddCommand == false);
            }
            else
            {
                SelectedLicense = LicenseInfoCollection.First();
            }
        }


        /// <summary>
        /// Removes the selected license from the manager and from its in-memory collection, drops
        /// its row and reselects. It then clears the product's default checkout and resets the
        /// emulated product if it no longer names a listed product.
        /// </summary>
        private void Uninstall()
        {
            if (this._licenseManager.InstalledLicenseCollection != null && this._licenseManager.InstalledLicenseCollection.Any())
            {
                SbLicense license = this._licenseManager.InstalledLicenseCollection.First(item => item.GetProduct().Abbreviation == SelectedLicense.Product);
                this._licenseManager.UninstallLicense(license);
                this._licenseManager.InstalledLicenseCollection.Remove(license);

                // The row is matched by product abbreviation and marked IsUnistalled before it is
                // removed from the collection.
                LicenseInfoDto licenseInfoDto = this._licenseInfoCollection.FirstOrDefault(item => item.Product == license.GetProduct().Abbreviation);               

                if (licenseInfoDto != null)
                {
                    licenseInfoDto.IsUnistalled = true;
                    this._licenseInfoCollection.Remove(licenseInfoDto);
                    this.ReorderLicenseInfoCollection();
                }

                this._licenseManager.RemoveDefaultCheckOutLicense(licenseInfoDto.Product);

                this.LoadEmulatedProducts();

                // Example: if the emulated product number is 5 and no product in
                // EmulatedProductCollection has number 5, the emulation falls back to the product
                // abbreviated "None". A stored value of 0 is left unchanged.
                if (this._licenseManager.EmulatedProductNumber != 0 && !SbProductManager.Products.Where(item => this.EmulatedProductCollection.Contains(item.Abbreviation)).ToList()
                     .Any(item => this._licenseManager.EmulatedProductNumber == item.ProductNumber))
                {
                    this._licenseManager.SaveEmulatedProduct(SbProductManager.Products.First(item => item.Abbreviation == "None").ProductNumber);
                }
            }
            // Applies to whichever row the reorder selected, so that row does not open with
            // validation errors showing.
            SelectedLicense.IsValidationEnabled = false;
        }

        public void LoadEmulatedProducts()
        {
        }

        /// <summary>
        /// For a real row it saves a changed user name and the emulated product. For the
        /// placeholder it checks the typed fields, parses the activation code and installs the
        /// license through GenerateActivationCode. The callback gets false when nothing was
        /// installed.
        /// </summary>
        public void Save(Action<bool> saved)
        {
            if (!SelectedLicense.IsAddCommand)
            {
                // The user name is compared case-insensitively, so a change in letter case alone
                // does not trigger an update.
                if (SelectedLicense != null && !string.Equals(SelectedLicense.UserName, this._licenseManager.UserId, StringComparison.CurrentCultureIgnoreCase))
                {

                    this._licenseManager.UpdateUserName(SelectedLicense.UserName);
                }
                // The callback reports success before the emulated product is saved.
                saved(true);
                if (string.IsNullOrEmpty(this.SelectedEmulatedProduct))
                {
                     this.SelectedEmulatedProduct = "None";
                }
                // An empty selection falls back to "None"; First throws if the abbreviation is not
                // among SbProductManager.Products.
                short emulatedProductNumber = SbProductManager.Products.First(item => item.Abbreviation == this.SelectedEmulatedProduct).ProductNumber;

                this._licenseManager.SaveEmulatedProduct(emulatedProductNumber);
                this._licenseManager.RaiseLicenseContextChanged();
            }
            else if (SelectedLicense.IsAddCommand)
            {
                SelectedLicense.IsValidationEnabled = true;
                // Validation is switched on first, so the view can flag whichever of password,
                // user name or activation code is empty.
                if (string.IsNullOrEmpty(SelectedLicense.Password) || string.IsNullOrEmpty(SelectedLicense.UserName) || string.IsNullOrEmpty(SelectedLicense.ActivationCode))
                {
                    saved(false);
                    return;
                }
                string errorMessage;
                SbLicense sbLicense;
                // Parsing here shows the manager's own error text for a bad code before any
                // install is attempted.
                if (!this._licenseManager.ParseActivationCode(SelectedLicense.ActivationCode, out sbLicense, out errorMessage))
                {
                    this._messageService.ShowError(this, errorMessage, "Error");
                    saved(false);
                    return;
                }
                else
                {
                    // GenerateActivationCode parses the code again and repeats the
                    // duplicate-product check, showing its own errors, so false here needs no
                    // further message.
                    if (!this.GenerateActivationCode(SelectedLicense.ActivationCode))
                    {
                        saved(false);
                        return;
                    }
                    saved(true);
                    if (string.IsNullOrEmpty(this.SelectedEmulatedProduct))
                    {
                        this.SelectedEmulatedProduct = "None";
                    }
                    short productNumber = SbProductManager.Products.First(item => item.Abbreviation == this.SelectedEmulatedProduct).ProductNumber;
                    this._licenseManager.SaveEmulatedProduct(productNumber);
                    this._licenseManager.RaiseLicenseContextChanged();
                }
            }
        }

        /// <summary>
        /// Lets the view turn on field validation for the selected row, and GenerateActivationCode
        /// does the same before checking credentials.
        /// </summary>
        public void ValidateLicense()
        {
            SelectedLicense.IsValidationEnabled = true;
        }
        #endregion
    }
}
