/*
 * Keeps one estimate item and its variable assignments, lets callers map a target variable to a
 * primary or secondary takeoff measurement or to a manual entry, and streams the item in and out
 * by keyword. Each Add method first removes any assignment whose ToVariableName matches, ignoring
 * case, so those methods keep a single entry per target variable. StreamIn appends without that
 * check. Both stream methods switch on integer ids 0 to 3 taken from the static keyword map.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.Core.Model;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class AssignmentEstItem : ModelBase, IRStreamable
    {
        private ObservableCollection<VariableAssignment> _variableAssignmentList;

        private enum AssignEstItemProperty
        {
            Id,
            Asgn,
            ITb,
            Des
        }

        /// <summary>
        /// These literal ids equal the enum members' values, and StreamIn and StreamOut use the
        /// same literals in their cases, so changing an id here means changing the matching case in
        /// both methods.
        /// </summary>
        private static readonly RKwdMap AssignmentEstItemKeywordArray = new RKwdMap(new[]
        {
            new RKwd(0, AssignEstItemProperty.Id.ToString()),
            new RKwd(1, AssignEstItemProperty.Asgn.ToString()),
            new RKwd(2, AssignEstItemProperty.ITb.ToString()),
            new RKwd(3, AssignEstItemProperty.Des.ToString())
        });

        public string EstItemId { get; set; }

        public string ItemTableName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// TwinEstItemId, DivisionId and EstUnitId are plain properties that StreamIn and StreamOut
        /// neither read nor write, so they are lost across a stream round trip.
        /// </summary>
        public string TwinEstItemId { get; set; }

        public string DivisionId { get; set; }

        public string EstUnitId { get; set; }

        /// <summary>
        /// History items stored for an item table carry the table name.
        /// </summary>
        public bool IsItemTableHeader => !string.IsNullOrEmpty(ItemTableName);

        public ObservableCollection<VariableAssignment> VariableAssignmentList
        {
            get
            {
                if (_variableAssignmentList == null)
                {
                    _variableAssignmentList = new ObservableCollection<VariableAssignment>();
                }

                return _variableAssignmentList;
            }
            set
            {
                _variableAssignmentList = value;
                OnPropertyChanged(nameof(VariableAssignmentList));
            }
        }

        /// <summary>
        /// One mapping per target variable, compared ignoring case; a remapped variable replaces
        /// the old entry, as in AssignmentHistory.
        /// </summary>
        public void AddPrimaryTkoVariableMapping(VariableAssignment variableAssignment, string tkoTypeId)
        {
            // The caller's object is changed in place and then added, so the flags and takeoff
            // type set here are visible through the caller's own reference.
            RemoveMapping(variableAssignment.ToVariableName);
            // Exactly one measurement flag ends true, and TakeoffObjectType is overwritten with
            // tkoTypeId.
            variableAssignment.MappedToPrimaryMeasurement = true;
            variableAssignment.MappedToSecondaryMeasurement = false;
            variableAssignment.TakeoffObjectType = tkoTypeId;
            VariableAssignmentList.Add(variableAssignment);
        }

        public void AddSecondaryTkoVariableMapping(VariableAssignment variableAssignment, string tkoTypeId)
        {
            // Mirrors the primary version with the flags swapped, so primary ends false and
            // secondary ends true.
            RemoveMapping(variableAssignment.ToVariableName);
            variableAssignment.MappedToPrimaryMeasurement = false;
            variableAssignment.MappedToSecondaryMeasurement = true;
            variableAssignment.TakeoffObjectType = tkoTypeId;
            VariableAssignmentList.Add(variableAssignment);
        }

        public void AddManualEntry(VariableAssignment variableAssignment)
        {
            // A manual entry has no source: FromVariableName becomes empty, FromTakeoffNumber
            // becomes -1 and both measurement flags become false, while TakeoffObjectType keeps
            // whatever the caller set.
            variableAssignment.FromVariableName = string.Empty;
            variableAssignment.FromTakeoffNumber = -1;
            variableAssignment.MappedToPrimaryMeasurement = false;
            variableAssignment.MappedToSecondaryMeasurement = false;
            RemoveMapping(variableAssignment.ToVariableName);
            VariableAssignmentList.Add(variableAssignment);
        }

        private void RemoveMapping(string toVariableName)
        {
            // Compares ignoring case, so adding "LENGTH" removes an existing "Length" entry. Only
            // the first match is removed, so a duplicate left behind by StreamIn survives one
            // call. A null name matches only an entry whose ToVariableName is also null.
            var existingItem = VariableAssignmentList.FirstOrDefault(a => string.Equals(a.ToVariableName, toVariableName, StringComparison.OrdinalIgnoreCase));
            if (existingItem != null)
            {
                VariableAssignmentList.Remove(existingItem);
            }
        }

        public void StreamIn(RStrmIn reader)
        {
            // Notifications are off while fields are read and back on at the end, so the flag ends
            // true regardless of its prior state.
            NotifyOnPropertyChange = false;

            while (reader.MoveNext())
            {
                int propertyId = reader.GetPropertyId(AssignmentEstItemKeywordArray);

                switch (propertyId)
                {
                    case 0:
                        EstItemId = reader.ReadString();
                        break;
                    case 2:
                        ItemTableName = reader.ReadString();
                        break;
                    case 1:
                        // Unlike the Add methods, entries read here skip RemoveMapping and are
                        // appended to the current list. A stream with two assignments for one
                        // variable keeps both.
                        VariableAssignment variableAssignment = new VariableAssignment();
                        variableAssignment.StreamIn(reader);
                        VariableAssignmentList.Add(variableAssignment);
                        break;
                    case 3:
                        Description = reader.ReadString();
                        break;
                }
            }

            NotifyOnPropertyChange = true;
        }

        public void StreamOut(RStrmOut writer)
        {
            // Writes in map order: Id, Asgn, ITb, Des; an id with no case is skipped.
            foreach (RKwd keyword in AssignmentEstItemKeywordArray.RKwdCollection)
            {
                string keywordName = keyword.Name;
                int keywordId = keyword.Id;

                switch (keywordId)
                {
                    case 0:
                        // EstItemId goes out as it is, while ItemTableName and Description fall
                        // back to an empty string when null.
                        writer.WriteString(keywordName, EstItemId);
                        break;
                    case 2:
                        writer.WriteString(keywordName, ItemTableName ?? string.Empty);
                        break;
                    case 1:
                        // Writes one object per assignment under the same keyword, so an empty
                        // list writes nothing for Asgn.
                        foreach (var variableAssignment in VariableAssignmentList)
                        {
                            writer.ObjectBegin(keywordName);

                            variableAssignment.StreamOut(writer);

                            writer.ObjectEnd();
                        }
                        break;
                    case 3:
                        writer.WriteString(keywordName, Description ?? string.Empty);
                        break;
                }
            }
        }
    }
}
