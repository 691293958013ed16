/*
 * Models a named variable with a description, notes, unit, default, minimum, maximum, a yes/no
 * flag and an order. It reads and writes those nine values through the keyword-based stream types
 * it implements. StreamIn and StreamOut share the private keyword map, which pairs each enum
 * member's integer id with that member's name. StreamOut writes one entry for each keyword in the
 * map, and StreamIn looks up each incoming key in the same map to choose the property to set. The
 * properties declared after the enum are not in the map, so they are never streamed.
 */
using renlaVio.Domain;
using static renlaVio.Domain.RKwd;

namespace renlaVio.Bridge.DimensionTraceUtility.Model
{
    public class ExtensionVariable : IRStreamable
    {
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Notes.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        public string Uom { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        public string MinValue { get; set; }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        public string MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the yes no type
        /// </summary>
        public bool IsYesNoType { get; set; }
        /// <summary>
        /// Gets or sets the Order.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Deserializes the specified reader as ExtensionVariable
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        public void StreamIn(RStrmIn reader)
        {
            // Loops until the reader reports no more entries. A property that never appears in the
            // input keeps its current value, so reading into an existing object overwrites only
            // the fields present.
            while (reader.MoveNext())
            {
                // Resolves the current entry's key to an integer id through the keyword map, and
                // the cases below compare it with the enum values cast to int. When no case
                // matches, nothing is assigned.
                var id = reader.GetPropertyId(ExtensionVariableKeywordArray);
                switch (id)
                {
                    case (int)ExtensionVariableProperty.Dsc:
                        Description = reader.ReadString();
                        break;
                    case (int)ExtensionVariableProperty.Nme:
                        Name = reader.ReadString();
                        break;
                    case (int)ExtensionVariableProperty.Nte:
                        Notes = reader.ReadString();
                        break;
                    case (int)ExtensionVariableProperty.Uom:
                        Uom = reader.ReadString();
                        break;
                    // Order is read as an integer and IsYesNoType as a boolean, and every other
                    // field is read as a string. The write side must use the same types for each
                    // key.
                    case (int)ExtensionVariableProperty.Ord:
                        Order = reader.ReadInteger();
                        break;
                    case (int)ExtensionVariableProperty.YTp:
                        IsYesNoType = reader.ReadBoolean();
                        break;
                    case (int)ExtensionVariableProperty.Vle:
                        DefaultValue = reader.ReadString();
                        break;
                    case (int)ExtensionVariableProperty.MnV:
                        MinValue = reader.ReadString();
                        break;
                    case (int)ExtensionVariableProperty.MxV:
                        MaxValue = reader.ReadString();
                        break;

                }
            }

        }

        /// <summary>
        /// Serializes an object to the specified Writer
        /// </summary>
        /// <param name="writer">Name of the data entry.</param>
        public void StreamOut(RStrmOut writer)
        {
            // Writes one entry for every keyword the map holds. Adding a keyword to the map
            // without a matching case here writes nothing for it.
            foreach (RKwd rKwd in ExtensionVariableKeywordArray.RKwdCollection)
            {
                // The key written is the enum member's name text. For example, Name is stored
                // under "Nme", so renaming an enum member changes the stored key that StreamIn
                // must later match.
                string keyName = rKwd.Name;
                int id = rKwd.Id;
                switch (id)
                {
                    case (int)ExtensionVariableProperty.Dsc:
                        writer.WriteString(keyName, Description);
                        break;
                    case (int)ExtensionVariableProperty.Nme:
                        writer.WriteString(keyName, Name);
                        break;
                    case (int)ExtensionVariableProperty.Nte:
                        writer.WriteString(keyName, Notes);
                        break;
                    case (int)ExtensionVariableProperty.Uom:
                        writer.WriteString(keyName, Uom);
                        break;
                    case (int)ExtensionVariableProperty.Ord:
                        writer.WriteInteger(keyName, Order);
                        break;
                    case (int)ExtensionVariableProperty.YTp:
                        writer.WriteBoolean(keyName, IsYesNoType);
                        break;
                    case (int)ExtensionVariableProperty.Vle:
                        writer.WriteString(keyName, DefaultValue);
                        break;
                    case (int)ExtensionVariableProperty.MnV:
                        writer.WriteString(keyName, MinValue);
                        break;
                    case (int)ExtensionVariableProperty.MxV:
                        writer.WriteString(keyName, MaxValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Each entry pairs an enum value with its name; for example, Uom gives id 3 and key "Uom".
        /// Supporting a new streamed property needs an enum member, an entry here, and a case in
        /// both switches.
        /// </summary>
        private static RKwdMap ExtensionVariableKeywordArray = new RKwdMap(new RKwd[] {
        new RKwd((int)ExtensionVariableProperty.Dsc,ExtensionVariableProperty.Dsc.ToString()),
        new RKwd((int)ExtensionVariableProperty.Nme,ExtensionVariableProperty.Nme.ToString()),
        new RKwd((int)ExtensionVariableProperty.Nte,ExtensionVariableProperty.Nte.ToString()),
        new RKwd((int)ExtensionVariableProperty.Uom,ExtensionVariableProperty.Uom.ToString()),
        new RKwd((int)ExtensionVariableProperty.YTp,ExtensionVariableProperty.YTp.ToString()),
        new RKwd((int)ExtensionVariableProperty.Vle,ExtensionVariableProperty.Vle.ToString()),
        new RKwd((int)ExtensionVariableProperty.MnV,ExtensionVariableProperty.MnV.ToString()),
        new RKwd((int)ExtensionVariableProperty.MxV,ExtensionVariableProperty.MxV.ToString()),
        new RKwd((int)ExtensionVariableProperty.Ord,ExtensionVariableProperty.Ord.ToString())
    });

        /// <summary>
        /// Extension Variable Properties
        /// </summary>
        private enum ExtensionVariableProperty
        {
            /// <summary>
            /// The values are implicit ordinals, 0 for Dsc through 8 for Ord. Because the enum is
            /// private, they serve only as switch labels and map ids inside this class.
            /// </summary>
            Dsc,
            Nme,
            Nte,
            Uom,
            YTp,
            Vle,
            MnV,
            MxV,
            Ord
        }

        /// <summary>
        /// This and the following properties are outside the keyword map, so StreamOut does not
        /// write them and StreamIn does not restore them.
        /// </summary>
        public bool DisplayVariableStatus { get; set; }

        public bool AllowOverrideDefaultValue { get; set; }

        /// <summary>
        /// IsRequired and OldIsRequired are nullable, so besides true and false they can hold null.
        /// </summary>
        public bool? IsRequired { get; set; }

        public bool? OldIsRequired { get; set; }

        public ThreeStates CurrentIsRequiredState { get; set; }
    }
}
