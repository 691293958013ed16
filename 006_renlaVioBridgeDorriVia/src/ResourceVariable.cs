/*
 * A named numeric variable streamed through IRStreamable; AssignmentPass uses it to read and write
 * each of its resource variables.
 */
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia
{
    class ResourceVariable : IRStreamable 
    {
        public enum ResourceVariableProperty
        {
            Name,
            Value
        }
        
        /// <summary>
        /// Keyword ids equal the enum values and names equal the enum member names, so Name and
        /// Value are the property names used in the stream.
        /// </summary>
        static readonly RKwd[] KeywordArray =
        {
            new RKwd((int)ResourceVariableProperty.Name, ResourceVariableProperty.Name.ToString()),
            new RKwd((int)ResourceVariableProperty.Value, ResourceVariableProperty.Value.ToString())
        };

        public string Name { get; set; }
        public double Value { get; set; }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Unrecognised entries match no case and are skipped, so Name stays null and Value
                // stays 0 if they are never read.
                int currentProperty = reader.GetPropertyId(KeywordArray);
                switch (currentProperty)
                {
                    case (int)ResourceVariableProperty.Name:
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
            foreach (RKwd kw in KeywordArray)
            {
                string name = kw.Name;
                switch (kw.Id)
                {
                    case (int)ResourceVariableProperty.Name:
                        writer.WriteString(name, Name);
                        break;
                    case (int)ResourceVariableProperty.Value:
                        // Writes Name before Value, following KeywordArray order.
                        writer.WriteDouble(name, Value, 4);
                        break;
                }
            }
        }
    }
}
