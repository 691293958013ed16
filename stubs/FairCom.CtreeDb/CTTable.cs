// Stand-in for the FairCom c-tree API's CTTable, CTField and CTIndex (FairCom.CtreeDb): table definitions kept in the store file.
using System;
using System.Collections.Generic;
using System.IO;

namespace FairCom.CtreeDb
{
    public class CTTable : IDisposable
    {
        private readonly CTSession _session;
        private string _path = string.Empty;
        private string _name;
        private Store _store;
        private TableData _data;

        internal List<CTField> Fields = new List<CTField>();
        internal List<CTIndex> Indexes = new List<CTIndex>();

        public CTTable(CTSession session)
        {
            _session = session;
        }

        internal CTSession Session => _session;

        internal Store Store => _store;

        internal TableData Data
        {
            get
            {
                if (_data == null)
                    throw new CTException(CTException.FNOP_ERR, "Table " + _name + " is not open");
                return _data;
            }
        }

        public CTField AddField(string name, FIELD_TYPE type, int length)
        {
            var field = new CTField(name, type, length, Fields.Count);
            Fields.Add(field);
            return field;
        }

        /// <summary>
        /// The key type and nullKey arguments are ignored, so a record whose key fields are empty
        /// is still indexed; c-tree's null-key option leaves such records out of the index.
        /// </summary>
        public CTIndex AddIndex(string name, KEY_TYPE keyType, bool allowDuplicates, bool nullKey)
        {
            var index = new CTIndex { Name = name, AllowDuplicates = allowDuplicates };
            Indexes.Add(index);
            return index;
        }

        public CTField GetField(int number)
        {
            if (number < 0 || number >= Fields.Count)
                throw new CTException(CTException.BAD_FIELD, "No field number " + number);
            return Fields[number];
        }

        public CTField GetField(string name)
        {
            return Fields.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new CTException(CTException.BAD_FIELD, "No field " + name + " in table " + _name);
        }

        public int GetIndexCount() => Indexes.Count;

        public string GetName() => _name;

        /// <summary>A path ending in "file!" names a superfile; the table then is the member "file!name".</summary>
        public void SetPath(string path)
        {
            _path = path ?? string.Empty;
        }

        public void Create(string name, CREATE_MODE mode)
        {
            _session.CheckActive();
            Locate(name, out var file, out var member);
            var store = Store.Acquire(file, true);
            try
            {
                lock (store)
                {
                    if (store.Tables.ContainsKey(member))
                        throw new CTException(CTException.DCRAT_ERR, "Table " + member + " already exists in " + file);
                    store.Define(new TableData { Name = member, Mode = mode, Fields = new List<CTField>(Fields), Indexes = new List<CTIndex>(Indexes) });
                }
            }
            finally
            {
                store.Release();
            }
        }

        /// <summary>Opening takes the stored schema, so fields and indexes come from the file from here on.</summary>
        public void Open(string name)
        {
            _session.CheckActive();
            Close();
            Locate(name, out var file, out var member);
            var store = Store.Acquire(file, false);
            lock (store)
            {
                if (!store.Tables.TryGetValue(member, out var data))
                {
                    store.Release();
                    throw new CTException(CTException.FNOP_ERR, "No table " + member + " in " + file);
                }
                _store = store;
                _data = data;
                _name = name;
                Fields = data.Fields;
                Indexes = data.Indexes;
            }
            _session.Opened(this);
        }

        /// <summary>Closing gives up this session's record locks in the table.</summary>
        public void Close()
        {
            if (_store == null)
                return;
            lock (_store)
            {
                foreach (var holders in _data.Locks.Values)
                    holders.Remove(_session);
                System.Threading.Monitor.PulseAll(_store);
            }
            _session.Closed(this);
            _store.Release();
            _store = null;
            _data = null;
        }

        public CREATE_MODE GetCreateMode() => Data.Mode;

        /// <summary>Writes field changes made with CTField.SetType into the stored schema.</summary>
        public void Alter(ALTER_TABLE mode)
        {
            // Only the stored schema is rewritten here, and the alter mode is ignored. Records
            // already in the file keep their old values and are not converted to the new field
            // types, as c-tree's alter table would do.
            var data = Data;
            lock (_store)
                _store.Define(data);
        }

        public void Dispose()
        {
            Close();
        }

        private void Locate(string name, out string file, out string member)
        {
            _name = name;
            var full = _path + name;
            var bang = full.LastIndexOf('!');
            file = bang >= 0 ? full.Substring(0, bang) : Path.Combine(_path, name + ".dat");
            member = bang >= 0 ? full.Substring(bang + 1) : name;
        }
    }

    public class CTField
    {
        internal readonly string Name;
        internal FIELD_TYPE Type;
        internal int Length;
        internal readonly int Number;

        internal CTField(string name, FIELD_TYPE type, int length, int number)
        {
            Name = name;
            Type = type;
            Length = length;
            Number = number;
        }

        public new FIELD_TYPE GetType() => Type;

        public void SetType(FIELD_TYPE type, int length)
        {
            Type = type;
            Length = length;
        }

        public int GetNumber() => Number;

        internal bool IsInteger => Type == FIELD_TYPE.INTEGER || Type == FIELD_TYPE.FSHORT4;

        internal bool IsBlob => Type == FIELD_TYPE.LVB || Type == FIELD_TYPE.BINARY || Type == FIELD_TYPE.BINARY_BLOB || Type == FIELD_TYPE.FBLOB;
    }

    /// <summary>The key is the segment fields in order; a unique index refuses a second record with the same key.</summary>
    public class CTIndex
    {
        internal string Name;
        internal bool AllowDuplicates;
        internal readonly List<int> Segments = new List<int>();

        /// <summary>
        /// The segment mode is ignored, so each segment is the field value as stored. In c-tree the
        /// mode changes how the key bytes are built.
        /// </summary>
        public void AddSegment(CTField field, SEG_MODE mode)
        {
            Segments.Add(field.Number);
        }
    }
}
