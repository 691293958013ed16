/*
 * Applies resource variables to an assignment pass from three sources: the estimate cache, the
 * assignment history, and user edits. Most values go to the Estimate by pass sequence id, but the
 * assembly-description and notes variables are handled here instead.
 * InitializeResourceVariableFromHistory feeds each value through the single-variable
 * SetResourceVariable. During that replay it defers evaluation to the last variable of each batch
 * and holds back new-variable loading, then calls AddNewEstVariables once if any applied variable
 * affects display order. Both SetResourceVariable overloads map the pass to a sequence id the same
 * way and set the shared _lastPassIsModified and _faultedState flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;

namespace renlaVio.Bridge.Core
{
    public partial class AssignmentManager : ModelBase
    {
        #region Memebers
        private static readonly Color[] Colors = new[]
        {
            System.Windows.Media.Colors.RoyalBlue,
            System.Windows.Media.Colors.Brown,
            System.Windows.Media.Colors.Green,
            System.Windows.Media.Colors.Magenta,
            System.Windows.Media.Colors.Orange,
            System.Windows.Media.Colors.Purple,
            System.Windows.Media.Colors.Red,
            System.Windows.Media.Colors.MidnightBlue,
            System.Windows.Media.Colors.DarkOliveGreen,
            System.Windows.Media.Colors.DarkGoldenrod,
            System.Windows.Media.Colors.DarkCyan
        };

        #endregion

        #region Public methods

        /// <summary>
        /// Resource variables work differently than takeoff variables because the caller takes a takeoff pass
        /// from one method (i.e. Initialize()) and sends it as a parameter to the next (i.e. LoadNewEstimateVariables)
        /// The resource variables are stored in single pass but the processing of single list passed one by one restting 
        /// the manager and calling each method multiple times, this methods takes over the process of hadling logic internally
        /// and fixes few issues of reset new variables etc.
        /// </summary>
        /// <param name="pass"></param>
        public void InitializeResourceVariableFromHistory(BridgeAssignmentPass pass = null, bool useResourceCache = true)
        {
            // A read-only manager changes no variables, so it returns before any cache or history
            // lookup.
            if (IsReadOnly)
            {
                return;
            }
            // Callers may omit the pass to work on _currentPass.
            if (pass == null)
            {
                pass = _currentPass;
            }
            // The resource ids are the key for both the cache and the history lookups, so with no
            // resources nothing is applied and AddNewEstVariables is not called.
            if (_bridgeAssignment.ResourceCollection == null || !_bridgeAssignment.ResourceCollection.Any())
            {
                return;
            }

            // This flag is shared by the cache phase and the history phase. Once any successfully
            // applied variable has AffectsDisplayOrder, one AddNewEstVariables call is made at the
            // end instead of one per variable.
            var requestForNewVariables = false;
            var index = 1;
            // Evaluation is deferred to the last variable of a batch so the Estimate re-evaluates
            // once. For example, with three variables, calls one and two pass false and call three
            // passes true.
            bool evaluateVariables = false;
            string error;
            string errorCode;
            if (useResourceCache)
            {
                // Picks only new variables that have no default value and no cache value applied
                // yet. ToList takes a snapshot, so the CacheValueApplied flags set inside the loop
                // do not change the enumeration or its count.
                var variables = pass.VariableAssignmentList.Where(item => !item.CacheValueApplied && item.IsNew && !item.DefaultValueExists).ToList();
                foreach (var variable in variables)
                {
                    if (index == variables.Count())
                    {
                        evaluateVariables = true;
                    }

                    // The cache is keyed by the list of all resource ids of the assignment plus
                    // the variable name. This is the same key the single-variable
                    // SetResourceVariable writes with AddResourceVariableValue.
                    if (_estimateCacheService.GetResourceVariableValue(_bridgeAssignment.ResourceCollection.Select(item => item.ResourceId).ToList(), variable.ToVariableName, out var variablevalue))
                    {
                        var modifiedVariable = new ModifiedVariableInput(variable.ToVariableName, variablevalue);
                        // Setting OldValue to the current pass value lets SetResourceVariable
                        // restore it if the Estimate rejects the cached value.
                        modifiedVariable.OldValue = variable.VariableValue;
                        // The cache write is off because the value just came from the cache.
                        // New-variable loading is off so that it happens once, after both phases.
                        var setResourceVariableResult = this.SetResourceVariable(modifiedVariable, pass, evaluateVariables, false, false);
                        error = setResourceVariableResult.Error;
                        errorCode = setResourceVariableResult.ErrorCode;
                        if (setResourceVariableResult.Success)
                        {
                            if (!requestForNewVariables)
                            {
                                requestForNewVariables = variable.AffectsDisplayOrder;
                            }

                            // The match is ordinal on ToVariableName. CacheValueApplied keeps
                            // later calls from applying the cache to this variable again.
                            var passVariable = pass.VariableAssignmentList.First(item => string.Equals(variable.ToVariableName, item.ToVariableName, StringComparison.Ordinal));
                            passVariable.CacheValueApplied = true;
                            passVariable.VariableValue = variablevalue;
                        }
                    }

                    index += 1;
                }
            }

            // History is applied only when the pass has a primary takeoff object. The first such
            // object supplies the takeoff keys for the history lookup.
            if ((pass.PrimaryTakeoffObjectCollection != null) && pass.PrimaryTakeoffObjectCollection.Any())
            {
                var tko = pass.PrimaryTakeoffObjectCollection.First();
                var estid = BridgeContext.Instance.Bridge.Estimate.EstSystemId;

                foreach (var resourceItem in _bridgeAssignment.ResourceCollection)
                {
                    AssignmentHistory historyItem = null;
                    // In review mode the history stored with the assignment is fetched, once per
                    // resource, and matched on EstResourceId.
                    if (IsAssignmentLoadedForReview)
                    {
                        var assignmentHistory = _bridgeDataService.GetBridgeAssignmentHistory(BridgeContext.Instance.Bridge.BridgeId, BridgeAssignment.AssignmentId);
                        if (assignmentHistory != null)
                        {
                            historyItem = assignmentHistory.AssignmentHistoryCollection.FirstOrDefault(a => a.EstResourceId == resourceItem.ResourceId);
                        }
                    }

                    //if we didn't find the assignment history from the assignment itself or loaded review is false, get it from current assignment history.
                    if (historyItem == null)
                    {
                        // Falls back to the history kept for the current estimate, takeoff and
                        // resource whenever the review lookup found nothing or review mode is off.
                        historyItem = GetAssignmentHistoryForCurrentAssignment(estid, tko.TkoSystemId, tko.TkoTypeId, resourceItem.ResourceType, resourceItem.ResourceId);
                    }

                    if (historyItem != null)
                    {
                        // Only the first history item found sets AppendAssemblyDescription; later
                        // resources keep that value.
                        if (!BridgeAssignment.AppendAssemblyDescription.HasValue)
                        {
                            BridgeAssignment.AppendAssemblyDescription = historyItem.AppendAssemblyDescription;
                        }

                        // _historyTypeSetToDefault is an instance field, so the history type is
                        // taken once per manager, not once per call.
                        if (!_historyTypeSetToDefault)
                        {
                            SelectedAssignmentHistoryType = historyItem.AssignmentHistoryType;
                            _historyTypeSetToDefault = true;
                        }

                        index = 1;
                        evaluateVariables = false;

                        // The lambda captures index, evaluateVariables and requestForNewVariables.
                        // It resets index on each call, so the primary batch and each secondary
                        // batch end with an evaluating call.
                        Action<IEnumerable<VariableAssignment>, BridgeAssignmentTakeoffObject> func = (variables, t) =>
                        {
                            var varcount = variables.Count();
                            index = 1;

                            //clean the default values for new variables
                            foreach (var assignment in pass.VariableAssignmentList.Where(item => item.IsNew && item.DefaultValueExists))
                            {
                                assignment.VariableValue = string.Empty;
                            }

                            foreach (var historyVariable in variables)
                            {
                                evaluateVariables = false;
                                if (index == varcount)
                                {
                                    evaluateVariables = true;
                                }

                                // No OldValue is set here, so SetResourceVariable records the
                                // variable's current pass value as the one to restore on failure.
                                var resVariable = new ModifiedVariableInput(historyVariable.ToVariableName, historyVariable.VariableValue);
                                var setResourceVariableResult = this.SetResourceVariable(resVariable, pass, evaluateVariables, false, false);
                                error = setResourceVariableResult.Error;
                                errorCode = setResourceVariableResult.ErrorCode;
                                if (setResourceVariableResult.Success)
                                {
                                    if (!requestForNewVariables)
                                    {
                                        requestForNewVariables = historyVariable.AffectsDisplayOrder;
                                    }
                                }

                                index += 1;
                            }
                        };

                        // The primary takeoff mapping is applied first. Each secondary takeoff
                        // object then gets its own batch from the mapping for its TkoTypeId, and
                        // is skipped when that mapping is null or empty.
                        func(historyItem.GetPrimaryTkoResourceVariableMapping(), tko);
                        if (pass.HasSecondaryTko())
                        {
                            foreach (var tkoitem in pass.SecondaryTakeoffObjectCollection)
                            {
                                var variables = historyItem.GetSecondaryTkoResourceVariableMapping(tkoitem.TkoTypeId);
                                if ((variables != null) && (variables.Any()))
                                {
                                    func(variables, tkoitem);
                                }
                            }
                        }
                    }
                }
            }

            // A single load of new Estimate variables covers every display-order change made by
            // both phases.
            if (requestForNewVariables)
            {
                this.AddNewEstVariables();
            }
        }

        /// <summary>
        /// Save the user-entered Current Assembly Name
        /// </summary>
        /// <param name="assemblyId"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public string SaveCurrentAssemblyName(string assemblyId, string value, out string error)
        {
            // Returns the name saved by the Estimate, or an empty string with the exception
            // message in error. UpdateAssemblyName treats an empty return as failure.
            try
            {
                error = String.Empty;
                return Estimate.SaveCurrentAssemblyName(assemblyId, value);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                error = ex.Message;
                return String.Empty;
            }
        }

        /// <summary>
        /// The batch overload sends every variable except description and notes to the Estimate in
        /// one call. It applies those two locally only if that call succeeded.
        /// </summary>
        public PassVariableUpdateResult SetResourceVariable(ModifiedVariableInputCollection modifiedVariables, BridgeAssignmentPass pass)
        {
            var passIndex = _bridgeAssignment.AssignmentPassCollection.IndexOf(pass);

            // Editing the last pass sets _lastPassIsModified. This happens before the try block,
            // so the flag is set even when the update fails.
            if(passIndex == _bridgeAssignment.AssignmentPassCollection.Count - 1)
            {
                _lastPassIsModified = true;
            }

            PassVariableUpdateResult passVariableUpdateResult = new PassVariableUpdateResult();
            try
            {
                int passSquenceId;
                // In review mode the sequence id comes from the pass's PassSequenceId minus one,
                // so PassSequenceId 3 gives 2. Otherwise it is the pass's position in
                // AssignmentPassCollection.
                if (IsAssignmentLoadedForReview)
                {
                    passSquenceId = pass.PassSequenceId - 1;
                }
                else
                {
                    passSquenceId = passIndex;
                }
                ModifiedVariableInput descriptionVariable = null;
                    ModifiedVariableInput notesVariable = null;

                // The description variable is picked out only when the current resource is an
                // assembly. Notes is picked out for any resource type.
                descriptionVariable = modifiedVariables.FirstOrDefault(a => a.VariableName == Constants.AssemblyDescriptionVariableName && CurrentResourceType == ResourceType.Assembly);
                notesVariable = modifiedVariables.FirstOrDefault(a => a.VariableName == Constants.NotesVariableName);

                ModifiedVariableInputCollection modifiedVariableInputCollection = new ModifiedVariableInputCollection();

                foreach (var modifiedVariable in modifiedVariables)
                {
                    if (!(modifiedVariable.VariableName == Constants.AssemblyDescriptionVariableName || modifiedVariable.VariableName == Constants.NotesVariableName))
                    {
                        modifiedVariableInputCollection.Add(modifiedVariable);
                    }
                }

                // Only the filtered collection reaches the Estimate. The description and notes
                // values are applied after it succeeds.
                passVariableUpdateResult = Estimate.SetResourceVariableValue(modifiedVariableInputCollection, passSquenceId);
                if(passVariableUpdateResult.Sucess)
                {
                    // Unlike the single-variable overload, a successful batch always loads new
                    // Estimate variables and items, whatever AffectsDisplayOrder says.
                    AddNewEstVariables(pass, passSquenceId);
                    AddNewItems();

                    if(descriptionVariable != null)
                    {
                        var passVariable = pass.VariableAssignmentList.FirstOrDefault(item => item.ToVariableName.Equals(descriptionVariable.VariableName, StringComparison.Ordinal));
                        if(passVariable != null)
                        {
                            // The description outcome is added to the per-variable results. A
                            // failure turns the whole batch result into a failure carrying its
                            // error and code.
                            var variableUpdateResult = UpdateAssemblyName(descriptionVariable, passVariable);
                            passVariableUpdateResult.ModifiedVariableInfoCollection.Add(variableUpdateResult);
                            if (!variableUpdateResult.Success)
                            {
                                passVariableUpdateResult.Sucess = false;
                                passVariableUpdateResult.Error = variableUpdateResult.Error;
                                passVariableUpdateResult.ErrorCode = variableUpdateResult.ErrorCode;
                            }
                        }
                    }

                    if (notesVariable != null)
                    {
                        var passVariable = pass.VariableAssignmentList.FirstOrDefault(item => item.ToVariableName.Equals(notesVariable.VariableName, StringComparison.Ordinal));
                        if (passVariable != null)
                        {
                            var variableUpdateResult = UpdateNotes(notesVariable, passVariable);
                            passVariableUpdateResult.ModifiedVariableInfoCollection.Add(variableUpdateResult);
                            if (!variableUpdateResult.Success)
                            {
                                passVariableUpdateResult.Sucess = false;
                                passVariableUpdateResult.Error = variableUpdateResult.Error;
                                passVariableUpdateResult.ErrorCode = variableUpdateResult.ErrorCode;
                            }
                        }
                    }
                }

                // When the Estimate reports FaultedState, a reload notice is put before the error
                // and _faultedState is set on the manager. Nothing in this code clears it again.
                if (!passVariableUpdateResult.Sucess)
                {
                    if (Estimate.FaultedState)
                    {
                        passVariableUpdateResult.Error =
                            "The assignment is corrupted and needs to be closed. Please try again by reloading the assignment." +
                            Environment.NewLine + Environment.NewLine + passVariableUpdateResult.Error;
                        _faultedState = true;
                    }
                }
            }
            catch (InvalidPassVariableException ipve)
            {
                // Out-of-range values are reported with error code "InvalidPassVariable", followed
                // by a new line and the comma-separated names of the offending variables.
                _logger.LogError(ipve);
                passVariableUpdateResult.ErrorCode = "InvalidPassVariable";
                string outofrangevaraibles = string.Join(", ", ipve.OutOfRangrenlaVioVariables);
                passVariableUpdateResult.Error = string.Format("{0}{1}{2}", "One or more variables are outside of the valid range - ",
                    Environment.NewLine, outofrangevaraibles, String.Join(", ", ipve.OutOfRangrenlaVioVariables));
                    passVariableUpdateResult.Sucess = false;
            }
            catch (Exception ex)
            {
                this._logger.LogError(ex);
                // Uses the exception message, or Messages.E026 when the message is empty.
                if (!(String.IsNullOrEmpty(ex.Message)))
                {
                    passVariableUpdateResult.Error = ex.Message;
                }
                else
                {
                    passVariableUpdateResult.Error = Messages.E026;
                }
                passVariableUpdateResult.Sucess = false;
            }
            return passVariableUpdateResult;
        }

        /// <summary>
        /// The single-variable overload sends a value to the Estimate. On success it can write the
        /// value to the cache and load new variables. On failure it restores the pass value.
        /// </summary>
        public UpdateVariableResult SetResourceVariable(ModifiedVariableInput modifiedVariable, BridgeAssignmentPass pass, bool evaluateVariables, bool allowAddingNewVariables = true, bool addValueToCache = true)
        {
            var result = new UpdateVariableResult(modifiedVariable.VariableName, true);
            // The lookup is outside the try block. Enumerable.First throws
            // InvalidOperationException if the pass has no variable with this name.
            var passVariable = pass.VariableAssignmentList.First(item => item.ToVariableName.Equals(modifiedVariable.VariableName, StringComparison.Ordinal));
            // Description and notes return before the pass lookup and the last-pass flag, so they
            // never reach the Estimate or the cache.
            if (CurrentResourceType == ResourceType.Assembly && passVariable.ToVariableName == Constants.AssemblyDescriptionVariableName)
            {
                return UpdateAssemblyName(modifiedVariable, passVariable);
            }

            if (passVariable.ToVariableName == Constants.NotesVariableName)
            {
                return UpdateNotes(modifiedVariable, passVariable);
            }

            var passIndex = _bridgeAssignment.AssignmentPassCollection.IndexOf(pass);

            //save the old value so we can set it back later if we cannot save the new value
            if (modifiedVariable.OldValue == null)
            {
                modifiedVariable.OldValue = passVariable.VariableValue;
            }

            if (passIndex == _bridgeAssignment.AssignmentPassCollection.Count - 1)
            {
                _lastPassIsModified = true;
            }

            try
            {
                int passSquenceId;
                if (IsAssignmentLoadedForReview)
                {
                    passSquenceId = pass.PassSequenceId - 1;
                }
                else
                {
                    passSquenceId = passIndex;
                }
                // NewValue is sent as a string, with evaluation controlled by the caller. During
                // the history replay only the last variable of a batch evaluates.
                result = Estimate.SetResourceVariableValue(new ModifiedVariableInput(modifiedVariable.VariableName, modifiedVariable.NewValue.ToString()), passSquenceId, evaluateVariables);

                if (result.Success)
                {
                    // After a successful save the pass variable is no longer marked modified and
                    // its FromVariableValue is cleared.
                    passVariable.IsModified = false;
                    passVariable.FromVariableValue = string.Empty;

                    if (addValueToCache)
                    {
                        // Stored under all resource ids of the assignment, the same key
                        // InitializeResourceVariableFromHistory reads, so later assignments with
                        // the same resources pick up this value.
                        _estimateCacheService.AddResourceVariableValue(_bridgeAssignment.ResourceCollection.Select(item => item.ResourceId), modifiedVariable.VariableName, modifiedVariable.NewValue.ToString());
                    }

                    // When allowAddingNewVariables is true, AddNewEstVariables runs only for
                    // display-order variables, while AddNewItems runs on every success. When
                    // false, both are skipped so the caller can batch them.
                    if (allowAddingNewVariables)
                    {
                        if (passVariable.AffectsDisplayOrder)
                        {
                            AddNewEstVariables(pass, passSquenceId);
                        }
                        AddNewItems();
                    }
                }

                if (!result.Success)
                {
                    if (Estimate.FaultedState)
                    {
                        result.Error =
                            "The assignment is corrupted and needs to be closed. Please try again by reloading the assignment." +
                            Environment.NewLine + Environment.NewLine + result.Error;
                        _faultedState = true;
                    }
                }
            }
            catch (InvalidPassVariableException ipve)
            {
                // A new failed result replaces whatever the Estimate call returned. The error
                // lists the variables outside their valid range.
                _logger.LogError(ipve);
                result = new UpdateVariableResult(modifiedVariable.VariableName, false);
                string outofrangevaraibles = string.Join(", ", ipve.OutOfRangrenlaVioVariables);
                result.Error = string.Format("{0}{1}{2}", "One or more variables are outside of the valid range - ",
                    Environment.NewLine, outofrangevaraibles, String.Join(", ", ipve.OutOfRangrenlaVioVariables));
                result.ErrorCode = "InvalidPassVariable";
            }
            catch (Exception ex)
            {
                this._logger.LogError(ex);
                result = new UpdateVariableResult(modifiedVariable.VariableName, false);
                if (!(String.IsNullOrEmpty(ex.Message)))
                {
                    result.Error = ex.Message;
                }
                else
                {
                    result.Error = Messages.E026;
                }
            }
            // After any failure, including the caught exceptions, the pass variable is reset to
            // OldValue, or to an empty string when OldValue is null, so the model matches what the
            // Estimate holds.
            if (!result.Success)
            {
                //if the setresourcevaribale fails ICorE does not clean up the variable value in the assignment model
                //so we need to clean up that variavle value using the old value variable.
                
                passVariable.VariableValue = modifiedVariable.OldValue == null ? string.Empty : modifiedVariable.OldValue.ToString();
                return result;
            }
            return result;
        }

        #endregion


        #region Private Method

        /// <summary>
        /// Sets the manager's Notes from the new value. A value of "0" is stored as empty, and the
        /// result always reports success.
        /// </summary>
        private UpdateVariableResult UpdateNotes(ModifiedVariableInput modifiedVariable, VariableAssignment variable)
        {
            var result = new UpdateVariableResult(modifiedVariable.VariableName, true);
            var description = modifiedVariable.NewValue;
            if(description == "0")
            {
                description = "";
            }
            Notes = description;
            return result;
        }

        //Both Notes and Assembly description has the same variable name 'Description' as the
        //stored procedure doesn't differniate them.

        private UpdateVariableResult UpdateAssemblyName(ModifiedVariableInput modifiedVariable, VariableAssignment variable)
        {
            var errorMessage = string.Empty;

            var appendedvariablevalue = variable.AppendedVariableValue;
            var result = new UpdateVariableResult(modifiedVariable.VariableName, true);
            // The first resource holds the history record that gets updated. It also supplies the
            // id for both the name save and the assembly-code lookup.
            var resourcehistory = BridgeAssignment.ResourceCollection.First();
            var appnd = false;

            if (!IsAssignmentLoadedForReview)
            {
                if (BridgeAssignment.AppendAssemblyDescription.HasValue)
                {
                    if (BridgeAssignment.AppendAssemblyDescription.Value)
                    {
                        appnd = true;
                    }
                }
            }

            //fix for resource app issue
            if (IsAssignmentLoadedForReview && !String.IsNullOrEmpty(resourcehistory.AppendedDescription))
            {
                appnd = true;
            }

            var toDescription = modifiedVariable.NewValue.ToString();

            // Manual values are never prefixed. For example, assembly code " A1 " and value "Wall
            // " become "A1 - Wall".
            if (!modifiedVariable.IsManualValue && appnd)
            { //if prepend with AssemblyCode
                var assemblycode = Estimate.GetResourceAssemblyName(BridgeAssignment.ResourceCollection.First().ResourceId);
                toDescription = string.Format("{0} - {1}", assemblycode.Trim(), toDescription.Trim());
            }
            else
            {
                // Without the prefix no appended value is kept, so the history's
                // AppendedDescription will be cleared.
                appendedvariablevalue = string.Empty;
            }


            // An empty return from SaveCurrentAssemblyName means the save failed.
            var description = SaveCurrentAssemblyName(resourcehistory.ResourceId, toDescription, out errorMessage);
            if (!String.IsNullOrEmpty(description))
            {
                // The variable shows the saved name. When prefixed, AppendedVariableValue holds
                // the raw user text without the code.
                variable.VariableDisplayValue = description;
                if (!modifiedVariable.IsManualValue && appnd)
                { //if prepend with AssemblyCode
                    appendedvariablevalue = modifiedVariable.NewValue.ToString();
                    variable.VariableDisplayValue.LastIndexOf(appendedvariablevalue);
                }

                variable.AppendedVariableValue = appendedvariablevalue;
                // These history fields are what the review-mode branch above reads when deciding
                // whether to prefix.
                resourcehistory.ModifiedDescription = description;
                resourcehistory.AppendedDescription = appendedvariablevalue;
                return result;
            }
            else
            {
                // If the save returned nothing without raising an error, a generic message is used
                // so the failure always carries an error.
                if (String.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = "The save operation failed.";
                }
                result = new UpdateVariableResult(modifiedVariable.VariableName, false);
                result.Error = errorMessage;
                return result;
            }
        }
        #endregion
    }
}
