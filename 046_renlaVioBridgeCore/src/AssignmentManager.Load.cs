/*
 * Loads a saved bridge assignment into the manager for review and reconciles it with the current
 * estimate and takeoff sources. Load first asks the estimate to load the assignment and seeds
 * hidden notes and assembly-description variables on each pass. It then stores the assignment,
 * refreshes each takeoff object from its source and copies estimate formatting onto each pass's
 * variables. Takeoff-mapped variables are reset and flagged as modified when their takeoff was
 * deleted, changed or lost the measurement, and item-table variables are checked the same way,
 * with estimate-side edits and item substitutions turned into error messages. The shared _passId
 * counter numbers the passes, _emptyAssignment decides whether pass-specific variables are
 * fetched, and the bridge event's review-loading flag is raised for the whole run and cleared in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.TakeoffInterface;

namespace renlaVio.Bridge.Core
{
    public partial class AssignmentManager : ModelBase
    {
        /// <summary>
        /// Returns true when the assignment was loaded; on false, error carries the estimate's
        /// message when one was available. passIndex selects the pass whose resource variables
        /// supply formatting; when it is null that copy is skipped and only the per-resource
        /// estimate variables are applied.
        /// </summary>
        public bool Load(BridgeAssignment bridgeAssignment, int? passIndex, out string error)
        {
            // Progress notices go out in a fixed order: LoadAssignment here, then
            // GetResourceVariableCollection, LoadPass and AssignmentLoaded as each stage finishes.
            _messageBusService.NotifyMethodInvocation("AssignmentManager.LoadAssignment");
            // Reset so that the pre-increment in the pass loop numbers this assignment's passes
            // from 1 again.
            _passId = 0;
            error = string.Empty;

            // Raised before the try block, so it stays true even when Load returns false.
            IsAssignmentLoadedForReview = true;

            try
            {
                // The finally block clears this flag again, so it covers every exit path,
                // including the early return after a failed estimate load.
                BridgeContext.Instance.BridgeEvent.OnLoadingAssignmentForReview = true;
                // Stores the incoming takeoff object collection in a field before any of its
                // objects are refreshed below.
                _intitialTkoCollection = bridgeAssignment.TakeoffObjectCollection;
                // The assignment is editable only when the estimate allows editing and the license
                // grants both update and manual assignment; losing any one of the three makes it
                // read-only.
                IsReadOnly = !Estimate.CanEditAssignments || !_licenseManager.CanUpdateAssignment || !_licenseManager.CanPerformManualAssignment;
                // Cleared on every load; only a missing pass in the estimate sets it, and while it
                // is true the pass-specific resource variables are not fetched.
                _emptyAssignment = false;
                // Estimate-side loading and the hidden-variable seeding run only when assignments
                // are editable and the assignment has resources; otherwise the method goes
                // straight to storing the assignment.
                if (Estimate.CanEditAssignments && (bridgeAssignment.ResourceCollection != null))
                {
                    //Load variables from EST
                    ResourceType resourceType = bridgeAssignment.ResourceType;
                    var isItem = resourceType == ResourceType.Item;
                    // Stays false unless the estimate load succeeds or the pass turns out to be
                    // missing.
                    var loadAssignmentLoaded = false;
                    
                    try
                    {
                        // The out parameter receives the estimate's error text, which is wrapped
                        // into the failure message below.
                        loadAssignmentLoaded = Estimate.LoadAssignment(isItem, bridgeAssignment.EstAssignmentContext, out error);
                    }
                    catch(EstimatingInterface.PassNotFoundException ex)
                    {
                        // A pass that no longer exists in the estimate does not fail the load: it
                        // is logged, and the assignment opens read-only as an empty assignment.
                        _logger.LogError(ex);

                        loadAssignmentLoaded = true;
                        IsReadOnly = true;
                        _emptyAssignment = true;
                    }

                    if (!loadAssignmentLoaded)
                    {
                        // The estimate's own text follows the fixed lead sentence after two line
                        // breaks.
                        error = "An error occured when loading the assignment. " + string.Format("{0} {1} ", Environment.NewLine, Environment.NewLine) + string.Format("{0}", error);
                        return false;
                    }

                    Notes = Estimate.Notes;
                    var notes = Estimate.Notes;
                    // Every pass gets a hidden notes variable that carries the estimate's notes,
                    // either added new or updated in place.
                    foreach (var pass in bridgeAssignment.AssignmentPassCollection)
                    {
                        if (pass.NotesVariable == null)
                        {
                            // Added hidden and left-aligned, with "Notes" as its display name;
                            // passes that already have one keep that entry, and only its value and
                            // visibility change.
                            pass.VariableAssignmentList.Add(new VariableAssignment { ToVariableName = Constants.NotesVariableName, VariableDisplayValue = notes, TextAlignment = Justification.Left, ToVariableDisplayName = "Notes", Hidden = true });
                        }
                        else
                        {
                            // The missing-takeoff flag is saved and written back so that assigning
                            // the value leaves it as it was.
                            var missingTkoVariable = pass.NotesVariable.MissingTkoVariable;
                            pass.NotesVariable.VariableValue = notes;
                            pass.NotesVariable.MissingTkoVariable = missingTkoVariable;
                            pass.NotesVariable.Hidden = true;
                        }
                    }

                    // Assembly resources also carry a hidden description, which is written only
                    // when the estimate reports no current assembly name.
                    if (resourceType == ResourceType.Assembly)
                    {
                        var description = Estimate.GetCurrentAssemblyName(out string assemblyName);
                        if (string.IsNullOrEmpty(assemblyName))
                        {
                            foreach (var pass in bridgeAssignment.AssignmentPassCollection)
                            {
                                if (pass.DescriptionVariable == null)
                                {
                                    // Added with "Assembly Name" as its display name, hidden and
                                    // left-aligned, the same way as the notes variable above.
                                    pass.VariableAssignmentList.Add(new VariableAssignment { ToVariableName = Constants.AssemblyDescriptionVariableName, VariableDisplayValue = description, TextAlignment = Justification.Left, ToVariableDisplayName = "Assembly Name" , Hidden = true});
                                }
                                else
                                {
                                    var missingTkoVariable = pass.DescriptionVariable.MissingTkoVariable;
                                    pass.DescriptionVariable.VariableDisplayValue = description;
                                    pass.DescriptionVariable.Hidden = true;
                                    // The appended text always comes from the first resource in
                                    // the collection, whichever pass is being updated.
                                    var appendedDescription = bridgeAssignment.ResourceCollection.First().AppendedDescription;
                                    pass.DescriptionVariable.AppendedVariableValue = appendedDescription;
                                    pass.DescriptionVariable.MissingTkoVariable = missingTkoVariable;
                                }
                            }
                        }
                    }
                }

                // Marks the loaded assignment as an existing one rather than a new one.
                _isNew = false;
                // Stored before the takeoff and variable steps, most of which read the property
                // rather than the parameter.
                BridgeAssignment = bridgeAssignment;
                CurrentResourceType = BridgeAssignment.ResourceType;

                // Takeoff source details are written only when the estimating system id matches
                // one system type, compared case-insensitively with the enum name.
                var currentAssignmentSystem = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
                if (string.Equals(currentAssignmentSystem, EstimatingSystemType.SageSQL.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    // Set the bridg context info the SMBDD in order to inform DSS of the 
                    // bridge details if user wants to drill down the take off
                    Estimate.SetTakeoffSourceDetails(bridgeAssignment.Id, BridgeContext.Instance.Bridge.Id, ".smbdd", "Drill down to renlaVio Bridge");
                }
                
                // at this point if the user is in LineItem Mode then we must verify the 
                // # items modified since the last time the assignment was loaded
                // otherwise the new ItemsAdded == 0 when to top portion of the form is 
                // "refreshed"
                ScanForChangesInEstimate(bridgeAssignment);

                // Snapshot of the item details taken after the estimate scan and before
                // AddNewItems; the substitution check further down compares positions against this
                // list.
                var itemDetailCollection = new List<BridgeAssignmentEstItem>();
                foreach (var estItem in bridgeAssignment.ItemDetailCollection)
                {
                    itemDetailCollection.Add(estItem);
                }
                {
                    if ((BridgeAssignment != null) &&
                        (BridgeAssignment.TakeoffObjectCollection != null) &&
                        (BridgeAssignment.TakeoffObjectCollection.Any()))
                    {
                        // One takeoff engine, chosen by the system id of the first takeoff object,
                        // caches the distinct takeoff ids before the per-object lookups, and its
                        // cache is cleared once the loop ends.
                        var takeoffContext = _takeoffEngineFactory.GetTakeoffEngine(BridgeAssignment.TakeoffObjectCollection.FirstOrDefault().TkoSystemId);
                        var tkoList = BridgeAssignment.TakeoffObjectCollection.Select(a => a.TkoId).Distinct().ToList();
                        takeoffContext.CachrenlaVioObjects(tkoList);
                        foreach (var takeoffObject in BridgeAssignment.TakeoffObjectCollection)
                        {
                            var takeoffObjectFromFile = _takeoffEngineFactory.GetTakeoffObject(takeoffObject.TkoSystemId, takeoffObject.TkoId);

                            // A source object whose type id differs from the stored one counts as
                            // not found. A reused id that points at another kind of object
                            // therefore marks the stored object deleted rather than adopting its
                            // data.
                            if ((takeoffObjectFromFile != null) && (takeoffObject.TkoTypeId != takeoffObjectFromFile.TkoTypeId))
                            {
                                takeoffObjectFromFile = null;
                            }

                            if (takeoffObjectFromFile == null)
                            {
                                // Deleted objects stay in the collection; later steps read
                                // IsDeleted to reset or zero the variables mapped to them.
                                takeoffObject.IsDeleted = true;
                            }
                            else
                            {
                                // Surviving objects take their description, type, project and
                                // variables from the source, and UpdateVariableTkoReference runs
                                // after the variable collection is replaced.
                                takeoffObject.Description = takeoffObjectFromFile.Description;
                                takeoffObject.TkoTypeId = takeoffObjectFromFile.TkoTypeId;
                                takeoffObject.TkoProject = takeoffObjectFromFile.TkoProject;
                                takeoffObject.TakeoffVariableCollection = takeoffObjectFromFile.TakeoffVariableCollection;
                                takeoffObject.UpdateVariableTkoReference();
                            }
                        }
                        takeoffContext.ClearTakeoffObjectCache();
                    }

                    // Builds the union of estimate variables across all resources, keyed by exact,
                    // case-sensitive name. The first resource to define a name wins: if two
                    // resources both define "Quantity", only the first one's definition is kept.
                    var variables = new Collection<VariableAssignment>();
                    foreach (var resource in BridgeAssignment.ResourceCollection)
                    {
                        // Each resource's variables are requested as item or non-item according to
                        // that resource's own type.
                        var estVariables = Estimate.GetResourceVariableCollectionEx(resource.ResourceType == ResourceType.Item, resource.ResourceId);
                        foreach (var variable in estVariables.GetVariablesEx())
                        {
                            if (!variables.Any(variableAssignment => variableAssignment.ToVariableName.Equals(variable.ToVariableName, StringComparison.Ordinal)))
                            {
                                variables.Add(variable);
                            }
                        }
                    }

                    // The name list filters both the pass-specific variables and the pass
                    // variables handled in the pass loop.
                    var variableCollection = variables.Select(item => item.ToVariableName).ToList();
                    List<VariableAssignment> resourceVariableCollection = null;
                    // With an empty assignment or no pass index, resourceVariableCollection stays
                    // null and the first formatting copy in the pass loop is skipped.
                    if (!_emptyAssignment)
                    {
                        if (passIndex.HasValue)
                        {
                            // Only the variables whose names pass IsVariableInVariableCollection
                            // against the union are kept.
                            resourceVariableCollection = Estimate.GetResourceVariableCollection(passIndex.Value).GetVariablesEx().Where(x => IsVariableInVariableCollection(variableCollection, x.ToVariableName)).ToList();
                        }
                    }

                    // The header and item-table takeoff drop-down caches are filled before the
                    // pass loop, because UpdateColorCodes reads both caches for every pass.
                    if (BridgeAssignment != null)
                    {
                        // Filling the header table cache before saving 
                        LoadFillHeaderTkoDropCacheFromAssignmentHistory();
                    }

                    if (BridgeAssignment != null && BridgeAssignment.HasItemTable())
                    {
                        // cache the item table column cache tko drop down values
                        LoadItemTableHeaderTkoDropCacheFromAssignmentHistory();
                    }

                    _messageBusService.NotifyMethodInvocation("AssignmentManager.GetResourceVariableCollection");

                    // For each pass: copy formatting from the pass-specific variables, reconcile
                    // takeoff-mapped variables with their takeoff objects, copy formatting from
                    // the union, then colour-code and number the pass.
                    foreach (var pass in BridgeAssignment.AssignmentPassCollection)
                    {
                        if (resourceVariableCollection != null)
                        {
                            foreach (var variable in resourceVariableCollection)
                            {
                                // Matching is by exact name, and estimate variables with no
                                // counterpart in the pass are ignored.
                                var passVariable = pass.VariableAssignmentList.FirstOrDefault(item => item.ToVariableName.Equals(variable.ToVariableName, StringComparison.Ordinal));
                                if (passVariable != null)
                                {
                                    passVariable.DisplayFormatString = variable.DisplayFormatString;
                                    passVariable.TextAlignment = variable.TextAlignment;
                                    passVariable.UnitOfMeasurement = variable.UnitOfMeasurement;
                                    passVariable.AffectsDisplayOrder = variable.AffectsDisplayOrder;
                                    passVariable.Type = variable.Type;
                                    // Foreground is not overwritten on variables whose mapped
                                    // measurement was removed, so their reset colour stays.
                                    if (!passVariable.IsMappedMeasurementRemoved)
                                    {
                                        passVariable.Foreground = variable.Foreground;
                                    }

                                    passVariable.Help = variable.Help;
                                    passVariable.FieldType = variable.FieldType;
                                    // The combobox list is replaced only for drop-down fields, so
                                    // other field types keep the list they already had.
                                    if (variable.FieldType == ResourceVariableFieldType.DropDownList)
                                    {
                                        passVariable.ComboboxItemCollection = variable.ComboboxItemCollection;
                                    }
                                }
                            }
                        }
                        // Lazily evaluated filter over the pass variables that uses
                        // IsVariableInVariableCollectionInternal against the union names.
                        var variablesToLoadInternal = pass.VariableAssignmentList.Where(item => !IsVariableInVariableCollectionInternal(variableCollection, item.ToVariableName));
                        // Takeoff ref ids that count for this pass are only the first primary
                        // takeoff object plus every secondary one. A variable mapped to any other
                        // takeoff is not reconciled below.
                        var tkoRefIds = new List<int>();
                        if (pass.PrimaryTakeoffObjectCollection != null && pass.PrimaryTakeoffObjectCollection.Any())
                        {
                            tkoRefIds.Add(pass.PrimaryTakeoffObjectCollection.FirstOrDefault().TkoRefId);
                        }
                        if (pass.SecondaryTakeoffObjectCollection != null && pass.SecondaryTakeoffObjectCollection.Any())
                        {
                            tkoRefIds.AddRange(pass.SecondaryTakeoffObjectCollection.Select(rec => rec.TkoRefId));
                        }

                        foreach (var variable in variablesToLoadInternal)
                        {
                            var estimateVariable = variables.FirstOrDefault(item => item.ToVariableName.Equals(variable.ToVariableName, StringComparison.Ordinal));

                            // When estimateVariable is null the reset logic is skipped, but the formatting
                            // copy below still reads estimateVariable and throws a NullReferenceException,
                            // which the outer catch turns into a false return.
                            if ((estimateVariable != null) && (variable.FromTakeoffNumber >= 0) && tkoRefIds.Any())
                            {
                                // check if the takeoff number exist in takeoff collection
                                // in case a takeoff is deleted in the takeoff list, 
                                // then we need to reset the total cost variable assignment to zero (0)
                                BridgeAssignmentTakeoffObject takeoffObject = null;
                                // A FromTakeoffNumber of zero or more means the variable is mapped
                                // to a takeoff, and it is looked up only when that ref id belongs
                                // to this pass.
                                if (tkoRefIds.Contains(variable.FromTakeoffNumber))
                                {
                                    // The object is looked up across the whole assignment by ref
                                    // id, so it still carries the IsDeleted mark set by the
                                    // refresh loop.
                                    takeoffObject = BridgeAssignment.TakeoffObjectCollection.FirstOrDefault(takeoffObject4Mapping => takeoffObject4Mapping.TkoRefId == variable.FromTakeoffNumber);
                                }

                                // A deleted takeoff with a named source variable resets the
                                // variable to zero, marks it as a removed measurement and makes it
                                // visible; notes and assembly description get an empty string
                                // instead of zero.
                                if (takeoffObject != null)
                                {
                                    // per B00017884: If a takeoff is deleted, existing tko assignments should be reset to their default value - unless the user has made changes
                                    if (takeoffObject.IsDeleted && !string.IsNullOrWhiteSpace(variable.FromVariableName) && variable.FromTakeoffNumber == takeoffObject.TkoRefId)
                                    {
                                        variable.Foreground = Constants.BlackColor;
                                        variable.FromVariableValue = Constants.ZeroValue;
                                        variable.IsMappedMeasurementRemoved = true;
                                        variable.IsResourceVariableValid = true;
                                        variable.IsModified = true;
                                        variable.Hidden = false;

                                        if (variable.ToVariableName == Constants.NotesVariableName
                                            || variable.ToVariableName == Constants.AssemblyDescriptionVariableName)
                                        {
                                            variable.FromVariableValue = string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        // per B00026326: If a tko variable value is changed, existing tko assignments should be reset to their default value - unless the user has made changes
                                        var tkoVariable = takeoffObject.GetVariable(variable.FromVariableName);
                                        // A missing takeoff value becomes an empty string, so the
                                        // comparisons below never see null.
                                        var tkoVariableValue = takeoffObject.GetVariableValue(variable.FromVariableName) ?? string.Empty;
                                        // When the takeoff still has the variable and the quantity
                                        // is not zero, the stored value is compared with the
                                        // takeoff's current value and replaced when they differ.
                                        if (tkoVariable != null && !variable.IsQuantityZero)
                                        {
                                            // Numbers are compared with a 0.01 tolerance. Stored
                                            // 12.004 against takeoff 12.01 differ by 0.006 and are
                                            // left alone, while 12 against 12.5 differ by 0.5, so
                                            // the variable takes "12.5".
                                            if (double.TryParse(tkoVariableValue, out double tkoVariableDecimalValue) &&
                                                double.TryParse(variable.ActualFromValue, out var variableActualFromValue))
                                            {
                                                if (Math.Abs(variableActualFromValue - tkoVariableDecimalValue) > 0.01)
                                                {
                                                    variable.FromVariableValue = tkoVariableValue;
                                                    variable.IsModified = true;
                                                    variable.Hidden = false;
                                                    variable.IsResourceVariableValid = true;
                                                }
                                            }
                                            else if (!string.Equals(variable.ActualFromValue, tkoVariableValue))
                                            {
                                                // When either side is not a number, the exact,
                                                // case-sensitive comparison above decides, so "A"
                                                // against "a" counts as changed.
                                                variable.FromVariableValue = tkoVariableValue;
                                                variable.IsModified = true;
                                                variable.Hidden = false;
                                                variable.IsResourceVariableValid = true;
                                            }
                                        }
                                        else if (tkoVariable == null && !string.IsNullOrEmpty(variable.ActualFromValue)
                                                 && !variable.MissingTkoVariable && !variable.IsQuantityZero)
                                        {
                                            // per B00086792: If a tko variable value is removed, existing tko assignments should be reset to zero
                                            if (double.TryParse(variable.ActualFromValue, out double actualFromValue))
                                            {
                                                // When the takeoff no longer has the variable, a
                                                // numeric stored value above 0.01 is reset to zero,
                                                // while a stored "0.005" or a negative number is
                                                // left unchanged.
                                                if (actualFromValue > 0.01)
                                                {
                                                    variable.Foreground = Constants.BlackColor;
                                                    variable.FromVariableValue = Constants.ZeroValue;
                                                    variable.IsMappedMeasurementRemoved = true;
                                                    variable.IsResourceVariableValid = true;
                                                    variable.IsModified = true;
                                                    variable.Hidden = false;

                                                    if (variable.ToVariableName == Constants.NotesVariableName ||
                                                        variable.ToVariableName == Constants.AssemblyDescriptionVariableName)
                                                    {
                                                        variable.FromVariableValue = string.Empty;
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(variable.ActualFromValue))
                                            {
                                                // A non-numeric stored value is always reset once
                                                // the takeoff variable is gone.
                                                variable.Foreground = Constants.BlackColor;
                                                variable.FromVariableValue = Constants.ZeroValue;
                                                variable.IsMappedMeasurementRemoved = true;
                                                variable.IsResourceVariableValid = true;
                                                variable.IsModified = true;
                                                variable.Hidden = false;

                                                if (variable.ToVariableName == Constants.NotesVariableName ||
                                                    variable.ToVariableName == Constants.AssemblyDescriptionVariableName)
                                                {
                                                    variable.FromVariableValue = string.Empty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Formatting from the union is applied after the reset logic, so the
                            // Foreground check below sees the IsMappedMeasurementRemoved value
                            // just set and keeps the reset colour.
                            variable.DisplayFormatString = estimateVariable.DisplayFormatString;
                            variable.TextAlignment = estimateVariable.TextAlignment;
                            variable.UnitOfMeasurement = estimateVariable.UnitOfMeasurement;
                            variable.AffectsDisplayOrder = estimateVariable.AffectsDisplayOrder;
                            variable.Type = estimateVariable.Type;
                            if (!variable.IsMappedMeasurementRemoved)
                            {
                                variable.Foreground = estimateVariable.Foreground;
                            }

                            variable.Help = estimateVariable.Help;
                            variable.FieldType = estimateVariable.FieldType;
                            if (estimateVariable.FieldType == ResourceVariableFieldType.DropDownList)
                            {
                                variable.ComboboxItemCollection = estimateVariable.ComboboxItemCollection;
                            }
                        }
                        // The pass's colour codes use the drop-down caches filled before this
                        // loop.
                        UpdateColorCodes(pass, BridgeAssignment, GetItemTableColumnTkoDropCache(), GetFillColumnTkoDropCache());

                        // Because the counter was reset at the start, the pre-increment numbers
                        // passes 1, 2, 3 in collection order.
                        pass.PassSequenceId = ++_passId;
                    }
                    
                    _messageBusService.NotifyMethodInvocation("AssignmentManager.LoadPass");

                    // New estimate items are added only when the estimate allows editing
                    // assignments.
                    if (Estimate.CanEditAssignments)
                    {
                        AddNewItems();
                    }

                    // A deleted item in the snapshot is treated as substituted by the item now at
                    // the same position in the assignment's item list; positions past the end of
                    // that list are skipped.
                    if (itemDetailCollection.Any(a => a.IsDeleted))
                    {
                        var itemIndex = 0;
                        foreach (var item in itemDetailCollection)
                        {
                            // The index counter, not the foreach variable, selects the snapshot
                            // entry, so both lists are read at the same position.
                            var itemDetail = itemDetailCollection[itemIndex];
                            if (itemDetail.IsDeleted)
                            {
                                BridgeAssignmentEstItem itemAssigned = null;
                                if (BridgeAssignment.ItemDetailCollection.Count > itemIndex)
                                {
                                    itemAssigned = BridgeAssignment.ItemDetailCollection[itemIndex];
                                }

                                if (itemAssigned != null)
                                {
                                    // The substitution is recorded on the substitute's Quantity
                                    // variable, and an item without one gets no message.
                                    var quantityVariableItem = itemAssigned.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == "Quantity");
                                    if (quantityVariableItem != null)
                                    {
                                        quantityVariableItem.ModifiedInEstimate = true;
                                        quantityVariableItem.ItemSubstituted = true;
                                        // A missing Phase or Item variable leaves its part of the
                                        // message empty; for example, deleted "10 200 Pipe" and
                                        // substitute "10 210 Tube" give "The item '10 200 Pipe' is
                                        // substituted with the '10 210  Tube'".
                                        string deletedPhase = string.Empty;
                                        string deletedItemCode = string.Empty;
                                        string substitutePhase = string.Empty;
                                        string substituteItemCode = string.Empty;
                                        var deletedPhaseVariable = itemDetail.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == "Phase");
                                        if (deletedPhaseVariable != null)
                                            deletedPhase = deletedPhaseVariable.VariableValue;

                                        var deletedItemVariable = itemDetail.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == "Item");
                                        if (deletedItemVariable != null)
                                            deletedItemCode = deletedItemVariable.VariableValue;

                                        var substitutePhaseVariable = itemAssigned.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == "Phase");
                                        if (substitutePhaseVariable != null)
                                            substitutePhase = substitutePhaseVariable.VariableValue;

                                        var substituteItemVariable = itemAssigned.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == "Item");
                                        if (substituteItemVariable != null)
                                            substituteItemCode = substituteItemVariable.VariableValue;

                                        quantityVariableItem.ErrorMessage = $"The item '{deletedPhase} {deletedItemCode} {itemDetail.Description}' " +
                                                                            $"is substituted with the '{substitutePhase} {substituteItemCode}  {itemAssigned.Description}'";
                                    }
                                }
                            }

                            itemIndex++;
                        }
                    }

                    if (BridgeAssignment.TakeoffObjectCollection != null)
                    {
                        // The quantity column is found by its known field type; without one its
                        // name stays empty.
                        var quantityColumn = Columns.FirstOrDefault(a => a.KnownFieldType == ItemVariableKnownFieldType.Quantity);
                        var quantityColumnName = string.Empty;
                        if (quantityColumn != null)
                        {
                            quantityColumnName = quantityColumn.FieldName;
                        }

                        // Only Item lines are checked. From them come either editable, non-manual
                        // variables mapped to a takeoff, or the quantity column's variable,
                        // matched case-insensitively.
                        var itemVariables = BridgeAssignment.ItemDetailCollection
                            .Where(item => item.LineType == LineType.Item)
                            .SelectMany(item => item.VariableAssignmentList)
                            .Where(variable => (!variable.IsReadOnly && !variable.IsManualEntry &&
                                                variable.FromTakeoffNumber >= 0) ||
                                               string.Equals(variable.ToVariableName, quantityColumnName,
                                                   StringComparison.CurrentCultureIgnoreCase)).ToList();

                        // Deferred query that is re-enumerated on every Contains call below.
                        var primaryTkoRefIds = BridgeAssignment.AssignmentPassCollection
                            .Where(pass => pass.PrimaryTakeoffNumber > -1)
                            .Select(pass => pass.PrimaryTakeoffNumber);

                        // True when every pass that has primary objects has its first primary
                        // object deleted; it is also true when no pass has primary objects, since
                        // All over an empty sequence returns true.
                        var primaryTakeoffsDeleted = BridgeAssignment.AssignmentPassCollection
                                .Where(pass => pass.PrimaryTakeoffObjectCollection != null && pass.PrimaryTakeoffObjectCollection.Any())
                                .Select(pass => pass.PrimaryTakeoffObjectCollection.FirstOrDefault())
                            .All(rec => rec.IsDeleted);

                        // Ref ids of the takeoff objects that the refresh loop marked deleted.
                        var deletedTkoRefIds = BridgeAssignment.TakeoffObjectCollection.Where(tko => tko.IsDeleted)
                            .Select(tko => tko.TkoRefId).ToList();

                        // Deferred query that reads the bridgeAssignment parameter rather than the
                        // property.
                        var secondaryTkoRefIds =
                            bridgeAssignment.AssignmentPassCollection.SelectMany(pass =>
                                pass.SecondaryTakeoffNumberCollection);

                        // Variables of every takeoff object whose ref id is some pass's primary
                        // takeoff number.
                        var tkoVariables = (BridgeAssignment.TakeoffObjectCollection
                            .Where(tko => tko.TakeoffVariableCollection != null &&
                                          primaryTkoRefIds.Contains(tko.TkoRefId))
                            .SelectMany(tko => tko.TakeoffVariableCollection)).ToList();

                        foreach (var itemVariable in itemVariables)
                        {
                            // The quantity column gets only an estimate-edit message, with the
                            // Bridge database value as {0} and the current value as {1};
                            // substituted items keep the substitution message set above.
                            if (string.Equals(itemVariable.ToVariableName, quantityColumnName))
                            {
                                if (itemVariable.ModifiedInEstimate &&
                                    !itemVariable.ItemSubstituted)
                                {
                                    itemVariable.ErrorMessage = string.Format(
                                        "The value is modified in ESTIMATE." + Environment.NewLine + "Estimate :  {1}" +
                                        Environment.NewLine + "Bridge : {0}",
                                        itemVariable.CurrentVariableValueInBridgeDatabase,
                                        itemVariable.VariableValue);
                                }
                            }
                            else if (itemVariable.FromTakeoffNumber >= 0)
                            {
                                // Variables mapped to a primary takeoff are reconciled only while
                                // at least one primary object survives.
                                if (primaryTkoRefIds.Contains(itemVariable.FromTakeoffNumber) &&
                                    !primaryTakeoffsDeleted)
                                {
                                    // Candidates are primary-takeoff variables that have the same
                                    // name, compared case-insensitively, on takeoffs that are not
                                    // deleted.
                                    var list = tkoVariables.Where(tkoVar =>
                                            tkoVar != null &&
                                            !deletedTkoRefIds.Contains(tkoVar.TkoRefId) &&
                                            primaryTkoRefIds.Contains(itemVariable.FromTakeoffNumber) &&
                                            string.Equals(tkoVar.VariableName,
                                                itemVariable.FromVariableName,
                                                StringComparison.InvariantCultureIgnoreCase))
                                        .ToList();
                                    // With no live takeoff variable, the mapped value is cleared
                                    // and marked modified; a zero-quantity variable instead has
                                    // its value cleared without being marked.
                                    if (!list.Any())
                                    {
                                        itemVariable.FromVariableValue = string.Empty;
                                        itemVariable.IsModified = true;
                                        if (itemVariable.IsQuantityZero)
                                        {
                                            itemVariable.VariableValue = string.Empty;
                                            itemVariable.IsModified = false;
                                        }
                                    }
                                    else
                                        foreach (var tkoVariable in list)
                                        {
                                            // Each match is compared with the stored value through
                                            // AreEqual; a difference updates the item variable and
                                            // marks the takeoff variable as modified too.
                                            var quantity = tkoVariable == null ? "" : tkoVariable.Quantity;
                                            quantity = quantity ?? string.Empty;
                                            var fromVariableValue = itemVariable.ActualFromValue ?? string.Empty;
                                            if (!quantity.AreEqual(fromVariableValue) && !itemVariable.IsQuantityZero)
                                            {
                                                itemVariable.FromVariableValue = quantity;
                                                itemVariable.IsModified = true;

                                                tkoVariable.IsModified = true;
                                            }
                                            else
                                            {
                                                // A zero-quantity variable always ends up here,
                                                // because the branch above excludes it, and has its
                                                // value cleared.
                                                if (itemVariable.IsQuantityZero)
                                                {
                                                    itemVariable.VariableValue = string.Empty;
                                                }
                                            }
                                        }
                                }

                                // A variable mapped to a deleted takeoff is set to "0" and flagged
                                // as a removed measurement when that takeoff is a secondary one or
                                // when all primaries are deleted; otherwise secondary mappings are
                                // reconciled below.
                                if (deletedTkoRefIds != null && deletedTkoRefIds.Contains(itemVariable.FromTakeoffNumber)
                                    && (secondaryTkoRefIds.Contains(itemVariable.FromTakeoffNumber)
                                    || primaryTakeoffsDeleted))
                                {
                                    itemVariable.FromVariableValue = "0";
                                    itemVariable.IsMappedMeasurementRemoved = true;
                                    itemVariable.IsModified = true;
                                }
                                else
                                {
                                    // Secondary mappings mirror the primary handling. The value is
                                    // read straight from the matching takeoff object, and
                                    // zero-quantity variables also lose the secondary-mapping
                                    // indicator.
                                    if (secondaryTkoRefIds != null && secondaryTkoRefIds.Contains(itemVariable.FromTakeoffNumber))
                                    {
                                        var tkoObjAssigned =
                                            BridgeAssignment.TakeoffObjectCollection.FirstOrDefault(
                                                takeoffObject =>
                                                    takeoffObject.TkoRefId == itemVariable.FromTakeoffNumber);

                                        //if tkoObjAssigned == null then, this tko is not in the assignment
                                        //and no changes should occur to it
                                        if (tkoObjAssigned != null)
                                        {
                                            var tkoVariable = tkoObjAssigned.GetVariable(itemVariable.FromVariableName);
                                            var tkoVarValue = tkoObjAssigned.GetVariableValue(itemVariable.FromVariableName) ??
                                                              string.Empty;
                                            var fromVariableValue = itemVariable.ActualFromValue ?? string.Empty;
                                            if (tkoVariable == null)
                                            {
                                                itemVariable.FromVariableValue = string.Empty;
                                                itemVariable.IsModified = true;
                                                if (itemVariable.IsQuantityZero)
                                                {
                                                    itemVariable.VariableValue = string.Empty;
                                                    itemVariable.IsModified = false;
                                                    itemVariable.DisplaySecondaryMeasurementMappingIndicator = false;
                                                }
                                            }
                                            else if (!tkoVarValue.AreEqual(fromVariableValue) && !itemVariable.IsQuantityZero)
                                            {
                                                itemVariable.FromVariableValue = tkoVarValue;
                                                itemVariable.IsModified = true;

                                                tkoVariable.IsModified = true;
                                            }
                                            else
                                            {
                                                if (itemVariable.IsQuantityZero)
                                                {
                                                    itemVariable.VariableValue = string.Empty;
                                                    itemVariable.DisplaySecondaryMeasurementMappingIndicator = false;
                                                }
                                            }
                                        }
                                    }

                                    // For values edited in the estimate, the takeoff value shown
                                    // is FromVariableValue, or ActualFromValue when that is empty.
                                    // The Bridge line appears only when the Bridge database value
                                    // differs from the takeoff value.
                                    if (itemVariable.ModifiedInEstimate)
                                    {
                                        var fromvalue = itemVariable.FromVariableValue;
                                        if (string.IsNullOrEmpty(fromvalue))
                                        {
                                            fromvalue = itemVariable.ActualFromValue;
                                        }

                                        if (!string.Equals(fromvalue, itemVariable.CurrentVariableValueInBridgeDatabase))
                                        {
                                            itemVariable.ErrorMessage = string.Format(
                                                "The value is modified in ESTIMATE." + Environment.NewLine +
                                                "Takeoff : {2}" +
                                                Environment.NewLine + "Bridge : {0}" + Environment.NewLine +
                                                "Estimate : {1}",
                                                itemVariable.CurrentVariableValueInBridgeDatabase,
                                                itemVariable.VariableValue,
                                                fromvalue);
                                        }
                                        else
                                        {
                                            itemVariable.ErrorMessage = string.Format(
                                            "The value is modified in ESTIMATE." + Environment.NewLine +
                                            "Takeoff : {2}" +
                                            Environment.NewLine + "Estimate : {1}",
                                            itemVariable.CurrentVariableValueInBridgeDatabase,
                                            itemVariable.VariableValue,
                                            fromvalue);

                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The first pass becomes current; with no passes, First throws and the general
                    // catch returns false.
                    _currentPass = BridgeAssignment.AssignmentPassCollection.First();

                    // Changed the logic here to make sure that the colorcodes are not set if use is in auto submission mode
                    // Because in auto submission mode - the take offs will be deleted from database and we wont be able to track those take off - hence it has to be removed 
                    // in order to generate success log in AutoSubmissionBatchProcessingService (B00088305)
                    if (!InAutoSubmissionMode)
                    {
                        UpdateEstItemColorCodes(_bridgeAssignment, GetItemTableColumnTkoDropCache(), GetFillColumnTkoDropCache());
                    }
                }

                // The history type is reset and then taken from the loaded assignment, and the
                // view starts at the first pass.
                ResetHistoryType();
                SelectedAssignmentHistoryType = BridgeAssignment.AssignmentHistoryType;
                CurrentPassIndex = 0;
                _messageBusService.NotifyMethodInvocation("AssignmentManager.AssignmentLoaded");
            }
            catch (EstimateEngineException engineException)
            {
                // Engine errors pass their message to the caller; any other exception is only
                // logged, and error keeps whatever text it already held.
                error = engineException.Message;
                _logger.LogError(engineException);
                return false;
            }
            catch(Exception ex)
            {
                _logger.LogError(ex);
                return false;
            }
            finally
            {
                BridgeContext.Instance.BridgeEvent.OnLoadingAssignmentForReview = false;
            }

            return true;
        }
    }
}
