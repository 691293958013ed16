/*
 * Writes values into the estimate's item variables for an assignment's items, taking them in turn
 * from cached fill values, from column links in the column and item table link caches, and from
 * assignment history resolved against the assignment's takeoff objects. One method works through
 * each item that is new or has a variable that is new or flagged for re-evaluation. Every write
 * goes through Estimate.SetItemVariableValue, which can refuse a value and return a message. After
 * an accepted write, the pass records the source object, variable name and measurement flags on
 * the VariableAssignment and hands the column and value to the optional callback.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace renlaVio.Bridge.Core
{
    public partial class AssignmentManager : ModelBase
    {
        /// <summary>
        /// Fills estimate item variables in up to five passes: values typed by hand or cached for
        /// reuse, the current column links, item table column links, matching assignment history,
        /// and finally history drop information when the resource type is Assembly.
        /// errorMessageCollection is always assigned, even on early return, and gathers one "Name -
        /// message" entry per value the estimate refused, plus Messages.W077 where a later pass
        /// truncated a value.
        /// </summary>
        public void InitializeItemVariableFromHistory(Action<string, string> updateColumnDropDownItemCollection, bool ignoreAssignmentHistoryMapping, out List<string> errorMessageCollection)
        {
            errorMessageCollection = new List<string>();
            // A read-only manager returns before it touches any item, the estimate or the caches.
            // The caller then gets the empty list created just above.
            if (this.IsReadOnly)
                return;
            // This is the work set: items that are new, or that hold at least one variable which
            // is new or flagged for re-evaluation. Items whose variables are all settled are left
            // out of every pass below, the Assembly passes included, because all later passes loop
            // over this list.
            var assignmentEstItems = BridgeAssignment.ItemDetailCollection.Where(item => item.IsNew ||
                                                                            item.VariableAssignmentList.Any(variableAssignment => variableAssignment.IsNew == true ||
                                                                                                                                variableAssignment.ReEvaluateLink == true)).ToList();

            // This collects every variable of the work-set items, settled ones included. An item
            // enters the work set either by being new or by owning a matching variable, so the
            // test below is false for both of its first two parts exactly when the work set is
            // empty. A new item with no variables still counts through its IsNew flag.
            List<VariableAssignment> variableAssignments = assignmentEstItems.SelectMany(a => a.VariableAssignmentList).ToList();

            // Returns early only when nothing is new, nothing needs re-evaluating, and the
            // assignment has no item table. An item table alone is enough to continue.
            if (!assignmentEstItems.Any(item => item.IsNew == true) && !variableAssignments.Any() && !BridgeAssignment.HasItemTable())
                return;

            // When CanInitializeFromManualEntries is false, no cached value is applied in this
            // call. Processing moves straight on to collecting history and running the link
            // passes.
            if (CanInitializeFromManualEntries)
            {
                // Items are handled in work-set order. Each item's cached values are written to
                // the estimate at that item's Index.
                foreach (var assignmentEstItem in assignmentEstItems)
                {
                    // The flag is set before any value is tried, so an item whose cached values
                    // fail to apply is still never scanned again on later calls.
                    if (assignmentEstItem.ScannedForManualCacheEntry == false) //make sure this runs only once per item in caching variable value
                    {
                        assignmentEstItem.ScannedForManualCacheEntry = true;
                        // If the preference lookup leaves this null, the per-item lookup below is
                        // skipped and only the column-wide fill cache is consulted for each
                        // variable.
                        ItemDetailCacheInfo itemDetailCacheInfo;
                        BridgeContext.Instance.ItemDetailPref.TryGetItemDetailPreference(assignmentEstItem.EstItemId, out itemDetailCacheInfo);
                        // count starts at -1 and is raised first in each iteration, so it is the
                        // zero-based position in the full variable list, including variables the
                        // filter below skips. The first variable has count 0 and the sixth has
                        // count 5, which is the first to pass the count > 4 test.
                        int count = -1;
                        foreach (var variableAssignment in assignmentEstItem.VariableAssignmentList)
                        {
                            count++;
                            // The column is looked up by FieldName. A new variable with no matching
                            // column in Columns is not an Item column and is filled like the others.
                            if (variableAssignment.IsNew == true &&
                                Columns.FirstOrDefault(item => item.FieldName == variableAssignment.ToVariableName)?.KnownFieldType != ItemVariableKnownFieldType.Item)
                            {
                                // Both start empty or false for every variable. A variable with no
                                // entry in either cache keeps these values and is never written.
                                string fillColumnValue = string.Empty;
                                bool variableExists = false;

                                if (string.IsNullOrEmpty(variableAssignment.VariableValue) == false)
                                {
                                    // The number 4 is a fixed position cutoff on this item's
                                    // variable list. Only variables after the fifth one are marked
                                    // as having a default when item details were loaded for a new
                                    // assignment.
                                    if (IsItemDetailsLoadedforNewAssignment == true && count > 4)
                                    {
                                        // DefaultValueExists is only ever set to true in this
                                        // method, never cleared. A variable marked here stays
                                        // marked on later calls.
                                        variableAssignment.DefaultValueExists = true;
                                    }
                                    // A variable that already holds a value keeps it. The manual
                                    // cache never overwrites what is already there.
                                    continue;
                                }

                                if (variableExists == false && string.IsNullOrEmpty(variableAssignment.VariableValue))
                                {
                                    // Lookup order is per-item preference first, then the
                                    // column-wide fill cache, and the column cache is used only
                                    // when the item gives no value or an empty one. For example,
                                    // an item cache holding "" for a column falls through to the
                                    // column cache value.
                                    if (itemDetailCacheInfo != null)
                                        variableExists = itemDetailCacheInfo.TryGetValue(variableAssignment.ToVariableName, out fillColumnValue);
                                    if (variableExists == false || string.IsNullOrEmpty(fillColumnValue))
                                    {
                                        FillColumnManualValueInfo fillColumnManualValueInfo = null;
                                        // The column cache result replaces variableExists. If the
                                        // item preference held an entry with an empty string and
                                        // the column cache misses, variableExists ends false and
                                        // the variable stays unfilled.
                                        variableExists = BridgeContext.Instance.ItemDetailPref.GetValueFromFillColumnCache(variableAssignment.ToVariableName, out fillColumnManualValueInfo);
                                        // fillColumnManualValueInfo is read only after the cache
                                        // reports a hit, so a miss leaves fillColumnValue as the
                                        // item lookup set it.
                                        if (variableExists == true)
                                            fillColumnValue = fillColumnManualValueInfo.Value;
                                    }
                                }
                                // Trimming applies to whichever cache supplied the value. A null
                                // from either lookup stays null and is treated as missing by the
                                // next check, because IsNullOrEmpty rejects it.
                                if (fillColumnValue != null)
                                    fillColumnValue = fillColumnValue.Trim();
                                // A cached value that is empty after trimming counts as missing,
                                // so whitespace-only entries are never written to the estimate.
                                if (variableExists == true)
                                    variableExists = !string.IsNullOrEmpty(fillColumnValue);

                                // These stay empty and false when no cached value was found. In
                                // that case the else branch below adds no message, so unfilled
                                // variables produce no entries in errorMessageCollection.
                                string errorMessage = string.Empty;
                                bool estItemValueUpdated = false;
                                //value from the cache 
                                if (variableExists == true)
                                {
                                    // The estimate is addressed by the item's Index and the
                                    // variable's ToVariableName. A false return leaves the
                                    // VariableAssignment as it was in this pass.
                                    estItemValueUpdated = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, fillColumnValue, out errorMessage);
                                }

                                if (estItemValueUpdated == true)
                                {
                                    // The callback gets the column name and the trimmed value that
                                    // was just written, so the caller's drop-down collection
                                    // matches the estimate.
                                    if (updateColumnDropDownItemCollection != null)
                                        updateColumnDropDownItemCollection(variableAssignment.ToVariableName, fillColumnValue);
                                    // ReEvaluateLink is set so the link passes below treat this
                                    // manually filled variable as already resolved instead of
                                    // mapping it again.
                                    variableAssignment.ReEvaluateLink = true;
                                    // VariableValue changes only after the estimate accepted the
                                    // value. IsNew is not cleared here, so on the next call this
                                    // item still enters the work set through this variable.
                                    variableAssignment.VariableValue = fillColumnValue;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(errorMessage))
                                    {
                                        // For column "Qty" and message "M", the entry reads "Qty -
                                        // M". A refusal with an empty message adds nothing.
                                        errorMessageCollection.Add(string.Format("{0} - {1}", variableAssignment.ToVariableName, errorMessage));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //get the assignment history for review
            Collection<AssignmentHistory> assignmentHistoryCollection = new Collection<AssignmentHistory>();
            // History is read from the data service only while the assignment is loaded for
            // review. Otherwise the collection starts empty and is built from resource history
            // below.
            if (IsAssignmentLoadedForReview == true)
            {
                // Review history is fetched by the bridge id and this assignment's id. A null
                // result leaves the empty collection in place, which sends control into the
                // resource history branch below.
                var assignmentHistory = _bridgeDataService.GetBridgeAssignmentHistory(BridgeContext.Instance.Bridge.BridgeId, BridgeAssignment.AssignmentId);
                if (assignmentHistory != null)
                    assignmentHistoryCollection = assignmentHistory.AssignmentHistoryCollection;
            }

            //if there are no assignments for review or there are deleted entries.
            if (assignmentHistoryCollection == null || assignmentHistoryCollection.Any() == false)
            {
                //get the assignment history for resources.
                foreach (BridgeAssignmentResource bridgeAssignmentResource in BridgeAssignment.ResourceCollection)
                {
                    // For each resource of the assignment in order, entries for the estimate's
                    // system id, the current resource type and that resource id are appended. With
                    // several resources, the first entry of the combined collection, which some
                    // passes below use, comes from the earliest resource that has history.
                    foreach (AssignmentHistory resourceAssignment
                             in GetAssignmentHistoryForItemVariableInitialization(BridgeContext.Instance.Bridge.Estimate.EstSystemId, _currentResourceType,
                                                                                  bridgeAssignmentResource.ResourceId))
                    {
                        assignmentHistoryCollection.Add(resourceAssignment);
                    }
                }
            }
            // Deleted objects remain in both lists. Only primaryTko and some of the fallback
            // searches below filter on IsDeleted. Other lookups take the first object in list
            // order that has the wanted variable.
            var primaryTakeoffObjectList = BridgeAssignment.GetAllPrimaryTakeoffObjects();
            // primaryTko is the first primary object not marked deleted. It is the first choice
            // for primary mappings in the history passes and the type and system that history
            // entries must match.
            var primaryTko = primaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false);
            var secondaryTakeoffObjectList = BridgeAssignment.GetAllSecondaryTakeoffObjects();

            // Every later pass resolves values against the first non-deleted primary takeoff
            // object. Without one, none of the mappings can run, so the manual pass above is the
            // only work done.
            if (primaryTko == null)
            {
                //no primary takeoff meausurement in place
                // we cant do anything
                return;
            }

            //if any one of the item is new then we need to use _fillColumnTkoDropCache methodology to get the item variables for all the items
            if (!assignmentEstItems.Any(item => item.IsNew == true) &&
                !variableAssignments.Any() && assignmentHistoryCollection != null
                && assignmentHistoryCollection.Any() && BridgeAssignment.HasItemTable())
            {
                // Only the first history entry's item table header drop info is used to label
                // headers. Later entries are ignored here.
                var assignmentHistory = assignmentHistoryCollection.First();
                // This block runs only when the work set is empty, history exists and the
                // assignment has an item table. The per-item loop below then does no work, so
                // labelling headers is all that happens in that case.
                if (assignmentHistory.ItemTableHeaderDropInfo != null && assignmentHistory.ItemTableHeaderDropInfo.Any())
                {
                    foreach (var itemTableHeaderDropInfo in assignmentHistory.ItemTableHeaderDropInfo)
                    {
                        // The header variable is searched in every header item of the assignment,
                        // not only the work set. The first variable whose column name matches
                        // receives the label.
                        var itemTableHeader = BridgeAssignment.ItemDetailCollection.Where(a => a.IsItemTableHeader)
                            .SelectMany(a => a.VariableAssignmentList)
                            .FirstOrDefault(variableAssignment => variableAssignment.ToVariableName == itemTableHeaderDropInfo.ToVariableName);
                        if (itemTableHeader != null)
                        {
                            // The header is marked with the empty mapping colour and a "Mapped to
                            // ..." caption. Nothing is written into the estimate at this point.
                            itemTableHeader.MapIndicationColor = Constants.EmptyMappingColor;
                            // For FromVariableName "Length", the caption becomes "Mapped to
                            // Length".
                            itemTableHeader.MappedToTakeoffVariableText = $"Mapped to {itemTableHeaderDropInfo.FromVariableName}";
                        }
                    }
                }
            }
            //resolve all the mapping with the _fillColumnTkoDropCache dictionary
            foreach (var assignmentEstItem in assignmentEstItems)
            {
                // Only variables that are not manual entries and have no mapping colour take part.
                // Headers coloured above are excluded from every pass that filters on
                // MapIndicationColor.
                var assignmentVariables = assignmentEstItem.VariableAssignmentList
                                                            .Where(a => a.IsManualEntry == false && a.MapIndicationColor == null).ToList();
                // This is shared by all passes for this item and is reassigned before each use, so
                // its value from one pass never stands for the next.
                BridgeAssignmentTakeoffObject primaryTakeoffObject = null;
                #region Resolve mapping
                // The column link cache applies to every item of the work set. When it is null or
                // empty this block is skipped, and values come only from the item table cache and
                // from history.
                if (_fillColumnTkoDropCache != null && _fillColumnTkoDropCache.Any())
                {
                    // Each variable is handled on its own, so a refused value for one column does
                    // not stop the others for the same item.
                    foreach (var variableAssignment in assignmentVariables)
                    {
                        // A variable already mapped to a takeoff variable and flagged for
                        // re-evaluation only has its flag cleared in this pass. It is then left
                        // for the history pass, which handles only mapped variables whose flag is
                        // still set, so after this clearing the history pass skips it.
                        if (variableAssignment.IsMappedToTakeoffVariable && variableAssignment.ReEvaluateLink)
                            variableAssignment.ReEvaluateLink = false;
                        else
                        {
                            // A column with no entry in the cache is left unchanged here and falls
                            // to the later passes.
                            if (_fillColumnTkoDropCache.Exists(variableAssignment.ToVariableName))
                            {
                                // The drop info carries the takeoff variable the column was linked
                                // to and whether the item description is put in front of the
                                // value.
                                var variableAssignmentDropInfo = _fillColumnTkoDropCache.Get(variableAssignment.ToVariableName);
                                var tkoVariable = variableAssignmentDropInfo.TakeoffVariable;

                                // When the cached takeoff variable belongs to a secondary
                                // measurement, the source is the first secondary object of the
                                // same type that has that variable. This need not be the object
                                // the link was made on.
                                var secondaryTko = secondaryTakeoffObjectList.FirstOrDefault(a => a.TkoRefId == tkoVariable.TkoRefId);
                                // Records whether the source came from the secondary list. On
                                // success this decides which measurement flag is stored.
                                bool mappedSecondaryMeasurement = false;
                                if (secondaryTko != null)
                                {
                                    mappedSecondaryMeasurement = true;
                                    // The null-conditional guards null entries in the secondary
                                    // list.
                                    primaryTakeoffObject = secondaryTakeoffObjectList.Where(item => item.TkoTypeId == secondaryTko.TkoTypeId && item?.GetVariable(tkoVariable.VariableName) != null).FirstOrDefault();
                                }
                                else
                                    primaryTakeoffObject = primaryTakeoffObjectList.Where(takeoffObject => takeoffObject?.GetVariable(tkoVariable.VariableName) != null).FirstOrDefault();
                                // If no object in the chosen list has the variable, the column is
                                // left untouched and no message is added.
                                if (tkoVariable != null && primaryTakeoffObject != null)
                                {
                                    // This holds the raw takeoff text. It is truncated separately
                                    // from value and is what ends up in VariableValue and the
                                    // callback.
                                    string primaryTakeoffObjectValueString = primaryTakeoffObject.GetVariableValue(tkoVariable.VariableName);
                                    // value is the text actually sent to the estimate for
                                    // Description columns, possibly with the description in front.
                                    string value = primaryTakeoffObjectValueString;
                                    // The source object's TkoRefId, stored as FromTakeoffNumber on
                                    // success so the history pass can later tell where the value
                                    // came from.
                                    int fromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                    string fromVariableName = tkoVariable.VariableName;
                                    // Saved so that a refused write can restore the variable's
                                    // previous value.
                                    string oldVariableValue = variableAssignment.VariableValue;
                                    bool variableValueSet = false;
                                    string errorMessage = string.Empty;
                                    //set the value
                                    var column = Columns.FirstOrDefault(item => item.Title == variableAssignment.ToVariableName);
                                    // When no column has this title, nothing is written, no
                                    // message is added and the variable keeps its state.
                                    if (column != null)
                                    {
                                        // columnInfo cannot be null once column is found, because
                                        // column itself passes the FieldName test. It can be an
                                        // earlier column that shares the same FieldName, and its
                                        // field type then decides the branch.
                                        var columnInfo = Columns.FirstOrDefault(item => item.FieldName == column.FieldName);
                                        if (columnInfo != null && columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                        {
                                            if (variableAssignmentDropInfo.AppendVariableValue)
                                            {
                                                // With append on, the stored text becomes "<item
                                                // description> - <takeoff value>". For example,
                                                // description "Wall" and value "12" give "Wall -
                                                // 12".
                                                value = $"{assignmentEstItem.Description} - {value}";
                                            }
                                            // The combined text is cut to MaxLength, and the raw
                                            // takeoff value only when it is itself longer. With
                                            // MaxLength 10, "Wall - 12345678901" becomes "Wall - 123"
                                            // and the raw value "1234567890".
                                            if (column.AllowTruncate && !string.IsNullOrEmpty(value) && value.Length > column.MaxLength)
                                            {
                                                primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Length > column.MaxLength ? primaryTakeoffObjectValueString.Substring(0, column.MaxLength) : primaryTakeoffObjectValueString;
                                                value = value.Substring(0, column.MaxLength);
                                            }
                                            // For Description columns, the estimate receives the
                                            // text with the prefix, truncated if needed.
                                            variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, value, out errorMessage);
                                        }
                                        else
                                        {
                                            // For non-subdivision columns, only values longer than
                                            // MaxLength are cut, and only when the column allows
                                            // truncation. Longer values in other columns go to the
                                            // estimate unchanged and may be refused there.
                                            if (column.AllowTruncate && !string.IsNullOrEmpty(primaryTakeoffObjectValueString) && primaryTakeoffObjectValueString.Length > column.MaxLength)
                                            {
                                                primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Substring(0, column.MaxLength);
                                            }
                                            // Without AllowTruncate, the full raw text is sent.
                                            // Any refusal comes back through errorMessage and is
                                            // handled below.
                                            variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, primaryTakeoffObjectValueString, out errorMessage);
                                        }
                                        // On refusal the variable keeps its previous value, with
                                        // null normalised to empty, and its link fields are left
                                        // untouched. The error is reported only when the estimate
                                        // returned a message.
                                        if (variableValueSet == false)
                                        {
                                            if (!string.IsNullOrEmpty(errorMessage))
                                            {
                                                errorMessageCollection.Add(string.Format("{0} - {1}", variableAssignment.ToVariableName, errorMessage));
                                            }
                                            variableAssignment.VariableValue = oldVariableValue != null ? oldVariableValue : string.Empty;
                                        }
                                        else
                                        {
                                            // A successful set stores the truncated raw value, not
                                            // the appended display text, in VariableValue.
                                            // ActualFromValue keeps the untruncated takeoff value,
                                            // so the two can differ in length.
                                            variableAssignment.IsNew = false;
                                            variableAssignment.VariableValue = primaryTakeoffObjectValueString;
                                            variableAssignment.ActualFromValue = primaryTakeoffObject.GetVariableValue(tkoVariable.VariableName);
                                            // Source name, number, type and flags are recorded so
                                            // the history pass can later re-read the same variable
                                            // from the same kind of object.
                                            variableAssignment.FromVariableName = fromVariableName;
                                            variableAssignment.FromTakeoffNumber = fromTakeoffNumber;
                                            // Clearing ReEvaluateLink marks the link as resolved.
                                            // The no-history branch of the next call refreshes
                                            // only variables that still have it set.
                                            variableAssignment.ReEvaluateLink = false;
                                            // This is the source object's own type id. Later
                                            // history passes use it to look up a secondary object
                                            // of the same type.
                                            variableAssignment.TakeoffObjectType = primaryTakeoffObject.TkoTypeId;
                                            // The primary and secondary flags are always set as
                                            // opposites here, based on where the source object was
                                            // found.
                                            variableAssignment.MappedToPrimaryMeasurement = !mappedSecondaryMeasurement;
                                            variableAssignment.MappedToSecondaryMeasurement = mappedSecondaryMeasurement;
                                            // columnInfo is dereferenced without a null check.
                                            // This relies on the earlier FieldName lookup having
                                            // found the column.
                                            if (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                            {
                                                if (variableAssignmentDropInfo.AppendVariableValue)
                                                {
                                                    variableAssignment.AppendVariableValue = true;
                                                    // The format keeps "{0}" as a placeholder for the
                                                    // takeoff value. For example, "Wall - {0}" later
                                                    // renders "Wall - 12".
                                                    variableAssignment.AppendVariableValueFormat = assignmentEstItem.Description.Trim() + " - {0}";
                                                    // The display value is the full text that was sent
                                                    // to the estimate, prefix included, after any
                                                    // truncation.
                                                    variableAssignment.VariableDisplayValue = value;
                                                }
                                                else
                                                {
                                                    // Without append, an earlier format and display text
                                                    // are cleared, so a previous append setting does not
                                                    // stay on the variable.
                                                    variableAssignment.AppendVariableValue = false;
                                                    variableAssignment.AppendVariableValueFormat = null;
                                                    variableAssignment.VariableDisplayValue = null;
                                                }
                                            }
                                            // The callback gets the raw takeoff text, not the text
                                            // with the description in front.
                                            if (updateColumnDropDownItemCollection != null)
                                                updateColumnDropDownItemCollection(variableAssignment.ToVariableName, primaryTakeoffObjectValueString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Item table lines use a second cache whose key is "<table name>-<column>". For
                // example, table "T1" and column "Qty" give the key "T1-Qty". The same column can
                // therefore link differently per table.
                if (assignmentEstItem.IsItemTableLineItem)
                {
                    // Lines without a table name, or calls where the item table cache is null or
                    // empty, skip this pass. It runs after the column pass, so a column found in
                    // both caches ends with the item table link's value.
                    if (string.IsNullOrEmpty(assignmentEstItem.ItemTableName) == false && _itemTableColumnTkoDropCache != null && _itemTableColumnTkoDropCache.Any())
                    {
                        foreach (var variableAssignment in assignmentVariables)
                        {
                            string itemTableName = assignmentEstItem.ItemTableName;
                            string key = $"{itemTableName}-{variableAssignment.ToVariableName}";

                            // A missing key leaves the variable to the history pass.
                            if (_itemTableColumnTkoDropCache.Exists(key))
                            {
                                var variableAssignmentDropInfo = _itemTableColumnTkoDropCache.Get(key);
                                var tkoVariable = variableAssignmentDropInfo.TakeoffVariable;

                                // Item table links always resolve against primary takeoff objects,
                                // so results are always recorded as primary measurement mappings.
                                primaryTakeoffObject = primaryTakeoffObjectList.Where(takeoffObject => takeoffObject?.GetVariable(tkoVariable.VariableName) != null).FirstOrDefault();

                                // No secondary object is considered here. A link resolves only if
                                // some primary object, deleted or not, has a variable with the
                                // cached name.
                                if (tkoVariable != null && primaryTakeoffObject != null)
                                {
                                    string primaryTakeoffObjectValueString = primaryTakeoffObject.GetVariableValue(tkoVariable.VariableName);
                                    int fromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                    string fromVariableName = tkoVariable.VariableName;
                                    // Saved to restore the variable if the estimate refuses the
                                    // value.
                                    string oldVariableValue = variableAssignment.VariableValue;
                                    string value = primaryTakeoffObjectValueString;
                                    string errorMessage = string.Empty;
                                    bool variableValueSet = false;
                                    var column = Columns.FirstOrDefault(item => item.Title == variableAssignment.ToVariableName);
                                    if (column != null)
                                    {
                                        var columnInfo = Columns.FirstOrDefault(item => item.FieldName == column.FieldName);
                                        if (columnInfo != null && columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                        {
                                            if (variableAssignmentDropInfo.AppendVariableValue)
                                            {
                                                // Item table lines take the description from
                                                // GetItemDescription by item id rather than from the
                                                // line's own Description.
                                                string itemDescription = GetItemDescription(assignmentEstItem.EstItemId);

                                                // For example, item description "Slab" and value "4"
                                                // give "Slab - 4".
                                                value = $"{itemDescription} - {value}";
                                            }

                                            // Truncation follows the column pass: the combined
                                            // text is cut to MaxLength, and the raw text is cut
                                            // only when it is itself longer.
                                            if (column.AllowTruncate && !string.IsNullOrEmpty(value) && value.Length > column.MaxLength)
                                            {
                                                primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Length > column.MaxLength ? primaryTakeoffObjectValueString.Substring(0, column.MaxLength) : primaryTakeoffObjectValueString;
                                                value = value.Substring(0, column.MaxLength);
                                            }
                                            variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, value, out errorMessage);
                                        }
                                        else
                                        {
                                            if (column.AllowTruncate && !string.IsNullOrEmpty(primaryTakeoffObjectValueString) && primaryTakeoffObjectValueString.Length > column.MaxLength)
                                            {
                                                primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Substring(0, column.MaxLength);
                                            }
                                            variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, primaryTakeoffObjectValueString, out errorMessage);
                                        }
                                        if (variableValueSet == false)
                                        {
                                            if (!string.IsNullOrEmpty(errorMessage))
                                            {
                                                errorMessageCollection.Add(string.Format("{0} - {1}", variableAssignment.ToVariableName, errorMessage));
                                            }
                                            // A refused value leaves IsNew, the source fields and
                                            // ReEvaluateLink as they were, so the variable can be
                                            // tried again.
                                            variableAssignment.VariableValue = oldVariableValue != null ? oldVariableValue : string.Empty;
                                        }
                                        else
                                        {
                                            // This is the same record as in the column pass,
                                            // except that both measurement flags are fixed to
                                            // primary.
                                            variableAssignment.IsNew = false;
                                            variableAssignment.VariableValue = primaryTakeoffObjectValueString;
                                            variableAssignment.ActualFromValue = primaryTakeoffObject.GetVariableValue(tkoVariable.VariableName);
                                            variableAssignment.FromVariableName = fromVariableName;
                                            variableAssignment.FromTakeoffNumber = fromTakeoffNumber;
                                            variableAssignment.ReEvaluateLink = false;
                                            variableAssignment.TakeoffObjectType = primaryTakeoffObject.TkoTypeId;
                                            variableAssignment.MappedToPrimaryMeasurement = true;
                                            variableAssignment.MappedToSecondaryMeasurement = false;
                                            if (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                            {
                                                if (variableAssignmentDropInfo.AppendVariableValue)
                                                {
                                                    // The description is fetched again here because the
                                                    // earlier local exists only inside the append branch
                                                    // above.
                                                    string itemDescription = GetItemDescription(assignmentEstItem.EstItemId);

                                                    variableAssignment.AppendVariableValue = true;
                                                    // For example, the description "Slab " is trimmed to
                                                    // "Slab", which gives the format "Slab - {0}".
                                                    variableAssignment.AppendVariableValueFormat = itemDescription.Trim() + " - {0}";
                                                    variableAssignment.VariableDisplayValue = value;
                                                }
                                                else
                                                {
                                                    variableAssignment.AppendVariableValue = false;
                                                    variableAssignment.AppendVariableValueFormat = null;
                                                    variableAssignment.VariableDisplayValue = null;
                                                }
                                            }
                                            // As in the column pass, the callback gets the raw
                                            // text, not the text with the description in front.
                                            if (updateColumnDropDownItemCollection != null)
                                                updateColumnDropDownItemCollection(variableAssignment.ToVariableName, primaryTakeoffObjectValueString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region Assignment History Mappings.
                // Callers can skip the history pass. The Assembly passes below still run.
                if (ignoreAssignmentHistoryMapping == false)
                {
                    //redo all tko resolution for pasted items.
                    var assignmentItemsToMapFromAssignmentHistory =
                        assignmentEstItem.VariableAssignmentList
                                        .Where(variableAssignment => variableAssignment.IsManualEntry == false).ToList();
                    // History entries match this item only when item id, twin id, division and
                    // unit all agree. An entry is listed once per matching item it contains.
                    var assignmentHistoryForEstItem = assignmentHistoryCollection
                                                    .SelectMany(assignment => assignment.EstItemList,
                                                                (assignment, estimatingItem) => new { assignment, estimatingItem })
                                                    .Where(a => a.estimatingItem.EstItemId == assignmentEstItem.EstItemId &&
                                                                a.estimatingItem.TwinEstItemId == assignmentEstItem.TwinEstItemId &&
                                                                a.estimatingItem.DivisionId == assignmentEstItem.DivisionId &&
                                                                a.estimatingItem.EstUnitId == assignmentEstItem.EstUnitId)
                                                    .Select(a => a.assignment)
                                                    .ToList();

                    // Captured once per item. It decides how the history item is matched below and
                    // whether cleared "<table>-<column>" keys are checked.
                    bool isItemTable = assignmentEstItem.IsItemTableLineItem;

                    // With no matching history, only variables already mapped and flagged for
                    // re-evaluation are refreshed from their recorded source.
                    if (assignmentHistoryForEstItem == null || assignmentHistoryForEstItem.Any() == false)
                    {
                        //check if any of the column mapped to asignment value has a value.
                        if (assignmentItemsToMapFromAssignmentHistory.Any(a => a.IsMappedToTakeoffVariable))
                        {
                            // The ToList copy means assignments made in the loop body cannot
                            // disturb the enumeration.
                            foreach (var variableAssignment in assignmentItemsToMapFromAssignmentHistory.ToList().Where(a => a.IsMappedToTakeoffVariable && a.ReEvaluateLink))
                            {
                                // The branch follows the stored MappedToPrimaryMeasurement flag. A
                                // variable with both flags cleared is therefore looked up among
                                // secondary objects by its TakeoffObjectType.
                                if (variableAssignment.MappedToPrimaryMeasurement)
                                {
                                    // The recorded source is the first non-deleted primary object.
                                    // If that object lacks the variable, the first non-deleted
                                    // primary object that has it is used instead.
                                    primaryTakeoffObject = primaryTko;
                                    // primaryTko cannot be null here because the method returned
                                    // earlier without it. The fallback search runs only when that
                                    // object lacks the recorded variable.
                                    if (primaryTakeoffObject != null)
                                    {
                                        if (primaryTakeoffObject.VariableExists(variableAssignment.FromVariableName) == false)
                                            primaryTakeoffObject = primaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false && a.VariableExists(variableAssignment.FromVariableName));
                                    }
                                }
                                else
                                {
                                    // The first secondary object of the recorded type is tried
                                    // even if deleted. Only the fallback search requires it to be
                                    // non-deleted.
                                    primaryTakeoffObject =
                                        secondaryTakeoffObjectList.FirstOrDefault(
                                            a => a.TkoTypeId == variableAssignment.TakeoffObjectType);
                                    // A null result, meaning no secondary object of that type,
                                    // goes straight to the empty-link handling below.
                                    if (primaryTakeoffObject != null)
                                    {
                                        if (primaryTakeoffObject.VariableExists(variableAssignment.FromVariableName) == false)
                                            primaryTakeoffObject =
                                                secondaryTakeoffObjectList.FirstOrDefault(
                                                    a => a.IsDeleted == false && a.TkoTypeId == variableAssignment.TakeoffObjectType && a.VariableExists(variableAssignment.FromVariableName));
                                    }
                                }
                                // When no object holds the recorded variable, the link is kept on
                                // the first non-deleted object of the same kind with an empty
                                // value, and is not re-evaluated again.
                                if (primaryTakeoffObject == null && variableAssignment != null)
                                {
                                    // When no non-deleted object of that kind exists either, the
                                    // variable is left unchanged with ReEvaluateLink still set, so
                                    // the next call tries it again.
                                    if (variableAssignment.MappedToPrimaryMeasurement)
                                        primaryTakeoffObject = primaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false);
                                    else
                                        primaryTakeoffObject = secondaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false);

                                    if (primaryTakeoffObject != null)
                                    {
                                        variableAssignment.IsNew = false;
                                        // The estimate is not written in this branch. It keeps
                                        // whatever it held while the variable records an empty
                                        // value.
                                        variableAssignment.VariableValue = string.Empty;
                                        variableAssignment.ActualFromValue = string.Empty;
                                        // These assignments write values back to themselves and
                                        // change nothing.
                                        variableAssignment.FromVariableName = variableAssignment.FromVariableName;
                                        // Only the takeoff number changes, pointing at the
                                        // fallback object that was found.
                                        variableAssignment.FromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                        variableAssignment.ReEvaluateLink = false;
                                        variableAssignment.TakeoffObjectType = variableAssignment.TakeoffObjectType;
                                        variableAssignment.MappedToPrimaryMeasurement = variableAssignment.MappedToPrimaryMeasurement;
                                        variableAssignment.MappedToSecondaryMeasurement = variableAssignment.MappedToSecondaryMeasurement;
                                    }
                                }
                                else if (primaryTakeoffObject.VariableExists(variableAssignment.FromVariableName) && primaryTakeoffObject.GetVariable(variableAssignment.FromVariableName) != null)
                                {
                                    // This runs only when the chosen object reports the variable
                                    // through both VariableExists and GetVariable.
                                    string errorMessage = string.Empty;
                                    string value = primaryTakeoffObject.GetVariableValue(variableAssignment.FromVariableName);
                                    // fromValue keeps the untruncated takeoff text for
                                    // ActualFromValue.
                                    string fromValue = value;

                                    int fromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                    string fromVariableName = variableAssignment.FromVariableName;
                                    string oldVariableValue = variableAssignment.VariableValue;
                                    var column = Columns.FirstOrDefault(item => item.Title == variableAssignment.ToVariableName);
                                    // Here the column is matched by Title only, and there is no
                                    // description prefixing even for subdivision columns.
                                    if (column != null && column.AllowTruncate && !string.IsNullOrEmpty(value) && value.Length > column.MaxLength)
                                    {
                                        // For example, with MaxLength 5 the value "123456" becomes
                                        // "12345".
                                        value = value.Substring(0, column.MaxLength);
                                    }
                                    // Here VariableValue and the callback both receive the same
                                    // truncated text that was sent.
                                    if (Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, value, out errorMessage) == false)
                                    {
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            errorMessageCollection.Add(string.Format("{0} - {1}", variableAssignment.ToVariableName, errorMessage));
                                        }
                                        variableAssignment.VariableValue = oldVariableValue != null ? oldVariableValue : string.Empty;
                                    }
                                    else
                                    {
                                        // With IsNew and ReEvaluateLink cleared, this variable no
                                        // longer keeps the item in the work set on the next call.
                                        variableAssignment.IsNew = false;
                                        variableAssignment.VariableValue = value;
                                        variableAssignment.ActualFromValue = fromValue;
                                        variableAssignment.FromVariableName = fromVariableName;
                                        variableAssignment.FromTakeoffNumber = fromTakeoffNumber;
                                        variableAssignment.ReEvaluateLink = false;
                                        variableAssignment.TakeoffObjectType = variableAssignment.TakeoffObjectType;
                                        variableAssignment.MappedToPrimaryMeasurement = variableAssignment.MappedToPrimaryMeasurement;
                                        variableAssignment.MappedToSecondaryMeasurement = variableAssignment.MappedToSecondaryMeasurement;

                                        if (updateColumnDropDownItemCollection != null)
                                            updateColumnDropDownItemCollection(variableAssignment.ToVariableName, value);
                                    }
                                }
                            }
                        }
                    }
                    // This block runs exactly when the no-history block above did not.
                    if (assignmentHistoryForEstItem != null && assignmentHistoryForEstItem.Any())
                    {
                        // Declared outside the loop so the values from the matching history entry
                        // survive the break.
                        AssignmentHistory assignment = null;
                        AssignmentEstItem estimatingItem = null;
                        // Entries are visited in collection order. With resource history, entries
                        // of earlier resources are checked before later ones.
                        foreach (var assignmentHistory in assignmentHistoryForEstItem)
                        {
                            // Item table lines match the history's header item for the same table,
                            // while other items match on their own id. In both cases the last
                            // match in that history entry wins.
                            if (isItemTable)
                                estimatingItem = assignmentHistory.EstItemList.LastOrDefault(
                                    item => item.IsItemTableHeader && item.ItemTableName == assignmentEstItem.ItemTableName
                                                               && item.TwinEstItemId == assignmentEstItem.TwinEstItemId
                                                               && item.DivisionId == assignmentEstItem.DivisionId
                                                               && item.EstUnitId == assignmentEstItem.EstUnitId);
                            else
                                estimatingItem = assignmentHistory.EstItemList.LastOrDefault(item => item.EstItemId == assignmentEstItem.EstItemId
                                                               && item.TwinEstItemId == assignmentEstItem.TwinEstItemId
                                                               && item.DivisionId == assignmentEstItem.DivisionId
                                                               && item.EstUnitId == assignmentEstItem.EstUnitId);
                            // The loop stops at the first history whose takeoff type and system
                            // match the primary object. estimatingItem then comes from that entry.
                            // If none match, assignment stays null and this block does nothing,
                            // while estimatingItem may hold a value from the last entry.
                            if (assignmentHistory.TakeoffObjectType == primaryTko.TkoTypeId && assignmentHistory.TakeoffSystemId == primaryTko.TkoSystemId)
                            {
                                assignment = assignmentHistory;
                                break;
                            }

                        }

                        // When an entry matched, estimatingItem belongs to that entry. For item
                        // table lines it is null if that entry has no header for the table, and
                        // then nothing is mapped from history.
                        if (estimatingItem != null && assignment != null && primaryTko != null)
                        {

                            // Every non-manual variable of the item is tried, including ones with
                            // a mapping colour, unlike the column cache pass.
                            foreach (var variableAssignment in assignmentItemsToMapFromAssignmentHistory)
                            {
                                // The history variable is matched by column name, and the first
                                // match in the history item wins.
                                var matchVariableAssignment = estimatingItem.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == variableAssignment.ToVariableName);
                                // This reads as "match is not null". Columns that already have a
                                // column link cache entry are left to that cache and are not taken
                                // from history.
                                if (matchVariableAssignment == null == false && _fillColumnTkoDropCache.Exists(matchVariableAssignment.ToVariableName) == false)
                                {
                                    //ignore this value column if header item is using the tko value
                                    if (!(_currentResourceType == ResourceType.Assembly && assignment.ItemHeaderDropInfo.Any(h => h.ToVariableName == variableAssignment.ToVariableName && h.MappedToPrimaryMeasurement)))
                                    {
                                        // Columns the user cleared stay cleared, and for item
                                        // table lines so do cleared "<table>-<column>" keys.
                                        if (_clearColumnTkoDropCache.Contains(matchVariableAssignment.ToVariableName) == false)
                                        {
                                            if (isItemTable)
                                            {
                                                // For table "T1" and column "Qty", a cleared key
                                                // "T1-Qty" skips only that table's column. Other
                                                // tables still take the history link.
                                                string key = $"{assignmentEstItem.ItemTableName}-{variableAssignment.ToVariableName}";
                                                if (_clearItemTableTkoDropCache.Contains(key) == true)
                                                    continue;
                                            }
                                            // A hand-entered, editable value in history makes the
                                            // current variable manual too. Its takeoff link is
                                            // removed with FromTakeoffNumber -1 and is not
                                            // re-evaluated.
                                            if (matchVariableAssignment.IsManualEntry && !matchVariableAssignment.IsReadOnly) //assigned manaully
                                            {
                                                // FromTakeoffNumber -1 with a null FromVariableName
                                                // leaves no link. VariableValue and the estimate
                                                // keep their current content because nothing is
                                                // written.
                                                variableAssignment.FromTakeoffNumber = -1;
                                                variableAssignment.FromVariableName = null;
                                                variableAssignment.ReEvaluateLink = false;
                                                variableAssignment.IsNew = false;
                                            }
                                            else if (string.IsNullOrEmpty(matchVariableAssignment.FromVariableName) == false ||
                                                    matchVariableAssignment.FromTakeoffNumber != -2 || BridgeContext.Instance.ItemDetailPref.HasFillColumnCacheValue(variableAssignment.ToVariableName) == false)
                                            //assigned in assignment to tko
                                            {
                                                // A history variable reaches here when it names a
                                                // source variable, or has any FromTakeoffNumber
                                                // other than -2, or when the column has no fill
                                                // cache value. One with -2, no source name and a
                                                // fill cache value is skipped, so the variable keeps
                                                // what the cache pass gave it.
                                                if (matchVariableAssignment.MappedToPrimaryMeasurement)
                                                {
                                                    primaryTakeoffObject = primaryTko;
                                                    if (primaryTakeoffObject != null)
                                                    {
                                                        if (primaryTakeoffObject.VariableExists(matchVariableAssignment.FromVariableName) == false)
                                                            primaryTakeoffObject =
                                                                primaryTakeoffObjectList.FirstOrDefault(
                                                                    a =>
                                                                    a.IsDeleted == false &&
                                                                    a.VariableExists(matchVariableAssignment.FromVariableName));
                                                    }
                                                }
                                                else
                                                {
                                                    primaryTakeoffObject =
                                                        secondaryTakeoffObjectList.FirstOrDefault(
                                                            a => a.TkoTypeId == matchVariableAssignment.TakeoffObjectType);
                                                    if (primaryTakeoffObject != null)
                                                    {
                                                        if (primaryTakeoffObject.VariableExists(matchVariableAssignment.FromVariableName) == false)
                                                            primaryTakeoffObject =
                                                                secondaryTakeoffObjectList.FirstOrDefault(
                                                                    a =>
                                                                    a.IsDeleted == false &&
                                                                    a.TkoTypeId == matchVariableAssignment.TakeoffObjectType &&
                                                                    a.VariableExists(matchVariableAssignment.FromVariableName));
                                                    }
                                                }
                                                // When the recorded variable is missing from every
                                                // candidate object, the variable is marked
                                                // MissingTkoVariable and flagged for re-evaluation.
                                                // Both measurement flags are cleared so it is not
                                                // treated as mapped until resolved.
                                                if (primaryTakeoffObject == null && matchVariableAssignment != null)
                                                {
                                                    if (matchVariableAssignment.MappedToPrimaryMeasurement)
                                                        primaryTakeoffObject = primaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false);
                                                    else
                                                        primaryTakeoffObject = secondaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false);

                                                    // If no non-deleted object of the recorded kind
                                                    // exists, the variable is left unchanged.
                                                    if (primaryTakeoffObject != null)
                                                    {
                                                        variableAssignment.MissingTkoVariable = true;
                                                        variableAssignment.FromVariableName = matchVariableAssignment.FromVariableName;
                                                        variableAssignment.TakeoffObjectType = matchVariableAssignment.TakeoffObjectType;
                                                        // FromTakeoffNumber points at the fallback object
                                                        // even though that object lacks the variable.
                                                        variableAssignment.FromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                                        variableAssignment.ReEvaluateLink = true;
                                                        // Clearing the colour keeps the variable eligible
                                                        // for passes that filter on a null
                                                        // MapIndicationColor, such as the Assembly item
                                                        // table pass below.
                                                        variableAssignment.MapIndicationColor = null;
                                                        variableAssignment.MappedToPrimaryMeasurement = false;
                                                        variableAssignment.MappedToSecondaryMeasurement = false;
                                                    }
                                                }
                                                else if (primaryTakeoffObject.VariableExists(matchVariableAssignment.FromVariableName))
                                                {
                                                    string errorMessage = string.Empty;
                                                    // oldValue restores the variable if the estimate
                                                    // refuses the write.
                                                    string oldValue = variableAssignment.VariableValue;
                                                    errorMessage = string.Empty;
                                                    int fromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                                    string fromVariableName = matchVariableAssignment.FromVariableName;
                                                    // The source text comes from the history variable's
                                                    // FromVariableName, not from the current variable's
                                                    // own link.
                                                    string primaryTakeoffObjectValueString = primaryTakeoffObject.GetVariableValue(matchVariableAssignment.FromVariableName);
                                                    string value = primaryTakeoffObjectValueString;
                                                    // Defaults to false, so a non-empty value always
                                                    // leaves the link resolved on success.
                                                    bool reEvaluateLink = false;

                                                    // fromTkoVariable is also the takeoff variable
                                                    // stored in the item table history cache below.
                                                    var fromTkoVariable = primaryTakeoffObject.GetVariable(matchVariableAssignment.FromVariableName);
                                                    // An empty takeoff value keeps the link open for
                                                    // re-evaluation only when the takeoff variable
                                                    // itself is absent.
                                                    if (string.IsNullOrEmpty(value))
                                                        reEvaluateLink = fromTkoVariable == null;
                                                    else if (BridgeAssignment.HasItemTable() && isItemTable)
                                                    {
                                                        string key = $"{assignmentEstItem.ItemTableName}-{variableAssignment.ToVariableName}";
                                                        // The history link is copied into the item table
                                                        // cache once per "<table>-<column>" key. Only the
                                                        // first line seen for a key records it.
                                                        if (_itemTableColumnTkoDropCacheFromAssignmentHistory.Exists(key) == false &&
                                                            assignment.ItemTableHeaderDropInfo.Any(h => h.ToVariableName == matchVariableAssignment.ToVariableName))
                                                        {
                                                            // The entry holds the takeoff variable, the history
                                                            // variable's append flag, the column name and the
                                                            // line's table name under the "<table>-<column>"
                                                            // key.
                                                            _itemTableColumnTkoDropCacheFromAssignmentHistory.Add(key, fromTkoVariable, matchVariableAssignment.AppendVariableValue,
                                                                                                                 variableAssignment.ToVariableName,
                                                                                                                 assignmentEstItem.ItemTableName, false);
                                                        }
                                                    }

                                                    var column = Columns.FirstOrDefault(item => item.Title == variableAssignment.ToVariableName);
                                                    // column?.FieldName gives null when no column
                                                    // matched the title. columnInfo is then the first
                                                    // column whose FieldName is null, if there is one.
                                                    var columnInfo = Columns.FirstOrDefault(item => item.FieldName == column?.FieldName);
                                                    bool valueSet = false;
                                                    if (column != null)
                                                    {
                                                        if (columnInfo != null && columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                                        {
                                                            // The append choice comes from the history variable,
                                                            // not from the current variable.
                                                            if (matchVariableAssignment.AppendVariableValue)
                                                            {
                                                                string itemDescription = GetItemDescription(assignmentEstItem.EstItemId);

                                                                value = $"{itemDescription} - {value}";
                                                            }

                                                            if (column.AllowTruncate && !string.IsNullOrEmpty(value) && value.Length > column.MaxLength)
                                                            {
                                                                primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Length > column.MaxLength ? primaryTakeoffObjectValueString.Substring(0, column.MaxLength) : primaryTakeoffObjectValueString;
                                                                value = value.Substring(0, column.MaxLength);
                                                                // Unlike the link cache passes, this pass reports
                                                                // Messages.W077 each time a value is truncated.
                                                                errorMessageCollection.Add(Messages.W077);
                                                            }

                                                            valueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, value, out errorMessage);
                                                        }
                                                        else
                                                        {
                                                            if (column.AllowTruncate && !string.IsNullOrEmpty(primaryTakeoffObjectValueString) && primaryTakeoffObjectValueString.Length > column.MaxLength)
                                                            {
                                                                primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Substring(0, column.MaxLength);
                                                                errorMessageCollection.Add(Messages.W077);
                                                            }
                                                            valueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, primaryTakeoffObjectValueString, out errorMessage);
                                                        }
                                                    }
                                                    // When valueSet is false because the column was not
                                                    // found, errorMessage is empty. The variable is
                                                    // still marked with HasError and no message is
                                                    // added.
                                                    if (valueSet == false)
                                                    {
                                                        if (!string.IsNullOrEmpty(errorMessage))
                                                        {
                                                            errorMessageCollection.Add(string.Format("{0} - {1}", variableAssignment.ToVariableName, errorMessage));
                                                            // ErrorMessage is set only when the estimate gave a
                                                            // message. Otherwise any earlier message on the
                                                            // variable stays.
                                                            variableAssignment.ErrorMessage = errorMessage;
                                                        }
                                                        variableAssignment.VariableValue = oldValue != null ? oldValue : string.Empty;
                                                        // HasError excludes this variable from both Assembly
                                                        // passes below. ReEvaluateLink is set so a later
                                                        // call can try again.
                                                        variableAssignment.HasError = true;
                                                        //unsure of this reset variable after a valid variable is restored as a candiate for value resolution
                                                        variableAssignment.IsNew = false;
                                                        variableAssignment.FromVariableName = fromVariableName;
                                                        variableAssignment.FromTakeoffNumber = fromTakeoffNumber;
                                                        // The source name and number are kept on failure so
                                                        // a retry can reach the same takeoff variable.
                                                        variableAssignment.ReEvaluateLink = true;
                                                    }
                                                    else
                                                    {
                                                        // The callback runs before the variable's fields
                                                        // change and receives the raw takeoff text.
                                                        if (updateColumnDropDownItemCollection != null)
                                                            updateColumnDropDownItemCollection(variableAssignment.ToVariableName, primaryTakeoffObjectValueString);
                                                        variableAssignment.IsNew = false;
                                                        variableAssignment.VariableValue = primaryTakeoffObjectValueString;
                                                        variableAssignment.ActualFromValue = primaryTakeoffObject.GetVariableValue(matchVariableAssignment.FromVariableName);
                                                        variableAssignment.FromVariableName = fromVariableName;
                                                        variableAssignment.FromTakeoffNumber = fromTakeoffNumber;
                                                        // A successful set with an empty value and no
                                                        // takeoff variable keeps the link flagged for
                                                        // re-evaluation.
                                                        variableAssignment.ReEvaluateLink = reEvaluateLink;
                                                        // Type and measurement flags are copied from the
                                                        // history variable rather than derived from the
                                                        // object actually found.
                                                        variableAssignment.TakeoffObjectType = matchVariableAssignment.TakeoffObjectType;
                                                        variableAssignment.MappedToPrimaryMeasurement = matchVariableAssignment.MappedToPrimaryMeasurement;
                                                        variableAssignment.MappedToSecondaryMeasurement = matchVariableAssignment.MappedToSecondaryMeasurement;
                                                        if (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                                        {
                                                            if (matchVariableAssignment.AppendVariableValue)
                                                            {
                                                                string itemDescription = GetItemDescription(assignmentEstItem.EstItemId);

                                                                variableAssignment.AppendVariableValue = true;
                                                                // For example, the description "Beam " gives the
                                                                // format "Beam - {0}".
                                                                variableAssignment.AppendVariableValueFormat = itemDescription.Trim() + " - {0}";
                                                                variableAssignment.VariableDisplayValue = value;
                                                            }
                                                            else
                                                            {
                                                                variableAssignment.AppendVariableValue = false;
                                                                variableAssignment.AppendVariableValueFormat = null;
                                                                variableAssignment.VariableDisplayValue = null;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                // Assembly resources also take values from item table header drop information in
                // history. This is the first history entry matching the primary object's type and
                // system.
                if (_currentResourceType == ResourceType.Assembly)
                {
                    // Only variables with a mapping colour are left out. Manual entries are not
                    // excluded in this pass.
                    var assignmentVariablesToMapFromAssignmentHistory = assignmentEstItem.VariableAssignmentList.Where(variableAssignment => variableAssignment.MapIndicationColor == null).ToList();
                    // Only item table lines that have a table name take part in this pass.
                    if (assignmentEstItem.IsItemTableLineItem && string.IsNullOrEmpty(assignmentEstItem.ItemTableName) == false)
                    {
                        AssignmentHistory assignment = null;
                        if (primaryTko != null)
                            assignment = assignmentHistoryCollection.FirstOrDefault(item => item.TakeoffObjectType == primaryTko.TkoTypeId && item.TakeoffSystemId == primaryTko.TkoSystemId);

                        // A history entry without item table header drop info leaves the line to
                        // the final pass.
                        if (assignment != null && primaryTko != null && assignment.ItemTableHeaderDropInfo != null && assignment.ItemTableHeaderDropInfo.Any())
                        {

                            foreach (var variableAssignment in assignmentVariablesToMapFromAssignmentHistory)
                            {
                                // Variables that errored in an earlier pass and columns the user
                                // cleared are not retried.
                                if (variableAssignment.HasError == false && _clearColumnTkoDropCache.Contains(variableAssignment.ToVariableName) == false)
                                {
                                    // The last drop entry for a header name wins when history
                                    // holds several.
                                    var matchVariableAssignment = assignment.ItemTableHeaderDropInfo.LastOrDefault(a => a.ToVariableName == variableAssignment.ToVariableName);
                                    // A column with no drop entry in that history keeps its value.
                                    if (matchVariableAssignment != null)
                                    {
                                        // The source is the first primary object, deleted or not,
                                        // that has a variable with the recorded name. The
                                        // history's measurement flags are not consulted here.
                                        primaryTakeoffObject = primaryTakeoffObjectList.Where(takeoffObject => takeoffObject?.GetVariable(matchVariableAssignment.FromVariableName) != null).FirstOrDefault();
                                        // If no primary object has the variable, the column is
                                        // skipped with no message.
                                        if (primaryTakeoffObject != null)
                                        {
                                            var primaryTakeoffObjectValueString = primaryTakeoffObject.GetVariableValue(matchVariableAssignment.FromVariableName);
                                            var value = primaryTakeoffObjectValueString;
                                            int fromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                            var fromVariableName = matchVariableAssignment.FromVariableName;
                                            var oldVariableValue = variableAssignment.VariableValue;
                                            var errorMessage = string.Empty;
                                            bool variableValueSet = false;
                                            var column = Columns.FirstOrDefault(item => item.Title == variableAssignment.ToVariableName);
                                            // Assigned resource columns are never filled from
                                            // takeoff values.
                                            if (column != null && column.KnownFieldType != ItemVariableKnownFieldType.Item)
                                            {
                                                var columnInfo = Columns.FirstOrDefault(item => item.FieldName == column.FieldName);
                                                if (columnInfo != null && columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                                {
                                                    if (matchVariableAssignment.AppendVariableValue)
                                                    {
                                                        string itemDescription = GetItemDescription(assignmentEstItem.EstItemId);
                                                        value = $"{itemDescription} - {value}";
                                                    }

                                                    // This pass truncates without adding Messages.W077.
                                                    if (column.AllowTruncate && !string.IsNullOrEmpty(value) && value.Length > column.MaxLength)
                                                    {
                                                        primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Length > column.MaxLength ? primaryTakeoffObjectValueString.Substring(0, column.MaxLength) : primaryTakeoffObjectValueString;
                                                        value = value.Substring(0, column.MaxLength);
                                                    }

                                                    variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, value, out errorMessage);
                                                }
                                                else
                                                {
                                                    if (column.AllowTruncate && !string.IsNullOrEmpty(primaryTakeoffObjectValueString) && primaryTakeoffObjectValueString.Length > column.MaxLength)
                                                    {
                                                        primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Substring(0, column.MaxLength);
                                                    }
                                                    variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, primaryTakeoffObjectValueString, out errorMessage);
                                                }
                                                if (variableValueSet == false)
                                                {
                                                    if (!string.IsNullOrEmpty(errorMessage))
                                                    {
                                                        errorMessageCollection.Add(string.Format("{0} - {1}", variableAssignment.ToVariableName, errorMessage));
                                                    }
                                                    variableAssignment.VariableValue = oldVariableValue != null ? oldVariableValue : string.Empty;
                                                }
                                                else
                                                {
                                                    // The result is recorded as a primary mapping with
                                                    // the source object's own type id, matching the
                                                    // primary-only lookup above.
                                                    variableAssignment.IsNew = false;
                                                    variableAssignment.VariableValue = primaryTakeoffObjectValueString;
                                                    variableAssignment.ActualFromValue = primaryTakeoffObject.GetVariableValue(matchVariableAssignment.FromVariableName);
                                                    variableAssignment.FromVariableName = fromVariableName;
                                                    variableAssignment.FromTakeoffNumber = fromTakeoffNumber;
                                                    variableAssignment.ReEvaluateLink = false;
                                                    variableAssignment.TakeoffObjectType = primaryTakeoffObject.TkoTypeId;
                                                    variableAssignment.MappedToPrimaryMeasurement = true;
                                                    variableAssignment.MappedToSecondaryMeasurement = false;
                                                    if (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                                    {
                                                        if (matchVariableAssignment.AppendVariableValue)
                                                        {
                                                            string itemDescription = GetItemDescription(assignmentEstItem.EstItemId);

                                                            variableAssignment.AppendVariableValue = true;
                                                            // For example, description "Door" gives the format
                                                            // "Door - {0}" and, with value "3", the display
                                                            // value "Door - 3".
                                                            variableAssignment.AppendVariableValueFormat = itemDescription.Trim() + " - {0}";
                                                            variableAssignment.VariableDisplayValue = value;
                                                        }
                                                        else
                                                        {
                                                            variableAssignment.AppendVariableValue = false;
                                                            variableAssignment.AppendVariableValueFormat = null;
                                                            variableAssignment.VariableDisplayValue = null;
                                                        }
                                                    }

                                                    // The callback gets the raw text, which may have
                                                    // been cut to MaxLength above.
                                                    if (updateColumnDropDownItemCollection != null)
                                                        updateColumnDropDownItemCollection(variableAssignment.ToVariableName, primaryTakeoffObjectValueString);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // This final Assembly pass uses the first history entry that has any header or
                // item table header drop info, without matching takeoff type or system.
                if (_currentResourceType == ResourceType.Assembly )
                {
                    // Only read-only variables are dropped here. Manual entries and coloured
                    // variables both take part.
                    var assignmentVariablesToMapFromAssignmentHistory =
                     assignmentEstItem.VariableAssignmentList
                                     .Where(variableAssignment => variableAssignment.IsReadOnly == false).ToList();

                    // The loop below reads ItemHeaderDropInfo only, even when this entry was
                    // chosen for its item table header drop info alone.
                    AssignmentHistory itemTableHeader = null;
                    // The entry chosen is the first one in collection order that has either kind
                    // of drop info. Its takeoff type and system are not compared with primaryTko.
                    if (primaryTko != null)
                        itemTableHeader = assignmentHistoryCollection?.FirstOrDefault(a => a.ItemHeaderDropInfo?.Count > 0 ||
                                        a.ItemTableHeaderDropInfo?.Count > 0);

                    if (itemTableHeader != null && primaryTko != null)
                    {
                        // Reset before the loop. Each matched variable assigns it again in one of
                        // the two branches below before it is read.
                        primaryTakeoffObject = null;
                        foreach (var variableAssignment in assignmentVariablesToMapFromAssignmentHistory)
                        {
                            if (variableAssignment.HasError == false && _clearColumnTkoDropCache.Contains(variableAssignment.ToVariableName) == false)
                            {
                                // Here column is found by FieldName, not by Title as in the other
                                // passes.
                                var column = Columns.FirstOrDefault(item => item.FieldName == variableAssignment.ToVariableName);
                                // A variable whose name matches no column's FieldName is also
                                // skipped.
                                if (column != null && column.KnownFieldType != ItemVariableKnownFieldType.Item)
                                {
                                    // When the header drop info lists a column more than once, the
                                    // last entry is used.
                                    var matchVariableAssignment =
                                        itemTableHeader.ItemHeaderDropInfo.LastOrDefault(
                                            variable => variable.ToVariableName == variableAssignment.ToVariableName);
                                    if (matchVariableAssignment != null)
                                    {
                                        // The primary branch starts from primaryTko and falls back
                                        // to the first non-deleted primary object that has the
                                        // variable.
                                        if (matchVariableAssignment.MappedToPrimaryMeasurement)
                                        {
                                            primaryTakeoffObject = primaryTko;
                                            if (primaryTakeoffObject != null)
                                            {
                                                if (primaryTakeoffObject.VariableExists(matchVariableAssignment.FromVariableName) == false)
                                                    primaryTakeoffObject = primaryTakeoffObjectList.FirstOrDefault(
                                                                        a => a.IsDeleted == false && a.VariableExists(matchVariableAssignment.FromVariableName));
                                            }
                                        }
                                        else
                                        {
                                            // The secondary branch tries the first object of the
                                            // recorded type, deleted or not, before the
                                            // non-deleted fallback.
                                            primaryTakeoffObject =
                                                secondaryTakeoffObjectList.FirstOrDefault(
                                                    a => a.TkoTypeId == matchVariableAssignment.TakeoffObjectType);
                                            if (primaryTakeoffObject != null)
                                            {
                                                if (primaryTakeoffObject.VariableExists(matchVariableAssignment.FromVariableName) == false)
                                                    primaryTakeoffObject =
                                                        secondaryTakeoffObjectList.FirstOrDefault(
                                                            a =>
                                                            a.IsDeleted == false &&
                                                            a.TkoTypeId == matchVariableAssignment.TakeoffObjectType &&
                                                            a.VariableExists(matchVariableAssignment.FromVariableName));
                                            }
                                        }
                                        // When every candidate lacks the variable, the same
                                        // missing-variable marking as in the history pass is
                                        // applied to the current variable.
                                        if (primaryTakeoffObject == null && matchVariableAssignment != null)
                                        {
                                            if (matchVariableAssignment.MappedToPrimaryMeasurement)
                                                primaryTakeoffObject = primaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false);
                                            else
                                                primaryTakeoffObject = secondaryTakeoffObjectList.FirstOrDefault(a => a.IsDeleted == false);

                                            // If no non-deleted object of the recorded kind
                                            // exists, the variable is left untouched.
                                            if (primaryTakeoffObject != null)
                                            {
                                                variableAssignment.MissingTkoVariable = true;
                                                variableAssignment.TakeoffObjectType = matchVariableAssignment.TakeoffObjectType;
                                                variableAssignment.FromVariableName = matchVariableAssignment.FromVariableName;
                                                // FromTakeoffNumber names the fallback object.
                                                // MissingTkoVariable and the set ReEvaluateLink
                                                // carry the unresolved state until a later call
                                                // resolves it.
                                                variableAssignment.FromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                                variableAssignment.ReEvaluateLink = true;
                                                variableAssignment.MapIndicationColor = null;
                                                variableAssignment.MappedToPrimaryMeasurement = false;
                                                variableAssignment.MappedToSecondaryMeasurement = false;
                                            }
                                        }
                                        else if (primaryTakeoffObject.VariableExists(matchVariableAssignment.FromVariableName))
                                        {
                                            string oldValue = variableAssignment.VariableValue;
                                            string primaryTakeoffObjectValueString = primaryTakeoffObject.GetVariableValue(matchVariableAssignment.FromVariableName);
                                            bool reEvaluateLink = false;
                                            // reEvaluateLink becomes true only for an empty value
                                            // whose takeoff variable GetVariable cannot return.
                                            if (string.IsNullOrEmpty(primaryTakeoffObjectValueString))
                                            {
                                                reEvaluateLink = (primaryTakeoffObject.GetVariable(matchVariableAssignment.FromVariableName) == null);
                                            }
                                            int fromTakeoffNumber = primaryTakeoffObject.TkoRefId;
                                            string fromVariableName = matchVariableAssignment.FromVariableName;

                                            // Other editable items with the same column are
                                            // searched for a value the user already modified from
                                            // the same takeoff number and variable
                                            // (case-insensitive). Such a value is reused instead
                                            // of the raw takeoff value, so an edit in one item
                                            // carries to its siblings.
                                            var sameVariableAssignments = BridgeAssignment.ItemDetailCollection
                                                .Where(item => item.IsReadOnly == false)
                                                .SelectMany(item => item.VariableAssignmentList)
                                                .Where(variable => string.Equals(variable.ToVariableName, variableAssignment.ToVariableName));
                                            if (sameVariableAssignments != null)
                                            {
                                                // A candidate must be settled (not new and not
                                                // flagged), linked to the same takeoff number and
                                                // marked IsModified. The first one in item order
                                                // supplies the value. The current variable can match
                                                // itself if it already meets these tests.
                                                var modifiedVariableAssignment = sameVariableAssignments.FirstOrDefault(variable => variable.IsNew == false &&
                                                                                                                               variable.ReEvaluateLink == false &&
                                                                                                                               variable.FromTakeoffNumber == fromTakeoffNumber &&
                                                                                                                               variable.IsModified &&
                                                                                                                               string.Equals(matchVariableAssignment.FromVariableName, variable.FromVariableName, StringComparison.InvariantCultureIgnoreCase));
                                                if (modifiedVariableAssignment != null)
                                                {
                                                    // The current variable is marked IsModified, so it
                                                    // can in turn supply the value for items handled
                                                    // later.
                                                    primaryTakeoffObjectValueString = modifiedVariableAssignment.VariableValue;
                                                    variableAssignment.IsModified = true;
                                                }
                                            }
                                            // The reused or takeoff value is trimmed before
                                            // truncation and the length tests, so trailing spaces
                                            // do not count toward MaxLength.
                                            if (primaryTakeoffObjectValueString != null)
                                                primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Trim();
                                            string value = primaryTakeoffObjectValueString;
                                            string errorMessage = string.Empty;
                                            bool variableValueSet = false;

                                            if (column != null)
                                            {
                                                // Unlike the other passes, the field type comes
                                                // straight from the column matched by FieldName,
                                                // with no second lookup.
                                                if (column.KnownFieldType == ItemVariableKnownFieldType.Description)
                                                {
                                                    if (matchVariableAssignment.AppendVariableValue)
                                                    {
                                                        // The prefix uses the item's own Description, as in
                                                        // the column cache pass. For "Wall" and "12" this
                                                        // gives "Wall - 12".
                                                        value = $"{assignmentEstItem.Description} - {value}";
                                                    }
                                                    if (column.AllowTruncate && !string.IsNullOrEmpty(value) && value.Length > column.MaxLength)
                                                    {
                                                        primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Length > column.MaxLength ? primaryTakeoffObjectValueString.Substring(0, column.MaxLength) : primaryTakeoffObjectValueString;
                                                        value = value.Substring(0, column.MaxLength);
                                                        // Each truncation adds one Messages.W077 entry, so
                                                        // several cut columns give several identical
                                                        // entries.
                                                        errorMessageCollection.Add(Messages.W077);
                                                    }
                                                    variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, value, out errorMessage);
                                                }
                                                else
                                                {
                                                    if (column.AllowTruncate && !string.IsNullOrEmpty(primaryTakeoffObjectValueString) && primaryTakeoffObjectValueString.Length > column.MaxLength)
                                                    {
                                                        primaryTakeoffObjectValueString = primaryTakeoffObjectValueString.Substring(0, column.MaxLength);
                                                        errorMessageCollection.Add(Messages.W077);
                                                    }
                                                    variableValueSet = Estimate.SetItemVariableValue(assignmentEstItem.Index, variableAssignment.ToVariableName, primaryTakeoffObjectValueString, out errorMessage);
                                                }
                                            }
                                            // When the write is refused, only VariableValue is
                                            // restored. The source fields and flags keep what they
                                            // held before this pass.
                                            if (variableValueSet == false)
                                            {
                                                if (!string.IsNullOrEmpty(errorMessage))
                                                {
                                                    errorMessageCollection.Add(string.Format("{0} - {1}", variableAssignment.ToVariableName, errorMessage));
                                                }
                                                variableAssignment.VariableValue = oldValue != null ? oldValue : string.Empty;
                                            }
                                            else
                                            {
                                                // The callback gets the trimmed text, possibly
                                                // reused from a sibling and truncated, and runs
                                                // before the variable's fields change.
                                                if (updateColumnDropDownItemCollection != null)
                                                    updateColumnDropDownItemCollection(variableAssignment.ToVariableName, primaryTakeoffObjectValueString);
                                                variableAssignment.IsNew = false;
                                                variableAssignment.VariableValue = primaryTakeoffObjectValueString;
                                                variableAssignment.ActualFromValue = primaryTakeoffObject.GetVariableValue(matchVariableAssignment.FromVariableName);
                                                variableAssignment.FromVariableName = fromVariableName;
                                                variableAssignment.FromTakeoffNumber = fromTakeoffNumber;
                                                // ReEvaluateLink stays true only in the empty-value
                                                // case computed above.
                                                variableAssignment.ReEvaluateLink = reEvaluateLink;
                                                // FromVariableValue is set only in this pass. It
                                                // records the untruncated takeoff value.
                                                variableAssignment.FromVariableValue = primaryTakeoffObject.GetVariableValue(matchVariableAssignment.FromVariableName);
                                                // Type and measurement flags come from the history
                                                // drop entry, as in the history pass.
                                                variableAssignment.TakeoffObjectType = matchVariableAssignment.TakeoffObjectType;
                                                variableAssignment.MappedToPrimaryMeasurement = matchVariableAssignment.MappedToPrimaryMeasurement;
                                                variableAssignment.MappedToSecondaryMeasurement = matchVariableAssignment.MappedToSecondaryMeasurement;

                                                if (column.KnownFieldType == ItemVariableKnownFieldType.Description)
                                                {
                                                    if (matchVariableAssignment.AppendVariableValue)
                                                    {
                                                        variableAssignment.AppendVariableValue = true;
                                                        // For example, description "Wall" gives the format
                                                        // "Wall - {0}".
                                                        variableAssignment.AppendVariableValueFormat = assignmentEstItem.Description.Trim() + " - {0}";
                                                        variableAssignment.VariableDisplayValue = value;
                                                    }
                                                    else
                                                    {
                                                        variableAssignment.AppendVariableValue = false;
                                                        variableAssignment.AppendVariableValueFormat = null;
                                                        variableAssignment.VariableDisplayValue = null;
                                                    }
                                                }
                                                // The first successful column link from history is
                                                // remembered in the history column cache under the
                                                // column name. Later items reuse it and do not
                                                // overwrite it.
                                                if (_fillColumnTkoDropCacheFromAssignmentHistory.Exists(variableAssignment.ToVariableName) == false)
                                                {
                                                    // An entry is added only when GetVariable returns
                                                    // the takeoff variable. Otherwise the cache stays
                                                    // without this column, and a later item can still
                                                    // add it.
                                                    var fromTkoVariable = primaryTakeoffObject.GetVariable(matchVariableAssignment.FromVariableName);
                                                    if (fromTkoVariable != null)
                                                        _fillColumnTkoDropCacheFromAssignmentHistory.Add(variableAssignment.ToVariableName, fromTkoVariable, matchVariableAssignment.AppendVariableValue, variableAssignment.ToVariableName, "", false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // The new-assignment flag is cleared only on a full run. The early returns above leave
            // it set, so the default value marking can still apply on the next call.
            IsItemDetailsLoadedforNewAssignment = false;
        }
    }
}
