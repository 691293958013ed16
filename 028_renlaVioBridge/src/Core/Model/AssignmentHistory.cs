/*
 * Holds one assignment history record: takeoff and estimating system ids, one estimating resource,
 * and three lists (variable assignments, item header drop info and estimate items), plus several
 * in-memory flags. StreamIn rebuilds the record from an RStrmIn reader one property at a time.
 * Each keyword is looked up in the current keyword array first and then in the old one. StreamOut
 * writes the properties in the order of the current keyword array. The two enum-typed properties
 * travel as one-character strings, and the raw char is kept next to the decoded enum. The lists
 * are never null when read, so StreamIn can append to them directly.
 */
using renlaVio.Bridge.Common;
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace renlaVio.Bridge.Core.Model
{
    public class AssignmentHistory : IRStreamable
    {
        /// <summary>
        /// Defaults the history type to SemiAutomatic, so a record streamed in without that
        /// property keeps this value; all three lists start out empty.
        /// </summary>
        public AssignmentHistory()
        {
            AssignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
            _assignList = new Collection<VariableAssignment>();
            _itemHeaderDropInfo = new Collection<VariableAssignment>();
            _estItemList = new Collection<AssignmentEstItem>();
        }

        public string TakeoffSystemId { get; set; }
        /// <summary>
        /// StreamIn and StreamOut do not touch IsDummyNode, Id or ParentNodeId, so these values do
        /// not survive a stream round trip.
        /// </summary>
        public bool IsDummyNode { get; set; }
        public string Id { get; set; }
        public string ParentNodeId { get; set; }
        public string EstSystemId { get; set; }
        public string TakeoffObjectType { get; set; }
        public string EstResourceId { get; set; }
        public ResourceType EstResourceType { get; set; }
        public string EstResourceDesc { get; set; }

        private ICollection<VariableAssignment> _assignList;
        /// <summary>
        /// The getter never returns null: if the setter stores null, the next read puts a new empty
        /// collection in its place, and StreamIn relies on this when it calls Add.
        /// </summary>
        public ICollection<VariableAssignment> AssignList
        {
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

        private ICollection<VariableAssignment> _itemHeaderDropInfo;
        /// <summary>
        /// Replaces null on read the same way AssignList does.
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

        private ICollection<AssignmentEstItem> _estItemList;
        /// <summary>
        /// Replaces null on read the same way AssignList does.
        /// </summary>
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

        public AssignmentHistoryType AssignmentHistoryType { get; set; }
        /// <summary>
        /// These hold the raw one-character codes. StreamIn sets them from the stream, and
        /// StreamOut overwrites them from the enum values before it writes.
        /// </summary>
        public char EstResourceTypeDbChar { get; set; }
        public char AssignmentHistoryTypeDbChar { get; set; }
        /// <summary>
        /// HasError, IsSelected, IsResource, ErrorInfo and Desc are also left alone by StreamIn and
        /// StreamOut.
        /// </summary>
        public bool HasError { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

        private bool _isResource;
        public bool IsResource
        {
            get
            {
                return _isResource;
            }
            set
            {
                _isResource = value;
            }
        }

        private string _errorInfo;
        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
            }
        }
        private string _desc;

        public string Desc
        {
            get
            {
                return _desc;
            }
            set
            {
                _desc = value;
            }
        }

        #region IStreamable

        /// <summary>
        /// Reads until the reader reports nothing more. A field that is absent from the stream
        /// keeps its current value, and list entries are appended, so streaming into an instance
        /// that already has data adds to its lists instead of replacing them.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                //we need to deal with old property id changes here
                int propId = reader.GetPropertyId(ModelSchema.AssignmentHistoryKeywordArray);
                // Invalid means the keyword is not in the current array. The retry against the old
                // array lets data written under earlier keyword names still load.
                if (propId == (int)AssignmentHistoryProperty.Invalid)
                {
                    propId = reader.GetPropertyId(ModelSchema.AssignmentHistoryKeywordArrayOld);
                }
                switch (propId)
                {
                    case (int)AssignmentHistoryProperty.TakeoffSystemId:
                        TakeoffSystemId = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.EstSystemId:
                        EstSystemId = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.TakeoffObjectType:
                        TakeoffObjectType = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.EstResourceId:
                        EstResourceId = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.EstResourceType:
                        // Convert.ToChar throws unless the string has exactly one character, so an
                        // empty or longer code stops the read. The raw char is kept, and the enum
                        // is decoded from it.
                        EstResourceTypeDbChar = Convert.ToChar(reader.ReadString());
                        EstResourceType = EnumHelper.GetResourceTypeFromDbChar(EstResourceTypeDbChar);
                        break;
                    case (int)AssignmentHistoryProperty.EstResourceDesc:
                        EstResourceDesc = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.AssignList:
                        // Each occurrence of this keyword carries one nested object. The new
                        // VariableAssignment reads its own properties and is appended, so three
                        // occurrences give three entries in stream order.
                        VariableAssignment varAssign = new VariableAssignment();
                        varAssign.StreamIn(reader);
                        AssignList.Add(varAssign);
                        break;
                    case (int)AssignmentHistoryProperty.EstItemList:
                        AssignmentEstItem estAssignment = new AssignmentEstItem();
                        estAssignment.StreamIn(reader);
                        EstItemList.Add(estAssignment);
                        break;
                    case (int)AssignmentHistoryProperty.AssignmentHistoryType:
                        // Decodes the same way as EstResourceType; a successful read replaces the
                        // SemiAutomatic default set by the constructor.
                        AssignmentHistoryTypeDbChar = Convert.ToChar(reader.ReadString());
                        AssignmentHistoryType = EnumHelper.GetAssignmentHistoryTypeFromDbChar(AssignmentHistoryTypeDbChar);
                        break;
                    case (int)AssignmentHistoryProperty.ItemHeaderDropInfo:
                        VariableAssignment headerDropInfo = new VariableAssignment();
                        headerDropInfo.StreamIn(reader);
                        ItemHeaderDropInfo.Add(headerDropInfo);
                        break;
                    // Ids found in neither keyword array end up here and leave the object
                    // unchanged.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Walks only the current keyword array and writes each property under its keyword name.
        /// The output order therefore follows that array, and old keyword names are never written.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (var me in ModelSchema.AssignmentHistoryKeywordArray.RKwdCollection)
            {
                string name = me.Name;
                int propId = me.Id;

                switch (propId)
                {
                    case (int)AssignmentHistoryProperty.TakeoffSystemId:
                        writer.WriteString(name, TakeoffSystemId);
                        break;
                    case (int)AssignmentHistoryProperty.EstSystemId:
                        writer.WriteString(name, EstSystemId);
                        break;
                    case (int)AssignmentHistoryProperty.TakeoffObjectType:
                        writer.WriteString(name, TakeoffObjectType);
                        break;
                    case (int)AssignmentHistoryProperty.EstResourceId:
                        writer.WriteString(name, EstResourceId);
                        break;
                    case (int)AssignmentHistoryProperty.EstResourceDesc:
                        writer.WriteString(name, EstResourceDesc);
                        break;
                    case (int)AssignmentHistoryProperty.EstResourceType:
                        // Recomputes the code from the enum, replacing whatever StreamIn stored.
                        // The invariant culture keeps the written text the same on every locale.
                        EstResourceTypeDbChar = EnumHelper.ToDbChar(EstResourceType);
                        writer.WriteString(name, EstResourceTypeDbChar.ToString(CultureInfo.InvariantCulture));
                        break;
                    case (int)AssignmentHistoryProperty.AssignList:
                        // Each element gets its own object block under the same name, which
                        // matches StreamIn building one item per block. An empty list writes
                        // nothing and reads back as empty.
                        foreach (VariableAssignment varAssign in AssignList)
                        {
                            writer.ObjectBegin(name);
                            varAssign.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentHistoryProperty.EstItemList:
                        foreach (AssignmentEstItem estAssignment in EstItemList)
                        {
                            writer.ObjectBegin(name);
                            estAssignment.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentHistoryProperty.AssignmentHistoryType:
                        // Like EstResourceType, the char field is refreshed from the enum before
                        // it is written.
                        AssignmentHistoryTypeDbChar = EnumHelper.ToDbChar(AssignmentHistoryType);
                        writer.WriteString(name, AssignmentHistoryTypeDbChar.ToString(CultureInfo.InvariantCulture));
                        break;
                    case (int)AssignmentHistoryProperty.ItemHeaderDropInfo:
                        foreach (var itemHeaderDropInfo in ItemHeaderDropInfo)
                        {
                            writer.ObjectBegin(name);
                            itemHeaderDropInfo.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    // Keywords with no case here produce no output.
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
