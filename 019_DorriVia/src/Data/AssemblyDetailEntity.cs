/*
 * Represents one line of an assembly as tracked state over an AssemblyDetailValues record. Simple
 * properties write through SetPropertyValue, comparing against a shallow snapshot of the values
 * that is taken on first use. Related entities (parent assembly, phase, select-at-takeoff unit,
 * item) are held as references beside their key fields. Each is read lazily through a service when
 * lazy reading is on, or in bulk through ReadRelatedEntities with shared caches. Key getters and
 * SerializeToCurrentValues copy keys from the loaded references back into CurrentValues, so the
 * values stay in step before they are compared or written. Equality and hashing go by Id.
 */
namespace DorriVia.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics;
    using System.Globalization;
    using DorriVia.Data.EntityValues;
    using DorriVia.Data.Validation;

    /// <summary>
    /// Class that represents a single line, in an assembly.
    /// </summary>
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public abstract class AssemblyDetailEntity : Entity, IEquatable<AssemblyDetailEntity>
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumCalculationLength = 200;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumSelectAtTakeoffDescriptionInternalLength = 260;

        /// <summary>
        /// Cached related entities. Their keys live separately in CurrentValues, and the key
        /// getters refresh those keys from these fields whenever a reference is loaded.
        /// </summary>
        private UnitEntity selectAtTakeoffUnit;
        private PhaseEntity phase;
        private ItemEntity itemEntity;
        private AssemblyEntity parentEntity;
        /// <summary>
        /// Becomes true after any read or set of the item, even one that yields null.
        /// IsItemEntityReadPendingInternal then stops reporting a pending read, so a missing item
        /// is not fetched again on every access.
        /// </summary>
        private bool attemptedReadItemEntity;

        /// <summary>
        /// Stays null until OriginalValues is first read, which snapshots CurrentValues. While it
        /// is null, AreCurrentValuesEqualToOriginalValues reports no change.
        /// </summary>
        private AssemblyDetailValues originalValues;

        /// <summary>
        /// Each subclass returns its own DetailKind constant. Name uses it to pick which stored
        /// field names the line.
        /// </summary>
        internal abstract int Kind { get; }

        internal AssemblyDetailEntity()
            : this(new AssemblyDetailValues(), EntityState.AddPending)
        {
            // A new line gets a pseudo Id from Entity.NextPseudoInt32Id. HasBeenWritten and Equals
            // treat only an Id above zero as a stored identity.
            this.Id = Entity.NextPseudoInt32Id;
        }

        internal AssemblyDetailEntity(AssemblyDetailValues values, EntityState entityState)
            : base(entityState)
        {
            // CurrentValues has only a getter, so this is the only place the values record is
            // attached.
            this.CurrentValues = values;
        }

        public AssemblyEntity ParentEntity
        {
            get
            {
                return this.parentEntity;
            }

            internal set
            {
                // The old key is read before the overwrite. Note that the ParentId getter itself
                // refreshes AssemblyId from the previous parent reference.
                int oldParentId = this.ParentId;
                this.ParentId = AssemblyEntity.GetKey(value);
                // Keys are compared, not references. Swapping in another instance with the same
                // key (e.g. 5 to 5) leaves the state alone, while 5 to 7 counts as a change.
                bool parentIdChanged = AssemblyEntity.GetKey(value) != oldParentId;

                this.parentEntity = value;

                // Item propagation applies only to estimate assemblies. Any other parent,
                // including null, returns here after the same Modified check as at the end.
                EstimateAssemblyEntity estimateAssemblyEntity = value as EstimateAssemblyEntity;
                if (estimateAssemblyEntity == null)
                {
                    // Only an Unchanged line is promoted to Modified. A line in any other state,
                    // such as AddPending, keeps that state.
                    if (parentIdChanged && (this.EntityStateNoUpdate == EntityState.Unchanged))
                    {
                        this.EntityState = EntityState.Modified;
                    }

                    return;
                }

                // An item line passes the new assembly to its single estimate item. It reads the
                // field directly, so no lazy read starts here.
                if (this is EstimateAssemblyItemDetailEntity)
                {
                    EstimateItemEntity estimateItemEntity = this.itemEntity as EstimateItemEntity;
                    if (estimateItemEntity != null)
                    {
                        estimateItemEntity.Assembly = estimateAssemblyEntity;
                    }
                }

                var items = null as EstimateItemEntityCollection;
                var tableDetail = this as EstimateAssemblyItemTableDetailEntity;
                // Items is taken only when no read is pending, so setting the parent never starts
                // a database read of the child items.
                if (tableDetail != null && !tableDetail.IsItemsReadPending)
                {
                    items = tableDetail.Items;
                }

                if (items == null)
                {
                    // A select-at-takeoff line is checked only when the table-line check produced
                    // no items.
                    var selectAtThrenlaVioDetail = this as EstimateAssemblySelectAtTakeoffDetailEntity;
                    if (selectAtThrenlaVioDetail != null && !selectAtThrenlaVioDetail.IsItemsReadPending)
                    {
                        items = selectAtThrenlaVioDetail.Items;
                    }
                }

                if (items != null)
                {
                    // Every already-loaded child item is pointed at the new estimate assembly.
                    foreach (EstimateItemEntity item in items)
                    {
                        item.Assembly = estimateAssemblyEntity;
                    }
                }

                if (parentIdChanged && (this.EntityStateNoUpdate == EntityState.Unchanged))
                {
                    this.EntityState = EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// The name the line goes by: its item table name, its select-at-takeoff description, or
        /// else its item code.
        /// </summary>
        public string Name
        {
            get
            {
                // For example, Kind 1 (AssemblyItemTableDetailEntity.DetailKind) returns
                // ItemTableNameInternal. Kinds matching neither constant fall back to the item
                // code, whose getter may refresh it from the loaded item.
                return this.Kind == AssemblyItemTableDetailEntity.DetailKind ? this.ItemTableNameInternal
                    : this.Kind == AssemblySelectAtTakeoffDetailEntity.DetailKind ? this.SelectAtTakeoffDescriptionInternal
                    : this.ItemCodeInternal;
            }
        }

        public int Ordinal
        {
            get
            {
                return this.CurrentValues.Ordinality;
            }

            internal set
            {
                // Arguments are evaluated left to right, so reading OriginalValues here takes the
                // snapshot on first use, before SetPropertyValue changes the current field. The
                // snapshot therefore holds the value from before the first edit.
                this.SetPropertyValue(nameof(this.Ordinal), ref this.CurrentValues.Ordinality, value, this.OriginalValues.Ordinality);
            }
        }

        public double Factor
        {
            get
            {
                return this.CurrentValues.Factor;
            }

            internal set
            {
                this.SetPropertyValue(nameof(this.Factor), ref this.CurrentValues.Factor, value, this.OriginalValues.Factor);
            }
        }

        public AssemblyDetailCalculationCode CalculationCode
        {
            get
            {
                // The code is stored as an int in the values record and cast to the enum on every
                // read, and back to int in the setter.
                return (AssemblyDetailCalculationCode)this.CurrentValues.CalculationCode;
            }

            internal set
            {
                this.SetPropertyValue(nameof(this.CalculationCode), ref this.CurrentValues.CalculationCode, (int)value, this.OriginalValues.CalculationCode);
            }
        }

        public string FormulaName
        {
            get
            {
                return this.CurrentValues.Formula;
            }

            // Note: Since readers from the various read strategies might want to know
            // the data about the assembly detail, Formula is populated even if CalculationCode
            // is not UseSelectedFormula. This is an exception to the general rule that
            // data and properties should be relevant based on the CalculationCode.
            internal set
            {
                this.SetPropertyValue(nameof(this.FormulaName), ref this.CurrentValues.Formula, value, this.OriginalValues.Formula);
            }
        }

        internal virtual string ItemTableNameInternal
        {
            get
            {
                return this.CurrentValues.ItemTableName;
            }

            set
            {
                this.SetPropertyValue("ItemTableName", ref this.CurrentValues.ItemTableName, value, this.OriginalValues.ItemTableName);
            }
        }

        internal string ItemCodeInternal
        {
            get
            {
                // On Standard DB lines with a loaded item, this getter writes the item's code into
                // CurrentValues. A deleted or delete-pending item yields an empty code, so reading
                // the property can change the stored values.
                if (this.IsStandardDB && (this.itemEntity != null))
                {
                    this.CurrentValues.ItemCode = this.itemEntity.IsEntityStateDeletedOrDeletePending ? string.Empty : this.itemEntity.ItemCode;
                }

                return this.CurrentValues.ItemCode;
            }

            set
            {
                // Codes are normalized with ItemEntity.FormatItemCode before storing, so the
                // comparison with the original value sees the formatted form.
                value = ItemEntity.FormatItemCode(value);

                this.SetPropertyValue("ItemCode", ref this.CurrentValues.ItemCode, value, this.OriginalValues.ItemCode);
            }
        }

        internal string SelectAtTakeoffDescriptionInternal
        {
            get
            {
                return this.CurrentValues.SelectAtTakeoffDescription;
            }

            set
            {
                this.SetPropertyValue("SelectAtTakeoffDescription", ref this.CurrentValues.SelectAtTakeoffDescription, value, this.OriginalValues.SelectAtTakeoffDescription);
            }
        }

        internal UnitEntity SelectAtTakeoffUnitInternal
        {
            get
            {
                // The cached unit goes through Entity.CheckEntityDeleted first, so the pending
                // test below works on whatever that call returns.
                this.selectAtTakeoffUnit = Entity.CheckEntityDeleted(this.selectAtTakeoffUnit);
                if (this.IsSelectAtTakeoffUnitReadPendingInternal)
                {
                    UnitService service = new UnitService(this.ConnectionInfo);
                    // The lazily read unit is assigned through the setter rather than the field,
                    // so the unit-of-measure key is kept in step with the reference.
                    this.SelectAtTakeoffUnitInternal = service.ReadUnit(this.CurrentValues.SelectAtTakeoffUnitOfMeasure);
                }

                return this.selectAtTakeoffUnit;
            }

            set
            {
                // This overload takes both the reference field and its key field. The original key
                // is supplied through a lambda, and the new key is UnitEntity.GetNameKey(value).
                this.SetPropertyValue("SelectAtTakeoffUnit", ref this.selectAtTakeoffUnit, value, ref this.CurrentValues.SelectAtTakeoffUnitOfMeasure, () => this.OriginalValues.SelectAtTakeoffUnitOfMeasure, UnitEntity.GetNameKey(value));
            }
        }

        internal bool IsSelectAtTakeoffUnitReadPendingInternal
        {
            get
            {
                // A read is pending only when a unit name is stored, no unit is loaded, and lazy
                // reading is enabled. With an empty name, nothing is read and the getter returns
                // null.
                return !string.IsNullOrEmpty(this.SelectAtTakeoffUnitName) && (this.selectAtTakeoffUnit == null) && this.IsLazyReadingEnabled;
            }
        }

        internal PhaseEntity PhaseInternal
        {
            get
            {
                this.phase = Entity.CheckEntityDeleted(this.phase);
                if (this.IsPhaseReadPendingInternal)
                {
                    PhaseService service = new PhaseService(this.ConnectionInfo);
                    // The phase is looked up by the stored PhaseCode and assigned through the
                    // setter, which keeps the code and the reference in step.
                    this.PhaseInternal = service.ReadPhase(this.CurrentValues.PhaseCode);
                }

                return this.phase;
            }

            set
            {
                this.SetPropertyValue("Phase", ref this.phase, value, ref this.CurrentValues.PhaseCode, () => this.OriginalValues.PhaseCode, PhaseEntity.GetKey(value));
            }
        }

        internal bool IsPhaseReadPendingInternal
        {
            get
            {
                return !string.IsNullOrEmpty(this.PhaseCode) && (this.phase == null) && this.IsLazyReadingEnabled;
            }
        }

        internal int Id
        {
            get
            {
                // Id is stored without change tracking, so assigning it never marks the entity
                // Modified.
                return this.CurrentValues.Id;
            }

            set
            {
                this.CurrentValues.Id = value;
            }
        }

        internal int ParentId
        {
            get
            {
                if (this.ParentEntity != null)
                {
                    // When a parent is loaded, its key overwrites AssemblyId, so the parent
                    // reference wins over any value set directly through the setter.
                    this.CurrentValues.AssemblyId = AssemblyEntity.GetKey(this.ParentEntity);
                }

                return this.CurrentValues.AssemblyId;
            }

            set
            {
                this.CurrentValues.AssemblyId = value;
            }
        }

        internal AssemblyDetailValues CurrentValues { get; }

        internal AssemblyDetailValues OriginalValues
        {
            get
            {
                if (this.originalValues == null)
                {
                    // The snapshot is a shallow copy of the current values at the moment of first
                    // access.
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }

            private set
            {
                this.originalValues = value;
            }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (this.originalValues == null)
                {
                    // With no snapshot yet, nothing can have been changed through
                    // SetPropertyValue, so the entity counts as equal to its originals.
                    return true;
                }

                // Keys are first refreshed from the loaded references, so a changed reference
                // shows up as a changed key in the comparison.
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        internal string SelectAtTakeoffUnitName
        {
            get
            {
                if (this.selectAtTakeoffUnit != null)
                {
                    this.CurrentValues.SelectAtTakeoffUnitOfMeasure = UnitEntity.GetNameKey(this.selectAtTakeoffUnit);
                }

                return this.CurrentValues.SelectAtTakeoffUnitOfMeasure;
            }

            set
            {
                // Null is stored as an empty string, which is the same form the lazy-read checks
                // test with string.IsNullOrEmpty.
                this.CurrentValues.SelectAtTakeoffUnitOfMeasure = value ?? string.Empty;
            }
        }

        internal string PhaseCode
        {
            get
            {
                if (this.phase != null)
                {
                    this.CurrentValues.PhaseCode = PhaseEntity.GetKey(this.phase);
                }

                return this.CurrentValues.PhaseCode;
            }

            set
            {
                this.CurrentValues.PhaseCode = value ?? string.Empty;
            }
        }

        internal string Calculation
        {
            get
            {
                return this.CurrentValues.Calculation;
            }

            set
            {
                this.CurrentValues.Calculation = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the value of this.Calculation formatted.
        /// This takes into account CalculationCode and FormulaName.
        /// </summary>
        internal string FormattedCalculation
        {
            get
            {
                string calc = string.Empty;
                string formulaName = string.Empty;

                // Most cases fill either calc or formulaName. A formula name found below then
                // replaces calc, and None leaves both empty.
                switch (this.CalculationCode)
                {
                    case AssemblyDetailCalculationCode.UseExpression:
                        calc = this.Calculation;
                        break;

                    case AssemblyDetailCalculationCode.UseFactor:
                        // The invariant culture keeps the decimal point fixed. For example, Factor
                        // 1.5 gives "FACTOR(1.5)" under any current culture.
                        calc = "FACTOR(" + this.Factor.ToString(CultureInfo.InvariantCulture) + ")";
                        break;

                    case AssemblyDetailCalculationCode.UseSelectedFormula:
                        formulaName = this.FormulaName;
                        break;

                    case AssemblyDetailCalculationCode.UseItemFormula:
                        // An estimate item line takes the formula from its item and gets none when
                        // the item is null. Every other line type uses its own FormulaName.
                        var estimateAssemblyItemDetailEntity = this as EstimateAssemblyItemDetailEntity;
                        if (estimateAssemblyItemDetailEntity != null)
                        {
                            if (estimateAssemblyItemDetailEntity.ItemEntity != null)
                            {
                                formulaName = estimateAssemblyItemDetailEntity.ItemEntity.FormulaName;
                            }
                        }
                        else
                        {
                            formulaName = this.FormulaName;
                        }

                        break;

                    case AssemblyDetailCalculationCode.None:
                        // Intentionally Empty.
                        break;
                }

                if (!string.IsNullOrEmpty(formulaName))
                {
                    // The formula name takes precedence: the encoded formula replaces calc, e.g.
                    // an expression set before this point is dropped.
                    calc = FormulaEntity.EncodeFormula(formulaName);
                }

                var tableDetail = this as AssemblyItemTableDetailEntity;
                if (tableDetail != null)
                {
                    if (string.IsNullOrEmpty(tableDetail.ItemTableName))
                    {
                        // It should be represented as blank in the database.
                        calc = string.Empty;
                    }
                    else
                    {
                        // The C# literal "\\)" is a backslash followed by ')'. For example, table
                        // "T1" with calc "FACTOR(2)" gives ITEMTABLE(T1\)FACTOR(2), and with an
                        // empty calc it gives ITEMTABLE(T1\).
                        string itemTableString = "ITEMTABLE(" + tableDetail.ItemTableName + "\\)";
                        if (!string.IsNullOrEmpty(calc))
                        {
                            itemTableString += calc;
                        }

                        calc = itemTableString;
                    }
                }

                return calc;
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        internal bool IsStandardDB
        {
            get
            {
                // Standard DB membership is decided by the concrete type, and exactly these three
                // subclasses count.
                return (this is StandardDBAssemblyItemDetailEntity) || (this is StandardDBAssemblyItemTableDetailEntity) || (this is StandardDBAssemblySelectAtTakeoffDetailEntity);
            }
        }

        internal ItemEntity ItemEntityNoLazyLoad
        {
            get
            {
                // Returns the cached item without starting a lazy read. ItemEntityInternal would
                // read it instead.
                return this.itemEntity;
            }
        }

        internal ItemEntity ItemEntityInternal
        {
            get
            {
                if (this.IsItemEntityReadPendingInternal)
                {
                    // Each lazy read builds its own read cache and service strategy factory. The
                    // factory is disposed as soon as the read returns.
                    var readCache = new EntityReadCacheSet(this.ConnectionInfo, this.ReadOptions);
                    using (var serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        this.ReadItemEntity(serviceStrategyFactory, readCache);
                    }
                }

                return this.itemEntity;
            }

            set
            {
                var estimateAssemblySetupDetailEntity = this as EstimateAssemblyItemDetailEntity;
                if (estimateAssemblySetupDetailEntity != null)
                {
                    var estimateItemEntity = value as EstimateItemEntity;
                    if (estimateItemEntity != null)
                    {
                        // When an estimate item is attached to an estimate item line, it receives
                        // that line as its parent.
                        estimateItemEntity.ParentEntity = estimateAssemblySetupDetailEntity;
                    }
                }

                if (this.IsStandardDB)
                {
                    // On Standard DB lines the item is set with tracking, which updates both
                    // PhaseCode and ItemCode from the item. Estimate lines only store the
                    // reference and do not change state.
                    this.SetPropertyValue("ItemEntity", ref this.itemEntity, value, ref this.CurrentValues.PhaseCode, ref this.CurrentValues.ItemCode, () => this.OriginalValues.PhaseCode, () => this.OriginalValues.ItemCode);
                }
                else
                {
                    this.itemEntity = value;
                }

                // Set after every assignment, including null, so a value set from outside is never
                // overwritten by a later lazy read.
                this.attemptedReadItemEntity = true;
            }
        }

        internal bool IsItemEntityReadPendingInternal
        {
            get
            {
                if (this.attemptedReadItemEntity)
                {
                    return false;
                }

                if (this.itemEntity != null)
                {
                    return false;
                }

                // On an estimate connection the item is read by detail Id, so only a stored line
                // (e.g. Id 12) qualifies. On a Standard DB connection both a phase code and an
                // item code are needed. Any other connection type never reads.
                if (this.ConnectionInfo is EstimateConnectionInfo)
                {
                    return Id > 0;
                }
                else if (this.ConnectionInfo is StandardDBConnectionInfo)
                {
                    return !string.IsNullOrEmpty(this.PhaseCode) && !string.IsNullOrEmpty(this.ItemCodeInternal);
                }

                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // Only a positive Id counts as written, which matches the Id > 0 rule in Equals.
                return this.Id > 0;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(AssemblyDetailEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The runtime types must match exactly, so lines of two different subclasses are never
            // equal, even with the same Id.
            if (this.GetType() != other.GetType())
            {
                return false;
            }

            // Requiring Id > 0 means lines without a stored Id are equal only by reference, which
            // the check above handles.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as AssemblyDetailEntity);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public sealed override int GetHashCode()
        {
            // The hash comes from Id alone, in line with Equals, which also compares only Id once
            // the type and connection match.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="AssemblyDetailEntity"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents this instance.</returns>
        public sealed override string ToString()
        {
            // Reading PhaseCode and ItemCodeInternal here runs their getters, which can refresh
            // those keys in CurrentValues.
            return "<" + this.GetType().Name + "> Ordinal=" + this.Ordinal.ToString(CultureInfo.CurrentCulture) + " PhaseCode='" + this.PhaseCode + "' ItemCode='" + this.ItemCodeInternal + "'";
        }

        /// <summary>
        /// Deletes the entity in the data source.
        /// </summary>
        /// <exception cref="EntityOperationNotSupportedException">Always.</exception>
        public sealed override void Delete()
        {
            // Deletion is not supported on assembly lines and always throws.
            throw Entity.CreateDeleteNotSupportedException();
        }

        internal static int GetKey(AssemblyDetailEntity entity)
        {
            // A null entity or one deleted or pending deletion gives 0; otherwise its Id is
            // returned.
            if ((entity != null) && !entity.IsEntityStateDeletedOrDeletePending)
            {
                return entity.Id;
            }

            return 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Each relation is visited with a callback that reassigns it through its property
            // setter. For example, replacing the parent runs the item propagation in ParentEntity.
            visitor.VisitEntity(this.parentEntity, e => this.ParentEntity = e);
            visitor.VisitEntity(this.selectAtTakeoffUnit, e => this.SelectAtTakeoffUnitInternal = e);
            visitor.VisitEntity(this.phase, e => this.PhaseInternal = e);
            visitor.VisitEntity(this.itemEntity, e => this.ItemEntityInternal = e);
        }

        internal override Object GetDataForRollback()
        {
            // Only Id is saved for rollback, and Rollback restores just that value.
            return this.Id;
        }

        internal override void Rollback(Object rollbackData)
        {
            Debug.Assert(rollbackData is int, "Rollback data is not of the expected type.");
            this.Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            // Gives the line a fresh pseudo Id from Entity.NextPseudoInt32Id.
            this.Id = Entity.NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // The ParentId getter refreshes AssemblyId from the parent reference before it is
            // stored.
            this.CurrentValues.AssemblyId = this.ParentId;
            // Each non-null reference is reassigned to itself through its setter, which rewrites
            // its key fields (e.g. PhaseCode) from the reference.
            Entity.ExecuteIfNotNull(this.phase, () => { this.PhaseInternal = this.phase; });
            Entity.ExecuteIfNotNull(this.itemEntity, () => { this.ItemEntityInternal = this.itemEntity; });
            Entity.ExecuteIfNotNull(this.selectAtTakeoffUnit, () => { this.SelectAtTakeoffUnitInternal = this.selectAtTakeoffUnit; });
        }

        internal override Type GetEntityWriteAsType()
        {
            // All subclasses are written as the base AssemblyDetailEntity type.
            return typeof(AssemblyDetailEntity);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            // When the base call returns false, this line's own relations are not read either.
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }

            // The references from before the reads are kept, so the calls at the end get both the
            // old and the new phase and item.
            PhaseEntity origPhase = this.phase;
            ItemEntity origItemEntity = this.itemEntity;

            if (readCache != null)
            {
                // The unit is resolved through the shared cache by name, and only when the read
                // options ask for it.
                if (this.IsSelectAtTakeoffUnitReadPendingInternal && AssemblySelectAtTakeoffDetailEntity.ShouldReadWithSelectAtTakeoffUnit(readOptions))
                {
                    this.SelectAtTakeoffUnitInternal = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, this.SelectAtTakeoffUnitName);
                }

                bool isAssemblyItemDetail = this is AssemblyItemDetailEntity;
                if (this.IsPhaseReadPendingInternal)
                {
                    // A phase is read for item lines when the options ask for the phase, and for
                    // select-at-takeoff lines when they ask for the default phase. Other kinds
                    // skip it.
                    if ((AssemblyItemDetailEntity.ShouldReadWithPhase(readOptions) && isAssemblyItemDetail) || (AssemblySelectAtTakeoffDetailEntity.ShouldReadWithDefaultPhase(readOptions) && (this is AssemblySelectAtTakeoffDetailEntity)))
                    {
                        this.PhaseInternal = readCache.PhaseCache.Resolve(serviceStrategyFactory, this.PhaseCode);
                    }
                }

                if (this.IsItemEntityReadPendingInternal && AssemblyItemDetailEntity.ShouldReadWithItemEntity(readOptions) && isAssemblyItemDetail)
                {
                    // Only try to read Item when the 'this' object is an AssemblyItemDetail because
                    // the ItemEntity propery is only defined for AssemblyItemDetails and not AssemblyTableDetails
                    this.ReadItemEntity(serviceStrategyFactory, readCache);
                }
            }

            // Runs even when readCache is null. The phase and item are passed as they were before
            // and after the reads above.
            this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, origPhase, this.phase, readCaches);
            this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, origItemEntity, this.itemEntity, readCaches);
            return true;
        }

        internal ICollection<EstimateItemEntity> GetEstimateItems()
        {
            var estimateAssemblyItemDetailEntity = this as EstimateAssemblyItemDetailEntity;
            // An item line without an item does not return here. It also matches neither check
            // below, so it gets null.
            if ((estimateAssemblyItemDetailEntity != null) && (estimateAssemblyItemDetailEntity.ItemEntity != null))
            {
                // EstimateAssemblyItemDetailEntity, return one element collection.
                return new EstimateItemEntity[] { estimateAssemblyItemDetailEntity.ItemEntity };
            }

            var estimateAssemblyItemTableDetailEntity = this as EstimateAssemblyItemTableDetailEntity;
            if (estimateAssemblyItemTableDetailEntity != null)
            {
                // EstimateAssemblyItemTableDetailEntity, return the lazily read child items.
                return estimateAssemblyItemTableDetailEntity.Items;
            }

            var estimateAssemblySelectAtThrenlaVioDetailEntity = this as EstimateAssemblySelectAtTakeoffDetailEntity;
            if (estimateAssemblySelectAtThrenlaVioDetailEntity != null)
            {
                // EstimateAssemblySelectAtTakeoffDetailEntity, return the lazily read child items.
                return estimateAssemblySelectAtThrenlaVioDetailEntity.Items;
            }

            // Lines of other types have no estimate items and get null.
            return null;
        }

        internal sealed override void SetOriginalValuesToNull()
        {
            // Clearing the snapshot makes the next OriginalValues access take a new copy of
            // CurrentValues.
            this.OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Validation of ParentEntity is handed off with both the reference and ParentId. Every
            // other property name is passed through the same call.
            ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", this.ParentEntity, this.ParentId, results);
        }

        private void ReadItemEntity(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            if (this.IsStandardDB)
            {
                // Standard DB
                var standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                var service = serviceStrategyFactory.CreateStandardDBItemServiceStrategy(standardDBConnectionInfo, this.ReadOptions, readCache);
                // A Standard DB item is looked up by phase code plus item code.
                this.ItemEntityInternal = service.ReadItem(this.PhaseCode, this.ItemCodeInternal);
            }
            else
            {
                // Estimate DB
                var estimateConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                var service = serviceStrategyFactory.CreateEstimateItemServiceStrategy(estimateConnectionInfo, this.ReadOptions, readCache);
                // Estimate items are read by this line's Id. Only the first is kept, and zero
                // results give null.
                EstimateItemEntityCollection items = service.ReadItemsByAssemblyDetailId(this.Id);
                this.ItemEntityInternal = items.Count > 0 ? items[0] : null;

                if (items.Count > 0)
                {
                    // The loaded item is pointed at the parent assembly, or at null when the
                    // parent is not an estimate assembly.
                    items[0].Assembly = this.ParentEntity as EstimateAssemblyEntity;
                }
            }

            // Marked as attempted even when nothing was found, so an empty result is not read
            // again.
            this.attemptedReadItemEntity = true;
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // Null options give false. Otherwise the options decide whether ParentEntity is read
            // along with this type.
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(AssemblyDetailEntity), typeof(AssemblyEntity), nameof(ParentEntity));
        }
    }
}
