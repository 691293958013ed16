using System;
using System.Globalization;
using Sage.Configuration;
using DorriVia.Configuration;

namespace Sage.Preferences
{
    /// <summary>
    /// Provides among other things access to general application settings and preferences.
    /// </summary>
    public sealed class ApplicationGeneralPreferences : BasePreferences
    {
        #region ApplicationGeneralPreferences Implementation

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationGeneralPreferences"/> class.
        /// </summary>
        public ApplicationGeneralPreferences() : base(EstSettingsKey.AppGeneral)
		{
		}

        /// <summary>
        /// Gets an instance of the ApplicationGeneralSettings.
        /// </summary>
        /// <value></value>
        public static ApplicationGeneralPreferences Default
        {
            get
            {
                lock (SyncRoot)
                {
                    // The lock makes sure only one shared instance is ever built, even when first
                    // accessed from several threads.
                    return defaultSettings ?? (defaultSettings = new ApplicationGeneralPreferences());
                }
            }
        }


        /// <summary>
        /// Gets or sets the view command.
        /// Use in conjunction with the the UserGeneralSettings.ViewCommand.
        /// </summary>
        /// <value>The type of calculator to display.</value>
        public string CalculatorViewCommand
        {
            // Gives "layout=0" for the standard view and "layout=1" for the scientific one, using
            // the enum's number.
            get { return string.Format(CultureInfo.InvariantCulture, "layout={0}", (int)CalculatorView); }
            set
            {
                // Null or empty text leaves the stored view unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    // Only the last character matters. Text ending in "0" picks Standard and
                    // anything else picks Scientific, so "layout=10" also gives Standard.
                    CalculatorView = value.EndsWith("0", StringComparison.OrdinalIgnoreCase) ? CalculatorView.Standard : CalculatorView.Scientific;
                }
            }
        }


        /// <summary>
        /// Gets or sets the type of calculator to display.
        /// </summary>
        /// <value>The type of calculator to display.</value>
        public CalculatorView CalculatorView
        {
            // Defaults to 1 and stores it when no value exists yet.
            get { return (CalculatorView)GetIntSetting("SciCalc", "layout", 1); }
            set { SetIntSetting("SciCalc", "layout", (int)value); }
        }
        #endregion

        #region Numeric Formats

        /// <summary>
		/// Gets or sets the numeric formats.
		/// </summary>
        /// <value>The numeric formats.</value>
		public int GetNumericFormats(string keyName, int defaultValue)
		{
			return GetIntSetting(NumericFormatsDataPath, keyName, defaultValue);
		}

        /// <summary>
        /// Sets the numeric formats
        /// </summary>
        /// <param name="keyName">Key that will be used for storing the specified setting</param>
        /// <param name="value">The settings value</param>
        /// <returns></returns>
        public bool SetNumericFormats(string keyName, int value)
        {
            return SetIntSetting(NumericFormatsDataPath, keyName, value);
        }

        #endregion

        #region Member items
        private const string NumericFormatsDataPath = "Numeric Formats";
        private static readonly object SyncRoot = new Object();
        private static ApplicationGeneralPreferences defaultSettings;
        #endregion
    }
}
