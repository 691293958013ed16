/*
 * Models an item table: a named set of details with a note and row and column selector text. It
 * owns an ItemTableDetailEntityCollection whose ParentEntity points back to the table. Values are
 * edited in CurrentValues and compared with a shallow OriginalValues snapshot taken on first
 * access. Details load lazily on first access once the table has a positive id and lazy reading is
 * on, or eagerly in ReadRelatedEntities when read options ask for them. Otherwise an empty
 * collection is created on demand. GetKey and GetNameKey supply keys in which deleted tables map
 * to 0 or an empty name.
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
    /// Represents a standard database item table entity.
    /// </summary>
    [EntityCollectionType(typeof(ItemTableEntityCollection))]
    public sealed class ItemTableEntity : Entity, IEquatable<ItemTableEntity>
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 70;

        /// <summary>
        /// Null until first accessed through OriginalValues; AreCurrentValuesEqualToOriginalValues
        /// treats null as unchanged.
        /// </summary>
        private ItemTableValues originalValues;

        /// <summary>
        /// May be null until read or created, but the Details getter never returns null.
        /// </summary>
        private ItemTableDetailEntityCollection details;

        /// <summary>
        /// Null read options mean details are never read eagerly.
        /// </summary>
        internal static bool ShouldReadWithDetails(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ItemTableEntity), typeof(ItemTableDetailEntityCollection), nameof(Details));
        }

        /// <summary>
        /// New, unsaved table in AddPending state, given a pseudo id so it has an identity before
        /// it is written.
        /// </summary>
        internal ItemTableEntity()
            : this(new ItemTableValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal ItemTableEntity(ItemTableValues values, EntityState entityState)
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
        /// Gets the name of this item table.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return CurrentValues.Name; }
            internal set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        /// <summary>
        /// Gets a note associated with this item table.
        /// </summary>
        /// <value>The note.</value>
        public string Note
        {
            get { return CurrentValues.Note; }
            internal set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
        }

        /// <summary>The phase of the table's items: the phase code of its first detail that names one.</summary>
        public string PhaseCode
        {
            // Accessing this may trigger the lazy details read. With no details, or none naming a
            // phase, it returns empty.
            get
            {
                foreach (ItemTableDetailEntity detail in Details)
                    if (!string.IsNullOrEmpty(detail.PhaseCode))
                        return detail.PhaseCode;
                return string.Empty;
            }
        }

        public ItemTableDetailEntityCollection Details
        {
            get
            {
                // The read uses its own cache and a strategy factory disposed afterwards.
                // ReadDetails assigns through the setter below, so the collection's ParentEntity
                // becomes this table.
                if (IsDetailsReadPending)
                {
                    var readCache = new EntityReadCacheSet(this.ConnectionInfo, ReadOptions);
                    using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadDetails(serviceStrategyFactory, readCache);
                    }
                }
                // Covers both no read at all and a read that produced null, so callers always get
                // a collection.
                EnsureDetailsExist();
                return this.details;
            }
            internal set
            {
                this.details = value;
                // A null collection is accepted and left null; the getter replaces it later.
                if (this.details != null)
                    this.details.ParentEntity = this;
            }
        }

        /// <summary>
        /// Gets a value indicating whether details is read pending.
        /// </summary>
        /// <value>
        /// <c>true</c> if details is read pending; otherwise, <c>false</c>.
        /// </value>
        public bool IsDetailsReadPending
        {
            get
            {
                // Only tables whose Id is above zero and that hold no collection yet read lazily.
                // Any other table gets an empty collection from the getter.
                return Id > 0 && this.details == null && IsLazyReadingEnabled;
            }
        }

        internal string ColumnSelector
        {
            get { return CurrentValues.ColSelector; }
            set { SetPropertyValue(nameof(ColumnSelector), ref CurrentValues.ColSelector, value, OriginalValues.ColSelector); }
        }

        internal string RowSelector
        {
            get { return CurrentValues.RowSelector; }
            set { SetPropertyValue(nameof(RowSelector), ref CurrentValues.RowSelector, value, OriginalValues.RowSelector); }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDB; }
        }

        internal ItemTableValues CurrentValues { get; set; }

        internal ItemTableValues OriginalValues
        {
            get { if (this.originalValues == null) OriginalValues = CurrentValues.ShallowCopy(); return this.originalValues; }
            private set { this.originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (this.originalValues == null)
                    return true;

                // SerializeToCurrentValues is empty here, so this is a plain comparison of the two
                // value records.
                SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return this.Id > 0; }
        }

        public override void Delete()
        {
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Distinct objects are equal only with the same positive Id and compatible connection
        /// info.
        /// </summary>
        public bool Equals(ItemTableEntity other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return IsCompatibleConnectionInfo(other.ConnectionInfo)
                   && Id == other.Id
                   && Id > 0;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ItemTableEntity;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            return this.ComputeHashCode(Id);
        }

        public override string ToString()
        {
            return "<" + GetType().Name + "> Name='" + Name + "'";
        }

        /// <summary>
        /// Returns 0 for null or deleted and delete-pending tables. A detail whose parent table is
        /// deleted therefore reports ParentId 0.
        /// </summary>
        internal static int GetKey(ItemTableEntity entity)
        {
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
        }

        /// <summary>
        /// Returns text suitable for a call to string.GetHashCode, e.g. in a Dictionary key.
        /// </summary>
        internal static string GetNameKey(ItemTableEntity entity)
        {
            // The same rule applied to names: null or deleted tables give an empty string.
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Name : string.Empty;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Only details are visited. Using the field, not the property, means visiting never
            // starts a lazy read.
            visitor.VisitEntities(this.details);
        }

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
        /// Nothing to refresh: the table mirrors no references into key fields.
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory,
                                                   ISet<Entity> visitedEntities,
                                                   EntityReadOptions readOptions,
                                                   IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches,
                                                   out EntityReadCacheSet readCache)
        {
            // If the base step declines, details are left untouched and false is passed on.
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
                return false;

            // Kept so the overload receives both the collection held before this read and the one
            // after it.
            var detailsBeforeRead = this.details;
            // An eager read needs a cache from the base step, a pending lazy read, and options
            // that name Details.
            if (readCache != null && IsDetailsReadPending && ShouldReadWithDetails(readOptions))
            {
                ReadDetails(serviceStrategyFactory, readCache);
            }

            ReadRelatedEntities(serviceStrategyFactory, visitedEntities, detailsBeforeRead, this.details, readCaches);
            return true;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);
            // An Unchanged table gets an empty collection before writing if it has none.
            if (EntityStateNoUpdate == EntityState.Unchanged)
                EnsureDetailsExist();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

        private void ReadDetails(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            // Details are read by this table's stored Id and assigned through the setter, which
            // sets the new collection's ParentEntity.
            var serviceStrategy = serviceStrategyFactory.CreateStandardDBServiceStrategy(this.ConnectionInfo, ReadOptions, readCache);
            Details = serviceStrategy.ReadItemTableDetails(this.Id);
        }

        private void EnsureDetailsExist()
        {
            if (this.details == null)
            {
                // Created with ParentEntity set directly, matching what the Details setter does
                // for assigned collections.
                this.details = new ItemTableDetailEntityCollection { ParentEntity = this };
            }
        }
    }
}
