using System;

namespace renlaVio.Domain
{
    ///<summary> the text support base class. </summary>
    ///
    ///<remarks> this is the base class for parsing text strings. It doesn't depend on the source of the strings. </remarks>
    public class RTxtRaw
    {
        #region Parse

        ///<summary> enumerated parse return types </summary>
        public enum Parse
        {
            /// <summary>
            /// Results of parsing one line. Cont means a string, identifier or comment carries on
            /// into the next line.
            /// </summary>
            Ok, // parse completed ok, no continuation
            Cont, // need continuation
            Err // error occurred
        }

        #endregion Parse

        #region Num

        ///<summary>number enumertaed parse states </summary>
        public enum Num
        {
            /// <summary>
            /// States of the number-scanning machine inside LineParse.
            /// </summary>
            LdZer,
            Oct,
            Hex,
            IntSfx,
            Dec,
            Exp,
            ExpSgn,
            DecSfx,
            Exit
        }

        #endregion Num

        #region Status

        /// <summary> enumerated parsing status </summary>
        public enum Status
        {
            Unkn, // status unknown
            DblQt, // double quoted string
            SglQt, // single quoted string
            Num, // number
            Ident, // identifier
            CCmt, // C comment
            CppCmt, // C++ comment
            /// <summary>
            /// Exit leaves the outer parse loop for the current line.
            /// </summary>
            Exit // causes a return to calling parsing
        }

        #endregion Status

        #region Fields

        ///<summary> token begin token counter value </summary>
        protected int TokBgn;

        ///<summary> total number of tokens </summary>
        protected int TokCnt;

        ///<summary> continuation of last parse flag </summary>
        protected bool Cont;

        ///<summary>current status </summary>
        protected Status Stat;

        ///<summary>continuation status </summary>
        protected Status StatCont;

        /// <summary>
        /// Token objects are reused between lines. TokCnt, not the list's Count, marks how many are
        /// valid.
        /// </summary>
        readonly System.Collections.Generic.List<RTxtTok> _txtToks = new System.Collections.Generic.List<RTxtTok>();

        ///<summary>text token continuation storage </summary>
        protected RTxtTok TxtTokCont = new RTxtTok();

        #endregion Fields

        #region Constructors

        ///<summary> default constructor. </summary>
        public RTxtRaw()
        {
            ErrNum = RStrmIn.Error.None;
        }

        #endregion Constructors

        #region Properties

        ///<summary> true to output a comment token, false to ignore </summary>
        public bool CommentShow
        {
            get;
            set;
        }

        ///<summary>error number </summary>
        public RStrmIn.Error ErrNum
        {
            get;
            protected set;
        }

        ///<summary>error text </summary>
        public string ErrorText
        {
            get;
            protected set;
        }

        #endregion Properties

        #region Methods

        ///<summary>parse begin routine. </summary>
        public void Begin()
        {
            // Resets the token pointers and the continuation state. It must be called before
            // parsing a new source.
            TokBgn = 0;
            TokCnt = 0;
            ErrNum = RStrmIn.Error.None;
            Cont = false;
            ErrorText = "";
        }

        ///<summary>parsing finish routine. </summary>
        public RStrmIn.Error Finish()
        {
            RStrmIn.Error retval = RStrmIn.Error.None;

            // An earlier error takes priority over any open continuation.
            if (ErrNum != RStrmIn.Error.None)
            {
                retval = ErrNum;
            }
            else if (Cont)
            {
                // Turns the kind of token still open at the end of input into a specific error.
                switch (StatCont)
                {
                    case Status.DblQt:
                        {
                            ErrNum = RStrmIn.Error.UnclsDblQt;
                            ErrorText = "Unclosed double quote at end of file";
                            break;
                        }
                    case Status.Ident:
                        {
                            ErrNum = RStrmIn.Error.UnclsIdent;
                            ErrorText = "Unclosed identifier at end of file";
                            break;
                        }
                    case Status.CCmt:
                        {
                            ErrNum = RStrmIn.Error.UnclsCmt;
                            ErrorText = "Unclosed C style comment at end of file";
                            break;
                        }
                    default:
                        {
                            ErrNum = RStrmIn.Error.Incmplt;
                            ErrorText = "Incomplete continuation of unknown type";
                            break;
                        }
                }
                retval = ErrNum;
            }

            return retval;
        }

        ///<summary>get next token </summary>
        public RTxtTok GetToken()
        {
            RTxtTok ltok = null;

            // Returns tokens in order. Null means the tokens from the parsed lines are used up,
            // not that an error happened.
            if (TokBgn < TokCnt)
            { // have a token?
                ltok = _txtToks[TokBgn++]; // get the next token in line
            } // have a token?
            return ltok;
        }

        ///<summary> text support class parses buffer ( entire line ) </summary>
        public Parse LineParse(ref string line)
        {
            int chr = 0;
            int tokBgn = 0;
            int chrIdx = 0;
            int lineLen = line.Length;
            int iqt;
            int tokEnd;
            char chrt;
            Parse retval = Parse.Ok;
            RTxtTok.TokType ttype;
            RTxtTok.Flags lflags;
            RTxtTok.ChTp tchr;

            // When continuing, parsing resumes in the saved state, and the saved
            // leading-whitespace flags are used.
            if (Cont)
            { // continuing from last line?
                Stat = StatCont; // restore state
                lflags = TxtTokCont.TokFlags;
            } // continuing from last line?
            else
            { // starting from scratch?
                Stat = Status.Unkn; // clear state
                lflags = RTxtTok.Flags.None;
            } // starting from scratch?

            // Token slots are reset only after all earlier tokens have been read. Otherwise new
            // tokens are added after the unread ones.
            if (TokBgn >= TokCnt)
            { // last token has been flushed?
                TokBgn = 0; // reset token pointers
                TokCnt = 0;
            } // last token has been flushed?

            while (Stat != Status.Exit)
            { // parse loop
                switch (Stat)
                {
                    case Status.Unkn:
                        //************************************
                        // state 0, unknown 
                        while (Stat == Status.Unkn)
                        { // state loop
                            if (chrIdx >= lineLen)
                            { // line end?
                                Stat = Status.Exit; // exit with no lookahead required
                                break;
                            } // line end?
                            // The character code is used as an index into ChType. That table must
                            // cover every code that can appear here, or the lookup throws.
                            chr = GetInteger(line[chrIdx]);
                            chrIdx++;

                            tchr = RTxtTok.ChType[chr];
                            switch (tchr)
                            { // character class 
                                case RTxtTok.ChTp.Err:
                                // A character that is only allowed inside quotes is an error when
                                // it appears outside them.
                                case RTxtTok.ChTp.InQt:
                                    { // illegal character?
                                        ErrorText = string.Format("Illegal character 0x{0:x}", chr);
                                        ErrNum = RStrmIn.Error.BadChr;
                                        Stat = Status.Exit;
                                        retval = Parse.Err;
                                        break;
                                    } // illegal character?

                                case RTxtTok.ChTp.Whit:
                                    { // whitespace
                                        // Leading whitespace is recorded as a flag on the next
                                        // token instead of becoming a token itself.
                                        lflags |= RTxtTok.Flags.LdWht;
                                        break;
                                    } // whitespace

                                case RTxtTok.ChTp.Dblq:
                                    { // double quote?
                                        Stat = Status.DblQt;
                                        tokBgn = chrIdx;
                                        break;
                                    } // double quote?

                                case RTxtTok.ChTp.Sglq:
                                    { // single quote?
                                        Stat = Status.SglQt;
                                        tokBgn = chrIdx;
                                        break;
                                    } // single quote?

                                case RTxtTok.ChTp.Frsl:
                                    // A slash starts a comment only when the next character on the
                                    // same line is * or /.
                                    if (chrIdx < lineLen && line[chrIdx] == '*')
                                    { // C comment start?
                                        // The token starts at the slash, and chrIdx moves past the
                                        // second comment character.
                                        tokBgn = chrIdx - 1;
                                        chrIdx++;
                                        Stat = Status.CCmt;
                                        lflags |= RTxtTok.Flags.LdWht;
                                    } // C comment start?
                                    else if (chrIdx < lineLen && line[chrIdx] == '/')
                                    { // C++ comment start?
                                        tokBgn = chrIdx - 1;
                                        chrIdx++;
                                        Stat = Status.CppCmt;
                                        lflags |= RTxtTok.Flags.LdWht;
                                    } // C++ comment start?
                                    else
                                    { // not a comment
                                        // On its own, a slash is a one-character operator.
                                        TokenAdd().LoadOper(chr, lflags);
                                        lflags = RTxtTok.Flags.None;
                                    } // not a comment
                                    break;

                                case RTxtTok.ChTp.Oper:
                                    {
                                        TokenAdd().LoadOper(chr, lflags);
                                        lflags = RTxtTok.Flags.None;
                                        break;
                                    }

                                case RTxtTok.ChTp.Dgt:
                                    {
                                        Stat = Status.Num;
                                        // The digit just read is part of the number, so the token
                                        // starts one position back.
                                        tokBgn = chrIdx - 1;
                                        break;
                                    }

                                case RTxtTok.ChTp.Decp:
                                    {
                                        // A dot starts a number only when a digit follows it, as
                                        // in ".5". Otherwise it is an operator.
                                        if (chrIdx < lineLen && RTxtTok.ChType[GetInteger(line[chrIdx])] == RTxtTok.ChTp.Dgt)
                                        {
                                            Stat = Status.Num;
                                            tokBgn = chrIdx - 1;
                                        }
                                        else
                                        {
                                            TokenAdd().LoadOper(chr, lflags);
                                            lflags = RTxtTok.Flags.None;
                                        }
                                        break;
                                    }

                                case RTxtTok.ChTp.Idnt:
                                    {
                                        Stat = Status.Ident;
                                        tokBgn = chrIdx - 1;
                                        break;
                                    }
                            } // character class 
                        } // state loop
                        break;

                    case Status.DblQt:
                    case Status.SglQt:
                        // A double-quoted string ends only at a double quote. A single-quoted
                        // string also ends at the end of the line.
                        iqt = GetInteger(Stat == Status.DblQt ? '"' : '\'');
                        for (; ; )
                        { // character loop
                            if (chrIdx < lineLen)
                            {
                                chr = GetInteger(line[chrIdx++]);
                            }
                            else
                            {
                                // Zero stands for the end of the line. A NUL character inside the
                                // line would also be treated as the end of the line.
                                chr = 0;
                            }

                            if (chr == iqt || (chr == 0 && Stat == Status.SglQt))
                            { // end of quoted string?
                                // The end position excludes the closing quote. When a
                                // single-quoted string ends at the end of the line, there is no
                                // quote to exclude.
                                tokEnd = (chr == 0) ? (chrIdx - 1) : (chrIdx - 2);
                                ttype = (Stat == Status.DblQt) ? RTxtTok.TokType.DblQt : RTxtTok.TokType.SglQt;
                                // A string that started on an earlier line is finished in the
                                // continuation token and then copied into the list.
                                if (Cont)
                                { // continuing a string?
                                    TxtTokCont.LoadStr(ttype, lflags, ref line, tokBgn, tokEnd, true);
                                    TokenAdd().Assign(TxtTokCont);
                                    Cont = false;
                                } // continuing a string?
                                else
                                { // new string?
                                    TokenAdd().LoadStr(ttype, lflags, ref line, tokBgn, tokEnd, false);
                                } // new string?

                                // clear for next
                                Stat = Status.Unkn;
                                lflags = RTxtTok.Flags.None;

                                break;
                            } // end of quoted string?
                            // A double-quoted string continues into the next line when the line
                            // ends, or when the last character is a backslash.
                            if (chr == 0 || (chr == GetInteger('\\') && chrIdx == lineLen))
                            { // end of line with no closing quote?
                                ttype = (Stat == Status.DblQt) ? RTxtTok.TokType.DblQt : RTxtTok.TokType.SglQt;
                                TxtTokCont.LoadStr(ttype, lflags, ref line, tokBgn, chrIdx - 1, Cont);
                                if (chr == 0)
                                { // just end of line?
                                    // A plain line break keeps its newline in the text. A
                                    // backslash line break adds none.
                                    TxtTokCont.Text += "\n"; // add EOL
                                } // just end of line?

                                StatCont = Stat;
                                Stat = Status.Exit;
                                retval = Parse.Cont;

                                break;
                            } // end of line with no closing quote?
                            // A backslash skips the next character, so an escaped quote does not
                            // end the string.
                            if (chr == '\\')
                            { // escape sequence ?
                                chrIdx++; // skip quote
                            } // escape sequence ?
                        } // character loop
                        break;

                    case Status.Num:
                        // haveDec allows only one decimal point. haveDec2 allows only one f
                        // suffix. haveU allows only one u suffix.
                        bool haveDec = false;
                        bool haveDec2 = false;
                        bool haveU = false;
                        Num state;
                        // chr still holds the first character of the number, which was read in the
                        // Unkn state.
                        chrt = Convert.ToChar(chr);

                        if (chrt == '0')
                        { // starts with zero?
                            state = Num.LdZer;
                        } // starts with zero?
                        else if (chrt == '.')
                        { // starts with dot?
                            state = Num.Dec;
                            haveDec = true;
                            lflags |= RTxtTok.Flags.Float;
                        } // starts with dot?
                        else
                        { // starts with decimal?
                            state = Num.Dec;
                        } // starts with decimal?
                        bool get = true;

                        // When get is false, the same character is looked at again in the new
                        // state without reading another one.
                        do
                        { // state loop
                            if (get)
                            { // need to get character?
                                if (chrIdx < lineLen)
                                {
                                    chr = GetInteger(line[chrIdx++]);
                                }
                                else
                                {
                                    chr = 0;
                                }

                                chrt = Convert.ToChar(chr);
                            } // need to get character?
                            switch (state)
                            { // switch state
                                case Num.LdZer:
                                    { // state 0, leading zero
                                        if (chrt == 'x' || chrt == 'X')
                                        { // have hex?
                                            state = Num.Hex;
                                            get = true;
                                            lflags |= RTxtTok.Flags.Hex;
                                        } // have hex?
                                        else if (chrt == '.')
                                        { // have decimal point?
                                            state = Num.Dec;
                                            haveDec = true;
                                            get = true;
                                            lflags |= RTxtTok.Flags.Float;
                                        } // have decimal point?
                                        else
                                        { // have starting zero
                                            // A leading zero followed by anything else is octal. A
                                            // lone "0" is also flagged as octal.
                                            state = Num.Oct;
                                            get = false;
                                            lflags |= RTxtTok.Flags.Oct;
                                        } // have starting zero
                                        break;
                                    } // state 0, leading zero

                                case Num.Oct:
                                    { // state 1, octal
                                        // Only digits 0 to 7 continue an octal number. For
                                        // example, "0789" ends after "07".
                                        if (chrt >= '0' && chrt <= '7')
                                        {
                                            get = true;
                                        }
                                        else
                                        {
                                            state = Num.IntSfx;
                                            get = false;
                                        }
                                        break;
                                    } // state 1, octal

                                case Num.Hex:
                                    { // state 2, hexadecimal
                                        if ((chrt >= '0' && chrt <= '9') || (chrt >= 'a' && chrt <= 'f') || (chrt >= 'A' && chrt <= 'F'))
                                        {
                                            get = true;
                                        }
                                        else
                                        {
                                            state = Num.IntSfx;
                                            get = false;
                                        }
                                        break;
                                    } // state 2, hexadecimal

                                case Num.IntSfx:
                                    { // state 3, integer suffix
                                        // A u is accepted only once. A second u ends the number.
                                        if (chrt == 'u' || chrt == 'U')
                                        { // have unsigned specifier?
                                            if (!haveU)
                                            { // don't already have unsigned ?
                                                haveU = true; // set have unsigned
                                                get = true; // keep parsing
                                                break; // break out of switch
                                            } // don't already have unsigned ?
                                        } // have unsigned specifier?
                                        // An l is accepted only once. For example, "10ul" is read
                                        // as a single token.
                                        if (chrt == 'l' || chrt == 'L')
                                        { // have long word specifier?
                                            if ((lflags & RTxtTok.Flags.Long) == 0)
                                            { // don't already have long ?
                                                lflags |= RTxtTok.Flags.Long; // set the long flag
                                                get = true; // keep parsing
                                                break; // break out of switch
                                            } // don't already have long ?
                                        } // have long word specifier?
                                        // This is reached after a u as well, so when a u is
                                        // followed by anything other than l, the number ends
                                        // without reading that character, and the loop below backs
                                        // up to it.
                                        state = Num.Exit; // finish parsing
                                        break;
                                    } // state 3, integer suffix

                                case Num.Dec:
                                    { // state 4, decimal
                                        if (chrt >= '0' && chrt <= '9')
                                        { // have a number?
                                            get = true;
                                        } // have a number?
                                        else if (chrt == '.' && !haveDec)
                                        { // first decimal point?
                                            haveDec = true; // indicate have decimal point
                                            lflags |= RTxtTok.Flags.Float; // mark it as a float
                                            get = true;
                                        } // first decimal point?
                                        else if (chrt == 'e' || chrt == 'E')
                                        { // have exponent?
                                            state = Num.ExpSgn;
                                            lflags |= RTxtTok.Flags.Float;
                                            get = true;
                                        } // have exponent?
                                        else
                                        { // something else
                                            state = haveDec ? Num.DecSfx : Num.IntSfx;
                                            get = false;
                                        } // something else
                                        break;
                                    } // state 4, decimal

                                case Num.ExpSgn:
                                    { // state 5, exponent sign
                                        if (chrt == '+' || chrt == '-')
                                        { // have sign?
                                            get = true;
                                        } // have sign?
                                        else
                                        { // missing sign
                                            // The exponent sign is optional. The character that is
                                            // not a sign is looked at again as an exponent digit.
                                            get = false;
                                        } // missing sign
                                        state = Num.Exp;
                                        break;
                                    } // state 5, exponent sign

                                case Num.Exp:
                                    { // state 6, exponent
                                        if (chrt >= '0' && chrt <= '9')
                                        { // have a numeral?
                                            get = true;
                                        } // have a numeral?
                                        else
                                        { // don't have a numeral
                                            // When the exponent digits end, the following
                                            // character is looked at again as a float suffix.
                                            state = Num.DecSfx;
                                            get = false;
                                        } // don't have a numeral
                                        break;
                                    } // state 6, exponent

                                case Num.DecSfx:
                                    { // state 7, decimal suffix
                                        if (chrt == 'f' || chrt == 'F')
                                        { // have float specifier?
                                            if (!haveDec2)
                                            { // don't already have dec suff?
                                                haveDec2 = true; // indicate havedecimal suffix
                                                lflags |= RTxtTok.Flags.Float; // mark it as a float
                                                get = true; // keep parsing
                                                break; // break out of switch
                                            } // don't already have dec suff?
                                        } // have float specifier?
                                        if (chrt == 'l' || chrt == 'L')
                                        { // have long word specifier?
                                            if ((lflags & RTxtTok.Flags.Long) == 0)
                                            { // don't already have long ?
                                                lflags |= RTxtTok.Flags.Long; // mark it as long
                                                state = Num.IntSfx; // back to integer suffix
                                                get = true; // keep parsing
                                                break; // break out of switch
                                            } // don't already have long ?
                                        } // have long word specifier?
                                        state = Num.Exit; // finish parsing
                                        break;
                                    } // state 7, decimal suffix
                            } // switch state
                        } while (state != Num.Exit); // state loop

                        // Steps back so that the character that ended the number is read again as
                        // the start of the next token. At the end of the line there is nothing to
                        // step back over.
                        if (chr != 0)
                        { // not end of line?
                            chrIdx--; // adjust for re-read
                        } // not end of line?
                        TokenAdd().LoadStr(RTxtTok.TokType.Num, lflags, ref line, tokBgn, chrIdx - 1, false); // add the number token

                        // clean up for next
                        Stat = Status.Unkn;
                        lflags = RTxtTok.Flags.None;
                        break;

                    case Status.Ident:
                        // state 4, identifier
                        if (chrIdx == 0)
                        { // continuing from last line?
                            chr = (lineLen > 0) ? GetInteger(line[chrIdx++]) : 0;
                        } // continuing from last line?
                        for (; ; )
                        { // identifier
                            // check for end of line continuation
                            if (chr == GetInteger('\\') && chrIdx >= lineLen)
                            { // end of line continuation? ( backslash at eol )
                                TxtTokCont.LoadStr(RTxtTok.TokType.Ident, lflags, ref line, tokBgn, chrIdx - 2, Cont); // cont ident as a token, without the backslash
                                StatCont = Stat;
                                Stat = Status.Exit;
                                retval = Parse.Cont;

                                break; // exit loop test
                            } // end of line continuation? ( backslash at eol )

                            // check for alpha or numeral
                            if (RTxtTok.ChType[chr] != RTxtTok.ChTp.Dgt && RTxtTok.ChType[chr] != RTxtTok.ChTp.Idnt)
                            { // character is not numeral or alpha?
                                if (chr != 0)
                                { // not at end of line?
                                    chrIdx--; // back up to reread next parse
                                } // not at end of line?
                                // The end position is the last identifier character, because
                                // chrIdx was stepped back past the character that ended it.
                                if (Cont)
                                { // continuing an identifier?
                                    TxtTokCont.LoadStr(RTxtTok.TokType.Ident, lflags, ref line, tokBgn, chrIdx - 1, true);
                                    TokenAdd().Assign(TxtTokCont);
                                    Cont = false;
                                } // continuing an identifier?
                                else
                                { // new identifier
                                    TokenAdd().LoadStr(RTxtTok.TokType.Ident, lflags, ref line, tokBgn, chrIdx - 1, false); // add the ident to token list
                                } // new identifier

                                // cleanup for next
                                Stat = Status.Unkn;
                                lflags = RTxtTok.Flags.None;

                                break; // exit loop test
                            } // character is not numeral or alpha?

                            if (chrIdx < lineLen)
                            {
                                chr = GetInteger(line[chrIdx++]);
                            }
                            else
                            {
                                chr = 0;
                            }
                        } // identifier
                        break;

                    case Status.CCmt:
                        for (; ; )
                        { // C comment loop
                            if (chrIdx < lineLen)
                            { // get next char
                                chr = GetInteger(line[chrIdx++]);
                            } // get next char
                            else
                            { // end of line found
                                chr = 0;
                            } // end of line found
                            if (chr == 0)
                            { // end of line found?
                                // calc size
                                int size = CommentShow ? chrIdx : tokBgn;

                                TxtTokCont.LoadStr(RTxtTok.TokType.Cmt, lflags, ref line, tokBgn, size - 1, Cont); // save anyway
                                if (CommentShow)
                                { // show comments?
                                    TxtTokCont.Text += "\n"; // add EOL
                                } // show comments?
                                StatCont = Stat;
                                Stat = Status.Exit;
                                retval = Parse.Cont;

                                break;
                            } // end of line found?
                            // 42 is the code for '*'. The comment ends when * is followed by / on
                            // the same line.
                            if (chr == 42 && chrIdx < lineLen && line[chrIdx] == '/')
                            { // end of comment?
                                break;
                            } // end of comment?
                        } // C comment loop

                        if (Stat == Status.CCmt)
                        { // end of comment found?
                            if (CommentShow)
                            { // show comments?
                                if (Cont)
                                { // continuing a comment?
                                    TxtTokCont.LoadStr(RTxtTok.TokType.Cmt, lflags, ref line, tokBgn, chrIdx - 2, true); // save anyway
                                    TokenAdd().Assign(TxtTokCont);
                                } // continuing a comment?
                                else
                                { // new comment
                                    TokenAdd().LoadStr(RTxtTok.TokType.Cmt, lflags, ref line, tokBgn, chrIdx - 2, false);
                                } // new comment
                            } // show comments?
                            // Moves past the closing slash, which has not been read yet.
                            chrIdx++;
                            Cont = false;

                            // clear for next
                            Stat = Status.Unkn;
                            lflags = RTxtTok.Flags.None;
                        } // end of comment found?
                        break;

                    case Status.CppCmt:
                        //**********************************
                        // state 3, C++ comment
                        if (CommentShow)
                        { // show comments?
                            // A C++ comment runs to the end of the line and ends parsing of the
                            // line. It is never continued into the next line.
                            chrIdx = lineLen;
                            TokenAdd().LoadStr(RTxtTok.TokType.Cmt, lflags, ref line, tokBgn, chrIdx - 1, false);
                        } // show comments?

                        Stat = Status.Exit;
                        break;

                    default:
                        break; // can't get here
                } // switch state
            } // parse loop

            // The continuation state carries over to the next LineParse call or is checked by
            // Finish.
            Cont = retval == Parse.Cont;
            return retval;
        }

        #endregion Methods

        #region tpgprivmeths
        ///<summary> add a token to the token list </summary>
        protected RTxtTok TokenAdd()
        {
            // Creates a new token object only when there are no spare ones to reuse. The token
            // returned may still hold old data until it is loaded.
            if (TokCnt >= _txtToks.Count)
            {
                var tok = new RTxtTok();
                _txtToks.Add(tok);
            }
            return _txtToks[TokCnt++];
        }

        private int GetInteger( char value )
        {
            try
            {
                // Convert.ToInt16 throws for codes above 32767. In that case the code is returned
                // through ToInt32, so the result is always the full unsigned character code.
                return Convert.ToInt16(value);
            }catch( OverflowException )
            { 
                return Convert.ToInt32( value );
            }
        }
        #endregion tpgprivmeths
    }
}
