/*
 * Implements the built-in functions of a formula language as tokens, one subclass per function,
 * over a shared base. The base holds each function's name and allowed argument count, and maps
 * names to ids through a keyword table. Each Evaluate reads its arguments from the formula's token
 * list into the shared rvar through NounNextPr, starting at next, and steps next over the
 * separator token after each argument. It returns with next past the closing parenthesis and rvar
 * holding the result. If, And and Or pass over arguments they do not need with TokSkip instead of
 * evaluating them, and most out-of-range inputs are clamped or mapped to a fixed value rather than
 * reported. A separate abstract noun token checks subscript counts the way the function base
 * checks argument counts.
 */
using System;
using System.Text;
using System.Xml.XPath;

namespace renlaVio.Domain
{
    /// <summary>
    /// Base for every function token: the constructor fixes the token type, name and argument
    /// range, and the static keyword table links the Func ids below to the names written in
    /// formulas.
    /// </summary>
    public abstract class RFmlaTokFunc : RFmlaTok
    {
        /// <summary>
        /// Ids for the built-in functions; None is 0, and Error is the value FunctionFind returns
        /// when a name has no match, so it also serves as the not-found marker.
        /// </summary>
        public enum Func
        {
            None = 0,
            Abs,
            And,
            ArcCos,
            ArcSin,
            ArcTan,
            Ceiling,
            Char,
            Clean,
            Cos,
            DateTotDays,
            Day,
            Floor,
            FmtDate,
            FmtNum,
            FmtTime,
            Frac,
            If,
            Int,
            InStr,
            Length,
            Mid,
            Month,
            Not,
            Or,
            Round,
            Sin,
            Sqrt,
            SSplit,
            Tan,
            Today,
            TotDays,
            TotHours,
            Year,
            YYMMDD,
            Error
        }
        /// <summary>
        /// TextLen counts the name plus one character for the opening parenthesis, matching what
        /// TextGet rebuilds, so "Round(" gives 6.
        /// </summary>
        public RFmlaTokFunc( string name, int argMin, int argMax )
        {
            Type = TokType.Func;
            Name = name;
            ArgMin = argMin;
            ArgMax = argMax;
            TextLen = Name.Length + 1;
        }
        public string Name { get; private set; }
        public int ArgMin { get; private set; }
        public int ArgMax { get; private set; }
        /// <summary>
        /// Returns RFmla.Error.ArgCnt and fills strErr when argCnt lies outside ArgMin..ArgMax;
        /// otherwise it returns None and leaves strErr untouched. The message depends on the range:
        /// Round (2..2) called with 1 argument reads "Function Round() requires 2 argument(s)",
        /// while Mid (2..3) called with 4 names the maximum of 3.
        /// </summary>
        public RFmla.Error ArgCntChk( int argCnt, ref string strErr )
        {
            RFmla.Error err = RFmla.Error.None;
            if( argCnt < ArgMin || argCnt > ArgMax )
            {
                err = RFmla.Error.ArgCnt;
                if( ArgMin == ArgMax ) strErr = string.Format( "Function {0}() requires {1} argument(s)", Name, ArgMin );
                else if( argCnt < ArgMin ) strErr = string.Format( "Function {0}() requires a minimum of {1} argument(s)", Name, ArgMin );
                else strErr = string.Format( "Function {0}() allows a maximum of {1} argument(s)", Name, ArgMax );
            }
            return err;
        }
        /// <summary>
        /// Name table used in both directions by FunctionFind and FunctionNameGet; ids are given
        /// explicitly, so table order need not follow the enum, and the final entry pairs Error
        /// with a null name.
        /// </summary>
        static readonly RKwd[] KwdFunc = {
            new RKwd((int)Func.Abs, "Abs"),
            new RKwd((int)Func.And, "And"),
            new RKwd((int)Func.ArcCos, "ArcCos"),
            new RKwd((int)Func.ArcSin, "ArcSin"),
            new RKwd((int)Func.ArcTan, "ArcTan"),
            new RKwd((int)Func.Ceiling, "Ceiling"),
            new RKwd((int)Func.Char, "Char"),
            new RKwd((int)Func.Clean, "Clean"),
            new RKwd((int)Func.Cos, "Cos"),
            new RKwd((int)Func.DateTotDays, "DateTotDays"),
            new RKwd((int)Func.Day, "Day"),
            new RKwd((int)Func.Floor, "Floor"),
            new RKwd((int)Func.FmtDate, "FmtDate"),
            new RKwd((int)Func.FmtNum, "FmtNum"),
            new RKwd((int)Func.FmtTime, "FmtTime"),
            new RKwd((int)Func.Frac, "Frac"),
            new RKwd((int)Func.If, "If"),
            new RKwd((int)Func.Int, "Int"),
            new RKwd((int)Func.InStr, "InStr"),
            new RKwd((int)Func.Length, "Length"),
            new RKwd((int)Func.Mid, "Mid"),
            new RKwd((int)Func.Month, "Month"),
            new RKwd((int)Func.Not, "Not"),
            new RKwd((int)Func.Or, "Or"),
            new RKwd((int)Func.Round, "Round"),
            new RKwd((int)Func.Sin, "Sin"),
            new RKwd((int)Func.Sqrt, "Sqrt"),
            new RKwd((int)Func.SSplit, "SSplit"),
            new RKwd((int)Func.Tan, "Tan"),
            new RKwd((int)Func.Today, "Today"),
            new RKwd((int)Func.TotDays, "TotDays"),
            new RKwd((int)Func.TotHours, "TotHours"),
            new RKwd((int)Func.Year, "Year"),
            new RKwd((int)Func.YYMMDD, "YYMMDD"),
            new RKwd((int)Func.Error, null)
        };
        /// <summary>
        /// Maps a name from formula text to its id through RKwd.FindNC, starting from Func.Error so
        /// that a null lookup leaves Error as the answer; callers test for Error rather than null.
        /// </summary>
        public static Func FunctionFind( string name )
        {
            Func id = Func.Error;
            RKwd kwd = RKwd.FindNC( KwdFunc, name );
            if( kwd != null ) id = (Func)kwd.Id;
            return id;
        }

        /// <summary>
        /// Reverse lookup from id to display name, returning the empty string when RKwd.Find gives
        /// null.
        /// </summary>
        public static string  FunctionNameGet( Func id )
        {
            string name = "";
            RKwd kwd = RKwd.Find( KwdFunc, (int)id );
            if( kwd != null ) name = kwd.Name;
            return name;
        }
        /// <summary>
        /// Rebuilds the source text of the token as the name followed by the opening parenthesis;
        /// arguments and the closing parenthesis are separate tokens.
        /// </summary>
        public override string TextGet() { return Name + "("; }
    };

    //--------------------------------------------------------------

    public class RFmlaTokAbs : RFmlaTokFunc
    {
        public RFmlaTokAbs()
            : base( "Abs", 1, 1 )
        {
        }
        /// <summary>
        /// Pattern shared by the one-argument functions: NounNextPr evaluates the argument into
        /// rvar, requesting Double, and the final next++ steps over the token after it, here the
        /// closing parenthesis. Only values below zero are rewritten.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double dbl = rvar.GetDouble();
            if( dbl < 0.0 ) rvar.SetDouble( -dbl );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokAnd : RFmlaTokFunc
    {
        public RFmlaTokAnd()
            : base( "And", 2, 99 )
        {
        }
        /// <summary>
        /// Short-circuit And over two or more arguments. Each pass handles one argument and then
        /// reads the separator after it. Once an argument is false, the rest are passed over with
        /// TokSkip, but they are still walked so next ends past the closing parenthesis. rvar keeps
        /// the last evaluated value, which is the result: And(true, false, x) evaluates two
        /// arguments and skips x.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            bool result = true;
            RFmlaTokOper oper;
            do
            {
                if( result == true )
                {
                    NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Bool );
                    result = rvar.GetBoolean();
                }
                else
                {
                    next = TokSkip( fmla, next, Prior.None );
                }
                // The token after each argument is cast to an operator, either a comma or the
                // closing parenthesis; the loop ends after consuming PrnEnd.
                oper = ((RFmlaTokOper)fmla.TokGet( next++ ));
            } while( oper.Operator != Oper.PrnEnd );
        }
    }

    //--------------------------------------------------------------

    public class RFmlaTokArcCos : RFmlaTokFunc
    {
        public RFmlaTokArcCos()
            : base( "ArcCos", 1, 1 )
        {
        }
        /// <summary>
        /// Returns the angle in degrees. Inputs outside -1..1 give 0, so ArcCos(2) is 0, and
        /// ArcCos(0) comes out just above 90 because the conversion divides by 3.14159.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double x = rvar.GetDouble();
            if( x < -1.0 || x > 1.0 ) rvar.SetDouble( 0.0 );
            else rvar.SetDouble( Math.Acos( x ) * 180.0 / 3.14159 );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokArcSin : RFmlaTokFunc
    {
        public RFmlaTokArcSin()
            : base( "ArcSin", 1, 1 )
        {
        }
        /// <summary>
        /// Same handling as ArcCos: out-of-range input gives 0, and ArcSin(1) comes out slightly
        /// above 90 degrees because of the 3.14159 factor.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double x = rvar.GetDouble();
            if( x < -1.0 || x > 1.0 ) rvar.SetDouble( 0.0 );
            else rvar.SetDouble( Math.Asin( x ) * 180.0 / 3.14159 );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokArcTan : RFmlaTokFunc
    {
        public RFmlaTokArcTan()
            : base( "ArcTan", 1, 1 )
        {
        }
        /// <summary>
        /// Math.Atan accepts any real input, so no range check is needed; ArcTan(1) is close to 45
        /// degrees.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double x = rvar.GetDouble();
            if( x == 0.0 ) rvar.SetDouble( 0.0 );
            else rvar.SetDouble( Math.Atan( x ) * 180.0 / 3.14159 );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokCeiling : RFmlaTokFunc
    {
        public RFmlaTokCeiling()
            : base( "Ceiling", 1, 2 )
        {
        }
        /// <summary>
        /// Rounds the magnitude up and then restores the sign, so negative values move away from
        /// zero: Ceiling(-2.3) gives -3, not -2. With a second argument the magnitude is rounded up
        /// to a multiple of that argument's absolute value, so Ceiling(7, 5) is 5 * Ceiling(1.4) =
        /// 10. A multiple of 0 yields 0.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            bool neg = false;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double dbl = rvar.GetDouble();
            if( dbl < 0.0 )
            {
                dbl = -dbl;
                neg = true;
            }
            // The token after the first argument decides the form. PrnEnd means one argument;
            // otherwise it is the comma, and the post-increment has already stepped over it before
            // the second argument is read.
            if( ((RFmlaTokOper)fmla.TokGet( next++ )).Operator == Oper.PrnEnd ) dbl = Math.Ceiling( dbl );
            else
            {
                NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
                // Steps over the closing parenthesis after the second argument; rvar still holds
                // the multiple, which the next line reads before the result overwrites it.
                next++;
                double mult = Math.Abs( rvar.GetDouble() );
                if( mult == 0.0 ) dbl = 0.0;
                else dbl = mult * Math.Ceiling( dbl / mult );
            }
            if( neg == true ) dbl = -dbl;
            rvar.SetDouble( dbl );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokChar : RFmlaTokFunc
    {
        public RFmlaTokChar()
            : base( "Char", 1, 1 )
        {
        }
        /// <summary>
        /// Turns a character code into a one-character string. The value is truncated, and only
        /// values strictly between 0 and 255 are converted, so Char(65.9) uses 65, while Char(0)
        /// and Char(300) give the empty string.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            string ch = "";
            double dbl = rvar.GetDouble();
            if( dbl > 0.0 && dbl < 255.0 ) ch = Convert.ToString( Convert.ToChar( (int)dbl ) );
            rvar.SetString( ch );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokClean : RFmlaTokFunc
    {
        public RFmlaTokClean()
            : base( "Clean", 2, 2 )
        {
        }
        /// <summary>
        /// Rewrites the first argument under option letters in the second, matched
        /// case-insensitively. B drops whitespace before the first kept character, A drops every
        /// whitespace character, E cuts whatever follows the last kept character, C deletes commas,
        /// U uppercases and L lowercases, with U winning if both are set. D and any other letter
        /// have no effect.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            next++;
            string text = rvar.GetString();
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            next++;
            string opt = rvar.GetString();

            int len;
            int idx;
            int blank = 0;
            bool space = false;
            bool comma = false;
            bool spt = false;
            bool tolow = false;
            bool ignc = false;
            bool toupr = false;
            char ch;
            for( idx = 0, len = opt.Length; idx < len; idx++ )
            {
                switch( Char.ToUpper( opt[idx] ) )
                {
                    case 'A': space = true; comma = true; spt = true; break;
                    case 'B': space = true; break;
                    case 'D': break;
                    case 'E': comma = true; break;
                    case 'C': ignc = true; break;
                    case 'L': tolow = true; break;
                    case 'U': toupr = true; break;
                }
            }

            StringBuilder sb = new StringBuilder();
            // ignsp starts from B or A so leading whitespace can be dropped. After each kept
            // character or comma it becomes spt, which only A sets, so with B alone inner
            // whitespace is kept again.
            bool ignsp = space;
            for( idx = 0, len = text.Length; idx < len; idx++ )
            {
                ch = text[idx];
                if( Char.IsWhiteSpace( ch ) )
                {
                    if( ignsp == false ) sb.Append( ch );
                    continue;
                }
                if( ch == ',' )
                {
                    if( ignc == false )
                    {
                        sb.Append( ch );
                        ignsp = spt;
                        // blank marks the length up to the last kept non-whitespace character or
                        // comma, so whitespace appended after it can be cut when E or A is set.
                        blank = sb.Length;
                    }
                    continue;
                }
                ignsp = spt;
                if( toupr == true && Char.IsLower( ch ) ) sb.Append( Char.ToUpper( ch ) );
                else if( tolow == true && Char.IsUpper( ch ) ) sb.Append( Char.ToLower( ch ) );
                else sb.Append( ch );
                blank = sb.Length;
            }
            // Cuts the tail after blank. Clean("  Ab, c  ", "BEU") drops the two leading spaces,
            // builds "AB, C  ", then removes the two characters after blank = 5, giving "AB, C".
            if( comma == true )
            {
                idx = sb.Length - blank;
                sb.Remove( blank, idx );
            }

            rvar.SetString( sb.ToString() );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokCos : RFmlaTokFunc
    {
        public RFmlaTokCos()
            : base( "Cos", 1, 1 )
        {
        }
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double dbl = rvar.GetDouble();
            // Angles outside -360..360 are treated as 0. The angle is in degrees and the
            // conversion uses 3.14159, so Cos(90) is close to 0 but not exactly 0.
            if( dbl < -360.0 || dbl > 360.0 ) dbl = 0.0;
            rvar.SetDouble( Math.Cos( dbl * 3.14159 / 180.0 ) );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokDateTotDays : RFmlaTokFunc
    {
        public RFmlaTokDateTotDays()
            : base( "DateTotDays", 1, 1 )
        {
        }
        /// <summary>
        /// Turns a day count back into a date through JulianSet, the counterpart of the JulianGet
        /// read in TotDays. The number is truncated toward zero first, so 10.9 and 10.1 give the
        /// same day.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double cvt = rvar.GetDouble();
            rvar.JulianSet( (int)cvt );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokDay : RFmlaTokFunc
    {
        public RFmlaTokDay()
            : base( "Day", 1, 1 )
        {
        }
        /// <summary>
        /// Reads the argument as a Date and returns its day of month as a number; the three locals
        /// start at 0 and GetDate fills them by reference.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            int year = 0, month = 0, day = 0;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Date );
            rvar.GetDate( ref year, ref month, ref day );
            rvar.SetDouble( day );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokFloor : RFmlaTokFunc
    {
        public RFmlaTokFloor()
            : base( "Floor", 1, 2 )
        {
        }
        /// <summary>
        /// Mirror of Ceiling: the magnitude is rounded down and the sign restored, so negative
        /// values move toward zero and Floor(-2.3) gives -2. Floor(17, 5) is 5 * Floor(3.4) = 15,
        /// and a multiple of 0 yields 0.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            bool neg = false;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double dbl = rvar.GetDouble();
            if( dbl < 0.0 )
            {
                dbl = -dbl;
                neg = true;
            }
            if( ((RFmlaTokOper)fmla.TokGet( next++ )).Operator == Oper.PrnEnd ) dbl = Math.Floor( dbl );
            else
            {
                NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
                next++;
                double mult = Math.Abs( rvar.GetDouble() );
                if( mult == 0.0 ) dbl = 0.0;
                else dbl = mult * Math.Floor( dbl / mult );
            }
            if( neg == true ) dbl = -dbl;
            rvar.SetDouble( dbl );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokFmtDate : RFmlaTokFunc
    {
        public RFmlaTokFmtDate()
            : base( "FmtDate", 2, 2 )
        {
        }
        /// <summary>
        /// Takes the format first and the value second, requesting a Date. If rvar does not come
        /// back as a Date the result is the empty string; otherwise the format follows
        /// DateTime.ToString rules.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            next++;
            string fmt = rvar.GetString();
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Date );
            next++;
            if( rvar.Type != RVar.VarType.Date ) rvar.SetString( "" );
            else
            {
                DateTime dt = rvar.GetDate();
                rvar.SetString( dt.ToString( fmt ) );
            }
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokFmtNum : RFmlaTokFunc
    {
        public RFmlaTokFmtNum()
            : base( "FmtNum", 2, 2 )
        {
        }
        /// <summary>
        /// Arguments are format then number; FmtNum below builds the text that replaces the number
        /// in rvar.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            next++;
            string fmt = rvar.GetString();
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            rvar.SetString( FmtNum( fmt, rvar.GetDouble() ) );
        }
        //--------------------------------------------------------------

        public string FmtNum( string fmt, double dbl )
        {
            int i;
            int digs = 0;
            int chars = fmt.Length;
            int minus;
            int maxDigs = 0;
            int dollar = -1;
            int posn = -1;
            int blanks;
            bool started = false;
            bool isComma = false;
            double save = dbl;
            char ch;
            string pattern;
            string conv;

            // First pass: counts digit positions and scales the value for those after the decimal
            // point. A sign character in the picture makes the value positive, so the picture
            // rather than the number text shows the sign.
            for( i = 0; i < chars; i++ )
            {
                digs++;
                switch( fmt[i] )
                {
                    case '%':
                    case '&':
                    case '\'':
                    case '/':
                        break;
                    case '$':
                        dollar = i;
                        maxDigs++;
                        if( started ) dbl *= 10.0;
                        break;
                    case '0':
                    case '#':
                        maxDigs++;
                        if( started ) dbl *= 10.0;
                        break;
                    case '.':
                        started = true;
                        break;
                    case '(':
                    case ')':
                    case '-':
                        if( dbl < 0.0 ) dbl = -dbl;
                        break;
                    default: break;
                }
            }
            // Builds a format such as "{0,6:F0}", which rounds to no decimals and pads on the left
            // to maxDigs columns; doubled braces keep the outer braces literal in string.Format.
            pattern = string.Format( "{{0,{0}:F0}}", maxDigs );
            conv = string.Format( pattern, dbl );
            // blanks counts characters beyond the picture's width, such as extra digits or a minus
            // sign; the loop below emits them at the first digit position so they still appear in
            // the output.
            blanks = conv.Length - maxDigs;
            if( dollar >= 0 && conv[0] != ' ' ) blanks++;
            if( blanks < 0 ) blanks = 0;

            StringBuilder sb = new StringBuilder();
            // minus is the read index into conv, advanced once per digit position consumed.
            minus = 0;
            started = false;
            chars = conv.Length;
            digs = fmt.Length;
            for( i = 0; i < digs; i++ )
            {
                ch = fmt[i];
                switch( ch )
                {
                    case '0':
                    case '#':
                    case '$':
                        // Floating dollar sign. It is printed at the first $ position where the
                        // current or following column of conv holds a non-blank, or at the last $
                        // position otherwise, and then disabled. A blank column under it is
                        // consumed so the digits stay aligned; any later $ acts as a plain digit
                        // position.
                        if( ch == '$' && dollar >= 0 && (conv[minus] != ' ' || conv[minus + 1] != ' ' || i == dollar) )
                        {
                            sb.Append( ch );
                            dollar = -1;
                            if( conv[minus] == ' ' ) minus++;
                            break;
                        }
                        while( blanks > 0 )
                        {
                            sb.Append( conv[minus++] );
                            blanks--;
                        }
                        // A blank column is left-padding from the conversion: 0 forces a printed
                        // zero and counts as started so later commas print, while # leaves a
                        // space.
                        if( conv[minus] == ' ' )
                        {
                            if( ch == '0' )
                            {
                                sb.Append( '0' );
                                started = true;
                            }
                            else sb.Append( ' ' );
                        }
                        else
                        {
                            sb.Append( conv[minus] );
                            started = true;
                        }
                        minus++;
                        break;
                    case '.':
                        if( isComma == false )
                        {
                            sb.Append( '.' );
                            isComma = true;
                        }
                        else sb.Append( ch );
                        break;
                    case ',':
                        // Group separators before the first printed digit become spaces, so 5
                        // under "#,##0" shows as "    5" rather than ",  5".
                        sb.Append( started ? ',' : ' ' );
                        break;
                    case '(':
                        posn = sb.Length;
                        sb.Append( save < 0.0 ? ch : ' ' );
                        break;
                    case ')':
                    case '-':
                        sb.Append( save < 0.0 ? ch : ' ' );
                        break;
                    default:
                        sb.Append( ch );
                        break;
                }
            }
            // A '(' not at index 0 slides right over the spaces after it until it touches the
            // first digit. " (###)" with -5 first builds " (  5)" and then becomes "   (5)".
            if( posn > 0 && sb[posn] == '(' )
            {
                while( sb[posn + 1] == ' ' )
                {
                    sb[posn++] = ' ';
                    sb[posn] = '(';
                }
            }
            return sb.ToString();
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokFmtTime : RFmlaTokFunc
    {
        public RFmlaTokFmtTime()
            : base( "FmtTime", 2, 2 )
        {
        }
        /// <summary>
        /// Same shape as FmtDate for Time values: the empty string unless rvar comes back as a
        /// Time, otherwise the DateTime from GetTime formatted with the given pattern.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            next++;
            string fmt = rvar.GetString();
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Time );
            next++;
            if( rvar.Type != RVar.VarType.Time ) rvar.SetString( "" );
            else
            {
                DateTime time = rvar.GetTime();
                rvar.SetString( time.ToString( fmt ) );
            }
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokFrac : RFmlaTokFunc
    {
        public RFmlaTokFrac()
            : base( "Frac", 1, 1 )
        {
        }
        /// <summary>
        /// Fraction above the floor, so results lie from 0 up to but not including 1, even for
        /// negatives: Frac(-2.25) is 0.75, not -0.25.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double dbl = rvar.GetDouble();
            rvar.SetDouble( dbl - Math.Floor( dbl ) );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokIf : RFmlaTokFunc
    {
        public RFmlaTokIf()
            : base( "If", 3, 3 )
        {
        }
        /// <summary>
        /// Evaluates the condition, then only the chosen branch; the other is passed over with
        /// TokSkip. Either way next crosses the comma after the condition, the comma between the
        /// branches and finally the closing parenthesis, so If(c, a, b) leaves next after ')' with
        /// rvar holding a or b. Branches are requested with VarType.Null rather than a fixed type.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Bool );
            next++;
            if( rvar.GetBoolean() )
            {
                NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Null );
                next++;
                next = TokSkip( fmla, next, Prior.None );
            }
            else
            {
                next = TokSkip( fmla, next, Prior.None );
                next++;
                NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Null );
            }
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokInt : RFmlaTokFunc
    {
        public RFmlaTokInt()
            : base( "Int", 1, 1 )
        {
        }
        /// <summary>
        /// Uses Math.Floor, so negative values go down: Int(-2.5) is -3, not the truncated -2.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double dbl = rvar.GetDouble();
            rvar.SetDouble( Math.Floor( dbl ) );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokInStr : RFmlaTokFunc
    {
        public RFmlaTokInStr()
            : base( "InStr", 2, 2 )
        {
        }
        /// <summary>
        /// Argument order is substring first, text second. The result is the 1-based position of
        /// the first match, or 0 when IndexOf finds none: InStr("c", "abc") gives 3. An empty
        /// substring matches at the start and gives 1.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            int posn;
            string sub = rvar.GetString();
            next++;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            string text = rvar.GetString();
            next++;
            posn = text.IndexOf( sub );
            rvar.SetDouble( posn + 1.0 );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokLength : RFmlaTokFunc
    {
        public RFmlaTokLength()
            : base( "Length", 1, 1 )
        {
        }
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            string text = rvar.GetString();
            rvar.SetDouble( text.Length );
            next++;
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokMid : RFmlaTokFunc
    {
        public RFmlaTokMid()
            : base( "Mid", 2, 3 )
        {
        }
        /// <summary>
        /// 1-based substring. The start is clamped: values below 2, or an empty text, use 1, and
        /// values past the end use the last character, so Mid("abc", 10) gives "c". With two
        /// arguments, everything from the start onward is returned.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            int start, len;
            string text = rvar.GetString();
            len = text.Length;
            next++;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            double dbl = rvar.GetDouble();
            if( dbl < 2.0 || len == 0 ) start = 1;
            else if( dbl > len ) start = len;
            else start = (int)dbl;
            start--;

            // PrnEnd after the second argument means no count was given; otherwise the comma has
            // just been stepped over.
            if( ((RFmlaTokOper)fmla.TokGet( next++ )).Operator == Oper.PrnEnd )
            {
                rvar.SetString( text.Substring( start ) );
                return;
            }
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            dbl = rvar.GetDouble();
            int count;
            // The count is clamped to 0..the characters left from the start. Mid("abcdef",2,3)
            // gives "bcd".
            if( dbl < 1.0 ) count = 0;
            else if( dbl > len - start ) count = len - start;
            else count = (int)dbl;
            rvar.SetString( text.Substring( start, count ) );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokMonth : RFmlaTokFunc
    {
        public RFmlaTokMonth()
            : base( "Month", 1, 1 )
        {
        }
        /// <summary>
        /// month stays 0 when the argument does not come back as a Date, so the result is then 0.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            int year = 0, month = 0, day = 0;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Date );
            next++;
            if( rvar.Type == RVar.VarType.Date ) rvar.GetDate( ref year, ref month, ref day );
            rvar.SetDouble( month );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokNot : RFmlaTokFunc
    {
        public RFmlaTokNot()
            : base( "Not", 1, 1 )
        {
        }
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Bool );
            next++;
            rvar.SetBoolean( !rvar.GetBoolean() );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokOr : RFmlaTokFunc
    {
        public RFmlaTokOr()
            : base( "Or", 2, 99 )
        {
        }
        /// <summary>
        /// Mirror of And: arguments are evaluated until one is true, and the rest are passed over
        /// with TokSkip but still walked to the closing parenthesis. Or(false, true, x) evaluates
        /// two arguments, skips x and leaves true in rvar.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            bool result = false;
            RFmlaTokOper oper;
            do
            {
                if( result == true )
                {
                    next = TokSkip( fmla, next, Prior.None );
                }
                else
                {
                    NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Bool );
                    result = rvar.GetBoolean();
                }
                oper = ((RFmlaTokOper)fmla.TokGet( next++ ));
            } while( oper.Operator != Oper.PrnEnd );
        }
    }

    //--------------------------------------------------------------

    public class RFmlaTokRound : RFmlaTokFunc
    {
        public RFmlaTokRound()
            : base( "Round", 2, 2 )
        {
        }
        /// <summary>
        /// Rounds to the number of decimals in the second argument by scaling with a power of ten,
        /// adding 0.5 and flooring. The decimal count becomes 0 below 1, truncates between 1 and
        /// 11, and becomes 12 above 11. Halves round upward: Round(2.5, 0) is 3, but Round(-2.5, 0)
        /// is -2.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            double dbl = rvar.GetDouble();
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            double x = rvar.GetDouble();
            int rpts;
            double mult = 1.0;

            if( x < 1.0 ) rpts = 0;
            else if( x > 11.0 ) rpts = 12;
            else rpts = (int)x;
            while( rpts-- > 0 ) mult = mult * 10.0;

            dbl = Math.Floor( dbl * mult + 0.5 ) / mult;
            rvar.SetDouble( dbl );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokSin : RFmlaTokFunc
    {
        public RFmlaTokSin()
            : base( "Sin", 1, 1 )
        {
        }
        /// <summary>
        /// Degree handling as in Cos: angles outside -360..360 count as 0, and the 3.14159 factor
        /// makes Sin(180) small but not 0.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            double dbl = rvar.GetDouble();
            if( dbl < -360.0 || dbl > 360.0 ) dbl = 0.0;
            rvar.SetDouble( Math.Sin( dbl * 3.14159 / 180.0 ) );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokSqrt : RFmlaTokFunc
    {
        public RFmlaTokSqrt()
            : base( "Sqrt", 1, 1 )
        {
        }
        /// <summary>
        /// Negative input yields 0 instead of NaN.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            double dbl = rvar.GetDouble();
            if( dbl < 0.0 ) dbl = 0.0;
            else dbl = Math.Sqrt( dbl );
            rvar.SetDouble( dbl );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokSSplit : RFmlaTokFunc
    {
        public RFmlaTokSSplit()
            : base( "SSplit", 2, 2 )
        {
        }
        /// <summary>
        /// Returns the field with the given 1-based number from text separated by ';', with the
        /// number clamped to 1..100. While num is above 1, each ';' counts it down and moves start
        /// past it; once num is 1, characters are counted until the next ';'. SSplit("a;bc;d", 2)
        /// gives "bc", and a field beyond the last gives the empty string because len stays 0.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            int num;
            int start = 0;
            int posn = 0;
            int len = 0;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.String );
            next++;
            string text = rvar.GetString();
            int tlen = text.Length;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            double dbl = rvar.GetDouble();
            if( dbl < 1.0 ) num = 1;
            else if( dbl > 100.0 ) num = 100;
            else num = (int)dbl;

            char ch;
            while( posn < tlen )
            {
                ch = text[posn];
                if( num == 1 )
                {
                    if( ch == ';' ) break;
                    len++;
                }
                else if( ch == ';' )
                {
                    num--;
                    start = posn + 1;
                }
                posn++;
            }
            rvar.SetString( text.Substring( start, len ) );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokTan : RFmlaTokFunc
    {
        public RFmlaTokTan()
            : base( "Tan", 1, 1 )
        {
        }
        /// <summary>
        /// Degrees as in Sin and Cos; Tan(90) gives a large finite value rather than an error,
        /// because the converted angle is not exactly half of pi.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
            next++;
            double dbl = rvar.GetDouble();
            if( dbl < -360.0 || dbl > 360.0 ) dbl = 0.0;
            rvar.SetDouble( Math.Tan( dbl * 3.14159 / 180.0 ) );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokToday : RFmlaTokFunc
    {
        public RFmlaTokToday()
            : base( "Today", 0, 0 )
        {
        }
        /// <summary>
        /// Takes no arguments, so the single step moves next past the next token; the value is the
        /// current local date and time from DateTime.Now, including the time part.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            next++;
            rvar.SetDateTime( DateTime.Now );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokTotDays : RFmlaTokFunc
    {
        public RFmlaTokTotDays()
            : base( "TotDays", 1, 1 )
        {
        }
        /// <summary>
        /// Reads the argument as a Date and returns JulianGet as a number, the counterpart of the
        /// JulianSet call in DateTotDays.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Date );
            next++;
            rvar.SetDouble( rvar.JulianGet() );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokTotHours : RFmlaTokFunc
    {
        public RFmlaTokTotHours()
            : base( "TotHours", 1, 1 )
        {
        }
        /// <summary>
        /// Converts a time to decimal hours: 1:30:36 gives 1 + 30/60 + 36/3600 = 1.51.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            int hours = 0, mins = 0, secs = 0;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Time );
            next++;
            rvar.GetTime( ref hours, ref mins, ref secs );
            rvar.SetDouble( hours + mins / 60.0 + secs / 3600.0 );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokYear : RFmlaTokFunc
    {
        public RFmlaTokYear()
            : base( "Year", 1, 1 )
        {
        }
        /// <summary>
        /// As in Month, year stays 0 when the argument does not come back as a Date.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            int year = 0, month = 0, day = 0;
            NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Date );
            next++;
            if( rvar.Type == RVar.VarType.Date ) rvar.GetDate( ref year, ref month, ref day );
            rvar.SetDouble( year );
        }
    }
    //--------------------------------------------------------------

    public class RFmlaTokYYMMDD : RFmlaTokFunc
    {
        public RFmlaTokYYMMDD()
            : base( "YYMMDD", 3, 3 )
        {
        }
        /// <summary>
        /// Builds a date from three numbers read in order as year, month and day, each clamped
        /// rather than rejected. Years are limited to 0..2099; two-digit years below 50 go into the
        /// 2000s and 50..99 into the 1900s. Month is kept in 1..12 and day in 1..31 without regard
        /// to the month's length. YYMMDD(24, 13, 0) gives year 2024, month 12, day 1.
        /// </summary>
        public override void Evaluate( RFmla fmla, ref int next, RVar rvar )
        {
            int idx;
            int year = 0, month = 0, day = 0;
            double dbl;
            for( idx = 0; idx < 3; idx++ )
            {
                NounNextPr( fmla, ref next, rvar, Prior.None, RVar.VarType.Double );
                // Steps over the comma after each of the first two numbers and over the closing
                // parenthesis after the third.
                next++;
                dbl = rvar.GetDouble();
                switch( idx )
                {
                    case 0:
                        if( dbl > 2099.0 ) year = 2099;
                        else if( dbl < 0.0 ) year = 0;
                        else year = (int)dbl;
                        if( year < 50 ) year += 2000;
                        else if( year < 100 ) year += 1900;
                        break;
                    case 1:
                        if( dbl > 12.0 ) month = 12;
                        else if( dbl < 1.0 ) month = 1;
                        else month = (int)dbl;
                        break;
                    case 2:
                        if( dbl > 31.0 ) day = 31;
                        else if( dbl < 1.0 ) day = 1;
                        else day = (int)dbl;
                        break;
                }
            }
            rvar.SetDate( year, month, day );
        }
    }
    //--------------------------------------------------------------

    //--------------------------------------------------------------
    //--------------------------------------------------------------
    //--------------------------------------------------------------
    //--------------------------------------------------------------
    //--------------------------------------------------------------
    //--------------------------------------------------------------
    /// <summary>
    /// Tokens that can follow a noun
    /// </summary>
    public abstract class RFmlaTokNoun : RFmlaTok
    {
        /// <summary>
        /// Subscript bounds read by ArgCntChk and ArgsUsed; a maximum of 0 means the noun takes no
        /// subscripts.
        /// </summary>
        int ArgMin;
        int ArgMax;
        //--------------------------------------------------------------

        /// <summary>
        /// Checks that the number of arguments is within range for this noun
        /// </summary>
        public RFmla.Error ArgCntChk( int argCnt, ref string strErr )
        {
            // As in the function base, strErr is set only on failure. The ArgMax == 0 case is
            // tested first, so a noun without subscripts gets its own message whatever argCnt is.
            RFmla.Error err = RFmla.Error.None;
            if( argCnt < ArgMin || argCnt > ArgMax )
            {
                err = RFmla.Error.ArgCnt;
                if( ArgMax == 0 ) strErr = string.Format( "Preceeding noun does not support subscripts" );
                else if( ArgMin == ArgMax ) strErr = string.Format( "Preceeding noun requires {0} subscript(s)", ArgMin );
                else if( argCnt < ArgMin ) strErr = string.Format( "Preceeding noun requires a minimum of {0} subscript(s)", ArgMin );
                else strErr = string.Format( "Preceeding noun allows a maximum of {0} subscript(s)", ArgMax );
            }
            return err;
        }

        /// <summary>
        /// Checks if this noun type uses subscripting
        /// </summary>
        public bool ArgsUsed()
        {
            // Depends on the minimum only, so a noun whose subscripts are all optional (ArgMin 0,
            // ArgMax above 0) reports false.
            return ArgMin > 0;
        }
    }
}
