using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Entity which defines a region.
    /// </summary>
    [EntityCollectionType(typeof(RegionEntityCollection))]
    public sealed class RegionEntity : Entity, IEquatable<RegionEntity>
    {
        /// <summary>
        /// Maximum length of the <see cref="Name"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 50;

        /// <summary>
        /// Maximum length of the <see cref="LastModifiedBy"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumLastModifiedByLength = 128;

        /// <summary>
        /// Constructs a new instance of the class.
        /// </summary>
        public RegionEntity() : this(new RegionValues(), EntityState.AddPending)
        {
            // A new entity starts in the AddPending state with a pseudo id. Only a positive Id
            // counts as written.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Constructs a new instance of the class with the specified <paramref name="name"/>.
        /// </summary>
        /// <param name="name">Name.</param>
        public RegionEntity(string name) : this()
        {
            // This runs after the default constructor, so the pseudo id is already set and the
            // name goes through SetPropertyValue.
            Name = name;
        }

        internal RegionEntity(RegionValues values, EntityState entityState) : base(entityState)
        {
            // The values object is kept as given and its Id is left unchanged. CurrentValues has
            // no setter, so this object serves the entity for its whole life.
            CurrentValues = values;
        }

        public new AddressBookDBConnectionInfo ConnectionInfo
        {
            // This is a direct cast, so a base connection of any other type throws
            // InvalidCastException.
            get => (AddressBookDBConnectionInfo)base.ConnectionInfo;
            internal set => base.ConnectionInfo = value;
        }

        #region Properties

        /// <summary>
        /// Region name.
        /// </summary>
        /// <remarks>
        /// This is the property key used to relate other entities, and as a result, can't be updated after
        /// a row is inserted into the database.
        /// </remarks>
        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            // OriginalValues is read as an argument before SetPropertyValue writes, so the first
            // edit snapshots the old Name.
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        /// <summary>
        /// Gets the date the record was last saved.
        /// </summary>
        public DateTime? LastModifiedAt => (CurrentValues.AuditDate == DateTime.MinValue) ? (DateTime?)null : CurrentValues.AuditDate;

        /// <summary>
        /// Gets the name of the last user to modify this region.
        /// </summary>
        public string LastModifiedBy => CurrentValues.AuditName;

        /// <summary>
        /// When true, OnBeforeInsertOrUpdate leaves AuditName and AuditDate untouched.
        /// </summary>
        internal bool SkipSetAudit { get; set; }

        #endregion Properties

        #region Private and Internal Methods and Properties

        /// <summary>
        /// This entity lives in the address book database.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.AddressBook;

        /// <summary>
        /// Gets a value that indicates whether the <see cref="Name"/> property has been modified.
        /// </summary>
        internal bool IsNameModified
        {
            // This is false unless the state is Modified. A missing snapshot is created from the
            // current values here, and the names then compare equal.
            get { return (EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name); }
        }

        /// <summary>
        /// Gets the current set of property values.
        /// </summary>
        internal RegionValues CurrentValues { get; }

        /// <summary>
        /// Gets the original set of property vales from the last save.
        /// </summary>
        internal RegionValues OriginalValues
        {
            get
            {
                if (_originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }
                return _originalValues;
            }
            private set { _originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // This reads the field, so the check never creates a snapshot. With no snapshot,
                // the entity counts as unchanged.
                if (_originalValues == null)
                {
                    return true;
                }

                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => (Id > 0);

        /// <summary>
        /// Private storage for the original values.
        /// </summary>
        private RegionValues _originalValues;

        #endregion Private and Internal Methods and Properties

        #region IEntity<RegionEntity> Members

        /// <summary>
        /// Sets the entity to be deleted from the database the next time SaveChanges is called on the parent context.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        #endregion IEntity Members

        #region IEquatable<RegionEntity> Members

        /// <summary>
        /// Returns true if this instance represents the same region as <paramref name="other"/>, false otherwise.
        /// </summary>
        /// <param name="other">The other entity.</param>
        public bool Equals(RegionEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Distinct instances match only with the same positive Id on a compatible connection.
            return (IsCompatibleConnectionInfo(other.ConnectionInfo) && (Id == other.Id) && (Id > 0));
        }

        #endregion IEquatable<RegionEntity> Members

        #region Overrides

        /// <summary>
        /// Determines whether another instance of <see cref="RegionEntity" /> represents the same thing.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> that should be compared to this instance.</param>
        /// <returns>true if <paramref name="obj" /> is not null and represents the same thing as this instance, false otherwise.</returns>
        /// <remarks>
        ///     <para>
        ///     <see cref="RegionEntity" /> instances are equal if they're both for the same database and have the same saved identifier.
        ///     </para>
        ///     <para>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        ///     </para>
        /// </remarks>
        public override bool Equals(object obj)
        {
            var other = obj as RegionEntity;
            return ((other != null) && (Equals(other)));
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Only Id is hashed, and Id changes through SetInvalidIdentity and Rollback. The
            // entity must not change identity while it is in a hash-based collection.
            return this.ComputeHashCode(Id);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "<" + GetType().Name + "> Name='" + Name + "'";
        }

        #endregion Overrides

        #region Entity Overrides

        internal static int GetKey(RegionEntity entity)
        {
            // Unlike the other entities, a region is keyed by Id rather than Name. Null, deleted
            // and delete-pending entities map to 0.
            return ((entity != null) && (!entity.IsEntityStateDeletedOrDeletePending)) ? entity.Id : 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

        internal override object GetDataForRollback()
        {
            // The audit fields are captured with the Id because OnBeforeInsertOrUpdate overwrites
            // them. Rollback restores all three.
            return new RollbackData
            {
                Id = Id,
                LastModifiedAt = LastModifiedAt,
                LastModifiedBy = LastModifiedBy
            };
        }

        internal override void Rollback(object rollbackData)
        {
            var data = (RollbackData)rollbackData;

            Id = data.Id;
            // LastModifiedAt reports DateTime.MinValue as null, so a null date maps back to
            // MinValue, the value it was read from.
            CurrentValues.AuditDate = data.LastModifiedAt ?? DateTime.MinValue;
            CurrentValues.AuditName = data.LastModifiedBy;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            // Base handling runs first, and it still runs when SkipSetAudit is set.
            base.OnBeforeInsertOrUpdate(context);

            if (SkipSetAudit)
            {
                return;
            }

            // Only added or modified entities are stamped, and any other state keeps its audit
            // values. The stamp goes straight into CurrentValues, bypassing the SetPropertyValue
            // path that Name uses.
            if ((EntityStateNoUpdate == EntityState.AddPending) || (EntityStateNoUpdate == EntityState.Modified))
            {
                CurrentValues.AuditName = context.GetLoginName();
                CurrentValues.AuditDate = context.WriteDateTime;
            }
        }

        /// <summary>
        /// Validates a property and adds any failures to <paramref name="results"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="results">The destination for additional validation results.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        // ReSharper disable once AssignNullToNotNullAttribute.
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name is required and limited to 50 characters.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName,
                                             nameof(Name),
                                             MaximumNameLength,
                                             Name,
                                             results);

            // LastModifiedBy may be null or empty but is limited to 128 characters. It is checked
            // even though it has no public setter.
            StringValidator.TryValidatePropertyLength(propertyName,
                                     nameof(LastModifiedBy),
                                     MaximumLastModifiedByLength,
                                     LastModifiedBy,
                                     results);
        }

        /// <summary>
        /// Holds what Rollback needs to undo an audit stamp: the Id and both audit fields, with the
        /// date kept in its nullable form.
        /// </summary>
        private sealed class RollbackData
        {
            internal int Id { get; set; }
            internal DateTime? LastModifiedAt { get; set; }
            internal string LastModifiedBy { get; set; }
        }

        #endregion Entity Overrides
    }
}
