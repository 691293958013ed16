/*
 * Runs SqlScripter.ExecScriptText against an in-memory DbConnection whose commands record each
 * ExecuteNonQuery text instead of reaching a server. The recorded batches show how a script is
 * split: at GO lines, with $(name) variables filled in from Variables. When ScriptBlockLength is
 * small, batches also break at certain INSERT statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Sage.Database.SqlClient;
using Xunit;

public class SqlScripterTests
{
    [Fact]
    public void ScriptSplitsAtGoWithVariablesReplaced()
    {
        var connection = new RecordingConnection();
        var scripter = new SqlScripter();
        scripter.Variables["Tbl"] = "Items";

        // The :setvar line and the blank line vanish, " go " with surrounding spaces still
        // separates, and back-to-back GO lines yield no empty batch.
        scripter.ExecScriptText(connection, "CREATE TABLE $(Tbl) (Id int)\nGO\n:setvar x 1\n\nINSERT INTO $(Tbl) VALUES (1)\n go \nGO\nSELECT * FROM $(Tbl)");

        Assert.Equal(new[] { "CREATE TABLE Items (Id int)", "INSERT INTO Items VALUES (1)", "SELECT * FROM Items" }, Trimmed(connection.Batches));
        // The scripter opened the closed connection and left it open.
        Assert.Equal(ConnectionState.Open, connection.State);
    }

    [Fact]
    public void LongBatchSplitsOnlyAtAnInsertPastTheBlockLength()
    {
        var connection = new RecordingConnection();
        var scripter = new SqlScripter { ScriptBlockLength = 1 };

        scripter.ExecScriptText(connection, "SELECT 1\nINSERT INTO a VALUES (1)\nINSERT INTO a VALUES (2)\nUPDATE a SET b = 1\nINSERT INTO a VALUES (3)");

        // Breaks appear before the first and third INSERT only, so the second INSERT and the
        // UPDATE stay in the middle batch even though length 1 is exceeded.
        Assert.Equal(new[] { "SELECT 1", "INSERT INTO a VALUES (1)\nINSERT INTO a VALUES (2)\nUPDATE a SET b = 1", "INSERT INTO a VALUES (3)" }, Trimmed(connection.Batches));
    }

    /// <summary>
    /// Environment.NewLine becomes \n and trailing newlines are dropped, so the expected strings
    /// hold whatever line ending the scripter joins with.
    /// </summary>
    private static IEnumerable<string> Trimmed(List<string> batches) =>
        batches.ConvertAll(b => b.Replace(Environment.NewLine, "\n").TrimEnd('\n'));

    /// <summary>A connection that records each batch it is asked to run.</summary>
    private sealed class RecordingConnection : DbConnection
    {
        /// <summary>
        /// Open and Close only flip this field, which is what State reports to the scripter.
        /// </summary>
        private ConnectionState state = ConnectionState.Closed;
        public readonly List<string> Batches = new List<string>();
        public override string ConnectionString { get; set; }
        public override string Database => "test";
        public override string DataSource => "test";
        public override string ServerVersion => "0";
        public override ConnectionState State => state;
        public override void Open() => state = ConnectionState.Open;
        public override void Close() => state = ConnectionState.Closed;
        public override void ChangeDatabase(string databaseName) { }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
        /// <summary>
        /// Every command created is bound to this connection, so the texts it runs land in Batches.
        /// </summary>
        protected override DbCommand CreateDbCommand() => new RecordingCommand(this);
    }

    private sealed class RecordingCommand : DbCommand
    {
        private readonly RecordingConnection connection;
        public RecordingCommand(RecordingConnection connection) { this.connection = connection; }
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        /// <summary>
        /// The setter ignores assignments, which keeps the command tied to its recording
        /// connection.
        /// </summary>
        protected override DbConnection DbConnection { get => connection; set { } }
        protected override DbParameterCollection DbParameterCollection => throw new NotSupportedException();
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Records the text and reports zero rows; the reader, scalar and parameter members throw
        /// NotSupportedException, so any use of them fails the test.
        /// </summary>
        public override int ExecuteNonQuery() { connection.Batches.Add(CommandText); return 0; }
        public override object ExecuteScalar() => throw new NotSupportedException();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => throw new NotSupportedException();
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => throw new NotSupportedException();
    }
}
