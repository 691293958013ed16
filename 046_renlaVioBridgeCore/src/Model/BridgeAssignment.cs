/*
 * Holds one assignment: its resources, passes, item lines with their variables, and takeoff
 * objects, and writes and reads all of it through the RStrmIn/RStrmOut keyword streams. Takeoff
 * objects are stored once in TakeoffObjectCollection, and passes refer to them by integer
 * reference numbers. StreamIn reads the flat data and then rebuilds each pass's object lists from
 * those numbers. StreamOut first rewrites the numbers from each pass's object lists and then
 * writes every property in schema keyword order. RegisterTakeoffObject hands out new reference
 * numbers from LastTkoObjIndex and records their type ids, so IsPrimaryTko and GetTkoType can
 * answer before an object is attached to a pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Streamable assignment model. The collection getters below create an empty collection when
    /// the backing field is null, so callers can add to them without null checks.
    /// </summary>
    public class BridgeAssignment : ModelBase, IRStreamable, IIdentifierRStreamable
    {
        /// <summary>
        /// Backing fields for the lazily created collections. A setter may store null, but the next
        /// get replaces it with a new empty collection without raising a change notification.
        /// </summary>
        private ObservableCollection<BridgeAssignmentPass> _assignmentPassCollection;
        private ObservableCollection<BridgeAssignmentEstItem> _itemDetailCollection;
        private ObservableCollection<BridgeAssignmentResource> _resourceCollection;
        private ObservableCollection<BridgeAssignmentTakeoffObject> _takeoffObjectCollection;
        /// <summary>
        /// Maps each reference number handed out by RegisterTakeoffObject for a primary object to
        /// its TkoTypeId. IsPrimaryTko and GetTkoType read it after checking the objects attached
        /// to passes; nothing shown here removes entries from it.
        /// </summary>
        private readonly Dictionary<int, string> _primaryTkoRegistrationTemp = new Dictionary<int, string>();
        /// <summary>
        /// Same as the primary map, for objects registered as secondary; GetTkoType checks it last.
        /// </summary>
        private readonly Dictionary<int, string> _secondaryTkoRegistrationTemp = new Dictionary<int, string>();


        /// <summary>
        /// New instances start deletable with Manual history. StreamIn resets CanDelete to false
        /// before reading, so a loaded assignment keeps false unless the stream carries a CanDelete
        /// value.
        /// </summary>
        public BridgeAssignment()
        {
            CanDelete = true;
            AssignmentHistoryType = Common.AssignmentHistoryType.Manual;
            WarningForItemDetailTruncationInManualModeCompleted = false;
            CreatedByCollection = new List<string>();
        }
        public bool? AppendAssemblyDescription { get; set; }
        
        public bool? AppendAssemblyDescriptionUpdated { get; set; }

        /// <summary>
        /// Held in memory only; StreamOut does not write it.
        /// </summary>
        public bool WarningForItemDetailTruncationInManualModeCompleted { get; set; }
        /// <summary>
        /// Next reference number to hand out. RegisterTakeoffObject post-increments it, so with a
        /// value of 5 the new object gets 5 and the field becomes 6. It is streamed out and in, so
        /// numbering carries on after a save and load.
        /// </summary>
        public int LastTkoObjIndex { get; set; }

        #region Bridge Properties
        public string AssignmentId { get; set; }
        public string EstAssignmentContext { get; set; }
        public string BridgeId { get; set; }
        public string Id { get; set; }
        public bool CanDelete { get; set; }
        public Common.AssignmentHistoryType AssignmentHistoryType { get; set; }
        public List<string> CreatedByCollection { get; set; }
        public string CreatedOn { get; set; }
        public string LastUpdatedBy { get; set; }
        public string LastUpdatedOn { get; set; }
        #endregion

        #region Derived Properties

        /// <summary>
        /// Taken from the first resource only; an empty collection gives None. The null test always
        /// passes, because the getter never returns null.
        /// </summary>
        public ResourceType ResourceType => ResourceCollection != null && ResourceCollection.Any()
                    ? ResourceCollection.First().ResourceType
                    : ResourceType.None;

        #endregion
        /// <summary>
        /// Setting a new collection raises ResourceCollection change notification; changes to the
        /// items inside are left to the ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<BridgeAssignmentResource> ResourceCollection
        {
            get
            {
                if (_resourceCollection == null)
                    _resourceCollection = new ObservableCollection<BridgeAssignmentResource>();
                return _resourceCollection;
            }
            set
            {
                _resourceCollection = value;
                OnPropertyChanged("ResourceCollection");
            }
        }
        public ObservableCollection<BridgeAssignmentTakeoffObject> TakeoffObjectCollection
        {
            get
            {
                if (_takeoffObjectCollection == null)
                    _takeoffObjectCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>();
                return _takeoffObjectCollection;
            }
            set
            {
                _takeoffObjectCollection = value;
                OnPropertyChanged("TakeoffObjectCollection");
            }
        }
        public ObservableCollection<BridgeAssignmentPass> AssignmentPassCollection
        {
            get
            {
                if (_assignmentPassCollection == null)
                    _assignmentPassCollection = new ObservableCollection<BridgeAssignmentPass>();
                return _assignmentPassCollection;
            }
            set
            {
                _assignmentPassCollection = value;
                OnPropertyChanged("AssignmentPassCollection");
            }
        }
        public ObservableCollection<BridgeAssignmentEstItem> ItemDetailCollection
        {
            get
            {
                if (_itemDetailCollection == null)
                    _itemDetailCollection = new ObservableCollection<BridgeAssignmentEstItem>();
                return _itemDetailCollection;
            }
            set
            {
                _itemDetailCollection = value;
                OnPropertyChanged("ItemDetailCollection");
            }
        }

        /// <summary>
        /// Counts the primary objects of every pass, skipping passes whose list is null. An object
        /// held by two passes is counted twice.
        /// </summary>
        public int PrimaryTkoCount => AssignmentPassCollection.Where(pass => pass.PrimaryTakeoffObjectCollection != null).SelectMany(pass => pass.PrimaryTakeoffObjectCollection).Count();
        /// <summary>
        /// Deferred LINQ query, so it is evaluated again on each enumeration and reflects the
        /// current passes.
        /// </summary>
        public IEnumerable<BridgeAssignmentTakeoffObject> PrimaryTkoCollection => AssignmentPassCollection.Where(pass => pass.PrimaryTakeoffObjectCollection != null).SelectMany(pass => pass.PrimaryTakeoffObjectCollection);
        public IEnumerable<BridgeAssignmentTakeoffObject> SecondaryTkoCollection => AssignmentPassCollection.Where(pass => pass.SecondaryTakeoffObjectCollection != null).SelectMany(pass => pass.SecondaryTakeoffObjectCollection);

        /// <summary>
        /// Stops at the first pass with a non-empty primary list. With no passes, or only null or
        /// empty lists, it returns false.
        /// </summary>
        public bool HasPrimaryTko()
        {
            var hasTko = false;
            foreach (BridgeAssignmentPass pass in AssignmentPassCollection)
            {
                hasTko = pass.PrimaryTakeoffObjectCollection != null && pass.PrimaryTakeoffObjectCollection.Any();
                if (hasTko)
                    break;
            }
            return hasTko;
        }
        /// <summary>
        /// Same scan as HasPrimaryTko, over the secondary lists.
        /// </summary>
        public bool HasSecondaryTko()
        {
            var hasTko = false;
            foreach (BridgeAssignmentPass pass in AssignmentPassCollection)
            {
                hasTko = pass.SecondaryTakeoffObjectCollection != null && pass.SecondaryTakeoffObjectCollection.Any();
                if (hasTko)
                    break;
            }
            return hasTko;
        }
        /// <summary>
        /// Builds a new list by flattening the secondary lists of passes for which
        /// pass.HasSecondaryTko is true. An object shared by several passes appears once per pass.
        /// </summary>
        public List<BridgeAssignmentTakeoffObject> GetAllSecondaryTakeoffObjects()
        {
            var collection = new List<BridgeAssignmentTakeoffObject>();
            foreach (BridgeAssignmentPass pass in AssignmentPassCollection)
            {
                if (!pass.HasSecondaryTko()) continue;
                foreach (BridgeAssignmentTakeoffObject item in pass.SecondaryTakeoffObjectCollection)
                    collection.Add(item);
            }
            return collection;
        }
        /// <summary>
        /// Primary counterpart of GetAllSecondaryTakeoffObjects; IsPrimaryTko and GetTkoType search
        /// its result by TkoRefId.
        /// </summary>
        public List<BridgeAssignmentTakeoffObject> GetAllPrimaryTakeoffObjects()
        {
            var collection = new List<BridgeAssignmentTakeoffObject>();
            foreach (BridgeAssignmentPass pass in AssignmentPassCollection)
            {
                if (!pass.HasPrimaryTko()) continue;
                foreach (BridgeAssignmentTakeoffObject item in pass.PrimaryTakeoffObjectCollection)
                    collection.Add(item);
            }
            return collection;
        }
        /// <summary>
        /// Gathers variables from every item line, whatever its LineType, in line order.
        /// </summary>
        public List<VariableAssignment> GetAllItemVariables()
        {
            return ItemDetailCollection.SelectMany(item => item.VariableAssignmentList).ToList();
        }
        /// <summary>
        /// Keeps only lines of type Item, and from them drops read-only variables, manual entries
        /// and variables without a FromVariableName. What remains are the variables fed from a
        /// source variable.
        /// </summary>
        public List<VariableAssignment> GetAllMappedItemVariables()
        {
            return ItemDetailCollection.Where(item => item.LineType == LineType.Item).SelectMany(item => item.VariableAssignmentList).Where(variable =>
            {
                if (variable.IsReadOnly || variable.IsManualEntry || string.IsNullOrEmpty(variable.FromVariableName)) 
                    return false;
                return true;
            }).ToList();
        }

        /// <summary>
        /// Matches input against TakeoffObjectCollection with Equals. On a match, input takes the
        /// existing reference number and no new number is spent. Otherwise it gets a fresh number
        /// and its type id is recorded in the primary or secondary map. The object itself is not
        /// added to TakeoffObjectCollection here.
        /// </summary>
        internal int RegisterTakeoffObject(BridgeAssignmentTakeoffObject input, bool primaryTko)
        {
            var existingObject = TakeoffObjectCollection.FirstOrDefault(item => item.Equals(input));
            if (existingObject != null)
            {
                input.TkoRefId = existingObject.TkoRefId;
                // Refreshes the object's variables so they carry the reused reference number.
                input.UpdateVariableTkoReference();
                return input.TkoRefId;
            }
            // Post-increment: the object gets the current value, and the counter moves on to the
            // next unused number.
            input.TkoRefId = LastTkoObjIndex++;
            input.UpdateVariableTkoReference();

            // The number normally comes fresh from the counter, so Add runs. The indexer branch
            // covers a key already present, which can happen once LastTkoObjIndex has been set
            // back to a lower value.
            if (primaryTko)
            {
                if (!_primaryTkoRegistrationTemp.ContainsKey(input.TkoRefId))
                    _primaryTkoRegistrationTemp.Add(input.TkoRefId, input.TkoTypeId);
                else
                    _primaryTkoRegistrationTemp[input.TkoRefId] = input.TkoTypeId;
            }
            else
            {
                if (!_secondaryTkoRegistrationTemp.ContainsKey(input.TkoRefId))
                    _secondaryTkoRegistrationTemp.Add(input.TkoRefId, input.TkoTypeId);
                else
                    _secondaryTkoRegistrationTemp[input.TkoRefId] = input.TkoTypeId;
            }
            return input.TkoRefId;
        }
        /// <summary>
        /// True when a primary object attached to a pass has this number, or when the number was
        /// registered as primary and is only in the map so far.
        /// </summary>
        public bool IsPrimaryTko(int tkoRefId)
        {
            var tkoRef = GetAllPrimaryTakeoffObjects().FirstOrDefault(a => a.TkoRefId == tkoRefId);
            return tkoRef != null || _primaryTkoRegistrationTemp.ContainsKey(tkoRefId);
        }
        /// <summary>
        /// Lookup order: attached primaries, attached secondaries, registered primaries, registered
        /// secondaries. If the number is found nowhere, it returns an empty string rather than
        /// null.
        /// </summary>
        public string GetTkoType(int tkoRefId)
        {
            var tkoRef = GetAllPrimaryTakeoffObjects().FirstOrDefault(a => a.TkoRefId == tkoRefId);
            if (tkoRef != null) return tkoRef.TkoTypeId;

            tkoRef = GetAllSecondaryTakeoffObjects().FirstOrDefault(a => a.TkoRefId == tkoRefId);
            if (tkoRef != null) return tkoRef.TkoTypeId;

            if (_primaryTkoRegistrationTemp.ContainsKey(tkoRefId)) return _primaryTkoRegistrationTemp[tkoRefId];
            if (_secondaryTkoRegistrationTemp.ContainsKey(tkoRefId)) return _secondaryTkoRegistrationTemp[tkoRefId];

            return string.Empty;
        }
        /// <summary>
        /// Searches the pass-level variables, not the item variables, for the first one whose
        /// ToVariableName is the notes variable and that has a Foreground. It returns null when no
        /// such variable exists.
        /// </summary>
        public string GetNotesVariableForeground()
        {
            var varNotes = AssignmentPassCollection.SelectMany(a => a.VariableAssignmentList).
                Where(a => !string.IsNullOrEmpty(a.Foreground)).
                FirstOrDefault(a => a.ToVariableName == Constants.NotesVariableName && !string.IsNullOrEmpty(a.Foreground));
            return varNotes?.Foreground;
        }

        /// <summary>
        /// Only assembly assignments can have an item table; for any other resource type it returns
        /// false without looking at the lines.
        /// </summary>
        public bool HasItemTable()
        {
            if(ResourceType != ResourceType.Assembly)
                return false;
            if (ItemDetailCollection != null)
                return ItemDetailCollection.Any(a => a.LineType == LineType.ItemTable);
            return false;
        }
        /// <summary>
        /// True only with exactly one resource, and that resource marked as a one-time item.
        /// </summary>
        public bool IsOnetimeItemAssignment()
        {
            // ReSharper disable once PossibleNullReferenceException
            return ResourceCollection != null && ResourceCollection.Count == 1 && ResourceCollection.FirstOrDefault().IsOneTimeItem;
        }

        #region IRStreamable Implementation
        /// <summary>
        /// Notifications are off while loading, and CanDelete starts false. Each stream entry is
        /// matched to a property id, and unknown ids are ignored. Collection entries are appended,
        /// so calling this on an instance that already has data adds to it. After the loop, pass
        /// object lists are rebuilt from the stored reference numbers.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            NotifyOnPropertyChange = false;
            CanDelete = false;
            while (reader.MoveNext())
            {
                // Looks the name up in the current keyword schema first and falls back to the old
                // schema when it returns -1. Older streams therefore load into the same property
                // ids.
                var index = reader.GetPropertyId(ModelSchema.BridgeAssignmentKeywordArray);

                //FOR BackWard Compatibility
                if (index == -1)
                    index = reader.GetPropertyId(ModelSchema.BridgeAssignmentKeywordArrayOld);

                switch (index)
                {
                    #region Bridge Properties
                    case (int)BridgeAssignmentProperty.Id:
                        Id = reader.ReadString();
                        break;
                    case (int)BridgeAssignmentProperty.CanDelete:
                        CanDelete = reader.ReadBoolean();
                        break;
                    #endregion

                    #region System Derived Properties
                    // Each occurrence of this keyword is one nested object, read by its own
                    // StreamIn; repeated entries build up the collection.
                    case (int)BridgeAssignmentProperty.TakeoffObjectCollection:
                        var takeoffObject = new BridgeAssignmentTakeoffObject();
                        takeoffObject.StreamIn(reader);
                        TakeoffObjectCollection.Add(takeoffObject);
                        break;
                    case (int)BridgeAssignmentProperty.ResourceCollection:
                        var resource = new BridgeAssignmentResource();
                        resource.StreamIn(reader);
                        ResourceCollection.Add(resource);
                        break;
                    case (int)BridgeAssignmentProperty.AssignmentPassCollection:
                        var assignmentPass = new BridgeAssignmentPass();
                        assignmentPass.StreamIn(reader);
                        AssignmentPassCollection.Add(assignmentPass);
                        break;
                    case (int)BridgeAssignmentProperty.ItemDetailCollection:
                        var itemDetail = new BridgeAssignmentEstItem();
                        itemDetail.StreamIn(reader);
                        ItemDetailCollection.Add(itemDetail);
                        break;
                    #endregion
                    case (int)BridgeAssignmentProperty.EstAssignmentContext:
                        EstAssignmentContext = reader.ReadString();
                        break;
                    case (int)BridgeAssignmentProperty.AssignmentId:
                        AssignmentId = reader.ReadString();
                        break;
                    case (int)BridgeAssignmentProperty.LastTkoObjectIndex:
                        LastTkoObjIndex = reader.ReadInteger();
                        break;
                    case (int)BridgeAssignmentProperty.BridgeId:
                        BridgeId = reader.ReadString();
                        break;
                    case (int) BridgeAssignmentProperty.AssignmentHistoryType:
                        // Stored as a one-character string. Convert.ToChar throws for a null
                        // string or any length other than one, so that value must be exactly one
                        // character.
                        char assignmentHistoryChar = Convert.ToChar(reader.ReadString());
                        AssignmentHistoryType = assignmentHistoryChar.GetAssignmentHistoryTypeFromDbChar();
                        break;
                    case (int)BridgeAssignmentProperty.AppendAssemblyDescription:
                        this.AppendAssemblyDescription = reader.ReadBoolean();
                        break;
                    // One keyword occurrence per user name; entries are added after the names
                    // already in the list.
                    case (int)BridgeAssignmentProperty.CreatedByCollection:
                        this.CreatedByCollection.Add(reader.ReadString());
                        break;
                    case (int)BridgeAssignmentProperty.CreatedOn:
                        this.CreatedOn = reader.ReadString();
                        break;
                    case (int)BridgeAssignmentProperty.LastUpdatedBy:
                        this.LastUpdatedBy = reader.ReadString();
                        break;
                    case (int)BridgeAssignmentProperty.LastUpdatedOn:
                        this.LastUpdatedOn = reader.ReadString();
                        break;
                    default:
                        break;
                }
            }

            #region Update Takeoff Object References

            //Update Primary Tkos
            foreach (var assignmentPass in AssignmentPassCollection)
            {
                // A negative number means the pass has no primary object; StreamOut writes -1 for
                // that case.
                if (assignmentPass.PrimaryTakeoffNumber < 0) continue;
                // Resolves the number against the objects just read. A number with no matching
                // object is skipped, leaving the pass's primary list as it was.
                var tko = TakeoffObjectCollection.FirstOrDefault(item => item.TkoRefId == assignmentPass.PrimaryTakeoffNumber);
                if (tko == null) continue;
                // The number is unchanged; UpdateVariableTkoReference pushes it into the object's
                // variables again after loading.
                tko.TkoRefId = assignmentPass.PrimaryTakeoffNumber;
                tko.UpdateVariableTkoReference();
                // Adds into the pass's existing list, so rebuilding assumes
                // PrimaryTakeoffObjectCollection was created by the pass.
                assignmentPass.PrimaryTakeoffObjectCollection.Add(tko);
            }

            //Update Secondary Tkos
            foreach (var assignmentPass in AssignmentPassCollection)
            {
                // Same rebuild for each secondary number. One object may end up in several passes'
                // lists, because the lookup returns the shared instance.
                foreach (var secondaryTkoNumber in assignmentPass.SecondaryTakeoffNumberCollection)
                {
                    if (secondaryTkoNumber < 0) continue;
                    var tko = TakeoffObjectCollection.FirstOrDefault(item => item.TkoRefId == secondaryTkoNumber);
                    if (tko == null) continue;
                    tko.TkoRefId = secondaryTkoNumber;
                    tko.UpdateVariableTkoReference();
                    assignmentPass.SecondaryTakeoffObjectCollection.Add(tko);
                }
            }
            // Notifications resume only after the rebuild, so list changes made while rebuilding
            // raise no change events; an exception before this line leaves them off.
            NotifyOnPropertyChange = true;

            #endregion
        }
        /// <summary>
        /// Reads only the entries whose property id is 0 or 1 in the current schema, as BridgeId
        /// and AssignmentId. All other entries are passed over, and the old schema is not
        /// consulted.
        /// </summary>
        public void StreamInRecordId(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                if (reader.GetPropertyId(ModelSchema.BridgeAssignmentKeywordArray) == 0)
                    BridgeId = reader.ReadString();

                if (reader.GetPropertyId(ModelSchema.BridgeAssignmentKeywordArray) == 1)
                    AssignmentId = reader.ReadString();
            }
        }
        /// <summary>
        /// Before writing, each pass's stored numbers are brought in line with its object lists, so
        /// the numbers that StreamIn later resolves match the objects being written.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            //Update Tko References
            foreach (var pass in AssignmentPassCollection)
            {
                // An empty or null primary list is written as -1. Otherwise the first object's
                // number is used, so a pass keeps at most one primary number. The
                // TakeoffObjectCollection check always passes, because its getter never returns
                // null.
                if (pass.PrimaryTakeoffObjectCollection == null || pass.PrimaryTakeoffObjectCollection.Count == 0)
                    pass.PrimaryTakeoffNumber = -1;
                else if (TakeoffObjectCollection != null)
                {
                    var tko = pass.PrimaryTakeoffObjectCollection.FirstOrDefault();
                    pass.PrimaryTakeoffNumber = tko.TkoRefId;
                }

                if (pass.SecondaryTakeoffNumberCollection == null)
                    pass.SecondaryTakeoffNumberCollection = new Collection<int>();

                // Rebuilt from scratch on each write, so numbers of objects removed from the pass
                // drop out. For example, objects numbered 2 and 7 give the collection {2, 7}.
                pass.SecondaryTakeoffNumberCollection.Clear();

                if (pass.SecondaryTakeoffObjectCollection != null && pass.SecondaryTakeoffObjectCollection.Count != 0 && TakeoffObjectCollection != null)
                    foreach (var tko in pass.SecondaryTakeoffObjectCollection)
                        pass.SecondaryTakeoffNumberCollection.Add(tko.TkoRefId);
            }

            // Output order follows the schema's keyword array, not the order of the members here.
            // Any property without a keyword in that array is not written.
            foreach (var rkwd in ModelSchema.BridgeAssignmentKeywordArray.RKwdCollection)
            {
                var propertyName = rkwd.Name;
                var propertyId = rkwd.Id;

                switch (propertyId)
                {
                    #region Bridge Properties
                    case (int)BridgeAssignmentProperty.Id:
                        writer.WriteString(propertyName, Id);
                        break;
                    case (int)BridgeAssignmentProperty.CanDelete:
                        writer.WriteBoolean(propertyName, CanDelete);
                        break;
                    #endregion

                    #region System Derived Properties
                    case (int)BridgeAssignmentProperty.TakeoffObjectCollection:
                        // Each element is wrapped in its own ObjectBegin/ObjectEnd under the same
                        // keyword, which is the shape StreamIn reads back one object per entry.
                        if (TakeoffObjectCollection != null)
                            foreach (var takeoffObject in TakeoffObjectCollection)
                            {
                                writer.ObjectBegin(propertyName);
                                takeoffObject.StreamOut(writer);
                                writer.ObjectEnd();
                            }
                        break;
                    case (int)BridgeAssignmentProperty.ResourceCollection:
                        foreach (var resource in ResourceCollection)
                        {
                            writer.ObjectBegin(propertyName);
                            resource.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)BridgeAssignmentProperty.AssignmentPassCollection:
                        foreach (var item in AssignmentPassCollection)
                        {
                            writer.ObjectBegin(propertyName);
                            item.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)BridgeAssignmentProperty.ItemDetailCollection:
                        foreach (var itemDetail in ItemDetailCollection)
                        {
                            writer.ObjectBegin(propertyName);
                            itemDetail.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    #endregion
                    case (int)BridgeAssignmentProperty.EstAssignmentContext:
                        writer.WriteString(propertyName, EstAssignmentContext);
                        break;
                    case (int)BridgeAssignmentProperty.AssignmentId:
                        writer.WriteString(propertyName, AssignmentId);
                        break;
                    case (int)BridgeAssignmentProperty.LastTkoObjectIndex:
                        writer.WriteInteger(propertyName, LastTkoObjIndex);
                        break;
                    case (int)BridgeAssignmentProperty.BridgeId:
                        writer.WriteString(propertyName, BridgeId);
                        break;
                    case (int) BridgeAssignmentProperty.AssignmentHistoryType:
                        // Written as a one-character string in invariant culture, matching the
                        // Convert.ToChar read in StreamIn.
                        char assignmentHistoryTypeChar = this.AssignmentHistoryType.ToDbChar();
                        writer.WriteString(propertyName, assignmentHistoryTypeChar.ToString(CultureInfo.InvariantCulture));
                        break;
                    case (int)BridgeAssignmentProperty.AppendAssemblyDescription:
                        // A null value is written as false, so after a round trip null becomes
                        // false. AppendAssemblyDescriptionUpdated is not written at all.
                        writer.WriteBoolean(propertyName, this.AppendAssemblyDescription.HasValue && this.AppendAssemblyDescription.Value);
                        break;
                    case (int)BridgeAssignmentProperty.CreatedByCollection:
                        // Distinct drops repeated user names. Since StreamIn appends each entry, a
                        // list of "a", "a", "b" reloads as "a", "b".
                        foreach (var createdByUser in this.CreatedByCollection?.Distinct())
                        {
                            writer.WriteString(propertyName, createdByUser);
                        }
                        break;
                    case (int)BridgeAssignmentProperty.CreatedOn:
                        writer.WriteString(propertyName, this.CreatedOn);
                        break;
                    case (int)BridgeAssignmentProperty.LastUpdatedBy:
                        writer.WriteString(propertyName, this.LastUpdatedBy);
                        break;
                    case (int)BridgeAssignmentProperty.LastUpdatedOn:
                        writer.WriteString(propertyName, this.LastUpdatedOn);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Writes only the two identifying values, using the enum member names as property names.
        /// </summary>
        public void StreamOutRecordId(RStrmOut writer)
        {
            writer.WriteString(BridgeAssignmentProperty.BridgeId.ToString(), BridgeId);
            writer.WriteString(BridgeAssignmentProperty.AssignmentId.ToString(), AssignmentId);
        }
        #endregion
    }

    /// <summary>
    /// One line of the assignment's item detail. Its StreamOut writes the id, quantity, variables,
    /// description, index, line type and item table name; the other properties are held in memory
    /// only.
    /// </summary>
    public class BridgeAssignmentEstItem : ModelBase, IRStreamable
    {
        /// <summary>
        /// Position of the line; the setter raises change notification so bound views can reorder.
        /// </summary>
        private int _index;
        private ObservableCollection<VariableAssignment> _variableAssignmentList;
        private bool _isNew;
        public bool IsDeleted { get; set; }
        public string EstItemId { get; set; }
        public double QuantityGenerated { get; set; }
        public string Description { get; set; }
        public LineType LineType { get; set; }
        public bool IsOneTimeItem { get; set; }
        public bool IsReadOnly { get; set; }
        public bool ScannedForManualCacheEntry { get; set; }
        public bool IsSelectAtTakeoffLineItem { get; set; }
        public string LineItemRefId { get; set; }
        public string ItemTableName { get; set; }
        public bool IsItemTableLineItem { get; set; }
        public bool IsAddAndSubstituteItem { get; set; }
        public string TwinEstItemId { get; set; }
        public string DivisionId { get; set; }
        public string EstUnitId { get; set; }
        /// <summary>
        /// Derived from LineType rather than stored, so it cannot disagree with it.
        /// </summary>
        public bool IsItemTableHeader => LineType == LineType.ItemTable;

        /// <summary>
        /// Raises change notification on every set, even when the value is unchanged; it is not
        /// streamed.
        /// </summary>
        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                _isNew = value;
                OnPropertyChanged("IsNew");
            }
        }
        public int Index 
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }
        /// <summary>
        /// The getter creates an empty list when none exists, so StreamIn can add variables
        /// straight away.
        /// </summary>
        public ObservableCollection<VariableAssignment> VariableAssignmentList
        {
            get
            {
                if (_variableAssignmentList == null)
                    _variableAssignmentList = new ObservableCollection<VariableAssignment>();
                return _variableAssignmentList;
            }
            set
            {
                _variableAssignmentList = value;
                OnPropertyChanged("VariableAssignmentList");
            }
        }
        #region IRStreamable Implementation
        /// <summary>
        /// Reads entries with notifications off, trying the old keyword schema when the current one
        /// has no match. Each variable entry adds one VariableAssignment, and unknown ids are
        /// ignored.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            NotifyOnPropertyChange = false;
            while (reader.MoveNext())
            {
                var index = reader.GetPropertyId(ModelSchema.BridgeAssignmentEstItemKeywordArray);

                //FOR BackWard Compatibility
                if (index == -1)
                    index = reader.GetPropertyId(ModelSchema.BridgeAssignmentEstItemKeywordArrayOld);

                switch (index)
                {
                    case (int)BridgeAssignmentEstItemProperty.EstItemId:
                        EstItemId = reader.ReadString();
                        break;
                    case (int)BridgeAssignmentEstItemProperty.QuantityGenerated:
                        QuantityGenerated = reader.ReadDouble();
                        break;
                    case (int)BridgeAssignmentEstItemProperty.VariableAssignmentList:
                        var variableAssignment = new VariableAssignment();
                        variableAssignment.StreamIn(reader);
                        VariableAssignmentList.Add(variableAssignment);
                        break;
                    case (int)BridgeAssignmentEstItemProperty.Description:
                        Description = reader.ReadString();
                        break;
                    case (int)BridgeAssignmentEstItemProperty.Index:
                        Index = reader.ReadInteger();
                        break;
                    // The line type is stored by enum name. If TryParse fails, LineType keeps its
                    // current value, which on a new instance is the enum's default.
                    case (int)BridgeAssignmentEstItemProperty.LineType:
                        var lineTypeText = reader.ReadString();
                        var type = LineType.Item;
                        if (Enum.TryParse(lineTypeText, out type))
                            LineType = type;
                        break;
                    case (int)BridgeAssignmentEstItemProperty.ItemTableName:
                        ItemTableName = reader.ReadString();
                        break;
                    default:
                        break;
                }
            }
            NotifyOnPropertyChange = true;
        }
        /// <summary>
        /// Writes in the order of the item schema's keyword array. Properties without a keyword
        /// there, such as IsDeleted or IsOneTimeItem, are lost on a round trip.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (var rkwd in ModelSchema.BridgeAssignmentEstItemKeywordArray.RKwdCollection)
            {
                var propertyName = rkwd.Name;
                var propertyId = rkwd.Id;

                switch (propertyId)
                {
                    case (int)BridgeAssignmentEstItemProperty.EstItemId:
                        writer.WriteString(propertyName, EstItemId);
                        break;
                    case (int)BridgeAssignmentEstItemProperty.QuantityGenerated:
                        writer.WriteDouble(propertyName, QuantityGenerated, 4);
                        break;
                    case (int)BridgeAssignmentEstItemProperty.VariableAssignmentList:
                        // One nested object per variable under the same keyword, matching
                        // StreamIn's one entry per variable.
                        foreach (var item in VariableAssignmentList)
                        {
                            writer.ObjectBegin(propertyName);
                            item.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)BridgeAssignmentEstItemProperty.Description:
                        writer.WriteString(propertyName, Description);
                        break;
                    case (int)BridgeAssignmentEstItemProperty.Index:
                        writer.WriteInteger(propertyName, Index);
                        break;
                    case (int)BridgeAssignmentEstItemProperty.LineType:
                        // Writes the enum name that StreamIn parses back with Enum.TryParse.
                        writer.WriteString(propertyName,LineType.ToString());
                        break;
                    case (int)BridgeAssignmentEstItemProperty.ItemTableName:
                        writer.WriteString(propertyName, ItemTableName);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
