namespace renlaVio.Bridge.Infrastructure
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Win32;

    /// <summary>
    /// Class RegistryHelper.
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// The _subkey
        /// </summary>
        private readonly string _subkey = @"SOFTWARE\renlaVio\raldaVo";

        /// <summary>
        /// The _base registry key
        /// </summary>
        private readonly RegistryKey _baseRegistryKey = Registry.CurrentUser;

        /// <summary>
        /// The _key
        /// </summary>
        private readonly RegistryKey _key;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistryHelper"/> class.
        /// </summary>
        /// <param name="baseRegistryKey">The base registry key.</param>
        /// <param name="subkey">The subkey.</param>
        public RegistryHelper(RegistryKey baseRegistryKey, string subkey)
        {
            this._baseRegistryKey = baseRegistryKey;
            this._subkey = subkey;
            // The constructor always replaces the field defaults. CreateSubKey opens the key for
            // writing, or creates it if missing, and the instance keeps it open.
            this._key = this._baseRegistryKey.CreateSubKey(this._subkey);
        }

        /// <summary>
        /// Deletes the key.
        /// </summary>
        /// <param name="key">The key.</param>
        public void DeleteKey(string key)
        {
            // This removes a value, not a subkey. It throws ArgumentException if no value has that
            // name.
            this._key.DeleteValue(key);
        }

        /// <summary>
        /// Reads the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>System.String.</returns>
        public string ReadKey(string key)
        {
            // Returns null when the value is missing. A non-string value such as a DWORD throws
            // InvalidCastException.
            return this._key.GetValue(key) != null ? (string)this._key.GetValue(key) : null;
        }

        /// <summary>
        /// Writes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Write(string key, object value)
        {
            // The registry type follows the .NET type; for example, an int is stored as DWORD and
            // a string as String.
            this._key.SetValue(key, value);
        }

        public List<string> GetSubKeyNames()
        {
            return this._key.GetSubKeyNames().ToList();
        }

        /// <summary>
        /// Retrieves an array of strings that contains all the value names associated with this key.
        /// </summary>
        public List<string> GetValueNames()
        {
            return this._key.GetValueNames().ToList();
        }

        /// <summary>
        /// Creates subkey passed in argument 'path'
        /// </summary>
        public void CreateSubKey(string path)
        {
            // Subkey "A" with path "B" creates "A\B" under the base key. The returned key is not
            // kept.
            this._baseRegistryKey.CreateSubKey(this._subkey + "\\" + path);
        }

    }
}
