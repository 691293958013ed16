using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DorriVia.Algorithms;
using DorriVia.Data;
using DorriVia.Resources;

namespace DorriVia.Takeoff
{
    /// <summary>
    /// Takeoff session base class for all takeoff sessions.
    /// </summary>
    public abstract class TakeoffSession : TakeoffSessionBase
    {
        /// <summary>
        /// Set once CommitEntitiesToCache succeeds. After that, WriteEntities and a second commit
        /// are both refused.
        /// </summary>
        private bool entitiesCommittedToCache;
        /// <summary>
        /// Set only after WriteEntities completes. It blocks CommitEntitiesToCache but does not
        /// block a second WriteEntities call.
        /// </summary>
        private bool entitiesWritten;

        /// <summary>
        /// Gets a list of estimate item entities associated with the takeoff session.
        /// </summary>
        /// <returns>List of estimate item entities</returns>
        public abstract EstimateItemEntityCollection GetItems();

        internal abstract void DoAddPass(IServiceStrategyFactory serviceStrategyFactory);
        internal abstract void AddItem(EstimateItemEntity item);

        /// <summary>
        /// Gets the takeoff variables collection.
        /// </summary>
        public TakeoffVariableCollection TakeoffVariables { get; } = new TakeoffVariableCollection();

        /// <summary>
        /// Gets or sets the quantity multiplier. This defaults to 1 because most
        /// takeoff sessions don't need to adjust the quantity.
        /// </summary>
        public double QuantityMultiplier { get; set; } = 1;

        /// <summary>
        /// Each entry holds the item quantities captured before an undoable action, keyed by that
        /// action's audit id. Its count is UndoableAuditActionCount, and
        /// UndoLastDimensionPassOrQuantityChange consumes the entries.
        /// </summary>
        internal ActionTakeoffQuantitiesMap ActionTakeoffQuantitiesMap { get; } = new ActionTakeoffQuantitiesMap();

        internal TakeoffSession(TakeoffSessionCache cache, TakeoffAuditEntity auditEntity) : base(cache)
        {
            if (auditEntity == null)
            {
                throw new ArgumentNullException(nameof(auditEntity));
            }

            this.AuditBuilder = new TakeoffAuditEntityBuilder(auditEntity);
            // Resumes numbering from the audit. Stored pass numbers are one based, so an audit
            // holding passes 1 to 3 gives PassCount 3 and the next pass is stored as 4. With no
            // recorded passes the count starts at 0.
            this.PassCount = this.AuditBuilder.GetMaximumPass() ?? 0;
        }

        /// <summary>
        /// Gets or sets the write zero quantity items flag.
        /// If this is false, ignored items won't be written to the ITEMS or STDITEMS tables.
        /// If this is true, it will cause ignored items to be written.
        /// This defaults to false.
        /// </summary>
        public bool WriteZeroQuantityItems { get; set; }

        /// <summary>
        /// Gets the number of takeoff passes performed in the takeoff session so far.
        /// </summary>
        public int PassCount { get; internal set; }

        /// <summary>
        /// Gets the number of undoable dimension or item quantity actions that
        /// have actually changed the takeoff quantity of any items during the takeoff session so far.
        /// </summary>
        /// <remarks>
        /// This is incremented after any successful dimension pass or a call to ChangrenlaVioQuantity
        /// where the quantity of 1 or more items actually changed.
        /// It is decremented by calling UndoLastDimensionPassOrQuantityChange.
        /// </remarks>
        public int UndoableAuditActionCount => this.ActionTakeoffQuantitiesMap.Count;

        /// <summary>
        /// Gets the number of dimension passes performed in the takeoff session so far.
        /// </summary>
        public int DimensionPassCount
        {
            // Counts only live dimension actions, so undone passes drop out. Unlike PassCount,
            // this excludes quantity change passes.
            get { return this.AuditBuilder.AuditEntity.Actions.Count(a => a.ActionType == TakeoffAuditActionType.AddPass && !a.IsEntityStateDeletedOrDeletePending); }
        }

        internal TakeoffAuditEntityBuilder AuditBuilder { get; }

        /// <summary>
        /// Adds an onetime item based on the applicable categories.
        /// </summary>
        /// <param name="applicableCategories">A list of categories the onetime item is applicable for.</param>
        /// <returns>The estimate item entity added to the takeoff session.</returns>
        public EstimateItemEntity AddOnetimeItem(IEnumerable<CostCategory> applicableCategories)
        {
            this.VerifyNotDisposed();

            var item = EstimateItemEntity.CreateOnetimeItemEntity(applicableCategories);
            this.AddItem(item);
            return item;
        }

        /// <summary>
        /// Adds a copy of the specified standard DB entity to the takeoff session.
        /// </summary>
        /// <param name="item">The standard DB entity to be copied.</param>
        /// <returns>The estimate item entity added to the takeoff session.</returns>
        public EstimateItemEntity AddItem(StandardDBItemEntity item)
        {
            this.VerifyNotDisposed();

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // A deleted or delete-pending source is rejected before anything is copied.
            if (item.IsEntityStateDeletedOrDeletePending)
            {
                throw new ArgumentException(Strings.AddDeleteItemArgumentErrorMsg, nameof(item));
            }

            // The factory lives only for the copy and is disposed before the entity is returned.
            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                var entity = this.CopyToEstimateItemEntity(strategyFactory, item);
                this.AddItem(entity);
                return entity;
            }
        }

        /// <summary>
        /// Adds copies of the specified standard DB entities to the takeoff session.
        /// </summary>
        /// <param name="items">The standard DB entities to be copied.</param>
        public void AddItems(IEnumerable<StandardDBItemEntity> items)
        {
            this.VerifyNotDisposed();

            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // Materialized once so the deleted check and the copy enumerate the same items. If any
            // item is deleted, the whole batch is refused and nothing is added.
            var entities = items as ICollection<StandardDBItemEntity> ?? items.ToList();
            if (entities.Any(e => e.IsEntityStateDeletedOrDeletePending))
            {
                throw new ArgumentException(Strings.AddDeleteItemArgumentErrorMsg, nameof(items));
            }

            IList<EstimateItemEntity> entityList;
            // Every copy is made before any item is added, so a failure while copying leaves the
            // session's items unchanged.
            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                entityList = this.CopyToEstimateItemEntity(strategyFactory, entities);
            }

            foreach (var entity in entityList)
            {
                this.AddItem(entity);
            }
        }

        /// <summary>
        /// Performs a takeoff pass. If the takeoff has dimension variables
        /// then the first takeoff pass is with the first set of dimension
        /// variables.
        /// </summary>
        /// <remarks>
        /// Once AddPass has completed successfully, it adds a takeoff audit action which can be undone.
        /// Once the take off session is committed, any audit actions cannot be undone.
        /// </remarks>
        public void AddPass()
        {
            this.VerifyNotDisposed();
            // The standard DB check runs first. The range check runs after evaluation so that the
            // evaluated values are the ones checked. An out-of-range variable throws before
            // DoAddPass, so no pass is recorded.
            this.VerifyAddPassAllowed();
            this.DoEvaluateVariables();
            this.VerifyVariablesInRange();

            using (var serviceStrategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                this.DoAddPass(serviceStrategyFactory);
            }
        }

        /// <summary>
        /// Undoes the last dimension pass or quantity change that actually changed the takeoff quantity.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Any call to AddPass adds a new takeoff pass which can be undone.
        /// If any dimension variables changed in a takeoff pass, it counts as a dimension change
        /// Any call to ChangrenlaVioQuantity which changed the quantity of 1 or more items,
        /// actual changes the takeoff quantity causes the takeoff quantity changes to be added to the audit list.
        /// Each dimension change or takeoff quantity change which changed the quantity is counted in the UndoableAuditActionCount
        /// property because it is an undoable change.
        /// </para>
        /// <para>
        /// There are two types of undoable takeoff actions that are tracked:
        /// Dimensions changed and
        /// Takeoff quantity changed.
        /// The UndoLastDimensionPassOrQuantityChange method doesn't distinguish between
        /// an undoable dimension change or an undoable takeoff quantity change.
        /// If the last change was an undoable dimension change, it will be removed.
        /// If the last change was an undoable takeoff quantity change, it will be removed.
        /// </para>
        /// <para>
        /// This method may be called only for a takeoff session that was not committed to cache,
        /// that is, if a false value had been set for the commitToCache parameter in the
        /// ExecutrenlaVioMethod method.
        /// </para>
        /// <para>
        /// Once take off actions are committed, any actions cannot be undone.
        /// Once the TakeoffProcessor commits the result, any takeoffs are committed and cannot be undone.
        /// If you want an undoable session, do not have the TakeoffProcessor persist the results
        /// or defer writing the entities until you are ready to commit the takeoffs.
        /// </para>
        /// </remarks>
        public virtual void UndoLastDimensionPassOrQuantityChange()
        {
            this.VerifyNotDisposed();

            if (this.UndoableAuditActionCount == 0)
            {
                throw new InvalidOperationException(Strings.UndoLastDimensionPassOrQuantityChangeNoUndoableActionsErrorMsg);
            }

            // Removes the newest audit action, then restores the quantities captured just before
            // it onto the current items.
            var id = this.AuditBuilder.UndoLastAction();
            var itemQuantities = this.ActionTakeoffQuantitiesMap.RemoveActionItemQuantities(id);
            ActionTakeoffQuantitiesMap.SetItemQuantities(this.GetItems(), itemQuantities);
            // Dimension passes and quantity change passes each consume a pass number, so the count
            // always drops by one here.
            this.PassCount--;
        }

        /// <summary>
        /// Gets the takeoff variables for the specified takeoff pass.
        /// </summary>
        /// <param name="pass">The takeoff pass (zero based).</param>
        /// <returns>The takeoff variables for the specified takeoff pass.</returns>
        /// <remarks>
        /// The pass calculation is equivalent to the DIM.PassNumber value in the DIMENSION table.
        /// This is the TakeoffAuditActionEntity.PassNumber in a TakeoffAuditActionEntity which
        /// represents a dimension pass.
        /// </remarks>
        public TakeoffVariableCollection GetPassVariables(int pass)
        {
            this.VerifyNotDisposed();

            // Callers use zero-based passes; valid values are 0 to PassCount - 1.
            if (pass < 0 || pass >= this.PassCount)
            {
                throw new ArgumentOutOfRangeException(nameof(pass), pass, Strings.SessionPassOutOfRangeErrorMsg);
            }

            // The audit stores one-based pass numbers, so pass 0 reads stored pass 1.
            var entityPass = pass + 1;
            var variables = this.AuditBuilder.GetVariables(entityPass);
            return variables;
        }

        /// <summary>
        /// Gets the takeoff variables for the specified dimension pass.
        /// </summary>
        /// <param name="dimensionPass">The dimension pass (zero based).</param>
        /// <returns>The takeoff variables for the specified takeoff pass.</returns>
        /// <remarks>
        /// The pass calculation is equivalent to the DIM.PassNumber value in the DIMENSION table.
        /// This is the TakeoffAuditActionEntity.PassNumber in a TakeoffAuditActionEntity which
        /// represents a dimension pass.
        /// </remarks>
        public TakeoffVariableCollection GetDimensionPassVariables(int dimensionPass)
        {
            this.VerifyNotDisposed();

            if (dimensionPass < 0 || dimensionPass >= this.DimensionPassCount)
            {
                throw new ArgumentOutOfRangeException(nameof(dimensionPass), dimensionPass, Strings.SessionDimensionPassOutOfRangeErrorMsg);
            }

            // Only live dimension actions are indexed, ordered by pass number, so quantity change
            // passes in between are skipped. For example, with stored passes 1 (dimension), 2
            // (quantity) and 3 (dimension), dimensionPass 1 returns pass 3.
            var actions = this.AuditBuilder.AuditEntity.Actions.Where(a => a.ActionType == TakeoffAuditActionType.AddPass && !a.IsEntityStateDeletedOrDeletePending).OrderBy(a => a.PassNumber).ToArray();
            var action = actions[dimensionPass];
            return TakeoffAuditEntityBuilder.GetVariables(action);
        }

        /// <summary>
        /// Gets the quantity multiplier at the time the specified takeoff pass was made.
        /// </summary>
        /// <param name="pass">The takeoff pass (zero based).</param>
        /// <returns>The quantity multiplier at the time the specified takeoff pass was made.</returns>
        /// <remarks>
        /// The pass calculation is equivalent to the DIM.PassNumber value in the DIMENSION table.
        /// This is the TakeoffAuditActionEntity.PassNumber in a TakeoffAuditActionEntity which
        /// represents a dimension pass.
        /// 
        /// This is the same value of the item quantity multiplier at the time the
        /// specified takeoff pass was made.
        /// </remarks>
        public double GetPassQuantityMultiplier(int pass)
        {
            this.VerifyNotDisposed();

            if (pass < 0 || pass >= this.PassCount)
            {
                throw new ArgumentOutOfRangeException(nameof(pass), pass, Strings.SessionPassOutOfRangeErrorMsg);
            }

            var entityPass = pass + 1;
            var quantityMultiplier = this.AuditBuilder.GetQuantityMultiplier(entityPass);
            // When the audit holds no multiplier for the pass, 0 is returned, not the default
            // multiplier of 1.
            return quantityMultiplier ?? 0;
        }

        /// <summary>
        /// Gets the quantity multiplier at the time the specified takeoff dimension pass was made.
        /// </summary>
        /// <param name="dimensionPass">The takeoff dimension pass (zero based).</param>
        /// <returns>The quantity multiplier at the time the specified takeoff dimension pass was made.</returns>
        /// <remarks>
        /// This is the same value of the item quantity multiplier at the time the
        /// specified takeoff pass was made.
        /// </remarks>
        public double GetDimensionPassQuantityMultiplier(int dimensionPass)
        {
            this.VerifyNotDisposed();

            if (dimensionPass < 0 || dimensionPass >= this.DimensionPassCount)
            {
                throw new ArgumentOutOfRangeException(nameof(dimensionPass), dimensionPass, Strings.SessionPassOutOfRangeErrorMsg);
            }

            // Same indexing as GetDimensionPassVariables: live dimension actions in pass number
            // order.
            var actions = this.AuditBuilder.AuditEntity.Actions.Where(a => a.ActionType == TakeoffAuditActionType.AddPass && !a.IsEntityStateDeletedOrDeletePending).OrderBy(a => a.PassNumber).ToArray();
            var action = actions[dimensionPass];
            var quantityMultiplier = TakeoffAuditEntityBuilder.GetQuantityMultiplier(action);
            return quantityMultiplier;
        }

        /// <summary>
        /// Changes the takeoff quantity of an already existing item.
        /// </summary>
        /// <param name="item">Estimate item entity being changed.</param>
        /// <param name="newQuantity">New takeoff quantity.</param>
        /// <remarks>
        /// This method may be called only for a takeoff session that was not committed to cache,
        /// that is, if a false value had been set for the commitToCache parameter in the
        /// ExecutrenlaVioMethod method.
        /// </remarks>
        public void ChangrenlaVioQuantity(EstimateItemEntity item, double newQuantity)
        {
            this.VerifyNotDisposed();

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Snapshot of every item's quantity before the change, keyed by item Id. Undo restores
            // this snapshot. Two items sharing an Id would make Add throw.
            var items = new Dictionary<int, double>();
            foreach (var existingItem in this.GetItems())
            {
                items.Add(existingItem.Id, existingItem.TakeoffQuantity);
            }

            // Assigned after the snapshot so the snapshot keeps the old value.
            item.TakeoffQuantity = newQuantity;

            var auditActionId = this.AddItemTakeoffQuantityChangedPassInternal(item);
            // The snapshot is keyed by the audit id just created, which is the id that
            // UndoLastAction later returns.
            this.ActionTakeoffQuantitiesMap.AddActionItemQuantities(auditActionId, items);
        }

        /// <summary>
        /// Adds an item takeoff quantity changed takeoff pass for the specified item.
        /// </summary>
        /// <param name="item">Item whose takeoff quantity changed.</param>
        public void AddItemTakeoffQuantityChangedPass(EstimateItemEntity item)
        {
            // Records a pass and advances PassCount but captures no quantities, so
            // UndoableAuditActionCount does not change.
            this.AddItemTakeoffQuantityChangedPassInternal(item);
        }

        /// <summary>
        /// Clears the entities in the StandardDB cache.
        /// Use this method between two successive takeoffs to prevent
        /// having stale StandardDB data used during the takeoff session.
        /// </summary>
        public void ClearStandardDBCache()
        {
            this.VerifyNotDisposed();
            this.Cache.StandardDBReadCaches.Clear();
        }

        /// <summary>
        /// Writes the estimate entities that are part of the takeoff to the estimate database.
        /// </summary>
        public void WriteEntities()
        {
            this.VerifyNotDisposed();

            // Writing after a commit to cache is refused. Repeated writes are not checked here.
            if (this.entitiesCommittedToCache)
            {
                throw new InvalidOperationException(Strings.EntitiesAlreadyCommittedToCacheErrorMsg);
            }

            var itemEntities = this.GetItems();

            // Zero-quantity items are dropped, or marked for deletion if they are already stored.
            // The result is the list written below.
            var validItemEntities = this.SetItemsToIgnore(itemEntities);

            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                var phases = this.Cache.GetGroupPhases(strategyFactory);
                // Phase codes are validated before any phase is assigned.
                TakeoffSessionCache.ValidatePhaseCodesCompatibility(validItemEntities, phases.Keys);
                PhaseHelper.SetGroupPhases(phases, validItemEntities);

                foreach (var validItemEntity in validItemEntities)
                {
                    // Phases were just set for all of these items at once. The flag stops the same
                    // step from running again at insert or update.
                    validItemEntity.SkipSetGroupPhaseBeforeInsertOrUpdate = true;
                }

                // Runs after SetGroupPhases because it is given the same phases.
                CityCostIndexHelper.SetCityCostIndexFactors(this.Cache.EstimateCityCostIndex, phases, validItemEntities, false);

                // Entities supplied by the subclass come first in the write list.
                var entities = this.OnBeforeGetEntitiesToWrite(strategyFactory);

                var groupCrewEntities = this.Cache.GetGroupCrews(strategyFactory, validItemEntities);

                // Presizes the list for every add below, with 10 spare slots that cover the audit
                // entity and the optional sequence entity. For example, 2 subclass entities, 30
                // items and 3 crews give a capacity of 45.
                var capacityNeeded = entities.Count + validItemEntities.Count + groupCrewEntities.Count + 10;
                entities.Capacity = Math.Max(entities.Capacity, capacityNeeded);
                entities.AddRange(validItemEntities);
                entities.AddRange(groupCrewEntities);
                entities.Add(this.AuditBuilder.AuditEntity);

                this.Cache.SetStandardDBLinkOnCopiedEntities();

                var resolver = new EntityResolver(this.EstimateConnectionInfo, this.StandardDBConnectionInfo, this.StandardDBLink, this.Cache.EstimateWbsDefinitions);
                // Resolves everything gathered so far, including the audit entity. The sequence
                // entity is added afterwards and is not part of resolution.
                resolver.ResolveEntities(strategyFactory, entities);

                // Only items that survived the zero-quantity filter are numbered. An empty list
                // yields null and adds nothing.
                var nextItemSequenceEntity = this.SetSequenceNumber(strategyFactory, validItemEntities);
                if (nextItemSequenceEntity != null)
                {
                    entities.Add(nextItemSequenceEntity);
                }

                var options = new EntityReadOptions();
                var readCaches = new EntityReadCacheSet(this.EstimateConnectionInfo, options);
                var serviceStrategy = strategyFactory.CreateEstimateServiceStrategy(this.EstimateConnectionInfo, options, readCaches);
                // All entities go out in a single WriteEntities call.
                serviceStrategy.WriteEntities(entities);

                // Crew names and WBS values are cached only after the write has returned.
                foreach (CrewEntity crewEntity in groupCrewEntities)
                {
                    this.Cache.AddEstimateCrewName(strategyFactory, crewEntity.Name);
                }

                foreach (EstimateItemEntity estimateItemEntity in validItemEntities)
                {
                    if (estimateItemEntity.Crew != null)
                    {
                        this.Cache.AddEstimateCrewName(strategyFactory, estimateItemEntity.Crew.Name);
                    }

                    this.Cache.AddEstimateWbsValues(estimateItemEntity.WbsValues);
                }

                this.OnAfterWriteEntities(strategyFactory);
            }

            // Left false if anything above throws, so a failed write does not block
            // CommitEntitiesToCache.
            this.entitiesWritten = true;
        }

        /// <summary>
        /// Commits the estimate entities that are part of the takeoff to the cache.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is an advanced API method.
        /// In general, it is presumed that a takeoff session is temporary and is
        /// discarded after it has been used.
        /// </para>
        /// <para>
        /// This method moves the estimate items to the estimate cache,
        /// and then in a subsequent takeoff session, a TakeoffProcessor specifies
        /// the specific cached items to work with.
        /// This allows takeoffs to build on previous takeoffs.
        /// These commited items are passed to a new TakeoffSession as a collection
        /// of DeepCopyMap instances, where the cached items can be copied (and changed)
        /// and added to a takeoff.
        /// </para>
        /// </remarks>
        public void CommitEntitiesToCache()
        {
            this.VerifyNotDisposed();

            // Commit is allowed once, and never after the entities have been written.
            if (this.entitiesCommittedToCache || this.entitiesWritten)
            {
                throw new InvalidOperationException(Strings.EntitiesAlreadyCommittedToCacheOrWrittenErrorMsg);
            }

            var itemEntities = this.GetItems();

            var validItemEntities = this.SetItemsToIgnore(itemEntities);

            // Only assembly sessions attach the audit entity to their assembly.
            var assemblySession = this as AssemblyTakeoffSession;
            var assemblyEntity = assemblySession?.Assembly;
            if (assemblyEntity != null)
            {
                assemblyEntity.TakeoffAudit = this.AuditBuilder.AuditEntity;
            }

            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                // SetSequenceNumber skips items flagged Ignore, so the full item list can be
                // passed. The returned sequence entity is not kept here.
                this.SetSequenceNumber(strategyFactory, itemEntities.ItemsList);
            }

            var commitedEntities = new CommittedTakeoffSessionEntities(validItemEntities, assemblyEntity, this.AuditBuilder.AuditEntity);
            this.Cache.CommitTakeoffSessionEntitiesToCache(commitedEntities);
            this.entitiesCommittedToCache = true;
        }

        internal int AddItemTakeoffQuantityChangedPassInternal(EstimateItemEntity item)
        {
            this.VerifyNotDisposed();

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (!this.GetItems().Contains(item))
            {
                throw new ArgumentException(Strings.ItemNotInTakeoffSessionErrorMsg, nameof(item));
            }

            // The new pass is numbered PassCount + 1 (one based). The audit is recorded before the
            // counter moves, so a throw leaves PassCount unchanged.
            var id = this.AuditBuilder.ChangeQuantity(this.PassCount + 1, item);
            this.PassCount++;
            return id;
        }

        internal void SetupNewEstimateItems(ICollection<EstimateItemEntity> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            // Every newly copied item passes through these three steps, whether it came from a
            // single or a batch copy.
            SetZeroScanAlgorithm(entities);
            this.SetAttachmentPathsAbsolute(entities);
            this.SetRateTablesAndCalculateCrew(entities);
        }

        internal virtual Entity SetSequenceNumber(IServiceStrategyFactory serviceStrategyFactory, List<EstimateItemEntity> entities)
        {
            // With no items, no sequence entity is fetched and callers receive null.
            if (entities.Count == 0)
            {
                return null;
            }

            var sequenceEntity = this.Cache.GetItemSequenceNumberEntity(serviceStrategyFactory);

            foreach (var entity in entities)
            {
                // Only unnumbered (zero or negative) and non-ignored items are numbered,
                // consecutively from the shared counter. For example, with next = 100 and three
                // such items, they get 100, 101 and 102, and next becomes 103.
                if (entity.SequenceNumber <= 0 && !entity.Ignore)
                {
                    entity.SequenceNumber = sequenceEntity.NextItemSequenceNumber;
                    sequenceEntity.NextItemSequenceNumber++;
                }
            }

            return sequenceEntity;
        }

        /// <summary>
        /// Hook for subclasses. WriteEntities appends to the returned list, so it must be a new,
        /// mutable list.
        /// </summary>
        internal virtual List<Entity> OnBeforeGetEntitiesToWrite(IServiceStrategyFactory serviceStrategyFactory)
        {
            return new List<Entity>();
        }

        internal IList<EstimateItemEntity> CopyToEstimateItemEntity(IServiceStrategyFactory serviceStrategyFactory, IEnumerable<StandardDBItemEntity> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            // Materialized once because it is enumerated both by the copy and by the position loop
            // below.
            var entitiesCollection = entities as ICollection<StandardDBItemEntity> ?? entities.ToList();
            var estimateEntities = StandardDBItemEntity.CopyToEstimateItemEntity(serviceStrategyFactory, entitiesCollection, this.Cache.DeepCopyMap, this.Cache.StandardDBReadCaches);

            using (var entityEnummer = entitiesCollection.GetEnumerator())
            {
                // The copies are matched to their sources by position, which relies on one result
                // per source in the same order. A null source is skipped but still advances the
                // position, so later items stay aligned.
                var position = -1;
                while (entityEnummer.MoveNext())
                {
                    position++;
                    var entity = entityEnummer.Current;
                    if (entity != null)
                    {
                        this.CheckSameStandardDB(entity);
                        this.SetStandardDBLink(entity, estimateEntities[position]);
                    }
                }
            }

            this.SetupNewEstimateItems(estimateEntities);
            return estimateEntities;
        }

        internal EstimateItemEntity CopyToEstimateItemEntity(IServiceStrategyFactory serviceStrategyFactory, StandardDBItemEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            this.CheckSameStandardDB(item);
            var estimateEntity = item.CopyToEstimateItemEntity(serviceStrategyFactory, this.Cache.DeepCopyMap, this.Cache.StandardDBReadCaches);
            this.SetStandardDBLink(item, estimateEntity);
            this.SetupNewEstimateItems(new[] { estimateEntity });
            return estimateEntity;
        }

        internal virtual void OnAfterWriteEntities(IServiceStrategyFactory serviceStrategyFactory)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void CalculateHours(EstimateItemEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            var crewInfo = this.Cache.EstimateCrewInfo;
            // Hours use the estimate's crew settings, not the standard DB's.
            item.CalculateHours(crewInfo.HoursPerDay, crewInfo.HoursPerWeek, crewInfo.HoursPerMonth, crewInfo.CrewPricingMethod);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void VerifyAddPassAllowed()
        {
            // A pass needs a standard DB connection, and this is checked before anything is
            // evaluated.
            if (this.StandardDBConnectionInfo == null)
            {
                throw new InvalidOperationException(Strings.AddPassNoStandardDBErrorMsg);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void VerifyVariablesInRange()
        {
            TakeoffVariableCollection outOfRangeVariables = null;

            foreach (var takeoffVariable in this.TakeoffVariables)
            {
                var variable = takeoffVariable.Variable;
                // A missing value is range checked as 0, so it fails any enabled minimum above 0.
                var value = takeoffVariable.Value ?? 0.0;
                // Only variables with a display order are range checked.
                if (takeoffVariable.DisplayOrder != null)
                {
                    if ((variable.UseMaximum && value > variable.MaximumValue) ||
                        (variable.UseMinimum && value < variable.MinimumValue))
                    {
                        // Every out-of-range variable is collected, so a single exception reports
                        // all of them.
                        if (outOfRangeVariables == null)
                        {
                            outOfRangeVariables = new TakeoffVariableCollection();
                        }

                        outOfRangeVariables.Add(takeoffVariable);
                    }
                }
            }

            if (outOfRangeVariables != null)
            {
                throw new TakeoffVariableOutOfRangeException(Strings.TakeoffVariablesOutOfRangeErrorMsg, outOfRangeVariables);
            }
        }

        private static void SetZeroScanAlgorithm(IEnumerable<EstimateItemEntity> entities)
        {
            foreach (var category in entities.SelectMany(entity => entity.AllCategories))
            {
                // Applicable categories continue scanning when zero; non-applicable categories are
                // never scanned.
                category.ZeroScanAlgorithm = category.IsApplicable
                    ? ZeroScanAlgorithm.IncompleteValue
                    : ZeroScanAlgorithm.ExplicitZeroValue;
            }
        }

        private void SetRateTablesAndCalculateCrew(IEnumerable<EstimateItemEntity> entities)
        {
            foreach (var entity in entities)
            {
                if (entity.Crew != null)
                {
                    var crewInfo = this.Cache.EstimateCrewInfo;
                    entity.EquipmentCategory.RateTable = crewInfo.EquipmentRateTable;
                    entity.LaborCategory.RateTable = crewInfo.LaborRateTable;
                    entity.CalculateCrew(crewInfo.HoursPerDay, crewInfo.HoursPerWeek, crewInfo.HoursPerMonth, crewInfo.CrewPricingMethod);
                }
            }
        }

        private void SetAttachmentPathsAbsolute(IEnumerable<ItemEntity> items)
        {
            // Relative attachment paths are rewritten only when the standard DB has its own
            // ancillary directory.
            var ancillaryFilesDirectory = this.Cache.StandardDBGeneralSettingsInfo?.AncillaryFilesDirectory;
            if (string.IsNullOrEmpty(ancillaryFilesDirectory))
            {
                return;
            }

            // If both databases use the same directory (ignoring case), relative paths already
            // resolve to the same place.
            if (string.Compare(this.Cache.EstimateGeneralSettingsInfo.AncillaryFilesDirectory, ancillaryFilesDirectory, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return;
            }

            var invalidChars = System.IO.Path.GetInvalidPathChars();
            // Path.Combine on .NET Framework throws on invalid path characters, so an unusable
            // directory leaves every path as it is.
            if (ancillaryFilesDirectory.IndexOfAny(invalidChars) != -1)
            {
                return;
            }

            foreach (var item in items)
            {
                var path = item.LinkedAttachment;
                // Empty paths, URLs, absolute paths and paths with invalid characters are left
                // unchanged.
                if (string.IsNullOrEmpty(path) || DorriVia.IO.PathHelper.IsUrl(path))
                {
                    continue;
                }

                if (System.IO.Path.IsPathRooted(path))
                {
                    continue;
                }

                if (path.IndexOfAny(invalidChars) >= 0)
                {
                    continue;
                }

                // Trimmed only after the checks. For example, " plans\a.pdf" under directory X
                // becomes X combined with "plans\a.pdf".
                path = path.Trim();
                item.LinkedAttachment = System.IO.Path.Combine(ancillaryFilesDirectory, path);
            }
        }

        private void CheckSameStandardDB(StandardDBItemEntity entity)
        {
            // Items with no connection info are accepted. Any other item must come from this
            // session's standard DB connection.
            if (entity.ConnectionInfo != null
                && entity.ConnectionInfo != this.StandardDBConnectionInfo)
            {
                throw new ArgumentException(Strings.AddItemFromDifferentStandardDBErrorMsg);
            }
        }

        private void SetStandardDBLink(StandardDBItemEntity standardDBItem, EstimateItemEntity estimateItem)
        {
            // An item from another connection, or with none, gets a null link.
            var link = standardDBItem.ConnectionInfo != null
                    && standardDBItem.ConnectionInfo == this.StandardDBConnectionInfo
                ? this.StandardDBLink
                : null;
            estimateItem.StandardDBLinkInternal = link;
        }

        private List<EstimateItemEntity> SetItemsToIgnore(ICollection<EstimateItemEntity> items)
        {
            var ignoreItems = new List<EstimateItemEntity>();
            var validItems = new List<EstimateItemEntity>(items.Count);

            foreach (var item in items)
            {
                // Zero-quantity items are treated as ignored unless WriteZeroQuantityItems is set.
                if (EstMath.IsZero(item.TakeoffQuantity)
                      && !this.WriteZeroQuantityItems)
                {
                    ignoreItems.Add(item);
                    // New items are flagged Ignore and kept out of the result. Stored items (Id >
                    // 0) are marked deleted and kept in the result, so the write removes them from
                    // the database.
                    if (item.CurrentValues.Id <= 0)
                    {// not in DB yet.
                        item.Ignore = true;
                    }
                    else
                    {// Previously in DB. Clear ignore flag and remove it from DB.
                        item.Ignore = false;
                        item.Delete();
                        validItems.Add(item);
                    }
                }
                else
                {
                    item.Ignore = false;
                    validItems.Add(item);
                }
            }

            // All zero-quantity items, new or stored, are recorded in the audit against the
            // current pass count.
            this.AuditBuilder.IgnoreItems(this.PassCount, ignoreItems);
            return validItems;
        }
    }
}
