using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Represents a class that can break a Transact-SQL file into batches of executable statements.  Note that this will only
    /// work with Microsoft SQL Server. Oracle and other databases cannot be used with this scripter.
    /// </summary>
    public class SqlScripter
    {
        #region Fields

        /// <summary>
        /// Tracks all of the executed batches from the executed script.
        /// </summary>
        private readonly List<string> executedBatches = new List<string>();

        /// <summary>
        /// Dictionary of variables to be substituted in the executed script.
        /// </summary>
        private Dictionary<string, string> variables;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Intializes a new instance of the <see cref="SqlScripter"/> class.
        /// </summary>
        public SqlScripter()
        {
            // The block length is taken from the global settings at construction time. Later
            // changes to those settings do not affect an existing instance.
            this.ScriptBlockLength = SqlDBSettings.Settings.ScriptBlockLength;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets a dictionary of variables to be substituted in the executed script.
        /// </summary>
        public IDictionary<string, string> Variables
        {
            // The dictionary is created lazily, so reading Count on a scripter with no variables
            // does not need a null check.
            get { return this.variables ?? (this.variables = new Dictionary<string, string>()); }
        }

        /// <summary>
        /// Gets or sets the number of lines in a script block prior to an insert and a go.
        /// </summary>
        /// <remarks>
        /// This is to avoid the 32,767 memory limit that sql server has when compiling/storing a statement for SQL.
        /// </remarks>
        public int ScriptBlockLength { get; set; }

        /// <summary>
        /// Gets a string value containing information about the batches that executed from a script.
        /// </summary>
        public string ExecutedBatchReport
        {
            get
            {
                // Lists only batches that completed, in execution order, each followed by a
                // newline. After a failure it shows the batches that ran before it.
                StringBuilder sb = new StringBuilder();
                foreach (string line in this.executedBatches)
                {
                    sb.AppendLine(line);
                }

                return sb.ToString();
            }
        }

        #endregion Properties

        #region Methods

        #region ExecScriptBy...

        /// <summary>
        /// Executes the script using a specified <paramref name="connection"/> from a specified full path.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="fullPathScript"></param>
        public void ExecScriptsByFile(DbConnection connection, string fullPathScript)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // FileShare.Read lets other readers open the script while it runs but blocks writers.
            using (FileStream fileStream = new FileStream(fullPathScript, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The reader is disposed by ExecScriptStream; the using block additionally
                // disposes the underlying file stream.
                TextReader stream = new StreamReader(fileStream);
                this.ExecScriptStream(connection, stream);
            }
        }

        /// <summary>
        /// Executes the script using a specified <paramref name="connection"/> from a specified <paramref name="scriptText"/>.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="scriptText"></param>
        public void ExecScriptText(DbConnection connection, string scriptText)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (TextReader stream = new StringReader(scriptText))
            {
                this.ExecScriptStream(connection, stream);
            }
        }

        /// <summary>
        /// Executes the script using a specified <paramref name="connection"/> from a specified <paramref name="reader"/>.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="reader"></param>
        public void ExecScriptStream(DbConnection connection, TextReader reader)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // The report is reset per script, so it never mixes batches from earlier runs.
            this.executedBatches.Clear();

            // This method takes ownership of the reader and always disposes it, even if execution
            // fails.
            using (reader)
            {
                // A connection that is already open is reused as is. This method never closes the
                // connection.
                if ((connection.State & ConnectionState.Open) != ConnectionState.Open)
                {
                    connection.Open();
                }

                using (DbCommand command = connection.CreateCommand())
                {
                    // This is a fixed 300-second limit per batch, independent of the connection's
                    // default.
                    command.CommandTimeout = 300;
                    StringBuilder builder = new StringBuilder();
                    string line;
                    int ignoreLineCount = 0;
                    int currentLineCount = 0;

                    // Batches are executed as soon as they are complete. A failure part-way leaves
                    // earlier batches applied, with no transaction wrapping them.
                    while ((line = reader.ReadLine()) != null)
                    {
                        // The count includes blank and ':' lines, so a block split can happen
                        // after fewer executable lines than ScriptBlockLength.
                        currentLineCount++;
                        if (ignoreLineCount > 0)
                        {
                            ignoreLineCount--;
                            continue; // continue the while loop without processing this line
                        }

                        // Empty lines are dropped, and lines beginning with ':' (sqlcmd-style
                        // directives) are skipped rather than sent to the server.
                        if (!string.IsNullOrEmpty(line) &&
                           !line.StartsWith(@":", StringComparison.OrdinalIgnoreCase))
                        {
                            if (this.Variables.Count > 0)
                            {
                                // Substitution happens before the GO and INSERT checks, so a
                                // variable value could itself form a GO line.
                                this.ReplaceSqlVariables(ref line);
                            }

                            // A long batch is only split at the start of an INSERT line. For
                            // example, with a block length of 500, line 501 or later that begins
                            // with INSERT flushes the preceding text and starts a new batch with
                            // that INSERT.
                            if (currentLineCount > this.ScriptBlockLength &&
                                line.Trim().StartsWith(@"INSERT", true, CultureInfo.CurrentCulture))
                            {
                                // If the batch so far is empty, ExecuteBatch runs nothing.
                                command.CommandText = builder.ToString();
                                this.ExecuteBatch(command);
                                builder = new StringBuilder();
                                currentLineCount = 0;
                                builder.AppendLine(line);
                            }
                            else if (string.Compare(line.Trim(), @"GO", true, CultureInfo.CurrentCulture) == 0)
                            {
                                command.CommandText = builder.ToString();
                                this.ExecuteBatch(command);
                                builder = new StringBuilder();
                                // Resetting the count here means block splits are measured from
                                // the last batch boundary.
                                currentLineCount = 0;
                            }
                            else
                            {
                                builder.AppendLine(line);
                            }
                        }
                    }

                    // Text after the last GO still runs, so a script without a trailing GO is not
                    // lost.
                    if (builder.Length > 0)
                    {
                        command.CommandText = builder.ToString();
                        this.ExecuteBatch(command);
                    }
                } // end of using command
            } // end of using reader
        }

        /// <summary>
        /// Executed the batch against a specified <paramref name="command"/> to run for database.
        /// </summary>
        /// <param name="command"></param>
        private void ExecuteBatch(DbCommand command)
        {
            // Empty batches are skipped, for example consecutive GO lines, and are not recorded.
            if (!string.IsNullOrEmpty(command.CommandText))
            {
                try
                {
                    SqlCommandHandler.ExecuteNonQuery(command);
                    // The batch is recorded only after it succeeds.
                    this.executedBatches.Add(command.CommandText);
                }
                catch
                {
                    throw;
                }
            }
        }

        #endregion ExecScriptBy...

        #region Helpers

        /// <summary>
        /// Replaces SQL Variables in a specified <paramref name="line"/>.
        /// </summary>
        /// <param name="line"></param>
        private void ReplaceSqlVariables(ref string line)
        {
            // Keys are applied in dictionary order, and each replacement sees the result of the
            // previous ones. A value containing $(otherKey) may therefore be substituted again.
            foreach (string key in this.Variables.Keys)
            {
                // The placeholder form is $(name), for example key DbName matches $(DbName).
                // Matching is ordinal and case-sensitive.
                string formattedKey = string.Format(CultureInfo.CurrentCulture, @"$({0})", key);
                line = line.Replace(formattedKey, this.Variables[key]);
            }
        }

        #endregion Helpers

        #endregion Methods
    }
}
