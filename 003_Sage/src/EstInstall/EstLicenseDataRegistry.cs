using System;
using System.IO;
using System.Diagnostics;
using Sage.Configuration;

namespace Sage.EstInstall
{
    /// <summary>
    /// Utility methods for Estimating license information
    /// </summary>
    public class EstLicenseDataRegistry
    {
        #region Constants

        /// <summary>
        /// Name for the license value set
        /// </summary>
        internal static string LicenseKeyValueSetName { get { return "EstimatingLicense"; } }

        /// <summary>
        /// Common configuration registry folder location for estimating
        /// </summary>
        internal static string Location
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage\\Timberline Office\\9.5\\Estimating");
            }
        }

        /// <summary>
        /// Common configuration registry related node for Estimating.
        /// </summary>
        internal static string LicenseDataPath { get { return "Estimating\\LicenseData"; } }

        /// <summary>
        /// The path containing the Upgraded Estimating license data.
        /// </summary>
        internal static string UpgradedDataPath { get  { return "Estimating\\LicenseData\\Upgraded"; } }

        /// <summary>
        /// Registry key for the number of upgraded licenses available.
        /// </summary>
        internal static string NumUpgradedKeyName { get { return "NumUpgraded"; } }

        #endregion // Constants

        #region Methods

        /// <summary>
        /// Retrieve the estimating license information from the keyed value set.
        /// </summary>
        /// <returns>The Estimating license information in key-value pairs.</returns>
        internal static IKeyedValues BuildKeyValues()
        {
            // Instance is never used below; every store call is static.
            var registry = new DataRegistry();

            IKeyedValues keyValues = null;
            string location = Location;
            string name = LicenseKeyValueSetName;

            // Starts true so the finally block creates the set if the existence check or the open
            // throws before newOne is cleared.
            bool newOne = true;
            var scope = DataScope.LocalMachine;

            try
            {
                if (DataRegistry.ContainsKeyedValueSet(scope, location, name))
                {
                    keyValues = DataRegistry.OpenKeyedValueSet(scope, location, name);
                    newOne = false;
                }
            }
            finally
            {
                // Runs even when an exception is propagating; if the create also throws, its
                // exception replaces the original one.
                if (newOne)
                {
                    // A newly created set holds no values, so a later read of NumUpgraded finds
                    // nothing and reports failure.
                    keyValues = DataRegistry.CreateEncryptedKeyedValueSet(scope, location, name);
                }
            }

            return keyValues;
        }

        /// <summary>
        /// Gets the number of upgraded licenses available.
        /// </summary>
        /// <param name="isSuccessful">Returns true if found in registry, false otherwise.</param>
        /// <returns>Number of upgraded licenses.</returns>
        internal static unsafe int GetUpgradedTotal(bool* isSuccessful)
        {
            *isSuccessful = false;
            string tmp;
            int upgradeCount = 0;
            // BuildKeyValues may create the encrypted store as a side effect of this read.
            IKeyedValues keyValues = EstLicenseDataRegistry.BuildKeyValues();
            if (keyValues != null)
            {
                try
                {
                    tmp = keyValues.GetValue(EstLicenseDataRegistry.UpgradedDataPath, EstLicenseDataRegistry.NumUpgradedKeyName);
                    // A missing or empty value leaves the count at 0 and isSuccessful false.
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        // Text that is not a whole number in Int32 range throws here; the catch
                        // then returns 0 with isSuccessful still false.
                        upgradeCount = Convert.ToInt32(tmp);
                        *isSuccessful = true;
                    }
                }
                catch (Exception ex)
                {
                    // Failures only reach the debug output, so callers see them solely through
                    // isSuccessful.
                    Debug.WriteLine(ex.ToString());
                }
            }

            return upgradeCount;
        }

        #endregion // Methods
    }
}
