namespace Sage.Configuration
{
    using System;
    using Microsoft.Win32;
    using Sage.Preferences;
    using DorriVia.Configuration;

    /// <summary>
    /// Reads and writes the values of one registry key (the current sub key) below a hive. The
    /// key is opened for each call, so the helper never holds a key open.
    /// </summary>
    public class RegistryHelper : IDisposable
    {
        private readonly RegistryKey hiveKey;
        private string subKey;

        public RegistryHelper(RegistryHive hive)
            : this(hive, string.Empty)
        {
        }

        public RegistryHelper(RegistryHive hive, string subKey)
        {
            this.hiveKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default);
            this.subKey = subKey ?? string.Empty;
        }

        /// <summary>
        /// Moves the helper to another key below the hive; with create the key is made if missing.
        /// </summary>
        public void SetSubKey(string subKey, bool create)
        {
            this.subKey = subKey ?? string.Empty;
            if (create)
            {
                this.hiveKey.CreateSubKey(this.subKey)?.Dispose();
            }
        }

        /// <summary>
        /// True when the key (a path below the hive) exists.
        /// </summary>
        public bool Exists(string keyPath)
        {
            using (RegistryKey key = this.hiveKey.OpenSubKey(keyPath ?? string.Empty))
            {
                return key != null;
            }
        }

        /// <summary>
        /// The value of the current key as text; empty when the key or value is missing.
        /// </summary>
        public string GetKeyValue(string valueName)
        {
            using (RegistryKey key = this.hiveKey.OpenSubKey(this.subKey))
            {
                return key?.GetValue(valueName)?.ToString() ?? string.Empty;
            }
        }

        /// <summary>
        /// Writes a text value to the current key, creating the key if needed.
        /// </summary>
        public void SetKeyValue(string valueName, string value)
        {
            using (RegistryKey key = this.hiveKey.CreateSubKey(this.subKey))
            {
                key.SetValue(valueName, value ?? string.Empty);
            }
        }

        /// <summary>
        /// Deletes the current key with everything below it.
        /// </summary>
        public void DeleteKeyTree()
        {
            this.hiveKey.DeleteSubKeyTree(this.subKey, false);
        }

        /// <summary>
        /// Copies the text values of the product's "Settings" registry key, as the earlier
        /// versions kept the estimating workspace, into the estimating preferences file.
        /// </summary>
        public void CopyRegistryWorkspaceSettings()
        {
            using (RegistryKey settings = this.hiveKey.OpenSubKey(LibraryManager.ProductRegistryKeyItem("Settings")))
            {
                if (settings == null)
                {
                    return;
                }

                IKeyedValues values = BasePreferencesHelper.GetKeyedValues(EstSettingsKey.Estimating);
                string setName = BasePreferencesHelper.GetKeyValueSetName(EstSettingsKey.Estimating);
                foreach (string name in settings.GetValueNames())
                {
                    string dataPath = BasePreferencesHelper.SettingsDataPath;
                    string keyName = name;
                    DataRegistryBuilder.ConvertDataPathAndKey(setName, ref dataPath, ref keyName);
                    if (!string.IsNullOrEmpty(keyName))
                    {
                        values.SetValue(dataPath, keyName, Convert.ToString(settings.GetValue(name), System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        public void Dispose()
        {
            this.hiveKey.Dispose();
        }
    }
}
