namespace Sage.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;
    using Sage.IO;

    /// <summary>
    /// Where a keyed value set belongs: to the machine or to a file-system location. Every set is
    /// kept as a file "name.xds" in the location the caller gives, which already says whose data
    /// it is.
    /// </summary>
    public enum DataScope
    {
        LocalMachine,
        FileSystem,
        Machine
    }

    /// <summary>
    /// One key and its value.
    /// </summary>
    public interface IKeyValueSet
    {
        string Key { get; }

        string Value { get; }
    }

    /// <summary>
    /// A tree of keys: a data path such as "estimating/settings" (or with '\') names a key, and
    /// each key holds a value and further keys.
    /// </summary>
    public interface IKeyedValues
    {
        bool Contains(string dataPath, string keyName);

        void CreateKey(string dataPath, string keyName);

        void RemoveKey(string dataPath, string keyName);

        /// <summary>
        /// Null when the key does not exist.
        /// </summary>
        string GetValue(string dataPath, string keyName);

        /// <summary>
        /// Creates the key (and its path) when it does not exist.
        /// </summary>
        void SetValue(string dataPath, string keyName, string value);

        /// <summary>
        /// The keys directly below the data path; empty when there are none.
        /// </summary>
        IKeyValueSet[] GetAllKeyValueSets(string dataPath);
    }

    /// <summary>
    /// Opens, creates and removes keyed value sets. A set is an XML file; an encrypted set is the
    /// same XML protected by Windows data protection (for the machine in the machine scopes, else
    /// for the user) and Base64 encoded. Each change is written to the file at once.
    /// </summary>
    public class DataRegistry
    {
        public static bool ContainsKeyedValueSet(DataScope scope, string location, string name)
        {
            return File.Exists(GetFileName(location, name));
        }

        public static IKeyedValues OpenKeyedValueSet(DataScope scope, string location, string name)
        {
            return KeyedValueSet.Load(GetFileName(location, name), GetProtectionScope(scope));
        }

        public static IKeyedValues CreateKeyedValueSet(DataScope scope, string location, string name)
        {
            return KeyedValueSet.Create(GetFileName(location, name), name, null);
        }

        public static IKeyedValues CreateEncryptedKeyedValueSet(DataScope scope, string location, string name)
        {
            return KeyedValueSet.Create(GetFileName(location, name), name, GetProtectionScope(scope));
        }

        public static void RemoveKeyedValueSet(DataScope scope, string location, string name)
        {
            string fileName = GetFileName(location, name);
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        private static string GetFileName(string location, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            return Path.Combine(PathUtils.Normalize(location), name + ".xds");
        }

        private static DataProtectionScope GetProtectionScope(DataScope scope)
        {
            return scope == DataScope.FileSystem ? DataProtectionScope.CurrentUser : DataProtectionScope.LocalMachine;
        }

        private sealed class KeyedValueSet : IKeyedValues
        {
            private const string ValueAttribute = "value";
            private readonly string fileName;
            /// <summary>
            /// Null for a plain set.
            /// </summary>
            private readonly DataProtectionScope? protection;
            private readonly XmlDocument document = new XmlDocument();

            private KeyedValueSet(string fileName, DataProtectionScope? protection)
            {
                this.fileName = fileName;
                this.protection = protection;
            }

            public static KeyedValueSet Create(string fileName, string name, DataProtectionScope? protection)
            {
                var set = new KeyedValueSet(fileName, protection);
                set.document.AppendChild(set.document.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = set.document.CreateElement("keyedvalues");
                root.SetAttribute("name", name);
                set.document.AppendChild(root);
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                set.Save();
                return set;
            }

            public static KeyedValueSet Load(string fileName, DataProtectionScope protection)
            {
                string text = File.ReadAllText(fileName);
                bool encrypted = !text.TrimStart().StartsWith("<", StringComparison.Ordinal);
                if (encrypted)
                {
                    text = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, protection));
                }

                var set = new KeyedValueSet(fileName, encrypted ? protection : (DataProtectionScope?)null);
                set.document.LoadXml(text);
                return set;
            }

            public bool Contains(string dataPath, string keyName)
            {
                lock (this.document)
                {
                    return this.Find(dataPath, keyName, false) != null;
                }
            }

            public void CreateKey(string dataPath, string keyName)
            {
                lock (this.document)
                {
                    this.Find(dataPath, keyName, true);
                    this.Save();
                }
            }

            public void RemoveKey(string dataPath, string keyName)
            {
                lock (this.document)
                {
                    XmlElement key = this.Find(dataPath, keyName, false);
                    if (key != null)
                    {
                        key.ParentNode.RemoveChild(key);
                        this.Save();
                    }
                }
            }

            public string GetValue(string dataPath, string keyName)
            {
                lock (this.document)
                {
                    XmlElement key = this.Find(dataPath, keyName, false);
                    return key?.GetAttributeNode(ValueAttribute)?.Value;
                }
            }

            public void SetValue(string dataPath, string keyName, string value)
            {
                lock (this.document)
                {
                    this.Find(dataPath, keyName, true).SetAttribute(ValueAttribute, value ?? string.Empty);
                    this.Save();
                }
            }

            public IKeyValueSet[] GetAllKeyValueSets(string dataPath)
            {
                lock (this.document)
                {
                    var sets = new List<IKeyValueSet>();
                    XmlElement parent = this.Find(dataPath, null, false);
                    if (parent != null)
                    {
                        foreach (XmlNode child in parent.ChildNodes)
                        {
                            if (child is XmlElement element)
                            {
                                sets.Add(new DataStoreKeyValueSet(XmlConvert.DecodeName(element.LocalName), element.GetAttribute(ValueAttribute)));
                            }
                        }
                    }

                    return sets.ToArray();
                }
            }

            /// <summary>
            /// Walks the path and key below the root; create makes missing parts.
            /// </summary>
            private XmlElement Find(string dataPath, string keyName, bool create)
            {
                XmlElement current = this.document.DocumentElement;
                var parts = new List<string>((dataPath ?? string.Empty).Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries));
                if (!string.IsNullOrEmpty(keyName))
                {
                    parts.Add(keyName);
                }

                foreach (string part in parts)
                {
                    string name = XmlConvert.EncodeLocalName(part);
                    XmlElement next = current[name];
                    if (next == null)
                    {
                        if (!create)
                        {
                            return null;
                        }

                        next = (XmlElement)current.AppendChild(this.document.CreateElement(name));
                    }

                    current = next;
                }

                return current;
            }

            private void Save()
            {
                if (this.protection.HasValue)
                {
                    byte[] xml = Encoding.UTF8.GetBytes(this.document.OuterXml);
                    File.WriteAllText(this.fileName, Convert.ToBase64String(ProtectedData.Protect(xml, null, this.protection.Value)));
                }
                else
                {
                    this.document.Save(this.fileName);
                }
            }
        }
    }
}
