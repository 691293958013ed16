/*
 * Represents a named location in an estimate, stored in LocationValues. A name is formatted before
 * change tracking sees it. The original snapshot is made lazily by copying the current values the
 * first time OriginalValues is read. Identity rests on Id: new entities get pseudo ids, only a
 * positive Id counts as written, and two entities are equal only when they have the same positive
 * Id and compatible connections. Delete marks the entity delete pending, and rollback restores the
 * Id saved before a write.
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
    /// A location of an estimate; items refer to it by name.
    /// </summary>
    [EntityCollectionType(typeof(LocationEntityCollection))]
    public sealed class LocationEntity : Entity, IEquatable<LocationEntity>
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = LocationValues.MaximumNameLength;

        private LocationValues originalValues;

        /// <summary>
        /// A new location starts as AddPending with a pseudo id.
        /// </summary>
        public LocationEntity() : this(new LocationValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Chaining to this() means the name goes through the Name setter and is formatted.
        /// </summary>
        public LocationEntity(string name) : this()
        {
            Name = name;
        }

        internal LocationEntity(LocationValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        public new EstimateConnectionInfo ConnectionInfo
        {
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Gets or sets the location name; it is stored formatted (see <see cref="FormatName"/>).
        /// </summary>
        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            // The arguments are evaluated before the call, so OriginalValues.Name can create the
            // snapshot before the new name is stored. For new LocationEntity("A"), the snapshot
            // holds the empty name and the current name is "A".
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, FormatName(value), OriginalValues.Name); }
        }

        internal bool IsNameModified
        {
            // Reading OriginalValues here creates the snapshot if it does not exist yet.
            get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name; }
        }

        internal LocationValues CurrentValues { get; private set; }

        internal LocationValues OriginalValues
        {
            get
            {
                // The snapshot reflects the current values at the first read, not at construction.
                if (originalValues == null)
                    OriginalValues = CurrentValues.ShallowCopy();
                return originalValues;
            }
            private set { originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // This reads the field, not the property, so checking for changes never creates a
                // snapshot.
                if (originalValues == null)
                    return true;
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.Estimate; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Only a positive Id counts as written.
            get { return Id > 0; }
        }

        /// <summary>
        /// Formats a location name the way it is stored: trimmed and cut to <see cref="MaximumNameLength"/>.
        /// </summary>
        public static string FormatName(string locationName)
        {
            return ValueFormatter.FormatUserTextToDBText(locationName, MaximumNameLength, ValueFormatSkipNonDigitMode.SkipFirstDecimal);
        }

        /// <summary>
        /// Items refer to a location by its name; a deleted location keys as the empty string.
        /// </summary>
        internal static string GetKey(LocationEntity entity)
        {
            // A null or deleted location gives the empty string, so items that refer to it by name
            // get no name.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Name : string.Empty;
        }

        public override void Delete()
        {
            SetDeletePending();
        }

        public bool Equals(LocationEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Separate instances with an Id of 0 or less are never equal, even when their Ids
            // match.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LocationEntity);
        }

        public override int GetHashCode()
        {
            // The hash uses only Id, so entities that are equal hash alike. Rollback and
            // SetInvalidIdentity change Id, and with it the hash.
            return ComputeHashCode(Id);
        }

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            // The copy gets its own ShallowCopy of the values and then a new pseudo identity.
            var deepCopy = CreateDeepCopy<LocationEntity>(map);
            deepCopy.CurrentValues = CurrentValues.ShallowCopy();
            deepCopy.SetInvalidIdentity();
            return deepCopy;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor) { }

        internal override object GetDataForRollback()
        {
            // The Id is saved boxed before a write so Rollback can cast it back.
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues() { }

        internal override void SetOriginalValuesToNull()
        {
            // After this, the next read of OriginalValues takes a new snapshot, and
            // AreCurrentValuesEqualToOriginalValues reports true until then.
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name must be non-null, non-empty and no longer than MaximumNameLength.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
        }
    }
}
