namespace Sage.Configuration
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.IO;
    using IO;
    using Preferences;
    using DorriVia.Configuration;

    #endregion

    /// <summary>
    /// A class containing configuration helper methods and properties for DorriVia.
    /// </summary>
    public static class EstConfiguration
    {
        #region Public Properties

        /// <summary>
        /// Gets the shared logfile folder.
        /// </summary>
        /// <value>The logfile folder.</value>
        public static string LogfileFolder
        {
            get
            {
                return LogfileFolderItem(null);
            }
        }

        /// <summary>
        /// Gets the default exports folder.
        /// </summary>
        /// <value>The default exports folder.</value>
        public static string DefaultExportsFolder
        {
            get
            {
                return GetFolderPathItem(EstSpecialFolder.CurrentUserApplicationData, DorriVia.Strings.ExportsFolderName);
            }
        }

        /// <summary>
        /// Gets or sets the exports folder.
        /// </summary>
        /// <value>The exports folder.</value>
        public static string ExportsFolder
        {
            get
            {
                // Stored per user under the UserGeneral settings key.
                var info = BasePreferencesHelper.GetKeyedValues(EstSettingsKey.UserGeneral);
                var path = info.GetValue(BasePreferencesHelper.SettingsDataPath, "userexportsfolder");

                // Both a missing and an empty setting fall back to the default.
                if (string.IsNullOrEmpty(path))
                {
                    path = DefaultExportsFolder;
                    // The default is written back so later reads return the stored value and the
                    // setting becomes visible for editing.
                    ExportsFolder = path;
                }

                return path;
            }
            set
            {
                var info = BasePreferencesHelper.GetKeyedValues(EstSettingsKey.UserGeneral);
                info.SetValue(BasePreferencesHelper.SettingsDataPath, "userexportsfolder", value);
            }
        }

        /// <summary>
        /// Gets the default data folder.
        /// </summary>
        /// <value>The default data folder.</value>
        public static string DefaultDataFolder
        {
            get
            {
                return DefaultDataFolderItem(null);
            }
        }

        /// <summary>
        /// Gets the HelpFolder.
        /// </summary>
        /// <value>The Help folder.</value>
        public static string HelpFolder
        {
            get
            {
                return HelpFolderItem(null);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the path to a log file, with an optional item appended to the end.
        /// </summary>
        /// <param name="item">The item to append, can be null.</param>
        /// <returns>A log file path.</returns>
        public static string LogfileFolderItem(string item)
        {
            // Logs go under the machine-wide application data folder, so all users share one log
            // location.
            return Path.Combine(GetFolderPathItem(EstSpecialFolder.CommonApplicationData, DorriVia.Strings.LogsFolder), PathUtils.Normalize(item));
        }

        /// <summary>
        /// Gets the path to an exports folder, with an optional item appended to the end.
        /// </summary>
        /// <param name="item">The item to append, can be null.</param>
        /// <returns>An exports file file path.</returns>
        public static string ExportsFolderItem(string item)
        {
            // Uses the user's configured exports folder, so this may persist the default on first
            // use.
            return Path.Combine(ExportsFolder, PathUtils.Normalize(item));
        }

        /// <summary>
        /// Gets the path to the default shared data folder, with an optional item appended to the end.
        /// </summary>
        /// <param name="item">The item to append, can be null.</param>
        /// <returns>A shared data folder path.</returns>
        public static string DefaultDataFolderItem(string item)
        {
            return GetFolderPathItem(EstSpecialFolder.AllUsers, item);
        }

        /// <summary>
        /// Gets the folder path based on the special folder enum.
        /// </summary>
        /// <param name="folder">The folder enum value.</param>
        /// <returns>The formatted path.</returns>
        public static string GetFolderPath(EstSpecialFolder folder)
        {
            return GetFolderPathItem(folder, null);
        }

        /// <summary>
        /// Gets the path to a folder, with an optional item appended to the end.
        /// </summary>
        /// <param name="folder">The folder enum value.</param>
        /// <param name="item">The item to append, can be null.</param>
        /// <returns>A special folder path.</returns>
        public static string GetFolderPathItem(EstSpecialFolder folder, string item)
        {
            // Stays empty for any folder value not handled below. Path.Combine then returns only
            // the item.
            var folderPath = string.Empty;

            switch (folder)
            {
                case EstSpecialFolder.CurrentUserApplicationData:
                    // The trailing separator is stripped before normalizing so every root has the
                    // same shape before combining.
                    folderPath = PathUtils.Normalize(PathUtils.StripTrailingSlash(LibraryManager.UserPreferencesRoamingDirectory));
                    break;
                case EstSpecialFolder.CommonApplicationData:
                    folderPath = PathUtils.Normalize(PathUtils.StripTrailingSlash(LibraryManager.DorriViaApplicationDataDirectory));
                    break;
                case EstSpecialFolder.AllUsers:
                    folderPath = PathUtils.Normalize(PathUtils.StripTrailingSlash(LibraryManager.PublicDorriViaApplicationDataDirectory));
                    break;
            }

            // If the normalized item is a rooted path, Path.Combine returns it and ignores
            // folderPath.
            return Path.Combine(folderPath, PathUtils.Normalize(item));
        }

        /// <summary>
        /// Gets the folder path for an application with a specified folder type.
        /// </summary>
        /// <param name="folder">The folder enum value.</param>
        /// <param name="keyValue">The key.</param>
        /// <returns>The application folder path with an optional item appended to the end.</returns>
        public static string GetFolderPathByApp(EstSpecialFolder folder, EstSettingsKey keyValue)
        {
            return GetFolderPathByAppItem(folder, keyValue, null);
        }

        /// <summary>
        /// Gets the folder path for an application with a specified folder type, with an optional item appended to the end.
        /// </summary>
        /// <param name="folder">The folder enum value.</param>
        /// <param name="keyValue">The key.</param>
        /// <param name="item">The item to append, can be null.</param>
        /// <returns>The application folder path with an optional item appended to the end.</returns>
        public static string GetFolderPathByAppItem(EstSpecialFolder folder, EstSettingsKey keyValue, string item)
        {
            var folderPath = GetFolderPath(folder);
            // The resource name is the enum name plus "Folder". For example, UserGeneral becomes
            // "UserGeneralFolder".
            var resKey = string.Format(CultureInfo.InvariantCulture, "{0}Folder", keyValue.ToString());
            var resValue = DorriVia.Strings.ResourceManager.GetString(resKey);
            // A key with no matching resource adds no segment, so the result is the plain special
            // folder plus item.
            if (!string.IsNullOrEmpty(resValue))
            {
                folderPath = Path.Combine(folderPath, PathUtils.Normalize(resValue));
            }

            return Path.Combine(folderPath, PathUtils.Normalize(item));
        }

        /// <summary>
        /// Gets the path to the help folder, with an optional item appended to the end.
        /// </summary>
        /// <param name="item">The item to append, can be null.</param>
        /// <returns>A help folder path.</returns>
        public static string HelpFolderItem(string item)
        {
            // Help lives beside the product binaries rather than in a data folder, so it is
            // read-only content shipped with the install.
            return Path.Combine(
                Path.Combine(
                    PathUtils.Normalize(PathUtils.StripTrailingSlash(LibraryManager.ProductBinariesDirectory)),
                    "Help"),
                PathUtils.Normalize(item));
        }

        #endregion
    }
}
