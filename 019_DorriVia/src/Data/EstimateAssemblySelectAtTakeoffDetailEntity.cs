/*
 * Lazily loads and exposes the estimate items that belong to a select-at-takeoff assembly detail,
 * and narrows the inherited connection and parent to their estimate types. The Items getter reads
 * the items on first access when the entity has a positive Id and lazy reading is enabled.
 * Otherwise it returns an empty collection parented to this entity. Either way, the collection is
 * marked read-only internally. ReadRelatedEntities performs the same read during a bulk read when
 * the read options request Items, then hands the old and new collections to the overload that
 * continues the related-entity walk.
 */
using System;
using System.Collections.Generic;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    /// <summary>
    /// Assembly Entity representing the Select at takeoff object for assembly recalcualtion.
    /// </summary>
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
#pragma warning disable CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    public sealed class EstimateAssemblySelectAtTakeoffDetailEntity : AssemblySelectAtTakeoffDetailEntity, IEquatable<EstimateAssemblySelectAtTakeoffDetailEntity>
#pragma warning restore CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    {
        #region Fields

        /// <summary>
        /// Backing collection for Items. Null means nothing has been read or assigned yet, which is
        /// the condition IsItemsReadPending tests.
        /// </summary>
        private EstimateItemEntityCollection items;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds an unsaved entity in the AddPending state with empty values and an Id taken from
        /// NextPseudoInt32Id.
        /// </summary>
        internal EstimateAssemblySelectAtTakeoffDetailEntity()
            : base(new AssemblyDetailValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Used when the values already exist; the caller supplies the state and no pseudo Id is
        /// assigned.
        /// </summary>
        internal EstimateAssemblySelectAtTakeoffDetailEntity(AssemblyDetailValues values, EntityState entityState)
            : base(values, entityState)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets connection information for a connection to an estimate data source.
        /// </summary>
        public new EstimateConnectionInfo ConnectionInfo
        {
            // The cast throws InvalidCastException if the base holds a connection of another type.
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Gets or sets an estimate assembly entity representing the parent of the assembly detail entity(all items assemblies and sub assemblies)
        /// </summary>
        public new EstimateAssemblyEntity ParentEntity
        {
            get { return (EstimateAssemblyEntity)base.ParentEntity; }
            internal set { base.ParentEntity = value; }
        }

        /// <summary>
        /// Gets an estimate item entity collection representing the child items of the estimate assembly detail entity.
        /// </summary>
        public EstimateItemEntityCollection Items
        {
            get
            {
                if (IsItemsReadPending)
                {
                    // Each lazy access gets its own read cache, and the service strategy factory
                    // is disposed as soon as the read returns.
                    EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadItems(serviceStrategyFactory, readCache);
                    }
                }
                // Reached when no read was due, for example with lazy reading off or a
                // non-positive Id, so callers never receive null.
                if (this.items == null)
                {
                    this.items = new EstimateItemEntityCollection()
                    {
                        ParentEntity = this
                    };
                }
                // Set on every get, so a collection produced by ReadItems or the setter also stays
                // read-only to outside callers.
                this.items.IsReadOnlyInternal = true;
                return this.items;
            }
            internal set
            {
                this.items = value;
                if (this.items != null)
                {
                    this.items.ParentEntity = this;
                    this.items.IsReadOnlyInternal = true;
                }
            }
        }

        public bool IsItemsReadPending
        {
            // Example: Id 12, lazy reading on and no collection yet gives true; once any
            // collection is assigned, even an empty one, it stays false.
            get { return items == null && Id > 0 && IsLazyReadingEnabled; }
        }

        /// <summary>
        /// Gets or sets an estimate item entity representing the Select at take off pass item of the assembly detail entity.
        /// </summary>
        public EstimateItemEntity SelectAtTakeoffPassItem { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Two distinct entities with the same non-positive Id compare unequal, so unsaved entities
        /// match only themselves.
        /// </summary>
        public bool Equals(EstimateAssemblySelectAtTakeoffDetailEntity other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            if (!IsCompatibleConnectionInfo(other.ConnectionInfo)) { return false; }
            return (Id == other.Id) && (Id > 0);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            base.VisitRelatedEntities(visitor);
            // Visits the backing field rather than Items, so visiting never triggers a lazy read.
            visitor.VisitEntities(this.items);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }
            // Captured before any read so the overload below can compare the previous collection
            // with the new one.
            EstimateItemEntityCollection originalItemsEntityGet = this.items;
            if ((readCache != null) && IsItemsReadPending && ShouldReadWithItems(readOptions))
            {
                ReadItems(serviceStrategyFactory, readCache);
            }
            // Runs even when no read happened; both collection arguments are then the same object.
            ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalItemsEntityGet, this.items, readCaches);
            return true;
        }

        private void ReadItems(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            IEstimateItemServiceStrategy itemService = serviceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, readCache);
            // Replaces any existing collection with the one read for this detail's Id.
            this.items = itemService.ReadItemsByAssemblyDetailId(Id);
            this.items.ParentEntity = this;
        }

        internal static bool ShouldReadWithItems(EntityReadOptions readOptions)
        {
            // Matches only when this type, the collection type and the property name Items are
            // requested together.
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(EstimateAssemblySelectAtTakeoffDetailEntity), typeof(EstimateItemEntityCollection), "Items");
        }

        internal static bool ShouldReadWithSelectAtTakeoffPassItem(EntityReadOptions readOptions)
        {
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(EstimateAssemblySelectAtTakeoffDetailEntity), typeof(EstimateItemEntity), "SelectAtTakeoffPassItem");
        }
        #endregion
    }
}
