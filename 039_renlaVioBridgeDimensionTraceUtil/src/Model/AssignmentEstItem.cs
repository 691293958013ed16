/*
 * Holds one estimate item's id, item table name, description and list of variable assignments, and
 * reads and writes them through the keyword-based RStrmIn and RStrmOut streams. Both directions go
 * through the same static keyword map, so each property's keyword name and id come from one place.
 * StreamIn asks the reader for the id of each entry and fills the matching property. StreamOut
 * walks the map in its own order and writes each property under its keyword. Each assignment is a
 * nested object that VariableAssignment streams itself.
 */
using renlaVio.Bridge.Core.Model;
using renlaVio.Domain;
using System.Collections.ObjectModel;
using static renlaVio.Domain.RKwd;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class AssignmentEstItem : ModelBase, IRStreamable
    {
        #region Private Properties

        /// <summary>
        /// The VariableAssignmentList getter creates this field lazily, so reading the property
        /// never yields null; if a caller sets it to null, the next get makes a fresh empty list.
        /// </summary>
        private ObservableCollection<VariableAssignment> _variableAssignmentList;

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Gets or sets the EstItemId.
        /// </summary>        
        public string EstItemId { get; set; }

        /// <summary>
        /// Gets or sets the ItemTableName
        /// </summary>        
        public string ItemTableName { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the _variableAssignmentList.
        /// </summary>        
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
                // Only replacing the whole list raises this notice; adding to or removing from the
                // collection relies on ObservableCollection's own collection events.
                OnPropertyChanged("VariableAssignmentList");
            }
        }

        #endregion Public Properties

        #region Overrides

        /// <summary>
        /// Deserializes the specified reader as AssignmentEstItem
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        public void StreamIn(RStrmIn reader)
        {
            // Notifications are switched off while fields are filled from the stream and switched
            // back on at the end, so the flag ends true whatever it was before the call.
            base.NotifyOnPropertyChange = false;
            // Each MoveNext steps to the next keyed entry, and GetPropertyId turns its keyword
            // into an id through the static map; an id that matches no case is ignored by the
            // switch.
            while (reader.MoveNext())
            {
                var id = reader.GetPropertyId(AssignmentEstItemKeywordArray);
                switch (id)
                {
                    case (int)AssignEstItemProperty.Id:
                        EstItemId = reader.ReadString();
                        break;
                    case (int)AssignEstItemProperty.ITb:
                        ItemTableName = reader.ReadString();
                        break;
                    case (int)AssignEstItemProperty.Asgn:

                        // Each Asgn entry holds one nested assignment, read by VariableAssignment
                        // itself. Entries are appended, so assignments already in the list are
                        // kept and a second StreamIn call adds more.
                        VariableAssignment variableAssignment = new VariableAssignment();
                        variableAssignment.StreamIn(reader);
                        VariableAssignmentList.Add(variableAssignment);
                        break;
                    case (int)AssignEstItemProperty.Des:
                        Description = reader.ReadString();
                        break;
                }
            }
            base.NotifyOnPropertyChange = true;
        }

        /// <summary>
        /// Serializes an object to the specified Writer.
        /// </summary>
        /// <param name="writer">Name of the data entry.</param>
        public void StreamOut(RStrmOut writer)
        {
            // Output order follows the map rather than the enum: Id, Asgn, ITb, Des.
            foreach (RKwd rKwd in AssignmentEstItemKeywordArray.RKwdCollection)
            {
                string keyName = rKwd.Name;
                int id = rKwd.Id;

                switch (id)
                {
                    case (int)AssignEstItemProperty.Id:
                        // EstItemId is written as it is, while ItemTableName and Description are
                        // written as an empty string when null.
                        writer.WriteString(keyName, EstItemId);
                        break;
                    case (int)AssignEstItemProperty.ITb:
                        writer.WriteString(keyName, ItemTableName ?? string.Empty);
                        break;
                    case (int)AssignEstItemProperty.Asgn:
                        // Writes one object per assignment, each under the same keyword; an empty
                        // list writes nothing at all for Asgn.
                        foreach (VariableAssignment variableAssignment in VariableAssignmentList)
                        {
                            writer.ObjectBegin(keyName);
                            variableAssignment.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignEstItemProperty.Des:
                        writer.WriteString(keyName, Description ?? string.Empty);
                        break;
                }
            }
        }


        #endregion Overrides


        #region Private Fields
        /// <summary>
        /// AssignmentEstItem property keyword mapping for use in deserialization.
        /// </summary>
        private static RKwdMap AssignmentEstItemKeywordArray = new RKwdMap(new RKwd[] {
            new RKwd((int)AssignEstItemProperty.Id, AssignEstItemProperty.Id.ToString()),
            new RKwd((int)AssignEstItemProperty.Asgn, AssignEstItemProperty.Asgn.ToString()),
            new RKwd((int)AssignEstItemProperty.ITb, AssignEstItemProperty.ITb.ToString()),
            new RKwd((int)AssignEstItemProperty.Des, AssignEstItemProperty.Des.ToString())
        });

        /// <summary>
        /// Assigment est item property list
        /// </summary>
        private enum AssignEstItemProperty
        {
            /// <summary>
            /// Members take the values 0 to 3 in declaration order. The map pairs each member's int
            /// value with its name, and both switches compare against the same casts, so a
            /// keyword's name and id stay in step.
            /// </summary>
            Id,
            Asgn,
            ITb,
            Des
        }
        #endregion Private Fields

    }
}
