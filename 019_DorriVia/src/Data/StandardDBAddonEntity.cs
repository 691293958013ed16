/*
 * Models a StandardDB add-on row as an entity and defines its identity and change detection. Its
 * typed current and original values are stored in the base class. A new instance starts AddPending
 * with fresh values and takes the next pseudo id. A loaded instance takes its values and state
 * from the caller. Change detection compares current values with originals, and equality needs a
 * compatible connection plus the same positive id.
 */
using System;
using System.CodeDom;
using System.Data;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(StandardDBAddonEntityCollection))]
    internal sealed class StandardDBAddonEntity : AddonEntity, IEquatable<StandardDBAddonEntity>
    {
        /// <summary>
        /// For new rows: chains to the values constructor with AddPending state, then overwrites Id
        /// with the next value from Data.Entity.NextPseudoInt32Id.
        /// </summary>
        public StandardDBAddonEntity() : this(new StandardDBAddonValues(), EntityState.AddPending)
        {
            Id = Data.Entity.NextPseudoInt32Id;
        }
        internal StandardDBAddonEntity(StandardDBAddonValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        
        /// <summary>
        /// These new members hide the base ones with StandardDB types, so the casts throw
        /// InvalidCastException if the base holds a value of another type.
        /// </summary>
        public new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }
        internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.StandardDB; } }
        internal new StandardDBAddonValues CurrentValues
        {
            get { return (StandardDBAddonValues)base.CurrentValues; }
            set { base.CurrentValues = value; }
        }
        internal new StandardDBAddonValues OriginalValues
        {
            get { return (StandardDBAddonValues)base.OriginalValues; }
            set { base.OriginalValues = value; }
        }
        

        /// <summary>
        /// No original snapshot counts as unchanged, so this returns true before any serialization
        /// or comparison runs.
        /// </summary>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (this.AreOriginalValuesNull) return true;
                // fully serialize the current values to make sure that anything from UI is serialized to table fields
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        #region IEquatable<StandardDBAddonEntity> Members

        public bool Equals(StandardDBAddonEntity other)
        {
            if (other == null)
                return false;

            if (object.ReferenceEquals(this, other))
                return true;

            // The Id > 0 test means two separate instances that both have Id 0 are never equal,
            // while a.Equals(a) still returns true through the reference check above.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        #endregion

        public override bool Equals(object obj)
        {
            StandardDBAddonEntity other = obj as StandardDBAddonEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// The hash uses only Id, so instances that are equal always hash alike; the connection
        /// check in Equals plays no part in the hash.
        /// </summary>
        public override int GetHashCode() { return this.ComputeHashCode(this.Id); }

        #region Base Class Overrides
        
        /// <summary>
        /// Stores a ShallowCopy of the current values as the new originals, so later change
        /// detection compares against this point.
        /// </summary>
        internal override void CopyCurrentValuesToOriginalValues()
        {
            this.OriginalValues = this.CurrentValues.ShallowCopy();
        }

        #endregion
    }
}
