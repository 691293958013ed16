/*
 * Appends plain-text log entries to one file and recreates its folder if it is missing before each
 * write. Each entry is a blank line, an optional category and priority line, the local date and
 * time in short culture formats, the message, and a dashed separator. Both Log overloads swallow
 * every failure, while LogError lets exceptions reach the caller.
 */
using System;
using System.IO;

namespace renlaVio.Bridge.Infrastructure.Logging
{
    public class TextFileLogger : ILogger
    {
        private readonly String _filePath;

        /// <summary>
        /// The folder is created here outside any try block, so a bad path fails at construction
        /// rather than silently later in Log.
        /// </summary>
        public TextFileLogger(String filePath)
        {
            this._filePath = filePath;

            EnsureDirectoryExists();
        }

        private void EnsureDirectoryExists()
        {
            if (!Directory.Exists(Path.GetDirectoryName(this._filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(this._filePath));
            }
        }

        public void Log(String message, Category category, Priority priority)
        {
            try
            {
                this.EnsureDirectoryExists();
                // AppendText creates the file if it is missing, and each entry opens its own
                // writer, so the file is not held open between calls.
                using (StreamWriter w = File.AppendText(this._filePath))
                {
                    w.Write(Environment.NewLine);
                    w.WriteLine("Category: {0} Priority: {1}", category, priority);
                    w.WriteLine("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                    w.WriteLine(message);
                    w.WriteLine("-------------------------------");
                    w.Flush();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Log message in the log file.
        /// </summary>
        /// <param name="message"></param>
        public void Log(String message)
        {
            try
            {
                this.EnsureDirectoryExists();

                using (var w = File.AppendText(this._filePath))
                {
                    w.Write(Environment.NewLine);
                    w.WriteLine("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                    w.WriteLine(message);
                    w.WriteLine("-------------------------------");
                    w.Flush();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Log exception in the log file.
        /// </summary>
        /// <param name="ex"></param>
        public void LogError(Exception ex)
        {
            // Unlike Log there is no try block here, so I/O errors propagate, and the folder is
            // not recreated first.
            using (StreamWriter w = File.AppendText(this._filePath))
            {
                w.Write(Environment.NewLine);
                w.WriteLine("Category: {0} Priority: {1}", Category.Exception, Priority.High);
                w.WriteLine("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                if (ex == null) throw new ArgumentNullException("ex");
                w.WriteLine(ex.ToString());
                w.WriteLine("-------------------------------");
                w.Flush();
            }
        }
    }
}
