using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using Sage.Configuration;
using DorriVia.Configuration;
using DorriVia.Diagnostics;
using DorriVia.Preferences;
using Sage.Platform.EventLogging;

namespace Sage.Preferences
{
	/// <summary>
    /// Base settings component for handling application preferences.
	/// </summary>
    public class BasePreferences
	{
        #region Constructors

        /// <summary>
	    /// Initializes a new instance of the <see cref="BasePreferences"/> class.
	    /// </summary>
        /// <param name="settingsId">The settings id.</param>
        public BasePreferences(EstSettingsKey settingsId)
	    {
            // SettingsId must be set before Refresh, because the test and the open both use it.
            SettingsId = settingsId;
            
            // Now get/load/prepare the settings
            //
            Refresh();
	    }

        #endregion
    
		#region Public Properties
        /// <summary>
        /// Gets the description for the settings this class represents see <see cref="EstSettingsKey"/> for
        /// specific values.
        /// </summary>
        public string Name
        {
            get { return BasePreferencesHelper.GetNameFromDataRegistryKey(SettingsId); }
        }
    
	    /// <summary>
		/// Gets the scope of where settings are stored.
		/// </summary>
		public DataScope Scope
		{
            get { return BasePreferencesHelper.GetDataScope(SettingsId); }
		}

        /// <summary>
        /// Gets the id of the settings that are being stored.
        /// </summary>
        public EstSettingsKey SettingsId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the total number of key/value sets that are stored.
        /// </summary>
        public int Count
        {
            get
            {
                // Counts only the sets at the top level (empty data path).
                IKeyValueSet[] keys = KeyedValues == null ? null : KeyedValues.GetAllKeyValueSets(string.Empty);
                return keys == null ? 0 : keys.Length;
            }
        }

        /// <summary>
        /// Gets the keyed values.
        /// </summary>
        /// <value>The keyed values.</value>
        protected IKeyedValues KeyedValues
        {
            get;
            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the underlying data (or re-open the new instance's keyed value set.
        /// </summary>
        public void Refresh()
        {
            // The file check and possible reset happen once per instance. Later refreshes only
            // reopen the values.
            if(!hasTested)
            {
                if (!BasePreferencesHelper.Test(SettingsId))
                {
                    // Something is wrong with the settings.  Either a corrupt file 
                    // or bad structure or various other issues.  To prevent getting basically
                    // stuck we will reset/clear.
                    //
                    EventLogger.WriteErrorMessage(EstimatingEventSource.EstimatingSettings, DorriVia.Strings.PersistTestFailedMsg);
                    // A failed check wipes every setting for this key, so the program starts from
                    // defaults instead of failing on every start.
                    BasePreferencesHelper.Reset(SettingsId);
                }
                hasTested = true;
            }
            // Now get/load/prepare the settings
            //
            KeyedValues = BasePreferencesHelper.GetKeyedValues(SettingsId);
        }

        /// <summary>
        /// Gets all the named key names contained within a specific data path.
        /// </summary>
        /// <returns></returns>
        public string[] GetKeyNames(string dataPath)
        {
            if (KeyedValues == null)
                return null;

            string setName = BasePreferencesHelper.GetKeyValueSetName(SettingsId);

            // The data path must be converted against the set name before the lookup, as with
            // every other access below.
            DataRegistryBuilder.ConvertDataPath(setName, ref dataPath);

            IKeyValueSet[] keys = KeyedValues.GetAllKeyValueSets(dataPath);
            List<string> strings = new List<string>();
            if (keys != null)
            {
                foreach (IKeyValueSet key in keys)
                {
                    strings.Add(key.Key);
                }
            }

            return strings.ToArray();
        }

        /// <summary>
        /// Clears all the settings being represented by this instance.
        /// </summary>
        public void Clear()
        {
            // Only top-level keys are removed. Each removal takes the whole key under it.
            IKeyValueSet[] valueSets = KeyedValues == null ? null : KeyedValues.GetAllKeyValueSets(string.Empty);
            if (valueSets == null) 
                return;

            foreach (IKeyValueSet valueSet in valueSets)
            {
                KeyedValues.RemoveKey(string.Empty, valueSet.Key);
            }
        }

        /// <summary>
        /// Determines if the settings are contained within a specific data path.
        /// </summary>
        /// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <returns>True if it exists, false if it does not</returns>
        public bool Contains(string dataPath, string keyName)
        {
            if (KeyedValues == null) 
                return false;

            string setName = BasePreferencesHelper.GetKeyValueSetName(SettingsId);
            DataRegistryBuilder.ConvertDataPathAndKey(setName, ref dataPath, ref keyName);
            return KeyedValues.Contains(dataPath, keyName);
        }

        /// <summary>
        /// Removes a specific setting.
        /// </summary>
        /// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <returns></returns>
        public bool Remove(string dataPath, string keyName)
        {
            if (KeyedValues == null) 
                return false;

            string setName = BasePreferencesHelper.GetKeyValueSetName(SettingsId);

            DataRegistryBuilder.ConvertDataPathAndKey(setName, ref dataPath, ref keyName);
		    // Removing a key that does not exist is skipped, and false is returned.
		    if(KeyedValues.Contains(dataPath, keyName))
		    {
			    KeyedValues.RemoveKey(dataPath, keyName);
			    return true;
		    }
		    return false;
        }

		/// <summary>
		/// Gets the object setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public T GetObjectSetting<T>(string dataPath, string keyName)
		{
			string setting = GetStringSetting(dataPath, keyName);
			if (!string.IsNullOrEmpty(setting))
			{
				// Strings are converted back into T by PreferenceTypeConverter. Empty or missing
				// values give default(T).
				return (T)PreferenceTypeConverter.ConvertGenericObject(typeof(T), setting);
			}
			return default(T);
		}

		/// <summary>
		/// Sets the object setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public bool SetObjectSetting(string dataPath, string keyName, object value)
		{
			if (value != null)
			{
                // Any array is cast to byte[], so only byte arrays can be stored this way. They
                // are saved as Base64.
                if (value is Array)
                {
                    return SetStringSetting(dataPath, keyName, Convert.ToBase64String((byte[])value));
                }

                // Ensure a converter is found for the native type and store that.
                TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
                // Stores whatever text the type's TypeDescriptor converter produces. A null value
                // stores nothing and returns false.
                return SetStringSetting(dataPath, keyName, converter.ConvertToString(value));
            }
            return false;
        }

		/// <summary>
		/// Gets the string setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public string GetStringSetting(string dataPath, string keyName)
		{
            // A null or empty key name is rejected before anything else, even when the values
            // could not be opened.
            if (string.IsNullOrEmpty(keyName))
            {
                throw new ArgumentNullException("keyName");
            }

            if (KeyedValues == null)
                return string.Empty;

            string setName = BasePreferencesHelper.GetKeyValueSetName(SettingsId);
            DataRegistryBuilder.ConvertDataPathAndKey(setName, ref dataPath, ref keyName);
            string setting = string.Empty;
            try
            {
                //Try and get the setting from the users settings
                if (!Contains(dataPath, keyName))
                {
                    //Retrieve and return the default setting
                    KeyedValues.CreateKey(dataPath, keyName);
                    return string.Empty;
                }

                setting = KeyedValues.GetValue(dataPath, keyName);
            }
            catch (Exception e)
            {
                EventLogger.WriteException(
                    EstimatingEventSource.EstimatingSettings,
                    e);
                // Only catchable exceptions are swallowed, leaving an empty result. Others are
                // logged and thrown again.
                if (!ExceptionHelper.IsCatchableExceptionType(e))
                {
                    throw;
                }
            }
            return setting;
		}

		/// <summary>
		/// Gets the string setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
        public string GetStringSetting(string dataPath, string keyName, string defaultValue)
		{
			if (Contains(dataPath, keyName))
				return GetStringSetting(dataPath, keyName);

			// A missing key is written with the default, so the next read finds it.
			SetStringSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Sets the string setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The value.</param>
		public bool SetStringSetting(string dataPath, string keyName, string value)
		{
            if (string.IsNullOrEmpty(keyName))
            {
                throw new ArgumentNullException("keyName");
            }

			//Validate that we are working with a valid settings
            if (KeyedValues == null) 
                return false;

            string setName = BasePreferencesHelper.GetKeyValueSetName(SettingsId);
            DataRegistryBuilder.ConvertDataPathAndKey(setName, ref dataPath, ref keyName);
			try
			{
                //	Does the specified key currently exist
				if(!Contains(dataPath, keyName))
				{
					//It didn't exist, so create it now
					KeyedValues.CreateKey(dataPath, keyName);
				}

				KeyedValues.SetValue(dataPath, keyName, value);
				return true;
			}
            catch (Exception e)
			{				
				EventLogger.WriteException(
					EstimatingEventSource.EstimatingSettings,
					e);
				if (!ExceptionHelper.IsCatchableExceptionType(e))
				{
					throw;
				}
				// A catchable failure is logged and reported as false rather than thrown.
				return false;
			}
		}

		/// <summary>
		/// Gets the bool setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public bool GetBoolSetting(string dataPath, string keyName)
		{
			try
			{
				string sValue = GetStringSetting(dataPath, keyName);
				if (string.IsNullOrEmpty(sValue))
				{
					// Create default false setting.
                    SetStringSetting(dataPath, keyName, bool.FalseString);
					return false;
				}
			
				// Takes "True" or "1" in any case. The culture compare only matters for unusual
				// cultures.
				if (string.Compare(sValue, bool.TrueString, StringComparison.CurrentCultureIgnoreCase) == 0 || sValue == "1")
				{
					return true;
				}

                if (string.Compare(sValue, bool.FalseString, StringComparison.CurrentCultureIgnoreCase) == 0 || sValue == "0")
				{
					return false;
				}

                // Any other text goes to Convert.ToBoolean, and a FormatException there gives
                // false.
                return Convert.ToBoolean(sValue, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the bool setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
        public bool GetBoolSetting(string dataPath, string keyName, bool defaultValue)
		{
			if (Contains(dataPath, keyName))
				return GetBoolSetting(dataPath, keyName);

			SetBoolSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Sets the bool setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public bool SetBoolSetting(string dataPath, string keyName, bool value)
		{
			// Bool.ToString ignores the culture, so this always writes "True" or "False".
			return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// Gets the integer setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public int GetIntSetting(string dataPath, string keyName)
		{
			try
			{
                int returnSetting;
                // The stored text is read a second time for the conversion. Text that does not
                // parse gives 0, for example "12a" or "99999999999".
                if (int.TryParse(GetStringSetting(dataPath, keyName), out returnSetting))
                {
					return Convert.ToInt32(GetStringSetting(dataPath, keyName), CultureInfo.CurrentCulture);
				}
				return 0;
			}
			catch (FormatException)
			{
				return 0;
			}
			catch (OverflowException)
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets the integer setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
        public int GetIntSetting(string dataPath, string keyName, int defaultValue)
		{
			// A key that exists but is empty is treated as missing and overwritten with the
			// default.
			if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
				return GetIntSetting(dataPath, keyName);

			SetIntSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Sets the integer setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The value.</param>
		public bool SetIntSetting(string dataPath, string keyName, int value)
		{
			// Written in the current culture and read back the same way. Changing the culture
			// between write and read can change how numbers are parsed.
			return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// Gets the float setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public float GetFloatSetting(string dataPath, string keyName)
		{
			try
			{
                // An empty stored value throws FormatException here, and that gives 0.
                return Convert.ToSingle(GetStringSetting(dataPath, keyName), CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return 0;
			}
			catch (OverflowException)
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets the float setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
        public float GetFloatSetting(string dataPath, string keyName, float defaultValue)
		{
            if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
				return GetFloatSetting(dataPath, keyName);

			SetFloatSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Sets the float setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The value.</param>
		public bool SetFloatSetting(string dataPath, string keyName, float value)
		{
			// Uses the current culture, so "1,5" written under a comma-decimal culture is read
			// differently under a dot-decimal culture.
			return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// Gets the double setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public double GetDoubleSetting(string dataPath, string keyName)
		{
			try
			{
                return Convert.ToDouble(GetStringSetting(dataPath, keyName), CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return 0;
			}
			catch (OverflowException)
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets the double setting.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
        public double GetDoubleSetting(string dataPath, string keyName, double defaultValue)
		{
            if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
				return GetDoubleSetting(dataPath, keyName);

			SetDoubleSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Sets the double setting.
        /// Stores a double as a string.
		/// </summary>
        /// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="value">The value.</param>
		public bool SetDoubleSetting(string dataPath, string keyName, double value)
		{
            return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// Gets the color settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns>The <see cref="ColorSettings"/>, which is a parsed color "R,G,B" triple.</returns>
        public ColorSettings GetColorSettings(string dataPath, string keyName)
		{
			// Text that cannot be parsed gives a ColorSettings of 0,0,0 (black), not Empty
			// (white).
			return ColorSettings.Parse(GetStringSetting(dataPath, keyName));
		}

		/// <summary>
		/// Gets the color settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="defaultColor">Color of the default.</param>
		/// <returns>The setting found, otherwise the default value specified.</returns>
        public ColorSettings GetColorSettings(string dataPath, string keyName, Color defaultColor)
		{
            if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
				return ColorSettings.Parse(GetStringSetting(dataPath, keyName));

			// Create default color settings.
            ColorSettings colorSettings = new ColorSettings();
            // Only the RGB parts of the default are kept. Alpha and any color name are dropped.
            colorSettings.Red = Convert.ToInt32(defaultColor.R);
            colorSettings.Green = Convert.ToInt32(defaultColor.G);
            colorSettings.Blue = Convert.ToInt32(defaultColor.B);
			SetColorSettings(dataPath, keyName, colorSettings);

			return colorSettings;
		}

		/// <summary>
		/// Sets the color settings.
        /// Normalizes a color to be ColorSettings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The <see cref="ColorSettings"/> to persist.</param>
		public bool SetColorSettings(string dataPath, string keyName, ColorSettings value)
		{
            return SetStringSetting(dataPath, keyName, ColorSettings.Convert(value));
		}

		/// <summary>
		/// Gets the rectangle settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns>The rectangle setting found, otherwise the default rectangle specified.</returns>
        public RectangleSettings GetRectangleSettings(string dataPath, string keyName)
		{
			return RectangleSettings.Parse(GetStringSetting(dataPath, keyName));
		}

		/// <summary>
		/// Sets the rectangle settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The <see cref="RectangleSettings"/> to persist.</param>
		public bool SetRectangleSettings(string dataPath, string keyName,
            RectangleSettings value)
		{
            return SetStringSetting(dataPath, keyName, RectangleSettings.Convert(value));
		}

		/// <summary>
		/// Gets the rectangle settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="defaultRectangle">The default rectangle.</param>
		/// <returns>The setting found, otherwise the default value specified.</returns>
        public RectangleSettings GetRectangleSettings(string dataPath, string keyName, RectangleSettings defaultRectangle)
		{
            if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
				return RectangleSettings.Parse(GetStringSetting(dataPath, keyName));

			SetRectangleSettings(dataPath, keyName, defaultRectangle);
			return defaultRectangle;
		}

		/// <summary>
		/// Sets the window settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The value.</param>
		public bool SetWindowSettings(string dataPath, string keyName,
            WindowSettings value)
		{
            return SetStringSetting(dataPath, keyName, WindowSettings.Convert(value));
		}

		/// <summary>
		/// Gets the window settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public WindowSettings GetWindowSettings(string dataPath, string keyName)
		{
			WindowSettings settings = WindowSettings.Parse(GetStringSetting(dataPath, keyName));
			// Broken bounds are reset in memory only. Unlike the placement read, the fix is not
			// saved.
			CheckWindowValues(ref settings);
			return settings;
		}

		/// <summary>
        /// Gets the window placement settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public WindowPlacementSettings GetWindowPlacementSettings(string dataPath, string keyName)
		{
			WindowPlacementSettings window = WindowPlacementSettings.Parse(GetStringSetting(dataPath, keyName));
			// A broken placement is replaced with the default and written back, so the fix lasts.
			if (!CheckWindowValues(ref window))
			{
				SetWindowPlacementSettings(dataPath, keyName, window);
			}
			return window;
		}

		/// <summary>
        /// Sets the window placement settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="value">The value.</param>
		public bool SetWindowPlacementSettings(string dataPath, string keyName,
            WindowPlacementSettings value)
		{
            return SetStringSetting(dataPath, keyName, WindowPlacementSettings.Convert(value));
		}

		/// <summary>
		/// Gets the text settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public TextSettings GetTextSettings(string dataPath, string keyName)
        {
	        return TextSettings.Parse(GetStringSetting(dataPath, keyName));
        }

        /// <summary>
        /// Sets the text settings.
        /// </summary>
        /// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="value">The value.</param>
	    public bool SetTextSettings(string dataPath, string keyName, TextSettings value)
		{
            return SetStringSetting(dataPath, keyName, TextSettings.Convert(value));
	    }

        /// <summary>
        /// Sets the text settings.
        /// </summary>
        /// <param name="dataPath">The data path.</param>
        /// <param name="backColorKeyName">The keyName for back color settings.</param>
        /// <param name="foreColorKeyName">The keyName for fore color settings.</param>
        /// <param name="fontKeyName">The keyName for font settings.</param>
        /// <param name="value">The value.</param>
        public bool SetTextSettings(string dataPath, string backColorKeyName, string foreColorKeyName, string fontKeyName, TextSettings value)
        {
	        bool retValue = true;

            // Set the BackColor and ForeColor based on the option flags.
            //
            if (value.Ignore == TextIgnoreOptions.None || (value.Ignore & TextIgnoreOptions.Back) != TextIgnoreOptions.Back)
	        {
                retValue = SetStringSetting(dataPath, backColorKeyName, value.BackgroundColorName);
	        }

	        if (value.Ignore == TextIgnoreOptions.None || (value.Ignore & TextIgnoreOptions.Fore) != TextIgnoreOptions.Fore)
	        {
                retValue = SetStringSetting(dataPath, foreColorKeyName, value.ForegroundColorName);
	        }

	        if (value.Ignore == TextIgnoreOptions.None || (value.Ignore & TextIgnoreOptions.Font) != TextIgnoreOptions.Font)
	        {
	            retValue = SetStringSetting(dataPath, fontKeyName, value.FontName);
	        }
            // Reports only the last write done, so an earlier failed write can be hidden by a
            // later success.
            return retValue;
        }

		/// <summary>
		/// Gets the font settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <returns></returns>
        public FontSettings GetFontSettings(string dataPath, string keyName)
		{
			return FontSettings.Parse(GetStringSetting(dataPath, keyName));
		}

		/// <summary>
		/// Sets the font settings.
		/// </summary>
		/// <param name="dataPath">The data path.</param>
        /// <param name="keyName">Name of the key.</param>
		/// <param name="value">The value.</param>
		public bool SetFontSettings(string dataPath, string keyName, FontSettings value)
		{
			return SetStringSetting(dataPath, keyName, FontSettings.Convert(value));
		}

		/// <summary>
		/// Gets the do not ask value.
		/// </summary>
		/// <param name="dlgName">The dialog name.</param>
		/// <returns></returns>
        public virtual int GetDoNotAsk(string dlgName)
		{
			return GetDoNotAsk(dlgName, 0);
		}

		/// <summary>
		/// Gets the do not ask value.
		/// </summary>
		/// <param name="dlgName">The dialog name.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
        public virtual int GetDoNotAsk(string dlgName, int defaultValue)
	    {
		    // The key is "Dont Ask " followed by the dialog name, for example "Dont Ask Save".
		    string keyName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", DontAskPrefix, dlgName);
		    return GetIntSetting(BasePreferencesHelper.SettingsDataPath, keyName, defaultValue);
		}

        /// <summary>
        /// Sets the do not ask value.
        /// </summary>
        /// <param name="dlgName">The dialog name.</param>
        /// <param name="value">The value.</param>
        public virtual void SetDoNotAsk(string dlgName, int value)
        {
            string keyName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", DontAskPrefix, dlgName);
            SetIntSetting(BasePreferencesHelper.SettingsDataPath, keyName, value);
        }

        /// <summary>
        /// Clears all the do not ask dialog settings.
        /// </summary>
        public bool ClearAllDoNotAsk()
        {
            string[] keys = GetKeyNames(BasePreferencesHelper.SettingsDataPath);
            if (keys == null) return false;

            // The prefix is compared lowercased with its spaces removed. The stored key names are
            // expected to have their spaces stripped by the data path conversion.
            string doNotAskPrefix = StringHelper.Replace(DontAskPrefix.ToLower(CultureInfo.CurrentCulture), " ", string.Empty);
            foreach (string keyName in keys)
            {
                if (keyName.ToLower(CultureInfo.CurrentCulture).StartsWith(doNotAskPrefix, StringComparison.CurrentCulture))
                {
                   // The key name comes straight from the stored list, so Remove converts it again
                   // before the lookup.
                   Remove(BasePreferencesHelper.SettingsDataPath, keyName);
                }
            }
            // Lets subclasses clear their own "don't ask" state after the stored keys are gone.
            DoClearAllDoNotAsk();
            return true;
        }

        /// <summary>
        /// Applies the default values.
        /// </summary>
        public virtual void ApplyDefaultValues()
        {
            
        }

        /// <summary>
        /// Returns the SettingType name.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return SettingsId.ToString();
        }
        #endregion
    
        #region Protected Methods

        protected virtual void DoClearAllDoNotAsk()
        {

        }

        #endregion
    
	    #region Private Methods

        private static bool CheckWindowValues(ref WindowSettings window)
        {
            // A window with zero or negative width or height is replaced by a normal window at 0,0
            // with the default size.
            if (window.Left >= window.Right
                || window.Top >= window.Bottom)
            {
                window.Left = 0;
                window.Top = 0;
                window.Right = WindowSettings.DefaultWidth;
                window.Bottom = WindowSettings.DefaultHeight;
                window.ShowStyle = WindowShowStyle.ShowNormal;
                return false;
            }

            return true;
        }

        private static bool CheckWindowValues(ref WindowPlacementSettings windowPlacement)
        {
            // A zero or negative-sized normal position is replaced by the default rectangle and a
            // normal show state.
            if (windowPlacement.NormalPosition.Left >= windowPlacement.NormalPosition.Right
                || windowPlacement.NormalPosition.Top >= windowPlacement.NormalPosition.Bottom)
            {
                windowPlacement.NormalPosition = RectangleSettings.DefaultWindowRectangle;
                windowPlacement.ShowCommand = WindowShowStyle.ShowNormal;
                return false;
            }

            return true;
        }

        #endregion

        #region Member items
        private const string DontAskPrefix = "Dont Ask ";
        private bool hasTested;
        #endregion
    }

	#region Supporting Data Types
	/// <summary>
	/// Contains the RGB values of a color.
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct ColorSettings
	{
		/// <summary>
		/// Greedy groups take any text, so "1,2,3,4" matches with Red="1,2". The conversion then
		/// fails and the parts read so far are kept.
		/// </summary>
		private const string regexPattern = "(?<Red>.+),(?<Green>.+),(?<Blue>.+)";

		/// <summary>
		/// Gets the <see cref="ColorSettings"/> emtpy value.
		/// </summary>
		/// <value>The <see cref="ColorSettings"/>.</value>
		public static ColorSettings Empty
		{
			get
			{
				ColorSettings empty = new ColorSettings();
                empty.Red = Color.White.R;
                empty.Green = Color.White.G;
                empty.Blue = Color.White.B;
                return empty;
			}
		}

        /// <summary>
        /// Gets or sets the red.
        /// </summary>
        public int Red { get; set; }

		/// <summary>
        /// Gets or sets the green.
		/// </summary>
        public int Green { get; set; }

        /// <summary>
        /// Gets or sets the blue.
        /// </summary>
        public int Blue { get; set; }

	    /// <summary>
		/// Returns a value indicating whether this setting match the Empty.
	    /// </summary>
		public bool IsDefault
		{
			// "Empty" here means white (255,255,255), not 0,0,0.
			get { return Equals(Empty); }
		}

        public static bool operator==(ColorSettings setting1, ColorSettings setting2)
        {
            return setting1.Equals(setting2);
        }

        public static bool operator !=(ColorSettings setting1, ColorSettings setting2)
        {
            return !setting1.Equals(setting2);
        }

        public bool Equals(ColorSettings other)
        {
            return Red == other.Red && Green == other.Green && Blue == other.Blue;
        }

        public override bool Equals(Object obj)
        {
            if (obj is ColorSettings)
            {
                ColorSettings settingsObject = (ColorSettings)obj;
                return Equals(settingsObject);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // XOR gives the same hash for any order of the same parts, for example 1,2,3 and
            // 3,2,1. Equality still tells them apart.
            return Red ^ Green ^ Blue;
        }

		/// <summary>
		/// Returns the string representation of this object.
		/// </summary>
		/// <returns>A string representation of this object.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Red={0},Green={1},Blue={2}", Red, Green, Blue);
		}

		internal static String Convert(ColorSettings value)
		{
            // Written as plain "R,G,B" with no names, for example "255,0,0". ToString gives a
            // labelled form that Parse does not read.
            return String.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", value.Red, value.Green, value.Blue);
		}

		internal static ColorSettings Parse(string value)
		{
			ColorSettings retValue = new ColorSettings();
			if (!string.IsNullOrEmpty(value))
			{
				Match match = Regex.Match(value, regexPattern);
				if (match.Success)
				{
					try
					{
						// On a format or overflow error, the parts read before it are kept and the
						// later ones stay 0.
						retValue.Red = System.Convert.ToInt32(match.Groups["Red"].Value, CultureInfo.InvariantCulture);
						retValue.Green = System.Convert.ToInt32(match.Groups["Green"].Value, CultureInfo.InvariantCulture);
						retValue.Blue = System.Convert.ToInt32(match.Groups["Blue"].Value, CultureInfo.InvariantCulture);
					}
					catch (FormatException)
					{
					}
                    catch (OverflowException)
                    {
                    }
                }
			}

			return retValue;
		}
    }
	#endregion
}
