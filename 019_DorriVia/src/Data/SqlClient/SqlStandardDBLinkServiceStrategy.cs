/*
 * Reads and writes the estimate's rows in the [dbo].[DataSource] table as StandardDBLinkEntity
 * objects. Each query is filtered by the estimate id parameter from the helper, and every row is
 * turned into an entity by the shared ReadEntity overloads. Reads use inline SQL, while writes and
 * deletes call stored procedures. The nested writer policy does the transactional insert, update
 * and delete work for changed entities.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents the data-access strategies for DataSource entities.
    /// </summary>
    internal sealed class SqlStandardDBLinkServiceStrategy : SqlServiceStrategy, IStandardDBLinkServiceStrategy
    {
        /// <summary>
        /// Passes the factory, connection, read options and read cache to the base strategy, which
        /// supplies the Helper used by every query here.
        /// </summary>
        internal SqlStandardDBLinkServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        public StandardDBLinkEntityCollection ReadStandardDBLinks()
        {
            // Returns the number of DataSource rows for the estimate, followed by the rows themselves
			string sqlCheckForDataSourceRowsExist = "SELECT COUNT(*) FROM [dbo].[DataSource] WHERE [EstimateId] = @EstimateId;";

            // Selects the same four columns as the other reads, so ReadEntity can map every result
            // in the same way.
            var sqlRetrieveDataSources =
                @"
SELECT
    [DataSourceId],
    [GlobalDataSourceId],
    [IsActive],
    [DBName]
FROM
    [dbo].[DataSource]
WHERE
    [EstimateId] = @EstimateId ";

            // The COUNT statement ends with a semicolon, so joining the two strings gives one
            // batch whose first result set is the row count and whose second is the rows.
            sqlRetrieveDataSources = sqlCheckForDataSourceRowsExist + sqlRetrieveDataSources;

            DbParameter[] parameters = { Helper.CreateEstimateIdParameter() };
            var entities = new StandardDBLinkEntityCollection();
            // The helper hands the count to the capacity callback before reading rows, so the
            // collection is sized once; for example, a count of 3 sets Capacity to 3 before three
            // entities are added.
            Helper.ReadMultipleFromCommandTextWithCount<StandardDBLinkEntityCollection, StandardDBLinkEntity>(
                sqlRetrieveDataSources, parameters, entities, capacity => { entities.Capacity = capacity; }, ReadEntity);
            return entities;
        }

        /// <summary>
        /// Reads the standard database.
        /// </summary>
        /// <param name="standardDBId">The standard database identifier.</param>
        /// <returns></returns>
        public StandardDBLinkEntity ReadStandardDBLink(Guid standardDBId)
        {
            // An empty GUID returns null without sending any query to the database.
            if (standardDBId == Guid.Empty)
            {
                return null;
            }

            DbParameter[] parameters = { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("GlobalDataSourceId", standardDBId) };

            return Helper.ReadSingleFromCommandText(@"
SELECT
    [DataSourceId],
    [GlobalDataSourceId],
    [IsActive],
    [DBName]
FROM
    [dbo].[DataSource]
WHERE
    [EstimateId] = @EstimateId
    AND [GlobalDataSourceId] = @GlobalDataSourceId ", parameters, ReadEntity);
        }

        public StandardDBLinkEntity ReadStandardDBLinkById(int standardDBLinkId)
        {
            // Zero or negative ids, such as 0 or -5, return null without a query.
            if (standardDBLinkId < 1)
            {
                return null;
            }

            DbParameter[] parameters =
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("DataSourceId", standardDBLinkId)
            };

            return Helper.ReadSingleFromCommandText(@"
SELECT
    [DataSourceId],
    [GlobalDataSourceId],
    [IsActive],
    [DBName]
FROM
    [dbo].[DataSource]
WHERE
    [EstimateId] = @EstimateId
    AND [DataSourceId] = @DataSourceId ", parameters, ReadEntity);
        }

        /// <summary>
        /// Reads the count for DataSourceEntity.
        /// </summary>
        /// <returns>The count for the standard DBLink for an estimate</returns>
        public int ReadStandardDBLinkCount()
        {
            return Helper.ReadEntityCount("DataSource");
        }

        /// <summary>
        /// Writes the active Standard DBLink.
        /// </summary>
        /// <param name="entity">The Standard DBLink to be made live/active.</param>
        public void WriteActiveStandardDBLink(StandardDBLinkEntity entity)
        {
            // A null entity is not rejected: the procedure still runs, with Guid.Empty and an
            // empty name.
            var standardDbId = entity?.StandardDBId ?? Guid.Empty;
            var dbName = entity?.DBName ?? string.Empty;
            // The DataSourceId output parameter receives the row id that the stored procedure
            // reports back.
            var dataSourceIdParameter = Helper.CreateIntOutParameter("DataSourceId");
            DbParameter[] parameters =
            {
                dataSourceIdParameter,
                Helper.CreateParameter("DBName", dbName, 128),
                Helper.CreateParameter("GlobalDataSourceId", standardDbId),
                Helper.CreateEstimateIdParameter()
            };
            
            Helper.ExecuteNonReaderStoredProcedure("[dbo].[est_DataSource_InsertUpdateActive]", parameters);

            // The output value is read only after the procedure has run, and is copied to the
            // entity only when one was given.
            if (entity != null) { entity.Id = (int)dataSourceIdParameter.Value; }
        }

        public StandardDBLinkEntity ReadActivateStandardDBLink()
        {
            DbParameter[] parameters = { Helper.CreateEstimateIdParameter() };

            // Only the row with IsActive = 1 for this estimate is read; if no row matches, the
            // result comes from the helper's single-row read.
            return Helper.ReadSingleFromCommandText(@"
SELECT
    [DataSourceId],
    [GlobalDataSourceId],
    [IsActive],
    [DBName]
FROM
    [dbo].[DataSource]
WHERE
    [EstimateId] = @EstimateId  AND [IsActive] = 1", parameters, ReadEntity);
        }

        /// <summary>
        /// Supplies the stored procedures and callbacks that the base writer policy needs to save
        /// StandardDBLinkEntity changes inside a caller's transaction.
        /// </summary>
        internal sealed class StandardDBLinkEntityWriterPolicy : SqlEntityWriterPolicy<StandardDBLinkEntity>
        {
            /// <summary>
            /// Deletes the specified entities.
            /// </summary>
            /// <param name="helper">The SQL Server helper.</param>
            /// <param name="transaction">The transaction in which to perform the operations.</param>
            /// <param name="entitiesInfo">The entity write information.</param>
            public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Deletes in batches through the bulk procedure, using each entity's Id as the
                // key.
                DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_DataSource_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates the entity.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">The SQL Server helper.</param>
            /// <param name="transaction">The transaction in which to perform the operations.</param>
            /// <param name="entity">The entity.</param>
            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, StandardDBLinkEntity entity)
            {
                // The callback writes the id produced by the insert back into entity.Id, so later
                // writes in the same context can refer to the stored row.
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "DataSource", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters, null);
            }
            
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBLinkEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                // An Id of 0 or less means the row was never stored, so nothing is deleted for it.
                if (entity.Id > 0)
                {
                    DbParameter[] parameters =
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("DataSourceId", entity.Id)
                    };
                    // Runs the delete in the given transaction, so it is committed or rolled back
                    // together with the other writes.
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_DataSource_Delete]", parameters);
                }
            }
        }

        /// <summary>
        /// Builds the entity from the current record and marks it Unchanged, since its values match
        /// the stored row; it also attaches the connection and read options.
        /// </summary>
        internal static StandardDBLinkEntity ReadEntity(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            DorriVia.Data.EntityValues.DataSourceValues values = DorriVia.Data.EntityValues.DataSourceValues.EstimateDBRead(reader);
            return new StandardDBLinkEntity(values, EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }
        /// <summary>
        /// Matches the one-argument delegate that the helper read methods take, supplying this
        /// strategy's connection, cast to EstimateConnectionInfo, and its read options.
        /// </summary>
        private StandardDBLinkEntity ReadEntity(IDataRecord reader)
        {
            return ReadEntity((EstimateConnectionInfo)ConnectionInfo, ReadOptions, reader);
        }
    }
}
