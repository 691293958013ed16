using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a SecurityRoleUserRelationEntity.
    /// </summary>
    public sealed class SecurityRoleUserRelationEntity : Entity, IEquatable<SecurityRoleUserRelationEntity>
    {
        #region Constructors

        /// <summary>
        /// The constructors are internal, so only this assembly can create role/user links.
        /// </summary>
        internal
            SecurityRoleUserRelationEntity()
            : this(new Role_UserValues(), EntityState.AddPending)
        {
        }

        internal
            SecurityRoleUserRelationEntity(Role_UserValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;

            // A values object read with an id keeps it, while a new one gets a fresh GUID.
            // Equality rejects Guid.Empty, so an empty id would leave the instance equal only to
            // itself.
            if (Id == Guid.Empty)
            {
                Id = Guid.NewGuid();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the EstimateDB connection info for the entity.
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get => (EstimateDBConnectionInfo)base.ConnectionInfo;
            internal set => base.ConnectionInfo = value;
        }

        /// <summary>
        /// The setter is internal, so outside code can read the link but not change it.
        /// </summary>
        public SecurityRoleEntity Role
        {
            get => role;
            internal set
            {
                role = value;
                // This writes the key straight into CurrentValues without SetPropertyValue, so no
                // OriginalValues snapshot is taken here. A null role stores Guid.Empty.
                CurrentValues.RoleID = (value is null) ? Guid.Empty : value.Id;
            }
        }

        public SecurityUserEntity User
        {
            get => user;
            internal set
            {
                user = value;
                // The user link is stored by the user's Id rather than by name, and null becomes
                // Guid.Empty.
                CurrentValues.UserID = (value is null) ? Guid.Empty : value.Id;
            }
        }

        /// <summary>
        /// Gets the current values. This property is internal in order to make the Serializer class the only <see
        /// cref="Entity"/> type allowed to access this property, thus making all other entities share the same
        /// implementation.
        /// </summary>
        internal Role_UserValues CurrentValues { get; }

        /// <summary>
        /// Gets the original values.
        /// </summary>
        internal Role_UserValues OriginalValues
        {
            get
            {
                // A null snapshot means nothing has been tracked since creation or the last
                // SetOriginalValuesToNull.
                if (originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }

            private set => originalValues = value;
        }

        internal override bool
            AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // If the original values were never touched, then there is nothing to be written to the DB on save.
                if (originalValues == null)
                {
                    return true;
                }

                // A child entity may have been attached to a nav property
                // after the last serialize to current values. So serialize before checking.
                SerializeToCurrentValues();

                // Compare the current values and the original values.
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        /// <summary>
        /// The GUID key is used by equality, GetHashCode and rollback.
        /// </summary>
        internal
            Guid Id
        {
            get => CurrentValues.ID;
            set => CurrentValues.ID = value;
        }

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.EstimateDB;

        /// <summary>
        /// Returns a value indicating if this entity has been written in the parent scope.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => EntityState != EntityState.AddPending;

        #endregion

        #region Methods

        /// <summary>
        /// Delete is not supported for security entities.
        /// </summary>
        /// <exception cref="NotSupportedException">
        /// Always thrown when called.
        /// </exception>
        public override void Delete()
        {
            // This type has no deletion path; every call throws.
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Tests equality with another <see cref="SecurityRoleUserRelationEntity"/> by comparing their connections
        /// and ids.
        /// </summary>
        /// <param name="other">
        /// The entity to test equality against.
        /// </param>
        /// <returns>
        /// True if the connections and ids are equal.
        /// </returns>
        public bool Equals(SecurityRoleUserRelationEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Guid.Empty never matches, so two different instances with an empty id are never
            // equal.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != Guid.Empty;
        }

        /// <summary>
        /// Override of <see cref="Entity.Equals(Object)"/>.
        /// </summary>
        /// <param name="obj">
        /// The object to test equality against. If the passed object is not an entity or a different entity type, then false is
        /// returned.
        /// </param>
        /// <returns>
        /// True if the connections and ids are equal.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (!(obj is SecurityRoleUserRelationEntity entity))
            {
                return false;
            }

            return Equals(entity);
        }

        /// <summary>
        /// Override of <see cref="Entity.GetHashCode"/>.
        /// </summary>
        /// <returns>
        /// Hash code based on the entity type and id property.
        /// </returns>
        public override int GetHashCode() => ComputeHashCode(Id);

        /// <summary>
        /// Override of <see cref="Entity.ToString"/>.
        /// </summary>
        /// <returns>
        /// Type name.
        /// </returns>
        public override string ToString() => "<" + GetType().Name + ">";

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The callbacks go through the internal setters, so a replaced user or role also
            // updates its id in CurrentValues.
            visitor.VisitEntity(user, (SecurityUserEntity e) => User = e);

            visitor.VisitEntity(role, (SecurityRoleEntity e) => Role = e);
        }

        /// <summary>
        /// Only the id is captured for rollback.
        /// </summary>
        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            Id = (Guid)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            // A new GUID replaces the current identity. Rollback restores the GUID saved earlier.
            Id = Guid.NewGuid();
        }

        internal override void SerializeToCurrentValues()
        {
            // When Role or User is null, the key already in CurrentValues is left unchanged.
            if (Role != null)
            {
                CurrentValues.RoleID = Role.Id;
            }

            if (User != null)
            {
                CurrentValues.UserID = User.Id;
            }
        }

        /// <summary>
        /// After this reset the next OriginalValues read snapshots the then-current values.
        /// </summary>
        internal override void
            SetOriginalValuesToNull() =>
            OriginalValues = null;

        /// <summary>
        /// Validates a single property.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property to validate.  If a value is provided that does not match one of the properties of this entity, the method
        /// will do nothing.
        /// </param>
        /// <param name="results">
        /// A collection to store the results within, or null to not store any results.
        /// </param>
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

        // ----------------------------------------------------------------------------------------------------
        // entity relationships
        // ----------------------------------------------------------------------------------------------------

        internal
            static bool ShouldReadWithRole(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(SecurityRoleUserRelationEntity), typeof(SecurityRoleEntity), nameof(Role));

        /// <summary>
        /// A null readOptions always yields false.
        /// </summary>
        internal
            static bool ShouldReadWithUser(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(SecurityRoleUserRelationEntity), typeof(SecurityUserEntity), nameof(User));

        #endregion

        #region Other

        /// <summary>
        /// Backing fields are read directly when the entity is visited or serialized.
        /// </summary>
        private SecurityRoleEntity role;

        private SecurityUserEntity user;

        private Role_UserValues originalValues;

        #endregion
    }
}
