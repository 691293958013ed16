/*
 * Applies a reversible character-shifting transform to strings and checks password length against
 * a limit of 200 characters. Encryption mixes each character with its right-hand neighbour and a
 * term built from position and length. Decryption undoes this by walking from the end. Null or
 * empty input gives an empty string.
 */
using System;
using System.Globalization;
using DorriVia.Licensing.Resources;
using Strings = DorriVia.Licensing.Resources.Strings;

namespace DorriVia.Licensing.Internal
{
    internal static class ExStringFuncts
    {
        private const int s_maxPassword = 200;

        internal static string GetEncryptedString(string value)
        {
            string encryptedResult;

            if (!string.IsNullOrEmpty(value))
            {
                var pwd = new System.Text.StringBuilder(value);
                // Forward order matters because pwd[i + 1] is still the original character when it
                // is read. For example, "AB" becomes (65+66+158)%255+1 = 35 and (66+237)%255+1 =
                // 49, which is "#1". Every output character lies in 1 to 255.
                for (int i = 0; i < value.Length; i++)
                {
                    if (i + 1 == value.Length)
                    {
                        pwd[i] = Convert.ToChar(((pwd[i] + ((i + value.Length) * 79)) % 255) + 1);
                    }
                    else
                    {
                        pwd[i] = Convert.ToChar(((pwd[i] + pwd[i + 1] + ((i + value.Length) * 79)) % 255) + 1);
                    }
                }
                encryptedResult = pwd.ToString();
            }
            else
            {
                encryptedResult = string.Empty;
            }

            return encryptedResult;
        }

        internal static string GetDecryptedString(string value)
        {
            string decryptedResult;

            if (!string.IsNullOrEmpty(value))
            {
                var pwd = new System.Text.StringBuilder(value);
                // Runs backward so that pwd[i + 1] already holds the restored character. For
                // example, "#1" gives (49+32383-237)%255+1 = 66, then (35+32383-66-158)%255+1 =
                // 65, which is "AB" again.
                for (var i = (value.Length - 1); i >= 0; i--)
                {
                    if (i == (value.Length - 1))
                    {
                        pwd[i] = Convert.ToChar(((pwd[i] + 32383 - ((i + value.Length) * 79)) % 255) + 1);
                    }
                    else
                    {
                        pwd[i] = Convert.ToChar((pwd[i] + 32383 - pwd[i + 1] - ((i + value.Length) * 79)) % 255 + 0x001);
                    }
                }
                decryptedResult = pwd.ToString();
            }
            else
            {
                decryptedResult = string.Empty;
            }

            return decryptedResult;
        }

        internal static void TestPassword(string password)
        {
            // Exactly 200 characters passes, and the error message is formatted with the limit.
            if (password.Length > s_maxPassword)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Strings.PasswordExceedsMax, s_maxPassword));
            }
        }
    }
}
