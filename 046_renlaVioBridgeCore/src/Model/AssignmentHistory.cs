/*
 * Keeps one assignment history record: which takeoff object types (one primary plus any
 * secondaries in TkoCollection) feed an estimating resource, and how variables in AssignList, the
 * estimating item list and the two header-drop lists are mapped to primary or secondary
 * measurements. The Add*Tko and Add*VariableMapping methods remove a matching entry before
 * appending, so when only they add entries there is one primary TKO, one secondary per takeoff
 * object type and one mapping per target variable name. StreamIn reads keyword-tagged values
 * through the RStream reader, accepting ids from the current or the old keyword array.
 * OnStreamInCompleted then back-fills missing TKO types on mappings and builds a primary TKO entry
 * when the stream carried none. StreamOut writes every field in current-schema order, and two
 * comparers define equality by takeoff keys or by estimating resource keys.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Represents the assignment history
    /// </summary>
    public class AssignmentHistory : ModelBase, IRStreamable
    {
        #region Keyword Ids

        /// <summary>
        /// Numeric ids that StreamIn and StreamOut compare with the ids the RStream schema arrays
        /// give for each keyword name; changing a value here remaps which property a stored keyword
        /// fills or which keyword a property is written under.
        /// </summary>
        private enum Keywords
        {
            TakeoffSystemId = 0,
            EstSystemId = 1,
            TakeoffObjectType = 2,
            EstResourceId = 3,
            EstResourceTypeDbChar = 4,
            EstResourceDesc = 5,
            AssignList = 6,
            EstItemList = 7,
            AssignmentHistoryTypeDbChar = 8,
            ItemHeaderDropInfo = 9,
            AssignmentHistoryCatalogId = 10,
            TkoVariableCollection = 11,
            ResourceVariableCollection = 12,
            AppendAssemblyDescription = 13,
            ItemVariableCollection = 14,
            TkoCollection = 15,
            ItemTableHeaderDropInfo = 16
        }

        #endregion Keyword Ids

        #region Private Members

        private bool _isSelected;
        private string _errorInfo;
        private bool _isResource;
        private string _desc;
        private ICollection<VariableAssignment> _assignList;
        private ICollection<VariableAssignment> _itemHeaderDropInfo;
        private ICollection<AssignmentEstItem> _estItemList;
        /// <summary>
        /// Starts as an empty collection even before the constructor runs, and the constructor
        /// replaces it with another empty one, so a new instance has a non-null TKO list until a
        /// caller sets null.
        /// </summary>
        private ICollection<HistoryTko> _tkoCollection = new System.Collections.ObjectModel.Collection<HistoryTko>();
        private string _assignmentHistoryCatalogId;
        private ICollection<HistoryVariable> _tkoVariableCollection;
        private ICollection<HistoryVariable> _itemVariableCollection;
        private ICollection<HistoryVariable> _resourceVariableCollection;
        private bool _hasSecondaryTko;
        private bool _propertyChangeNotificationEnabled = true;
        private ICollection<ItemTableVariableAssignment> _itemTableHeaderDropInfo;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Check if the system data has to be reloaded from the database - ITEM VARIABLE.
        /// </summary>
        public bool ReloadItemVariableHistory { get; set; }

        /// <summary>
        /// Check if the system data has to be reloaded from the database - TKO VARIABLE.
        /// </summary>
        public bool ReloadTkoVariableHistory { get; set; }

        /// <summary>
        /// Indicates if the AssignmentHistoryType is modified
        /// </summary>
        public bool IsAssignmentHistoryTypeModified { get; set; }

        /// <summary>
        /// Indicates if the Resources and/or variables/tko mapping were modified
        /// </summary>
        public bool IsMappingModified { get; set; }

        /// <summary>
        /// If true, append assembly description
        /// </summary>
        public bool AppendAssemblyDescription { get; set; }

        /// <summary>
        /// the Takeoff system id
        /// </summary>
        public string TakeoffSystemId { get; set; }

        /// <summary>
        /// Indicates if the node is a dummy node
        /// </summary>
        public bool IsDummyNode { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Parent node Id
        /// </summary>
        public string ParentNodeId { get; set; }

        /// <summary>
        /// the estimating system id
        /// </summary>
        public string EstSystemId { get; set; }

        /// <summary>
        /// the takeoff object type
        /// </summary>
        public string TakeoffObjectType { get; set; }

        /// <summary>
        /// the estimating resource id
        /// </summary>
        public string EstResourceId { get; set; }

        /// <summary>
        /// Enum form of the resource type: StreamIn derives it from EstResourceTypeDbChar, and
        /// StreamOut recomputes EstResourceTypeDbChar from it, so this enum is the value that
        /// actually gets persisted.
        /// </summary>
        public ResourceType EstResourceType { get; set; }

        /// <summary>
        /// the estimating systen desc
        /// </summary>
        public string EstResourceDesc { get; set; }

        /// <summary>
        /// the assignment history catalog id
        /// </summary>
        public string AssignmentHistoryCatalogId
        {
            get { return _assignmentHistoryCatalogId; }
            set
            {
                // Null and empty are both rejected with ArgumentNullException, so the constructor
                // and StreamIn throw when handed such an id; whitespace-only text is accepted.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("AssignmentHistoryCatalogId");
                }

                _assignmentHistoryCatalogId = value;
            }
        }

        /// <summary>
        /// Variable mappings for the estimating resource; the getter creates and stores an empty
        /// collection on first read, so callers can add to it directly, and after a caller sets
        /// null the next read stores a fresh empty one.
        /// </summary>
        public ICollection<VariableAssignment> AssignList
        {
            get
            {
                if (_assignList == null)
                {
                    _assignList = new System.Collections.ObjectModel.Collection<VariableAssignment>();
                }

                return _assignList;
            }

            set { _assignList = value; }
        }

        /// <summary>
        /// the item header drop info
        /// </summary>
        public ICollection<VariableAssignment> ItemHeaderDropInfo
        {
            // Same lazy creation as AssignList; for non-assembly resources its entries count in
            // IsSecondaryItemVariableMappingExisting and are back-filled with the TKO type after
            // StreamIn.
            get
            {
                if (_itemHeaderDropInfo == null)
                {
                    _itemHeaderDropInfo = new System.Collections.ObjectModel.Collection<VariableAssignment>();
                }

                return _itemHeaderDropInfo;
            }

            set { _itemHeaderDropInfo = value; }
        }

        /// <summary>
        /// the item table header drop info
        /// </summary>
        public ICollection<ItemTableVariableAssignment> ItemTableHeaderDropInfo
        {
            // Same lazy creation as AssignList and the same non-assembly-only role as
            // ItemHeaderDropInfo, checked after it in IsSecondaryItemVariableMappingExisting.
            get
            {
                if (_itemTableHeaderDropInfo == null)
                {
                    _itemTableHeaderDropInfo = new System.Collections.ObjectModel.Collection<ItemTableVariableAssignment>();
                }

                return _itemTableHeaderDropInfo;
            }
            set { _itemTableHeaderDropInfo = value; }
        }

        /// <summary>
        /// the estimating item list
        /// </summary>
        public ICollection<AssignmentEstItem> EstItemList
        {
            // Lazily created like AssignList; after StreamIn only the first item's mappings are
            // back-filled for assemblies, while the secondary-mapping check looks at every item.
            get
            {
                if (_estItemList == null)
                {
                    _estItemList = new System.Collections.ObjectModel.Collection<AssignmentEstItem>();
                }

                return _estItemList;
            }

            set
            {
                _estItemList = value;
            }
        }

        /// <summary>
        /// Assignment Type
        /// </summary>
        public renlaVio.Bridge.Common.AssignmentHistoryType AssignmentHistoryType { get; set; }

        /// <summary>
        /// the estimating resource type identification
        /// </summary>
        public char EstResourceTypeDbChar { get; set; }

        /// <summary>
        /// the assignment history type identification
        /// </summary>
        public char AssignmentHistoryTypeDbChar { get; set; }

        /// <summary>
        /// Indicates if the record has error or conflict
        /// </summary>
        public bool HasError { get; set; }

        /// <summary>
        /// Indicates if the history has secondary tko
        /// </summary>
        public bool HasSecondaryTko
        {
            // A stored flag, not derived from TkoCollection, so it can disagree with
            // IsSecondaryTkoExisting unless callers keep both in step.
            get => _hasSecondaryTko;
            set
            {
                _hasSecondaryTko = value;
                // The field is always updated; only the notification is skipped while
                // DisablePropertyChangeNotification is in effect, and the same gate applies to
                // IsResource, ErrorInfo and Desc.
                if (_propertyChangeNotificationEnabled)
                {
                    OnPropertyChanged("HasSecondaryTko");
                }
            }
        }

        /// <summary>
        /// Indicates if the row item is a resource type or not
        /// </summary>
        public bool IsResource
        {
            get { return _isResource; }
            set
            {
                _isResource = value;
                if (_propertyChangeNotificationEnabled)
                {
                    OnPropertyChanged("IsResource");
                }
            }
        }

        /// <summary>
        /// Gets or sets the error for conflicted item
        /// </summary>
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set
            {
                _errorInfo = value;
                if (_propertyChangeNotificationEnabled)
                {
                    OnPropertyChanged("ErrorInfo");
                }
            }
        }

        /// <summary>
        /// Gets or sets the estimating system desc
        /// </summary>
        public string Desc
        {
            get { return _desc; }
            set
            {
                _desc = value;
                if (_propertyChangeNotificationEnabled)
                {
                    OnPropertyChanged("Desc");
                }
            }
        }

        /// <summary>
        /// Indicates if the item is selected or not
        /// </summary>
        public bool IsSelected
        {
            // Unlike the neighbouring properties, setting this raises no change notification.
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// When the field is null the getter returns a fresh empty collection without storing it,
        /// so items added to that returned instance are not kept; the constructor assigns a stored
        /// collection, so this path is reached only after a caller sets null.
        /// </summary>
        public ICollection<HistoryVariable> ResourceVariableCollection
        {
            get
            {
                if (_resourceVariableCollection == null)
                {
                    return new System.Collections.ObjectModel.Collection<HistoryVariable>();
                }

                return _resourceVariableCollection;
            }

            set
            {
                _resourceVariableCollection = value;
            }
        }

        /// <summary>
        /// Same null behaviour as ResourceVariableCollection: a null field yields an unstored empty
        /// collection.
        /// </summary>
        public ICollection<HistoryVariable> TkoVariableCollection
        {
            get
            {
                if (_tkoVariableCollection == null)
                {
                    return new System.Collections.ObjectModel.Collection<HistoryVariable>();
                }

                return _tkoVariableCollection;
            }

            set
            {
                _tkoVariableCollection = value;
            }
        }

        /// <summary>
        /// Same null behaviour as ResourceVariableCollection: a null field yields an unstored empty
        /// collection.
        /// </summary>
        public ICollection<HistoryVariable> ItemVariableCollection
        {
            get
            {
                if (_itemVariableCollection == null)
                {
                    return new System.Collections.ObjectModel.Collection<HistoryVariable>();
                }

                return _itemVariableCollection;
            }

            set
            {
                _itemVariableCollection = value;
            }
        }

        /// <summary>
        /// Same null behaviour as ResourceVariableCollection, which makes the null checks on
        /// TkoCollection elsewhere in this class always pass.
        /// </summary>
        public ICollection<HistoryTko> TkoCollection
        {
            get
            {
                if (_tkoCollection == null)
                {
                    return new System.Collections.ObjectModel.Collection<HistoryTko>();
                }

                return _tkoCollection;
            }

            set { _tkoCollection = value; }
        }

        #endregion Public Members

        /// <summary>
        ///  Class constructor
        /// </summary>
        public AssignmentHistory(string assignmentHistoryCatalogId)
        {
            // Goes through the validating setter, so a null or empty id makes construction throw
            // ArgumentNullException.
            AssignmentHistoryCatalogId = assignmentHistoryCatalogId;
            // Fully qualified because this namespace also declares a class named
            // AssignmentHistoryType, which the simple name would resolve to; Both stays in place
            // until StreamIn reads a type char.
            AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType.Both;

            // Stored collections are assigned here so that StreamIn's Add calls on these four
            // collections land in kept instances rather than in the temporary ones their getters
            // return for null fields.
            TkoVariableCollection = new System.Collections.ObjectModel.Collection<HistoryVariable>();
            ResourceVariableCollection = new System.Collections.ObjectModel.Collection<HistoryVariable>();
            ItemVariableCollection = new System.Collections.ObjectModel.Collection<HistoryVariable>();
            TkoCollection = new System.Collections.ObjectModel.Collection<HistoryTko>();
        }

        /// <summary>
        /// Gates notifications from HasSecondaryTko, IsResource, ErrorInfo and Desc only; it is
        /// separate from the NotifyOnPropertyChange flag that StreamIn toggles and stays off until
        /// EnablePropertyChangeNotification is called.
        /// </summary>
        public void DisablePropertyChangeNotification()
        {
            _propertyChangeNotificationEnabled = false;
        }

        /// <summary>
        /// Turns setter notifications back on; changes made while they were off are not replayed.
        /// </summary>
        public void EnablePropertyChangeNotification()
        {
            _propertyChangeNotificationEnabled = true;
        }

        /// <summary>
        /// Marks the given TKO primary (mutating the argument), removes the first entry already
        /// flagged primary whatever its type, then appends, so the new primary may carry a
        /// different takeoff object type from the one it replaces.
        /// </summary>
        public void AddPrimaryTko(HistoryTko tko)
        {
            tko.IsPrimaryTko = true;
            var primaryTko = TkoCollection.FirstOrDefault(a => a.IsPrimaryTko);
            if (primaryTko != null)
            {
                TkoCollection.Remove(primaryTko);
            }

            TkoCollection.Add(tko);
        }

        /// <summary>
        /// Replaces only a secondary of the same takeoff object type, compared with invariant
        /// culture ignoring case, so adding "wall" after "Wall" leaves one secondary; a primary of
        /// that type stays, and secondaries of other types accumulate.
        /// </summary>
        public void AddSecondaryTko(HistoryTko tko)
        {
            tko.IsPrimaryTko = false;
            var secondaryTko = TkoCollection.FirstOrDefault(a => !a.IsPrimaryTko && string.Equals(a.TakeoffObjectType, tko.TakeoffObjectType, StringComparison.InvariantCultureIgnoreCase));
            if (secondaryTko != null)
            {
                TkoCollection.Remove(secondaryTko);
            }

            TkoCollection.Add(tko);
        }

        /// <summary>
        /// Check if there exist secondary resource variable mapping
        /// </summary>
        public bool IsSecondaryResourceVariableMappingExisting()
        {
            // True if any resource variable mapping is flagged secondary, whichever secondary TKO
            // type it points at.
            return AssignList.Any(a => a.MappedToSecondaryMeasurement);
        }

        /// <summary>
        /// Checks the mappings of every estimating item first; only when none is secondary and the
        /// resource is not an assembly are ItemHeaderDropInfo and then ItemTableHeaderDropInfo
        /// consulted, so header-drop mappings never count for assemblies.
        /// </summary>
        public bool IsSecondaryItemVariableMappingExisting()
        {
            bool isExisting = EstItemList.SelectMany(a => a.VariableAssignmentList).Any(a => a.MappedToSecondaryMeasurement);
            if (!isExisting && EstResourceType != ResourceType.Assembly)
            {
                isExisting = ItemHeaderDropInfo.Any(a => a.MappedToSecondaryMeasurement);
                if (!isExisting)
                {
                    isExisting = ItemTableHeaderDropInfo.Any(a => a.MappedToSecondaryMeasurement);
                }
            }

            return isExisting;
        }

        /// <summary>
        /// Check if there exist secondary resource variable mapping
        /// </summary>
        public bool IsSecondaryResourceVariableMappingExisting(string variableName)
        {
            // Narrows the resource check to one target variable name, compared ordinally ignoring
            // case.
            return AssignList.Any(a => a.MappedToSecondaryMeasurement && string.Equals(a.ToVariableName, variableName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Check if theere exist secondary takeoff object type
        /// </summary>
        public bool IsSecondaryTkoExisting()
        {
            if (TkoCollection != null)
            {
                return TkoCollection.Any(a => !a.IsPrimaryTko);
            }

            return false;
        }

        /// <summary>
        /// Apply primary tko mapping
        /// </summary>
        /// <param name="variableAssignment">variable assignment details</param>
        /// <param name="tkoTypeId">Takeoff object type</param>
        public void AddPrimaryTkoVariableMapping(VariableAssignment variableAssignment, string tkoTypeId)
        {
            // Matches by target variable name (ordinal, ignoring case) and removes the first
            // match, so a variable previously mapped secondary or entered manually becomes primary
            // instead of appearing twice; the argument's flags and TKO type are overwritten.
            var existingItem = AssignList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));
            if (existingItem != null)
            {
                AssignList.Remove(existingItem);
            }

            variableAssignment.MappedToPrimaryMeasurement = true;
            variableAssignment.MappedToSecondaryMeasurement = false;
            variableAssignment.TakeoffObjectType = tkoTypeId;
            AssignList.Add(variableAssignment);
        }

        /// <summary>
        /// Apply secondary tko mapping
        /// </summary>
        /// <param name="variableAssignment">variable assignment details</param>
        /// <param name="tkoTypeId">Takeoff object type</param>
        public void AddSecondaryTkoVariableMapping(VariableAssignment variableAssignment, string tkoTypeId)
        {
            // Same replace-by-target-name rule as AddPrimaryTkoVariableMapping, with the flags
            // inverted and the mapping tied to the given secondary TKO type.
            var existingItem = AssignList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));
            if (existingItem != null)
            {
                AssignList.Remove(existingItem);
            }

            variableAssignment.MappedToPrimaryMeasurement = false;
            variableAssignment.MappedToSecondaryMeasurement = true;
            variableAssignment.TakeoffObjectType = tkoTypeId;
            AssignList.Add(variableAssignment);
        }

        /// <summary>
        /// Apply manual entry
        /// </summary>
        /// <param name="variableAssignment">variable assignment details</param>
        public void AddManualEntry(VariableAssignment variableAssignment)
        {
            // A manual entry keeps no source variable and neither measurement flag, so the primary
            // and secondary mapping queries and the secondary-existence checks all leave it out;
            // the same-name replacement below then drops any earlier mapping of that target.
            variableAssignment.FromVariableName = string.Empty;
            variableAssignment.FromTakeoffNumber = -1;
            variableAssignment.MappedToPrimaryMeasurement = false;
            variableAssignment.MappedToSecondaryMeasurement = false;
            var existingItem = AssignList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));
            if (existingItem != null)
            {
                AssignList.Remove(existingItem);
            }

            AssignList.Add(variableAssignment);
        }

        public IEnumerable<VariableAssignment> GetPrimaryTkoResourceVariableMapping()
        {
            // Deferred query that filters when enumerated, so it reflects AssignList and
            // TakeoffObjectType as they are at that moment; a primary mapping whose TKO type
            // differs from this history's TakeoffObjectType is excluded.
            return AssignList.Where(a => a.MappedToPrimaryMeasurement && string.Equals(a.TakeoffObjectType, TakeoffObjectType, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<string> GetSecondaryTkoTypeCollection()
        {
            // Returns a new empty list when no secondary exists, otherwise a deferred projection
            // of the secondary types in collection order.
            var secondaryTkoCollection = TkoCollection.Where(a => !a.IsPrimaryTko);
            if (!secondaryTkoCollection.Any())
            {
                return new List<string>();
            }

            return secondaryTkoCollection.Select(b => b.TakeoffObjectType);
        }

        public IEnumerable<VariableAssignment> GetSecondaryTkoResourceVariableMapping(string tkoTypeId)
        {
            // Deferred filter of AssignList by the secondary flag and the given TKO type, compared
            // ordinally ignoring case.
            return AssignList.Where(a => a.MappedToSecondaryMeasurement && string.Equals(a.TakeoffObjectType, tkoTypeId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Invoke actions on stream in completion
        /// </summary>
        private void OnStreamInCompleted()
        {
            // Runs after every keyword has been read, so TakeoffObjectType is known wherever it
            // appeared in the stream. For assemblies only the first estimating item is examined:
            // each of its mappings that names a source variable but has no TKO type is tied to
            // this history's TakeoffObjectType as primary.
            if (EstResourceType == ResourceType.Assembly)
            {
                if (EstItemList != null && EstItemList.Any())
                {
                    var estItem = EstItemList.FirstOrDefault();
                    foreach (var variable in estItem.VariableAssignmentList.ToList())
                    {
                        if (!string.IsNullOrEmpty(variable.FromVariableName) && string.IsNullOrEmpty(variable.TakeoffObjectType))
                        {
                            variable.TakeoffObjectType = TakeoffObjectType;
                            variable.MappedToPrimaryMeasurement = true;
                        }
                    }
                }
            }
            else
            {
                // For other resource types the same back-fill applies to both header-drop lists
                // instead; entries that already carry a TKO type or lack a source variable are
                // left as they are.
                if (ItemHeaderDropInfo != null)
                {
                    foreach (var variable in ItemHeaderDropInfo)
                    {
                        if (!string.IsNullOrEmpty(variable.FromVariableName) && string.IsNullOrEmpty(variable.TakeoffObjectType))
                        {
                            variable.TakeoffObjectType = TakeoffObjectType;
                            variable.MappedToPrimaryMeasurement = true;
                        }
                    }
                }

                if (ItemTableHeaderDropInfo != null)
                {
                    foreach (var variable in ItemTableHeaderDropInfo)
                    {
                        if (!string.IsNullOrEmpty(variable.FromVariableName) && string.IsNullOrEmpty(variable.TakeoffObjectType))
                        {
                            variable.TakeoffObjectType = TakeoffObjectType;
                            variable.MappedToPrimaryMeasurement = true;
                        }
                    }
                }
            }

            // An empty TKO collection marks data stored without TKO entries, so a primary entry is
            // built from TakeoffObjectType and this history's TkoVariableCollection.
            if (TkoCollection == null || !TkoCollection.Any())
            {
                TkoCollection = new System.Collections.ObjectModel.Collection<HistoryTko>();

                // Old format
                HistoryTko primaryTko = new HistoryTko(false) { TakeoffObjectType = TakeoffObjectType, IsPrimaryTko = true, TkoVariableCollection = TkoVariableCollection };
                TkoCollection.Add(primaryTko);
                foreach (var variable in AssignList)
                {
                    if (!string.IsNullOrEmpty(variable.FromVariableName) && string.IsNullOrEmpty(variable.TakeoffObjectType))
                    {
                        variable.TakeoffObjectType = TakeoffObjectType;
                        variable.MappedToPrimaryMeasurement = true;
                    }

                    // After the conditional back-fill above, every mapping, manual and secondary
                    // ones included, is forced to primary on this history's TakeoffObjectType,
                    // leaving no secondary mapping that would point at a secondary TKO this data
                    // lacks.
                    variable.TakeoffObjectType = TakeoffObjectType;
                    variable.MappedToPrimaryMeasurement = true;
                    variable.MappedToSecondaryMeasurement = false;
                }
            }
        }

        /// <summary>
        /// Creates the Assignment History Summary class instance.
        /// </summary>
        /// <returns></returns>
        public AssignmentHistorySummary GetAssignmentHistorySummary()
        {
            // Copies the identifying scalar fields into a new summary and collects the types of
            // all non-primary TKOs in collection order; for example a primary "Wall" with
            // secondaries "Door" and "Window" gives the list Door, Window.
            var assignmentHistoryItem = new AssignmentHistorySummary();
            assignmentHistoryItem.TakeoffSystemId = TakeoffSystemId;
            assignmentHistoryItem.EstSystemId = EstSystemId;
            assignmentHistoryItem.TakeoffObjectType = TakeoffObjectType;
            assignmentHistoryItem.EstResourceId = EstResourceId;
            assignmentHistoryItem.EstResourceType = EstResourceType;
            assignmentHistoryItem.EstResourceDesc = EstResourceDesc;
            assignmentHistoryItem.AssignmentHistoryType = AssignmentHistoryType;

            System.Collections.ObjectModel.Collection<string> secondaryTakeoffObjectTypeCollection = new System.Collections.ObjectModel.Collection<string>();
            foreach (var tko in TkoCollection)
            {
                if (!tko.IsPrimaryTko)
                {
                    secondaryTakeoffObjectTypeCollection.Add(tko.TakeoffObjectType);
                }
            }

            assignmentHistoryItem.SecondaryTakeoffObjectTypeCollection = secondaryTakeoffObjectTypeCollection;
            return assignmentHistoryItem;
        }

        public bool UsesTakeoffObjectType(string takeoffObjectType)
        {
            // Looks at primary and secondary entries alike, comparing with invariant culture
            // ignoring case, so "WALL" matches an entry of type "Wall".
            if (TkoCollection != null && TkoCollection.Any(a => string.Equals(a.TakeoffObjectType, takeoffObjectType, StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Streams in object using RStream stream interface
        /// </summary>
        /// <param name="reader">RStream reader</param>
        public void StreamIn(RStrmIn reader)
        {
            // Clears NotifyOnPropertyChange for the whole read and restores it only after the
            // back-fill; _propertyChangeNotificationEnabled, which gates this class's setters, is
            // a different flag and is left unchanged.
            this.NotifyOnPropertyChange = false;
            while (reader.MoveNext())
            {
                // The current keyword array is tried first, and -1 means the name is not in it, so
                // the old array is tried next; both arrays must yield ids from the same Keywords
                // numbering, and a name found in neither reaches the default branch with nothing
                // read for it here.
                int iKey = reader.GetPropertyId(ModelSchema.AssignmentHistoryKeywordArray);
                if (iKey == -1)
                {
                    iKey = reader.GetPropertyId(ModelSchema.AssignmentHistoryKeywordArrayOld);
                }

                switch (iKey)
                {
                    case (int)Keywords.TakeoffSystemId:
                        TakeoffSystemId = reader.ReadString();
                        break;
                    case (int)Keywords.EstSystemId:
                        EstSystemId = reader.ReadString();
                        break;
                    case (int)Keywords.TakeoffObjectType:
                        TakeoffObjectType = reader.ReadString();
                        break;
                    case (int)Keywords.AssignmentHistoryCatalogId:
                        AssignmentHistoryCatalogId = reader.ReadString();
                        break;
                    case (int)Keywords.EstResourceId:
                        EstResourceId = reader.ReadString();
                        break;
                    case (int)Keywords.EstResourceTypeDbChar:
                        // Convert.ToChar throws unless the stored string is exactly one character;
                        // the char is kept and also mapped to the enum, which is what StreamOut
                        // writes back.
                        EstResourceTypeDbChar = Convert.ToChar(reader.ReadString());
                        EstResourceType = EnumHelper.GetResourceTypeFromDbChar(EstResourceTypeDbChar); // For backward compatibility
                        break;
                    case (int)Keywords.EstResourceDesc:
                        EstResourceDesc = reader.ReadString();
                        break;
                    // Each occurrence of a list keyword is one nested object and appends one
                    // element; lists are not cleared first, so streaming into an instance that
                    // already holds entries adds to them.
                    case (int)Keywords.AssignList:
                        var variableAssignment = new VariableAssignment();
                        variableAssignment.StreamIn(reader);
                        AssignList.Add(variableAssignment);
                        break;
                    case (int)Keywords.EstItemList:
                        var systemItem = new AssignmentEstItem();
                        systemItem.StreamIn(reader);
                        EstItemList.Add(systemItem);
                        break;
                    case (int)Keywords.AssignmentHistoryTypeDbChar:
                        // Same one-character rule; the enum mapped from it replaces the Both
                        // default set by the constructor.
                        AssignmentHistoryTypeDbChar = Convert.ToChar(reader.ReadString());
                        AssignmentHistoryType = EnumHelper.GetAssignmentHistoryTypeFromDbChar(AssignmentHistoryTypeDbChar); // For backward compatibility
                        break;
                    case (int)Keywords.ItemHeaderDropInfo:
                        var itemVariableAssignment = new VariableAssignment();
                        itemVariableAssignment.StreamIn(reader);
                        ItemHeaderDropInfo.Add(itemVariableAssignment);
                        break;
                    case (int)Keywords.ItemTableHeaderDropInfo:
                        var itemTableVariableAssignment = new ItemTableVariableAssignment();
                        itemTableVariableAssignment.StreamIn(reader);
                        ItemTableHeaderDropInfo.Add(itemTableVariableAssignment);
                        break;
                    case (int)Keywords.TkoVariableCollection:
                        var tkoHistory = new HistoryVariable();
                        tkoHistory.StreamIn(reader);
                        TkoVariableCollection.Add(tkoHistory);
                        break;
                    case (int)Keywords.ItemVariableCollection:
                        var itemHistory = new HistoryVariable();
                        itemHistory.StreamIn(reader);
                        ItemVariableCollection.Add(itemHistory);
                        break;
                    case (int)Keywords.ResourceVariableCollection:
                        var resourceHistory = new HistoryVariable();
                        resourceHistory.StreamIn(reader);
                        ResourceVariableCollection.Add(resourceHistory);
                        break;
                    case (int)Keywords.AppendAssemblyDescription:
                        AppendAssemblyDescription = reader.ReadBoolean();
                        break;
                    // TKOs are appended in stream order, primary and secondaries as stored; if
                    // none arrive, OnStreamInCompleted builds the primary.
                    case (int)Keywords.TkoCollection:
                        var tko = new HistoryTko(false);
                        tko.StreamIn(reader);
                        TkoCollection.Add(tko);
                        break;
                    default:
                        break;
                }
            }

            // Must follow the loop, since the back-fill needs TakeoffObjectType, TkoCollection and
            // all mapping lists fully read.
            OnStreamInCompleted();
            this.NotifyOnPropertyChange = true;
        }

        public void StreamOut(RStrmOut writer)
        {
            // Walks only the current keyword array, so output uses current keyword names in the
            // schema's order, and a keyword whose id matches no case produces no output.
            foreach (RKwd rKeyword in ModelSchema.AssignmentHistoryKeywordArray.RKwdCollection)
            {
                string keyword = rKeyword.Name;
                int keywordId = rKeyword.Id;

                switch (keywordId)
                {
                    case (int)Keywords.TakeoffSystemId:
                        writer.WriteString(keyword, TakeoffSystemId);
                        break;
                    case (int)Keywords.EstSystemId:
                        writer.WriteString(keyword, EstSystemId);
                        break;
                    case (int)Keywords.AssignmentHistoryCatalogId:
                        writer.WriteString(keyword, AssignmentHistoryCatalogId);
                        break;
                    case (int)Keywords.TakeoffObjectType:
                        writer.WriteString(keyword, TakeoffObjectType);
                        break;
                    case (int)Keywords.EstResourceId:
                        writer.WriteString(keyword, EstResourceId);
                        break;
                    case (int)Keywords.EstResourceDesc:
                        writer.WriteString(keyword, EstResourceDesc);
                        break;
                    case (int)Keywords.EstResourceTypeDbChar:
                        // The stored char is recomputed from the enum before writing, so
                        // EstResourceType wins over any char assigned directly.
                        EstResourceTypeDbChar = EnumHelper.ToDbChar(EstResourceType);
                        writer.WriteString(keyword, EstResourceTypeDbChar.ToString(CultureInfo.InvariantCulture));
                        break;
                    case (int)Keywords.AssignList:
                        // One ObjectBegin/ObjectEnd block per element under the same keyword, the
                        // shape StreamIn reads back as one element per occurrence; an empty list
                        // writes nothing.
                        foreach (var assignList in AssignList)
                        {
                            writer.ObjectBegin(keyword);
                            assignList.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    case (int)Keywords.EstItemList:
                        foreach (var estItemList in EstItemList)
                        {
                            writer.ObjectBegin(keyword);
                            estItemList.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    case (int)Keywords.AssignmentHistoryTypeDbChar:
                        // As with the resource type, the char is rebuilt from
                        // AssignmentHistoryType, so the enum is what gets persisted.
                        this.AssignmentHistoryTypeDbChar = EnumHelper.ToDbChar(AssignmentHistoryType);
                        writer.WriteString(keyword, AssignmentHistoryTypeDbChar.ToString(CultureInfo.InvariantCulture));
                        break;
                    case (int)Keywords.ItemHeaderDropInfo:
                        foreach (var itemHeader in ItemHeaderDropInfo)
                        {
                            writer.ObjectBegin(keyword);
                            itemHeader.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    case (int)Keywords.ItemTableHeaderDropInfo:
                        foreach (var itemTableHeader in ItemTableHeaderDropInfo)
                        {
                            writer.ObjectBegin(keyword);
                            itemTableHeader.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    case (int)Keywords.TkoVariableCollection:
                        // A null field reaches this loop as an unstored empty collection through
                        // the getter, so nothing is written for it.
                        foreach (var tkoVariable in TkoVariableCollection)
                        {
                            writer.ObjectBegin(keyword);
                            tkoVariable.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    case (int)Keywords.ItemVariableCollection:
                        foreach (var itemVariable in ItemVariableCollection)
                        {
                            writer.ObjectBegin(keyword);
                            itemVariable.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    case (int)Keywords.ResourceVariableCollection:
                        foreach (var resourceVariable in ResourceVariableCollection)
                        {
                            writer.ObjectBegin(keyword);
                            resourceVariable.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    case (int)Keywords.AppendAssemblyDescription:
                        writer.WriteBoolean(keyword, AppendAssemblyDescription);
                        break;
                    case (int)Keywords.TkoCollection:
                        foreach (var tko in TkoCollection)
                        {
                            writer.ObjectBegin(keyword);
                            tko.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Represents the assignment history Takeoff Object Equality Comparer
    /// </summary>
    public class TkoDetailComparer : IEqualityComparer<AssignmentHistory>
    {
        /// <summary>
        /// Compare two objects and determine whether they are equal.
        /// </summary>
        /// <param name="a">The first AssignmentHistory object to compare.</param>
        /// <param name="b">The second AssignmentHistory object to compare.</param>
        /// <returns>Returns true if a and b are equal; false otherwis.</returns>
        public bool Equals(AssignmentHistory a, AssignmentHistory b)
        {
            // Two references to one object, or two nulls, are equal; otherwise both must be
            // non-null and match on TakeoffObjectType and TakeoffSystemId, ignoring case under the
            // current culture.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }

            return string.Equals(a.TakeoffObjectType, b.TakeoffObjectType, StringComparison.CurrentCultureIgnoreCase)
                && string.Equals(a.TakeoffSystemId, b.TakeoffSystemId, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the hash code from the takeoff object type and takeoff system id
        /// </summary>
        /// <param name="obj">History object</param>
        public int GetHashCode(AssignmentHistory obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // XOR of the two case-insensitive hashes, with 0 for a null string, so values equal
            // under Equals hash alike; swapping the two fields gives the same hash, and identical
            // text in both fields gives 0.
            return (obj.TakeoffObjectType == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.TakeoffObjectType)) ^ (obj.TakeoffSystemId == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.TakeoffSystemId));
        }
    }

    /// <summary>
    /// Represents the assignment history resource Equality Comparer
    /// </summary>
    public class EstResourceDetailComparer : IEqualityComparer<AssignmentHistory>
    {
        /// <summary>
        /// Compare two objects and determine whether they are equal.
        /// </summary>
        /// <param name="a">The first AssignmentHistory object to compare.</param>
        /// <param name="b">The second AssignmentHistory object to compare.</param>
        /// <returns>Returns true if a and b are equal; false otherwis.</returns>
        public bool Equals(AssignmentHistory a, AssignmentHistory b)
        {
            // Same scheme keyed on EstResourceId and EstSystemId, so histories for one estimating
            // resource in one estimating system compare equal whatever their takeoff side.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }

            return string.Equals(a.EstResourceId, b.EstResourceId, StringComparison.CurrentCultureIgnoreCase)
                && string.Equals(a.EstSystemId, b.EstSystemId, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the hash code from the estimating resource id and estimating system id
        /// </summary>
        /// <param name="obj">History object</param>
        public int GetHashCode(AssignmentHistory obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // Same XOR scheme as the takeoff comparer, over the estimating resource id and
            // estimating system id.
            return (obj.EstResourceId == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.EstResourceId)) ^ (obj.EstSystemId == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.EstSystemId));
        }
    }
}
