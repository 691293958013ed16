using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DorriVia.Resources;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Implements the ISqlEntityWriterPolicy.
    /// </summary>
    /// <typeparam name="TEntity">The entity type supported by this type.</typeparam>
    internal abstract class SqlEntityWriterPolicy<TEntity> : ISqlEntityWriterPolicy
        where TEntity : Entity
    {
        /// <summary>
        /// Bulk delete count.
        /// </summary>
        protected const int DefaultBulkDeleteCount = 5;

        /// <summary>
        /// Bulk insert or update count.
        /// </summary>
        /// <remarks>
        /// This is based on some perf testing which indicates that a stored proc that takes single rows outperforms
        /// table valued parameters when performing less than 20 rows. Note that the performance difference is not that large
        /// and could also change depending on the number of fields. It would be nice if SQL implemented in-line query expansion
        /// for table valued parameters which could provide the best performance.
        /// </remarks>
        protected const int DefaultBulkInsertOrUpdateCount = 20;

        /// <summary>
        /// Maximum insert or update batch size.
        /// </summary>
        protected const int DefaultMaximumInsertOrUpdateBatchSize = 999;

        /// <summary>
        /// Gets the entity data type..
        /// </summary>
        public Type EntityType => typeof(TEntity);

        /// <summary>
        /// The schema name for tables of the entity.
        /// </summary>
        /// <returns>Returns dbo.</returns>
        protected virtual string TableSchemaName => "dbo";

        /// <summary>
        /// Insert or update multiple entities of the type supported by derived instance.
        /// </summary>
        /// <param name="context">The entity write context.</param>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="allEntities">All entities including dependent entities.</param>
        /// <param name="entitiesInfo">The entities of the supported type.</param>
        /// <remarks>The default implementation supports entities of a single type.</remarks>
        public virtual void InsertOrUpdateEntities(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            IDictionary<Type, ISet<EntityWriteInfo>> allEntities,
            ICollection<EntityWriteInfo> entitiesInfo)
        {
            // The default ignores allEntities and writes only the entities of this type.
            InsertOrUpdateEntities(context, helper, transaction, entitiesInfo);
        }

        /// <summary>
        /// Delete multiple entities of the type supported by derived instance.
        /// </summary>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entitiesInfo">The entities of the supported type.</param>
        /// <remarks>The default implementation uses singleton stored procedures to process the set.</remarks>
        public virtual void DeleteEntities(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo)
        {
            // Derived policies override this to use the table-based DeleteEntities overloads.
            DeleteEntitiesOneByOne(helper, transaction, entitiesInfo);
        }

        /// <summary>
        /// Insert or update multiple entities of the type supported by this instance.
        /// </summary>
        /// <param name="context">The entity write context.</param>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entitiesInfo">The entities of the supported type.</param>
        /// <remarks>The default implementation uses singleton stored procedures to process the set.</remarks>
        public virtual void InsertOrUpdateEntities(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo)
        {
            // All updates in the set run before any insert. The table-based overload keeps the
            // same order, but InsertOrUpdateEntitiesMultiEstimate reverses it.
            InsertOrUpdateEntitiesOneByOne(context, helper, transaction, entitiesInfo, EntityState.Modified);
            InsertOrUpdateEntitiesOneByOne(context, helper, transaction, entitiesInfo, EntityState.AddPending);
        }

        /// <summary>
        /// Inserts or updates an entity.
        /// </summary>
        /// <param name="context">The entity write context.</param>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entity">The entity to insert or update.</param>
        public void InsertOrUpdateEntity(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            Entity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // A null entity is rejected above; an entity of another type makes this cast throw
            // InvalidCastException.
            var typedEntity = (TEntity)entity;
            this.InsertOrUpdate(context, helper, transaction, typedEntity);
        }

        /// <summary>
        /// Deletes an entity.
        /// </summary>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entity">The entity to delete.</param>
        /// <remarks>The default implementation uses a singleton delete stored procedure to delete the item.</remarks>
        public void DeleteEntity(SqlCrudHelper helper, SqlTransaction transaction, Entity entity)
        {
            // Unlike InsertOrUpdateEntity, null is not checked here before the cast.
            var typedEntity = (TEntity)entity;
            this.Delete(helper, transaction, typedEntity);
        }

        /// <summary>
        /// Inserts or updates an entity.
        /// </summary>
        /// <param name="context">The entity write context.</param>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entity">The entity to insert or update.</param>
        internal abstract void InsertOrUpdate(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            TEntity entity);

        /// <summary>
        /// Deletes an entity.
        /// </summary>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entity">The entity to delete.</param>
        protected abstract void Delete(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            TEntity entity);

        /// <summary>
        /// Creates the exception raised when an entity no longer exists in the database.
        /// </summary>
        /// <param name="deletedEntity">The entity that was deleted.</param>
        /// <returns>The exception.</returns>
        internal static Exception CreateEntityDeletedException(Entity deletedEntity)
        {
            // Raised whenever a write finds its row missing, on both the single and table paths.
            return new EntityDeletedException(deletedEntity, Strings.WriteEntityDeletedExceptionMsg);
        }

        /// <summary>
        /// Core insert/update operation of the entity.
        /// </summary>
        /// <remarks>
        /// Uses the singleton insert/update and id retrieval stored procedures to complete the insert or update.
        /// </remarks>
        /// <param name="context">The entity write context.</param>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="assignEntityIdAction">The function to assign the entity id after reading the returned value.</param>
        /// <param name="entity">The entity to insert or update</param>
        /// <param name="tableName">The name of the table and hence the parameters to be added.</param>
        /// <param name="getEstimateParametersFunc">Function to create the estimate parameters for insert or update.</param>
        /// <param name="getNonEstimateParametersFunc">Function to create the non-estimate parameters for insert or update.</param>
        internal void InsertOrUpdate(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            Action<int> assignEntityIdAction,
            TEntity entity,
            string tableName,
            Func<bool, List<DbParameter>> getEstimateParametersFunc,
            Func<bool, List<DbParameter>> getNonEstimateParametersFunc = null)
        {
            // Adapts an int id setter to the long-based core overload.
            this.InsertOrUpdate(
                context,
                helper,
                transaction,
                GetAssignEntityId64Action(assignEntityIdAction),
                entity,
                tableName,
                getEstimateParametersFunc,
                getNonEstimateParametersFunc);
        }

        /// <summary>
        /// Core insert/update operation of the entity.
        /// </summary>
        /// <remarks>
        /// Uses the singleton insert/update and id retrieval stored procedures to complete the insert or update.
        /// </remarks>
        /// <param name="context">The entity write context.</param>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="assignEntityIdAction">The function to assign the entity id after reading the returned value.</param>
        /// <param name="entity">The entity to insert or update</param>
        /// <param name="tableName">The name of the table and hence the parameters to be added.</param>
        /// <param name="getEstimateParametersFunc">Function to create the estimate parameters for insert or update.</param>
        /// <param name="getNonEstimateParametersFunc">Function to create the non-estimate parameters for insert or update.</param>
        internal void InsertOrUpdate(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            Action<long> assignEntityIdAction,
            TEntity entity,
            string tableName,
            Func<bool, List<DbParameter>> getEstimateParametersFunc,
            Func<bool, List<DbParameter>> getNonEstimateParametersFunc = null)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (helper == null)
            {
                throw new ArgumentNullException(nameof(helper));
            }

            if (transaction == null)
            {
                throw new ArgumentNullException(nameof(transaction));
            }

            if (assignEntityIdAction == null)
            {
                throw new ArgumentNullException(nameof(assignEntityIdAction));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (tableName == null)
            {
                throw new ArgumentNullException(nameof(tableName));
            }

            // This runs before the writability check, so it also runs for entities that are then
            // skipped.
            entity.BeforeInsertOrUpdate(context);

            // Entities that are not writable are skipped without an error and get no id.
            if (!this.GetIsEntityWritable(entity))
            {
                return;
            }

            bool isEstimateMode = (helper.ConnectionInfo is EstimateConnectionInfo);
            // Only AddPending inserts; every other state goes to the update procedure.
            bool insert = entity.EntityStateNoUpdate == EntityState.AddPending;

            List<DbParameter> parameters =
                isEstimateMode ? getEstimateParametersFunc(insert) : getNonEstimateParametersFunc(insert);

            // Every procedure takes the estimate id after the entity parameters.
            parameters.Add(helper.CreateEstimateIdParameter());

            string storedProcedureName = this.GetInsertOrUpdateSingleStoredProcedureName(tableName, insert);

            // A result below 1 means the row no longer exists. For an update, that is zero rows
            // affected; for an insert, the procedure returned no row. The update procedure must
            // therefore report its affected row count.
            if (helper.ExecuteCommand<int>(
                    transaction,
                    storedProcedureName,
                    CommandType.StoredProcedure,
                    parameters,
                    command =>
                    {
                        // Updates read no result set; the affected row count is the result.
                        if (!insert)
                        {
                            return command.ExecuteNonQuery();
                        }

                        // we do the read here, rather than at a higher level function because the whole purpose
                        // is to allow the command execution to determine whether to process the retrieved value
                        // by separating this higher level callers func can determine exactly when to use
                        // each time it expects this bit of data
                        using (var reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return 0;
                            }

                            // Only the first column of the first row is read as the new id.
                            assignEntityIdAction(GetLongValue(reader, 0));
                        }

                        return 1;
                    }) < 1)
            {
                throw CreateEntityDeletedException(entity);
            }
        }

        /// <summary>
        /// Gets whether the entity is writable.
        /// </summary>
        /// <param name="entity">The entity to check for.</param>
        /// <returns>Returns true.</returns>
        internal virtual bool GetIsEntityWritable(TEntity entity)
        {
            // Derived policies override this to skip entities; skipped entities are never written
            // or deleted.
            return true;
        }

        protected static void GetUpdateBatchCollections(
            Func<TEntity, bool> modifiedFunction,
            ICollection<EntityWriteInfo> entitiesInfo,
            out ICollection<EntityWriteInfo> updateModified,
            out ICollection<EntityWriteInfo> updateBatch)
        {
            // When no entity matches, the original collection is returned as the batch without
            // copying, and updateModified is a fixed-size empty array. Callers must not add to
            // either result.
            if (!entitiesInfo.Any(info => modifiedFunction((TEntity)info.Entity)))
            {
                updateModified = Array.Empty<EntityWriteInfo>();
                updateBatch = entitiesInfo;
            }
            else
            {
                updateModified = new List<EntityWriteInfo>();
                updateBatch = new List<EntityWriteInfo>(entitiesInfo.Count);
                foreach (var entityInfo in entitiesInfo)
                {
                    if (modifiedFunction((TEntity)entityInfo.Entity))
                    {
                        updateModified.Add(entityInfo);
                    }
                    else
                    {
                        updateBatch.Add(entityInfo);
                    }
                }
            }
        }

        protected string GetInsertOrUpdateSingleStoredProcedureName(string tableName, bool isInsert)
        {
            // Only the dbo schema gets the est_ prefix. Table "Item" on insert gives
            // [dbo].[est_Item_Insert]; schema "x" on update gives [x].[Item_Update].
            string estimatePrefix = this.TableSchemaName == "dbo" ? "est_" : string.Empty;
            return $"[{this.TableSchemaName}].[{estimatePrefix}{tableName}_{(isInsert ? "Insert" : "Update")}]";
        }

        protected void InsertOrUpdateEntities(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            string updateStoredProcedureName,
            string insertStoredProcedureName,
            Func<DataColumn[]> createEstimateColumnsFunction,
            Func<DataColumn[]> createNonEstimateColumnsFunction,
            Action<TEntity, int, DataRowCollection> addEstimateRowAction,
            Action<TEntity, int, DataRowCollection> addNonEstimateRowAction,
            Action<TEntity, long> setIdAction,
            int bulkThreshold = DefaultBulkInsertOrUpdateCount,
            int maximumBatchSize = DefaultMaximumInsertOrUpdateBatchSize)
        {
            this.InsertOrUpdateEntities(
                context,
                helper,
                transaction,
                entitiesInfo,
                updateStoredProcedureName,
                EntityState.Modified,
                createEstimateColumnsFunction,
                createNonEstimateColumnsFunction,
                addEstimateRowAction,
                addNonEstimateRowAction,
                setIdAction,
                bulkThreshold,
                maximumBatchSize);

            this.InsertOrUpdateEntities(
                context,
                helper,
                transaction,
                entitiesInfo,
                insertStoredProcedureName,
                EntityState.AddPending,
                createEstimateColumnsFunction,
                createNonEstimateColumnsFunction,
                addEstimateRowAction,
                addNonEstimateRowAction,
                setIdAction,
                bulkThreshold,
                maximumBatchSize);
        }

        protected void InsertOrUpdateEntities(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            string updateStoredProcedureName,
            string insertStoredProcedureName,
            Func<DataColumn[]> createEstimateColumnsFunction,
            Func<DataColumn[]> createNonEstimateColumnsFunction,
            Action<TEntity, int, DataRowCollection> addEstimateRowAction,
            Action<TEntity, int, DataRowCollection> addNonEstimateRowAction,
            Action<TEntity, int> setIdAction,
            int bulkThreshold = DefaultBulkInsertOrUpdateCount,
            int maximumBatchSize = DefaultMaximumInsertOrUpdateBatchSize)
        {
            this.InsertOrUpdateEntities(
                context,
                helper,
                transaction,
                entitiesInfo,
                updateStoredProcedureName,
                insertStoredProcedureName,
                createEstimateColumnsFunction,
                createNonEstimateColumnsFunction,
                addEstimateRowAction,
                addNonEstimateRowAction,
                GetSetId64Action(setIdAction),
                bulkThreshold,
                maximumBatchSize);
        }

        /// <summary>
        /// Inserts run before updates here, and each phase is skipped when its procedure name is
        /// null or empty. A threshold of 0 and a batch size of int.MaxValue force one table call
        /// per phase, whatever the count.
        /// </summary>
        protected void InsertOrUpdateEntitiesMultiEstimate(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            string insertStoredProcedureName,
            string updateStoredProcedureName,
            Func<DataColumn[]> createColumnsFunction,
            Action<TEntity, int, int, DataRowCollection> addRowAction,
            Action<TEntity, int> setIdAction)
        {
            void AddRowAction(TEntity entity, int rowId, DataRowCollection rows)
            {
                // Each row carries the estimate identity of the entity's own connection, which is
                // how records from several estimates share one call.
                addRowAction(entity, rowId, GetEstimateIdentity(entity), rows);
            }

            var setId64 = GetSetId64Action(setIdAction);

            if (!string.IsNullOrEmpty(insertStoredProcedureName))
            {
                // Only the non-estimate column and row functions are supplied. Both phases
                // therefore depend on the helper's connection not being an EstimateConnectionInfo.
                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    insertStoredProcedureName,
                    EntityState.AddPending,
                    null,
                    createColumnsFunction,
                    null,
                    AddRowAction,
                    setId64,
                    0,
                    int.MaxValue);
            }

            if (!string.IsNullOrEmpty(updateStoredProcedureName))
            {
                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    updateStoredProcedureName,
                    EntityState.Modified,
                    null,
                    createColumnsFunction,
                    null,
                    AddRowAction,
                    setId64,
                    0,
                    int.MaxValue);
            }
        }

        /// <summary>
        /// Core delete operation of the entity.
        /// </summary>
        /// <remarks>
        /// Uses the singleton delete stored procedure to complete the delete operation.
        /// </remarks>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entitiesInfo">The entities to delete.</param>
        /// <param name="getIdFunction">The function to retrieve the entity id.</param>
        /// <param name="deleteStoredProcedureName">The stored procedure to use for delete.</param>
        /// <param name="bulkThreshold">The threshold at which bulk processing should be used.</param>
        /// <param name="maximumBatchSize">The maximum table size for batch processing.</param>
        protected void DeleteEntities(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            Func<TEntity, int> getIdFunction,
            string deleteStoredProcedureName,
            int bulkThreshold = DefaultBulkDeleteCount,
            int maximumBatchSize = DefaultMaximumInsertOrUpdateBatchSize)
        {
            // The int id is widened to long for the shared path, and the table column stays int.
            this.DeleteEntities(
                typeof(int),
                helper,
                transaction,
                entitiesInfo,
                entity => getIdFunction(entity),
                deleteStoredProcedureName,
                bulkThreshold,
                maximumBatchSize);
        }

        /// <summary>
        /// Core delete operation of the entity.
        /// </summary>
        /// <remarks>
        /// Uses the singleton delete stored procedure to complete the delete operation.
        /// </remarks>
        /// <param name="helper">The Sql CRUD helper.</param>
        /// <param name="transaction">The <see cref="SqlTransaction"/> to use for the write.</param>
        /// <param name="entitiesInfo">The entities to delete.</param>
        /// <param name="getIdFunction">The function to retrieve the entity id.</param>
        /// <param name="deleteStoredProcedureName">The stored procedure to use for delete.</param>
        /// <param name="bulkThreshold">The threshold at which bulk processing should be used.</param>
        /// <param name="maximumBatchSize">The maximum table size for batch processing.</param>
        protected void DeleteEntities(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            Func<TEntity, long> getIdFunction,
            string deleteStoredProcedureName,
            int bulkThreshold = DefaultBulkDeleteCount,
            int maximumBatchSize = DefaultMaximumInsertOrUpdateBatchSize)
        {
            this.DeleteEntities(
                typeof(long),
                helper,
                transaction,
                entitiesInfo,
                getIdFunction,
                deleteStoredProcedureName,
                bulkThreshold,
                maximumBatchSize);
        }

        protected void DeleteMultiEstimateEntities(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            Func<TEntity, int> getIdFunction,
            string deleteStoredProcedureName)
        {
            // Ids are grouped per estimate identity, so the same id under two estimates gives two
            // rows, while a repeated pair gives one. Entities whose connection is not an estimate,
            // or whose identity or id is not positive, are left out.
            var dictionary = new Dictionary<int, HashSet<int>>();
            int total = 0;
            foreach (var entityInfo in entitiesInfo)
            {
                var entity = (TEntity)entityInfo.Entity;
                if (entity.EntityStateNoUpdate == EntityState.DeletePending && this.GetIsEntityWritable(entity))
                {
                    var info = entity.ConnectionInfo as EstimateConnectionInfo;
                    if (info is null || info.Identity <= 0)
                    {
                        continue;
                    }

                    var id = getIdFunction(entity);
                    if (id <= 0)
                    {
                        continue;
                    }

                    if (!dictionary.TryGetValue(info.Identity, out var set))
                    {
                        set = new HashSet<int>();
                        dictionary.Add(info.Identity, set);
                    }

                    set.Add(id);
                    total++;
                }
            }

            if (total == 0)
            {
                return;
            }

            // All rows go in a single table with no batch limit, and the procedure's result is not
            // checked.
            using (var table = new DataTable())
            {
                table.Locale = CultureInfo.InvariantCulture;
                table.Columns.Add("EstimateId", typeof(int));
                table.Columns.Add("Id", typeof(int));
                table.MinimumCapacity = total;

                foreach (var pair in dictionary)
                {
                    var estimateId = pair.Key;
                    foreach (var id in pair.Value)
                    {
                        table.Rows.Add(estimateId, id);
                    }
                }

                // This resolves to the static table overload of Delete, not the abstract
                // per-entity one.
                Delete(helper, transaction, deleteStoredProcedureName, table);
            }
        }

        protected virtual void HandleInsertOrUpdateEntities(
            DbCommand command,
            IList<TEntity> entities,
            EntityState entityState,
            Action<TEntity, long> setIdAction)
        {
            // For updates, the procedure returns the row ids that matched nothing. Only the first
            // one is read, and it raises EntityDeletedException for that entity, so the rest of
            // the batch is not reported.
            if (entityState == EntityState.Modified)
            {
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        var index = reader.GetInt32(0);
                        var entity = entities[index];
                        throw CreateEntityDeletedException(entity);
                    }
                }

                return;
            }

            // With no id setter, the result set is not read and new ids are not assigned.
            if (setIdAction is null)
            {
                command.ExecuteNonQuery();
                return;
            }

            // For inserts, each result row holds the row id in column 0 and the new id in column
            // 1. Result rows may come in any order, because each one is matched by index.
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var index = reader.GetInt32(0);
                    var entity = entities[index];
                    var id = GetLongValue(reader, 1);
                    setIdAction(entity, id);
                }
            }
        }

        protected void HandleInsertOrUpdateEntities(
            DbCommand command,
            IList<TEntity> entities,
            EntityState entityState,
            Action<TEntity, int> setIdAction)
        {
            this.HandleInsertOrUpdateEntities(command, entities, entityState, GetSetId64Action(setIdAction));
        }

        protected void InsertOrUpdateEntities(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            string storedProcedureName,
            EntityState entityState,
            Func<DataColumn[]> createEstimateColumnsFunction,
            Func<DataColumn[]> createNonEstimateColumnsFunction,
            Action<TEntity, int, DataRowCollection> addEstimateRowAction,
            Action<TEntity, int, DataRowCollection> addNonEstimateRowAction,
            Action<TEntity, long> setIdAction,
            int bulkThreshold,
            int maximumBatchSize)
        {
            // The decision counts every entity in the given state, including ones
            // GetIsEntityWritable later skips. With the default threshold of 20, 19 matching
            // entities are written one at a time and 20 go through the table procedure.
            var count = entitiesInfo.Sum(entityInfo => entityInfo.Entity.EntityStateNoUpdate == entityState ? 1 : 0);
            if (count < bulkThreshold)
            {
                this.InsertOrUpdateEntitiesOneByOne(context, helper, transaction, entitiesInfo, entityState);
                return;
            }

            bool isEstimateMode = helper.ConnectionInfo is EstimateConnectionInfo;
            var addRowAction = isEstimateMode ? addEstimateRowAction : addNonEstimateRowAction;
            var createColumnsFunction = isEstimateMode ? createEstimateColumnsFunction : createNonEstimateColumnsFunction;

            using (var table = new DataTable())
            {
                table.Locale = CultureInfo.InvariantCulture;
                table.Columns.AddRange(createColumnsFunction());
                // Capacity is only a hint sized to the first batch; rows beyond it still fit.
                table.MinimumCapacity = Math.Min(maximumBatchSize, entitiesInfo.Count);
                var entities = new List<TEntity>(Math.Min(maximumBatchSize, entitiesInfo.Count));
                // The row id passed to the row action equals the entity's position in the entities
                // list. The procedure echoes it back, and HandleInsertOrUpdateEntities uses it to
                // find the entity again.
                int rowId = 0;
                foreach (var entityInfo in entitiesInfo)
                {
                    var entity = (TEntity)entityInfo.Entity;
                    if (entityInfo.Entity.EntityStateNoUpdate == entityState)
                    {
                        entity.BeforeInsertOrUpdate(context);
                        if (this.GetIsEntityWritable(entity))
                        {
                            addRowAction(entity, rowId, table.Rows);
                            entities.Add(entity);
                            rowId++;
                        }
                    }

                    // This check runs for every entity, matching or not, and flushes as soon as
                    // the table is full. With the default size of 999, 2500 matching writable
                    // entities go out as batches of 999, 999 and 502.
                    if (table.Rows.Count == maximumBatchSize)
                    {
                        this.InsertOrUpdate(helper, transaction, storedProcedureName, entityState, table, entities, setIdAction);
                        // The table and its columns are reused for the next batch.
                        table.Rows.Clear();
                        entities.Clear();
                        // Row ids restart at zero for each batch, so the indexes the procedure
                        // returns always point into the current entities list.
                        rowId = 0;
                    }
                }

                if (table.Rows.Count > 0)
                {
                    this.InsertOrUpdate(helper, transaction, storedProcedureName, entityState, table, entities, setIdAction);
                }
            }
        }

        private static int GetEstimateIdentity(Entity entity)
        {
            // Entities on a non-estimate connection report identity 0.
            return (entity.ConnectionInfo as EstimateConnectionInfo)?.Identity ?? 0;
        }

        private static long GetLongValue(DbDataReader reader, int offset)
        {
            object value = reader.GetValue(offset);
            // Accepts int or bigint id columns. Any other type, including DBNull or decimal,
            // throws InvalidCastException when unboxed.
            return value is int intValue ? intValue : (long)value;
        }

        private static Action<TEntity, long> GetSetId64Action(Action<TEntity, int> action)
        {
            // Ids are narrowed to int. In an unchecked context, a value above int.MaxValue keeps
            // only its low 32 bits.
            return action is null ? (Action<TEntity, long>)null : (entity, id) => action(entity, (int)id);
        }

        private static Action<long> GetAssignEntityId64Action(Action<int> assignEntityIdAction)
        {
            // Same narrowing as GetSetId64Action, for the single-row path.
            return assignEntityIdAction is null ? (Action<long>)null : id => assignEntityIdAction((int)id);
        }

        private static void Delete(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            string deleteStoredProcedureName,
            DataTable table)
        {
            // An empty table makes no database call.
            if (table.Rows.Count == 0)
            {
                return;
            }

            // Table procedures must declare the estimate id parameter and a table-valued parameter
            // named InputTable.
            DbParameter[] parameters =
            {
                helper.CreateEstimateIdParameter(),
                helper.CreateStructuredParameter("InputTable", table)
            };

            // The result is ignored, so a bulk delete does not report rows that were already gone.
            helper.ExecuteCommand<int>(
                transaction,
                deleteStoredProcedureName,
                CommandType.StoredProcedure,
                parameters,
                command =>
                {
                    command.ExecuteNonQuery();
                    return 1;
                });
        }

        private void DeleteEntities(
            Type idType,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo,
            Func<TEntity, long> getIdFunction,
            string deleteStoredProcedureName,
            int bulkThreshold,
            int maximumBatchSize)
        {
            // Under the default threshold of 5, four deletes run one at a time and five use the
            // table procedure.
            var count = entitiesInfo.Sum(entityInfo => entityInfo.Entity.EntityStateNoUpdate == EntityState.DeletePending ? 1 : 0);
            if (count == 0)
            {
                return;
            }

            if (count < bulkThreshold)
            {
                this.DeleteEntitiesOneByOne(helper, transaction, entitiesInfo);
            }
            else
            {
                // The set removes duplicate ids, and ids of 0 or less are dropped before the table
                // is built.
                var idSet = new HashSet<long>();
                foreach (var entityInfo in entitiesInfo)
                {
                    var entity = (TEntity)entityInfo.Entity;
                    if (entity.EntityStateNoUpdate != EntityState.DeletePending ||
                        !this.GetIsEntityWritable(entity))
                    {
                        continue;
                    }

                    var id = getIdFunction(entity);
                    if (id > 0)
                    {
                        idSet.Add(id);
                    }
                }

                // Every pending entity may be filtered out, which leaves nothing to send.
                if (idSet.Count <= 0)
                {
                    return;
                }

                using (var table = new DataTable())
                {
                    table.Locale = CultureInfo.InvariantCulture;
                    // The column type follows the public overload used, int or long, so the table
                    // matches the procedure's table type.
                    table.Columns.Add("Id", idType);
                    table.MinimumCapacity = Math.Min(maximumBatchSize, idSet.Count);
                    foreach (var id in idSet)
                    {
                        table.Rows.Add(id);
                        // Batches are flushed at the size limit. The table is reused after
                        // Rows.Clear, which keeps its columns.
                        if (table.Rows.Count == maximumBatchSize)
                        {
                            Delete(helper, transaction, deleteStoredProcedureName, table);
                            table.Rows.Clear();
                        }
                    }

                    if (table.Rows.Count > 0)
                    {
                        Delete(helper, transaction, deleteStoredProcedureName, table);
                    }
                }
            }
        }

        private void InsertOrUpdate(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            string storedProcedureName,
            EntityState entityState,
            DataTable table,
            IList<TEntity> entities,
            Action<TEntity, long> setIdAction)
        {
            // An empty table makes no database call.
            if (table.Rows.Count == 0)
            {
                return;
            }

            DbParameter[] parameters =
            {
                helper.CreateEstimateIdParameter(),
                helper.CreateStructuredParameter("InputTable", table)
            };

            helper.ExecuteCommand<int>(
                transaction,
                storedProcedureName,
                CommandType.StoredProcedure,
                parameters,
                command =>
                {
                    this.HandleInsertOrUpdateEntities(command, entities, entityState, setIdAction);
                    return 1;
                });
        }

        private void InsertOrUpdateEntitiesOneByOne(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            IEnumerable<EntityWriteInfo> entitiesInfo,
            EntityState entityState)
        {
            // EntityWriteInfo is used here
            foreach (var entityInfo in entitiesInfo)
            {
                // Entities in other states are ignored, so the same collection can be passed once
                // for each state.
                if (entityInfo.Entity.EntityStateNoUpdate == entityState)
                {
                    this.InsertOrUpdateEntity(context, helper, transaction, entityInfo.Entity);
                }
            }
        }

        private void DeleteEntitiesOneByOne(SqlCrudHelper helper, SqlTransaction transaction, IEnumerable<EntityWriteInfo> entitiesInfo)
        {
            // EntityWriteInfo is used here
            foreach (var entityInfo in entitiesInfo)
            {
                // Only DeletePending entities are deleted here.
                if (entityInfo.Entity.EntityStateNoUpdate == EntityState.DeletePending &&
                    this.GetIsEntityWritable((TEntity)entityInfo.Entity))
                {
                    this.DeleteEntity(helper, transaction, entityInfo.Entity);
                }
            }
        }
    }
}
