/*
 * Holds one address-book trade, keyed by Name, as a change-tracked TradeValues record. Setters
 * pass the old value from OriginalValues, which is copied from the current values the first time
 * it is read. The companies doing the trade are attached only when they were read with it, and
 * VisitRelatedEntities lets a visitor see and replace that attachment. The integer Id gives the
 * key, hash and equality, and it is the only rollback data.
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
    /// A trade of the address book.
    /// </summary>
    [EntityCollectionType(typeof(TradeEntityCollection))]
    public sealed class TradeEntity : Entity, IEquatable<TradeEntity>
    {
        private TradeValues originalValues;

        /// <summary>
        /// A new trade starts AddPending and takes a pseudo id from NextPseudoInt32Id.
        /// </summary>
        public TradeEntity() : this(new TradeValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal TradeEntity(TradeValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        public new AddressBookDBConnectionInfo ConnectionInfo
        {
            get { return (AddressBookDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        private TradeCompaniesEntity tradeCompanies;

        internal static bool ShouldReadWithTradeCompanies(EntityReadOptions readOptions)
        {
            // Returns true only when read options are given and ask for TradeCompanies to be read
            // with this trade; null options give false.
            return readOptions != null && readOptions.ShouldReadWith(typeof(TradeEntity), typeof(TradeCompaniesEntity), nameof(TradeCompanies));
        }

        /// <summary>The companies that do this trade, when they were read with it.</summary>
        internal TradeCompaniesEntity TradeCompanies
        {
            get { return tradeCompanies; }
            // This setter stores the object only; it touches neither the stored values nor the
            // entity state.
            set { tradeCompanies = value; }
        }

        internal bool IsNameModified
        {
            // True only when EntityStateNoUpdate is Modified and the name differs from the
            // snapshot. For example, a Modified trade renamed from "Electrical" to "Electric"
            // gives true, while the same rename on an AddPending trade gives false. If no snapshot
            // existed, reading OriginalValues here takes one, and the names then match.
            get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name; }
        }

        internal TradeValues CurrentValues { get; private set; }

        internal TradeValues OriginalValues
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
                // Without a snapshot nothing has been recorded to compare with, so the trade
                // counts as unchanged.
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
            get { return EntityDBTypes.AddressBook; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Only a positive Id counts as written.
            get { return Id > 0; }
        }

        internal static int GetKey(TradeEntity entity)
        {
            // Null, deleted or delete-pending trades give key 0.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            SetDeletePending();
        }

        public bool Equals(TradeEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Apart from the same object, another trade is equal only when its connection info is
            // compatible and it has the same Id above 0.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TradeEntity);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor receives the current companies entity, which may be null, and a callback
            // that stores its replacement.
            visitor.VisitEntity<TradeCompaniesEntity>(tradeCompanies, e => TradeCompanies = e);
        }

        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            // Only the Id is restored; Name and other values are left as they are.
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
            // then-current values as the new baseline.
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

    }
}
