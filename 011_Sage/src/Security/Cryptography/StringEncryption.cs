using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;

using Sage.Diagnostics;

namespace Sage.Security.Cryptography
{
  /// <summary>
  ///   Converts a string value into an encrypted form.
  /// </summary>
  public static class StringEncryption
  {
    /// <summary>
    ///   Returns an encrypted string derived from a string and a symetric encryption algorithm.
    /// </summary>
    /// <param name="unEncryptedString">
    ///   The string to be encrypted.
    /// </param>
    /// <param name="cryptoAlgorithm">
    ///   The symmentric algorithm used to encrypt the value.
    /// </param>
    /// <param name="key">
    ///   The data to be used as a key to decode the string.
    /// </param>
    /// <param name="iv">
    ///   The initialization vector to be used to decode the string.
    /// </param>
    /// <returns>
    ///   An encrypted string based upon the string passed to <see cref="EncryptString"/>.
    /// </returns>
    /// <remarks>
    ///   <p>The returned string is base 64-bit equivalent of the encrypted bytes returned by 
    ///   calling one of the Encrypt methods of the cryptographic service provider.</p>
    /// </remarks>
    /// <seealso cref="DecryptString"/>
    /// <include file='CryptographyDocComments.xml' path='CryptographyDocumentation/members[@name="EncryptString"]/example/*'/>
    public static string EncryptString(string unEncryptedString, CryptoAlgorithm cryptoAlgorithm, byte[] key, byte[] iv)
    {
      ArgumentValidator.ValidateNonEmptyString(unEncryptedString, "unEncryptedString", typeof(StringEncryption).FullName);

      // Each call creates its own algorithm instance, so the Key and IV set later in EncryptBytes
      // or DecryptBytes never carry over to another call.
      using (var algorithm = CreateSymmetricAlgorithm(cryptoAlgorithm)) // always in try/finally
      {
        return GetBase64StringFromBytes(EncryptStringToBytes(algorithm, unEncryptedString, key, iv));
      }
    }

    /// <summary>
    ///   Returns a decrypted string derived from an encrypted string and a symetric encryption algorithm.
    /// </summary>
    /// <param name="encryptedString">
    ///   The string to be decrypted.
    /// </param>
    /// <param name="cryptoAlgorithm">
    ///   The symmentric algorithm used to decrypt the value.
    /// </param>
    /// <param name="key">
    ///   The key used to decrypt the encrypted string.
    /// </param>
    /// <param name="iv">
    ///   The initialization vector to be used to decrypt the string.
    /// </param>
    /// <returns>
    ///   A decrypted string based upon the string passed to <see cref="DecryptString"/>.
    /// </returns>
    /// <seealso cref="EncryptString"/>
    /// <include file='CryptographyDocComments.xml' path='CryptographyDocumentation/members[@name="DecodeStringValue"]/example/*'/>
    public static string DecryptString(string encryptedString, CryptoAlgorithm cryptoAlgorithm, byte[] key, byte[] iv)
    {
      ArgumentValidator.ValidateNonEmptyString(encryptedString, "encryptedString", typeof(StringEncryption).FullName);

      using (var algorithm = CreateSymmetricAlgorithm(cryptoAlgorithm)) // always in try/finally
      {
        // The Base64 decode runs first, so text that is not valid Base64 throws FormatException
        // before any decryption.
        return GetStringFromBytes(DecryptBytes(algorithm, GetBytesFromBase64String(encryptedString), key, iv));
      }
    }

    /// <summary>
    /// Converts a <see cref="System.String" /> to a <see cref="System.Security.SecureString" />.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns></returns>
    /// <remarks>Required for some Cryptographic routines in this class.</remarks>
    public static SecureString ToSecureString(string text)
    {
      // Null or empty text gives an empty SecureString rather than throwing. The caller owns the
      // returned instance and disposes it.
      if (string.IsNullOrEmpty(text))
      {
        return new SecureString();
      }

      SecureString result = new SecureString();
      foreach (char c in text)
      {
        result.AppendChar(c);
      }

      return result;
    }

    /// <summary>
    /// Null or empty input returns an empty string, and DecryptStringSimple maps that back to an
    /// empty string.
    /// </summary>
    public static string EncryptStringSimple(string clearText)
    {
      if (string.IsNullOrEmpty(clearText))
        return string.Empty;

      return UseCryptoAlgorithm(algo =>
      {
        using (var encryptor = algo.CreateEncryptor(algo.Key, algo.IV))
        using (var resultStream = new System.IO.MemoryStream())
        {
          using (var cryptoStream = new CryptoStream(resultStream, encryptor, CryptoStreamMode.Write))
          using (var plainStream = new System.IO.StreamWriter(cryptoStream))
          {
            plainStream.Write(clearText);
          }
          // The inner using block must end before ToArray. Disposing the writer flushes it and
          // closes the CryptoStream, which writes the final padded block; read earlier,
          // resultStream would lack it.
          return Convert.ToBase64String(resultStream.ToArray());
        }
      });
    }

    public static string DecryptStringSimple(string cipherText)
    {
      if (string.IsNullOrEmpty(cipherText))
        return string.Empty;

      return UseCryptoAlgorithm(algo =>
      {
        using (var decryptor = algo.CreateDecryptor(algo.Key, algo.IV))
        {
          var cipher = Convert.FromBase64String(cipherText);
          using (var cipherStream = new System.IO.MemoryStream(cipher))
          using (var cryptoStream = new CryptoStream(cipherStream, decryptor, CryptoStreamMode.Read))
          {
            // StreamReader defaults to UTF-8, matching the StreamWriter default in
            // EncryptStringSimple, so non-ASCII text round-trips on this path.
            var plainStream = new System.IO.StreamReader(cryptoStream);
            return plainStream.ReadToEnd();
          }
        }
      });
    }

    /// <summary>
    /// The key and IV are fixed, so the same clear text always gives the same cipher text. Only a
    /// matching call through this method reverses it.
    /// </summary>
    private static string UseCryptoAlgorithm(Func<Aes, string> func)
    {
      using (var deriveBytes = new Rfc2898DeriveBytes("YOUR_PASSPHRASE_HERE", Encoding.ASCII.GetBytes("YOUR_SALT_VALUE"), 1000, HashAlgorithmName.SHA1))
      using (var algo = Aes.Create())
      {
        // Successive GetBytes calls continue one derived stream, so the key must be taken before
        // the IV. With the Aes defaults that is 32 key bytes (256/8), then 16 IV bytes (128/8).
        // Changing this order, the passphrase, the salt or the iteration count stops existing
        // cipher text from decrypting.
        algo.Key = deriveBytes.GetBytes(algo.KeySize / 8);
        algo.IV = deriveBytes.GetBytes(algo.BlockSize / 8); // sic IV is really 'BlockSize/8' not 'IVSize/8'

        return func(algo);
      }
    }

    #region Private Methods

    /// <summary>
    /// Performs symmetric encryption on a string.
    /// </summary>
    /// <param name="algorithm">The algorithm used to encrypt the string.</param>
    /// <param name="unEncryptedString">String being encrypted.</param>
    /// <param name="key">Key used to encrypt string.</param>
    /// <param name="iv">The iv.</param>
    /// <returns></returns>
    private static byte[] EncryptStringToBytes(SymmetricAlgorithm algorithm, string unEncryptedString, byte[] key, byte[] iv)
    {
      ArgumentValidator.ValidateNonEmptyString(unEncryptedString, "unEncryptedString",
        typeof(StringEncryption).FullName);

      return EncryptBytes(algorithm, GetBytesFromString(unEncryptedString), key, iv);
    }

    /// <summary>
    /// Encrypts an array of unencrypted bytes.
    /// </summary>
    /// <param name="algorithm">The symmetric algorithm used to encrypt the value.</param>
    /// <param name="unEncryptedBytes">The value to be encrypted.</param>
    /// <param name="key">The key used to encrypt the unencrypted bytes.</param>
    /// <param name="iv">The iv.</param>
    /// <returns></returns>
    private static byte[] EncryptBytes(SymmetricAlgorithm algorithm, byte[] unEncryptedBytes, byte[] key, byte[] iv)
    {
      if (unEncryptedBytes == null)
        throw new ArgumentNullException("unEncryptedBytes");

      // The setters throw CryptographicException when a size is invalid for the algorithm. DES
      // takes an 8-byte key; TripleDES takes a 16- or 24-byte key; both take an 8-byte IV.
      algorithm.Key = key;
      algorithm.IV = iv;
      using (var symmetricTransform = algorithm.CreateEncryptor()) // always in try/finally
      {
        // All input is transformed in one call and padding is added, so the output is always
        // longer than the input. With the 8-byte blocks here, 10 bytes give 16 and 8 bytes give
        // 16.
        return symmetricTransform.TransformFinalBlock(unEncryptedBytes, 0, unEncryptedBytes.GetLength(0));
      }
    }

    /// <summary>
    /// Decrypts an array of encrypted bytes using a symmetric algorithm.
    /// </summary>
    /// <param name="algorithm">The symmetric algorithm used to decrypt the value.</param>
    /// <param name="encryptedBytes">The value to be decrypted.</param>
    /// <param name="key">The key used to decrypt the array of bytes.</param>
    /// <param name="iv">The initialization vector to be used to decode the string.</param>
    /// <returns>An unencrypted array of bytes based upon the array passed to <see cref="DecryptString"/>.</returns>
    private static byte[] DecryptBytes(SymmetricAlgorithm algorithm, byte[] encryptedBytes, byte[] key, byte[] iv)
    {
      if (encryptedBytes == null)
        throw new ArgumentNullException("encryptedBytes");

      algorithm.Key = key;
      algorithm.IV = iv;
      using (var symmetricTransform = algorithm.CreateDecryptor()) // always in try/finally
      {
        // Input whose length is not a multiple of the block size, or whose padding does not check
        // out after decryption, throws CryptographicException.
        return symmetricTransform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.GetLength(0));
      }
    }

    /// <summary>
    /// Gets a string from an array of bytes.
    /// </summary>
    /// <param name="inputBytes">The input bytes.</param>
    /// <returns></returns>
    private static string GetStringFromBytes(byte[] inputBytes)
    {
      if (inputBytes == null)
        throw new ArgumentNullException("inputBytes");

      // Bytes are read back as ASCII, so this only reverses text encoded by GetBytesFromString.
      return (Encoding.ASCII.GetString(inputBytes, 0, inputBytes.Length));
    }

    /// <summary>
    /// Gets an array of bytes from a string.
    /// </summary>
    /// <param name="inputString">The input string.</param>
    /// <returns></returns>
    private static byte[] GetBytesFromString(string inputString)
    {
      if (inputString == null)
        throw new ArgumentNullException("inputString");

      byte[] result = new byte[Encoding.ASCII.GetByteCount(inputString)];
      // Encoding.ASCII writes one byte per character and turns any character above 0x7F into '?'.
      // Such characters come back from DecryptString as '?'.
      Encoding.ASCII.GetBytes(inputString.ToCharArray(), 0, inputString.Length, result, 0);
      return (result);
    }

    /// <summary>
    /// Gets an array of bytes from a string encoded as a <see cref="Base64"/>.
    /// </summary>
    /// <param name="inputString">The input string.</param>
    /// <returns></returns>
    private static byte[] GetBytesFromBase64String(string inputString)
    {
      if (inputString == null)
        throw new ArgumentNullException("inputString");

      return Convert.FromBase64String(inputString);
    }

    /// <summary>
    /// Gets a string from an array of bytes encoded as a <see cref="Base64"/> string.
    /// </summary>
    /// <param name="inputBytes">The input bytes.</param>
    /// <returns></returns>
    private static string GetBase64StringFromBytes(byte[] inputBytes)
    {
      if (inputBytes == null)
        throw new ArgumentNullException("inputBytes");

      return (Convert.ToBase64String(inputBytes));
    }

    /// <summary>
    /// Gets a Symmetric Encryption Algorithm.
    /// </summary>
    /// <param name="algorithm">The algorithm.</param>
    /// <returns></returns>
    private static SymmetricAlgorithm CreateSymmetricAlgorithm(CryptoAlgorithm algorithm)
    {
      // Any value other than DES, including values outside the enum, selects TripleDES.
      return algorithm == CryptoAlgorithm.DES
        ? (SymmetricAlgorithm)DES.Create()
        : (SymmetricAlgorithm)TripleDES.Create();      
    }

    #endregion
  }
}
