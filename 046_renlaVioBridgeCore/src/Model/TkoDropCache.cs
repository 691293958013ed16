/*
 * Keeps one TkoDropInfo per column name in a dictionary. Both Add overloads replace any entry
 * already stored under that name. Remove and Get tolerate a missing name, and Get returns null for
 * one.
 */
using System.Collections.Generic;
using System.Linq;

namespace renlaVio.Bridge.Core.Model
{
    public class TkoDropCache
    {
        private readonly Dictionary<string,TkoDropInfo> _tkoDropCache = new Dictionary<string,TkoDropInfo>();
        public void Clear()
        {
            _tkoDropCache.Clear();
        }
        /// <summary>
        /// Builds a fresh TkoDropInfo from the values given; itemTableName defaults to an empty
        /// string when omitted.
        /// </summary>
        public void Add(string columnName, TakeoffVariableDto takeoffVariable, bool appendVariableValue, string toVariableName, string itemTableName = "", bool loadedFromAssignmentHistory = false)
        {
            // Removing first makes Add act as an upsert, since Dictionary.Add throws on a
            // duplicate key; a null columnName still throws.
            if (_tkoDropCache.ContainsKey(columnName))
            {
                _tkoDropCache.Remove(columnName);
            }

            _tkoDropCache.Add(columnName, new TkoDropInfo
            {
                TakeoffVariable = takeoffVariable,
                AppendVariableValue = appendVariableValue,
                ItemTableName = itemTableName,
                ToVariableName = toVariableName
            });
        }
        public void Add(string columnName, TkoDropInfo tkoDropInfo)
        {
            if (_tkoDropCache.ContainsKey(columnName))
            {
                _tkoDropCache.Remove(columnName);
            }
            _tkoDropCache.Add(columnName, tkoDropInfo);
        }
        public bool Any()
        {
            return _tkoDropCache.Any();
        }
        /// <summary>
        /// Returns the dictionary itself as a sequence, not a copy. Adding or removing entries
        /// while a caller enumerates it throws InvalidOperationException.
        /// </summary>
        public IEnumerable<KeyValuePair<string, TkoDropInfo>> FetchAll()
        {
            return _tkoDropCache.AsEnumerable();
        }
        public bool Exists(string columnName)
        {
            return _tkoDropCache.ContainsKey(columnName);
        }
        public void Remove(string columnName)
        {
            if (_tkoDropCache.ContainsKey(columnName))
            {
                _tkoDropCache.Remove(columnName);
            }
        }
        public TkoDropInfo Get(string columnName)
        {
            if (_tkoDropCache.ContainsKey(columnName))
            {
                return _tkoDropCache[columnName];
            }

            return null;
        }
    }
}
