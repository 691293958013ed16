/*
 * Holds free-form string settings keyed by name, plus an application name that defaults to
 * "BRIDGE", as a data contract whose members are written in the given Order. Save and Get work on
 * the UnknownSettings dictionary. The OnDeserializing hook gives each loaded instance an empty
 * dictionary before stored entries are read.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    [DataContract]
    public class BridgeProgramDataSettings : IExtensibleDataObject
    {
        #region Constructors
        public BridgeProgramDataSettings()
        {
            ApplicationName = "BRIDGE";
        }
        #endregion

        #region Properties
        [DataMember(Order = 1)]
        public string ApplicationName { get; set; }

        [DataMember(Order = 2)]
        public Dictionary<string, string> UnknownSettings { get; set; } 

       ExtensionDataObject IExtensibleDataObject.ExtensionData
        {
            get;
            set;
        }
        #endregion

       #region Public methods

        /// <summary>
        /// Removing the old entry before adding makes Save overwrite the value instead of throwing
        /// on a duplicate key. A null key still throws from the dictionary.
        /// </summary>
        public void Save(string key, string value)
        {
            if (UnknownSettings == null)
                UnknownSettings = new Dictionary<string, string>();

            if (UnknownSettings.ContainsKey(key))
                UnknownSettings.Remove(key);
            UnknownSettings.Add(key, value);
        }

        /// <summary>
        /// Returns an empty string when the key is missing or no dictionary exists, so a stored
        /// empty value looks the same as an absent one.
        /// </summary>
        public string Get(string key)
        {
            if (UnknownSettings != null && UnknownSettings.ContainsKey(key))
                return UnknownSettings[key];
            return string.Empty;
        }

        #endregion

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)// - this method is called during object deserialization.
        {
            UnknownSettings = new Dictionary<string,string>();
        }
    }
}
