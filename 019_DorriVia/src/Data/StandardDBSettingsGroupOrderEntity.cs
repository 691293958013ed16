using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Single group display order from Estimate DB
    /// </summary>
    [EntityCollectionType(typeof(StandardDBSettingsGroupOrderEntityCollection))]
    internal sealed class StandardDBSettingsGroupOrderEntity : Entity, IEquatable<StandardDBSettingsGroupOrderEntity>
    {
        #region Fields

        private StandardDBSettingsGroupOrderValues originalValues;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes an instance of the <see cref="StandardDBSettingsGroupOrderEntity"/> class.
        /// </summary>
        /// <param name="values">the backing <see cref="StandardDBSettingsGroupOrderValues"/> instance that contains the group display order data</param>
        /// <exception cref="ArgumentNullException">the <paramref name="values"/> parameter is <c>null</c></exception>
        internal StandardDBSettingsGroupOrderEntity(StandardDBSettingsGroupOrderValues values) : base(EntityState.Unchanged)
        {
            // Group orders are only built from read values, so they start Unchanged and need
            // backing values.
            CurrentValues = values ?? throw new ArgumentNullException(nameof(values));
        }
        #endregion

        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        [Key]
        public StandardDBSettingsGroupId Id
        {
            get
            {
                return (StandardDBSettingsGroupId) CurrentValues.Id;
            }
            internal set
            {
                // The enum is stored as its integer value in the backing values.
                SetPropertyValue(nameof(Id), ref CurrentValues.Id, (int) value, OriginalValues.Id);
            }
        }

        [Key]
        public int DisplayOrder
        {
            get
            {
                return CurrentValues.DisplayOrder;
            }
            internal set
            {
                SetPropertyValue(nameof(DisplayOrder), ref CurrentValues.DisplayOrder, value, OriginalValues.DisplayOrder);
            }
        }
        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.EstimateDB;
        internal StandardDBSettingsGroupOrderValues CurrentValues { get; }
        internal StandardDBSettingsGroupOrderValues OriginalValues
        {
            get
            {
                // The original snapshot is taken on first access, so edits made before then become
                // part of the baseline.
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

        /// <summary>
        /// Gets the maximum value that can be in the <see cref="DisplayOrder"/>
        /// </summary>
        public static int MaximumDisplayOrder { get; } = Enum.GetValues(typeof(StandardDBSettingsGroupId)).Length - 1;

        // Always write since only downlevel needs to update - allows modification from the web/touch
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => true;

        /// <summary>
        /// Deleting <see cref="StandardDBSettingsGroupOrderEntity"/> instances is not supported - always throws <see cref="NotSupportedException"/>
        /// </summary>
        /// <exception cref="NotSupportedException">deleting <see cref="StandardDBSettingsGroupOrderEntity"/> instances is not supported</exception>
        public override void Delete()
        {
            throw CreateDeleteNotSupportedException();
        }

        #region IEquatable<StandardDBSettingsGroupOrderEntity> Members
        /// <summary>
        /// Checks whether or not this and the given <see cref="StandardDBSettingsGroupOrderEntity"/> are equal
        /// </summary>
        /// <param name="other">the other instance to compare</param>
        /// <returns><c>true</c> if the this instance and the given are equal, otherwise <c>false</c></returns>
        public bool Equals(StandardDBSettingsGroupOrderEntity other)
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
            StandardDBSettingsGroupOrderEntity item = obj as StandardDBSettingsGroupOrderEntity;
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

        internal static int GetKey(StandardDBSettingsGroupOrderEntity entity)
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
            // invalid identity won't happen for standard db settings group orders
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
            // DisplayOrder must lie between 0 and MaximumDisplayOrder inclusive.
            ValueValidator.TryValidatePropertyInRange(propertyName, nameof(DisplayOrder), 0, MaximumDisplayOrder, DisplayOrder, results);
        }
        #endregion
    }

    /// <summary>
    /// Contains a class <see cref="StandardDBSettingsGroupOrderEntityCollection"/> of <see cref="StandardDBSettingsGroupOrderEntity"/>.
    /// </summary>
    [EntityCollectionType(typeof(StandardDBSettingsGroupOrderEntity))]
    internal sealed class StandardDBSettingsGroupOrderEntityCollection : EntityCollection<StandardDBSettingsGroupOrderEntity>
    {
        /// <summary>
        /// Deleting all <see cref="StandardDBSettingsGroupOrderEntity"/> instances is not supported - always throws <see cref="NotSupportedException"/>
        /// </summary>
        /// <exception cref="NotSupportedException">deleting <see cref="StandardDBSettingsGroupOrderEntity"/> instances is not supported</exception>
        public override void DeleteAll()
        {
            // Group orders are only updated in place, never removed.
            throw new NotSupportedException();
        }
    }
}
