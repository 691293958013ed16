/*
 * Holds the utility's persisted user settings: export choices, root folder names, the last-used
 * database and import paths, install state, and a free-form key/value store for settings without a
 * dedicated property. Each property carries a DataMember Order from 1 to 22, giving it a fixed
 * position for serializers that read that attribute. AddSetting and GetSetting read and update the
 * key/value store by key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class SQLTraceUtilitySettings
    {
        /// <summary>
        /// Defaults for a fresh object: no extra settings, new UI settings, Sage as the database
        /// source, and NewInstallation and OpenFileAfterExport on; the other flags start false and
        /// the strings null.
        /// </summary>
        public SQLTraceUtilitySettings()
        {
            this.UnknownSettings = new Dictionary<string, string>();
            this.UISetings = new UISetings();
            AutoMappingInActiveMessageDisplayed = false;
            LastUsedDatabaseSource = DatabaseSource.Sage;
            NewInstallation = true;
            OpenFileAfterExport = true;
        }

        [DataMember(Order = 1)]
        public UISetings UISetings { get; set; }

        [DataMember(Order = 2)]
        public Dictionary<string, string> UnknownSettings { get; set; }

        [DataMember(Order = 3)]
        public string LastSelectedDbName { get; set; }

        [DataMember(Order = 4)]
        public bool ExportItems { get; set; }

        [DataMember(Order = 5)]
        public string AssemblyRootFolderName { get; set; }

        [DataMember(Order = 6)]
        public bool ExportAssemblies { get; set; }

        [DataMember(Order = 7)]
        public string ItemRootFolderName { get; set; }

        [DataMember(Order = 8)]
        public bool AutoMappingActive { get; set; }

        [DataMember(Order = 9)]
        public bool AutoMappingInActiveMessageDisplayed { get; set; }

        [DataMember(Order = 10)]
        public bool NewInstallation { get; set; }

        [DataMember(Order = 11)]
        public string CurrentVersionInstalled { get; set; }

        [DataMember(Order = 12)]
        public bool OpenFileAfterExport { get; set; }

        [DataMember(Order = 13)]
        public string LastOpendenedDatabaseFolder { get; set; }

        [DataMember(Order = 14)]
        public bool ExportWbsCodes { get; set; }

        [DataMember(Order = 15)]
        public bool ExportBidCodes { get; set; }

        [DataMember(Order = 16)]
        public bool ExportExtensions { get; set; }

        [DataMember(Order = 17)]
        public bool SelectResourceExtensionsOnly { get; set; }

        [DataMember(Order = 18)]
        public bool ExportTraces { get; set; }

        [DataMember(Order = 19)]
        public string TraceRootFolderName { get; set; }

        [DataMember(Order = 20)]
        public bool ExportLayers { get; set; }

        [DataMember(Order = 21)]
        public DatabaseSource LastUsedDatabaseSource { get; set; }

        [DataMember(Order = 22)]
        public string LastUsedImportFilePath { get; set; }

        public void AddSetting(string key, string value)
        {
            // Works as an upsert: an existing key has its value replaced, so a duplicate key never
            // throws; a null key makes ContainsKey throw ArgumentNullException.
            if (UnknownSettings.ContainsKey(key))
            {
                UnknownSettings[key] = value;
                return;
            }
            UnknownSettings.Add(key, value);
        }

        public string GetSetting(string key)
        {
            // A missing key returns an empty string, so callers cannot tell an absent setting from
            // one stored as empty.
            if (UnknownSettings.ContainsKey(key))
                return UnknownSettings[key];
            return string.Empty;
        }
    }
}
