// Stand-in for the FairCom c-tree engine's data files (FairCom.CtreeDb): one file per superfile, holding every member table as an append-only log that is replayed on open.
using System;
using System.Collections.Generic;
using System.IO;

namespace FairCom.CtreeDb
{
    /// <summary>
    /// One open file, shared by every session of the process that opens it (the file itself is
    /// kept from other processes). Entries: 'T' table definition, 'W' record written, 'D' record
    /// deleted.
    /// </summary>
    internal sealed class Store
    {
        private static readonly Dictionary<string, Store> Opened = new Dictionary<string, Store>();
        private readonly string _path;
        private readonly FileStream _file;
        private int _users;

        internal readonly Dictionary<string, TableData> Tables = new Dictionary<string, TableData>(StringComparer.OrdinalIgnoreCase);

        private Store(string path)
        {
            _path = path;
            // The whole file is read into memory here, and every row stays there until the last
            // user releases the store. c-tree reads records from its data file as they are needed.
            _file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            var reader = new BinaryReader(_file);
            long good = 0;
            try
            {
                while (_file.Position < _file.Length)
                {
                    Replay(reader);
                    good = _file.Position;
                }
            }
            catch (EndOfStreamException)
            {
            }
            // A last entry cut short by a crash is dropped.
            _file.SetLength(good);
        }

        internal static Store Acquire(string path, bool create)
        {
            path = Path.GetFullPath(path);
            lock (Opened)
            {
                if (!Opened.TryGetValue(path, out var store))
                {
                    if (!create && !File.Exists(path))
                        throw new CTException(CTException.FNOP_ERR, "Could not open file " + path);
                    try
                    {
                        store = new Store(path);
                    }
                    catch (IOException e)
                    {
                        throw new CTException(CTException.FNOP_ERR, e.Message);
                    }
                    Opened.Add(path, store);
                }
                store._users++;
                return store;
            }
        }

        internal void Release()
        {
            lock (Opened)
            {
                if (--_users == 0)
                {
                    _file.Dispose();
                    Opened.Remove(_path);
                }
            }
        }

        internal void Define(TableData table)
        {
            Append(null, w =>
            {
                w.Write((byte)'T');
                w.Write(table.Name);
                w.Write((int)table.Mode);
                w.Write(table.Fields.Count);
                foreach (var f in table.Fields)
                {
                    w.Write(f.Name);
                    w.Write((int)f.Type);
                    w.Write(f.Length);
                }
                w.Write(table.Indexes.Count);
                foreach (var index in table.Indexes)
                {
                    w.Write(index.Name);
                    w.Write(index.AllowDuplicates);
                    w.Write(index.Segments.Count);
                    index.Segments.ForEach(w.Write);
                }
            });
            Tables[table.Name] = table;
        }

        internal void Put(TableData table, long id, object[] values)
        {
            Append(table, w =>
            {
                w.Write((byte)'W');
                w.Write(table.Name);
                w.Write(id);
                w.Write(values.Length);
                foreach (var v in values)
                {
                    if (v is int i)
                    {
                        w.Write((byte)1);
                        w.Write(i);
                    }
                    else if (v is byte[] b)
                    {
                        w.Write((byte)2);
                        w.Write(b.Length);
                        w.Write(b);
                    }
                    else
                    {
                        w.Write((byte)0);
                        w.Write((string)v);
                    }
                }
            });
            table.Set(id, values);
        }

        internal void Remove(TableData table, long id)
        {
            // A delete only appends a marker and drops the row from memory. The file never shrinks
            // and the space is never reused, unlike c-tree, which reuses the space of deleted
            // records.
            Append(table, w =>
            {
                w.Write((byte)'D');
                w.Write(table.Name);
                w.Write(id);
            });
            table.Remove(id);
        }

        /// <summary>Without huge-file support a data file stops at 2 GB, as the engine's does.</summary>
        private void Append(TableData limitFor, Action<BinaryWriter> write)
        {
            var entry = new MemoryStream();
            write(new BinaryWriter(entry));
            if (limitFor != null && (limitFor.Mode & CREATE_MODE.CREATMODE_HUGEFILES) == 0 && _file.Length + entry.Length > int.MaxValue)
                throw new CTException(CTException.FULL_ERR, "Data file " + _path + " is full");
            _file.Seek(0, SeekOrigin.End);
            entry.WriteTo(_file);
            _file.Flush();
        }

        private void Replay(BinaryReader r)
        {
            var kind = r.ReadByte();
            var name = r.ReadString();
            if (kind == 'T')
            {
                if (!Tables.TryGetValue(name, out var table))
                    Tables[name] = table = new TableData { Name = name };
                table.Mode = (CREATE_MODE)r.ReadInt32();
                table.Fields = new List<CTField>();
                for (int i = 0, n = r.ReadInt32(); i < n; i++)
                    table.Fields.Add(new CTField(r.ReadString(), (FIELD_TYPE)r.ReadInt32(), r.ReadInt32(), i));
                table.Indexes = new List<CTIndex>();
                for (int i = 0, n = r.ReadInt32(); i < n; i++)
                {
                    var index = new CTIndex { Name = r.ReadString(), AllowDuplicates = r.ReadBoolean() };
                    for (int j = 0, m = r.ReadInt32(); j < m; j++)
                        index.Segments.Add(r.ReadInt32());
                    table.Indexes.Add(index);
                }
                return;
            }
            var target = Tables[name];
            var id = r.ReadInt64();
            if (kind == 'D')
            {
                target.Remove(id);
                return;
            }
            var values = new object[r.ReadInt32()];
            for (int i = 0; i < values.Length; i++)
            {
                switch (r.ReadByte())
                {
                    case 1: values[i] = r.ReadInt32(); break;
                    case 2:
                        var length = r.ReadInt32();
                        var bytes = r.ReadBytes(length);
                        if (bytes.Length != length)
                            throw new EndOfStreamException();
                        values[i] = bytes;
                        break;
                    default: values[i] = r.ReadString(); break;
                }
            }
            target.Set(id, values);
        }
    }

    /// <summary>A table's rows by record number, its locks, and its index orders (built on first use, then kept up to date).</summary>
    internal sealed class TableData
    {
        internal string Name;
        internal CREATE_MODE Mode;
        internal List<CTField> Fields = new List<CTField>();
        internal List<CTIndex> Indexes = new List<CTIndex>();
        internal readonly SortedDictionary<long, object[]> Rows = new SortedDictionary<long, object[]>();
        internal long NextId = 1;
        /// <summary>Per record: the sessions holding a lock on it, true for an exclusive lock.</summary>
        internal readonly Dictionary<long, Dictionary<CTSession, bool>> Locks = new Dictionary<long, Dictionary<CTSession, bool>>();
        private readonly Dictionary<int, List<long>> _orders = new Dictionary<int, List<long>>();

        internal void Set(long id, object[] values)
        {
            Unorder(id);
            Rows[id] = values;
            NextId = Math.Max(NextId, id + 1);
            foreach (var order in _orders)
                order.Value.Insert(LowerBound(order.Key, Key(order.Key, values), id), id);
        }

        internal void Remove(long id)
        {
            Unorder(id);
            Rows.Remove(id);
        }

        private void Unorder(long id)
        {
            if (Rows.ContainsKey(id))
                foreach (var ids in _orders.Values)
                    ids.Remove(id);
        }

        /// <summary>Whether the record at this position in the index order has the key.</summary>
        internal bool KeyAt(int index, int at, object[] key)
        {
            var ids = Order(index);
            return at < ids.Count && Compare(Key(index, Rows[ids[at]]), key) == 0;
        }

        /// <summary>A number that names no index walks the records in the order they were added.</summary>
        internal object[] Key(int index, object[] values)
        {
            if (index < 0 || index >= Indexes.Count)
                return new object[0];
            var segments = Indexes[index].Segments;
            var key = new object[segments.Count];
            for (int i = 0; i < key.Length; i++)
                key[i] = values[segments[i]];
            return key;
        }

        internal static int Compare(object[] a, object[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                int c;
                if (a[i] is int x && b[i] is int y)
                    c = x.CompareTo(y);
                else
                    c = string.CompareOrdinal(Convert.ToString(a[i]), Convert.ToString(b[i]));
                if (c != 0)
                    return c;
            }
            return 0;
        }

        internal List<long> Order(int index)
        {
            if (!_orders.TryGetValue(index, out var ids))
            {
                ids = new List<long>(Rows.Keys);
                ids.Sort((x, y) =>
                {
                    var c = Compare(Key(index, Rows[x]), Key(index, Rows[y]));
                    return c != 0 ? c : x.CompareTo(y);
                });
                _orders[index] = ids;
            }
            return ids;
        }

        /// <summary>Position of the first record at or after (key, id) in the index order.</summary>
        internal int LowerBound(int index, object[] key, long id)
        {
            var ids = Order(index);
            int lo = 0, hi = ids.Count;
            while (lo < hi)
            {
                var mid = (lo + hi) / 2;
                var c = Compare(Key(index, Rows[ids[mid]]), key);
                if (c == 0)
                    c = ids[mid].CompareTo(id);
                if (c < 0)
                    lo = mid + 1;
                else
                    hi = mid;
            }
            return lo;
        }
    }
}
