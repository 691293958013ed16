/*
 * Represents the stored link between one user and the spreadsheet layout that user gets by
 * default, in an estimate database. Its column values live in a CurrentValues record, and the
 * first read of OriginalValues takes a snapshot of them, which
 * AreCurrentValuesEqualToOriginalValues later compares against. The related Layout and User
 * objects are kept in fields beside the record. Assigning either one also writes its key into
 * CurrentValues, and SerializeToCurrentValues refreshes the layout key before values are compared.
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
    /// The spreadsheet layout a user gets by default.
    /// </summary>
    [EntityCollectionType(typeof(DefaultSpreadsheetLayoutEntityCollection))]
    public sealed class DefaultSpreadsheetLayoutEntity : Entity, IEquatable<DefaultSpreadsheetLayoutEntity>
    {
        /// <summary>
        /// Stays null until OriginalValues is first read; AreCurrentValuesEqualToOriginalValues
        /// treats null as no change.
        /// </summary>
        private DefaultSpreadsheetLayoutValues originalValues;

        /// <summary>
        /// A new entity starts as AddPending with a pseudo id rather than one read from the
        /// database.
        /// </summary>
        public DefaultSpreadsheetLayoutEntity() : this(new DefaultSpreadsheetLayoutValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Takes a record already filled in, such as one read from the database, and a state chosen
        /// by the caller; no id is assigned here.
        /// </summary>
        internal DefaultSpreadsheetLayoutEntity(DefaultSpreadsheetLayoutValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        /// <summary>
        /// Casts the base value, so the getter throws InvalidCastException if the base holds any
        /// other connection type.
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        public string UserName
        {
            get { return CurrentValues.UserName; }
            // The OriginalValues argument is evaluated before SetPropertyValue runs, so the first
            // change takes the snapshot before the new name is stored. The User setter writes this
            // same UserName field.
            set { SetPropertyValue(nameof(UserName), ref CurrentValues.UserName, value, OriginalValues.UserName); }
        }

        public string SpreadsheetSequenceDisplayName
        {
            get { return CurrentValues.SpreadsheetSequenceDisplayName; }
            set { SetPropertyValue(nameof(SpreadsheetSequenceDisplayName), ref CurrentValues.SpreadsheetSequenceDisplayName, value, OriginalValues.SpreadsheetSequenceDisplayName); }
        }

        private SpreadsheetLayoutEntity layout;
        private SecurityUserEntity user;

        internal static bool ShouldReadWithLayout(EntityReadOptions readOptions)
        {
            // Null options never ask for the related layout; otherwise the options decide by owner
            // type, related type and property name.
            return readOptions != null && readOptions.ShouldReadWith(typeof(DefaultSpreadsheetLayoutEntity), typeof(SpreadsheetLayoutEntity), nameof(Layout));
        }

        internal static bool ShouldReadWithUser(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(DefaultSpreadsheetLayoutEntity), typeof(SecurityUserEntity), nameof(User));
        }

        /// <summary>The layout the user gets by default; its id is what is stored.</summary>
        internal SpreadsheetLayoutEntity Layout
        {
            get { return layout = CheckEntityDeleted(layout); }
            // The original id is passed as a lambda, so the snapshot is read only if
            // SetPropertyValue asks for it.
            set { SetPropertyValue(nameof(Layout), ref layout, value, ref CurrentValues.SpreadsheetLayoutId, () => OriginalValues.SpreadsheetLayoutId, SpreadsheetLayoutEntity.GetKey(value)); }
        }

        internal int LayoutId
        {
            // A loaded layout wins over the stored id, so its key is read fresh each time rather
            // than the value copied at assignment.
            get { return layout != null ? SpreadsheetLayoutEntity.GetKey(layout) : CurrentValues.SpreadsheetLayoutId; }
        }

        /// <summary>The user the default is for; the user name is what is stored.</summary>
        public SecurityUserEntity User
        {
            get { return user = CheckEntityDeleted(user); }
            set { SetPropertyValue(nameof(User), ref user, value, ref CurrentValues.UserName, () => OriginalValues.UserName, SecurityUserEntity.GetNameKey(value)); }
        }

        internal DefaultSpreadsheetLayoutValues CurrentValues { get; private set; }

        internal DefaultSpreadsheetLayoutValues OriginalValues
        {
            get
            {
                // The copy is made lazily, so the snapshot holds the values as they were at this
                // first read.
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
                // No snapshot was ever taken, so there is nothing for the values to differ from
                // and no serialization is needed.
                if (originalValues == null)
                    return true;
                // Copies the layout key into CurrentValues first, so the comparison sees the key
                // the loaded layout has now.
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
            get { return EntityDBTypes.EstimateDB; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Only a positive Id counts as written; Equals applies the same test.
            get { return Id > 0; }
        }

        internal static int GetKey(DefaultSpreadsheetLayoutEntity entity)
        {
            // Null, deleted and delete-pending entities all give 0; for example a delete-pending
            // entity with Id 7 gives 0, not 7.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            SetDeletePending();
        }

        public bool Equals(DefaultSpreadsheetLayoutEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Two entities without a positive Id are equal only when they are the same object,
            // even if their Ids match.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DefaultSpreadsheetLayoutEntity);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Passes the fields, not the getters, so the visitor gets the stored objects without
            // the deleted check. The callbacks go through the setters, so a replaced entity also
            // updates the stored key.
            visitor.VisitEntity<SpreadsheetLayoutEntity>(layout, e => Layout = e);
            visitor.VisitEntity<SecurityUserEntity>(user, e => User = e);
        }

        internal override object GetDataForRollback()
        {
            // Only the Id is saved, so Rollback restores the identity and no other value.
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
            CurrentValues.SpreadsheetLayoutId = LayoutId;
        }

        internal override void SetOriginalValuesToNull()
        {
            // Dropping the snapshot makes the current values the baseline for the next comparison.
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

    }
}
