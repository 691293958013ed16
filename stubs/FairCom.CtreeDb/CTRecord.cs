// Stand-in for the FairCom c-tree API's CTRecord (FairCom.CtreeDb): record buffer, index navigation, write/delete and record locks on the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

namespace FairCom.CtreeDb
{
    /// <summary>
    /// A record buffer on one table. After a First, Next or successful Find the buffer holds that
    /// record and Write rewrites it; after Clear (or a failed search) Write adds a new record.
    /// </summary>
    public class CTRecord : IDisposable
    {
        private readonly CTTable _table;
        private readonly HashSet<long> _locked = new HashSet<long>();
        private object[] _values;
        private int _index;
        private long _current = -1;
        private object[] _positionKey;
        private long _position = -1;

        public CTRecord(CTTable table)
        {
            _table = table;
        }

        private object[] Values
        {
            get
            {
                if (_values == null || _values.Length != _table.Fields.Count)
                    Clear();
                return _values;
            }
        }

        public void Clear()
        {
            var fields = _table.Fields;
            _values = new object[fields.Count];
            for (int i = 0; i < _values.Length; i++)
                _values[i] = Coerce(fields[i], null);
            _current = -1;
            _position = -1;
        }

        public void SetDefaultIndex(int index)
        {
            _index = index;
        }

        /// <summary>
        /// The declared field length is not applied here, so strings and blobs are stored whole at
        /// any size; c-tree's fixed-length fields hold only their declared size.
        /// </summary>
        public void SetFieldAsString(int field, string value) => Values[field] = Coerce(_table.GetField(field), value);

        public void SetFieldValue(int field, string value) => SetFieldAsString(field, value);

        public void SetFieldValue(int field, int value) => Values[field] = Coerce(_table.GetField(field), value);

        public void SetFieldValue(int field, uint value) => Values[field] = Coerce(_table.GetField(field), value);

        public void SetFieldValue(int field, CTBlob value) => Values[field] = Coerce(_table.GetField(field), value.Data.Clone());

        public string GetFieldAsString(int field)
        {
            var value = Values[_table.GetField(field).Number];
            return value is byte[] bytes ? Encoding.UTF8.GetString(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void GetFieldValue(int field, out int value)
        {
            int.TryParse(GetFieldAsString(field), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public void GetFieldValue(int field, out uint value)
        {
            GetFieldValue(field, out int number);
            value = (uint)number;
        }

        public void GetFieldValue(int field, CTBlob blob)
        {
            var value = Values[_table.GetField(field).Number];
            blob.Data = value is byte[] bytes ? (byte[])bytes.Clone() : Encoding.UTF8.GetBytes(GetFieldAsString(field));
        }

        public bool First()
        {
            var data = _table.Data;
            lock (_table.Store)
                return MoveTo(data, 0);
        }

        public bool Next()
        {
            var data = _table.Data;
            lock (_table.Store)
            {
                if (_position < 0)
                    throw new CTException(CTException.ICUR_ERR, "No current record");
                return MoveTo(data, data.LowerBound(_index, _positionKey, _position + 1));
            }
        }

        /// <summary>Searches the current index with the key fields set in the buffer.</summary>
        public bool Find(FIND_MODE mode)
        {
            var data = _table.Data;
            lock (_table.Store)
            {
                var key = data.Key(_index, Values);
                var at = data.LowerBound(_index, key, long.MinValue);
                if (mode == FIND_MODE.EQ && !data.KeyAt(_index, at, key))
                {
                    _current = -1;
                    return false;
                }
                return MoveTo(data, at);
            }
        }

        public void Write()
        {
            var data = _table.Data;
            lock (_table.Store)
            {
                var values = (object[])Values.Clone();
                var id = _current >= 0 && data.Rows.ContainsKey(_current) ? _current : data.NextId;
                for (int i = 0; i < data.Indexes.Count; i++)
                {
                    if (data.Indexes[i].AllowDuplicates)
                        continue;
                    var key = data.Key(i, values);
                    var order = data.Order(i);
                    for (var at = data.LowerBound(i, key, long.MinValue); data.KeyAt(i, at, key); at++)
                    {
                        if (order[at] != id)
                            throw new CTException(CTException.KDUP_ERR, "Key value already exists in index " + data.Indexes[i].Name);
                    }
                }
                _table.Store.Put(data, id, values);
                _current = _position = id;
                _positionKey = data.Key(_index, values);
            }
        }

        /// <summary>Deletes the current record; Next still goes on from where it stood.</summary>
        public void Delete()
        {
            var data = _table.Data;
            lock (_table.Store)
            {
                if (_current < 0 || !data.Rows.ContainsKey(_current))
                    throw new CTException(CTException.ICUR_ERR, "No current record");
                _table.Store.Remove(data, _current);
                Release(data, _current);
                _current = -1;
            }
        }

        /// <summary>Locks the current record for this session; another session's conflicting lock fails with DLOK_ERR, or waits under WRITE_BLOCK_LOCK.</summary>
        public void Lock(LOCK_MODE mode = LOCK_MODE.WRITE_LOCK)
        {
            var data = _table.Data;
            var session = _table.Session;
            var exclusive = mode != LOCK_MODE.READ_LOCK;
            lock (_table.Store)
            {
                if (_current < 0)
                    throw new CTException(CTException.ICUR_ERR, "No current record");
                if (!data.Locks.TryGetValue(_current, out var holders))
                    data.Locks[_current] = holders = new Dictionary<CTSession, bool>();
                while (Conflicts(holders, session, exclusive))
                {
                    if (mode != LOCK_MODE.WRITE_BLOCK_LOCK)
                        throw new CTException(CTException.DLOK_ERR, "Could not obtain data record lock");
                    Monitor.Wait(_table.Store);
                }
                holders.TryGetValue(session, out var held);
                holders[session] = held || exclusive;
                _locked.Add(_current);
            }
        }

        public void Unlock()
        {
            if (_table.Store == null)
                return;
            lock (_table.Store)
            {
                foreach (var id in _locked)
                    Release(_table.Data, id);
                _locked.Clear();
            }
        }

        public void UnlockRecord() => Unlock();

        public void Dispose()
        {
            Unlock();
        }

        private bool MoveTo(TableData data, int at)
        {
            var order = data.Order(_index);
            if (at >= order.Count)
            {
                _current = -1;
                return false;
            }
            _current = _position = order[at];
            _values = (object[])data.Rows[_current].Clone();
            _positionKey = data.Key(_index, _values);
            return true;
        }

        private void Release(TableData data, long id)
        {
            if (data.Locks.TryGetValue(id, out var holders) && holders.Remove(_table.Session))
                Monitor.PulseAll(_table.Store);
        }

        private static bool Conflicts(Dictionary<CTSession, bool> holders, CTSession session, bool exclusive)
        {
            foreach (var holder in holders)
            {
                if (holder.Key != session && (exclusive || holder.Value))
                    return true;
            }
            return false;
        }

        private static object Coerce(CTField field, object value)
        {
            if (field.IsInteger)
                return value == null || value as string == string.Empty ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
            if (field.IsBlob)
                return value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty);
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }
}
