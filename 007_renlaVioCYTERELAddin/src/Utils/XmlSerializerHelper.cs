/*
 * Writes an object of the type argument to a file as XML and reads one back. A new XmlSerializer
 * is built for that type on every call.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace renlaVio.CYTEREL.Addin.Utils
{
    /// <summary>
    /// Contains static methods for serializing and deserializing XML.
    /// </summary>
    public class XmlSerializerHelper
    {
        /// <summary>
        /// Serialize XML.
        /// </summary>
        public static void SerializeToXmlFile<DataType>(DataType data, string filePath)
        {
            // FromTypes returns one serializer per type passed in, so with one type Single takes
            // the only element.
            var serializer = XmlSerializer.FromTypes(new[] { typeof(DataType) }).Single();
            // The StreamWriter replaces any existing file, and using closes it even if
            // serialization throws.
            using (TextWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, data);
            }
        }

        /// <summary>
        /// Deserialize XML.
        /// </summary>
        public static DataType DeserializeFromXmlFile<DataType>(string filePath)
        {
            var serializer = XmlSerializer.FromTypes(new[] { typeof(DataType) }).Single();
            using (TextReader reader = new StreamReader(filePath))
            {
                // Deserialize returns an object, which is cast to the requested type.
                return (DataType)serializer.Deserialize(reader);
            }
        }
    }
}
