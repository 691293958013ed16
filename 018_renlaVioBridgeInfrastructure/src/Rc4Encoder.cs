/*
 * Applies the RC4 stream cipher to strings and carries ciphertext as uppercase hex text, two
 * digits per char. Encrypt and Decrypt each store the password in a static field and call
 * Initialize, which rebuilds the static permutation table from it. The table is then changed while
 * a text is processed, so it is shared by all callers and must be reset before every run.
 */
using System;
using System.Text;

namespace renlaVio.Bridge.Infrastructure
{
    public class Rc4Encoder
    {
        const int N = 256;
        private static int[] _sbox;
        private static string _password;

        /// <summary>
        /// Key scheduling: the password's char codes are repeated to fill 256 slots, and the
        /// identity permutation is then shuffled with them.
        /// </summary>
        private static void Initialize()
        {
            _sbox = new int[N];

            var key = new int[N];

            var passwordLength = _password.Length;

            for (var i = 0; i < N; i++)
            {
                key[i] = _password[i % passwordLength];
                _sbox[i] = i;
            }

            var x = 0;

            for (var i = 0; i < N; i++)
            {
                x = (x + _sbox[i] + key[i]) % N;
                int tmp = _sbox[i];
                _sbox[i] = _sbox[x];
                _sbox[x] = tmp;
            }
        }

        public static string Decrypt(string text, string password)
        {
            // Trailing NUL chars and surrounding whitespace are stripped first; after that each
            // pair of hex digits, such as "4E", becomes one char with code 0x4E.
            text = text.TrimEnd((char)0).Trim();

            _password = password;

            var cipherSb = new StringBuilder();

            for (var i = 0; i < text.Length; i += 2)
            {
                var part2 = Convert.ToInt32(text.Substring(i, 2), 16);
                cipherSb.Append(Convert.ToChar(part2));
            }

            text = cipherSb.ToString();

            Initialize();

            var tmp = 0;
            var x = 0;
            var j = 0;
            var sb = new StringBuilder();

            for (var i = 0; i < text.Length; i++)
            {
                tmp = (tmp + 1) % N;
                x = (x + _sbox[tmp]) % N;
                int temp = _sbox[tmp];
                _sbox[tmp] = _sbox[x];
                _sbox[x] = temp;

                j = _sbox[(_sbox[tmp] + _sbox[x]) % N];

                // XOR with the same keystream value that Encrypt used restores each char when the
                // password matches.
                int res = text[i] ^ j;
                sb.Append(Convert.ToChar(res));
            }

            return sb.ToString();
        }

        public static string Encrypt(string text, string password)
        {
            _password = password;
            Initialize();

            var tempPart = 0;
            var x = 0;
            var j = 0;
            var sbBinary = new StringBuilder();

            for (var i = 0; i < text.Length; i++)
            {
                tempPart = (tempPart + 1) % N;
                x = (x + _sbox[tempPart]) % N;
                int tmp = _sbox[tempPart];
                _sbox[tempPart] = _sbox[x];
                _sbox[x] = tmp;

                j = _sbox[(_sbox[tempPart] + _sbox[x]) % N];

                int temp = text[i] ^ j;
                sbBinary.Append(Convert.ToChar(temp));
            }

            var sbHex = new StringBuilder();

            for (var i = 0; i < sbBinary.Length; i++)
            {
                var num = Convert.ToInt32(sbBinary[i]);
                // X2 pads to at least two digits, so code 0x0A becomes "0A", keeping the two-digit
                // pairs that Decrypt reads.
                sbHex.Append(string.Format("{0:X2}", num));
            }

            return sbHex.ToString();
        }
    }
}
