using System;
using System.Text;

namespace renlaVio.Domain
{
    /// <summary> this is an abstract base class for writing a character based output stream. </summary>
    ///
    /// <remarks> this class must be overridden to allow writing to different sources of character
    ///           data such as a string, text file, etc. The base class encodes the data values and
    ///           passes those to the output function (write) which will send it to the correct
    ///           output stream.. </remarks>
    public abstract class RStrmChrOut : RStrmOut
    {
        ///<summary> the child class must impliment this route to output a string. </summary>
        protected abstract void Write(string name, string data);

        ///
        /// <summary> Writes a boolean value. </summary>
        ///
        /// <param name="name"> the name of the value. </param>
        /// <param name="data"> the boolean value. </param>
        public override void WriteBoolean(string name, bool data)
        {
            // 1 for true, 0 for false
            string datastr = (data) ? "1" : "0";
            // Booleans are written as the digits 1 and 0, so a reader has to take "1" as true and
            // "0" as false.
            Write(name, datastr);
        }

        ///
        /// <summary> Writes a double. </summary>
        ///
        /// <param name="name">                  the name of the value. </param>
        /// <param name="data">                  the floating point value. </param>
        /// <param name="numberOfDecimalPoints"> Number of fraction digits to output. </param>

        public override void WriteDouble(string name, double data, int numberOfDecimalPoints)
        {
            // The given number of decimal points, with the '.' that the reader takes whatever the
            // thread culture.
            var datastr = string.Format(System.Globalization.CultureInfo.InvariantCulture, string.Format("{{0:F{0}}}", numberOfDecimalPoints), data);

            Write(name, datastr);
        }

        ///
        /// <summary> Writes an identifier (i.e. property type ). </summary>
        ///
        /// <param name="name"> the name of the output identifier. </param>
        /// <param name="data"> the identifier value. </param>
        public override void WriteIdent(string name, string data)
        {
            // Identifiers are passed on as they are, with no quoting or escaping, so the caller
            // must supply text that the tokenizer reads as a single identifier.
            Write(name, data);
        }

        ///
        /// <summary> Writes an integer. </summary>
        ///
        /// <param name="name"> the name of the value. </param>
        /// <param name="data"> the integer value. </param>
        public override void WriteInteger(string name, int data)
        {
            // Uses the current culture's integer format, with no quotes or escaping.
            string datastr = string.Format("{0}", data);
            Write(name, datastr);
        }

        /// <summary> Writes a DateTime. </summary>
        ///
        /// <param name="name"> The name of the value. </param>
        /// <param name="data"> The DateTime value to write as seconds since 01/01/1970 (silverlight compatible). </param>
        public override void WriteDateTime(string name, DateTime? data)
        {
            // A null date writes nothing at all, not even the name, so a reader cannot tell a null
            // date from one that was left out.
            if (data != null)
            {
                // The epoch has no DateTimeKind, so the subtraction ignores the Kind of the value.
                // Local and UTC times are both measured as if they were in the same zone.
                DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                TimeSpan writeSpan = data.Value - epoch;

                // This writes seconds with ten fraction digits. For example, 1970-01-01 00:01:30
                // becomes "90.0000000000". Dates before 1970 give a negative value.
                var datastr = string.Format(System.Globalization.CultureInfo.InvariantCulture, string.Format("{{0:F{0}}}", 10), writeSpan.TotalSeconds);
                Write(name, datastr);
            }
        }

        ///
        /// <summary> Writes a string with enbedded escape sequences. </summary>
        ///
        /// <param name="name"> The name of the output string value. </param>
        /// <param name="data"> The string value. </param>
        public override void WriteString(string name, string data)
        {
            // A null or empty string writes nothing, not even a pair of empty quotes, so the
            // reader never sees the value.
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            var builder = new StringBuilder();
            builder.Append('"');

            // Each special character is replaced by a backslash escape. This keeps the quoted
            // value on one line and stops an embedded quote from ending the string early.
            foreach (char chr in data)
            {
                switch (chr)
                {
                    case '\b':
                        {
                            builder.Append("\\b");
                            break;
                        }
                    case '\f':
                        {
                            builder.Append("\\f");
                            break;
                        }
                    case '\n':
                        {
                            builder.Append("\\n");
                            break;
                        }
                    case '\r':
                        {
                            builder.Append("\\r");
                            break;
                        }
                    case '\t':
                        {
                            builder.Append("\\t");
                            break;
                        }
                    case '\\':
                        {
                            builder.Append("\\\\");
                            break;
                        }
                    case '\"':
                        {
                            builder.Append("\\\"");
                            break;
                        }
                    // Single quotes are escaped as well, even though the value is wrapped in
                    // double quotes.
                    case '\'':
                        {
                            builder.Append("\\\'");
                            break;
                        }
                    // All other characters, including other control characters, are copied
                    // unchanged.
                    default:
                        {
                            builder.Append(chr);
                            break;
                        }
                }
            }

            builder.Append('"');
            Write(name, builder.ToString());
        }

        ///
        /// <summary> Writes a token (i.e. enum value). </summary>
        ///
        /// <param name="name"> the output token name. </param>
        /// <param name="data"> the token value. </param>
        public override void WriteToken(string name, string data)
        {
            // Tokens are written without quotes or escaping, in the same way as identifiers.
            Write(name, data);
        }
    }
}
