namespace renlaVio.Domain
{
    /// <summary>
    /// string reader class reads data from a string.
    /// </summary>
    public class RStringReader : RStrmChrIn
    {
        /// <summary>
        /// This is set only in the constructor, so the no-source error below cannot happen after
        /// construction.
        /// </summary>
        readonly bool _haveTxt; // do we have a text source?
        string _text = ""; // text source
        bool _parsed; // is current line parsed?
        
        /// <summary>
        /// constructs the string input class.
        /// </summary>
        /// text - source text string
        public RStringReader(ref string text)
        {
            // Only the reference is copied. LineParse receives this field by ref, so the whole
            // text is treated as one line.
            _text = text;
            _haveTxt = true;
            _parsed = false;
        }
        /// <summary>
        /// gets the next token.
        /// </summary>
        protected override RTxtTok GetToken()
        {
            RTxtTok ltok;

            if (!_haveTxt)
            { // we don't have a text source?
                AddError(Error.NoOpen, "no text source", true);
                return null;
            } // we don't have a text source?

            // The whole text is tokenized on the first call only. After that, tokens come from the
            // list that call produced.
            if (!_parsed)
            { // current text not parsed?
                // initialize the parser
                TxtRaw.Begin();
                var parseResult = TxtRaw.LineParse(ref _text);
                // A parse error is reported each time GetToken is called, because _parsed stays
                // false.
                if (parseResult == RTxtRaw.Parse.Err)
                { // have parse error?
                    AddError(TxtRaw.ErrNum, TxtRaw.ErrorText, true);
                    return null;
                } // have parse error?

                // Marks the text as parsed so later calls do not tokenize it again.
                _parsed = true;
            } // current text not parsed?

            ltok = TxtRaw.GetToken(); // get the next available token
            if (ltok == null)
            { // have no more tokens?
                // This also calls Finish, which turns an unclosed string, identifier or comment
                // into an error once the tokens run out.
                if (TxtRaw.ErrNum != Error.None || TxtRaw.Finish() != Error.None)
                { // have an error?
                    AddError(TxtRaw.ErrNum, TxtRaw.ErrorText, true);
                    return ltok;
                } // have an error?
                // An object that was still open when the tokens ran out is reported. Null is still
                // returned.
                if (NestCount != 0)
                { // have open objects?
                    AddError(Error.ObjOpen, "open bracket has no closing bracket", true);
                } // have open objects?
            } // have no more tokens?
            return ltok; // return the next token
        }

    }
}
