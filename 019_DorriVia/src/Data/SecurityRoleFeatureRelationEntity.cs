using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a SecurityRoleFeatureRelationEntity.
    /// </summary>
    public sealed class SecurityRoleFeatureRelationEntity : Entity, IEquatable<SecurityRoleFeatureRelationEntity>
    {
        #region Constructors

        /// <summary>
        /// The constructors are internal, so only this assembly can create role/feature links.
        /// </summary>
        internal
            SecurityRoleFeatureRelationEntity()
            : this(new Role_FeatureValues(), EntityState.AddPending)
        {
        }

        internal
            SecurityRoleFeatureRelationEntity(Role_FeatureValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;

            // Ids are GUIDs assigned on the client. A values object read with an id keeps it,
            // while a new one gets a fresh GUID so Equals, which rejects Guid.Empty, can match it
            // straight away.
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
                // This writes the key straight into CurrentValues without SetPropertyValue, so the
                // setter neither reads OriginalValues nor takes a snapshot. A null role stores
                // Guid.Empty.
                CurrentValues.RoleID = (value is null) ? Guid.Empty : value.Id;
            }
        }

        public SecurityFeatureEntity Feature
        {
            get => feature;
            internal set
            {
                feature = value;
                // This follows the same rule as Role: the feature's Id is written directly, and
                // null becomes Guid.Empty.
                CurrentValues.FeatureID = (value is null) ? Guid.Empty : value.Id;
            }
        }
        /// <summary>
        /// Gets the current values. This property is internal in order to make the Serializer class the only <see
        /// cref="Entity"/> type allowed to access this property, thus making all other entities share the same
        /// implementation.
        /// </summary>
        internal Role_FeatureValues CurrentValues { get; }

        /// <summary>
        /// Gets the original values.
        /// </summary>
        internal Role_FeatureValues OriginalValues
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
        /// Tests equality with another <see cref="SecurityRoleFeatureRelationEntity"/> by comparing their connections
        /// and ids.
        /// </summary>
        /// <param name="other">
        /// The entity to test equality against.
        /// </param>
        /// <returns>
        /// True if the connections and ids are equal.
        /// </returns>
        public bool Equals(SecurityRoleFeatureRelationEntity other)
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
            if (!(obj is SecurityRoleFeatureRelationEntity entity))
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
            // The callbacks go through the internal setters, so a replaced entity also updates its
            // id in CurrentValues.
            visitor.VisitEntity(feature, (SecurityFeatureEntity e) => Feature = e);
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
            // A new GUID replaces the current identity. Rollback puts back the GUID saved by
            // GetDataForRollback.
            Id = Guid.NewGuid();
        }

        internal override void SerializeToCurrentValues()
        {
            // When Role or Feature is null, the key already in CurrentValues is left unchanged.
            if (Role != null)
            {
                CurrentValues.RoleID = Role.Id;
            }

            if (Feature != null)
            {
                CurrentValues.FeatureID = Feature.Id;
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
            static bool ShouldReadWithFeature(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(SecurityRoleFeatureRelationEntity), typeof(SecurityFeatureEntity), nameof(Feature));

        /// <summary>
        /// A null readOptions always yields false.
        /// </summary>
        internal
            static bool ShouldReadWithRole(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(SecurityRoleFeatureRelationEntity), typeof(SecurityRoleEntity), nameof(Role));

        #endregion

        #region Other

        /// <summary>
        /// Backing fields are read directly so no checks run when the entity is visited or
        /// serialized.
        /// </summary>
        private SecurityFeatureEntity feature;

        private SecurityRoleEntity role;

        private Role_FeatureValues originalValues;

        #endregion
    }
}
