using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// This entity corresponds to an address book address in the address book database.
    /// </summary>
    public sealed class AddressEntity : Entity, IEquatable<AddressEntity>
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        // ReSharper disable once MemberCanBePrivate.Global
        public const int MaximumAddressLength = 150;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        // ReSharper disable once MemberCanBePrivate.Global
        public const int MaximumCityLength = 60;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        // ReSharper disable once MemberCanBePrivate.Global
        public const int MaximumCountryLength = 30;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        // ReSharper disable once MemberCanBePrivate.Global
        public const int MaximumPostalCodeLength = 10;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        // ReSharper disable once MemberCanBePrivate.Global
        public const int MaximumStateLength = 4;

        /// <summary>
        /// This limit applies to the login name stored by OnBeforeInsertOrUpdate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumLastModifiedByLength = 128;

        #region Fields/Properties

        AddressValues originalValues;

        /// <summary>
        /// Gets the caller's connection information.
        /// </summary>
        public new AddressBookDBConnectionInfo ConnectionInfo
        {
            get { return (AddressBookDBConnectionInfo) base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Gets or sets the street address of the address.
        /// </summary>
        public string Address
        {
            get { return CurrentValues.Address; }
            // The original value is passed so that SetPropertyValue can compare it with the new
            // value. Reading OriginalValues here takes the snapshot before the field is
            // overwritten.
            set { SetPropertyValue("Address", ref CurrentValues.Address, value, OriginalValues.Address); }
        }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        public string City
        {
            get { return CurrentValues.City; }
            set { SetPropertyValue("City", ref CurrentValues.City, value, OriginalValues.City); }
        }

        /// <summary>
        /// Gets or sets the state. 
        /// </summary>
        public string State
        {
            get { return CurrentValues.State; }
            set { SetPropertyValue("State", ref CurrentValues.State, value, OriginalValues.State); }
        }

        /// <summary>
        /// Gets or sets the postal code. 
        /// </summary>
        public string PostalCode
        {
            get { return CurrentValues.PostalCode; }
            set { SetPropertyValue("PostalCode", ref CurrentValues.PostalCode, value, OriginalValues.PostalCode); }
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        public string Country
        {
            get { return CurrentValues.Country; }
            set { SetPropertyValue("Country", ref CurrentValues.Country, value, OriginalValues.Country); }
        }

        /// <summary>
        /// Gets the last audit modification date or null if never modified.
        /// </summary>
        public DateTime? LastModifiedAt
        {
            // DateTime.MinValue is the stored marker for "never audited" and is mapped to null
            // here. Rollback maps null back to MinValue, so the two must stay in step.
            get { return CurrentValues.AuditDate != DateTime.MinValue ? CurrentValues.AuditDate : (DateTime?) null; }
        }

        /// <summary>
        /// Gets the user who last modified this entity.
        /// </summary>
        public string LastModifiedBy
        {
            get { return CurrentValues.AuditName; }
        }

        /// <summary>
        /// If this is set, this will mark this entity in audit mode as being not audited in pending.
        /// This should only be used in special cases where the entity is already being modified independent of this.
        /// </summary>
        internal bool SkipSetAudit { get; set; }

        /// <summary>
        /// Gets the EntityDBTypes category for this entity.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.AddressBook; } }

        /// <summary>
        /// Gets the current/provisional entity values. Any/all changes within this instance apply to these values.
        /// </summary>
        internal AddressValues CurrentValues { get; }

        internal AddressValues OriginalValues
        {
            get
            {
                // Original values are copied lazily on first read, so a setter records the
                // pre-edit value only when it runs. Once copied, later setter calls compare
                // against that snapshot rather than against each other.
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
                // With no snapshot taken, no setter has run since load or the last reset, so the
                // entity counts as unchanged without comparing fields.
                if (originalValues == null)
                    return true;

                // This must run before the comparison so that any pending serialized state is in
                // CurrentValues. Here it does nothing, but the order keeps the override contract.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        /// <summary>
        /// Gets a value that indicates whether this entity has been saved to the database at least once.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Ids of zero or less mean the row has not been written.
            get { return this.Id > 0; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressEntity"/> class.
        /// </summary>
        public AddressEntity() : this(new AddressValues(), EntityState.AddPending)
        {
            // A new entity gets a pseudo id from NextPseudoInt32Id. HasBeenWritten is true only
            // when Id is greater than zero.
            Id = NextPseudoInt32Id;
        }

        internal AddressEntity(AddressValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Immediately marks this entity as "delete pending".
        /// Even though it is not immediately deleted from the database (until you call save),
        /// all children of this entity, if any, are immediately removed and live in the database.
        /// So be careful with this, as you can only rollback a transaction in one way--you can't
        /// requery this entity and have it revert to its original state.  You should consider the state
        /// of this entity to be undefined until you've called the Save method. If you want more safety,
        /// first call the Fetch on the main owning entity called save--e.g., JobEntity.Fetch(ConnectionInfo, Id).
        /// </summary>
        public override void Delete()
        {
            // The entity is only marked here. The database row is removed when Save runs.
            SetDeletePending();
        }


        /// <summary>
        /// Determines whether this instance and the specified <see cref="T:System.Object"/> have the same value.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, false.
        /// </returns>
        /// <param name="other">AddressEntity to compare with current AddressEntity.</param>
        public bool Equals(AddressEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Two distinct instances are equal only when they share a compatible connection and
            // the same positive Id. Unsaved entities, with an Id of zero or less, equal only
            // themselves.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        /// <summary>
        /// Returns a value that indicates whether this entity has all the same values as another entity.
        /// </summary>
        /// <param name="obj">The entity to which this entity is to be compared.</param>
        /// <returns><c>true</c> if the entities are equal; otherwise <c>false</c>.</returns> 
        public override bool Equals(object obj)
        {
            AddressEntity address = obj as AddressEntity;

            return address != null && Equals(address);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash uses only Id, so saving an entity, which assigns a new Id, changes its
            // hash. Do not keep an unsaved entity in a hashed collection across a save.
            return this.ComputeHashCode(Id);
        }

        /// <summary>
        /// Returns a string representation of this address.
        /// </summary>
        /// <returns>
        /// A string representing the object.
        /// </returns>
        public override string ToString()
        {
            return "<" + GetType().Name + "> Address='" + Address + "'";
        }

        internal static Int32 GetKey(AddressEntity entity)
        {
            // Zero is returned for a null entity and for one that is deleted or delete pending, so
            // callers can treat such a link as empty.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // This entity has no related entities to visit.
        }

        internal override object GetDataForRollback()
        {
            // Only the identity and the audit stamp are captured, because a save changes only
            // these. Rollback restores them, and user-edited fields are left as they are.
            return new RollbackData { Id = Id, LastModifiedAt = LastModifiedAt, LastModifiedBy = LastModifiedBy };
        }

        internal override void Rollback(object rollbackData)
        {
            // The cast throws if the data did not come from GetDataForRollback on an
            // AddressEntity.
            RollbackData data = (RollbackData)rollbackData;

            Id = data.Id;
            // A null LastModifiedAt is restored as DateTime.MinValue, the same marker the
            // LastModifiedAt getter turns into null.
            CurrentValues.AuditDate = data.LastModifiedAt ?? DateTime.MinValue;
            CurrentValues.AuditName = data.LastModifiedBy;
        }

        internal override void SetInvalidIdentity()
        {
            // This assigns a fresh pseudo id, the same way the public constructor does.
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // Nothing to do, since no multi-valued type properties to serialize.
        }

        internal override void SetOriginalValuesToNull()
        {
            // Clearing the snapshot makes the next setter take a fresh copy of CurrentValues.
            // Until then, AreCurrentValuesEqualToOriginalValues reports true.
            OriginalValues = null;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);

            // When SkipSetAudit is set, the audit name and date keep their current values, so a
            // save caused by another write does not restamp them.
            if (!SkipSetAudit)
            {
                // The audit stamp is applied only when EntityStateNoUpdate is AddPending or Modified.
                // Under any other state the name and date stay as they were.
                if (EntityStateNoUpdate == EntityState.AddPending || EntityStateNoUpdate == EntityState.Modified)
                {
                    CurrentValues.AuditName = context.GetLoginName();
                    CurrentValues.AuditDate = context.WriteDateTime;
                }
            }
        }

        /// <summary>
        /// If this entity is not in a valid state, this method marks this entity as not valid.
        /// </summary>
        /// <remarks>
        /// This method exists on the Entity implementation purely
        /// as a hook into the generics code during base entity validation.
        /// It exists on the Entity class so that clients need not know
        /// exactly which type is being validated when passed to the
        /// generics methods.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Each check applies only when propertyName selects that property, as the propertyName
            // argument implies. The limits are the Maximum constants above.
            StringValidator.TryValidatePropertyLength(propertyName, "Address", MaximumAddressLength, Address,
                results);
            StringValidator.TryValidatePropertyLength(propertyName, "City", MaximumCityLength, City, results);
            StringValidator.TryValidatePropertyLength(propertyName, "State", MaximumStateLength, State, results);
            StringValidator.TryValidatePropertyLength(propertyName, "PostalCode", MaximumPostalCodeLength, PostalCode,
                results);
            StringValidator.TryValidatePropertyLength(propertyName, "Country", MaximumCountryLength, Country, results);
            // The audit name is checked as well, because it is filled from the login name at save
            // time and is limited to 128 characters.
            StringValidator.TryValidatePropertyLength(propertyName, "LastModifiedBy", MaximumLastModifiedByLength, LastModifiedBy,
                results);
        }

        #endregion

        #region Nested RollbackData class

        /// <summary>
        /// These values are held between GetDataForRollback and Rollback for one save attempt.
        /// </summary>
        private sealed class RollbackData
        {
            internal int Id { get; set; }
            internal DateTime? LastModifiedAt { get; set; }
            internal string LastModifiedBy { get; set; }
        }

        #endregion
    }
}
