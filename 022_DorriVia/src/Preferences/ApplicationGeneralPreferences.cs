namespace DorriVia.Preferences
{
    using Configuration;
    using System;
    using System.Globalization;

    #region ApplicationGeneralPreferences

    /// <summary>
    /// Defines Preferences ApplicationGeneralPreferences class.
    /// </summary>
    public sealed class ApplicationGeneralPreferences : BasePreferences
    {
        private const string NumericFormatsDataPath = "Numeric Formats";
        /// <summary>
        /// Guards the lazy creation of the shared Default instance.
        /// </summary>
        private static readonly object SyncRoot = new object();            // object locker for thread locking
        private static ApplicationGeneralPreferences defaultSettings;      // The default ApplicationGeneralPreferences to be exposed for client calls

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationGeneralPreferences"/> class.
        /// </summary>
        public ApplicationGeneralPreferences()
            : base(EstSettingsKey.AppGeneral)
        {
        }

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>
        /// Returns default application preferences.
        /// </value>
        public static ApplicationGeneralPreferences Default
        {
            get
            {
                lock (SyncRoot)
                {
                    // Created on first access and reused afterwards; the lock stops two threads
                    // from each building their own instance.
                    return defaultSettings ?? (defaultSettings = new ApplicationGeneralPreferences());
                }
            }
        }

        /// <summary>
        /// Gets or sets calculator view.
        /// </summary>
        /// <value>
        /// Sets the calculator view property.
        /// </value>
        public string CalculatorViewCommand
        {
            get
            {
                // Produces text such as "layout=1", where the number is the integer value of
                // CalculatorView.
                return string.Format(CultureInfo.InvariantCulture, "layout={0}", (int)this.CalculatorView);
            }

            set
            {
                // Null or empty input leaves the stored layout unchanged.
                if (string.IsNullOrEmpty(value) == false)
                {
                    // Only the last character matters: text ending in "0" selects Standard and
                    // anything else selects Scientific, so "layout=10" also gives Standard.
                    this.CalculatorView = value.EndsWith("0", StringComparison.OrdinalIgnoreCase)
                        ? CalculatorView.Standard
                        : CalculatorView.Scientific;
                }
            }
        }

        /// <summary>
        /// Gets or sets the calculator view.
        /// </summary>
        /// <value>
        /// The layout in which the calculator opens.
        /// </value>
        public CalculatorView CalculatorView
        {
            get
            {
                // Falls back to Scientific when the "SciCalc" section has no "layout" value; a
                // stored integer outside the enum is cast through without being checked.
                return (CalculatorView)this.GetIntSetting("SciCalc", "layout", (int)CalculatorView.Scientific);
            }

            set
            {
                this.SetIntSetting("SciCalc", "layout", (int)value);
            }
        }

        /// <summary>
        /// Gets an integer value indicating numeric formats.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>An int name to indicate numeric formats.</returns>
        public int GetNumericFormats(string keyName, int defaultValue)
        {
            // All numeric format keys are read from the single "Numeric Formats" section; keyName
            // selects the entry inside it.
            return this.GetIntSetting(ApplicationGeneralPreferences.NumericFormatsDataPath, keyName, defaultValue);
        }

        /// <summary>
        /// Sets the numeric formats.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="value">The value to be set for formats.</param>
        /// <returns>A boolean confirming the setting of formats value.</returns>
        public bool SetNumericFormats(string keyName, int value)
        {
            return this.SetIntSetting(ApplicationGeneralPreferences.NumericFormatsDataPath, keyName, value);
        }
    }

    #endregion
}
