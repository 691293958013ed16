/*
 * Holds one value of a variant kind (null, boolean, date, date-time, number, string or time) in a
 * separate field for each kind, with Type saying which field is live. Set methods overwrite Type
 * and reset the other fields. TypeChange converts the value in place and returns false, leaving
 * Type as it was, when the conversion is not possible. Get methods and Compare run TypeChange on a
 * copy made by the copy constructor, so the instance being read keeps its own type. Dates are
 * stored as yyyymmdd integers and times as hhmmss integers, and numeric conversions use a double
 * of the form yyyymmdd.hhmmss, which the DoubleTo helpers split apart again.
 */
using System;

namespace renlaVio.Domain
{
    /// <summary>
    /// Implementation of a variant data type VAR
    /// </summary>
    [Serializable]
    public class RVar
    {
        /// <summary>
        /// Only the field that matches Type carries meaning; the others are zero or empty. DateTime
        /// uses both _dateValue and _timeValue. For example, 15 March 2024 at 14:30:05 is
        /// _dateValue 20240315 and _timeValue 143005.
        /// </summary>
        private bool _booleanValue;
        private int _dateValue;
        private double _doubleValue;
        private string _stringValue;
        private int _timeValue;

        /// <summary>
        /// Written when a Bool is converted to String; the reverse conversion reads only the first
        /// character, so both texts round-trip.
        /// </summary>
        private const string StrFalse = "false";
        private const string StrTrue = "true";

        /// <summary>
        /// Creates an empty RVar
        /// </summary>
        public RVar()
        {
            // _stringValue is left null here, while SetNull stores "". Reading a fresh instance
            // through GetString still returns "" because the Null-to-String conversion writes "".
            Type = VarType.Null;
            _booleanValue = false;
            _dateValue = 0;
            _doubleValue = 0.0;
            _timeValue = 0;
        }

        /// <summary>
        /// Creates an RVar from an original
        /// </summary>
        public RVar(RVar varSrc)
        {
            // Copies every field, so the new instance can be converted with TypeChange without
            // touching the source. GetBoolean, GetDouble, GetString, GetDate, GetTime and Compare
            // depend on this.
            Type = varSrc.Type;
            _booleanValue = varSrc._booleanValue;
            _dateValue = varSrc._dateValue;
            _doubleValue = varSrc._doubleValue;
            _stringValue = varSrc._stringValue;
            _timeValue = varSrc._timeValue;
        }

        /// <summary>
        /// Outcome of Compare, read as this value relative to the argument.
        /// </summary>
        public enum CmpResult
        {
            LT = 0,
            EQ = 1,
            GT = 2
        }

        /// <summary>
        /// The int value of each member is stored as the Id in KwdTypeArray, and TypeGet casts it
        /// back, so members and entries must stay in step.
        /// </summary>
        [Serializable]
        public enum VarType
        {
                        Null, Bool, Date, DateTime, Double, String, Time
        }

        /// <summary>
        /// Changes only through the Set methods, SetTo and a successful TypeChange.
        /// </summary>
        public VarType Type { get; private set; }

        /// <summary>
        /// Set the RVar to type Date from a double
        /// </summary>
        /// <param name="dbl"></param>
        /// <returns></returns>
        private bool DoubleToDate(double dbl)
        {
            // Accepts only the raw range 19000000 to 21000000, which holds yyyymmdd values for
            // years 1900 to 2100; month and day are not checked. The fraction is dropped by the
            // cast, so 20240315.75 gives 20240315. Type is not set here; TypeChange sets it.
            bool ok = false;
            if (dbl >= 19000000.0 && dbl <= 21000000.0)
            {
                _dateValue = (int) dbl;
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Set the RVar to type DateTime from a double
        /// </summary>
        /// <param name="dbl"></param>
        /// <returns></returns>
        private bool DoubleToDateTime(double dbl)
        {
            bool ok = false;
            double dDate = Math.Floor(dbl);
            // The fraction times 1000000 is the hhmmss part. Adding 0.5 before Floor rounds to the
            // nearest second, which absorbs binary error: 20240315.143 gives 142999.99… + 0.5,
            // floored to 143000, that is 14:30:00.
            double dTime = Math.Floor(0.5 + 1000000.0*(dbl - dDate));
            // Both parts must be in range or neither field is written. Times of 240000 and above,
            // from a fraction of .24 or more, are refused.
            if (dDate >= 19000000.0 &&
                dDate <= 21000000.0 &&
                dTime >= 0.0 &&
                dTime < 240000.0)
            {
                _dateValue = (int) dDate;
                _timeValue = (int) dTime;
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Set the RVar to type Time from a double
        /// </summary>
        /// <param name="dbl"></param>
        /// <returns></returns>
        private bool DoubleToTime(double dbl)
        {
            bool ok = false;
            // The integer part is ignored and _dateValue is not touched, so 20240315.0830 and
            // 0.0830 both give time 083000.
            double dDate = Math.Floor(dbl);
            double dTime = Math.Floor(0.5 + 1000000.0*(dbl - dDate));
            if (dTime >= 0.0 &&
                dTime < 240000.0)
            {
                _timeValue = (int) dTime;
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Return the boolean value of the variable
        /// Convert the type as best as possible
        /// </summary>
        /// <returns></returns>
        public bool GetBoolean()
        {
            // Null converts to false, date kinds to true, a Double to whether it is non-zero, and
            // a String to whether it starts with 'T' or 't'.
            bool b = _booleanValue;
            if (Type != VarType.Bool)
            {
                RVar converted = new RVar(this);
                converted.TypeChange(VarType.Bool);
                b = converted._booleanValue;
            }
            return b;
        }

        /// <summary>
        /// Set the variable to a boolean value
        /// </summary>
        public void SetBoolean(bool b)
        {
            // Clearing the other fields keeps the rule that only the field for Type carries a
            // value, which TypeChange relies on when it reads the old field.
            Type = VarType.Bool;
            _booleanValue = b;
            _dateValue = 0;
            _timeValue = 0;
            _doubleValue = 0.0;
            _stringValue = "";
        }

        /// <summary>
        /// Compare a var to this one (this has implicit conversion provided)
        /// Mimics >, =, < and <>
        /// </summary>
        public CmpResult Compare(RVar varCmp)
        {
            CmpResult res;
            res = CmpResult.EQ;

            // When the types differ, the argument is converted to this value's type; only when
            // this value is Null is this value converted to the argument's type instead. Both
            // conversions act on copies.
            VarType matchType = Type;
            RVar varThis;
            RVar varThat;
            if (Type == varCmp.Type)
            {
                varThis = this;
                varThat = varCmp;
            }
            else if (Type != VarType.Null)
            {
                varThis = this;
                varThat = new RVar(varCmp);
                // The result of TypeChange is not checked. On failure the copy keeps its old type,
                // and the switch then reads its cleared field for matchType. For example, this
                // Date against a Bool compares against _dateValue 0, so any date is GT.
                varThat.TypeChange(matchType);
            }
            else
            {
                matchType = varCmp.Type;
                varThis = new RVar(this);
                varThis.TypeChange(matchType);
                varThat = varCmp;
            }

            switch (matchType)
            {
                // Reached only when both sides are Null, so they are equal.
                case VarType.Null:
                    res = CmpResult.EQ;
                    break;
                case VarType.Bool:
                {
                    if (varThis._booleanValue)
                    {
                        res = varThat._booleanValue ? CmpResult.EQ : CmpResult.GT;
                    }
                    else
                    {
                        res = varThat._booleanValue ? CmpResult.LT : CmpResult.EQ;
                    }
                }
                    break;
                case VarType.Date:
                {
                    if (varThis._dateValue < varThat._dateValue)
                    {
                        res = CmpResult.LT;
                    }
                    else
                    {
                        res = varThis._dateValue > varThat._dateValue ? CmpResult.GT : CmpResult.EQ;
                    }
                }
                    break;
                case VarType.DateTime:
                {
                    if (varThis._dateValue < varThat._dateValue)
                    {
                        res = CmpResult.LT;
                    }
                    else if (varThis._dateValue > varThat._dateValue)
                    {
                        res = CmpResult.GT;
                    }
                    else if (varThis._timeValue < varThat._timeValue)
                    {
                        res = CmpResult.LT;
                    }
                    else
                    {
                        res = varThis._timeValue > varThat._timeValue ? CmpResult.GT : CmpResult.EQ;
                    }
                }
                    break;
                case VarType.Double:
                {
                    if (varThis._doubleValue < varThat._doubleValue)
                    {
                        res = CmpResult.LT;
                    }
                    else
                    {
                        res = varThis._doubleValue > varThat._doubleValue ? CmpResult.GT : CmpResult.EQ;
                    }
                }
                    break;
                case VarType.String:
                {
                    // string.Compare with no comparison option uses the current culture's
                    // ordering.
                    int iCmp = string.Compare(varThis._stringValue, varThat._stringValue);
                    if (iCmp < 0)
                    {
                        res = CmpResult.LT;
                    }
                    else
                    {
                        res = iCmp > 0 ? CmpResult.GT : CmpResult.EQ;
                    }
                }
                    break;
                case VarType.Time:
                {
                    if (varThis._timeValue < varThat._timeValue)
                    {
                        res = CmpResult.LT;
                    }
                    else
                    {
                        res = varThis._timeValue > varThat._timeValue ? CmpResult.GT : CmpResult.EQ;
                    }
                }
                    break;
            }

            return res;
        }

        /// <summary>
        /// Return the value of the variable as a system DateTime
        /// Convert the type as best as possible
        /// </summary>
        /// <returns></returns>
        public DateTime GetDate()
        {
            int year = 0;
            int month = 0;
            int day = 0;
            // Works only when the stored date splits into a valid calendar date, since the
            // DateTime constructor is given the parts directly.
            GetDate(ref year, ref month, ref day);
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Return the value of the variable from Date or DateTime
        /// Convert the type as best as possible
        /// </summary>
        /// <param name="year"> the Year is read </param>
        /// <param name="month"> the Month is read </param>
        /// <param name="day"> the Day is read </param>
        public void GetDate(ref int year, ref int month, ref int day)
        {
            // Date and DateTime are read directly. Other kinds go through a Date conversion on a
            // copy; when that fails, the copy's date is 0 and all three parts come out as 0.
            day = _dateValue;
            if (Type != VarType.Date && Type != VarType.DateTime)
            {
                RVar converted = new RVar(this);
                converted.TypeChange(VarType.Date);
                day = converted._dateValue;
            }
            // Splits yyyymmdd by division. For example, 20240315 gives month 202403 and day 15,
            // then year 2024 and month 3.
            month = day/100;
            day = day - 100*month;
            year = month/100;
            month = month - 100*year;
        }

        /// <summary>
        /// Set the variable to a type that stores date
        /// </summary>
        public void SetDate(int year, int month, int day)
        {
            Type = VarType.Date;
            _booleanValue = false;
            // No validation; year 2024, month 3, day 15 encodes to 20240315, and out-of-range
            // parts simply overflow into the next digits.
            _dateValue = year*10000 + month*100 + day;
            _doubleValue = 0.0;
            _stringValue = "";
            _timeValue = 0;
        }

        /// <summary>
        /// Set the variable to date from a system DateTime
        /// </summary>
        public void DateSet(DateTime dt)
        {
            SetDate(dt.Year, dt.Month, dt.Day);
        }

        /// <summary>
        /// Set the variable to a type that stores date and time
        /// </summary>
        public void SetDateTime(int year, int month, int day, int hour, int min, int sec)
        {
            Type = VarType.DateTime;
            _booleanValue = false;
            _dateValue = year*10000 + month*100 + day;
            _doubleValue = 0.0;
            _stringValue = "";
            // Encodes hhmmss, so 14:30:05 becomes 143005; the parts are not range-checked.
            _timeValue = 10000*hour + 100*min + sec;
        }

        /// <summary>
        /// Set the variable to a type that stores date and time from a system DateTime
        /// </summary>
        public void SetDateTime(DateTime dt)
        {
            SetDateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Return the value of the variable as a double
        /// Convert the type as best as possible
        /// </summary>
        public double GetDouble()
        {
            // A DateTime converts to yyyymmdd.hhmmss and a Time to 0.hhmmss. A String that fails
            // to parse leaves the copy's _doubleValue at 0.
            double dbl = _doubleValue;
            if (Type != VarType.Double)
            {
                RVar converted = new RVar(this);
                converted.TypeChange(VarType.Double);
                dbl = converted._doubleValue;
            }
            return dbl;
        }

        /// <summary>
        /// Set the variable to a double value
        /// </summary>
        public void SetDouble(double dbl)
        {
            Type = VarType.Double;
            _booleanValue = false;
            _dateValue = 0;
            _doubleValue = dbl;
            _stringValue = "";
            _timeValue = 0;
        }

        /// <summary>
        /// Implement Julian day function
        /// </summary>
        public int JulianGet()
        {
            // Counts days with 1 January 1900 as day 1, and returns 0 for any type other than Date
            // or DateTime. For example, 1 March 1900 gives 61.
            var juli = 0;
            if (Type == VarType.Date || Type == VarType.DateTime)
            {
                int year = 0;
                int month = 0;
                int day = 0;
                GetDate(ref year, ref month, ref day);
                var y = year - 1900;
                // 30.55*(month+2) - 91 is the day count before the month as if February had 30
                // days; month 2 gives 31.2 and month 3 gives 61.75. The day is added before
                // truncation.
                juli = (int) (30.55*(month + 2) - 91.0 + day);
                if (month > 2)
                {
                    // Corrects February's assumed 30 days to 29 (subtract 1) or 28 (subtract 2).
                    // Every year where y is divisible by 4 counts as a leap year here, 1900
                    // included.
                    var k = (y & 3) == 0 ? 1.0 : 2.0;
                    juli -= (int) k;
                }
                // Adds the whole years since 1900. (y+3)>>2 counts the leap years among those
                // before y; for y 5 it gives 2, for 1900 and 1904.
                juli += 365*y + ((y + 3) >> 2);
            }
            return juli;
        }

        /// <summary>
        /// Implement Julian day function
        /// </summary>
        public void JulianSet(int julian)
        {
            // Dividing by 366 can only underestimate the year count, because no year is longer
            // than 366 days, so rem starts at 1 or more and the loop below only moves forward.
            int year = (julian - 1)/366;
            int rem = julian - (365*year + ((year + 3) >> 2));
            int yearLen;
            while (true)
            {
                // The same every-fourth-year rule as JulianGet, with year counted from 1900, so
                // the two methods are inverses.
                yearLen = (year & 3) == 0 ? 366 : 365;
                if (rem <= yearLen)
                {
                    break;
                }
                rem = rem - yearLen;
                year++;
            }
            // Moves the day of the year back onto JulianGet's 30.55 scale. Adding 91 undoes the
            // -91, and days after February get an extra 2, or 1 in a leap year, to undo the
            // February correction.
            if (yearLen == 365)
            {
                rem = rem + (rem <= 59 ? 91 : 93);
            }
                // LEAP YEAR CASE
            else
            {
                rem = rem + (rem <= 60 ? 91 : 92);
            }

            // Reverses the month formula. For example, julian 61 in leap year 0 gives rem 61 + 92
            // = 153, month 153/30.55 truncated to 5, day 153 - 152 = 1, and month 5 - 2 = 3, so 1
            // March 1900.
            int mth = (int) (rem/30.55);
            int day = rem - (int) (30.55*mth);
            mth = mth - 2;
            SetDate(1900 + year, mth, day);
        }

        /// <summary>
        /// Set the variable to a Null
        /// </summary>
        public void SetNull()
        {
            // Unlike the default constructor, this stores "" rather than null in _stringValue.
            Type = VarType.Null;
            _booleanValue = false;
            _dateValue = 0;
            _doubleValue = 0.0;
            _stringValue = "";
            _timeValue = 0;
        }

        /// <summary>
        /// Set from another RVar
        /// </summary>
        public void SetTo(RVar rvarSrc)
        {
            // The same field copy as the copy constructor, applied to an existing instance.
            Type = rvarSrc.Type;
            _booleanValue = rvarSrc._booleanValue;
            _dateValue = rvarSrc._dateValue;
            _doubleValue = rvarSrc._doubleValue;
            _stringValue = rvarSrc._stringValue;
            _timeValue = rvarSrc._timeValue;
        }

        /// <summary>
        /// Return the value of the variable as a string, trimming excess white spaces
        /// Convert the type as best as possible
        /// </summary>
        public string GetString()
        {
            string str;
            // Both branches trim only when the text is not null or empty, so a null string is
            // returned as null.
            if (Type != VarType.String)
            {
                RVar converted = new RVar(this);
                converted.TypeChange(VarType.String);
                str = converted._stringValue;
                if (!String.IsNullOrEmpty(converted._stringValue))
                {
                    str = converted._stringValue.Trim();
                }
            }
            else
            {
                str = _stringValue;
                if (!string.IsNullOrEmpty(_stringValue))
                {
                    str = _stringValue.Trim();
                }
            }
            return str;
        }

        /// <summary>
        /// Set the variable to a string value
        /// </summary>
        public void SetString(string str)
        {
            Type = VarType.String;
            _booleanValue = false;
            _dateValue = 0;
            _doubleValue = 0.0;
            _stringValue = str;
            _timeValue = 0;
        }

        /// <summary>
        /// Set the variable to a string value with portions holding JavaScript escapes being changed to values
        /// </summary>
        public void StringSetEsc(string str)
        {
            // Decodes backslash escapes; letter escapes match in either case, and the backslash is
            // always dropped. For example, "a\\tb" becomes a, tab, b.
            int count = str.Length;
            var word = "";
            int i;
            char ch;

            Type = VarType.String;
            _booleanValue = false;
            _dateValue = 0;
            _doubleValue = 0.0;
            _timeValue = 0;

            i = 0;
            while (i < count)
            {
                ch = str[i];
                if (ch == '\\')
                {
                    i++;
                    // Reads the character after the backslash; the switch decides how many
                    // characters the escape consumes.
                    ch = str[i];
                    switch (ch)
                    {
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        {
                            // Only a leading digit from 0 to 3 starts an octal escape, which keeps
                            // the value at 255 or below (\377).
                            char ch2 = i + 2 < count ? str[i + 1] : ' ';
                            char ch3 = i + 2 < count ? str[i + 2] : ' ';
                            if (ch2 >= '0' && ch2 <= '7' && ch3 >= '0' && ch3 <= '7')
                            {
                                var zero = Convert.ToInt16('0');
                                var sum = 64*
                                          (Convert.ToInt16(ch) - zero) +
                                          8*
                                          (Convert.ToInt16(ch2) - zero) +
                                          (Convert.ToInt16(ch3) - zero);
                                // Adds the three octal digits by place value. For example, \101
                                // gives 64*1 + 8*0 + 1 = 65, that is 'A'. The index then moves
                                // past all three digits.
                                word += Convert.ToChar(sum);
                                i = i + 3;
                            }
                            else
                            {
                                // Without two further octal digits, the lone digit is kept as a
                                // plain character.
                                word += ch;
                                i++;
                            }
                        }
                            break;
                        case 'A':
                        case 'a':
                            // \a, \b, \f, \n, \r, \t and \v become the matching control
                            // characters, and each consumes one character.
                            word += '\u0007';
                            i++;
                            break;
                        case 'B':
                        case 'b':
                            word += '\u0008';
                            i++;
                            break;
                        case 'F':
                        case 'f':
                            word += '\u000C';
                            i++;
                            break;
                        case 'N':
                        case 'n':
                            word += '\n';
                            i++;
                            break;
                        case 'R':
                        case 'r':
                            word += '\r';
                            i++;
                            break;
                        case 'T':
                        case 't':
                            word += '\t';
                            i++;
                            break;
                        case 'V':
                        case 'v':
                            word += '\u000B';
                            i++;
                            break;
                        case 'X':
                        case 'x':
                        {
                            // Needs exactly two hex digits after the x, in either case. A missing
                            // or non-hex digit sets the sum to -1 and ends the loop.
                            int ch16Sum = 0;
                            char ch16;
                            for (int j1 = 1; j1 <= 2; j1++)
                            {
                                ch16 = i + j1 < count ? str[i + j1] : ' ';
                                ch16Sum = 16*ch16Sum;
                                if (char.IsDigit(ch16))
                                {
                                    ch16Sum = ch16Sum + Convert.ToInt16(ch16) - Convert.ToInt16('0');
                                }
                                else if (ch16 >= 'A' && ch16 <= 'F')
                                {
                                    ch16Sum = ch16Sum + 10 + (Convert.ToInt16(ch16) - Convert.ToInt16('A'));
                                }
                                else if (ch16 >= 'a' && ch16 <= 'f')
                                {
                                    ch16Sum = ch16Sum + 10 + (Convert.ToInt16(ch16) - Convert.ToInt16('a'));
                                }
                                else
                                {
                                    ch16Sum = -1;
                                    break;
                                }
                            }
                            if (ch16Sum >= 0)
                            {
                                // For example, \x41 gives 4*16 + 1 = 65, 'A'. The index skips the
                                // x and both digits.
                                word += Convert.ToChar(ch16Sum);
                                i = i + 3;
                            }
                            else
                            {
                                // When the hex digits are invalid, only the x is kept and scanning
                                // resumes at the next character.
                                word += ch;
                                i++;
                            }
                        }
                            break;
                        // Any other escaped character is kept as it is, so \\ gives one backslash
                        // and \" gives a quote.
                        default:
                            word += ch;
                            i++;
                            break;
                    }
                }
                else
                {
                    word += ch;
                    i++;
                }
            }
            _stringValue = word;
        }

        /// <summary>
        /// Return the value of the variable from DateTime or Time
        /// Convert the type as best as possible
        /// </summary>
        /// <param name="hour">the Hour is read</param>
        /// <param name="min">the Min is read</param>
        /// <param name="sec">the Sec is read</param>
        public void GetTime(ref int hour, ref int min, ref int sec)
        {
            // DateTime and Time are read directly. Other kinds go through a Time conversion on a
            // copy, and a failed conversion yields 0:00:00.
            sec = _timeValue;
            if (Type != VarType.DateTime && Type != VarType.Time)
            {
                RVar converted = new RVar(this);
                converted.TypeChange(VarType.Time);
                sec = converted._timeValue;
            }
            // Splits hhmmss by division. For example, 143005 gives min 1430 and sec 5, then hour
            // 14 and min 30.
            min = sec/100;
            sec = sec - 100*min;
            hour = min/100;
            min = min - 100*hour;
        }

        /// <summary>
        /// Return the value of the variable as a system DateTime value
        /// Convert the type as best as possible
        /// </summary>
        public DateTime GetTime()
        {
            int hour = 0;
            int min = 0;
            int sec = 0;
            GetTime(ref hour, ref min, ref sec);
            // The date part is fixed at 31 December 1899; only the time fields come from the
            // value.
            return new DateTime(1899, 12, 31, hour, min, sec);
        }

        /// <summary>
        /// Returns true when the variable type is type
        /// Set it type if possible
        /// </summary>
        public bool TypeChange(VarType type)
        {
            // Returns true when the value already has the requested type or was converted. Each
            // successful branch clears the field it read, so only the new type's field stays set.
            bool ok = true;

            // Converting to the current type is a no-op that succeeds.
            if (type != Type)
            {
                switch (type)
                {
                    case VarType.Null:
                        // Always succeeds and wipes every field.
                        SetNull();
                        break;
                    case VarType.Bool:
                    {
                        switch (Type)
                        {
                            case VarType.Null:
                                // Every source type converts to Bool, so ok stays true in this
                                // branch.
                                _booleanValue = false;
                                break;
                            case VarType.Date:
                            case VarType.DateTime:
                            case VarType.Time:
                                // Any date or time counts as true whatever its value.
                                _booleanValue = true;
                                _dateValue = 0;
                                _timeValue = 0;
                                break;
                            case VarType.Double:
                                _booleanValue = !(_doubleValue == 0.0);
                                _doubleValue = 0.0;
                                break;
                            case VarType.String:
                                // "true" and "T" give true; "false", "yes", "1" and "" give false.
                                _booleanValue = _stringValue != "" && (_stringValue[0] == 'T' || _stringValue[0] == 't');
                                _stringValue = "";
                                break;
                        }
                    }
                        break;
                    case VarType.Date:
                    {
                        switch (Type)
                        {
                            // These kinds hold no date, so the conversion fails and the value is
                            // left untouched.
                            case VarType.Null:
                            case VarType.Bool:
                            case VarType.Time:
                                ok = false;
                                break;
                            case VarType.DateTime:
                                // Keeps the date and drops the time of day.
                                _timeValue = 0;
                                break;
                            case VarType.Double:
                                if (DoubleToDate(_doubleValue))
                                {
                                    _doubleValue = 0.0;
                                }
                                else
                                {
                                    ok = false;
                                }
                                break;
                            case VarType.String:
                            {
                                double dbl = 0.0;
                                // A null string skips parsing and leaves dbl at 0, which fails the
                                // range check. A parsable string must also pass DoubleToDate, so
                                // "20240315" succeeds and "3.5" fails.
                                if ((_stringValue == null || double.TryParse(_stringValue, out dbl)) && DoubleToDate(dbl))
                                {
                                    _stringValue = "";
                                }
                                else
                                {
                                    ok = false;
                                }
                            }
                                break;
                        }
                    }
                        break;
                    case VarType.DateTime:
                    {
                        switch (Type)
                        {
                            // No date to build on, so these fail; a Date source gets a midnight
                            // time instead.
                            case VarType.Null:
                            case VarType.Bool:
                            case VarType.Time:
                                ok = false;
                                break;
                            case VarType.Date:
                                _timeValue = 0;
                                break;
                            case VarType.Double:
                                if (DoubleToDateTime(_doubleValue))
                                {
                                    _doubleValue = 0.0;
                                }
                                else
                                {
                                    ok = false;
                                }
                                break;
                            case VarType.String:
                            {
                                double dbl = 0.0;
                                // The parsed number is read as yyyymmdd.hhmmss, so "20240315.1430"
                                // gives 15 March 2024 at 14:30:00.
                                if ((_stringValue == null || double.TryParse(_stringValue, out dbl)) && DoubleToDateTime(dbl))
                                {
                                    _stringValue = "";
                                }
                                else
                                {
                                    ok = false;
                                }
                            }
                                break;
                        }
                    }
                        break;
                    case VarType.Double:
                    {
                        switch (Type)
                        {
                            // Null converts to 0.0, so Compare treats a Null against a Double as
                            // 0.
                            case VarType.Null:
                                _doubleValue = 0.0;
                                break;
                            case VarType.Bool:
                                _doubleValue = _booleanValue ? 1.0 : 0.0;
                                _booleanValue = false;
                                break;
                            case VarType.Date:
                                // The yyyymmdd integer becomes the number itself, for example
                                // 20240315.0.
                                _doubleValue = _dateValue;
                                _dateValue = 0;
                                break;
                            case VarType.DateTime:
                                // Puts the hhmmss part after the decimal point: 20240315 and
                                // 143005 give 20240315.143005, which DoubleToDateTime reads back.
                                _doubleValue = _dateValue + _timeValue/1000000.0;
                                _dateValue = 0;
                                _timeValue = 0;
                                break;
                            case VarType.String:
                                double dbl = 0.0;
                                // TryParse uses the current culture. On failure the string is
                                // kept, and _doubleValue is 0 because TryParse zeroes its out
                                // value. A null string succeeds as 0.0.
                                ok = _stringValue == null || double.TryParse(_stringValue, out dbl);
                                _doubleValue = dbl;
                                _stringValue = ok ? "" : _stringValue;
                                break;
                            case VarType.Time:
                                _doubleValue = _timeValue/1000000.0;
                                _timeValue = 0;
                                break;
                        }
                    }
                        break;
                    case VarType.String:
                    {
                        switch (Type)
                        {
                            case VarType.Null:
                                // Null becomes "", which GetString returns for an unset value.
                                _stringValue = "";
                                break;
                            case VarType.Bool:
                                _stringValue = _booleanValue ? StrTrue : StrFalse;
                                _booleanValue = false;
                                break;
                            case VarType.Date:
                                // A Date becomes its digits, for example "20240315".
                                _stringValue = string.Format("{0:D}", _dateValue);
                                _dateValue = 0;
                                break;
                            case VarType.DateTime:
                                // D6 pads the time to six digits, so 9:05:00 is written
                                // "20240315.090500", and the text parses back to the same
                                // DateTime.
                                _stringValue = string.Format("{0:D}.{1:D6}", _dateValue, _timeValue);
                                _dateValue = 0;
                                _timeValue = 0;
                                break;
                            case VarType.Double:
                                // Uses the current culture's number format.
                                _stringValue = Convert.ToString(_doubleValue);
                                _doubleValue = 0.0;
                                break;
                            case VarType.Time:
                                // A Time is written with a leading point, for example ".090500",
                                // which parses back through DoubleToTime.
                                _stringValue = string.Format(".{0:D6}", _timeValue);
                                _timeValue = 0;
                                break;
                        }
                    }
                        break;
                    case VarType.Time:
                    {
                        switch (Type)
                        {
                            // These kinds hold no time of day, so the conversion fails.
                            case VarType.Null:
                            case VarType.Bool:
                            case VarType.Date:
                                ok = false;
                                break;
                            case VarType.DateTime:
                                // Keeps the time and drops the date.
                                _dateValue = 0;
                                break;
                            case VarType.Double:
                                // Only the fractional part is used, so any number with a fraction
                                // below .24 converts.
                                if (DoubleToTime(_doubleValue))
                                {
                                    _doubleValue = 0.0;
                                }
                                else
                                {
                                    ok = false;
                                }
                                break;
                            case VarType.String:
                            {
                                double dbl = 0.0;
                                if ((_stringValue == null || double.TryParse(_stringValue, out dbl)) && DoubleToTime(dbl))
                                {
                                    _stringValue = "";
                                }
                                else
                                {
                                    ok = false;
                                }
                            }
                                break;
                        }
                    }
                        break;
                }
                // Type changes only on success, so a caller that gets false still holds the
                // original kind.
                if (ok)
                {
                    Type = type;
                }
            }
            return ok;
        }

        public static VarType TypeGet(string name)
        {
            // Looks the name up through RKwd.FindNC and casts the entry's Id back to VarType. When
            // no entry is returned, the result is Null.
            var type = VarType.Null;
            RKwd kwd = RKwd.FindNC(KwdTypeArray, name);
            if (kwd != null)
            {
                type = (VarType) kwd.Id;
            }
            return type;
        }

        /// <summary>
        /// One entry per VarType, with the enum's int value as Id, followed by a final entry that
        /// pairs Null with a null name.
        /// </summary>
        private static readonly RKwd[] KwdTypeArray =
                        {
                            new RKwd((int) VarType.Null, "Null"),
                            new RKwd((int) VarType.Bool, "Bool"),
                            new RKwd((int) VarType.Date, "Date"),
                            new RKwd((int) VarType.DateTime, "DateTime"),
                            new RKwd((int) VarType.Double, "Double"),
                            new RKwd((int) VarType.String, "String"),
                            new RKwd((int) VarType.Time, "Time"),
                            new RKwd((int) VarType.Null, null)
                        };
    }
}
