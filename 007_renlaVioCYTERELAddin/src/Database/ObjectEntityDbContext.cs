/*
 * Reads and updates rows of the takeoff Objects table in the active document through
 * BaseDbContext, taking table and column names from the Takeoff API rather than fixed strings.
 * GetObject maps one row, looked up by RowId, to an ObjectEntity. The Guid-keyed methods let a
 * caller read one column for every object alongside its model item id, then write values back by
 * model item id.
 */
using Autodesk.Navisworks.Api.Data;
using Autodesk.Navisworks.Api.DocumentParts;
using renlaVio.CYTEREL.Addin.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace renlaVio.CYTEREL.Addin.Database
{
    internal class ObjectEntityDbContext
    {
        private readonly BaseDbContext m_BaseContext;

        public ObjectEntityDbContext(BaseDbContext baseDbContext)
        {
            m_BaseContext = baseDbContext;
        }

        /// <summary>
        /// Returns null both when no row has this RowId and when the row's ModelItemId is empty.
        /// </summary>
        public ObjectEntity GetObject(long rowId)
        {
            var columns = new Dictionary<string, object>();
            var entity = new ObjectEntity();
            var tbl = BaseDbContext.Takeoff.Objects;
            columns.Add(tbl.RowId.Name, null);
            columns.Add(tbl.Parent.Name, null);
            columns.Add(tbl.Status.Name, null);
            columns.Add(tbl.WBS.Name, null);
            columns.Add(tbl.ModelItemId.Name, null);
            var table = BaseDbContext.Takeoff.Database;
            string dbTableName = tbl.DbTableName;
            string keyColumn = tbl.RowId.Name;
            if (m_BaseContext.SelectEntity(table, dbTableName, keyColumn, rowId, DbType.Int64, columns))
            {
                // SelectEntity has already turned DBNull into null, so a null here means the row
                // has no model item.
                if (columns[tbl.ModelItemId.Name] != null)
                {
                    entity.RowId = m_BaseContext.ConvertFromObjectType<long>(columns[tbl.RowId.Name]);
                    entity.Parent = m_BaseContext.ConvertFromObjectType<long>(columns[tbl.Parent.Name]);
                    entity.Status = m_BaseContext.ConvertFromObjectType<long>(columns[tbl.Status.Name]);
                    entity.WBS = m_BaseContext.ConvertFromObjectType<string>(columns[tbl.WBS.Name]);
                    entity.ModelItemId = m_BaseContext.ConvertFromObjectType<Guid>(columns[tbl.ModelItemId.Name]);
                    entity.Variables = tbl.SelectVariables(rowId);
                    return entity;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// True when any Objects row has this ModelItemId.
        /// </summary>
        public bool RecordExists(Guid guid)
        {
            return m_BaseContext.RecordExists(BaseDbContext.Takeoff.Database, BaseDbContext.Takeoff.Objects.DbTableName, BaseDbContext.Takeoff.Objects.ModelItemId.Name, guid);
        }
        /// <summary>
        /// Lazy, one tuple per Objects row. Cells that are not strings fail the cast and come back
        /// as null, and an empty ModelItemId gives an empty Guid.
        /// </summary>
        public IEnumerable<Tuple<Guid, string>> GetAllExistingColumnValues(string columnName)
        {
            DocumentDatabase table = BaseDbContext.Takeoff.Database;
            string dbTableName = BaseDbContext.Takeoff.Objects.DbTableName;
            string modelItemName = BaseDbContext.Takeoff.Objects.ModelItemId.Name;
            List<string> columnNames = new List<string> { modelItemName, columnName };
            foreach (DataRow row in m_BaseContext.ReadRows(table, dbTableName, columnNames))
            {
                yield return new Tuple<Guid, string>(m_BaseContext.ConvertFromDbType<Guid>(row, modelItemName), m_BaseContext.ConvertFromDbType<string>(row, columnName));
            }
        }

        /// <summary>
        /// Opens one transaction per record, and each update touches every Objects row sharing that
        /// model item id. The records sequence is enumerated once.
        /// </summary>
        public void UpdateColumnRows(IEnumerable<Tuple<Guid, string>> records, string columnName)
        {
            string tableName = BaseDbContext.Takeoff.Objects.DbTableName;
            string keyColumn = BaseDbContext.Takeoff.Objects.ModelItemId.Name;
            foreach (var item in records)
            {
                m_BaseContext.UpdateColumn(item.Item1, keyColumn, tableName, columnName, item.Item2);
            }
        }
    }
}
