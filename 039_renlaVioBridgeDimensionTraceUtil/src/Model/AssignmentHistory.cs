/*
 * Holds one saved mapping between a takeoff object and an estimating resource, and reads and
 * writes it as a keyword-tagged record through the RStrm reader and writer. StreamIn and StreamOut
 * share the keyword map at the bottom of the class. StreamIn turns each keyword into an
 * AssignmentProperty id, fills the matching property and appends nested entries to the
 * collections. StreamOut walks the map in its own order and writes each scalar once and one object
 * per collection element. Resource and history types travel as single characters through paired
 * conversion helpers, the query methods test whether a name is the source of an assignment, and
 * the Add methods replace a matching mapping or tko before appending the new one.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class AssignmentHistory : ModelBase, IRStreamable
    {
        /// <summary>
        /// The constructor gives every collection an empty instance, so a fresh object streams out
        /// empty lists, and it sets the catalog id and history type to defaults that StreamIn
        /// overwrites only when the record holds AhId or Type keywords.
        /// </summary>
        public AssignmentHistory()
        {
            this.AssignmentHistoryCatalogId = "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a";
            this.AssignmentHistoryType = AssignmentHistoryType.Takeoff;
            _tkoVariableCollection = new Collection<HistoryVariable>();
            _resourceVariableCollection = new Collection<HistoryVariable>();
            _itemVariableCollection = new Collection<HistoryVariable>();
            _assignList = new Collection<VariableAssignment>();
            _itemHeaderDropInfo = new Collection<VariableAssignment>();
            _estItemList = new Collection<AssignmentEstItem>();
            ExtensionVariableCollection = new Collection<ExtensionVariable>();
            SecondaryTkoVariableMapping = new Collection<SecondaryTkoVariableInfo>();
        }

        /// <summary>
        /// These fields are filled in the constructor and _tkoCollection at its declaration; every
        /// one can later be replaced, including with null, through its public setter.
        /// </summary>
        private ICollection<HistoryVariable> _tkoVariableCollection;
        private ICollection<HistoryVariable> _itemVariableCollection;
        private ICollection<HistoryVariable> _resourceVariableCollection;
        private ICollection<VariableAssignment> _assignList;
        private ICollection<VariableAssignment> _itemHeaderDropInfo;
        private ICollection<AssignmentEstItem> _estItemList;
        private ICollection<ExtensionVariable> _extensionVariableCollection;
        private ICollection<HistoryTko> _tkoCollection = new Collection<HistoryTko>();

        public bool AppendAssemblyDescription { get; set; }//selected by user for modified
        public string TakeoffSystemId { get; set; }
        public string EstSystemId { get; set; }
        public string TakeoffObjectType { get; set; }
        public string EstResourceId { get; set; }
        public ResourceType EstResourceType { get; set; }
        public string EstResourceDesc { get; set; }
        public string AssignmentHistoryCatalogId { get; set; }
        public AssignmentHistoryType AssignmentHistoryType { get; set; }
        public ICollection<VariableAssignment> AssignList
        {
            // AssignList, EstItemList and ItemHeaderDropInfo create and store an empty collection
            // when the field is null, so an Add on the returned value is kept even after the
            // setter was given null.
            get
            {
                if (_assignList == null)
                {
                    _assignList = new Collection<VariableAssignment>();
                }
                return _assignList;
            }
            set
            {
                _assignList = value;
            }
        }

        public ICollection<AssignmentEstItem> EstItemList
        {
            get
            {
                if (_estItemList == null)
                {
                    _estItemList = new Collection<AssignmentEstItem>();
                }
                return _estItemList;
            }
            set
            {
                _estItemList = value;
            }
        }

        /// <summary>
        /// Header drop info collection.
        /// </summary>
        public ICollection<VariableAssignment> ItemHeaderDropInfo
        {
            get
            {
                if (_itemHeaderDropInfo == null)
                {
                    _itemHeaderDropInfo = new Collection<VariableAssignment>();
                }
                return _itemHeaderDropInfo;
            }
            set
            {
                _itemHeaderDropInfo = value;
            }
        }

        /// <summary>
        /// Extension variable collection.
        /// </summary>
        public ICollection<ExtensionVariable> ExtensionVariableCollection
        {
            get
            {
                // When the field is null this getter, like those of the resource variable, tko
                // variable, item variable and tko collections, hands back a new empty collection
                // without storing it, so the field stays null until the setter is called.
                if (_extensionVariableCollection == null)
                {
                    return new Collection<ExtensionVariable>();
                }
                else
                {
                    return _extensionVariableCollection;
                }
            }
            set
            {
                _extensionVariableCollection = value;
            }
        }

        /// <summary>
        /// Resource variable collection.
        /// </summary>
        public ICollection<HistoryVariable> ResourceVariableCollection
        {
            get
            {
                if (_resourceVariableCollection == null)
                {
                    return new Collection<HistoryVariable>();
                }
                else
                {
                    return _resourceVariableCollection;
                }
            }
            set
            {
                _resourceVariableCollection = value;
            }
        }

        /// <summary>
        /// This auto-property is set only in the constructor; neither StreamIn nor StreamOut reads
        /// or writes it, so it is not part of the streamed record.
        /// </summary>
        public ICollection<SecondaryTkoVariableInfo> SecondaryTkoVariableMapping { get; set; }

        /// <summary>
        /// Tko variable collection.
        /// </summary>
        public ICollection<HistoryVariable> TkoVariableCollection
        {
            get
            {
                if (_tkoVariableCollection == null)
                {
                    return new Collection<HistoryVariable>();
                }
                else
                {
                    return _tkoVariableCollection;
                }
            }
            set
            {
                _tkoVariableCollection = value;
            }
        }

        /// <summary>
        /// Item variable collection.
        /// </summary>
        public ICollection<HistoryVariable> ItemVariableCollection
        {
            get
            {
                if (_itemVariableCollection == null)
                {
                    return new Collection<HistoryVariable>();
                }
                else
                {
                    return _itemVariableCollection;
                }
            }
            set
            {
                _itemVariableCollection = value;
            }
        }

        public ICollection<HistoryTko> TkoCollection
        {
            get
            {
                if (_tkoCollection == null)
                {
                    return new Collection<HistoryTko>();
                }
                else
                {
                    return _tkoCollection;
                }
            }
            set
            {
                _tkoCollection = value;
            }
        }

        /// <summary>
        /// When true, StreamOut writes no Ext entries; StreamIn is unaffected, and the TkoV
        /// filtering in StreamOut still consults ExtensionVariableCollection.
        /// </summary>
        public bool SuppressExtVariableStream { get; set; }

        /// <summary>
        /// Stream in.
        /// </summary>
        /// <param name="reader">Reader.</param>
        public void StreamIn(RStrmIn reader)
        {
            // Change notification is off while properties are filled from the stream and turned
            // back on after the last keyword.
            NotifyOnPropertyChange = false;

            // Each pass handles one keyword: scalar keywords overwrite their property, so a
            // repeated TSId keeps the last value, while collection keywords append, so streaming
            // into an object that already has entries adds to them.
            while (reader.MoveNext())
            {
                // The keyword text is matched against the same map that StreamOut writes from; an
                // id without a case below reads nothing for that keyword.
                int key = reader.GetPropertyId(AssignmentHistoryKeywordArray);
                switch (key)
                {
                    case (int)AssignmentProperty.TSId:
                        TakeoffSystemId = reader.ReadString();
                        break;
                    case (int)AssignmentProperty.ESId:
                        EstSystemId = reader.ReadString();
                        break;
                    case (int)AssignmentProperty.TTyp:
                        TakeoffObjectType = reader.ReadString();
                        break;
                    case (int)AssignmentProperty.AhId:
                        AssignmentHistoryCatalogId = reader.ReadString();
                        break;
                    case (int)AssignmentProperty.Item:
                        AssignmentEstItem estItem = new AssignmentEstItem();
                        // Each nested object reads its own fields from the same reader before it
                        // is appended, so the reader's position moves past the whole nested entry.
                        estItem.StreamIn(reader);
                        EstItemList.Add(estItem);
                        break;
                    case (int)AssignmentProperty.RId:
                        EstResourceId = reader.ReadString();
                        break;
                    case (int)AssignmentProperty.RTyp:
                        // Convert.ToChar throws for a null string or one that is not exactly one
                        // character long; a single character other than I, A or S then throws
                        // ArgumentException in GetResourceTypeFromDbChar.
                        char estResourceChar = System.Convert.ToChar(reader.ReadString());
                        EstResourceType = GetResourceTypeFromDbChar(estResourceChar);
                        break;
                    case (int)AssignmentProperty.RDes:
                        EstResourceDesc = reader.ReadString();
                        break;
                    case (int)AssignmentProperty.Asgn:
                        VariableAssignment assign = new VariableAssignment();
                        assign.StreamIn(reader);
                        AssignList.Add(assign);
                        break;
                    case (int)AssignmentProperty.Type:
                        // The same one-character rule applies; N, F, S and M are the only history
                        // codes accepted.
                        char assignHistTypeChar = System.Convert.ToChar(reader.ReadString());
                        AssignmentHistoryType = GetAssignmentHistoryTypeFromDbChar(assignHistTypeChar);
                        break;
                    case (int)AssignmentProperty.ItmH:
                        VariableAssignment header = new VariableAssignment();
                        header.StreamIn(reader);
                        ItemHeaderDropInfo.Add(header);
                        break;
                    case (int)AssignmentProperty.TkoV:
                        HistoryVariable tkoVariable = new HistoryVariable();
                        tkoVariable.StreamIn(reader);
                        TkoVariableCollection.Add(tkoVariable);
                        break;
                    case (int)AssignmentProperty.Iv:
                        HistoryVariable itemVariable = new HistoryVariable();
                        itemVariable.StreamIn(reader);
                        ItemVariableCollection.Add(itemVariable);
                        break;
                    case (int)AssignmentProperty.Rv:
                        HistoryVariable resourceVariable = new HistoryVariable();
                        resourceVariable.StreamIn(reader);
                        ResourceVariableCollection.Add(resourceVariable);
                        break;
                    case (int)AssignmentProperty.Apd:
                        // Apd is read as a boolean, matching the WriteBoolean call in StreamOut.
                        AppendAssemblyDescription = reader.ReadBoolean();
                        break;
                    case (int)AssignmentProperty.Ext:
                        ExtensionVariable variable = new ExtensionVariable();
                        variable.StreamIn(reader);
                        ExtensionVariableCollection.Add(variable);
                        break;
                    case (int)AssignmentProperty.Tko:
                        HistoryTko tko = new HistoryTko();
                        tko.StreamIn(reader);
                        TkoCollection.Add(tko);
                        break;
                }
            }

            NotifyOnPropertyChange = true;
        }

        /// <summary>
        /// Returns true if the variable is used in mapping.
        /// </summary>
        /// <param name="variable">Variable.</param>
        /// <returns>True/False.</returns>
        public bool IsMapped(string variable)
        {
            // Matching is ordinal and case-sensitive on FromVariableName, and the search stops at
            // the first hit in AssignList, then ItemHeaderDropInfo, then the estimating items.
            if (AssignList.Any(a => a.FromVariableName == variable))
            {
                return true;
            }

            if (ItemHeaderDropInfo.Any(a => a.FromVariableName == variable))
            {
                return true;
            }

            if (EstItemList != null && EstItemList.Any())
            {
                // Unlike ExtensionVariableUsedInMapping, the assignments of all estimating items
                // are flattened here, whatever the resource type.
                if (EstItemList.SelectMany(a => a.VariableAssignmentList).Any(a => a.FromVariableName == variable))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Output follows the keyword map's order (TSId, ESId, TTyp, RId, RTyp, RDes, Asgn, Item,
        /// Type, ItmH, AhId, TkoV, Rv, Apd, Iv, Ext, Tko), not the order of the cases below, and
        /// each scalar keyword is written exactly once.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            // Stream out history info.
            foreach (RKwd rkwd in AssignmentHistoryKeywordArray.RKwdCollection)
            {
                string keyWord = rkwd.Name;
                int recordId = rkwd.Id;
                switch (recordId)
                {
                    case (int)AssignmentProperty.TSId:
                        writer.WriteString(keyWord, TakeoffSystemId);
                        break;
                    case (int)AssignmentProperty.ESId:
                        writer.WriteString(keyWord, EstSystemId);
                        break;
                    case (int)AssignmentProperty.AhId:
                        writer.WriteString(keyWord, AssignmentHistoryCatalogId);
                        break;
                    case (int)AssignmentProperty.TTyp:
                        writer.WriteString(keyWord, TakeoffObjectType);
                        break;
                    case (int)AssignmentProperty.Item:
                        // Each element gets its own ObjectBegin/ObjectEnd under the same keyword,
                        // so three estimating items write three Item objects and an empty list
                        // writes none; StreamIn rebuilds the list by appending one element per
                        // object.
                        foreach (AssignmentEstItem var in EstItemList)
                        {
                            writer.ObjectBegin(keyWord);
                            var.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentProperty.RId:
                        writer.WriteString(keyWord, EstResourceId);
                        break;
                    case (int)AssignmentProperty.RDes:
                        writer.WriteString(keyWord, EstResourceDesc);
                        break;
                    case (int)AssignmentProperty.RTyp:
                        // Any resource type other than Item or Assembly is written as 'S' and
                        // reads back as RaldaVoAssembly.
                        writer.WriteString(keyWord, ToDbChar(EstResourceType).ToString(CultureInfo.InvariantCulture));
                        break;
                    case (int)AssignmentProperty.Asgn:
                        foreach (VariableAssignment var in AssignList)
                        {
                            writer.ObjectBegin(keyWord);
                            var.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentProperty.Type:
                        // An AssignmentHistoryType outside the four known values makes ToDbChar
                        // throw, ending the write partway through the record.
                        writer.WriteString(keyWord, ToDbChar(AssignmentHistoryType).ToString(CultureInfo.InvariantCulture));
                        break;
                    case (int)AssignmentProperty.ItmH:
                        foreach (VariableAssignment var in ItemHeaderDropInfo)
                        {
                            writer.ObjectBegin(keyWord);
                            var.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentProperty.TkoV:
                        //extension variables not used in mapping are not streamed out here.
                        foreach (var tkoVar in TkoVariableCollection)
                        {
                            // A tko variable whose name is not in ExtensionVariableCollection is
                            // always written; one whose name is there is written only if an
                            // assignment reads from it under the resource-type rules of
                            // ExtensionVariableUsedInMapping(string).
                            if (IsExtensionVariable(tkoVar) && !ExtensionVariableUsedInMapping(tkoVar.VariableName))
                            {
                                continue;
                            }

                            writer.ObjectBegin(keyWord);
                            tkoVar.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentProperty.Iv:
                        foreach (HistoryVariable item in ItemVariableCollection)
                        {
                            writer.ObjectBegin(keyWord);
                            item.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentProperty.Rv:
                        foreach (HistoryVariable item in ResourceVariableCollection)
                        {
                            writer.ObjectBegin(keyWord);
                            item.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentProperty.Apd:
                        writer.WriteBoolean(keyWord, AppendAssemblyDescription);
                        break;
                    case (int)AssignmentProperty.Ext:
                        // Suppressing drops only the Ext objects; which TkoV entries were written
                        // has already been decided from the same collection.
                        if (!SuppressExtVariableStream)
                        {
                            foreach (var item in ExtensionVariableCollection)
                            {
                                writer.ObjectBegin(keyWord);
                                item.StreamOut(writer);
                                writer.ObjectEnd();
                            }
                        }
                        break;
                    case (int)AssignmentProperty.Tko:
                        foreach (HistoryTko item in TkoCollection)
                        {
                            writer.ObjectBegin(keyWord);
                            item.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Is extension variable.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns>True/False.</returns>
        public bool IsExtensionVariable(HistoryVariable item)
        {
            // Matches by ordinal comparison of the extension variable's Name against the history
            // variable's VariableName.
            return ExtensionVariableCollection.Any(a => a.Name == item.VariableName);
        }

        /// <summary>
        /// Helper method determine if the extension variable is actually from the component or generic trace.
        /// </summary>
        /// <param name="variableName">variable name.</param>
        /// <returns>true if the variable is a extension variable from generic trace.</returns>
        public bool IsGenericExtensionVariable(string variableName)
        {
            return ExtensionVariableCollection.Any(a => a.IsFromGenericTrace && a.Name == variableName);
        }

        /// <summary>
        /// Ordinal match on Description; any extension variable counts, whether from a generic
        /// trace or not.
        /// </summary>
        public bool IsExtensionVariableDescription(string variableDescription)
        {
            return ExtensionVariableCollection.Any(a => a.Description == variableDescription);
        }

        public bool IsExtensionVariableName(string variableName)
        {
            return ExtensionVariableCollection.Any(a => a.Name == variableName);
        }

        /// <summary>
        /// Reverses ToDbChar(ResourceType): I, A and S are the only codes, and any other character
        /// throws ArgumentException naming it.
        /// </summary>
        private ResourceType GetResourceTypeFromDbChar(char input)
        {
            if (input == 'I')
            {
                return ResourceType.Item;
            }
            else if (input == 'A')
            {
                return ResourceType.Assembly;
            }
            else if (input == 'S')
            {
                return ResourceType.RaldaVoAssembly;
            }
            else
            {
                throw new System.ArgumentException(string.Format("The value does not exist for type {0}", input));
            }
        }

        /// <summary>
        /// Reverses ToDbChar(AssignmentHistoryType); 'S' here means Takeoff while the resource code
        /// 'S' means RaldaVoAssembly, which works because each code set is read only under its own
        /// keyword.
        /// </summary>
        private AssignmentHistoryType GetAssignmentHistoryTypeFromDbChar(char input)
        {
            if (input == 'N')
            {
                return AssignmentHistoryType.Full;
            }
            else if (input == 'F')
            {
                return AssignmentHistoryType.ItemHeader;
            }
            else if (input == 'S')
            {
                return AssignmentHistoryType.Takeoff;
            }
            else if (input == 'M')
            {
                return AssignmentHistoryType.Modified;
            }
            else
            {
                throw new System.ArgumentException(string.Format("The value does not exist for type {0}", input));
            }
        }

        /// <summary>
        /// Every ResourceType maps to some character, so this never throws; only Item and Assembly
        /// come back unchanged after a round trip.
        /// </summary>
        private char ToDbChar(ResourceType input)
        {
            if (input == ResourceType.Item)
            {
                return 'I';
            }
            else if (input == ResourceType.Assembly)
            {
                return 'A';
            }
            else
            {
                return 'S';
            }
        }

        /// <summary>
        /// Unlike the resource conversion, an unknown history type is not folded into a default; it
        /// throws an ArgumentException with no message.
        /// </summary>
        private char ToDbChar(AssignmentHistoryType input)
        {
            if (input == AssignmentHistoryType.Full)
            {
                return 'N';
            }
            else if (input == AssignmentHistoryType.ItemHeader)
            {
                return 'F';
            }
            else if (input == AssignmentHistoryType.Takeoff)
            {
                return 'S';
            }
            else if (input == AssignmentHistoryType.Modified)
            {
                return 'M';
            }
            throw new System.ArgumentException();
        }

        /// <summary>
        /// Checks if the dt_varaible that is created by genric traces is used in mapping .
        /// If dt_ variable is used then we need to stream it out.
        /// </summary>
        /// <returns>True/False.</returns>
        public bool ExtensionVariableUsedInMapping()
        {
            // AssignList is checked for every resource type; the other lists only for Assembly or
            // Item, and for Item only the first estimating item. Example: for an Item resource
            // whose extension variable is read only by the second estimating item this returns
            // false, while IsMapped returns true.
            bool isUsed = AssignList.Any(a => IsExtensionVariableName(a.FromVariableName));

            if (isUsed)
            {
                return true;
            }

            // A RaldaVoAssembly resource depends on AssignList alone.
            if (EstResourceType == ResourceType.Assembly && ItemHeaderDropInfo != null)
            {
                isUsed = ItemHeaderDropInfo.Any(a => IsExtensionVariableName(a.FromVariableName));
            }
            else if (EstResourceType == ResourceType.Item && EstItemList.Any())
            {
                isUsed = EstItemList.First().VariableAssignmentList.Any(a => IsExtensionVariableName(a.FromVariableName));
            }

            return isUsed;
        }

        /// <summary>
        /// Extension variable used in mapping
        /// </summary>
        /// <param name="variableName">Variable name.</param>
        /// <returns>True/False.</returns>
        public bool ExtensionVariableUsedInMapping(string variableName)
        {
            // Same search as the overload above but for one exact name; it does not check that the
            // name belongs to an extension variable, which StreamOut does first with
            // IsExtensionVariable.
            bool isUsed = AssignList.Any(a => a.FromVariableName == variableName);

            if (isUsed)
            {
                return true;
            }

            if (EstResourceType == ResourceType.Assembly && ItemHeaderDropInfo != null)
            {
                isUsed = ItemHeaderDropInfo.Any(a => a.FromVariableName == variableName);
            }
            else if (EstResourceType == ResourceType.Item && EstItemList.Any())
            {
                isUsed = EstItemList.First().VariableAssignmentList.Any(a => a.FromVariableName == variableName);
            }

            return isUsed;
        }

        public void AddPrimaryTkoVariableMapping(VariableAssignment variableAssignment, string tkoTypeId)
        {
            // Only the first assignment whose ToVariableName matches with ordinal,
            // case-insensitive comparison is removed, whatever its flags, so a new "LENGTH"
            // mapping replaces an existing "Length" one; the caller's instance is then flagged and
            // appended and becomes the stored entry itself.
            var primaryTkoMapping = AssignList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));
            if (primaryTkoMapping != null)
            {
                AssignList.Remove(primaryTkoMapping);
            }

            variableAssignment.MappedToPrimaryMeasurement = true;
            variableAssignment.MappedToSecondaryMeasurement = false;
            variableAssignment.TakeoffObjectType = tkoTypeId;
            AssignList.Add(variableAssignment);
        }

        public void AddSecondaryTkoVariableMapping(VariableAssignment variableAssignment, string tkoTypeId)
        {
            // Same replacement rule as the primary version, so a secondary mapping displaces a
            // primary one to the same target and vice versa; only the two flags differ.
            var primaryTkoMapping = AssignList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));
            if (primaryTkoMapping != null)
            {
                AssignList.Remove(primaryTkoMapping);
            }

            variableAssignment.MappedToPrimaryMeasurement = false;
            variableAssignment.MappedToSecondaryMeasurement = true;
            variableAssignment.TakeoffObjectType = tkoTypeId;
            AssignList.Add(variableAssignment);
        }

        /// <summary>
        /// Keeps at most one primary. The current primary is found before the flag is set; a tko
        /// already in the collection is removed and re-added at the end.
        /// </summary>
        public void AddPrimaryTko(HistoryTko tko)
        {
            // Example: with [A primary, B], AddPrimaryTko(B) removes A, flags B, removes B and
            // appends it, leaving [B primary].
            var primaryTko = TkoCollection.FirstOrDefault(a => a.IsPrimaryTko);

            if (primaryTko != null)
            {
                TkoCollection.Remove(primaryTko);
            }

            tko.IsPrimaryTko = true;
            TkoCollection.Remove(tko);
            TkoCollection.Add(tko);
        }

        /// <summary>
        /// Keeps one secondary per takeoff object type, compared case-insensitively with the
        /// invariant culture. A tko already present may match itself.
        /// </summary>
        public void AddSecondaryTko(HistoryTko tko)
        {
            tko.IsPrimaryTko = false;
            // Example: with [P primary "Wall", S1 "wall"], adding S2 "WALL" removes S1 and appends
            // S2, leaving [P, S2]; a primary is never removed here, and if the passed tko was the
            // primary, the collection is left with no primary.
            var twinTko = TkoCollection.FirstOrDefault(a => a.IsPrimaryTko == false && string.Equals(a.TakeoffObjectType, tko.TakeoffObjectType, StringComparison.InvariantCultureIgnoreCase));

            if (twinTko != null)
            {
                TkoCollection.Remove(twinTko);
            }

            TkoCollection.Add(tko);
        }

        #region PRIVATE
        /// <summary>
        /// One entry per AssignmentProperty with the member name as its keyword text, so renaming a
        /// member changes the keyword that is written and matched. Adding a property needs a
        /// member, an entry here and a case in both StreamIn and StreamOut; the entry order here
        /// sets StreamOut's output order.
        /// </summary>
        private static RKwdMap AssignmentHistoryKeywordArray = new RKwdMap(new RKwd[]
        {
                new RKwd((int)AssignmentProperty.TSId, AssignmentProperty.TSId.ToString()),
                new RKwd((int)AssignmentProperty.ESId, AssignmentProperty.ESId.ToString()),
                new RKwd((int)AssignmentProperty.TTyp, AssignmentProperty.TTyp.ToString()),
                new RKwd((int)AssignmentProperty.RId, AssignmentProperty.RId.ToString()),
                new RKwd((int)AssignmentProperty.RTyp, AssignmentProperty.RTyp.ToString()),
                new RKwd((int)AssignmentProperty.RDes, AssignmentProperty.RDes.ToString()),
                new RKwd((int)AssignmentProperty.Asgn, AssignmentProperty.Asgn.ToString()),
                new RKwd((int)AssignmentProperty.Item, AssignmentProperty.Item.ToString()),
                new RKwd((int)AssignmentProperty.Type,AssignmentProperty.Type.ToString()),
                new RKwd((int)AssignmentProperty.ItmH, AssignmentProperty.ItmH.ToString()),
                new RKwd((int)AssignmentProperty.AhId, AssignmentProperty.AhId.ToString()),
                new RKwd((int)AssignmentProperty.TkoV, AssignmentProperty.TkoV.ToString()),
                new RKwd((int)AssignmentProperty.Rv, AssignmentProperty.Rv.ToString()),
                new RKwd((int)AssignmentProperty.Apd, AssignmentProperty.Apd.ToString()),
                new RKwd((int)AssignmentProperty.Iv, AssignmentProperty.Iv.ToString()),
                new RKwd((int)AssignmentProperty.Ext, AssignmentProperty.Ext.ToString()),
                new RKwd((int)AssignmentProperty.Tko, AssignmentProperty.Tko.ToString())
        });

        /// <summary>
        /// The implicit values, 0 through 16 in declaration order, are the ids both stream methods
        /// switch on; the text written to the stream is the member name.
        /// </summary>
        private enum AssignmentProperty
        {
            TSId,
            ESId,
            TTyp,
            RId,
            RTyp,
            RDes,
            Asgn,
            Item,
            Type,
            ItmH,
            AhId,
            TkoV,
            Rv,
            Apd,
            Iv,
            Ext,
            Tko
        }
        #endregion
    }
}
