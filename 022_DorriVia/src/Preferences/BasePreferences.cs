using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using Sage.Configuration;
using Sage.Preferences;
using DorriVia.Configuration;
using DorriVia.Diagnostics;
using Sage;

namespace DorriVia.Preferences
{
	public class BasePreferences
	{
		#region Constructors

		/// <summary>
		/// Constructs a new set of preferences.
		/// </summary>
		/// <param name="settingsId">The settingsID to associate</param>
		public BasePreferences(EstSettingsKey settingsId)
		{
			// SettingsId must be assigned before Refresh, which uses it to test the store and
			// fetch its keyed values.
			SettingsId = settingsId;
			Refresh();
		}
		#endregion

		#region Properties

		/// <summary>
		/// The name of the preferences container (ie; User).
		/// </summary>
		public string Name
		{
			get
			{
				return BasePreferencesHelper.GetNameFromDataRegistryKey(SettingsId);
			}
		}

		/// <summary>
		/// The <see cref="Sage.Configuration.DataScope"/> the preferences are associated too.
		/// </summary>
		public DataScope Scope
		{
			get { return BasePreferencesHelper.GetDataScope(SettingsId); }
		}

		/// <summary>
		/// The settingsID for this preference
		/// </summary>
		public EstSettingsKey SettingsId { get; }
		#endregion

		#region Fields

		const string DontAskPrefix = "Dont Ask ";
		bool hasTested;
		#endregion

		public int Count
		{
			get
			{
				// Counts only the sets returned for the empty path. It is 0 when the store is
				// unavailable.
				IKeyValueSet[] keyValueSets = KeyedValues?.GetAllKeyValueSets(string.Empty);
				return keyValueSets?.Length ?? 0;
			}
		}

		#region KeyedValueProperties

		protected IKeyedValues KeyedValues { get; private set; }

		public void Refresh()
		{
			// hasTested is an instance field, so each BasePreferences object runs the store test,
			// and any reset, once. Later calls only fetch KeyedValues again.
			if (!hasTested)
			{
				// do this once per execution (if it fails the 1st time then 
				// it should also fail on future attempts)
				if (!BasePreferencesHelper.Test(SettingsId))
				{
					EstimatingEventLogger.WriteErrorMessage(EstimatingEventSource.EstimatingSettings,
							Strings.PersistTestFailedMsg);
					BasePreferencesHelper.Reset(SettingsId);
				}

				hasTested = true;
			}

			// KeyedValues can be null. Every public member checks for that and returns null,
			// false, 0 or empty instead of throwing.
			KeyedValues = BasePreferencesHelper.GetKeyedValues(SettingsId);
		}
		#endregion

		#region KeyedSets

		public string[] GetKeyNames(string dataPath)
		{
			// Null means the store is unavailable. An empty array means the path has no sets.
			if (KeyedValues == null)
			{
				return null;
			}

			DataRegistryBuilder.ConvertDataPath(BasePreferencesHelper.GetKeyValueSetName(SettingsId), ref dataPath);
			IKeyValueSet[] keyValueSets = KeyedValues.GetAllKeyValueSets(dataPath);

			List<string> keyNames = new List<string>();
			if (keyValueSets != null)
			{
				foreach (var set in keyValueSets)
				{
					keyNames.Add(set.Key);
				}
			}

			return keyNames.ToArray();
		}

		public void Clear()
		{
			// Only the sets returned for the empty path are removed.
			IKeyValueSet[] keyValueSets = KeyedValues?.GetAllKeyValueSets(string.Empty);

			if (keyValueSets == null)
			{
				return;
			}

			foreach (var set in keyValueSets)
			{
				KeyedValues.RemoveKey(string.Empty, set.Key);
			}
		}

		public bool Contains(string dataPath, string keyName)
		{
			if (KeyedValues == null)
			{
				return false;
			}

			DataRegistryBuilder.ConvertDataPathAndKey(BasePreferencesHelper.GetKeyValueSetName(SettingsId), ref dataPath, ref keyName);
			return KeyedValues.Contains(dataPath, keyName);
		}

		public bool Remove(string dataPath, string keyName)
		{
			if (KeyedValues == null)
			{
				return false;
			}

			// remove the given value
			DataRegistryBuilder.ConvertDataPathAndKey(BasePreferencesHelper.GetKeyValueSetName(SettingsId), ref dataPath, ref keyName);
			// Returns true only when the key existed and was removed.
			if (KeyedValues.Contains(dataPath, keyName))
			{
				KeyedValues.RemoveKey(dataPath, keyName);
				return true;
			}
			return false;
		}
		#endregion

		#region object setting

		public T GetObjectSetting<T>(string dataPath, string keyName)
		{
			string value = GetStringSetting(dataPath, keyName);

			// An empty value returns default(T). The read still creates the key if it was missing.
			if (!string.IsNullOrEmpty(value))
				return (T)PreferenceTypeConverter.ConvertGenericObject(typeof(T), value);
			else
				return default(T);
		}

		public bool SetObjectSetting(string dataPath, string keyName, object value)
		{
			bool success = false;

			if (value != null)
			{
				// Any array is cast to byte[], so only byte arrays can be stored. Other array
				// types fail the cast. A null value saves nothing and returns false.
				if (value is Array)
					success = SetStringSetting(dataPath, keyName, Convert.ToBase64String((byte[])value));
				else
				{
					// Values other than arrays are stored as the text from their type's
					// TypeConverter.
					TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
					success = SetStringSetting(dataPath, keyName, converter.ConvertToString(value));
				}
			}

			return success;
		}
		#endregion

		#region String Setting

		/// <summary>
		/// Retrieves a String preference.
		/// </summary>
		/// <param name="dataPath">The name of the dataPath to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public string GetStringSetting(string dataPath, string keyName)
		{
			// A null or empty keyName throws before the store is checked, so this holds even when
			// KeyedValues is null.
			if (string.IsNullOrEmpty(keyName))
			{
				throw new ArgumentNullException("keyName");
			}

			if (KeyedValues == null)
			{
				return string.Empty;
			}

			DataRegistryBuilder.ConvertDataPathAndKey(BasePreferencesHelper.GetKeyValueSetName(SettingsId), ref dataPath, ref keyName);
			try
			{
				// Reading a missing key creates it with no value and returns empty. After that,
				// Contains reports true for an empty value, which is why the typed overloads with
				// defaults also check for an empty string.
				if (!Contains(dataPath, keyName))
				{
					// we need to set a default value for this key
					KeyedValues.CreateKey(dataPath, keyName);
					return string.Empty;
				}
				else
				{
					return KeyedValues.GetValue(dataPath, keyName);
				}
			}
			catch (Exception e)
			{
				EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingSettings, e);
				// Exceptions that ExceptionHelper does not treat as catchable are logged and then
				// rethrown. All others are logged and reported as an empty string.
				if (ExceptionHelper.IsCatchableExceptionType(e) == false)
				{
					throw;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Retrieves a String preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="defaultValue">The default value for the preference incase the value is not found.</param>
		/// <returns>The value of the preference.</returns>
		public string GetStringSetting(string dataPath, string keyName, string defaultValue)
		{
			// Only a missing key takes the default, which is then saved. A key that exists but is
			// empty returns empty, not defaultValue.
			if (Contains(dataPath, keyName))
			{
				return GetStringSetting(dataPath, keyName);
			}

			// if the setting does not exit, then we need to create it
			SetStringSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Saves a String preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetStringSetting(string dataPath, string keyName, string value)
		{
			// A null or empty keyName throws even when the store is unavailable.
			if (string.IsNullOrEmpty(keyName))
			{
				throw new ArgumentNullException("keyName");
			}

			if (KeyedValues == null)
			{
				return false;
			}

			DataRegistryBuilder.ConvertDataPathAndKey(BasePreferencesHelper.GetKeyValueSetName(SettingsId), ref dataPath, ref keyName);
			try
			{
				// A key that does not exist is created before the write.
				if (!Contains(dataPath, keyName))
				{
					KeyedValues.CreateKey(dataPath, keyName);
				}

				KeyedValues.SetValue(dataPath, keyName, value);
				return true;
			}
			catch (Exception e)
			{
				EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingSettings, e);
				// Exceptions that are not catchable are logged and rethrown. The rest are logged
				// and make the method return false.
				if (ExceptionHelper.IsCatchableExceptionType(e) == false)
				{
					throw;
				}

				return false;
			}
		}
		#endregion

		#region Bool Setting

		/// <summary>
		/// Retrieves a Boolean preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public bool GetBoolSetting(string dataPath, string keyName)
		{
			try
			{
				string value = GetStringSetting(dataPath, keyName);
				// An empty value is stored as "False", so the next read finds a value.
				if (string.IsNullOrEmpty(value))
				{
					// we need to set a default value for this key
					SetStringSetting(dataPath, keyName, false.ToString());
					return false;
				}

				// "True" and "False" match in any case, and "1" and "0" are also accepted. Any
				// other text goes to Convert.ToBoolean, and a FormatException from it gives false.
				if (string.Compare(value, bool.TrueString, StringComparison.CurrentCultureIgnoreCase) == 0 || value == "1")
				{
					return true;
				}

				if (string.Compare(value, bool.FalseString, StringComparison.CurrentCultureIgnoreCase) == 0 || value == "0")
				{
					return false;
				}

				return Convert.ToBoolean(value, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
			}

			return false;
		}

		/// <summary>
		/// Retrieves a Boolean preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="defaultValue">The default value for the preference incase the value is not found.</param>
		/// <returns>The value of the preference.</returns>
		public bool GetBoolSetting(string dataPath, string keyName, bool defaultValue)
		{
			// Only a missing key takes the default. An existing key with an empty value goes to
			// the one-argument overload, which returns false and stores "False".
			if (Contains(dataPath, keyName))
			{
				return GetBoolSetting(dataPath, keyName);
			}

			// if the setting does not exit, then we need to create it
			SetBoolSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Saves a Boolean preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetBoolSetting(string dataPath, string keyName, bool value)
		{
			// bool.ToString writes "True" or "False" whatever culture is passed, and the reader
			// accepts both.
			return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}
		#endregion

		#region Byte Setting

		/// <summary>
		/// Retrieves a byte array preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public byte[] GetBinarySetting(string dataPath, string keyName)
		{
			string value = GetStringSetting(dataPath, keyName);
			// An empty value gives null rather than an empty array. SetBinarySetting stores null
			// as an empty string, so null round-trips to null.
			return string.IsNullOrEmpty(value) ? null : Convert.FromBase64String(value);
		}

		/// <summary>
		/// Saves a byte array preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetBinarySetting(string dataPath, string keyName, byte[] value)
		{
			string encodedString = string.Empty;
			if (value != null)
			{
				encodedString = Convert.ToBase64String(value);
			}

			return SetStringSetting(dataPath, keyName, encodedString);
		}
		#endregion

		#region Int Setting

		/// <summary>
		/// Retrieves an Integer preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public int GetIntSetting(string dataPath, string keyName)
		{
			try
			{
				// When the text does not parse, for example empty, "abc" or a value past
				// int.MaxValue, the out variable stays 0 and 0 is returned.
				if (int.TryParse(GetStringSetting(dataPath, keyName), out var value))
				{
					value = Convert.ToInt32(GetStringSetting(dataPath, keyName), CultureInfo.CurrentCulture);
				}

				return value;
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
		/// Retrieves an Integer preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="defaultValue">The default value for the preference incase the value is not found</param>
		/// <returns>The value of the preference.</returns>
		public int GetIntSetting(string dataPath, string keyName, int defaultValue)
		{
			// A missing key and a key with an empty value are both treated as absent. The default
			// is saved so the next read finds it.
			if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
			{
				return GetIntSetting(dataPath, keyName);
			}

			// if the setting does not exit, then we need to create it
			SetIntSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Saves an Integer preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetIntSetting(string dataPath, string keyName, int value)
		{
			return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}
		#endregion

		#region Float settings

		/// <summary>
		/// Retrieves an Float preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public float GetFloatSetting(string dataPath, string keyName)
		{
			try
			{
				// An empty or non-numeric value throws FormatException here and gives 0.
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
		/// Retrieves an float preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="defaultValue">The default value for the preference incase the value is not found</param>
		/// <returns>The value of the preference.</returns>
		public float GetFloatSetting(string dataPath, string keyName, float defaultValue)
		{
			if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
			{
				return GetFloatSetting(dataPath, keyName);
			}

			// if the setting does not exit, then we need to create it
			SetFloatSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Saves a Float preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetFloatSetting(string dataPath, string keyName, float value)
		{
			// Written with the current culture, and GetFloatSetting reads it back with the current
			// culture.
			return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}
		#endregion

		#region Double Setting

		/// <summary>
		/// Retrieves an Double preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public double GetDoubleSetting(string dataPath, string keyName)
		{
			try
			{
				// An empty or non-numeric value throws FormatException here and gives 0. A value
				// out of double's range gives 0 through OverflowException.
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
		/// Retrieves an Double preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="defaultValue">The default value for the preference incase the value is not found</param>
		/// <returns>The value of the preference.</returns>
		public double GetDoubleSetting(string dataPath, string keyName, double defaultValue)
		{
			if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
			{
				return GetDoubleSetting(dataPath, keyName);
			}

			// if the setting does not exit, then we need to create it
			SetDoubleSetting(dataPath, keyName, defaultValue);
			return defaultValue;
		}

		/// <summary>
		/// Saves a Double preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetDoubleSetting(string dataPath, string keyName, double value)
		{
			// Written with the current culture, and GetDoubleSetting reads it back with the
			// current culture.
			return SetStringSetting(dataPath, keyName, value.ToString(CultureInfo.CurrentCulture));
		}
		#endregion

		#region Color Setting

		/// <summary>
		/// Retrieves a Color preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public ColorSettings GetColorSettings(string dataPath, string keyName)
		{
			return ColorSettings.Parse(GetStringSetting(dataPath, keyName));
		}

		/// <summary>
		/// Retrieves a Color preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="defaultColor">The default value for the preference incase the value is not found.</param>
		/// <returns>The value of the preference.</returns>
		public ColorSettings GetColorSettings(string dataPath, string keyName, Color defaultColor)
		{
			// Missing or empty means absent. Otherwise the stored "R,G,B" text is parsed.
			if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
			{
				return ColorSettings.Parse(GetStringSetting(dataPath, keyName));
			}

			// if the setting does not exit, then we need to create it
			ColorSettings defaultColorSetting =
					new ColorSettings
					{
						Red = Convert.ToInt32(defaultColor.R),
						Green = Convert.ToInt32(defaultColor.G),
						Blue = Convert.ToInt32(defaultColor.B)
					};
			// Only red, green and blue are kept. The alpha of defaultColor is dropped, and the
			// returned setting matches what was saved.
			SetColorSettings(dataPath, keyName, defaultColorSetting);
			return defaultColorSetting;
		}

		/// <summary>
		/// Saves a Color preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetColorSettings(string dataPath, string keyName, ColorSettings value)
		{
			return SetStringSetting(dataPath, keyName, ColorSettings.Convert(value));
		}
		#endregion

		#region Rectangle Setting

		/// <summary>
		/// Retrieves a Rectangle preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public RectangleSettings GetRectangleSettings(string dataPath, string keyName)
		{
			return RectangleSettings.Parse(GetStringSetting(dataPath, keyName));
		}

		/// <summary>
		/// Saves a Rectangle preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetRectangleSettings(string dataPath, string keyName, RectangleSettings value)
		{
			return SetStringSetting(dataPath, keyName, RectangleSettings.Convert(value));
		}

		/// <summary>
		/// Retrieves a Rectangle preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="defaultRectangle">The default value for the preference incase the value is not found.</param>
		/// <returns>The value of the setting.</returns>
		public RectangleSettings GetRectangleSettings(string dataPath, string keyName, RectangleSettings defaultRectangle)
		{
			// Missing or empty means absent, and defaultRectangle is saved and returned.
			if (Contains(dataPath, keyName) && !string.IsNullOrEmpty(GetStringSetting(dataPath, keyName)))
			{
				return RectangleSettings.Parse(GetStringSetting(dataPath, keyName));
			}

			// if the setting does not exit, then we need to create it
			SetRectangleSettings(dataPath, keyName, defaultRectangle);
			return defaultRectangle;
		}
		#endregion

		#region Window Setting

		/// <summary>
		/// Saves a Window preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetWindowSettings(string dataPath, string keyName, WindowSettings value)
		{
			return SetStringSetting(dataPath, keyName, WindowSettings.Convert(value));
		}

		/// <summary>
		/// Retrieves a Window preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public WindowSettings GetWindowSettings(string dataPath, string keyName)
		{
			// A window with zero or negative width or height is reset to the default size at the
			// origin. The reset is returned but not saved.
			WindowSettings window = WindowSettings.Parse(GetStringSetting(dataPath, keyName));
			CheckWindowValues(ref window);
			return window;
		}
		#endregion

		#region WindowPlacement

		/// <summary>
		/// Retrieves a Window Placement preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public WindowPlacementSettings GetWindowPlacementSettings(string dataPath, string keyName)
		{
			WindowPlacementSettings windowPlacement = WindowPlacementSettings.Parse(GetStringSetting(dataPath, keyName));
			// A corrected placement is written back, so the invalid value is replaced in the
			// store.
			if (!CheckWindowValues(ref windowPlacement))
			{
				SetWindowPlacementSettings(dataPath, keyName, windowPlacement);
			}

			return windowPlacement;
		}

		/// <summary>
		/// Saves a Window Placement preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetWindowPlacementSettings(string dataPath, string keyName, WindowPlacementSettings value)
		{
			return SetStringSetting(dataPath, keyName, WindowPlacementSettings.Convert(value));
		}
		#endregion

		#region TextSetting

		/// <summary>
		/// Retrieves a Text preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public TextSettings GetTextSettings(string dataPath, string keyName)
		{
			return TextSettings.Parse(GetStringSetting(dataPath, keyName));
		}

		/// <summary>
		/// Saves a Text preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetTextSettings(string dataPath, string keyName, TextSettings value)
		{
			return SetStringSetting(dataPath, keyName, TextSettings.Convert(value));
		}

		/// <summary>
		/// Saves a Text preference.
		/// </summary>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetTextSettings(string dataPath, string backColorKeyName, string foreColorKeyName, string fontKeyName, TextSettings value)
		{
			bool saveSuccess = true;

			// Each part is written when Ignore is None or when that part's flag is not set in Ignore.
			if (value.Ignore == Sage.Preferences.TextIgnoreOptions.None || (value.Ignore & Sage.Preferences.TextIgnoreOptions.Back) != Sage.Preferences.TextIgnoreOptions.Back)
			{
				saveSuccess = SetStringSetting(dataPath, backColorKeyName, value.BackgroundColorName);
			}

			if (value.Ignore == Sage.Preferences.TextIgnoreOptions.None || (value.Ignore & Sage.Preferences.TextIgnoreOptions.Fore) != Sage.Preferences.TextIgnoreOptions.Fore)
			{
				saveSuccess = SetStringSetting(dataPath, foreColorKeyName, value.ForegroundColorName);
			}

			if (value.Ignore == Sage.Preferences.TextIgnoreOptions.None || (value.Ignore & Sage.Preferences.TextIgnoreOptions.Font) != Sage.Preferences.TextIgnoreOptions.Font)
			{
				saveSuccess = SetStringSetting(dataPath, fontKeyName, value.FontName);
			}
			// This reflects only the last write that ran. It is true when no part was written.
			return saveSuccess;
		}
		#endregion

		#region FontSetting

		/// <summary>
		/// Retrieves a Font preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <returns>The value of the preference.</returns>
		public FontSettings GetFontSettings(string dataPath, string keyName)
		{
			return FontSettings.Parse(GetStringSetting(dataPath, keyName));
		}

		/// <summary>
		/// Saves a Font preference.
		/// </summary>
		/// <param name="dataPath">The key to scope preference within.</param>
		/// <param name="keyName">The name of the preference.</param>
		/// <param name="value">The value to save.</param>
		/// <returns><c>true</c> if the value was saved; otherwise, <c>false</c>.</returns>
		public bool SetFontSettings(string dataPath, string keyName, FontSettings value)
		{
			return SetStringSetting(dataPath, keyName, FontSettings.Convert(value));
		}
		#endregion

		#region Do Not Ask

		public virtual int GetDoNotAsk(string dlgName)
		{
			return GetDoNotAsk(dlgName, 0);
		}

		public virtual int GetDoNotAsk(string dlgName, int defaultValue)
		{
			// For example, dlgName "Delete" gives the key "Dont Ask Delete" under
			// SettingsDataPath. A missing key is created with defaultValue, which is 0 in the
			// one-argument overload.
			string key = string.Format(CultureInfo.InvariantCulture, "{0}{1}", DontAskPrefix, dlgName);
			return GetIntSetting(BasePreferencesHelper.SettingsDataPath, key, defaultValue);
		}

		public virtual void SetDoNotAsk(string dlgName, int value)
		{
			string key = string.Format(CultureInfo.InvariantCulture, "{0}{1}", DontAskPrefix, dlgName);
			SetIntSetting(BasePreferencesHelper.SettingsDataPath, key, value);
		}

		public bool ClearAllDoNotAsk()
		{
			string[] keyNames = GetKeyNames(BasePreferencesHelper.SettingsDataPath);
			if (keyNames == null)
			{
				// It returns false only when the store is unavailable. Otherwise it returns true,
				// even if nothing matched.
				return false;
			}

			// The prefix with spaces removed and lower-cased is "dontask". Key names are
			// lower-cased and compared against it as a prefix.
			string match = DontAskPrefix.ToLower(CultureInfo.CurrentCulture).Replace(" ", string.Empty);
			foreach (var name in keyNames)
			{
				if (name.ToLower(CultureInfo.CurrentCulture).StartsWith(match, StringComparison.CurrentCulture))
				{
					Remove(BasePreferencesHelper.SettingsDataPath, name);
				}
			}
			// let derived classes clear their own settings
			DoClearAllDoNotAsk();
			return true;
		}
		#endregion

		#region Virtual methods

		public virtual void ApplyDefaultValues()
		{
		}

		public override string ToString()
		{
			return SettingsId.ToString();
		}

		protected virtual void DoClearAllDoNotAsk()
		{
		}
		#endregion

		#region Private methods

		private static bool CheckWindowValues(ref WindowSettings window)
		{
			// For example, Left 100 and Right 100 is zero width and is reset. It returns false
			// whenever values were replaced.
			if (window.Left >= window.Right || window.Top >= window.Bottom)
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
			// A zero or negative size in the normal position is replaced with the default
			// rectangle shown normally. It returns false when replaced.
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
	}
}
