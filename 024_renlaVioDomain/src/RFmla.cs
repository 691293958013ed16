/*
 * Parses a formula string into a flat list of tokens, checks its syntax, rebuilds its text and
 * evaluates it into an RVar. Parse runs Tokenize, which turns characters into function, noun,
 * operator, literal and error tokens with their start offsets. It then runs Validate, which walks
 * that list with an operand-expected flag and a stack of RFmlaSynChk frames; the list is cleared
 * if either step fails. Noun names, and the characters allowed to start and continue them, come
 * from the RFmlaFactory given to the constructor. Evaluate hands control to the tokens themselves,
 * which read further tokens through TokGet and advance a shared index.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace renlaVio.Domain
{
    public class RFmla
    {
        /// <summary>
        /// Null after the parameterless constructor. Tokenize reads its StartChar and ContChar
        /// before scanning and calls its NounGet, so parsing needs an instance built with a
        /// factory.
        /// </summary>
        private readonly RFmlaFactory Factory;

        /// <summary>
        /// Tokens in source order. Validate may replace entries in place, and the indices into this
        /// list are what token Evaluate methods pass around by ref.
        /// </summary>
        private readonly List<RFmlaTok> Tokens = new List<RFmlaTok>();

        public RFmla()
        {
        }

        public RFmla(RFmlaFactory factory)
        {
            Factory = factory;
        }

        /// <summary>
        /// Codes that a factory or ArgCntChk can set. Tokenize passes the current code to
        /// RError.Init as an int.
        /// </summary>
        public enum Error
        {
            None,
            ArgCnt,
            ArgType,
            BadChar,
            BadComma,
            BadFunc,
            BadNoun,
            BadNumber,
            Incmplt,
            InvSubsrc,
            Syntax,
            UnbalBrkt,
            UnbalPrn,
            UnclsQt,
            Count
        }

        /// <summary>
        /// Starts rvar as null and runs the tokens left to right. Each token's Evaluate is called
        /// with tokIdx already past itself and may move it further by consuming the operands it
        /// reads, so the loop only visits tokens that no earlier token took. The do-while reads
        /// Tokens[0] before checking the count, so it needs a non-empty list. A successful Parse
        /// ensures this, since Validate rejects an empty formula.
        /// </summary>
        public void Evaluate(RVar rvar)
        {
            int tokIdx = 0;
            int tokCnt = this.Tokens.Count;

            rvar.SetNull();
            do
            {
                this.Tokens[tokIdx++].Evaluate(this, ref tokIdx, rvar);
            }
            while (tokIdx < tokCnt);
        }

        /// <summary>
        /// Maps a name through RFmlaTokFunc.FunctionFind to a new instance of the matching built-in
        /// function token. Each call makes a new instance, so two calls of the same function in one
        /// formula get separate tokens with their own IdxBgn. Error and any unlisted value give
        /// null, which Tokenize treats as the cue to ask the factory.
        /// </summary>
        public RFmlaTokFunc FuncCreate(string name)
        {
            RFmlaTokFunc rFunc = null;
            switch (RFmlaTokFunc.FunctionFind(name))
            {
                case RFmlaTokFunc.Func.Abs:
                    rFunc = new RFmlaTokAbs();
                    break;

                case RFmlaTokFunc.Func.And:
                    rFunc = new RFmlaTokAnd();
                    break;

                case RFmlaTokFunc.Func.ArcCos:
                    rFunc = new RFmlaTokArcCos();
                    break;

                case RFmlaTokFunc.Func.ArcSin:
                    rFunc = new RFmlaTokArcSin();
                    break;

                case RFmlaTokFunc.Func.ArcTan:
                    rFunc = new RFmlaTokArcTan();
                    break;

                case RFmlaTokFunc.Func.Ceiling:
                    rFunc = new RFmlaTokCeiling();
                    break;

                case RFmlaTokFunc.Func.Char:
                    rFunc = new RFmlaTokChar();
                    break;

                case RFmlaTokFunc.Func.Clean:
                    rFunc = new RFmlaTokClean();
                    break;

                case RFmlaTokFunc.Func.Cos:
                    rFunc = new RFmlaTokCos();
                    break;

                case RFmlaTokFunc.Func.DateTotDays:
                    rFunc = new RFmlaTokDateTotDays();
                    break;

                case RFmlaTokFunc.Func.Day:
                    rFunc = new RFmlaTokDay();
                    break;

                case RFmlaTokFunc.Func.Floor:
                    rFunc = new RFmlaTokFloor();
                    break;

                case RFmlaTokFunc.Func.FmtDate:
                    rFunc = new RFmlaTokFmtDate();
                    break;

                case RFmlaTokFunc.Func.FmtNum:
                    rFunc = new RFmlaTokFmtNum();
                    break;

                case RFmlaTokFunc.Func.FmtTime:
                    rFunc = new RFmlaTokFmtTime();
                    break;

                case RFmlaTokFunc.Func.Frac:
                    rFunc = new RFmlaTokFrac();
                    break;

                case RFmlaTokFunc.Func.If:
                    rFunc = new RFmlaTokIf();
                    break;

                case RFmlaTokFunc.Func.Int:
                    rFunc = new RFmlaTokInt();
                    break;

                case RFmlaTokFunc.Func.InStr:
                    rFunc = new RFmlaTokInStr();
                    break;

                case RFmlaTokFunc.Func.Length:
                    rFunc = new RFmlaTokLength();
                    break;

                case RFmlaTokFunc.Func.Mid:
                    rFunc = new RFmlaTokMid();
                    break;

                case RFmlaTokFunc.Func.Month:
                    rFunc = new RFmlaTokMonth();
                    break;

                case RFmlaTokFunc.Func.Not:
                    rFunc = new RFmlaTokNot();
                    break;

                case RFmlaTokFunc.Func.Or:
                    rFunc = new RFmlaTokOr();
                    break;

                case RFmlaTokFunc.Func.Round:
                    rFunc = new RFmlaTokRound();
                    break;

                case RFmlaTokFunc.Func.Sin:
                    rFunc = new RFmlaTokSin();
                    break;

                case RFmlaTokFunc.Func.Sqrt:
                    rFunc = new RFmlaTokSqrt();
                    break;

                case RFmlaTokFunc.Func.SSplit:
                    rFunc = new RFmlaTokSSplit();
                    break;

                case RFmlaTokFunc.Func.Tan:
                    rFunc = new RFmlaTokTan();
                    break;

                case RFmlaTokFunc.Func.Today:
                    rFunc = new RFmlaTokToday();
                    break;

                case RFmlaTokFunc.Func.TotDays:
                    rFunc = new RFmlaTokTotDays();
                    break;

                case RFmlaTokFunc.Func.TotHours:
                    rFunc = new RFmlaTokTotHours();
                    break;

                case RFmlaTokFunc.Func.Year:
                    rFunc = new RFmlaTokYear();
                    break;

                case RFmlaTokFunc.Func.YYMMDD:
                    rFunc = new RFmlaTokYYMMDD();
                    break;

                case RFmlaTokFunc.Func.Error:
                default:
                    break;
            }
            return rFunc;
        }

        /// <summary>
        /// Tells whether a noun token could sit at list position tokIdx without breaking the
        /// operand/operator alternation that Validate checks. The token before that position must
        /// be a function, whose argument may follow, or an operator with NeedNounAfter set. The
        /// token now at tokIdx, if any, must be an operator with InsNounBefore set. Position 0
        /// skips the first test and position Count skips the second, so on an empty list the answer
        /// is true.
        /// </summary>
        public bool NounInsBeforeOK(int tokIdx)
        {
            bool isOK = true;
            RFmlaTok tok;

            if (tokIdx > 0)
            {
                tok = TokGet(tokIdx - 1);
                switch (tok.Type)
                {
                    // An operand, literal or error before the position would put two operands side
                    // by side.
                    case RFmlaTok.TokType.None:
                    case RFmlaTok.TokType.Noun:
                    case RFmlaTok.TokType.DblQt:
                    case RFmlaTok.TokType.SglQt:
                    case RFmlaTok.TokType.Num:
                    case RFmlaTok.TokType.Err:
                        isOK = false;
                        break;

                    case RFmlaTok.TokType.Func:
                        isOK = true;
                        break;

                    case RFmlaTok.TokType.Oper:
                        isOK = ((RFmlaTokOper)tok).NeedNounAfter;
                        break;
                }
            }

            if (isOK && tokIdx < this.Tokens.Count)
            {
                tok = TokGet(tokIdx);
                switch (tok.Type)
                {
                    // A function here is refused too, because a noun directly before a call would
                    // be two operands in a row.
                    case RFmlaTok.TokType.None:
                    case RFmlaTok.TokType.Noun:
                    case RFmlaTok.TokType.Func:
                    case RFmlaTok.TokType.DblQt:
                    case RFmlaTok.TokType.SglQt:
                    case RFmlaTok.TokType.Num:
                    case RFmlaTok.TokType.Err:
                        isOK = false;
                        break;

                    case RFmlaTok.TokType.Oper:
                        isOK = ((RFmlaTokOper)tok).InsNounBefore;
                        break;
                }
            }

            return isOK;
        }

        /// <summary>
        /// Replaces the token list with the parse of text. Validate runs only when Tokenize
        /// succeeded, so err carries the report of the first stage that failed. On any failure the
        /// list is cleared, so the formula is left empty rather than half built.
        /// </summary>
        public bool Parse(string text, RError err)
        {
            TokFree();
            bool isOK = Tokenize(text, err);

            if (isOK)
            {
                isOK = Validate(err);
            }

            if (!isOK)
            {
                TokFree();
            }

            return isOK;
        }

        /// <summary>
        /// Classifies the punctuation at text[idx] and moves idx past it, by two characters for
        /// &lt;=, &lt;&gt; and &gt;=. A quote only returns DblQt or SglQt with oper None, leaving
        /// the string scan to Tokenize. An unknown character returns Err and steps idx back onto
        /// itself, so the caller can take it as the error text and then step over it.
        /// </summary>
        public RFmlaTok.TokType ParseSpecChar(string text, ref int idx, ref RFmlaTok.Oper oper)
        {
            RFmlaTok.TokType tokType = RFmlaTok.TokType.Oper;
            char ch = text[idx++];

            oper = RFmlaTok.Oper.None;

            switch (ch)
            {
                case '"':
                    tokType = RFmlaTok.TokType.DblQt;
                    break;
                case '\'':
                    tokType = RFmlaTok.TokType.SglQt;
                    break;

                case '(':
                    oper = RFmlaTok.Oper.PrnBgn;
                    break;
                case ')':
                    oper = RFmlaTok.Oper.PrnEnd;
                    break;
                case '*':
                    oper = RFmlaTok.Oper.Mult;
                    break;
                case '+':
                    oper = RFmlaTok.Oper.Add;
                    break;
                case ',':
                    oper = RFmlaTok.Oper.Comma;
                    break;
                case '-':
                    oper = RFmlaTok.Oper.Minus;
                    break;
                case '/':
                    oper = RFmlaTok.Oper.Div;
                    break;

                case '<':
                    // Peeks one character ahead, using '\0' at the end of text so that a trailing
                    // '<' becomes CmpLT. For '<>' the result is CmpNE, and idx ends two past the
                    // '<'.
                    switch (idx < text.Length ? text[idx] : '\0')
                    {
                        case '=':
                            oper = RFmlaTok.Oper.CmpLE;
                            idx += 1;
                            break;
                        case '>':
                            oper = RFmlaTok.Oper.CmpNE;
                            idx += 1;
                            break;
                        default:
                            oper = RFmlaTok.Oper.CmpLT;
                            break;
                    }
                    break;

                // '=' is always one character, so '==' yields two CmpEQ tokens.
                case '=':
                    oper = RFmlaTok.Oper.CmpEQ;
                    break;

                case '>':
                    char nextCh = idx < text.Length ? text[idx] : '\0';
                    if (nextCh == '=')
                    {
                        oper = RFmlaTok.Oper.CmpGE;
                        idx += 1;
                    }
                    else
                    {
                        oper = RFmlaTok.Oper.CmpGT;
                    }
                    break;

                case '[':
                    oper = RFmlaTok.Oper.BrktBgn;
                    break;
                case ']':
                    oper = RFmlaTok.Oper.BrktEnd;
                    break;
                case '^':
                    oper = RFmlaTok.Oper.Power;
                    break;
                // Both '|' and '&' give the same concatenation operator.
                case '|':
                    oper = RFmlaTok.Oper.Concat;
                    break;
                case '&':
                    oper = RFmlaTok.Oper.Concat;
                    break;
                case '\\':
                    oper = RFmlaTok.Oper.BkSlash;
                    break;
                default:
                    tokType = RFmlaTok.TokType.Err;
                    idx -= 1;
                    break;
            }

            return tokType;

        }
        /// <summary>
        /// Rebuilds the formula text by padding with spaces up to each token's IdxBgn before
        /// appending that token's text. For a + b, the tokens at 0, 2 and 4 give 'a', then a space
        /// and '+', then a space and 'b'. A token whose IdxBgn is already behind the builder's
        /// length gets no padding and is appended directly.
        /// </summary>
        public string TextGet()
        {
            int tokCnt = this.Tokens.Count;
            int tokIdx;
            int idxBgn;
            RFmlaTok rflaTok;
            string text = "";
            StringBuilder sb = new StringBuilder();

            for (tokIdx = 0; tokIdx < tokCnt; tokIdx++)
            {
                rflaTok = TokGet(tokIdx);
                idxBgn = rflaTok.IdxBgn;
                text = rflaTok.TextGet();

                while (sb.Length < idxBgn)
                {
                    sb.Append(' ');
                }

                sb.Append(text);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Drops every token. Parse and Tokenize both call it first, so a new parse never mixes
        /// with the old list.
        /// </summary>
        public void TokFree()
        {
            Tokens.Clear();
        }

        /// <summary>
        /// Returns null instead of throwing for an index outside the list. NounNext and TokSkip in
        /// RFmlaTok rely on that null to stop at the end of the formula.
        /// </summary>
        public RFmlaTok TokGet(int tokIdx)
        {
            RFmlaTok rflaTok = null;

            if (tokIdx >= 0 && tokIdx < this.Tokens.Count)
            {
                rflaTok = Tokens[tokIdx];
            }
            return rflaTok;
        }

        /// <summary>
        /// Position of tok found by List.IndexOf, or -1 when it is not in the list.
        /// </summary>
        public int TokIdxGet(RFmlaTok tok)
        {
            return this.Tokens.IndexOf(tok);
        }

        /// <summary>
        /// Scans text once, skipping whitespace and choosing a token kind from the first character
        /// of each token, then builds the token in the switch below. A bad character, unknown
        /// function, unknown noun, unclosed quote or bad number adds an RFmlaTokErr, reports
        /// through err and makes the result false. Every branch advances idx, and scanning
        /// continues to the end of text, so the list still covers the whole text.
        /// </summary>
        public bool Tokenize(string text, RError err)
        {
            Error error = Error.None;
            int tokLen = 0;
            int tokIdxBgn = 0;
            // Only assigned here, so tokIdxRel below always equals tokIdxBgn and each IdxBgn set
            // in this method is an absolute offset into text.
            int tokIdxBgnOld = 0;
            int tokIdxRel;
            int idx = 0;
            int textLen = text.Length;
            bool isOK = true;
            char ch;
            string errDesc = "";
            string errText = "";
            RFmlaTok.TokType tokType = RFmlaTok.TokType.None;
            RFmlaTok.Oper oper = RFmlaTok.Oper.None;
            RFmlaTokNoun rflaNoun = null;

            TokFree();

            // StartChar lists extra characters that may open a noun name, and ContChar lists extra
            // characters that may continue one beyond letters and digits.
            string startChar = this.Factory.StartChar;
            string contChar = this.Factory.ContChar;

            while (idx < textLen)
            {
                ch = text[idx];
                if (char.IsWhiteSpace(ch))
                {
                    idx += 1;
                    continue;
                }

                tokIdxBgn = idx;
                tokIdxRel = tokIdxBgn - tokIdxBgnOld;
                // Any character outside printable ASCII is an error. idx is moved past it, so the
                // error token covers that one position.
                if (ch < ' ' || ch > '~')
                {
                    tokType = RFmlaTok.TokType.Err;
                    errText = char.ToString(text[idx++]);
                    errDesc = "Invalid character";
                }
                else if (startChar.LastIndexOf(ch) >= 0)
                {
                    tokType = RFmlaTok.TokType.Noun;
                    rflaNoun = null;
                }
                else if (char.IsLetter(ch))
                {
                    // Reads a run of letters only. For 'abs(' the run is three letters followed by
                    // '(', so it becomes a function with idx past the '('. A run followed by
                    // anything else, such as 'abc1', rewinds idx so the noun scan below reads the
                    // whole name, digits included. This is also why 'abc1(' gives the noun abc1
                    // followed by a PrnBgn rather than a function.
                    idx += 1;
                    while (idx < textLen && char.IsLetter(text[idx]))
                    {
                        idx += 1;
                    }

                    tokLen = idx - tokIdxBgn;
                    // TRUE and FALSE are matched case-insensitively and only as the whole letter
                    // run, so 'Truex' falls through to the later tests.
                    if (tokLen == 5
                        && string.Compare(text.Substring(tokIdxBgn, 5), "FALSE", true) == 0)
                    {
                        tokType = RFmlaTok.TokType.Noun;
                        rflaNoun = new RFmlaTokFalse();
                    }
                    else if (tokLen == 4
                        && string.Compare(text.Substring(tokIdxBgn, 4), "TRUE", true) == 0)
                    {
                        tokType = RFmlaTok.TokType.Noun;
                        rflaNoun = new RFmlaTokTrue();
                    }
                    else if (idx < textLen && text[idx] == '(')
                    {
                        tokType = RFmlaTok.TokType.Func;
                        idx += 1;
                    }
                    else
                    {
                        tokType = RFmlaTok.TokType.Noun;
                        rflaNoun = null;
                        idx = tokIdxBgn;
                    }
                }
                else if (char.IsDigit(ch) || ch == '.')
                {
                    // Only the kind is set here. idx stays on the first character, and the number
                    // case below scans from tokIdxBgn.
                    tokType = RFmlaTok.TokType.Num;
                }
                else if (ch == '{')
                {
                    // '{' opens a braced noun name. The noun scan keeps everything up to the
                    // matching '}', spaces included.
                    tokType = RFmlaTok.TokType.Noun;
                    rflaNoun = null;
                }
                else
                {
                    tokType = ParseSpecChar(text, ref idx, ref oper);
                    if (tokType == RFmlaTok.TokType.Err)
                    {
                        errText = char.ToString(text[idx++]);
                        errDesc = "Invalid character";
                    }
                }

                switch (tokType)
                {
                    case RFmlaTok.TokType.Func:
                        RFmlaTokFunc rflaFunc;
                        // tokLen was set by the letter run, the only branch that yields Func, so
                        // name is the letters before the '('.
                        string name = text.Substring(tokIdxBgn, tokLen);

                        rflaFunc = FuncCreate(name);
                        if (rflaFunc == null)
                        {
                            rflaFunc = this.Factory.FuncGet(this, name, ref error, ref errDesc);
                        }

                        if (rflaFunc != null)
                        {
                            rflaFunc.IdxBgn = tokIdxRel;
                            Tokens.Add(rflaFunc);
                            // For a function whose ArgMin is 0, a ')' right after the '(' (spaces
                            // allowed), as in TODAY( ), is consumed here and added as a PrnEnd
                            // token. Validate then sees the function directly followed by ')' and
                            // checks an argument count of zero.
                            if (rflaFunc.ArgMin == 0)
                            {
                                for (; idx < textLen && char.IsWhiteSpace(text[idx]); idx++) { }
                                if (idx < textLen && text[idx] == ')')
                                {
                                    RFmlaTokOper rflaOper = new RFmlaTokPrnEnd();
                                    rflaOper.IdxBgn = tokIdxBgnOld;
                                    idx += 1;
                                    Tokens.Add(rflaOper);
                                }
                            }
                        }
                        else
                        {
                            tokType = RFmlaTok.TokType.Err;
                            // The error text includes the '(' that was consumed together with the
                            // name.
                            errText = name + "(";
                            errDesc = "Function not supported";
                        }
                        break;

                    // When rflaNoun is still null the name is read here and resolved by the
                    // factory; TRUE and FALSE arrive already built.
                    case RFmlaTok.TokType.Noun:
                        if (rflaNoun == null)
                        {
                            bool insideBraces = false;
                            StringBuilder sb = new StringBuilder();

                            idx = tokIdxBgn;
                            // Copies characters while inside braces, or while the next one is a
                            // letter, digit, '{' or in ContChar. A '}' ends the braced part but is
                            // still copied. For '{a b}c+1' the name is '{a b}c', with idx stopping
                            // on '+' as long as '+' is not in ContChar. Reaching the end of text
                            // stops the loop even inside unclosed braces.
                            do
                            {
                                ch = text[idx];
                                if (ch == '{')
                                {
                                    insideBraces = true;
                                }
                                else if (ch == '}')
                                {
                                    insideBraces = false;
                                }

                                sb.Append(ch);
                                idx += 1;
                                if (idx >= textLen)
                                {
                                    break;
                                }
                                ch = text[idx];
                            }
                            while (insideBraces || char.IsLetterOrDigit(ch) || ch == '{' || contChar.LastIndexOf(ch) >= 0);

                            // A null result marks an unknown name. The gathered text then becomes
                            // the error token's text, with errDesc as the factory left it.
                            rflaNoun = Factory.NounGet(sb.ToString(), ref error, ref errDesc);

                            if (rflaNoun == null)
                            {
                                tokType = RFmlaTok.TokType.Err;
                                errText = sb.ToString();
                            }
                        }

                        if (rflaNoun != null)
                        {
                            rflaNoun.IdxBgn = tokIdxRel;
                            Tokens.Add(rflaNoun);
                        }

                        break;

                    // Builds the token class for the operator that ParseSpecChar chose.
                    // ParseSpecChar never produces Sub: every '-' starts as Minus, and Validate
                    // swaps it for Sub when it follows an operand.
                    case RFmlaTok.TokType.Oper:
                        RFmlaTokOper rflaOp = null;
                        switch (oper)
                        {
                            case RFmlaTok.Oper.Add:
                                rflaOp = new RFmlaTokAdd();
                                break;

                            case RFmlaTok.Oper.BkSlash:
                                rflaOp = new RFmlaTokBkSlash();
                                break;

                            case RFmlaTok.Oper.BrktEnd:
                                rflaOp = new RFmlaTokBrktEnd();
                                break;
                            case RFmlaTok.Oper.BrktBgn:
                                rflaOp = new RFmlaTokBrktBgn();
                                break;

                            case RFmlaTok.Oper.CmpEQ:
                                rflaOp = new RFmlaTokCmpEQ();
                                break;
                            case RFmlaTok.Oper.CmpGE:
                                rflaOp = new RFmlaTokCmpGE();
                                break;
                            case RFmlaTok.Oper.CmpGT:
                                rflaOp = new RFmlaTokCmpGT();
                                break;
                            case RFmlaTok.Oper.CmpLE:
                                rflaOp = new RFmlaTokCmpLE();
                                break;
                            case RFmlaTok.Oper.CmpLT:
                                rflaOp = new RFmlaTokCmpLT();
                                break;
                            case RFmlaTok.Oper.CmpNE:
                                rflaOp = new RFmlaTokCmpNE();
                                break;
                            case RFmlaTok.Oper.Comma:
                                rflaOp = new RFmlaTokComma();
                                break;
                            case RFmlaTok.Oper.Concat:
                                rflaOp = new RFmlaTokConcat();
                                break;
                            case RFmlaTok.Oper.Div:
                                rflaOp = new RFmlaTokDiv();
                                break;
                            case RFmlaTok.Oper.Minus:
                                rflaOp = new RFmlaTokMinus();
                                break;
                            case RFmlaTok.Oper.Mult:
                                rflaOp = new RFmlaTokMult();
                                break;
                            case RFmlaTok.Oper.Power:
                                rflaOp = new RFmlaTokPower();
                                break;
                            case RFmlaTok.Oper.PrnEnd:
                                rflaOp = new RFmlaTokPrnEnd();
                                break;
                            case RFmlaTok.Oper.PrnBgn:
                                rflaOp = new RFmlaTokPrnBgn();
                                break;
                            case RFmlaTok.Oper.Sub:
                                rflaOp = new RFmlaTokSub();
                                break;
                        }

                        if (rflaOp != null)
                        {
                            rflaOp.IdxBgn = tokIdxRel;
                            Tokens.Add(rflaOp);
                        }

                        break;

                    // Scans from just past the opening quote for the same quote character. A
                    // backslash makes the scan skip the next character, so an escaped quote does
                    // not close the string, and the backslashes stay in the text handed to
                    // RFmlaTokLitStr. Reaching the end first yields an error token holding
                    // everything from the opening quote on.
                    case RFmlaTok.TokType.DblQt:
                    case RFmlaTok.TokType.SglQt:

                        idx = tokIdxRel + 1;
                        char quoteChar = text[tokIdxBgn];
                        for (; ; )
                        {
                            if (idx >= textLen)
                            {
                                tokType = RFmlaTok.TokType.Err;
                                errText = text.Substring(tokIdxBgn);
                                errDesc = "Unclosed quotation mark";
                                break;
                            }

                            ch = text[idx];
                            if (ch == quoteChar)
                            {
                                // The substring is the text between the quotes; for "ab"
                                // starting at 0 and closing at 3 it is ab.
                                RFmlaTokLitStr rflaStr = new RFmlaTokLitStr(text.Substring(tokIdxBgn + 1, idx - tokIdxRel - 1), quoteChar);
                                rflaStr.IdxBgn = tokIdxRel;
                                Tokens.Add(rflaStr);
                                idx += 1;
                                break;
                            }
                            if (ch == '\\')
                            {
                                idx += 1;
                            }
                            idx += 1;
                        }
                        break;

                    // Takes the longest run of digits and dots starting at tokIdxBgn. More than
                    // one dot is refused without parsing, so '1.2.3' becomes an error token with
                    // that text. A lone '.' passes the dot count but fails double.Parse and is
                    // reported the same way. In every case idx moves to the end of the run.
                    case RFmlaTok.TokType.Num:

                        int decCnt = 0;
                        int idxEnd = tokIdxBgn;
                        bool parsedOK = false;

                        for (; idxEnd < textLen; idxEnd++)
                        {
                            ch = text[idxEnd];
                            if (ch == '.')
                            {
                                decCnt += 1;
                            }
                            else if (!char.IsDigit(ch))
                            {
                                break;
                            }
                        }

                        if (idxEnd > tokIdxBgn && decCnt <= 1)
                        {
                            string strNum = text.Substring(tokIdxBgn, idxEnd - tokIdxBgn);
                            double dblNum = 0.0;
                            try
                            {
                                // The constant is read with the invariant culture, as the scan
                                // above takes only '.' for the decimal point.
                                dblNum = double.Parse(strNum, System.Globalization.CultureInfo.InvariantCulture);
                                parsedOK = true;
                            }
                            catch { }

                            if (parsedOK)
                            {
                                // The literal receives both the value and the text as written, for
                                // example 1.5 and '1.50'.
                                RFmlaTokLitNum rflaNum = new RFmlaTokLitNum(dblNum, strNum);
                                rflaNum.IdxBgn = tokIdxRel;
                                Tokens.Add(rflaNum);
                            }
                        }

                        if (!parsedOK)
                        {
                            tokType = RFmlaTok.TokType.Err;
                            errDesc = "Invalid numeric constant";
                            errText = text.Substring(tokIdxBgn, idxEnd - tokIdxBgn);
                        }

                        idx = idxEnd;
                        break;

                    case RFmlaTok.TokType.Err:
                        break;
                }

                // Every failing case ends here. The error token keeps the list covering the text,
                // and err gets a critical report whose column is one-based, so an error at offset
                // 0 reads 'Col 1'. error stays None unless a factory call has set it.
                if (tokType == RFmlaTok.TokType.Err)
                {
                    RFmlaTokErr rflaErr = new RFmlaTokErr(errText, errDesc);
                    rflaErr.IdxBgn = tokIdxRel;
                    Tokens.Add(rflaErr);

                    int col = tokIdxBgn - tokIdxBgnOld;
                    string extra = string.Format("Col {0}", col + 1);
                    err.Init((int)error, errDesc, RError.Flag.Critical, extra);
                    isOK = false;
                }
            }

            return isOK;
        }

        /// <summary>
        /// Checks the token list in one pass. needN is true while an operand is expected: operands
        /// clear it, and each accepted operator sets it from its NeedNounAfter. Open calls, '(' and
        /// '[' are tracked as a linked stack of RFmlaSynChk frames whose ArgCnt counts commas. The
        /// first failure stops the pass and reports the failing token's IdxBgn. If the pass ends
        /// with frames still open or an operand still expected, the report points just past the
        /// last token.
        /// </summary>
        public bool Validate(RError err)
        {
            int errOffset = 0;
            int idx;
            int tokCnt = this.Tokens.Count;
            RFmlaSynChk rfmaSynChk = null;
            bool needN = true;
            bool valid = true;
            RFmlaTok rflaTok = null;
            string msg = "";

            // An empty list skips both the loop and the end-of-formula checks, which read the last
            // token, and is reported at Col 1.
            if (tokCnt == 0)
            {
                errOffset = 0;
                valid = false;
                msg = "Empty formula";
            }

            for (idx = 0; idx < tokCnt; idx++)
            {
                rflaTok = TokGet(idx);
                switch (rflaTok.Type)
                {
                    case RFmlaTok.TokType.Func:
                        // A call must stand where an operand is expected and cannot be the last
                        // token. Otherwise a frame is pushed and needN stays true for the call's
                        // first argument.
                        if (!needN)
                        {
                            valid = false;
                            msg = "Syntax error";
                        }
                        else if (idx + 1 >= tokCnt)
                        {
                            valid = false;
                            msg = "Incomplete function call";
                        }
                        else
                        {
                            RFmlaTok nextTok = TokGet(idx + 1);
                            // The ')' that Tokenize added for a no-argument call closes the
                            // function here. No frame is pushed for it; that ')' is stepped over
                            // and the call ends an operand.
                            if (nextTok.Type == RFmlaTok.TokType.Oper
                                && ((RFmlaTokOper)nextTok).Operator == RFmlaTok.Oper.PrnEnd)
                            {
                                if (((RFmlaTokFunc)rflaTok).ArgCntChk(0, ref msg) != RFmla.Error.None)
                                {
                                    valid = false;
                                }
                                idx += 1;
                                needN = false;
                            }
                            else
                            {
                                rfmaSynChk = new RFmlaSynChk(rflaTok, rfmaSynChk, null);
                            }
                        }
                        break;

                    case RFmlaTok.TokType.Noun:
                        if (!needN)
                        {
                            valid = false;
                            msg = "Syntax error";
                        }
                        else
                        {
                            needN = false;
                        }
                        break;

                    case RFmlaTok.TokType.Oper:
                        RFmlaTok.Oper oper;
                        RFmlaTokOper rflaOper = (RFmlaTokOper)rflaTok;
                        oper = rflaOper.Operator;
                        // A '-' met after a complete operand is binary. It is replaced in place by
                        // a Sub token with the same offset, so in a-b it becomes Sub while a
                        // leading -b keeps the unary Minus. rflaTok is updated so the checks below
                        // and any error offset use the new token.
                        if (oper == RFmlaTok.Oper.Minus && !needN)
                        {
                            rflaOper = new RFmlaTokSub();
                            rflaOper.IdxBgn = rflaTok.IdxBgn;
                            Tokens.RemoveAt(idx);
                            Tokens.Insert(idx, rflaOper);
                            oper = RFmlaTok.Oper.Sub;
                            rflaTok = rflaOper;
                        }

                        if (rflaOper.NeedNounBefore != needN)
                        {
                            valid = false;
                            msg = "Syntax error";
                        }
                        else
                        {
                            switch (oper)
                            {
                                case RFmlaTok.Oper.BrktBgn:
                                    // A subscript must follow a noun directly. That noun is kept
                                    // in the frame so the closing ']' can check the index count
                                    // against it.
                                    if (idx == 0 || TokGet(idx - 1).Type != RFmlaTok.TokType.Noun)
                                    {
                                        valid = false;
                                        msg = "Invalid subscript usage";
                                    }
                                    else
                                    {
                                        RFmlaTokNoun rflaNoun = (RFmlaTokNoun)TokGet(idx - 1);
                                        rfmaSynChk = new RFmlaSynChk(rflaTok, rfmaSynChk, rflaNoun);
                                    }


                                    break;

                                // ']' must close a '[' frame. The noun checks ArgCnt+1 indices, so
                                // v[1,2] has one comma and is checked for 2.
                                case RFmlaTok.Oper.BrktEnd:
                                    if (rfmaSynChk == null || rfmaSynChk.Type != RFmlaSynChk.SCType.BrktBgn)
                                    {
                                        valid = false;
                                        msg = "Bracket mismatch";
                                    }
                                    else if (rfmaSynChk.TokNoun.ArgCntChk(rfmaSynChk.ArgCnt + 1, ref msg) != RFmla.Error.None)
                                    {
                                        valid = false;
                                    }
                                    else
                                    {
                                        rfmaSynChk = RFmlaSynChk.Unstack(rfmaSynChk);
                                    }
                                    break;

                                // Commas count only inside a call or subscript frame. If the
                                // innermost frame is a plain '(', as in f((a,b)), the comma is
                                // refused.
                                case RFmlaTok.Oper.Comma:
                                    if (rfmaSynChk == null
                                            || (rfmaSynChk.Type != RFmlaSynChk.SCType.BrktBgn && rfmaSynChk.Type != RFmlaSynChk.SCType.Func))
                                    {
                                        valid = false;
                                        msg = "Comma used outside of function or subscript";
                                    }
                                    else
                                    {
                                        rfmaSynChk.ArgCnt += 1;
                                    }

                                    break;

                                case RFmlaTok.Oper.PrnBgn:
                                    rfmaSynChk = new RFmlaSynChk(rflaTok, rfmaSynChk, null);
                                    break;

                                // ')' may not close a '[' frame. For a call it first checks
                                // ArgCnt+1 arguments, so abs(a) is checked for 1, while a plain
                                // '(' frame is simply popped.
                                case RFmlaTok.Oper.PrnEnd:
                                    if (rfmaSynChk == null || rfmaSynChk.Type == RFmlaSynChk.SCType.BrktBgn)
                                    {
                                        valid = false;
                                        msg = "Parentheses mismatch";
                                    }
                                    else if (rfmaSynChk.Type == RFmlaSynChk.SCType.Func)
                                    {
                                        if (rfmaSynChk.TokFunc.ArgCntChk(rfmaSynChk.ArgCnt + 1, ref msg) != RFmla.Error.None)
                                        {
                                            valid = false;
                                        }
                                        else
                                        {
                                            rfmaSynChk = RFmlaSynChk.Unstack(rfmaSynChk);
                                        }
                                    }
                                    else
                                    {
                                        rfmaSynChk = RFmlaSynChk.Unstack(rfmaSynChk);
                                    }
                                    break;
                            }

                            // Each accepted operator decides whether an operand must follow it.
                            needN = rflaOper.NeedNounAfter;
                        }
                        break;

                    case RFmlaTok.TokType.DblQt:
                    case RFmlaTok.TokType.SglQt:
                    case RFmlaTok.TokType.Num:
                        if (!needN)
                        {
                            valid = false;
                            msg = "Syntax error";
                        }
                        break;

                    // An error token fails at once. Parse never reaches this case, since it skips
                    // Validate after a failed Tokenize, so it only matters when Validate is called
                    // directly.
                    case RFmlaTok.TokType.Err:
                        valid = false;
                        msg = "Tokenizing errors";
                        break;
                }

                if (!valid)
                {
                    errOffset = rflaTok.IdxBgn;
                    break;
                }
            }

            if (valid)
            {
                if (rfmaSynChk != null)
                {
                    valid = false;
                    msg = rfmaSynChk.Type == RFmlaSynChk.SCType.BrktBgn ? "Unclosed bracket" : "Unclosed parenthesis";
                }
                else if (needN)
                {
                    valid = false;
                    msg = "Formula incomplete";
                }

                if (!valid)
                {
                    // End-of-formula failures point just past the last token: a token at offset 3
                    // with length 2 gives offset 5, shown as Col 6.
                    rflaTok = TokGet(tokCnt - 1);
                    errOffset = rflaTok.IdxBgn + rflaTok.TextLen;
                }
            }

            if (!valid)
            {
                int col = errOffset;
                string extra = string.Format("Col {0}", col + 1);
                err.Init((int)Error.None, msg, RError.Flag.Critical, extra);
            }

            return valid;
        }
    }
}
