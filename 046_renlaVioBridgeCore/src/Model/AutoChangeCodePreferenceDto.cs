/*
 * Holds one estimating system's settings for filling fields automatically: text for the
 * description and assembly notes, a location code and a list of WBS codes, each switched on by an
 * IsXRequired flag. Setters raise change notifications through ModelBase so the UI can bind to
 * them. GetAllFields names the fields to update, and TryGetValue then returns the trimmed value
 * for each name, so callers take the list first and look up values by those names. AddWbsCode and
 * RemoveWbsCode change the WBS list and raise HasWbsCodes themselves, because the list's own
 * change events don't raise it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Common;

// ReSharper disable CheckNamespace
namespace renlaVio.Bridge.Core.Model
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Holds Standard Estimate ID, Name, silent groups field name, Dsp#, current description, 
    /// WBS1-6 & flag are respective validations allowed during save
    /// </summary>
    public class AutoChangeCodePreferenceDto : ModelBase
    {
        #region class fields

        private string _estSystemId;
        private string _estSystemName;
        private string _appendDescription;
        private string _assemblyNotes;
        private string _locationCode;
        private bool _isDescriptionRequired;
        private bool _isAssemblyNotesRequired;
        private bool _isWbsRequired;
        private bool _isLocationRequired;
        /// <summary>
        /// Created empty by the constructor, so it is non-null unless a caller assigns null.
        /// </summary>
        private ObservableCollection<WbsCodePreferenceDto> _wbsCodePreferenceCollection;
        #endregion

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public AutoChangeCodePreferenceDto()
        {
            // Goes through the setter, so construction also raises the WbsCodePreferenceCollection
            // and HasWbsCodes notifications.
            if (WbsCodePreferenceCollection == null)
            {
                WbsCodePreferenceCollection = new ObservableCollection<WbsCodePreferenceDto>();
            }
        }

        #endregion

        #region properties
        /// <summary>
        /// Is truncation allowed.
        /// </summary>
        public bool TruncateAllowed { get; set; }

        /// <summary>
        /// Gets / sets est system id
        /// </summary>
        public string EstSystemId
        {
            get
            {
                return _estSystemId;
            }

            set
            {
                _estSystemId = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Gets / sets est system name
        /// </summary>
        public string EstSystemName
        {
            get
            {
                return _estSystemName;
            }

            set
            {
                _estSystemName = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets / sets AppendDescription
        /// </summary>
        public string AppendDescription
        {
            get
            {
                return _appendDescription;
            }

            set
            {
                _appendDescription = value;
                OnPropertyChanged("AppendDescription");
            }
        }

        /// <summary>
        /// Gets / sets AssemblyNotes
        /// </summary>
        public string AssemblyNotes
        {
            get
            {
                return _assemblyNotes;
            }

            set
            {
                _assemblyNotes = value;
                OnPropertyChanged("AssemblyNotes");
            }
        }

        /// <summary>
        /// Is Description Required
        /// </summary>
        public bool IsDescriptionRequired
        {
            get
            {
                return _isDescriptionRequired;
            }

            set
            {
                _isDescriptionRequired = value;
                OnPropertyChanged("IsDescriptionRequired");
            }
        }

        /// <summary>
        /// Is AssemblyNotes Required
        /// </summary>
        public bool IsAssemblyNotesRequired
        {
            get
            {
                return _isAssemblyNotesRequired;
            }

            set
            {
                _isAssemblyNotesRequired = value;
                OnPropertyChanged("IsAssemblyNotesRequired");
            }
        }

        /// <summary>
        /// Gets / sets IsLocationRequired flag.
        /// </summary>
        public bool IsLocationRequired
        {
            get
            {
                return _isLocationRequired;
            }

            set
            {
                _isLocationRequired = value;
                OnPropertyChanged("IsLocationRequired");
            }
        }

        /// <summary>
        /// Gets / sets _isWbsRequired flag
        /// </summary>
        public bool IsWBSRequired
        {
            get
            {
                return _isWbsRequired;
            }

            set
            {
                _isWbsRequired = value;
                OnPropertyChanged("IsWBSRequired");
            }
        }

        /// <summary>
        /// Gets / sets LocationCode
        /// </summary>
        public string LocationCode
        {
            get
            {
                return _locationCode;
            }

            set
            {
                _locationCode = value;
                OnPropertyChanged("LocationCode");
            }
        }

        /// <summary>
        /// Is any wbs validations failing.
        /// </summary>
        public bool InValidWbsCodeExists
        {
            get
            {
                // Entries are checked only while WBS is enabled; with it off, invalid entries are
                // ignored and the result is false.
                if (IsWBSRequired && (WbsCodePreferenceCollection != null))
                {
                    return WbsCodePreferenceCollection.Any(a => !a.IsValid);
                }

                return false;
            }
        }

        /// <summary>
        /// Name of the field that receives LocationCode; GetAllFields returns it and TryGetValue
        /// compares fieldName against it.
        /// </summary>
        public string LocationFieldName { get; set; }

        /// <summary>
        /// returns true if wbscode selected by user.
        /// </summary>
        public bool HasWbsCodes
        {
            get
            {
                // False for both a null list and an empty one.
                return (WbsCodePreferenceCollection != null) && WbsCodePreferenceCollection.Any();
            }
        }

        /// <summary>
        /// Gets / sets wbs code collection
        /// </summary>
        public ObservableCollection<WbsCodePreferenceDto> WbsCodePreferenceCollection
        {
            get
            {
                return _wbsCodePreferenceCollection;
            }

            set
            {
                _wbsCodePreferenceCollection = value;
                OnPropertyChanged("WbsCodePreferenceCollection");
                // HasWbsCodes depends on the list, so replacing the list raises it too; adding or
                // removing items does not pass through here.
                OnPropertyChanged("HasWbsCodes");
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Is any data available in the table
        /// </summary>
        /// <returns></returns>
        public bool IsDataAvailable()
        {
            // True when at least one enabled part holds non-blank text. Example: only
            // IsLocationRequired is on and LocationCode is "  ", so the result is false. The WBS
            // branch expects a non-null list.
            return (IsDescriptionRequired && !String.IsNullOrWhiteSpace(AppendDescription))
                || (IsAssemblyNotesRequired && !String.IsNullOrWhiteSpace(AssemblyNotes))
                || (IsLocationRequired && !String.IsNullOrWhiteSpace(LocationCode))
                || ( IsWBSRequired && WbsCodePreferenceCollection.Any(a => !String.IsNullOrWhiteSpace(a.Value)));
        }

        /// <summary>
        /// Get list of fields for which we want to update silent fields.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllFields()
        {
            var toreturn = new List<string>();
            // The location field is listed whenever location is enabled, even with an empty
            // LocationCode, and TryGetValue then returns false for it.
            if (IsLocationRequired)
            {
                toreturn.Add(LocationFieldName);
            }

            if (IsWBSRequired)
            {
                // A WBS name is listed only when its value is non-empty; a value of only spaces
                // still counts here, but TryGetValue trims it to "" and returns false.
                toreturn.AddRange(WbsCodePreferenceCollection.Where(a => !String.IsNullOrEmpty(a.Value)).Select(a => a.Name));
            }

            return toreturn;
        }

        public bool TryGetValue(string fieldName, out string newValue)
        {
            // The out value stays empty on every false return.
            newValue = String.Empty;
            // Trimming writes back through the setter, so every call stores the trimmed code and
            // raises LocationCode.
            LocationCode = LocationCode?.Trim();
            // Location is checked first: if fieldName matches LocationFieldName but the code is
            // empty or location is off, the method goes on to look for a WBS entry with the same
            // name.
            if (fieldName == LocationFieldName && (!String.IsNullOrEmpty(LocationCode)) && IsLocationRequired)
            {
                newValue = LocationCode;
                return true;
            }
            if (IsWBSRequired)
            {
                // Exact, case-sensitive name match; the first entry with that name is used.
                var wbs = WbsCodePreferenceCollection.FirstOrDefault(a => String.Equals(a.Name, fieldName));
                if (wbs != null)
                {
                    // The trimmed value is stored back in the entry, so " A1 " becomes "A1" and is
                    // returned, while "   " becomes "" and the method returns false.
                    wbs.Value = wbs.Value?.Trim();
                    if (!String.IsNullOrEmpty(wbs.Value))
                    {
                        newValue = wbs.Value;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Removes WBS code 
        /// </summary>
        /// <param name="name"></param>
        public void RemoveWbsCode(string name)
        {
            // An unknown name gives null, and removing null changes nothing; HasWbsCodes is raised
            // either way.
            var dto = WbsCodePreferenceCollection.FirstOrDefault(a => a.Name == name);
            WbsCodePreferenceCollection.Remove(dto);
            OnPropertyChanged("HasWbsCodes");
        }

        /// <summary>
        /// Adds a WBS code
        /// </summary>
        /// <param name="wbsCode"></param>
        public void AddWbsCode(string wbsCode)
        {
            // Skips the add when the list is null, the code is empty, or an entry with that exact
            // name already exists; the new entry has only its Name set.
            if (WbsCodePreferenceCollection != null && !String.IsNullOrEmpty(wbsCode) && WbsCodePreferenceCollection.All(a => a.Name != wbsCode))
            {
                WbsCodePreferenceCollection.Add(new WbsCodePreferenceDto { Name = wbsCode });
                OnPropertyChanged("HasWbsCodes");
            }
        }
        #endregion
    }
}
