using System;

namespace Sage.IO
{
    public delegate void StringWrittenHandler(object sender, StringWrittenEventArgs e);

    /// <summary>
    /// Writes lines and tells subscribers each line written.
    /// </summary>
    public interface IStringWriter
    {
        event StringWrittenHandler StringWritten;

        void WriteLine();

        void WriteLine(string line);

        void WriteLine(string format, params object[] arg);

        void WriteLine(Exception e);
    }

    /// <summary>
    /// A string writer that also keeps what was written.
    /// </summary>
    public interface IBufferedStringWriter : IStringWriter
    {
        string Buffer { get; }
    }

    /// <summary>
    /// Keeps every written line, each ended with a newline, in Buffer.
    /// </summary>
    public class BufferedStringWriter : StandardStringWriter, IBufferedStringWriter
    {
        private readonly System.Text.StringBuilder buffer = new System.Text.StringBuilder();

        public BufferedStringWriter()
        {
            this.StringWritten += (sender, e) => this.buffer.Append(e.Value);
        }

        public string Buffer => this.buffer.ToString();
    }
}
