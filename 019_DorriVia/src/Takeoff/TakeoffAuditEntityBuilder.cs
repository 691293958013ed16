/*
 * Builds and queries the audit trail of a takeoff by appending action entities to the wrapped
 * audit entity's Actions list, each with its own item and dimension children. The AddPass
 * overloads store an assembly factor, a quantity multiplier and variable values as dimensions of
 * one action. The pass-based getters later read those dimensions back through the static
 * AddPass-only overloads. The other Add, Substitute, Ignore and Reload methods record item
 * changes. Sequence numbers come from counters in this instance, seeded lazily from the entities
 * already present, so the same builder instance should be used for all additions to one audit
 * entity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DorriVia.Data;
using DorriVia.Resources;

namespace DorriVia.Takeoff
{
    /// <summary>
    /// Provides functionality to help construct and interrogate TakeoffAuditEntity instances.
    /// </summary>
    internal sealed class TakeoffAuditEntityBuilder
    {
        /// <summary>
        /// Fixed dimension name written for every quantity multiplier dimension; lookups find that
        /// dimension by its type, not by this name.
        /// </summary>
        private const string QuantityMultiplierName = "QUANTITY";
        /// <summary>
        /// Zero means not yet seeded. The first call to NextActionSequenceNumber seeds it from the
        /// highest sequence number already in the audit entity.
        /// </summary>
        private int lastActionSequenceNumber;
        /// <summary>
        /// Maps an action's SequenceNumber to the last dimension sequence number handed out for
        /// that action, so numbering continues across calls.
        /// </summary>
        private readonly Dictionary<int, int> lastDimensionSequenceNumberDictionary = new Dictionary<int, int>();
        /// <summary>
        /// Same scheme as the dimension map, but for item sequence numbers within an action.
        /// </summary>
        private readonly Dictionary<int, int> lastItemSequenceNumberDictionary = new Dictionary<int, int>();

        /// <summary>
        /// The entity is kept as given and every method reads or changes its Actions list.
        /// </summary>
        internal TakeoffAuditEntityBuilder(TakeoffAuditEntity entity)
        {
            AuditEntity = entity;
        }

        /// <summary>
        /// Gets the audit entity.
        /// </summary>
        internal TakeoffAuditEntity AuditEntity { get; }

        /// <summary>
        /// The most recently appended action, or null when the list is empty; AddItem uses it to
        /// decide whether to extend an existing action.
        /// </summary>
        private TakeoffAuditActionEntity CurrentAuditAction
        {
            get
            {
                var actions = AuditEntity.Actions;
                return actions.Count == 0 ? null : actions[actions.Count - 1];
            }
        }

        /// <summary>
        /// Parses the variables.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns></returns>
        internal static TakeoffVariableCollection GetVariables(TakeoffAuditActionEntity action)
        {
            // Only AddPass actions carry the variable, factor and multiplier dimensions read here,
            // so any other type is rejected.
            if (action.ActionType != TakeoffAuditActionType.AddPass)
                throw new ArgumentOutOfRangeException(nameof(action), Strings.ActionNotPassAction);

            var variables = new TakeoffVariableCollection();

            // Variables come back in the order their dimensions appear; assembly factor and
            // quantity multiplier dimensions are skipped.
            foreach (var qd in action.Dimensions)
            {
                if (qd.DimensionType == TakeoffAuditDimensionType.Variable)
                {
                    var variable = new TakeoffVariable { Name = qd.Name, Value = qd.Value };
                    variables.Add(variable);
                }
            }

            return variables;
        }

        /// <summary>
        /// Gets the assembly factor.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns></returns>
        internal static double GetAssemblyFactor(TakeoffAuditActionEntity action)
        {
            if (action.ActionType != TakeoffAuditActionType.AddPass)
                throw new ArgumentOutOfRangeException(nameof(action), Strings.ActionNotPassAction);

            // First throws InvalidOperationException when the action has no AssemblyFactor
            // dimension. The assembly AddPass overload skips that dimension when the assembly name
            // is empty, and the items overload never adds one.
            double? assemblyFactor = action.Dimensions.First(qd => qd.DimensionType == TakeoffAuditDimensionType.AssemblyFactor).Value;

            return assemblyFactor.Value;
        }

        /// <summary>
        /// Gets the quantity multiplier.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns></returns>
        internal static double GetQuantityMultiplier(TakeoffAuditActionEntity action)
        {
            if (action.ActionType != TakeoffAuditActionType.AddPass)
                throw new ArgumentOutOfRangeException(nameof(action), Strings.ActionNotPassAction);

            // Both AddPass overloads add a QuantityMultiplier dimension, so actions they create
            // satisfy this First call.
            double? quantityMultiplier = action.Dimensions.First(qd => qd.DimensionType == TakeoffAuditDimensionType.QuantityMultiplier).Value;

            return quantityMultiplier.Value;
        }

        /// <summary>
        /// Gets the assembly factor, or nothing as appropriate, for the specified pass.
        /// </summary>
        /// <param name="pass"></param>
        /// <returns></returns>
        internal double? GetAssemblyFactor(int pass)
        {
            // The first non-deleted action whose pass number matches is used whatever its type.
            // The static overload then throws if that action is not an AddPass. Null means no live
            // action has this pass number.
            foreach (var action in AuditEntity.Actions)
            {
                if (IsActionPass(action, pass))
                    return GetAssemblyFactor(action);
            }

            return null;
        }

        /// <summary>
        /// Gets the quantity multiplier, or nothing as appropriate, for the specified pass.
        /// </summary>
        /// <param name="pass"></param>
        /// <returns></returns>
        internal double? GetQuantityMultiplier(int pass)
        {
            // Same lookup as GetAssemblyFactor(int); null means no live action has this pass
            // number.
            foreach (var action in AuditEntity.Actions)
            {
                if (IsActionPass(action, pass))
                    return GetQuantityMultiplier(action);
            }

            return null;
        }

        /// <summary>
        /// Gets the variables for the specified pass.
        /// </summary>
        /// <param name="pass"></param>
        /// <returns></returns>
        internal TakeoffVariableCollection GetVariables(int pass)
        {
            // When no live action matches, an empty collection is returned rather than null.
            foreach (var action in AuditEntity.Actions)
            {
                if (IsActionPass(action, pass))
                    return GetVariables(action);
            }

            return new TakeoffVariableCollection();
        }

        /// <summary>
        /// Gets the maximum pass, or nothing as appropriate.
        /// </summary>
        /// <returns></returns>
        internal int? GetMaximumPass()
        {
            // Deleted or delete-pending actions are left out. Starting from int.MinValue lets the
            // result distinguish no live actions (null) from real pass numbers. For live passes 1,
            // 3 and 2 the result is 3.
            if (AuditEntity == null)
                return null;

            var maxPass = int.MinValue;

            foreach (var action in AuditEntity.Actions)
            {
                if (action.IsEntityStateDeletedOrDeletePending == false)
                    maxPass = Math.Max(maxPass, action.PassNumber);
            }

            return maxPass != int.MinValue ? maxPass : (int?)null;
        }

        /// <summary>
        /// Adds the pass.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="assembly">The estimate assembly.</param>
        /// <param name="variables">The variables.</param>
        /// <param name="assemblyFactor">The assembly factor.</param>
        /// <param name="quantityMultiplier">The quantity multiplier.</param>
        /// <returns></returns>
        internal int AddPass(int pass, EstimateAssemblyEntity assembly, IEnumerable<TakeoffVariable> variables,
            double assemblyFactor, double quantityMultiplier)
        {
            // The action's sequence number is assigned before any item or dimension is numbered,
            // because those per-action counters are keyed by it.
            var auditAction = new TakeoffAuditActionEntity
            {
                ActionType = TakeoffAuditActionType.AddPass,
                PassNumber = pass,
                SequenceNumber = NextActionSequenceNumber()
            };

            // Details returning null from GetEstimateItems are skipped. Each item is linked back
            // to the audit entity and snapshotted with its current and previous takeoff
            // quantities.
            foreach (var detail in assembly.Details)
            {
                var items = detail.GetEstimateItems();

                if (items == null)
                    continue;

                foreach (var item in items)
                {
                    item.TakeoffAudit = AuditEntity;

                    var auditItem = new TakeoffAuditItemEntity
                    {
                        ItemSource = item.ItemSource,
                        ItemEntity = item,
                        PhaseCode = item.PhaseCode,
                        ItemCode = item.ItemCode,
                        ItemQuantity = item.TakeoffQuantity,
                        PreviousItemQuantity = item.PreviousTakeoffQuantity,
                        SequenceNumber = NextItemSequenceNumber(auditAction)
                    };

                    auditAction.Items.Add(auditItem);
                }
            }

            // The assembly factor is recorded only when the assembly has a name, and the assembly
            // name becomes the dimension name.
            if (!string.IsNullOrEmpty(assembly.Name))
            {
                var dimension = new TakeoffAuditDimensionEntity
                {
                    DimensionType = TakeoffAuditDimensionType.AssemblyFactor,
                    Name = assembly.Name,
                    Value = assemblyFactor,
                    SequenceNumber = NextDimensionSequenceNumber(auditAction)
                };

                auditAction.Dimensions.Add(dimension);
            }

            // Dimension sequence numbers run on from the assembly factor's: with a named assembly
            // the factor is 1, the multiplier 2 and variables 3 onward; without one the multiplier
            // is 1.
            var quantityMultiplierDimension = new TakeoffAuditDimensionEntity
            {
                DimensionType = TakeoffAuditDimensionType.QuantityMultiplier,
                Name = QuantityMultiplierName,
                Value = quantityMultiplier,
                SequenceNumber = NextDimensionSequenceNumber(auditAction)
            };

            auditAction.Dimensions.Add(quantityMultiplierDimension);

            // A variable with no value is stored as 0, so GetVariables cannot tell an unset
            // variable from a zero one.
            foreach (var variable in variables)
            {
                var dimension = new TakeoffAuditDimensionEntity
                {
                    DimensionType = TakeoffAuditDimensionType.Variable,
                    Name = variable.Variable.Name,
                    Value = variable.Value ?? default(double),
                    SequenceNumber = NextDimensionSequenceNumber(auditAction)
                };

                auditAction.Dimensions.Add(dimension);
            }

            // The action is appended only after all its children are built, so CurrentAuditAction
            // never sees a half-filled pass.
            AuditEntity.Actions.Add(auditAction);

            // Returns whatever Id the new action holds at this point; nothing here assigns it.
            return auditAction.Id;
        }

        /// <summary>
        /// Adds the pass.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="items">The items.</param>
        /// <param name="variables">The variables.</param>
        /// <param name="quantityMultiplier">The quantity multiplier.</param>
        /// <returns></returns>
        internal int AddPass(int pass, IEnumerable<EstimateItemEntity> items, ICollection<TakeoffVariable> variables,
            double quantityMultiplier)
        {
            // Takes items directly instead of walking an assembly's details, and records no
            // assembly factor dimension.
            var auditAction = new TakeoffAuditActionEntity
            {
                ActionType = TakeoffAuditActionType.AddPass,
                PassNumber = pass,
                SequenceNumber = NextActionSequenceNumber()
            };

            foreach (var item in items)
            {
                item.TakeoffAudit = AuditEntity;

                var auditItem = new TakeoffAuditItemEntity
                {
                    ItemSource = item.ItemSource,
                    ItemEntity = item,
                    PhaseCode = item.PhaseCode,
                    ItemCode = item.ItemCode,
                    ItemQuantity = item.TakeoffQuantity,
                    PreviousItemQuantity = item.PreviousTakeoffQuantity,
                    SequenceNumber = NextItemSequenceNumber(auditAction)
                };

                auditAction.Items.Add(auditItem);
            }

            // The quantity multiplier is recorded whether or not there are variables, so every
            // pass stored here has a QuantityMultiplier dimension.
            var quantityMultiplierDimension = new TakeoffAuditDimensionEntity
            {
                DimensionType = TakeoffAuditDimensionType.QuantityMultiplier,
                Name = QuantityMultiplierName,
                Value = quantityMultiplier
            };
            auditAction.Dimensions.Add(quantityMultiplierDimension);

            // A null variable value is stored as 0, as in the other overload.
            foreach (var variable in variables)
            {
                var dimension = new TakeoffAuditDimensionEntity
                {
                    DimensionType = TakeoffAuditDimensionType.Variable,
                    Name = variable.Variable.Name,
                    Value = variable.Value ?? default(double)
                };
                auditAction.Dimensions.Add(dimension);
            }

            AuditEntity.Actions.Add(auditAction);

            return auditAction.Id;
        }

        /// <summary>
        /// Changes the quantity.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        internal int ChangeQuantity(int pass, EstimateItemEntity item)
        {
            // The note is built from the item's current and previous quantities before the action
            // is created. For phase P1, item I2 going from 3 to 5 it reads "Manual change to: P1
            // I2 Old = 3; New = 5".
            item.TakeoffAudit = AuditEntity;

            var plainTextItemNote = GetManualChangeNote(item);

            var auditAction = new TakeoffAuditActionEntity
            {
                ActionType = TakeoffAuditActionType.ChangeQuantity,
                PassNumber = pass,
                Note = plainTextItemNote,
                SequenceNumber = NextActionSequenceNumber()
            };

            // One audit item holding both quantities, so the change can be read without the note.
            var auditItem = new TakeoffAuditItemEntity
            {
                ItemSource = item.ItemSource,
                ItemEntity = item,
                PhaseCode = item.PhaseCode,
                ItemCode = item.ItemCode,
                ItemQuantity = item.TakeoffQuantity,
                PreviousItemQuantity = item.PreviousTakeoffQuantity,
                SequenceNumber = NextItemSequenceNumber(auditAction)
            };

            auditAction.Items.Add(auditItem);

            // ChangeQuantity actions, like AddPass actions, are candidates for UndoLastAction once
            // their state is Unchanged.
            AuditEntity.Actions.Add(auditAction);

            return auditAction.Id;
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="item">The item.</param>
        internal void AddItem(int pass, EstimateItemEntity item)
        {
            // Consecutive AddItem calls are grouped into one action. A new action is started only
            // when the list is empty or the last action is of another type. When grouping, the
            // pass argument is not used, so the item joins the existing action's pass.
            var action = CurrentAuditAction;

            if (action == null || action.ActionType != TakeoffAuditActionType.AddItem)
            {
                action = new TakeoffAuditActionEntity
                {
                    ActionType = TakeoffAuditActionType.AddItem,
                    PassNumber = pass,
                    SequenceNumber = NextActionSequenceNumber()
                };
                AuditEntity.Actions.Add(action);
            }

            item.TakeoffAudit = AuditEntity;

            // No quantities are recorded for added items, only their source and codes.
            var auditItem = new TakeoffAuditItemEntity
            {
                ItemSource = item.ItemSource,
                ItemEntity = item,
                PhaseCode = item.PhaseCode,
                ItemCode = item.ItemCode,
                SequenceNumber = NextItemSequenceNumber(action)
            };
            action.Items.Add(auditItem);
        }

        /// <summary>
        /// Adds the assembly.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="assembly">The assembly.</param>
        internal void AddAssembly(int pass, EstimateAssemblyEntity assembly)
        {
            // Always starts a new AddItem action, unlike AddItem, even if the last action has the
            // same type. All of the assembly's items go into it.
            var action = new TakeoffAuditActionEntity
            {
                ActionType = TakeoffAuditActionType.AddItem,
                PassNumber = pass,
                SequenceNumber = NextActionSequenceNumber()
            };

            foreach (var detail in assembly.Details)
            {
                var items = detail.GetEstimateItems();

                if (items == null)
                    continue;

                foreach (var item in items)
                {
                    item.TakeoffAudit = AuditEntity;

                    var auditItem = new TakeoffAuditItemEntity
                    {
                        ItemSource = item.ItemSource,
                        ItemEntity = item,
                        PhaseCode = item.PhaseCode,
                        ItemCode = item.ItemCode,
                        SequenceNumber = NextItemSequenceNumber(action)
                    };
                    action.Items.Add(auditItem);
                }
            }

            AuditEntity.Actions.Add(action);
        }

        /// <summary>
        /// Adds the item table item.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="item">The item.</param>
        /// <param name="itemTableName">Name of the item table.</param>
        internal void AddItemTableItem(int pass, EstimateItemEntity item, string itemTableName)
        {
            // Goes through the private AddItem overload, which always creates a separate action
            // and records the table name as the item source name.
            AddItem(pass, item, itemTableName);
        }

        /// <summary>
        /// Adds the select at take off item.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="item">The item.</param>
        internal void AddSelectAtTakeoffItem(int pass, EstimateItemEntity item)
        {
            // Uses the same private overload with a fixed source name, so each such item gets its
            // own action.
            AddItem(pass, item, "Enter select at t...");
        }

        /// <summary>
        /// Substitutes the item.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="newItem">The new item.</param>
        /// <param name="previousPhaseCode">The previous phase code.</param>
        /// <param name="previousItemCode">The previous item code.</param>
        /// <param name="previousTakeoffQuantity">The previous takeoff quantity.</param>
        internal void SubstituteItem(int pass, EstimateItemEntity newItem, string previousPhaseCode,
            string previousItemCode, double previousTakeoffQuantity)
        {
            // The audit item keeps the replacement's codes and quantity next to the previous codes
            // and quantity passed in, so both sides of the swap are stored on one row.
            newItem.TakeoffAudit = AuditEntity;

            var auditAction = new TakeoffAuditActionEntity
                              {
                                  ActionType = TakeoffAuditActionType.SubstituteItem,
                                  PassNumber = pass,
                                  SequenceNumber = NextActionSequenceNumber()
                              };

            var auditItem = new TakeoffAuditItemEntity
                            {
                                ItemSource = newItem.ItemSource,
                                ItemEntity = newItem,
                                PhaseCode = newItem.PhaseCode,
                                ItemCode = newItem.ItemCode,
                                ItemQuantity = newItem.TakeoffQuantity,
                                PreviousPhaseCode = previousPhaseCode,
                                PreviousItemCode = previousItemCode,
                                PreviousItemQuantity = previousTakeoffQuantity,
                                SequenceNumber = NextItemSequenceNumber(auditAction)
                            };

            auditAction.Items.Add(auditItem);

            AuditEntity.Actions.Add(auditAction);
        }

        /// <summary>
        /// Ignores the items.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="items">The items.</param>
        internal void IgnoreItems(int pass, ICollection<EstimateItemEntity> items)
        {
            // Null or empty input adds nothing, so no empty IgnoreItem action is recorded.
            if (items == null || items.Count == 0)
                return;

            var auditAction = new TakeoffAuditActionEntity
                              {
                                  ActionType = TakeoffAuditActionType.IgnoreItem,
                                  PassNumber = pass,
                                  SequenceNumber = NextActionSequenceNumber()
                              };

            foreach (var item in items)
            {
                item.TakeoffAudit = AuditEntity;

                // The item's codes are stored as previous codes and no ItemEntity is set, marking
                // the item as removed with the IgnoreItem remove type.
                var auditItem = new TakeoffAuditItemEntity
                                {
                                    ItemSource = item.ItemSource,
                                    RemoveType = TakeoffAuditItemRemoveType.IgnoreItem,
                                    PreviousPhaseCode = item.PhaseCode,
                                    PreviousItemCode = item.ItemCode,
                                    SequenceNumber = NextItemSequenceNumber(auditAction)
                                };

                auditAction.Items.Add(auditItem);
            }

            AuditEntity.Actions.Add(auditAction);
        }

        /// <summary>
        /// Reloads the items.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="assemblyEntity">The assemblyEntity.</param>
        internal void ReloadItems(int pass, EstimateAssemblyEntity assemblyEntity)
        {
            var auditAction = new TakeoffAuditActionEntity
            {
                ActionType = TakeoffAuditActionType.ReloadItem,
                PassNumber = pass,
                SequenceNumber = NextActionSequenceNumber()
            };

            // Collects the reloaded items that have a positive Id, keyed by Id, so earlier audit
            // items can be pointed at these instances.
            var existingItems = new Dictionary<int, EstimateItemEntity>();

            foreach (var detail in assemblyEntity.Details)
            {
                var items = detail.GetEstimateItems();
                if (items == null)
                    continue;

                foreach (var item in items)
                {
                    // Items with Id 0 or below are still audited but cannot be matched to earlier
                    // audit items.
                    if (item.Id > 0)
                        existingItems[item.Id] = item;

                    item.TakeoffAudit = AuditEntity;

                    var auditItem = new TakeoffAuditItemEntity
                    {
                        ItemSource = item.ItemSource,
                        ItemEntity = item,
                        PhaseCode = item.PhaseCode,
                        ItemCode = item.ItemCode,
                        ItemQuantity = item.TakeoffQuantity
                    };

                    auditAction.Items.Add(auditItem);
                }
            }

            // Runs before the new action is appended, so only audit items in actions already in
            // the list are rebound to the reloaded instances.
            SetAuditItemItems(existingItems);

            AuditEntity.Actions.Add(auditAction);
        }

        /// <summary>
        /// reloads the items.
        /// </summary>
        /// <param name="pass">The pass.</param>
        /// <param name="estimateItems">The estimate items.</param>
        internal void ReloadItems(int pass, IEnumerable<EstimateItemEntity> estimateItems)
        {
            // Unlike the assembly overload, earlier audit items are not rebound to these
            // instances.
            var auditAction = new TakeoffAuditActionEntity
            {
                ActionType = TakeoffAuditActionType.ReloadItem,
                PassNumber = pass,
                SequenceNumber = NextActionSequenceNumber()
            };

            foreach (var item in estimateItems)
            {
                item.TakeoffAudit = AuditEntity;

                var auditItem = new TakeoffAuditItemEntity
                {
                    ItemSource = item.ItemSource,
                    ItemEntity = item,
                    PhaseCode = item.PhaseCode,
                    ItemCode = item.ItemCode,
                    ItemQuantity = item.TakeoffQuantity
                };

                auditAction.Items.Add(auditItem);
            }

            AuditEntity.Actions.Add(auditAction);
        }

        /// <summary>
        /// Undoes the last action.
        /// </summary>
        /// <returns>The ID of the action.</returns>
        /// <remarks>The caller should ensure sure that there are undoable actions. Calling this method when there are
        /// no undoable actions will throw an InvalidOperationException.</remarks>
        internal int UndoLastAction()
        {
            // Only Unchanged AddPass and ChangeQuantity actions qualify; the last one in list
            // order is removed. Actions added since the entity was loaded or saved are not undone
            // here.
            var auditActionEntity = UndoableAuditActions().LastOrDefault();

            if (auditActionEntity == null)
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                    "This method should not be called when the undoable action count is zero."));

            // Removal only takes the action out of the in-memory list; what that means for stored
            // data depends on the entity layer.
            AuditEntity.Actions.Remove(auditActionEntity);

            return auditActionEntity.Id;
        }

        private static bool IsActionPass(TakeoffAuditActionEntity action, int pass)
        {
            // Deleted or delete-pending actions never match, so pass lookups ignore actions
            // already marked for removal.
            return action.PassNumber == pass && action.IsEntityStateDeletedOrDeletePending == false;
        }

        private static string GetManualChangeNote(EstimateItemEntity entity)
        {
            return string.Format(CultureInfo.CurrentCulture, "Manual change to: {0} {1} Old = {2}; New = {3}",
                new object[] { entity.PhaseCode, entity.ItemCode, entity.PreviousTakeoffQuantity, entity.TakeoffQuantity });
        }

        private IEnumerable<TakeoffAuditActionEntity> UndoableAuditActions()
        {
            // ToList takes a snapshot, so UndoLastAction can remove from Actions without changing
            // the sequence it is reading.
            var actions = AuditEntity.Actions.Where(a => a.EntityState == EntityState.Unchanged &&
                (a.ActionType == TakeoffAuditActionType.AddPass || a.ActionType == TakeoffAuditActionType.ChangeQuantity)).ToList();

            return actions;
        }

        private int NextActionSequenceNumber()
        {
            // Concat with 0 makes Max work on an empty list. For existing sequence numbers 3 and 7
            // the seed is 7 and the call returns 8. With no actions the seed stays 0, so it is
            // recomputed on the next call, which still gives 1.
            if (lastActionSequenceNumber == 0)
            {
                lastActionSequenceNumber = AuditEntity.Actions.Select(auditAction => auditAction.SequenceNumber).Concat(new[] { 0 }).Max();
            }

            return ++lastActionSequenceNumber;
        }

        private int NextDimensionSequenceNumber(TakeoffAuditActionEntity action)
        {
            // Counters are keyed by the action's sequence number, not by the action object. On
            // first use the counter starts from the highest number already on the action, or 0 for
            // a new action, so a new action's dimensions get 1, 2, 3 and so on.
            if (!lastDimensionSequenceNumberDictionary.ContainsKey(action.SequenceNumber))
            {
                var lastDimensionSequenceNumber = action.Dimensions.Select(auditDimension => auditDimension.SequenceNumber).Concat(new[] { 0 }).Max();

                lastDimensionSequenceNumberDictionary.Add(action.SequenceNumber, lastDimensionSequenceNumber);
            }

            var counter = lastDimensionSequenceNumberDictionary[action.SequenceNumber];

            lastDimensionSequenceNumberDictionary[action.SequenceNumber] = ++counter;

            return counter;
        }

        private int NextItemSequenceNumber(TakeoffAuditActionEntity action)
        {
            // Same lazy seeding as dimensions. An action reused by AddItem keeps counting from its
            // last item number across calls.
            if (!lastItemSequenceNumberDictionary.ContainsKey(action.SequenceNumber))
            {
                var lastItemSequenceNumber = action.Items.Select(auditItem => auditItem.SequenceNumber).Concat(new[] { 0 }).Max();

                lastItemSequenceNumberDictionary.Add(action.SequenceNumber, lastItemSequenceNumber);
            }

            var counter = lastItemSequenceNumberDictionary[action.SequenceNumber];

            lastItemSequenceNumberDictionary[action.SequenceNumber] = ++counter;

            return counter;
        }

        /// <summary>
        /// Each call creates its own action holding one item, and the given name is recorded as the
        /// item's source name.
        /// </summary>
        private void AddItem(int pass, EstimateItemEntity item, string itemSourceName)
        {
            item.TakeoffAudit = AuditEntity;

            var auditAction = new TakeoffAuditActionEntity
                              {
                                  ActionType = TakeoffAuditActionType.AddItem,
                                  PassNumber = pass,
                                  SequenceNumber = NextActionSequenceNumber()
                              };

            var auditItem = new TakeoffAuditItemEntity
                            {
                                ItemSource = item.ItemSource,
                                ItemSourceName = itemSourceName,
                                ItemEntity = item,
                                PhaseCode = item.PhaseCode,
                                ItemCode = item.ItemCode,
                                SequenceNumber = NextItemSequenceNumber(auditAction)
                            };

            auditAction.Items.Add(auditItem);

            AuditEntity.Actions.Add(auditAction);
        }

        private void SetAuditItemItems(System.Collections.Generic.IDictionary<int, EstimateItemEntity> existingItems)
        {
            // An empty map means nothing to rebind, so the walk over every action is skipped.
            if (existingItems.Count <= 0)
                return;

            foreach (var auditAction in AuditEntity.Actions)
            {
                foreach (var auditItem in auditAction.Items)
                {
                    // Only audit items with a positive ItemId that matches a reloaded item are
                    // changed; their ItemEntity is replaced with the reloaded instance.
                    if (auditItem.ItemId > 0 && existingItems.TryGetValue(auditItem.ItemId, out var newItem) )
                    {
                        auditItem.ItemEntity = newItem;
                    }
                }
            }
        }
    }
}
