namespace DorriVia.Data {
    using Sage;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using DorriVia.Data.EntityValues;
    using DorriVia.Data.Validation;
    using DorriVia.Resources;

    /// <summary>
    /// A formula entity which may be used with property substitution.
    /// </summary>
    [EntityCollectionType(typeof(FormulaEntityCollection))]
    public sealed class FormulaEntity : Entity, IEquatable<FormulaEntity> {
        /// <summary>
        /// The maximum length of a name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const Int32 MaximumNameLength = 70;

        /// <summary>
        /// The maximum length of the formula text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const Int32 MaximumFormulaTextLength = 1470;

        /// <summary>
        /// The maximum length of the name pointers string.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const Int32 MaximumNamePointersLength = 160;

        /// <summary>
        /// The unit of this formula.
        /// </summary>
        private UnitEntity unit;

        /// <summary>
        /// The original values of this entity.
        /// </summary>
        private FormulaValues originalValues;

        /// <summary>
        /// Returns true if the given entity read options indicate that units should be read.
        /// </summary>
        /// <param name="readOptions">The entity read options.</param>
        /// <returns>True if the units will be read</returns>
        internal static Boolean ShouldReadWithUnit(EntityReadOptions readOptions) {
            // Null options mean the unit is not read with the formula. The string must match the
            // Unit property name.
            return readOptions != null
                   && readOptions.ShouldReadWith(typeof(FormulaEntity), typeof(UnitEntity), "Unit");
        }

        /// <summary>
        /// Initializes a new pending instance of this entity.
        /// </summary>
        internal FormulaEntity()
          : this(new FormulaValues(), EntityState.AddPending) {
            // A new formula carries a pseudo id until it is written. HasBeenWritten and Equals
            // accept only ids above zero.
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of this entity with the given name.
        /// </summary>
        /// <param name="name">The name of the formula.</param>
        internal FormulaEntity(String name)
          : this() {
            // This runs after this(), so the name is set through change tracking on an AddPending
            // entity.
            this.Name = name;
        }

        /// <summary>
        /// Initializes an entity from existing values.
        /// </summary>
        /// <param name="values">The values to base this entity on.</param>
        /// <param name="entityState">The entity state of this entity.</param>
        internal FormulaEntity(FormulaValues values, EntityState entityState)
          : base(entityState) {
            // The given values object is kept as is. OriginalValues stays null until it is first
            // needed.
            this.CurrentValues = values;
        }

        /// <summary>
        /// Gets the connection info.
        /// </summary>
        public new StandardDBConnectionInfo ConnectionInfo {
            get {
                return (StandardDBConnectionInfo)base.ConnectionInfo;
            }
            internal set {
                base.ConnectionInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public String Name {
            get {
                return this.CurrentValues.Name;
            }
            internal set {
                // OriginalValues is evaluated as an argument before SetPropertyValue writes the
                // field, so the first edit snapshots the values as they were before that edit.
                this.SetPropertyValue("Name", ref this.CurrentValues.Name, value, this.OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets or sets the formula text.
        /// </summary>
        public String FormulaText {
            get {
                return this.CurrentValues.FormulaText;
            }
            internal set {
                this.SetPropertyValue("FormulaText", ref this.CurrentValues.FormulaText, value, this.OriginalValues.FormulaText);
            }
        }

        /// <summary>
        /// Gets or sets the unit value.
        /// </summary>
        public UnitEntity Unit {
            get {
                // The cached unit passes through CheckEntityDeleted before the pending test, so
                // that test sees the result.
                this.unit = Entity.CheckEntityDeleted(this.unit);
                if (this.IsUnitReadPending) {
                    UnitService service = new UnitService(this.ConnectionInfo);
                    // This goes through the setter rather than the field so that
                    // CurrentValues.UnitName matches the unit that was read.
                    this.Unit = service.ReadUnit(this.CurrentValues.UnitName);
                }
                return this.unit;
            }
            internal set {
                // The unit is held twice: as an object in the field and as its name key in
                // CurrentValues.UnitName. The original name is passed as a delegate, so it is read
                // only when SetPropertyValue calls it.
                this.SetPropertyValue("Unit", ref this.unit, value, ref this.CurrentValues.UnitName, () => this.OriginalValues.UnitName, UnitEntity.GetNameKey(value));
            }
        }

        /// <summary>
        /// True if the unit is read pending and lazy reading is enabled.
        /// </summary>
        public Boolean IsUnitReadPending {
            get {
                // Reading UnitName refreshes the stored name from a loaded unit. An empty name
                // means there is no unit, so nothing is read.
                return !String.IsNullOrEmpty(this.UnitName) && this.unit == null && this.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        public String Note {
            get {
                return this.CurrentValues.Note;
            }
            internal set {
                this.SetPropertyValue("Note", ref this.CurrentValues.Note, value, this.OriginalValues.Note);
            }
        }

        /// <summary>
        /// Gets or sets the name pointers.
        /// </summary>
        internal String NamePointers {
            get {
                return this.CurrentValues.NamePointers;
            }
            set {
                this.SetPropertyValue("NamePointers", ref this.CurrentValues.NamePointers, value, this.OriginalValues.NamePointers);
            }
        }

        /// <summary>
        /// Gets the entity DB types.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes {
            get {
                return EntityDBTypes.StandardDB;
            }
        }

        /// <summary>
        /// Gets the value indicating whether the name of this entity has been modified.
        /// </summary>
        internal Boolean IsNameModified {
            get {
                // Only a Modified entity reports a rename. An AddPending entity returns false even
                // when its name differs.
                return this.EntityStateNoUpdate == EntityState.Modified
                       && this.CurrentValues.Name != this.OriginalValues.Name;
            }
        }

        /// <summary>
        /// Gets or sets the formula text id.
        /// </summary>
        internal Int32 Id {
            get {
                return this.CurrentValues.Id;
            }
            set {
                this.CurrentValues.Id = value;
            }
        }

        /// <summary>
        /// Strongly typed values backing the current modified state of this entity.
        /// </summary>
        internal FormulaValues CurrentValues {
            get;
        }

        /// <summary>
        /// Strongly typed values backing the original state of this entity.
        /// </summary>
        internal FormulaValues OriginalValues {
            get {
                if (this.originalValues == null) {
                    // The first read takes a shallow copy of the current values as the baseline
                    // for change detection.
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }
                return this.originalValues;
            }
            private set {
                this.originalValues = value;
            }
        }

        /// <summary>
        /// Determines whether the current entity values match the original values.
        /// </summary>
        /// <returns>True if the entity has not been modified.</returns>
        internal override Boolean AreCurrentValuesEqualToOriginalValues {
            get {
                // No snapshot has been taken, so no tracked property has recorded a change and the
                // entity counts as unmodified.
                if (this.originalValues == null) {
                    return true;
                }

                // Related entities are serialized first so the comparison sees the unit's current
                // name key rather than an older stored one.
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        /// <summary>
        /// Gets or sets the unit name of this item as set in our backing store values.
        /// </summary>
        internal String UnitName {
            get {
                if (this.unit != null) {
                    // A loaded unit always overrides the stored name, and reading this property
                    // writes its key back into CurrentValues.
                    this.CurrentValues.UnitName = UnitEntity.GetNameKey(this.unit);
                }
                return this.CurrentValues.UnitName;
            }
            set {
                // Null is stored as empty, so a cleared unit leaves IsUnitReadPending false.
                this.CurrentValues.UnitName = value ?? String.Empty;
            }
        }

        /// <summary>
        /// True if this entity has been written to the database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Boolean HasBeenWritten {
            get {
                return this.Id > 0;
            }
        }

        /// <summary>
        /// Not supported for <see cref="FormulaEntity"/> - Calling this method will throw a 
        /// <see cref="NotSupportedException"/>.
        /// </summary>
        /// <exception cref="NotSupportedException">This method always throws an exception - it is not a supported
        /// operation.</exception>
        public override void Delete() {
            // Formulas cannot be deleted through the entity.
            throw Entity.CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Returns true if these are equivalent entities.
        /// </summary>
        /// <param name="other">The other entity.</param>
        /// <returns>True if these entities are the same.</returns>
        public Boolean Equals(FormulaEntity other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Ids must be positive, so two unsaved formulas are equal only when they are the same
            // instance. Compatible connection info is also required, so equal ids from different
            // connections are not equal.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// Returns true if these are equivalent entities.
        /// </summary>
        /// <param name="obj">The other entity.</param>
        /// <returns>True if these indicate the same entity.</returns>
        public override Boolean Equals(Object obj) {
            FormulaEntity other = obj as FormulaEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// Gets the hash code of this item.
        /// </summary>
        /// <returns>The hash code for this entity.</returns>
        public override Int32 GetHashCode() {
            // The hash depends on Id, which Rollback and SetInvalidIdentity reassign. An entity
            // whose Id changes while it sits in a hashed collection will not be found there again.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns a debug string representing this entity.
        /// </summary>
        /// <returns>The string representing this entity.</returns>
        public override String ToString() {
            return "<" + this.GetType().Name + "> Name='" + this.Name + "'";
        }

        /// <summary>
        /// Gets a unique key for the given entity.
        /// </summary>
        /// <param name="entity">The entity to get the key of.</param>
        /// <returns>The unique key of the given entity.</returns>
        internal static String GetKey(FormulaEntity entity) {
            // A deleted or delete-pending formula yields an empty key, the same as null.
            if (entity == null || entity.IsEntityStateDeletedOrDeletePending) {
                return String.Empty;
            }

            return entity.Name;
        }

        /// <summary>
        /// Encodes the given Formula name in the form of F(Formula Name).
        /// </summary>
        /// <param name="formulaName">The name of the formula.</param>
        /// <returns>The encoded formula name.</returns>
        internal static String EncodeFormula(String formulaName) {
            // Null becomes empty. Only trailing whitespace is trimmed, so leading spaces stay part
            // of the name.
            String name = (formulaName ?? String.Empty).TrimEnd();

            // Backslashes must be doubled before ')' is escaped, or the backslash added for ')'
            // would be doubled too. Example: "A\B)" becomes "F(A\\B\))", and "Cost  " becomes
            // "F(Cost)".
            name = StringHelper.Replace(name, @"\", @"\\");
            name = StringHelper.Replace(name, @")", @"\)");

            name = "F(" + name + ")";

            return name;
        }

        /// <summary>
        /// Visits the entities directly related to this entity.
        /// </summary>
        /// <param name="visitor">The visitor to accept.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor) {
            // The field is passed instead of the property so visiting never triggers a lazy read.
            // The callback lets the visitor replace the unit through the setter.
            visitor.VisitEntity(this.unit, e => this.Unit = e);
        }

        /// <summary>
        /// Gets any data relevant to a rollback operation.
        /// </summary>
        /// <returns>The data required to restore back to this point.</returns>
        internal override Object GetDataForRollback() {
            // Only the Id is saved, so Rollback does not restore property values.
            return this.Id;
        }

        /// <summary>
        /// Rolls this object back to the point indicated by the given rollback data.
        /// </summary>
        /// <param name="rollbackData">The rollback data that was returned from a call to the 
        /// <see cref="GetDataForRollback"/> method.</param>
        internal override void Rollback(Object rollbackData) {
            // rollbackData must be the boxed Int32 from GetDataForRollback; any other type throws
            // InvalidCastException.
            this.Id = (Int32)rollbackData;
        }

        /// <summary>
        /// Causes this entity to take on an ID belonging to a non-existent state so that both this entity
        /// and the database are aware of the corruption.
        /// </summary>
        internal override void SetInvalidIdentity() {
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// Serializes any related entities to the CurrentValues.
        /// </summary>
        internal override void SerializeToCurrentValues() {
            // Assigning the loaded unit to itself runs the setter again, which rewrites
            // CurrentValues.UnitName from the unit's present name key.
            Entity.ExecuteIfNotNull(this.unit, () => this.Unit = this.unit);
        }

        /// <summary>
        /// Reads any related entities.
        /// </summary>
        /// <param name="serviceStrategyFactory">An object capable of instantiating <see cref="ServiceStrategy"/> instances.</param>
        /// <param name="visitedEntities">The entities that have already been visited.</param>
        /// <param name="readOptions">The options to use to read this entity.</param>
        /// <param name="readCaches">A dictionary of <see cref="EntityReadCacheSet"/> instances corresponding to their <see cref="ConnectionInfo"/> instances for compiling a set of entities to read.</param>
        /// <param name="readCache">The entity read cache to reference for any entities to read, if any.</param>
        /// <remarks>Pending properties should always check the corresponding read options before reading.</remarks>
        internal override Boolean ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache) {
            // readCache comes from the base call. When the base returns false, nothing more is
            // read.
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache)) {
                return false;
            }

            if (readCache != null) {
                // The unit is read only while it is still pending and the options ask for it. The
                // cache resolves units by name.
                if (this.IsUnitReadPending && FormulaEntity.ShouldReadWithUnit(readOptions)) {
                    this.Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, this.UnitName);
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the original values for this entity to null, so that this entity no longer remembers its original state.
        /// </summary>
        internal override void SetOriginalValuesToNull() {
            // After this, the next read of OriginalValues takes a fresh snapshot, which makes the
            // current values the new baseline.
            this.OriginalValues = null;
        }

        /// <summary>Tries to validate all business rules for this entity.</summary>
        /// <remarks>
        /// The <paramref name="propertyName"/> parameter is provided for cases where all business rules may not need to be validated,
        /// eg a field in a grid cell was modified, but all business rules need not be validated before the change is committed, only
        /// the rules that pertain to the edited field. A <c>null</c> value is a sentinel value indicating that all business rules should be validated.
        /// </remarks>
        /// <param name="propertyName">
        /// The name of the modified property that needs its own set of business rules validated, or <c>null</c> if all business rules should be validated.
        /// </param>
        /// <param name="results">
        /// A collection to store the <see cref="ValidationResult"/> entity instances populated by the call to this method
        /// (this method is additive and will not clear this collection before populating it with results).
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(String propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results) {
            // Name is required and limited to 70 characters. FormulaText may be null or empty but
            // is limited to 1470.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", FormulaEntity.MaximumNameLength, this.Name, results);
            StringValidator.TryValidatePropertyLength(propertyName, "FormulaText", FormulaEntity.MaximumFormulaTextLength, this.FormulaText, results);
        }
    }
}
