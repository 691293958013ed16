using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Sage.Configuration;
using DorriVia.Configuration;
using Sage.Platform.EventLogging;

namespace Sage.Preferences
{
	/// <summary>
	/// Handles tasks that are common accross application settings implementations.
	/// </summary>
	public static class BasePreferencesHelper
	{
        #region Static Methods

        /// <summary>
        /// Resets the settings to default.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns></returns>
        public static bool Reset(EstSettingsKey keyValue)
		{
			// Scope, set name and location must be worked out exactly as GetKeyedValues does, or
			// the remove would miss the set that is later reopened.
			DataScope scope = GetDataScope(keyValue);
			string setName = GetKeyValueSetName(keyValue);
			string path = GetLocation(keyValue);

            // Removing the keyed value set accomplishes the clear/reset.
            //
            DataRegistry.RemoveKeyedValueSet(scope, path, setName);

            // Making the get call now will re-create the structure (always creating/opening a new one).
            // 
		    return GetKeyedValues(keyValue) != null;
		}

        /// <summary>
        /// Tests the preferences setting.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns></returns>
        public static bool Test(EstSettingsKey keyValue)
        {
            // The counter is shared static state, cleared on each call. Two Test calls running at
            // once would mix their counts.
            validationErrors = 0;
            int total = 0;
            string fileName = GetSettingsFullPath(keyValue);
            if (string.IsNullOrEmpty(fileName))
            {
                // Perhaps no home location configured?
                //
                EventLogger.WriteMessage("Sage", DorriVia.Strings.EmptyGetSettingsFullPathMsg, EventLogMessageType.Error);
                // When no path can be built, the test reports success after logging, so a missing
                // home location does not start a reset.
                return true;
            }

            if (File.Exists(fileName))
            {
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // Auto conformance accepts fragments as well as whole documents, so this pass
                    // only checks that the file is well-formed XML.
                    settings.ConformanceLevel = ConformanceLevel.Auto;
                    settings.ValidationType = ValidationType.None;
                    // With validation turned off this handler is not expected to fire. Parse
                    // failures are counted through the catch blocks below.
                    settings.ValidationEventHandler += delegate(object sender, ValidationEventArgs e)
                    {
                        validationErrors++;
                    };

                    using (XmlReader cread = XmlReader.Create(fileName, settings))
                    {
                        //Parse the entire file; the setting is cheap and will catch some general errors with out
                        //having to parse the file manually
                        while (cread.Read())
                        {
                            // Counts nodes so that an empty file, which reads without error, still
                            // fails the test.
                            total++;
                        }
                    }
                }
                catch (XmlException)
                {
                    // Malformed XML counts as a failure, and the caller then resets the settings.
                    validationErrors++;
                }
                catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
                {
                    // Other catchable failures, such as a locked or unreadable file, also count as
                    // failures. Other exception types still propagate.
                    validationErrors++;
                }

                // Passes only if the whole file read without error and held at least one node.
                return (validationErrors == 0 && total > 0);
            }

            // A settings file that does not exist yet is valid, and it will be created when first
            // opened.
            return true;
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Are there validation errors.
        /// </summary>
        static int validationErrors = 0;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the settings data path.
        /// </summary>
        /// <value>The settings data path.</value>
        public static string SettingsDataPath
        {
            get { return "settings"; }
        }

		/// <summary>
		/// Gets the folder data path.
		/// </summary>
        /// <value>The folder data path.</value>
		public static string FoldersDataPath
		{
			get { return "folders"; }
		}

		/// <summary>
		/// Gets the options data path.
		/// </summary>
        /// <value>The options data path.</value>
		public static string OptionsDataPath
		{
			get { return "options"; }
		}
	
		/// <summary>
        /// Gets the most recently used items data path.
        /// </summary>
        /// <value>The MRU data path.</value>
		public static string MruDataPath
		{
			get { return "recent file list"; }
		}

        /// <summary>
        /// Gets the debug data path.
        /// </summary>
        /// <value>The debug data path.</value>
        public static string DebugDataPath
        {
            get { return "debug"; }
        }

		#endregion
	
		#region Static Methods
	
        /// <summary>
        /// Gets the name for that specific configuration from the original settings.
        /// </summary>
        /// <param name="keyValue">The <see cref="EstSettingsKey"/> value.</param>
        /// <returns></returns>
        public static string GetNameFromDataRegistryKey(EstSettingsKey keyValue)
		{
			// Looks up a resource string whose key is the enum name. An enum value with no
			// matching resource gives null.
			return DorriVia.Strings.ResourceManager.GetString(keyValue.ToString());
		}

        /// <summary>
        /// Gets the settings location for the specified settings.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns></returns>
        public static DataScope GetDataScope(EstSettingsKey keyValue)
        {
            // Every key is stored in the file system, whatever keyValue is.
            return DataScope.FileSystem;
        }

        /// <summary>
        /// Determines if settings key represents an application setting or user setting.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns></returns>
        public static bool IsApplicationSettings(EstSettingsKey keyValue)
        {
            // 50+ is for "machine" storage vs "user" profile storage.
            //
            return ((int)keyValue >= 50);
        }

        /// <summary>
		/// Determines if settings key represents an user setting or application setting.
		/// </summary>
		/// <param name="keyValue">The key value.</param>
		/// <returns></returns>
		public static bool IsUserSettings(EstSettingsKey keyValue)
		{
            return !IsApplicationSettings(keyValue);
		}

        /// <summary>
        /// Gets the location of where the settings would be stored by default
        /// </summary>
        /// <param name="keyValue">The <see cref="EstSettingsKey"/></param>
        /// <returns></returns>
        public static string GetLocation(EstSettingsKey keyValue)
        {
            if (IsApplicationSettings(keyValue))
            {
                // Keys 50 and above go to the shared machine-wide data folder, and all others go
                // to the current user's folder.
                return EstConfiguration.GetFolderPath(EstSpecialFolder.CommonApplicationData);
            }

            return EstConfiguration.GetFolderPath(EstSpecialFolder.CurrentUserApplicationData);
        }
        
        /// <summary>
		/// Gets the full path of a saved settings file.
		/// </summary>
		/// <param name="keyValue">The key value.</param>
		/// <returns></returns>
        public static string GetSettingsFullPath(EstSettingsKey keyValue)
		{
			try
			{
                string location = GetLocation(keyValue);
                if (!string.IsNullOrEmpty(location))
				{
                    // The file name is the lowercased enum name plus ".xds" in the location
                    // folder, for example AppGeneral gives "appgeneral.xds".
                    return Path.Combine(location, keyValue.ToString().ToLowerInvariant() + ".xds");
                }
			}
            catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
			{
			}

			// An empty string means no path. Test reads this as "cannot check" and reports
			// success.
			return string.Empty;
		}

        /// <summary>
        /// Gets the keyed value set name.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns></returns>
        public static string GetKeyValueSetName(EstSettingsKey keyValue)
        {
            // Must lower the name the same way as GetSettingsFullPath, so the set name matches the
            // file on disk.
            return keyValue.ToString().ToLower(CultureInfo.InvariantCulture);
        }

        /// <summary>
		/// Gets the keyed values for the specified settings.
		/// </summary>
		/// <param name="keyValue">The key value.</param>
		/// <returns></returns>
        public static IKeyedValues GetKeyedValues(EstSettingsKey keyValue)
		{
			DataScope scope = GetDataScope(keyValue);
            string setName = GetKeyValueSetName(keyValue);
            string path = GetLocation(keyValue);

            IKeyedValues values = null;
			try
			{
				if (DataRegistry.ContainsKeyedValueSet(scope, path, setName))
				{
					// Open failures are swallowed so the finally block can fall back to creating a
					// new set.
					values = DataRegistry.OpenKeyedValueSet(scope, path, setName);
				}
			}
            catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
			{
			}
			finally
			{
				// Runs whether the open was skipped, failed or worked, so a missing set is always
				// created. An exception thrown by the create itself still reaches the caller.
				if (values == null)
					values = DataRegistry.CreateKeyedValueSet(scope, path, setName);
			}

			return values;
		}
		#endregion
    }
}
