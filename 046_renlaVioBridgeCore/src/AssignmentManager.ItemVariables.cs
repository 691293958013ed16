/*
 * Applies item-level edits for an assignment's estimate items: adding one-time items, filling item
 * variables from dropped takeoff variables, from changed takeoff values or from manual entry,
 * checking value lengths, and deleting or substituting items. Setters that reach the estimate call
 * Estimate.SetItemVariableValue first and only on success update the matching VariableAssignment's
 * value, source and flags, then recompute colours through UpdateEstItemColorCodes. The item-table
 * and fill-column drop caches are shared state: drops add entries, manual fill entries remove
 * them, and GetItemTableColumnTkoDropCache merges current and history entries minus keys queued
 * for clearing. UpdateItemDetailFromModifiedMeasurement walks every row, applies auto-submit
 * values or pending takeoff changes, and stops at the first failure.
 */
using renlaVio.Bridge.EstimatingInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using ed = renlaVio.Bridge.Common;
using ei = renlaVio.Bridge.EstimatingInterface;
using emd = renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Core
{
    public partial class AssignmentManager : emd.ModelBase
    {
        /// <summary>
        /// Checks only Assembly assignments, asking the estimate about the first resource in the
        /// collection; any further resources are not consulted. The out flag starts true and is
        /// overwritten only by the estimate call, so every early false return leaves it true.
        /// </summary>
        public bool HasSelectAtTakeoffItems(out bool defaultItemSpecified)
        {
            defaultItemSpecified = true;
            if (BridgeAssignment != null && BridgeAssignment.ResourceType == ed.ResourceType.Assembly)
            {
                var resourceId = BridgeAssignment.ResourceCollection.FirstOrDefault();
                if (resourceId != null)
                {
                    return Estimate.HasSelectAtTakeoffItems(resourceId.ResourceId, out defaultItemSpecified);
                }
            }
            return false;
        }

        /// <summary>
        /// Passes the estimate's flag through unchanged; no assignment state is consulted.
        /// </summary>
        public bool CanSelectItemsAtTakeoff()
        {
            return Estimate.CanSelectItemsAtTakeoff;
        }

        /// <summary>
        /// Creates a one-time item in the estimate context for the current pass. An Item resource
        /// type switches the assignment to Item resources, and a non-null result is recorded in
        /// ResourceCollection when in Item mode before the variable and item lists are rebuilt. A
        /// null result returns straight away with the error the estimate context set.
        /// </summary>
        public ItemResource AddOneTimeItem(EstRowData rowData, ed.ResourceType resourceType, string phase, string description, string unit, double quantity, bool supressUI, out string error)
        {
            var estimate = BridgeContext.Instance.Bridge.Estimate;

            var isSheetLib = resourceType == ed.ResourceType.Item;
            var itemResource = estimate.EstimateContext.AddOneTimeItem(rowData, isSheetLib, phase, description, unit, quantity, CurrentPassIndex, supressUI, out error);

            if (isSheetLib)
            {
                //Assign Sheet Library to this assignment, if successful
                _currentResourceType = ed.ResourceType.Item;
            }
            if (itemResource != null)
            {
                // The new item is tracked as an assignment resource only in Item mode; for an
                // Assembly assignment the item is still created but not added here.
                if (_currentResourceType == ed.ResourceType.Item)
                {
                    _bridgeAssignment.ResourceCollection.Add(new emd.BridgeAssignmentResource { ResourceId = itemResource.ResourceId, Description = itemResource.Description, ResourceType = ed.ResourceType.Item });
                }

                // Rebuilds the assignment's estimate variables and item rows so the new item shows
                // up; DeleteItem and AddAndSubstituteItem run the same pair after changing items.
                AddNewEstVariables();
                AddNewItems();
            }
            return itemResource;
        }

        /// <summary>
        /// Applies a takeoff variable dropped onto a grid cell or a column header. Header drops are
        /// first cached as fill-column entries. On an item-table header row a cell drop fans out to
        /// every line of that table, or only marks the header as mapped when the table has no
        /// lines; other rows are updated directly. Returns false at the first line that fails,
        /// leaving earlier lines updated.
        /// </summary>
        public bool SetItemVariableFromDropObject(int rowIndex, string columnName, emd.TakeoffVariableDto takeoffVariable, string oldValue, bool isDroppedOnHeader, bool hasItems, bool appendVariableValue, out string error)
        {
            error = string.Empty;
            // The header drop replaces any manual fill value: the column is cached with this
            // variable and its typed fill value is removed from the preference cache.
            if (isDroppedOnHeader) //Handle Fill Entire Column Scenario
            {
                takeoffVariable.IsDroppedInCurrentAssignment = true;
                _fillColumnTkoDropCache.Add(columnName, takeoffVariable, appendVariableValue, columnName, "", false);
                BridgeContext.Instance.ItemDetailPref.RemoveValueFromFillColumnCache(columnName);
            }
            var isValid = false;
            // rowIndex is a position in ItemDetailCollection, not the row's estimate Index; an
            // out-of-range value throws.
            var itemDetail = BridgeAssignment.ItemDetailCollection[rowIndex];
            // Passes rows that are not item-table lines, or lines without a table name; only such
            // rows can be the item-table header handled below.
            if (!itemDetail.IsItemTableLineItem || string.IsNullOrEmpty(itemDetail.ItemTableName))
            {
                if (itemDetail.LineType == ei.LineType.ItemTable)
                {
                    // For a header drop on an item-table header row nothing is written to its
                    // lines here; the fill-column cache entry above is the only effect.
                    if (!isDroppedOnHeader)
                    {
                        // Key joins table description and column, e.g. table "Walls" and column
                        // "Height" give "Walls-Height"; AddFillColumnEntry builds the same form
                        // when removing it.
                        var columnKey = string.Format("{0}-{1}", itemDetail.Description, columnName);
                        _itemTableColumnTkoDropCache.Add(columnKey, takeoffVariable, appendVariableValue, columnName, itemDetail.Description, false);
                        // A new drop cancels a pending clear for this key so
                        // GetItemTableColumnTkoDropCache includes it again.
                        if (_clearItemTableTkoDropCache.Contains(columnKey))
                        {
                            _clearItemTableTkoDropCache.Remove(columnKey);
                        }

                        var itemTableLines = BridgeAssignment.ItemDetailCollection.Where(a => a.IsItemTableLineItem && (a.ItemTableName == itemDetail.Description));
                        // With no table lines yet, the header's own assignment only gets the
                        // mapping text and empty-mapping colour; no value goes to the estimate. It
                        // assumes the column exists in the header's variable list.
                        if (itemTableLines != null && !itemTableLines.Any())
                        {
                            var variableAssignment = itemDetail.VariableAssignmentList.FirstOrDefault(variable => string.Equals(variable.ToVariableName, columnName, StringComparison.Ordinal));
                            variableAssignment.MapIndicationColor = ed.Constants.EmptyMappingColor;
                            variableAssignment.MappedToTakeoffVariableText = string.Format("Mapped to {0}", takeoffVariable.VariableName);
                        }
                        else
                        {
                            // Each table line is updated as its own row with the same arguments.
                            foreach (var tableLine in itemTableLines)
                            {
                                isValid = UpdateItemVariableFromDropObject(tableLine, columnName, takeoffVariable, oldValue, isDroppedOnHeader, hasItems, appendVariableValue, out error);
                                if (!isValid)
                                {
                                    return isValid;
                                }
                            }
                        }
                    }
                    // Item-table header rows never receive a value themselves; success here means
                    // the drop was cached or spread to lines.
                    return true;
                }
            }
            isValid = UpdateItemVariableFromDropObject(itemDetail, columnName, takeoffVariable, oldValue, isDroppedOnHeader, hasItems, appendVariableValue, out error);
            return isValid;
        }

        /// <summary>
        /// Writes a dropped takeoff variable into one row. Without items only the link to the
        /// takeoff object and variable is stored. With items the trimmed value, prefixed by the
        /// item description for an appended Description column and cut to MaxLength when truncation
        /// is allowed, is sent to the estimate; on success the assignment records value, source and
        /// append settings, on failure VariableValue reverts to oldValue and false is returned with
        /// the estimate's error.
        /// </summary>
        private bool UpdateItemVariableFromDropObject(emd.BridgeAssignmentEstItem itemDetail, string columnName, emd.TakeoffVariableDto takeoffVariable, string oldValue, bool isDroppedOnHeader, bool hasItems, bool appendVariableValue, out string error)
        {
            error = string.Empty;
            // Assumes the column exists in this row's variable list; there is no null check before
            // use.
            var variableAssignment = itemDetail.VariableAssignmentList.FirstOrDefault(variable => string.Equals(variable.ToVariableName, columnName, StringComparison.Ordinal));
            // The previous source is kept so the colour update can compare the old mapping with
            // the new one.
            var oldTkoNumber = variableAssignment.FromTakeoffNumber;
            var oldTakeoffVariable = variableAssignment.FromVariableName;
            // No items: the link is recorded and FromVariableValue cleared, but nothing is written
            // to the estimate and VariableValue is left as it was.
            if (!hasItems)
            {
                variableAssignment.IsNew = false;
                variableAssignment.ReEvaluateLink = false;
                variableAssignment.FromTakeoffNumber = takeoffVariable.TkoRefId;
                variableAssignment.FromVariableName = takeoffVariable.VariableName;
                variableAssignment.IsModified = false;
                variableAssignment.FromVariableValue = string.Empty;
                if (!InAutoSubmissionMode)
                {
                    UpdateEstItemColorCodes(BridgeAssignment, Columns, variableAssignment, oldTkoNumber, GetItemTableColumnTkoDropCache(), GetFillColumnTkoDropCache(), itemDetail, oldTakeoffVariable);
                }
                error = string.Empty;
                return true;
            }
            var isValid = false;
            var column = Columns.FirstOrDefault(item => item.FieldName == columnName);
            // A null Quantity leaves both the raw value and the display text null.
            var qtyFromTko = takeoffVariable.Quantity?.Trim();
            var displayText = qtyFromTko;
            var itemDescription = string.Empty;
            if (column != null && column.KnownFieldType == ed.ItemVariableKnownFieldType.Description)
            {
                if (appendVariableValue)
                {
                    _ = BridgeContext.Instance.Bridge?.Estimate?.EstimateContext;
                    itemDescription = GetItemDescription(itemDetail.EstItemId);
                    // Example: item description "Door" and quantity "12" give the display text
                    // "Door - 12".
                    displayText = string.Format("{0} - {1}", itemDescription.Trim(), qtyFromTko.Trim());
                }
                // Example with MaxLength 5: display "Door - 12" becomes "Door " while the raw "12"
                // stays whole, since only a raw value longer than the limit is cut.
                if (column.AllowTruncate && !string.IsNullOrEmpty(displayText) && displayText.Length > column.MaxLength)
                {
                    // The raw value is truncated to the same length as the displayed text only
                    // when it is itself longer.
                    qtyFromTko = qtyFromTko.Length > column.MaxLength ? qtyFromTko.Substring(0, column.MaxLength) : qtyFromTko;
                    displayText = displayText.Substring(0, column.MaxLength);
                }
                // The estimate receives the display text, while VariableValue below keeps only the
                // raw takeoff value.
                isValid = Estimate.SetItemVariableValue(itemDetail.Index, columnName, displayText, out error);
            }
            else
            {
                // Other columns, or a column not found, send the trimmed quantity; when the column
                // does not allow truncation an over-long value goes to the estimate unchanged and
                // its result decides.
                if (column != null && column.AllowTruncate && !string.IsNullOrEmpty(takeoffVariable.Quantity) && takeoffVariable.Quantity.Length > column.MaxLength)
                {
                    qtyFromTko = qtyFromTko.Substring(0, column.MaxLength);
                }
                isValid = Estimate.SetItemVariableValue(itemDetail.Index, columnName, qtyFromTko, out error);
            }

            if (isValid)
            {
                variableAssignment.IsNew = false;
                variableAssignment.ReEvaluateLink = false;
                variableAssignment.VariableValue = qtyFromTko;
                // ActualFromValue keeps the full trimmed takeoff value, VariableValue the possibly
                // truncated one.
                variableAssignment.ActualFromValue = takeoffVariable.Quantity?.Trim();
                variableAssignment.FromTakeoffNumber = takeoffVariable.TkoRefId;
                variableAssignment.FromVariableName = takeoffVariable.VariableName;
                variableAssignment.IsModified = false;
                variableAssignment.FromVariableValue = string.Empty;
                if (column.KnownFieldType == ed.ItemVariableKnownFieldType.Description)
                {
                    if (appendVariableValue)
                    {
                        variableAssignment.AppendVariableValue = appendVariableValue;
                        // The stored format keeps the description prefix with a placeholder, e.g.
                        // "Door - {0}", so SetItemVariableFromChangedTakeoffValue can rebuild the
                        // display text when the takeoff value changes.
                        variableAssignment.AppendVariableValueFormat = itemDescription.Trim() + " - {0}";
                        variableAssignment.VariableDisplayValue = displayText;
                    }
                    else
                    {
                        variableAssignment.AppendVariableValue = false;
                        variableAssignment.AppendVariableValueFormat = null;
                        variableAssignment.VariableDisplayValue = null;
                    }
                }
                // A Quantity column also sets QuantityGenerated: an empty value gives 0, and a
                // value that does not parse as a double leaves the previous quantity.
                if (column.KnownFieldType == ed.ItemVariableKnownFieldType.Quantity)
                {
                    if (string.IsNullOrEmpty(takeoffVariable.Quantity))
                    {
                        itemDetail.QuantityGenerated = 0;
                    }
                    else
                    {
                        double qty;
                        if (double.TryParse(takeoffVariable.Quantity, out qty))
                        {
                            itemDetail.QuantityGenerated = qty;
                        }
                    }
                }
                // Writing into a calculated column marks it overridden so the written value is
                // flagged as set by hand rather than calculated.
                if (column.IsCalculated)
                {
                    variableAssignment.IsOverridden = true;
                }
                if (!InAutoSubmissionMode)
                {
                    UpdateEstItemColorCodes(BridgeAssignment, Columns, variableAssignment, oldTkoNumber, GetItemTableColumnTkoDropCache(), GetFillColumnTkoDropCache(), itemDetail, oldTakeoffVariable);
                }
                return true;
            }
            // On failure only the displayed value is rolled back; the link fields were not
            // touched.
            variableAssignment.VariableValue = oldValue ?? string.Empty;
            return false;
        }

        /// <summary>
        /// Reapplies a changed takeoff value to a row that is already mapped. A removed mapped
        /// measurement turns the value into an empty string, clearing the cell. Description columns
        /// rebuild their display text from the stored append format. On success the pending-change
        /// and error state is cleared and colours are refreshed with the unchanged source, also in
        /// auto-submission mode.
        /// </summary>
        public bool SetItemVariableFromChangedTakeoffValue(int rowIndex, string columnName, string newValue, string oldValue, out string error)
        {
            var itemDetail = BridgeAssignment.ItemDetailCollection[rowIndex];
            // Null is checked only for the removed-measurement test; the steps below assume the
            // assignment exists.
            var variableAssignment = itemDetail.VariableAssignmentList.FirstOrDefault(variable => string.Equals(variable.ToVariableName, columnName, StringComparison.Ordinal));
            if (variableAssignment != null && variableAssignment.IsMappedMeasurementRemoved)
            {
                newValue = string.Empty;
            }
            newValue = newValue?.Trim();
            var value = newValue;
            var displayValue = newValue;
            var column = Columns.FirstOrDefault(item => item.FieldName == columnName);
            var isValid = false;
            if (column != null && column.KnownFieldType == ed.ItemVariableKnownFieldType.Description)
            {
                if (variableAssignment.AppendVariableValue && !string.IsNullOrEmpty(variableAssignment.AppendVariableValueFormat))
                {
                    // Example: format "Door - {0}" with value "15" gives "Door - 15".
                    displayValue = string.Format(variableAssignment.AppendVariableValueFormat, value.Trim());
                }
                // Same truncation rule as the drop path: the raw value is cut only when it alone
                // is over MaxLength, the display text whenever it is.
                if (column != null && column.AllowTruncate && !string.IsNullOrEmpty(displayValue) && displayValue.Length > column.MaxLength)
                {
                    value = value.Length > column.MaxLength ? value.Substring(0, column.MaxLength) : value;
                    displayValue = displayValue.Substring(0, column.MaxLength);
                }
                isValid = Estimate.SetItemVariableValue(itemDetail.Index, columnName, displayValue, out error);
            }
            else
            {
                if (column != null && column.AllowTruncate && !string.IsNullOrEmpty(newValue) && newValue.Length > column.MaxLength)
                {
                    value = value.Substring(0, column.MaxLength);
                }
                isValid = Estimate.SetItemVariableValue(itemDetail.Index, columnName, value, out error);
            }

            if (isValid)
            {
                // Clears the IsModified and ErrorMessage state that
                // UpdateItemDetailFromModifiedMeasurement inspects, so the row is not reapplied on
                // the next walk.
                variableAssignment.ModifiedInEstimate = false;
                variableAssignment.IsNew = false;
                variableAssignment.VariableValue = value;
                variableAssignment.ActualFromValue = newValue;
                variableAssignment.IsModified = false;
                variableAssignment.ErrorMessage = string.Empty;
                variableAssignment.HasError = false;
                if (column.KnownFieldType == ed.ItemVariableKnownFieldType.Description)
                {
                    variableAssignment.VariableDisplayValue = displayValue;
                }
                variableAssignment.ReEvaluateLink = false;
                // Old and new source are the same values here because this path never changes the
                // mapping.
                UpdateEstItemColorCodes(BridgeAssignment, Columns, variableAssignment, variableAssignment.FromTakeoffNumber, GetItemTableColumnTkoDropCache(), GetFillColumnTkoDropCache(), itemDetail, variableAssignment.FromVariableName);
            }
            else
            {
                variableAssignment.VariableValue = oldValue ?? string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes a typed value to the estimate first. On success the row is detached from any
        /// takeoff source, an optional fill-column entry is recorded, QuantityGenerated is updated
        /// for a Quantity column, a calculated column is marked overridden, and a non-empty
        /// non-quantity value is saved as an item detail preference for the item. On failure
        /// VariableValue reverts to oldValue.
        /// </summary>
        public bool SetItemVariableFromManualEntry(int rowIndex, string columnName, string newValue, string oldValue, out string error, bool isFillAllColumnEntry)
        {
            var itemDetail = BridgeAssignment.ItemDetailCollection[rowIndex];
            var variableAssignment = itemDetail.VariableAssignmentList.FirstOrDefault(variable => string.Equals(variable.ToVariableName, columnName, StringComparison.Ordinal));
            var oldTkoNumber = variableAssignment.FromTakeoffNumber;
            var oldTakeoffVariable = variableAssignment.FromVariableName;
            newValue = newValue?.Trim();
            if (Estimate.SetItemVariableValue(itemDetail.Index, columnName, newValue, out error))
            {
                if (isFillAllColumnEntry)
                {
                    // The fill-column entry is recorded only after the estimate accepted the
                    // value.
                    AddFillColumnEntry(columnName, newValue, itemDetail.ItemTableName);
                }
                variableAssignment.IsNew = false;
                variableAssignment.ReEvaluateLink = false;
                variableAssignment.VariableValue = newValue;
                // -1 with an empty variable name marks a value that has no takeoff source.
                variableAssignment.FromTakeoffNumber = -1;
                variableAssignment.FromVariableName = string.Empty;
                variableAssignment.IsModified = false;
                variableAssignment.FromVariableValue = string.Empty;
                variableAssignment.AppendVariableValue = false;
                variableAssignment.AppendVariableValueFormat = null;
                variableAssignment.VariableDisplayValue = null;

                var column = Columns.FirstOrDefault(item => item.FieldName == columnName);
                if (column.KnownFieldType == ed.ItemVariableKnownFieldType.Quantity)
                {
                    if (string.IsNullOrEmpty(newValue))
                    {
                        itemDetail.QuantityGenerated = 0;
                    }
                    else
                    {
                        double qty;
                        if (double.TryParse(newValue, out qty))
                        {
                            itemDetail.QuantityGenerated = qty;
                        }
                    }
                }
                if (column.IsCalculated)
                {
                    variableAssignment.IsOverridden = true;
                }
                //Create Item Detail Preference
                if ((column.KnownFieldType != ed.ItemVariableKnownFieldType.Quantity) && (!string.IsNullOrEmpty(newValue)))
                {
                    BridgeContext.Instance.ItemDetailPref.SaveItemDetailPreference(itemDetail.EstItemId, columnName, newValue);
                }

                if (!InAutoSubmissionMode)
                {
                    UpdateEstItemColorCodes(BridgeAssignment, Columns, variableAssignment, oldTkoNumber, GetItemTableColumnTkoDropCache(), GetFillColumnTkoDropCache(), itemDetail, oldTakeoffVariable);
                }
            }
            else
            {
                variableAssignment.VariableValue = oldValue ?? string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Records a value typed for a whole column: any cached takeoff drop for the column, and
        /// for the table-specific key when a table name is given, is removed, the value goes into
        /// the fill-column preference cache, and the column is queued for clearing on request.
        /// Removing before adding keeps the column listed once.
        /// </summary>
        public void AddFillColumnEntry(string columnName, string value, string itemTableName = "")
        {
            _fillColumnTkoDropCache.Remove(columnName);
            if (!string.IsNullOrEmpty(itemTableName))
            {
                // Same key form as a cell drop on an item-table header, so the matching drop entry
                // is removed.
                var columnKey = string.Format("{0}-{1}", itemTableName, columnName);
                _itemTableColumnTkoDropCache.Remove(columnKey);
            }

            BridgeContext.Instance.ItemDetailPref.AddFillColumnCacheEntry(columnName, value);
            //Add this column into the collection of columns, which need to be cleared from fill column cache, when requested.
            if (_clearColumnTkoDropCache.Contains(columnName))
            {
                _clearColumnTkoDropCache.Remove(columnName);
            }
            _clearColumnTkoDropCache.Add(columnName);
        }

        /// <summary>
        /// Checks that the current takeoff value behind a mapped variable fits the column. Returns
        /// true when there is nothing to check: null assignment, column not in the schema (matched
        /// ignoring case), no takeoff object or variable, or an empty VariableValue. Only the local
        /// copy is truncated; the assignment's values are not changed here.
        /// </summary>
        public bool ValidateItemValueUpdateFromChangedTakeoffValue(int rowIndex, string columnName, emd.VariableAssignment variableAssignment)
        {
            if (variableAssignment == null)
            {
                return true;
            }
            var itemDetail = BridgeAssignment.ItemDetailCollection[rowIndex];
            var column = BridgeContext.Instance.Bridge.ItemFieldSchemaCollection.FirstOrDefault(rec => string.Equals(rec.FieldName, columnName, StringComparison.InvariantCultureIgnoreCase));
            if (column == null || itemDetail == null)
            {
                return true;
            }
            var takeoffobject = BridgeAssignment.TakeoffObjectCollection.FirstOrDefault(rec => rec.TkoRefId == variableAssignment.FromTakeoffNumber);
            var takeoffVariables = takeoffobject?.TakeoffVariableCollection.FirstOrDefault(rec => string.Equals(rec.VariableName, variableAssignment.FromVariableName, StringComparison.InvariantCultureIgnoreCase));
            if (takeoffVariables == null)
            {
                return true;
            }
            var fromValue = takeoffobject.GetVariableValue(variableAssignment.FromVariableName);
            // A truncatable over-long value is cut and flagged with the W077 message on the
            // assignment, which still passes.
            if (!string.IsNullOrEmpty(fromValue) && (fromValue.Length > column.MaxLength))
            {
                if (column.AllowTruncate)
                {
                    fromValue = fromValue.Substring(0, column.MaxLength);
                    variableAssignment.ErrorMessage = ed.Properties.Messages.W077;
                }
            }
            // An empty current value passes even when the takeoff value was too long; a W077
            // message set above stays.
            if (string.IsNullOrEmpty(variableAssignment.VariableValue))
            {
                return true;
            }
            // Only a non-truncatable column can still be too long here. Example with MaxLength 4
            // and "12345": truncatable gives "1234" with W077 and true; otherwise HasError is set
            // and "Height - The length of the value cannot exceed 4 characters" is returned with
            // false.
            if (fromValue.Length > column.MaxLength)
            {
                variableAssignment.IsModified = false;
                variableAssignment.HasError = true;
                variableAssignment.ErrorMessage = string.Format("{0} - The length of the value cannot exceed {1} characters", variableAssignment.ToVariableName, column.MaxLength);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Length check for a plain value against the column schema, matched ignoring case. A
        /// truncatable over-long value passes with W077 in error as a warning, which callers
        /// accept; a non-truncatable one fails with a length message; empty values, unknown columns
        /// or rows pass.
        /// </summary>
        public bool ValidateItemValueUpdate(int rowIndex, string columnName, string quantity, out string error)
        {
            error = string.Empty;
            var itemDetail = BridgeAssignment.ItemDetailCollection[rowIndex];
            var column = BridgeContext.Instance.Bridge.ItemFieldSchemaCollection.FirstOrDefault(rec => string.Equals(rec.FieldName, columnName, StringComparison.InvariantCultureIgnoreCase));
            if (column == null || itemDetail == null)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(quantity) && (quantity.Length > column.MaxLength))
            {
                if (column.AllowTruncate)
                {
                    quantity = quantity.Substring(0, column.MaxLength);
                    error = ed.Properties.Messages.W077;
                }
            }
            if (string.IsNullOrEmpty(quantity))
            {
                return true;
            }
            else if (quantity.Length > column.MaxLength)
            {
                error = string.Format("{0} - The length of the value cannot exceed {1} characters", columnName, column.MaxLength);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The estimate context deletes the item and returns its resource id, where an empty id
        /// means nothing was deleted. On success the matching resource entry is removed, variables
        /// and items are rebuilt, and colours are recomputed for the whole current pass.
        /// </summary>
        public bool DeleteItem(int itemIndex, out string resourceId)
        {
            var estimate = BridgeContext.Instance.Bridge.Estimate.EstimateContext;
            resourceId = estimate.DeleteItem(itemIndex);
            if (!string.IsNullOrEmpty(resourceId))
            {
                var estimateResourceId = resourceId;
                var resource = _bridgeAssignment.ResourceCollection.FirstOrDefault(a => a.ResourceId == estimateResourceId);
                if (resource != null)
                {
                    _bridgeAssignment.ResourceCollection.Remove(resource);
                }
                AddNewEstVariables();
                AddNewItems();
                UpdateColorCodes(CurrentPass, BridgeAssignment, GetItemTableColumnTkoDropCache(), GetFillColumnTkoDropCache());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds an item by code and substitutes it at itemIndex, judging success by an empty error
        /// rather than a non-null resource. In Item mode the new resource is added and the old
        /// one's entry removed. Any exception is logged and not rethrown, so the caller gets
        /// whatever resource was obtained before it.
        /// </summary>
        public ItemResource AddAndSubstituteItem(string newItemCode, int itemIndex, out string error)
        {
            error = string.Empty;
            ItemResource resource = null;
            try
            {
                var estimate = BridgeContext.Instance.Bridge.Estimate.EstimateContext;

                resource = Estimate.AddAndSubstituteItem(newItemCode, itemIndex, out error);
                if (string.IsNullOrEmpty(error))
                {
                    var item = _bridgeAssignment.ItemDetailCollection.FirstOrDefault(a => a.Index == itemIndex);
                    if (_currentResourceType == ed.ResourceType.Item)
                    {
                        _bridgeAssignment.ResourceCollection.Add(new emd.BridgeAssignmentResource { ResourceId = resource.ResourceId, Description = resource.Description, ResourceType = ed.ResourceType.Item });
                        //Delete Resource
                        var resourceEntry = _bridgeAssignment.ResourceCollection.FirstOrDefault(a => a.ResourceId == resource.OldResourceId);
                        if (resourceEntry != null)
                        {
                            _bridgeAssignment.ResourceCollection.Remove(resourceEntry);
                        }
                    }

                    AddNewEstVariables();
                    AddNewItems();
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
            }
            return resource;
        }

        /// <summary>
        /// Substitutes the item at its estimate Index using its own EstItemId; on success only the
        /// item rows are rebuilt, not the variables.
        /// </summary>
        public bool SubstituteItem(emd.BridgeAssignmentEstItem item)
        {
            var isValid = Estimate.SubstituteItem(item.Index, item.EstItemId);
            if (isValid)
            {
                AddNewItems();
            }
            return isValid;
        }

        /// <summary>
        /// Pushes pending values for every editable variable into the estimate. A value from the
        /// auto-submit preference for the variable's column is length-checked, then applied as a
        /// changed takeoff value when mapped or as a manual entry otherwise. Without such a value,
        /// a modified variable has its takeoff value checked and its FromVariableValue applied. The
        /// first failure returns false with its message, so the list holds at most one entry.
        /// </summary>
        private bool UpdateItemDetailFromModifiedMeasurement(emd.AutoChangeCodePreferenceDto autoSubmitPreference, out List<string> errorMessageCollection)
        {
            var itemDetailCollection = BridgeAssignment.ItemDetailCollection;
            errorMessageCollection = new List<string>();
            var autoSubmissionDataExist = autoSubmitPreference != null && autoSubmitPreference.IsDataAvailable();
            for (int rowIndex = 0; rowIndex < itemDetailCollection.Count; rowIndex++)
            {
                var variableCollection = itemDetailCollection[rowIndex].VariableAssignmentList;
                if (variableCollection == null)
                {
                    // A row without a variable list ends the whole walk; later rows are not
                    // processed.
                    break;
                }

                foreach (var variable in variableCollection)
                {
                    if (!variable.IsReadOnly)
                    {
                        var autoSubmitValue = string.Empty;
                        if (autoSubmissionDataExist && autoSubmitPreference.TryGetValue(variable.ToVariableName, out autoSubmitValue))
                        {
                            var error = string.Empty;
                            // A preference value that fails the length check is skipped silently
                            // and the variable keeps its current value.
                            if (!ValidateItemValueUpdate(rowIndex, variable.ToVariableName, autoSubmitValue, out error))
                            {
                                continue;
                            }
                            if (!string.IsNullOrEmpty(error) && !string.Equals(error, ed.Properties.Messages.W077))
                            {
                                errorMessageCollection.Add(error);
                                return false;
                            }

                            var isSet = false;
                            // The source value is captured before the set call, which overwrites
                            // ActualFromValue with the preference value, and restored right after
                            // it.
                            var actualFromValue = string.IsNullOrEmpty(variable.FromVariableValue) ? variable.ActualFromValue : variable.FromVariableValue;
                            if (variable.IsMappedToTakeoffVariable)
                            {
                                isSet = SetItemVariableFromChangedTakeoffValue(rowIndex, variable.ToVariableName, autoSubmitValue, variable.VariableValue, out error);
                                variable.ActualFromValue = actualFromValue;
                                variable.IsTruncateRuleOverriden = true;
                            }
                            else
                            {
                                // Unmapped variables go through manual entry without a fill-column
                                // entry, which also saves the value as an item detail preference
                                // when it qualifies.
                                isSet = SetItemVariableFromManualEntry(rowIndex, variable.ToVariableName, autoSubmitValue, variable.VariableValue, out error, false);
                                variable.IsTruncateRuleOverriden = true;
                            }

                            if (!isSet)
                            {
                                errorMessageCollection.Add(error);
                                return false;
                            }
                        }
                        else
                        {
                            if (variable.IsModified)
                            {
                                if (ValidateItemValueUpdateFromChangedTakeoffValue(rowIndex, variable.ToVariableName, variable))
                                {
                                    if (!string.IsNullOrEmpty(variable.ErrorMessage))
                                    {
                                        // A W077 truncation warning is tolerated only when a
                                        // preference exists and allows truncation; any other
                                        // message, or no preference, ends the walk.
                                        if (!string.Equals(variable.ErrorMessage, ed.Properties.Messages.W077) || autoSubmitPreference == null || (!autoSubmitPreference.TruncateAllowed))
                                        {
                                            errorMessageCollection.Add(variable.ErrorMessage);
                                            return false;
                                        }
                                    }

                                    string error;
                                    // Applies the pending takeoff value, passing the current
                                    // VariableValue as the value to restore on failure.
                                    if (!SetItemVariableFromChangedTakeoffValue(rowIndex, variable.ToVariableName, variable.FromVariableValue, variable.VariableValue, out error))
                                    {
                                        errorMessageCollection.Add(error);
                                        return false;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(variable.ErrorMessage))
                                {
                                    // A failed length check leaves a length message that is not
                                    // W077, so this branch always ends the walk.
                                    if (autoSubmitPreference == null || (!autoSubmitPreference.TruncateAllowed) || (!string.Equals(variable.ErrorMessage, ed.Properties.Messages.W077)))
                                    {
                                        errorMessageCollection.Add(variable.ErrorMessage);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the item's description in the estimate context by its estimate item id; the
        /// drop path uses it as the append prefix.
        /// </summary>
        private string GetItemDescription(string estItemId)
        {
            var estimate = BridgeContext.Instance.Bridge?.Estimate?.EstimateContext;
            return estimate.GetResourceItemDescription(estItemId);
        }

        /// <summary>
        /// Builds a new cache on each call: current drops first unless their key is queued for
        /// clearing, then history entries whose key is neither present nor queued. A current drop
        /// therefore wins over a history entry with the same key.
        /// </summary>
        public emd.TkoDropCache GetItemTableColumnTkoDropCache()
        {
            var itmTableCache = new emd.TkoDropCache();
            foreach (var entry in _itemTableColumnTkoDropCache.FetchAll())
            {
                if (_clearItemTableTkoDropCache == null || !_clearItemTableTkoDropCache.Contains(entry.Key))
                {
                    itmTableCache.Add(entry.Key, entry.Value);
                }
            }

            foreach (var entry in _itemTableColumnTkoDropCacheFromAssignmentHistory.FetchAll())
            {
                if (!itmTableCache.Exists(entry.Key))
                {
                    if (_clearItemTableTkoDropCache == null || !_clearItemTableTkoDropCache.Contains(entry.Key))
                    {
                        itmTableCache.Add(entry.Key, entry.Value);
                    }
                }
            }

            return itmTableCache;
        }
    }
}
