/*
 * Loads assembly records and their details, variables, item tables and items from a SQL Server
 * standard database, and writes assembly rows back through stored procedures. Each public read
 * builds its query or stored procedure parameters, turns rows into entities through
 * ReadAssemblyEntity or ReadDetailEntity, and then passes the results to a ReadRelatedEntities
 * overload. Those overloads add the entities to the shared ReadCache and load related data only
 * when ReadOptions asks for it. Detail loading runs in a fixed order: units and phases first, then
 * item tables, then items, because item codes inside item tables can only be gathered once those
 * tables are attached. The nested writer policy inserts or updates assemblies, routing rows with a
 * changed name to separate procedures, and refuses deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Sage.Linq;

namespace DorriVia.Data.SqlClient
{
    using EntityValues;

    /// <summary>
    /// Standard-database assembly reader; it relies on the base class for Helper, ReadCache,
    /// ReadOptions and ServiceStrategyFactory.
    /// </summary>
    internal sealed class SqlStandardDBAssemblyServiceStrategy : SqlAssemblyServiceStrategy, IStandardDBAssemblyServiceStrategy
    {
        internal SqlStandardDBAssemblyServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory,
            StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache) { }

        /// <summary>
        /// Hides the base property with a typed view; the cast holds because the constructor
        /// accepts only a StandardDBConnectionInfo and hands it to base.
        /// </summary>
        internal new StandardDBConnectionInfo ConnectionInfo => (StandardDBConnectionInfo)base.ConnectionInfo;

        /// <summary>
        /// Two statements in one batch: the first returns the total row count, which ReadAssemblies
        /// uses to pre-size the collection, and the second returns the assembly rows.
        /// </summary>
        private static string ReadAssembliesQueryText => 
            $@"SELECT COUNT(*) FROM [dbo].[Assembly];" +
            $@"EXECUTE [dbo].[est_Assembly_Select];";

        /// <summary>
        /// Reads every assembly, sorts them by name and loads whatever related data ReadOptions
        /// requests.
        /// </summary>
        public StandardDBAssemblyEntityCollection ReadAssemblies()
        {
            StandardDBAssemblyEntityCollection entities = new StandardDBAssemblyEntityCollection();
            // The capacity lambda receives the count from the batch's first statement, so the list
            // is sized once before any rows are added.
            Helper.ReadMultipleFromCommandTextWithCount(ReadAssembliesQueryText, null, entities,
                capacity => entities.Capacity = capacity, ReadAssemblyEntity);

            // Sorting happens before related data is loaded, so callers always get name order no
            // matter what row order the procedure returns.
            OrderAssemblies(entities);
            ReadRelatedEntities(entities);

            return entities;
        }

        /// <summary>
        /// Reads the assemblies that belong to one group assembly, sorted by name.
        /// </summary>
        public StandardDBAssemblyEntityCollection ReadAssembliesInGroup(string groupAssemblyName)
        {
            StandardDBAssemblyEntityCollection entities = new StandardDBAssemblyEntityCollection();
            // The parameter is sized at 20 characters, the same limit used for assembly names
            // throughout this class.
            DbParameter[] inputParameters = new DbParameter[] {
                Helper.CreateParameter(@"GroupAssemblyName", groupAssemblyName, 20)
            };
            Helper.ReadMultipleFromStoredProcedure(@"[dbo].[est_Assembly_SelectByGroupAssemblyName]",
                inputParameters, entities, ReadAssemblyEntity);
            // Uses the same comparison as OrderAssemblies, current culture and case-insensitive,
            // so "beam" and "Beam" sort together.
            entities.ItemsList.Sort(
                (x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
            ReadRelatedEntities(entities);

            return entities;
        }

        /// <summary>
        /// Reads only assemblies whose IsGroup flag is 1. The leading COUNT statement still counts
        /// the whole table, and that count is used only to set capacity.
        /// </summary>
        public StandardDBAssemblyEntityCollection ReadGroupAssemblies()
        {
            string query = $@"SELECT COUNT(*) FROM [dbo].[Assembly];";
            query += $@"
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
    [AuditDate]
FROM
    [dbo].[Assembly] ";

            // The WHERE clause is appended to the base select and ends the second statement.
            query += @" WHERE  [IsGroup] = 1;";

            StandardDBAssemblyEntityCollection entities = new StandardDBAssemblyEntityCollection();
            Helper.ReadMultipleFromCommandTextWithCount(query, null, entities,
                capacity => entities.Capacity = capacity, ReadAssemblyEntity);

            OrderAssemblies(entities);
            ReadRelatedEntities(entities);

            return entities;
        }

        /// <summary>
        /// Looks up one assembly by exact name and returns null for null or empty input, without
        /// querying.
        /// </summary>
        public StandardDBAssemblyEntity ReadAssembly(string assemblyName)
        {
            if (String.IsNullOrEmpty(assemblyName))
                return null;

            DbParameter[] inputParameters = new DbParameter[] {
                Helper.CreateParameter(@"Name", assemblyName, 20)
            };

            // Returns null when no row matches; the ReadRelatedEntities call below then returns
            // immediately.
            StandardDBAssemblyEntity entity = Helper.ReadSingleFromCommandText(@"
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
    [AuditDate]
FROM
    [dbo].[Assembly]
WHERE
    [Name] = @Name ", inputParameters, ReadAssemblyEntity);
            ReadRelatedEntities(entity);

            return entity;
        }

        /// <summary>
        /// Reads many assemblies by name in a single stored-procedure call that takes a
        /// table-valued parameter.
        /// </summary>
        public StandardDBAssemblyEntityCollection ReadAssembliesByName(IEnumerable<string> assemblyNames)
        {
            // A null argument is treated as an empty list, so it ends up in the early return
            // below.
            assemblyNames = assemblyNames ?? new List<string>();
            // Names are normalised with AssemblyEntity.FormatName before deduplication, so two
            // inputs that format the same way produce only one table row.
            HashSet<string> formattedNames = assemblyNames.Select(AssemblyEntity.FormatName).ToHashSet();
            // With no names to look up, an empty collection is returned and no database call is
            // made.
            if (formattedNames.Count == 0)
                return new StandardDBAssemblyEntityCollection();

            // The DataTable only lives for this call; it is disposed after the read and the
            // related-entity loading finish.
            using (DataTable table = new DataTable())
            {
                // Uses the invariant locale and the 20-character Name column so the table's shape
                // does not depend on the current culture.
                table.Locale = CultureInfo.InvariantCulture;
                table.Columns.Add(@"Name", typeof(string)).MaxLength = 20;
                // Pre-sizes the table to the number of distinct names.
                table.MinimumCapacity = formattedNames.Count;
                DataRowCollection rows = table.Rows;
                foreach (string formattedName in formattedNames)
                {
                    rows.Add(formattedName);
                }

                // ExecuteCommand runs the lambda with the prepared command; the lambda reads every
                // returned row and builds the collection from it.
                StandardDBAssemblyEntityCollection entities = Helper.ExecuteCommand(@"[dbo].[est_Assembly_SelectByNames]",
                    CommandType.StoredProcedure, new DbParameter[] { Helper.CreateStructuredParameter(@"InputTable", table) },
                    command =>
                    {
                        StandardDBAssemblyEntityCollection result = new StandardDBAssemblyEntityCollection();
                        // The reader is disposed once the lambda returns, before ordering and
                        // related reads run any further queries.
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                StandardDBAssemblyEntity entity = ReadAssemblyEntity(reader);
                                result.Add(entity);
                            }
                        }
                        return result;
                    });

                OrderAssemblies(entities);
                ReadRelatedEntities(entities);

                return entities;
            }
        }

        /// <summary>
        /// Reads one assembly through the group-assembly procedure; the name goes to the procedure
        /// unchecked, and a missing row gives null.
        /// </summary>
        public StandardDBAssemblyEntity ReadGroupAssembly(string assemblyName)
        {
            DbParameter[] inputParameters = new DbParameter[] {
                Helper.CreateParameter(@"Name", assemblyName, 20)
            };

            StandardDBAssemblyEntity entity = Helper.ReadSingleFromStoredProcedure(
                @"[dbo].[est_Assembly_SelectGroupAssembly]", inputParameters, ReadAssemblyEntity);
            ReadRelatedEntities(entity);

            return entity;
        }

        /// <summary>
        /// Identifiers below 1 return null without a query, because valid ids start at 1.
        /// </summary>
        public StandardDBAssemblyEntity ReadAssemblyById(int assemblyId)
        {
            if (assemblyId < 1)
                return null;

            DbParameter[] inputParameters = new DbParameter[] {
                Helper.CreateParameter(@"AssemblyId", assemblyId)
            };

            StandardDBAssemblyEntity entity = Helper.ReadSingleFromStoredProcedure(
                @"[dbo].[est_Assembly_SelectById]", inputParameters, ReadAssemblyEntity);
            ReadRelatedEntities(entity);

            return entity;
        }

        /// <summary>
        /// Reads the detail rows for a single assembly; a non-positive id gives an empty collection
        /// instead of a query.
        /// </summary>
        public AssemblyDetailEntityCollection ReadAssemblyDetails(int assemblyId)
        {
            if (assemblyId <= 0)
                return new AssemblyDetailEntityCollection();

            DbParameter[] inputParameters = new DbParameter[] {
                Helper.CreateParameter(@"AssemblyId", assemblyId)
            };

            AssemblyDetailEntityCollection entities = new AssemblyDetailEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(@"[dbo].[est_AssemblyDetail_SelectByAssemblyId]",
                inputParameters, entities, ReadDetailEntity);
            // The single collection is wrapped in an array so the batch overload can resolve its
            // units, phases, item tables and items.
            ReadRelatedEntities(new AssemblyDetailEntityCollection[] { entities });

            return entities;
        }

        /// <summary>
        /// Fetches assemblies by id through a table-based stored procedure and returns them keyed
        /// by Id for the base class.
        /// </summary>
        public override IDictionary<int, AssemblyEntity> ReadAssemblies(ICollection<int> identities)
        {
            StandardDBAssemblyEntityCollection entities = new StandardDBAssemblyEntityCollection();
            Helper.ReadMultipleFromStoredProcedureByIdentities(@"[dbo].[est_Assembly_SelectByIdentitiesTable]",
                identities, entities, ReadAssemblyEntity);
            ReadRelatedEntities(entities);

            // ToDictionary needs each returned Id to be distinct; entities are cast up to the base
            // AssemblyEntity type.
            return entities.ToDictionary(e => e.Id, e => (AssemblyEntity)e);
        }

        /// <summary>
        /// Sorts in place by name, current culture and case-insensitive; List.Sort is not stable,
        /// so entries that compare equal may end up in either order.
        /// </summary>
        private static void OrderAssemblies(StandardDBAssemblyEntityCollection entities)
        {
            entities.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Collects the distinct phase/item code pairs needed to load item entities in one call.
        /// Pairs come from assembly details when readAssemblyItem is set, and from the rows of
        /// already loaded item tables when readItemTableDetailItem is set.
        /// </summary>
        private static ISet<PhaseCodeItemCode> GetPhaseItemCodes(IEnumerable<IEnumerable<AssemblyDetailEntity>> detailCollections,
            bool readAssemblyItem, bool readItemTableDetailItem)
        {
            HashSet<PhaseCodeItemCode> codes = new HashSet<PhaseCodeItemCode>();

            foreach (IEnumerable<AssemblyDetailEntity> detailEnumerable in detailCollections)
            {
                foreach (AssemblyDetailEntity detailEntity in detailEnumerable)
                {
                    // A pair is skipped if either code is empty, so a detail with phase "03" and
                    // no item code adds nothing.
                    if (readAssemblyItem && !String.IsNullOrEmpty(detailEntity.PhaseCode) && !String.IsNullOrEmpty(detailEntity.ItemCodeInternal))
                    {
                        codes.Add(new PhaseCodeItemCode(detailEntity.PhaseCode, detailEntity.ItemCodeInternal));
                    }

                    if (readItemTableDetailItem)
                    {
                        StandardDBAssemblyItemTableDetailEntity itemTableDetailEntity = detailEntity as StandardDBAssemblyItemTableDetailEntity;
                        // Item tables still pending a read, missing, or whose details are not yet
                        // loaded contribute no codes; this check depends on ReadAndSetItemTables
                        // having run first.
                        if (itemTableDetailEntity != null && !itemTableDetailEntity.IsItemTableReadPending
                            && itemTableDetailEntity.ItemTable != null && !itemTableDetailEntity.ItemTable.IsDetailsReadPending)
                        {
                            foreach (ItemTableDetailEntity itemTableDetail in itemTableDetailEntity.ItemTable.Details)
                            {
                                if (!String.IsNullOrEmpty(itemTableDetail.PhaseCode) && !String.IsNullOrEmpty(itemTableDetail.ItemCode))
                                {
                                    codes.Add(new PhaseCodeItemCode(itemTableDetail.PhaseCode, itemTableDetail.ItemCode));
                                }
                            }
                        }
                    }
                }
            }

            return codes;
        }

        /// <summary>
        /// Puts the loaded items back onto details, following the same two switches and the same
        /// loaded-table checks as GetPhaseItemCodes.
        /// </summary>
        private static void SetItemEntities(IEnumerable<IEnumerable<AssemblyDetailEntity>> detailCollections,
            bool readAssemblyItem, bool readItemTableDetailItem, IReadOnlyDictionary<PhaseCodeItemCode, StandardDBItemEntity> items)
        {
            foreach (IEnumerable<AssemblyDetailEntity> detailEnumerable in detailCollections)
            {
                foreach (AssemblyDetailEntity detailEntity in detailEnumerable)
                {
                    if (readAssemblyItem)
                    {
                        PhaseCodeItemCode phaseItemCode = new PhaseCodeItemCode(detailEntity.PhaseCode, detailEntity.ItemCodeInternal);
                        // On a miss TryGetValue yields null, so every detail is assigned, and
                        // details whose codes were skipped or not found get null.
                        items.TryGetValue(phaseItemCode, out StandardDBItemEntity value);
                        detailEntity.ItemEntityInternal = value;
                    }

                    if (readItemTableDetailItem)
                    {
                        StandardDBAssemblyItemTableDetailEntity itemTableDetailEntity = detailEntity as StandardDBAssemblyItemTableDetailEntity;
                        if (itemTableDetailEntity != null && !itemTableDetailEntity.IsItemTableReadPending
                            && itemTableDetailEntity.ItemTable != null && !itemTableDetailEntity.ItemTable.IsDetailsReadPending)
                        {
                            foreach (ItemTableDetailEntity itemTableDetail in itemTableDetailEntity.ItemTable.Details)
                            {
                                PhaseCodeItemCode phaseItemCode = new PhaseCodeItemCode(itemTableDetail.PhaseCode, itemTableDetail.ItemCode);
                                items.TryGetValue(phaseItemCode, out StandardDBItemEntity value);
                                itemTableDetail.ItemEntity = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads related data for a single entity. It uses a separate details query per assembly
        /// and the formula strategy for variables.
        /// </summary>
        private void ReadRelatedEntities(StandardDBAssemblyEntity entity)
        {
            if (entity == null)
                return;

            // The entity is cached before its related data is read, so later lookups during these
            // reads can find it.
            ReadCache.StandardDBAssemblyCache.Add(entity);
            ReadBaseRelatedEntities(entity);
            if (AssemblyEntity.ShouldReadWithDetails(ReadOptions))
            {
                // Reads from the per-assembly detail procedure, which also resolves that detail
                // collection's units, phases, tables and items.
                entity.Details = ReadAssemblyDetails(entity.Id);
            }
            if (StandardDBAssemblyEntity.ShouldReadWithVariables(ReadOptions))
            {
                // A new formula strategy is built over the same connection, options and cache, so
                // reading variables shares this reader's cache.
                IFormulaServiceStrategy formulaServiceStrategy = ServiceStrategyFactory.CreateFormulaServiceStrategy(ConnectionInfo,
                    ReadOptions, ReadCache);
                entity.Variables = formulaServiceStrategy.ReadVariables(entity);
            }
        }

        /// <summary>
        /// Batch form of related-entity loading, used by every collection read; an empty list
        /// returns before touching the cache.
        /// </summary>
        private void ReadRelatedEntities(IList<StandardDBAssemblyEntity> entities)
        {
            if (entities.Count == 0)
                return;

            ReadCache.StandardDBAssemblyCache.AddAll(entities);
            ReadBaseRelatedEntities(entities);
            if (AssemblyEntity.ShouldReadWithDetails(ReadOptions))
            {
                // Loads the details for all entities in one query rather than one query per
                // assembly.
                ReadAssemblyDetails(entities);
            }
            if (StandardDBAssemblyEntity.ShouldReadWithVariables(ReadOptions))
            {
                // Groups every variable from the cache by AssemblyId and skips id 0. For example,
                // variables with ids 5, 5, 0 and 7 and entities 5 and 9 give entity 5 two
                // variables, give entity 9 an empty collection, and leave 7 unused.
                Dictionary<int, VariableEntityCollection> variables = new Dictionary<int, VariableEntityCollection>(entities.Count);
                foreach (VariableEntity variableEntity in ReadCache.VariableCache.GetAllEntities(ServiceStrategyFactory))
                {
                    int assemblyId = variableEntity.AssemblyId;
                    if (assemblyId != 0)
                    {
                        if (!variables.TryGetValue(assemblyId, out VariableEntityCollection collection))
                        {
                            collection = new VariableEntityCollection();
                            variables.Add(assemblyId, collection);
                        }
                        collection.Add(variableEntity);
                    }
                }

                foreach (StandardDBAssemblyEntity assemblyEntity in entities)
                {
                    // Assemblies without variables get a new empty collection instead of null.
                    if (!variables.TryGetValue(assemblyEntity.Id, out VariableEntityCollection collection))
                    {
                        collection = new VariableEntityCollection();
                    }
                    assemblyEntity.Variables = collection;
                }
            }
        }

        /// <summary>
        /// Attaches details to many assemblies using a single query over the whole AssemblyDetail
        /// table.
        /// </summary>
        private void ReadAssemblyDetails(ICollection<StandardDBAssemblyEntity> entities)
        {
            Dictionary<int, StandardDBAssemblyEntity> assemblies = new Dictionary<int, StandardDBAssemblyEntity>();
            foreach (StandardDBAssemblyEntity entity in entities)
            {
                // When the same Id appears twice, only the first entity is registered and given a
                // fresh Details collection.
                if (!assemblies.ContainsKey(entity.Id))
                {
                    entity.Details = new AssemblyDetailEntityCollection();
                    assemblies.Add(entity.Id, entity);
                }
            }

            // The query has no assembly filter; rows are matched to assemblies in the row callback
            // below, and rows for assemblies not in the set are dropped.
            string query =
$@"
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
    [dbo].[AssemblyDetail] ";
            // Ordering by Ordinality means each assembly's details are added in that order.
            query += $@" ORDER BY [Ordinality]";

            // The second delegate files each detail row under its assembly; the third empties
            // every gathered Details collection when the helper calls it.
            Helper.ReadMultipleFromCommandText(query, null, assemblies, ReadDetailEntity,
                (collection, value) =>
                {
                    if (collection.TryGetValue(value.CurrentValues.AssemblyId, out StandardDBAssemblyEntity entity))
                    {
                        entity.Details.AddIgnoreReadOnly(value);
                    }
                }, (collection) =>
                {
                    foreach (StandardDBAssemblyEntity entity in collection.Values)
                    {
                        entity.Details.Clear();
                    }
                });

            // Collections are gathered only after all rows are in place, so the resolution step
            // sees complete detail lists.
            List<AssemblyDetailEntityCollection> detailCollections = 
                entities.Select(e => e.Details).ToList();
            ReadRelatedEntities(detailCollections);
        }

        /// <summary>
        /// Resolves the detail-level references that ReadOptions asks for across all given
        /// collections; null options or no collections do nothing.
        /// </summary>
        private void ReadRelatedEntities(ICollection<AssemblyDetailEntityCollection> detailCollections)
        {
            if (ReadOptions == null || detailCollections.Count == 0)
                return;

            bool readUnit = AssemblySelectAtTakeoffDetailEntity.ShouldReadWithSelectAtTakeoffUnit(ReadOptions);
            bool readPhase = AssemblySelectAtTakeoffDetailEntity.ShouldReadWithDefaultPhase(ReadOptions) ||
                AssemblyItemDetailEntity.ShouldReadWithPhase(ReadOptions);
            // Item reading is also requested when the options name the standard-database item
            // detail type directly with the ItemEntity property.
            bool readItem = AssemblyItemDetailEntity.ShouldReadWithItemEntity(ReadOptions) ||
                ReadOptions.ShouldReadWith(typeof(StandardDBAssemblyItemDetailEntity), typeof(StandardDBItemEntity), nameof(AssemblyItemDetailEntity.ItemEntity));
            bool readItemTableItem = StandardDBAssemblySelectAtTakeoffDetailEntity
                .ShouldReadWithDefaultItemEntity(ReadOptions);
            bool readItemTable = StandardDBAssemblyItemTableDetailEntity.ShouldReadWithItemTable(ReadOptions);
            // Items inside item tables are needed only when table details and their item entities
            // are both requested.
            bool readItemTableDetailItem = ItemTableEntity.ShouldReadWithDetails(ReadOptions) &&
                ItemTableDetailEntity.ShouldReadWithItemEntity(ReadOptions);

            foreach (AssemblyDetailEntityCollection collection in detailCollections)
            {
                foreach (AssemblyDetailEntity detailEntity in collection)
                {
                    if (readUnit)
                    {
                        // Unit and phase are resolved one detail at a time through the read
                        // caches, keyed by unit name and phase code.
                        detailEntity.SelectAtTakeoffUnitInternal = ReadCache.UnitByNameCache.Resolve(
                            ServiceStrategyFactory, detailEntity.SelectAtTakeoffUnitName);
                    }
                    if (readPhase)
                    {
                        detailEntity.PhaseInternal = ReadCache.PhaseCache.Resolve(ServiceStrategyFactory,
                            detailEntity.PhaseCode);
                    }
                }
            }

            // Item tables have to be attached before the item step, because GetPhaseItemCodes
            // reads codes from ItemTable.Details.
            if (readItemTable)
            {
                ReadAndSetItemTables(detailCollections);
            }

            // When no kind of item is requested, the item service is never created.
            if (!readItem && !readItemTableItem && !readItemTableDetailItem)
                return;

            // Assembly items and default select-at-takeoff items share one flag, so both read the
            // detail's own phase and item code.
            ISet<PhaseCodeItemCode> phaseItemCodes = GetPhaseItemCodes(detailCollections, readItem || readItemTableItem, readItemTableDetailItem);
            IStandardDBItemServiceStrategy itemServiceStrategy =
                ServiceStrategyFactory.CreateStandardDBItemServiceStrategy(ConnectionInfo, ReadOptions, ReadCache);
            // All needed items come back from one ReadItems call and are keyed by phase/item pair
            // for lookup.
            ICollection<StandardDBItemEntity> items = itemServiceStrategy.ReadItems(phaseItemCodes);
            IReadOnlyDictionary<PhaseCodeItemCode, StandardDBItemEntity> itemsDictionary = items
                .ToDictionarySetCapacity(e => new PhaseCodeItemCode(e.PhaseCode, e.ItemCode));
            SetItemEntities(detailCollections, readItem || readItemTableItem, readItemTableDetailItem, itemsDictionary);
        }

        /// <summary>
        /// Reads every item table named by the details in a single call and links each table to its
        /// item-table details.
        /// </summary>
        private void ReadAndSetItemTables(ICollection<AssemblyDetailEntityCollection> detailCollections)
        {
            HashSet<string> itemTableNames = new HashSet<string>();
            foreach (AssemblyDetailEntityCollection collection in detailCollections)
            {
                foreach (AssemblyDetailEntity detailEntity in collection)
                {
                    // Names are taken from any detail type that has a non-empty ItemTableName, and
                    // the set removes duplicates.
                    if (!String.IsNullOrEmpty(detailEntity.CurrentValues.ItemTableName))
                    {
                        itemTableNames.Add(detailEntity.CurrentValues.ItemTableName);
                    }
                }
            }

            // When no names are found, nothing is read and existing ItemTable values stay as they
            // are.
            if (itemTableNames.Count > 0)
            {
                // Starts from fresh read options so the table read brings in at most the table
                // details, and not the rest of the caller's options.
                EntityReadOptions readOptions = new EntityReadOptions();
                if (ItemTableEntity.ShouldReadWithDetails(ReadOptions))
                {
                    readOptions.ReadWithType(typeof(ItemTableDetailEntity));
                }

                IStandardDBServiceStrategy standardDatabaseServiceStrategy = ServiceStrategyFactory.CreateStandardDBServiceStrategy(ConnectionInfo,
                    readOptions, ReadCache);
                ICollection<ItemTableEntity> itemTables = standardDatabaseServiceStrategy.ReadItemTables(itemTableNames);
                Dictionary<string, ItemTableEntity> itemTableDictionary = itemTables.ToDictionarySetCapacity(e => e.Name);

                foreach (AssemblyDetailEntityCollection collection in detailCollections)
                {
                    foreach (AssemblyDetailEntity detailEntity in collection)
                    {
                        // Only item-table details receive a table; when the name is empty or
                        // unmatched the property is set to null.
                        if (detailEntity is StandardDBAssemblyItemTableDetailEntity itemTableDetailEntity)
                        {
                            if (!String.IsNullOrEmpty(detailEntity.CurrentValues.ItemTableName)
                                && itemTableDictionary.TryGetValue(detailEntity.CurrentValues.ItemTableName, out ItemTableEntity value))
                            {
                                itemTableDetailEntity.ItemTable = value;
                            }
                            else
                            {
                                itemTableDetailEntity.ItemTable = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds an assembly entity from the current row in the Unchanged state and passes it this
        /// reader's connection and options.
        /// </summary>
        private StandardDBAssemblyEntity ReadAssemblyEntity(IDataRecord reader)
        {
            return new StandardDBAssemblyEntity(StandardDBAssemblyValues.StandardDBRead(reader), EntityState.Unchanged)
            {
                ConnectionInfo = ConnectionInfo,
                ReadOptions = ReadOptions
            };
        }

        /// <summary>
        /// Builds the detail subtype chosen by the row's DetailType value.
        /// </summary>
        private AssemblyDetailEntity ReadDetailEntity(IDataRecord reader)
        {
            AssemblyDetailValues values = EntityValues.AssemblyDetailValues.StandardDBRead(reader);
            switch (values.DetailType)
            {
                case AssemblyItemDetailEntity.DetailKind:
                    return new StandardDBAssemblyItemDetailEntity(values, EntityState.Unchanged)
                    {
                        ConnectionInfo = ConnectionInfo,
                        ReadOptions = ReadOptions
                    };
                case AssemblyItemTableDetailEntity.DetailKind:
                    return new StandardDBAssemblyItemTableDetailEntity(values, EntityState.Unchanged)
                    {
                        ConnectionInfo = ConnectionInfo,
                        ReadOptions = ReadOptions
                    };
                case AssemblySelectAtTakeoffDetailEntity.DetailKind:
                    return new StandardDBAssemblySelectAtTakeoffDetailEntity(values, EntityState.Unchanged)
                    {
                        ConnectionInfo = ConnectionInfo,
                        ReadOptions = ReadOptions
                    };
                // For an unrecognised detail kind it returns null instead of throwing.
                default:
                    return default;
            }
        }

        /// <summary>
        /// Write policy for standard-database assemblies: bulk and single-row insert or update,
        /// with no delete support.
        /// </summary>
        internal sealed class StandardDBAssemblyEntityWriterPolicy : SqlEntityWriterPolicy<StandardDBAssemblyEntity>
        {
            /// <summary>
            /// Splits the batch by IsNameModified and writes the renamed assemblies first through
            /// the name-update procedure, then the rest.
            /// </summary>
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                if (entitiesInfo == null)
                    throw new ArgumentNullException(nameof(entitiesInfo));

                GetUpdateBatchCollections(
                    e => e.IsNameModified,
                    entitiesInfo,
                    out ICollection<EntityWriteInfo> updateNameCollection,
                    out ICollection<EntityWriteInfo> updateCollection);

                // Both passes use the same bulk insert procedure and row builder, and new ids are
                // written back through the id setter. The two passes differ in the update
                // procedure and in the final two arguments.
                InsertOrUpdateEntities(context, helper, transaction, updateNameCollection,
                    @"[dbo].[est_Assembly_BulkUpdateName]",
                    @"[dbo].[est_Assembly_BulkInsert]", null,
                    StandardDBAssemblyValues.StandardDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id, int.MinValue, int.MaxValue);
                InsertOrUpdateEntities(context, helper, transaction, updateCollection,
                    @"[dbo].[est_Assembly_BulkUpdate]",
                    @"[dbo].[est_Assembly_BulkInsert]", null,
                    StandardDBAssemblyValues.StandardDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates one assembly, picking the stored procedure from its pending state
            /// and whether its name changed.
            /// </summary>
            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper,
                SqlTransaction transaction, StandardDBAssemblyEntity entity)
            {
                if (helper == null)
                    throw new ArgumentNullException(nameof(helper));
                if (entity == null)
                    throw new ArgumentNullException(nameof(entity));

                // Runs before parameters are built, so any values it changes are included in the
                // command.
                entity.BeforeInsertOrUpdate(context);

                // Only AddPending entities are inserted; every other state goes through an update
                // procedure.
                bool insert = entity.EntityStateNoUpdate == EntityState.AddPending;
                string storedProcedureName = insert ? @"[dbo].[est_Assembly_Insert]" : @"[dbo].[est_Assembly_Update]";
                if (!insert && entity.IsNameModified)
                {
                    // A rename goes through the separate name procedure instead of the plain
                    // update.
                    storedProcedureName = @"[dbo].[est_Assembly_UpdateName]";
                }
                List<DbParameter> inputParameters = entity.CurrentValues.StandardDBCreateInsertUpdateParameters(insert);
                object result = helper.ExecuteCommand(transaction, storedProcedureName, CommandType.StoredProcedure, inputParameters,
                    command =>
                    {
                        command.Transaction = transaction;
                        // Updates return the affected row count, while inserts return the new
                        // identity as a scalar.
                        if (!insert)
                            return command.ExecuteNonQuery();
                        return command.ExecuteScalar();
                    });

                // A null identity on insert, or zero rows affected on update, means the row is not
                // there, so an entity-deleted exception is thrown; an update touching 0 rows
                // throws this way.
                if ((insert && result == null) || (!insert && ((int)result < 1)))
                {
                    throw CreateEntityDeletedException(entity);
                }
                if (insert)
                {
                    // The scalar result is unboxed as an int and becomes the entity's Id.
                    entity.Id = (int)result;
                }
            }

            /// <summary>
            /// Deleting a standard-database assembly through this policy always throws.
            /// </summary>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBAssemblyEntity entity)
            {
                throw new NotSupportedException();
            }
        }
    }
}
