using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// A WBS (Work Breakdown Structure) configuration entity.
    /// </summary>
    [EntityCollectionTypeAttribute(typeof(WbsDefinitionEntityCollection))]
    public sealed class WbsDefinitionEntity : Entity, IEquatable<WbsDefinitionEntity>
    {
        /// <summary>
        /// The maximum length, in characters, of a WBS Description.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumDescriptionLength = 20;

        /// <summary>
        /// The minimum length, in characters, of a formatted WBS value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MinimumFormattedWbsValueLength = 0;

        /// <summary>
        /// The maximum length, in characters, of a formatted WBS value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumFormattedWbsValueLength = 50;

        /// <summary>
        /// The default value that will be used to initialize <see cref="WbsDefinitionEntity.FormattedWbsValueLength"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int DefaultMaximumFormattedWbsValueLength = 20;

        /// <summary>
        /// The minimum valid WBS index.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MinimumWbsIndex = 0;

        /// <summary>
        /// The maximum valid WBS index.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumWbsIndex = 39;

        /// <summary>
        /// Lazily read or created collection of this definition's values. Once assigned, its
        /// ParentEntity is this definition. It stays null until it is read, assigned or created by
        /// EnsureValuesExist.
        /// </summary>
        private WbsValueEntityCollection values;

        /// <summary>
        /// The linked unit entity. Its name key is mirrored into CurrentValues.UnitName, which is
        /// the stored form.
        /// </summary>
        private UnitEntity unit;

        /// <summary>
        /// Null until OriginalValues is first read. A null here means no property has been set
        /// since loading, so the current values count as the original ones.
        /// </summary>
        private WbsDefinitionValues originalValues;

        #region Read options

        /// <summary>
        /// Decides whether the Unit of a definition is fetched eagerly in ReadRelatedEntities. Null
        /// options never request it.
        /// </summary>
        internal static bool ShouldReadWithUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(WbsDefinitionEntity),
                typeof(UnitEntity), "Unit");
        }

        /// <summary>
        /// Same as ShouldReadWithUnit, but for the Values collection.
        /// </summary>
        internal static bool ShouldReadWithValues(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(WbsDefinitionEntity),
                                                                     typeof(WbsValueEntityCollection), "Values");
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes an <c>AddPending</c> WBS definition entity.
        /// </summary>
        internal WbsDefinitionEntity() : this(new WbsDefinitionValues(), EntityState.AddPending)
        {
            // A fresh pseudo Id marks the entity as unwritten, so Equals falls back to reference
            // identity for it.
            Id = NextPseudoInt32Id;
            // -1 means no slot has been assigned yet. IsValuesReadPending stays false while the
            // index is negative, so no values are read for an unplaced definition.
            WbsIndex = -1;
            // New definitions start at 20 characters, not at the allowed maximum of 50.
            FormattedWbsValueLength = DefaultMaximumFormattedWbsValueLength;
        }

        /// <summary>
        /// Initializes an <c>AddPending</c> WBS definition entity for the 0-based sequence index (0 to 39).
        /// </summary>
        /// <param name="wbsIndex">The 0-based sequence index of this entity.</param>
        internal WbsDefinitionEntity(int wbsIndex) : this()
        {
            WbsIndex = wbsIndex;
        }

        /// <summary>
        /// Initializes a <paramref name="entityState"/> WBS definition entity with field values from the given <paramref name="values"/>.
        /// </summary>
        /// <param name="values">The field values with which to initialize this entity.</param>
        /// <param name="entityState">The initial state of this entity.</param>
        internal WbsDefinitionEntity(WbsDefinitionValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion

        /// <summary>
        /// Builds a new collection on every get: 40 unsaved Detail definitions with indices 0 to
        /// 39, each with its own pseudo Id.
        /// </summary>
        public static WbsDefinitionEntityCollection DefaultEntities
        {
            get
            {
                WbsDefinitionEntityCollection entities = new WbsDefinitionEntityCollection();
                for (int index = 0; index <= MaximumWbsIndex; ++index)
                {
                    WbsDefinitionEntity entity = new WbsDefinitionEntity(index);
                    entity.WbsType = WbsType.Detail;
                    entities.Add(entity);
                }
                return entities;
            }
        }

        #region Application-visible fields

        /// <summary>
        /// True once the definition has been written; its WBS index is then its key and fixed.
        /// </summary>
        private bool IsValidPropertyState => HasBeenWritten;

        private static bool IsValidWbsType(WbsType wbsType) => Enum.IsDefined(typeof(WbsType), wbsType);

        /// <summary>
        /// Gets the 0-based sequence index of this WBS definition in the database.
        /// </summary>
        /// <remarks>
        /// This value is read-only once an instance of this entity has been inserted into the database.
        /// </remarks>
        [Key]
        public int WbsIndex
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(
                    0 <= System.Diagnostics.Contracts.Contract.Result<int>() && System.Diagnostics.Contracts.Contract.Result<int>() <= MaximumWbsIndex);
                return CurrentValues.WbsIndex;
            }
            set
            {
                System.Diagnostics.Contracts.Contract.Requires(0 <= value && value <= MaximumWbsIndex);
                // Once IsValidPropertyState holds, the index may only be set to the value it
                // already has in both current and original values, so the key cannot move.
                System.Diagnostics.Contracts.Contract.Requires(!IsValidPropertyState || CurrentValues.WbsIndex == value);
                System.Diagnostics.Contracts.Contract.Requires(!IsValidPropertyState || OriginalValues.WbsIndex == value);
                SetPropertyValue("WbsIndex", ref CurrentValues.WbsIndex, value, OriginalValues.WbsIndex);
            }
        }

        /// <summary>
        /// The description of this WBS definition.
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
        /// The maximum WBS value length, which may range from 0 to 50.
        /// </summary>
        public int FormattedWbsValueLength
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(
                    MinimumFormattedWbsValueLength <= System.Diagnostics.Contracts.Contract.Result<int>() && System.Diagnostics.Contracts.Contract.Result<int>() <= MaximumFormattedWbsValueLength);
                return CurrentValues.Size;
            }
            set
            {
                System.Diagnostics.Contracts.Contract.Requires(MinimumFormattedWbsValueLength <= value && value <= MaximumFormattedWbsValueLength);
                SetPropertyValue("FormattedWbsValueLength", ref CurrentValues.Size, value, OriginalValues.Size);
            }
        }

        /// <summary>
        /// Gets the application WBS type for this WBS definition.
        /// </summary>
        public WbsType WbsType
        {
            get
            {
                return ConvertWbsType(CurrentValues.WbsType);
            }
            set
            {
                System.Diagnostics.Contracts.Contract.Requires(IsValidWbsType(value));
                // The stored form is a one-character code. If the requested type equals the
                // original type, the original code is written back, so a stored code that converts
                // to the same WbsType stays untouched. Otherwise the canonical code is stored,
                // e.g. Takeoff becomes "T".
                WbsType originalWbsType = ConvertWbsType(OriginalValues.WbsType);
                string originalKey = value == originalWbsType
                                         ? OriginalValues.WbsType
                                         : ConvertWbsType(value);
                SetPropertyValue("WbsType", ref CurrentValues.WbsType, originalKey, OriginalValues.WbsType);
            }
        }

        /// <summary>
        /// Gets or sets the unit of measure associated with this WBS definition.
        /// </summary>
        public UnitEntity Unit
        {
            get
            {
                // The reference is replaced by the CheckEntityDeleted result before the
                // pending-read test, so that test sees the checked value.
                unit = CheckEntityDeleted(unit);
                if (IsUnitReadPending)
                {
                    // Lazy read by name. Assigning through the setter rather than the field keeps
                    // UnitName and change tracking in step.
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
        /// Gets a value indicating whether the <see cref="Unit"/> entity could be read from the database on-demand, if accessed.
        /// </summary>
        /// <remarks>
        /// If <c>true</c>, accessing <see cref="Unit"/> will read its value from the database.
        /// </remarks>
        public bool IsUnitReadPending
        {
            get
            {
                // Uses UnitName, not CurrentValues.UnitName, so a linked unit's name is refreshed
                // first. An empty name never triggers a read.
                return !string.IsNullOrEmpty(UnitName) && unit == null && IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets the collection of WBS value entities associated with this WBS definition.
        /// </summary>
        public WbsValueEntityCollection Values
        {
            get
            {
                if (IsValuesReadPending)
                {
                    // A fresh read cache plus a service strategy factory that is disposed as soon
                    // as the values have been read.
                    EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadValues(serviceStrategyFactory, readCache);
                    }
                }
                // Values never returns null. If no read happened, or lazy reading is off, an empty
                // collection owned by this definition is created.
                EnsureValuesExist();
                return values;
            }
            internal set
            {
                // Null may be assigned; the next get then reads or creates the collection again.
                values = value;
                if (values != null)
                {
                    values.ParentEntity = this;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Values"/> could be read from the database on-demand, if accessed.
        /// </summary>
        /// <remarks>
        /// If <c>true</c>, accessing <see cref="Values"/> will read its value from the database.
        /// </remarks>
        public bool IsValuesReadPending
        {
            get
            {
                // The read is keyed by WbsIndex, so a definition without a slot (negative index)
                // never reads.
                return WbsIndex >= 0 && values == null && IsLazyReadingEnabled;
            }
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
        /// The current, maybe modified but unsaved, WBS definition field values.
        /// </summary>
        internal WbsDefinitionValues CurrentValues { get; private set; }

        /// <summary>
        /// The original WBS definition field values.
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
        internal WbsDefinitionValues OriginalValues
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

        #endregion

        #region Implementation backing fields and properties

        /// <summary>
        /// Gets or sets the ID of this entity.
        /// </summary>
        internal int Id
        {
            get
            {
                return CurrentValues.Id;
            }
            set
            {
                CurrentValues.Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the unit name associated with this WBS definition.
        /// </summary>
        internal string UnitName
        {
            get
            {
                if (unit != null)
                {
                    // The key is re-derived from the linked unit so that the unit's current name
                    // is what gets stored and compared.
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
            // The 40 definition slots are fixed, so deleting a definition always throws.
            throw CreateDeleteNotSupportedException();
        }

        #endregion

        #endregion

        #region Translation

        internal static string GetDisplayName(int index)
        {
            System.Diagnostics.Contracts.Contract.Requires(0 <= index && index <= MaximumWbsIndex);
            System.Diagnostics.Contracts.Contract.Ensures(!String.IsNullOrWhiteSpace(System.Diagnostics.Contracts.Contract.Result<string>()));
            // Display names are 1-based: index 0 gives "WBS 1", index 39 gives "WBS 40".
            return String.Concat("WBS ", (index + 1).ToString(CultureInfo.InvariantCulture));
        }

        internal static string GetQuotedColumnName(int index)
        {
            // 1-based and padded to two digits: index 0 gives "[Wbs01]", index 39 gives "[Wbs40]".
            // The index is not range-checked here.
            return String.Format(CultureInfo.InvariantCulture, "[Wbs{0:D2}]", index + 1);
        }

        internal static string ConvertWbsType(WbsType value)
        {
            switch (value)
            {
            case WbsType.Detail:  return "D";
            case WbsType.Item:    return "I";
            case WbsType.Takeoff: return "T";
            // Undefined and any other value map to a single space, which the reverse conversion
            // reads back as Undefined.
            default:              return " ";
            }
        }

        #endregion

        #region Equivalence

        public bool Equals(WbsDefinitionEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Two distinct instances are equal only when their connections are compatible and they
            // share the same positive Id. Two unsaved definitions are therefore never equal unless
            // they are the same instance.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        public override bool Equals(object obj)
        {
            WbsDefinitionEntity other = obj as WbsDefinitionEntity;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        public override string ToString()
        {
            return String.Concat(
                "<", GetType().Name, "> WbsIndex=", WbsIndex.ToString(CultureInfo.CurrentCulture),
                ", Description='", Description, '\'');
        }

        #endregion

        #region Copying/Nullifying

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            WbsDefinitionEntity copy = CreateDeepCopy<WbsDefinitionEntity>(map);
            // CurrentValues must be copied before SetInvalidIdentity, because the Id lives in
            // CurrentValues and the copy would otherwise overwrite the new one.
            copy.CurrentValues = CurrentValues.ShallowCopy();
            // Reading OriginalValues here creates the source's originals if they did not exist
            // yet.
            copy.OriginalValues = OriginalValues.ShallowCopy();
            // The copy gets a new pseudo Id, so it is treated as a new row and is not equal to the
            // source.
            copy.SetInvalidIdentity();
            // The Values getter on the source may trigger a lazy read. The internal setter makes
            // the copy the parent of the copied collection.
            copy.Values = Values.DeepCopy(map);
            copy.Unit = DeepCopy(Unit, map);
            return copy;
        }

        #endregion

        #region Relating

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Fields are used, not properties, so visiting never triggers a lazy read.
            visitor.VisitEntities(values);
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
            // Re-assigning the linked unit refreshes CurrentValues.UnitName before values are
            // compared or saved.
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
            // Kept so that both the collection held before this call and any collection read below
            // are handed to the helper.
            WbsValueEntityCollection valuesBeforeReadingLazyRelatedEntities = values;
            // Without a read cache nothing is read eagerly here; lazy reads on access remain
            // possible later.
            if (readCache != null)
            {
                if (IsUnitReadPending && ShouldReadWithUnit(readOptions))
                {
                    // Eager reads resolve the unit through the shared cache by name instead of
                    // creating a UnitService per entity.
                    Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
                }
                if (IsValuesReadPending && ShouldReadWithValues(readOptions))
                {
                    ReadValues(serviceStrategyFactory, readCache);
                }
            }
            ReadRelatedEntities(serviceStrategyFactory, visitedEntities,
                valuesBeforeReadingLazyRelatedEntities, values, readCaches);
            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);
            if (EntityStateNoUpdate == EntityState.AddPending)
            {
                // A new definition is saved with an empty Values collection rather than null.
                EnsureValuesExist();
            }
        }

        #endregion

        /// <summary>
        /// Called when the <see cref="Data.Entity.EntityState"/> property of this entity changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnEntityStateChanged()
        {
            base.OnEntityStateChanged();
            // Applies this definition's state change to its values collection, if one is loaded.
            this.SetDeletedAndClearIfNeeded(values);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // These checks repeat the contract bounds, so out-of-range values also show up as
            // validation results.
            ValueValidator.TryValidatePropertyInRange(propertyName, "WbsIndex",
                                                      MinimumWbsIndex, MaximumWbsIndex, WbsIndex,
                                                      results);
            StringValidator.TryValidatePropertyLength(propertyName, "Description",
                                                      MaximumDescriptionLength, Description,
                                                      results);
            ValueValidator.TryValidatePropertyInRange(propertyName, "FormattedWbsValueLength",
                                                      MinimumFormattedWbsValueLength, MaximumFormattedWbsValueLength,
                                                      FormattedWbsValueLength,
                                                      results);
        }

        #region Conversion and file loading support (internal)

        /// <summary>
        /// Inverse of the public conversion. Any unknown code, including " ", gives Undefined.
        /// </summary>
        private static WbsType ConvertWbsType(string value)
        {
            switch (value)
            {
            case "D":   return WbsType.Detail;
            case "I":   return WbsType.Item;
            case "T":   return WbsType.Takeoff;
            default:    return WbsType.Undefined;
            }
        }

        #endregion

        #region Implementation helper methods (private)

        private void ReadValues(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            System.Diagnostics.Contracts.Contract.Requires(serviceStrategyFactory != null);
            System.Diagnostics.Contracts.Contract.Requires(readCache != null);
            IWbsServiceStrategy strategy = serviceStrategyFactory.CreateWbsServiceStrategy(ConnectionInfo, ReadOptions, readCache);
            // Goes through the Values setter, so this definition becomes the parent of the newly
            // read collection.
            Values = strategy.ReadWbsValues(WbsIndex);
        }

        private void EnsureValuesExist()
        {
            if (values == null)
            {
                // The collection is always owned by this definition: ParentEntity is set in the
                // initializer and again by the setter.
                Values = new WbsValueEntityCollection { ParentEntity = this };
            }
        }

        #endregion
    }
}
