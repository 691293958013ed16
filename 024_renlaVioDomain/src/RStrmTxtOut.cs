using System.IO;

namespace renlaVio.Domain
{
    /// <summary> this class provides the text stream out services. It writes text output into a file. </summary>
    public class RStrmTxtOut : RStrmChrOut
    {
        /// <summary>
        /// Holds one space for each open object and is used to indent nested lines.
        /// </summary>
        private string _prefix = "";
        private StreamWriter _strWrtr;

        ///
        /// <summary> closes the file. </summary>
        public void Close()
        {
            if (_strWrtr != null)
            {
                _strWrtr.Close();
            }
        }

        ///<summary> write the beginning of an object. </summary>
        public override void ObjectBegin(string name)
        {
            // A literal "{" is written as "{{" in the format string. For example, "Obj" at depth
            // one gives " Obj {".
            _strWrtr.WriteLine("{0}{1} {{", _prefix, name);
            _prefix += " ";
            NestCount++;
        }

        /// <summary> writes the end of an object. </summary>
        public override void ObjectEnd()
        {
            // This throws if no object is open, because the prefix is empty.
            _prefix = _prefix.Substring(1);
            NestCount--;
            // The closing brace is written after the prefix is shortened, but the prefix itself is
            // not written, so "}" always starts at column 0.
            _strWrtr.WriteLine("}");
        }

        ///
        /// <summary> opens the file. </summary>
        ///
        /// <param name="filename"> the filename. </param>
        /// <returns> true if opens ok else false. </returns>
        public bool Open(string filename)
        {
            // Creates the file or overwrites one that already exists, using UTF-8. Opening without
            // calling Close may leave output unwritten.
            _strWrtr = new StreamWriter(filename); // open stream writer
            return true;
        }

        ///<summary> writes data to the text file. </summary>
        protected override void Write(string name, string data)
        {
            // Writes each value on its own line. For example, Size (3) at depth one gives " Size
            // (3)".
            _strWrtr.WriteLine("{0}{1} ({2})", _prefix, name, data);
        }
    }
}
