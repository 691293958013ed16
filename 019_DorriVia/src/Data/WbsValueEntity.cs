using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// A WBS (Work Breakdown Structure) value configuration entity.
    /// </summary>
    [EntityCollectionTypeAttribute(typeof(WbsValueEntityCollection))]
    public sealed class WbsValueEntity : Entity, IEquatable<WbsValueEntity>
    {
        /// <summary>
        /// The maximum length, in characters, of a WBS value description string.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumDescriptionLength = 260;

        /// <summary>
        /// The maximum length, in characters, of a WBS value string.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumValueLength = 50;

        /// <summary>
        /// Null while the value is not attached to a definition. Setting it also resets WbsIndex.
        /// </summary>
        private WbsDefinitionEntity parentEntity;

        private UnitEntity unit;

        /// <summary>
        /// Same lazy scheme as the definition: null means nothing has been set since loading.
        /// </summary>
        private WbsValueValues originalValues;

        #region Read options

        /// <summary>
        /// Decide eager reads during ReadRelatedEntities. Null options request neither.
        /// </summary>
        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(WbsValueEntity),
                typeof(WbsDefinitionEntity), "ParentEntity");
        }

        internal static bool ShouldReadWithUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(WbsValueEntity),
                typeof(UnitEntity), "Unit");
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes an <c>AddPending</c> entity.
        /// </summary>
        public WbsValueEntity() : this(new WbsValueValues(), EntityState.AddPending)
        {
            // A fresh pseudo Id marks the entity as unwritten. The index has already been derived
            // from the new values' Sequence by the CurrentValues setter.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes an <c>AddPending</c> entity with the value, <paramref name="value"/>.
        /// </summary>
        /// <param name="value">The value to associate with this WBS detail entity.</param>
        public WbsValueEntity(string value) : this()
        {
            // Goes through the Value setter, so the 50-character contract applies.
            Value = value;
        }

        /// <summary>
        /// Initialized before any constructor body runs, then replaced from Sequence when
        /// CurrentValues is assigned. It is consulted only while no parent is set.
        /// </summary>
        private int wbsIndex = -1;

        /// <summary>
        /// Initializes an entity in the <paramref name="entityState"/> state with field values from the
        /// given <paramref name="values"/>.
        /// </summary>
        /// <param name="values">The field values with which to initialize this entity.</param>
        /// <param name="entityState">The initial state of this entity.</param>
        internal WbsValueEntity(WbsValueValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion

        #region Application-visible fields

        /// <summary>
        /// Gets the parent entity to which this WBS detail value is attached.
        /// </summary>
        /// <remarks>
        /// This will be <c>null</c> if this WBS value is not attached to a WBS.
        /// </remarks>
        public WbsDefinitionEntity ParentEntity
        {
            get { return parentEntity; }
            internal set
            {
                parentEntity = value;
                // Detaching sets the index to -1. The WbsIndex setter then recomputes Sequence and
                // may mark the entity Modified.
                WbsIndex = parentEntity?.WbsIndex ?? -1;
            }
        }

        /// <summary>The WBS definition the value belongs to (its <see cref="ParentEntity" />).</summary>
        public WbsDefinitionEntity WbsDefinition
        {
            get { return ParentEntity; }
        }

        /// <summary>
        /// Gets the WBS sequence index of the <see cref="ParentEntity" /> for this WBS detail value, or
        /// <c>-1</c> to indicate this WBS value is not attached to a WBS.
        /// </summary>
        public int WbsIndex
        {
            // The parent's index wins. The stored index matters only while detached, for example
            // right after the value was read by sequence.
            get { return ParentEntity?.WbsIndex ?? wbsIndex; }
            internal set
            {
                string originalSequence = CurrentValues.Sequence;
                wbsIndex = value;
                // Sequence is the stored form of the index and is always derived from it by
                // WbsHelper.
                CurrentValues.Sequence = WbsHelper.ComputeSequenceFromIndex(value);
                // Only an Unchanged entity becomes Modified. AddPending and other states stay as
                // they are, and an unchanged sequence never alters the state.
                if (originalSequence != CurrentValues.Sequence &&
                    EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// Gets the WBS value.
        /// </summary>
        public string Value
        {
            get
            {
                return CurrentValues.Value;
            }
            set
            {
                System.Diagnostics.Contracts.Contract.Requires(value == null || (value.Length <= MaximumValueLength));
                SetPropertyValue("Value", ref CurrentValues.Value, value, OriginalValues.Value);
            }
        }

        /// <summary>
        /// Gets the WBS description.
        /// </summary>
        public string Description
        {
            get
            {
                return CurrentValues.Description;
            }
            set
            {
                System.Diagnostics.Contracts.Contract.Requires(value == null || (value.Length <= MaximumDescriptionLength));
                SetPropertyValue("Description", ref CurrentValues.Description, value, OriginalValues.Description);
            }
        }

        /// <summary>
        /// Gets or sets the unit of measure associated with this WBS value.
        /// </summary>
        public UnitEntity Unit
        {
            get
            {
                unit = CheckEntityDeleted(unit);
                if (IsUnitReadPending)
                {
                    UnitService unitService = new UnitService(ConnectionInfo);
                    Unit = unitService.ReadUnit(CurrentValues.UnitName);
                }
                return unit;
            }
            set
            {
                SetPropertyValue(
                    "Unit",
                    ref unit,
                    value,
                    ref CurrentValues.UnitName,
                    () => OriginalValues.UnitName,
                    UnitEntity.GetNameKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Unit"/> entity could be read from the database
        /// on-demand, if accessed.
        /// </summary>
        /// <remarks>
        /// If <c>true</c>, accessing <see cref="Unit"/> will read its value from the database.
        /// </remarks>
        public bool IsUnitReadPending
        {
            get
            {
                return !string.IsNullOrEmpty(UnitName) && unit == null && IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets the note.
        /// </summary>
        public string Note
        {
            get
            {
                return CurrentValues.Note;
            }
            set
            {
                SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note);
            }
        }

        /// <summary>
        /// Returns a formatted version of the specified <paramref name="wbsValue"/> string,
        /// truncated if it exceeds the specified <paramref name="desiredFormattedLength"/>.
        /// </summary>
        /// <param name="wbsValue">A string containing a value that corresponds to a WBS segment.</param>
        /// <param name="desiredFormattedLength">The desired maximum character length of the formatted result.</param>
        /// <returns>The formatted value.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If <paramref name="desiredFormattedLength"/>
        /// is less than 0 or greater than <see cref="MaximumValueLength"/>.</exception>
        public static string FormatValue(string wbsValue, int desiredFormattedLength)
        {
            // The allowed range is 0 to 50 inclusive, so 51 or -1 throws before any formatting.
            if (desiredFormattedLength < 0 || desiredFormattedLength > MaximumValueLength)
            {
                string strangeFormatString = Strings.FormattedWbsValueLengthOutOfRangeExceptionMsg;
                string message = String.Format(CultureInfo.CurrentCulture, strangeFormatString,
                                                0, MaximumValueLength);
                throw new ArgumentOutOfRangeException("desiredFormattedLength",
                                                      desiredFormattedLength,
                                                      message);
            }
            // Non-digit characters are kept while formatting.
            return ValueFormatter.FormatUserTextToDBText(wbsValue, desiredFormattedLength,
                                                         ValueFormatSkipNonDigitMode.DoNotSkipNonDigits);
        }

        #endregion

        #region Entity implementation

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        #endregion

        #region Implementation fields (internal)

        /// <summary>
        /// The current, possibly modified, but unsaved WBS value field values.
        /// </summary>
        internal WbsValueValues CurrentValues
        {
            get { return currentValues; }
            private set
            {
                // Needs a non-null value. The index is recomputed from the stored Sequence so that
                // a value read without its parent still knows its slot.
                wbsIndex = WbsHelper.ComputeIndexFromSequence(value.Sequence);
                currentValues = value;
            }
        }

        /// <summary>
        /// The original WBS value field values.
        /// </summary>
        /// <remarks>
        /// This is only instantiated when is first accessed, or if this entity has been explicitly populated and
        /// called the <see cref="Data.Entity.OnBeforeInsertOrUpdate"/> function to perform final cleanup steps in
        /// preparation for saving this entity.
        /// If it hasn't been set when we attempt to perform a database update operation, the current values are
        /// assumed to be the original values.
        /// This is an optimization that effectively halves the memory footprint of a great many of these entities.
        /// For instance, in a model, the item definition instance fields take up half of the entire amount of memory
        /// used by the entity, with a significant portion of that memory holding identical copies of the original
        /// values and the current values forever.
        /// By instantiating the original values on demand, we no longer have copies of the values unless we modify
        /// these values, in which case, we need to keep them to know what field values need to be modified and
        /// in what row during a database update operation.
        /// </remarks>
        internal WbsValueValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }
                return originalValues;
            }
            private set
            {
                originalValues = value;
            }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    // Originals are only instantiated when OriginalValues was accessed, and OriginalValues are
                    // only accessed by functions such as TrySetPropertyValue if the property is being modified.
                    // If originalValues weren't yet instantiated, then this property can't have changed.
                    return true;
                }

                // Only serialize values if there's a chance they're different.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal bool IsValueModified
        {
            get
            {
                // Only a Modified entity can report a changed Value. Reading OriginalValues
                // creates originals from the current values if none exist, and those then compare
                // equal.
                return EntityStateNoUpdate == EntityState.Modified &&
                       CurrentValues.Value != OriginalValues.Value;
            }
        }

        #endregion

        #region Implementation backing fields and properties

        private WbsValueValues currentValues;

        /// <summary>
        /// Gets or sets the ID of this entity.
        /// </summary>
        internal int Id
        {
            get
            {
                // The entity's Id is held in WbsId.
                return CurrentValues.WbsId;
            }
            set
            {
                CurrentValues.WbsId = value;
            }
        }

        /// <summary>
        /// Gets or sets the unit name associated with this WBS value.
        /// </summary>
        internal string UnitName
        {
            get
            {
                if (unit != null)
                {
                    CurrentValues.UnitName = UnitEntity.GetNameKey(unit);
                }
                return CurrentValues.UnitName;
            }
            set
            {
                // Null is stored as empty, so null and empty names behave alike in
                // IsUnitReadPending.
                CurrentValues.UnitName = value ?? String.Empty;
            }
        }

        #endregion

        #region Child properties and state change handling

        #region Entity implementation (inherited from Entity)

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Only a positive Id counts as a written row.
            get { return Id > 0; }
        }

        public override void Delete()
        {
            // Unlike definitions, values can be deleted; this only marks the entity for deletion.
            SetDeletePending();
        }

        #endregion

        #endregion

        #region Equivalence

        public bool Equals(WbsValueEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Distinct instances are equal only with compatible connections and the same positive
            // Id, so unsaved values never compare equal.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            WbsValueEntity other = obj as WbsValueEntity;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        public override string ToString()
        {
            return String.Concat(
                "<", GetType().Name, "> Value='", Value,
                "', Description='", Description, '\'');
        }

        #endregion

        #region Copying/Nullifying

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            WbsValueEntity copy = CreateDeepCopy<WbsValueEntity>(map);
            // Originals are not copied; the copy makes its own from its current values on first
            // access. CurrentValues must precede SetInvalidIdentity because the Id lives there,
            // and the setter also resets the stored index.
            copy.CurrentValues = CurrentValues.ShallowCopy();
            copy.SetInvalidIdentity();
            // Attaching the copied parent reapplies that parent's index and Sequence.
            copy.ParentEntity = DeepCopy(ParentEntity, map);
            copy.Unit = DeepCopy(Unit, map);
            return copy;
        }

        #endregion

        #region Relating

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Fields are used, not properties, so visiting never triggers a lazy read.
            visitor.VisitEntity(parentEntity, e => { ParentEntity = e; });
            visitor.VisitEntity(unit, e => { Unit = e; });
        }

        #endregion

        #region Rollback functionality support

        internal override object GetDataForRollback()
        {
            // Only the Id is captured; Rollback restores exactly this value.
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            Id = (int) rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        #endregion

        #region Reading

        internal override void SerializeToCurrentValues()
        {
            // Sequence is rewritten from the effective index, so the parent's current index, not a
            // stale stored one, is what gets saved.
            CurrentValues.Sequence = WbsHelper.ComputeSequenceFromIndex(WbsIndex);
            ExecuteIfNotNull(unit, () => { Unit = unit; });
        }

        internal override bool ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities,
            EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }
            // Only the unit is resolved eagerly here, and only through the shared cache by name.
            if (readCache != null && IsUnitReadPending && ShouldReadWithUnit(readOptions))
            {
                Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
            }
            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        #endregion

        #region Validation

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // A detached value has WbsIndex -1 and fails with InvalidEntityNoParent. An index
            // above 39 fails the same way.
            ValueValidator.TryValidatePropertyMustBeTrue(
                propertyName, "ParentEntity",
                WbsIndex >= 0 && WbsIndex <= WbsDefinitionEntity.MaximumWbsIndex,
                () => ValidationStrings.InvalidEntityNoParent,
                results);
            StringValidator.TryValidatePropertyLength(
                propertyName, "Value",
                MaximumValueLength, Value,
                results);
            StringValidator.TryValidatePropertyLength(
                propertyName, "Description",
                MaximumDescriptionLength, Description,
                results);
        }

        #endregion
    }
}
