using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// <para>Represents a Takeoff Audit Item entity within an object graph.</para>
    /// <para>For more information about connections and transactions, refer to the Advanced Documentation topic “Managing
    /// Database Connections and Transactions”.</para>
    /// <para>For more information about visitors, refer to the Advanced Documentation topic "Visitor Pattern”.</para>
    /// <list type="bullet">
    /// <item><description>To retrieve TakeoffAuditItemEntities that meet specific criteria and to perform actions on the
    /// returned entities, refer to the methods exposed by the generated TakeoffAuditItemEntityRepository class.</description></item>
    /// <item><description>To see the database structure for the Takeoff Audit Item, refer to the “Data” topic available through the
    /// Help menu in the GUI.</description></item>
    /// </list>
    /// </summary>
    [EntityCollectionType(typeof(TakeoffAuditItemEntityCollection))]
    internal sealed class TakeoffAuditItemEntity : Entity, IEquatable<TakeoffAuditItemEntity>
    {
        /// <summary>
        /// The maximum length of the Item Source field in the table.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumItemSourceNameLength = 70;

        private EstimateItemEntity item;
        private TakeoffAuditActionEntity parentEntity;
        private TakeoffAuditItemValues originalValues;

        #region Initialization

        internal static bool ShouldReadWithItemEntity(EntityReadOptions readOptions)
        {
            // Null read options never request an eager read of the item.
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(TakeoffAuditItemEntity), typeof(EstimateItemEntity), nameof(ItemEntity));
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // Null read options never request an eager read of the parent.
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(TakeoffAuditItemEntity), typeof(TakeoffAuditActionEntity), nameof(ParentEntity));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffAuditItemEntity"/> class.
        /// </summary>
        internal TakeoffAuditItemEntity()
            : this(new TakeoffAuditItemValues(), EntityState.AddPending)
        {
            // A new entity starts with a temporary id, which also keeps HasBeenWritten false until
            // a real id is assigned.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffAuditItemEntity"/> class.
        /// </summary>
        /// <param name="values">
        /// The initial values for the Entity object.
        /// </param>
        /// <param name="entityState">
        /// The initial state of the Entity object.
        /// </param>
        internal TakeoffAuditItemEntity(TakeoffAuditItemValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion

        #region Non-Generated Properties

        #region Public

        /// <summary>
        /// Gets the connection information that was used to acquire this Entity object.
        /// </summary>
        /// <value>The connection information as used by this Entity object.</value>
        /// <seealso cref="Entity.ConnectionInfo"/>
        public new EstimateConnectionInfo ConnectionInfo
        {
            get
            {
                // The base connection is cast without a check, so it must always be an estimate
                // connection.
                return (EstimateConnectionInfo)base.ConnectionInfo;
            }

            internal set
            {
                base.ConnectionInfo = value;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Gets or sets the parent entity for this entity.
        /// </summary>
        public TakeoffAuditActionEntity ParentEntity
        {
            get
            {
                return parentEntity;
            }

            internal set
            {
                int existingId = ParentId;
                // The new parent key is stored before the reference is replaced, and the old key
                // is kept so the change can be detected.
                ParentId = TakeoffAuditActionEntity.GetKey(value);
                bool parentChanged = CurrentValues.TakeoffAuditActionId != existingId;
                parentEntity = value;
                // Only an Unchanged entity is promoted to Modified, and only when the parent key
                // differs; entities already pending add, modified or deleted keep their state.
                if (parentChanged && EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// Gets and sets the item entity.
        /// </summary>
        public EstimateItemEntity ItemEntity
        {
            get
            {
                if (IsItemEntityReadPending)
                {
                    // Each lazy read uses a fresh cache, and the factory is disposed once the
                    // single item has been read.
                    var readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (IServiceStrategyFactory factory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadItem(factory, readCache);
                    }
                }

                return item;
            }

            internal set
            {
                int itemId = global::DorriVia.Data.ItemEntity.GetKey(value);
                bool setIgnoredId = (value != null) && value.Ignore;
                // An ignored item is stored with ItemId 0 but the reference is still kept. This
                // assignment goes through the ItemId setter, which clears the item field, so the
                // field must be assigned after it, never before.
                ItemId = setIgnoredId ? 0 : itemId;
                item = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a read of the Item Entity Entity object is pending.
        /// </summary>
        /// <value>
        /// If <see langword="true"/> , a read of the Item Entity Entity object is pending; otherwise, if <see langword="false"/> , the Item Entity Entity object has already
        /// been read or intentionally set by the application.
        /// </value>
        public bool IsItemEntityReadPending
        {
            get
            {
                // A lazy read needs a known id, no loaded item and lazy reading enabled. An ItemId
                // of 0 never triggers a read. The stored id is read directly rather than through
                // ItemId, so the check does not refresh it.
                return (CurrentValues.ItemId != 0) && (item == null) && IsLazyReadingEnabled;
            }
        }

        /// <summary>
        ///   <para>
        /// Gets or sets the phase code.
        /// </para>
        ///   <para>Required. String length must be less than or equal to 20.</para>
        /// </summary>
        /// <value>The phase code. The phase code cannot be <see langword="null"/> .</value>
        public string PhaseCode
        {
            get
            {
                return CurrentValues.PhaseCode;
            }

            internal set
            {
                SetPropertyValue(nameof(PhaseCode), ref CurrentValues.PhaseCode, value, OriginalValues.PhaseCode);
            }
        }

        /// <summary>
        ///   <para>
        /// Gets or sets the item code.
        /// </para>
        ///   <para>Required. String length must be less than or equal to 15.</para>
        /// </summary>
        /// <value>The item code. The item code cannot be <see langword="null"/> .</value>
        public string ItemCode
        {
            get
            {
                return CurrentValues.ItemCode;
            }

            internal set
            {
                // Codes are normalized before storage and change detection, so a value that
                // formats the same as the current code does not count as a change.
                value = global::DorriVia.Data.ItemEntity.FormatItemCode(value);
                SetPropertyValue(nameof(ItemCode), ref CurrentValues.ItemCode, value, OriginalValues.ItemCode);
            }
        }

        /// <summary>
        ///   <para>
        /// Gets or sets the old phase code.
        /// </para>
        ///   <para>Required. String length must be less than or equal to 20.</para>
        /// </summary>
        /// <value>The old phase code. The old phase code cannot be <see langword="null"/> .</value>
        public string PreviousPhaseCode
        {
            get
            {
                return CurrentValues.PreviousPhaseCode;
            }

            internal set
            {
                SetPropertyValue(nameof(PreviousPhaseCode), ref CurrentValues.PreviousPhaseCode, value, OriginalValues.PreviousPhaseCode);
            }
        }

        /// <summary>
        ///   <para>
        /// Gets or sets the old item code.
        /// </para>
        ///   <para>Required. String length must be less than or equal to 15.</para>
        /// </summary>
        /// <value>The old item code. The old item code cannot be <see langword="null"/> .</value>
        public string PreviousItemCode
        {
            get
            {
                return CurrentValues.PreviousItemCode;
            }

            internal set
            {
                // Normalized the same way as ItemCode, so current and previous codes are stored in
                // the same form.
                value = global::DorriVia.Data.ItemEntity.FormatItemCode(value);
                SetPropertyValue(nameof(PreviousItemCode), ref CurrentValues.PreviousItemCode, value, OriginalValues.PreviousItemCode);
            }
        }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public double ItemQuantity
        {
            get
            {
                return CurrentValues.ItemQuantity;
            }

            internal set
            {
                SetPropertyValue(nameof(ItemQuantity), ref CurrentValues.ItemQuantity, value, OriginalValues.ItemQuantity);
            }
        }

        /// <summary>
        /// Gets or sets the old quantity.
        /// </summary>
        /// <value>
        /// The old quantity.
        /// </value>
        public double PreviousItemQuantity
        {
            get
            {
                return CurrentValues.PreviousItemQuantity;
            }

            internal set
            {
                SetPropertyValue(nameof(PreviousItemQuantity), ref CurrentValues.PreviousItemQuantity, value, OriginalValues.PreviousItemQuantity);
            }
        }

        /// <summary>
        /// Gets or sets the item source.
        /// </summary>
        /// <value>
        /// The item source.
        /// </value>
        public TakeoffAuditItemSource ItemSource
        {
            get
            {
                // Stored as an int; an unknown stored value passes through the cast unchecked.
                return (TakeoffAuditItemSource)CurrentValues.ItemSource;
            }

            internal set
            {
                SetPropertyValue(nameof(ItemSource), ref CurrentValues.ItemSource, (int)value, OriginalValues.ItemSource);
            }
        }

        /// <summary>
        ///   <para>
        /// Gets or sets the name of the item source.
        /// </para>
        ///   <para>Required. String length must be less than or equal to 70.</para>
        /// </summary>
        /// <value>The name of the item source. The name of the item source cannot be <see langword="null"/> .</value>
        /// <remarks>
        /// When the ItemSource is Menu Item this field will contain the menu item-merge number string. When the ItemSource is Dimension this field will
        /// contain the Dimension type. When the ItemSource is Manually Entered this field will be empty. When the ItemSource is Model this field will contain the
        /// model folder node ID string.
        /// </remarks>
        public string ItemSourceName
        {
            get
            {
                return CurrentValues.ItemSourceName;
            }

            internal set
            {
                SetPropertyValue(nameof(ItemSourceName), ref CurrentValues.ItemSourceName, value, OriginalValues.ItemSourceName);
            }
        }

        /// <summary>
        /// Gets or sets the remove type.
        /// </summary>
        /// <value>
        /// The remove type.
        /// </value>
        public TakeoffAuditItemRemoveType RemoveType
        {
            get
            {
                // Stored as an int in the ItemRemovedAction column; the cast does not check the
                // value against the enum.
                return (TakeoffAuditItemRemoveType)CurrentValues.ItemRemovedAction;
            }

            internal set
            {
                SetPropertyValue(nameof(RemoveType), ref CurrentValues.ItemRemovedAction, (int)value, OriginalValues.ItemRemovedAction);
            }
        }

        /// <summary>
        /// Gets or sets the sequence number.
        /// </summary>
        /// <value>
        /// The sequence number.
        /// </value>
        public int SequenceNumber
        {
            get
            {
                return CurrentValues.SequenceNumber;
            }

            internal set
            {
                SetPropertyValue(nameof(SequenceNumber), ref CurrentValues.SequenceNumber, value, OriginalValues.SequenceNumber);
            }
        }

        /// <summary>
        /// Gets or sets the item ID.
        /// </summary>
        /// <remarks>
        /// Do not call this property's setter. Instead, either call the overload of Retrieve that accepts an ID or validate transient
        /// identity objects in visitor callbacks to re-establish correct ID values. Setting this property is required to support Entity-Framework-style
        /// ORM behaviors, which cannot be implemented completely due to backwards compatibility constraints of the SDK. Refer to the Advanced Documentation
        /// topic "Writing Reusable Code" or the method "VisitEntityForWriting" for more information.
        /// </remarks>
        internal int ItemId
        {
            get
            {
                // This getter has a side effect: it rewrites the stored id from the linked item. A
                // deleted, delete-pending or ignored item yields 0. With no item loaded, the
                // stored value is returned unchanged.
                if (item != null)
                {
                    if (item.IsEntityStateDeletedOrDeletePending || item.Ignore)
                    {
                        CurrentValues.ItemId = 0;
                    }
                    else
                    {
                        CurrentValues.ItemId = item.Id;
                    }
                }

                return CurrentValues.ItemId;
            }

            set
            {
                // The comparison uses the getter, which first refreshes the stored id from the
                // linked item. An unchanged id therefore neither marks the entity modified nor
                // drops the loaded item.
                if (ItemId == value)
                {
                    return;
                }

                SetPropertyValue(nameof(ItemId), ref CurrentValues.ItemId, value, OriginalValues.ItemId);
                // Dropping the cached item lets the next ItemEntity access lazily read the item
                // for the new id.
                item = null;
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.Estimate;
            }
        }

        /// <summary>
        /// Specifies the current Entity object’s values.
        /// </summary>
        internal TakeoffAuditItemValues CurrentValues { get; }

        /// <summary>
        /// Specifies the original or initial values of an Entity object’s properties.
        /// </summary>
        internal TakeoffAuditItemValues OriginalValues
        {
            get
            {
                // The snapshot is taken on first access. The setters evaluate OriginalValues
                // before SetPropertyValue writes the new value, so the first change snapshots the
                // values as they were before it.
                if (originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }

            private set
            {
                originalValues = value;
            }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // With no snapshot, no setter has run since the last reset, so the values count as
                // unchanged without a comparison.
                if (originalValues == null)
                {
                    return true;
                }

                // The derived ids (audit, action and item) are written into CurrentValues first,
                // so a changed parent or item shows up in the comparison.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        /// <summary>
        /// Gets or sets the Takeoff Audit Item ID.
        /// </summary>
        internal long Id
        {
            get
            {
                return CurrentValues.Id;
            }

            set
            {
                CurrentValues.Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent ID.
        /// </summary>
        /// <remarks>
        /// Do not call this property's setter. Instead, either call the overload of Retrieve that accepts an ID or validate transient
        /// identity objects in visitor callbacks to re-establish correct ID values. Setting this property is required to support Entity-Framework-style
        /// ORM behaviors, which cannot be implemented completely due to backwards compatibility constraints of the SDK. Refer to the Advanced Documentation
        /// topic "Writing Reusable Code" or the method "VisitEntityForWriting" for more information.
        /// </remarks>
        internal int ParentId
        {
            get
            {
                // While a parent entity is attached, its key wins over any value set directly.
                if (ParentEntity != null)
                {
                    CurrentValues.TakeoffAuditActionId = TakeoffAuditActionEntity.GetKey(ParentEntity);
                }

                return CurrentValues.TakeoffAuditActionId;
            }

            set
            {
                CurrentValues.TakeoffAuditActionId = value;
            }
        }

        internal int TakeoffAuditId
        {
            get
            {
                // The audit id is taken from the grandparent only when both parent and grandparent
                // are loaded; otherwise the stored value is kept.
                if (ParentEntity?.ParentEntity != null)
                {
                    CurrentValues.TakeoffAuditId = TakeoffAuditEntity.GetKey(ParentEntity.ParentEntity);
                }

                return CurrentValues.TakeoffAuditId;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this entity has been written to the database.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the entity has a persisted identifier; otherwise, <see langword="false"/> .
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Any Id of zero or less counts as not yet written.
            get { return Id > 0; }
        }

        #endregion

        #endregion

        #region Instance Methods

        #region Public Methods

        /// <summary>
        /// Removes the Takeoff Audit Item object from persistent storage. This method has not been implemented.
        /// </summary>
        public override void Delete()
        {
            // Audit items cannot be deleted individually; this call always throws.
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Determines whether the specified <see cref="TakeoffAuditItemEntity"/> is equal to the
        /// current <see cref="TakeoffAuditItemEntity"/> , for the purposes of this method equality
        /// is determined by having an equal identifier to the specified <see cref="TakeoffAuditItemEntity"/>.
        /// </summary>
        /// <param name="other">
        /// The <see cref="TakeoffAuditItemEntity"/> to compare with the current <see cref="TakeoffAuditItemEntity"/> .
        /// </param>
        /// <returns>
        /// <see langword="true"/> if both the specified <see cref="TakeoffAuditItemEntity"/> and the
        /// current <see cref="TakeoffAuditItemEntity"/> have an equal identifier; otherwise, <see langword="false"/> .
        /// </returns>
        public bool Equals(TakeoffAuditItemEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only persisted entities (Id above 0) on compatible connections compare equal by id.
            // Two distinct unsaved instances are never equal, even if their temporary ids match.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the
        /// current <see cref="TakeoffAuditItemEntity"/> , for the purposes of this method equality
        /// is determined by having an equal identifier to the specified <see cref="Object"/> .
        /// </summary>
        /// <param name="obj">
        /// The <see cref="Object"/> to compare with the current <see cref="TakeoffAuditItemEntity"/> .
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="Object"/> is equal to the current
        /// <see cref="TakeoffAuditItemEntity"/> with regards to their identifiers; otherwise, <see langword="false"/> .
        /// </returns>
        public override bool Equals(object obj)
        {
            TakeoffAuditItemEntity other = obj as TakeoffAuditItemEntity;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Returns a new hash code for this instance that is suitable for use in hash algorithms and data structures that
        /// are based upon the use of hashing.
        /// </summary>
        /// <returns>
        /// A hash code for this instance that is suitable for use in hashing and sorting algorithms.
        /// </returns>
        /// <remarks>
        /// The hash code is based on the current identifier value for this entity object, which may change, thus impacting the hash code.
        /// </remarks>
        public override int GetHashCode()
        {
            // The hash follows Id, which changes when the entity is written or rolled back. An
            // entity placed in a hash-based collection before saving may not be found afterwards.
            return this.ComputeHashCode(Id);
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <returns>
        /// A string representation of the object.
        /// </returns>
        public override string ToString()
        {
            string itemCode = string.Empty;
            if (item != null)
            {
                // The item field is read rather than ItemEntity, so formatting never triggers a
                // database read.
                itemCode = ", ItemCode='" + item.ItemCode + "'";
            }

            // The quantity uses the current culture, so 1.5 may appear as "1,5" on some machines.
            return "<" + GetType().Name + "> RemoveType=" + RemoveType.ToString() + ", ItemSource=" + ItemSource.ToString() + ", ItemSourceName='" + ItemSourceName + "'" + itemCode + ", ItemQuantity=" + ItemQuantity.ToString(global::System.Globalization.CultureInfo.CurrentCulture);
        }

        #endregion

        #region Internal Methods

        #region Overridable Functionality

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntity(ParentEntity, e => ParentEntity = e);
            // The item field is visited instead of ItemEntity so that visiting does not trigger a
            // lazy read. The callbacks go through the property setters so ids and state stay in
            // step.
            visitor.VisitEntity(item, e => ItemEntity = e);
        }

        #endregion

        #endregion

        #region Private Methods

        #region Helper Methods

        /// <summary>
        /// Rollback restores only the Id; property values and state are not part of the rollback
        /// data.
        /// </summary>
        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            Id = (long)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            // This gives the entity a fresh temporary id, which HasBeenWritten then treats as
            // unwritten.
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // Order matters here: each property getter refreshes its value from the loaded related
            // entities before it is copied into CurrentValues.
            CurrentValues.TakeoffAuditId = TakeoffAuditId;
            CurrentValues.TakeoffAuditActionId = ParentId;
            // Reassigning the item to itself re-runs the setter, so ItemId follows the item's
            // current id and its ignore flag.
            ExecuteIfNotNull(item, () => ItemEntity = item);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }

            // The item is captured before the read, so the overload below can compare the previous
            // item with the one just loaded.
            EstimateItemEntity existingItem = item;

            // An eager read happens only when a read cache exists, a lazy read would otherwise be
            // pending, and the read options ask for the item.
            if (readCache != null && IsItemEntityReadPending && ShouldReadWithItemEntity(readOptions))
            {
                ReadItem(serviceStrategyFactory, readCache);
            }

            ReadRelatedEntities(serviceStrategyFactory, visitedEntities, existingItem, item, readCaches);
            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // The limits here (20 for phase codes, 15 for item codes, 70 for the source name) must
            // match the documented field lengths above.
            ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
            StringValidator.TryValidatePropertyLength(propertyName, nameof(PhaseCode), 20, PhaseCode, results);
            StringValidator.TryValidatePropertyLength(propertyName, nameof(ItemCode), 15, ItemCode, results);
            StringValidator.TryValidatePropertyLength(propertyName, nameof(PreviousPhaseCode), 20, PreviousPhaseCode, results);
            StringValidator.TryValidatePropertyLength(propertyName, nameof(PreviousItemCode), 15, PreviousItemCode, results);
            StringValidator.TryValidatePropertyLength(propertyName, nameof(ItemSourceName), MaximumItemSourceNameLength, ItemSourceName, results);
        }

        private void ReadItem(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            IEstimateItemServiceStrategy itemEntityStrategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, readCache);
            // The read uses the stored id directly, and the result goes through the ItemEntity
            // setter so an ignored item resets ItemId to 0.
            ItemEntity = itemEntityStrategy.ReadItemById(CurrentValues.ItemId);
        }

        #endregion

        #endregion

        #endregion
    }
}
