/*
 * Tracked entity for a resource that crews are built from, used by both Standard DB and estimate
 * databases. Its values live in a CrewResourceValues object, and a snapshot of the originals is
 * taken lazily on the first property write. IsNameModified compares the current name with that
 * snapshot. Name is the user-facing key and is shaped for storage by FormatName, while Id
 * identifies stored rows. Equality requires a compatible connection and a matching positive Id.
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
    /// A resource that crews are made of.
    /// </summary>
    [EntityCollectionType(typeof(CrewResourceEntityCollection))]
    public sealed class CrewResourceEntity : Entity, IEquatable<CrewResourceEntity>
    {
        private CrewResourceValues originalValues;

        public CrewResourceEntity() : this(new CrewResourceValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal CrewResourceEntity(CrewResourceValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        public string Description
        {
            get { return CurrentValues.Description; }
            set { SetPropertyValue(nameof(Description), ref CurrentValues.Description, value, OriginalValues.Description); }
        }

        public string AlternateName
        {
            get { return CurrentValues.AlternateName; }
            set { SetPropertyValue(nameof(AlternateName), ref CurrentValues.AlternateName, value, OriginalValues.AlternateName); }
        }

        public string Note
        {
            get { return CurrentValues.Note; }
            set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
        }

        public CostCategory Category
        {
            get { return (CostCategory)CurrentValues.Category; }
            // The category is stored as an int and cast back on read; an int with no CostCategory
            // member still casts without error.
            set { SetPropertyValue(nameof(Category), ref CurrentValues.Category, (int)value, OriginalValues.Category); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = CrewResourceValues.MaximumNameLength;

        /// <summary>Formats a resource name the way it is stored.</summary>
        public static string FormatName(string crewResourceName)
        {
            // Delegates to ValueFormatter, passing the stored name length limit and the
            // SkipFirstDecimal mode, so the result matches how names are kept in the database.
            return ValueFormatter.FormatUserTextToDBText(crewResourceName, MaximumNameLength, ValueFormatSkipNonDigitMode.SkipFirstDecimal);
        }

        internal static string GetNameKey(CrewResourceEntity entity)
        {
            // A null, deleted or delete-pending entity gives an empty name key, just as GetKey
            // gives 0.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Name : string.Empty;
        }

        internal bool IsNameModified
        {
            // The && stops early, so OriginalValues is read only in the Modified state. If no
            // snapshot exists yet, that read creates one equal to the current values and the
            // result is false.
            get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name; }
        }

        internal CrewResourceValues CurrentValues { get; private set; }

        internal CrewResourceValues OriginalValues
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
            // Unlike the bid group and construct header entities, this type belongs to both
            // database kinds.
            get { return EntityDBTypes.StandardDBAndEstimate; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        internal static int GetKey(CrewResourceEntity entity)
        {
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            // Deletion is deferred: the entity only becomes delete-pending, after which GetKey
            // gives 0 and GetNameKey gives an empty string.
            SetDeletePending();
        }

        public bool Equals(CrewResourceEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Unsaved resources never match by Id, because the Id must be positive; otherwise the
            // connection must be compatible and the Ids equal.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CrewResourceEntity);
        }

        public override int GetHashCode()
        {
            // Hashes only the Id, which every pair of Id-equal resources shares, so the hash
            // agrees with Equals.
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
            // Replaces the Id with a fresh placeholder drawn the same way as in the public
            // constructor.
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
