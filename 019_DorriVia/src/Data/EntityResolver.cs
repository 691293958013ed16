using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// Replaces entities in a graph.
    /// Replaces entities in an <see cref="Entity"/> graph that are not connected
    /// to the same database as the root entity with entities that are connected to the
    /// same database (for example, replaces a company in an AddressBookDB with a company
    /// in an EstimateProjectMgrDB),
    /// sets the <see cref="Entity.EntityState"/> of entities that don't already exist
    /// in the destination database to <see cref="EntityState.AddPending"/>,
    /// and sets the <see cref="Entity.EntityState"/> of WBS definitions that already exist
    /// to <see cref="EntityState.Unchanged"/>.
    /// </summary>
    internal sealed class EntityResolver
    {
        #region Static Fields

        /// <summary>
        /// Shared by every cache that needs no related types read; only the crew caches pass their
        /// own options.
        /// </summary>
        private static readonly EntityReadOptions ReadOptions = new EntityReadOptions();

        #endregion

        #region Instance Fields

        private readonly ConnectionInfo destinationConnectionInfo;
        private readonly StandardDBConnectionInfo estimateStandardDBConnectionInfo;
        private readonly StandardDBLinkEntity standardDBLinkEntity;
        /// <summary>
        /// One read cache per resolver, handed to every service strategy, so the strategies behind
        /// different entity caches share what has already been read from the destination.
        /// </summary>
        private readonly EntityReadCacheSet destinationReadCacheSet;

        /// <summary>
        /// Keyed by WBS definition description; ResolveWbsValues adds new values here, so a value
        /// resolved in one call is reused by later calls instead of being added twice.
        /// </summary>
        private readonly IDictionary<string, WbsDefinitionAndValueMap> estimateWbsDefinitions
            = new Dictionary<string, WbsDefinitionAndValueMap>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityResolver"/> class.
        /// </summary>
        /// <param name="destinationConnectionInfo">
        /// The <see cref="AddressBookDBConnectionInfo"/> to use to resolve entities
        /// that are not connected to any database in the <see cref="ConnectionInfoSet"/> that
        /// the root entity is connected to to entities that are connected to the
        /// connection in <paramref name="destinationConnectionInfo"/>.
        /// </param>
        public EntityResolver(AddressBookDBConnectionInfo destinationConnectionInfo)
            : this((ConnectionInfo)destinationConnectionInfo)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityResolver"/> class.
        /// </summary>
        /// <param name="destinationConnectionInfo">
        /// The <see cref="EstimateConnectionInfo"/> to use to resolve entities
        /// that are not connected to any database in the <see cref="ConnectionInfoSet"/> that
        /// the root entity is connected to to entities that are connected to the
        /// connection in <paramref name="destinationConnectionInfo"/>.
        /// </param>
        /// <param name="estimateStandardDBConnectionInfo">
        /// The <see cref="StandardDBConnectionInfo"/> to use to look up the <see cref="StandardDBLink"/>
        /// to set on the root entity and all entities that are connected to <paramref name="estimateStandardDBConnectionInfo"/>.
        /// </param>
        /// <param name="standardDBLinkEntity">
        /// <see cref="StandardDBLinkEntity"/> to set on the root entity and all entities that are connected
        /// to <paramref name="estimateStandardDBConnectionInfo"/>.
        /// </param>
        /// <param name="estimateWbsDefinitions">
        /// The <see cref="WbsDefinitionEntity"/> instances already in the destination database.
        /// </param>
        public EntityResolver(
            EstimateConnectionInfo destinationConnectionInfo,
            StandardDBConnectionInfo estimateStandardDBConnectionInfo,
            StandardDBLinkEntity standardDBLinkEntity,
            IDictionary<string, WbsDefinitionAndValueMap> estimateWbsDefinitions)
            : this((ConnectionInfo)destinationConnectionInfo)
        {
            this.estimateStandardDBConnectionInfo = estimateStandardDBConnectionInfo;
            this.standardDBLinkEntity = standardDBLinkEntity;
            // A null map is replaced with an empty one, so every WBS value from another connection
            // is dropped later rather than throwing.
            this.estimateWbsDefinitions = estimateWbsDefinitions ?? new Dictionary<string, WbsDefinitionAndValueMap>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityResolver"/> class.
        /// </summary>
        /// <param name="destinationConnectionInfo">
        /// The <see cref="StandardDBConnectionInfo"/> to use to resolve entities
        /// that are not connected to any database in the <see cref="ConnectionInfoSet"/> that
        /// the root entity is connected to to entities that are connected to the
        /// connection in <paramref name="destinationConnectionInfo"/>.
        /// </param>
        public EntityResolver(StandardDBConnectionInfo destinationConnectionInfo)
            : this((ConnectionInfo)destinationConnectionInfo)
        { }

        private EntityResolver(ConnectionInfo destinationConnectionInfo)
        {
            // Every overload funnels through here, so a null destination is rejected whatever the
            // connection type.
            this.destinationConnectionInfo = destinationConnectionInfo ?? throw new ArgumentNullException(nameof(destinationConnectionInfo));
            this.destinationReadCacheSet = new EntityReadCacheSet(this.destinationConnectionInfo, EntityResolver.ReadOptions);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves a single entity.
        /// </summary>
        /// <param name="entity">Entity to resolve.</param>
        /// <param name="serviceStrategyFactory">
        /// Creates the service strategies that need to be used to read entities needed to resolve the
        /// entity passed in.
        /// </param>
        public Entity ResolveEntity(IServiceStrategyFactory serviceStrategyFactory, Entity entity)
        {
            // The list lets the visitor swap the entity for its resolved counterpart; the
            // replacement is read back from the list.
            var entities = new List<Entity> { entity };
            this.ResolveEntities(serviceStrategyFactory, entities);
            return entities.FirstOrDefault();
        }

        /// <summary>
        /// Resolves multiple entities in the same database at once.  This avoids the need to
        /// repeatedly read cached entities from a remote DB.
        /// </summary>
        public void ResolveEntities<TEntity>(
            IServiceStrategyFactory serviceStrategyFactory,
            IList<TEntity> entities)
            where TEntity : Entity
        {
            // Caches are built per call and filled only on first use, so one batch reads each
            // destination table at most once.
            var cacheSet = this.CreateCacheSet();
            new EntityVisitor(delegate(EntityVisitorContext context)
                {
                    // WBS definitions and their related values are left out of key matching;
                    // ResolveWbsValues handles them after the main pass.
                    if (context.Current is WbsDefinitionEntity)
                    {
                        context.SkipRelated = true;
                        return;
                    }

                    this.ResolveEntity(serviceStrategyFactory, cacheSet, context);
                })
                .VisitEntities(entities);

            // Runs after the main pass, so WBS values see parents already resolved to destination
            // entities.
            this.ResolveWbsValues(entities);
        }

        /// <summary>
        /// Marks an entity as new: no connection, no valid identity and AddPending, so it cannot be
        /// matched to an existing row.
        /// </summary>
        private static void SetToAdd(Entity entity)
        {
            // Let the "add" strategy figure out what database to add it to
            entity.ConnectionInfo = null;

            // Set an invalid identity so that the entity won't be treated as existing
            entity.SetInvalidIdentity();
            // Set last so the state is not overwritten by the connection and identity changes
            // above.
            entity.EntityState = EntityState.AddPending;
        }

        private void ResolveEntity(
            IServiceStrategyFactory serviceStrategyFactory,
            IDictionary<Type, EntityCache> cacheSet,
            EntityVisitorContext context)
        {
            var current = context.Current;
            // Returns null when the entity is already in the destination or its type has no
            // business-key cache.
            var cache = this.GetCache(serviceStrategyFactory, cacheSet, current);
            // Entities already on the destination connection are kept as they are; only foreign
            // ones are matched or marked to add.
            if (current.ConnectionInfo != this.destinationConnectionInfo)
            {
                // Done before matching, so the link is set on the original entity even when it
                // ends up as a new add.
                this.SetStandardDBLink(current);
                if (cache == null)
                    EntityResolver.SetToAdd(current);
                else
                {
                    // Could be null if no matching entity exists in the destination
                    var newEntity = cache.Resolve(serviceStrategyFactory, current);
                    // On a match the visitor continues with the destination entity; the original
                    // is dropped from the graph.
                    if (newEntity != null)
                    {
                        context.Current = newEntity;
                        return;
                    }
                    else
                        EntityResolver.SetToAdd(current);
                }
            }

            // Whatever is kept or new goes into the cache, so a later entity in the batch with
            // the same key resolves to it and is not added again; a match is already resolvable.
            cache?.Add(current);
        }

        private EntityCache GetCache(
            IServiceStrategyFactory serviceStrategyFactory,
            IDictionary<Type, EntityCache> cacheSet,
            Entity entity)
        {
            // Destination entities need no lookup, and skipping here avoids filling a cache with
            // no use.
            if (entity.ConnectionInfo == this.destinationConnectionInfo)
                return null;

            EntityCache cache;
            cacheSet.TryGetValue(entity.GetType(), out cache);
            if (cache == null)
                return null;

            // Filling reads the whole table once; later lookups in this batch use memory only.
            if (!cache.IsFilled)
                cache.Fill(serviceStrategyFactory);

            return cache;
        }

        private void SetStandardDBLink(Entity entity)
        {
            // Only applies when a link was given and the entity comes from the estimate's standard
            // DB connection.
            if (this.standardDBLinkEntity == null || entity.ConnectionInfo != this.estimateStandardDBConnectionInfo)
                return;

            // A link already on the entity is never replaced.
            if (entity is IStandardDBLinkEntityInternal standardDBLinkEntity
                && standardDBLinkEntity.StandardDBLinkInternal == null)
            {
                standardDBLinkEntity.StandardDBLinkInternal = this.standardDBLinkEntity;
            }
        }

        private IDictionary<Type, EntityCache> CreateCacheSet()
        {
            var cacheSet = new Dictionary<Type, EntityCache>();
            // Order matters: each adder registers a type key once, and Dictionary.Add throws on a
            // duplicate, so a type such as MaterialClassEntity may appear in only one adder per
            // destination kind.
            this.AddEstimateAndStandardDBCaches(cacheSet);
            this.AddEstimateCaches(cacheSet);
            this.AddStandardDBCaches(cacheSet);
            this.AddAddressBookDBCaches(cacheSet);
            return cacheSet;
        }

        private void AddEstimateAndStandardDBCaches(IDictionary<Type, EntityCache> cacheSet)
        {
            this.AddCrewCaches(cacheSet);
            var standardDBConnectionInfo = this.destinationConnectionInfo as StandardDBConnectionInfo;
            var estimateConnectionInfo = this.destinationConnectionInfo as EstimateConnectionInfo;

            // Phases, subcategories and units are shared by estimates and standard DBs; address
            // books have none.
            if (standardDBConnectionInfo == null && estimateConnectionInfo == null)
                return;

            // Find phases by code instead of id because code is the unique key in a standard DB
            var phaseCache = new EntityCache();
            phaseCache.InitializeStringKey(
                entity => entity.PhaseCode,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreatePhaseServiceStrategy(this.destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadPhases());
            cacheSet.Add(typeof(PhaseEntity), phaseCache);

            // Find subcategories by name instead of id because name is the unique key in a standard DB
            var subcategoryCache = new EntityCache();
            subcategoryCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateSubcategoryServiceStrategy(this.destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadSubcategories());
            cacheSet.Add(typeof(SubcategoryEntity), subcategoryCache);

            // Find units by name instead of id because name is the unique key in a standard DB
            var unitCache = new EntityCache();
            unitCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateUnitServiceStrategy(this.destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadUnits());
            cacheSet.Add(typeof(UnitEntity), unitCache);
        }

        private void AddCrewCaches(IDictionary<Type, EntityCache> cacheSet)
        {
            var standardDBConnectionInfo = this.destinationConnectionInfo as StandardDBConnectionInfo;
            var estimateConnectionInfo = this.destinationConnectionInfo as EstimateConnectionInfo;

            if (standardDBConnectionInfo == null && estimateConnectionInfo == null)
                return;

            // Read rate tables and columns when reading crews
            var readOptionsOverride = new EntityReadOptions();
            readOptionsOverride.ReadWithType(typeof(RateTableEntity));

            // Find crews by name instead of id because name is the unique key in a standard DB
            var crewCache = new EntityCache();
            crewCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateCrewServiceStrategy(this.destinationConnectionInfo, readOptionsOverride, this.destinationReadCacheSet)
                    .ReadCrews());
            cacheSet.Add(typeof(CrewEntity), crewCache);

            // Find crew resources by name instead of id because name is the unique key in a standard DB
            var crewResourceCache = new EntityCache();
            crewResourceCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateCrewServiceStrategy(this.destinationConnectionInfo, readOptionsOverride, this.destinationReadCacheSet)
                    .ReadCrewResources());
            cacheSet.Add(typeof(CrewResourceEntity), crewResourceCache);

            // Find rate tables by name and category instead of id because name is not the unique key in a standard DB
            var rateTableCache = new EntityCache();
            // The anonymous type gives value equality over Name and Category, so it serves as a
            // composite key.
            rateTableCache.InitializeClassKey(
                entity => new { entity.Name, entity.Category },
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateCrewServiceStrategy(this.destinationConnectionInfo, readOptionsOverride, this.destinationReadCacheSet)
                    .ReadRateTables());
            cacheSet.Add(typeof(RateTableEntity), rateTableCache);

            var rateTableColumnHeadingCache = new EntityCache();
            rateTableColumnHeadingCache.InitializeClassKey(
                entity => new
                {
                    RateTableName = entity.RateTable != null ? entity.RateTable.Name : string.Empty,
                    RateTableCategory = entity.RateTable?.Category ?? CostCategory.None,
                    entity.DisplayPosition,
                    entity.DefaultHeadingCategory
                },
                serviceStrategyFactory =>
                {
                    var crewServiceStrategy = serviceStrategyFactory
                        .CreateCrewServiceStrategy(this.destinationConnectionInfo, readOptionsOverride, this.destinationReadCacheSet);
                    // Gathers headings with no rate table plus those of every rate table, so both
                    // kinds can be matched.
                    var columnHeadings = crewServiceStrategy.ReadNoRateTableColumnHeadings();
                    foreach (var rateTable in crewServiceStrategy.ReadRateTables())
                    {
                        columnHeadings.AddRange(rateTable.ColumnHeadings);
                    }
                    return columnHeadings;
                });
            cacheSet.Add(typeof(RateTableColumnHeadingEntity), rateTableColumnHeadingCache);
        }

        private void AddEstimateCaches(IDictionary<Type, EntityResolver.EntityCache> cacheSet)
        {
            var destinationConnectionInfo = this.destinationConnectionInfo as EstimateConnectionInfo;
            if (destinationConnectionInfo == null)
                return;

            // Find locations by name instead of id because name is the unique key in a project
            var locationCache = new EntityCache();
            locationCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateLocationServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadLocations());
            cacheSet.Add(typeof(LocationEntity), locationCache);

            // Find material classes by name instead of id because name is the unique key in a project
            // For EstimateProjectMgr, material classes are only readable from the EstimateItemService interface.
            var materialClassCache = new EntityCache();
            // Same type as in AddStandardDBCaches; the two never both run because the destination
            // is one kind only.
            materialClassCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateEstimateItemServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadMaterialClasses());
            cacheSet.Add(typeof(MaterialClassEntity), materialClassCache);

            // Find currency conversions by name instead of id because name is the unique key in a project
            // For EstimateProjectMgr, currency conversions are only readable from the EstimateItemService interface.
            var currencyConversionCache = new EntityCache();
            currencyConversionCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateEstimateItemServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadCurrencyConversions());
            cacheSet.Add(typeof(CurrencyConversionEntity), currencyConversionCache);

            // Find standard DB links by standard DB id instead of id of the link itself because standard DB id is the unique key in a project
            var standardDBLinkCache = new EntityCache();
            standardDBLinkCache.InitializeStructKey(
                entity => entity.StandardDBId,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateStandardDBLinkServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadStandardDBLinks());
            cacheSet.Add(typeof(StandardDBLinkEntity), standardDBLinkCache);
        }

        private void AddStandardDBCaches(IDictionary<Type, EntityResolver.EntityCache> cacheSet)
        {
            var destinationConnectionInfo = this.destinationConnectionInfo as StandardDBConnectionInfo;
            if (destinationConnectionInfo == null)
                return;

            // Find material classes by name instead of id because name is the unique key in a standard DB
            // For EstimateStandardDB, material classes are only readable from the StandardDBItemService interface.
            var materialClassCache = new EntityCache();
            materialClassCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateStandardDBItemServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadMaterialClasses());
            cacheSet.Add(typeof(MaterialClassEntity), materialClassCache);

            var itemCache = new EntityCache();
            itemCache.InitializeClassKey(
                entity => new { entity.ItemCode, entity.PhaseCode },
                serviceStrategyFactory =>
                {
                    var itemServiceStrategy = serviceStrategyFactory.CreateStandardDBItemServiceStrategy(
                        destinationConnectionInfo,
                        EntityResolver.ReadOptions,
                        this.destinationReadCacheSet);

                    var items = new StandardDBItemEntityCollection();
                    // The callback sizes the collection from the count before items arrive, saving
                    // regrowth on large reads.
                    itemServiceStrategy.ReadItems(items, count => items.Capacity = count);
                    return items;
                });
            cacheSet.Add(typeof(StandardDBItemEntity), itemCache);
        }

        private void AddAddressBookDBCaches(IDictionary<Type, EntityCache> cacheSet)
        {
            var destinationConnectionInfo = this.destinationConnectionInfo as AddressBookDBConnectionInfo;
            if (destinationConnectionInfo == null)
                return;

            // Find companies by company ID instead of id because company ID is the unique key in an address book
            var companyCache = new EntityCache();
            companyCache.InitializeStructKey(
                entity => entity.Id,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateAddressBookDBServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadCompanies());
            cacheSet.Add(typeof(CompanyEntity), companyCache);

            // Find persons by person ID instead of id because person ID is the unique key in an address book
            var personCache = new EntityCache();
            personCache.InitializeStructKey(
                entity => entity.Id,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateAddressBookDBServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadPersons());
            cacheSet.Add(typeof(PersonEntity), personCache);

            // Find Trades by Trade name instead of id because Trade name is the unique key in an address book
            var tradeCache = new EntityCache();
            tradeCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateAddressBookDBServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadTrades());
            cacheSet.Add(typeof(TradeEntity), tradeCache);

            // Find Regions by Region name instead of id because Region name is the unique key in an address book
            var regionCache = new EntityCache();
            regionCache.InitializeStringKey(
                entity => entity.Name,
                serviceStrategyFactory => serviceStrategyFactory
                    .CreateAddressBookDBServiceStrategy(destinationConnectionInfo, EntityResolver.ReadOptions, this.destinationReadCacheSet)
                    .ReadRegions());
            cacheSet.Add(typeof(RegionEntity), regionCache);
        }

        /// <summary>
        /// Using the WbsDefinition and WbsValues in the current
        /// graph, resolves each WbsValue to a WbsValue of the
        /// destination estimate.
        /// 
        /// This method must not add any references to entities
        /// from different connection sets, otherwise those entities
        /// would need to be resolved for the new DB Connection.
        ///
        /// It must only rearrange references to entities within a
        /// connection set.
        /// </summary>
        /// <typeparam name="TEntity">Type of entity being resolved.</typeparam>
        private void ResolveWbsValues<TEntity>(IList<TEntity> entities)
            where TEntity : Entity
        {
            // Non-estimate destinations leave WBS values untouched.
            if (!(this.destinationConnectionInfo is EstimateConnectionInfo))
                return; // Only estimate databases have WBS values.

            new EntityVisitor(delegate(EntityVisitorContext context)
                {
                    // Mark all WbsDefinition as unchanged because we plan on forcefully removing existing
                    // WbsValues connected to the WBS Definition in all estimates referenced in this graph.
                    var wbsDefinition = context.Current as WbsDefinitionEntity;
                    // Only definitions whose state is still the default are reset; a definition
                    // already given a state keeps it.
                    if (wbsDefinition != null
                        && default(EntityState) == wbsDefinition.EntityStateNoUpdate)
                    {
                        wbsDefinition.EntityState = EntityState.Unchanged;
                    }

                    var wbsValue = context.Current as WbsValueEntity;
                    if (wbsValue == null
                        || wbsValue.ConnectionInfo == this.destinationConnectionInfo       // already in the destination connection
                        || wbsValue.ParentEntity == null)       // caller handled invalid dbreferences.
                        return;


                    WbsDefinitionAndValueMap definitionAndValueMap;
                    // WBS definitions are matched by description, not id.
                    this.estimateWbsDefinitions.TryGetValue(wbsValue.ParentEntity.Description, out definitionAndValueMap);
                    if (definitionAndValueMap == null)
                    {
                        // We can't do much besides not transfer the value.  The
                        // WBS definition doesn't exist and we historically don't
                        // allow users to add new WBS definitions through property Xchange.
                        context.Current = null;
                        return;
                    }

                    WbsValueEntity resolvedValue;
                    definitionAndValueMap.Values.TryGetValue(wbsValue.Value, out resolvedValue);
                    if (resolvedValue != null)
                    {
                        context.Current = resolvedValue;
                        return;
                    }

                    // Create a new wbsValue to add to the resolved wbs definition
                    // Another graph could specify a different WBS value to add to the same WBS definition,
                    // so we must add all WBS values to the estimateWbsDefinitions cache to avoid duplicates.
                    wbsValue.ParentEntity = definitionAndValueMap.Definition;
                    EntityResolver.SetToAdd(wbsValue);
                    // Registered by value so a later graph with the same value resolves to this
                    // one. Dictionary.Add throws on a duplicate, which TryGetValue above rules
                    // out.
                    definitionAndValueMap.Values.Add(wbsValue.Value, wbsValue);
                })
                .VisitEntities(entities);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Wraps a typed cache behind untyped delegates so caches of different entity and key types
        /// sit in one dictionary; callers pass only entities of the registered type, or the casts
        /// throw.
        /// </summary>
        private sealed class EntityCache
        {
            private Action<IServiceStrategyFactory> fill;
            private Func<IServiceStrategyFactory, Entity, Entity> resolve;
            private Action<Entity> add;

            internal bool IsFilled
            {
                get;
                private set;
            }

            internal void InitializeStringKey<TEntity>(
                Func<TEntity, string> getKey,
                Func<IServiceStrategyFactory, IList<TEntity>> readAll)
                where TEntity : Entity
            {
                var entityCache = new StringKeyEntityCache<TEntity>(getKey, readAll);
                // Each Initialize call replaces the previous delegates; one cache holds one key
                // kind.
                this.fill = entityCache.ReadAndAddAll;
                this.add = entity => entityCache.Add((TEntity)entity);
                this.resolve = (serviceStrategyFactory, entity) =>
                {
                    var key = getKey((TEntity)entity);
                    return entityCache.Resolve(serviceStrategyFactory, key);
                };
            }

            internal void InitializeStructKey<TEntity, TKey>(
                Func<TEntity, TKey> getKey,
                Func<IServiceStrategyFactory, IList<TEntity>> readAll)
                where TEntity : Entity
                where TKey : struct
            {
                var entityCache = new StructKeyEntityCache<TEntity, TKey>(getKey, readAll);
                this.fill = entityCache.ReadAndAddAll;
                this.add = entity => entityCache.Add((TEntity)entity);
                this.resolve = (serviceStrategyFactory, entity) =>
                {
                    var key = getKey((TEntity)entity);
                    return entityCache.Resolve(serviceStrategyFactory, key);
                };
            }

            internal void InitializeClassKey<TEntity, TKey>(
                Func<TEntity, TKey> getKey,
                Func<IServiceStrategyFactory, IList<TEntity>> readAll)
                where TEntity : Entity
            {
                var entityCache = new EntityReadCache<TEntity, TKey>(
                    getKey,
                    readAll);
                this.fill = entityCache.ReadAndAddAll;
                this.add = entity => entityCache.Add((TEntity)entity);
                this.resolve = (serviceStrategyFactory, entity) =>
                {
                    var key = getKey((TEntity)entity);
                    return entityCache.Resolve(serviceStrategyFactory, key);
                };
            }

            internal void Fill(IServiceStrategyFactory serviceStrategyFactory)
            {
                this.fill(serviceStrategyFactory);
                // Set only after a fill that did not throw, so a failed read is retried on next
                // use.
                this.IsFilled = true;
            }

            internal Entity Resolve(IServiceStrategyFactory serviceStrategyFactory, Entity entity)
                => this.resolve(serviceStrategyFactory, entity);

            internal void Add(Entity entity)
                => this.add(entity);
        }

        #endregion
    }
}
