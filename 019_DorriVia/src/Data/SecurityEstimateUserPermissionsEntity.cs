using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a SecurityEstimateUserPermissionsEntity.
    /// </summary>
    public sealed class SecurityEstimateUserPermissionsEntity : Entity, IEquatable<SecurityEstimateUserPermissionsEntity>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityEstimateUserPermissionsEntity"/> class.
        /// </summary>
        public
            SecurityEstimateUserPermissionsEntity()
            : this(new Estimate_User_TasksValues(), EntityState.AddPending)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityEstimateUserPermissionsEntity"/> class.
        /// </summary>
        /// <param name="values">
        /// The entity values.
        /// </param>
        /// <param name="entityState">
        /// The entity state.
        /// </param>
        internal
            SecurityEstimateUserPermissionsEntity(Estimate_User_TasksValues values, EntityState entityState)
            : base(entityState)
        {
            // The original values start out null and are only snapshotted from these values the
            // first time OriginalValues is read, so a freshly built entity reports no pending
            // changes.
            CurrentValues = values;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the EstimateDB connection info for the entity.
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            // The cast throws InvalidCastException if the base connection holds any other
            // connection type.
            get => (EstimateDBConnectionInfo)base.ConnectionInfo;
            internal set => base.ConnectionInfo = value;
        }

        /// <summary>
        /// Gets or sets the EstimateConnectionInfo.
        /// </summary>
        [Key]
        public EstimateConnectionInfo EstimateConnectionInfo
        {
            get => estimateConnectionInfo;
            // The object reference is kept for the getter, but only its Identity is stored in the
            // values. A null object stores 0, which TryValidateProperty rejects because it
            // requires EstimateId > 0.
            set
            {
                estimateConnectionInfo = value;
                var estimateId = value != null
                    ? value.Identity
                    : 0;
                // Arguments are evaluated left to right, so reading OriginalValues here takes the
                // snapshot before SetPropertyValue writes the new key. The original therefore
                // holds the value from before the first change.
                SetPropertyValue(nameof(EstimateConnectionInfo), ref CurrentValues.EstimateId, estimateId, OriginalValues.EstimateId);
            }
        }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        [Key]
        public SecurityUserEntity User
        {
            get
            {
                // Reads of User go through CheckEntityDeleted; reads of the backing field directly
                // do not.
                user = CheckEntityDeleted(user);
                return user;
            }

            set
            {
                user = value;
                // Only the user's Name is persisted. A null user stores an empty string, which the
                // not-null, not-empty check in TryValidateProperty reports.
                var userName = value != null
                    ? value.Name
                    : string.Empty;
                SetPropertyValue(nameof(User), ref CurrentValues.UserName, userName, OriginalValues.UserName);
            }
        }

        /// <summary>
        /// Gets or sets the ViewAllowed.
        /// </summary>
        public bool ViewAllowed
        {
            get => CurrentValues.ViewAllowed;
            set => SetPropertyValue(nameof(ViewAllowed), ref CurrentValues.ViewAllowed, value, OriginalValues.ViewAllowed);
        }

        /// <summary>
        /// Gets or sets the EditAllowed.
        /// </summary>
        public bool EditAllowed
        {
            get => CurrentValues.EditAllowed;
            set => SetPropertyValue(nameof(EditAllowed), ref CurrentValues.EditAllowed, value, OriginalValues.EditAllowed);
        }

        /// <summary>
        /// Gets the current values. This property is internal in order to make the Serializer class the only <see
        /// cref="Entity"/> type allowed to access this property, thus making all other entities share the same
        /// implementation.
        /// </summary>
        internal Estimate_User_TasksValues CurrentValues { get; }

        /// <summary>
        /// Gets the original values.
        /// </summary>
        internal Estimate_User_TasksValues OriginalValues
        {
            get
            {
                // A null snapshot means nothing has changed since creation or since the last
                // SetOriginalValuesToNull. AreCurrentValuesEqualToOriginalValues relies on this to
                // skip the value comparison.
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
        /// This key is an int. Equality and GetHashCode use it, and it is the only data saved for
        /// rollback.
        /// </summary>
        internal
            int Id
        {
            get => CurrentValues.Id;
            set => CurrentValues.Id = value;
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
        /// Marks an entity for deletion on the next call to <see cref="Session.Save()"/> or
        /// <see cref="Session.SaveChanges"/>. If a new, unsaved entity is marked for deletion, it is not saved at all. The actual
        /// deletion only occurs once the containing <see cref="Session"/> is saved. The deletion can be undone by calling <see
        /// cref="Session.RollbackTo(EntityScope)"/>.
        /// </summary>
        /// <exception cref="EntityDeletedException">
        /// Thrown if <see cref="Entity.Delete"/> is called after this entity has been deleted.
        /// </exception>
        public override void Delete()
        {
            // Unlike the role relation entities, this entity supports deletion; it is only marked
            // here and is removed when the session is saved.
            SetDeletePending();
        }

        /// <summary>
        /// Tests equality with another <see cref="SecurityEstimateUserPermissionsEntity"/> by comparing their connections
        /// and ids.
        /// </summary>
        /// <param name="other">
        /// The entity to test equality against.
        /// </param>
        /// <returns>
        /// True if the connections and ids are equal.
        /// </returns>
        public bool Equals(SecurityEstimateUserPermissionsEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Ids of 0 or below never make two different instances equal, so unsaved instances
            // only equal themselves.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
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
            if (!(obj is SecurityEstimateUserPermissionsEntity entity))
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
            // Only the user is visited because the estimate connection is not an entity. The
            // callback goes through the User setter, so a replacement also rewrites UserName.
            visitor.VisitEntity(user, (SecurityUserEntity e) => User = e);
        }

        /// <summary>
        /// Only Id is captured; property values are not part of the rollback data.
        /// </summary>
        internal override object
            GetDataForRollback() =>
            Id;

        internal override void Rollback(object rollbackData) => Id = (int)rollbackData;

        /// <summary>
        /// Gives the entity a new pseudo id so it cannot be matched to a stored row by its old id.
        /// </summary>
        internal override void SetInvalidIdentity() => Id = NextPseudoInt32Id;

        internal override void SerializeToCurrentValues()
        {
            // When User or EstimateConnectionInfo is null, the key already in CurrentValues is
            // left unchanged.
            if (User != null)
            {
                CurrentValues.UserName = User != null ? User.Name : string.Empty;
            }
            if (EstimateConnectionInfo != null)
            {
                CurrentValues.EstimateId = EstimateConnectionInfo.Identity;
            }
        }

        /// <summary>
        /// After this reset the next read of OriginalValues snapshots the then-current values.
        /// Until that read, the entity reports no changes.
        /// </summary>
        internal override void SetOriginalValuesToNull() => OriginalValues = null;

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
            // An empty message means the value is valid. Any EstimateId of 0 or below fails.
            ValueValidator.TryValidateProperty(propertyName, nameof(EstimateConnectionInfo), results, () => CurrentValues.EstimateId > 0 ? string.Empty : ValidationStrings.EstimateConnectionInfoInvalidMsg);
            // UserName must be non-null, non-empty and no longer than 128 characters.
            StringValidator.TryValidatePropertyNotNullEmptyLength(
                propertyName,
                nameof(User),
                128,
                CurrentValues.UserName,
                results);
        }

        // ----------------------------------------------------------------------------------------------------
        // entity relationships
        // ----------------------------------------------------------------------------------------------------

        internal
            static bool ShouldReadWithUser(EntityReadOptions readOptions) =>
            readOptions != null && readOptions.ShouldReadWith(typeof(SecurityEstimateUserPermissionsEntity), typeof(SecurityUserEntity), nameof(User));

        #endregion

        #region Other

        /// <summary>
        /// Backing field for the connection; only its Identity reaches CurrentValues.
        /// </summary>
        private EstimateConnectionInfo estimateConnectionInfo;

        private SecurityUserEntity user;

        private Estimate_User_TasksValues originalValues;

        #endregion
    }
}
