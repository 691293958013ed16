using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
namespace DorriVia.Data
{
    public sealed class SecurityUserEntity : Entity, IEquatable<SecurityUserEntity>
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 128;
        private UserValues originalValues;
        /// <summary>
        /// Default methods for creation of a new SecurityUserEntity.
        /// </summary>
        internal SecurityUserEntity()
            : this(new UserValues(), EntityState.AddPending)
        {
        }
        internal SecurityUserEntity(UserValues values, EntityState entityState)
            : base(entityState)
        {
            this.CurrentValues = values;
            // Records loaded with a stored Id keep it. New records get a fresh Guid.
            if (this.Id == Guid.Empty)
            {
                this.Id = Guid.NewGuid();
            }
        }
        #region Public  Methods and Operators
        public EstimateDBConnectionInfo ConnectionInfo
        {
            get
            {
                return (EstimateDBConnectionInfo)base.ConnectionInfo;
            }

            internal set
            {
                base.ConnectionInfo = value;
            }
        }
        public bool IntegratedSecurity
        {
            get
            {
                return this.CurrentValues.IntegratedSecurity;
            }

            internal set
            {
                this.SetPropertyValue("IntegratedSecurity", ref this.CurrentValues.IntegratedSecurity, value, this.OriginalValues.IntegratedSecurity);
            }
        }
        public string Name
        {
            get
            {
                return this.CurrentValues.Name;
            }

            internal set
            {
                SetPropertyValue("Name", ref this.CurrentValues.Name, value, this.OriginalValues.Name);
            }
        }
        public bool Disabled
        {
            get
            {
                return this.CurrentValues.Disabled;
            }

            internal set
            {
                this.SetPropertyValue("Disabled", ref this.CurrentValues.Disabled, value, this.OriginalValues.Disabled);
            }
        }
        public string CreatedBy
        {
            get { return this.CurrentValues.CreatedBy; }
        }
        public DateTime? CreatedOn
        {
            // Skips ToLocalTime for the unset value, so a record that was never stamped reports
            // DateTime.MinValue as it is.
            get { return this.CurrentValues.UtcCreatedOn == DateTime.MinValue ? default(DateTime) : this.CurrentValues.UtcCreatedOn.ToLocalTime(); }
        }
        internal string Description
        {
            get
            {
                return this.CurrentValues.Description;
            }

            set
            {
                SetPropertyValue("Description", ref this.CurrentValues.Description, value, this.OriginalValues.Description);
            }
        }
        internal bool EnforcePasswordPolicy
        {
            get
            {
                return this.CurrentValues.EnforcePasswordPolicy;
            }

            set
            {
                this.SetPropertyValue("EnforcePasswordPolicy", ref this.CurrentValues.EnforcePasswordPolicy, value, this.OriginalValues.EnforcePasswordPolicy);
                // Turning the policy off also clears expiration and must-change. This runs after
                // the own value is set, and each cleared flag is change-tracked through its own
                // setter.
                if (!value)
                {
                    this.EnforcePasswordExpiration = false;
                    this.MustChangePasswordOnNextLogOn = false;
                }
            }
        }
        internal bool EnforcePasswordExpiration
        {
            get
            {
                return this.CurrentValues.EnforcePasswordExpiration;
            }

            set
            {
                this.SetPropertyValue("EnforcePasswordExpiration", ref this.CurrentValues.EnforcePasswordExpiration, value, this.OriginalValues.EnforcePasswordExpiration);
                // Without expiration, a forced password change is cleared as well. This keeps the
                // rule that must-change needs expiration and expiration needs the policy.
                if (!value)
                {
                    this.MustChangePasswordOnNextLogOn = false;
                }
            }
        }
        internal bool MustChangePasswordOnNextLogOn
        {
            get
            {
                return this.CurrentValues.MustChangePasswordOnNextLogOn;
            }

            set
            {
                this.SetPropertyValue("MustChangePasswordOnNextLogOn", ref this.CurrentValues.MustChangePasswordOnNextLogOn, value, this.OriginalValues.MustChangePasswordOnNextLogOn);
            }
        }
        #endregion
        #region Internal  and  Private  Methods
        internal UserValues CurrentValues { get; }
        internal UserValues OriginalValues
        {
            get
            {
                if (this.originalValues == null)
                {
                    // The snapshot is taken on first access. Each setter reads OriginalValues as
                    // an argument before SetPropertyValue runs, so the first edit copies the
                    // values as they were before that edit.
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }

            private set
            {
                this.originalValues = value;
            }
        }
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // No snapshot means no setter has run since the last reset, so nothing can differ.
                if (this.originalValues == null)
                {
                    return true;
                }

                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }
        internal Guid Id
        {
            get
            {
                return this.CurrentValues.ID;
            }
            set
            {
                this.CurrentValues.ID = value;
            }
        }
        /// <summary>
        /// Indicates the type of Estimate DB(s) to which the Entity should be written:
        /// <para>
        /// EntityDBTypes.EstimateDB = Write only to the EstimateDB
        /// </para>
        /// <para>
        /// EntityDBTypes.SharedDB = Write only to the EstimateSharedDB
        /// </para>
        /// </summary>
        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.EstimateDB; }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // An entity counts as written once it leaves the AddPending state.
            get { return this.EntityState != EntityState.AddPending; }
        }
        public override void Delete()
        {
            // User records can never be deleted through this entity.
            throw CreateDeleteNotSupportedException();
        }
        public bool Equals(SecurityUserEntity other)
        {
            // This entity can be referenced by the same object OR by different objects containing the same data,
            // so we not only need to call ReferenceEquals() but also check the ConnectionInfo and Id values
            // Entities can have the same Id if they come from different databases
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Ids can repeat across databases, so the connection must also be compatible. An empty
            // Id never matches another instance.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id != Guid.Empty;
        }
        public override bool Equals(object obj)
        {
            SecurityUserEntity entity = obj as SecurityUserEntity;
            return entity != null && this.Equals(entity);
        }
        public override int GetHashCode()
        {
            // Hashes only the Id. Entities that Equals treats as equal share an Id, so they hash
            // alike.
            return this.ComputeHashCode(this.Id);
        }
        public override string ToString()
        {
            return "<" + GetType().Name + "> Name='" + Name + "'";
        }
        internal static Guid GetKey(SecurityUserEntity entity)
        {
            // Deleted or delete-pending entities key as Guid.Empty, so they are not found by Id.
            if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
            {
                return Guid.Empty;
            }
            return entity.Id;
        }
        internal static string GetNameKey(SecurityUserEntity entity)
        {
            string nameKey = entity == null || entity.IsEntityStateDeletedOrDeletePending ? string.Empty : entity.Name;
            nameKey = nameKey ?? string.Empty;
            // Names compare case-insensitively, so "Bob" and "BOB" give the same key. A null,
            // missing or deleted entity gives an empty key.
            return nameKey.ToUpperInvariant();
        }
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // No related Entity properties to visit
        }
        /// <summary>
        /// Only the Id is saved for rollback, because SetInvalidIdentity changes only the Id.
        /// </summary>
        internal override object GetDataForRollback()
        {
            return this.Id;
        }
        internal override void Rollback(object rollbackData)
        {
            this.Id = (Guid)rollbackData;
        }
        /// <summary>
        /// Sets the entity to an invalid state without affecting this entity's EntityState.  This effectively indicates to future processes that this entity
        /// should not be written to the database.
        /// </summary>
        internal override void SetInvalidIdentity()
        {
            // A fresh random Id no longer matches any stored row, so later writes treat this
            // entity as invalid. EntityState is left untouched.
            this.Id = Guid.NewGuid();
        }
        internal override void SerializeToCurrentValues()
        {
            // No child entities to serialize
        }
        /// <summary>
        /// Sets the value of the OriginalValues field to null to preserve space.  Generally this should only be done after
        /// SerializeToCurrentValues has been called.
        /// </summary>
        internal override void SetOriginalValuesToNull()
        {
            // The next read of OriginalValues re-snapshots the current values, which makes them
            // the new baseline for change tracking.
            this.OriginalValues = null;
        }
        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            // Base preparation runs before the stamp is applied.
            base.OnBeforeInsertOrUpdate(context);
            // Creator and creation time are stamped only while the entity is still AddPending, on its
            // first write. Later updates keep the first creator and time.
            if (EntityStateNoUpdate == EntityState.AddPending)
            {
                this.CurrentValues.CreatedBy = context.GetLoginName();
                this.CurrentValues.UtcCreatedOn = context.WriteDateTime.ToUniversalTime();
            }
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Validates a single property's value.
        /// </summary>
        /// <param name="propertyName">String representation of the property's name.</param>
        /// <param name="results">Collection of validation results.</param>
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }
        #endregion
    }
}
