/*
 * Reads and writes tables in a Navisworks document database through SQL strings. Table and column
 * names are formatted straight into the text, while key and data values go in as Navisworks
 * parameters. Reads run through NavisworksCommand readers and pass each cell through the
 * ConvertFromDbType overloads, which turn DBNull or a failed cast into default(T). Writes run
 * inside a NavisworksTransaction that commits after the statement succeeds. Some methods take an
 * explicit DocumentDatabase, while others reach the takeoff database through the static Takeoff
 * property, so they follow whichever document is active when they run.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Data;
using Autodesk.Navisworks.Api.DocumentParts;
using Autodesk.Navisworks.Api.Takeoff;
using renlaVio.CYTEREL.Addin.Models.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace renlaVio.CYTEREL.Addin.Database
{
    /// <summary>
    /// Holds no table state of its own beyond the two events, so one instance can serve several
    /// context classes that pass in their own table and column names.
    /// </summary>
    public class BaseDbContext
    {
        private const string WBSQuery = @"WITH RECURSIVE c(ID, Parent, WBS, Depth)
            AS
            ( 
                SELECT g.ID, g.Parent, (g.WBS || '.' || i.WBS || '.' || o.WBS) as WBS, 1 AS Depth 
                FROM TK_Object o
                    JOIN TK_Item i ON i.ID = o.Parent
                    JOIN TK_ItemGroup g ON g.ID = i.Parent
                WHERE o.ID = @startID

                UNION ALL

                SELECT t.ID, t.Parent, t.WBS, c.Depth + 1 AS 'Depth'
                FROM TK_ItemGroup t  
                INNER JOIN c ON t.Id = c.Parent
            )
            SELECT * FROM c";

        /// <summary>
        /// Raised by InsertEntity with the column dictionary before the transaction opens, so any
        /// changes a handler makes to the values are written.
        /// </summary>
        public event Action<object> RecordInsertion;
        /// <summary>
        /// Raised by UpdateEntity before the update runs; a handler receives the same dictionary
        /// that is turned into the SET clause.
        /// </summary>
        public event Action<object> RecordUpdating;
        /// <summary>
        /// Looked up from Application.ActiveDocument on every access and never cached.
        /// </summary>
        public static DocumentTakeoff Takeoff => Application.ActiveDocument.GetTakeoff();

        /// <summary>
        /// The cast is an unboxing, so T must match the stored type exactly: a cell holding a long
        /// read as int throws, is caught, and gives 0. A missing column also ends in default(T).
        /// </summary>
        public T ConvertFromDbType<T>(DataRow dataRow, string columnName)
        {
            try
            {
                return dataRow[columnName] is DBNull ? default(T) : (T)dataRow[columnName];
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Reader-based variant used by the query helpers. Any exception from the indexer or the
        /// cast is swallowed the same way and returns default(T).
        /// </summary>
        public T ConvertFromDbType<T>(NavisWorksDataReader obj, string name)
        {
            try
            {
                return obj[name] == Convert.DBNull ? default(T) : (T)obj[name];
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Converts values that SelectEntity has already stored as object, where DBNull has become
        /// null, so null maps to default(T).
        /// </summary>
        public T ConvertFromObjectType<T>(object obj)
        {
            try
            {
                return obj == null ? default(T) : (T)obj;
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// The columns dictionary is both input and output: its keys name the columns to select,
        /// and on a match each value is replaced from the first returned row. An empty dictionary
        /// or no match returns false and leaves the values untouched.
        /// </summary>
        public bool SelectEntity(DocumentDatabase database, string dbTableName, string keyColumn, object keyValue, DbType dbType, Dictionary<string, object> columns)
        {
            bool found = false;
            if (columns.Any())
            {
                StringBuilder sqlStr = BuildSelect(dbTableName, columns);
                // Only the key value is parameterized; keyColumn is spliced into the SQL text.
                sqlStr.Append(string.Format(" WHERE {0} = @parameter", keyColumn));
                using (NavisworksCommand cmd = new NavisworksCommand(sqlStr.ToString(), database.Value))
                {
                    NavisworksParameter keyParam = cmd.CreateParameter();
                    keyParam.ParameterName = "@parameter";
                    keyParam.Value = keyValue;
                    keyParam.DbType = dbType;
                    cmd.Parameters.Add(keyParam);
                    NavisWorksDataReader reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        // Keys are copied to a list first, because assigning to the dictionary
                        // while enumerating its live Keys collection would throw.
                        foreach (var key in columns.Keys.ToList())
                        {
                            columns[key] = ConvertFromDbType<object>(reader, key);
                        }
                        found = true;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Single() throws when the Id matches no row or several rows. The query always targets the
        /// takeoff database, whatever table name is passed.
        /// </summary>
        public string SelectRecordName(string dbTableName, long itemId)
        {
            string sqlStr = string.Format(" SELECT Name FROM {0} WHERE Id = @itemId ", dbTableName);
            return ReadColumnValues<string>("Name", sqlStr, "@itemId", itemId, DbType.Int64).Single();
        }

        public string SelectParentEntityWBS(string dbTableName, long itemId)
        {
            // Uses the column name of the takeoff Objects WBS column, even when the table passed
            // in is a different one.
            string columnName = Takeoff.Objects.WBS.Name;
            string sqlStr = string.Format(" SELECT {0} FROM {1} WHERE Id = @itemId ", columnName, dbTableName);
            return ReadColumnValues<string>(columnName, sqlStr, "@itemId", itemId, DbType.Int64).Single();
        }

        public long SelectParentEntityId(string dbTableName, long itemId)
        {
            string columnName = Takeoff.Objects.Parent.Name;
            // Id 0 is treated as having no parent and returns 0 without a query. The Takeoff
            // lookup above still runs first, so an active document is needed even in that case.
            if (itemId == 0)
                return 0;
            string sqlStr = string.Format(" SELECT {0} FROM {1} WHERE Id = @itemId ", columnName, dbTableName);
            return ReadColumnValues<long>(columnName, sqlStr, "@itemId", itemId, DbType.Int64).Single();
        }

        public List<string> GetRecursiveWBS(long itemId)
        {
            List<string> wbsList = new List<string>();
            using (NavisworksCommand command = new NavisworksCommand(WBSQuery,
                Takeoff.Database.Value))
            {
                NavisworksParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@startID";
                parameter.Value = itemId;
                parameter.DbType = DbType.Int64;
                command.Parameters.Add(parameter);
                using (NavisWorksDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Null WBS cells come back as null entries rather than being skipped.
                        wbsList.Add(ConvertFromDbType<string>(reader, "WBS"));
                    }
                }
            }
            return wbsList;
        }

        public IEnumerable<long> SelectChildrenIds(string dbTableName, long parentId)
        {
            string sqlStr = string.Format(" SELECT ID FROM {0} WHERE Parent = @parentId", dbTableName);
            // The result is lazy: the query runs only when the sequence is enumerated, and runs
            // again on each enumeration.
            return ReadColumnValues<long>("ID", sqlStr, "@parentId", parentId, DbType.Int64);
        }

        public IEnumerable<long> SelectObjectIds(Guid modelItemId)
        {
            string sqlStr = string.Format(" SELECT ID FROM {0} WHERE ModelItemId = @modelItemId ", Takeoff.Objects.DbTableName);
            // One model item can map to several takeoff objects, hence a sequence.
            return ReadColumnValues<long>("ID", sqlStr, "@modelItemId", modelItemId, DbType.Guid);
        }
        /// <summary>
        /// Yields every row whose model item id occurs more than once in the table. With ids A, A,
        /// B, both A rows are returned and B is left out. The method is an iterator, so the command
        /// stays open until enumeration finishes or the enumerator is disposed.
        /// </summary>
        public IEnumerable<PlaneDuplicate> SelectIdsPairs(DocumentDatabase database, string dbTableName)
        {
            string rowIdName = Takeoff.Objects.RowId.Name;
            string modelItemIdName = Takeoff.Objects.ModelItemId.Name;
            string objectColumnName = "Object_OriginalValue";

            string sqlStr = $"select {rowIdName}, {modelItemIdName}, {objectColumnName} from {dbTableName} where {modelItemIdName} in (select {modelItemIdName} from {dbTableName} group by {modelItemIdName} having count(*) > 1)";


            using (NavisworksCommand cmd = new NavisworksCommand(sqlStr, (NavisworksConnection)database))
            {
                using (NavisWorksDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return new PlaneDuplicate {
                            RowId = ConvertFromDbType<long>(reader, rowIdName),
                            ModelItemId = ConvertFromDbType<Guid>(reader, modelItemIdName),
                            ObjectName = ConvertFromDbType<string>(reader, objectColumnName)
                        };
                    }
                }
            }
        }

        /// <summary>
        /// The script runs in a transaction that reports DatabaseChangedAction.Reset rather than
        /// Edited. Undo tracking is switched on only after commit, once the table exists.
        /// </summary>
        public void CreateTable(DocumentDatabase database, string dbTableName, string createScript)
        {
            using (NavisworksTransaction trans = database.BeginTransaction(DatabaseChangedAction.Reset))
            {
                DbCommand createTableCommand = trans.Connection.CreateCommand();
                createTableCommand.CommandText = createScript;
                createTableCommand.ExecuteNonQuery();
                trans.Commit();
            }
            database.EnableTableUndoable(dbTableName);
        }

        /// <summary>
        /// COUNT ignores NULL keys. The parameter gets no DbType, so its type comes from the value.
        /// If the count cannot be read as long, the conversion gives 0 and the method returns
        /// false.
        /// </summary>
        public bool RecordExists(DocumentDatabase database, string dbTableName, string keyColumn, object keyValue)
        {
            string sqlStr = string.Format
            (@"SELECT 
                                COUNT({0}) as count
                            FROM 
                                {1}
                            WHERE 
                                {0} = @keyValue", keyColumn, dbTableName);
            using (NavisworksCommand cmd = new NavisworksCommand(sqlStr, database.Value))
            {
                NavisworksParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = "@keyValue";
                parameter.Value = keyValue;
                cmd.Parameters.Add(parameter);
                using (NavisWorksDataReader reader = cmd.ExecuteReader())
                {
                    return reader.Read() && ConvertFromDbType<long>(reader, "count") > 0;
                }
            }
        }

        public bool TableExists(DocumentDatabase database, string dbTableName)
        {
            // Matches the exact name in SQLite's schema table; the method returns whether any row
            // came back.
            using (NavisworksCommand cmd = new NavisworksCommand("SELECT * FROM sqlite_master WHERE type = 'table' AND name = @name", database.Value))
            {
                cmd.Parameters.AddWithValue("@name", dbTableName);
                using (NavisWorksDataReader reader = cmd.ExecuteReader())
                {
                    return reader.Read(); //if cursor has rows, it returns true
                }
            }
        }

        public void InsertEntity(DocumentDatabase database, string dbTableName, Dictionary<string, object> columns, bool triggerEvent = true)
        {
            if (triggerEvent && RecordInsertion != null)
            {
                RecordInsertion(columns);
            }

            using (NavisworksTransaction trans = database.BeginTransaction(DatabaseChangedAction.Edited))
            {
                NavisworksCommand cmd = trans.Connection.CreateCommand();
                foreach (string name in columns.Keys)
                {
                    NavisworksParameter parameter = cmd.CreateParameter();
                    parameter.ParameterName = $"@{name}";
                    parameter.Value = columns[name];
                    cmd.Parameters.Add(parameter);
                }

                string columnNames = string.Join(", ", columns.Keys);
                string values = string.Join(", ", columns.Keys.Select(x => $"@{x}"));

                string sqlStr = string.Format("INSERT INTO {0}({1}) VALUES({2});", dbTableName, columnNames, values);
                cmd.CommandText = sqlStr;
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
        }

        public void UpdateEntity(DocumentDatabase database, string dbTableName, Dictionary<string, object> columns, string keyColumn, object keyValue, bool triggerEvent = true)
        {
            if (triggerEvent && RecordUpdating != null)
            {
                RecordUpdating(columns);
            }
            using (NavisworksTransaction trans = database.BeginTransaction(DatabaseChangedAction.Edited))
            {
                NavisworksCommand cmd = trans.Connection.CreateCommand();
                foreach (string name in columns.Keys)
                {
                    NavisworksParameter parameter = cmd.CreateParameter();
                    parameter.ParameterName = $"@{name}";
                    parameter.Value = columns[name];
                    cmd.Parameters.Add(parameter);
                }
                NavisworksParameter keyParameter = cmd.CreateParameter();
                keyParameter.ParameterName = "@keyValue";
                keyParameter.Value = keyValue;
                cmd.Parameters.Add(keyParameter);

                string columnNameValuePairs = string.Join(", ", columns.Select(x => $"{x.Key} = @{x.Key}"));

                string sqlStr = string.Format("UPDATE {0} SET {1} WHERE {2} = @keyValue", dbTableName, columnNameValuePairs, keyColumn);
                cmd.CommandText = sqlStr;
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
        }

        /// <summary>
        /// Always targets the takeoff database. The key is bound as a Guid, while the new value's
        /// type is inferred from the object passed. Because parameters are named, adding them after
        /// the SQL is built does not matter.
        /// </summary>
        public void UpdateColumn(Guid keyValue, string keyColumn, string tableName, string column, object updatedValue)
        {
            using (NavisworksTransaction trans = Takeoff.Database.BeginTransaction(DatabaseChangedAction.Edited))
            {
                NavisworksCommand cmd = trans.Connection.CreateCommand();
                NavisworksParameter updatedValueParam = cmd.CreateParameter();
                updatedValueParam.ParameterName = "@updatedValue";
                updatedValueParam.Value = updatedValue;

                NavisworksParameter modelGuidParam = cmd.CreateParameter();
                modelGuidParam.DbType = DbType.Guid;
                modelGuidParam.ParameterName = "@keyValue";
                modelGuidParam.Value = keyValue;

                string sqlStr = string.Format("UPDATE {0} SET {1} = @updatedValue WHERE {2} = @keyValue", tableName, column, keyColumn);

                cmd.Parameters.Add(updatedValueParam);
                cmd.Parameters.Add(modelGuidParam);
                cmd.CommandText = sqlStr;
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
        }

        /// <summary>
        /// Nothing runs until enumeration begins. At that point the adapter fills the whole table
        /// in one go, and AcceptChanges marks each row Unchanged before it is yielded.
        /// </summary>
        public IEnumerable<DataRow> ReadRows(DocumentDatabase database, string dbTableName, IList<string> columnNames)
        {
            string sqlStr = string.Format("SELECT {0} FROM {1} ", string.Join(", ", columnNames), dbTableName);

            NavisworksDataAdapter dataAdpt = new NavisworksDataAdapter(sqlStr, database.Value);
            DataTable dataTable = new DataTable();
            dataAdpt.Fill(dataTable);
            foreach (DataRow row in dataTable.Rows)
            {
                row.AcceptChanges();
                yield return row;
            }
        }

        /// <summary>
        /// Removes every row but keeps the table.
        /// </summary>
        public void DeleteAllData(DocumentDatabase database, string dbTableName)
        {
            using (NavisworksTransaction trans = database.BeginTransaction(DatabaseChangedAction.Edited))
            {
                DbCommand deleteCommand = trans.Connection.CreateCommand();
                deleteCommand.CommandText = string.Format("DELETE FROM {0}", dbTableName);
                deleteCommand.ExecuteNonQuery();
                trans.Commit();
            }
        }

        /// <summary>
        /// Deletes every row whose key matches, with the key bound using the given DbType.
        /// </summary>
        public void DeleteRow(DocumentDatabase database, string dbTableName, string keyColumn, object keyValue, DbType dbType)
        {
            using (NavisworksTransaction trans = database.BeginTransaction(DatabaseChangedAction.Edited))
            {
                NavisworksCommand cmd = trans.Connection.CreateCommand();
                NavisworksParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = "@keyValue";
                parameter.DbType = dbType;
                parameter.Value = keyValue;
                cmd.Parameters.Add(parameter);
                cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1} = @keyValue", dbTableName, keyColumn);
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
        }

        /// <summary>
        /// For keys a, b and table T this returns " SELECT a,b FROM T", with no WHERE clause;
        /// callers append one.
        /// </summary>
        private StringBuilder BuildSelect(string dbTableName, Dictionary<string, object> columns)
        {
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.Append(" SELECT ");
            sqlStr.Append(string.Join(",", columns.Keys));
            sqlStr.Append(" FROM ");
            sqlStr.Append(dbTableName);
            return sqlStr;
        }

        /// <summary>
        /// Runs as an iterator against the takeoff database. The command and reader open on the
        /// first MoveNext and are disposed when enumeration ends or the enumerator is disposed.
        /// Single(), for example, reads at most two rows and then disposes them.
        /// </summary>
        private IEnumerable<T> ReadColumnValues<T>(string columnName, string sqlStr, string paramName, object paramValue, DbType dbType)
        {
            using (NavisworksCommand cmd = new NavisworksCommand(sqlStr, Takeoff.Database.Value))
            {
                NavisworksParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = paramName;
                parameter.Value = paramValue;
                parameter.DbType = dbType;
                cmd.Parameters.Add(parameter);
                using (NavisWorksDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return ConvertFromDbType<T>(reader, columnName);
                    }
                }
            }
        }

    }
}
