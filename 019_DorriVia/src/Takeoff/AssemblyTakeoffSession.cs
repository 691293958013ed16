/*
 * Takes off an assembly pass by pass, adding formula-engine quantities to estimate items and
 * recording each step in a takeoff audit. One constructor copies a standard database assembly into
 * a new estimate assembly and links its items. The other reuses an estimate assembly and finds the
 * matching standard database assembly by name. Between passes, callers can set select-at-takeoff
 * items, substitute items or load missing ones. DoEvaluateVariables stores the assembly factor
 * that DoAddPass later writes into the pass audit. DoAddPass walks the details in ordinal order,
 * adds rounded quantities and advances PassCount, and writing sends the assembly plus any
 * substituted stored items.
 */
namespace DorriVia.Takeoff
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DorriVia.Algorithms;
    using DorriVia.Data;
    using DorriVia.Resources;

    /// <summary>
    /// Represents a take off session used for performing an assembly take off.
    /// </summary>
    /// <remarks>
    /// A standard database assembly is copied into a new estimate assembly; an estimate assembly
    /// is taken off again in place. Each pass adds the quantities of the assembly's item, item
    /// table and select-at-takeoff details and of the assembly itself.
    /// </remarks>
    public sealed class AssemblyTakeoffSession : TakeoffSession
    {
        /// <summary>Items taken out of the assembly by <see cref="SubstituteItem"/> that are stored and must be deleted.</summary>
        private readonly List<Entity> deletedItems = new List<Entity>();

        /// <summary>The standard database assembly the formula engine evaluates against (0 if none).</summary>
        private readonly int standardDBAssemblyId;

        /// <summary>The assembly factor returned by the last variable evaluation.</summary>
        private double assemblyFactor = 1;

        /// <summary>
        /// Initializes a new <see cref="AssemblyTakeoffSession"/> that takes off a copy of a standard database assembly.
        /// </summary>
        public AssemblyTakeoffSession(StandardDBAssemblyEntity assembly, TakeoffSessionCache cache)
            : base(cache, AssemblyTakeoffSession.CreateAuditEntity(assembly))
        {
            // Groups are rejected before anything is copied, so a failed check leaves no partial
            // estimate assembly behind.
            if (assembly.IsGroup)
            {
                throw new ArgumentException(Strings.AssemblyTakeoffGroupsNotSupportedMsg, nameof(assembly));
            }

            if (assembly.IsEntityStateDeletedOrDeletePending)
            {
                throw new ArgumentException(Strings.AssemblyDeletedOrPendingDeleteMsg, nameof(assembly));
            }

            // A null ConnectionInfo is accepted; only a non-null connection that differs from the
            // session's standard database connection is rejected.
            if (assembly.ConnectionInfo != null && assembly.ConnectionInfo != this.StandardDBConnectionInfo)
            {
                throw new ArgumentException(Strings.AssemblyTakeoffSessionMismatchedStandardDBConnectionInfo, nameof(assembly));
            }

            // The source id is kept so the formula engine later evaluates the copy's calculations
            // against the assembly it came from.
            this.standardDBAssemblyId = assembly.Id;
            // The strategy factory is disposed as soon as the copy exists; the copy uses the
            // cache's deep copy map and standard database read caches.
            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                this.Assembly = assembly.CopyToEstimateAssemblyEntity(strategyFactory, this.Cache.DeepCopyMap, this.Cache.StandardDBReadCaches);
            }

            // The link is set on the assembly and on every copied item, so the whole copy points
            // back to the same standard database.
            this.Assembly.StandardDBLinkInternal = this.StandardDBLink;
            var items = this.Assembly.GetEstimateItemEntities();
            foreach (var item in items)
            {
                item.StandardDBLinkInternal = this.StandardDBLink;
            }

            this.SetupNewEstimateItems(items);
            this.Assembly.SetLoadedDetailItemAssembly();
            // A fresh copy is recorded as an added assembly, whereas an estimate assembly reloads
            // its existing items into the audit instead.
            this.AuditBuilder.AddAssembly(this.PassCount, this.Assembly);
        }

        /// <summary>
        /// Initializes a new <see cref="AssemblyTakeoffSession"/> that takes off an assembly already in the estimate.
        /// </summary>
        public AssemblyTakeoffSession(EstimateAssemblyEntity assembly, TakeoffSessionCache cache)
            : base(cache, AssemblyTakeoffSession.CreateAuditEntity(assembly))
        {
            if (assembly.IsEntityStateDeletedOrDeletePending)
            {
                throw new ArgumentException(Strings.AssemblyDeletedOrPendingDeleteMsg, nameof(assembly));
            }

            if (assembly.ConnectionInfo != null && assembly.ConnectionInfo != this.EstimateConnectionInfo)
            {
                throw new ArgumentException(Strings.AssemblyTakeoffSessionMismatchedEstimateConnectionInfo, nameof(assembly));
            }

            this.Assembly = assembly;
            // Without a standard database connection, standardDBAssemblyId stays 0.
            if (this.StandardDBConnectionInfo != null)
            {
                // The lookup is by assembly name; when no standard database assembly has that
                // name, the id falls back to 0 on the next line.
                var standardDBAssembly = new StandardDBAssemblyService(this.StandardDBConnectionInfo).ReadAssembly(assembly.Name);
                this.standardDBAssemblyId = standardDBAssembly?.Id ?? 0;
            }

            this.Assembly.SetLoadedDetailItemAssembly();
            this.AuditBuilder.ReloadItems(this.PassCount, this.Assembly);
        }

        /// <summary>
        /// Gets the estimate assembly being taken off.
        /// </summary>
        public EstimateAssemblyEntity Assembly { get; }

        /// <summary>
        /// Returns the items of all the assembly's details.
        /// </summary>
        public override EstimateItemEntityCollection GetItems()
        {
            this.VerifyNotDisposed();
            // DoAddPass also calls this to snapshot quantities before a pass, so it must return
            // every item the pass can change.
            return this.Assembly.GetEstimateItemEntities();
        }

        /// <summary>
        /// Gets the select-at-takeoff details of the assembly that are not deleted.
        /// </summary>
        public IEnumerable<EstimateAssemblySelectAtTakeoffDetailEntity> GetActiveSelectAtTakeoffDetails()
        {
            this.VerifyNotDisposed();
            // ToList returns a snapshot, so details added or deleted later do not change a list
            // the caller already holds.
            return this.Assembly.Details.OfType<EstimateAssemblySelectAtTakeoffDetailEntity>()
                .Where(detail => !detail.IsEntityStateDeletedOrDeletePending).ToList();
        }

        /// <summary>
        /// Sets the item that the next passes take off for a select-at-takeoff detail; <c>null</c> clears it.
        /// </summary>
        public void SetSelectAtTakeoffPassItem(EstimateAssemblySelectAtTakeoffDetailEntity detail, StandardDBItemEntity item)
        {
            this.VerifyNotDisposed();
            if (detail == null)
            {
                throw new ArgumentNullException(nameof(detail));
            }

            // Only details of this assembly are accepted; a detail from another session's assembly
            // raises an error instead of being changed.
            if (!this.Assembly.Details.Contains(detail))
            {
                throw new ArgumentException(Strings.ItemNotInTakeoffSessionErrorMsg, nameof(detail));
            }

            // Clearing returns before a strategy factory is created, and the next passes skip this
            // detail.
            if (item == null)
            {
                detail.SelectAtTakeoffPassItem = null;
                return;
            }

            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                // The copy is not yet in the detail's Items; GetOrAddDetailItem adds it during a
                // pass only if no item with the same codes is already there.
                var passItem = this.CopyToEstimateItemEntity(strategyFactory, item);
                passItem.Assembly = this.Assembly;
                detail.SelectAtTakeoffPassItem = passItem;
            }
        }

        /// <summary>
        /// Replaces an item of the assembly by a copy of a standard database item, which keeps the
        /// replaced item's takeoff quantity.
        /// </summary>
        public EstimateItemEntity SubstituteItem(EstimateItemEntity originalItem, StandardDBItemEntity newItem)
        {
            this.VerifyNotDisposed();
            if (originalItem == null)
            {
                throw new ArgumentNullException(nameof(originalItem));
            }

            if (newItem == null)
            {
                throw new ArgumentNullException(nameof(newItem));
            }

            EstimateItemEntity substitute;
            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                substitute = this.CopyToEstimateItemEntity(strategyFactory, newItem);
            }

            // The copy is swapped in before its fields are set; if the original is in no detail,
            // the exception is thrown and the copy is discarded.
            if (!this.ReplaceItem(originalItem, substitute))
            {
                throw new ArgumentException(Strings.ItemNotInTakeoffSessionErrorMsg, nameof(originalItem));
            }

            substitute.Assembly = this.Assembly;
            // The substitute inherits the quantity taken off so far, and its hours are then
            // recalculated from that quantity.
            substitute.TakeoffQuantity = originalItem.TakeoffQuantity;
            this.CalculateHours(substitute);
            // Only an item with a positive Id is marked deleted and queued, so the write removes
            // it; an item with an Id of zero or less is simply dropped from the assembly.
            if (originalItem.Id > 0)
            {
                originalItem.Delete();
                this.deletedItems.Add(originalItem);
            }

            // The audit keeps the original's codes and quantity, because the original is no longer
            // reachable from the assembly.
            this.AuditBuilder.SubstituteItem(this.PassCount, substitute, originalItem.PhaseCode, originalItem.ItemCode, originalItem.TakeoffQuantity);
            return substitute;
        }

        /// <summary>
        /// Gives the assembly's item details that have no item (for example, items left out of the
        /// estimate at zero quantity) a new copy of their standard database item.
        /// </summary>
        public void LoadMissingItems()
        {
            this.VerifyNotDisposed();
            // A detail qualifies only if it is not deleted, has no item entity and still has an
            // item code to look up.
            var details = this.Assembly.Details.OfType<EstimateAssemblyItemDetailEntity>()
                .Where(detail => !detail.IsEntityStateDeletedOrDeletePending && detail.ItemEntity == null && !string.IsNullOrEmpty(detail.ItemCodeInternal))
                .ToList();
            // With nothing to load, or with no standard database connection, the method returns
            // without opening a strategy factory.
            if (details.Count == 0 || this.StandardDBConnectionInfo == null)
            {
                return;
            }

            using (var strategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
            {
                // codes is built in the same order as details, so codes[index] always belongs to
                // details[index] in the loop below.
                var codes = details.Select(detail => new PhaseCodeItemCode(detail.PhaseCode, detail.ItemCodeInternal)).ToList();
                // All codes are read in one batch through the session cache rather than one read
                // per detail.
                var standardDBItems = this.Cache.ReadOrGetItems(strategyFactory, this.Cache.GetStandardDBReadCache(), codes);
                for (int index = 0; index < details.Count; index++)
                {
                    // A code the standard database lacks, or that maps to null, leaves its detail
                    // without an item and raises no error.
                    if (standardDBItems.TryGetValue(codes[index], out StandardDBItemEntity standardDBItem) && standardDBItem != null)
                    {
                        var item = this.CopyToEstimateItemEntity(strategyFactory, standardDBItem);
                        item.Assembly = this.Assembly;
                        details[index].ItemEntity = item;
                        this.AuditBuilder.AddItem(this.PassCount, item);
                    }
                }
            }
        }

        internal override void DoAddPass(IServiceStrategyFactory serviceStrategyFactory)
        {
            // Quantities are captured before the pass so it can be undone.
            Dictionary<int, double> itemQuantities = ActionTakeoffQuantitiesMap.GetItemQuantities(this.GetItems());
            // The pass works under the next number, and PassCount advances only at the end, so a
            // pass that throws does not count.
            int passNumber = this.PassCount + 1;

            this.Cache.AccessFormulaEngine(this.standardDBAssemblyId, formulaEngine =>
            {
                // Details run in Ordinal order and deleted ones are skipped, so table and
                // calculation results follow the assembly's layout.
                foreach (var detail in this.Assembly.Details.OrderBy(d => d.Ordinal).Where(d => !d.IsEntityStateDeletedOrDeletePending).ToList())
                {
                    // An item detail whose item is missing adds nothing; LoadMissingItems can give
                    // it one before the pass.
                    if (detail is EstimateAssemblyItemDetailEntity itemDetail && itemDetail.ItemEntity != null)
                    {
                        this.AddQuantity(itemDetail.ItemEntity, formulaEngine.CalculateQuantity(this.standardDBAssemblyId, detail.FormattedCalculation));
                    }
                    else if (detail is EstimateAssemblyItemTableDetailEntity tableDetail)
                    {
                        // The engine picks the table row for the current variables and returns its
                        // item, calculation and quantity.
                        string phaseCode = tableDetail.PhaseCode;
                        // The engine fills in itemCode; if it stays empty, no table row applied
                        // and this detail adds nothing.
                        string itemCode = string.Empty;
                        string calculation = detail.FormattedCalculation;
                        double quantity = formulaEngine.CalculateItemTable(this.WriteZeroQuantityItems, this.standardDBAssemblyId, detail.Ordinal, ref phaseCode, ref itemCode, ref calculation);
                        if (!string.IsNullOrEmpty(itemCode))
                        {
                            // An item already in the table detail with the same codes is reused,
                            // so repeated passes accumulate on it; otherwise a standard database
                            // copy is added and audited under this pass.
                            var item = this.GetOrAddDetailItem(serviceStrategyFactory, tableDetail.Items, phaseCode, itemCode, null,
                                added => this.AuditBuilder.AddItemTableItem(passNumber, added, tableDetail.ItemTableName));
                            this.AddQuantity(item, quantity);
                        }
                    }
                    else if (detail is EstimateAssemblySelectAtTakeoffDetailEntity selectDetail && selectDetail.SelectAtTakeoffPassItem != null)
                    {
                        var passItem = selectDetail.SelectAtTakeoffPassItem;
                        // The first pass adds the pass item itself; later passes with the same
                        // codes reuse it, while a different pass item adds a new entry.
                        var item = this.GetOrAddDetailItem(serviceStrategyFactory, selectDetail.Items, passItem.PhaseCode, passItem.ItemCode, passItem,
                            added => this.AuditBuilder.AddSelectAtTakeoffItem(passNumber, added));
                        this.AddQuantity(item, formulaEngine.CalculateQuantity(this.standardDBAssemblyId, detail.FormattedCalculation));
                    }
                }

                // The assembly quantity is rounded per pass before accumulating; for example,
                // 2.34567 adds 2.346.
                this.Assembly.AssemblyQuantity += EstMath.Round(formulaEngine.CalculateAssemblyQuantity(), 3);
                return 0;
            });

            // assemblyFactor is the value stored by the last DoEvaluateVariables, so variables
            // should be evaluated before a pass.
            int auditPassId = this.AuditBuilder.AddPass(passNumber, this.Assembly, this.TakeoffVariables, this.assemblyFactor, this.QuantityMultiplier);
            // The pre-pass quantities are filed under the new audit pass id so that this pass can
            // be undone later.
            this.ActionTakeoffQuantitiesMap.AddActionItemQuantities(auditPassId, itemQuantities);
            this.PassCount = passNumber;
        }

        /// <summary>
        /// Adds an item to the assembly on a new item detail after its last one.
        /// </summary>
        internal override void AddItem(EstimateItemEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            var detail = new EstimateAssemblyItemDetailEntity
            {
                ParentEntity = this.Assembly,
                Ordinal = this.Assembly.Details.Count == 0 ? 1 : this.Assembly.Details.Max(d => d.Ordinal) + 1,
                PhaseCode = item.PhaseCode,
                ItemCodeInternal = item.ItemCode,
                ItemEntity = item,
            };
            this.Assembly.Details.AddIgnoreReadOnly(detail);
            item.Assembly = this.Assembly;
            // The addition is audited under the current pass count, as it happens between passes.
            this.AuditBuilder.AddItem(this.PassCount, item);
        }

        internal override List<Entity> OnBeforeGetEntitiesToWrite(IServiceStrategyFactory serviceStrategyFactory)
        {
            // Deleted substituted items are sent alongside the assembly because they are no longer
            // reachable from its details.
            var entities = new List<Entity> { this.Assembly };
            entities.AddRange(this.deletedItems);
            return entities;
        }

        internal override void OnAfterWriteEntities(IServiceStrategyFactory serviceStrategyFactory)
        {
            // The list is cleared only after a successful write, so a failed write keeps the
            // deletions queued for the next attempt.
            this.deletedItems.Clear();
            this.Cache.AddEstimateAssemblyName(serviceStrategyFactory, this.Assembly.Name);
        }

        protected override void DoEvaluateVariables()
        {
            this.Cache.AccessFormulaEngine(this.standardDBAssemblyId, formulaEngine =>
            {
                // The current factor is passed in and the result replaces it through the out
                // argument, so each evaluation starts from the previous one.
                FormulaSession.EvaluateAndUpdateAssemblyVariables(
                    this.TakeoffVariables,
                    this.Assembly.Details.Where(d => !d.IsEntityStateDeletedOrDeletePending),
                    formulaEngine,
                    this.EstimateCoverPageInfo.ExpectedDuration,
                    this.EstimateCoverPageInfo.JobSize2,
                    this.QuantityMultiplier,
                    this.WriteZeroQuantityItems,
                    this.Assembly.Calculation,
                    this.assemblyFactor,
                    out this.assemblyFactor,
                    this.standardDBAssemblyId);
                return 0;
            });
        }

        private static TakeoffAuditEntity CreateAuditEntity(AssemblyEntity assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // An estimate assembly that was taken off before continues its own audit.
            return (assembly as EstimateAssemblyEntity)?.TakeoffAudit ?? new TakeoffAuditEntity
            {
                AuditType = TakeoffAuditType.AssemblyTakeoff,
                DetailLevel = TakeoffAuditDetailLevel.Detail,
            };
        }

        /// <summary>
        /// The pass quantity is rounded to 3 decimals and added to the quantity of earlier passes.
        /// </summary>
        private void AddQuantity(EstimateItemEntity item, double quantity)
        {
            // PreviousTakeoffQuantity keeps the value before this pass; for example, 10 plus
            // 2.3456 gives a previous value of 10 and a new one of 12.346.
            item.PreviousTakeoffQuantity = item.TakeoffQuantity;
            item.TakeoffQuantity += EstMath.Round(quantity, 3);
            this.CalculateHours(item);
        }

        /// <summary>
        /// The detail's item with the given codes, or a new one (the given item, or a copy of the
        /// standard database item) added to the detail's items.
        /// </summary>
        private EstimateItemEntity GetOrAddDetailItem(IServiceStrategyFactory serviceStrategyFactory, EstimateItemEntityCollection items,
            string phaseCode, string itemCode, EstimateItemEntity newItem, Action<EstimateItemEntity> onAdded)
        {
            // Items are matched by phase code and item code together, and the first match is
            // returned.
            var item = items.FirstOrDefault(i => i.PhaseCode == phaseCode && i.ItemCode == itemCode);
            if (item != null)
            {
                return item;
            }

            if (newItem == null)
            {
                var code = new PhaseCodeItemCode(phaseCode, itemCode);
                var standardDBItems = this.Cache.ReadOrGetItems(serviceStrategyFactory, this.Cache.GetStandardDBReadCache(), new List<PhaseCodeItemCode> { code });
                // A code that the engine chose but the standard database lacks stops the pass with
                // an exception.
                if (!standardDBItems.TryGetValue(code, out StandardDBItemEntity standardDBItem) || standardDBItem == null)
                {
                    throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Item not found: {0} {1}", phaseCode, itemCode));
                }

                newItem = this.CopyToEstimateItemEntity(serviceStrategyFactory, standardDBItem);
            }

            // Both the given item and a fresh copy are tied to this assembly before being added
            // and reported through onAdded.
            newItem.Assembly = this.Assembly;
            items.AddIgnoreReadOnly(newItem);
            onAdded(newItem);
            return newItem;
        }

        private bool ReplaceItem(EstimateItemEntity originalItem, EstimateItemEntity substitute)
        {
            // The first detail holding the item wins: item details are compared by reference, and
            // table and select details by IndexOf on their Items.
            foreach (var detail in this.Assembly.Details)
            {
                if (detail is EstimateAssemblyItemDetailEntity itemDetail && itemDetail.ItemEntity == originalItem)
                {
                    itemDetail.ItemEntity = substitute;
                    return true;
                }

                var items = (detail as EstimateAssemblyItemTableDetailEntity)?.Items ?? (detail as EstimateAssemblySelectAtTakeoffDetailEntity)?.Items;
                int index = items?.IndexOf(originalItem) ?? -1;
                if (index >= 0)
                {
                    items.ReplaceAtIgnoreReadOnly(index, substitute);
                    return true;
                }
            }

            // False means no detail held the item, which makes SubstituteItem throw.
            return false;
        }
    }
}
