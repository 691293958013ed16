/*
 * Defines data contracts for code change settings: a named WBS code with a value, and a preference
 * that groups description, assembly notes, location and WBS options with a list of such WBS
 * entries. Both types implement IExtensibleDataObject, so members unknown to the current contract
 * are kept in extension data and written back on the next save. IsAnyFieldActive combines the
 * flags and the WBS list to tell whether any field is switched on.
 * AutoChangeCodePreferenceCollection is a plain list of these preferences.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    [DataContract()]
    public class WbsCodePreference : IExtensibleDataObject
    {
        #region IExtensibleDataObject Members

        private ExtensionDataObject _serializationData;
        ExtensionDataObject IExtensibleDataObject.ExtensionData { get { return _serializationData; } set { _serializationData = value; } }

        #endregion


        [DataMember()]
        public string Name { get; set; }
        /// <summary>
        /// Built from Name for display; for example, "Phase" gives "Phase :". Like IsValid, it has
        /// no DataMember attribute and is never stored.
        /// </summary>
        public string DisplayName { get { return string.Format("{0} :", Name); } }
        public bool IsValid { get; set; }
        [DataMember()]
        public string Value { get; set; }
    }

    [DataContract()]
    public class AutoChangeCodePreference : IExtensibleDataObject
    {
        #region Constructors

        public AutoChangeCodePreference()
        {
            // Only new instances get this empty list. Deserialization skips the constructor, so
            // the list is null when the stored data lacks it.
            WbsCodePreferenceCollection = new List<WbsCodePreference>();
        }

        #endregion Constructors

        #region IExtensibleDataObject Members

        private ExtensionDataObject _serializationData;
        ExtensionDataObject IExtensibleDataObject.ExtensionData { get { return _serializationData; } set { _serializationData = value; } }

        #endregion


        [DataMember()]
        public string AppendDescription { get; set; }
        [DataMember()]
        public string AssemblyNotes { get; set; }
        [DataMember()]
        public string LocationCode { get; set; }

        private string _estSystemId;
        [DataMember()]
        public string EstSystemId
        {
            get { return _estSystemId; }
            set { _estSystemId = value; }
        }

        private string _estSystemName;
        /// <summary>
        /// This property has no DataMember attribute, so it is not saved and is null after loading.
        /// </summary>
        public string EstSystemName
        {
            get { return _estSystemName; }
            set { _estSystemName = value; }
        }

        private bool _isDescriptionRequired;
        [DataMember()]
        public bool IsDescriptionRequired
        {
            get { return _isDescriptionRequired; }
            set { _isDescriptionRequired = value; }
        }

        private bool _isAssemblyNotesRequired;
        [DataMember()]
        public bool IsAssemblyNotesRequired
        {
            get { return _isAssemblyNotesRequired; }
            set { _isAssemblyNotesRequired = value; }
        }

        private bool _isLocationRequired;
        [DataMember()]
        public bool IsLocationRequired
        {
            get { return false; }  //Location code can't be changed from version 2.12
            set { _isLocationRequired = value; }
        }

        private bool _isWBSRequired;
        [DataMember()]
        public bool IsWBSRequired
        {
            get { return false; }  //WBS code can't be changed from version 2.12
            set { _isWBSRequired = value; }
        }

        [DataMember()]
        public List<WbsCodePreference> WbsCodePreferenceCollection { get; set; }

        #region --Public methods--

        /// <summary>
        /// The location and WBS getters return false, so the result depends only on
        /// IsDescriptionRequired and IsAssemblyNotesRequired. The null check keeps the WBS branch
        /// from throwing on a loaded instance that has no list.
        /// </summary>
        public bool IsAnyFieldActive()
        {
            return IsDescriptionRequired ||
                    IsAssemblyNotesRequired ||
                    IsLocationRequired ||
                    (IsWBSRequired && WbsCodePreferenceCollection != null && WbsCodePreferenceCollection.Any());
        }

        #endregion --Public methods--
    }

    public class AutoChangeCodePreferenceCollection : List<AutoChangeCodePreference>
    {
        #region Constructors

        public AutoChangeCodePreferenceCollection()
        {
        }

        #endregion
    }

}
