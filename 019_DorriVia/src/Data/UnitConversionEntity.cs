/*
 * Holds one conversion between a native and an alternate unit name, with its factor, as a
 * change-tracked UnitConversionValues record tied to a parent unit conversion system. The parent
 * is kept both as an object and as an id stored in the values. ParentId re-reads the id from the
 * held parent on every read, and SerializeToCurrentValues writes it back before
 * AreCurrentValuesEqualToOriginalValues compares it with the snapshot. That snapshot is taken on
 * the first read of OriginalValues. Switching to a parent with a different key moves an Unchanged
 * conversion to Modified.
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
    /// A conversion between a native and an alternate unit.
    /// </summary>
    [EntityCollectionType(typeof(UnitConversionEntityCollection))]
    public sealed class UnitConversionEntity : Entity, IEquatable<UnitConversionEntity>
    {
        private UnitConversionValues originalValues;

        /// <summary>
        /// A new conversion starts AddPending and takes a pseudo id from NextPseudoInt32Id.
        /// </summary>
        public UnitConversionEntity() : this(new UnitConversionValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal UnitConversionEntity(UnitConversionValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        public string NativeUnitName
        {
            get { return CurrentValues.NativeUnitName; }
            set { SetPropertyValue(nameof(NativeUnitName), ref CurrentValues.NativeUnitName, value, OriginalValues.NativeUnitName); }
        }

        public string AlternateUnitName
        {
            get { return CurrentValues.AlternateUnitName; }
            set { SetPropertyValue(nameof(AlternateUnitName), ref CurrentValues.AlternateUnitName, value, OriginalValues.AlternateUnitName); }
        }

        public double ConversionFactor
        {
            get { return CurrentValues.ConversionFactor; }
            // The old value is read from OriginalValues before SetPropertyValue runs, so the first
            // write snapshots the values as they were.
            set { SetPropertyValue(nameof(ConversionFactor), ref CurrentValues.ConversionFactor, value, OriginalValues.ConversionFactor); }
        }

        private UnitConversionSystemEntity parentEntity;

        /// <summary>The unit conversion system the conversion belongs to.</summary>
        internal UnitConversionSystemEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                // The old id is read through ParentId, so it reflects the old parent's current key
                // and not only the stored one.
                int oldParentId = ParentId;
                parentEntity = value;
                // A null, deleted or delete-pending parent gives id 0 through GetKey.
                ParentId = UnitConversionSystemEntity.GetKey(value);
                // Only a change of key marks the entity Modified, and only when it was Unchanged.
                // For example, on an Unchanged conversion, replacing a parent with key 5 by one
                // with key 7 gives Modified. A different parent object that also has key 5, or an
                // AddPending conversion, keeps its state.
                if (ParentId != oldParentId && EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }

        internal int ParentId
        {
            get
            {
                // While a parent is held, its current key overwrites the stored id on every read.
                // So a parent whose Id changes later, or that gets deleted and yields key 0, is
                // followed.
                if (parentEntity != null)
                {
                    CurrentValues.UnitConversionSystemId = UnitConversionSystemEntity.GetKey(parentEntity);
                }
                return CurrentValues.UnitConversionSystemId;
            }
            // An id set here is overwritten on the next read whenever a parent object is held.
            set { CurrentValues.UnitConversionSystemId = value; }
        }

        internal UnitConversionValues CurrentValues { get; private set; }

        internal UnitConversionValues OriginalValues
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
                // Without a snapshot there is nothing recorded to compare, so the conversion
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
            get { return EntityDBTypes.EstimateDB; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        internal static int GetKey(UnitConversionEntity entity)
        {
            // Null, deleted or delete-pending conversions give key 0.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            SetDeletePending();
        }

        public bool Equals(UnitConversionEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Apart from the same object, another conversion is equal only when its connection
            // info is compatible and it has the same Id above 0.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UnitConversionEntity);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor may replace the parent through ParentEntity, which also updates ParentId
            // and may mark the entity Modified.
            visitor.VisitEntity<UnitConversionSystemEntity>(parentEntity, e => ParentEntity = e);
        }

        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            // Only the Id is restored; the parent and the conversion values stay as they are.
            Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // Brings the stored system id up to date with the held parent before the values are
            // compared.
            CurrentValues.UnitConversionSystemId = ParentId;
        }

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
