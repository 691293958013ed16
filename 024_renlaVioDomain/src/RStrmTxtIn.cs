using System.IO;
using System.Text;

namespace renlaVio.Domain
{
    /// <summary> this class provides the text stream in services. It reads text input from a file. </summary>
    public class RStrmTxtIn : RStrmChrIn
    {
        /// <summary>
        /// Counts the lines read so far. It is used only for position text.
        /// </summary>
        private int _lineCnt; // current source text line count
        private int _lineLen; // current source line length
        private bool _eof; // end of source file
        private string _lineText; // current source text line

        private StreamReader _strmRdr; // read text file

        /// <summary> Gets a line from the source file. </summary>
        ///
        /// <returns> true if a line was read, false if end of file. </returns>
        private bool LineGet()
        {
            bool result = false;

            // Nothing is read once end of file has been reached or if the file is not open.
            if (_strmRdr != null && !_eof)
            {
                _lineText = _strmRdr.ReadLine();
                if (_lineText == null)
                {
                    // ReadLine returns null at end of file. An empty line is kept so later use of
                    // the text does not fail on null.
                    _lineText = "";
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary> closes the file. </summary>
        public void Close()
        {
            if (_strmRdr != null)
            {
                _strmRdr.Close();
            }
        }

        public override string GetPosition()
        {
            string retval;
            // The property name is included only when the current item is not an object.
            if (IsObject)
            {
                retval = string.Format("Line {0}", _lineCnt);
            }
            else
            {
                retval = string.Format("{0}, Line {1}", PropertyName, _lineCnt);
            }

            return retval;
        }

        ///
        /// <summary> opens the file. </summary>
        ///
        /// <param name="filename"> the file name. </param>
        /// <returns> true if opens ok else false. </returns>
        public bool Open(string filename)
        {
            // Reads as UTF-8 unless a byte order mark names another encoding, so files written in
            // another encoding without a mark may decode wrongly.
            _strmRdr = new StreamReader(filename, Encoding.UTF8); // open stream reader
            _lineCnt = 0; // line count is 0

            _eof = false;
            // Resets the tokenizer and turns comment tokens off, so comments from the file are
            // never returned.
            TxtRaw.Begin();
            TxtRaw.CommentShow = false;
            return true;
        }

        /// <summary> gets the next text token from the file. </summary>
        ///
        /// <returns> token or null if error. </returns>
        protected override RTxtTok GetToken()
        {
            RTxtTok ltok = null;

            if (_strmRdr == null)
            { // is there file to read ?
                AddError(Error.NoOpen, "file is not opened", true);
                return ltok;
            } // is there file to read ?
            // Once end of file is reached, every later call returns null without reporting the
            // error again.
            if (_eof)
            {
                return ltok;
            }
            // Tokens from the current line are returned first. A new line is read only when the
            // current line has no tokens left.
            do
            { // parse loop
                ltok = TxtRaw.GetToken();
                if (ltok != null)
                {
                    break;
                }
                if (TxtRaw.ErrNum != Error.None)
                { // have an error?
                    AddError(TxtRaw.ErrNum, TxtRaw.ErrorText, true);
                    break;
                } // have an error?
                if (!LineGet())
                { // EOF on read?
                    _eof = true;
                    // Finish reports any string, identifier or comment still open when the file
                    // ends.
                    if (TxtRaw.Finish() != Error.None)
                    { // have an error?
                        AddError(TxtRaw.ErrNum, TxtRaw.ErrorText, true);
                        break;
                    } // have an error?
                    // Objects still open at end of file are reported as an error.
                    if (NestCount != 0)
                    { // have obects open?
                        AddError(Error.ObjOpen, "open bracket has no closing bracket", true);
                    } // have obects open?
                    break;
                } // EOF on read?
                // The line is counted before it is parsed, so the position reports the 1-based
                // number of the line being parsed.
                _lineCnt++; // count the line
                if (TxtRaw.LineParse(ref _lineText) == RTxtRaw.Parse.Err)
                { // have a parse error?
                    AddError(TxtRaw.ErrNum, TxtRaw.ErrorText, true);
                    break;
                } // have a parse error?
            } while (true); // parse loop

            return ltok;
        }
    }
}
