/*
 * Abstract base for model entities that keeps a ModelValues record as current values and lazily
 * snapshots a second record as original values for change tracking. Scalar properties read from
 * CurrentValues and write through SetPropertyValue, which is handed the matching original value.
 * Two observable sets mirror forty WBS display flags and two rate-table flags. Assigning
 * CurrentValues rebuilds the sets from the flags, and editing the sets writes the flags back and
 * re-evaluates the entity state. Formula, line and attachment collections load lazily through a
 * model service strategy, or eagerly in ReadRelatedEntities when the read options request them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorriVia.Collections.Generic;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Provides information for model entities.
    /// </summary>
    public abstract class ModelEntity : Entity, IEquatable<ModelEntity>
    {
        #region Fields

        #region internal

        /// <summary>
        /// Length limit passed with Name to the not-null/empty/length check in TryValidateProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 20;

        /// <summary>
        /// Length limit passed with Description to the length check in TryValidateProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumDescriptionLength = 70;

        #endregion

        /// <summary>
        /// Zero-based mirror of the DisplayWbs01..DisplayWbs40 flags, where index i stands for flag
        /// number i+1 (DisplayWbs05 true puts 4 in the set). Its CollectionChanged event writes
        /// changes back into CurrentValues.
        /// </summary>
        private readonly ObservableHashSet<int> displayWbsIndex = new ObservableHashSet<int>();
        /// <summary>
        /// Mirror of the two rate-table flags: Labor stands for DisplayLabRateTable and Equipment
        /// for DisplayEqpRateTable.
        /// </summary>
        private readonly ObservableHashSet<CostCategory> displayRateTables = new ObservableHashSet<CostCategory>();
        
        /// <summary>
        /// Live values record; every scalar property reads and writes fields of this object.
        /// </summary>
        private ModelValues currentValues;
        /// <summary>
        /// Snapshot used for change tracking; stays null until the OriginalValues getter first asks
        /// the subclass to copy the current values.
        /// </summary>
        private ModelValues originalValues;
        /// <summary>
        /// True while CurrentValues rebuilds the display sets, so the Clear and Add calls made then
        /// do not write flags back or change entity state.
        /// </summary>
        private bool isRebuildingDisplaySets;

        /// <summary>
        /// Copies the current values to the original values for model entities.
        /// </summary>
        internal abstract void CopyCurrentValuesToOriginalValues();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// CurrentValues is assigned before the CollectionChanged handlers are attached, so the
        /// first filling of the sets from the flags raises no write-back.
        /// </summary>
        internal ModelEntity(ModelValues values, EntityState entityState)
            : base(entityState)
        {

            // Initialize client WBS and Rate Table collections
            CurrentValues = values;

            displayWbsIndex.CollectionChanged += DisplayWbsIndexOnCollectionChanged;
            displayRateTables.CollectionChanged += DisplayRateTablesIndexOnCollectionChanged;
        }

        #endregion Constructors

        #region Properties

        #region public

        /// <summary>
        /// Gets or sets the model name.
        /// </summary>
        /// <remarks>
        /// For model groups, this is usually the name of one of the member models.
        /// </remarks>
        public String Name
        {
            get
            {
                return CurrentValues.Name;
            }
            internal set
            {
                // The OriginalValues argument is evaluated before SetPropertyValue runs, so on
                // first use the getter snapshots the current values while they still hold the old
                // Name. The other scalar setters depend on the same ordering.
                SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets or sets the model (or model group) description.
        /// </summary>
        public String Description
        {
            get
            {
                return CurrentValues.Description;
            }
            internal set
            {
                SetPropertyValue(nameof(Description), ref CurrentValues.Description, value, OriginalValues.Description);
            }
        }

        /// <summary>
        /// Gets or sets the model note.
        /// </summary>
        public String Note
        {
            get
            {
                return CurrentValues.Note;
            }
            internal set
            {
                SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note);
            }
        }

        /// <summary>
        /// Gets whether or not the model is a group model.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return CurrentValues.IsGroup;
            }
            internal set
            {
                SetPropertyValue(nameof(IsGroup), ref CurrentValues.IsGroup, value, OriginalValues.IsGroup);
            }
        }

        /// <summary>
        /// Gets or sets whether or not the model has completed planning.
        /// </summary>
        public Boolean IsComplete
        {
            get
            {
                return CurrentValues.IsComplete;
            }
            internal set
            {
                SetPropertyValue(nameof(IsComplete), ref CurrentValues.IsComplete, value, OriginalValues.IsComplete);
            }
        }

        /// <summary>
        /// Gets the model lines.
        /// </summary>
        public ModelLineEntityCollection Lines
        {
            get
            {
                // A read that is still pending opens a short-lived factory and a fresh read cache.
                // The factory is disposed as soon as the lines are read.
                if (IsLinesReadPending)
                {
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                        // ReadLines passes the entity itself to the strategy and assigns no result
                        // here. EnsureLinesExist then guarantees a non-null collection even if the
                        // read set none.
                        ReadLines(serviceStrategyFactory, readCache);
                    }
                }
                EnsureLinesExist();
                return LinesNoLazyLoad;
            }
            internal set
            {
                // Assigning null makes IsLinesReadPending true again for a written entity, so the
                // next Lines access reads from the service.
                LinesNoLazyLoad = value;
                if (LinesNoLazyLoad != null)
                {
                    // Unlike formulas and attachments, a line collection is marked internally
                    // read-only whenever it is attached.
                    LinesNoLazyLoad.IsReadOnlyInternal = true;
                    LinesNoLazyLoad.ParentEntity = this;
                }
            }
        }

        /// <summary>
        /// Gets whether or not lines are read pending.
        /// </summary>
        public bool IsLinesReadPending
        {
            get
            {
                // Entities with Id 0 or below are never lazily read, and neither are entities
                // whose collection is already set or whose lazy reading is disabled.
                return (Id > 0 && LinesNoLazyLoad == null && IsLazyReadingEnabled);
            }
        }

        /// <summary>
        /// Gets the model attachments.
        /// </summary>
        public ModelAttachmentEntityCollection Attachments
        {
            get
            {
                if (IsAttachmentsReadPending)
                {
                    EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadAttachments(serviceStrategyFactory, readCache);
                    }
                }

                // Unlike Lines, an attachment collection is only parented and not marked
                // read-only.
                EnsureAttachmentsExist();
                return AttachmentsNoLazyLoad;
            }
            internal set
            {
                AttachmentsNoLazyLoad = value;
                if (AttachmentsNoLazyLoad != null)
                {
                    AttachmentsNoLazyLoad.ParentEntity = this;
                }
            }
        }

        /// <summary>
        /// Gets whether or not attachments are read pending.
        /// </summary>
        public bool IsAttachmentsReadPending
        {
            get
            {
                return (Id > 0 && AttachmentsNoLazyLoad == null && IsLazyReadingEnabled);
            }
        }

        /// <summary>
        /// Gets or sets whether question notes are displayed for the model.
        /// </summary>
        public bool DisplayQuestionNotes
        {
            get
            {
                return CurrentValues.DisplayQuestionNotes;
            }
            internal set
            {
                SetPropertyValue(nameof(DisplayQuestionNotes), ref CurrentValues.DisplayQuestionNotes, value, OriginalValues.DisplayQuestionNotes);
            }
        }

        /// <summary>
        /// Gets or sets whether variable notes are displayed for the model.
        /// </summary>
        public bool DisplayVariableNotes
        {
            get
            {
                return CurrentValues.DisplayVariableNotes;
            }
            internal set
            {
                SetPropertyValue(nameof(DisplayVariableNotes), ref CurrentValues.DisplayVariableNotes, value, OriginalValues.DisplayVariableNotes);
            }
        }

        /// <summary>
        /// Gets or sets whether or not hidden variables are displayed for the model.
        /// </summary>
        public bool DisplayHiddenVariables
        {
            get
            {
                return CurrentValues.DisplayHiddenVariables;
            }
            internal set
            {
                SetPropertyValue(nameof(DisplayHiddenVariables), ref CurrentValues.DisplayHiddenVariables, value, OriginalValues.DisplayHiddenVariables);
            }
        }

        /// <summary>
        /// Gets or sets whether or not locations are displayed for the model.
        /// </summary>
        public bool DisplayLocations
        {
            get
            {
                return CurrentValues.DisplayLocation;
            }
            internal set
            {
                SetPropertyValue(nameof(DisplayLocations), ref CurrentValues.DisplayLocation, value, OriginalValues.DisplayLocation);
            }
        }

        /// <summary>
        /// Gets or sets whether or not productivity factors are displayed for the model.
        /// </summary>
        public bool DisplayProductivityAdjustments
        {
            get
            {
                return CurrentValues.DisplayProdAdjustment;
            }
            internal set
            {
                SetPropertyValue(nameof(DisplayProductivityAdjustments), ref CurrentValues.DisplayProdAdjustment, value, OriginalValues.DisplayProdAdjustment);
            }
        }

        /// <summary>
        /// Gets the collection of WBS column indexes that should be displayed.
        /// </summary>
        public IReadOnlyCollection<int> DisplayWbsIndex
        {
            get
            {
                // Returns a new copy on each call, so changes to the result never reach the
                // entity. To change the entity, use DisplayWbsIndexInternal.
                return new HashSet<int>(displayWbsIndex);
            }
        }

        /// <summary>
        /// Gets the collection of cost categories (labor and equipment) for which the rate tables should be displayed.
        /// </summary>
        public IReadOnlyCollection<CostCategory> DisplayRateTables
        {
            get
            {
                // Snapshot copy as well. Rate-table edits must go through
                // DisplayRateTablesInternal to update the flags.
                return new HashSet<CostCategory>(displayRateTables);
            }
        }

        #endregion

        #region internal

        /// <summary>
        /// Gets the model attachments without lazy loading.
        /// </summary>
        internal ModelAttachmentEntityCollection AttachmentsNoLazyLoad { get; private set; }

        /// <summary>
        /// Gets the model formulas without lazy loading.
        /// </summary>
        internal ModelFormulaEntityCollection FormulasNoLazyLoad { get; private set; }

        /// <summary>
        /// Gets the model lines without lazy loading.
        /// </summary>
        internal ModelLineEntityCollection LinesNoLazyLoad { get; private set; }

        /// <summary>
        /// Gets the internal collection of WBS column indexes that should be displayed.
        /// </summary>
        internal ISet<int> DisplayWbsIndexInternal
        {
            get
            {
                // Returns the live observable set. Add and Remove on it fire CollectionChanged,
                // which drives RealizeChangesToCurrentValuesViaCollections.
                return displayWbsIndex;
            }
        }

        /// <summary>
        /// Gets the internal collection of cost categories (labor and equipment) for which the rate tables should be displayed.
        /// </summary>
        internal ISet<CostCategory> DisplayRateTablesInternal
        {
            get
            {
                return displayRateTables;
            }
        }

        /// <summary>
        /// Gets the model formulas.
        /// </summary>
        internal ModelFormulaEntityCollection Formulas
        {
            get
            {
                // Uses the same lazy-read pattern as Lines. The setter is internal, and unlike
                // Lines it does not mark the collection read-only.
                if (IsFormulasReadPending)
                {
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                        ReadFormulas(serviceStrategyFactory, readCache);
                    }
                }
                EnsureFormulasExist();
                return FormulasNoLazyLoad;
            }
            set
            {
                FormulasNoLazyLoad = value;
                if (FormulasNoLazyLoad != null)
                {
                    FormulasNoLazyLoad.ParentEntity = this;
                }
            }
        }

        /// <summary>
        /// Gets whether or not formulas are read pending.
        /// </summary>
        internal bool IsFormulasReadPending
        {
            get
            {
                return (Id > 0 && FormulasNoLazyLoad == null && IsLazyReadingEnabled);
            }
        }

        /// <summary>
        /// Lets callers test for a snapshot without causing one, which reading OriginalValues would
        /// do.
        /// </summary>
        internal bool AreOriginalValuesNull
        {
            get
            {
                return originalValues == null;
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        internal int Id
        {
            get
            {
                return CurrentValues.Id;
            }
            // Writes straight into CurrentValues without SetPropertyValue, so changing the Id does
            // not pass through the property change path used by the other setters.
            set
            {
                CurrentValues.Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the current values for the model.
        /// </summary>
        internal ModelValues CurrentValues
        {
            get
            {
                return currentValues;
            }
            // Replacing the values clears both sets and refills them from the new flags under the
            // rebuild guard. The finally block resets the guard even if deserialization throws.
            // For example, values with DisplayWbs01, DisplayWbs40 and DisplayLabRateTable true
            // give {0, 39} and {Labor}.
            set
            {
                currentValues = value;
                isRebuildingDisplaySets = true;
                try
                {
                    displayWbsIndex.Clear();
                    displayRateTables.Clear();
                    DeserializeFromCurrentValues();
                }
                finally
                {
                    isRebuildingDisplaySets = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the original model values.
        /// </summary>
        internal ModelValues OriginalValues
        {
            get
            {
                // The getter returns the field after calling CopyCurrentValuesToOriginalValues.
                // Because the field is private, the override has to assign it through this
                // property's setter, or null is returned.
                if (originalValues == null)
                {
                    CopyCurrentValuesToOriginalValues();
                }
                return originalValues;
            }
            set
            {
                originalValues = value;
            }
        }

        #endregion

        #region protected

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // An entity counts as written once it holds a positive Id.
                return Id > 0;
            }
        }
        #endregion

        #endregion Properties

        #region Methods

        #region public

        /// <summary>
        /// Two distinct instances are equal only if both connection infos are compatible and they
        /// share the same positive Id. An unsaved entity with Id 0 equals only itself, even if
        /// another instance also has Id 0.
        /// </summary>
        public bool Equals(ModelEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return IsCompatibleConnectionInfo(other.ConnectionInfo) && (Id == other.Id) && Id > 0;
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as ModelEntity);
        }

        public override int GetHashCode()
        {
            // Derived from Id alone, so two instances that Equals treats as equal produce the same
            // hash.
            return this.ComputeHashCode(Id);
        }

        public override string ToString()
        {
            // Produces text such as "<SomeModel> Name='Base', IsGroup=False", using the runtime
            // type name.
            return "<" + GetType().Name + "> " + "Name='" + Name + "', IsGroup=" + IsGroup.ToString();
        }

        #endregion

        #region internal

        internal static int GetKey(ModelEntity entity)
        {
            // Maps a null entity, or one deleted or pending deletion, to key 0. Any other entity
            // maps to its Id.
            return ((entity == null) || entity.IsEntityStateDeletedOrDeletePending) ? 0 : entity.Id;
        }

        /// <summary>
        /// Uses the NoLazyLoad properties so visiting never triggers a service read. Collections
        /// that were never loaded are passed as null.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntities(FormulasNoLazyLoad);
            visitor.VisitEntities(LinesNoLazyLoad);
            visitor.VisitEntities(AttachmentsNoLazyLoad);
        }

        internal override object GetDataForRollback()
        {
            // Captures the Id and audit date so that Rollback can restore them later.
            RollbackData rollbackData = new RollbackData()
            {
                Id = Id,
                LastModifiedAt = CurrentValues.AuditDate,
            };
            return rollbackData;
        }

        internal override void Rollback(object rollbackData)
        {
            RollbackData castRollbackData = (RollbackData)rollbackData;
            Id = castRollbackData.Id;
            // When no timestamp was captured, the audit date falls back to DateTime.MinValue.
            CurrentValues.AuditDate = castRollbackData.LastModifiedAt ?? DateTime.MinValue;
        }

        internal override void SetInvalidIdentity()
        {
            // Replaces the Id with the value from NextPseudoInt32Id.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Serializes from the domain model to the data transfer format.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
                         Justification = "Translates wbs enumerations, but this is preferable and proper for the WBS enum.")]
        internal override void SerializeToCurrentValues()
        {
            // Writes every flag on each call, so an index removed from the set clears its flag.
            // Index i sets DisplayWbs(i+1); for example, a set {0, 2} turns on DisplayWbs01 and
            // DisplayWbs03 and turns off the other 38. Set members outside 0–39 have no flag and
            // are ignored.
            CurrentValues.DisplayWbs01 = DisplayWbsIndexInternal.Contains(0);
            CurrentValues.DisplayWbs02 = DisplayWbsIndexInternal.Contains(1);
            CurrentValues.DisplayWbs03 = DisplayWbsIndexInternal.Contains(2);
            CurrentValues.DisplayWbs04 = DisplayWbsIndexInternal.Contains(3);
            CurrentValues.DisplayWbs05 = DisplayWbsIndexInternal.Contains(4);
            CurrentValues.DisplayWbs06 = DisplayWbsIndexInternal.Contains(5);
            CurrentValues.DisplayWbs07 = DisplayWbsIndexInternal.Contains(6);
            CurrentValues.DisplayWbs08 = DisplayWbsIndexInternal.Contains(7);
            CurrentValues.DisplayWbs09 = DisplayWbsIndexInternal.Contains(8);
            CurrentValues.DisplayWbs10 = DisplayWbsIndexInternal.Contains(9);
            CurrentValues.DisplayWbs11 = DisplayWbsIndexInternal.Contains(10);
            CurrentValues.DisplayWbs12 = DisplayWbsIndexInternal.Contains(11);
            CurrentValues.DisplayWbs13 = DisplayWbsIndexInternal.Contains(12);
            CurrentValues.DisplayWbs14 = DisplayWbsIndexInternal.Contains(13);
            CurrentValues.DisplayWbs15 = DisplayWbsIndexInternal.Contains(14);
            CurrentValues.DisplayWbs16 = DisplayWbsIndexInternal.Contains(15);
            CurrentValues.DisplayWbs17 = DisplayWbsIndexInternal.Contains(16);
            CurrentValues.DisplayWbs18 = DisplayWbsIndexInternal.Contains(17);
            CurrentValues.DisplayWbs19 = DisplayWbsIndexInternal.Contains(18);
            CurrentValues.DisplayWbs20 = DisplayWbsIndexInternal.Contains(19);
            CurrentValues.DisplayWbs21 = DisplayWbsIndexInternal.Contains(20);
            CurrentValues.DisplayWbs22 = DisplayWbsIndexInternal.Contains(21);
            CurrentValues.DisplayWbs23 = DisplayWbsIndexInternal.Contains(22);
            CurrentValues.DisplayWbs24 = DisplayWbsIndexInternal.Contains(23);
            CurrentValues.DisplayWbs25 = DisplayWbsIndexInternal.Contains(24);
            CurrentValues.DisplayWbs26 = DisplayWbsIndexInternal.Contains(25);
            CurrentValues.DisplayWbs27 = DisplayWbsIndexInternal.Contains(26);
            CurrentValues.DisplayWbs28 = DisplayWbsIndexInternal.Contains(27);
            CurrentValues.DisplayWbs29 = DisplayWbsIndexInternal.Contains(28);
            CurrentValues.DisplayWbs30 = DisplayWbsIndexInternal.Contains(29);
            CurrentValues.DisplayWbs31 = DisplayWbsIndexInternal.Contains(30);
            CurrentValues.DisplayWbs32 = DisplayWbsIndexInternal.Contains(31);
            CurrentValues.DisplayWbs33 = DisplayWbsIndexInternal.Contains(32);
            CurrentValues.DisplayWbs34 = DisplayWbsIndexInternal.Contains(33);
            CurrentValues.DisplayWbs35 = DisplayWbsIndexInternal.Contains(34);
            CurrentValues.DisplayWbs36 = DisplayWbsIndexInternal.Contains(35);
            CurrentValues.DisplayWbs37 = DisplayWbsIndexInternal.Contains(36);
            CurrentValues.DisplayWbs38 = DisplayWbsIndexInternal.Contains(37);
            CurrentValues.DisplayWbs39 = DisplayWbsIndexInternal.Contains(38);
            CurrentValues.DisplayWbs40 = DisplayWbsIndexInternal.Contains(39);
            // Each rate-table flag is true exactly when its cost category is in the set.
            CurrentValues.DisplayLabRateTable = DisplayRateTablesInternal.Contains(CostCategory.Labor);
            CurrentValues.DisplayEqpRateTable = DisplayRateTablesInternal.Contains(CostCategory.Equipment);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory,
                                                   ISet<Entity> visitedEntities,
                                                   EntityReadOptions readOptions,
                                                   IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches,
                                                   out EntityReadCacheSet readCache)
        {
            // Works only if the base read succeeds. It then handles attachments, formulas and
            // lines in that order, and returns true after all three.
            if (base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                ModelAttachmentEntityCollection originalModelAttachments = AttachmentsNoLazyLoad;
                // The read happens only when a read cache exists, the collection is still pending,
                // and the options ask for attachments. Otherwise the current collection, possibly
                // null, is kept.
                if (readCache != null && IsAttachmentsReadPending && ShouldReadWithAttachments(readOptions))
                {
                    ReadAttachments(serviceStrategyFactory, readCache);
                }
                // Passes the collection held before and the one held after the optional read to
                // the overload, so related entities of the result are visited with the shared
                // caches.
                ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalModelAttachments, AttachmentsNoLazyLoad, readCaches);

                ModelFormulaEntityCollection originalModelFormulas = FormulasNoLazyLoad;
                // Formulas follow the same conditions, checked through ShouldReadWithFormulas.
                if (readCache != null && IsFormulasReadPending && ShouldReadWithFormulas(readOptions))
                {
                    ReadFormulas(serviceStrategyFactory, readCache);
                }
                ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalModelFormulas, FormulasNoLazyLoad, readCaches);

                ModelLineEntityCollection originalModelLines = LinesNoLazyLoad;
                // Lines follow the same conditions. Note that ReadLines fills the entity through
                // the strategy and does not return a collection.
                if (readCache != null && IsLinesReadPending && ShouldReadWithLines(readOptions))
                {
                    ReadLines(serviceStrategyFactory, readCache);
                }
                ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalModelLines, LinesNoLazyLoad, readCaches);
                return true;
            }
            return false;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);
            // The audit date is stamped with the write context's time only for pending adds and
            // modified entities.
            if (EntityStateNoUpdate == EntityState.AddPending || EntityStateNoUpdate == EntityState.Modified)
            {
                CurrentValues.AuditDate = context.WriteDateTime;
            }
            if (EntityStateNoUpdate == EntityState.AddPending)
            {
                // A new entity gets empty formula, line and attachment collections before its
                // first write, so later steps see non-null collections.
                EnsureFormulasExist();
                EnsureLinesExist();
                EnsureAttachmentsExist();
            }
        }
        #endregion
        #region protected

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnEntityStateChanged()
        {
            base.OnEntityStateChanged();

            // Passes the entity's new state on to each loaded child collection. Collections that
            // were never loaded are passed as null.
            this.SetDeletedAndClearIfNeeded(FormulasNoLazyLoad);
            this.SetDeletedAndClearIfNeeded(LinesNoLazyLoad);
            this.SetDeletedAndClearIfNeeded(AttachmentsNoLazyLoad);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(String propertyName, ICollection<ValidationResult> results)
        {
            // Both checks run on every call, and the requested property name is handed to each so
            // the validator can decide whether that check applies.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
            StringValidator.TryValidatePropertyLength(propertyName, nameof(Description), MaximumDescriptionLength, Description, results);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void SetDefaultCurrentValues()
        {
            // Every display option starts on except hidden variables. DisplayItemNotes and
            // DisplayAssemblyNotes are set here although this class exposes no property for them.
            CurrentValues.DisplayQuestionNotes = true;
            CurrentValues.DisplayVariableNotes = true;
            CurrentValues.DisplayHiddenVariables = false;
            CurrentValues.DisplayProdAdjustment = true;
            CurrentValues.DisplayLocation = true;
            CurrentValues.DisplayEqpRateTable = true;
            CurrentValues.DisplayLabRateTable = true;
            CurrentValues.DisplayWbs01 = true;
            CurrentValues.DisplayWbs02 = true;
            CurrentValues.DisplayWbs03 = true;
            CurrentValues.DisplayWbs04 = true;
            CurrentValues.DisplayWbs05 = true;
            CurrentValues.DisplayWbs06 = true;
            CurrentValues.DisplayWbs07 = true;
            CurrentValues.DisplayWbs08 = true;
            CurrentValues.DisplayWbs09 = true;
            CurrentValues.DisplayWbs10 = true;
            CurrentValues.DisplayWbs11 = true;
            CurrentValues.DisplayWbs12 = true;
            CurrentValues.DisplayWbs13 = true;
            CurrentValues.DisplayWbs14 = true;
            CurrentValues.DisplayWbs15 = true;
            CurrentValues.DisplayWbs16 = true;
            CurrentValues.DisplayWbs17 = true;
            CurrentValues.DisplayWbs18 = true;
            CurrentValues.DisplayWbs19 = true;
            CurrentValues.DisplayWbs20 = true;
            CurrentValues.DisplayWbs21 = true;
            CurrentValues.DisplayWbs22 = true;
            CurrentValues.DisplayWbs23 = true;
            CurrentValues.DisplayWbs24 = true;
            CurrentValues.DisplayWbs25 = true;
            CurrentValues.DisplayWbs26 = true;
            CurrentValues.DisplayWbs27 = true;
            CurrentValues.DisplayWbs28 = true;
            CurrentValues.DisplayWbs29 = true;
            CurrentValues.DisplayWbs30 = true;
            CurrentValues.DisplayWbs31 = true;
            CurrentValues.DisplayWbs32 = true;
            CurrentValues.DisplayWbs33 = true;
            CurrentValues.DisplayWbs34 = true;
            CurrentValues.DisplayWbs35 = true;
            CurrentValues.DisplayWbs36 = true;
            CurrentValues.DisplayWbs37 = true;
            CurrentValues.DisplayWbs38 = true;
            CurrentValues.DisplayWbs39 = true;
            CurrentValues.DisplayWbs40 = true;
            CurrentValues.DisplayItemNotes = true;
            CurrentValues.DisplayAssemblyNotes = true;
            // Adds the new indexes and categories without clearing the sets or setting the rebuild
            // guard. Each Add can therefore run the write-back handler, which acts only in the
            // Unchanged or Modified state. Members already present stay as they are.
            DeserializeFromCurrentValues();
        }
        #endregion
        #region private

        /// <summary>
        /// Holds the Id and audit date returned by GetDataForRollback and read back by Rollback.
        /// </summary>
        private sealed class RollbackData
        {
            public int Id { get; set; }
            public DateTime? LastModifiedAt { get; set; }
        }

        private void ReadFormulas(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            IModelServiceStrategy serviceStrategy = serviceStrategyFactory.CreateModelServiceStrategy(ConnectionInfo, ReadOptions, readCache);
            // Assigns through the Formulas setter, so the loaded collection gets this entity as
            // its parent.
            Formulas = serviceStrategy.ReadModelFormulasByModelId(Id);
        }

        private void ReadLines(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            IModelServiceStrategy serviceStrategy = serviceStrategyFactory.CreateModelServiceStrategy(ConnectionInfo, ReadOptions, readCache);
            serviceStrategy.ReadModelLinesByModel(this);
        }

        #region Event Handlers

        private void DisplayWbsIndexOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or clear on the WBS set starts the same write-back as a rate-table
            // change.
            RealizeChangesToCurrentValuesViaCollections();
        }

        private void DisplayRateTablesIndexOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the rate-table set starts the same write-back as a WBS change.
            RealizeChangesToCurrentValuesViaCollections();
        }

        #endregion Event Handlers

        private void RealizeChangesToCurrentValuesViaCollections()
        {
            // Skipped while the CurrentValues setter is clearing and refilling the sets.
            if (isRebuildingDisplaySets)
            {
                return;
            }
            // Only existing tracked entities are synchronised here. In any other state the flags
            // are not rewritten by this method.
            if (EntityStateNoUpdate == EntityState.Unchanged || EntityStateNoUpdate == EntityState.Modified)
            {
                // So that OriginalValues are not null at this point, which would cause the next statement to overwrite the original values during transitioning of the entity state.
                #pragma warning disable 642
                OriginalValues = OriginalValues;
                #pragma warning restore 642

                // The flags are rewritten after the snapshot exists, and the state is then set by
                // comparing current with original values. Removing index 3 and adding it back
                // therefore returns the entity to Unchanged.
                SerializeToCurrentValues();
                RealizePendingEntityStateChange();
                EntityState = AreCurrentValuesEqualToOriginalValues ? EntityState.Unchanged : EntityState.Modified;
            }
        }

        #region Serialize/Deserialize Helper Methods

        private void AddDisplayWbsIndexIfTrue(bool value, int index)
        {
            // A false flag leaves the set untouched, so any removal has to come from an earlier
            // Clear.
            if (value)
            {
                DisplayWbsIndexInternal.Add(index);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", 
                         Justification = "Translates wbs enumerations, but this is preferable and proper for the WBS enum.")]
        void DeserializeFromCurrentValues()
        {
            // Adds only and never removes. The CurrentValues setter clears the sets first, but
            // SetDefaultCurrentValues does not. Flag number n adds index n-1.
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs01, 0);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs02, 1);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs03, 2);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs04, 3);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs05, 4);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs06, 5);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs07, 6);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs08, 7);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs09, 8);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs10, 9);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs11, 10);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs12, 11);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs13, 12);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs14, 13);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs15, 14);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs16, 15);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs17, 16);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs18, 17);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs19, 18);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs20, 19);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs21, 20);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs22, 21);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs23, 22);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs24, 23);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs25, 24);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs26, 25);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs27, 26);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs28, 27);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs29, 28);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs30, 29);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs31, 30);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs32, 31);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs33, 32);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs34, 33);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs35, 34);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs36, 35);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs37, 36);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs38, 37);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs39, 38);
            AddDisplayWbsIndexIfTrue(CurrentValues.DisplayWbs40, 39);
            // Labor and Equipment are added independently; if both flags are false the set gets no
            // rate-table category.
            if (CurrentValues.DisplayLabRateTable)
            {
                DisplayRateTablesInternal.Add(CostCategory.Labor);
            }
            if (CurrentValues.DisplayEqpRateTable)
            {
                DisplayRateTablesInternal.Add(CostCategory.Equipment);
            }
        }

        #endregion Serialize/Deserialize Helper Methods

        private void ReadAttachments(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            IModelServiceStrategy serviceStrategy = serviceStrategyFactory.CreateModelServiceStrategy(ConnectionInfo, ReadOptions, readCache);
            // Assigns through the Attachments setter, so the loaded collection gets this entity as
            // its parent.
            Attachments = serviceStrategy.ReadModelAttachmentsByModelId(Id);
        }

        private void EnsureFormulasExist()
        {
            if (FormulasNoLazyLoad == null)
            {
                // Runs only when no collection is set. The parent is set in the initializer and
                // again by the Formulas setter.
                Formulas = new ModelFormulaEntityCollection()
                {
                    ParentEntity = this,
                };
            }
        }

        private void EnsureLinesExist()
        {
            if (LinesNoLazyLoad == null)
            {
                // Goes through the Lines setter, so even an empty fallback collection is marked
                // read-only and parented.
                Lines = new ModelLineEntityCollection();
            }
        }

        private void EnsureAttachmentsExist()
        {
            if (AttachmentsNoLazyLoad == null)
            {
                // Runs only when no attachment collection is set. The parent is set in the
                // initializer and again by the Attachments setter.
                Attachments = new ModelAttachmentEntityCollection()
                {
                    ParentEntity = this,
                };
            }
        }

        internal static bool ShouldReadWithAttachments(EntityReadOptions readOptions)
        {
            // Null read options always mean the related collection is not read eagerly.
            return readOptions != null && readOptions.ShouldReadWith(typeof(ModelEntity), typeof(ModelAttachmentEntityCollection), nameof(Attachments));
        }

        internal static bool ShouldReadWithFormulas(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ModelEntity), typeof(ModelFormulaEntityCollection), nameof(Formulas));
        }

        internal static bool ShouldReadWithLines(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ModelEntity), typeof(ModelLineEntityCollection), nameof(Lines));
        }

        #endregion

        #endregion Methods
    }
}
