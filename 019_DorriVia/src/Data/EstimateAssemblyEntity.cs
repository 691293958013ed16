/*
 * An estimate-side assembly keeps its scalar state in an EstimateAssemblyValues record and
 * measures edits against an original snapshot. It also resolves two linked entities, a standard
 * database link and a takeoff audit, through ids cached in that record. Totals are computed on
 * demand by walking the detail collection and summing the items each detail returns, and the unit
 * cost divides that total by the assembly quantity. Whenever Details is assigned, its loaded items
 * are pointed back at this assembly, and several helpers skip details whose items are still
 * pending a read. Before comparing or saving, SerializeToCurrentValues copies the linked objects'
 * keys into the values record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
  {
  [EntityCollectionType(typeof(EstimateAssemblyEntityCollection))]
  public sealed class EstimateAssemblyEntity : AssemblyEntity, IStandardDBLinkEntity, IStandardDBLinkEntityInternal, IEquatable<EstimateAssemblyEntity>
    {
    /// <summary>
    /// Cached linked object whose key lives in CurrentValues.ParentDataSourceId; StandardDBLinkId
    /// copies that key back each time it is read.
    /// </summary>
    StandardDBLinkEntity standardDBLink;
    TakeoffAuditEntity takeoffAudit;

    /// <summary>
    /// Null read options mean no eager read; otherwise the options decide whether this type's
    /// StandardDBLink relation is read along with it.
    /// </summary>
    static internal bool ShouldReadWithStandardDBLink(EntityReadOptions readOptions)
      {
      return readOptions != null && readOptions.ShouldReadWith(typeof(EstimateAssemblyEntity), typeof(StandardDBLinkEntity), nameof(StandardDBLink));
      }

    static internal bool ShouldReadWithTakeoffAudit(EntityReadOptions readOptions)
      {
      return readOptions != null && readOptions.ShouldReadWith(typeof(EstimateAssemblyEntity), typeof(TakeoffAuditEntity), nameof(TakeoffAudit));
      }

    internal EstimateAssemblyEntity()
      : this(new EstimateAssemblyValues(), EntityState.AddPending)
      {
      this.Id = NextPseudoInt32Id;
      }

    internal EstimateAssemblyEntity(string name)
      : this()
      {
      this.Name = name;
      }

    /// <summary>
    /// Used for entities built from stored values, where the caller supplies the state instead of
    /// AddPending.
    /// </summary>
    internal EstimateAssemblyEntity(EstimateAssemblyValues values, EntityState entityState)
      : base(entityState)
      {
      this.CurrentValues = values;
      }

    public new EstimateConnectionInfo ConnectionInfo
      {
      get { return (EstimateConnectionInfo)base.ConnectionInfo; }
      internal set { base.ConnectionInfo = value; }
      }

    public bool IsTakenOff
      {
      get { return this.CurrentValues.IsTakenOff; }
      internal set { this.SetPropertyValue(nameof(this.IsTakenOff), ref this.CurrentValues.IsTakenOff, value, this.OriginalValues.IsTakenOff); }
      }

    public bool IsFromDB
      {
      get { return this.CurrentValues.IsFromDatabase; }
      internal set { this.SetPropertyValue(nameof(IsFromDB), ref this.CurrentValues.IsFromDatabase, value, this.OriginalValues.IsFromDatabase); }
      }

    public double AssemblyQuantity
      {
      get { return this.CurrentValues.AssemblyQuantity; }
      // TotalUnitCost is derived from the quantity, so a second change notification is raised for
      // it, but only when SetPropertyValue returns true.
      internal set { if (this.SetPropertyValue(nameof(this.AssemblyQuantity), ref this.CurrentValues.AssemblyQuantity, value, this.OriginalValues.AssemblyQuantity))
        this.RaisePropertyChangedEvent(nameof(this.TotalUnitCost)); }
      }

    /// <summary>
    /// Adds the TotalAmount of every item returned by each detail's GetEstimateItems, and a detail
    /// returning null adds nothing. For example, details with items 10 and 5 and a single item of
    /// 20 give 35.
    /// </summary>
    public double TotalAmount
      {
      get {
        double value = 0.0;
        foreach (AssemblyDetailEntity detail in this.Details)
          {
          ICollection<EstimateItemEntity> detailItems = detail.GetEstimateItems();
          if (detailItems != null)
            value += detailItems.Sum(item => item.TotalAmount);
          }
        return value;
        }
      }

    public double TotalUnitCost
      {
      get {
        double assemblyQuantity = this.AssemblyQuantity;
        // A zero quantity returns 0 rather than dividing. For example, a total of 35 with a
        // quantity of 7 gives 5.
        return assemblyQuantity == 0.0 ? 0.0 : this.TotalAmount / assemblyQuantity;
        }
      }

    public int CombinedAssemblyId
      {
      get { return this.CurrentValues.CombinedAssemblyId; }
      internal set { this.SetPropertyValue(nameof(this.CombinedAssemblyId), ref this.CurrentValues.CombinedAssemblyId, value, this.OriginalValues.CombinedAssemblyId); }
      }

    public StandardDBLinkEntity StandardDBLink
      {
      get { return this.StandardDBLinkInternal; }
      }

    /// <summary>
    /// The getter first passes the cached link through Entity.CheckEntityDeleted. When a read is
    /// pending, it reads by ParentDataSourceId and stores the result through the setter, so the id
    /// is refreshed from the object.
    /// </summary>
    public StandardDBLinkEntity StandardDBLinkInternal
      {
      get {
        this.standardDBLink = Entity.CheckEntityDeleted(this.standardDBLink);
        if (this.IsStandardDBLinkReadPending)
          {
          StandardDBLinkService service = new StandardDBLinkService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
          this.StandardDBLinkInternal = service.ReadStandardDBLinkById(this.CurrentValues.ParentDataSourceId);
          }

        return this.standardDBLink;
        }

      set {
        this.standardDBLink = value;
        this.StandardDBLinkId = StandardDBLinkEntity.GetKey(value);
        }
      }

    public bool IsStandardDBLinkReadPending
      {
      // A read is pending only with a nonzero id, no cached object and lazy reading enabled, so an
      // id of 0 never triggers a read.
      get { return this.StandardDBLinkId != 0 && this.standardDBLink == null && this.IsLazyReadingEnabled; }
      }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public int StandardDBLinkId
      {
      get {
        // While an object is cached, its key overwrites the stored id on every get, so the two
        // stay in step.
        if (this.standardDBLink != null)
          this.CurrentValues.ParentDataSourceId = StandardDBLinkEntity.GetKey(this.standardDBLink);

        return this.CurrentValues.ParentDataSourceId;
        }

      set { this.CurrentValues.ParentDataSourceId = value; }
      }

    public override AssemblyDetailEntityCollection Details
      {
      get {
        // The collection is marked read-only each time it is fetched, whichever path loaded it.
        AssemblyDetailEntityCollection value = base.Details;
        if (value != null)
          value.IsReadOnlyInternal = true;

        return value;
        }

      internal set {
        // Once a collection is assigned, its already loaded items are given this assembly as their
        // Assembly.
        base.Details = value;
        if (value != null)
          {
          value.IsReadOnlyInternal = true;
          this.SetLoadedDetailItemAssembly();
          }
        }
      }

    internal new EstimateAssemblyValues CurrentValues
      {
      get { return (EstimateAssemblyValues)base.CurrentValues; }
      set { base.CurrentValues = value; }
      }

    internal new EstimateAssemblyValues OriginalValues
      {
      get { return (EstimateAssemblyValues)base.OriginalValues; }
      set { base.OriginalValues = value; }
      }

    internal override EntityDBTypes EntityDBTypes
      {
      get { return EntityDBTypes.Estimate; }
      }

    /// <summary>
    /// Same resync pattern as StandardDBLinkId: a cached audit's key overwrites the stored id on
    /// every get.
    /// </summary>
    internal int TakeoffAuditId
      {
      get {
        if (this.takeoffAudit != null)
          this.CurrentValues.TakeoffAuditId = TakeoffAuditEntity.GetKey(this.takeoffAudit);

        return this.CurrentValues.TakeoffAuditId;
        }

      set { this.CurrentValues.TakeoffAuditId = value; }
      }

    internal TakeoffAuditEntity TakeoffAudit
      {
      get {
        this.takeoffAudit = Entity.CheckEntityDeleted(this.takeoffAudit);
        return this.takeoffAudit;
        }

      // Assigning also writes the audit's key into CurrentValues.TakeoffAuditId, and the original
      // id is supplied through a delegate.
      set { this.SetPropertyValue(nameof(this.TakeoffAudit), ref this.takeoffAudit, value, ref this.CurrentValues.TakeoffAuditId, () => this.OriginalValues.TakeoffAuditId, TakeoffAuditEntity.GetKey(value)); }
      }

    internal override bool AreCurrentValuesEqualToOriginalValues
      {
      get {
        // With no original values to compare against, the entity counts as unchanged.
        if (this.AreOriginalValuesNull)
          return true;

        // Linked keys must be copied into CurrentValues first, or a changed link object would not
        // show in the comparison.
        this.SerializeToCurrentValues();
        return this.CurrentValues.ValuesEqual(this.OriginalValues);
        }
      }

    public override void Delete()
      {
      // Only marks the entity delete-pending; nothing is removed here.
      this.SetDeletePending();
      }

    public bool Equals(EstimateAssemblyEntity other)
      {
      if (other == null)
        return false;

      if (object.ReferenceEquals(this, other))
        return true;

      // Separate instances are equal only with matching positive ids on compatible connections, so
      // two instances with ids of 0 or below are never equal.
      return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
      }

    public override bool Equals(object obj)
      {
      EstimateAssemblyEntity entity = obj as EstimateAssemblyEntity;
      return entity != null && this.Equals(entity);
      }

    public override int GetHashCode()
      {
      // Hashing the Id alone agrees with Equals, since equal entities share an Id.
      return this.ComputeHashCode(this.Id);
      }

    /// <summary>
    /// Returns only items already in memory for the three estimate detail kinds. Any other detail,
    /// a pending read or a null ItemEntity yields an empty array.
    /// </summary>
    static internal IEnumerable<EstimateItemEntity> GetLoadedEstimateItems(AssemblyDetailEntity entity)
      {
      if (entity is EstimateAssemblyItemDetailEntity itemDetail && !itemDetail.IsItemEntityReadPending && itemDetail.ItemEntity != null)
        return new[] { itemDetail.ItemEntity };

      if (entity is EstimateAssemblyItemTableDetailEntity tableDetail && !tableDetail.IsItemsReadPending)
        return tableDetail.Items;

      if (entity is EstimateAssemblySelectAtTakeoffDetailEntity bestFitDetail && !bestFitDetail.IsItemsReadPending)
        return bestFitDetail.Items;

      return Array.Empty<EstimateItemEntity>();
      }

    /// <summary>
    /// Returns at once when Details is not yet read, so calling this does not load the details.
    /// </summary>
    internal void SetLoadedDetailItemAssembly()
      {
      if (this.IsDetailsReadPending)
        return;

      foreach (AssemblyDetailEntity detailEntity in this.Details)
        {
        foreach (EstimateItemEntity itemEntity in GetLoadedEstimateItems(detailEntity))
          itemEntity.Assembly = this;
        }
      }

    /// <summary>
    /// Unlike GetLoadedEstimateItems, this reads Items on table and select-at-takeoff details, and
    /// for a table detail with a pending read that fetches the items through a service.
    /// </summary>
    internal EstimateItemEntityCollection GetEstimateItemEntities()
      {
      EstimateItemEntityCollection result = new EstimateItemEntityCollection();
      foreach (AssemblyDetailEntity detailEntity in this.Details)
        {
        if (detailEntity is EstimateAssemblyItemDetailEntity itemDetail && itemDetail.ItemEntity != null)
          result.Add(itemDetail.ItemEntity);

        if (detailEntity is EstimateAssemblyItemTableDetailEntity tableDetail)
          result.AddRange(tableDetail.Items);

        if (detailEntity is EstimateAssemblySelectAtTakeoffDetailEntity bestFitDetail)
          result.AddRange(bestFitDetail.Items);
        }

      return result;
      }

    internal override void SerializeToCurrentValues()
      {
      base.SerializeToCurrentValues();
      // Reading StandardDBLinkId resyncs it from any cached link before it is stored.
      this.CurrentValues.ParentDataSourceId = this.StandardDBLinkId;
      // Reassigning the cached audit through its setter refreshes TakeoffAuditId from the object;
      // nothing happens when no audit is cached.
      Entity.ExecuteIfNotNull(this.takeoffAudit, () => this.TakeoffAudit = this.takeoffAudit);
      }

    internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
      base.VisitRelatedEntities(visitor);
      // The setters are passed as callbacks, so a replacement instance from the visitor also
      // updates the stored ids.
      visitor.VisitEntity(this.standardDBLink, e => this.StandardDBLinkInternal = e);
      visitor.VisitEntity(this.takeoffAudit, e => this.TakeoffAudit = e);
      }

    internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
      {
      // If the base read reports false, this stops and returns false without resolving the link.
      if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
        return false;

      // The link is resolved through the shared cache only when a cache came back, a read is
      // pending and the options request it.
      if (readCache != null && this.IsStandardDBLinkReadPending && ShouldReadWithStandardDBLink(readOptions))
        this.StandardDBLinkInternal = readCache.StandardDBLinkCache.Resolve(serviceStrategyFactory, this.StandardDBLinkId);

      return true;
      }

    internal override void CopyCurrentValuesToOriginalValues()
      {
      // The snapshot is a ShallowCopy of the current record, and later edits are compared against
      // it.
      this.OriginalValues = this.CurrentValues.ShallowCopy();
      }

    /// <summary>
    /// Visits only items already in memory and returns without reading when Details itself is still
    /// pending.
    /// </summary>
    internal void EnumerateLoadedItems(Action<EstimateItemEntity> action)
      {
      if (this.IsDetailsReadPending)
        return;

      foreach (AssemblyDetailEntity detailEntity in this.Details)
        {
        if (detailEntity is EstimateAssemblyItemDetailEntity itemDetailEntity)
          {
          if (!itemDetailEntity.IsItemEntityReadPending && itemDetailEntity.ItemEntity != null)
            action(itemDetailEntity.ItemEntity);
          }
        else if (detailEntity is EstimateAssemblySelectAtTakeoffDetailEntity selectAtTakeoffDetailEnitty)
          {
          // The pass item goes to the action before the detail's Items and does not depend on
          // whether Items is still pending.
          action(selectAtTakeoffDetailEnitty.SelectAtTakeoffPassItem);

          if (!selectAtTakeoffDetailEnitty.IsItemsReadPending)
            {
            foreach (EstimateItemEntity itemEntity in selectAtTakeoffDetailEnitty.Items)
              action(itemEntity);
            }
          }
        else if (detailEntity is EstimateAssemblyItemTableDetailEntity itemTableDetailEntity && !itemTableDetailEntity.IsItemsReadPending)
          {
          foreach (EstimateItemEntity itemEntity in itemTableDetailEntity.Items)
            action(itemEntity);
          }
        }
      }
    }
  }
