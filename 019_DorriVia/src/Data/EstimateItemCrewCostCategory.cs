/*
 * Holds the crew-related cost values for one estimate item category: man hours, resource count,
 * productivity factor, crew prices and a rate table that loads lazily. Stored values live in
 * CurrentValues, with OriginalValues used for change tracking. Order quantity, conversion factor
 * and productivity factor are tied together, so setting ProductivityWithFactor or
 * BaseOrderQuantity updates the stored conversion or productivity factor rather than a field of
 * its own. CalculateCrew uses the rate table's hour settings, then computes resource count, man
 * hours and crew prices from the parent item's crew. Setters that trigger follow-up changes do
 * their work inside the parent entity's delayed property-changed notifier, so nested updates share
 * one notification scope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// This class represents an <see cref="EstimateItemEntity"/>'s cost property for a crewed-type cost category, i.e. Labor, Subcontract, or Operator.
    /// </summary>
    /// <design>This class should be rarely, if ever, instantiated by clients.  It should only be instantiated during the entity reading process.</design>
    public abstract class EstimateItemCrewCostCategory : EstimateItemCostCategory
    {
        /// <summary>
        /// Backing field for RateTable; it can stay null while CurrentValues.RateTableId already
        /// holds a key, which is what makes a lazy or cached read pending.
        /// </summary>
        private RateTableEntity rateTable;

        /// <summary>
        /// True only when options are given and they ask for the RateTable relation of this type to
        /// be read along with it; null options never trigger the read.
        /// </summary>
        internal static bool ShouldReadWithRateTable(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(EstimateItemCrewCostCategory), typeof(RateTableEntity), nameof(RateTable));
        }

        internal EstimateItemCrewCostCategory(EstimateItemEntity parentEntity, EstimateItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the manhours.
        /// </summary>
        /// <value>The manhours.</value>
        public double ManHours
        {
            // Reads the stored value directly; it changes only through the internal setter,
            // normally from CalculateCrew or CalculateHours.
            get
            {
                return CurrentValues.ManHours;
            }

            internal set
            {
                using (this.ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    // OnManHoursChanged runs only when SetPropertyValue reports a real change, so
                    // CrewHours is raised once per actual change.
                    if (this.SetPropertyValue(nameof(this.ManHours), ref this.CurrentValues.ManHours, value, this.OriginalValues.ManHours))
                    {
                        this.OnManHoursChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the crew hours.
        /// </summary>
        /// <value>The crew hours.</value>
        public double CrewHours
        {
            // Computed on every read from ManHours and ResourceCount, so it has no stored value
            // and its change events come from those two setters.
            get { return this.CalculateCrewHours(); }
        }

        /// <summary>
        /// Gets or sets the number of resources needed for the crew.
        /// </summary>
        public double ResourceCount
        {
            get
            {
                return CurrentValues.Count;
            }

            internal set
            {
                using (this.ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    // A changed resource count raises CrewHours, because CrewHours is derived from
                    // it.
                    if (this.SetPropertyValue(nameof(this.ResourceCount), ref this.CurrentValues.Count, value, this.OriginalValues.Count))
                    {
                        this.OnResourceCountChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the base order quantity.
        /// </summary>
        /// <value>The base order quantity.</value>
        /// <remarks>The base order quantity is the quantity directly from the takeoff unit, before factoring in the productivity factor.
        /// For example, if the takeoff quantity is 100 units of something, but the estimated quantity is 32 hours, the productivity factor is 3.125.
        /// In this case, the base order quantity is 100.</remarks>
        public double BaseOrderQuantity
        {
            // The order quantity with a productivity factor of 1.0, so the factor is left out of
            // the result.
            get
            {
                return this.CalculateBaseOrderQuantity();
            }

            set
            {
                using (this.ParentEntity.CreateDelayedPropertyChangedNotifier())
                {
                    // Compares against the computed value, not a stored one; if the new value
                    // matches, nothing is raised and the conversion factor stays as it is.
                    double oldValue = this.BaseOrderQuantity;

                    if (value.IsNotEqual(oldValue))
                    {
                        this.RaisePropertyChangedEvent(nameof(this.BaseOrderQuantity));
                        // The base quantity has no field of its own, so it is kept by solving for
                        // a new ConversionFactor that yields it.
                        this.OnBaseOrderQuantityChanged(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the conversion factor with city cost index.
        /// </summary>
        /// <value>The conversion factor with city cost index.</value>
        public double ConversionFactorWithCityCostIndex
        {
            // Alias of ProductivityWithFactor; both names are raised together wherever either
            // changes.
            get { return this.ProductivityWithFactor; }
            set { this.ProductivityWithFactor = value; }
        }

        /// <summary>
        /// Gets or sets the productivity with city cost index factored into the productivity.
        /// </summary>
        /// <value>The productivity factor with city cost index.</value>
        public double ProductivityWithFactor
        {
            get
            {
                // Computed from ConversionFactor and the productivity factor on every read.
                return this.CalculateProductivityWithFactor();
            }

            set
            {
                // Public sets pass isCalculating as false; calculation paths call
                // SetProductivityWithFactor directly with their own flag.
                this.SetProductivityWithFactor(value, false);
            }
        }

        /// <summary>
        /// Gets or sets the city cost index factor.
        /// </summary>
        /// <value>The city cost index productivity factor.</value>
        public double CityCostIndexProductivityFactor
        {
            get
            {
                // Alias of ProductivityFactor with the same stored value; SetProductivityFactor
                // raises both names.
                return this.ProductivityFactor;
            }

            internal set
            {
                this.ProductivityFactor = value;
            }
        }

        /// <summary>
        /// Gets or sets the productivity factor.
        /// </summary>
        /// <value>The productivity factor.</value>
        public double ProductivityFactor
        {
            get
            {
                return CurrentValues.ProductivityFactor;
            }

            set
            {
                // Goes through SetProductivityFactor so the price or amount is recalculated and
                // dependent properties are raised.
                this.SetProductivityFactor(value, false);
            }
        }

        /// <summary>
        /// Gets or sets the crew total price.
        /// </summary>
        /// <value>The crew total price.</value>
        public double CrewTotalPrice
        {
            get
            {
                return CurrentValues.CrewTotalPrice;
            }

            internal set
            {
                // Set without follow-up logic; CalculateCrew also copies this value into
                // UnitPrice.
                this.SetPropertyValue(nameof(this.CrewTotalPrice), ref this.CurrentValues.CrewTotalPrice, value, this.OriginalValues.CrewTotalPrice);
            }
        }

        /// <summary>
        /// Gets or sets the crew base price.
        /// </summary>
        /// <value>The crew base price.</value>
        public double CrewBasePrice
        {
            get
            {
                return CurrentValues.CrewBasePrice;
            }

            internal set
            {
                this.SetPropertyValue(nameof(this.CrewBasePrice), ref this.CurrentValues.CrewBasePrice, value, this.OriginalValues.CrewBasePrice);
            }
        }

        /// <summary>
        /// Gets or sets the rate table.
        /// </summary>
        /// <value>The rate table.</value>
        public RateTableEntity RateTable
        {
            get
            {
                // Clears the cached entity through CheckEntityDeleted before the lazy-read check,
                // so a table known to be deleted can be read again by key.
                this.rateTable = Entity.CheckEntityDeleted(this.rateTable);

                // Lazy read: a service call on first access when only the key is known and the
                // parent allows lazy reading; the setter then stores both the entity and its key.
                if (this.IsRateTableReadPending)
                {
                    var crewService = new CrewService(this.ParentEntity.ConnectionInfo);
                    this.RateTable = crewService.ReadRateTableById(this.CurrentValues.RateTableId);
                }

                return this.rateTable;
            }

            internal set
            {
                // Stores the entity and its key in one step, so RateTableId in CurrentValues
                // follows the assigned table; a null table gives whatever key GetKey returns for
                // null.
                this.SetPropertyValue(nameof(this.RateTable), ref this.rateTable, value, ref this.CurrentValues.RateTableId, () => this.OriginalValues.RateTableId, RateTableEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the rate table read is pending.
        /// </summary>
        public bool IsRateTableReadPending
        {
            // Pending means a key exists, no entity has been loaded yet and lazy reading is
            // enabled on the parent; a key of 0 is treated as no rate table.
            get { return (this.RateTableId != 0) && (this.rateTable == null) && this.ParentEntity.IsLazyReadingEnabled; }
        }

        internal int RateTableId
        {
            get
            {
                // When an entity is loaded, its key is taken as the source of truth and copied
                // back into CurrentValues before returning.
                if (this.rateTable != null)
                {
                    this.RateTableId = RateTableEntity.GetKey(this.rateTable);
                }

                return CurrentValues.RateTableId;
            }

            set
            {
                CurrentValues.RateTableId = value;
            }
        }
        #endregion

        #region NonPublic Properties

        internal bool IsProductivityFactorApplicable
        {
            // The factor applies only when the takeoff unit can be converted to the order unit and
            // the order unit is time based, for example hours.
            get { return UnitConversionHelper.IsConversionApplicable(this.ParentEntity.TakeoffUnit, this.OrderUnit) && this.OrderUnit.IsTimeType; }
        }

        internal double NonZeroProductivityFactor
        {
            get
            {
                // Falls back to 1.0 both when the factor does not apply and when the stored factor
                // is zero or negative, so callers can divide by the result.
                double productivityFactor = this.IsProductivityFactorApplicable ? this.ProductivityFactor : 1.0;

                return productivityFactor > 0.0 ? productivityFactor : 1.0;
            }
        }

        #endregion

        /// <summary>
        /// Differs from NonZeroProductivityFactor: it checks IsConversionFactorApplicable and a
        /// non-null order unit instead of unit convertibility. It returns 1.0 when the factor is
        /// not positive, conversion does not apply, or the order unit is missing or not time based.
        /// It is the factor used by every derived quantity in this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private double NonzeroProductivityFactor =>
            !(this.ProductivityFactor > 0.0) || !this.IsConversionFactorApplicable || this.OrderUnit == null || !this.OrderUnit.IsTimeType ?
                1.0 : this.ProductivityFactor;

        #region Public Methods

        /// <summary>
        /// Assigns a rate table and calculates the cost category.
        /// </summary>
        /// <param name="newRateTable">The new rate table.</param>
        /// <param name="hoursPerDay">The hours per day.</param>
        /// <param name="hoursPerWeek">The hours per week.</param>
        /// <param name="hoursPerMonth">The hours per month.</param>
        /// <param name="crewPricingMethod">The crew pricing method.</param>
        public void AssignRateTableAndCalculate(RateTableEntity newRateTable, double hoursPerDay, double hoursPerWeek, double hoursPerMonth, CrewPricingMethod crewPricingMethod)
        {
            // Assigning the table and recalculating in one notifier scope means listeners see the
            // new table and the prices it produces together.
            using (this.ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                this.RateTable = newRateTable;
                this.CalculateCrew(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);
            }
        }

        /// <summary>
        /// Validates the parent estimate item's crew and this cost category's rate table.
        /// </summary>
        /// <returns>The result of the crew rate table validation.</returns>
        public CrewRateTableValidationResult ValidateCrewAndRateTable()
        {
            // Without a crew on the parent item, a default result is returned and the rate table
            // is not checked.
            return this.ParentEntity.Crew != null ?
                this.ParentEntity.Crew.TryValidateRateTable(this.Category, this.RateTable) :
                new CrewRateTableValidationResult();
        }
        #endregion

        #region Non-Public Methods

        internal override void ClearCategoryValuesInternal()
        {
            base.ClearCategoryValuesInternal();

            // Going through the property setter, so resetting to 1.0 also recalculates price or
            // amount and raises the dependent properties.
            this.ProductivityFactor = 1.0;
            this.ConversionFactorAdjustmentKind = ConversionFactorAdjustmentKind.None;
            this.CurrentValues.OriginalConversionFactor = 0.0;
            this.CurrentValues.OriginalProductivityFactor = 0.0;
        }

        internal override void SerializeToCurrentValues()
        {
            base.SerializeToCurrentValues();

            // Assigning the loaded table to itself runs the setter, which writes its key into
            // CurrentValues before serialization; with no loaded table nothing changes.
            Entity.ExecuteIfNotNull(this.rateTable, () => this.RateTable = this.rateTable);
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            base.VisitRelatedEntities(visitor);

            // The callback lets the visitor swap in another instance of the rate table, and the
            // swap goes through the setter so the key stays in sync.
            visitor.VisitEntity(this.rateTable, e => this.RateTable = e);
        }

        internal override void ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, EntityReadCacheSet readCache, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches)
        {
            base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCache, readCaches);

            // The previous table is kept so the parent can compare the old and new related
            // entities after the read.
            RateTableEntity oldRateTable = this.rateTable;

            // Resolves through the shared read cache only when a cache exists, the key is known
            // but not loaded, and the options ask for rate tables; otherwise the field stays as it
            // was.
            if (readCache != null && this.IsRateTableReadPending && ShouldReadWithRateTable(readOptions))
            {
                this.RateTable = readCache.RateTableCache.Resolve(serviceStrategyFactory, this.RateTableId);
            }

            // The parent is called every time, even if no table was read, with both the old and
            // current rate table.
            this.ParentEntity.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, oldRateTable, this.rateTable, readCaches);
        }

        internal void CalculateCrew(double hoursPerDay, double hoursPerWeek, double hoursPerMonth, CrewPricingMethod crewPricingMethod)
        {
            // Rate table hour settings override the arguments only when they are positive; for
            // example, a table HoursPerDay of 10 replaces a passed 8, while a table value of 0
            // keeps 8.
            if (this.RateTable != null)
            {
                hoursPerDay = this.RateTable.HoursPerDay > 0.0 ? this.RateTable.HoursPerDay : hoursPerDay;
                hoursPerWeek = this.RateTable.HoursPerWeek > 0.0 ? this.RateTable.HoursPerWeek : hoursPerWeek;
                hoursPerMonth = this.RateTable.HoursPerMonth > 0.0 ? this.RateTable.HoursPerMonth : hoursPerMonth;
            }

            // Resource count must be set first because CalculateManHours and CalculateCrewPrice
            // both read ResourceCount.
            this.ResourceCount = this.CalculateResourceCount();
            this.ManHours = this.CalculateManHours(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);

            // Prices are zeroed when there is no crew or no crew detail has a resource in this
            // category; UnitPrice is then left unchanged.
            if ((this.ParentEntity.Crew == null) || !this.ParentEntity.Crew.Details.Any(detail => detail.CrewResource != null && detail.CrewResource.Category == this.Category))
            {
                this.CrewBasePrice = 0.0;
                this.CrewTotalPrice = 0.0;
            }
            else
            {
                // The same calculation runs twice, once limited to base price and once for the
                // total, and the total becomes the unit price.
                this.CrewBasePrice = this.CalculateCrewPrice(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod, true);
                this.CrewTotalPrice = this.CalculateCrewPrice(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod, false);

                this.UnitPrice = this.CrewTotalPrice;
            }
        }

        /// <summary>
        /// Same hour override as CalculateCrew, but only man hours are recalculated; resource count
        /// and prices keep their values.
        /// </summary>
        internal void CalculateHours(double hoursPerDay, double hoursPerWeek, double hoursPerMonth, CrewPricingMethod crewPricingMethod)
        {
            if (this.RateTable != null)
            {
                hoursPerDay = this.RateTable.HoursPerDay > 0.0 ? this.RateTable.HoursPerDay : hoursPerDay;
                hoursPerWeek = this.RateTable.HoursPerWeek > 0.0 ? this.RateTable.HoursPerWeek : hoursPerWeek;
                hoursPerMonth = this.RateTable.HoursPerMonth > 0.0 ? this.RateTable.HoursPerMonth : hoursPerMonth;
            }

            this.ManHours = this.CalculateManHours(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);
        }

        internal double GetFactoredConversion()
        {
            // A rounded factor of exactly -1.0 is passed through unchanged and never combined with
            // the productivity factor.
            if (!this.RoundedConversionFactor.Equals(-1.0))
            {
                var productivityFactor = this.NonZeroProductivityFactor;

                // The productivity factor scales the opposite way to the operator: with Multiply,
                // 100 and factor 2 give 50; with Divide they give 200.
                return this.ConversionOperator == ConversionOperator.Multiply ?
                    (this.RoundedConversionFactor / productivityFactor) :
                    (this.RoundedConversionFactor * productivityFactor);
            }

            return this.RoundedConversionFactor;
        }
        #endregion

        #region Non-Public Methods

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            base.TryValidateProperty(propertyName, results);

            ValueValidator.TryValidateProperty(propertyName, nameof(RateTable), results, () =>
            {
                // A message is produced only when a loaded table's category differs from this
                // category; a null table or an unloaded key produces none.
                return this.rateTable != null && rateTable.Category != this.Category
                    ? string.Format(System.Globalization.CultureInfo.CurrentCulture, ValidationStrings.InvalidRateTableNullOrNotCategory, this.Category)
                    : string.Empty;
            });
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnConversionFactorChanged(bool isCalculating)
        {
            base.OnConversionFactorChanged(isCalculating);

            // Productivity with factor is derived from the conversion factor, so both of its names
            // must be raised when the base conversion changes.
            this.RaisePropertyChangedEvent(nameof(this.ProductivityWithFactor));
            this.RaisePropertyChangedEvent(nameof(this.ConversionFactorWithCityCostIndex));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override double CalculateOrderQuantity()
        {
            // Applies the productivity factor to the order quantity, unlike BaseOrderQuantity,
            // which uses 1.0.
            return this.CalculateOrderQuantity(this.NonzeroProductivityFactor);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnOrderQuantityChanged(double orderQuantity, bool isCalculating)
        {
            // A new order quantity is turned into a new productivity-with-factor value, which then
            // splits into a conversion or productivity factor change.
            this.SetProductivityWithFactor(this.CalculateNewProductivityWithFactor(orderQuantity), isCalculating);
        }

        #endregion

        #region Private Methods

        private void OnBaseOrderQuantityChanged(double baseOrderQuantity)
        {
            // The current ConversionFactor is passed to CalculateNewConversion together with the
            // base quantity to produce the replacement factor.
            this.ConversionFactor = this.CalculateNewConversion(baseOrderQuantity, this.ConversionFactor);
        }

        private void SetProductivityFactor(double value, bool isCalculating)
        {
            using (this.ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                // Follow-ups run only on a real change, which keeps calls made while calculating
                // from recursing through the setter again.
                if (this.SetPropertyValue(nameof(this.ProductivityFactor), ref this.CurrentValues.ProductivityFactor, value, this.OriginalValues.ProductivityFactor))
                {
                    this.RaisePropertyChangedEvent(nameof(this.CityCostIndexProductivityFactor));
                    this.OnProductivityFactorChanged(isCalculating);
                }
            }
        }

        private void OnProductivityFactorChanged(bool isCalculating)
        {
            // The price or amount is recalculated before the events are raised, so listeners that
            // read it see the updated figures.
            this.CalculateAndSetPriceOrAmount(isCalculating);

            this.RaisePropertyChangedEvent(nameof(this.ProductivityWithFactor));
            this.RaisePropertyChangedEvent(nameof(this.ConversionFactorWithCityCostIndex));
            
            // Order quantity and base amount depend on the factor only when conversion applies, so
            // they are raised only in that case.
            if (this.IsConversionFactorApplicable)
            {
                this.RaisePropertyChangedEvent(nameof(this.OrderQuantity));
                this.RaisePropertyChangedEvent(nameof(this.BaseAmount));
            }
        }

        private void SetProductivityWithFactor(double value, bool isCalculating)
        {
            using (this.ParentEntity.CreateDelayedPropertyChangedNotifier())
            {
                // The comparison uses the computed value; an equal value raises nothing and
                // changes no stored factor.
                double oldValue = this.ProductivityWithFactor;

                if (value.IsNotEqual(oldValue))
                {
                    RaisePropertyChangedEvent(nameof(this.ProductivityWithFactor));
                    RaisePropertyChangedEvent(nameof(this.ConversionFactorWithCityCostIndex));
                    this.OnProductivityWithFactorChanged(value, isCalculating);
                }
            }
        }

        private void OnProductivityWithFactorChanged(double productivityWithFactor, bool isCalculating)
        {
            // When the new value or the conversion factor is zero, or the effective productivity
            // factor is 1.0, the productivity factor stays fixed and the conversion factor is
            // solved instead. With Multiply, a value of 40 and a factor of 1.0 store a conversion
            // factor of 40.
            if (productivityWithFactor.IsZero() || ConversionFactor.IsZero() || this.NonzeroProductivityFactor.IsEqual(1.0))
            {
                // Operators other than Multiply and Divide change nothing in either branch.
                switch (this.ConversionOperator)
                {
                    case ConversionOperator.Multiply:
                        this.SetConversionFactor(productivityWithFactor * this.NonzeroProductivityFactor, isCalculating);
                        break;

                    case ConversionOperator.Divide:
                        this.SetConversionFactor(productivityWithFactor / this.NonzeroProductivityFactor, isCalculating);
                        break;
                }
            }
            else
            {
                // Otherwise the conversion factor stays fixed and the productivity factor is
                // solved. With Multiply, a conversion of 100 and a new value of 40 give a factor
                // of 2.5. With Divide, a new value of 40 and a conversion of 100 give 0.4.
                switch (this.ConversionOperator)
                {
                    case ConversionOperator.Multiply:
                        this.SetProductivityFactor(ConversionFactor / productivityWithFactor, isCalculating);
                        break;

                    case ConversionOperator.Divide:
                        this.SetProductivityFactor(productivityWithFactor / this.ConversionFactor, isCalculating);
                        break;
                }
            }
        }

        private double CalculateBaseOrderQuantity()
        {
            return this.CalculateOrderQuantity(1.0);
        }

        private double CalculateProductivityWithFactor()
        {
            switch (this.ConversionOperator)
            {
                case ConversionOperator.Multiply:
                    // For example, a conversion factor of 100 with a productivity factor of 3.125
                    // gives 32 under Multiply and 312.5 under Divide.
                    return this.ConversionFactor / this.NonzeroProductivityFactor;

                case ConversionOperator.Divide:
                    return this.ConversionFactor * this.NonzeroProductivityFactor;

                default:
                    // Any other operator yields 0.0, which in turn makes a later set of a non-zero
                    // value take the conversion-solving branch.
                    return 0.0;
            }
        }

        private void OnManHoursChanged()
        {
            this.RaisePropertyChangedEvent(nameof(this.CrewHours));
        }

        private void OnResourceCountChanged()
        {
            this.RaisePropertyChangedEvent(nameof(this.CrewHours));
        }

        /// <summary>
        /// Calculates a new conversion factor including the productivity factor for the specified order quantity.
        /// </summary>
        /// <returns>The new conversion factor.</returns>
        private double CalculateNewProductivityWithFactor(double orderQuantity)
        {
            // Starts from the current productivity-with-factor value rather than the raw
            // conversion factor, so the productivity factor stays included.
            return this.CalculateNewConversion(orderQuantity, this.ProductivityWithFactor);
        }

        private double CalculateCrewPrice(double hoursPerDay, double hoursPerWeek, double hoursPerMonth, CrewPricingMethod crewPricingMethod, bool basePriceOnly)
        {
            // Without a crew there is nothing to price, so 0.0 is returned and the rate table is
            // not consulted.
            if (this.ParentEntity.Crew == null)
            {
                return 0.0;
            }

            // The hourly crew price from the rate table is averaged over the resource count by the
            // pricing method, then converted to a price per order or takeoff unit.
            return this.ParentEntity.Crew
                .CalculateHourlyCrewPrice(this.RateTable, hoursPerDay, hoursPerWeek, hoursPerMonth, basePriceOnly)
                .ConvertToAverageCrewPrice(this.OrderOrTakeoffUnit, this.ResourceCount, crewPricingMethod)
                .ConvertToPricePerUnit(this.OrderOrTakeoffUnit, hoursPerDay, hoursPerWeek, hoursPerMonth);
        }

        private double CalculateCrewHours()
        {
            // A new man-hour unit is built on every call so the conversion always treats ManHours
            // as man hours and uses the Average method, whatever the item's units are.
            var unit = new UnitEntity() { UnitType = UnitEntityType.ManHour };

            return this.ManHours.ConvertToCrewHours(unit, this.ResourceCount, CrewPricingMethod.Average);
        }

        private double CalculateManHours(double hoursPerDay, double hoursPerWeek, double hoursPerMonth, CrewPricingMethod crewPricingMethod)
        {
            // Order quantity is first turned into hours with the given hour settings, then into
            // man hours using the resource count and pricing method.
            return this.OrderQuantity
                .ConvertToHours(this.OrderOrTakeoffUnit, hoursPerDay, hoursPerWeek, hoursPerMonth)
                .ConvertToManHours(this.OrderOrTakeoffUnit, this.ResourceCount, crewPricingMethod);
        }

        private double CalculateResourceCount()
        {
            // No crew gives 0.0 resources, which then flows into the man-hour and price
            // calculations.
            return this.ParentEntity.Crew?.CalculateResourceCount(this.Category) ?? 0.0;
        }
        #endregion
    }
}
