/*
 * Tracked header entity for a Standard DB, holding its text, date and id fields in a
 * _ConstructValues object. A new header is AddPending with a placeholder Id. A snapshot of the
 * original values is taken lazily for change detection. Equality requires a compatible connection
 * and a matching positive Id. The header cannot be deleted. LastModifiedAt is a nullable view over
 * the same stored date that LastModifiedDate exposes.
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
    /// The construct header of a Standard DB.
    /// </summary>
    public sealed class ConstructInfoEntity : Entity, IEquatable<ConstructInfoEntity>
    {
        private _ConstructValues originalValues;

        internal ConstructInfoEntity() : this(new _ConstructValues(), EntityState.AddPending)
        {
            // The parameterless constructor is internal, so only this assembly can create new
            // headers; each one starts with a placeholder Id.
            Id = NextPseudoInt32Id;
        }

        internal ConstructInfoEntity(_ConstructValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        public new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        internal string PrimaryData
        {
            get { return CurrentValues.PrimaryData; }
            // OriginalValues is evaluated before SetPropertyValue writes, so the first change
            // snapshots the unchanged values; the other setters rely on the same order.
            set { SetPropertyValue(nameof(PrimaryData), ref CurrentValues.PrimaryData, value, OriginalValues.PrimaryData); }
        }

        internal string SecondaryData
        {
            get { return CurrentValues.SecondaryData; }
            set { SetPropertyValue(nameof(SecondaryData), ref CurrentValues.SecondaryData, value, OriginalValues.SecondaryData); }
        }

        internal DateTime VersionDate
        {
            get { return CurrentValues.VersionDate; }
            set { SetPropertyValue(nameof(VersionDate), ref CurrentValues.VersionDate, value, OriginalValues.VersionDate); }
        }

        internal DateTime LastModifiedDate
        {
            get { return CurrentValues.LastModifiedDate; }
            set { SetPropertyValue(nameof(LastModifiedDate), ref CurrentValues.LastModifiedDate, value, OriginalValues.LastModifiedDate); }
        }

        internal Guid PervasiveGlobalDataSourceId
        {
            get { return CurrentValues.PervasiveGlobalDataSourceId; }
            set { SetPropertyValue(nameof(PervasiveGlobalDataSourceId), ref CurrentValues.PervasiveGlobalDataSourceId, value, OriginalValues.PervasiveGlobalDataSourceId); }
        }

        internal string Note
        {
            get { return CurrentValues.Note; }
            set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
        }

        internal string Developer
        {
            get { return CurrentValues.Developer; }
            set { SetPropertyValue(nameof(Developer), ref CurrentValues.Developer, value, OriginalValues.Developer); }
        }

        internal string Description
        {
            get { return CurrentValues.Description; }
            set { SetPropertyValue(nameof(Description), ref CurrentValues.Description, value, OriginalValues.Description); }
        }

        /// <summary>When the Standard DB was last modified (the LastModifiedDate column); null when never.</summary>
        internal DateTime? LastModifiedAt
        {
            // DateTime.MinValue marks a date that was never set: a stored MinValue reads as null.
            get { return CurrentValues.LastModifiedDate == DateTime.MinValue ? (DateTime?)null : CurrentValues.LastModifiedDate; }
            // Writes the same field as LastModifiedDate, with null stored as MinValue, but passes
            // LastModifiedAt as the property name. For example, setting null when the field holds
            // MinValue writes MinValue again.
            set { SetPropertyValue(nameof(LastModifiedAt), ref CurrentValues.LastModifiedDate, value ?? DateTime.MinValue, OriginalValues.LastModifiedDate); }
        }

        internal _ConstructValues CurrentValues { get; private set; }

        internal _ConstructValues OriginalValues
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
                if (originalValues == null)
                    return true;
                // SerializeToCurrentValues is empty in this type, so the comparison is between the
                // two value objects as they stand.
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
            get { return EntityDBTypes.StandardDB; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        internal static int GetKey(ConstructInfoEntity entity)
        {
            // A null, deleted or delete-pending header maps to key 0.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            // Headers cannot be deleted: Delete always throws the base class's not-supported
            // exception instead of marking the entity delete-pending.
            throw CreateDeleteNotSupportedException();
        }

        public bool Equals(ConstructInfoEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Unsaved headers never match by Id, because the Id must be positive; otherwise the
            // connection must be compatible and the Ids equal.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ConstructInfoEntity);
        }

        public override int GetHashCode()
        {
            // Hashes only the Id, which every pair of Id-equal headers shares, so the hash agrees
            // with Equals.
            return ComputeHashCode(Id);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor) { }

        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            // Puts back the Id captured by GetDataForRollback; the object must be the boxed int
            // that method returned.
            Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            // Replaces the Id with a fresh placeholder drawn the same way as in the constructor.
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues() { }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

    }
}
