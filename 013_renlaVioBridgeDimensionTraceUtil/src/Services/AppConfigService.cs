/*
 * Keeps the utility's user settings in one JSON file, read once when the service is built and
 * rewritten whole on every save. The automatic item, removed-item and resource mappings are held
 * as JSON strings under fixed keys in the settings, and ReadMappings turns them into three cached
 * lists that the getters return. Store writes one value back and saves at once, so each setter
 * call costs a full file write. Settings must be loaded before any getter or setter runs, because
 * Read and Store both use it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    /// <summary>
    /// The user's settings, kept as one JSON file in the user's application folder. The automatic
    /// variable mappings and their flags are stored among the settings' free-form entries. The
    /// lists handed out can be edited in place; unsaved edits are dropped by
    /// CancelVariableMappingChanges, OnDatabaseChanged and Clear, which reread the saved lists.
    /// </summary>
    [Export(typeof(IAppConfigService)), PartCreationPolicy(CreationPolicy.Shared)]
    public class AppConfigService : IAppConfigService
    {
        /// <summary>
        /// Each value is stored as a JSON string under one of these keys, so renaming a key leaves
        /// values saved under the old name unread.
        /// </summary>
        private const string ItemMappingKey = "auto_mapping:item_variables";
        private const string RemovedItemMappingKey = "auto_mapping:removed_item_variables";
        private const string ResourceMappingKey = "auto_mapping:resource_variables";
        private const string DefaultMappingAddedKey = "auto_mapping:default_mapping_added";
        private const string UseUnderscoreKey = "extension_variable:use_underscore";

        private readonly string _settingsFilePath;
        private List<ItemVariableAssignment> _itemMappings;
        private List<ItemVariableAssignment> _removedItemMappings;
        private List<ResourceVariableAssignment> _resourceMappings;

        /// <summary>
        /// The default constructor uses the helper's per-user application folder; the internal one
        /// accepts any folder, and the file name is fixed inside it.
        /// </summary>
        public AppConfigService() : this(new CommonApplicationDataFolderHelper("renlaVio", "raldaVo").UserApplicationFolderPath)
        {
        }

        internal AppConfigService(string folderPath)
        {
            // Load runs here, so Settings is set before any getter or setter can use it.
            _settingsFilePath = Path.Combine(folderPath, "TraceUtilitySettings.json");
            Load();
        }

        public SQLTraceUtilitySettings Settings { get; set; }

        public void Load()
        {
            // A missing file, or one whose content deserializes to null, gives fresh default
            // settings; text that is not valid JSON makes JsonConvert throw.
            Settings = File.Exists(_settingsFilePath)
                ? JsonConvert.DeserializeObject<SQLTraceUtilitySettings>(File.ReadAllText(_settingsFilePath)) ?? new SQLTraceUtilitySettings()
                : new SQLTraceUtilitySettings();
            // The lists are rebuilt from the newly read Settings, so edits made to lists handed
            // out earlier are dropped.
            ReadMappings();
        }

        public void Save()
        {
            // Serializes the whole settings object, mapping entries included, and replaces the
            // file; File.WriteAllText throws if the folder does not exist.
            File.WriteAllText(_settingsFilePath, JsonConvert.SerializeObject(Settings, Formatting.Indented));
        }

        /// <summary>
        /// Returns the cached list itself and not a copy, so a caller's edits show in later calls
        /// until ReadMappings replaces the list.
        /// </summary>
        public List<ItemVariableAssignment> GetAutoItemVariableMappingCollection() => _itemMappings;

        public void SaveAutoItemVariableMappingCollection(IEnumerable<ItemVariableAssignment> data)
        {
            // ToList takes a copy, so later changes to the caller's sequence do not reach the
            // cache.
            _itemMappings = data.ToList();
            Store(ItemMappingKey, _itemMappings);
        }

        public List<ResourceVariableAssignment> GetAutoResourceVariableMappingCollection() => _resourceMappings;

        public void SaveAutoResourceVariableMappingCollection(IEnumerable<ResourceVariableAssignment> data)
        {
            _resourceMappings = data.ToList();
            Store(ResourceMappingKey, _resourceMappings);
        }

        public List<ItemVariableAssignment> GetRemovedAutoItemVariableMappingCollection() => _removedItemMappings;

        /// <summary>
        /// Remembers a mapping the user removed, so loading a database does not add it again.
        /// </summary>
        public void RemoveAutoItemVariableMappingCollection(ItemVariableAssignment data)
        {
            // Mappings match on the pair of source and target names; every entry with that pair is
            // removed, for example each Width→W when Width→W is removed.
            _itemMappings.RemoveAll(a => a.FromVariableName == data.FromVariableName && a.ToVariableName == data.ToVariableName);
            // A pair already in the removed list is not added again, so removing it twice leaves
            // one entry.
            if (!_removedItemMappings.Any(a => a.FromVariableName == data.FromVariableName && a.ToVariableName == data.ToVariableName))
                _removedItemMappings.Add(data);
            // Only puts the item list into Settings; the Store call after it saves both lists in a
            // single write.
            Settings.AddSetting(ItemMappingKey, JsonConvert.SerializeObject(_itemMappings));
            Store(RemovedItemMappingKey, _removedItemMappings);
        }

        public void SaveUseUnderScoreForExtVarSetting(bool value) => Store(UseUnderscoreKey, value);

        /// <summary>
        /// An unset key reads as false, and so does the default-mapping flag below.
        /// </summary>
        public bool GetUseUnderScoreForExtVarSetting() => Read(UseUnderscoreKey, false);

        public bool IsDefaultMappingAdded() => Read(DefaultMappingAddedKey, false);

        public void UpdateDefaultMappingAdded(bool value) => Store(DefaultMappingAddedKey, value);

        public void SaveAutoMappingActiveSetting(bool value)
        {
            // This flag is a typed property of the settings and not a keyed entry, so it is set
            // directly and saved straight away.
            Settings.AutoMappingActive = value;
            Save();
        }

        public bool GetAutoMappingActiveSetting() => Settings.AutoMappingActive;

        public void OnDatabaseChanged() => ReadMappings();

        public void CancelVariableMappingChanges() => ReadMappings();

        public void Clear() => ReadMappings();

        /// <summary>
        /// Each list is read fresh from Settings, replacing the cached instance instead of clearing
        /// it.
        /// </summary>
        private void ReadMappings()
        {
            _itemMappings = Read(ItemMappingKey, new List<ItemVariableAssignment>());
            _removedItemMappings = Read(RemovedItemMappingKey, new List<ItemVariableAssignment>());
            _resourceMappings = Read(ResourceMappingKey, new List<ResourceVariableAssignment>());
        }

        /// <summary>
        /// A missing or empty entry returns defaultValue; otherwise the stored JSON is deserialized
        /// to T. Example: with no stored resource mappings, the new empty list passed in becomes
        /// the cache.
        /// </summary>
        private T Read<T>(string key, T defaultValue)
        {
            var json = Settings.GetSetting(key);
            return string.IsNullOrEmpty(json) ? defaultValue : JsonConvert.DeserializeObject<T>(json);
        }

        private void Store(string key, object value)
        {
            // AddSetting replaces the entry for this key, and Save then writes the whole file.
            Settings.AddSetting(key, JsonConvert.SerializeObject(value));
            Save();
        }
    }
}
