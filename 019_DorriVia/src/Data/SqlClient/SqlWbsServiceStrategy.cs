using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using Sage.Linq;

namespace DorriVia.Data.SqlClient
{

    #region SqlWbsServiceStrategy

    /// <summary>
    /// A <see cref="IWbsServiceStrategy"/> implementation for SQL-based data services.
    /// </summary>
    internal sealed class SqlWbsServiceStrategy : SqlServiceStrategy, IWbsServiceStrategy
    {

        #region Constructors

        /// <summary>
        /// Constructs a <see cref="SqlWbsServiceStrategy"/> object.
        /// </summary>
        /// <param name="serviceStrategyFactory">
        /// The service strategy factory the strategy will use.
        /// </param>
        /// <param name="connectionInfo">
        /// The connection the strategy will use.
        /// </param>
        /// <param name="readOptions">
        /// Read options that can be used to control the strategy's read behavior.
        /// </param>
        /// <param name="readCache">
        /// The read cache that should be used by the strategy.
        /// </param>
        internal SqlWbsServiceStrategy(
            SqlServiceStrategyFactory serviceStrategyFactory,
            ConnectionInfo connectionInfo,
            EntityReadOptions readOptions,
            EntityReadCacheSet readCache
            ) : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the query text to use to read Wbs values.
        /// </summary>
        private string ReadWbsValuesQueryText
        {
            // Only estimate connections pass the estimate id. For an estimate connection the text
            // is "EXECUTE [dbo].[est_WbsValue_Select] @EstimateId = @EstimateId;", and otherwise
            // it is "EXECUTE [dbo].[est_WbsValue_Select];".
            get
            {
                bool isEstimateConnection = ConnectionInfo is EstimateConnectionInfo;

                string commandText =
                    "EXECUTE [dbo].[est_WbsValue_Select]";

                if (isEstimateConnection)
                {
                    commandText +=
                        " @EstimateId = @EstimateId";
                }

                commandText +=
                    ";";

                return commandText;
            }
        }

        #endregion

        #region Methods

        #region IWbsServiceStrategy Members

        /// <summary>
        /// Read all Wbs definition entities.
        /// </summary>
        /// <returns>
        /// The entities found.
        /// </returns>
        public WbsDefinitionEntityCollection ReadWbsDefinitions()
        {
            var parameters = new DbParameter[]
            {
                Helper.CreateEstimateIdParameter()
            };

            var results = new WbsDefinitionEntityCollection();
            // Presizes the list for the 40 indexes, 0 through 39, that the full value read fills
            // in. More entries still fit.
            results.Capacity = 40;
            Helper.ReadMultipleFromStoredProcedure<WbsDefinitionEntityCollection, WbsDefinitionEntity>(
                "[dbo].[est_WbsDefinition_Select]",
                parameters,
                results,
                ReadDefinitionEntity);

            // Related entities are read before sorting. The value read matches definitions through
            // a map keyed by WbsIndex, so list order does not affect it.
            ReadDefinitionRelatedEntities(results);

            // Returns definitions in ascending WbsIndex order, whatever order the procedure
            // produced.
            results.ItemsList.Sort(delegate(WbsDefinitionEntity x, WbsDefinitionEntity y) { return x.WbsIndex.CompareTo(y.WbsIndex); });

            return results;
        }

        /// <summary>
        /// Read a single Wbs definition entity.
        /// </summary>
        /// <param name="wbsIndex">
        /// The index of the entity to read.
        /// </param>
        /// <returns>
        /// The entity with the specified index; null if not found.
        /// </returns>
        public WbsDefinitionEntity ReadWbsDefinition(int wbsIndex)
        {
            // An estimate connection also filters by EstimateId; a standard connection selects by
            // WbsIndex alone.
            string commandText = (ConnectionInfo is EstimateConnectionInfo) ? @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition]
WHERE
    [EstimateId] = @EstimateId
    AND [WbsIndex] = @WbsIndex " : @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition]
WHERE
    [WbsIndex] = @WbsIndex ";

            DbParameter[] parameters = new DbParameter[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("WbsIndex", wbsIndex)
            };

            var result = Helper.ReadSingleFromCommandText<WbsDefinitionEntity>(
                commandText,
                parameters,
                ReadDefinitionEntity);

            // The result may be null when no row matches; the single-entity overload returns early
            // in that case.
            ReadDefinitionRelatedEntities(result);

            return result;
        }

        /// <summary>
        /// Read all Wbs value entities for a definition.
        /// </summary>
        /// <param name="wbsIndex">
        /// The index of the definition to read values for.
        /// </param>
        /// <returns>
        /// The entities found.
        /// </returns>
        public WbsValueEntityCollection ReadWbsValues(int wbsIndex)
        {
            // An index that yields an empty or whitespace sequence returns an empty collection
            // without querying the database.
            string sequence = WbsHelper.ComputeSequenceFromIndex(wbsIndex);
            if (string.IsNullOrWhiteSpace(sequence))
            {
                return new WbsValueEntityCollection();
            }

            DbParameter[] parameters = new DbParameter[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("Sequence", sequence, 1)
            };

            var results = new WbsValueEntityCollection();
            Helper.ReadMultipleFromStoredProcedure<WbsValueEntityCollection, WbsValueEntity>(
                "[dbo].[est_WbsValue_SelectBySequence]",
                parameters,
                results,
                ReadValueEntity);

            // Sorted before related entities are read, so callers get values ordered by index and
            // then by Value.
            results.ItemsList.Sort(CompareWbsValues);

            ReadValueRelatedEntities(results);

            return results;
        }

        /// <summary>
        /// Read Wbs value entities.
        /// </summary>
        /// <param name="values">
        /// The values to read.
        /// </param>
        /// <returns>
        /// The collection of entities found.
        /// </returns>
        public WbsValueEntityCollection ReadWbsValues(IList<string> values)
        {
            // Resolved through the read cache rather than by a query in this class.
            var entities = ReadCache.GetWbsValuePerWbsIndex(ServiceStrategyFactory, values);
            return entities;
        }

        /// <summary>
        /// Read all Wbs value entities for all definitions.
        /// </summary>
        /// <returns>
        /// The entities found.
        /// </returns>
        public IDictionary<int, WbsValueEntityCollection> ReadWbsValues()
        {
            DbParameter[] parameters = new DbParameter[]
            {
                Helper.CreateEstimateIdParameter()
            };

            var results = new Dictionary<int, WbsValueEntityCollection>();

            var commandText = ReadWbsValuesQueryText;
            // Rows are grouped by WbsIndex, and a new collection is created the first time an
            // index is seen. The reset delegate discards every group built so far, so a repeated
            // pass over the rows does not add each value twice.
            Helper.ReadMultipleFromCommandText(
                commandText,
                parameters,
                results,
                ReadValueEntity,
                (Dictionary<int, WbsValueEntityCollection> collection, WbsValueEntity value) =>
                {
                    WbsValueEntityCollection values;
                    if (!collection.TryGetValue(value.WbsIndex, out values))
                    {
                        values = new WbsValueEntityCollection();
                        collection.Add(value.WbsIndex, values);
                    }

                    values.Add(value);
                },
                (Dictionary<int, WbsValueEntityCollection> collection) =>
                {
                    collection.Clear();
                });

            // Each group is sorted on its own with the same index-then-value order used elsewhere.
            foreach(var collection in results.Values)
            {
                collection.ItemsList.Sort(CompareWbsValues);
            }

            foreach(var collection in results.Values)
            {
                ReadValueRelatedEntities(collection);
            }

            // Makes sure every index from 0 through 39 is a key, with an empty collection where no
            // values were read. Callers can then look up any of these 40 indexes without a
            // missing-key check. Indexes outside that range that came from the data are kept as
            // they are.
            for( int wbsIndex = 0; wbsIndex <= 39; wbsIndex++ )
            {
                if (!results.ContainsKey(wbsIndex))
                {
                    results.Add(wbsIndex, new WbsValueEntityCollection());
                }
            }

            return results;
        }

        /// <summary>
        /// Read all entities referencing a <see cref="WbsValueEntity"/>.
        /// </summary>
        /// <param name="entities">
        /// The entities to read references for.
        /// </param>
        /// <returns>
        /// A KeyValuePair, where the key is a <see cref="WbsValueEntity"/> and the
        /// value is an <see cref="ISet"/>&lt;<see cref="ItemEntity"/>&gt; containing the
        /// entities that reference the key.
        /// </returns>
        public IDictionary<WbsValueEntity, ISet<ItemEntity>> ReadEntitiesReferencingWbsValues(IList<WbsValueEntity> entities)
        {
            // Each matching entry in an item's WbsValues list is replaced by the caller's instance
            // with the same Id. This way the result keys and the values the items reference are
            // the same objects that were passed in. Values that no item references are left out of
            // the result; they are not mapped to an empty set. An item that uses two of the given
            // values appears in both sets.
            var dependentEntities = ReadEntitiesReferencingWbsValuesSimple(entities);
            var resultsMap = entities.ToDictionarySetCapacity(e => e.Id);
            var results = new Dictionary<WbsValueEntity, ISet<ItemEntity>>(entities.Count);

            foreach (var dependent in dependentEntities)
            {
                for (var i = 0; i < dependent.WbsValues.Count; i++)
                {
                    var entity = dependent.WbsValues[i];

                    WbsValueEntity instance;
                    if (resultsMap.TryGetValue(entity.Id, out instance))
                    {
                        dependent.WbsValues[i] = instance;

                        ISet<ItemEntity> list;
                        if (!results.TryGetValue(instance, out list))
                        {
                            list = new HashSet<ItemEntity>();
                            results.Add(instance, list);
                        }

                        list.Add(dependent);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Insert any missing Wbs values for this strategy’s estimate based on values already existing on items.
        /// </summary>
        public void InsertMissingWbsValuesFromItems()
        {
            // The procedure runs for this strategy's estimate id only.
            DbParameter[] parameters =
            {
                Helper.CreateEstimateIdParameter()
            };

            Helper.ExecuteNonReaderStoredProcedure(
                "[dbo].[est_WbsValue_InsertMissingFromItem]",
                parameters);
        }

        /// <summary>
        /// Orders values by WbsIndex, then by Value, ignoring case under the current culture. For
        /// example, "abc" and "ABC" at the same index compare equal, so their relative order after
        /// sorting is not fixed by this comparison.
        /// </summary>
        private static int CompareWbsValues(
            WbsValueEntity entity1,
            WbsValueEntity entity2
            )
        {
            var result = entity1.WbsIndex.CompareTo(entity2.WbsIndex);
            if (result == 0)
                result = string.Compare(entity1.Value, entity2.Value, StringComparison.CurrentCultureIgnoreCase);

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Read Wbs value entities for the specified definitions.
        /// </summary>
        /// <param name="mainEntities">
        /// The definition entity map for which to read values.
        /// </param>
        private void ReadWbsValues(IDictionary<int, WbsDefinitionEntity> mainEntities)
        {
            // Reads all values for the connection in one query, then keeps only those whose
            // WbsIndex is a key in the map. Values for other indexes are dropped.
            DbParameter[] parameters = new DbParameter[]
            {
                Helper.CreateEstimateIdParameter()
            };

            var commandText = ReadWbsValuesQueryText;
            Helper.ReadMultipleFromCommandText(
                commandText,
                parameters,
                mainEntities,
                ReadValueEntity,
                (IDictionary<int, WbsDefinitionEntity> collection, WbsValueEntity value) =>
                {
                    WbsDefinitionEntity entity;
                    if (collection.TryGetValue(value.WbsIndex, out entity))
                        entity.Values.Add(value);
                },
                (IDictionary<int, WbsDefinitionEntity> collection) =>
                {
                    // The reset delegate empties each definition's values, so a repeated pass over
                    // the rows does not add them twice.
                    foreach (WbsDefinitionEntity entity in collection.Values)
                        entity.Values.Clear();
                });

            foreach (var entity in mainEntities.Values)
            {
                entity.Values.ItemsList.Sort(CompareWbsValues);
            }
        }

        /// <summary>
        /// Read a definition entity from a reader.
        /// </summary>
        /// <param name="reader">
        /// The reader to read from.
        /// </param>
        /// <returns>
        /// The entity that was read.
        /// </returns>
        private WbsDefinitionEntity ReadDefinitionEntity(IDataRecord reader)
        {
            // The column layout differs by connection kind, so the matching reader is chosen. The
            // entity starts as Unchanged and carries this strategy's connection and read options.
            var result = new WbsDefinitionEntity(
                (ConnectionInfo is EstimateConnectionInfo) ?
                    WbsDefinitionValues.EstimateDBRead(reader) :
                    WbsDefinitionValues.StandardDBRead(reader),
                EntityState.Unchanged)
            {
                ConnectionInfo = ConnectionInfo,
                ReadOptions = ReadOptions,
            };

            return result;
        }

        /// <summary>
        /// Read a value entity from a reader.
        /// </summary>
        /// <param name="reader">
        /// The reader to read from.
        /// </param>
        /// <returns>
        /// The entity that was read.
        /// </returns>
        private WbsValueEntity ReadValueEntity(IDataRecord reader)
        {
            // Same rules as for definitions: the reader matches the connection kind, the state is
            // Unchanged, and the entity carries this strategy's connection and read options.
            var result = new WbsValueEntity(
                (ConnectionInfo is EstimateConnectionInfo) ?
                    WbsValueValues.EstimateDBRead(reader) :
                    WbsValueValues.StandardDBRead(reader),
                EntityState.Unchanged)
            {
                ConnectionInfo = ConnectionInfo,
                ReadOptions = ReadOptions,
            };

            return result;
        }

        /// <summary>
        /// Try to read an item that uses the specified Wbs value.
        /// </summary>
        /// <param name="entities">
        /// Wbs-related entities to read item references for.
        /// </param>
        /// <returns>
        /// An <see cref="IEnumerable"/>&lt;<see cref="ItemEntity"/>&gt;.
        /// </returns>
        private IEnumerable<ItemEntity> ReadEntitiesReferencingWbsValuesSimple(ICollection<WbsValueEntity> entities)
        {
            // With no entities, returns at once without building a strategy or running a query.
            if(entities.Count == 0)
            {
                return Array.Empty<ItemEntity>();
            }

            // When ReadOptions is set, ReadWithType is called on that same object, so the added
            // type stays on this strategy's options after this call returns. Only a null
            // ReadOptions gets a fresh object.
            var readOptions = ReadOptions ?? new EntityReadOptions();
            readOptions.ReadWithType(typeof(WbsValueEntity));

            SqlItemServiceStrategy dependentStrategy;
            // The item strategy must match the connection kind. Any connection that is not an
            // EstimateConnectionInfo is cast to StandardDBConnectionInfo, and the cast throws if
            // it is neither.
            if (ConnectionInfo is EstimateConnectionInfo estimateConnectionInfo)
            {
                dependentStrategy = (SqlItemServiceStrategy)ServiceStrategyFactory.CreateEstimateItemServiceStrategy(
                    estimateConnectionInfo, readOptions, ReadCache);
            }
            else
            {
                dependentStrategy = (SqlItemServiceStrategy)ServiceStrategyFactory.CreateStandardDBItemServiceStrategy(
                    (StandardDBConnectionInfo)ConnectionInfo, readOptions, ReadCache);
            }

            // A SortedSet drops duplicate Ids, so each value is sent in the table parameter only
            // once.
            var ids = new SortedSet<int>(entities.Select(e => e.Id));
            return this.UseIdentityTableParameter(ids, (idsParameter) => 
            {
                DbParameter[] parameters =
                {
                    idsParameter,
                    Helper.CreateEstimateIdParameter()
                };
                return dependentStrategy.ReadItems("[dbo].[est_WbsValue_SelectReferencedByIdentitiesTable]", parameters);
            });
        }

        /// <summary>
        /// Read entities related to a collection of <see cref="WbsDefinitionEntity"/> objects.
        /// </summary>
        /// <param name="entities">
        /// The entities for which to read values.
        /// </param>
        private void ReadDefinitionRelatedEntities(ICollection<WbsDefinitionEntity> entities)
        {
            if (WbsDefinitionEntity.ShouldReadWithValues(ReadOptions))
            {
                // Every definition first gets a fresh, empty Values collection, so one with no
                // stored values ends up with an empty collection, not null. If two definitions
                // share a WbsIndex, only the first one goes into the map and receives values; the
                // later one keeps its empty collection.
                var entityMap = new Dictionary<int, WbsDefinitionEntity>(entities.Count);
                foreach (var entity in entities)
                {
                    entity.Values = new WbsValueEntityCollection();
                    if (!entityMap.ContainsKey(entity.WbsIndex))
                        entityMap.Add(entity.WbsIndex, entity);
                }

                ReadWbsValues(entityMap);

                foreach (var entity in entities)
                {
                    ReadValueRelatedEntities(entity.Values);
                }
            }

            // Units are resolved by name through the read cache, one lookup per definition.
            if (WbsDefinitionEntity.ShouldReadWithUnit(ReadOptions))
            {
                foreach (var entity in entities)
                {
                    entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
                }
            }
        }

        /// <summary>
        /// Read entities related to a <see cref="WbsDefinitionEntity"/>.
        /// </summary>
        /// <param name="entity">
        /// The entity for which to read values.
        /// </param>
        private void ReadDefinitionRelatedEntities(
            WbsDefinitionEntity entity
            )
        {
            // A null entity, as returned when no definition was found, is passed through
            // untouched.
            if (entity == null)
                return;

            if (WbsDefinitionEntity.ShouldReadWithValues(ReadOptions))
            {
                // Replaces any existing Values with a fresh read for this definition's index.
                entity.Values = ReadWbsValues(entity.WbsIndex);
            }

            if (WbsDefinitionEntity.ShouldReadWithUnit(ReadOptions))
            {
                entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
            }
        }

        /// <summary>
        /// Read related entities for a collection of value entities.
        /// </summary>
        /// <param name="entities">
        /// The collection of value entities to read related entities for.
        /// </param>
        private void ReadValueRelatedEntities(
            ICollection<WbsValueEntity> entities
            )
        {

            // Units are resolved only when the read options ask for them; otherwise Unit is left
            // as it was.
            if (WbsValueEntity.ShouldReadWithUnit(ReadOptions))
            {
                foreach (var entity in entities)
                {
                    entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
                }
            }
        }

        #endregion

        #endregion

        #region Helper Classes

        #region WbsDefinitionEntityWriterPolicy

        /// <summary>
        /// A policy used to write <see cref="WbsDefinitionEntity"/> objects to a database connection.
        /// </summary>
        internal sealed class WbsDefinitionEntityWriterPolicy
            : SqlEntityWriterPolicy<WbsDefinitionEntity>
        {

            #region Methods

            /// <summary>
            /// Write the changes to a collection of entities to their underlying data store.
            /// </summary>
            /// <param name="context">
            /// The context of the current operation.
            /// </param>
            /// <param name="helper">
            /// A <see cref="SqlCrudHelper"/> that should be used for performing write operations.
            /// </param>
            /// <param name="transaction">
            /// A <see cref="SqlTransaction"/> object that is in effect for the operation, or null if
            /// there is no transaction in effect.
            /// </param>
            /// <param name="entitiesInfo">
            /// The entities that must have their changes written, and their types.
            /// </param>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // An EstimateDBConnectionInfo writes through the multi-estimate procedure, with
                // one table row per entity that carries its estimate id. Every other connection
                // uses the bulk insert and update procedures.
                if (helper.ConnectionInfo is EstimateDBConnectionInfo)
                {
                    InsertOrUpdateEntitiesMultiEstimate(
                        context,
                        helper,
                        transaction,
                        entitiesInfo,
                        string.Empty,
                        "[dbo].[est_WbsDefinition_MultiEstUpdate]",
                        WbsDefinitionValues.MultiEstimateCreateTableValuedParameterColumns,
                        (entity, rowId, estimateId, rows) =>
                        {
                            entity.CurrentValues.MultiEstimateAddTableValuedParameterRow(rowId, estimateId, rows);
                        },
                        (entity, id) => 
                        {
                            entity.Id = id;
                        });
                }
                else
                {
                    InsertOrUpdateEntities(
                        context,
                        helper,
                        transaction,
                        entitiesInfo,
                        "[dbo].[est_WbsDefinition_BulkUpdate]",
                        "[dbo].[est_WbsDefinition_BulkInsert]",
                        WbsDefinitionValues.EstimateDBCreateTableValuedParameterColumns,
                        WbsDefinitionValues.StandardDBCreateTableValuedParameterColumns,
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, id) =>
                        {
                            entity.Id = id;
                        },
                        20,
                        DefaultMaximumInsertOrUpdateBatchSize);
                }
            }

            /// <summary>
            /// Insert or update an entity.
            /// </summary>
            /// <param name="context">
            /// The context of the operation.
            /// </param>
            /// <param name="helper">
            /// The helper to use to perform operations.
            /// </param>
            /// <param name="transaction">
            /// The transaction to use to perform operations, if one exists.
            /// </param>
            /// <param name="entity">
            /// The entity to insert or update.
            /// </param>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                WbsDefinitionEntity entity)
            {
                InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    (id) => { entity.Id = id; },
                    entity,
                    "WbsDefinition",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Delete an entity.
            /// </summary>
            /// <param name="helper">
            /// The helper to use to perform operations.
            /// </param>
            /// <param name="transaction">
            /// The transaction to use to perform operations, if one exists.
            /// </param>
            /// <param name="entity">
            /// The entity to delete.
            /// </param>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, WbsDefinitionEntity entity)
            {
                // Definitions cannot be deleted through this policy; any attempt throws
                // NotSupportedException.
                throw new NotSupportedException();
            }

            #endregion

        }

        #endregion

        #region WbsValueEntityWriterPolicy

        /// <summary>
        /// A policy used to write <see cref="WbsValueEntity"/> objects to a database connection.
        /// </summary>
        internal sealed class WbsValueEntityWriterPolicy
            : SqlEntityWriterPolicy<WbsValueEntity>
        {

            #region Methods

            /// <summary>
            /// Chooses the batch limits before writing. If two or more entities in this write have
            /// a changed Value, the minimum is 0 and the maximum is Int32.MaxValue, so the whole
            /// set is written together in one batch, however small or large. Otherwise the usual
            /// limits of 20 and DefaultMaximumInsertOrUpdateBatchSize apply.
            /// </summary>
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                bool containsBothModified = TwoOrMoreValuesModified(entitiesInfo);
                int minimumBatchSize = (containsBothModified ? 0 : 20);
                int maximumBatchSize = (containsBothModified ? Int32.MaxValue : DefaultMaximumInsertOrUpdateBatchSize);

                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_WbsValue_BulkUpdate]",
                    "[dbo].[est_WbsValue_BulkInsert]",
                    WbsValueValues.EstimateDBCreateTableValuedParameterColumns,
                    WbsValueValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) =>
                    {
                        entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                    },
                    (entity, rowId, rows) =>
                    {
                        entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows);
                    },
                    (entity, id) =>
                    {
                        entity.Id = id;
                    },
                    minimumBatchSize,
                    maximumBatchSize);
            }

            public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Deletes by Id in batches, with a minimum batch size of 5 and the default
                // maximum.
                DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    (entity) => { return entity.Id; },
                    "[dbo].[est_WbsValue_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }
                        
            /// <summary>
            /// Insert or update an entity.
            /// </summary>
            /// <param name="context">
            /// The context of the operation.
            /// </param>
            /// <param name="helper">
            /// The helper to use to perform operations.
            /// </param>
            /// <param name="transaction">
            /// The transaction to use to perform operations, if one exists.
            /// </param>
            /// <param name="entity">
            /// The entity to insert or update.
            /// </param>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                WbsValueEntity entity)
            {
                InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    (id) => { entity.Id = id; },
                    entity,
                    "WbsValue",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Delete an entity.
            /// </summary>
            /// <param name="helper">
            /// The helper to use to perform operations.
            /// </param>
            /// <param name="transaction">
            /// The transaction to use to perform operations, if one exists.
            /// </param>
            /// <param name="entity">
            /// The entity to delete.
            /// </param>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, WbsValueEntity entity)
            {
                if (helper == null)
                    throw new ArgumentNullException("helper");
                if (entity == null)
                    throw new ArgumentNullException("entity");

                // An entity whose Id is 0 or less is skipped without a database call.
                if (entity.Id > 0)
                {
                    DbParameter[] parameters = new DbParameter[]
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("WbsValueId", entity.Id)
                    };

                    helper.ExecuteNonReaderStoredProcedure(
                        transaction,
                        "[dbo].[est_WbsValue_Delete]",
                        parameters);
                }
            }

            /// <summary>
            /// Returns true as soon as a second entity with IsValueModified is found, so it does
            /// not scan the rest. Entities changed only in other fields are not counted. Every
            /// entry must hold a WbsValueEntity, or the cast throws InvalidCastException.
            /// </summary>
            private static bool TwoOrMoreValuesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                int valuesModifiedCount = 0;

                foreach (var entityInfo in entitiesInfo)
                {
                    var entity = (WbsValueEntity)entityInfo.Entity;
                    if (entity.IsValueModified)
                    {
                        valuesModifiedCount++;
                        if (valuesModifiedCount >= 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            #endregion
        }

        #endregion

        #endregion

    }

    #endregion

}
