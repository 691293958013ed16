/*
 * Reads an estimate's assemblies and their detail rows from SQL Server through Helper, then fills
 * in related objects according to ReadOptions. Every public read adds an EstimateId parameter,
 * maps rows with ReadAssemblyEntity or ReadDetailEntity, and passes the result to a
 * ReadRelatedEntities overload. The collection overload loads all of the estimate's details in one
 * query and groups them by AssemblyId. The single-entity overload calls ReadAssemblyDetails(int)
 * once per assembly. Items, units and phases are attached to details through an item service
 * strategy and the shared ReadCache. SetCombinedAssemblyId assigns combined ids one at a time or
 * in bulk, and the nested writer policy maps inserts, updates and deletes to stored procedures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;

namespace DorriVia.Data.SqlClient
{
    internal sealed class SqlEstimateAssemblyServiceStrategy
        : SqlAssemblyServiceStrategy, IEstimateAssemblyServiceStrategy
    {
        internal SqlEstimateAssemblyServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo connectionInfo,
            EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache) { }

        /// <summary>
        /// The constructor only accepts an EstimateConnectionInfo, so this cast relies on the base
        /// property returning the object passed in.
        /// </summary>
        internal new EstimateConnectionInfo ConnectionInfo { get { return (EstimateConnectionInfo)base.ConnectionInfo; } }

        /// <summary>
        /// Two statements run in one batch, and the count comes first. ReadAssemblies pairs this
        /// with a callback that sets the collection's Capacity, so the count must be the first
        /// result.
        /// </summary>
        private static string ReadAssembliesQueryText
        {
            get
            {
                string queryText = "SELECT COUNT(*) FROM [dbo].[Assembly] WHERE [EstimateId] = @EstimateId;";
                queryText += "EXECUTE [dbo].[est_Assembly_Select]@EstimateId = @EstimateId;";
                return queryText;
            }
        }

        #region IEstimateAssemblyServiceStrategy Members

        /// <summary>
        /// A non-positive id returns an empty collection without touching the database. Otherwise
        /// the assembly's details are read through a procedure and their items are linked. The
        /// single-entity ReadRelatedEntities also uses this method to fill Details.
        /// </summary>
        public AssemblyDetailEntityCollection ReadAssemblyDetails(int assemblyId)
        {
            if (assemblyId <= 0)
            {
                return new AssemblyDetailEntityCollection();
            }

            var parms = new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("AssemblyId", assemblyId) };
            var entities = new AssemblyDetailEntityCollection();
            Helper.ReadMultipleFromStoredProcedure("[dbo].[est_AssemblyDetail_SelectByAssemblyId]", parms, entities, ReadDetailEntity);
            // The details collection is wrapped in an array because the linking overload takes a
            // sequence of detail collections. Items are fetched for this one assembly only.
            ReadRelatedEntities(new[] { entities }, (strategy) => strategy.ReadItemsForAssembly(assemblyId));

            return entities;
        }

        /// <summary>
        /// Reads every assembly of the estimate and sorts them by Name using the current culture,
        /// ignoring case. For example "beam" and "Anchor" become "Anchor", "beam". The sort happens
        /// before related entities are loaded.
        /// </summary>
        public EstimateAssemblyEntityCollection ReadAssemblies()
        {
            var entities = new EstimateAssemblyEntityCollection();

            var parms = new[] { Helper.CreateEstimateIdParameter() };
            Helper.ReadMultipleFromCommandTextWithCount(ReadAssembliesQueryText, parms, entities, capacity => { entities.Capacity = capacity; }, ReadAssemblyEntity);
            entities.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
            ReadRelatedEntities(entities);

            return entities;
        }

        public EstimateAssemblyEntityCollection ReadAssembliesInGroup(string groupAssemblyName)
        {
            var entities = new EstimateAssemblyEntityCollection();
            // The group name is sent as a 20-character parameter, which matches the Name width
            // used elsewhere in this class.
            var parms = new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("GroupAssemblyName", groupAssemblyName, 20) };
            Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Assembly_SelectByGroupAssemblyName]", parms, entities, ReadAssemblyEntity);
            entities.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
            ReadRelatedEntities(entities);

            return entities;
        }

        /// <summary>
        /// Reads the assemblies whose Name matches exactly, and they are not sorted. One match uses
        /// the single-entity overload, which reads details per assembly through a procedure.
        /// Several matches use the collection overload, which reads all of the estimate's details
        /// in one query. No match skips related loading.
        /// </summary>
        public EstimateAssemblyEntityCollection ReadAssemblies(string assemblyName)
        {
            var parms = new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("Name", assemblyName, 20) };
            var entities = new EstimateAssemblyEntityCollection();
            const string queryText = @"
SELECT
    [AssemblyId],
    [Name],
    [Description],
    [IsGroup],
    [UnitName],
    [Note],
    [Calculation],
    [ProdRate],
    [ProdRateUnitName],
    [AttachNotesToItems],
    [HelpTypeCode],
    [HelpAttachment],
    [AuditDate],
    [IsTakenOff],
    [IsFromDatabase],
    [AssemblyQuantity],
    [TakeoffAuditId],
    [CombinedAssemblyId],
    [ParentDataSourceId]
FROM
    [dbo].[Assembly]
WHERE
    [EstimateId] = @EstimateId " + " AND [Name] = @Name";

            Helper.ReadMultipleFromCommandText(queryText, parms, entities, ReadAssemblyEntity);
            if (entities.Count == 1)
            {
                ReadRelatedEntities(entities[0]);
            }
            else if (entities.Count > 0)
            {
                ReadRelatedEntities(entities);
            }

            return entities;
        }

        public EstimateAssemblyEntity ReadGroupAssembly(string assemblyName)
        {
            var parms = new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("Name", assemblyName, 20) };
            // A missing row comes back as whatever the helper returns for no match. If that is
            // null, ReadRelatedEntities returns at once and the null passes through to the caller.
            var entity = Helper.ReadSingleFromStoredProcedure("[dbo].[est_Assembly_SelectGroupAssembly]", parms, ReadAssemblyEntity);
            ReadRelatedEntities(entity);

            return entity;
        }

        public EstimateAssemblyEntity ReadAssemblyById(int assemblyId)
        {
            // Non-positive ids short-circuit to null, so no query runs for entities that were
            // never saved.
            if (assemblyId <= 0)
            {
                return null;
            }

            var parms = new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("AssemblyId", assemblyId) };
            var entity = Helper.ReadSingleFromStoredProcedure("[dbo].[est_Assembly_SelectById]", parms, ReadAssemblyEntity);
            ReadRelatedEntities(entity);

            return entity;
        }

        public void SetCombinedAssemblyId(EstimateAssemblyEntity entity)
        {
            // An entity that already has a positive combined id keeps it, so this call does
            // nothing when repeated.
            if (entity == null || entity.CombinedAssemblyId > 0)
            {
                return;
            }

            var parms = new[]
            {
                Helper.CreateParameter("Name", entity.Name, 20),
                Helper.CreateParameter("Description", entity.Description, 260),
                Helper.CreateParameter("UnitName", entity.UnitName, 8),
                Helper.CreateParameter("StandardDBLinkId", entity.StandardDBLinkId),
                Helper.CreateEstimateIdParameter()
            };
            // The procedure's scalar result becomes the combined id.
            entity.CombinedAssemblyId = Helper.ExecuteStoredProcedureCommand("[dbo].[est_Assembly_GetCombinedAssemblyId]", parms, command => (int)command.ExecuteScalar());
        }

        /// <summary>
        /// Bulk version of the single-entity method. Each entity is sent as one table row keyed by
        /// its list index. Rows the procedure matches get an existing id, and the rest are numbered
        /// upward from the output value. Unlike the single version, entities that already have an
        /// id are not skipped. Unit and StandardDBLink come from the related objects here.
        /// </summary>
        public void SetCombinedAssemblyId(IList<EstimateAssemblyEntity> entities)
        {
            using (var inputTable = new DataTable())
            {
                // Invariant locale keeps the table's culture-sensitive behavior independent of the
                // current thread culture.
                inputTable.Locale = CultureInfo.InvariantCulture;
                AddSetCombinedAssemblyIdColumns(inputTable.Columns);
                inputTable.MinimumCapacity = entities.Count;
                var rows = inputTable.Rows;
                for (var i = 0; i < entities.Count; i++)
                {
                    var entity = entities[i];
                    var unitName = entity.Unit?.Name;
                    var standardDbLinkId = entity.StandardDBLink?.StandardDBId;
                    // Values must follow the column order set in AddSetCombinedAssemblyIdColumns:
                    // Ordinal, Name, Description, UnitName, ParentGlobalDataSourceId. The index i
                    // is stored as Ordinal so results can be mapped back into entities.
                    rows.Add(i, entity.Name, entity.Description, unitName, standardDbLinkId);
                }

                // Kept in a local so its value can be read after the command has run.
                var nextCombinedAssemblyIdParm = Helper.CreateIntOutParameter("NextCombinedAssemblyId");
                var parameters = new[]
                {
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateStructuredParameter("InputTable", inputTable),
                    nextCombinedAssemblyIdParm
                };
                Helper.ExecuteCommand(
                    "[dbo].[est_Assembly_GetExistingCombinedAssemblyIds]",
                    CommandType.StoredProcedure,
                    parameters,
                    command =>
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 0 echoes the Ordinal sent in, so it indexes straight back
                                // into the same entities list. Column 1 is the combined id found
                                // for that row.
                                var i = reader.GetInt32(0);
                                entities[i].CombinedAssemblyId = reader.GetInt32(1);
                            }
                        }

                        // this function is only required for its side effects, so return a dummy value of 0;
                        return 0;
                    });

                // SqlCommand fills output parameters only after the data reader is closed, which
                // is why this read comes after the command callback has disposed the reader.
                var nextCombinedAssemblyId = (int)nextCombinedAssemblyIdParm.Value;
                // A non-positive next id leaves the unmatched entities at their current
                // CombinedAssemblyId.
                if (nextCombinedAssemblyId <= 0)
                {
                    return;
                }

                // Entities still without an id get consecutive values. For example, with A, B and
                // C, where B was matched to 7 and the next id is 12, A becomes 12 and C becomes
                // 13.
                foreach (var entity in entities)
                {
                    if (entity.CombinedAssemblyId <= 0)
                    {
                        entity.CombinedAssemblyId = nextCombinedAssemblyId;
                        nextCombinedAssemblyId++;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Reads by a table of identities and loads related entities for the whole set.
        /// ToDictionary throws if two rows share an Id.
        /// </summary>
        public override IDictionary<int, AssemblyEntity> ReadAssemblies(ICollection<int> identities)
        {
            var entities = new EstimateAssemblyEntityCollection();
            const string procedureName = "[dbo].[est_Assembly_SelectByIdentitiesTable]";
            Helper.ReadMultipleFromStoredProcedureByIdentities(
                procedureName, identities, entities, ReadAssemblyEntity);
            ReadRelatedEntities(entities);
            return entities.ToDictionary(e => e.Id, e => (AssemblyEntity)e);
        }

        /// <summary>
        /// Groups items by their AssemblyDetailId. Items with a detail id of zero or less are left
        /// out. For example, items with detail ids 4, 4, 0 and 9 give {4: two items, 9: one item}.
        /// </summary>
        private static IDictionary<int, IList<EstimateItemEntity>> CreateItemsToAssemblyDetailIdMap(IEnumerable<EstimateItemEntity> entities)
        {
            var result = new Dictionary<int, IList<EstimateItemEntity>>();

            foreach (var entity in entities)
            {
                var detailId = entity.CurrentValues.AssemblyDetailId;
                if (detailId > 0)
                {
                    IList<EstimateItemEntity> itemEntities;
                    if (!result.TryGetValue(detailId, out itemEntities))
                    {
                        itemEntities = new List<EstimateItemEntity>();
                        result.Add(detailId, itemEntities);
                    }
                    itemEntities.Add(entity);
                }
            }

            return result;
        }

        /// <summary>
        /// Column widths match the parameter sizes used by the single-entity SetCombinedAssemblyId
        /// (20, 260, 8). Name and Description disallow nulls, so rows.Add rejects a null value in
        /// either.
        /// </summary>
        private static void AddSetCombinedAssemblyIdColumns(DataColumnCollection columns)
        {
            var ordinalColumn = columns.Add("Ordinal", typeof(int));
            ordinalColumn.AllowDBNull = false;
            var nameColumn = columns.Add("Name");
            nameColumn.AllowDBNull = false;
            nameColumn.MaxLength = 20;
            var descriptionColumn = columns.Add("Description");
            descriptionColumn.AllowDBNull = false;
            descriptionColumn.MaxLength = 260;
            var unitNameColumn = columns.Add("UnitName");
            unitNameColumn.AllowDBNull = true;
            unitNameColumn.MaxLength = 8;
            var parentGlobalDataSourceIdColumn = columns.Add("ParentGlobalDataSourceId", typeof(Guid));
            parentGlobalDataSourceIdColumn.AllowDBNull = true;
        }

        /// <summary>
        /// Empty input returns early. Otherwise the base relations load first, then details, then
        /// standard DB links, each gated by ReadOptions.
        /// </summary>
        private void ReadRelatedEntities(ICollection<EstimateAssemblyEntity> entities)
        {
            if (entities.Count == 0)
            {
                return;
            }

            ReadBaseRelatedEntities(entities);

            if (AssemblyEntity.ShouldReadWithDetails(ReadOptions))
            {
                ReadAssemblyDetails(entities);
            }

            if (EstimateAssemblyEntity.ShouldReadWithStandardDBLink(ReadOptions))
            {
                ReadCache.ResolveStandardDBLinks(ServiceStrategyFactory, entities);
            }
        }

        /// <summary>
        /// Only the first entity for each Id is mapped and given a fresh Details collection. Detail
        /// rows are routed to those mapped entities.
        /// </summary>
        private void ReadAssemblyDetails(ICollection<EstimateAssemblyEntity> entities)
        {
            var entitiesMap = new Dictionary<int, AssemblyEntity>();
            foreach (var entity in entities)
            {
                if (!entitiesMap.ContainsKey(entity.Id))
                {
                    entity.Details = new AssemblyDetailEntityCollection();
                    entitiesMap.Add(entity.Id, entity);
                }
            }

            // The query selects every detail row of the estimate, not just those of the given
            // assemblies. Rows whose AssemblyId is not in the map are dropped in the add callback.
            var queryText = @"
SELECT
    [AssemblyDetailId],
    [AssemblyId],
    [PhaseCode],
    [ItemCode],
    [Ordinality],
    [Factor],
    [CalculationCode],
    [Formula],
    [Calculation],
    [DetailType],
    [ItemTableName],
    [SelectAtTakeoffDescription],
    [SelectAtTakeoffUnitOfMeasure]
FROM
    [dbo].[AssemblyDetail]
WHERE
    [EstimateId] = @EstimateId ";
            // Ordering by Ordinality means each assembly's Details collection is filled in ordinal
            // order as rows are appended.
            queryText += " ORDER BY [Ordinality]";

            var parms = new[] { Helper.CreateEstimateIdParameter() };
            // The first callback adds a detail to its parent when the parent's AssemblyId is
            // mapped. The second callback empties every mapped Details collection.
            Helper.ReadMultipleFromCommandText(queryText, parms, entitiesMap, ReadDetailEntity, (collection, value) =>
            {
                AssemblyEntity parentEntity;
                if (collection.TryGetValue(value.CurrentValues.AssemblyId, out parentEntity))
                {
                    // AddIgnoreReadOnly is used so rows can be added even when the collection
                    // would otherwise reject changes.
                    parentEntity.Details.AddIgnoreReadOnly(value);
                }
            }, collection =>
            {
                foreach (var parentEntity in collection.Values)
                {
                    parentEntity.Details.Clear();
                }
            });

            var detailCollections = entities.Select(e => e.Details);
            // Items are fetched once for all of the estimate's details, and then every assembly's
            // details are linked to them.
            ReadRelatedEntities(detailCollections, (strategy) => strategy.ReadItemsForAssemblyDetails());
        }

        /// <summary>
        /// Links items, units and phases to details. The item strategy is only created and queried
        /// when at least one item-related option is on. Otherwise the lookup map stays empty and
        /// every item lookup yields null.
        /// </summary>
        private void ReadRelatedEntities(IEnumerable<IEnumerable<AssemblyDetailEntity>> detailCollections, Func<IEstimateItemServiceStrategy, IEnumerable<EstimateItemEntity>> getItemsFunc)
        {
            var shouldReadWithItemDetailEntity = AssemblyItemDetailEntity.ShouldReadWithItemEntity(ReadOptions)
                || ReadOptions != null
                && ReadOptions.ShouldReadWith(typeof(EstimateAssemblyItemDetailEntity), typeof(EstimateItemEntity), "ItemEntity");
            var shouldReadWithItemTableItems = EstimateAssemblyItemTableDetailEntity.ShouldReadWithItems(ReadOptions);
            var shouldReadWithSelectAtTakeoffItems = EstimateAssemblySelectAtTakeoffDetailEntity.ShouldReadWithItems(ReadOptions);

            // An empty map by default lets TryGetValue below yield null instead of needing a
            // separate check.
            IDictionary<int, IList<EstimateItemEntity>> assemblyDetailIdToItemEntitiesMap = new Dictionary<int, IList<EstimateItemEntity>>();
            if (shouldReadWithItemDetailEntity || shouldReadWithItemTableItems || shouldReadWithSelectAtTakeoffItems)
            {
                var itemServiceStrategy = ServiceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, ReadCache);
                assemblyDetailIdToItemEntitiesMap = CreateItemsToAssemblyDetailIdMap(getItemsFunc.Invoke(itemServiceStrategy));
            }

            foreach (var detailCollection in detailCollections)
            {
                foreach (var detailEntity in detailCollection)
                {
                    // The unit is resolved through the shared cache by name, so details with the
                    // same unit name share one lookup.
                    var shouldReadWithSelectUnit =
                        AssemblySelectAtTakeoffDetailEntity.ShouldReadWithSelectAtTakeoffUnit(ReadOptions);
                    if (shouldReadWithSelectUnit)
                    {
                        detailEntity.SelectAtTakeoffUnitInternal = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, detailEntity.SelectAtTakeoffUnitName);
                    }

                    IList<EstimateItemEntity> itemEntities;
                    // When no items are mapped for this detail, itemEntities is left null.
                    assemblyDetailIdToItemEntitiesMap.TryGetValue(detailEntity.Id, out itemEntities);

                    var assemblyItemDetailEntity = detailEntity as EstimateAssemblyItemDetailEntity;
                    if (assemblyItemDetailEntity != null
                        && shouldReadWithItemDetailEntity)
                    {
                        // An item detail links only the first item mapped to its id, or null if
                        // there are none.
                        assemblyItemDetailEntity.ItemEntity = itemEntities != null && itemEntities.Count > 0
                            ? itemEntities[0]
                            : null;
                    }

                    var assemblyItemTableDetailEntity = detailEntity as EstimateAssemblyItemTableDetailEntity;
                    if (assemblyItemTableDetailEntity != null
                        && shouldReadWithItemTableItems)
                    {
                        // Item-table and select-at-takeoff details each get their own collection
                        // whose ParentEntity is the detail, filled with every mapped item.
                        var items = new EstimateItemEntityCollection { ParentEntity = detailEntity };
                        items.AddRange(itemEntities);
                        assemblyItemTableDetailEntity.Items = items;
                    }

                    var assemblySelectAtTakeoffDetailEntity = detailEntity as EstimateAssemblySelectAtTakeoffDetailEntity;
                    if (assemblySelectAtTakeoffDetailEntity != null
                        && shouldReadWithSelectAtTakeoffItems)
                    {
                        var items = new EstimateItemEntityCollection { ParentEntity = detailEntity };
                        items.AddRange(itemEntities);
                        assemblySelectAtTakeoffDetailEntity.Items = items;
                    }

                    // The phase is resolved when either the default-phase option or the item-phase
                    // option is set.
                    var shouldReadWithPhase =
                        AssemblySelectAtTakeoffDetailEntity.ShouldReadWithDefaultPhase(ReadOptions) ||
                        AssemblyItemDetailEntity.ShouldReadWithPhase(ReadOptions);
                    if (shouldReadWithPhase)
                    {
                        detailEntity.PhaseInternal = ReadCache.PhaseCache.Resolve(ServiceStrategyFactory, detailEntity.PhaseCode);
                    }
                }
            }
        }

        /// <summary>
        /// Single-entity counterpart of the collection overload. Details are read with a separate
        /// procedure call for this assembly instead of the estimate-wide query.
        /// </summary>
        private void ReadRelatedEntities(EstimateAssemblyEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            ReadBaseRelatedEntities(entity);

            if (AssemblyEntity.ShouldReadWithDetails(ReadOptions))
            {
                entity.Details = ReadAssemblyDetails(entity.Id);
            }

            if (EstimateAssemblyEntity.ShouldReadWithStandardDBLink(ReadOptions))
            {
                ReadCache.ResolveStandardDBLink(ServiceStrategyFactory, entity);
            }
        }

        /// <summary>
        /// Entities are created as Unchanged and stamped with this strategy's connection info and
        /// read options, which later reads on the entity use.
        /// </summary>
        private EstimateAssemblyEntity ReadAssemblyEntity(IDataRecord reader)
        {
            var entityValues = Data.EntityValues.EstimateAssemblyValues.EstimateDBRead(reader);
            var entity = new EstimateAssemblyEntity(entityValues, EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
            return entity;
        }

        /// <summary>
        /// DetailType selects which subclass is built. Any kind not listed here produces null.
        /// </summary>
        private AssemblyDetailEntity ReadDetailEntity(IDataRecord reader)
        {
            var entityValues = Data.EntityValues.AssemblyDetailValues.EstimateDBRead(reader);
            switch (entityValues.DetailType)
            {
                case AssemblyItemDetailEntity.DetailKind:
                    return new EstimateAssemblyItemDetailEntity(entityValues, EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
                case AssemblyItemTableDetailEntity.DetailKind:
                    return new EstimateAssemblyItemTableDetailEntity(entityValues, EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
                case AssemblySelectAtTakeoffDetailEntity.DetailKind:
                    return new EstimateAssemblySelectAtTakeoffDetailEntity(entityValues, EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
                default:
                    return null;
            }
        }

        #region Delegate Classes

        /// <summary>
        /// Write policy for estimate assemblies. Batch inserts and updates go through bulk
        /// procedures, while single rows use the generic InsertOrUpdate and the est_Assembly_Delete
        /// procedure.
        /// </summary>
        internal sealed class EstimateAssemblyEntityWriterPolicy
            : SqlEntityWriterPolicy<EstimateAssemblyEntity>
        {
            internal const int BulkDeleteCount = 5;

            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
                SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Rows are built from each entity's CurrentValues with the column layout from
                // EstimateAssemblyValues. The id callback writes the database-assigned identity
                // back into entity.Id.
                InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
                    "[dbo].[est_Assembly_BulkUpdate]", "[dbo].[est_Assembly_BulkInsert]",
                    Data.EntityValues.EstimateAssemblyValues.EstimateDBCreateTableValuedParameterColumns, null,
                    (entity, rowId, rows) =>
                    {
                        entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                    },
                    null,
                    (entity, id) =>
                    {
                        entity.Id = id;
                    },
                    20, 
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Entities are identified by Id, and BulkDeleteCount and the default batch size
                // are handed to the base helper.
                DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_Assembly_BulkDelete]",
                    BulkDeleteCount,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, EstimateAssemblyEntity entity)
            {
                // The single-row path passes a callback that stores the id the database returns
                // into the entity.
                InsertOrUpdate(context, helper, transaction, id => { entity.Id = id; }, entity, "Assembly",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, EstimateAssemblyEntity entity)
            {
                // A null helper or entity throws ArgumentNullException before any database work.
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }

                // Entities with no positive Id were never stored, so no delete is sent for them.
                if (entity.Id > 0)
                {
                    const string procedureName = "[dbo].[est_Assembly_Delete]";
                    var parms = new[] { helper.CreateEstimateIdParameter(), helper.CreateParameter("AssemblyId", entity.Id) };
                    helper.ExecuteNonReaderStoredProcedure(transaction, procedureName, parms);
                }
            }
        }

        #endregion
    }
}
