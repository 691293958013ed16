using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// <para>An entity that represents a database BidGroupSelection table record.<see cref="IEquatable{BidGroupSelectionEntity}" qualifyHint="false" /></para>
    ///<para>
    /// Chosen subcontractor bid in a bid group for a specified item. 
    /// </para>
    /// </summary>
    public sealed class BidGroupSelectionEntity : Entity, IEquatable<BidGroupSelectionEntity>
    {
        #region "Field Members"

        /// <summary>
        /// Holds the entity that is this entity's parent.  This field should not be accessed directly.  Instead <see cref="ParentEntity" /> should be accessed.
        /// </summary>
        private BidGroupEntity parentEntity;    

        /// <summary>
        /// Cached related entity; SubcontractorBid reads it lazily when this field is null and a
        /// key is set.
        /// </summary>
        private SubcontractorBidEntity subcontractorBid;

        /// <summary>
        /// Cached related item; ItemEntity reads it lazily the same way.
        /// </summary>
        private EstimateItemEntity itemEntity;

        /// <summary>
        /// Holds a collection of values that represent the original values of the entity when data is read (initialized) from the database or
        /// when the data is saved to the database.
        /// </summary>
        private BidGroupSelectionValues originalValues;
        #endregion

        #region "Constructors"

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="BidGroupSelectionEntity" /> class in the AddPending state.</para>
        /// </summary>
        internal BidGroupSelectionEntity()
            : this(new BidGroupSelectionValues(), EntityState.AddPending)
        {            
            // The chained constructor has already assigned CurrentValues, so the pseudo id can be
            // stored here. Until the record is saved it keeps HasBeenWritten false and Equals
            // false against other instances.
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="BidGroupSelectionEntity" /> class.</para>
        /// </summary>
        /// <param name="values">The values to be used for the entity.</param>
        /// <param name="entityState">Specifies the new state of this entity.</param>
        /// <exception cref="EntityException">This entity's constructor failed.</exception>
        internal BidGroupSelectionEntity(BidGroupSelectionValues values, EntityState entityState)
            : base(entityState)
        {
            // CurrentValues is get-only, so this values object stays bound to the entity for its
            // whole lifetime; only its fields change.
            CurrentValues = values;
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Gets the connection information.
        /// All entity participating in a data operations must have the
        /// same connection information.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>ArgumentNullException</c> during a set.</exception>
        public new EstimateConnectionInfo ConnectionInfo 
        {
            // The cast assumes the base connection info is always an EstimateConnectionInfo; the
            // internal setter is the only way in through this type.
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Accesses the entity that is the parent of this entity.
        /// </summary>
        /// <value>An entity that is the parent of this entity.</value>
        /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException if this record is a child of another record.</exception>
        internal BidGroupEntity ParentEntity
        {
            get { return parentEntity; }

            set
            {
                // The old key is captured before reassignment so a real change of parent can be
                // detected. Setting the same parent again leaves the state untouched.
                int oldValue = ParentId;

                // A null, deleted or delete-pending parent stores key 0.
                ParentId = BidGroupEntity.GetKey(value);

                bool entityStateChanged = CurrentValues.BidGroupId != oldValue;

                parentEntity = value;

                // Only an Unchanged entity is promoted to Modified. An AddPending or
                // delete-pending state must not be overwritten by a parent change.
                if (entityStateChanged && EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }

        internal SubcontractorBidEntity SubcontractorBid
        {
            get
            {
                // A cached bid that has been deleted is dropped here, which can trigger a fresh
                // lazy read below if a key is still set.
                subcontractorBid = Entity.CheckEntityDeleted(subcontractorBid);
      
                if (IsSubcontractorBidReadPending)
                {
                    // Each lazy access builds its own read cache and service factory. The factory
                    // is disposed once the single read finishes.
                    EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        this.ReadSubcontractorBid(serviceStrategyFactory, readCache);
                    }
                }

                return subcontractorBid;
            }

            set
            {
                // The field, the stored key and the change tracking are updated together. The
                // original key is read through a lambda so OriginalValues is only created if the
                // helper needs it.
                this.SetPropertyValue("SubcontractorBid", 
                    ref subcontractorBid, 
                    value, 
                    ref CurrentValues.SelectedSubcontractorBidId, 
                    () => OriginalValues.SelectedSubcontractorBidId, 
                    SubcontractorBidEntity.GetKey(value));
            }
        }

        internal bool IsSubcontractorBidReadPending 
        {
            // A key of 0 means no bid is selected, so nothing is read. An already-cached entity or
            // disabled lazy reading also suppresses the read.
            get { return SubcontractorBidId != 0 && subcontractorBid == null && IsLazyReadingEnabled; }
        }

        internal EstimateItemEntity ItemEntity
        {
            get
            {
                // Same deleted-entity check as SubcontractorBid, applied to the cached item.
                itemEntity = Entity.CheckEntityDeleted(itemEntity);
      
                if (IsItemEntityReadPending)
                {
                    EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        this.ReadItem(serviceStrategyFactory, readCache);
                    }
                }

                return itemEntity;
            }

            set
            {
                // The key comes from ItemEntity.GetKey, which is a different type from the
                // EstimateItemEntity held in the field.
                this.SetPropertyValue("ItemEntity", 
                    ref itemEntity, 
                    value, 
                    ref CurrentValues.SelectedItemId, 
                    () => OriginalValues.SelectedItemId, 
                    DorriVia.Data.ItemEntity.GetKey(value));
            }
        }

        internal bool IsItemEntityReadPending 
        {
            // A key of 0 means no item is selected; lazy reading must also be enabled.
            get { return ItemId != 0 && itemEntity == null && IsLazyReadingEnabled; }
        }

        /// <summary>
        /// Gets the unique id.
        /// </summary>
        /// <returns>The unique id of this entity.</returns>
        /// <remarks>If the id has not been assigned then <see cref="HasValidId" /> will be <c>false</c> and ID will return
        /// <see cref="DorriVia.Data.Entity.PseudoInt32_001" />.</remarks>
        internal int Id
        {
             get { return CurrentValues.Id; }
             set { CurrentValues.Id = value; }
        }

        /// <summary>
        /// <para>Gets the database (data source) type.</para>
        /// </summary>
        /// <returns>
        /// <para><see cref="DorriVia.Data.EntityDBTypes.Estimate" />.</para>
        /// </returns>
        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.Estimate; }
        }

        /// <summary>
        /// Accesses the current value that represents the internal state of this entity.
        /// </summary>
        /// <value>The current values.</value>
        internal BidGroupSelectionValues CurrentValues { get; }

        /// <summary>
        /// Accesses a values that represent the internal state of this entity as of when it was originally constructed/initialized (read) or
        /// saved to the database.
        /// </summary>
        /// <remarks>
        /// This value is a shallow copy of the current values taken when this entity is saved to the database.  There is no equivalent for the current values as the object referenced
        /// by this property is the same as the current values and it is guaranteed to change at the next modification or reading of the entity.
        /// </remarks>
        internal BidGroupSelectionValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    // Shallow snapshot, taken lazily on first access, as in AddonBasisEntity.
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }

            private set
            {
                originalValues = value;
            }
        }

        internal int ParentId
        {
            get 
            {
                // Reading ParentId writes the attached parent's current key back into
                // CurrentValues. This keeps the stored key up to date once the parent receives its
                // real id after saving.
                if (ParentEntity != null)
                {
                    CurrentValues.BidGroupId = BidGroupEntity.GetKey(ParentEntity);
                }

                return CurrentValues.BidGroupId;
            }
            set 
            {
                CurrentValues.BidGroupId = value; 
            }
        }

        internal int SubcontractorBidId
        {
            get 
            {
                // The key is re-derived from the cached bid so a bid saved after assignment
                // contributes its new id. Without a cached bid, the stored key is returned
                // unchanged.
                if (subcontractorBid != null) 
                { 
                    CurrentValues.SelectedSubcontractorBidId = SubcontractorBidEntity.GetKey(subcontractorBid);
                }

                return CurrentValues.SelectedSubcontractorBidId;
            }
            set 
            {
                CurrentValues.SelectedSubcontractorBidId = value; 
            }
        }

        internal int ItemId
        {
            get 
            {
                // Same write-back as SubcontractorBidId, applied to the cached item.
                if (itemEntity != null) 
                { 
                    CurrentValues.SelectedItemId = DorriVia.Data.ItemEntity.GetKey(itemEntity);
                }

                return CurrentValues.SelectedItemId;
            }
            set 
            {
                CurrentValues.SelectedItemId = value; 
            }
        }

        /// <summary>
        /// Accesses a value that determines whether the <see cref="CurrentValues" /> is set equal to the <see cref="OriginalValues" />.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the CurrentValues are equal to the OriginalValues; otherwise, <c>false</c>.
        /// </value>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // If no snapshot has been taken, the entity counts as unchanged.
                if (originalValues == null)
                {
                    return true;
                }

                // The keys must be refreshed from the related entities first. Otherwise a related
                // entity that gained its real id after saving would not show up as a difference.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        #endregion

        #region "Protected" Properties

        /// <summary>
        /// <para>Gets a value that determines whether or not an added entity has been written (saved) to the database.</para>
        /// </summary>
        /// <value>
        /// <para><c>true</c> if this instance has been written; otherwise, <c>false</c>.</para>
        /// </value>
        /// <remarks>
        /// <para>This property is only useful to generated CodeBlock classes.</para>
        /// </remarks>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        #endregion

        #region "Public" Methods

        /// <summary>
        /// <para>Marks this instance as delete pending, an operation which will delete the entity from the database when
        /// <see cref="Entity.Save()" /> is called.</para>
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        /// <summary>
        /// <para>Indicates whether the current object is equal to another object of the same type.</para>
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the current object is equal to the <paramref name="other">other</paramref> parameter; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// <para>This method will return true if the the specified entity has the same key.</para>
        /// </remarks>
        public bool Equals(BidGroupSelectionEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Shortcut for calling Equals on the actual same instance.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality requires a positive id, so pseudo-id instances equal only themselves. The
            // id alone serves as the key here.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// <para>Determines whether the specified <see cref="System.Object">object</see> is equal to the current object.</para>
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object  is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            BidGroupSelectionEntity other = obj as BidGroupSelectionEntity;
            // A null argument or an object of another type gives false.
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// <para>Returns a hash code for this instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</para>
        /// </returns>
        /// <remarks>
        /// <para>The hash code is computed from the <see cref="Id" />.</para>
        /// </remarks>
        public override int GetHashCode()
        {
            // The hash comes from Id only; changing Id while the entity sits in a hashed
            // collection strands it in the wrong bucket.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// <para>Returns string representing this instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A <see cref="System.String" /> that represents this instance.</para>
        /// </returns>
        public override string ToString()
        {
            return "<" + this.GetType().Name + ">";
        }

        #endregion

        #region "Internal (Instance)" Methods

        /// <summary>
        /// <para>Returns the key of the specified <paramref>BidGroupSelectionEntity</paramref>.</para>
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>
        /// <para>The key (<see cref="Id" />) of the entity if has one.  Otherwise, 0.</para>
        /// </returns>
        /// <remarks>
        /// <para>If the entity is not <c>null</c> and has been deleted or deleted pending then the value of its <see cref="Id" /> will be returned, not 0.  This is
        /// useful when the key is being used as a foreign key in another entity's values and it is being assigned to a key value of the other
        /// entity.  For example, when assigning the key of a <b>deleted</b> <c>ParentEntity</c> to the <c>ParentId</c>
        /// of a child entity.  This ensures that the child entity will get assigned an <b>invalid</b> key (instead of a 0) and it will cause
        /// the child's ValidateValues() to fail with a message that the parent is null or not saved.  This validation failure is what should
        /// happen if a child entity, which should always have a valid parent is save with a bogus, invalid parent.</para>
        /// </remarks>
        internal static int GetKey(BidGroupSelectionEntity entity)
        {
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                // A deleted or delete-pending entity yields 0, just like null.
                return entity.Id;
            }

            return 0;
        }

        /// <summary>
        /// <para>Invoke the specified visitor on the related entities; if any.</para>
        /// </summary>
        /// <param name="visitor">The visitor to be invoked on the related entities; if any.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor may swap in another instance. Assigning it through the property setters
            // keeps the stored keys and change tracking in step.
            visitor.VisitEntity(subcontractorBid, e => { SubcontractorBid = e; });
            visitor.VisitEntity(itemEntity, e => { ItemEntity = e; });
        }

        /// <summary>
        /// <para>Copies the essential current values of this entity that will
        /// need to be restored during a potential UnitOfWork rollback.</para>
        /// </summary>
        /// <returns>
        /// <para>An object containing the copied current values of this entity.</para>
        /// </returns>
        internal override object GetDataForRollback()
        {
            // Only the id is saved for rollback; the foreign keys and related entities are not
            // restored.
            return this.Id;
        }

        /// <summary>
        /// <para>Sets the current values of this entity based on previously copied
        /// data recorded by <see cref="GetDataForRollback" />.</para>
        /// </summary>
        /// <param name="rollbackData">A copy of the current values of this entity.</param>
        internal override void Rollback(object rollbackData)
        {
            this.Id = (int)rollbackData;
        }

        /// <summary>
        /// <para>Sets a pseudo (non-existing database) identity value as the current
        /// identity value of this entity.</para>
        /// </summary>
        internal override void SetInvalidIdentity()
        {
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// <para>Serializes the values of this entity to the <see cref="Entity.CurrentValues" />.</para>
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
            // Each getter re-derives its key from the cached related entity, so these lines copy
            // fresh keys into the values being compared or written.
            CurrentValues.BidGroupId = ParentId;
            CurrentValues.SelectedSubcontractorBidId = SubcontractorBidId;
            CurrentValues.SelectedItemId = ItemId;
        }

        /// <summary>
        /// <para>Reads the related entities and associates them with this current entity.</para>
        /// </summary>
        /// <param name="serviceStrategyFactory">Object factory used for various data selection tasks.</param>
        /// <param name="visitedEntities">Collection of entities visited already; helps avoid cycles and redundant reading.</param>
        /// <param name="readOptions">Options which govern which related entities get read.</param>
        /// <param name="readCaches">The current cache of entities which are being read as parts of this sub-graph being read.</param>
        /// <param name="readCache">The cache that corresponds to the current connection info.</param>
        /// <returns>
        ///   <c>true</c> if related entities have been read and visited; otherwise, <c>false</c>.
        /// </returns>
        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            // When the base read declines, for example for an entity that has already been
            // visited, no related reads happen and readCache may be unusable.
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }
  
            // Without a cache for this connection, the related entities are left for a later lazy
            // read.
            if (readCache != null)
            {
                // A bid is read eagerly only when one is still pending and the read options ask
                // for it.
                if (IsSubcontractorBidReadPending && ShouldReadWithSubcontractorBid(readOptions))
                {
                    this.ReadSubcontractorBid(serviceStrategyFactory, readCache);
                }

                if (IsItemEntityReadPending && ShouldReadWithItemEntity(readOptions))
                {
                    this.ReadItem(serviceStrategyFactory, readCache);
                }
            }

            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            // Clears the snapshot; the next read of OriginalValues copies the current values
            // again.
            OriginalValues = null;
        }

        #endregion

        #region "Protected" Methods

        /// <summary>
        /// <para>Determines if a validation result should be added for a given property on this instance.</para>
        /// </summary>
        /// <param name="propertyName">Name of the property being validated.</param>
        /// <param name="results">A collection to add validation results to if they exist..</param>
        /// <remarks>
        /// <para>This method is generated by CodeBlocks and is not intended to be invoked externally.</para>
        /// </remarks>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, System.Collections.Generic.ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            // Note: This method will not generate validation results due to required parent checks, which are more appropriately handled during a
            // UnitOfWork.SaveChanges() operation since they involve the state of other enitities in the unit of work.  Attempting to do such
            // checks here during initial validation of entities (when creating a new unit of work with changed entities) prevents saving
            // entity graphs that would be valid in the context of the unit of work.

            ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", ParentEntity, ParentId, results);
        }

        private void ReadSubcontractorBid(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            // The service is created per read with this entity's connection and read options, and
            // it shares the given cache so entities that were already read are reused.
            IEstimateServiceStrategy service = serviceStrategyFactory.CreateEstimateServiceStrategy(ConnectionInfo, ReadOptions, readCache);           
            // The setter updates the stored key and tracks the change, just as an assignment by a
            // caller would.
            SubcontractorBid = service.ReadSubcontractorBid(SubcontractorBidId);
        }

        private void ReadItem(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            IEstimateItemServiceStrategy service = serviceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, readCache);           
            // Same as the bid read; assigning through ItemEntity keeps SelectedItemId in step.
            ItemEntity = service.ReadItemById(ItemId);
        }

        internal static bool ShouldReadWithItemEntity(EntityReadOptions readOptions)
        {
            // Null read options mean the item is never read eagerly.
            return readOptions != null && readOptions.ShouldReadWith(typeof(BidGroupSelectionEntity), typeof(EstimateItemEntity), "ItemEntity");
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // Null read options mean the parent is never read eagerly.
            return readOptions != null && readOptions.ShouldReadWith(typeof(BidGroupSelectionEntity), typeof(BidGroupEntity), "ParentEntity");
        }

        internal static bool ShouldReadWithSubcontractorBid(EntityReadOptions readOptions)
        {
            // Null read options mean the bid is never read eagerly.
            return readOptions != null && readOptions.ShouldReadWith(typeof(BidGroupSelectionEntity), typeof(SubcontractorBidEntity), "SubcontractorBid");
        }
        #endregion
    }
}
