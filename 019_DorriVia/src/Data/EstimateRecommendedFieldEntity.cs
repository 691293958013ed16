using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a single recommended field from Estimate DB.
    /// </summary>
    [EntityCollectionType(typeof(EstimateRecommendedFieldEntityCollection))]
    public sealed class EstimateRecommendedFieldEntity : Entity, IEquatable<EstimateRecommendedFieldEntity>
    {
        #region Fields

        private EstimateRecommendedFieldValues originalValues;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes an instance of the <see cref="EstimateRecommendedFieldEntity"/> class.
        /// </summary>
        /// <param name="values">the backing <see cref="EstimateRecommendedFieldValues"/> instance that contains the recommended field data</param>
        /// <exception cref="ArgumentNullException">The <paramref name="values"/> parameter is <c>null</c>.</exception>
        internal EstimateRecommendedFieldEntity(EstimateRecommendedFieldValues values) : base(EntityState.Unchanged)
        {
            // Recommended fields are only built from read values, so they start Unchanged and need
            // backing values.
            CurrentValues = values ?? throw new ArgumentNullException(nameof(values));
        }
        #endregion

        /// <summary>
        /// Gets the parent connection info
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }
        /// <summary>
        /// Gets the recommended field id.
        /// </summary>
        [Key]
        public EstimateRecommendedFieldId Id
        {
            get
            {
                return (EstimateRecommendedFieldId) CurrentValues.Id;
            }
            internal set
            {
                // The enum is stored as its integer value in the backing values.
                SetPropertyValue(nameof(Id), ref CurrentValues.Id, (int) value, OriginalValues.Id);
            }
        }

        /// <summary>
        /// Gets whether or not this is a recommended field - this is used to determine if the field exists and is visible (not hidden)
        /// </summary>
        [Key]
        public bool Recommended
        {
            get
            {
                return CurrentValues.Recommended;
            }
            set
            {
                SetPropertyValue(nameof(Recommended), ref CurrentValues.Recommended, value, OriginalValues.Recommended);
            }
        }
        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.EstimateDB;
        internal EstimateRecommendedFieldValues CurrentValues { get; }
        internal EstimateRecommendedFieldValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }
                return originalValues;
            }
            private set { originalValues = value; }
        }
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                bool areEqual = true;
                if (originalValues != null)
                {
                    // Only check equality for the important properties
                    SerializeToCurrentValues();
                    areEqual = CurrentValues.ValuesEqual(OriginalValues);
                }
                return areEqual;
            }
        }

        // Always write since only downlevel needs to update - allows modification from the web/touch
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => true;

        /// <summary>
        /// Deleting <see cref="EstimateRecommendedFieldEntity"/> instances is not supported - always throws <see cref="NotSupportedException"/>
        /// </summary>
        /// <exception cref="NotSupportedException">Deleting <see cref="EstimateRecommendedFieldEntity"/> instances is not supported</exception>
        public override void Delete()
        {
            throw CreateDeleteNotSupportedException();
        }

        #region IEquatable<EstimateRecommendedFieldEntity> Members
        /// <summary>
        /// Checks whether or not this and the given <see cref="EstimateRecommendedFieldEntity"/> are equal
        /// </summary>
        /// <param name="other">the other instance to compare</param>
        /// <returns><c>true</c> if the this instance and the given are equal, otherwise <c>false</c></returns>
        public bool Equals(EstimateRecommendedFieldEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            // Ids of zero or below never compare equal between distinct instances.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && (int)Id > 0;
        }
        #endregion

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified object  is equal to the current object, otherwise <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            EstimateRecommendedFieldEntity item = obj as EstimateRecommendedFieldEntity;
            return item != null && Equals(item);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            return (int)Id;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current object.
        /// </summary>
        /// <returns><see cref="string"/> that represents the current object.</returns>
        public override string ToString()
        {
            return $"<{GetType().Name}>";
        }
        #region Internal

        internal static bool IsRecommendedField(bool addressBookIntegrated, EstimateRecommendedFieldEntity entity)
        {
            if (entity == null || !entity.Recommended)
            {
                return false;
            }

            EstimateRecommendedFieldId id = entity.Id;
            // Quick short circuit to avoid loading the recommended fields and checking addressbook integration in the typical case where address fields aren't recommended right now anyway
            if ((id >= EstimateRecommendedFieldId.Street && id <= EstimateRecommendedFieldId.Country) ||
                (id == EstimateRecommendedFieldId.Company))
            {
                return addressBookIntegrated;
            }

            return true;
        }
        internal static int GetKey(EstimateRecommendedFieldEntity entity)
        {
            // Deleted or delete-pending entities map to key 0 so they drop out of key lookups.
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? (int)entity.Id : 0;
        }
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // No related entities
        }

        internal override object GetDataForRollback()
        {
            // no rollback needed
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            // no rollback needed
        }

        internal override void SetInvalidIdentity()
        {
            // invalid identity won't happen for recommended fields
        }

        internal override void SerializeToCurrentValues()
        {
            // No related entities
        }
        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // no validation needed
        }

        #endregion
    }
}
