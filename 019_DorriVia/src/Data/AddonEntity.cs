/*
 * Holds the shared state and behaviour of add-on entities. Scalar values live in a CurrentValues
 * record, and a lazily taken OriginalValues snapshot sits beside them for change tracking. Related
 * phase and subcategory entities are cached in private fields and read on first get when lazy
 * reading is enabled, and their keys are copied back into CurrentValues by the key properties and
 * SerializeToCurrentValues. The two range phases apply only while RangeChoice equals
 * PhaseRangeChoice. Bonds are read through a service strategy picked by connection type, or an
 * empty collection is created, so the Bonds getter never returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DorriVia.Data.EntityValues;
using DorriVia.Resources;

namespace DorriVia.Data
{
    internal abstract class AddonEntity : Entity
    {
        #region Fields

        /// <summary>
        /// RangeChoice value under which RangeMinValue and RangeMaxValue hold phase keys; the phase
        /// setters throw under any other choice.
        /// </summary>
        internal const string PhaseRangeChoice = "P";

        internal const string WbsRangeChoice = "W";

        /// <summary>
        /// Stays null until OriginalValues is first read, which has the derived class fill it;
        /// SetOriginalValuesToNull clears it so the next read takes a fresh snapshot.
        /// </summary>
        private AddonValues originalValues;

        /// <summary>
        /// Cached related entity; null means it is unset or not yet read, and the getter then tries
        /// a lazy read.
        /// </summary>
        private PhaseEntity rangeMaximumPhase;

        private PhaseEntity rangeMinimumPhase;

        private SubcategoryEntity subcategory;

        /// <summary>
        /// Null until read from storage or created empty by EnsureBondsExist.
        /// </summary>
        private AddonBondEntityCollection bonds;

        #endregion

        #region Constructors

        /// <summary>
        /// New add-ons start in AddPending, so they are inserted on the next write.
        /// </summary>
        protected AddonEntity()
            : this(EntityState.AddPending)
        {
        }

        protected AddonEntity(EntityState entityState)
            : base(entityState)
        {
        }

        #endregion

        #region Properties

        public int Number
        {
            get { return CurrentValues.AddonNumber; }
            // Reading OriginalValues.AddonNumber as an argument makes the snapshot before
            // SetPropertyValue changes the current value, so the original is kept.
            internal set { SetPropertyValue(nameof(Number), ref CurrentValues.AddonNumber, value, OriginalValues.AddonNumber); }
        }

        public string Description
        {
            get { return CurrentValues.Description; }
            internal set { SetPropertyValue(nameof(Description), ref CurrentValues.Description, value, OriginalValues.Description); }
        }

        public bool IsRangeChoicePhase
        {
            get { return CurrentValues.RangeChoice == AddonEntity.PhaseRangeChoice; }
        }

        public bool IsRangeChoiceWbs
        {
            get { return CurrentValues.RangeChoice == WbsRangeChoice; }
        }

        public PhaseEntity RangeMaximumPhase
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "service used privately within property")]
            get
            {
                rangeMaximumPhase = CheckEntityDeleted(rangeMaximumPhase);
                // The setter below cannot throw here, because IsRangeMaximumPhaseReadPending
                // already requires the phase range choice.
                if (IsRangeMaximumPhaseReadPending)
                {
                    var service = new PhaseService(ConnectionInfo) { ReadOptions = ReadOptions };
                    // Assigning through the property, not the field, also writes the phase key
                    // into CurrentValues.RangeMaxValue.
                    RangeMaximumPhase = service.ReadPhase(CurrentValues.RangeMaxValue);
                }
      
                return rangeMaximumPhase;
            }
            set
            {
                if (!this.IsRangeChoicePhase)
                {
                    throw CreateInvalidSetPhaseException(nameof(RangeMaximumPhase));
                }

                // The phase key from PhaseEntity.GetKey is stored in RangeMaxValue; the lambda
                // reads OriginalValues only when SetPropertyValue needs it.
                SetPropertyValue(nameof(RangeMaximumPhase), ref rangeMaximumPhase, value, ref CurrentValues.RangeMaxValue, () => OriginalValues.RangeMaxValue, PhaseEntity.GetKey(value));
            }
        }

        public bool IsRangeMaximumPhaseReadPending
        {
            // For example, with RangeChoice "P", code "A1", no cached phase and lazy reading on,
            // this is true; under the WBS choice RangeMaximumPhaseCode returns empty, so it is
            // false.
            get { return this.IsRangeChoicePhase && !string.IsNullOrEmpty(RangeMaximumPhaseCode) && rangeMaximumPhase == null && IsLazyReadingEnabled; }
        }

        public PhaseEntity RangeMinimumPhase
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "service used privately within property")]
            get
            {
                rangeMinimumPhase = CheckEntityDeleted(rangeMinimumPhase);
                if (IsRangeMinimumPhaseReadPending)
                {
                    var service = new PhaseService(ConnectionInfo) { ReadOptions = ReadOptions };
                    RangeMinimumPhase = service.ReadPhase(CurrentValues.RangeMinValue);
                }
      
                return rangeMinimumPhase;
            }
            set
            {
                if (!this.IsRangeChoicePhase)
                {
                    throw CreateInvalidSetPhaseException(nameof(RangeMinimumPhase));
                }

                SetPropertyValue(nameof(RangeMinimumPhase), ref rangeMinimumPhase, value, ref CurrentValues.RangeMinValue, () => OriginalValues.RangeMinValue, PhaseEntity.GetKey(value));
            }
        }

        public bool IsRangeMinimumPhaseReadPending
        {
            // Same test as the maximum phase, applied to the minimum code and cached field.
            get { return this.IsRangeChoicePhase && !string.IsNullOrEmpty(RangeMinimumPhaseCode) && rangeMinimumPhase == null && IsLazyReadingEnabled; }
        }

        public SubcategoryEntity Subcategory
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "service used privately within property")]
            get
            {
                subcategory = CheckEntityDeleted(subcategory);
                if (IsSubcategoryReadPending)
                {
                    var service = new SubcategoryService(ConnectionInfo);
                    Subcategory = service.ReadSubcategoryById(CurrentValues.SubcategoryId);
                }
      
                return subcategory;
            }
            set
            {
                SetPropertyValue(nameof(Subcategory), ref subcategory, value, ref CurrentValues.SubcategoryId, () => OriginalValues.SubcategoryId, SubcategoryEntity.GetKey(value));
            }
        }

        public bool IsSubcategoryReadPending
        {
            // A SubcategoryId of 0 means no subcategory, so nothing is read.
            get { return SubcategoryId != 0 && subcategory == null && IsLazyReadingEnabled; }
        }

        internal AddonBondEntityCollection Bonds
        {
            get
            {
                // Each lazy read builds its own read cache and strategy factory, and disposes the
                // factory right after the read.
                if (IsBondsReadPending)
                {
                    var readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadBonds(serviceStrategyFactory, readCache);
                    }
                }

                // Runs even after a read, so a read that yields null or a skipped read still
                // leaves an empty collection.
                EnsureBondsExist();
                return bonds;
            }
            set
            {
                bonds = value;
                if (bonds != null)
                {
                    // Attaching the parent keeps a collection assigned from outside, or from
                    // ReadBonds, linked to this add-on.
                    bonds.ParentEntity = this;
                }
            }
        }

        internal bool IsBondsReadPending
        {
            // Only add-ons with a positive Id, the same test as HasBeenWritten, have bonds to
            // read.
            get { return Id > 0 && bonds == null && IsLazyReadingEnabled; }
        }

        internal string CriteriaBasis
        {
            get { return CurrentValues.CriteriaBasis; }
        }

        internal string RangeMaximumPhaseCode
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "value checked for null in prior line")]
            get
            {
                // The cached phase entity takes precedence, so its key is first copied into
                // CurrentValues before the code is returned.
                if (rangeMaximumPhase != null && IsRangeChoicePhase)
                {
                    CurrentValues.RangeMaxValue = PhaseEntity.GetKey(rangeMaximumPhase);
                }

                // Under a non-phase range choice the stored value is not a phase code, so empty is
                // returned instead.
                if (!IsRangeChoicePhase)
                {
                    return string.Empty;
                }

                return CurrentValues.RangeMaxValue;
            }
            set 
            { 
                // Null is stored as empty, so IsRangeMaximumPhaseReadPending's empty check also
                // treats it as no phase.
                value = value ?? string.Empty;
                CurrentValues.RangeMaxValue = value; 
            }
        }

        internal string RangeMinimumPhaseCode
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "value checked for null in prior line")]
            get
            {
                if (rangeMinimumPhase != null && IsRangeChoicePhase)
                {
                     CurrentValues.RangeMinValue = PhaseEntity.GetKey(rangeMinimumPhase);
                }

                if (!IsRangeChoicePhase)
                {
                    return string.Empty;
                }

                return CurrentValues.RangeMinValue; 
            }
            set
            {
                value = value ?? string.Empty;
                CurrentValues.RangeMinValue = value; 
            }
        }

        internal int SubcategoryId
        {
            get 
            { 
                
                // As with the phase codes, a cached subcategory overrides the stored id.
                if (subcategory != null)
                {                  
                    CurrentValues.SubcategoryId = SubcategoryEntity.GetKey(subcategory);                   
                }

               return CurrentValues.SubcategoryId; 
               }
            set { CurrentValues.SubcategoryId = value; }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        internal AddonValues CurrentValues { get; set; }

        internal AddonValues OriginalValues
        {
            get
            {
                // The first read takes the snapshot; every setter reads this property, so the
                // snapshot always exists before the first change.
                if (originalValues == null)
                {
                    CopyCurrentValuesToOriginalValues();
                }

                return originalValues;
            }
            set { originalValues = value; }
        }

        internal bool AreOriginalValuesNull
        {
            get
            {
                // Checks the field directly, so the test does not create a snapshot.
                return (originalValues == null);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Only storage-assigned ids are positive; an id from SetInvalidIdentity comes from
            // NextPseudoInt32Id instead.
            get { return Id > 0; }
        }

        #endregion

        #region Methods

        public sealed override void Delete()
        {
            // Deletion of add-ons is refused outright; sealing stops derived types from allowing
            // it.
            throw CreateDeleteNotSupportedException();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Concat(System.Object,System.Object)", Justification = "Relying on current culture for informational purpose only.")]
        public override string ToString()
        {
            return "<" + GetType().Name + "> AddonNumber=" + CurrentValues.AddonNumber.ToString(CultureInfo.CurrentCulture);
        }

        internal abstract void CopyCurrentValuesToOriginalValues();

        internal static int GetKey(AddonEntity entity)
        {
            // Null, deleted and delete-pending add-ons all give key 0; a live add-on with Id 12
            // gives 12.
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                return entity.Id;
            }

            return 0;
        }

        internal static int GetNumberKey(AddonEntity entity)
        {
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                // Same rule as GetKey, but returns AddonNumber, so a deleted add-on numbered 5
                // gives 0.
                return entity.CurrentValues.AddonNumber;
            }

            return 0;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "DorriVia.Data.Addon.CopyCurrentValuesToOriginalValues", Justification = "Class is also abstract. Specified to always be called from derived classes which retain knowledge of return type.")]
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor may swap a related entity, and the lambdas route the new one through the
            // property setters so keys stay in step.
            visitor.VisitEntity(rangeMaximumPhase, e => RangeMaximumPhase = e);
            visitor.VisitEntity(rangeMinimumPhase, e => RangeMinimumPhase = e);
            visitor.VisitEntity(subcategory, e => Subcategory = e);
            visitor.VisitEntities(bonds);
        }

        internal override object GetDataForRollback()
        {
            // Only Id changes during a write, so it alone is saved and restored by Rollback.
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
            // The phase setters throw outside the phase choice, so they are only re-run under it.
            if (this.IsRangeChoicePhase)
            {
                // Re-assigning the cached entity to its own property refreshes the key held in
                // CurrentValues.
                ExecuteIfNotNull(rangeMaximumPhase, () => RangeMaximumPhase = rangeMaximumPhase);
                ExecuteIfNotNull(rangeMinimumPhase, () => RangeMinimumPhase = rangeMinimumPhase);
            }

            ExecuteIfNotNull(subcategory, () => Subcategory = subcategory);
        }

        internal override void SetOriginalValuesToNull()
        {
            // Clears the snapshot; the next OriginalValues read copies the current values again.
            OriginalValues = null;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            // The base step runs first, then the bonds collection is made for an add-on about to
            // be inserted.
            base.OnBeforeInsertOrUpdate(context);

            // When the no-update state is AddPending, a bonds collection is created before the
            // write so one is present.
            if (EntityStateNoUpdate == EntityState.AddPending)
            {
                EnsureBondsExist();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "DorriVia.Data.Addon.CopyCurrentValuesToOriginalValues", Justification="Class is also abstract. Specified to always be called from derived classes which retain knowledge of return type.")]
        protected override void OnEntityStateChanged()
        {
            base.OnEntityStateChanged();
            // Passes the new entity state on to the bonds collection, if one is loaded.
            SetDeletedAndClearIfNeeded(bonds);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

        private static Exception CreateInvalidSetPhaseException(string propertyName)
        {
            // The message names the phase property that was set under the wrong range choice.
            return new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidAddOnSetPhaseRangeValueExceptionMsg, propertyName));
        }

        private void ReadBonds(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            // An estimate connection uses the estimate strategy; any other connection is cast to
            // StandardDBConnectionInfo, and the cast throws if it is neither type.
            var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
            if (estimateConnectionInfo != null)
            {
                IEstimateServiceStrategy estimateServiceStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(estimateConnectionInfo, ReadOptions, readCache);
                Bonds = estimateServiceStrategy.ReadAddonBondsByAddonId(Id);
            }
            else
            {
                var standardDBConnectionInfo = (StandardDBConnectionInfo)ConnectionInfo;
                IStandardDBServiceStrategy standardDBServiceStrategy = serviceStrategyFactory.CreateStandardDBServiceStrategy(standardDBConnectionInfo, ReadOptions, readCache);
                Bonds = standardDBServiceStrategy.ReadAddonBondsByAddonId(Id);
            }
        }

        private void EnsureBondsExist()
        {
            if (bonds == null)
            {
                // Goes through the Bonds setter, which also sets ParentEntity.
                Bonds = new AddonBondEntityCollection { ParentEntity = this };
            }
        }

        internal static bool ShouldReadWithBonds(EntityReadOptions readOptions)
        {
            // Null read options mean nothing is read eagerly, so the result is false.
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(AddonEntity), typeof(AddonBondEntityCollection), nameof(Bonds));
        }

        internal static bool ShouldReadWithRangeMaximumPhase(EntityReadOptions readOptions)
        {
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(AddonEntity), typeof(PhaseEntity), nameof(RangeMaximumPhase));
        }

        internal static bool ShouldReadWithRangeMinimumPhase(EntityReadOptions readOptions)
        {
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(AddonEntity), typeof(PhaseEntity), nameof(RangeMinimumPhase));
        }

        internal static bool ShouldReadWithSubcategory(EntityReadOptions readOptions)
        {
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(AddonEntity), typeof(SubcategoryEntity), nameof(Subcategory));
        }

        #endregion
    }
}
