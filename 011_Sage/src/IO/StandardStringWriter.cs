/*
 * Each public WriteLine first calls a protected virtual DoWriteLine overload, which is empty here
 * for subclasses to override with real output. It then raises StringWritten with the text it
 * wrote, so subscribers see every line whatever the subclass does with it.
 */
using System;
using Sage.IO;

namespace Sage.IO
{
    public class StandardStringWriter : IStringWriter
    {
        public event StringWrittenHandler StringWritten;

        public void WriteLine()
        {
            DoWriteLine();
            // A blank line raises an event whose value is just Environment.NewLine.
            FireStringWritten(String.Empty);
        }

        public void WriteLine(string line)
        {
            DoWriteLine(line);
            FireStringWritten(line);
        }

        public void WriteLine(string format, params object[] arg)
        {
            DoWriteLine(format, arg);
            // The message is formatted again here, because the overridden DoWriteLine receives
            // only the raw format and arguments.
            string message = String.Format(format, arg);
            FireStringWritten(message);
        }

        public void WriteLine(Exception e)
        {
            DoWriteLine(e);
            // A null exception passes null, which the concatenation below turns into just a
            // newline.
            FireStringWritten(e != null ? e.ToString() : null);
        }

        protected void FireStringWritten(string value)
        {
            // With no subscribers nothing is raised; the newline appended here means every event
            // value ends with one.
            StringWritten?.Invoke(this, new StringWrittenEventArgs(value + Environment.NewLine));
        }

        protected virtual void DoWriteLine()
        {
        }
        protected virtual void DoWriteLine(string line)
        {
        }

        protected virtual void DoWriteLine(string format, params object[] arg)
        {
        }

        protected virtual void DoWriteLine(Exception e)
        {
        }
    }
}
