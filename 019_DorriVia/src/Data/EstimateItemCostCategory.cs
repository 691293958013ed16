/*
 * Holds the cost figures of one cost category of an estimate item and keeps them consistent as any
 * one of them is edited. Order quantity is derived from the parent's takeoff quantity, with or
 * without waste, together with the conversion factor and operator. Amount, unit price and price
 * factor are stored, and editing one recomputes a partner value. When IsAmountFixed is set, the
 * price is re-derived as amount over order quantity; otherwise the amount becomes order quantity
 * times the factored price, rounded to 2 decimals. An isCalculating flag stops a recomputation
 * from cascading into another one. Edits run inside the parent's delayed property-changed
 * notifier, and the currency conversion is read lazily by the abbreviation kept in the current
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Algorithms;
using DorriVia.Client.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Class representing the businnes logic for aniestimate item entities cost category.
    /// </summary>
#pragma warning disable CA1063 // Implement IDisposable Correctly
    public abstract class EstimateItemCostCategory : ItemCostCategory
#pragma warning restore CA1063 // Implement IDisposable Correctly
    {
        #region Fields

        /// <summary>
        /// Cached currency conversion; its key is mirrored into CurrentValues.CurrencyAbbrev, which
        /// is the stored form.
        /// </summary>
        private CurrencyConversionEntity currencyConversion;

        #endregion

        #region Constructors

        internal EstimateItemCostCategory(EstimateItemEntity parentEntity, EstimateItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value determining if the category is applicable
        /// </summary>
        public bool IsCategoryApplicable
        {
            // A category counts when it is flagged applicable or already carries a nonzero price
            // or amount; otherwise CalculateOrderQuantity yields zero.
            get { return IsApplicable || EstMath.IsNotZero(UnitPrice) || EstMath.IsNotZero(Amount); }
        }

        /// <summary>
        /// Gets or sets a value determining if waste% is applicable to the item.
        /// </summary>
        public override sealed bool IsWastePercentApplicable
        {
            get { return CurrentValues.UseWaste; }
            set
            {
                // The notifier scope groups the change events raised by the chained recalculation,
                // which runs only when SetPropertyValue reports a change.
                using (this.ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    if (SetPropertyValue(nameof(IsWastePercentApplicable), ref this.CurrentValues.UseWaste, value, this.OriginalValues.UseWaste))
                    {
                        OnIsWastePercentApplicableChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the takeoff quantity with waste.
        /// </summary>
        public double TakeoffQuantityWithWaste
        {
            // Returns the parent's plain takeoff quantity or its waste-inclusive quantity,
            // depending on IsWastePercentApplicable.
            get { return CalculatrenlaVioQuantityWithWaste(); }
        }

        /// <summary>
        /// Gets or sets the unit price(in terms of order unit) of the item cost category.
        /// </summary>
        public override sealed double UnitPrice
        {
            get { return CurrentValues.Price; }
            // isCalculating false marks this as a direct edit, so the amount is recomputed from
            // the new price.
            set { SetUnitPrice(value, isCalculating: false); }
        }

        /// <summary>
        /// Gets or sets the unit price(in terms of order unit) of the item cost category(using legacy nomenclature: see UnitPriceWithFactor).
        /// </summary>
        public double UnitPriceWithCityCostIndex
        {
            get { return UnitPriceWithFactor; }
            set { UnitPriceWithFactor = value; }
        }

        /// <summary>
        /// Gets or sets the unit price(in terms of order unit) of the item cost category.
        /// </summary>
        public double UnitPriceWithFactor
        {
            // Example: unit price 10 and price factor 1.2 give 12; a zero or negative factor
            // leaves the price unfactored.
            get { return CalculateUnitPriceWithFactor(); }
            set { SetUnitPriceWithFactor(value, isCalculating: false); }
        }

        /// <summary>
        /// Gets or sets amount in terms of order unit of the item cost category.
        /// </summary>
        public double Amount
        {
            get { return CurrentValues.Amount; }
            set { SetAmount(value, isCalculating: false); }
        }

        /// <summary>
        /// Gets or sets the unit equivalent amount in Takeoff Unit Value for mat,labor,equipment and supervision.
        /// </summary>
        public double BaseAmount
        {
            get { return CalculateBaseAmount(); }
            set
            {
                using (ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    // No value is stored. The edit is compared against the derived amount and
                    // applied through OnBaseAmountChanged, which changes either order quantity or
                    // unit price.
                    double originalBaseAmount = BaseAmount;

                    if (EstMath.IsNotEqual(value, originalBaseAmount))
                    {
                        RaisePropertyChangedEvent(nameof(BaseAmount));
                        OnBaseAmountChanged(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value determining if the amount is fixed on the item cost category.  If true the unit price will change on order quantity change
        /// </summary>
        public bool IsAmountFixed
        {
            get { return CurrentValues.Lump; }
            // Decides which of price and amount CalculateAndSetPriceOrAmount and
            // OnPriceFactorChanged recompute.
            set { SetPropertyValue(nameof(IsAmountFixed), ref this.CurrentValues.Lump, value, this.OriginalValues.Lump); }
        }

        /// <summary>
        /// Gets or sets the order quantity for the item cost category.
        /// </summary>
        public double OrderQuantity
        {
            // Derived on each read; setting it back-solves the conversion factor rather than
            // storing a quantity.
            get { return CalculateOrderQuantity(); }
            set { SetOrderQuantity(value, isCalculating: false); }
        }

        /// <summary>
        /// Gets or sets the conversion factor used to convert takeoff qty to the order qty.
        /// </summary>
        public override sealed double ConversionFactor
        {
            get { return CurrentValues.ConversionFactor; }
            set { SetConversionFactor(value, isCalculating: false); }
        }

        /// <summary>
        /// Gets or sets the unit cost(in terms of takeoff unit) of the item cost category.
        /// </summary>
        public double BaseUnitCost
        {
            get { return CalculateBaseUnitCost(); }
            set
            {
                using (ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    // Derived as base amount over takeoff quantity; an edit is turned into a new
                    // base amount by OnBaseUnitCostChanged.
                    double originalBaseUnitCost = BaseUnitCost;

                    if (EstMath.IsNotEqual(value, originalBaseUnitCost))
                    {
                        RaisePropertyChangedEvent(nameof(BaseUnitCost));
                        OnBaseUnitCostChanged(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit cost(in terms of order unit) of the item cost category.
        /// </summary>
        public double UnitCost
        {
            get { return CalculateUnitCost(); }
            set
            {
                using (ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    // Derived as amount over takeoff quantity; an edit is turned into a new amount
                    // by OnUnitCostChanged.
                    double originalUnitCost = UnitCost;

                    if (EstMath.IsNotEqual(value, originalUnitCost))
                    {
                        RaisePropertyChangedEvent(nameof(UnitCost));
                        OnUnitCostChanged(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Zero Scan Algorithm that is used for zero scans of the item cost category
        /// </summary>
        public ZeroScanAlgorithm ZeroScanAlgorithm
        {
            // Stored as an integer in the Included field and cast in both directions.
            get { return (ZeroScanAlgorithm)CurrentValues.Included; }
            set { SetPropertyValue(nameof(ZeroScanAlgorithm), ref this.CurrentValues.Included, (int)value, this.OriginalValues.Included); }
        }

        /// <summary>
        /// Gets or sets the city cost index price factor.  Its used to adjust the unit price of the item cost category.
        /// </summary>
        public double CityCostIndexPriceFactor
        {
            get { return PriceFactor; }
            internal set { PriceFactor = value; }
        }

        /// <summary>
        /// Gets or sets the price factor.  Its used to adjust the unit price of the item cost category.
        /// </summary>
        public double PriceFactor
        {
            get { return CurrentValues.Factor; }
            set { SetPriceFactor(value, isCalculating: false); }
        }

        internal CurrencyConversionEntity CurrencyConversion
        {
            get
            {
                // Passed through Entity.CheckEntityDeleted on every get before the pending-read
                // check.
                currencyConversion = Entity.CheckEntityDeleted(currencyConversion);
                if (IsCurrencyConversionReadPending)
                {
                    // Reads directly through a new EstimateItemService instead of a read cache.
                    // Assigning through the setter also writes the key back to CurrencyAbbrev.
                    EstimateItemService estimateItemService = new EstimateItemService(ParentEntity.ConnectionInfo);

                    this.CurrencyConversion = estimateItemService.ReadCurrencyConversion(CurrentValues.CurrencyAbbrev);
                }
                return currencyConversion;
            }
            set
            {
                // Keeps the entity field and CurrencyAbbrev in step: the abbreviation becomes the
                // key of the new entity, and the original abbreviation is fetched through the
                // delegate.
                SetPropertyValue(nameof(CurrencyConversion), ref this.currencyConversion, value, ref this.CurrentValues.CurrencyAbbrev, () => { return this.OriginalValues.CurrencyAbbrev; }, CurrencyConversionEntity.GetKey(value));
            }
        }

        internal bool IsCurrencyConversionReadPending
        {
            // An empty abbreviation means no foreign currency, so nothing is read.
            get { return (!string.IsNullOrEmpty(ForeignCurrencyAbbreviation) && (currencyConversion == null) && IsLazyReadingEnabled); }
        }

        internal string ForeignCurrencyAbbreviation
        {
            get
            {
                // A loaded entity takes precedence, and its key overwrites the stored abbreviation
                // on each get.
                if (currencyConversion != null)
                {
                    CurrentValues.CurrencyAbbrev = CurrencyConversionEntity.GetKey(this.currencyConversion);
                }
                return CurrentValues.CurrencyAbbrev;
            }
            set
            {
                // Null is stored as empty, so IsCurrencyConversionReadPending treats it as no
                // currency.
                CurrentValues.CurrencyAbbrev = value ?? string.Empty;
            }
        }

        internal new EstimateItemEntity ParentEntity
        {
            get { return (EstimateItemEntity)base.ParentEntity; }
        }

        internal new EstimateItemCategoryValues CurrentValues
        {
            get { return (EstimateItemCategoryValues)base.CurrentValues; }
            set { base.CurrentValues = value; }
        }

        internal new EstimateItemCategoryValues OriginalValues
        {
            get { return (EstimateItemCategoryValues)base.OriginalValues; }
            set { base.OriginalValues = value; }
        }

        internal double RoundedConversionFactor
        {
            // The factor rounded to 7 decimals, the same precision GetExtendedOrderUnit uses for
            // its zero test.
            get { return EstMath.Round(this.ConversionFactor, 7); }
        }

        internal double NonzeroPriceFactor
        {
            get
            {
                // A zero or negative factor falls back to EstimateClientConstants.Double.One,
                // which keeps the divisions in OnPriceFactorChanged and
                // OnUnitPriceWithFactorChanged away from zero.
                if (this.PriceFactor > 0)
                {
                    return this.PriceFactor;
                }
                return EstimateClientConstants.Double.One;
            }
        }

        internal double MostPrecisePrice
        {
            get
            {
                EstimateItemCategoryValues currentValues = ((EstimateItemCategoryValues)base.CurrentValues);
                // The unrounded price is used only while it still rounds to Price at 3 decimals.
                // Example: unrounded 2.34567 with price 2.346 returns 2.34567; after the price
                // becomes 2.5 it returns 2.5.
                if ((currentValues.UnroundedPrice != 0) && EstMath.Round(currentValues.UnroundedPrice, 3).Equals(EstMath.Round(currentValues.Price, 3)))
                {
                    return currentValues.UnroundedPrice;
                }
                return currentValues.Price;
            }
        }

        internal double OriginalConversionFactor
        {
            get { return CurrentValues.OriginalConversionFactor; }
            set { SetPropertyValue(nameof(OriginalConversionFactor), ref CurrentValues.OriginalConversionFactor, value, OriginalValues.OriginalConversionFactor); }
        }

        internal ConversionFactorAdjustmentKind ConversionFactorAdjustmentKind
        {
            // Stored as a legacy string and converted on each get and set.
            get { return ConversionFactorAdjustmentKindConverter.ConvertFromLegacy(CurrentValues.ConversionFactorAdjustmentType); }
            set { string legacyValue = ConversionFactorAdjustmentKindConverter.ConvertToLegacy(value); SetPropertyValue(nameof(ConversionFactorAdjustmentKind), ref CurrentValues.ConversionFactorAdjustmentType, legacyValue, OriginalValues.ConversionFactorAdjustmentType); }
        }

        #endregion

        #region Methods

        internal static bool ShouldReadWithCurrencyConversion(EntityReadOptions readOptions)
        {
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(EstimateItemCostCategory), typeof(CurrencyConversionEntity), "CurrencyConversion");
        }

        /// <summary>
        /// Fields with public setters are reset through them, so their recalculations and change
        /// events run along the way; the remaining values are cleared directly in CurrentValues.
        /// </summary>
        internal override void ClearCategoryValuesInternal()
        {
            OrderUnit = null;
            JobCostCategory = string.Empty;
            JobCostCode = string.Empty;
            IsWastePercentApplicable = false;
            ConversionFactor = EstimateClientConstants.Double.Zero;
            ConversionOperator = ConversionOperator.Divide;
            RoundingDirection = RoundingDirection.None;
            RoundingPrecision = EstimateClientConstants.Double.Zero;
            UnitPrice = EstimateClientConstants.Double.Zero;
            UnitPriceLastModifiedAt = null;
            Subcategory = null;
            IsTaxable = false;
            UnitToJobCost = UnitToJobCost.None;
            PriceLink = 0;
            Amount = EstimateClientConstants.Double.Zero;
            ZeroScanAlgorithm = ZeroScanAlgorithm.IncompleteValue;
            IsAmountFixed = false;
            CurrentValues.AdjustmentType = string.Empty;
            CurrentValues.OriginalPrice = EstimateClientConstants.Double.Zero;
            CurrentValues.OriginalAmount = EstimateClientConstants.Double.Zero;
            CurrentValues.OriginalConversion = EstimateClientConstants.Double.Zero;
            CurrentValues.UnroundedPrice = EstimateClientConstants.Double.Zero;
            PriceFactor = EstimateClientConstants.Double.One;
            CurrentValues.CurrencyAbbrev = string.Empty;
            CurrentValues.CurrencyConversionFactor = EstimateClientConstants.Double.Zero;
            CurrentValues.ForeignCurrencyPrice = EstimateClientConstants.Double.Zero;
            CurrentValues.ForeignCurrencyAmount = EstimateClientConstants.Double.Zero;
            CurrentValues.ForeignCurrencyControlPrice = false;
            CurrentValues.OriginalFactor = 0;
        }

        internal override void SerializeToCurrentValues()
        {
            base.SerializeToCurrentValues();

            // Persist the currency conversion fetched during UI workflow.
            Entity.ExecuteIfNotNull(this.currencyConversion, () => { this.CurrencyConversion = this.currencyConversion; });
        }

        internal override void ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, EntityReadCacheSet readCache, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches)
        {
            base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCache, readCaches);
            // Captured before any read so the parent receives both the previous and the resolved
            // conversion.
            CurrencyConversionEntity originalCurrencyConversionEntityGet = this.currencyConversion;
            if ((readCache != null) && IsCurrencyConversionReadPending && ShouldReadWithCurrencyConversion(readOptions))
            {
                // During a bulk read the conversion is resolved through the shared cache by
                // abbreviation, unlike the getter's direct service read.
                this.CurrencyConversion = readCache.CurrencyConversionCache.Resolve(serviceStrategyFactory, this.ForeignCurrencyAbbreviation);
            }
            ParentEntity.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalCurrencyConversionEntityGet, this.currencyConversion, readCaches);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            base.VisitRelatedEntities(visitor);
            // The visitor may substitute the entity through the callback, which assigns through
            // the setter.
            visitor.VisitEntity(currencyConversion, delegate (CurrencyConversionEntity e) { this.CurrencyConversion = e; });
        }

        /// <summary>
        /// Does nothing when already calculating, which ends a chain. Example: a fixed amount of
        /// 500 at order quantity 25 sets the factored price to 20; unfixed, order quantity 25 at
        /// factored price 12 sets the amount to 300.
        /// </summary>
        internal void CalculateAndSetPriceOrAmount(bool isCalculating)
        {
            if (!isCalculating)
            {
                if (this.IsAmountFixed)
                {
                    SetUnitPriceWithFactor(CalculateNewPrice(this.Amount), isCalculating: true);
                }
                else
                {
                    SetAmount(CalculateNewAmount(), isCalculating: true);
                }
            }
        }

        internal double CalculatrenlaVioQuantityWithWaste()
        {
            if (!IsWastePercentApplicable)
            {
                // Without waste, the parent's takeoff quantity is used as is.
                return ParentEntity.TakeoffQuantity;
            }
            else
            {
                return ParentEntity.TakeoffQuantityWithWaste;
            }
        }

        internal double CalculateUnitPriceWithFactor()
        {
            // Multiplies by NonzeroPriceFactor, so an unset factor leaves the price unchanged.
            return UnitPrice * NonzeroPriceFactor;
        }

        internal double CalculateBaseUnfactoredPrice()
        {
            // The same precision rule as MostPrecisePrice, comparing against UnitPrice.
            double unroundedPrice = CurrentValues.UnroundedPrice;
            if ((unroundedPrice != 0) && EstMath.Round(unroundedPrice, 3).Equals(EstMath.Round(UnitPrice, 3)))
            {
                return unroundedPrice;
            }
            return UnitPrice;
        }

        internal override UnitEntity GetExtendedOrderUnit()
        {
            // The order unit is reported when the conversion factor is nonzero at 7 decimals or
            // its name differs from the takeoff unit ignoring case. Otherwise the takeoff unit is
            // reported when the category carries a price, an amount or the applicable flag, and
            // null when it carries none of these.
            if (EstMath.Round(ConversionFactor, 7) != EstimateClientConstants.Double.Zero ||
                IsConversionApplicable(ParentEntity.TakeoffUnit?.Name, OrderUnit?.Name))
            {
                return OrderUnit;
            }
            if (CalculateBaseUnfactoredPrice() != EstimateClientConstants.Double.Zero || Amount != EstimateClientConstants.Double.Zero || IsApplicable)
            {
                return ParentEntity.TakeoffUnit;
            }
            return null;
        }

        internal double GetFactoredPrice()
        {
            double priceFactor = NonzeroPriceFactor;
            EstimateItemCategoryValues currentValues = ((EstimateItemCategoryValues)base.CurrentValues);
            // A usable unrounded price is factored without rounding. Example: unrounded 2.34567,
            // price 2.346 and factor 1.1 give 2.580237.
            if ((currentValues.UnroundedPrice != 0) && EstMath.CompareDoubles(EstMath.Round(currentValues.UnroundedPrice, 3), currentValues.Price) == 0)
            {
                return currentValues.UnroundedPrice * priceFactor;
            }
            // Round off the existing unit price to 3 decimals as factoring on the rounded off fields results in a thousandths precision(which exceeds EST precision) and leads to precision difference.
            if (!priceFactor.Equals(EstimateClientConstants.Double.One))
            {
                // Round off
                return EstMath.Round(currentValues.Price * priceFactor, 3);
            }
            // When the factor equals One and no unrounded price applies, the stored price is
            // returned unchanged; otherwise, for example, price 2.5 and factor 1.07 give 2.675.
            return currentValues.Price;
        }

        /// <summary>
        /// Validates the specified property and adds any validation results to the collection.
        /// </summary>
        /// <param name="propertyName">The name of the property to validate.</param>
        /// <param name="results">The collection receiving the validation results.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // OriginalConversionFactor is checked first, then the base validates its own
            // properties.
            CategoryConversionFactorValidator.TryValidateProperty(propertyName, nameof(OriginalConversionFactor), true, OriginalConversionFactor, results);
            base.TryValidateProperty(propertyName, results);
        }

        /// <summary>
        /// Called when the <see cref="ConversionFactor"/> property has changed.
        /// </summary>
        /// <param name="isCalculating">True if we are in a calculation.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnConversionFactorChanged(bool isCalculating)
        {
            // Skipped while the base is inverting the factor, and when conversion does not apply,
            // since CalculateOrderQuantity then ignores the factor.
            if (IsInvertingConversionFactor || !IsConversionFactorApplicable)
            {
                return;
            }

            // Price or amount follows the new order quantity before the derived properties are
            // announced.
            CalculateAndSetPriceOrAmount(isCalculating);
            RaisePropertyChangedEvent(nameof(OrderQuantity));
            RaisePropertyChangedEvent(nameof(BaseAmount));
        }

        /// <summary>
        /// Calculates the order quantity.
        /// </summary>
        /// <param name="nonzeroProductivityFactor">The nonzero productivity factor.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected double CalculateOrderQuantity(double nonzeroProductivityFactor)
        {
            if (!IsCategoryApplicable)
            {
                return EstimateClientConstants.Double.Zero;
            }

            double takeoffQuantityWithWaste = this.TakeoffQuantityWithWaste;
            // Without conversion, order quantity equals takeoff quantity with waste.
            if (!IsConversionFactorApplicable)
            {
                return takeoffQuantityWithWaste;
            }

            if (EstMath.IsZero(this.ConversionFactor) || EstMath.IsZero(takeoffQuantityWithWaste))
            {
                // A zero factor or zero quantity yields zero instead of dividing by zero in the
                // Divide case.
                return EstimateClientConstants.Double.Zero;
            }

            if (EstMath.IsZero(nonzeroProductivityFactor))
            {
                // A zero productivity factor is treated as One.
                nonzeroProductivityFactor = EstimateClientConstants.Double.One;
            }

            // Example with takeoff 100, factor 4 and productivity 1: Multiply gives 100 × 4 / 1 =
            // 400, Divide gives 100 / (4 × 1) = 25.
            switch (ConversionOperator)
            {
                case ConversionOperator.Multiply:
                    takeoffQuantityWithWaste *= this.ConversionFactor / nonzeroProductivityFactor;
                    break;
                case ConversionOperator.Divide:
                    takeoffQuantityWithWaste = takeoffQuantityWithWaste / (this.ConversionFactor * nonzeroProductivityFactor);
                    break;
            }
            return takeoffQuantityWithWaste;
        }

        /// <summary>
        /// Calculates the order quantity.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual double CalculateOrderQuantity()
        {
            // Passes One as the productivity factor; overriding types can supply their own.
            return CalculateOrderQuantity(EstimateClientConstants.Double.One);
        }

        /// <summary>
        /// Called when the <see cref="OrderQuantity"/> property has changed.
        /// </summary>
        /// <param name="orderQuantity">The new order quantity.</param>
        /// <param name="isCalculating">True if we are in a calculation.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnOrderQuantityChanged(double orderQuantity, bool isCalculating)
        {
            // Order quantity is not stored, so an edit back-solves the conversion factor that
            // would produce it.
            SetConversionFactor(CalculateNewConversion(orderQuantity, this.ConversionFactor), isCalculating);
        }

        /// <summary>
        /// Sets the value of the <see cref="ConversionFactor"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void SetConversionFactor(double value, bool isCalculating)
        {
            using (ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                // The change handler runs only when SetPropertyValue reports a change, so
                // assigning the same factor triggers no recalculation.
                if (SetPropertyValue(nameof(ConversionFactor), ref this.CurrentValues.ConversionFactor, value, this.OriginalValues.ConversionFactor))
                {
                    OnConversionFactorChanged(isCalculating);
                }
            }
        }

        /// <summary>
        /// Called when the <see cref="ItemCostCategory.OrderUnit"/> property has changed.
        /// </summary>
        /// <param name="isConversionFactorApplicableChanged">True if the <see cref="ItemCostCategory.IsConversionFactorApplicable"/> property changed value in this operation.</param>
#pragma warning disable CA1061 // Do not hide base class methods
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void OnOrderUnitChanged(bool isConversionFactorApplicableChanged)
#pragma warning restore CA1061 // Do not hide base class methods
        {
            base.OnOrderUnitChanged(isConversionFactorApplicableChanged);
            // Price or amount is recalculated only when the order unit change flipped whether
            // conversion applies.
            if (isConversionFactorApplicableChanged)
            {
                CalculateAndSetPriceOrAmount(isCalculating: false);
                RaisePropertyChangedEvent(nameof(OrderQuantity));
                RaisePropertyChangedEvent(nameof(BaseAmount));
            }
        }

        /// <summary>
        /// Called when the <see cref="ItemCostCategory.ConversionOperator"/> property has changed.
        /// </summary>
        /// <param name="isConversionFactorApplicableChanged">True if the <see cref="ItemCostCategory.IsConversionFactorApplicable"/> property changed value in this operation.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnConversionOperatorChanged(bool isConversionFactorApplicableChanged)
        {
            base.OnConversionOperatorChanged(isConversionFactorApplicableChanged);

            // Nothing is recalculated while the base is inverting the conversion factor.
            if (IsInvertingConversionFactor)
            {
                return;
            }

            // Recalculates when applicability flipped in either direction, or when conversion
            // still applies, because the operator alters order quantity.
            if ((isConversionFactorApplicableChanged) || IsConversionFactorApplicable)
            {
                CalculateAndSetPriceOrAmount(isCalculating: false);
                RaisePropertyChangedEvent(nameof(OrderQuantity));
                RaisePropertyChangedEvent(nameof(BaseAmount));
            }
        }

        /// <summary>
        /// Calculates the new conversion factor for this category item.
        /// </summary>
        /// <param name="orderQuantity"></param>
        /// <param name="originalConversion"></param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected double CalculateNewConversion(double orderQuantity, double originalConversion)
        {
            double takeoffQuantityWithWaste = this.TakeoffQuantityWithWaste;

            // With no takeoff quantity, or no conversion in use, the current factor is kept.
            if (EstMath.IsZero(takeoffQuantityWithWaste) || !IsConversionFactorApplicable)
            {
                return originalConversion;
            }

            var conversionFactor = EstimateClientConstants.Double.Zero;

            // A zero order quantity sets the factor to zero.
            if (EstMath.IsZero(orderQuantity))
            {
                return conversionFactor;
            }

            // Inverse of CalculateOrderQuantity with productivity 1. Example with takeoff 100 and
            // order quantity 25: Divide gives 100 / 25 = 4, Multiply gives 25 / 100 = 0.25.
            switch (ConversionOperator)
            {
                case ConversionOperator.Multiply:
                    conversionFactor = orderQuantity / takeoffQuantityWithWaste;
                    break;
                case ConversionOperator.Divide:
                    conversionFactor = takeoffQuantityWithWaste / orderQuantity;
                    break;
            }

            // Negative results are clamped to zero.
            return conversionFactor <= EstimateClientConstants.Double.Zero ? EstimateClientConstants.Double.Zero : conversionFactor; //#115028
        }
        #endregion

        #region Private Helper Methods
        private static bool IsConversionApplicable(string takeoffUnit, string orderUnit)
        {
            // Compared ignoring case; a null or empty order unit never counts as a conversion.
            return !string.IsNullOrEmpty(orderUnit) && string.Compare(takeoffUnit, orderUnit, StringComparison.OrdinalIgnoreCase) != 0;
        }

        private void OnIsWastePercentApplicableChanged()
        {
            // The recalculation and events are skipped when the parent's waste percent is not
            // positive.
            if (this.ParentEntity.WastePercent > 0)
            {
                CalculateAndSetPriceOrAmount(false);
                RaisePropertyChangedEvent(nameof(TakeoffQuantityWithWaste));
                RaisePropertyChangedEvent(nameof(OrderQuantity));
                RaisePropertyChangedEvent(nameof(BaseAmount));
            }
        }

        private void SetOrderQuantity(double value, bool isCalculating)
        {
            using (ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                // Compared against the derived quantity, since nothing is stored for it.
                double originalOrderQuantity = this.OrderQuantity;

                if (EstMath.IsNotEqual(value, originalOrderQuantity))
                {
                    RaisePropertyChangedEvent(nameof(OrderQuantity));
                    OnOrderQuantityChanged(value, isCalculating);
                }
            }
        }

        private void SetUnitPrice(double value, bool isCalculating)
        {
            using (ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                if (SetPropertyValue(nameof(UnitPrice), ref this.CurrentValues.Price, value, this.OriginalValues.Price))
                {
                    // Records local time and resets UnroundedPrice to the new price, discarding
                    // any earlier, more precise value.
                    UnitPriceLastModifiedAt = DateTime.Now;
                    CurrentValues.UnroundedPrice = CurrentValues.Price;
                    OnUnitPriceChanged(isCalculating);
                }
            }
        }

        private void OnUnitPriceChanged(bool isCalculating)
        {
            if (!isCalculating)
            {
                // Only direct edits recompute the amount; the events below are raised in both
                // cases.
                SetAmount(CalculateNewAmount(), isCalculating: true);
            }
            RaisePropertyChangedEvent(nameof(BaseAmount));
            RaisePropertyChangedEvent(nameof(UnitPriceWithFactor));
            RaisePropertyChangedEvent(nameof(UnitPriceWithCityCostIndex));
        }

        private void SetPriceFactor(double value, bool isCalculating)
        {
            using (ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                if (SetPropertyValue(nameof(PriceFactor), ref this.CurrentValues.Factor, value, this.OriginalValues.Factor))
                {
                    RaisePropertyChangedEvent(nameof(CityCostIndexPriceFactor));
                    OnPriceFactorChanged(isCalculating);
                }
            }
        }

        private void OnPriceFactorChanged(bool isCalculating)
        {
            if (!isCalculating)
            {
                if (this.IsAmountFixed)
                {
                    // With a fixed amount, the stored price is solved so that price times factor
                    // equals amount over order quantity. Example: amount 600, order quantity 25
                    // and factor 1.2 give 20.
                    SetUnitPrice(CalculateNewPrice(this.Amount) / NonzeroPriceFactor, isCalculating: true);
                }
                else
                {
                    // With an unfixed amount, the amount follows the new factored price.
                    SetAmount(CalculateNewAmount(), isCalculating: true);
                }
            }

            RaisePropertyChangedEvent(nameof(UnitPriceWithFactor));
            RaisePropertyChangedEvent(nameof(UnitPriceWithCityCostIndex));
        }

        private void SetUnitPriceWithFactor(double value, bool isCalculating)
        {
            using (ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                // Compared against the derived factored price, since it is not stored.
                double originalUnitPriceWithFactor = this.UnitPriceWithFactor;

                if (EstMath.IsNotEqual(value, originalUnitPriceWithFactor))
                {
                    RaisePropertyChangedEvent(nameof(UnitPriceWithFactor));
                    RaisePropertyChangedEvent(nameof(UnitPriceWithCityCostIndex));
                    OnUnitPriceWithFactorChanged(value, isCalculating);
                }
            }
        }

        private void OnUnitPriceWithFactorChanged(double unitPriceWithPriceFactor, bool isCalculating)
        {
            // The edit lands on the unit price, divided by the factor, when the new value or the
            // current price is zero or the factor is effectively One. Otherwise the price is kept
            // and the factor absorbs the change. Example: price 10, factor 1.2 and new value 15
            // give factor 1.5.
            if (EstMath.IsZero(unitPriceWithPriceFactor) || EstMath.IsZero(this.UnitPrice) || EstMath.IsEqual(NonzeroPriceFactor, EstimateClientConstants.Double.One))
            {
                SetUnitPrice(unitPriceWithPriceFactor / NonzeroPriceFactor, isCalculating);
            }
            else
            {
                SetPriceFactor(unitPriceWithPriceFactor / UnitPrice, isCalculating);
            }
        }

        private void OnBaseAmountChanged(double baseAmount)
        {
            // The guard requires a time-type order unit and nonzero takeoff quantity, factor,
            // amount and price. The order quantity is then set through its public setter, which
            // back-solves the conversion factor.
            if (IsConversionFactorApplicable && (this.OrderUnit != null) && OrderUnit.IsTimeType
                && (ParentEntity != null) && EstMath.IsNotZero(ParentEntity.TakeoffQuantity)
                && EstMath.IsNotZero(this.ConversionFactor) && EstMath.IsNotZero(baseAmount) && EstMath.IsNotZero(UnitPrice))
            {
                // Adjust Order Qty only when the conversion factor is != 0
                // TRICKY : isCalculating is set to false because we are triggering change event from Unit price changed event. Change event is not persisted until OnUnitPriceChanged is completed, even if this method is
                // called from OnUnitPriceChanged.
                this.OrderQuantity = baseAmount / UnitPrice;
            }
            else
            {
                // case MKE#47415 : Unit Price should be changed in accordance with the Base Amount since the Order Quantity is 0 and cannot be changed yet.
                // and it may be edited on the next lines (Order Quantity and Conversion Factor)
                UnitPrice = CalculateNewPrice(baseAmount);
            }
            // Raise the base and unit costs of the item
            RaisePropertyChangedEvent(nameof(BaseUnitCost));
            // Both cost figures derive from the amount, so they are announced after either branch.
            RaisePropertyChangedEvent(nameof(UnitCost));
            // Raise the total amount and total unit costs on the parent item for this category item.
            ParentEntity.RaisePropertyChangedEvent(nameof(EstimateItemEntity.TotalAmount));
            // Totals on the parent item also depend on this category's amount.
            ParentEntity.RaisePropertyChangedEvent(nameof(EstimateItemEntity.TotalUnitCost));
        }

        private void SetAmount(double value, bool isCalculating)
        {
            using (ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                // Recalculation runs only when SetPropertyValue reports that the amount changed.
                if (SetPropertyValue(nameof(Amount), ref this.CurrentValues.Amount, value, this.OriginalValues.Amount))
                {
                    OnAmountChanged(isCalculating);
                }
            }
        }

        private void OnAmountChanged(bool isCalculating)
        {
            if (!isCalculating)
            {
                // Example: amount 300 with factored price 12 sets order quantity to 25, which in
                // turn changes the conversion factor.
                if (IsConversionFactorApplicable && (this.OrderUnit != null) && OrderUnit.IsTimeType
                    && (ParentEntity != null) && EstMath.IsNotZero(ParentEntity.TakeoffQuantity)
                    && EstMath.IsNotZero(this.ConversionFactor) && EstMath.IsNotZero(this.Amount) && EstMath.IsNotZero(UnitPrice))
                {
                    // Adjust Order Qty only when the conversion factor is != 0
                    SetOrderQuantity(this.Amount / this.UnitPriceWithFactor, isCalculating: true);
                }
                else
                {
                    // case MKE#47415 : Unit Price should be changed in accordance with the Amount since the Order Quantity is 0 and cannot be changed yet.
                    // and it may be edited on the next lines (Order Quantity and Conversion Factor)
                    SetUnitPriceWithFactor(CalculateNewPrice(this.Amount), isCalculating: true);
                }
            }
            // Unit cost and the parent totals are announced even when isCalculating suppressed the
            // recalculation.
            RaisePropertyChangedEvent(nameof(UnitCost));
            ParentEntity.RaisePropertyChangedEvent(nameof(EstimateItemEntity.TotalAmount));
            ParentEntity.RaisePropertyChangedEvent(nameof(EstimateItemEntity.TotalUnitCost));
        }

        private void OnBaseUnitCostChanged(double baseUnitCost)
        {
            // With zero takeoff quantity, the edit is ignored.
            if (EstMath.IsZero(ParentEntity.TakeoffQuantity))
            {
                return;
            }

            // Example: takeoff 50 and base unit cost 2.5 give a base amount of 125, rounded to 2
            // decimals.
            double newAmount = ParentEntity.TakeoffQuantity * baseUnitCost;
            BaseAmount = EstMath.Round(newAmount, 2);
        }

        private void OnUnitCostChanged(double unitCost)
        {
            if (EstMath.IsZero(ParentEntity.TakeoffQuantity))
            {
                return;
            }

            // Example: takeoff 40 and unit cost 3 set the amount to 120, rounded to 2 decimals.
            double newAmount = ParentEntity.TakeoffQuantity * unitCost;
            Amount = EstMath.Round(newAmount, 2);
        }

        private double CalculateBaseAmount()
        {
            // Uses the stored amount when the price is zero; otherwise order quantity times the
            // unfactored price. Example: 25 × 10 = 250.
            return EstMath.Round(EstMath.IsZero(UnitPrice) ? Amount : OrderQuantity * UnitPrice, 2);
        }

        private double CalculateBaseUnitCost()
        {
            if (EstMath.IsZero(ParentEntity.TakeoffQuantity))
            {
                return EstimateClientConstants.Double.Zero;
            }

            double cost = BaseAmount / ParentEntity.TakeoffQuantity;
            // Negative costs are reported as zero.
            return cost <= EstimateClientConstants.Double.Zero ? EstimateClientConstants.Double.Zero : cost;
        }

        private double CalculateUnitCost()
        {
            // Zero takeoff quantity yields zero instead of dividing by zero.
            if (EstMath.IsZero(ParentEntity.TakeoffQuantity))
            {
                return EstimateClientConstants.Double.Zero;
            }

            double cost = Amount / ParentEntity.TakeoffQuantity;
            // Negative costs are reported as zero.
            return cost <= EstimateClientConstants.Double.Zero ? EstimateClientConstants.Double.Zero : cost;
        }

        private double CalculateNewPrice(double amount)
        {
            double orderQty = this.OrderQuantity;

            // With no order quantity there is nothing to divide by, so the price becomes zero.
            if (EstMath.IsZero(orderQty))
            {
                return EstimateClientConstants.Double.Zero;
            }

            double newPrice = amount / orderQty;
            // Example: amount 500 and order quantity 25 give 20; negative results are clamped to
            // zero.
            return newPrice <= EstimateClientConstants.Double.Zero ? EstimateClientConstants.Double.Zero : newPrice;
        }

        private double CalculateNewAmount()
        {
            // Uses the factored price. Example: order quantity 25 and factored price 12 give 300.
            return EstMath.Round(OrderQuantity * UnitPriceWithFactor, 2);
        }
        #endregion
    }
}
