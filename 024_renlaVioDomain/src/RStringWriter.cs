using System;
using System.Text;

namespace renlaVio.Domain
{
    ///
    /// <summary> This class writes data to a string. </summary>
    public class RStringWriter : RStrmChrOut
    {
        /// <summary>
        /// Holds all output text. Each name is followed by a space, so every item stays separated.
        /// </summary>
        private readonly StringBuilder _strBldr = new StringBuilder();

        /// <summary> Clear the output string text. </summary>
        public void ClearText()
        {
            // Removing from index 0 to the length empties the builder but keeps the same instance,
            // so the writer can be reused.
            _strBldr.Remove(0, _strBldr.Length); // clear string
        }

        /// <summary> Gets the output string. </summary>
        ///
        /// <returns> the string. </returns>
        public string GetText()
        {
            // Trim drops the trailing space left after the last item.
            return _strBldr.ToString().Trim();
        }

        ///
        /// <summary> Writes the beginning of an object. </summary>
        ///
        /// <param name="name"> the object name. </param>
        public override void ObjectBegin(string name)
        {
            // No space is added between the name and the brace. For example, "Obj" gives "Obj{ ".
            _strBldr.Append(name);
            _strBldr.Append("{ ");
            NestCount++;
        }

        /// <summary> Writes the end an object </summary>
        public override void ObjectEnd()
        {
            _strBldr.Append("} ");
            // The nest count is not checked here, so an unmatched ObjectEnd makes it negative.
            NestCount--;
        }

        ///<summary> Writes data to the out string. </summary>
        protected override void Write(string name, string data)
        {
            // Each value is written as name(data) followed by a space. For example,
            // Write("Size","3") gives "Size(3) ".
            _strBldr.Append(string.Format("{0}({1}) ", name, data ));
        }
    }
}
