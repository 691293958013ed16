// Stand-in for Autodesk.Navisworks.Api.DocumentParts.DocumentDatabase: the document's SQLite database, kept in memory and copied from/to the document file.
using System;
using System.Collections.Generic;
using Autodesk.Navisworks.Api.Data;
using SQLitePCL;

namespace Autodesk.Navisworks.Api.DocumentParts
{
    public class DocumentDatabase
    {
        private readonly Document document;
        private readonly List<DatabaseChange> pending = new List<DatabaseChange>();
        private readonly delegate_update onUpdate;

        internal DocumentDatabase(Document document)
        {
            this.document = document;
            onUpdate = OnUpdate;
            Value = Open();
        }

        public event EventHandler Loaded;
        public event EventHandler Unloading;
        public event EventHandler<DatabaseChangedEventArgs> Changed;

        public NavisworksConnection Value { get; private set; }

        public static explicit operator NavisworksConnection(DocumentDatabase database)
        {
            return database.Value;
        }

        // The action tells the viewer's undo history how to record the change; the stand-in keeps none.
        public NavisworksTransaction BeginTransaction(DatabaseChangedAction action)
        {
            pending.Clear();
            return new NavisworksTransaction(Value, Committed);
        }

        public void EnableTableUndoable(string tableName)
        {
            // No undo history here either, so there is nothing to register the table with.
        }

        internal void Load(string fileName)
        {
            Unloading?.Invoke(this, EventArgs.Empty);
            var loaded = Open();
            using (var file = new NavisworksConnection("Data Source=" + fileName + ";Mode=ReadOnly"))
            {
                file.Open();
                file.BackupDatabase(loaded);
            }
            Value.Dispose();
            Value = loaded;
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        internal void Save(string fileName)
        {
            using (var file = new NavisworksConnection("Data Source=" + fileName))
            {
                file.Open();
                Value.BackupDatabase(file);
            }
        }

        private NavisworksConnection Open()
        {
            var connection = new NavisworksConnection("Data Source=:memory:");
            connection.Open();
            raw.sqlite3_update_hook(connection.Handle, onUpdate, null);
            return connection;
        }

        private void OnUpdate(object userData, int type, utf8z database, utf8z table, long rowId)
        {
            var changeType = type == raw.SQLITE_INSERT ? DatabaseChangeTypes.Insert : type == raw.SQLITE_DELETE ? DatabaseChangeTypes.Delete : DatabaseChangeTypes.Update;
            pending.Add(new DatabaseChange(table.utf8_to_string(), changeType));
        }

        private void Committed(NavisworksTransaction transaction)
        {
            var changes = pending.ToArray();
            pending.Clear();
            document.IsModified = true;
            Changed?.Invoke(this, new DatabaseChangedEventArgs(changes));
        }
    }
}
