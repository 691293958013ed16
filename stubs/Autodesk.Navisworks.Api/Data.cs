// Stand-in for Autodesk.Navisworks.Api.Data: the viewer's ADO.NET classes over the document's SQLite database, served here by Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using Autodesk.Navisworks.Api.Interop;
using Microsoft.Data.Sqlite;

namespace Autodesk.Navisworks.Api.Data
{
    public enum DatabaseChangedAction
    {
        Reset,
        Edited
    }

    public enum DatabaseChangeTypes
    {
        Insert,
        Update,
        Delete
    }

    public class DatabaseChange
    {
        internal DatabaseChange(string tableName, DatabaseChangeTypes changedType)
        {
            TableName = tableName;
            ChangedType = changedType;
        }

        public string TableName { get; }
        public DatabaseChangeTypes ChangedType { get; }
    }

    public class DatabaseChangedEventArgs : EventArgs
    {
        internal DatabaseChangedEventArgs(IList<DatabaseChange> changes)
        {
            Changes = changes;
        }

        public IList<DatabaseChange> Changes { get; }
    }

    public class NavisworksConnection : SqliteConnection
    {
        internal NavisworksConnection(string connectionString) : base(connectionString)
        {
        }

        internal NavisworksTransaction Current { get; set; }

        public new NavisworksCommand CreateCommand()
        {
            return new NavisworksCommand(null, this);
        }
    }

    public class NavisworksCommand : SqliteCommand
    {
        public NavisworksCommand(string commandText, NavisworksConnection connection) : base(commandText, connection)
        {
            // A command made while a transaction is open joins it, as with the viewer's provider.
            Transaction = connection?.Current?.Inner;
        }

        public new NavisworksParameter CreateParameter()
        {
            return new NavisworksParameter();
        }

        public new NavisWorksDataReader ExecuteReader()
        {
            return new NavisWorksDataReader(base.ExecuteReader());
        }
    }

    public class NavisworksParameter : SqliteParameter
    {
        // Null is written as NULL, and a Guid as its 16 bytes, as the viewer's provider stores them.
        public override object Value
        {
            get { return base.Value; }
            set { base.Value = SqliteValues.ToDb(value); }
        }
    }

    public class NavisWorksDataReader : IDisposable
    {
        private readonly SqliteDataReader reader;

        internal NavisWorksDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        internal int FieldCount => reader.FieldCount;

        public bool Read() => reader.Read();

        internal string GetName(int ordinal) => reader.GetName(ordinal);

        internal string GetDataTypeName(int ordinal) => reader.GetDataTypeName(ordinal);

        // Values come back typed by the column's declared type (guid, boolean), DBNull for NULL.
        internal object this[int ordinal] => SqliteValues.FromDb(reader.GetValue(ordinal), reader.GetDataTypeName(ordinal));

        public object this[string name] => this[reader.GetOrdinal(name)];

        public void Dispose() => reader.Dispose();
    }

    public class NavisworksDataAdapter
    {
        private readonly string selectCommandText;
        private readonly NavisworksConnection connection;

        public NavisworksDataAdapter(string selectCommandText, NavisworksConnection connection)
        {
            this.selectCommandText = selectCommandText;
            this.connection = connection;
        }

        public int Fill(DataTable dataTable)
        {
            using (var command = new NavisworksCommand(selectCommandText, connection))
            using (var reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!dataTable.Columns.Contains(reader.GetName(i)))
                        dataTable.Columns.Add(reader.GetName(i), typeof(object));
                }
                int count = 0;
                while (reader.Read())
                {
                    var row = dataTable.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader[i];
                    dataTable.Rows.Add(row);
                    count++;
                }
                return count;
            }
        }
    }

    public class NavisworksTransaction : IDisposable
    {
        private readonly Action<NavisworksTransaction> committed;

        internal NavisworksTransaction(NavisworksConnection connection, Action<NavisworksTransaction> committed)
        {
            Connection = connection;
            this.committed = committed;
            Inner = connection.BeginTransaction();
            connection.Current = this;
        }

        public NavisworksConnection Connection { get; }
        internal SqliteTransaction Inner { get; }

        public void Commit()
        {
            Inner.Commit();
            Connection.Current = null;
            committed(this);
        }

        public void Dispose()
        {
            Inner.Dispose();
            Connection.Current = null;
        }
    }
}
