/*
 * Holds a read-only audit record of a deleted estimate, exposing the stored values through
 * properties and turning stored UTC timestamps into local times. Only Id can change after
 * construction, and it drives persistence state, equality, hashing and rollback through the
 * base-class hooks this type overrides. OriginalValues is a snapshot of CurrentValues taken
 * lazily, and the change-tracking hook reports no differences because no audit field can be
 * edited.
 */
namespace DorriVia.Data
{
    using System;

    [EntityCollectionType(typeof(DeletedEstimateAuditEntityCollection))]
    internal sealed class DeletedEstimateAuditEntity : Entity, IEquatable<DeletedEstimateAuditEntity>
    {
#pragma warning disable IDE0044, CS0414, S1105, S3442, S6545
#pragma warning disable S4487, S4594, S4597, S6514, SER003
#pragma warning disable S1144
        private DorriVia.Data.EntityValues.DeletedEstimateAuditValues originalValues;
#pragma warning restore S1144, S4487, S4594, S4597, S6514, SER003, S3442, S6545, S1105, CS0414, IDE0044

        internal DeletedEstimateAuditEntity(
            DorriVia.Data.EntityValues.DeletedEstimateAuditValues values,
            EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        /// <summary>
        /// Hides the base property behind a typed view. The getter casts, so a base value of any
        /// other connection type throws InvalidCastException.
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get => (EstimateDBConnectionInfo)base.ConnectionInfo;
            internal set => base.ConnectionInfo = value;
        }

        public int EstimateId => CurrentValues.EstimateId;

        /// <summary>
        /// A stored value equal to Guid.Empty is reported as null, so callers can test for absence
        /// with HasValue.
        /// </summary>
        public Guid? GlobalDataSourceId
        {
            get
            {
                if (CurrentValues.GlobalDataSourceId == Guid.Empty)
                {
                    return null;
                }

                return CurrentValues.GlobalDataSourceId;
            }
        }

        public string BranchPathWhenBranchDeleted => CurrentValues.BranchPathWhenBranchDeleted;

        public string NameWhenSoftDeleted => CurrentValues.NameWhenSoftDeleted;

        public string CreatedBy => CurrentValues.EstimateCreatedBy;

        public DateTime? CreatedOn => GetLocalTimeDate(CurrentValues.EstimateUtcDateCreated);

        public string SoftDeletedBy => CurrentValues.SoftDeletedBy;

        public DateTime? SoftDeletedOn => GetLocalTimeDate(CurrentValues.UtcDateTimeSoftDeleted);

        public string PermanentlyDeletedBy => CurrentValues.PermanentlyDeletedBy;

        public DateTime? PermanentlyDeletedOn => GetLocalTimeDate(CurrentValues.UtcDateTimePermanentlyDeleted);

        public int ItemCount => CurrentValues.ItemCount;

        internal DorriVia.Data.EntityValues.DeletedEstimateAuditValues CurrentValues { get; }

        /// <summary>
        /// Created on first read as a shallow copy of CurrentValues. After SetOriginalValuesToNull,
        /// the next read takes a fresh snapshot of whatever CurrentValues then holds.
        /// </summary>
        internal DorriVia.Data.EntityValues.DeletedEstimateAuditValues OriginalValues
        {
            get
            {
                if (originalValues is null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }

            private set => originalValues = value;
        }

        /// <summary>
        /// Always true, because the type offers no way to edit the audit fields and only Id has a
        /// setter, which is internal.
        /// </summary>
        internal override bool AreCurrentValuesEqualToOriginalValues => true;

        internal int Id
        {
            get => CurrentValues.Id;
            set => CurrentValues.Id = value;
        }

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.EstimateDB;

        /// <summary>
        /// An entity counts as written once it holds a positive Id; an Id of zero or below means it
        /// has not been written.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => Id > 0;

        public override void Delete()
        {
            SetDeletePending();
        }

        public bool Equals(DeletedEstimateAuditEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two distinct instances are equal only when both carry the same positive Id and
            // compatible connection info. Instances with an Id of zero or below equal only
            // themselves, through the reference check above.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            if (obj is DeletedEstimateAuditEntity entity)
            {
                return Equals(entity);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes Id alone, which agrees with Equals because equal instances share the same Id.
            return this.ComputeHashCode(Id);
        }

        public override string ToString()
        {
            return $"<{GetType().Name}> Branch='{BranchPathWhenBranchDeleted}' Name='{NameWhenSoftDeleted}'";
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Nothing to visit.
        }

        /// <summary>
        /// Captures just the Id, boxed as an int. Rollback unboxes it with a direct cast, so
        /// Rollback must receive the object this method produced.
        /// </summary>
        internal override object GetDataForRollback()
        {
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
            // Nothing to serialize.
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        protected override void TryValidateProperty(string propertyName, System.Collections.Generic.ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            // Nothing to validate.
        }

        /// <summary>
        /// DateTime.MinValue marks a missing time and becomes null. SpecifyKind stamps the value as
        /// UTC whatever Kind it was read with, so ToLocalTime always shifts it; a value left marked
        /// Local would be returned unchanged.
        /// </summary>
        private static DateTime? GetLocalTimeDate(DateTime utcValue)
        {
            if (utcValue == DateTime.MinValue)
            {
                return null;
            }

            DateTime identifiedAsUtc = DateTime.SpecifyKind(utcValue, DateTimeKind.Utc);

            return identifiedAsUtc.ToLocalTime();
        }
    }
}
