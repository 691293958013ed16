/*
 * Encrypts and decrypts byte arrays for settings backup with DES, using the key and IV arrays
 * built in UseProvider. Encrypt and Decrypt differ only in which transform they ask for, so data
 * round-trips only through this class's own pair of methods.
 */
namespace Sage.Configuration.Internal
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Security.Cryptography;

    #endregion

    /// <summary>
    /// A class that contains helper methods for encrypting and decrypting data for Settings backup.
    /// </summary>
    internal static class CryptoHelper
    {
        #region Public Methods
        /// <summary>
        /// The whole input goes through one TransformFinalBlock call. With .NET's default DES
        /// padding, output grows to the next multiple of 8 bytes, so 10 input bytes become 16.
        /// </summary>
        public static byte[] Encrypt(byte[] data)
        {
            return UseProvider((p, key, iv) =>
            {
                // Use a transform to perform encryption
                using (var xformer = p.CreateEncryptor(key, iv))
                {
                    return xformer.TransformFinalBlock(data, 0, data.Length);
                }
            });
        }

        /// <summary>
        /// Input that is not validly padded ciphertext from Encrypt makes TransformFinalBlock throw
        /// a CryptographicException.
        /// </summary>
        public static byte[] Decrypt(byte[] data)
        {
            return UseProvider((p, key, iv) =>
            {
                // Use a transform to perform decryption
                using (var xformer = p.CreateDecryptor(key, iv))
                {
                    return xformer.TransformFinalBlock(data, 0, data.Length);
                }
            });
        }
        #endregion

        #region Private Methods

        #region Should be considered OBFUSCATED

        /// <summary>
        /// The DES instance is disposed once func returns, so callers must finish with it inside
        /// the callback.
        /// </summary>
        private static byte[] UseProvider(Func<SymmetricAlgorithm, byte[], byte[], byte[]> func)
        {
            using (var crypt = DES.Create())
            {
                byte[] key = { 0, 0, 0, 0, 0, 0, 0, 0 };
                byte[] iv = { 0, 0, 0, 0, 0, 0, 0, 0 };
                return func(crypt, key, iv);
            }
        }

        #endregion

        #endregion
    }
}
