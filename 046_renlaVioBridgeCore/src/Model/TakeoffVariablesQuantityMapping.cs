/*
 * Models the mapping of takeoff variables onto target variable names within assignment passes,
 * along with the takeoff objects and resources involved. The summary classes are plain property
 * bags whose collections are created on first read. BridgeAssignmentPass, BridgeAssignmentResource
 * and BridgeAssignmentTakeoffObject implement IRStreamable. Their StreamIn loops over the reader
 * and looks up each property's keyword id in the current keyword array, falling back to the old
 * array when the lookup returns -1, then dispatches on that id. StreamOut walks only the current
 * keyword array and writes each property under that keyword's name. The two ModelBase-derived
 * classes set NotifyOnPropertyChange to false while streaming in.
 */
using System;
using System.ComponentModel;
using System.Linq;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Pairs an estimate item id and a generated quantity with a list of variable assignment
    /// summaries.
    /// </summary>
    public class BridgeAssignmentEstItemSummary
    {
        /// <summary>
        /// Stays null until the VariableAssignmentList getter first reads it.
        /// </summary>
        private System.Collections.ObjectModel.Collection<VariableAssignmentSummary> _variableAssignmentList;
        public BridgeAssignmentEstItemSummary()
        {
        }
        /// <summary>
        /// The variable list is not created here; the property getter creates it on first access.
        /// </summary>
        public BridgeAssignmentEstItemSummary(string estItemId, double quantityGenerated)
        {
            EstItemId = estItemId;
            QuantityGenerated = quantityGenerated;
        }
        public string EstItemId { get; set; }
        public double QuantityGenerated { get; set; }
        /// <summary>
        /// The getter creates an empty collection on first read, so callers can Add without a null
        /// check. The setter accepts null, and the next read then replaces it with a fresh empty
        /// collection.
        /// </summary>
        public System.Collections.ObjectModel.Collection<VariableAssignmentSummary> VariableAssignmentList
        {
            get
            {
                if (_variableAssignmentList == null)
                {
                    _variableAssignmentList = new System.Collections.ObjectModel.Collection<VariableAssignmentSummary>();
                }
                return _variableAssignmentList;
            }
            set
            {
                _variableAssignmentList = value;
            }
        }
    }

    /// <summary>
    /// Describes one mapping from a takeoff variable, identified by takeoff number and name, to a
    /// target variable name, with its value and an optional override value.
    /// </summary>
    public class VariableAssignmentSummary
    {
        /// <summary>
        /// Override for ActualFromValue; when null or empty, the getter falls back to
        /// VariableValue.
        /// </summary>
        private string _fromOverrideValue;
        public bool MappedToPrimaryMeasurement { get; set; }
        public bool MappedToSecondaryMeasurement { get; set; }
        public bool MissingTkoVariable { get; set; }
        public int FromTakeoffNumber { get; set; }
        public string FromVariableName { get; set; }
        public string ToVariableName { get; set; }
        public string VariableValue { get; set; }
        /// <summary>
        /// When the override is null or empty, the getter copies VariableValue into the backing
        /// field before returning it. The copy is stored, so a later change to VariableValue is not
        /// seen once a non-empty value has been cached. Example: VariableValue "12" and no override
        /// returns "12" and stores "12"; setting VariableValue to "15" afterwards still returns
        /// "12". If VariableValue is also empty, the field holds that empty value and the check
        /// runs again on the next read.
        /// </summary>
        public string ActualFromValue
        {
            get
            {
                if (string.IsNullOrEmpty(_fromOverrideValue))
                {
                    _fromOverrideValue = VariableValue;
                }
                return _fromOverrideValue;
            }
            set
            {
                _fromOverrideValue = value;
            }
        }
        public VariableAssignmentSummary()
        {
        }
        /// <summary>
        /// fromOverflowValue becomes the override; passing null or empty makes ActualFromValue fall
        /// back to variableValue on first read.
        /// </summary>
        public VariableAssignmentSummary(bool missingTkoVariable, int fromTakeoffNumber, string fromVariableName, string toVariableName, string variableValue, string fromOverflowValue)
        {
            MissingTkoVariable = missingTkoVariable;
            FromTakeoffNumber = fromTakeoffNumber;
            FromVariableName = fromVariableName;
            ToVariableName = toVariableName;
            VariableValue = variableValue;
            ActualFromValue = fromOverflowValue;
        }
    }
    /// <summary>
    /// Flat snapshot of a pass: primary takeoff number, secondary numbers, variable summaries and
    /// takeoff object summaries. Unlike the other collections here,
    /// SecondaryTakeoffNumberCollection is a plain auto-property and stays null until assigned.
    /// </summary>
    public class BridgeAssignmentPassSummary
    {
        private System.Collections.ObjectModel.Collection<VariableAssignmentSummary> _variableAssignmentList;
        private System.Collections.ObjectModel.Collection<BridgeAssignmentTakeoffObjectSummary> _primaryTakeoffObjectCollection;
        private System.Collections.ObjectModel.Collection<BridgeAssignmentTakeoffObjectSummary> _secondaryTakeoffObjectCollection;
        public BridgeAssignmentPassSummary() { }
        public int PrimaryTakeoffNumber { get; set; }
        public System.Collections.ObjectModel.Collection<int> SecondaryTakeoffNumberCollection { get; set; }
        public System.Collections.ObjectModel.Collection<VariableAssignmentSummary> VariableAssignmentList
        {
            get
            {
                if (_variableAssignmentList == null)
                {
                    _variableAssignmentList = new System.Collections.ObjectModel.Collection<VariableAssignmentSummary>();
                }
                return _variableAssignmentList;
            }
            set
            {
                _variableAssignmentList = value;
            }
        }
        /// <summary>
        /// Lazy creation, the same as VariableAssignmentList: reads never return null, even after a
        /// null is set.
        /// </summary>
        public System.Collections.ObjectModel.Collection<BridgeAssignmentTakeoffObjectSummary> PrimaryTakeoffObjectCollection
        {
            get
            {
                if (_primaryTakeoffObjectCollection == null)
                {
                    _primaryTakeoffObjectCollection = new System.Collections.ObjectModel.Collection<BridgeAssignmentTakeoffObjectSummary>();
                }
                return _primaryTakeoffObjectCollection;
            }
            set
            {
                _primaryTakeoffObjectCollection = value;
            }
        }
        public System.Collections.ObjectModel.Collection<BridgeAssignmentTakeoffObjectSummary> SecondaryTakeoffObjectCollection
        {
            get
            {
                if (_secondaryTakeoffObjectCollection == null)
                {
                    _secondaryTakeoffObjectCollection = new System.Collections.ObjectModel.Collection<BridgeAssignmentTakeoffObjectSummary>();
                }
                return _secondaryTakeoffObjectCollection;
            }
            set
            {
                _secondaryTakeoffObjectCollection = value;
            }
        }
    }

    /// <summary>
    /// Flat copy of a takeoff object's identity fields and description. IsPrimaryTko is not set by
    /// either constructor and defaults to false.
    /// </summary>
    public class BridgeAssignmentTakeoffObjectSummary
    {
        public BridgeAssignmentTakeoffObjectSummary()
        {
        }
        public BridgeAssignmentTakeoffObjectSummary(string tkoSystemId, string tkoProjectId, string tkoTypeId, string tkoId, int tkoRefId, string description)
        {
            TkoSystemId = tkoSystemId;
            TkoProjectId = tkoProjectId;
            TkoTypeId = tkoTypeId;
            Description = description;
            TkoRefId = tkoRefId;
            TkoId = tkoId;
        }
        public string TkoSystemId { get; set; }
        public string TkoProjectId { get; set; }
        public string TkoTypeId { get; set; }
        public string TkoId { get; set; }
        public int TkoRefId { get; set; }
        public string Description { get; set; }
        public bool IsPrimaryTko { get; set; }
    }
    /// <summary>
    /// Flat resource reference holding its id, resource type and description.
    /// </summary>
    public class BridgeAssignmentResourceSummary
    {
        public BridgeAssignmentResourceSummary()
        {
        }
        public BridgeAssignmentResourceSummary(string resourceId, ResourceType resourceType, string description)
        {
            ResourceId = resourceId;
            ResourceType = resourceType;
            Description = description;
        }
        public string ResourceId { get; set; }
        public ResourceType ResourceType { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Observable model of one pass, holding its primary and secondary takeoff objects and its
    /// variable assignments. Streaming covers only PrimaryTakeoffNumber,
    /// SecondaryTakeoffNumberCollection, VariableAssignmentList and PassId. The takeoff object
    /// collections, Index, MoveToNextVariable and the other flags are not persisted by StreamIn or
    /// StreamOut.
    /// </summary>
    public class BridgeAssignmentPass : ModelBase, IRStreamable
    {
        private System.Collections.ObjectModel.ObservableCollection<VariableAssignment> _variableAssignmentList;
        private System.Collections.ObjectModel.ObservableCollection<BridgeAssignmentTakeoffObject> _primaryTakeoffObjectCollection;
        private System.Collections.ObjectModel.ObservableCollection<BridgeAssignmentTakeoffObject> _secondaryTakeoffObjectCollection;
        /// <summary>
        /// Backing field for Index, whose setter raises a change notification.
        /// </summary>
        private int _index;
        /// <summary>
        /// When a move to next variable is requested, this holds the value of the variable accessed
        /// </summary>
        private string _lastAccessedVariableName;
        /// <summary>
        /// Created on first read by the SecondaryTakeoffNumberCollection getter.
        /// </summary>
        private System.Collections.ObjectModel.Collection<int> _secondaryTakeoffNumberCollection;
        /// <summary>
        /// Gets or sets whether the Pass using new Queueing or old queuing TkoPendingforSubmission system
        /// </summary>
        public bool UsesQueueudTkoPendingForSubmission { get; set; }
        /// <summary>
        /// Gets or sets the pass sequence identifier.
        /// </summary>
        /// <remarks>
        /// The pass sequence id refers to the number generated by ourselves for the
        /// purpose of marking a pass.
        /// </remarks>
        public int PassSequenceId { get; set; }
        /// <summary>
        /// Gets or sets the pass identifier.
        /// </summary>
        public string PassId { get; set; }
        /// <summary>
        /// Read and written under keyword id 0.
        /// </summary>
        public int PrimaryTakeoffNumber { get; set; }
        public System.Collections.ObjectModel.Collection<int> SecondaryTakeoffNumberCollection
        {
            get
            {
                if (_secondaryTakeoffNumberCollection == null)
                {
                    _secondaryTakeoffNumberCollection = new System.Collections.ObjectModel.Collection<int>();
                }
                return _secondaryTakeoffNumberCollection;
            }
            set
            {
                _secondaryTakeoffNumberCollection = value;
            }
        }
        /// <summary>
        /// The setter raises the "Index" notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }
        /// <summary>
        /// The setter raises notifications for both VariableAssignmentList and
        /// VariableAssignmentListView, because the view is derived from this same field. Adding
        /// items to the existing collection does not raise the view notification from this class.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<VariableAssignment> VariableAssignmentList
        {
            get
            {
                if (_variableAssignmentList == null)
                {
                    _variableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>();
                }
                return _variableAssignmentList;
            }
            set
            {
                _variableAssignmentList = value;
                OnPropertyChanged("VariableAssignmentList");
                OnPropertyChanged("VariableAssignmentListView");
            }
        }
        /// <summary>
        /// Returns collection of variables that are not marked for removal, for showing variables
        /// on the UI
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<VariableAssignment> VariableAssignmentListView
        {
            // Builds a new collection on every read, filtered to items whose IsRemoved is false.
            // Changes to the returned collection do not reach the underlying list, and each read
            // makes a full pass over it. When the field is null, an empty collection is returned
            // and the backing field is left null.
            get
            {
                if (_variableAssignmentList != null)
                {
                    return new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(_variableAssignmentList.Where(item => !item.IsRemoved));
                }
                return new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>();
            }
        }
        /// <summary>
        /// First primary takeoff object, or null. This reads the field directly, so unlike
        /// PrimaryTakeoffObjectCollection it does not create an empty collection.
        /// </summary>
        public BridgeAssignmentTakeoffObject PrimaryTakeoffObject
        {
            get
            {
                if (_primaryTakeoffObjectCollection == null) return null;
                return _primaryTakeoffObjectCollection.FirstOrDefault<BridgeAssignmentTakeoffObject>();
            }
        }
        /// <summary>
        /// Created on first read; the setter replaces the whole collection and raises a
        /// notification.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<BridgeAssignmentTakeoffObject> PrimaryTakeoffObjectCollection
        {
            get
            {
                if (_primaryTakeoffObjectCollection == null)
                {
                    _primaryTakeoffObjectCollection = new System.Collections.ObjectModel.ObservableCollection<BridgeAssignmentTakeoffObject>();
                }
                return _primaryTakeoffObjectCollection;
            }
            set
            {
                _primaryTakeoffObjectCollection = value;
                OnPropertyChanged("PrimaryTakeoffObjectCollection");
            }
        }
        /// <summary>
        /// Created on first read; the setter replaces the whole collection and raises a
        /// notification.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<BridgeAssignmentTakeoffObject> SecondaryTakeoffObjectCollection
        {
            get
            {
                if (_secondaryTakeoffObjectCollection == null)
                {
                    _secondaryTakeoffObjectCollection = new System.Collections.ObjectModel.ObservableCollection<BridgeAssignmentTakeoffObject>();
                }
                return _secondaryTakeoffObjectCollection;
            }
            set
            {
                _secondaryTakeoffObjectCollection = value;
                OnPropertyChanged("SecondaryTakeoffObjectCollection");
            }
        }
        /// <summary>
        /// When true, the pass is shifted to the next variable
        /// </summary>
        public bool MoveToNextVariable { get; set; }
        /// <summary>
        /// When a move to next variable is requested, this holds the value of the variable accessed
        /// </summary>
        public string LastAccessedVariableName
        {
            get { return _lastAccessedVariableName; }
            set { _lastAccessedVariableName = value; OnPropertyChanged("LastAccessedVariableName"); }
        }
        
        /// <summary>
        /// First assignment whose ToVariableName equals Constants.AssemblyDescriptionVariableName,
        /// using an exact, case-sensitive comparison. It searches the full list, so items marked
        /// IsRemoved can match, and it returns null when nothing matches.
        /// </summary>
        public VariableAssignment DescriptionVariable
        {
            get
            {
                var variablesAssignmentList = VariableAssignmentList;
                if (variablesAssignmentList == null) return null;
                return variablesAssignmentList.FirstOrDefault(a => a.ToVariableName == Constants.AssemblyDescriptionVariableName);
            }
        }
        /// <summary>
        /// Same lookup as DescriptionVariable, keyed on Constants.NotesVariableName; removed items
        /// are included and the result is null when nothing matches.
        /// </summary>
        public VariableAssignment NotesVariable
        {
            get
            {
                var variablesAssignmentList = VariableAssignmentList;
                if (variablesAssignmentList == null) return null;
                return variablesAssignmentList.FirstOrDefault(a => a.ToVariableName == Constants.NotesVariableName);
            }
        }
        /// <summary>
        /// Returns a new List holding the secondary objects, or an empty list when there are none.
        /// Adding to or removing from the result does not change SecondaryTakeoffObjectCollection.
        /// </summary>
        public System.Collections.Generic.List<BridgeAssignmentTakeoffObject> GetAllSecondaryTakeoffObjects()
        {
            System.Collections.Generic.List<BridgeAssignmentTakeoffObject> list = new System.Collections.Generic.List<BridgeAssignmentTakeoffObject>();
            if (HasSecondaryTko())
            {
                foreach (var item in SecondaryTakeoffObjectCollection)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        /// <summary>
        /// Returns a new List holding the primary objects, or an empty list when there are none.
        /// The result is detached from PrimaryTakeoffObjectCollection.
        /// </summary>
        public System.Collections.Generic.List<BridgeAssignmentTakeoffObject> GetAllPrimaryTakeoffObjects()
        {
            System.Collections.Generic.List<BridgeAssignmentTakeoffObject> list = new System.Collections.Generic.List<BridgeAssignmentTakeoffObject>();
            if (HasPrimaryTko())
            {
                foreach (var item in this.PrimaryTakeoffObjectCollection)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        /// <summary>
        /// True when the collection has at least one item. Reading through the property creates an
        /// empty collection if none existed.
        /// </summary>
        public bool HasPrimaryTko()
        {
            return PrimaryTakeoffObjectCollection != null && PrimaryTakeoffObjectCollection.Any<BridgeAssignmentTakeoffObject>();
        }
        /// <summary>
        /// True when the collection has at least one item. Reading through the property creates an
        /// empty collection if none existed.
        /// </summary>
        public bool HasSecondaryTko()
        {
            return SecondaryTakeoffObjectCollection != null && SecondaryTakeoffObjectCollection.Any<BridgeAssignmentTakeoffObject>();
        }
        public bool IsUpdated { get; set; }
        /// <summary>
        /// Walks the non-removed view and counts each non-hidden item up to and including the
        /// match, giving a 1-based position among visible items. Example: view [A hidden, B, C]
        /// with name "C": A adds 0, B makes 1, C makes 2, so the result is 2. A hidden match is not
        /// counted, so name "A" gives 0. When no name matches, the result is the count of all
        /// visible items. Name comparison is case-sensitive.
        /// </summary>
        public int GetVariableVisibleIndex(string variableName)
        {
            int index = 0;
            foreach (var item in VariableAssignmentListView)
            {
                //only increment index for non hidden variable
                if (!item.Hidden) index++;
                if (item.ToVariableName == variableName) break;
            }
            return index;
        }
        #region Streamable object members
        /// <summary>
        /// Reads properties until the reader is exhausted. Values append to the existing
        /// collections, so streaming into an already populated pass adds to its contents. Keyword
        /// ids other than 0 to 3 are skipped.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            NotifyOnPropertyChange = false;
            while (reader.MoveNext())
            {
                // Ids from the old array go through the same switch, so both arrays must assign
                // the same id to each property.
                var keywordId = reader.GetPropertyId(ModelSchema.BridgeAssignmentPassKeywordArray);
                /* Try getting it from the old one if 1st one is not found */
                if (keywordId == -1) keywordId = reader.GetPropertyId(ModelSchema.BridgeAssignmentPassKeywordArrayOld);
                switch (keywordId)
                {
                    case 0:
                        PrimaryTakeoffNumber = reader.ReadInteger();
                        break;
                    case 1:
                        // Each occurrence of keyword 1 appends one number, and duplicates are
                        // kept.
                        SecondaryTakeoffNumberCollection.Add(reader.ReadInteger());
                        break;
                    case 2:
                        // The nested object is consumed by VariableAssignment.StreamIn before the
                        // outer loop continues.
                        VariableAssignment varAssignment = new VariableAssignment();
                        varAssignment.StreamIn(reader);
                        VariableAssignmentList.Add(varAssignment);
                        break;
                    case 3:
                        PassId = reader.ReadString();
                        break;
                }
            }
            // This is reached only when the loop completes; an exception from the reader leaves
            // NotifyOnPropertyChange false.
            NotifyOnPropertyChange = true;
        }

        /// <summary>
        /// Writes keywords in the order of the current keyword array; the old array is never
        /// written. Collection keywords produce one entry per element and nothing at all when the
        /// collection is empty.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd keyword in ModelSchema.BridgeAssignmentPassKeywordArray.RKwdCollection)
            {
                string keywordName = keyword.Name;
                int keywordId = keyword.Id;
                switch (keywordId)
                {
                    case 0:
                        writer.WriteInteger(keywordName, PrimaryTakeoffNumber);
                        break;
                    case 1:
                        foreach (int num in SecondaryTakeoffNumberCollection)
                        {
                            writer.WriteInteger(keywordName, num);
                        }
                        break;
                    case 2:
                        // Each assignment is bracketed by ObjectBegin and ObjectEnd, which matches
                        // the nested read for keyword 2 in StreamIn. The full list is written,
                        // including items marked IsRemoved.
                        foreach (VariableAssignment varAssign in VariableAssignmentList)
                        {
                            /* Write array */
                            writer.ObjectBegin(keywordName);
                            varAssign.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case 3:
                        writer.WriteString(keywordName, PassId);
                        break;
                }
            }

        }
        #endregion
    }

    /// <summary>
    /// Resource reference with an id, a type and several description variants. It streams keyword
    /// ids 0 to 4 and, unlike the pass, does not derive from ModelBase, so it raises no
    /// notifications.
    /// </summary>
    public class BridgeAssignmentResource : IRStreamable
    {
        /// <summary>
        /// Override for ModifiedDescription; a null or whitespace value falls back to Description.
        /// </summary>
        private string _modifiedDescription;
        /// <summary>
        /// Override for FullDescription; a null or empty value falls back to Description.
        /// </summary>
        private string _fullDescription;

        public string ResourceId { get; set; }
        public ResourceType ResourceType { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Returns Description when the stored value is null or empty. As a result, StreamOut
        /// writes Description under keyword 4 when no full description was set.
        /// </summary>
        public string FullDescription
        {
            get
            {
                if (string.IsNullOrEmpty(_fullDescription)) return Description;
                return _fullDescription;
            }
            set
            {
                _fullDescription = value;
            }
        }

        public string AppendedDescription { get; set; }


        /// <summary>
        /// Falls back on null, empty or whitespace, which is wider than FullDescription's
        /// null-or-empty check. This value is not streamed.
        /// </summary>
        public string ModifiedDescription
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this._modifiedDescription)) return this.Description;
                return this._modifiedDescription;
            }
            set
            {
                _modifiedDescription = value;
            }
        }

        /// <summary>
        /// True when ResourceId contains three consecutive underscores. A null ResourceId throws
        /// NullReferenceException.
        /// </summary>
        public bool IsOneTimeItem
        {
            get
            {
                if (this.ResourceId.Contains("___")) return true;
                return false;
            }
        }
        #region IRStreamable Members
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                var keywordId = reader.GetPropertyId(ModelSchema.BridgeAssignmentResourceKeywordArray);
                /* Try getting it from the old one if 1st one is not found */
                if (keywordId == -1) keywordId = reader.GetPropertyId(ModelSchema.BridgeAssignmentResourceKeywordArrayOld);
                switch (keywordId)
                {
                    case 0:
                        ResourceId = reader.ReadString();
                        break;
                    case 1:
                        // The type is stored as a single character. Only the first character is
                        // used, and an empty string throws IndexOutOfRangeException.
                        ResourceType = EnumHelper.GetResourceTypeFromDbChar(reader.ReadString()[0]);
                        break;
                    case 2:
                        Description = reader.ReadString();
                        break;
                    case 3:
                        AppendedDescription = reader.ReadString();
                        break;
                    case 4:
                        FullDescription = reader.ReadString();
                        break;

                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd keyword in ModelSchema.BridgeAssignmentResourceKeywordArray.RKwdCollection)
            {
                string keywordName = keyword.Name;
                int keywordId = keyword.Id;
                switch (keywordId)
                {
                    case 0:
                        writer.WriteString(keywordName, ResourceId);
                        break;
                    case 1:
                        // Invariant culture keeps the written character independent of the current
                        // locale; this is the counterpart of case 1 in StreamIn.
                        writer.WriteString(keywordName, EnumHelper.ToDbChar(this.ResourceType).ToString(System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case 2:
                        writer.WriteString(keywordName, Description);
                        break;
                    case 3:
                        writer.WriteString(keywordName, AppendedDescription);
                        break;
                    case 4:
                        // Writes the getter's result, which falls back to Description.
                        writer.WriteString(keywordName, FullDescription);
                        break;
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// Observable takeoff object carrying identity fields, a variable collection, a project, and
    /// validity and selection flags. Streaming covers only the six identity and description fields.
    /// </summary>
    public class BridgeAssignmentTakeoffObject : ModelBase, IEquatable<BridgeAssignmentTakeoffObject>, ICloneable<BridgeAssignmentTakeoffObject>, IRStreamable
    {
        private string _description;
        private System.Collections.ObjectModel.ObservableCollection<TakeoffVariableDto> _takeoffVariableCollection;
        private bool _isDeleted;
        /// <summary>
        /// Created on first read of TkoProject, using new BridgrenlaVioProject(false).
        /// </summary>
        private BridgrenlaVioProject _tkoProject;
        private bool _isValid;
        private string _errorInfo;
        /// <summary>
        /// IsValid starts as true here; any other field is left at its default.
        /// </summary>
        public BridgeAssignmentTakeoffObject()
        {
            IsValid = true;
        }
        /// <summary>
        /// Marshal specific property used to mark TKO as mock data
        /// </summary>
        public bool IsMockData { get; set; }
        public short UsedCount { get; set; }
        public string TkoSystemId { get; set; }
        public string TkoProjectId { get; set; }
        public string TkoTypeId { get; set; }
        public int TkoRefId { get; set; }
        public string TkoId { get; set; }
        public string DefaultUnit { get; set; }
        /// <summary>
        /// The default size variable name for pull out and measurement magnitude comparison
        /// </summary>
        public string DefaultQuantityVariableName { get; set; }
        /// <summary>
        /// The default size variable value for pull out and measurement magnitude comparison
        /// </summary>
        /// <remarks>
        /// This is not actually the BridgeAssignedTakeoffObject size, but just a representaiton of it for speed comparison
        /// </remarks>
        public double DefaultQuantityValue { get; set; }
        public string CreatedBy { get; set; }
        public bool IsLoaded { get; set; }
        public BridgrenlaVioProject TkoProject
        {
            get
            {
                if (_tkoProject == null)
                {
                    _tkoProject = new BridgrenlaVioProject(false);
                }
                return _tkoProject;
            }
            set
            {
                _tkoProject = value;
            }
        }

        public bool IsSelected { get; set; }

        public bool IsValid
        {
            get
            {
                if (!_isValid) return false;
                return _isValid;
            }
            set { _isValid = value; }
        }

        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set { _errorInfo = value; }
        }

        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                _isDeleted = value;
                OnPropertyChanged("IsDeleted");
            }
        }

        /// <summary>
        /// Property used to compute where to use original description and custom description
        /// </summary>
        public string OriginalDescription { get; set; }

        /// <summary>
        /// Property used to track changes made to the original description
        /// </summary>
        public string DrawingDescription { get; set; }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Returns the variable whose name exactly equals Constants.TkoDescriptionVariableName.
        /// When it is absent, a new empty TakeoffVariableDto is returned, so the result is never
        /// null. That new instance is not added to the collection, so edits to it are not kept.
        /// </summary>
        public TakeoffVariableDto TkoDescription
        {
            get
            {
                return TakeoffVariableCollection.
                    FirstOrDefault(a => a.VariableName == renlaVio.Bridge.Common.Constants.TkoDescriptionVariableName) ?? new TakeoffVariableDto();
            }
        }

        /// <summary>
        /// Created on first read. The setter accepts null, and the next read then creates a fresh
        /// empty collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TakeoffVariableDto> TakeoffVariableCollection
        {
            get
            {
                return _takeoffVariableCollection ?? (_takeoffVariableCollection = new System.Collections.ObjectModel.ObservableCollection<TakeoffVariableDto>());
            }
            set
            {
                _takeoffVariableCollection = value;
                OnPropertyChanged("TakeoffVariableCollection");
            }
        }

        /// <summary>
        /// Matches names case-insensitively under the current culture, unlike TkoDescription's
        /// exact match.
        /// </summary>
        public bool VariableExists(string variableName)
        {
            if (TakeoffVariableCollection == null) return false;
            return TakeoffVariableCollection.Any(a => string.Equals(a.VariableName, variableName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Returns the trimmed Quantity of the first case-insensitive name match, or an empty
        /// string when there is no match or Quantity is null. Example: Quantity " 12.5 " gives
        /// "12.5".
        /// </summary>
        public string GetVariableValue(string variableName)
        {
            if (TakeoffVariableCollection == null) return string.Empty;
            var quantityMappingProjectVariable = TakeoffVariableCollection.
                FirstOrDefault(a => string.Equals(a.VariableName, variableName, StringComparison.CurrentCultureIgnoreCase));
            return quantityMappingProjectVariable != null ? quantityMappingProjectVariable.Quantity?.Trim() ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// First case-insensitive name match, or null.
        /// </summary>
        public TakeoffVariableDto GetVariable(string variableName)
        {
            if (TakeoffVariableCollection == null) return null;
            return TakeoffVariableCollection.
                FirstOrDefault(a => string.Equals(a.VariableName, variableName, StringComparison.CurrentCultureIgnoreCase));
        }

        #region IEquatable<BridgeAssignedTakeoffObject> Members

        /// <summary>
        /// Identity is TkoSystemId, TkoProjectId and TkoRefId, with the strings compared ordinally.
        /// TkoTypeId, TkoId and Description do not affect equality.
        /// </summary>
        public bool Equals(BridgeAssignmentTakeoffObject other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(this.TkoSystemId, other.TkoSystemId) && string.Equals(this.TkoProjectId, other.TkoProjectId) && this.TkoRefId == other.TkoRefId;
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a derived type never equals a
        /// base instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((BridgeAssignmentTakeoffObject)obj);
        }

        /// <summary>
        /// Hashes only the system and project ids. These are a subset of the Equals fields, so
        /// equal objects get equal hashes, while objects that differ only in TkoRefId share a hash.
        /// The unchecked block lets the multiply-by-397 overflow wrap instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((TkoSystemId != null ? TkoSystemId.GetHashCode() : 0) * 397) ^ (TkoProjectId != null ? TkoProjectId.GetHashCode() : 0);
            }
        }
        /// <summary>
        /// Copies the identity fields and Description, assigns the result of TkoProject.Clone()
        /// (reading TkoProject first creates one if missing), and adds a Clone of each variable.
        /// Flags, defaults, descriptions other than Description, ErrorInfo and UsedCount are not
        /// copied, so IsValid is true from the constructor and the others take their defaults.
        /// </summary>
        public BridgeAssignmentTakeoffObject Clone()
        {
            BridgeAssignmentTakeoffObject tkoObject = new BridgeAssignmentTakeoffObject();
            tkoObject.TkoSystemId = this.TkoSystemId;
            tkoObject.TkoProjectId = this.TkoProjectId;
            tkoObject.TkoTypeId = this.TkoTypeId;
            tkoObject.TkoRefId = this.TkoRefId;
            tkoObject.TkoId = this.TkoId;
            tkoObject.TkoProject = this.TkoProject.Clone();
            tkoObject.Description = this.Description;
            foreach (TakeoffVariableDto var in this.TakeoffVariableCollection)
            {
                tkoObject.TakeoffVariableCollection.Add(var.Clone());
            }
            return tkoObject;
        }
        #endregion
        #region Streamable object members
        /// <summary>
        /// Reads only the identity fields and Description; variables and the project are left
        /// untouched. An exception from the reader leaves NotifyOnPropertyChange false.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            NotifyOnPropertyChange = false;
            while (reader.MoveNext())
            {
                var keywordId = reader.GetPropertyId(ModelSchema.BridgeAssignmentTakeoffObjectKeywordArray);
                /* Try getting it from the old one if 1st one is not found */
                if (keywordId == -1) keywordId = reader.GetPropertyId(ModelSchema.BridgeAssignmentTakeoffObjectKeywordArrayOld);
                switch (keywordId)
                {
                    case 0:
                        TkoSystemId = reader.ReadString();
                        break;
                    case 1:
                        TkoProjectId = reader.ReadString();
                        break;
                    case 2:
                        TkoId = reader.ReadString();
                        break;
                    case 3:
                        TkoTypeId = reader.ReadString();
                        break;
                    case 4:
                        TkoRefId = reader.ReadInteger();
                        break;
                    case 5:
                        Description = reader.ReadString();
                        break;
                }
            }
            NotifyOnPropertyChange = true;
        }

        /// <summary>
        /// Writes the same six fields in the order of the current keyword array, using the same ids
        /// as StreamIn.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd keyword in ModelSchema.BridgeAssignmentTakeoffObjectKeywordArray.RKwdCollection)
            {
                string keywordName = keyword.Name;
                int keywordId = keyword.Id;
                switch (keywordId)
                {
                    case 0:
                        writer.WriteString(keywordName, TkoSystemId);
                        break;
                    case 1:
                        writer.WriteString(keywordName, TkoProjectId);
                        break;
                    case 2:
                        writer.WriteString(keywordName, TkoId);
                        break;
                    case 3:
                        writer.WriteString(keywordName, TkoTypeId);
                        break;
                    case 4:
                        writer.WriteInteger(keywordName, TkoRefId);
                        break;
                    case 5:
                        writer.WriteString(keywordName, Description);
                        break;
                }
            }

        }
        #endregion
    }
    /// <summary>
    /// Treats two takeoff objects as equal when system id, project id and type id match. This
    /// differs from BridgeAssignmentTakeoffObject.Equals, which uses TkoRefId in place of type id,
    /// so results depend on which comparison a collection or LINQ call uses.
    /// </summary>
    public class BridgeAssignmentTakeoffObjectComparer : System.Collections.Generic.IEqualityComparer<BridgeAssignmentTakeoffObject>
    {
        public bool Equals(BridgeAssignmentTakeoffObject tko1, BridgeAssignmentTakeoffObject tko2)
        {
            //sanity checks first
            if (ReferenceEquals(tko1, tko2)) return true;
            // Both-null was already handled by ReferenceEquals, so here exactly one side is null.
            if (tko1 == null || tko2 == null) return false;

            if (tko1.TkoSystemId == tko2.TkoSystemId
                && tko1.TkoProjectId == tko2.TkoProjectId
                && tko1.TkoTypeId == tko2.TkoTypeId)
                return true;
            return false;
        }
        public int GetHashCode(BridgeAssignmentTakeoffObject tko)
        {
            //sanity checks first
            if (tko == null) return 0;
            // Null fields concatenate as empty strings. Different splits such as ("AB","C","D")
            // and ("A","BC","D") produce the same string and hash while Equals is false; this only
            // causes a hash collision.
            return (tko.TkoSystemId + tko.TkoProjectId + tko.TkoTypeId).GetHashCode();
        }
    }
}
