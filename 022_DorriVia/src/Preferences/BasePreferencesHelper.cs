namespace DorriVia.Preferences
{
    using Configuration;
    using Diagnostics;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using Sage.Configuration;
    using Sage.Platform.EventLogging;

    #region BasePreferencesHelper

    /// <summary>
    /// Defines Preferences BasePreferencesHelper class.
    /// </summary>
    public static class BasePreferencesHelper
    {
        /// <summary>
        /// Shared by every call to Test, so concurrent calls would reset and count into the same
        /// total; it is only meaningful straight after a single Test call.
        /// </summary>
        private static int validationErrors;

        /// <summary>
        /// Gets settings data path.
        /// </summary>
        /// <value>
        /// Data string for settings.
        /// </value>
        public static string SettingsDataPath => "settings";

        /// <summary>
        /// Gets folders data path.
        /// </summary>
        /// <value>
        /// Data string for folder options.
        /// </value>
        public static string FoldersDataPath => "folders";

        /// <summary>
        /// Gets options data path.
        /// </summary>
        /// <value>
        /// Data string for application options.
        /// </value>
        public static string OptionsDataPath => "options";

        /// <summary>
        /// Gets Most Recently Used (MRU) data path.
        /// </summary>
        /// <value>
        /// Data string for Most Recently Used list.
        /// </value>
        public static string MruDataPath => "recent file list";

        /// <summary>
        /// Gets debug data path.
        /// </summary>
        /// <value>
        /// Data string for debug options.
        /// </value>
        public static string DebugDataPath => "debug";

        /// <summary>
        /// Gets the name from data registry key.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>Returns name of settings.</returns>
        public static string GetNameFromDataRegistryKey(EstSettingsKey keyValue)
        {
            // Resource key is the enum member name exactly as written; a missing resource gives
            // null rather than an exception.
            return DorriVia.Strings.ResourceManager.GetString(keyValue.ToString());
        }

        /// <summary>
        /// Gets the data scope.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>A DataScope based on the key value argument.</returns>
        /// <remarks>For Sage 300 all settings should be only machine based.</remarks>
        public static DataScope GetDataScope(EstSettingsKey keyValue)
        {
            // Every key maps to machine scope regardless of the argument, so callers cannot get a
            // per-user store from here.
            return DataScope.Machine;
        }

        /// <summary>
        /// Tests if settings is application or user.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>Returns true if application settings and false otherwise.</returns>
        public static bool IsApplicationSettings(EstSettingsKey keyValue)
        {
            // Enum values of 50 and above are treated as application-wide settings and those below
            // as per-user; new members must be numbered to land on the intended side.
            return (int)keyValue >= 50;
        }

        /// <summary>
        /// Tests if settings is user or application.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>Returns true if user settings and false otherwise.</returns>
        public static bool IsUserSettings(EstSettingsKey keyValue)
        {
            return IsApplicationSettings(keyValue) == false;
        }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>A location where the settings are stored.</returns>
        public static string GetLocation(EstSettingsKey keyValue)
        {
            // Application settings go under the common application data folder, user settings
            // under the current user's folder.
            return IsApplicationSettings(keyValue)
                ? EstConfiguration.GetFolderPath(EstSpecialFolder.CommonApplicationData)
                : EstConfiguration.GetFolderPath(EstSpecialFolder.CurrentUserApplicationData);
        }

        /// <summary>
        /// Gets the settings full path.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>Returns full path where the application stores the settings.</returns>
        public static string GetSettingsFullPath(EstSettingsKey keyValue)
        {
            try
            {
                string location = GetLocation(keyValue);
                if (string.IsNullOrEmpty(location) == false)
                {
                    // The file name is the lower-cased enum member name plus ".xds", for example a
                    // member AppGeneral gives "appgeneral.xds".
                    return Path.Combine(location, keyValue.ToString().ToLowerInvariant() + ".xds");
                }
            }
            catch (Exception e) when (Sage.ExceptionHelper.IsCatchableExceptionType(e))
            {
            }

            // Returned when the location is empty or resolving it threw; Test reads an empty
            // result as "nothing to check".
            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the key-value set.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>A name of the key-value location.</returns>
        public static string GetKeyValueSetName(EstSettingsKey keyValue)
        {
            return keyValue.ToString().ToLower(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns key-value location.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>A collection of key-value pairs.</returns>
        public static IKeyedValues GetKeyedValues(EstSettingsKey keyValue)
        {
            DataScope dataScope = GetDataScope(keyValue);
            string keyValueSetName = GetKeyValueSetName(keyValue);
            string location = GetLocation(keyValue);
            IKeyedValues keyedValues = null;

            try
            {
                // Any catchable failure while checking or opening falls through to the finally
                // block, so a broken store is replaced by a new one instead of surfacing an error.
                if (DataRegistry.ContainsKeyedValueSet(dataScope, location, keyValueSetName))
                {
                    keyedValues = DataRegistry.OpenKeyedValueSet(dataScope, location, keyValueSetName);
                }
            }
            catch (Exception e) when (Sage.ExceptionHelper.IsCatchableExceptionType(e))
            {
            }
            finally
            {
                if (keyedValues == null)
                {
                    // Runs on every path, including after a swallowed exception; if creation
                    // itself throws, that exception is not caught here.
                    keyedValues = DataRegistry.CreateKeyedValueSet(dataScope, location, keyValueSetName);
                }
            }

            return keyedValues;
        }

        /// <summary>
        /// Resets the specified key value.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>A boolean indicating the success of reset operation.</returns>
        public static bool Reset(EstSettingsKey keyValue)
        {
            DataScope dataScope = GetDataScope(keyValue);
            string keyValueSetName = GetKeyValueSetName(keyValue);
            string location = GetLocation(keyValue);

            // The set is removed first so the following GetKeyedValues call finds nothing and
            // creates a fresh, empty set.
            DataRegistry.RemoveKeyedValueSet(dataScope, location, keyValueSetName);
            // True only when a replacement set could be obtained after removal.
            return GetKeyedValues(keyValue) != null;
        }

        /// <summary>
        /// Tests the specified key value.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>A boolean indicating if the key value passes the test.</returns>
        public static bool Test(EstSettingsKey keyValue)
        {
            validationErrors = 0;
            int nodeCount = 0;
            string fileName = GetSettingsFullPath(keyValue);

            // An unresolvable path is logged and counted as passing so startup is not blocked.
            if (string.IsNullOrEmpty(fileName))
            {
                EventLogger.WriteMessage("Sage", DorriVia.Strings.EmptyGetSettingsFullPathMsg, EventLogMessageType.Info);
                return true;
            }
            else if (File.Exists(fileName))
            {
                XmlReader reader = null;

                try
                {
                    XmlReaderSettings readerSettings =
                        new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Auto, ValidationType = ValidationType.None };
                    readerSettings.ValidationEventHandler += (sender, e) => validationErrors++;
                    reader = XmlReader.Create(fileName, readerSettings);
                    // Reading to the end is what detects malformed XML, since XmlReader only
                    // throws when it reaches the bad part.
                    while (reader.Read())
                    {
                        nodeCount++;
                    }
                }
                catch (XmlException)
                {
                    validationErrors++;
                }
                catch (Exception e) when (Sage.ExceptionHelper.IsCatchableExceptionType(e))
                {
                    validationErrors++;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                // An existing file with no nodes (for example zero bytes) fails, as does any read
                // error.
                return validationErrors == 0 && nodeCount > 0;
            }

            // A settings file that does not exist yet is treated as valid.
            return true;
        }
    }

    #endregion
}
