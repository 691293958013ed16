/*
 * Models one detail of an item table: a row and column position, a limit, a kind and calculation
 * text, linked to a parent item table and to an item identified by phase and item codes. Field
 * values live in a CurrentValues record, and OriginalValues is a shallow copy taken lazily, so
 * change tracking has something to compare only after the originals were first touched. The parent
 * and item links are held as object references but mirrored into key fields (ItemTableId,
 * PhaseCode, ItemCode). Getters and SerializeToCurrentValues refresh those fields from the
 * references before values are compared or written. When only the codes are known, the item is
 * read lazily through a service strategy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a standard database item table detail entity.
    /// </summary>
    [EntityCollectionType(typeof(ItemTableDetailEntityCollection))]
    public sealed class ItemTableDetailEntity : Entity, IEquatable<ItemTableDetailEntity>
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumCalculationTextLength = 200;

        /// <summary>
        /// Cached parent reference; the ParentId getter refreshes the stored key from it whenever
        /// it is set.
        /// </summary>
        private ItemTableEntity parentEntity;
        /// <summary>
        /// Loaded item. When this is null but both codes are set and a connection exists, the
        /// ItemEntity getter reads it on demand.
        /// </summary>
        private StandardDBItemEntity itemEntity;
        /// <summary>
        /// Stays null until the OriginalValues getter first takes a snapshot; setters trigger that
        /// by reading OriginalValues.
        /// </summary>
        private ItemTableDetailValues originalValues;

        /// <summary>
        /// Null read options mean no eager read of the item together with this detail.
        /// </summary>
        internal static bool ShouldReadWithItemEntity(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ItemTableDetailEntity), typeof(StandardDBItemEntity), nameof(ItemEntity));
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ItemTableDetailEntity), typeof(ItemTableEntity), nameof(ParentEntity));
        }

        /// <summary>
        /// New, unsaved detail: empty values in AddPending state, given a pseudo id from
        /// NextPseudoInt32Id so it has an identity before it is written.
        /// </summary>
        internal ItemTableDetailEntity()
            : this(new ItemTableDetailValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Used for loaded rows; the given values record is adopted as CurrentValues by reference.
        /// </summary>
        internal ItemTableDetailEntity(ItemTableDetailValues values, EntityState entityState)
            : base(entityState)
        {
            this.CurrentValues = values;
        }

        /// <summary>Gets the connection info for this entity.</summary>
        /// <value>The connection info for this entity.</value>
        public StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }


        /// <summary>
        /// Gets the parent item table for this detail.
        /// </summary>
        /// <value>The parent item table entity.</value>
        public ItemTableEntity ParentEntity
        {
            get { return this.parentEntity; }
            internal set
            {
                // The old key is captured before ParentId is overwritten. If the key changes, an
                // Unchanged entity becomes Modified. For example, parent id 5 replaced by id 7 or
                // by null (key 0) marks it Modified. Swapping to another object with the same key
                // does not.
                var originalId = ParentId;
                this.ParentId = ItemTableEntity.GetKey(value);
                var hasChanged = ItemTableEntity.GetKey(value) != originalId;
                this.parentEntity = value;
                if (hasChanged && this.EntityStateNoUpdate == EntityState.Unchanged)
                    this.EntityState = EntityState.Modified;
            }
        }

        /// <summary>
        /// Gets the row number.
        /// </summary>
        /// <value>The row number.</value>
        public int RowNumber
        {
            get { return CurrentValues.RowNumber; }
            internal set { SetPropertyValue(nameof(RowNumber), ref CurrentValues.RowNumber, value, OriginalValues.RowNumber); }
        }

        /// <summary>
        /// Gets the column number.
        /// </summary>
        /// <value>The column number.</value>
        public int ColumnNumber
        {
            get { return CurrentValues.ColumnNumber; }
            internal set { SetPropertyValue(nameof(ColumnNumber), ref CurrentValues.ColumnNumber, value, OriginalValues.ColumnNumber); }
        }

        /// <summary>
        /// Gets the limit.
        /// </summary>
        /// <value>The limit.</value>
        public double Limit
        {
            get { return CurrentValues.Limit; }
            internal set { SetPropertyValue(nameof(Limit), ref CurrentValues.Limit, value, OriginalValues.Limit); }
        }

        public ItemTableDetailKind Kind
        {
            get { return ItemTableDetailKindConverter.ConvertFromLegacy(CurrentValues.DetailType); }
            // Kind is stored in its legacy DetailType form, so the change check compares against
            // OriginalValues.DetailType in that form too.
            internal set { var legacyValue = ItemTableDetailKindConverter.ConvertToLegacy(value); SetPropertyValue(nameof(Kind), ref CurrentValues.DetailType, legacyValue, OriginalValues.DetailType); ; }
        }

        /// <summary>
        /// Gets the item entity.
        /// </summary>
        /// <value>The item entity.</value>
        public StandardDBItemEntity ItemEntity
        {
            get
            {
                // The lazy read uses a fresh read cache and a strategy factory disposed right
                // after. The result goes through the setter, which is also given the code fields
                // and their originals. If the read yields null, the next access tries again.
                if (IsItemEntityReadPending)
                {
                    var readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (var serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        var serviceStrategy = serviceStrategyFactory.CreateStandardDBItemServiceStrategy(this.ConnectionInfo, ReadOptions, readCache);
                        ItemEntity = serviceStrategy.ReadItem(this.PhaseCode, this.ItemCode);
                    }
                }
                return this.itemEntity;
            }
            internal set
            {
                SetPropertyValue<StandardDBItemEntity>(nameof(ItemEntity),
                                                       ref this.itemEntity,
                                                       value,
                                                       ref CurrentValues.PhaseCode,
                                                       ref CurrentValues.ItemCode,
                                                       () => OriginalValues.PhaseCode,
                                                       () => OriginalValues.ItemCode);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item entity is pending read.
        /// </summary>
        /// <value>
        /// <c>true</c> if the item entity is pending read; otherwise, <c>false</c>.
        /// </value>
        public bool IsItemEntityReadPending
        {
            get
            {
                // A read is pending only with no loaded item, a connection, and both codes
                // non-empty. A phase code with an empty item code never triggers a read.
                return this.itemEntity == null && this.ConnectionInfo != null && !string.IsNullOrEmpty(this.PhaseCode) && !string.IsNullOrEmpty(this.ItemCode);
            }
        }

        internal string CalculationText
        {
            get { return CurrentValues.CalculationText; }
            set { SetPropertyValue(nameof(CalculationText), ref CurrentValues.CalculationText, value, OriginalValues.CalculationText); }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        internal int ParentId
        {
            // The key is refreshed from the parent on every read. A parent that later gets its
            // stored id, or is deleted (key 0), is reflected here.
            get
            {
                if (ParentEntity != null)
                    CurrentValues.ItemTableId = ItemTableEntity.GetKey(ParentEntity);
                return CurrentValues.ItemTableId;
            }
            set { CurrentValues.ItemTableId = value; }
        }

        internal string PhaseCode
        {
            get
            {
                // A deleted or delete-pending item clears the stored phase code to empty instead
                // of leaving its old code.
                if (itemEntity != null)
                    CurrentValues.PhaseCode = itemEntity.IsEntityStateDeletedOrDeletePending ? string.Empty : itemEntity.PhaseCode;
                return CurrentValues.PhaseCode;
            }
            // Null is normalised to empty, so the IsNullOrEmpty checks and value comparisons see
            // one form.
            set { CurrentValues.PhaseCode = value ?? string.Empty; }
        }

        internal string ItemCode
        {
            get
            {
                // As for PhaseCode, a deleted or delete-pending item clears the stored item code.
                if (itemEntity != null)
                    CurrentValues.ItemCode = itemEntity.IsEntityStateDeletedOrDeletePending ? string.Empty : itemEntity.ItemCode;
                return CurrentValues.ItemCode;
            }
            set { CurrentValues.ItemCode = value ?? string.Empty; }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDB; }
        }

        internal ItemTableDetailValues CurrentValues { get; private set; }

        internal ItemTableDetailValues OriginalValues
        {
            // Setters evaluate OriginalValues before changing a field, so the first snapshot holds
            // the state before any edit.
            get { if (this.originalValues == null) OriginalValues = CurrentValues.ShallowCopy(); return this.originalValues; }
            private set { this.originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // Without a snapshot, nothing has been tracked, so the entity counts as unchanged.
                if (this.originalValues == null)
                    return true;

                // The key fields are refreshed from the references first, so a re-pointed parent
                // or item shows up as a difference.
                SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Only an Id above zero counts as written.
            get { return this.Id > 0; }
        }

        public override void Delete()
        {
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Two distinct objects are equal only if they share a positive Id and compatible
        /// connection info. A detail whose Id is not above zero equals only itself.
        /// </summary>
        public bool Equals(ItemTableDetailEntity other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return IsCompatibleConnectionInfo(other.ConnectionInfo)
                   && Id == other.Id
                   && Id > 0;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ItemTableDetailEntity;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            return this.ComputeHashCode(Id);
        }

        public override string ToString()
        {
            return "<" + GetType().Name + "> DetailType=" + CurrentValues.DetailType;
        }

        /// <summary>
        /// The parent is visited through its field, but the item through the property, which can
        /// trigger a lazy read.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntity(this.parentEntity, e => ParentEntity = e);
            visitor.VisitEntity(ItemEntity, e => ItemEntity = e);
        }

        /// <summary>
        /// Rollback data is only the Id, which Rollback restores.
        /// </summary>
        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            Id = (Int32)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Writes the parent key into the values. A loaded item is reassigned through its setter so
        /// the code fields match it before comparison or writing.
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
            CurrentValues.ItemTableId = ParentId;
            ExecuteIfNotNull(itemEntity, () => ItemEntity = itemEntity);
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Validation covers only the parent link, checked through both the reference and
            // ParentId.
            ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
        }
    }
}
