using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization.Json;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    /// <summary>
    /// SaveAs leaves settings stored under an existing user ID untouched unless overwriteExisting
    /// is true.
    /// </summary>
    public interface IBridgeSettings
    {
        string ArrFilenames { get; }
        BridgeUserSettings User { get; set; }
        string CurrentUserId { get; set; }
        string CurrentUserSettingsFolderPath { get; }
        BridgeApplicationSettings Application { get; set; }
        string AppDataFolderPath { get; }
        event EventHandler SettingsChanged;
        /// <summary>
        /// Load the settings
        /// </summary>
        void Load();
        /// <summary>
        /// Save the settings
        /// </summary>
        void Save();
        /// <summary>
        /// Save the database connection info to the Client settings file
        /// </summary>
        void SaveDbConnectionInfo(BridgeDatabaseConnectionSettings databaseConnectionSettings, string clientDataFolder, bool userLevel = true);
        /// <summary>
        /// Get the database connection information from the client settings file
        /// </summary>
        BridgeDatabaseConnectionSettings GetDbConnectionInfo(bool userLevel = true);
        /// <summary>
        /// Save the settings with a different user ID
        /// </summary>
        void SaveAs(string newUserId, bool overwriteExisting = false);
        /// <summary>
        /// Update the current user settings with a different user (does not move or copy user folders)
        /// </summary>
        void UpdateCurrentUser(string userId);
        /// <summary>
        /// Omitting userLevel gives the user-level folder, the same default as SaveDbConnectionInfo
        /// and GetDbConnectionInfo.
        /// </summary>
        string GetClientDataFolder(bool userLevel = true);
        string GetMockDataFolder();
        string GetMockDataSetUpFilePath();
        string GetTempDirectoryFolderPath();

        /// <summary>
        /// Settings are read and written by string key, as plain strings.
        /// </summary>
        string GetProgramDataSetting(string key);
        void SaveProgramDataSetting(string key, string value);
    }
}
