/*
 * Turns objects into byte arrays and back with BinaryFormatter over a MemoryStream; the two
 * methods are inverses. A null input yields null with no exception. SerializationException is
 * rethrown to the caller unchanged.
 */
namespace renlaVio.Shared.Utils
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    ///     The serialize helper class.
    /// </summary>
    public class SerializeHelper
    {
        /// <summary>
        ///     Serializes an object to a byte array.
        /// </summary>
        public static byte[] ObjectToByteArray(object obj)
        {
            byte[] result;

            try
            {
                // A null object returns null instead of letting the formatter throw.
                if (obj == null)
                {
                    return null;
                }

                // The whole object graph must be [Serializable] or ISerializable, or Serialize
                // throws SerializationException.
                var serializer = new BinaryFormatter();

                using (var stream = new MemoryStream())
                {
                    serializer.Serialize(stream, obj);
                    // ToArray copies the whole buffer whatever the stream position.
                    result = stream.ToArray();
                }
            }
            catch (SerializationException)
            {
                // A bare throw keeps the original stack trace; other exception types pass through
                // uncaught as well.
                throw;
            }

            return result;
        }

        /// <summary>
        ///     Deserializes an object from a byte array.
        /// </summary>
        public static object ByteArrayToObject(byte[] arrBytes)
        {
            object result;

            try
            {
                if (arrBytes == null)
                {
                    return null;
                }

                var formatter = new BinaryFormatter();

                using (var memStream = new MemoryStream())
                {
                    memStream.Write(arrBytes, 0, arrBytes.Length);
                    // Write leaves the position at the end; without rewinding, Deserialize would
                    // find no data and throw.
                    memStream.Seek(0, SeekOrigin.Begin);
                    // Returned as object; callers cast it to the expected type.
                    result = formatter.Deserialize(memStream);
                }
            }
            catch (SerializationException)
            {
                throw;
            }

            return result;
        }
    }
}
