/*
 * Extension methods on BridgeAssignment that keep links between item-detail or resource variables
 * and takeoff objects consistent, and check that mapping before the assignment is saved. Removing
 * a pass or a primary object goes through ClearTkoItemDetailMapping. That method either moves each
 * item link to another live primary object or clears it, leaving FromTakeoffNumber at -1.
 * GetLatestResourceVariableMapping chooses one resource variable per target name across all
 * passes, and GetNewBridgeAssignmentPass copies that choice into a fresh pass. The validation
 * methods only read the pass, takeoff and item collections and return a flag, a list of names or
 * an error text. Some checks also read shared state through BridgeContext.Instance.Bridge.
 */
namespace renlaVio.Bridge.Core.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.EstimatingInterface;
    using renlaVio.Bridge.Infrastructure.Settings;

    /// <summary>
    /// Holds extension methods on Assignment class
    /// </summary>
    public static class BridgeAssignmentExtension
    {
        /// <summary>
        /// Updates Takeoff and ItemTable Mapping Details
        /// </summary>
        /// <param name="assignment">
        /// Assignment to update
        /// </param>
        /// <param name="tko">
        /// TKO details
        /// </param>
        /// <param name="isPrimaryTko">
        /// Boolean value specifying whether the TKO is Primary or Secondary
        /// </param>
        public static void ClearTkoItemDetailMapping(this BridgeAssignment assignment, BridgeAssignmentTakeoffObject tko, bool isPrimaryTko)
        {
            // Flattens every item detail's variables while keeping each one's owning item, so the
            // filter can use the item's LineType. Only editable Item-line variables are kept:
            // those that are neither read-only nor manual entries.
            var variables =
                assignment.ItemDetailCollection.SelectMany(item => item.VariableAssignmentList, (item, variable) => new { item, variable }).Where(a => a.item.LineType == LineType.Item && !a.variable.IsReadOnly && !a.variable.IsManualEntry).Select(a => a.variable).ToList();

            // With no editable Item-line variables there is no link to move or clear. Only the
            // item-table colour marker is tidied, and the method returns early.
            if (!variables.Any())
            {
                if (assignment.HasItemTable())
                {
                    // Picks item-table variables still painted with the empty-mapping colour and
                    // sets their colour to null. Their links are not touched.
                    variables =
                        assignment.ItemDetailCollection.SelectMany(item => item.VariableAssignmentList, (item, variable) => new { item, variable }).Where(a => a.item.LineType == LineType.ItemTable && a.variable.MapIndicationColor == Constants.EmptyMappingColor).Select(a => a.variable).ToList();
                    foreach (VariableAssignment variable in variables)
                    {
                        variable.MapIndicationColor = null;
                    }
                }

                return;
            }

            // Narrows the list to links pointing at the object being removed, and flags each one
            // for re-evaluation before either branch below changes it.
            variables = variables.Where(item => tko.TkoRefId == item.FromTakeoffNumber).ToList();
            variables.ForEach(item => item.ReEvaluateLink = true);
            if (isPrimaryTko)
            {
                // Deleted primary objects are excluded, so they are never chosen as a new source.
                var primaryTkoCollection = assignment.PrimaryTkoCollection.Where(primaryTko => !primaryTko.IsDeleted).ToList();
                var tkoRefIdCollection = primaryTkoCollection.Select(item => item.TkoRefId);
                // The list already holds only links to tko. This filter therefore keeps them only
                // when tko's own ref id is among the non-deleted primaries. Otherwise the list
                // becomes empty and no item variable is rebound or cleared below.
                variables = variables.Where(item => tkoRefIdCollection.Contains(item.FromTakeoffNumber)).ToList();
                // Another live primary object that carries takeoff variables means another pass
                // can take over the links instead of the links being dropped.
                if (primaryTkoCollection.Any(item => item.TkoRefId != tko.TkoRefId && item.TakeoffVariableCollection.Any()))
                {
                    // Candidate replacements are live primaries other than tko that carry takeoff
                    // variables. The first one found is the default new source for every link.
                    var otherPrimaryTkoCollection = primaryTkoCollection.Where(item => item.TkoRefId != tko.TkoRefId && item.TakeoffVariableCollection.Any()).ToList();
                    var otherPrimaryTko = otherPrimaryTkoCollection.FirstOrDefault();

                    // Clears the modified flag on every takeoff variable of the candidates first.
                    // The per-link steps below then set it again only where a conflict is found.
                    otherPrimaryTkoCollection.SelectMany(item => item.TakeoffVariableCollection).ToList().ForEach(item => item.IsModified = false);
                    foreach (VariableAssignment variable in variables)
                    {
                        // Each link is first moved to the default candidate. In the
                        // multi-candidate case it may be moved again.
                        variable.FromTakeoffNumber = otherPrimaryTko.TkoRefId;
                        // With a single candidate there is nothing to compare, so the matching
                        // takeoff variable and the item variable are both marked unmodified.
                        if (otherPrimaryTkoCollection.Count == 1)
                        {
                            var tkoVariable = otherPrimaryTko.GetVariable(variable.FromVariableName);
                            if (tkoVariable != null)
                            {
                                tkoVariable.IsModified = false;
                            }

                            variable.IsModified = false;
                        }
                        else
                        {
                            // With several candidates, gathers every takeoff variable whose name
                            // matches the link's source name. The match ignores case and spans all
                            // candidates.
                            var variablesToCheck = otherPrimaryTkoCollection.SelectMany(primaryTko => primaryTko.TakeoffVariableCollection).Where(takeoffVariable => string.Equals(takeoffVariable.VariableName, variable.FromVariableName, StringComparison.InvariantCultureIgnoreCase)).ToList();

                            // Compares every gathered quantity with the first one. If nothing
                            // matched by name, the flag stays true and the link is treated as
                            // consistent.
                            var sameQuantityForAllPrimaryTko = true;
                            var variableToCompare = variablesToCheck.FirstOrDefault();
                            if (variableToCompare != null)
                            {
                                var variableToCompareQuantity = variableToCompare.Quantity;
                                foreach (var variableToCheck in variablesToCheck)
                                {
                                    if (!variableToCheck.Quantity.Equals(variableToCompareQuantity))
                                    {
                                        sameQuantityForAllPrimaryTko = false;
                                        break;
                                    }
                                }
                            }

                            // All candidates agree on the value. Their variables are marked
                            // unmodified and mapped, and the item variable is marked unmodified.
                            if (sameQuantityForAllPrimaryTko)
                            {
                                variablesToCheck.ForEach(takeoffVariable =>
                                {
                                    takeoffVariable.IsModified = false;
                                    takeoffVariable.IsMappedToAnyItemVariable = true;
                                });

                                variable.IsModified = false;
                            }
                            else
                            {
                                // Candidates disagree, so the code looks for one whose variable of
                                // the same name (case-sensitive here) has a quantity equal to the
                                // item's ActualFromValue.
                                var otherPrimaryTkoCollectionForAnotherPass = otherPrimaryTkoCollection.Select(primaryTko => new
                                {
                                    primaryTko.TkoRefId,
                                    primaryTko.TakeoffVariableCollection
                                }).ToList();

                                // -1 means no candidate matched yet. Both loops stop at the first
                                // match, so candidate order decides ties. For example, if A has
                                // Length 10, B has Length 12 and ActualFromValue is 12, the link
                                // moves to B.
                                var otherPassPrimaryTkoRefId = -1;
                                foreach (var otherPass in otherPrimaryTkoCollectionForAnotherPass)
                                {
                                    foreach (var takeoffVariable in otherPass.TakeoffVariableCollection)
                                    {
                                        if (takeoffVariable.Quantity.Equals(variable.ActualFromValue) && takeoffVariable.VariableName == variable.FromVariableName)
                                        {
                                            otherPassPrimaryTkoRefId = otherPass.TkoRefId;
                                            break;
                                        }
                                    }

                                    if (otherPassPrimaryTkoRefId != -1)
                                    {
                                        break;
                                    }
                                }

                                // A match moves the link to that candidate. The same-named
                                // variables on the other candidates and the item variable are
                                // flagged modified and mapped, which marks the disagreement.
                                if (otherPassPrimaryTkoRefId != -1)
                                {
                                    variable.FromTakeoffNumber = otherPassPrimaryTkoRefId;
                                    otherPrimaryTkoCollectionForAnotherPass.Where(pass => pass.TkoRefId != otherPassPrimaryTkoRefId).SelectMany(pass => pass.TakeoffVariableCollection).Where(takeoffVariable => takeoffVariable.VariableName == variable.FromVariableName).ToList().ForEach(takeoffVariable =>
                                    {
                                        takeoffVariable.IsModified = true;
                                        takeoffVariable.IsMappedToAnyItemVariable = true;
                                    });

                                    variable.IsModified = true;
                                }
                                else
                                {
                                    // No candidate holds the item's current value. The link stays
                                    // on the default candidate, and the item and all same-named
                                    // takeoff variables are flagged modified.
                                    variable.IsModified = true;

                                    variablesToCheck.ForEach(takeoffVariable =>
                                    {
                                        takeoffVariable.IsModified = true;
                                        takeoffVariable.IsMappedToAnyItemVariable = true;
                                    });
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No other live primary object carries takeoff variables, so every link to the
                    // removed one is dropped. The value is blanked only when the variable was carrying an error.
                    foreach (VariableAssignment variable in variables)
                    {
                        variable.FromVariableName = null;
                        // -1 is the unlinked marker that GetNewBridgeAssignmentPass tests to
                        // decide whether a copied link needs re-evaluation.
                        variable.FromTakeoffNumber = -1;
                        variable.ReEvaluateLink = true;
                        variable.MapIndicationColor = null;
                        variable.TakeoffObjectType = null;
                        variable.MappedToPrimaryMeasurement = false;
                        variable.MappedToSecondaryMeasurement = false;
                        variable.IsModified = false;
                        if (!string.IsNullOrEmpty(variable.ErrorMessage))
                        {
                            variable.VariableValue = string.Empty;
                            variable.ErrorMessage = null;
                            variable.HasError = false;
                        }
                    }
                }
            }
            else
            {
                // A secondary object has no replacement source. Every editable item link to it is
                // cleared in the same way as the primary branch with no candidate.
                variables = variables.Where(item => item.FromTakeoffNumber == tko.TkoRefId).ToList();
                foreach (VariableAssignment variable in variables)
                {
                    variable.FromVariableName = null;
                    variable.FromTakeoffNumber = -1;
                    variable.ReEvaluateLink = true;
                    variable.MapIndicationColor = null;
                    variable.TakeoffObjectType = null;
                    variable.MappedToPrimaryMeasurement = false;
                    variable.MappedToSecondaryMeasurement = false;
                    variable.IsModified = false;
                    if (!string.IsNullOrEmpty(variable.ErrorMessage))
                    {
                        variable.VariableValue = string.Empty;
                        variable.ErrorMessage = null;
                        variable.HasError = false;
                    }
                }
            }
        }

        /// <summary>
        /// Method to delete the Pass at the ordered index
        /// </summary>
        /// <param name="bridgeAssignment">Assignment to delete pass at</param>
        /// <param name="passIndex">Index of the pass to delete</param>
        public static void DeletePass(this BridgeAssignment bridgeAssignment, int passIndex)
        {
            // passIndex must be a valid position in AssignmentPassCollection. Only the pass's
            // first primary object is handled.
            BridgeAssignmentPass passToDelete = bridgeAssignment.AssignmentPassCollection[passIndex];
            BridgeAssignmentTakeoffObject primaryTko = passToDelete.PrimaryTakeoffObjectCollection.FirstOrDefault();
            if (primaryTko != null)
            {
                // Links are cleared or moved while the pass is still in the collection. The pass
                // is removed last.
                bridgeAssignment.ClearTkoItemDetailMapping(primaryTko, true);
            }

            // The secondary collection may be null here. When present, each secondary object has
            // its item links cleared without any rebinding.
            if (passToDelete.SecondaryTakeoffObjectCollection != null)
            {
                foreach (BridgeAssignmentTakeoffObject secondaryTko in passToDelete.SecondaryTakeoffObjectCollection)
                {
                    bridgeAssignment.ClearTkoItemDetailMapping(secondaryTko, false);
                }
            }

            bridgeAssignment.AssignmentPassCollection.RemoveAt(passIndex);
        }

        /// <summary>
        /// Gets the latest mapping for resource variables from all passes
        /// </summary>
        /// <param name="assignment">
        /// Assignment with mapping details
        /// </param>
        /// <returns>
        /// List of resource variable assignments
        /// </returns>
        public static Collection<VariableAssignment> GetLatestResourceVariableMapping(this BridgeAssignment assignment)
        {
            // Groups every resource variable of every pass by ToVariableName and returns exactly
            // one entry per name.
            Collection<VariableAssignment> variableCollection = new Collection<VariableAssignment>();
            var variableGroup = assignment.AssignmentPassCollection.SelectMany(a => a.VariableAssignmentList).GroupBy(a => a.ToVariableName);
            foreach (var variable in variableGroup)
            {
                // When no variable in the group is mapped to takeoff, the first in pass order is
                // used.
                if (variable.All(a => !a.IsMappedToTakeoffVariable))
                {
                    variableCollection.Add(variable.FirstOrDefault());
                    continue;
                }

                // When the group mixes mapped and unmapped variables, the most recently updated
                // one wins, even if it is unmapped. Example: Width mapped in pass 1 at t1 and
                // unmapped in pass 2 at t2 > t1 gives the pass 2 entry.
                if (variable.Any(a => !a.IsMappedToTakeoffVariable))
                {
                    var variableToUse = variable.OrderByDescending(a => a.MappingUpdatedTimeStamp).FirstOrDefault();
                    variableCollection.Add(variableToUse);
                    continue;
                }

                // Fully mapped group: the latest MappingUpdatedTimeStamp wins. OrderByDescending
                // is stable, so on a timestamp tie the earlier pass wins.
                var variableToAdd = variable.OrderByDescending(a => a.MappingUpdatedTimeStamp).FirstOrDefault();
                variableCollection.Add(variableToAdd);
            }

            return variableCollection;
        }

        /// <summary>
        /// Creates a new pass for the assignment
        /// </summary>
        /// <param name="assignment">
        /// Assignment with information about latest mapping
        /// </param>
        /// <param name="input">
        /// Pass to create new pass from
        /// </param>
        /// <returns>
        /// New pass with latest mapping
        /// </returns>
        public static BridgeAssignmentPass GetNewBridgeAssignmentPass(this BridgeAssignment assignment, BridgeAssignmentPass input)
        {
            BridgeAssignmentPass pass = new BridgeAssignmentPass();
            // Keys are unique because GetLatestResourceVariableMapping returns one entry per name.
            // A null ToVariableName would make ToDictionary throw.
            Dictionary<string, VariableAssignment> allVariables = assignment.GetLatestResourceVariableMapping().ToDictionary(a => a.ToVariableName);
            foreach (VariableAssignment resourceVar in input.VariableAssignmentList)
            {
                // Each input variable is rebuilt as a new object, so editing the new pass does not
                // change the input pass's variables.
                VariableAssignment copyVariable = new VariableAssignment();
                copyVariable.Help = resourceVar.Help;
                copyVariable.Id = resourceVar.Id;
                copyVariable.ToVariableName = resourceVar.ToVariableName;
                copyVariable.VariableValue = resourceVar.VariableValue;
                copyVariable.VariableDisplayValue = resourceVar.GetVariableDisplayValue();
                copyVariable.AppendedVariableValue = resourceVar.AppendedVariableValue;
                copyVariable.Hidden = resourceVar.Hidden;
                copyVariable.ToVariableDisplayName = resourceVar.ToVariableDisplayName;
                copyVariable.FromTakeoffNumber = resourceVar.FromTakeoffNumber;
                copyVariable.FromVariableName = resourceVar.FromVariableName;
                copyVariable.ReEvaluateLink = false;
                copyVariable.IsRemoved = resourceVar.IsRemoved;
                // The link source is replaced with the latest mapping for that name across all
                // passes. When no entry exists, the input's own source is kept.
                if (allVariables.ContainsKey(resourceVar.ToVariableName))
                {
                    copyVariable.FromTakeoffNumber = allVariables[resourceVar.ToVariableName].FromTakeoffNumber;
                    copyVariable.FromVariableName = allVariables[resourceVar.ToVariableName].FromVariableName;
                }

                // Re-evaluation is decided from the input variable's FromTakeoffNumber, not the
                // overlaid one. For example, input -1 with latest mapping 5 gives a copy linked to
                // 5 with ReEvaluateLink false.
                if (resourceVar.FromTakeoffNumber != -1)
                {
                    copyVariable.ReEvaluateLink = true;
                }

                copyVariable.AffectsDisplayOrder = resourceVar.AffectsDisplayOrder;
                copyVariable.UnitOfMeasurement = resourceVar.UnitOfMeasurement;
                copyVariable.DisplayFormatString = resourceVar.DisplayFormatString;
                copyVariable.TextAlignment = resourceVar.TextAlignment;
                copyVariable.Type = resourceVar.Type;
                copyVariable.FieldType = resourceVar.FieldType;
                // Drop-down options go into a new collection, so the two passes do not share one
                // list. The option items themselves are added as the same instances.
                if (resourceVar.FieldType == ResourceVariableFieldType.DropDownList && resourceVar.ComboboxItemCollection != null)
                {
                    copyVariable.ComboboxItemCollection = new SortedObservableCollection<ComboboxItem>();
                    foreach (var item in resourceVar.ComboboxItemCollection)
                    {
                        copyVariable.ComboboxItemCollection.Add(item);
                    }
                }

                pass.VariableAssignmentList.Add(copyVariable);
            }

            return pass;
        }

        /// <summary>
        /// Checks whether invalid item variable mapping exists in the assignment
        /// </summary>
        /// <param name="assignment">
        /// Assignment details
        /// </param>
        /// <returns>
        /// True if invalid item variable mapping exists, false otherwise
        /// </returns>
        public static bool InvalidItemVariableMappingExists(this BridgeAssignment assignment)
        {
            // A null item collection counts as no invalid mapping.
            if (assignment.ItemDetailCollection == null)
            {
                return false;
            }

            // Checks variables of every non-read-only item detail, of any line type. A single
            // variable with HasError makes the result true.
            var variableCollection = assignment.ItemDetailCollection.Where(rec => !rec.IsReadOnly).SelectMany(rec => rec.VariableAssignmentList).Where(rec => rec.HasError);
            return variableCollection.Any();
        }

        /// <summary>
        /// Checks if primary takeoff objects of different type exist in the assignment
        /// </summary>
        /// <param name="assignment">Assignment to check if primary takeoff objects of different type exist</param>
        /// <returns>True if primary takeoff objects of different type exist, false otherwise</returns>
        public static bool InvalidPrimaryTakeoffObjectsExists(this BridgeAssignment assignment)
        {
            // Counts distinct TkoTypeId values over every pass's primary objects, deleted ones
            // included, and skips passes whose collection is null. Two or more types make the
            // result true.
            return assignment.AssignmentPassCollection.Where(pass => pass.PrimaryTakeoffObjectCollection != null).SelectMany(pass => pass.PrimaryTakeoffObjectCollection).GroupBy(item => item.TkoTypeId).Count() > 1;
        }

        /// <summary>
        /// Checks if any invalid resource variable in any pass mapping exist
        /// </summary>
        /// <param name="assignment">
        /// Assignment with mapping details
        /// </param>
        /// <returns>
        /// True if invalid resource variable mapping exists, false otherwise
        /// </returns>
        public static bool InvalidResourceVariableMappingExists(this BridgeAssignment assignment)
        {
            // A variable counts as invalid only if it is not removed, fails
            // IsResourceVariableValid, is mapped to takeoff and is not waiting for re-evaluation.
            // Variables flagged ReEvaluateLink are never reported.
            return assignment.AssignmentPassCollection.SelectMany(pass => pass.VariableAssignmentList).Any(variable => !variable.IsRemoved && !variable.IsResourceVariableValid && !variable.ReEvaluateLink && variable.IsMappedToTakeoffVariable);
        }

        /// <summary>
        /// Checks if item detail mapping is valid in all passes
        /// </summary>
        /// <param name="bridgeAssignment">Details about assignment</param>
        /// <param name="columns">All columns from the estimate</param>
        /// <param name="validateMappedTkoVarValues">Value indicating whether to see if values from mapped variables is same</param>
        /// <param name="ignoreList">List of variables to ignore value mismatch checks for</param>
        /// <param name="invalidVariableCollection">Collection of variables having mapping issues</param>
        /// <returns>True if item detail mapping is valid, false otherwise</returns>
        public static bool IsItemDetailMappingValidInAllPasses(this BridgeAssignment bridgeAssignment, IEnumerable<ColumnInfo> columns, bool validateMappedTkoVarValues, List<string> ignoreList, out List<string> invalidVariableCollection)
        {
            // The out list is created before any early return, so callers always receive a
            // non-null list.
            invalidVariableCollection = new List<string>();
            if (bridgeAssignment.ItemDetailCollection == null)
            {
                return true;
            }

            /* Get the primary TKO from all the passes, leaving out the deleted ones */
            var primaryTkoCollection = bridgeAssignment.AssignmentPassCollection.Where(pass => pass.PrimaryTakeoffObjectCollection != null && pass.PrimaryTakeoffObjectCollection.Any()).Select(pass => pass.PrimaryTakeoffObjectCollection.FirstOrDefault()).Where(primaryTko => !primaryTko.IsDeleted).ToList();

            if (!primaryTkoCollection.Any())
            {
                return true;
            }

            // Only the first primary object of each pass is considered. Passes with a null or
            // empty collection and deleted objects are left out.
            var primaryTkoRefIdCollection = primaryTkoCollection.Select(rec => rec.TkoRefId);
            // The distinct source names used by Item-line variables linked to a live primary.
            // Distinct uses the default comparer, so names differing only in case are checked
            // separately.
            var primaryTkoVariables = bridgeAssignment.ItemDetailCollection.Where(item => item.VariableAssignmentList != null && item.LineType == LineType.Item).SelectMany(item => item.VariableAssignmentList).Where(variable => !string.IsNullOrWhiteSpace(variable.FromVariableName) && primaryTkoRefIdCollection.Contains(variable.FromTakeoffNumber)).Select(rec => rec.FromVariableName).ToList().Distinct();

            if (!primaryTkoVariables.Any())
            {
                return true;
            }

            // All takeoff variables of those primaries, in one list that the name checks below
            // search.
            var tkoVariableCollection = primaryTkoCollection.Where(tko => tko.TakeoffVariableCollection != null && tko.TakeoffVariableCollection.Any()).SelectMany(tko => tko.TakeoffVariableCollection).ToList();

            foreach (var tkoVariableName in primaryTkoVariables)
            {
                // A name no primary carries anymore is skipped, not reported.
                var variables = tkoVariableCollection.Count(a => string.Equals(a.VariableName, tkoVariableName, StringComparison.InvariantCultureIgnoreCase));
                if (variables == 0)
                {
                    continue;
                }

                /* Multiple passes could contain variables with the same name. If their values differ from each other, it is reported as mapping mismatch. */
                var actualValues = tkoVariableCollection.Where(tkoVariable => string.Equals(tkoVariable.VariableName, tkoVariableName, StringComparison.InvariantCultureIgnoreCase)).Select(tkoVariable => tkoVariable.Quantity).ToList();

                // With more than one primary, each must carry the name. Example: three primaries
                // with Length found on two gives a count of 2, not 3, so Length is reported.
                if (primaryTkoCollection.Count != 1 && variables != 0 && primaryTkoCollection.Count != variables)
                {
                    invalidVariableCollection.Add(tkoVariableName);
                    continue;
                }

                // Every same-named takeoff variable must hold one value. For example, quantities
                // 10 and 12 make the name invalid.
                if (actualValues.Any() && actualValues.Distinct().Count() != 1)
                {
                    invalidVariableCollection.Add(tkoVariableName);
                    continue;
                }

                if (validateMappedTkoVarValues)
                {
                    // Cannot be null. The name came from an Item-line variable linked to a live
                    // primary, and that variable also matches this case-insensitive filter.
                    var itemVariable = bridgeAssignment.ItemDetailCollection.Where(item => item.VariableAssignmentList != null && item.LineType == LineType.Item).SelectMany(item => item.VariableAssignmentList).Where(variable => !string.IsNullOrWhiteSpace(variable.FromVariableName) && primaryTkoRefIdCollection.Contains(variable.FromTakeoffNumber) && string.Equals(variable.FromVariableName, tkoVariableName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

                    // The ignore list is tested against the target name of the first linked item
                    // variable only.
                    if (ignoreList != null && ignoreList.Contains(itemVariable.ToVariableName))
                    {
                        continue;
                    }

                    var firstActualValue = actualValues.FirstOrDefault();
                    // An empty ActualFromValue passes. Otherwise it must equal the first takeoff
                    // quantity in a case-sensitive ordinal comparison.
                    if (!string.IsNullOrEmpty(itemVariable.ActualFromValue) && !string.Equals(firstActualValue, itemVariable.ActualFromValue))
                    {
                        invalidVariableCollection.Add(tkoVariableName);
                    }
                }
            }

            // The result is false exactly when at least one name was collected.
            invalidVariableCollection = invalidVariableCollection.Distinct().ToList();
            if (invalidVariableCollection.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if Tko added is from multiple sources in the assignment
        /// </summary>
        /// <param name="assignment">The assignment details</param>
        /// <param name="takeoffObject">Takeoff Object to check mapping for</param>
        /// <returns>True if Tko added is from multiple sources in the assignment</returns>
        public static bool IsTkoFromMultipleSourceNotAdded(this BridgeAssignment assignment, BridgeAssignmentTakeoffObject takeoffObject)
        {
            // True means the object may be added. When the bridge lists takeoff projects, the
            // object must match the first one's project id and system id, ignoring case.
            if (BridgeContext.Instance.Bridge.TakeoffProjectCollection != null && BridgeContext.Instance.Bridge.TakeoffProjectCollection.Any())
            {
                var currentTkoProject = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First();
                if (!string.Equals(takeoffObject.TkoProjectId, currentTkoProject.TkoProjectId, StringComparison.InvariantCultureIgnoreCase) || !string.Equals(takeoffObject.TkoSystemId, currentTkoProject.TkoSystemId, StringComparison.InvariantCultureIgnoreCase))
                {
                    /* Only allow tko addition from the current takeoff project */
                    return false;
                }
            }

            // The object must also match the source of the first pass's first primary object.
            // Deleted objects are not excluded here.
            var primaryTkoPasses = assignment.AssignmentPassCollection.Where(item => item.PrimaryTakeoffObjectCollection.Any()).ToList();
            if (primaryTkoPasses.Any())
            {
                var firstExistingTko = primaryTkoPasses.Select(pass => pass.PrimaryTakeoffObjectCollection.First()).First();
                if (!string.Equals(takeoffObject.TkoProjectId, firstExistingTko.TkoProjectId, StringComparison.InvariantCultureIgnoreCase) || !string.Equals(takeoffObject.TkoSystemId, firstExistingTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
            }

            // The same source check is applied against the first pass's first secondary object.
            var secondaryTkoPasses = assignment.AssignmentPassCollection.Where(item => item.SecondaryTakeoffObjectCollection.Any()).ToList();
            if (secondaryTkoPasses.Any())
            {
                var firstExistingTko = secondaryTkoPasses.Select(pass => pass.SecondaryTakeoffObjectCollection.First()).First();
                if (!string.Equals(takeoffObject.TkoProjectId, firstExistingTko.TkoProjectId, StringComparison.InvariantCultureIgnoreCase) || !string.Equals(takeoffObject.TkoSystemId, firstExistingTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if Tko added is from multiple sources in the assignment
        /// </summary>
        /// <param name="assignment">The assignment details</param>
        /// <param name="tkoCollection">List of TakeoffObjects to check mapping for</param>
        /// <returns>True if Tko added is from multiple sources in the assignment</returns>
        public static bool IsTkoFromMultipleSourceNotAdded(this BridgeAssignment assignment, IEnumerable<BridgeAssignmentTakeoffObject> tkoCollection)
        {
            // A null or empty set is accepted. Otherwise only its first object is checked, so all
            // objects are assumed to share one source.
            if (tkoCollection == null || tkoCollection.Any() == false)
            {
                return true;
            }

            var takeoffObject = tkoCollection.FirstOrDefault();
            return IsTkoFromMultipleSourceNotAdded(assignment, takeoffObject);
        }

        /// <summary>
        /// Remove primary TKO from takeoffObject
        /// </summary>
        /// <param name="assignment">Assignment details to update</param>
        /// <param name="currentPass">The current pass to remove primary tko from</param>
        public static void RemovePrimaryTko(this BridgeAssignment assignment, BridgeAssignmentPass currentPass)
        {
            // Only the first primary object is removed. A pass without one is left unchanged.
            BridgeAssignmentTakeoffObject oldPrimaryTko = currentPass.PrimaryTakeoffObjectCollection.FirstOrDefault();
            if (oldPrimaryTko == null)
            {
                return;
            }

            // Resource variables in this pass that point at the object keep their
            // FromTakeoffNumber but lose colour, error and measurement flags. They are also
            // flagged for re-evaluation.
            var variablesToReset = currentPass.VariableAssignmentList.Where(item => oldPrimaryTko != null && item.FromTakeoffNumber == oldPrimaryTko.TkoRefId).ToList();

            variablesToReset.ForEach(item =>
            {
                // Manual entries are left as they are because their values do not come from the
                // takeoff object.
                if (!item.IsManualEntry)
                {
                    item.ReEvaluateLink = true;
                    item.Foreground = null;
                    item.ErrorMessage = null;
                    item.TakeoffObjectType = null;
                    item.MappedToPrimaryMeasurement = false;
                    item.MappedToSecondaryMeasurement = false;
                }
            });

            // Item-detail links are cleared or moved while the object is still in the pass's
            // collection. The collection is cleared afterwards.
            assignment.ClearTkoItemDetailMapping(oldPrimaryTko, true);
            currentPass.PrimaryTakeoffObjectCollection.Clear();
        }

        /// <summary>
        /// Removes a secondary Takeoff object
        /// </summary>
        /// <param name="assignment">Assignments details</param>
        /// <param name="currentPass">The current pass to remove secondary tko from</param>
        /// <param name="takeoffObject">TKO to remove</param>
        public static void RemoveSecondaryTko(this BridgeAssignment assignment, BridgeAssignmentPass currentPass, BridgeAssignmentTakeoffObject takeoffObject)
        {
            // The object is looked up by TkoRefId rather than by reference. If nothing matches,
            // Remove gets null and no resource variable is reset.
            int referenceId = takeoffObject.TkoRefId;
            BridgeAssignmentTakeoffObject itemToRemove = currentPass.SecondaryTakeoffObjectCollection.FirstOrDefault(item => item.TkoRefId == referenceId);
            currentPass.SecondaryTakeoffObjectCollection.Remove(itemToRemove);
            currentPass.VariableAssignmentList.Where(variable => itemToRemove != null && variable.FromTakeoffNumber == itemToRemove.TkoRefId).ToList().ForEach(variable =>
            {
                variable.Foreground = null;
                variable.ErrorMessage = null;
                variable.ReEvaluateLink = true;
                variable.MappedToPrimaryMeasurement = false;
                variable.MappedToSecondaryMeasurement = false;
            });

            // Every item variable linked to the ref id is collected, regardless of line type,
            // read-only or manual-entry state. Unlike ClearTkoItemDetailMapping, values, errors
            // and IsModified are left untouched.
            var itemVariables = assignment.ItemDetailCollection.SelectMany(item => item.VariableAssignmentList, (item, variable) => new { item, variable }).Where(a => a.variable.FromTakeoffNumber == referenceId).Select(a => a.variable).ToList();

            if (itemVariables.Any())
            {
                /* Clear the item detail mapping to the removed secondary TKO */
                itemVariables.ForEach(item =>
                {
                    item.FromVariableName = null;
                    item.FromTakeoffNumber = -1;
                    item.ReEvaluateLink = true;
                    item.MapIndicationColor = null;
                    item.TakeoffObjectType = null;
                    item.MappedToPrimaryMeasurement = false;
                    item.MappedToSecondaryMeasurement = false;
                });
            }
        }

        /// <summary>
        /// Resets the primary tko mapping details for resource variables if no deleted primary tko exist
        /// </summary>
        /// <param name="assignment">The assignment details</param>
        /// <param name="currentPass">Current running pass</param>
        /// <param name="tkoPendingForSubmission">Whether tko is pending for submission</param>
        public static void ResetPrimaryTkoMappingDetailsForResourceValues(this BridgeAssignment assignment, BridgeAssignmentPass currentPass, bool tkoPendingForSubmission)
        {
            // Does nothing while any primary object remains in the assignment or one is waiting to
            // be submitted.
            if (assignment.GetAllPrimaryTakeoffObjects().Any() || tkoPendingForSubmission)
            {
                return;
            }

            if (currentPass != null)
            {
                // Only resource variables of the given pass with a link above -1 are looked at.
                var mappedVariables = currentPass.VariableAssignmentList.Where(variable => variable.FromTakeoffNumber > -1).ToList();
                if (mappedVariables.Any())
                {
                    mappedVariables.ForEach(variable =>
                    {
                        // Only links to a primary measurement are reset. They get -2, which
                        // differs from the -1 set by the clear paths but also fails the > -1 test
                        // above.
                        if (variable.MappedToPrimaryMeasurement)
                        {
                            variable.Foreground = null;
                            variable.FromVariableName = null;
                            variable.FromTakeoffNumber = -2;
                            variable.ReEvaluateLink = true;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Validates assignment history type
        /// </summary>
        /// <param name="assignment">
        /// Assignment details
        /// </param>
        /// <param name="bridgeSettings">
        /// Bridge settings
        /// </param>
        /// <param name="assignmentHistoryType">
        /// Assignment is to be saved from
        /// </param>
        /// <param name="error">
        /// Error to be displayed if applicable
        /// </param>
        /// <param name="errorCode">
        /// Specific error code based on the error identified
        /// </param>
        /// <returns>
        /// True if the assignment can be saved, false otherwise
        /// </returns>
        public static bool ValidateAssignmentHistoryType(this BridgeAssignment assignment, IBridgeSettings bridgeSettings, Common.AssignmentHistoryType assignmentHistoryType, out string error, out string errorCode)
        {
            // Both outputs start empty, so every true result comes with empty error text and code.
            error = string.Empty;
            errorCode = string.Empty;
            // Only fully automatic saves are checked. Every other history type is accepted at
            // once.
            if (assignmentHistoryType != Common.AssignmentHistoryType.FullyAutomatic)
            {
                return true;
            }

            if (assignment == null || assignment.ResourceCollection == null || !assignment.ResourceCollection.Any())
            {
                return true;
            }

            if (assignmentHistoryType == Common.AssignmentHistoryType.FullyAutomatic && assignment.ResourceType == ResourceType.Assembly)
            {
                // Only the first resource's id is checked for select-at-takeoff alternates. The
                // call also reports through isValid whether those alternates are valid.
                var resourceId = assignment.ResourceCollection.First().ResourceId;
                var isValid = true;
                bool hasAlternatesToSelectAtTakeoff = BridgeContext.Instance.Bridge.Estimate.EstimateContext.HasSelectAtTakeoffItems(resourceId, out isValid);

                // The permission check runs before the validity check. When both fail, the caller
                // gets the first message and code shown.
                if (hasAlternatesToSelectAtTakeoff && !BridgeContext.Instance.Bridge.Estimate.EstimateContext.CanSubmitSelectAtTakeoffAssembliesInFullAutoMode)
                {
                    error = Common.Properties.Messages.E090;
                    errorCode = "E089";
                    return false;
                }
                else if (hasAlternatesToSelectAtTakeoff && !isValid)
                {
                    error = Common.Properties.Messages.E088;
                    errorCode = "E088";
                    return false;
                }
            }

            if (bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto != null)
            {
                if (bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto.Value)
                {
                    assignment.ResourceCollection.Select(rec => rec.ResourceId).Distinct().Count();
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if the assignment descriptions from takeoff has only one mapping
        /// </summary>
        /// <param name="bridgeAssignment">Information about the assignment</param>
        /// <param name="assignmentInReviewMode">Value indicating whether assignment info is being checked in review mode</param>
        /// <returns>True if the assignment description from takeoff has only one mapping</returns>
        public static bool IsAssemblyDescriptionMappingValidInAllPasses(this BridgeAssignment bridgeAssignment, bool assignmentInReviewMode)
        {
            // Only assemblies carry a description to check. Any other resource type passes.
            if (bridgeAssignment.ResourceType != ResourceType.Assembly)
            {
                return true;
            }

            // If any pass lacks a description variable, the whole check is skipped and returns
            // true.
            if (bridgeAssignment.AssignmentPassCollection.Any(a => a.DescriptionVariable == null))
            {
                return true;
            }

            IEnumerable<BridgeAssignmentPass> assignmentPasses = bridgeAssignment.AssignmentPassCollection;
            // Outside review mode with several passes, the last pass is left out of the
            // comparison.
            if (!assignmentInReviewMode && bridgeAssignment.AssignmentPassCollection.Count > 1)
            {
                assignmentPasses = assignmentPasses.Take(assignmentPasses.Count() - 1);
            }

            // At most one distinct description value may remain. Example: Wall, Wall, Slab gives
            // false, and a single pass always gives true.
            return assignmentPasses.Select(pass => pass.DescriptionVariable).ToList().Select(a => a.VariableValue).Distinct().Count() <= 1;
        }

        /// <summary>
        /// Checks if the assignment notes from takeoff has only one mapping
        /// </summary>
        /// <param name="bridgeAssignment">Bridge assignment to check</param>
        /// <param name="assignmentInReviewMode">Value indicating whether the assignment was in review mode</param>
        /// <param name="estimateNotes">Notes present in the estimate</param>
        /// <returns>True if the assignment notes from takeoff has only one mapping</returns>
        public static bool IsNotesMappingValidInAllPasses(this BridgeAssignment bridgeAssignment, bool assignmentInReviewMode, string estimateNotes)
        {
            // As for descriptions, the last pass is left out outside review mode when there are
            // several passes.
            IEnumerable<BridgeAssignmentPass> assignmentPasses = bridgeAssignment.AssignmentPassCollection;
            if (!assignmentInReviewMode && bridgeAssignment.AssignmentPassCollection.Count > 1)
            {
                assignmentPasses = assignmentPasses.Take(assignmentPasses.Count() - 1);
            }

            // If no compared pass maps its notes to takeoff, there is nothing to check.
            if (!assignmentPasses.Select(pass => pass.NotesVariable).Any(a => a.IsMappedToTakeoffVariable))
            {
                return true;
            }

            // Once any note is mapped, every compared pass's notes value is included, mapped or
            // not.
            var mappedVariables = assignmentPasses.Select(pass => pass.NotesVariable).ToList();

            bool isValid = mappedVariables.Select(a => a.VariableValue).Distinct().Count() <= 1;

            // The single shared value must also equal the estimate's notes in an ordinal
            // comparison. Example: A, A against estimate B gives false.
            if (isValid && mappedVariables.Any() && mappedVariables.First().VariableValue != estimateNotes)
            {
                isValid = false;
            }

            return isValid;
        }
    }
}
