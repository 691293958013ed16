/*
 * Event data carrying the string given to its constructor, stored unchanged and read-only.
 */
using System;

namespace Sage.IO
{
    public class StringWrittenEventArgs : EventArgs
    {
        public StringWrittenEventArgs(string stringValue)
        {
            this.Value = stringValue;
        }

        public string Value { get; }
    }
}
