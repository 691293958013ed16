using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Linq; 
using System.Xml;
using System.Xml.Serialization;
using DorriVia.Database.Resources;

namespace DorriVia.Database
{
	/// <summary>
	/// Defines a class which provides generic utility methods for deserializing and serializing Xml data.
	/// </summary>
	/// <remarks>
	/// These methods use the System.Xml.Serialization.XmlSerializer and System.Xml.XmlTextReader/Writer classes
	/// to provide a simple interface for deserializing/serializing Xml, based on the fact that there is a 
	/// one-to-one correlation between an Xml element/attribute and either a Type or Type property (again, 
	/// there should be one-to-one correlation between an Xml element/attribute and a Type or Type property and vice versa).
	/// </remarks>
	internal static class XmlUtilities
	{
		/// <summary>
		/// Creates an instance of the specified type, deserialized from the specified Xml file.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="fullPath">Fully qualified path to the Xml file.</param>
		/// <returns>An instance of the specified type.</returns>
		public static T Deserialize<T>(string fullPath)
		{
			// FileShare.Read lets other readers open the file meanwhile but blocks writers.
			using (var readerStream = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return Deserialize<T>(readerStream);
			}
		}

		/// <summary>
		/// Creates an instance of the specified type, deserialized from the Xml retrieved from the specified stream.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="stream">A stream containing Xml.</param>
		/// <returns>An instance of the specified type.</returns>
		public static T Deserialize<T>(Stream stream)
		{
			// The XmlSerializer(Type) constructor caches its generated serializer per type, so
			// building one per call is paid only once.
			var serializer = new XmlSerializer(typeof(T));
            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                // With no resolver, DTDs and external entities named in the document are not
                // fetched.
                reader.XmlResolver = null;
                return (T)serializer.Deserialize(reader);
            }
		}

		/// <summary>
		/// Creates an instance of the specified type, deserialized from the specified Xml file.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="fullPath">Fully qualified path to the Xml file.</param>
		/// <returns>An instance of the specified type.</returns>
		public static T DeserializeD<T>(string fullPath)
		{
			using (var readerStream = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return DeserializeD<T>(readerStream);
			}
		}

		/// <summary>
		/// Creates an instance of the specified type, deserialized from the Xml retrieved from the specified stream.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="stream">A stream containing Xml.</param>
		/// <returns>An instance of the specified type.</returns>
		public static T DeserializeD<T>(System.IO.Stream stream)
		{
			// 24 bytes holds a Triple DES key and 8 bytes its block-sized IV. These sizes must
			// match what GetBytes1 and GetBytes2 write.
			var key = Marshal.AllocHGlobal(24);
			var iv = Marshal.AllocHGlobal(8);

			// SerializeE uses the same key source. Both must change together, or written files can
			// no longer be read.
			SafeNativeMethods.GetBytes1(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray()).GetHashCode(), 4, key);
			SafeNativeMethods.GetBytes2(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray()).GetHashCode(), 4, iv);

			var dkey = new byte[24];
			var div = new byte[8];

			// The bytes are copied into managed arrays because CreateDecryptor takes byte[].
			for (var i = 0; i < dkey.Length; i++)
			{
				dkey[i] = Marshal.ReadByte(key, i);
			}

			for (var i = 0; i < div.Length; i++)
			{
				div[i] = Marshal.ReadByte(iv, i);
			}

			// Freed right after copying. Only the managed copies are used below.
			Marshal.FreeHGlobal(key);
			Marshal.FreeHGlobal(iv);

			using (var provider = TripleDES.Create())
			{
				// Disposing the XmlTextReader in Deserialize closes this CryptoStream, and with it
				// the caller's stream.
				return Deserialize<T>(new CryptoStream(stream, provider.CreateDecryptor(dkey, div), CryptoStreamMode.Read));
			}
		}

		/// <summary>
		/// Creates a serialized version of the specified instance and saves it to the specified Xml file.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="fullPath">Fully qualified path to the Xml file.</param>
		/// <param name="value">An instance of the specified type.</param>
		public static void Serialize<T>(string fullPath, T value)
		{
			// FileMode.Create truncates an existing file.
			using (var writerStream = new FileStream(fullPath, FileMode.Create))
			{
				Serialize(writerStream, value);
			}
		}

		/// <summary>
		/// Creates a serialized version of the specified instance and saves it to the specified Xml file.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="fullPath">Fully qualified path to the Xml file.</param>
		/// <param name="value">An instance of the specified type.</param>
		public static void SerializeE<T>(string fullPath, T value)
		{
			using (var writerStream = new FileStream(fullPath, FileMode.Create))
			{
				SerializeE(writerStream, value);
			}
		}

		/// <summary>
		/// Creates a serialized version of the specified instance and saves it to the specified Xml file.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="stream">A stream containing Xml.</param>
		/// <param name="value">An instance of the specified type.</param>
		public static void SerializeE<T>(System.IO.Stream stream, T value)
		{
			var key = Marshal.AllocHGlobal(24);
			var iv = Marshal.AllocHGlobal(8);

			// Must match DeserializeD exactly, or files written here cannot be read back.
			SafeNativeMethods.GetBytes1(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray()).GetHashCode(), 4, key);
			SafeNativeMethods.GetBytes2(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray()).GetHashCode(), 4, iv);

			var dkey = new byte[24];
			var div = new byte[8];

			for (var i = 0; i < dkey.Length; i++)
			{
				dkey[i] = Marshal.ReadByte(key, i);
			}

			for (var i = 0; i < div.Length; i++)
			{
				div[i] = Marshal.ReadByte(iv, i);
			}

			Marshal.FreeHGlobal(key);
			Marshal.FreeHGlobal(iv);

			using (var provider = TripleDES.Create())
			{
				// Disposing the XmlTextWriter in Serialize closes this CryptoStream. That writes
				// the final padded block and also closes the caller's stream.
				Serialize(new CryptoStream(stream, provider.CreateEncryptor(dkey, div), CryptoStreamMode.Write), value);
			}
		}

		/// <summary>
		/// Creates a serialized version of the specified instance and saves it to the specified stream.
		/// </summary>
		/// <typeparam name="T">The type defining the Xml's data structure.</typeparam>
		/// <param name="stream">A stream containing Xml.</param>
		/// <param name="value">An instance of the specified type.</param>
		public static void Serialize<T>(Stream stream, T value)
		{
			var serializer = new XmlSerializer(typeof(T));
            // Encoding.Unicode writes UTF-16 with a byte order mark and declares utf-16 in the XML
            // header. The reader detects this on load.
            using (var writer = new XmlTextWriter(stream, Encoding.Unicode))
            {
                writer.Formatting = Formatting.Indented;
                serializer.Serialize(writer, value);
            }
		}
	}
}
