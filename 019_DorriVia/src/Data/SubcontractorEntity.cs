/*
 * Holds an estimate's reference to an address-book company, by CompanyId and with a note, as a
 * change-tracked AddressBookCompanyValues record. Each property setter passes the old value from
 * OriginalValues, which is copied from the current values on its first read. That snapshot lets
 * AreCurrentValuesEqualToOriginalValues tell whether anything changed since the last reset. The
 * integer Id serves as the key, hash, equality and rollback data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// A company of the address book that an estimate uses as a subcontractor.
    /// </summary>
    [EntityCollectionType(typeof(SubcontractorEntityCollection))]
    public sealed class SubcontractorEntity : Entity, IEquatable<SubcontractorEntity>
    {
        private AddressBookCompanyValues originalValues;

        /// <summary>
        /// A new subcontractor starts AddPending with empty values and takes a pseudo id from
        /// NextPseudoInt32Id.
        /// </summary>
        public SubcontractorEntity() : this(new AddressBookCompanyValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal SubcontractorEntity(AddressBookCompanyValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        public new EstimateConnectionInfo ConnectionInfo
        {
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        public Guid CompanyId
        {
            get { return CurrentValues.CompanyId; }
            // OriginalValues is evaluated as an argument before SetPropertyValue runs, so the
            // first write snapshots the values as they were before the change.
            set { SetPropertyValue(nameof(CompanyId), ref CurrentValues.CompanyId, value, OriginalValues.CompanyId); }
        }

        public string Note
        {
            get { return CurrentValues.Note; }
            set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
        }

        internal AddressBookCompanyValues CurrentValues { get; private set; }

        internal AddressBookCompanyValues OriginalValues
        {
            get
            {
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
                // Without a snapshot there is nothing to compare with, so the entity reports no
                // changes.
                if (originalValues == null)
                    return true;
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.Estimate; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // An Id of 0 or below counts as not yet written.
            get { return Id > 0; }
        }

        internal static int GetKey(SubcontractorEntity entity)
        {
            // Null, deleted or delete-pending entities give key 0.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            SetDeletePending();
        }

        public bool Equals(SubcontractorEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Apart from the same object, another subcontractor is equal only when its connection
            // info is compatible and it has the same Id above 0.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SubcontractorEntity);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor) { }

        internal override object GetDataForRollback()
        {
            // The rollback data is the Id alone; Rollback casts it back and restores it without
            // touching other values.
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

        internal override void SerializeToCurrentValues() { }

        internal override void SetOriginalValuesToNull()
        {
            // After the snapshot is cleared, the next read of OriginalValues copies the
            // then-current values, making them the new baseline.
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

    }
}
