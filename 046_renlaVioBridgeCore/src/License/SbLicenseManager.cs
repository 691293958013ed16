namespace renlaVio.Bridge.Core.License
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Timers;

	using renlaVio.Bridge.Common;
	using renlaVio.Bridge.Infrastructure;
	using renlaVio.Bridge.Infrastructure.Logging;

	using CommonServiceLocator;

	/// <summary>
	/// The renlaVio bridge license manager.
	/// </summary>
	[System.ComponentModel.Composition.Export(typeof(SbLicenseManager))]
	[System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
	public class SbLicenseManager
	{
		#region static fields
		/// <summary>
		/// The check interval.
		/// </summary>
		private static double _checkInterval = 180;
		#endregion

		#region fields
		/// <summary>
		/// licenseManager product service
		/// </summary>
		private readonly ILicenseServerAgent _licenseServerAgent;

		/// <summary>
		/// The logger.
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		/// Joins product abbreviations inside one ';'-delimited settings field, so an abbreviation
		/// must contain neither ',' nor ';' or the record will split into the wrong fields on
		/// reload.
		/// </summary>
		private const string Separator = ",";

		private readonly string _currentSiteId;

		/// <summary>
		/// Generated once per user and kept in the registry; it is sent with every concurrent
		/// check-out, renew and check-in alongside the site id.
		/// </summary>
		private readonly string _siteGuid;

		/// <summary>
		/// The installed license collection.
		/// </summary>
		private readonly ICollection<SbLicense> _installedLicenseCollection;

		/// <summary>
		/// list of product abbreviations that user has access to based on the activated licenses
		/// </summary>
		private readonly List<string> _enableProductCollection = new List<string>();

		/// <summary>
		/// The default countout license collection.
		/// </summary>
		private readonly List<string> _defaultCheckOutProducts = new List<string>();

		/// <summary>
		/// Filled only from the sixth field of the "Other" record; while it is empty,
		/// OfflineLicenseCheckoutActivated returns false.
		/// </summary>
		private readonly List<string> _defaultOfflineCheckOutProducts = new List<string>();

		/// <summary>
		/// The registry.
		/// </summary>
		private readonly RegistryHelper _registryHelper;

		/// <summary>
		/// The _check in timer.
		/// </summary>
		private readonly Timer _checkInTimer = new Timer(_checkInterval * 1000 - 2000);

		/// <summary>
		/// The _licenses for offline use to date string.
		/// </summary>
		private string _licensesForOfflineUseToDateString;

		/// <summary>
		/// The _licenses for offline use to time string.
		/// </summary>
		private string _licensesForOfflineUseToTimeString;

		/// <summary>
		/// The _default offline check out date time.
		/// </summary>
		private DateTime? _defaultOfflineCheckOutDateTime;

		/// <summary>
		/// The maintainence expiration date.
		/// </summary>
		private DateTime? _maintainenceExpirationDate;

		/// <summary>
		/// the override checkout flag
		/// </summary>
		private bool _isCheckOutOverride;

		/// <summary>
		/// The check out override products.
		/// </summary>
		private string _checkOutOverrideProducts;

		/// <summary>
		/// The user id.
		/// </summary>
		private string _userId;

		/// <summary>
		/// The _license emulation product number.
		/// </summary>
		private int _emulatedProductNumber;

		/// <summary>
		/// The offline license activated.
		/// </summary>
		private bool _offlineLicenseActivated;

		#endregion

		/// <summary>
		/// Raised by RaiseLicenseContextChanged after the enabled product list has been rebuilt.
		/// </summary>
		public event EventHandler LicenseContextChanged;

		#region constructors and destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SbLicenseManager"/> class.
		/// </summary>
		/// <param name="logger">
		/// The logger.
		/// </param>
		[System.ComponentModel.Composition.ImportingConstructor]
		public SbLicenseManager(ILogger logger)
		{
			// Resolved through the service locator rather than injected, so ILicenseServerAgent
			// must be registered before this part is composed.
			_licenseServerAgent = ServiceLocator.Current.GetInstance<ILicenseServerAgent>();
			_installedLicenseCollection = new System.Collections.ObjectModel.Collection<SbLicense>();
			_logger = logger;
			_registryHelper = new RegistryHelper(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\\renlaVio\\raldaVo\License");
			_currentSiteId = LicenseUtils.GetSiteId();
			// The timer interval was fixed when the field was created from the static default of
			// 180 seconds: 180 * 1000 - 2000 = 178000 ms, so renewals go out two seconds before
			// each interval runs out. An interval loaded from settings below changes the value
			// sent to the server but not this timer.
			_checkInTimer.Elapsed += checkInTimer_ElapsedAsync;
			_checkInTimer.Enabled = true;

			// build configurable dictionary
			List<string> values = _registryHelper.GetValueNames();
			// When no "Other" value exists, a default record is written. SaveOtherLicenseDetails
			// reloads it, so the fields end up set on both branches. Null fields interpolate as
			// empty segments.
			if (!values.Any() || values.All(item => item != "Other"))
			{
				SaveOtherLicenseDetails(_checkInterval, _maintainenceExpirationDate, _userId, string.Empty, _emulatedProductNumber, string.Empty, string.Empty, string.Empty);
			}
			else
			{
				var otherKey = values.First(item => item == "Other");
				var settingString = _registryHelper.ReadKey(otherKey);
				LoadOtherLicenseDetails(settingString);
			}

			var registry = new RegistryHelper(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\\renlaVio\\raldaVo\Settings");
			// The site guid is kept under the "MainWndLayout" value of the Settings key. A missing
			// or empty value gets a fresh 32-character guid with the hyphens removed, written back
			// so later runs reuse it.
			_siteGuid = registry.ReadKey("MainWndLayout");
			if (string.IsNullOrEmpty(_siteGuid))
			{
				_siteGuid = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
				registry.Write("MainWndLayout", _siteGuid);
			}
		}
		#endregion

		#region public properties
		/// <summary>
		/// Returns the live list; changes made through it reach the registry only when one of the
		/// save methods runs.
		/// </summary>
		public List<string> DefaultCheckOutProducts => _defaultCheckOutProducts;

		public List<string> DefaultOfflineCheckOutProducts => _defaultOfflineCheckOutProducts;

		public int EmulatedProductNumber => _emulatedProductNumber;

		public DateTime? MaintainenceExpirationDate => _maintainenceExpirationDate;

		public bool IsCheckOutOverride => _isCheckOutOverride;

		public string CheckOutOverrideProducts => _checkOutOverrideProducts;

		public string UserId => _userId;

		public string SiteId => _currentSiteId;

		#region collections
		/// <summary>
		/// Gets the installed license collection.
		/// </summary>
		public ICollection<SbLicense> InstalledLicenseCollection => _installedLicenseCollection;
		#endregion

		/// <summary>
		/// Gets a value indicating whether manual assignment can be performed.
		/// </summary>
		public bool CanPerformManualAssignment => this._enableProductCollection.Contains("SBSage");

		/// <summary>
		/// Gets a value indicating whether automatic assignment can be performed.
		/// </summary>
		public bool CanPerformAutomaticAssignment => this._enableProductCollection.Contains("SBSage");

		/// <summary>
		/// Gets a value indicating whether an assignment can be updated.
		/// </summary>
		public bool CanUpdateAssignment => this._enableProductCollection.Contains("SBSage");

		/// <summary>
		/// Gets a value indicating whether the takeoff integration is enabled.
		/// </summary>
		public bool RenlaVioIntegrationEnabled => this._enableProductCollection.Contains("SBSage");

		/// <summary>
		/// Gets a value indicating whether the Sage integration is enabled.
		/// </summary>
		public bool SageIntegrationEnabled => this._enableProductCollection.Contains("SBSage");

		/// <summary>
		/// Gets a value indicating whether multiple takeoff engines can be used. Always false.
		/// </summary>
		public bool CanUseMultiplrenlaVioEngines => false;

		/// <summary>
		/// Gets a value indicating whether an assignment review can be performed.
		/// </summary>
		public bool CanPerformAssignmentReview => this._enableProductCollection.Contains("SBSage");

		/// <summary>
		/// Gets a value indicating whether the bridge can be managed.
		/// </summary>
		public bool CanManageBridge => this._enableProductCollection.Contains("SBSage");

		/// <summary>
		/// Gets or sets a value indicating whether exclude default checkout licenses.
		/// </summary>
		public bool ExcludeDefaultCheckoutLicenses { get; set; }
		#endregion

		#region methods

		/// <summary>
		/// The offline license checkout activated.
		/// Checks that the takeoff license is set for offline use and the offline checkout date has not passed yet.
		/// </summary>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		private bool OfflineLicenseCheckoutActivated()
		{
			if (this._defaultOfflineCheckOutProducts == null || !this._defaultOfflineCheckOutProducts.Any())
			{
				return false;
			}

			// Only the first concurrent core license is checked. If there is none, the product
			// check is skipped and only the deadline decides.
			var takeoffLicenseItem = InstalledLicenseCollection.FirstOrDefault(item => item.IsConcurrent && item.Product.ProductType == SbProductType.CoreLicense);
			if (takeoffLicenseItem != null && !this._defaultOfflineCheckOutProducts.Contains(takeoffLicenseItem.Product.Abbreviation))
			{
				return false;
			}

			// The deadline is compared against local time. A null deadline, which stays null until
			// a stored date and time both parse, never activates offline use.
			if (this._defaultOfflineCheckOutDateTime != null
				&& this._defaultOfflineCheckOutDateTime.Value > DateTime.Now)
			{
				return true;
			}

			return false;
		}

		public bool IsTakeoffInterfaceRegistered(string productName)
		{
			// "Naviswork" is looked up under the abbreviation "BridgeNW", so the name is mapped
			// first.
			if (productName == "Naviswork")
			{
				productName = "BridgeNW";
			}

			SbProduct product = SbProductManager.GetProduct(productName);
			// A name unknown to SbProductManager counts as registered; only known products need an
			// enabled license.
			if (product == null)
			{
				return true;
			}

			return this._enableProductCollection.Any(item => item == productName);
		}

		/// <summary>
		/// The save other license details.
		/// this is used to save licensing details related to software use behavior.
		/// user id is passed to the license server when checking out licenses from the server.
		/// default checkout licenses is the list of licenses that will be automatically checked out when bridge is started.
		/// emulated product number is used to store retail mode user selection.
		/// </summary>
		/// <param name="checkInterval">
		/// The check interval.
		/// </param>
		/// <param name="maintainenceExpirationDate">
		/// The maintainence expiration date.
		/// </param>
		/// <param name="userId">
		/// The user id.
		/// </param>
		/// <param name="defaultCheckOutLicenses">
		/// The default check out licenses.
		/// </param>
		/// <param name="emulatedProductNumber">
		/// The emulated product number.
		/// </param>
		/// <param name="defaultOfflineCheckOutLicenses">
		/// The default Offline Check Out Licenses.
		/// </param>
		/// <param name="licensesForOfflineUseToDateString">
		/// The licenses To OfflineUse To DateString.
		/// </param>
		/// <param name="licensesForOfflineUseToTimeString">
		/// The licenses To OfflineUse To TimeString.
		/// </param>
		private void SaveOtherLicenseDetails(
			double checkInterval, 
			DateTime? maintainenceExpirationDate, 
			string userId, 
			string defaultCheckOutLicenses,
			int emulatedProductNumber,
			string defaultOfflineCheckOutLicenses,
			string licensesForOfflineUseToDateString,
			string licensesForOfflineUseToTimeString)
		{
			// LoadOtherLicenseDetails reads this field order back by index: interval, maintenance
			// date, user id, default check-out list, emulated product number, offline check-out
			// list, offline date, offline time. Every other writer in this class builds the same
			// eight fields by hand, so a new field must be added to all of them.
			var settingString = $"{checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(maintainenceExpirationDate)};{userId};{defaultCheckOutLicenses};{emulatedProductNumber};{defaultOfflineCheckOutLicenses};{licensesForOfflineUseToDateString};{licensesForOfflineUseToTimeString}";
			var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();
			var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
			_registryHelper.Write("Other", encodedString);
			// Reloading from the encoded string is what copies the arguments into the in-memory
			// fields.
			LoadOtherLicenseDetails(encodedString);
		}
		#endregion

		#region event handlers
		/// <summary>
		/// The check in timer_ elapsed async.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private async void checkInTimer_ElapsedAsync(object sender, ElapsedEventArgs e)
		{
			// if any license of a concurrent type and it is check out then sign in again.
			if (IsAnyConcurrentLicenseUsedAndCheckedOut())
			{
				// An exception escaping an async void handler cannot be observed by any caller and
				// would surface on the thread pool, so every failure here is only logged.
				try
				{
					await _licenseServerAgent.ConcurrentRenewAll(SiteId, this._siteGuid, _checkInterval);
				}
				catch (Exception ecpt)
				{
					_logger.LogError(ecpt);
				}
			}
		}
        #endregion

        #region Public Methods and Operators

		/// <summary>
		/// The add default check out license.
		/// </summary>
		/// <param name="defaultCheckOutLicense">
		/// The default check out license.
		/// </param>
		public void AddDefaultCheckOutLicense(string defaultCheckOutLicense)
		{
			// Adding a product that is already in the list writes nothing.
			if (!this._defaultCheckOutProducts.Contains(defaultCheckOutLicense))
			{
				this._defaultCheckOutProducts.Add(defaultCheckOutLicense);

				// The parameter is reused to hold the joined list; for example, ["A","B"] becomes
				// "A,B".
				defaultCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultCheckOutProducts);
				var defaultOfflineCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultOfflineCheckOutProducts);

				var settingString = $"{_checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(this._maintainenceExpirationDate)};{this._userId};{defaultCheckOutLicense};{this._emulatedProductNumber};{defaultOfflineCheckOutLicense};{this._licensesForOfflineUseToDateString};{this._licensesForOfflineUseToTimeString}";
				
				var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();
				var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
				this._registryHelper.Write("Other", encodedString);
				this.LoadOtherLicenseDetails(encodedString);
			}
		}

		/// <summary>
		/// The add default offline check out license.
		/// </summary>
		/// <param name="defaultOfflineCheckOutLicense">
		/// The default offline check out license.
		/// </param>
		/// <param name="licensesForOfflineUseToDateString">
		/// The date until which licenses are available for offline use.
		/// </param>
		/// <param name="licensesForOfflineUseToTimeString">
		/// The time until which licenses are available for offline use.
		/// </param>
		public void AddDefaultOfflineCheckOutLicense(string defaultOfflineCheckOutLicense, string licensesForOfflineUseToDateString, string licensesForOfflineUseToTimeString)
		{
			// The offline date and time are taken only when the product is new. For a product
			// already in the list, the call changes nothing.
			if (!this._defaultOfflineCheckOutProducts.Contains(defaultOfflineCheckOutLicense))
			{
				this._licensesForOfflineUseToDateString = licensesForOfflineUseToDateString;
				this._licensesForOfflineUseToTimeString = licensesForOfflineUseToTimeString;

				// The online list is joined before the add so that its field stays unchanged in
				// the record.
				var defaultcheckoutLicensesString = string.Join(SbLicenseManager.Separator, this._defaultCheckOutProducts);
				this._defaultOfflineCheckOutProducts.Add(defaultOfflineCheckOutLicense);

				defaultOfflineCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultOfflineCheckOutProducts);

				var settingString = $"{_checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(this._maintainenceExpirationDate)};{this._userId};{defaultcheckoutLicensesString};{this._emulatedProductNumber};{defaultOfflineCheckOutLicense};{this._licensesForOfflineUseToDateString};{this._licensesForOfflineUseToTimeString}";
				
				var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();
				var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
				this._registryHelper.Write("Other", encodedString);
				this.LoadOtherLicenseDetails(encodedString);
			}
		}

		/// <summary>
		/// this method checks in all concurrent licenses.
		/// </summary>
		public void CheckInAllConcurrent()
		{
			try
			{
				// While offline, no server call is made; the seats are only marked as checked in
				// locally.
				if (!this._offlineLicenseActivated)
				{
					// Local flags are cleared only when the server confirms the check-in; a false
					// result leaves them checked out.
					if (_licenseServerAgent.ConcurrentCheckInAll(this._currentSiteId, this._siteGuid))
					{
						foreach (var license in InstalledLicenseCollection.Where(lic => lic.IsConcurrent))
						{
							license.IsLicenseCheckedOut = false;
						}
					}
				}
				else
				{
					foreach (var license in InstalledLicenseCollection.Where(lic => lic.IsConcurrent))
					{
						license.IsLicenseCheckedOut = false;
					}
				}
			}
			catch (Exception ecpt)
			{
				_logger.LogError(ecpt);
			}
		}

		/// <summary>
		/// checkout override.
		/// </summary>
		/// <param name="products">
		/// The products.
		/// </param>
		/// <returns>
		/// True if a override was performed, else false.
		/// </returns>
		public bool CheckOutOverride(string products)
		{
			// Empty or whitespace input leaves any previous override in place. Nothing in this
			// class resets the override once it is set.
			if (string.IsNullOrWhiteSpace(products))
			{
				return false;
			}

			this._isCheckOutOverride = true;
			// Products are separated by ';', matching the split in GetProductsToCheckOut.
			this._checkOutOverrideProducts = products;
			return true;
		}

		/// <summary>
		/// <para>Checkout all major concurrent product licences.</para>
		/// <para>Returns 1 when successful</para>
		/// </summary>
		/// <param name="error">error message</param>
		/// <returns>license server response code. 0 is failure, 1 is success</returns>
		public int CheckoutAllConcurrent(out string error)
		{
			var productsToCheckOut = this.GetProductsToCheckOut();
			// Products with no installed license are dropped, so fewer passwords than products can
			// be sent.
			var passwords =
				productsToCheckOut.Select((product) => this.InstalledLicenseCollection.FirstOrDefault(item => item.GetProduct().Abbreviation == product)).Where(license => license != null).Select((license) => license.InstallationPassword).ToList();
			error = string.Empty;
			// Stays 0 when the server call throws, so an exception is handled as a failed
			// check-out and the offline fallback is tried.
			int code = 0;
			try
			{
				code = _licenseServerAgent.ConcurrentCheckOut(
					this.SiteId, 
					this._siteGuid, 
					passwords, 
					_checkInterval, 
					this.UserId, 
					out error);
			}
			catch (Exception exception)
			{
				this._logger.LogError(exception);
			}

			// if code not success then try offline
			if (code != 1)
			{
				// The offline fallback needs no server. The code is forced to 1, and the offline
				// product list replaces the online one for marking seats below.
				if (OfflineLicenseCheckoutActivated())
				{
					productsToCheckOut = this.GetProductsToCheckOutOffline();
					passwords =
					productsToCheckOut.Select((product) => this.InstalledLicenseCollection.FirstOrDefault(item => item.GetProduct().Abbreviation == product)).Where(license => license != null).Select((license) => license.InstallationPassword).ToList();
					_logger.Log($"Using offline license {DateTime.Now.ToString()}");
					this._offlineLicenseActivated = true;
					code = 1;
				}
			}
			else
			{
				// Server success ends any earlier offline mode, so the timer resumes renewals.
				this._offlineLicenseActivated = false;
			}

			// check out license for products
			if (code == 1)
			{
				foreach (string product in productsToCheckOut)
				{
					// Matching is by abbreviation, so override products that have an installed
					// license are marked too; the others are skipped.
					SbLicense licenceItem = this.InstalledLicenseCollection.FirstOrDefault(item => item.GetProduct().Abbreviation == product);
					if (licenceItem != null)
					{
						licenceItem.IsLicenseCheckedOut = true;
					}
				}
			}

			return code;
		}

		public int CheckoutConcurrentOnline(ICollection<string> passwordCollection, out string error)
		{
			error = string.Empty;
			var code = _licenseServerAgent.ConcurrentCheckOut(
				this.SiteId,
				this._siteGuid,
				passwordCollection,
				_checkInterval,
				this.UserId,
				out error);
			// Cleared whatever code the server returns.
			this._offlineLicenseActivated = false;
			return code;
		}

		/// <summary>
		/// <para>Creates an encoded activation code for a license</para>
		/// <para>Contains the site id and a product abbreviation</para>
		/// </summary>
		/// <param name="license">license for which to activation code will be generated</param>
		/// <returns></returns>
		public string CreateActivationCode(SbLicense license)
		{
			string maintenanceExpirationDate = LicenseUtils.ConvertToMMddyyyyFormat(license.MaintainenceExpirationDate);
			// Side effect: the in-memory maintenance date is replaced but is persisted only by a
			// later write of the "Other" record.
			this._maintainenceExpirationDate = license.MaintainenceExpirationDate;

			bool isConcurrent = license.IsConcurrent;
			bool validationRequired = license.ValidationRequired;
			SbProduct product = license.GetProduct();
			// ParseActivationCode reads these five fields back by index: date, site id,
			// abbreviation, concurrent flag, validation flag. For example, a concurrent license
			// without validation ends in ";1;0".
			string settingString = $"{maintenanceExpirationDate};{this._currentSiteId};{product.Abbreviation};{(isConcurrent ? 1 : 0)};{(validationRequired ? 1 : 0)}";

			string encKey = LicenseUtils.GetOtherEncodeKey();
			string encodedString = Rc4Encoder.Encrypt(settingString, encKey);

			return encodedString;
		}

		/// <summary>
		/// Returns a string of all installation passwords of concurrent seats this user has access to.
		/// </summary>
		/// <param name="checkedOutOnly">Indicates that checked out seats should be included in the list.
		/// <para>true - include locally checked out seats only</para>
		/// <para>false - may contains both local and not checked out seats</para>
		/// </param>
		/// <returns>comma separated list of installation passwords for the concurrent seats</returns>
		public string GetConcurrent(bool checkedOutOnly)
		{
			// Uninstalled seats are always excluded. With checkedOutOnly false, seats that are not
			// checked out are returned as well.
			var concurrentList = InstalledLicenseCollection.Where(license => !license.IsUnistalled && license.IsConcurrent && (!checkedOutOnly || license.IsLicenseCheckedOut));
			return string.Join(SbLicenseManager.Separator, concurrentList.ToList().Select(license => license.InstallationPassword));
		}

		/// <summary>
		/// Gets the current maintenance expiration for a license
		/// </summary>
		/// <param name="installationPasswords">encoded string of all passwords seperated by semicolon</param>
		/// <param name="productNumber">returns the product number</param>
		/// <param name="maintainenceExpirationDate">maintenance expiration date</param>
		/// <param name="uninstallDate">date the product was uninstalled from server. null if product is active</param>
		/// <returns>response code. 0 is failure, 1 is success</returns>
		public int GetMaintenanceExpiration(string installationPasswords, out int productNumber, out DateTime? maintainenceExpirationDate, out DateTime? uninstallDate)
		{
			try
			{
				// Set before the call so that the return inside the try yields these defaults when
				// the response code is not 1.
				maintainenceExpirationDate = null;
				uninstallDate = null;
				productNumber = 0;
				GetMaintainenceExpirationDateResponse lookupResponse;
				int responseCode = _licenseServerAgent.GetMaintainenceExpirationDate(this._currentSiteId, installationPasswords, out lookupResponse);
				if (responseCode == 1)
				{
					productNumber = SbProductManager.GetProduct(lookupResponse.ProductAbbreviation).ProductNumber;
					maintainenceExpirationDate = lookupResponse.MaintainenceExpirationDate;
					uninstallDate = lookupResponse.UnInstallDate;
				}
				return responseCode;
			}
			catch (Exception exception)
			{
				_logger.LogError(exception);
			}

			// Reached only after an exception; the result is 0 with every output reset.
			productNumber = 0;
			maintainenceExpirationDate = null;
			uninstallDate = null;
			return 0;
		}

		/// <summary>
		/// Determines what Product array to use based on use settings and overrides
		/// </summary>
		/// <returns></returns>
		public List<string> GetProductsToCheckOut()
		{
			// Example: defaults [A, B], selected [B, C] and installed {A, C} give [A, C].
			// Duplicates collapse keeping their first position, then products without an installed
			// license drop out.
			if (!IsCheckOutOverride)
			{
				List<string> defaultCheckoutProducts = new List<string>();
				if (!ExcludeDefaultCheckoutLicenses)
				{
					foreach (string defaultProduct in DefaultCheckOutProducts)
					{
						defaultCheckoutProducts.Add(defaultProduct);
					}
				}

				List<string> selectedCheckoutProducts = _installedLicenseCollection.Where(item => item.CheckoutSelectedLicensesNow).Select(item => item.Product.Abbreviation).ToList();
				defaultCheckoutProducts.AddRange(selectedCheckoutProducts);

				var allProducts = _installedLicenseCollection.Select(item => item.Product.Abbreviation);
				return defaultCheckoutProducts.Distinct().Where(item => allProducts.Contains(item)).ToList();
			}

			// The override list is returned as typed, with no de-duplication and no check against
			// installed licenses; a trailing ';' leaves an empty entry.
			return _checkOutOverrideProducts.Split(';').ToList();
		}

		/// <summary>
		/// Determines what Product array to use based on use settings and overrides
		/// </summary>
		/// <returns></returns>
		public List<string> GetProductsToCheckOutOffline()
		{
			// Same rule as GetProductsToCheckOut, but with the offline list and the offline
			// selection flag; no override applies here.
			var defaultCheckoutProducts = new List<string>();
			if (!ExcludeDefaultCheckoutLicenses)
			{
				foreach (var defaultProduct in DefaultOfflineCheckOutProducts)
				{
					defaultCheckoutProducts.Add(defaultProduct);
				}
			}

			var selectedCheckoutProducts = _installedLicenseCollection.Where(item => item.CheckoutSelectedLicensesForOfflineUse).Select(item => item.Product.Abbreviation).ToList();
			defaultCheckoutProducts.AddRange(selectedCheckoutProducts);

			var allProducts = _installedLicenseCollection.Select(item => item.Product.Abbreviation);
			return defaultCheckoutProducts.Distinct().Where(item => allProducts.Contains(item)).ToList();
		}

		/// <summary>
		/// Gets the product collection to Checkout at startup, returns empty string if there no licenses to Checkout.
		/// </summary>
		/// <returns></returns>
		public string GetProductsToCheckOutAtStartUpDescString()
		{
			List<string> productsToCheckOut = new List<string>();
			// Unlike GetProductsToCheckOut, this ignores ExcludeDefaultCheckoutLicenses and
			// licenses selected for check-out now.
			if (!IsCheckOutOverride)
			{
				List<string> defaultCheckoutProducts = this.DefaultCheckOutProducts;
				var allProducts = _installedLicenseCollection.Select(item => item.Product.Abbreviation);
				productsToCheckOut = defaultCheckoutProducts.Distinct().Where(item => allProducts.Contains(item)).ToList();
			}
			else
			{
				productsToCheckOut = _checkOutOverrideProducts.Split(';').ToList();
			}

			if (productsToCheckOut.Any())
			{
				var descriptions = new List<string>();
				foreach (var prod in productsToCheckOut)
				{
					descriptions.Add(SbProductManager.GetProduct(prod).Description);
				}

				// Descriptions are joined with ", "; for example, two products give "First,
				// Second".
				return string.Join(@", ", descriptions.ToArray());
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns the url of the user selected concurrent report page
		/// </summary>
		/// <returns></returns>
		public string GetStatusReportUrl()
		{
			try
			{
                // Every installed password is sent, uninstalled ones included.
                var currentPasswords = new Collection<string>(InstalledLicenseCollection.Select(item => item.InstallationPassword).ToList());
                return _licenseServerAgent.GetStatusReportUrl(currentPasswords, 0);
			}
            catch (Exception ecpt)
			{
				_logger.LogError(ecpt);
			}

			return string.Empty;
		}

		/// <summary>
		/// When a user changes their name on the options page, we will save the value to the license settings, and the concurrent pool if they have a concurrent license.
		/// </summary>
		/// <param name="userName"></param>
		public void UpdateUserName(string userName)
		{
			// With no licenses, nothing is sent to the server and the name is not saved.
			if (!InstalledLicenseCollection.Any())
			{
				return;
			}

			var success = true;
			foreach (var license in InstalledLicenseCollection)
			{
				if (_licenseServerAgent.UpdateUserName(license.SiteId, license.InstallationPassword, userName) != 1)
				{
					success = false;
					// Stops at the first failure. Licenses already updated on the server keep the
					// new name while the local settings keep the old one.
					break;
				}
			}

			// only update the user name in settings if server update completes for all licenses
			if (success)
			{
				SaveOtherLicenseDetails(
					_checkInterval,
					_maintainenceExpirationDate,
					userName,
					string.Join(SbLicenseManager.Separator, _defaultCheckOutProducts),
					_emulatedProductNumber,
					string.Join(SbLicenseManager.Separator, _defaultOfflineCheckOutProducts),
					_licensesForOfflineUseToDateString,
					_licensesForOfflineUseToTimeString);
			}
		}

		/// <summary>
		/// The has installed licenses.
		/// </summary>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		public bool HasInstalledLicenses()
		{
			List<string> licenseNames = _registryHelper.GetValueNames();
			// A license counts as installed when a registry value name equals a core product
			// abbreviation, compared case-sensitively.
			List<string> coreProducts = SbProductManager.Products.Where(item => item.ProductType == SbProductType.CoreLicense).Select(item => item.Abbreviation).ToList();
			foreach (var name in licenseNames)
			{
				foreach (var coreProduct in coreProducts)
				{
					if (String.Equals(name, coreProduct))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Determines if any concurrent seats are being used by checking the InstalledLicenseCollection
		/// </summary>
		/// <returns></returns>
		public bool IsAnyConcurrentLicenseUsed()
		{
			return InstalledLicenseCollection.Any(license => !license.IsUnistalled && license.IsConcurrent);
		}

		/// <summary>
		/// used to determine if any user selected concurrent license is being used.
		/// </summary>
		/// <returns>
		/// true if user selected one or more concurrent licenses.
		/// </returns>
		public bool IsAnyConcurrentLicenseUsedAndCheckedOut()
		{
			// While offline, concurrent seats are reported as not checked out, so the timer sends
			// no renewals and UninstallLicense skips the server check-in.
			if (this._offlineLicenseActivated)
			{
				return false;
			}

			return InstalledLicenseCollection.Any(license => !license.IsUnistalled && license.IsConcurrent && license.IsLicenseCheckedOut);
		}

		public List<string> GetCurrentProductsFromSettings()
		{
			return this._registryHelper.GetValueNames();
		}

		public List<string> GetActiveProducts()
		{
			// Returns the live list. LoadProducts clears and refills it in place, so a caller
			// holding it sees the changes.
			return this._enableProductCollection;
		}

		/// <summary>
		/// this method loads the license data from the registry settings.
		/// the settings are loaded in the order the settings were added to the registry.
		/// concurrent seats that were checked out before the reload are marked as checked out again.
		/// </summary>
		/// <param name="error">
		/// errors if any while loading.
		/// </param>
		/// <returns>
		/// returns true if load success.
		/// </returns>
		public bool LoadFromSettings(out string error)
		{
			error = string.Empty;
			List<string> licenseNames = _registryHelper.GetValueNames();
			// With no registry values, the current collection is left untouched.
			if (licenseNames.Count == 0)
			{
				return false;
			}
            
            // Checked-out flags live only on the in-memory objects. They are captured here because
            // the reload replaces every license with a new instance.
            List<string> staffConcurrentCheckedOut = new List<string>();
            foreach (SbLicense license in _installedLicenseCollection)
            {
                if (license.IsConcurrent && license.IsLicenseCheckedOut)
                {
                    staffConcurrentCheckedOut.Add(license.Product.Abbreviation);
                }
            }
			_installedLicenseCollection.Clear();
			// Only the last license loaded decides the result. A registry holding no product
			// values returns false even though the collection has been cleared.
			bool success = false;
            foreach (string licenseName in licenseNames)
			{
				string settingString = _registryHelper.ReadKey(licenseName);
				// Value names with no matching product are skipped.
				SbProduct product = SbProductManager.GetProduct(licenseName);
				if (product != null)
				{
					var license = new SbLicense(this._currentSiteId);

					try
					{
						success = license.LoadFromSettingString(product, settingString, out error);
					}
					catch (Exception exception)
					{
						this._logger.LogError(exception);
						success = false;
					}

					if (!success)
					{
						// The first failing license stops the load. The collection keeps only the
						// licenses read before it, and no checked-out flags are restored.
						return false;
					}

					_installedLicenseCollection.Add(license);
				}
			}

            if (_installedLicenseCollection.Any())
            {
                if (staffConcurrentCheckedOut.Any())
                {
                    foreach (string product in staffConcurrentCheckedOut)
                    {
                        // Flags are restored by abbreviation, so only products that were checked
                        // out before the reload get theirs back.
                        SbLicense license = _installedLicenseCollection.FirstOrDefault(lic => lic.Product.Abbreviation == product);
                        if (license != null)
                        {
                            license.IsLicenseCheckedOut = true;
                        }
                    }
                }
            }

			return success;
		}

		/// <summary>
		/// The load other license details.
		/// </summary>
		/// <param name="settingString">
		/// The setting string.
		/// </param>
		public void LoadOtherLicenseDetails(string settingString)
		{
			var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();
			var decodedSettings = Rc4Encoder.Decrypt(settingString, otherEncodeKey);
			// Indices 0 to 4 are read unconditionally, so a record with fewer than five fields
			// throws IndexOutOfRangeException.
			var settings = decodedSettings.Split(';');
			// Convert.ToInt32 throws on text that is not a whole number, so the interval must be
			// saved as an integer such as "180". _checkInterval is static, so this also changes
			// the value every instance sends to the server.
			_checkInterval = Convert.ToInt32(settings[0]);

			LicenseUtils.TryExtractDateFromMMddyyyyFormat(settings[1], out _maintainenceExpirationDate);

			_userId = settings[2];
			var defaultCheckoutLicensesString = settings[3];
			// An empty list field leaves the current list as it is. That is why the remove methods
			// clear the in-memory list themselves before saving.
			if (!string.IsNullOrEmpty(defaultCheckoutLicensesString))
			{
				var defaultCheckoutLicenses = defaultCheckoutLicensesString.Split(SbLicenseManager.Separator.ToCharArray()).ToList();
				this._defaultCheckOutProducts.Clear();
				foreach (var license in defaultCheckoutLicenses)
				{
					this._defaultCheckOutProducts.Add(license);
				}
			}

			// The offline fields are read only when the record has all eight fields.
			if (settings.Length > 7)
			{
				var defaultOfflineCheckOutLicensesString = settings[5];
				// As with the online list, an empty field keeps the current offline list and
				// deadline.
				if (!string.IsNullOrEmpty(defaultOfflineCheckOutLicensesString))
				{
					var defaultOfflineCheckOutLicenses = defaultOfflineCheckOutLicensesString.Split(SbLicenseManager.Separator.ToCharArray()).ToList();
					this._defaultOfflineCheckOutProducts.Clear();
					foreach (var license in defaultOfflineCheckOutLicenses)
					{
						this._defaultOfflineCheckOutProducts.Add(license);
					}

					var txtLicensesForOfflineUseToDateString = settings[6];
					var txtLicensesForOfflineUseToTimeString = settings[7];
					var validToConvert = true;
					var toTime = TimeSpan.Zero;
					var selectedFromTime = DateTime.MinValue;
					var toDate = DateTime.MinValue;

					if (string.IsNullOrWhiteSpace(txtLicensesForOfflineUseToDateString) || !DateTime.TryParse(txtLicensesForOfflineUseToDateString, out toDate))
					{
						validToConvert = false;
					}
					else if (string.IsNullOrWhiteSpace(txtLicensesForOfflineUseToTimeString) || !DateTime.TryParse(txtLicensesForOfflineUseToTimeString, out selectedFromTime))
					{
						validToConvert = false;
					}
					
					// If either value fails to parse, the previous deadline stays.
					if (validToConvert)
					{
						// Only the hours, minutes and seconds of the time string are used; its
						// date part is ignored. For example, a time of "14:30:45" adds 14 h 30 min
						// 45 s to the day from the date string.
						toTime = new TimeSpan(selectedFromTime.Hour, selectedFromTime.Minute, selectedFromTime.Second);
						this._defaultOfflineCheckOutDateTime = toDate.Date + toTime;
					}
				}
			}

			// Read last, so if it throws, the fields above have already been updated.
			_emulatedProductNumber = Convert.ToInt32(settings[4]);
		}

		/// <summary>
		/// loads enabled products based on the activated licenses
		/// </summary>
		public void LoadProducts()
		{
			// Only licenses with status Active enable a product, and each abbreviation is added
			// once.
			var activatedProducts = this.InstalledLicenseCollection.Where(lic => lic.Status == SBLicenseStatus.Active).ToList();
			_enableProductCollection.Clear();
			if (activatedProducts.Any())
			{
				foreach (SbLicense license in activatedProducts)
				{
					var abbreviation = license.GetProduct().Abbreviation;
					if (!_enableProductCollection.Contains(abbreviation))
					{
						_enableProductCollection.Add(abbreviation);
					}
				}
			}
		}

		public void LogError(Exception exception)
		{
			_logger.LogError(exception);
		}

		/// <summary>
		/// Field order mirrors CreateActivationCode. Too few fields make an index throw, and the
		/// catch reports the code as invalid.
		/// </summary>
		public bool ParseActivationCode(string activationCode, out SbLicense license, out string error)
		{
			error = string.Empty;
			license = null;
			try
			{
				var encodeKey = LicenseUtils.GetOtherEncodeKey();
				var settingString = Rc4Encoder.Decrypt(activationCode, encodeKey);
				var propertyCollection = settingString.Split(';');
				DateTime? maintenanceExpirationDate;

				if (LicenseUtils.TryExtractDateFromMMddyyyyFormat(propertyCollection[0], out maintenanceExpirationDate))
				{
					// ProductNumber is looked up before the checks below. If GetProduct returns
					// null for the abbreviation, the dereference throws and the catch reports the
					// code as invalid.
					license = new SbLicense(this._currentSiteId)
								{
									MaintainenceExpirationDate = maintenanceExpirationDate.Value,
									SiteId = propertyCollection[1],
									IsConcurrent = propertyCollection[3] == "1",
									ValidationRequired = propertyCollection[4] == "1",
									ProductNumber = SbProductManager.GetProduct(propertyCollection[2]).ProductNumber,
									
								};

					// On rejection the license out value is already set, so callers must test the
					// return value, not null. The validation flag is not checked here: anything
					// other than "1" reads as false.
					if (license.SiteId != this.SiteId || 
						(propertyCollection[3] != "1" && propertyCollection[3] != "0") || 
						SbProductManager.Products.All(item => item.Abbreviation != propertyCollection[2]))
					{
						error = "The activation code is INVALID.";
						return false;
					}

					return true;
				}

				error = "The activation code is INVALID.";
				this._logger.Log($"The date {propertyCollection[0]} was not in the expected format");
				return false;
			}
			catch (Exception ecpt)
			{
				error = "The activation code is INVALID.";
				_logger.LogError(ecpt);
				return false;
			}
		}

		/// <summary>
		/// this should be called every time a license is changed.
		/// </summary>
		public void RaiseLicenseContextChanged()
		{
			// Products are rebuilt first so that handlers read the new enabled list.
			this.LoadProducts();

			if (this.LicenseContextChanged != null)
			{
				this.LicenseContextChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// This method just removes all the default check out products.
		/// </summary>
		public void RemoveAllDefaultCheckoutProducts()
		{
			// The loader keeps a list when its field is empty, so the list has to be cleared here
			// rather than by the reload.
			this.DefaultCheckOutProducts.Clear();

			var defaultOfflineCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultOfflineCheckOutProducts);

			var settingString = $"{_checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(this._maintainenceExpirationDate)};{this._userId};{string.Empty};{this._emulatedProductNumber};{defaultOfflineCheckOutLicense};{this._licensesForOfflineUseToDateString};{this._licensesForOfflineUseToTimeString}";
			var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();

			var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
			this._registryHelper.Write("Other", encodedString);
			this.LoadOtherLicenseDetails(encodedString);
		}

		/// <summary>
		/// This method just removes all the default offline check out products.
		/// </summary>
		public void RemoveAllDefaultOfflineCheckoutProducts()
		{
			this.DefaultOfflineCheckOutProducts.Clear();

			var defaultcheckoutLicensesString = string.Join(SbLicenseManager.Separator, this._defaultCheckOutProducts);

			// Writes empty offline date and time fields. The in-memory strings and deadline keep
			// their values, but the offline check returns false because the list is empty.
			var settingString = $"{_checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(this._maintainenceExpirationDate)};{this._userId};{defaultcheckoutLicensesString};{this._emulatedProductNumber};{string.Empty};{string.Empty};{string.Empty}";
			var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();

			var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
			this._registryHelper.Write("Other", encodedString);
			this.LoadOtherLicenseDetails(encodedString);
		}

		/// <summary>
		/// The remove default check out license. removes the license from the default checkout licenses.
		/// </summary>
		/// <param name="defaultCheckOutLicense">
		/// The default check out license.
		/// </param>
		public void RemoveDefaultCheckOutLicense(string defaultCheckOutLicense)
		{
			if (this._defaultCheckOutProducts.Contains(defaultCheckOutLicense))
			{
				this._defaultCheckOutProducts.Remove(defaultCheckOutLicense);

				defaultCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultCheckOutProducts);
				var defaultOfflineCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultOfflineCheckOutProducts);

				var settingString = $"{_checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(this._maintainenceExpirationDate)};{this._userId};{defaultCheckOutLicense};{this._emulatedProductNumber};{defaultOfflineCheckOutLicense};{this._licensesForOfflineUseToDateString};{this._licensesForOfflineUseToTimeString}";
				var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();

				var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
				this._registryHelper.Write("Other", encodedString);
				this.LoadOtherLicenseDetails(encodedString);
			}
		}

		/// <summary>
		/// The remove default offline check out license.
		/// </summary>
		/// <param name="defaultCheckOutLicense">
		/// The default offline check out license.
		/// </param>
		public void RemoveDefaultOfflineCheckOutLicense(string defaultCheckOutLicense)
		{
			if (this._defaultOfflineCheckOutProducts.Contains(defaultCheckOutLicense))
			{
				this._defaultOfflineCheckOutProducts.Remove(defaultCheckOutLicense);

				// The parameter is reused to carry the joined online list.
				defaultCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultCheckOutProducts);
				var defaultOfflineCheckOutLicense = string.Join(SbLicenseManager.Separator, this._defaultOfflineCheckOutProducts);

				var settingString = $"{_checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(this._maintainenceExpirationDate)};{this._userId};{defaultCheckOutLicense};{this._emulatedProductNumber};{defaultOfflineCheckOutLicense};{this._licensesForOfflineUseToDateString};{this._licensesForOfflineUseToTimeString}";
				var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();

				var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
				this._registryHelper.Write("Other", encodedString);
				this.LoadOtherLicenseDetails(encodedString);
			}
		}

		/// <summary>
		/// this method saves the emulated product number to the local license settings.
		/// the product number is used to see which takeoff mode the user is supposed to be using
		/// ( online or offline or licenses for offline use).
		/// </summary>
		/// <param name="productNumber">
		/// The product number.
		/// </param>
		public void SaveEmulatedProduct(int productNumber)
		{
			// Set before the record is built, so the new number is the one written.
			this._emulatedProductNumber = productNumber;
			var defaultcheckoutLicensesString = string.Join(SbLicenseManager.Separator, this._defaultCheckOutProducts);
			var defaultOfflineCheckOutLicensesString = string.Join(SbLicenseManager.Separator, this._defaultOfflineCheckOutProducts);
			var settingString = $"{_checkInterval};{LicenseUtils.ConvertToMMddyyyyFormat(this._maintainenceExpirationDate)};{this._userId};{defaultcheckoutLicensesString};{this._emulatedProductNumber};{defaultOfflineCheckOutLicensesString};{this._licensesForOfflineUseToDateString};{this._licensesForOfflineUseToTimeString}";
			var otherEncodeKey = LicenseUtils.GetOtherEncodeKey();

			var encodedString = Rc4Encoder.Encrypt(settingString, otherEncodeKey);
			this._registryHelper.Write("Other", encodedString);
			this.LoadOtherLicenseDetails(encodedString);
		}

		/// <summary>
		/// this method saves the license setting string to the registry settings.
		/// </summary>
		public void SaveLicense(string userId, SbLicense license)
		{
			// The "Other" record is rewritten only when the user id is new or was empty.
			if (string.IsNullOrEmpty(this._userId) || !string.Equals(userId, this._userId))
			{
				this._userId = userId;
				this.SaveOtherLicenseDetails(
					_checkInterval, 
					_maintainenceExpirationDate, 
					this._userId, 
					string.Join(SbLicenseManager.Separator, this._defaultCheckOutProducts),
					this._emulatedProductNumber,
					string.Join(SbLicenseManager.Separator, this._defaultOfflineCheckOutProducts),
					this._licensesForOfflineUseToDateString,
					this._licensesForOfflineUseToTimeString);
			}

			SbProduct product = license.GetProduct();
			string settingString = license.SaveToSettingString();
			// Each product has one registry value named by its abbreviation, so saving overwrites
			// any earlier license for that product.
			_registryHelper.Write(product.Abbreviation, settingString);
			// Replaces the in-memory entry for the same product, keeping at most one license per
			// abbreviation.
			SbLicense indentifyExistingLicense = InstalledLicenseCollection.FirstOrDefault(item => item.GetProduct().Abbreviation == license.GetProduct().Abbreviation);
			if (indentifyExistingLicense != null)
			{
				InstalledLicenseCollection.Remove(indentifyExistingLicense);
			}

			InstalledLicenseCollection.Add(license);
		}

		/// <summary>
		/// this method uninstalls the license.
		/// </summary>
		/// <param name="license">
		/// The license.
		/// </param>
		public void UninstallLicense(SbLicense license)
		{
			// All concurrent seats are checked in, not only this license's.
			if (IsAnyConcurrentLicenseUsedAndCheckedOut())
			{
				CheckInAllConcurrent();
			}

			DateTime? unInstallDate;
			if (_licenseServerAgent.UnInstallLicense(license.SiteId, license.InstallationPassword, out unInstallDate) != 1)
			{
				// If the server does not return 1, the registry value stays. The in-memory
				// collection is not changed on either path.
				return;
			}

			_registryHelper.DeleteKey(license.GetProduct().Abbreviation);
		}

		/// <summary>
		/// Deletes the license from the settings and the installed license collection.
		/// </summary>
		/// <param name="license">
		/// The license.
		/// </param>
		public void DeleteLicense(SbLicense license)
		{
			// Removes the license locally only; no server call is made.
			this._registryHelper.DeleteKey(license.GetProduct().Abbreviation);
			this._installedLicenseCollection.Remove(license);
		}

		/// <summary>
		/// this method validates the license key with the server.
		/// </summary>
		/// <param name="license">
		/// The license.
		/// </param>
		/// <param name="uninstallDate">
		/// The uninstall date.
		/// </param>
		/// <param name="maintainenceExpirationDate">
		/// The maintainence expiration date.
		/// </param>
		/// <param name="error">
		/// The error.
		/// </param>
		/// <returns>
		/// The <see cref="int"/>.
		/// </returns>
		public int ValidateLicense(SbLicense license, out DateTime? uninstallDate, out DateTime maintainenceExpirationDate, out string error)
		{
			try
			{
				error = string.Empty;
				// The result when the server returns 0 is the current time. After an exception it
				// is DateTime.MaxValue instead.
				maintainenceExpirationDate = DateTime.Now;
				uninstallDate = null;
				GetMaintainenceExpirationDateResponse lookupResponse;
				int responseCode = _licenseServerAgent.GetMaintainenceExpirationDate(this._currentSiteId, license.InstallationPassword, out lookupResponse);
				// Any non-zero code copies the response, unlike GetMaintenanceExpiration, which
				// requires exactly 1.
				if (responseCode != 0)
				{
					maintainenceExpirationDate = lookupResponse.MaintainenceExpirationDate;
					uninstallDate = lookupResponse.UnInstallDate;
				}

				return responseCode;
			}
			catch (Exception ecpt)
			{
				error = ecpt.Message;
				_logger.LogError(ecpt);
			}

			uninstallDate = null;
			maintainenceExpirationDate = DateTime.MaxValue;
			return 0;
		}

		/// <summary>
		/// Gets the installed coreLicense.
		/// </summary>
		/// <returns></returns>
		public SbLicense GetInstalledCoreLicense()
		{
			// Returns the first core license when several are installed.
			return InstalledLicenseCollection?.FirstOrDefault(item => item.Product.ProductType == SbProductType.CoreLicense);
		}

        /// <summary>
        /// Gets the installed takeoff interface licenses.
        /// </summary>
        /// <returns></returns>
        public List<SbLicense> GetTakeoffInterfaceLicense()
        {
            return InstalledLicenseCollection?.Where(item => item.Product.ProductType == SbProductType.TkoInterfaceLicense).ToList();
        }

		#endregion
	}
}
