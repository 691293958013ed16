/*
 * An estimate assembly detail owns a collection of estimate items, which is read by the detail's
 * id. The read happens on first access to Items, or during a related-entity read when the options
 * ask for it. The collection is parented to this detail and exposed read-only.
 */
using System;
using System.Collections.Generic;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
  {
  [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
  public sealed class EstimateAssemblyItemTableDetailEntity : AssemblyItemTableDetailEntity, IEquatable<EstimateAssemblyItemTableDetailEntity>
    {
    EstimateItemEntityCollection items;

    static internal bool ShouldReadWithItems(EntityReadOptions readOptions)
      {
      // Null options mean the items are not read eagerly.
      return readOptions != null && readOptions.ShouldReadWith(typeof(EstimateAssemblyItemTableDetailEntity), typeof(EstimateItemEntityCollection), nameof(Items));
      }

    internal EstimateAssemblyItemTableDetailEntity()
      : base(new AssemblyDetailValues(), EntityState.AddPending)
      {
      this.Id = Entity.NextPseudoInt32Id;
      }

    internal EstimateAssemblyItemTableDetailEntity(AssemblyDetailValues values, EntityState entityState)
      : base(values, entityState)
      {
      }

    public new EstimateConnectionInfo ConnectionInfo
      {
      get { return (EstimateConnectionInfo)base.ConnectionInfo; }
      internal set { base.ConnectionInfo = value; }
      }

    public new EstimateAssemblyEntity ParentEntity
      {
      get { return (EstimateAssemblyEntity)base.ParentEntity; }
      internal set { base.ParentEntity = value; }
      }

    /// <summary>
    /// When a read is pending, this builds a one-off read cache and a service factory that is
    /// disposed right after the read. An empty collection is then created if none exists, so the
    /// getter never returns null.
    /// </summary>
    public EstimateItemEntityCollection Items
      {
      get {
        if (this.IsItemsReadPending)
          {
          EntityReadCacheSet readCache = new EntityReadCacheSet(this.ConnectionInfo, this.ReadOptions);
          using (IServiceStrategyFactory serviceFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
            this.ReadItems(serviceFactory, readCache);
          }

        this.EnsureItemsExist();
        this.items.IsReadOnlyInternal = true;
        return this.items;
        }

      // An assigned collection is reparented and made read-only; assigning null leaves the getter
      // to create an empty one.
      internal set {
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
      // A read is pending only for a detail with a positive id, no collection yet and lazy reading
      // enabled.
      get { return this.items == null && this.Id > 0 && this.IsLazyReadingEnabled; }
      }

    public bool Equals(EstimateAssemblyItemTableDetailEntity other)
      {
      if (other == null)
        return false;

      if (object.ReferenceEquals(this, other))
        return true;

      // Same identity rule as the assembly: matching positive ids on compatible connections.
      return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
      }

    internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
      base.VisitRelatedEntities(visitor);
      visitor.VisitEntities(this.items);
      }

    internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
      {
      if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
        return false;

      // The previous collection is captured before any read, so the nested ReadRelatedEntities
      // call receives both the old and the current collection.
      EstimateItemEntityCollection items = this.items;
      if (readCache != null && this.IsItemsReadPending && ShouldReadWithItems(readOptions))
        this.ReadItems(serviceStrategyFactory, readCache);

      this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, items, this.items, readCaches);

      return true;
      }

    internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
      {
      base.OnBeforeInsertOrUpdate(context);

      // A new detail gets an empty collection, so the write never sees null items.
      if (this.EntityStateNoUpdate == EntityState.AddPending)
        this.EnsureItemsExist();
      }

    private void ReadItems(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
      IEstimateItemServiceStrategy itemStrategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(this.ConnectionInfo, this.ReadOptions, readCache);
      // Items are fetched by this detail's Id and then parented to it.
      this.items = itemStrategy.ReadItemsByAssemblyDetailId(this.Id);
      this.items.ParentEntity = this;
      }

    private void EnsureItemsExist()
      {
      // Only creates a collection when none exists, so items already loaded are kept.
      if (this.items == null)
        this.items = new EstimateItemEntityCollection { ParentEntity = this };
      }
    }
  }
