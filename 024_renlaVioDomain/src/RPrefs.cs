using System;
using System.Text;




namespace renlaVio.Domain {
    /// <summary>
    /// Store Preferences in any of several ways (based on derived classes).
    /// Code in this class has no particular knowledge about where or how
    /// preferences are stored.
    /// </summary>
    public abstract class RPrefs {
        /// <summary>
        /// These three characters define the stored format; changing any of them makes values
        /// written earlier unreadable.
        /// </summary>
        public static readonly char chEscape = '\\';    // In string, prefix forces interpret as normal char
        public static readonly char chKeySep = '/';     // Separator for keys being path
        public static readonly char chNumSep = ';';     // Terminator for numbers and strings
        
        public int ChgCount { get; protected set; }
        //------------------------------------------
        /// <summary>
        /// ctor for RPref
        /// </summary>
        /// <return>New RPref instance</return>
        public RPrefs() {
            ChgCount = 0;
        }
        //------------------------------------------
        /// <summary>
        /// Append a veclue, true-or-false, to the preference <c>rval</c> being built.
        /// </summary>
        /// <param name="sb">String as its being built</param>
        /// <param name="bVal">Boolean value being appended to <c>sb</c></param>
        public static void BoolAppend(StringBuilder sb, bool bVal) {
            // The separator goes before each value except the first, so values true then false
            // build "1;0".
            if (sb.Length > 0) {
                sb.Append(chNumSep);
            }
            sb.Append(bVal ? '1' : '0');
        }
        /// <summary>
        /// Obtain a leading boolean rvalve from preference string <c>str</c>.
        /// </summary>
        /// <param name="str">String value being parsed</param>
        /// <param name="idx">Offset to first character in <c>str</c>, adjusted here</param>
        /// <returns>Boolean read from str</returns>
        public static bool BoolRemove(string str, ref int idx) {
            int len = str.Length;
            bool tf = false;
            if (idx < len) {
                // Any character other than '1' reads as false, and so does an idx already at or
                // past the end.
                tf = (str[idx++] == '1');
                if ((idx < len) && (str[idx] == chNumSep)) {
                    idx++;  // Pop off separator character if present
                }
            }
            return tf;
        }
        /// <summary>
        /// Add <c>str</c> to be appended to key being constructed.
        /// Place a key separator before actual key text if anything else is already present..
        /// </summary>
        /// <param name="sb">Key being appended</param>
        /// <param name="str">Inserted into key being appended</param>
        public static void KeyAppend(StringBuilder sb, string str) {
            if (sb.Length > 0) {
                sb.Append(chKeySep);
            }
            sb.Append(str);
        }
        /// <summary>
        /// Append a veclue, possibly negative number, to the preference <c>rval</c> being built.
        /// </summary>
        /// <param name="sb">String as its being built</param>
        /// <param name="num">Number being appended to <c>sb</c></param>
        public static void NumberAppend(StringBuilder sb, int num) {
            // A negative number writes a leading '-', which NumberRemove reads back as the sign.
            string rstr = Convert.ToString(num);
            if (sb.Length > 0) {
                sb.Append(chNumSep);
            }
            sb.Append(rstr);
        }
        /// <summary>
        /// Obtain a leading value from preference string <c>str</c>.
        /// </summary>
        /// <param name="str">String value being parsed</param>
        /// <param name="idx">Offset to first character in <c>str</c>, adjusted here</param>
        /// <returns>Integer read from str</returns>
        public static int NumberRemove(string str, ref int idx) {
            int len = str.Length;
            int num = 0;
            bool neg = (idx < len) && (str[idx] == '-');
            if (neg) {
                idx++;  // Pop off leading minus sign
            }
            while ((idx < len) && (Char.IsDigit(str[idx]))) {
                // No overflow check: a run of digits past int.MaxValue wraps without an error.
                num = num * 10 + (str[idx++] - '0');
            }
            if ((idx < len) && (str[idx] == chNumSep)) {
                idx++;  // Pop off separator character if present
            }
            return neg ? -num : num;
        }
        public bool PrefReadBool(string key, ref bool success) {
            bool val = false;
            string str = PrefRead(key, ref success);
            if (success) {
                int idx = 0;
                // NumberRemove reads only a leading sign and digits, so any other stored text reads as
                // false.
                val = 0 != NumberRemove(str, ref idx);
            }
            return val;
        }
        public double PrefReadDec2(string key, ref bool success) {
            int num;
            double dbl = 0.0;
            
            num = PrefReadNumber(key, ref success);
            if (success) {
                // The stored integer holds hundredths, so a stored 125 reads as 1.25.
                dbl = 0.01 * num;
            }
            return dbl;
        }
        public int PrefReadKwd(string key, RKwd[] arrKwd, ref bool success) {
            int val = 0;
            string str = PrefRead(key, ref success);
            if (success) {
                // The match is exact and case-sensitive, so a stored keyword that differs in case
                // is treated as not found.
                RKwd kwd = RKwd.Find(arrKwd, str);
                if (kwd != null) {
                    val = kwd.Id;
                } else {
                    success = false;
                }
            }
            return val;
        }
        public int PrefReadNumber(string key, ref bool success) {
            int num = 0;
            string str = PrefRead(key, ref success);
            if (success) {
                int idx = 0, len = str.Length;
                if ((idx < len) && (str[idx] == '-')) {
                    idx++;
                }
                while ((idx < len) && (Char.IsDigit(str[idx]))) {
                    idx++;
                }
                // With no leading digits the read still reports success and returns 0.
                if ((idx > 0) && Char.IsDigit(str[idx - 1])) {
                    // Leading digits beyond the int range make Convert.ToInt32 throw an
                    // OverflowException.
                    num = Convert.ToInt32(str.Substring(0, idx));
                }
            }
            return num;
        }
        public void PrefWriteBool(string key, bool b) {
            StringBuilder sb = new StringBuilder();
            RPrefs.BoolAppend(sb, b);
            PrefWrite(key, sb.ToString());
        }
        public void PrefWriteDec2(string key, double dbl) {
            StringBuilder sb = new StringBuilder();
            // The cast truncates toward zero, so 1.239 is stored as 123 and -1.5 as -150. A
            // negative stored value reads back with its sign.
            RPrefs.NumberAppend(sb, (int) (100 * dbl));
            PrefWrite(key, sb.ToString());
        }
        public void PrefWriteKwd(string key, RKwd[] arrKwd, int ID) {
            string str;
            RKwd kwd = RKwd.Find(arrKwd, ID);
            
            // An unknown ID writes an empty string, which a later PrefReadKwd reports as not
            // found.
            str = (kwd == null) ? "" : kwd.Name;
            PrefWrite(key, str);
        }
        public void PrefWriteNumber(string key, int num) {
            string str = Convert.ToString(num);
            PrefWrite(key, str);
        }
        /// <summary>
        /// Add <c>str</c> to be appended to preference rvalve being constructed.
        /// Place a preference rvalve separator before actual rvalve text if anything else is already present..
        /// </summary>
        /// <param name="sb">String value being built</param>
        /// <param name="str">Inserted into str being appended</param>
        public static void StrAppend(StringBuilder sb, string str) {
            if (sb.Length > 0) {
                sb.Append(chNumSep);    // Separator to indicate appended value
            }
            foreach (char ch in str) {
                // Both the escape character and the separator get a backslash prefix, so "a;b\c"
                // is stored as "a\;b\\c".
                if ((ch == chEscape) || (ch == chNumSep)) {
                    sb.Append(chEscape);
                }
                sb.Append(ch);
            }
        }
        /// <summary>
        /// Obtain a leading string value from preference string <c>str</c>.
        /// </summary>
        /// <param name="str">String value being parsed</param>
        /// <param name="idx">Offset to first character in <c>str</c>, adjusted here</param>
        /// <returns>String read from str</returns>
        public static string StrRemove(string str, ref int idx) {
            int len = str.Length;
            char ch;
            StringBuilder sb = new StringBuilder();
            
            while (idx < len) {
                ch = str[idx];
                if (ch == chNumSep) {
                    idx++;  // Skip over terminator..
                    // Only an unescaped separator ends the value; the separator is consumed so idx
                    // lands on the next value.
                    break;  // ..and remember to break out of while loop
                }
                if (ch == chEscape) {
                    idx++;
                    // This condition insists on a trailing char after chEscape
                    if (idx < len) {
                        sb.Append(str[idx]);
                    }
                } else {
                    sb.Append(ch);
                }
                idx++;
            }
            return sb.ToString();
        }
        /// <summary>
        /// Read built-in preference value from Desktop implementation of PLPrefs.
        /// </summary>
        /// <param name="key">Subkey being read from registry</param>
        /// <param name="success">Condition flag</param>
        /// <returns>String with retrieved preference value</returns>
        public abstract string PrefRead(string key, ref bool success);
        /// <summary>
        /// Write built-in preference value to desktop electronic form.
        /// </summary>
        /// <param name="key">Subkey being written from registry</param>
        /// <param name="str">String value to register write in Desktop implementation of PLPrefs</param>
        public abstract void PrefWrite(string key, string str);
    }
}
