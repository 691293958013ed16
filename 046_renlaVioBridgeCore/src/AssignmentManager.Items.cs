/*
 * Keeps the assignment's item list and per-pass variable lists in step with the estimate, and
 * reconciles item variables that are mapped to takeoff measurements. AddItem asks the estimate to
 * add an item, then merges estimate variables into every pass and rebuilds the item collection,
 * raising change events for listeners. RefreshZeroQuantityItemVariables walks item-line variables,
 * copies changed takeoff quantities, clears values on zero-quantity items and flags variables
 * whose takeoff was deleted. The header-drop methods use the first assignment resource and first
 * primary takeoff to pick the last matching history record, then remove or report drop entries;
 * the item-table variants also consult an in-memory column drop cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Core
{
    public partial class AssignmentManager : ModelBase
    {
        /// <summary>
        /// Merges the estimate's variable collection at passIndex into this one pass;
        /// CurrentResourceType decides whether the item or non-item collection is requested. The
        /// change event fires when any entry in the list reports IsNew after the merge.
        /// </summary>
        private void AddNewEstVariables(BridgeAssignmentPass pass, int passIndex)
        {
            var estVariables = Estimate.GetResourceVariableCollectionEx(CurrentResourceType == ResourceType.Item, passIndex);
            pass.VariableAssignmentList.Merge(estVariables.GetVariablesEx());

            if (pass.VariableAssignmentList.Any(item => item.IsNew))
            {
                RaiseEstVariableCollectionChangedEvent();
            }
        }

        /// <summary>
        /// Same merge for every pass: passIndex follows the position in AssignmentPassCollection,
        /// so the estimate collection at index n goes to the nth pass. The event is raised inside
        /// the loop, so one call can notify listeners once per pass that holds a new variable.
        /// </summary>
        private void AddNewEstVariables()
        {
            var passIndex = 0;
            foreach (var pass in _bridgeAssignment.AssignmentPassCollection)
            {
                var estVariables = Estimate.GetResourceVariableCollectionEx(CurrentResourceType == ResourceType.Item, passIndex);
                pass.VariableAssignmentList.Merge(estVariables.GetVariablesEx());

                if (pass.VariableAssignmentList.Any(item => item.IsNew))
                {
                    RaiseEstVariableCollectionChangedEvent();
                }

                passIndex++;
            }
        }

        /// <summary>
        /// The three Raise methods use null-conditional invocation, so raising with no subscribers
        /// does nothing.
        /// </summary>
        private void RaiseEstVariableCollectionChangedEvent()
        {
            OnEstVariableCollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RaisePrimaryTkoAddedEvent(BridgeAssignmentTakeoffObject primaryTko)
        {
            OnPrimaryTkoAdded?.Invoke(this, primaryTko);
        }

        private void RaiseItemCollectionChangedEvent()
        {
            OnItemCollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Merge returns the combined sequence, which replaces ItemDetailCollection with a new
        /// ObservableCollection; handlers attached to the old collection's events will not see
        /// later changes, so listeners rely on OnItemCollectionChanged to learn of the swap.
        /// IsAssignmentLoadedForReview is passed through to Merge.
        /// </summary>
        public void AddNewItems()
        {
            _messageBusService.NotifyMethodInvocation("AddNewItems");
            var estItems = Estimate.GetItemsEx();
            estItems = _bridgeAssignment.ItemDetailCollection.Merge(estItems, IsAssignmentLoadedForReview);

            _bridgeAssignment.ItemDetailCollection = new System.Collections.ObjectModel.ObservableCollection<BridgeAssignmentEstItem>(estItems);
            RaiseItemCollectionChangedEvent();
        }

        /// <summary>
        /// Only variables on Item lines that are neither read-only nor manual entries are
        /// reconciled. With isSuppressed, zero-quantity variables are also unmapped
        /// (FromTakeoffNumber set to -2, FromVariableName cleared) and item color codes are
        /// recomputed at the end.
        /// </summary>
        public void RefreshZeroQuantityItemVariables(bool isSuppressed = false)
        {
            var taskItemVariables =
            BridgeAssignment.ItemDetailCollection.Where(item => item.LineType == LineType.Item)
                .SelectMany(item => item.VariableAssignmentList)
                .Where(variable => !variable.IsReadOnly && !variable.IsManualEntry)
                .ToList();
            // Deferred query: a pass with PrimaryTakeoffNumber of -1 or lower has no primary and
            // is skipped; the query is re-run on each Contains call below.
            var primaryTkoRefIds =
                BridgeAssignment.AssignmentPassCollection
                    .Where(pass => pass.PrimaryTakeoffNumber > -1)
                    .Select(rec => rec.PrimaryTakeoffNumber);

            // Only the first primary object of each pass is checked. All over an empty sequence is
            // true, so when no pass has primary objects the flag is true and the primary branch
            // below is skipped; with one pass whose first primary is not deleted it is false.
            var isPrimaryTkoDeleted = BridgeAssignment.AssignmentPassCollection
                    .Where(pass => pass.PrimaryTakeoffObjectCollection != null && pass.PrimaryTakeoffObjectCollection.Any())
                    .Select(pass => pass.PrimaryTakeoffObjectCollection.FirstOrDefault()).All(rec => rec.IsDeleted);
            var deletedTkoRefIds =
                BridgeAssignment.TakeoffObjectCollection.Where(tko => tko.IsDeleted).Select(tko => tko.TkoRefId).ToList();
            var secondaryTkoRefIds =
                BridgeAssignment.AssignmentPassCollection.SelectMany(pass => pass.SecondaryTakeoffNumberCollection)
                    .ToList();

            // Includes variables of deleted primary takeoff objects; those are filtered later
            // through deletedTkoRefIds.
            var takeoffVariables =
                BridgeAssignment.TakeoffObjectCollection.Where(tko =>
                    tko.TakeoffVariableCollection != null && primaryTkoRefIds.Contains(tko.TkoRefId))
                    .SelectMany(tko => tko.TakeoffVariableCollection).ToList();
            foreach (var itemVariable in taskItemVariables)
            {
                // A non-negative FromTakeoffNumber marks a mapped variable; the -2 written below
                // for suppressed variables makes later calls skip them.
                if (itemVariable.FromTakeoffNumber >= 0)
                {
                    if (!isPrimaryTkoDeleted)
                    {
                        // The variable's own FromTakeoffNumber must be a primary ref id, but
                        // takeoff variables are matched by name alone across all non-deleted
                        // primary takeoffs, so several matches can be applied in turn by the loop
                        // below.
                        var takeoffVariableList = takeoffVariables.Where(tkoVar =>
                                tkoVar != null && !deletedTkoRefIds.Contains(tkoVar.TkoRefId) &&
                                primaryTkoRefIds.Contains(itemVariable.FromTakeoffNumber) &&
                                string.Equals(tkoVar.VariableName, itemVariable.FromVariableName,
                                    StringComparison.InvariantCultureIgnoreCase))
                            .ToList();
                        // With no matching takeoff variable, only zero-quantity items are touched;
                        // a non-zero item keeps its current value.
                        if (!takeoffVariableList.Any())
                        {
                            if (itemVariable.IsQuantityZero)
                            {
                                itemVariable.VariableValue = string.Empty;
                                if (isSuppressed)
                                {
                                    itemVariable.FromTakeoffNumber = -2;
                                    itemVariable.FromVariableName = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            foreach (var takeoffDto in takeoffVariableList)
                            {
                                var takeoffVariableValue = takeoffDto.Quantity ?? string.Empty;
                                var mappedTakeoffVariableValue = itemVariable.ActualFromValue ?? string.Empty;
                                // A takeoff quantity is copied only when it differs from
                                // ActualFromValue and the item quantity is non-zero; both the item
                                // variable and the takeoff variable are marked modified. A
                                // zero-quantity item instead has its value emptied.
                                if (!takeoffVariableValue.AreEqual(mappedTakeoffVariableValue) &&
                                    !itemVariable.IsQuantityZero)
                                {
                                    itemVariable.FromVariableValue = takeoffVariableValue;
                                    itemVariable.IsModified = true;
                                    takeoffDto.IsModified = true;
                                }
                                else if (itemVariable.IsQuantityZero)
                                {
                                    itemVariable.VariableValue = string.Empty;
                                    if (isSuppressed)
                                    {
                                        itemVariable.FromTakeoffNumber = -2;
                                        itemVariable.FromVariableName = string.Empty;
                                    }
                                }
                            }
                        }
                    }

                    // Runs after the primary branch: a mapping whose takeoff is deleted is cleared
                    // and flagged as a removed measurement when that takeoff is a secondary one or
                    // when every primary is deleted.
                    if (deletedTkoRefIds.Contains(itemVariable.FromTakeoffNumber) &&
                        (secondaryTkoRefIds.Contains(itemVariable.FromTakeoffNumber) ||
                        isPrimaryTkoDeleted))
                    {
                        itemVariable.FromVariableValue = string.Empty;
                        itemVariable.IsMappedMeasurementRemoved = true;
                        itemVariable.IsModified = true;
                    }
                    else if (secondaryTkoRefIds.Contains(itemVariable.FromTakeoffNumber))
                    {
                        // Secondary takeoffs are looked up by TkoRefId and compared by name with
                        // the same rules as the primary branch.
                        var selectedTakeoffItem = BridgeAssignment.TakeoffObjectCollection.FirstOrDefault(
                            takeoffObject => takeoffObject.TkoRefId == itemVariable.FromTakeoffNumber);
                        var takeoffVariable = selectedTakeoffItem.GetVariable(itemVariable.FromVariableName);
                        var takeoffVariableValue = selectedTakeoffItem.GetVariableValue(itemVariable.FromVariableName);
                        var mappedTakeoffVariableValue = itemVariable.ActualFromValue ?? string.Empty;
                        if (takeoffVariable != null && !takeoffVariableValue.AreEqual(mappedTakeoffVariableValue) &&
                            !itemVariable.IsQuantityZero)
                        {
                            itemVariable.FromVariableValue = takeoffVariableValue;
                            itemVariable.IsModified = true;
                            takeoffVariable.IsModified = true;
                        }
                        else if (itemVariable.IsQuantityZero)
                        {
                            itemVariable.VariableValue = string.Empty;
                            if (isSuppressed)
                            {
                                itemVariable.FromTakeoffNumber = -2;
                                itemVariable.FromVariableName = string.Empty;
                            }
                        }
                    }
                }
            }

            // Color codes are rebuilt only in suppressed mode, from the item-table column and fill
            // column drop caches.
            if (isSuppressed)
            {
                UpdateEstItemColorCodes(BridgeAssignment, GetItemTableColumnTkoDropCache(),
                    GetFillColumnTkoDropCache());
            }
        }

        /// <summary>
        /// For each item whose QuantityGenerated is 0, every variable with a FromVariableName is
        /// passed to SetItemVariableFromChangedTakeoffValue with the item index, an empty new value
        /// and its current VariableValue; the out result is discarded.
        /// </summary>
        public void ClearWBSValuesForItemsIfQuantityIsZero()
        {
            for (var i = 0; i < BridgeAssignment.ItemDetailCollection.Count; i++)
            {
                if (BridgeAssignment.ItemDetailCollection[i].QuantityGenerated == 0)
                {
                    for (var j = 0; j < BridgeAssignment.ItemDetailCollection[i].VariableAssignmentList.Count; j++)
                    {
                        var variableAssignment = BridgeAssignment.ItemDetailCollection[i].VariableAssignmentList[j];
                        if (!string.IsNullOrEmpty(variableAssignment.FromVariableName))
                        {
                            SetItemVariableFromChangedTakeoffValue(i, variableAssignment.ToVariableName, string.Empty, variableAssignment.VariableValue, out _);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns without change when the assignment has no resource. The history record is the
        /// last one that has header drop info and matches the first primary takeoff's type and
        /// system id, ignoring case; with no primary takeoff no record matches. Only the first
        /// entry with the same ToVariableName is removed.
        /// </summary>
        public void ClearItemHeaderDropInfo(VariableAssignment variableAssignment)
        {
            var estSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
            var assignmentResource = BridgeAssignment.ResourceCollection.FirstOrDefault();
            var primaryTko = BridgeAssignment.PrimaryTkoCollection.FirstOrDefault();
            if (assignmentResource == null)
            {
                return;
            }
            var historyDetails =
                GetAssignmentHistoryForItemVariableInitialization(estSystemId, assignmentResource.ResourceType,
                    assignmentResource.ResourceId).ToList();
            if (historyDetails.Any())
            {
                var historyRecord = historyDetails.LastOrDefault(rec => primaryTko !=null && rec.ItemHeaderDropInfo != null && rec.ItemHeaderDropInfo.Any() &&
                                                                        string.Equals(rec.TakeoffObjectType, primaryTko.TkoTypeId, StringComparison.InvariantCultureIgnoreCase) &&
                                                                        string.Equals(rec.TakeoffSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                if (historyRecord != null)
                {
                    var itemTableVariableAssignment = historyRecord.ItemHeaderDropInfo.FirstOrDefault(item =>
                        string.Equals(item.ToVariableName, variableAssignment.ToVariableName,
                            StringComparison.InvariantCultureIgnoreCase));
                    if (itemTableVariableAssignment != null)
                    {
                        historyRecord.ItemHeaderDropInfo.Remove(itemTableVariableAssignment);
                    }
                }
            }
        }

        public void ClearItemTableHeaderDropInfo(string itemTableName, string columnName)
        {
            // Cache key joins table and column with a hyphen, e.g. table "Walls" and column "Qty"
            // give "Walls-Qty".
            var key = $"{itemTableName}-{columnName}";
            if (_itemTableColumnTkoDropCache.Exists(key))
            {
                _itemTableColumnTkoDropCache.Remove(key);
            }

            // Removing before adding leaves the key recorded once after the call, whether or not
            // it was already there.
            if (_clearItemTableTkoDropCache.Contains(key))
            {
                _clearItemTableTkoDropCache.Remove(key);
            }

            // The caches are updated before the resource check, so the clear is recorded even when
            // there is no resource and the history step is skipped.
            _clearItemTableTkoDropCache.Add(key);
            var estSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
            var assignmentResource = BridgeAssignment.ResourceCollection.FirstOrDefault();
            var primaryTko = BridgeAssignment.PrimaryTkoCollection.FirstOrDefault();
            if (assignmentResource == null)
            {
                return;
            }
            var historyDetails = GetAssignmentHistoryForItemVariableInitialization(estSystemId,
                    assignmentResource.ResourceType, assignmentResource.ResourceId).ToList();
            if (historyDetails.Any())
            {
                var historyRecord = historyDetails.LastOrDefault(rec => primaryTko !=null && rec.ItemTableHeaderDropInfo != null && rec.ItemTableHeaderDropInfo.Any() &&
                                                                        string.Equals(rec.TakeoffObjectType, primaryTko.TkoTypeId, StringComparison.InvariantCultureIgnoreCase) &&
                                                                        string.Equals(rec.TakeoffSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                if (historyRecord != null)
                {
                    var itemTableVariableAssignment = historyRecord.ItemTableHeaderDropInfo.FirstOrDefault(item =>
                        string.Equals(item.ToVariableName, columnName, StringComparison.InvariantCultureIgnoreCase) &&
                        string.Equals(item.ItemTableName, itemTableName, StringComparison.InvariantCultureIgnoreCase));
                    if (itemTableVariableAssignment != null)
                    {
                        historyRecord.ItemTableHeaderDropInfo.Remove(itemTableVariableAssignment);
                    }
                }
            }
        }

        /// <summary>
        /// Checks three sources in order: the column drop cache, then the last history record with
        /// item-table drop info for the primary takeoff, then mapped variables in the item details.
        /// fromVariableName can be null on a true result when the cached entry has no
        /// TakeoffVariable. An empty history returns false without reaching the item-detail check.
        /// </summary>
        public bool CanClearItemTableHeaderDropInfo(string itemTableName, string columnName, out string fromVariableName)
        {
            fromVariableName = string.Empty;
            var estSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
            var assignmentResource = BridgeAssignment.ResourceCollection.FirstOrDefault();
            var primaryTko = BridgeAssignment.PrimaryTkoCollection.FirstOrDefault();
            if (assignmentResource == null)
            {
                return false;
            }
            var key = $"{itemTableName}-{columnName}";
            if (_itemTableColumnTkoDropCache.Exists(key))
            {
                fromVariableName = _itemTableColumnTkoDropCache.Get(key).TakeoffVariable?.VariableName;
                return true;
            }
            var historyDetails = GetAssignmentHistoryForItemVariableInitialization(estSystemId,
                assignmentResource.ResourceType, assignmentResource.ResourceId).ToList();
            if (historyDetails.Any())
            {
                var historyRecord = historyDetails.LastOrDefault(rec => primaryTko !=null && rec.ItemTableHeaderDropInfo != null && rec.ItemTableHeaderDropInfo.Any() &&
                                                                        string.Equals(rec.TakeoffObjectType, primaryTko.TkoTypeId, StringComparison.InvariantCultureIgnoreCase) &&
                                                                        string.Equals(rec.TakeoffSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                if (historyRecord != null)
                {
                    var dropVariable = historyRecord.ItemTableHeaderDropInfo.FirstOrDefault(item =>
                        string.Equals(item.ToVariableName, columnName, StringComparison.InvariantCultureIgnoreCase) &&
                        string.Equals(item.ItemTableName, itemTableName, StringComparison.InvariantCultureIgnoreCase));
                    // Once a history record with table drop info matches, its answer is final: no
                    // entry for this table and column returns false even if item details hold a
                    // mapping.
                    fromVariableName = dropVariable?.FromVariableName;
                    return dropVariable != null;
                }
                historyRecord = historyDetails.LastOrDefault(rec => primaryTko != null &&
                    string.Equals(rec.TakeoffObjectType, primaryTko.TkoTypeId, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(rec.TakeoffSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                // Fallback: any variable on items of this table that is mapped to a takeoff
                // variable and targets this column name.
                var itemTableAssignments = BridgeAssignment.ItemDetailCollection.Where(a =>
                    string.Equals(a.ItemTableName, itemTableName, StringComparison.InvariantCultureIgnoreCase));
                if (itemTableAssignments != null && itemTableAssignments.Any())
                {
                    var vAssignment = itemTableAssignments.SelectMany(a => a.VariableAssignmentList).FirstOrDefault(item =>
                        item.IsMappedToTakeoffVariable &&
                        string.Equals(item.ToVariableName, columnName, StringComparison.InvariantCultureIgnoreCase));
                    if (vAssignment != null)
                    {
                        fromVariableName = vAssignment.FromVariableName;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// On success, estimate variables are merged into the passes before the item collection is
        /// rebuilt. A failure with an error message returns false; a failure with an empty message
        /// returns true, so callers cannot tell it from success without checking error.
        /// </summary>
        public bool AddItem(out string error)
        {
            var result = Estimate.AddItem(out error);
            if (result)
            {
                AddNewEstVariables();
                AddNewItems();
                return true;
            }

            if (!result && !string.IsNullOrEmpty(error))
            {
                return false;
            }

            return true;
        }

        public void SetItemVariableForItemTableItemsValue(BridgeAssignmentPass pass = null)
        {
        }

        /// <summary>
        /// Represents a value returned from the Has select at takeoff call
        /// </summary>
        /// <returns>true if assignment contains select at takeoff items, false otherwise</returns>
        public bool HasSelectAtTakeoffItems() => Estimate.HasSelectAtTakeoffItems();
    }
}
