using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Entity which defines a material class.
    /// </summary>
    [EntityCollectionType(typeof(MaterialClassEntityCollection))]
    public sealed class MaterialClassEntity : Entity, IEquatable<MaterialClassEntity>
    {
        /// <summary>
        /// Maximum length of the <see cref="Name"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 50;

        /// <summary>
        /// Maximum length of the <see cref="VendorCompanyName"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumVendorCompanyNameLength = 100;

        /// <summary>
        /// Constructs a new instance of the class.
        /// </summary>
        public MaterialClassEntity() : this(new MaterialClassValues(), EntityState.AddPending)
        {
            // A new entity starts in the AddPending state with an id from NextPseudoInt32Id.
            // HasBeenWritten and Equals treat an entity as saved only while its Id is positive.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Constructs a new instance of the class with the specified <paramref name="name"/>.
        /// </summary>
        /// <param name="name">Name.</param>
        public MaterialClassEntity(string name) : this()
        {
            // This runs after the default constructor, so the pseudo id is already assigned and
            // the name goes through SetPropertyValue like any later edit.
            Name = name;
        }

        /// <summary>
        /// Used for entities built from existing values. The values object is kept as given rather
        /// than copied, and Id keeps whatever it already holds, so no pseudo id is assigned.
        /// </summary>
        internal MaterialClassEntity(MaterialClassValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        #region Properties

        /// <summary>
        /// Material class name.
        /// </summary>
        /// <remarks>
        /// This is the property key used to relate other entities, and as a result, can't be updated after
        /// a row is inserted into the database.
        /// </remarks>
        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            // OriginalValues is evaluated as an argument before SetPropertyValue runs. On the
            // first edit its lazy snapshot therefore captures the old Name, not the new one. The
            // same order holds for every setter below.
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        /// <summary>
        /// Unique Id of the vendor company associated with the material class.
        /// </summary>
        /// <remarks>
        /// This should not be set directly.  Use the VendorCompany Quick Entries collection to associate
        /// the material class with a vendor company.
        /// </remarks>
        public Guid VendorCompanyId
        {
            get { return CurrentValues.VendorCompanyId; }
            set { SetPropertyValue(nameof(VendorCompanyId), ref CurrentValues.VendorCompanyId, value, OriginalValues.VendorCompanyId); }
        }

        /// <summary>
        /// Name of the vendor company associated with the material class.
        /// </summary>
        public string VendorCompanyName
        {
            get { return CurrentValues.VendorName; }
            // The property is VendorCompanyName but the stored field is VendorName. The change is
            // reported under the property name.
            set { SetPropertyValue(nameof(VendorCompanyName), ref CurrentValues.VendorName, value, OriginalValues.VendorName); }
        }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        public string Note
        {
            get { return CurrentValues.Note; }
            set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
        }

        #endregion Properties

        #region Private and Internal Methods and Properties

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;

        /// <summary>
        /// Gets a value that indicates whether the <see cref="Name"/> property has been modified.
        /// </summary>
        internal bool IsNameModified
        {
            // This is false for an added entity whatever its name, because only the Modified state
            // passes. If no snapshot exists yet, reading OriginalValues creates one from the
            // current values, and the names then compare equal.
            get { return (EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name); }
        }

        /// <summary>
        /// Gets the current set of property values.
        /// </summary>
        internal MaterialClassValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets the original set of property vales from the last save.
        /// </summary>
        internal MaterialClassValues OriginalValues
        {
            get
            {
                // A null snapshot means nothing has been captured since construction or the last
                // SetOriginalValuesToNull. The first read copies the current values, so the
                // baseline is the state at that moment.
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
                // This reads the field, not the property, so asking never creates a snapshot. With
                // no snapshot, the entity counts as unchanged.
                if (_originalValues == null)
                {
                    return true;
                }

                // SerializeToCurrentValues is empty for this type, so the comparison uses
                // CurrentValues as they stand.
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
        private MaterialClassValues _originalValues;

        #endregion Private and Internal Methods and Properties

        #region IEntity<MaterialClassEntity> Members

        /// <summary>
        /// Sets the entity to be deleted from the database the next time SaveChanges is called on the parent context.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        #endregion IEntity Members

        #region IEquatable<MaterialClassEntity> Members

        /// <summary>
        /// Returns true if this instance represents the same material class as <paramref name="other"/>, false otherwise.
        /// </summary>
        /// <param name="other">The other entity.</param>
        public bool Equals(MaterialClassEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Distinct instances match only when both carry the same positive Id on a compatible
            // connection. An Id of zero or below never matches another instance.
            return (IsCompatibleConnectionInfo(other.ConnectionInfo) && (Id == other.Id) && (Id > 0));
        }

        #endregion IEquatable<MaterialClassEntity> Members

        #region Overrides

        /// <summary>
        /// Determines whether another instance of <see cref="MaterialClassEntity" /> represents the same thing.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> that should be compared to this instance.</param>
        /// <returns>true if <paramref name="obj" /> is not null and represents the same thing as this instance, false otherwise.</returns>
        /// <remarks>
        ///     <para>
        ///     <see cref="MaterialClassEntity" /> instances are equal if they're both for the same database and have the same saved identifier.
        ///     </para>
        ///     <para>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        ///     </para>
        /// </remarks>
        public override bool Equals(object obj)
        {
            var other = obj as MaterialClassEntity;
            return ((other != null) && (Equals(other)));
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Only Id is hashed, which is consistent with Equals. Id changes through
            // SetInvalidIdentity and Rollback, so the entity must not change identity while it
            // sits in a hash-based collection.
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

        internal static string GetKey(MaterialClassEntity entity)
        {
            // Keyed by Name. Null, deleted and delete-pending entities all yield an empty string,
            // so they share one key.
            return ((entity != null) && (!entity.IsEntityStateDeletedOrDeletePending)) ? entity.Name : string.Empty;
        }

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var returnValue = CreateDeepCopy<MaterialClassEntity>(map);
            // The copy gets its own values object, so edits to either entity do not write into the
            // other's current values.
            returnValue.CurrentValues = CurrentValues.ShallowCopy();

            // The copy takes a fresh pseudo id instead of the source's Id, so it does not take on
            // the source's saved identity.
            returnValue.SetInvalidIdentity();

            return returnValue;
        }

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}

        internal override object GetDataForRollback()
        {
            // Only the Id is captured. Property values are not part of the rollback data for this
            // type.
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

        internal override void SerializeToCurrentValues()
        {

        }

        internal override void SetOriginalValuesToNull()
        {
            // The next read of OriginalValues snapshots the current values, which makes them the
            // new baseline.
            OriginalValues = null;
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
            // Name is required and limited to 50 characters. VendorCompanyName may be null or
            // empty but is limited to 100. Each check receives propertyName along with the
            // property it covers.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName,
                                             nameof(Name),
                                             MaximumNameLength,
                                             Name,
                                             results);

            StringValidator.TryValidatePropertyLength(propertyName,
                                     nameof(VendorCompanyName),
                                     MaximumVendorCompanyNameLength,
                                     VendorCompanyName,
                                     results);
        }

        #endregion Entity Overrides
    }
}
