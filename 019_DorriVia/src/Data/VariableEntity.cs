/*
 * Holds one takeoff variable of a Standard DB as a change-tracked VariableValues record: its name,
 * help text, default, minimum and maximum with their use flags, and a digitizer mode. Its unit and
 * assembly are held as objects but stored by key, the unit by name and the assembly by id.
 * UnitName and AssemblyId prefer the held object's current key. SerializeToCurrentValues writes
 * both keys into the values before AreCurrentValuesEqualToOriginalValues compares them with the
 * snapshot taken on the first read of OriginalValues. The integer Id is used for the key, hash,
 * equality and rollback.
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
    /// A takeoff variable of a Standard DB.
    /// </summary>
    [EntityCollectionType(typeof(VariableEntityCollection))]
    public sealed class VariableEntity : Entity, IEquatable<VariableEntity>
    {
        private VariableValues originalValues;

        /// <summary>
        /// A new variable starts AddPending and takes a pseudo id from NextPseudoInt32Id.
        /// </summary>
        public VariableEntity() : this(new VariableValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal VariableEntity(VariableValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        public new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            // OriginalValues is evaluated as an argument before SetPropertyValue runs, so the
            // first write snapshots the values as they were before the change.
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        public string VariableHelp
        {
            get { return CurrentValues.VariableHelp; }
            set { SetPropertyValue(nameof(VariableHelp), ref CurrentValues.VariableHelp, value, OriginalValues.VariableHelp); }
        }

        public bool UseDefault
        {
            get { return CurrentValues.UseDefault; }
            set { SetPropertyValue(nameof(UseDefault), ref CurrentValues.UseDefault, value, OriginalValues.UseDefault); }
        }

        public double DefaultValue
        {
            get { return CurrentValues.DefaultValue; }
            set { SetPropertyValue(nameof(DefaultValue), ref CurrentValues.DefaultValue, value, OriginalValues.DefaultValue); }
        }

        public bool UseMinimum
        {
            get { return CurrentValues.UseMinimum; }
            set { SetPropertyValue(nameof(UseMinimum), ref CurrentValues.UseMinimum, value, OriginalValues.UseMinimum); }
        }

        public double MinimumValue
        {
            get { return CurrentValues.MinimumValue; }
            set { SetPropertyValue(nameof(MinimumValue), ref CurrentValues.MinimumValue, value, OriginalValues.MinimumValue); }
        }

        public bool UseMaximum
        {
            get { return CurrentValues.UseMaximum; }
            set { SetPropertyValue(nameof(UseMaximum), ref CurrentValues.UseMaximum, value, OriginalValues.UseMaximum); }
        }

        public double MaximumValue
        {
            get { return CurrentValues.MaximumValue; }
            set { SetPropertyValue(nameof(MaximumValue), ref CurrentValues.MaximumValue, value, OriginalValues.MaximumValue); }
        }

        public int DigitizerMode
        {
            get { return CurrentValues.DigitizerMode; }
            set { SetPropertyValue(nameof(DigitizerMode), ref CurrentValues.DigitizerMode, value, OriginalValues.DigitizerMode); }
        }

        /// <summary>A name ending in '?' marks a yes/no variable (as ModelAnswerValidator reads it).</summary>
        public bool IsBoolean
        {
            // For example, "Has openings?" gives true and "Width" gives false; a null name gives
            // false instead of throwing.
            get { return Name != null && Name.EndsWith("?"); }
        }

        private UnitEntity unit;
        private StandardDBAssemblyEntity assembly;

        internal static bool ShouldReadWithUnit(EntityReadOptions readOptions)
        {
            // Returns true only when read options are given and ask for the Unit to be read with
            // this variable; ShouldReadWithAssembly follows the same pattern for Assembly.
            return readOptions != null && readOptions.ShouldReadWith(typeof(VariableEntity), typeof(UnitEntity), nameof(Unit));
        }

        internal static bool ShouldReadWithAssembly(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(VariableEntity), typeof(StandardDBAssemblyEntity), nameof(Assembly));
        }

        internal static string GetNameKey(VariableEntity entity)
        {
            // Null, deleted or delete-pending variables give an empty string instead of their
            // name.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Name : string.Empty;
        }

        /// <summary>The unit of the variable; its name is what is stored.</summary>
        public UnitEntity Unit
        {
            // Each read passes the held unit through CheckEntityDeleted and keeps whatever that
            // returns in the field.
            get { return unit = CheckEntityDeleted(unit); }
            // Sets the unit object and its stored name together, taking the name from
            // UnitEntity.GetNameKey of the new unit. The original name is passed as a lambda, so
            // OriginalValues is read only if SetPropertyValue calls it.
            set { SetPropertyValue(nameof(Unit), ref unit, value, ref CurrentValues.UnitName, () => OriginalValues.UnitName, UnitEntity.GetNameKey(value)); }
        }

        internal string UnitName
        {
            // A held unit takes precedence over the stored name, so renaming that unit changes the
            // result. For example, a held unit renamed from "ft" to "LF" makes this return "LF",
            // while the values still say "ft" until they are serialized.
            get { return unit != null ? UnitEntity.GetNameKey(unit) : CurrentValues.UnitName; }
        }

        /// <summary>The assembly the variable belongs to; its id is what is stored.</summary>
        public StandardDBAssemblyEntity Assembly
        {
            get { return assembly = CheckEntityDeleted(assembly); }
            // Follows the same pattern as Unit: the assembly object and its stored id are set
            // together, with the id taken from AssemblyEntity.GetKey.
            set { SetPropertyValue(nameof(Assembly), ref assembly, value, ref CurrentValues.AssemblyId, () => OriginalValues.AssemblyId, AssemblyEntity.GetKey(value)); }
        }

        internal int AssemblyId
        {
            // While an assembly object is held, its current key is returned, so an id stored by
            // the setter below is seen only when no assembly object is held.
            get { return assembly != null ? AssemblyEntity.GetKey(assembly) : CurrentValues.AssemblyId; }
            set { SetPropertyValue(nameof(AssemblyId), ref CurrentValues.AssemblyId, value, OriginalValues.AssemblyId); }
        }

        internal VariableValues CurrentValues { get; private set; }

        internal VariableValues OriginalValues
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
                // Without a snapshot nothing is recorded to compare, so the variable counts as
                // unchanged.
                if (originalValues == null)
                    return true;
                // The held unit's name and the assembly's key are copied into the values first, so
                // a changed key on either shows up as a difference.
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
            // Only a positive Id counts as written.
            get { return Id > 0; }
        }

        internal static int GetKey(VariableEntity entity)
        {
            // Null, deleted or delete-pending variables give id 0.
            return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
        }

        public override void Delete()
        {
            SetDeletePending();
        }

        public bool Equals(VariableEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Apart from the same object, another variable is equal only when its connection info
            // is compatible and it has the same Id above 0.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VariableEntity);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor can replace each related entity through its public setter, so the stored
            // unit name and assembly id follow the replacement.
            visitor.VisitEntity<UnitEntity>(unit, e => Unit = e);
            visitor.VisitEntity<StandardDBAssemblyEntity>(assembly, e => Assembly = e);
        }

        internal override object GetDataForRollback()
        {
            // Only the Id is saved; Rollback restores it and leaves the property values and
            // related entities as they are.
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
            // UnitName and AssemblyId already prefer the held objects, so these lines only copy
            // those keys into the stored values.
            CurrentValues.UnitName = UnitName;
            CurrentValues.AssemblyId = AssemblyId;
        }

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
