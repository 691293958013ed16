/*
 * Reads and writes an assignment pass's resource variables through the keyword-tagged
 * RStrmIn/RStrmOut streams. AssignmentPass.StreamIn maps each property tag to an id through its
 * keyword array. For every ResourceVariable entry it hands the nested name/value pair to
 * ResourceVariable.StreamIn and then converts the result to an EstResVariable. StreamOut walks the
 * same keyword array and wraps each collection entry in its own ResourceVariable object.
 * ResourceVariableCollection is the only state that crosses the stream.
 */
namespace renlaVio.Bridge.DorriVia.SQL
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Domain;

    /// <summary>
    /// The assignment pass.
    /// </summary>
    internal class AssignmentPass : IRStreamable
    {
        #region Constants

        /// <summary>
        /// The item assignment properties.
        /// </summary>
        public enum AssignmentPassProperty
        {
            /// <summary>
            /// The resource variable.
            /// </summary>

            ResourceVariable, 
        }

        #endregion

        #region Fields

        /// <summary>
        /// The _keyword array.
        /// </summary>
        private readonly RKwd[] _keywordArray = new[]
        {
            new RKwd((int)AssignmentPassProperty.ResourceVariable, AssignmentPassProperty.ResourceVariable.ToString()),
        };

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AssignmentPass"/> class.
        /// </summary>
        public AssignmentPass()
        {
            // Collections start empty, so StreamIn can Add to them and StreamOut can enumerate
            // them on a fresh instance without null checks.
            this.ResourceVariableCollection = new Collection<Bridge.EstimatingInterface.EstResVariable>();
            this.ItemCollection = new Collection<SageEstItem>();
            this.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the resource variable collection.
        /// </summary>
        public ICollection<Bridge.EstimatingInterface.EstResVariable> ResourceVariableCollection { get; set; }

        /// <summary>
        /// Gets or sets the item collection.
        /// </summary>
        public ICollection<SageEstItem> ItemCollection { get; set; }

        /// <summary>
        /// Gets or sets the pass sequence id.
        /// </summary>
        public int PassSequenceId { get; set; }

        /// <summary>
        /// Quantity, IsRemoved, PassSequenceId and the item collections are never read by StreamIn
        /// or written by StreamOut, so they do not survive a round trip.
        /// </summary>
        public double Quantity { get; set; }

        public bool IsRemoved { get; set; }


        public List<SelectAtTakeoffItem> SelectAtTakeoffItemCollection
        {
            get;
            internal set;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The stream in.
        /// </summary>
        /// <param name="reader">
        /// The reader.
        /// </param>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Ids that match no case fall through the switch and are ignored by this method.
                var id = reader.GetPropertyId(this._keywordArray);

                switch (id)
                {
                    case (int)AssignmentPassProperty.ResourceVariable:
                        // The same reader is handed to ResourceVariable.StreamIn, whose own
                        // MoveNext loop reads the Name and Value tags; the result is then copied
                        // into an EstResVariable, with the number set through SetDouble.
                        var resVariable = new ResourceVariable();
                        resVariable.StreamIn(reader);
                        var ev = new Bridge.EstimatingInterface.EstResVariable() { Name = resVariable.Name };
                        ev.Value.SetDouble(resVariable.Value);
                        // Entries are appended, so streaming into an instance that already holds
                        // variables keeps the earlier ones alongside the new ones.
                        this.ResourceVariableCollection.Add(ev);
                        break;
                }
            }
        }

        /// <summary>
        /// The stream out.
        /// </summary>
        /// <param name="writer">
        /// The writer.
        /// </param>
        public void StreamOut(RStrmOut writer)
        {
            foreach (var result in this._keywordArray)
            {
                var tag = result.Name;
                var id = result.Id;

                switch (id)
                {
                    case (int)AssignmentPassProperty.ResourceVariable:
                        foreach (var info in this.ResourceVariableCollection)
                        {
                            // Each variable becomes its own object named with the keyword tag, so
                            // an empty collection writes nothing and two variables with the same
                            // name are both written.
                            writer.ObjectBegin(tag);
                            // Converting back to a ResourceVariable reads only the name and the
                            // double out of the EstResVariable; its other properties are not
                            // written.
                            var resvar = new ResourceVariable() { Name = info.Name, Value = info.Value.GetDouble() };
                            resvar.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Flat name/value pair used as the nested object inside an AssignmentPass stream; its enum
    /// values serve both as property ids and, through ToString, as the tag names.
    /// </summary>
    internal class ResourceVariable : IRStreamable
    {
        #region Constants
        public enum ResourceVariableProperty
        {
            Name,Value
        }
        #endregion

        #region Fields
        readonly RKwd[] _keywordArray = new[]
        {
            new RKwd((int) ResourceVariableProperty.Name, ResourceVariableProperty.Name.ToString()),
            new RKwd((int) ResourceVariableProperty.Value, ResourceVariableProperty.Value.ToString()),
        };

        #endregion

        #region Properties

        public string Name { get; set; }
        public double Value { get; set; }

        #endregion
        #region Functions
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                var id = reader.GetPropertyId(_keywordArray);

                switch (id)
                {
                    case (int)ResourceVariableProperty.Name:
                        // A tag that never appears leaves its property at the default: Name null,
                        // Value 0.
                        Name = reader.ReadString();
                        break;
                    case (int)ResourceVariableProperty.Value:
                        Value = reader.ReadDouble();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Name is written before Value because output follows the keyword array order.
            foreach (var kvp in _keywordArray)
            {
                string propNm = kvp.Name;

                switch (kvp.Id)
                {
                    case (int)ResourceVariableProperty.Name:
                        writer.WriteString(propNm, Name);
                        break;
                    case (int)ResourceVariableProperty.Value:
                        writer.WriteDouble(propNm, Value, 4);
                        break;
                }
            }
        }
        #endregion
    }
}
