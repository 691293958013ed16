/*
 * Relinks a pass's automatic resource variables to takeoff variables recorded in an assignment
 * history. For each candidate, the history entry with the same target name names a takeoff
 * variable, and that variable's value on the given takeoff object is pushed through
 * SetResourceVariable. The ref parameters carry state across calls: index counts processed
 * variables and decides when evaluation turns on, error and errorCode hold the latest update's
 * outcome, and requestForNewVariables latches once an updated variable affects display order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core
{
    public partial class AssignmentManager : ModelBase
    {
        #region Private methods

        private void SetResourceGlobalVariablesNew(IEnumerable<VariableAssignment> variableAssignmentCollectionFromHistory, BridgeAssignmentTakeoffObject tko,
            BridgeAssignmentPass pass, ref int index, ref bool evaluateVariables, ref string error, ref string errorCode, ref bool requestForNewVariables)
        {
            // Manual entries are never overwritten. Only variables still new or marked
            // ReEvaluateLink qualify, and every path that links a variable clears both flags, so
            // it is not picked up again.
            var resourceVariables = pass.VariableAssignmentList.Where(item => { return item.IsManualEntry == false && (item.IsNew == true || item.ReEvaluateLink); }).ToList();
            foreach (var resourceVariable in resourceVariables)
            {
                var historyVariable = variableAssignmentCollectionFromHistory.FirstOrDefault(item =>
                    item.ToVariableName.Equals(resourceVariable.ToVariableName, StringComparison.Ordinal));
                // The check runs before the increment. With 3 candidates, evaluation switches on
                // only at an iteration that enters with index 3, for example the third one when
                // index arrived as 1. Once true, it stays true for the rest of the loop and
                // reaches the caller.
                if (index == resourceVariables.Count)
                {
                    evaluateVariables = true;
                }

                // Variables skipped below still advance index, since the increment comes before
                // the history check.
                index++;
                if (historyVariable == null || historyVariable.IsManualEntry == true)
                {
                    continue;
                }

                var takeoffValue = tko.GetVariableValue(historyVariable.FromVariableName);
                resourceVariable.MissingTkoVariable = false;
                // A takeoff that lacks the variable entirely is recorded as a broken link rather
                // than skipped. Other targets fall back to "0", while the assembly description and
                // notes variables keep their text.
                if (string.IsNullOrEmpty(takeoffValue) && tko.GetVariable(historyVariable.FromVariableName) == null)
                {
                    resourceVariable.FromVariableName = historyVariable.FromVariableName;
                    resourceVariable.FromTakeoffNumber = tko.TkoRefId;
                    resourceVariable.MissingTkoVariable = true;
                    resourceVariable.IsNew = false;
                    resourceVariable.ReEvaluateLink = false;
                    if (resourceVariable.ToVariableName != Constants.AssemblyDescriptionVariableName && resourceVariable.ToVariableName != Constants.NotesVariableName)
                    {
                        resourceVariable.VariableValue = "0";
                    }
                    continue;
                }

                resourceVariable.IsNew = false;
                resourceVariable.ReEvaluateLink = false;

                var modifiedVariableInput = new ModifiedVariableInput(resourceVariable.ToVariableName, takeoffValue) { OldValue = null };
                 // The last argument enables caching unless the variable restricts it. error and
                 // errorCode are overwritten on every update, so after the loop they reflect only
                 // the last one.
                 var updateVariableResult = SetResourceVariable(modifiedVariableInput, pass, evaluateVariables, false, !resourceVariable.RestrictCaching);
                 error = updateVariableResult.Error;
                 errorCode = updateVariableResult.ErrorCode;
                 if (updateVariableResult.Success)
                    {
                        if (requestForNewVariables == false)
                            requestForNewVariables = resourceVariable.AffectsDisplayOrder;
                        // First always finds a match because resourceVariable came from this list,
                        // but with duplicate target names the earliest entry is the one updated.
                        var takeoffVariableForResource = pass.VariableAssignmentList.First(variable => string.Equals(variable.ToVariableName, resourceVariable.ToVariableName, StringComparison.Ordinal));
                        takeoffVariableForResource.IsResourceVariableValid = true;
                        takeoffVariableForResource.ErrorMessage = string.Empty;
                        takeoffVariableForResource.VariableValue = takeoffValue;
                        takeoffVariableForResource.FromVariableName = historyVariable.FromVariableName;
                        takeoffVariableForResource.FromTakeoffNumber = tko.TkoRefId;
                        takeoffVariableForResource.IsNew = false;
                        takeoffVariableForResource.ReEvaluateLink = false;
                    }
                    else
                    {
                        // On failure the variable is unhidden and marked invalid with the error
                        // text, yet its link is still stored and its flags cleared.
                        var takeoffVariableForResource = pass.VariableAssignmentList.First(variable => string.Equals(variable.ToVariableName, resourceVariable.ToVariableName, StringComparison.Ordinal));
                        takeoffVariableForResource.Hidden = false;
                        takeoffVariableForResource.IsResourceVariableValid = false;
                        takeoffVariableForResource.ErrorMessage = error;
                        takeoffVariableForResource.FromVariableName = historyVariable.FromVariableName;
                        takeoffVariableForResource.FromTakeoffNumber = tko.TkoRefId;
                        takeoffVariableForResource.IsNew = false;
                        takeoffVariableForResource.ReEvaluateLink = false;
                    }
            }
        }

        #endregion
    }
}
