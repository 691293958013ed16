using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using Sage;

namespace DorriVia.Database
{
	internal static class XmlUtilities
	{
		#region Methods

        #region Deserialize

        public static T Deserialize<T>(string fullPath)
        {
            // FileShare.Read lets other readers open the file at the same time.
            using (var stream = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return Deserialize<T>(stream);
            }
        }

		/// <summary>
		/// Deserializes a specified stream and returns the results.
		/// </summary>
		/// <typeparam name="T">The type expected to be returned by the deserialization.</typeparam>
		/// <param name="stream">The stream to deserialize.</param>
		/// <returns>The deserialized results as a specifed type.</returns>
		public static T Deserialize<T>(Stream stream)
		{
			var serializer = new XmlSerializer(typeof(T));
            using (var xmlReader = new XmlTextReader(stream))
			{
				// With no resolver, the reader does not fetch external DTDs or entities named in
				// the document.
				xmlReader.XmlResolver = null;
				return (T)serializer.Deserialize(xmlReader);
			}
        }

        #endregion

        #region DeserializeD

        public static T DeserializeD<T>(string fullPath)
        {
            using (var stream = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return DeserializeD<T>(stream);
            }
        }

		/// <summary>
		/// Deserializes a specified encrypted stream and returns the results.
		/// </summary>
		/// <typeparam name="T">The type expected to be returned by the deserialization.</typeparam>
		/// <param name="stream">The stream to deserialize.</param>
		/// <returns>The deserialized results as a specifed type.</returns>
		public static T DeserializeD<T>(Stream stream)
		{
			// 24 bytes is a three-key TripleDES key (192 bits). 8 bytes matches the TripleDES
			// block size (64 bits), which the IV must equal.
			var passwordSize = 24;
			var initialVectorSize = 8;
			var password = Marshal.AllocHGlobal(passwordSize);
			var initialVector = Marshal.AllocHGlobal(initialVectorSize);
			var notO = StringHelper.GetOrdinalHashCode(new string(DorriVia.Resources.Strings.ELHValue.ToCharArray().Reverse().ToArray()));
			// The native calls fill the unmanaged buffers. The bytes are then copied into managed
			// arrays because CreateDecryptor needs byte[].
			SafeNativeMethods.GetBytes1(notO, 4, password);
			SafeNativeMethods.GetBytes2(notO, 4, initialVector);
			var passwordBuffer = new byte[passwordSize];
			var initialVectorBuffer = new byte[initialVectorSize];
			for (var byteIndex = 0; byteIndex < passwordBuffer.Length; byteIndex++)
			{
				passwordBuffer[byteIndex] = Marshal.ReadByte(password, byteIndex);
			}
			for (var byteIndex = 0; byteIndex < initialVectorBuffer.Length; byteIndex++)
			{
				initialVectorBuffer[byteIndex] = Marshal.ReadByte(initialVector, byteIndex);
			}
			// Key, IV and the default TripleDES mode and padding must match SerializeE exactly, or
			// decryption fails on the padding or yields unreadable XML.
			using (var objectTDES = TripleDES.Create())
			{
				using (var objectCryptoTransform = objectTDES.CreateDecryptor(passwordBuffer, initialVectorBuffer))
				{
					// Decryption happens as the serializer reads, so a wrong key shows up as a
					// CryptographicException or an XML error from inside deserialization.
					return XmlUtilities.Deserialize<T>(new CryptoStream(stream, objectCryptoTransform, CryptoStreamMode.Read));
				}
			}
        }

        #endregion

        #region Serialize

        public static void Serialize<T>(string fullPath, T value)
        {
            // FileMode.Create overwrites an existing file and truncates it.
            using (var stream = new FileStream(fullPath, FileMode.Create))
            {
                Serialize(stream, value);
            }
        }
        #endregion

        #region SerializeE

        public static void SerializeE<T>(string fullPath, T value)
        {
            using (var stream = new FileStream(fullPath, FileMode.Create))
            {
                SerializeE(stream, value);
            }
        }
        /// <summary>
        /// Serializes an encrypted structure to a specified stream.
        /// </summary>
        /// <typeparam name="T">The type of object to be serialized.</typeparam>
        /// <param name="stream">The stream where the serialized results will be written.</param>
        /// <param name="value">The object to be serialized.</param>
        public static void SerializeE<T>(Stream stream, T value)
        {
			var passwordSize = 24;
			var initialVectorSize = 8;
			var password = Marshal.AllocHGlobal(passwordSize);
			var initialVector = Marshal.AllocHGlobal(initialVectorSize);
			// Same key derivation as DeserializeD. Changing either one alone makes existing
			// encrypted files unreadable.
			var notO = StringHelper.GetOrdinalHashCode(new string(DorriVia.Resources.Strings.ELHValue.ToCharArray().Reverse().ToArray()));
			SafeNativeMethods.GetBytes1(notO, 4, password);
			SafeNativeMethods.GetBytes2(notO, 4, initialVector);
			var passwordBuffer = new byte[passwordSize];
			var initialVectorBuffer = new byte[initialVectorSize];
			for (var byteIndex = 0; byteIndex < passwordBuffer.Length; byteIndex++)
			{
				passwordBuffer[byteIndex] = Marshal.ReadByte(password, byteIndex);
			}
			for (var byteIndex = 0; byteIndex < initialVectorBuffer.Length; byteIndex++)
			{
				initialVectorBuffer[byteIndex] = Marshal.ReadByte(initialVector, byteIndex);
			}
			using (var objectTDES = TripleDES.Create())
			{
				using (var objectCryptoTransform = objectTDES.CreateEncryptor(passwordBuffer, initialVectorBuffer))
				{
					// Serialize disposes its XmlTextWriter, which closes this CryptoStream.
					// Closing it writes the final padded block and also closes the caller's
					// stream.
					XmlUtilities.Serialize(new CryptoStream(stream, objectCryptoTransform, CryptoStreamMode.Write), value);
				}
			}
        }

        #endregion

        #region Serialize

		/// <summary>
		/// Serializes a specified structure to a specified stream.
		/// </summary>
		/// <typeparam name="T">The type of object to be serialized.</typeparam>
		/// <param name="stream">The stream where the serialized results will be written.</param>
		/// <param name="value">The object to be serialized.</param>
		public static void Serialize<T>(Stream stream, T value)
		{
			var serializer = new XmlSerializer(typeof(T));
            // UTF-16 output with a byte order mark, which the reader detects when deserializing.
            using (var xmlWriter = new XmlTextWriter(stream, System.Text.Encoding.Unicode))
			{
				xmlWriter.Formatting = Formatting.Indented;
                serializer.Serialize(xmlWriter, value);
            }
        }

        #endregion

        #endregion
	}
}
