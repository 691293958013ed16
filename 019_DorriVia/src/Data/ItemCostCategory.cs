using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Abstract base class for <see cref="EstimateItemCostCategory" /> and <see cref="TakeoffItemCostCategory" />.
    /// </summary>
    public abstract partial class ItemCostCategory : IDataErrorInfo, INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Cached entity for the order unit; the persisted key is CurrentValues.OrderUnitName,
        /// which this field overrides whenever it is loaded.
        /// </summary>
        private UnitEntity orderUnit;
        private SubcategoryEntity subcategory;
        /// <summary>
        /// Null until the parent snapshots current values; the OriginalValues getter asks the
        /// parent to do that on first use.
        /// </summary>
        private ItemCategoryValues originalValues;

        /// <summary>
        /// The maximum job cost category length allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumJobCostCategoryLength = 12;

        /// <summary>
        /// The maximum job cost code length allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumJobCostCodeLength = 20;

        /// <summary>
        /// The cost category associated with the category group.
        /// </summary>
        public abstract CostCategory Category { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the category's cost, if any, is to be adjusted by the waste percentage of its parent <see cref="ItemEntity" /> when calculating the item cost.
        /// </summary>
        public abstract bool IsWastePercentApplicable { get; set; }

        /// <summary>
        /// Gets or sets the conversion factor for the category.
        /// </summary>
        public abstract double ConversionFactor { get; set; }

        /// <summary>
        /// Gets or sets the unit price for the category.
        /// </summary>
        public abstract double UnitPrice { get; set; }

        /// <summary>
        /// Sets this instance's current values to the empty state. This method is intended for internal use only.
        /// </summary>
        internal abstract void ClearCategoryValuesInternal();

        internal abstract UnitEntity GetExtendedOrderUnit();

        /// <summary>
        /// One letter per cost category; CategoryLetter picks one of these to locate this category
        /// in the parent's CategoryCodes.
        /// </summary>
        internal const char LaborCostCodeCharacter = 'L';
        internal const char MaterialCostCodeCharacter = 'M';
        internal const char SubcontractCostCodeCharacter = 'S';
        internal const char EquipmentCostCodeCharacter = 'E';
        internal const char OtherCostCodeCharacter = 'O';

        internal abstract char CategoryLetter { get; }

        #region IDataErrorInfo Members

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        public string Error
        {
            get
            {
                // A null property name validates every property; only the first failure is
                // reported.
                var errors = TryValidateProperty();
                if (errors != null && errors.Count > 0)
                {
                    return errors[0].ErrorMessage;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the specified column name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // An empty or null column name returns no error rather than validating the whole
                // object.
                if (string.IsNullOrEmpty(columnName))
                {
                    return string.Empty;
                }
                var errors = TryValidateProperty(columnName);
                if (errors != null && errors.Count > 0)
                {
                    return errors[0].ErrorMessage;
                }
                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Determines whether this instance validates without any errors.
        /// </summary>
        /// <returns><see langword="true" />, if this instance validates without any errors, otherwise <see langword="false" />.</returns>
        public bool TryValidate(ICollection<ValidationResult> validationResults)
        {
            if (validationResults == null)
            {
                throw new ArgumentNullException(nameof(validationResults));
            }
            // Only results added by this call count, so entries already in the caller's collection
            // do not make it return false.
            var errorCount = validationResults.Count;
            TryValidateProperty(null, validationResults, false);
            return (validationResults.Count - errorCount) == 0;
        }

        /// <summary>
        /// Validates this instance and throws a <see cref="ValidationException" /> if it is invalid.
        /// </summary>
        public void Validate()
        {
            // Only the first failure is carried by the exception.
            var validationResults = TryValidateProperty();
            if (validationResults.Count > 0)
            {
                throw new ValidationException(validationResults[0], null, this);
            }
        }

        // Visibility 'internal' instead of 'protected', so that validators can call it
        internal void TryValidateProperty(string propertyName, ICollection<ValidationResult> results, bool skipIsApplicableCheck)
        {
            // Callers outside validators always pass false, so the item-level rule that at least
            // one category is applicable is checked. A validator may pass true to avoid that
            // parent-level check.
            if (!skipIsApplicableCheck)
            {
                ValueValidator.TryValidatePropertyMustBeTrue(
                    propertyName, 
                    nameof(IsApplicable), 
                    ParentEntity.HasApplicableCategory, 
                    () => ValidationStrings.ItemCategoryRequiredMsg,
                    results);
            }

            // Rounding, conversion factor and price rules differ for estimate categories, so the
            // validators are told which kind this is.
            var isEstimateItemCostCategory = this is EstimateItemCostCategory;

            CategoryRoundingPrecisionValidator.TryValidateProperty(
                propertyName,
                nameof(RoundingPrecision), 
                isEstimateItemCostCategory,
                RoundingPrecision,
                results);

            StringValidator.TryValidatePropertyLength(
                propertyName,
                nameof(JobCostCategory),
                MaximumJobCostCategoryLength,
                JobCostCategory,
                results);
            StringValidator.TryValidatePropertyLength(
                propertyName,
                nameof(JobCostCode),
                MaximumJobCostCodeLength,
                JobCostCode,
                results);

            CategoryConversionFactorValidator.TryValidateProperty(
                propertyName,
                nameof(ConversionFactor), 
                isEstimateItemCostCategory,
                ConversionFactor,
                results);

            CategoryPriceValidator.TryValidateProperty(
                propertyName, 
                nameof(UnitPrice),
                isEstimateItemCostCategory,
                UnitPrice,
                results);

            // Derived checks run after the shared ones, so shared failures come first and win in
            // Error and the indexer.
            TryValidateProperty(propertyName, results);
        }

        /// <summary>
        /// Contains validation checks specific to the derived type of <see cref="ItemCostCategory" />.
        /// </summary>
        /// <param name="propertyName">The name of the property which is to be validated.</param>
        /// <param name="results">A collection into which each <see cref="ValidationResult" /> is added if its corresponding check fails.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
        }

        /// <summary>
        /// A null name means all properties.
        /// </summary>
        private IList<ValidationResult> TryValidateProperty(string propertyName = null)
        {
            var results = new List<ValidationResult>();
            TryValidateProperty(propertyName, results, false);
            return results;
        }

        /// <summary>
        /// Null read options never request a related read. The names passed here must match the
        /// ones used when building the read options.
        /// </summary>
        internal static bool ShouldReadWithOrderOrTakeoffUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ItemCostCategory), typeof(UnitEntity), "OrderOrTakeoffUnit");
        }

        internal static bool ShouldReadWithOrderUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ItemCostCategory), typeof(UnitEntity), "OrderUnit");
        }

        internal static bool ShouldReadWithSubcategory(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(ItemCostCategory), typeof(SubcategoryEntity), "Subcategory");
        }

        #region Converters

        /// <summary>
        /// Rounding direction is stored as a one-letter code. Any unrecognized code reads as None,
        /// and None or any unlisted enum value writes as "N".
        /// </summary>
        private static class RoundingDirectionConverter
        {
            private const string LegacyUpRep = "U";
            private const string LegacyDownRep = "D";
            private const string LegacyClosestRep = "C";
            private const string LegacyNoneRep = "N";

            internal static string ConvertToLegacy(RoundingDirection newRoundingDirection)
            {
                switch (newRoundingDirection)
                {
                    case RoundingDirection.Up:
                        return LegacyUpRep;
                    case RoundingDirection.Down:
                        return LegacyDownRep;
                    case RoundingDirection.Closest:
                        return LegacyClosestRep;
                    default:
                        return LegacyNoneRep;
                }
            }

            internal static RoundingDirection ConvertFromLegacy(string legacyRoundingDirection)
            {
                switch (legacyRoundingDirection)
                {
                    case LegacyUpRep:
                        return RoundingDirection.Up;
                    case LegacyDownRep:
                        return RoundingDirection.Down;
                    case LegacyClosestRep:
                        return RoundingDirection.Closest;
                    default:
                        return RoundingDirection.None;
                }
            }
        }

        /// <summary>
        /// Same scheme for units-to-job-cost: unknown codes read as None and write as "N".
        /// </summary>
        private static class UnitsToJobCostConverter
        {
            private const string LegacyTakeoffQuantityRep = "T";
            private const string LegacyOrderQuantityRep = "O";
            private const string LegacyNoneRep = "N";

            internal static string ConvertToLegacy(UnitToJobCost newUnitToJobCost)
            {
                switch (newUnitToJobCost)
                {
                    case UnitToJobCost.TakeoffQuantity:
                        return LegacyTakeoffQuantityRep;
                    case UnitToJobCost.OrderQuantity:
                        return LegacyOrderQuantityRep;
                    default:
                        return LegacyNoneRep;
                }
            }

            internal static UnitToJobCost ConvertFromLegacy(string legacyUnitsToJobCost)
            {
                switch (legacyUnitsToJobCost)
                {
                    case LegacyTakeoffQuantityRep:
                        return UnitToJobCost.TakeoffQuantity;
                    case LegacyOrderQuantityRep:
                        return UnitToJobCost.OrderQuantity;
                    default:
                        return UnitToJobCost.None;
                }
            }
        }

        #endregion
    }

    /// <content>
    /// Contains non-public members of the class.
    /// </content>
    public abstract partial class ItemCostCategory
    {
        internal ItemCostCategory(ItemEntity parentEntity, ItemCategoryValues currentValues)
        {
            this.IsInvertingConversionFactor = false;

            this.ParentEntity = parentEntity;
            this.CurrentValues = currentValues;
        }

        #region INotifyPropertyChanging Members

        /// <summary>
        /// Event which is raised prior to changing the value of a property.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Event which is raised after a property has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Gets a value indicating whether the category is applicable.
        /// </summary>
        /// <remarks>
        /// Note that this property returns <see langword="false" /> if an <see cref="ItemCostCategory" /> has been created for this category but the corresponding <see cref="EstimateCategoryCodes" />/<see cref="TakeoffCategoryCode" /> value has not been set appropriately.  For example, a <see cref="EstimateItemCostCategory" /> instance could exist for the <see cref="EstimateItemEntity.MiscellaneousCategory" />, but the <see cref="IsApplicable" /> flag will return <see langword="false" /> until the <see cref="EstimateCategoryCodes.MiscellaneousCategoryCode" /> property has been set.  Note that for estimates, an invalid category code can result in database constraint violations when saving. However, this can never happen for takeoffs because there are no database constraints between items and cost categories.
        /// </remarks>
        public bool IsApplicable
        {
            get
            {
                // Applicability lives in the parent's CategoryCodes, not in this category's
                // values, so change tracking compares against the parent's original codes.
                return ItemEntity.IsCategoryApplicable(CategoryLetter, ParentEntity.CurrentValues.CategoryCodes);
            }
            internal set
            {
                var updatedCodes = ItemEntity.SetCategoryApplicable(CategoryLetter, value, ParentEntity.CurrentValues.CategoryCodes);
                SetPropertyValue(
                    nameof(IsApplicable),
                    ref ParentEntity.CurrentValues.CategoryCodes,
                    updatedCodes,
                    ParentEntity.OriginalValues.CategoryCodes);
            }
        }

        /// <summary>
        /// The rounding precision.
        /// </summary>
        /// <remarks>RoundUnit is the name of the columns (database field) associated with this property.</remarks>
        public double RoundingPrecision
        {
            get { return CurrentValues.RoundUnit; }
            set
            {
                // The value is rounded with EstMath.Round to 3 places before it is compared and
                // stored, so the stored precision never exceeds what is validated and saved.
                this.SetPropertyValue(
                    nameof(RoundingPrecision),
                    ref CurrentValues.RoundUnit,
                    EstMath.Round(value, 3),
                    OriginalValues.RoundUnit);
            }
        }

        /// <summary>
        /// The rounding convention to be used when rounding to the given <see cref="RoundingPrecision" /> increment.
        /// </summary>
        /// <remarks>RoundDirection is the name of the columns (database field) associated with this property.</remarks>
        public RoundingDirection RoundingDirection
        {
            get { return RoundingDirectionConverter.ConvertFromLegacy(CurrentValues.RoundDirection); }
            set
            {
                // When the new value equals the original, the original stored code is reused. An
                // unrecognized stored code read as None therefore stays as it was, and the entity
                // does not register a change.
                var originalRoundingDirection = RoundingDirectionConverter.ConvertFromLegacy(OriginalValues.RoundDirection);
                var roundDirection = value == originalRoundingDirection
                    ? OriginalValues.RoundDirection
                    : RoundingDirectionConverter.ConvertToLegacy(value);

                SetPropertyValue(
                    nameof(RoundingDirection),
                    ref CurrentValues.RoundDirection,
                    roundDirection,
                    OriginalValues.RoundDirection);
            }
        }

        /// <summary>
        /// Determines whether the associated cost category amount is taxable.
        /// </summary>
        /// <remarks>IsTaxable is the name of the columns (database field) associated with this property.</remarks>
        public bool IsTaxable
        {
            get { return CurrentValues.IsTaxable; }
            set { this.SetPropertyValue(nameof(IsTaxable), ref CurrentValues.IsTaxable, value, OriginalValues.IsTaxable); }
        }

        /// <summary>
        /// Gets or sets the accounting cost category.
        /// </summary>
        /// <remarks>JcCategory is the name of the columns (database field) associated with this property.</remarks>
        public string JobCostCategory
        {
            get { return CurrentValues.JcCategory; }
            set
            {
                SetPropertyValue(
                    nameof(JobCostCategory),
                    ref CurrentValues.JcCategory,
                    value,
                    OriginalValues.JcCategory);
            }
        }
        
        /// <summary>
        /// The conversion operator to use when applying the conversion factor.
        /// </summary>
        /// <remarks>MultDiv is the name of the column (database field) associated with this property.</remarks>
        public ConversionOperator ConversionOperator
        {
            get { return ConversionOperatorConverter.ConvertFromLegacy(CurrentValues.MultDiv); }
            set
            {
                var originalValue = ConversionOperatorConverter.ConvertFromLegacy(OriginalValues.MultDiv);
                var multDiv = value == originalValue
                    ? OriginalValues.MultDiv
                    : ConversionOperatorConverter.ConvertToLegacy(value);

                // Captured before the change because applicability depends on the operator.
                var originalIsConversionFactorApplicable = IsConversionFactorApplicable;

                // Property-changed notifications raised through RaisePropertyChangedEvent inside
                // this scope are queued by the parent. The operator change and the derived
                // notifications therefore go out together.
                using (ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    if (SetPropertyValue(
                            nameof(ConversionOperator),
                            ref CurrentValues.MultDiv,
                            multDiv,
                            OriginalValues.MultDiv))
                    {
                        // Derived notifications are only considered when the stored code actually
                        // changed.
                        var isConversionFactorApplicableChanged = originalIsConversionFactorApplicable != IsConversionFactorApplicable;
                        OnConversionOperatorChanged(isConversionFactorApplicableChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the conversion factor is applicable.
        /// </summary>
        /// <remarks>The conversion factor is applicable only if <see cref="ConversionOperator" /> is not <see cref="Data.ConversionOperator.None" /> and the <see cref="ItemEntity.TakeoffUnit" /> of the parent <see cref="ItemEntity" /> is not equal to the <see cref="OrderUnit" />.</remarks>
        public bool IsConversionFactorApplicable
        {
            get
            {
                // An empty order unit, a None operator, or an order unit matching the parent's
                // takeoff unit makes conversion inapplicable. The match ignores case, so "EA" and
                // "ea" count as the same unit.
                return !string.IsNullOrEmpty(this.OrderUnitName)
                   && ConversionOperator != ConversionOperator.None
                   && string.Compare(ParentEntity.TakeoffUnitName, this.OrderUnitName, StringComparison.OrdinalIgnoreCase) != 0;
            }
        }

        /// <summary>
        /// Gets the date at which <see cref="UnitPrice" /> was last changed.
        /// </summary>
        /// <remarks>PriceChangedDate is the name of the column (database field) associated with this property.</remarks>
        public DateTime? UnitPriceLastModifiedAt
        {
            // DateTime.MinValue is the stored marker for no date. Null is written as MinValue, and
            // an explicit MinValue therefore reads back as null.
            get { return CurrentValues.PriceChangedDate == DateTime.MinValue ? (DateTime?)null : CurrentValues.PriceChangedDate; }
            internal set { this.SetPropertyValue(nameof(UnitPriceLastModifiedAt), ref CurrentValues.PriceChangedDate, value ?? DateTime.MinValue, OriginalValues.PriceChangedDate); }
        }

        /// <summary>
        /// The order unit of measure.
        /// </summary>
        public UnitEntity OrderUnit
        {
            get
            {
                orderUnit = Entity.CheckEntityDeleted(orderUnit);
                // The read result is assigned through the setter so the cached entity, the stored
                // name and the change notifications stay consistent.
                if (IsOrderUnitReadPending)
                {
                    var unitService = new UnitService(ParentEntity.ConnectionInfo);
                    OrderUnit = unitService.ReadUnit(CurrentValues.OrderUnitName);
                }
                return orderUnit;
            }
            set
            {
                using (ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    var orderUnitName = CurrentValues.OrderUnitName;
                    // Captured before the change because applicability depends on the order unit
                    // name.
                    var wasConversionFactorApplicable = IsConversionFactorApplicable;

                    var hasBeenUpdated = this.SetPropertyValue(
                        nameof(OrderUnit),
                        ref orderUnit,
                        value,
                        ref orderUnitName,
                        () => OriginalValues.OrderUnitName,
                        UnitEntity.GetNameKey(value));

                    // The name is copied back after the call whether or not the setter reports a
                    // change.
                    CurrentValues.OrderUnitName = orderUnitName;

                    if (hasBeenUpdated)
                    {
                        var isConversionFactorApplicableChanged = wasConversionFactorApplicable != IsConversionFactorApplicable;
                        OnOrderUnitChanged(isConversionFactorApplicableChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the order unit of measure, or the takeoff unit of measure associated with the parent <see cref="ItemEntity" /> when <see cref="IsConversionFactorApplicable" /> is <see langword="false" />.
        /// </summary>
        public UnitEntity OrderOrTakeoffUnit
        {
            // Example: when the order unit name equals the parent's takeoff unit name, the takeoff
            // unit is returned even if an order unit is set.
            get { return IsConversionFactorApplicable ? this.OrderUnit : ParentEntity.TakeoffUnit; }
        }

        /// <summary>
        /// Determines whether this instance's associated <see cref="OrderUnit" /> is set to null and lazy reading is enabled (meaning it will be read from persistent storage by this instance directly when <see cref="OrderUnit" /> is accessed).
        /// </summary>
        public bool IsOrderUnitReadPending
        {
            get
            {
                // Pending means a name is stored but the entity is not loaded yet.
                return !string.IsNullOrEmpty(this.OrderUnitName)
                    && this.orderUnit == null
                    && IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// The subcategory.
        /// </summary>
        public SubcategoryEntity Subcategory
        {
            get
            {
                subcategory = Entity.CheckEntityDeleted(subcategory);
                if (IsSubcategoryReadPending)
                {
                    var subcategoryService = new SubcategoryService(ParentEntity.ConnectionInfo);
                    Subcategory = subcategoryService.ReadSubcategoryById(CurrentValues.SubcategoryId);
                }
                return subcategory;
            }
            set
            {
                SetPropertyValue(
                    nameof(Subcategory),
                    ref subcategory,
                    value,
                    ref CurrentValues.SubcategoryId,
                    () => OriginalValues.SubcategoryId,
                    SubcategoryEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Determines whether this instance's associated <see cref="Subcategory" /> entity is set to null and lazy reading is enabled (meaning it will be read from persistent storage by this instance directly when <see cref="Subcategory" /> is accessed.
        /// </summary>
        public bool IsSubcategoryReadPending
        {
            get
            {
                // A subcategory id of 0 means no subcategory, so nothing is read.
                return SubcategoryId != 0
                    && this.subcategory == null
                    && IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the cost code of the item.
        /// </summary>
        /// <remarks>JcCostCode is the name of the columns (database field) associated with this property.</remarks>
        public string JobCostCode
        {
            get { return CurrentValues.JcCostCode; }
            set { SetPropertyValue(nameof(JobCostCode), ref CurrentValues.JcCostCode, value, OriginalValues.JcCostCode); }
        }

        /// <summary>
        /// Indicates whether the cost values to be used as units on export to job cost is based on the takeoff or order quantity units.
        /// </summary>
        /// <remarks>UnitsToJc is the name of the column (database field) associated with this property.</remarks>
        public UnitToJobCost UnitToJobCost
        {
            get { return UnitsToJobCostConverter.ConvertFromLegacy(CurrentValues.UnitsToJc); }
            internal set
            {
                // This holds the original value decoded from its stored code, compared below to
                // keep that code unchanged.
                var unitsToJobCostChanged = UnitsToJobCostConverter.ConvertFromLegacy(OriginalValues.UnitsToJc);
                var unitsToJobCost = value == unitsToJobCostChanged
                    ? OriginalValues.UnitsToJc
                    : UnitsToJobCostConverter.ConvertToLegacy(value);

                SetPropertyValue(nameof(UnitToJobCost), ref CurrentValues.UnitsToJc, unitsToJobCost, OriginalValues.UnitsToJc);
            }
        }

        internal ItemEntity ParentEntity { get; }

        internal ItemCategoryValues CurrentValues { get; set; }

        internal ItemCategoryValues OriginalValues
        {
            get
            {
                // The parent snapshots all of its categories at once. The field is returned as it
                // stands after that call.
                if (this.originalValues == null)
                {
                    ParentEntity.CopyCurrentValuesToOriginalValues();
                }
                return this.originalValues;
            }
            set { this.originalValues = value; }
        }

        internal bool OriginalIsApplicable
        {
            get { return ItemEntity.IsCategoryApplicable(CategoryLetter, ParentEntity.OriginalValues.CategoryCodes); }
        }

        internal string OrderUnitName
        {
            get
            {
                // A loaded entity takes precedence. Its name key is written back into the current
                // values on every read, so this getter has a side effect.
                if (this.orderUnit != null)
                {
                    CurrentValues.OrderUnitName = UnitEntity.GetNameKey(this.orderUnit);
                }
                return CurrentValues.OrderUnitName;
            }
            // Null is stored as an empty string, so null and empty both mean no order unit.
            set { CurrentValues.OrderUnitName = value ?? string.Empty; }
        }

        internal int SubcategoryId
        {
            get
            {
                if (this.subcategory != null)
                {
                    // A loaded entity's key overwrites the stored id on every read.
                    CurrentValues.SubcategoryId = SubcategoryEntity.GetKey(this.subcategory);
                }
                return CurrentValues.SubcategoryId;
            }
            set { CurrentValues.SubcategoryId = value; }
        }

        internal int PriceLink
        {
            get { return CurrentValues.PriceLink; }
            set
            {
                SetPropertyValue(
                    nameof(PriceLink),
                    ref CurrentValues.PriceLink,
                    value,
                    OriginalValues.PriceLink);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool IsLazyReadingEnabled
        {
            get
            {
                // Lazy reads need a live parent and a connection. Read options that are absent
                // allow them; read options that are present must enable them.
                return !ParentEntity.IsEntityStateDeletedOrDeletePending
                   && ParentEntity.ConnectionInfo != null
                   && (ParentEntity.ReadOptions == null || ParentEntity.ReadOptions.LazyReadingEnabled);
            }
        }

        protected bool IsInvertingConversionFactor { get; private set; }
        
        public virtual void InvertConversionFactor()
        {
            // The flag is reset on dispose, so it clears even on the early return for None or on
            // an exception. Derived types can use it to tell an inversion from an ordinary edit.
            using (new InvokeActionOnDispose(() => IsInvertingConversionFactor = false))
            {
                IsInvertingConversionFactor = true;

                switch (this.ConversionOperator)
                {
                    case ConversionOperator.None:
                        return;

                    case ConversionOperator.Multiply:
                        ConversionOperator = ConversionOperator.Divide;
                        break;

                    case ConversionOperator.Divide:
                        ConversionOperator = ConversionOperator.Multiply;
                        break;
                }

                // The operator is swapped first, then the factor is replaced by its reciprocal, so
                // converted quantities are unchanged. Example: Multiply 4 becomes Divide 0.25, and
                // q × 4 equals q ÷ 0.25. A factor not greater than 0 becomes 0 instead of being
                // divided into.
                ConversionFactor = EstMath.IsGreaterThan(ConversionFactor, 0) ? 1 / ConversionFactor : 0;
            }
        }

        public void ClearCategoryValues()
        {
            using (ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                ClearCategoryValuesInternal();

                // An unchanged parent is marked Modified only when clearing left values that
                // differ from the originals.
                if (ParentEntity.EntityState == EntityState.Unchanged && !ParentEntity.AreCurrentValuesEqualToOriginalValues)
                {
                    ParentEntity.EntityState = EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// Copies only the cached entity references, so both categories share the same unit and
        /// subcategory instances. Values are not copied here.
        /// </summary>
        internal void ShallowCopyTo(ItemCostCategory otherCategory)
        {
            otherCategory.orderUnit = this.orderUnit;
            otherCategory.subcategory = this.subcategory;
        }

        internal void DeepCopyTo(
            ItemCostCategory otherCategory,
            IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            // Goes through the getters, so a pending lazy read happens before the copy.
            otherCategory.OrderUnit = Entity.DeepCopy(this.OrderUnit, map);
            otherCategory.Subcategory = Entity.DeepCopy(this.Subcategory, map);
        }
        
        internal virtual void SerializeToCurrentValues()
        {
            // Reassigning loaded entities through the setters writes their current keys into the
            // current values before serialization.
            Entity.ExecuteIfNotNull(this.subcategory, () => Subcategory = this.subcategory);
            Entity.ExecuteIfNotNull(this.orderUnit, () => OrderUnit = this.orderUnit);
        }

        internal virtual void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor may substitute an entity; substitutes are assigned through the setters
            // so keys stay in step.
            visitor.VisitEntity(this.subcategory, e => Subcategory = e);
            visitor.VisitEntity(this.orderUnit, e => OrderUnit = e);
        }

        internal virtual void ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            ISet<Entity> visitedEntities,
            EntityReadOptions readOptions,
            EntityReadCacheSet readCache,
            IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches)
        {
            // Kept so the parent can compare the subcategory before and after this read.
            var originalSubcategory = this.subcategory;

            if (readCache != null)
            {
                // A relation is read from the cache only when it is still pending and the read
                // options request it by name.
                if (IsOrderUnitReadPending && ShouldReadWithOrderUnit(readOptions))
                {
                    OrderUnit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, OrderUnitName);
                }
                if (IsSubcategoryReadPending && ShouldReadWithSubcategory(readOptions))
                {
                    Subcategory = readCache.SubcategoryCache.Resolve(serviceStrategyFactory, SubcategoryId);
                }
            }

            // The parent's related reads run even when no cache was supplied.
            ParentEntity.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalSubcategory, this.subcategory, readCaches);
        }

        internal void RaisePropertyChangingEvent(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        internal void RaisePropertyChangedEvent(string propertyName)
        {
            // The handler list is copied once, so a queued notification invokes the handlers
            // subscribed at raise time.
            var propertyChanged = PropertyChanged;
            if (propertyChanged == null)
            {
                return;
            }

            // While the parent delays notifications, the event is queued with this instance and
            // property name instead of being raised.
            if (ParentEntity.IsDelayingPropertyChangedNotification)
            {
                ParentEntity.AddDelayPropertyChangedInfo(
                    () => propertyChanged(this, new PropertyChangedEventArgs(propertyName)),
                    this,
                    propertyName);
            }
            else
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// These overloads forward to the parent, which owns change tracking and decides whether a
        /// change happened.
        /// </summary>
        internal bool SetPropertyValue<T>(string propertyName, ref T currentValue, T newValue, T originalValue) where T : struct
        {
            return ParentEntity.SetPropertyValue(PropertyChanging, PropertyChanged, this, propertyName, ref currentValue, newValue, originalValue);
        }

        internal bool SetPropertyValue(string propertyName, ref string currentValue, string newValue, string originalValue)
        {
            return ParentEntity.SetPropertyValue(PropertyChanging, PropertyChanged, this, propertyName, ref currentValue, newValue, originalValue);
        }

        internal bool SetPropertyValue<TEntity, TKey>(
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref TKey currentKey,
            Func<TKey> getOriginalKeyFunction,
            TKey newKey,
            TKey defaultKey) where TEntity : Entity
        {
            return ParentEntity.SetPropertyValue(
                PropertyChanging,
                PropertyChanged,
                this,
                propertyName,
                ref currentEntity,
                newEntity,
                ref currentKey,
                getOriginalKeyFunction,
                newKey,
                defaultKey);
        }
        
        /// <summary>
        /// Value-type keys default to default(TKey), for example 0 for an int id.
        /// </summary>
        internal bool SetPropertyValue<TEntity, TKey>(
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref TKey currentKey,
            Func<TKey> getOriginalKeyFunction,
            TKey newKey) where TEntity : Entity where TKey : struct
        {
            return ParentEntity.SetPropertyValue(
                PropertyChanging,
                PropertyChanged,
                this,
                propertyName,
                ref currentEntity,
                newEntity,
                ref currentKey,
                getOriginalKeyFunction,
                newKey,
                default(TKey));
        }

        internal bool SetPropertyValue<TEntity>(
            string propertyName,
            ref TEntity currentEntity,
            TEntity newEntity,
            ref string currentKey,
            Func<string> getOriginalKeyFunction,
            string newKey) where TEntity : Entity
        {
            // A null string key is stored as empty, and empty is the default key.
            return ParentEntity.SetPropertyValue(
                PropertyChanging,
                PropertyChanged,
                this,
                propertyName,
                ref currentEntity,
                newEntity,
                ref currentKey,
                getOriginalKeyFunction,
                newKey ?? string.Empty,
                string.Empty);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnOrderUnitChanged(bool isConversionFactorApplicableChanged)
        {
            // The returned unit changes when applicability flips, or when it stays applicable and
            // the order unit itself changed. When it is inapplicable both before and after, the
            // takeoff unit is still returned and no event is raised.
            if (isConversionFactorApplicableChanged || IsConversionFactorApplicable)
            {
                RaisePropertyChangedEvent(nameof(OrderOrTakeoffUnit));
            }

            if (isConversionFactorApplicableChanged)
            {
                RaisePropertyChangedEvent(nameof(IsConversionFactorApplicable));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnConversionOperatorChanged(bool isConversionFactorApplicableChanged)
        {
            // A new operator alone never changes which order unit is set, so only a change in
            // applicability affects the derived properties.
            if (isConversionFactorApplicableChanged)
            {
                RaisePropertyChangedEvent(nameof(OrderOrTakeoffUnit));
                RaisePropertyChangedEvent(nameof(IsConversionFactorApplicable));
            }
        }
    }
}
