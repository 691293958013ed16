/*
 * Hashes a non-empty string with SHA-512 over its UTF-16 little-endian bytes and returns the
 * digest as lowercase hex.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Security.Cryptography
{
  public static class Hasher
  {
    public static string ComputeHash(string value)
    {
      // An empty string also throws ArgumentNullException, not ArgumentException.
      if (string.IsNullOrEmpty(value))
      {
        throw new ArgumentNullException("value");
      }

      byte[] dataToHash = Encoding.Unicode.GetBytes(value);

      StringBuilder sb = new StringBuilder();
      using (HashAlgorithm hashAlgorithm = SHA512.Create())
      {
        byte[] hashedBytes = hashAlgorithm.ComputeHash(dataToHash);
        foreach (byte b in hashedBytes)
        {
          // Each byte gives two digits, e.g. 10 becomes "0a", so the 64-byte digest yields 128
          // characters.
          var hexStr = string.Format(CultureInfo.InvariantCulture, "{0:x2}", b);
          sb.Append(hexStr);
        }
      }

      return sb.ToString();
    }
  }
}
