using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace renlaVio.Domain
{
    /// <summary>
    /// Base class for character stream input implementation supporting recursive nesting using a token input stream.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public abstract class RStrmChrIn : RStrmIn
    {
        #region Constants
        private const char ChBracketOpen = '{';
        private const char ChBracketClose = '}';
        private const char ChParenOpen = '(';
        private const char ChParenClose = ')';
        #endregion
        #region Protected enumerations
        /// <summary>
        /// States of the MoveNext parser: Bgn expects a name, '}' or an unnamed value; Ident1
        /// expects '=', '(' or '{' after the name; Val reads the first value token; TokBuf holds
        /// that token until it proves to be alone; TokCont gathers further tokens into one string;
        /// Done ends the item.
        /// </summary>
        protected enum Stat { Bgn, Ident1, OpnBrkt, Val, TokBuf, TokCont, Done };
        #endregion
        #region Protected fields
        protected RTxtRaw TxtRaw = new RTxtRaw();
        #endregion
        #region Public methods
        #region RStrmIn overrides: to produce items
        /// <summary>
        /// Attempts to read the next token in the data found in the file produced by
        /// the parsing process.  Calls GetToken() to obtain the tokens.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override bool MoveNext()
        {
            // Counts open parentheses so that ';' and ')' end the value only at the outer level; a
            // value opened with "name(" ends at the ')' that brings the count back to 1.
            int     ctParens = 0;
            RTxtTok tokNext  = null;
            RTxtTok tokBuf   = new RTxtTok();
            StringBuilder sbToken = new StringBuilder();

            // if terminated we go back up nesting level if we had a nested structure
            if (Terminated)
            {
                // A terminated stream still closes one nesting level per call, so callers that
                // unwind nested objects keep NestCount balanced.
                if (NestCount > 0) NestCount--;
                return false;
            }

            // Cleared on every call so a failed or closing-bracket read never reports the previous
            // item's name or object flag.
            PropertyName = "";
            IsObject     = false;

            Stat    eStat  = Stat.Bgn;
            // When false, the token already held in tokNext is parsed again in the new state
            // instead of a new one being read.
            bool    fNext  = true;
            // Set by a leading '-' and applied only when a lone number is written; in a
            // concatenated value it becomes a "-" prefix.
            bool    fMinus = false;

            // loop to get the next token and parse it
            while (eStat != Stat.Done && !Terminated)
            {
                // read next token from the file if needed
                if (fNext)
                {
                    tokNext = GetToken();
                    if (tokNext == null)
                    {
                        // Running out of tokens at Bgn is a normal end of data; anywhere else a
                        // property was cut off.
                        if (eStat != Stat.Bgn)
                            AddError(Error.Incmplt, "last property incomplete", true);
                        return false;
                    }
                }

                switch (eStat)
                {
                case Stat.Bgn:
                    if (tokNext.Type == RTxtTok.TokType.Ident)
                    {
                        if (PropertyName != "")
                            AddError(Error.Syntax, "invalid syntax", true);
                        else
                        {
                            PropertyName = tokNext.Text;
                            eStat = Stat.Ident1;
                            fNext = true;
                        }
                    }
                    else
                    if (tokNext.Type == RTxtTok.TokType.Oper && tokNext.ChOper == ChBracketClose)
                    {   // matching close bracket for a previous open bracket
                        // A '}' at Bgn ends the current nested object; one at top level has no
                        // matching '{'.
                        if (NestCount <= 0)
                            AddError(Error.ObjClose, "closing bracket has no opening bracket", true);
                        else
                            NestCount--;
                        return false;
                    }
                    else // no property name, this is an unnamed object
                    {
                        // The token is not consumed, so Val sees it as the first value token.
                        eStat = Stat.Val;
                        fNext = false;
                    }
                    break;
                case Stat.Ident1:
                    if (tokNext.Type != RTxtTok.TokType.Oper)
                    {   // it must be an operator, either '=', '(' or '{'
                        AddError(Error.Syntax, "invalid syntax", true);
                    }
                    else if(tokNext.ChOper == '=')
                    {
                        eStat = Stat.Val;
                        fNext = true;
                    }
                    else if(tokNext.ChOper == ChParenOpen)
                    {   // handle special case where data values enclosed in parenthesis
                        eStat = Stat.Val;
                        fNext = true;
                        ctParens++;
                    }
                    else if (tokNext.ChOper == ChBracketOpen)
                    {   // open a nesting bracket, value will be an RStrmxxxIn object
                        eStat = Stat.Val;
                        // The '{' is left in tokNext so Val sees it and marks the item as a nested
                        // object.
                        fNext = false;
                    }
                    else
                    {
                        AddError(Error.Syntax, "invalid syntax", true);
                    }
                    break;
                case Stat.OpnBrkt:      // need open bracket
                    if (tokNext.Type == RTxtTok.TokType.Oper && tokNext.ChOper == ChBracketOpen)
                    {   // opens a nested object, factory creates the object using following parsing.
                        eStat = Stat.Val;
                        fNext = false;
                    }
                    else
                    {   // the next character must be a '{'
                        AddError(Error.Syntax, "invalid syntax", true);
                    }
                    break;
                case Stat.Val:      // got the start of a value, create the value
                    switch (tokNext.Type)
                    {
                    case RTxtTok.TokType.Oper:
                        if (tokNext.ChOper == ChBracketOpen)  // nested object, recursion
                        {
                            // MoveNext returns with IsObject set and reads nothing inside the
                            // braces; the '{' has been consumed, and the contents are read by
                            // later calls until the matching '}' lowers NestCount.
                            NestCount++;
                            IsObject = true;
                            eStat = Stat.Done;
                        }
                        else
                        if(tokNext.ChOper == ';' && ctParens == 0)  // handle ctParens for special case
                        {   // special case of empty property, no value
                            // "name = ;" and "name()" both yield an empty string rather than an
                            // error.
                            Data.WriteString("");
                            eStat = Stat.Done;
                        }
                        else
                        if(tokNext.ChOper == ChParenClose && ctParens == 1)  // handle ctParens for special case
                        {   // special case of empty property, no value
                            Data.WriteString("");
                            eStat = Stat.Done;
                        }
                        else if (tokNext.ChOper == '-')
                        {   // special token, the minus sign, signifies negative number
                            // Only one minus sign is allowed; "--5" is a syntax error.
                            if (fMinus)
                                AddError(Error.Syntax, "invalid syntax", true);
                            else
                            {
                                fMinus = true;
                                fNext = true;
                            }
                        }
                        else
                        {
                            // An operator that is not a value terminator starts a compound value;
                            // parentheses are counted here so nested groups stay inside it.
                            if (ctParens > 0 && tokNext.ChOper == ChParenOpen)
                                ctParens++;
                            else if (tokNext.ChOper == ChParenClose)
                                ctParens--;

                            tokBuf.Assign(tokNext); // it's an operator
                            eStat = Stat.TokBuf;
                            fNext = true;
                        }
                        break;
                    case RTxtTok.TokType.SglQt:
                        // A minus sign may only precede a number; quoted values and names after
                        // '-' are rejected.
                        if (fMinus)
                            AddError(Error.Syntax, "invalid syntax", true);
                        else
                        {   // save value first, might be minus number
                            tokBuf.Assign(tokNext);
                            eStat = Stat.TokBuf;
                            fNext = true;
                        }
                        break;
                    case RTxtTok.TokType.DblQt:
                        if (fMinus)
                            AddError(Error.Syntax, "invalid syntax", true);
                        else 
                        {   // save value first, might be minus number
                            tokBuf.Assign(tokNext);
                            eStat = Stat.TokBuf;
                            fNext = true;
                        }
                        break;
                    case RTxtTok.TokType.Num:
                        tokBuf.Assign(tokNext); // save the value first, might be minus number
                        eStat = Stat.TokBuf;
                        fNext = true;
                        break;
                    case RTxtTok.TokType.Ident:
                        if (fMinus)
                            AddError(Error.Syntax, "invalid syntax", true);
                        else
                        {   // save value first, might be a minus number
                            tokBuf.Assign(tokNext);
                            eStat = Stat.TokBuf;
                            fNext = true;
                        }
                        break;
                    default:
                        AddError(Error.Syntax, "invalid syntax", true);
                        break;
                    }
                    break;
                case Stat.TokBuf:   // got first token, see if it's isolated, ready to write out
                    // A single token followed by ';' at depth 0 is written with its own type
                    // instead of as text.
                    if(tokNext.Type == RTxtTok.TokType.Oper &&
                        tokNext.ChOper == ';' && ctParens == 0)  // handle ctParens for special case
                    {
                        switch (tokBuf.Type)
                        {
                        case RTxtTok.TokType.SglQt:
                            // Single-quoted tokens are written as integers, taken from IntGet on
                            // the token.
                            Data.WriteInteger(tokBuf.IntGet());
                            break;
                        case RTxtTok.TokType.DblQt:
                            Data.WriteString(tokBuf.StringGet());
                            break;
                        case RTxtTok.TokType.Num:
                            if (tokBuf.IsDbl())
                            {
                                double dVal = tokBuf.DoubleGet();
                                if (fMinus)
                                    dVal = -dVal;
                                Data.WriteDouble(dVal);
                            }
                            else    // an integer
                            {
                                int nVal = tokBuf.IntGet();
                                if (fMinus)
                                    nVal = -nVal;
                                Data.WriteInteger(nVal);
                            }
                            break;
                        case RTxtTok.TokType.Ident:
                            Data.WriteIdent(tokBuf.Text);
                            break;
                        }
                        eStat = Stat.Done;
                        break;
                    }
                    else
                    if(tokNext.Type == RTxtTok.TokType.Oper &&
                        tokNext.ChOper == ChParenClose && ctParens == 1)
                    {   // handle separation of ctParens from values
                        switch (tokBuf.Type)
                        {
                        case RTxtTok.TokType.SglQt:
                            Data.WriteInteger(tokBuf.IntGet());
                            break;
                        case RTxtTok.TokType.DblQt:
                            Data.WriteString(tokBuf.StringGet());
                            break;
                        case RTxtTok.TokType.Num:
                            if (tokBuf.IsDbl())
                            {
                                double dVal = tokBuf.DoubleGet();
                                if (fMinus)
                                    dVal = -dVal;
                                Data.WriteDouble(dVal);
                            }
                            else    // an integer
                            {
                                int nVal = tokBuf.IntGet();
                                if (fMinus)
                                    nVal = -nVal;
                                Data.WriteInteger(nVal);
                            }
                            break;
                        case RTxtTok.TokType.Ident:
                            Data.WriteIdent(tokBuf.Text);
                            break;
                        }
                        eStat = Stat.Done;
                        break;
                    }
                    else
                    if(tokNext.Type == RTxtTok.TokType.Oper &&
                        (tokNext.ChOper == ChBracketOpen || tokNext.ChOper == ChBracketClose))
                    {   // these are special operators, does not fit in results
                        // Braces may not follow a value token; only ';' or ')' can end it.
                        AddError(Error.Syntax, "invalid syntax", true);
                        break;
                    }
                    else
                    {
                        // Parentheses are counted only inside a group; at depth 0 a ')' simply
                        // becomes part of the text.
                        if (ctParens > 0 && tokNext.Type == RTxtTok.TokType.Oper)
                        {
                            if (tokNext.ChOper == ChParenOpen)
                                ctParens++;
                            else if (tokNext.ChOper == ChParenClose)
                                ctParens--;
                        }

                        // ready to start concatenating tokens into a single string
                        sbToken.Remove(0, sbToken.Length);
                        // The pending minus becomes a "-" prefix, e.g. '-' 'a' 'b' gives "-ab".
                        sbToken.Append(fMinus ? "-" : "");
                        tokBuf.TokStringConcat(sbToken);
                        tokNext.TokStringConcat(sbToken);
                        eStat = Stat.TokCont;
                        fNext = true;
                    }
                    break;
                case Stat.TokCont:  // concatenate tokens
                    if(tokNext.Type == RTxtTok.TokType.Oper &&
                        tokNext.ChOper == ';' && ctParens == 0)  // handle ctParens for special case
                    {
                        // Compound values are written as a single token string, not typed.
                        Data.WriteToken(sbToken.ToString());
                        eStat = Stat.Done;
                        break;
                    }
                    else
                    if(tokNext.Type == RTxtTok.TokType.Oper &&
                        tokNext.ChOper == ChParenClose && ctParens == 1)
                    {   // handle separation of ctParens from values
                        Data.WriteToken(sbToken.ToString());
                        eStat = Stat.Done;
                        break;
                    }
                    else
                    if(tokNext.Type == RTxtTok.TokType.Oper &&
                        (tokNext.ChOper == ChBracketOpen || tokNext.ChOper == ChBracketClose))
                    {   // special case, curly brackets don't go with values
                        AddError(Error.Syntax, "invalid syntax", true);
                    }
                    else
                    {
                        if(ctParens > 0 && tokNext.Type == RTxtTok.TokType.Oper)
                        {
                            if (tokNext.ChOper == ChParenOpen)
                                ctParens++;
                            else if (tokNext.ChOper == ChParenClose)
                                ctParens--;
                        }

                        tokNext.TokStringConcat(sbToken);
                        fNext = true;
                    }
                    break;
                }   // of switch
            }      // of while

            return !Terminated;
        }   // of MoveNext()
        #endregion
        #endregion

        /// <summary>
        /// Must be implemented by the derived class.
        /// Gets the next token, returns null when the data is exhausted.
        /// </summary>
        /// <returns></returns>
        protected abstract RTxtTok GetToken();
    }
}
