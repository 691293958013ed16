namespace DorriVia.Takeoff
{
    using System;
    using System.Collections.Generic;
    using DorriVia.Algorithms;
    using DorriVia.Data;

    /// <summary>
    /// Represents a take off session used for performing an item take off.
    /// </summary>
    /// <remarks>
    /// Use an instance of this class to take off a collection of items into an item
    /// collection or directly into an estimate.
    /// </remarks>
    public sealed class ItemTakeoffSession : TakeoffSession
    {
        /// <summary>
        /// Internally holds the items to be placed into the estimate based upon associated
        /// take off variables.
        /// </summary>
        private readonly EstimateItemEntityCollection estimateItems = new EstimateItemEntityCollection();

        /// <summary>
        /// Initializes a new <see cref="ItemTakeoffSession"/> instance.
        /// </summary>
        /// <param name="cache">Instance of the <see cref="TakeoffSessionCache"/>.</param>
        public ItemTakeoffSession(TakeoffSessionCache cache)
            : base(cache, ItemTakeoffSession.CreateAuditEntity())
        {
            // The collection is read-only to callers, who can edit item quantities but not add or
            // remove items. Items are added only through AddItem.
            this.estimateItems.IsReadOnlyInternal = true;
        }

        /// <summary>
        /// Returns a collection of all items in take off. This function allows modifying individual item quantities. They will then
        /// get applied to the takeoff when <see cref="TakeoffSession.AddItem"/> is called.
        /// </summary>
        /// <returns>A collection of all items in take off.</returns>
        /// <exception cref="InvalidOperationException">
        /// Thrown if this instance has been disposed
        /// </exception>
        public override EstimateItemEntityCollection GetItems()
        {
            this.VerifyNotDisposed();
            return this.estimateItems;
        }

        internal override void DoAddPass(IServiceStrategyFactory serviceStrategyFactory)
        {
            // The quantities are captured before the loop changes them, so the action takeoff map
            // records values from before this pass.
            EstimateItemEntityCollection items = this.GetItems();

            // Get quantities before we update the item quantities
            Dictionary<int, double> itemQuantities = ActionTakeoffQuantitiesMap.GetItemQuantities(items);

            // Update item quantities
            foreach (EstimateItemEntity item in items)
            {
                if (!string.IsNullOrEmpty(item.FormulaName))
                {
                    string encodedFormula = FormulaEntity.EncodeFormula(item.FormulaName);
                    // The formula is evaluated with the current variable values. The rounded
                    // result is added to any quantity from earlier passes rather than replacing
                    // it.
                    double quantity = this.Cache.AccessFormulaEngine(null, (ISdkFormulaEngine formulaEngine) => formulaEngine.CalculateQuantity(0, encodedFormula));
                    // Rounding to 3 decimals, for example 12.34567 to 12.346, keeps the stored
                    // quantity and the audit values matching.
                    quantity = EstMath.Round(quantity, 3);
                    // The prior quantity is saved before the increment so each pass's contribution
                    // can be worked out.
                    item.PreviousTakeoffQuantity = item.TakeoffQuantity;
                    item.TakeoffQuantity += quantity;
                    // Hours are recalculated after the quantity changes, because they depend on
                    // it.
                    this.CalculateHours(item);
                }
            }

            // The pass is audited under the next number. PassCount advances only after the audit
            // and the action map succeed, so a failure leaves it unchanged.
            int passNumber = this.PassCount + 1;
            int auditPassId = this.AuditBuilder.AddPass(passNumber, items, this.TakeoffVariables, this.QuantityMultiplier);

            //ad item quantities for action takeoffs
            this.ActionTakeoffQuantitiesMap.AddActionItemQuantities(auditPassId, itemQuantities);

            this.PassCount = passNumber;
        }

        internal override void AddItem(EstimateItemEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            this.estimateItems.AddIgnoreReadOnly(item);
            // Audit records tie the item to the current pass count, which is the number of the
            // last completed pass.
            this.AuditBuilder.AddItem(this.PassCount, item);
        }

        protected override void DoEvaluateVariables()
        {
            EstimateItemEntityCollection items = this.GetItems();
            List<string> encodedFormulas = new List<string>();
            foreach (EstimateItemEntity item in items)
            {
                string formula = item.FormulaName;
                if (!string.IsNullOrEmpty(formula))
                {
                    encodedFormulas.Add(FormulaEntity.EncodeFormula(formula));
                }
            }

            // Unlike preview, this uses the estimate's expected duration, JobSize2, the session
            // quantity multiplier and the zero-quantity setting.
            TakeoffDimensions takeoffDimensions = this.Cache.AccessFormulaEngine(null, formulaEngine => formulaEngine.GetTakeoffVariables(encodedFormulas, this.TakeoffVariables, this.EstimateCoverPageInfo.ExpectedDuration, this.EstimateCoverPageInfo.JobSize2, this.QuantityMultiplier, this.WriteZeroQuantityItems, 1, string.Empty, 0));

            // Update them into the session variable collection
            FormulaSession.UpdateVariableCollection(this.TakeoffVariables, takeoffDimensions.TakeoffVariableCollection);
        }

        private static TakeoffAuditEntity CreateAuditEntity()
        {
            return new TakeoffAuditEntity()
            {
                AuditType = TakeoffAuditType.ItemTakeoff,
                DetailLevel = TakeoffAuditDetailLevel.Detail,
            };
        }
    }
}
