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
    /// Tracks the single estimate header record, its name, visibility, session lock and the next
    /// item sequence number.
    /// </summary>
    internal sealed class EstimateInfoEntity : Entity
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 100;
        // IMPORTANT: The original values object must remain null until an attempt is made to modify or touch a
        // value. Original values are checked for null in methods used to clean/scan the entities - null implies
        // that the entity has not been changed or otherwise touched and can therefore be skipped over.
        private EstimateValues originalValues;

        /// <summary>
        /// A new entity starts as AddPending with a temporary pseudo identity, so it counts as
        /// unwritten until the insert assigns a positive Id.
        /// </summary>
        internal EstimateInfoEntity()
            : this(new EstimateValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal EstimateInfoEntity(string name)
            : this()
        {
            Name = name;
        }

        internal EstimateInfoEntity(EstimateValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        public string Name
        {
            get => CurrentValues.Name;
            // Reading OriginalValues here creates the snapshot before the field changes, so the
            // comparison value is the old one.
            set => SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name);
        }


        public EstimateVisibility Visibility
        {
            get => CurrentValues.HideFromUser ? EstimateVisibility.NotVisible : EstimateVisibility.Visible;
            set => SetPropertyValue(nameof(Visibility), ref CurrentValues.HideFromUser, value == EstimateVisibility.NotVisible, OriginalValues.HideFromUser);
        }

        public Guid SessionLockId
        {
            get => CurrentValues.SessionLockId;
            set => SetPropertyValue(nameof(SessionLockId), ref CurrentValues.SessionLockId, value, OriginalValues.SessionLockId);
        }

        internal int NextItemSequenceNumber
        {
            get => CurrentValues.NextItemSequenceNumber;
            set => SetPropertyValue(nameof(NextItemSequenceNumber), ref CurrentValues.NextItemSequenceNumber, value, OriginalValues.NextItemSequenceNumber);
        }

        internal Guid BranchId
        {
            get => CurrentValues.BranchId;
            set => SetPropertyValue(nameof(BranchId), ref CurrentValues.BranchId, value, OriginalValues.BranchId);
        }

        internal EstimateValues CurrentValues { get; }

        internal EstimateValues OriginalValues
        {
            // The snapshot is taken lazily on first touch, and a null field means the entity was
            // never touched and can be skipped.
            get => originalValues ?? (OriginalValues = CurrentValues.ShallowCopy());
            private set => originalValues = value;
        }

        /// <summary>
        /// Returns true without serializing when no snapshot exists, because nothing can have
        /// changed.
        /// </summary>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // If no original values object has been created then we know it can not have been
                // changed so they must still be equal. We exit early to bypass doing the property
                // serialize logic below. This bypass is an optimization (so it is not critical).
                if (originalValues == null) { return true; }
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.Estimate;

        internal int Id { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => Id > 0;

        public override void Delete()
        {
            // Estimate header records cannot be deleted through the entity API.
            throw CreateDeleteNotSupportedException();
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

        /// <summary>
        /// The Id is saved so that a failed write can restore the pre-insert identity.
        /// </summary>
        internal override object GetDataForRollback() => Id;

        internal override void Rollback(object rollbackData)
        {
            Id = (int) rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            // We can use any new random value here since there is only ever a single
            // record in the EST_ESTIMATE table.
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // No-op
        }

        internal override void SetOriginalValuesToNull()
        {
            // Clearing the snapshot marks the entity as untouched again, for example after a
            // successful write.
            OriginalValues = null;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);

            // The creation time is stamped only once, so later updates keep the original
            // UtcDateCreated.
            if (CurrentValues.UtcDateCreated == DateTime.MinValue)
            {
                CurrentValues.UtcDateCreated = context.WriteDateTime.ToUniversalTime();
            }

            // When creating a new estimate ensure
            // lock information is always up to date.
            if (Id <= 0)
            {
                CurrentValues.LockState = (byte) EstimateLockState.Unlocked;
                CurrentValues.LastLockedBy = context.GetLoginName();

                // Falls back to a localized placeholder so LastLockedBy is never empty. The
                // fallback is also uppercased below.
                if (string.IsNullOrEmpty(CurrentValues.LastLockedBy))
                {
                    CurrentValues.LastLockedBy = Strings.EstimateLockUserNameUnknown;
                }

                // LastLockedBy should always be uppercase for legacy reasons
                CurrentValues.LastLockedBy = CurrentValues.LastLockedBy.ToUpperInvariant();

                CurrentValues.LastLockedAt = context.WriteDateTime;
                CurrentValues.LastLockedMachineName = Environment.MachineName;

                if (string.IsNullOrEmpty(CurrentValues.LastLockedMachineName))
                {
                    CurrentValues.LastLockedMachineName = Strings.EstimateLockMachineNameUnknown;
                }

                // A fresh session lock identifies this session as the lock owner for the new
                // estimate.
                SessionLockId = Guid.NewGuid();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name must be non-null, non-empty and at most MaximumNameLength (100) characters.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
        }
    }
}
