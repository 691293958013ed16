/*
 * Reads city cost index records and their detail rows from SQL, and writes them back through two
 * nested writer policies. Every query and row reader branches on whether the connection is an
 * EstimateConnectionInfo: that variant filters by EstimateId and uses the EstimateDBRead layouts,
 * while the other uses StandardDBRead. Each read builds entities marked Unchanged that carry the
 * strategy's connection and read options. ReadRelatedEntities then fills Details when the read
 * options ask for them: with one query for a whole collection, or one stored procedure call for a
 * single entity. The writer policies pass procedure names, table-valued parameter builders and
 * batch settings to the base class routines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// The City Cost Index service strategy implementation using the SQL database.
    /// </summary>
    /// <seealso cref="DorriVia.Data.SqlClient.SqlServiceStrategy" />
    /// <seealso cref="DorriVia.Data.ICityCostIndexServiceStrategy" />
    internal sealed class SqlCityCostIndexServiceStrategy : SqlServiceStrategy, ICityCostIndexServiceStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCityCostIndexServiceStrategy"/> class.
        /// </summary>
        /// <param name="serviceStrategyFactory">The SQL service strategy factory.</param>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="readOptions">The read options.</param>
        /// <param name="readCache">The read cache.</param>
        internal SqlCityCostIndexServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        /// <summary>
        /// Reads all city cost indexes.
        /// </summary>
        /// <returns>Cities.</returns>
        public CityCostIndexEntityCollection ReadCityCostIndexes()
        {
            // The stored procedure gets the estimate id parameter as its only argument, and it
            // runs for both connection kinds.
            DbParameter[] parameters = { this.Helper.CreateEstimateIdParameter() };
            var results = new CityCostIndexEntityCollection();
            this.Helper.ReadMultipleFromStoredProcedure("[dbo].[est_CityCostIndex_Select]", parameters, results, reader => ReadCityCostIndexEntity(this.ConnectionInfo, this.ReadOptions, reader));
            // The sort runs in memory, by City, ignoring case under the current culture, so
            // "austin" comes before "Boston". It runs before ReadRelatedEntities, which fills
            // Details but does not reorder the list.
            results.ItemsList.Sort((x, y) => string.Compare(x.City, y.City, StringComparison.CurrentCultureIgnoreCase));
            // This fills Details for the whole list with a single detail query, and only when the
            // read options ask for details.
            this.ReadRelatedEntities(results);
            return results;
        }

        /// <summary>
        /// Reads a city.
        /// </summary>
        /// <param name="city">The city.</param>
        /// <returns>The city or <c>null</c> if the object doesn't exist.</returns>
        public CityCostIndexEntity ReadCityCostIndex(string city)
        {
            // A null or empty city returns null without touching the database.
            if (string.IsNullOrEmpty(city))
            {
                return null;
            }

            // Estimate connections match on both EstimateId and City. Other connections match on
            // City alone, so the first matching row is whatever ReadSingleFromCommandText takes.
            var commandText = this.ConnectionInfo is EstimateConnectionInfo ?
                @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex]
WHERE
    [EstimateId] = @EstimateId
    AND [City] = @City " :
                @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex]  WHERE [City] = @City";
            // Both parameters are supplied to either query text, even though the non-estimate text
            // never references @EstimateId.
            var parameters = new[] { this.Helper.CreateEstimateIdParameter(), this.Helper.CreateParameter("City", city, 60) };
            // As the summary states, a missing city yields null. ReadRelatedEntities accepts that
            // null and returns at once.
            var result = this.Helper.ReadSingleFromCommandText(commandText, parameters, reader => ReadCityCostIndexEntity(this.ConnectionInfo, this.ReadOptions, reader));
            this.ReadRelatedEntities(result);
            return result;
        }

        /// <summary>
        /// Gets the City Cost Index count.
        /// </summary>
        /// <returns>City count.</returns>
        public int ReadCityCostIndexCount()
        {
            // The count is delegated to the helper by entity name, so it does not go through the
            // filtering used by the read queries above.
            return this.Helper.ReadEntityCount("CityCostIndex");
        }

        /// <summary>
        /// Reads City Cost Index details.
        /// </summary>
        /// <param name="cityCostIndexId">The city cost index identifier.</param>
        /// <returns>City cost index details.</returns>
        public CityCostIndexDetailEntityCollection ReadCityCostIndexDetails(int cityCostIndexId)
        {
            // A zero or negative id cannot match a stored row, so an empty collection is returned
            // instead of null and no procedure is called.
            if (cityCostIndexId <= 0)
            {
                return new CityCostIndexDetailEntityCollection();
            }

            DbParameter[] parameters = {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("CityCostIndexId", cityCostIndexId)
            };
            var results = new CityCostIndexDetailEntityCollection();
            // The instance reader is passed as a method group, so each detail picks its layout
            // from this strategy's ConnectionInfo.
            this.Helper.ReadMultipleFromStoredProcedure("[dbo].[est_CityCostIndexDetail_SelectByCityCostIndexId]", parameters, results, this.ReadCityCostIndexDetailEntity);
            return results;
        }

        /// <summary>
        /// Reads a city.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="readOptions">The read options.</param>
        /// <param name="reader">The data reader.</param>
        /// <returns>A city.</returns>
        internal static CityCostIndexEntity ReadCityCostIndexEntity(ConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            // The method is static, so callers can supply their own connection info and options.
            // The value layout must match the connection kind, because estimate and standard rows
            // are read by different routines. The entity is marked Unchanged because its values
            // come straight from the database.
            var values = connectionInfo is EstimateConnectionInfo ? CityCostIndexValues.EstimateDBRead(reader) : CityCostIndexValues.StandardDBRead(reader);
            return new CityCostIndexEntity(values, EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }

        /// <summary>
        /// Reads the City Cost Index details for the specified entities and creates associated <see cref="T:DorriVia.Data.CityCostIndexDetailEntity" /> objects.
        /// </summary>
        /// <param name="mainEntities">The main entities.</param>
        private void ReadCityCostIndexDetails(IDictionary<int, CityCostIndexEntity> mainEntities)
        {
            // Neither query is limited to the ids in mainEntities. It loads every detail row,
            // limited to the current estimate for estimate connections, and the add callback below
            // keeps only rows whose parent was read.
            var commandText = this.ConnectionInfo is EstimateConnectionInfo ?
                @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail]
WHERE
    [EstimateId] = @EstimateId " :
                @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail] ";
            // Only the estimate id parameter is supplied, and the non-estimate text ignores it.
            var parameters = new[] { this.Helper.CreateEstimateIdParameter() };
            // The first callback attaches each detail to its parent by CityCostIndexId. The second
            // empties the Details of every parent. When the helper invokes each callback is up to
            // the helper.
            this.Helper.ReadMultipleFromCommandText(commandText, parameters, mainEntities, this.ReadCityCostIndexDetailEntity, (collection, value) =>
            {
                // A detail whose parent id is not in the dictionary is dropped silently. For
                // example, a row with CityCostIndexId 12 is skipped when only ids 3 and 7 were
                // read.
                if (collection.TryGetValue(value.CurrentValues.CityCostIndexId, out CityCostIndexEntity mainEntity))
                {
                    mainEntity.Details.Add(value);
                }
            }, collection =>
            {
                foreach (var entity in collection.Values)
                {
                    entity.Details.Clear();
                }
            });
        }

        /// <summary>
        /// Reads a City Cost Index detail item.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>The City Cost Index detail</returns>
        private CityCostIndexDetailEntity ReadCityCostIndexDetailEntity(IDataRecord reader)
        {
            // This uses the same branching as ReadCityCostIndexEntity but takes the connection and
            // options from this instance, so it fits the helper's single-argument row reader
            // delegate.
            var values = this.ConnectionInfo is EstimateConnectionInfo ? CityCostIndexDetailValues.EstimateDBRead(reader) : CityCostIndexDetailValues.StandardDBRead(reader);
            return new CityCostIndexDetailEntity(values, EntityState.Unchanged) { ConnectionInfo = this.ConnectionInfo, ReadOptions = this.ReadOptions };
        }

        /// <summary>
        /// Reads the related entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        private void ReadRelatedEntities(ICollection<CityCostIndexEntity> entities)
        {
            // An empty collection returns before the options check, so no detail query runs.
            if (entities.Count == 0)
            {
                return;
            }

            if (CityCostIndexEntity.ShouldReadWithDetails(this.ReadOptions))
            {
                // The dictionary is sized to the entity count, because at most one entry per
                // entity is added.
                var mainEntities = new Dictionary<int, CityCostIndexEntity>(entities.Count);

                foreach (var entity in entities)
                {
                    // Every entity gets a fresh empty collection first, so an entity with no
                    // detail rows ends up with empty Details rather than keeping what it held
                    // before.
                    entity.Details = new CityCostIndexDetailEntityCollection();

                    // With duplicate ids, only the first entity is registered. If two entities
                    // both have Id 7, the first receives the details and the second keeps the
                    // empty collection set just above.
                    if (!mainEntities.ContainsKey(entity.Id))
                    {
                        mainEntities.Add(entity.Id, entity);
                    }
                }

                this.ReadCityCostIndexDetails(mainEntities);
            }
        }

        /// <summary>
        /// Reads the related entities.
        /// </summary>
        /// <param name="entity">The entity.</param>
        private void ReadRelatedEntities(CityCostIndexEntity entity)
        {
            // A null here is the result of ReadCityCostIndex finding no row, so there is nothing
            // to attach.
            if (entity == null)
            {
                return;
            }

            if (CityCostIndexEntity.ShouldReadWithDetails(this.ReadOptions))
            {
                // A single entity uses the per-id stored procedure instead of loading every detail
                // row. An entity with Id 0 or less gets an empty collection.
                entity.Details = this.ReadCityCostIndexDetails(entity.Id);
            }
        }

        /// <summary>
        /// Writes city cost index entities. Bulk inserts and updates go through table-valued
        /// parameters, and deletes go through stored procedures. Batch settings depend on how many
        /// entities changed city or status.
        /// </summary>
        internal sealed class CityCostIndexEntityWriterPolicy : SqlEntityWriterPolicy<CityCostIndexEntity>
        {
            /// <summary>
            /// Inserts or updates a collection of entities.
            /// </summary>
            /// <param name="context">The write context.</param>
            /// <param name="helper">The SQL CRUD helper object.</param>
            /// <param name="transaction">The SQL transaction.</param>
            /// <param name="entitiesInfo">The entities information.</param>
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // The check stops as soon as it finds a second entity whose city or status
                // changed.
                var twoOrMoreCitiesOrStatusesModified = TwoOrMoreCitiesOrStatusesModified(entitiesInfo);
                // Take three entities where only one has a city change: the check returns false,
                // so the interval is 20 and the batch size is the default. With two such entities,
                // the interval is 0 and the batch size is int.MaxValue.
                var batchInterval = twoOrMoreCitiesOrStatusesModified ? 0 : 20;
                var maximumInsertOrUpdateBatchSize = twoOrMoreCitiesOrStatusesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

                // The update procedure is named before the insert procedure. The last lambda
                // stores the id the base routine obtains for each inserted entity.
                this.InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
                    "[dbo].[est_CityCostIndex_BulkUpdate]", "[dbo].[est_CityCostIndex_BulkInsert]",
                    CityCostIndexValues.EstimateDBCreateTableValuedParameterColumns, CityCostIndexValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    batchInterval, maximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Deletes a collection of entities.
            /// </summary>
            /// <param name="helper">The SQL CRUD helper object.</param>
            /// <param name="transaction">The SQL transaction.</param>
            /// <param name="entitiesInfo">The entities information.</param>
            public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Entities are identified for deletion by Id. The bulk delete is given 5 where the
                // insert and update paths use 20.
                this.DeleteEntities(helper, transaction, entitiesInfo, e => e.Id,
                    "[dbo].[est_CityCostIndex_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates an entity.
            /// </summary>
            /// <param name="context">The write context.</param>
            /// <param name="helper">The SQL CRUD helper object.</param>
            /// <param name="transaction">The SQL transaction.</param>
            /// <param name="entity">The entity.</param>
            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, CityCostIndexEntity entity)
            {
                // The single-entity path chooses between the estimate and standard parameter
                // builders, as the bulk path does, and writes the new id back into the entity.
                this.InsertOrUpdate(
                    context, helper, transaction, id => entity.Id = id, entity,
                    "CityCostIndex", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters, entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Deletes an entity.
            /// </summary>
            /// <param name="helper">The SQL CRUD helper object.</param>
            /// <param name="transaction">The SQL transaction.</param>
            /// <param name="entity">The instance.</param>
            /// <exception cref="ArgumentNullException">
            /// helper
            /// or
            /// entity
            /// </exception>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CityCostIndexEntity entity)
            {
                // Both arguments are checked before any use, so a null fails with
                // ArgumentNullException rather than a NullReferenceException later.
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                // An entity with Id 0 or less has no stored row, so nothing is executed and no
                // error is raised.
                if (entity.Id > 0)
                {
                    var parameters = new[] { helper.CreateEstimateIdParameter(), helper.CreateParameter("CityCostIndexId", entity.Id) };
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_CityCostIndex_Delete]", parameters);
                }
            }

            /// <summary>
            /// Returns true once a second entity with IsCityOrStatusModified is found, and false if
            /// fewer than two are found.
            /// </summary>
            private static bool TwoOrMoreCitiesOrStatusesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                var count = 0;

                foreach (var entityInfo in entitiesInfo)
                {
                    // The cast requires every Entity in the list to be a CityCostIndexEntity. Any
                    // other type throws InvalidCastException.
                    var entity = (CityCostIndexEntity)entityInfo.Entity;

                    if (entity.IsCityOrStatusModified)
                    {
                        ++count;

                        if (count >= 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Writes detail rows with the bulk detail procedures, always using an interval of 20 and
        /// the default batch size.
        /// </summary>
        internal sealed class CityCostIndexDetailEntityWriterPolicy : SqlEntityWriterPolicy<CityCostIndexDetailEntity>
        {
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                this.InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
                    "[dbo].[est_CityCostIndexDetail_BulkUpdate]", "[dbo].[est_CityCostIndexDetail_BulkInsert]",
                    CityCostIndexDetailValues.EstimateDBCreateTableValuedParameterColumns, CityCostIndexDetailValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    20, DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, CityCostIndexDetailEntity entity)
            {
                // This mirrors the parent policy's single-entity write, using the detail table
                // name and the detail parameter builders.
                this.InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity,
                    "CityCostIndexDetail", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters, entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// A detail is writable only when it is non-null and its ParentId is positive. A detail
            /// whose parent has no positive id is therefore left unwritten.
            /// </summary>
            internal override bool GetIsEntityWritable(CityCostIndexDetailEntity entity)
            {
                return entity != null && entity.ParentId > 0;
            }

            /// <summary>
            /// Deleting a single detail through this policy always throws NotSupportedException.
            /// </summary>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CityCostIndexDetailEntity entity)
            {
                throw new NotSupportedException();
            }
        }
    }
}
