/*
 * Stores one description per model item, a code plus custom text, in the object_description table
 * of the active document database, with every SQL call delegated to BaseDbContext. The constructor
 * hooks the database Loaded event, and the table is created then if absent, so reads and writes
 * rely on that load having fired. Rows are keyed by model_guid: saving first checks whether a row
 * exists and then inserts or updates, while the delete methods do nothing when the table is
 * missing.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Data;
using renlaVio.CYTEREL.Addin.Models.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renlaVio.CYTEREL.Addin.Database
{
    public class DescriptionDbContext
    {
        private readonly BaseDbContext m_BaseContext;
        private readonly string dbTableName;
        private readonly string modelItemIdColumnName;
        private readonly string descriptionCodeColumnName;
        private readonly string customDescriptionColumnName;
        private readonly List<string> columnNames;

        /// <summary>
        /// Resolved from the active document on every access, so later calls follow a document
        /// switch.
        /// </summary>
        private Autodesk.Navisworks.Api.DocumentParts.DocumentDatabase Database => Application.ActiveDocument.Database;

        public DescriptionDbContext(BaseDbContext baseContext)
        {
            m_BaseContext = baseContext;
            dbTableName = "object_description";
            modelItemIdColumnName = "model_guid";
            descriptionCodeColumnName = "description_code";
            customDescriptionColumnName = "custom_description";
            columnNames = new List<string>
            {
                modelItemIdColumnName,
                descriptionCodeColumnName,
                customDescriptionColumnName
            };
            // Subscribes only on the database of the document active at construction, and the
            // handler is never detached here.
            Database.Loaded += Database_Loaded;
        }

        private void Database_Loaded(object sender, EventArgs e)
        {
            // IF NOT EXISTS lets the handler run on each load without failing, and the three
            // columns must stay in step with columnNames.
            string createDescripTableSql = @"CREATE TABLE IF NOT EXISTS 
                        object_description
                        (
                            model_guid guid,
                            description_code nvarchar(70),
                            custom_description nvarchar(200)
                        )";

            m_BaseContext.CreateTable(Database, dbTableName, createDescripTableSql);
        }

        /// <summary>
        /// An empty Guid throws ArgumentException. The update branch rewrites all three columns,
        /// including model_guid with its unchanged value, and both branches raise the BaseDbContext
        /// events.
        /// </summary>
        public void SaveUpdateEntity(DescriptionEntity entity)
        {
            if (entity.ModelItemId == default(Guid)) throw new ArgumentException();

            // Built from columnNames so every write names the same three columns in the same
            // order.
            var columns = columnNames.ToDictionary(x => x, x => (object)null);

            columns[modelItemIdColumnName] = entity.ModelItemId;
            columns[descriptionCodeColumnName] = entity.DescriptionCode;
            columns[customDescriptionColumnName] = entity.CustomDescription;

            if (!m_BaseContext.RecordExists(Database, dbTableName, modelItemIdColumnName, entity.ModelItemId))
            {
                m_BaseContext.InsertEntity(Database, dbTableName, columns);
            }
            else
            {
                m_BaseContext.UpdateEntity(Database, dbTableName, columns, modelItemIdColumnName, entity.ModelItemId);
            }
        }

        /// <summary>
        /// Throws when no row exists; otherwise SaveUpdateEntity checks existence again and takes
        /// its update branch.
        /// </summary>
        public void UpdateEntity(DescriptionEntity entity)
        {
            if (!m_BaseContext.RecordExists(Database, dbTableName, modelItemIdColumnName, entity.ModelItemId))
                throw new ArgumentException();

            SaveUpdateEntity(entity);
        }

        /// <summary>
        /// Returns null when no row matches; null cells map to an empty Guid or a null string.
        /// </summary>
        public DescriptionEntity GetEntityById(Guid guid)
        {
            var columns = columnNames.ToDictionary(x => x, y => (object)null);
            if (m_BaseContext.SelectEntity(Database, dbTableName, modelItemIdColumnName, guid, DbType.Guid, columns))
            {
                return new DescriptionEntity(
                    m_BaseContext.ConvertFromObjectType<Guid>(columns[modelItemIdColumnName]),
                    m_BaseContext.ConvertFromObjectType<string>(columns[descriptionCodeColumnName]),
                    m_BaseContext.ConvertFromObjectType<string>(columns[customDescriptionColumnName]));
            }
            return null;
        }

        /// <summary>
        /// Lazy: the whole table is read only when enumeration starts.
        /// </summary>
        public IEnumerable<DescriptionEntity> LoadEntities()
        {
            foreach (var row in m_BaseContext.ReadRows(Database, dbTableName, columnNames))
            {
                yield return new DescriptionEntity(
                   m_BaseContext.ConvertFromDbType<Guid>(row, modelItemIdColumnName),
                   m_BaseContext.ConvertFromDbType<string>(row, descriptionCodeColumnName),
                   m_BaseContext.ConvertFromDbType<string>(row, customDescriptionColumnName)
                   );
            }
        }

        public bool TableExists()
        {
            return m_BaseContext.TableExists(Database, dbTableName);
        }

        /// <summary>
        /// No-op when the table has not been created.
        /// </summary>
        public void DeleteAllData()
        {
            if (TableExists())
            {
                m_BaseContext.DeleteAllData(Database, dbTableName);
            }
        }

        /// <summary>
        /// Removes every row with that model_guid, or does nothing if the table is missing.
        /// </summary>
        public void DeleteEntity(Guid guid)
        {
            if (TableExists())
            {
                m_BaseContext.DeleteRow(Database, dbTableName, modelItemIdColumnName, guid, DbType.Guid);
            }
        }
    }
}
