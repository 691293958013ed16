/*
 * Encrypts and decrypts strings with TripleDES through the aliased StringEncryption class, always
 * passing this class's Key and IV.
 */
using Embea = Sage.Security.Cryptography;

namespace DorriVia.Licensing.Internal
{
    internal static class TripleDESFuncts
    {
        internal static string GetEncryptedString(string value) => Embea.StringEncryption.EncryptString(value, Embea.CryptoAlgorithm.TripleDES, Key, IV);

        internal static string GetDecryptedString(string value) => Embea.StringEncryption.DecryptString(value, Embea.CryptoAlgorithm.TripleDES, Key, IV);

        /// <summary>
        /// Each read builds a new 24-byte array, so a caller that alters its copy does not affect
        /// later calls.
        /// </summary>
        internal static byte[] Key => new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };

        internal static byte[] IV => new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
    }
}
