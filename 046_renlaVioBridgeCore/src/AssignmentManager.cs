/*
 * Pushes takeoff measurement values into estimate resource variables, batch-resubmits modified
 * assignments, detects edits made directly in the estimate, and refreshes the mapping indicators
 * on item variables. SubmitModifiedAssignments drives the batch: for each distinct assignment it
 * calls UpdateAssignment, which loads the assignment, walks its passes through NavigateToPass and
 * UpdatePass and recomputes item details. It then validates the mappings, applies any auto-submit
 * description and notes, saves, and closes before moving on. All of these methods read and change
 * the manager's shared state (BridgeAssignment, Columns, Notes, Estimate), so one assignment is
 * loaded at a time. UpdateNewTkoVariableValue and UpdateEstItemColorCodes act on whichever
 * assignment is currently loaded.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Infrastructure.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Presentation.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core
{
    #region REGION USING DIRECTIVES

    using Bridge.DataProvider;
    using System.Text.RegularExpressions;

    #endregion

    /// <summary>
    /// This class acts as a manager for estimate assignment.
    /// </summary>
    public partial class AssignmentManager : ModelBase
    {
        /// <summary>
        /// Builds one VariableUpdateRequest per assignment whose source takeoff object exists and
        /// has variables, sends them all as a single batch through SetResourceVariable, then copies
        /// the outcome back onto the matching entries of pass.VariableAssignmentList. The result of
        /// SetResourceVariable is returned unchanged to the caller.
        /// </summary>
        public PassVariableUpdateResult UpdateNewTkoVariableValue(IEnumerable<VariableAssignment> variableAssignmentCollection, BridgeAssignmentPass pass)
        {
            var modifiedVariableInfoCollection = new List<VariableUpdateRequest>();
            foreach (var variableAssignment in variableAssignmentCollection)
            {
                // An assignment whose FromTakeoffNumber matches no takeoff object, or whose object
                // has a null or empty variable collection, produces no request at all and is left
                // untouched.
                var takeoffObject = BridgeAssignment.TakeoffObjectCollection.FirstOrDefault(item => item.TkoRefId == variableAssignment.FromTakeoffNumber);
                if (takeoffObject != null && takeoffObject.TakeoffVariableCollection != null && takeoffObject.TakeoffVariableCollection.Any())
                {
                    var fromSageVariable = takeoffObject.GetVariable(variableAssignment.FromVariableName);
                    // The quantity is sent only when the source variable exists and the assignment
                    // is flagged modified; a missing variable or an unmodified assignment both
                    // fall into the else branch.
                    if (fromSageVariable != null && variableAssignment.IsModified)
                    {
                        modifiedVariableInfoCollection.Add(new VariableUpdateRequest
                        {
                            FromVariableName = fromSageVariable.VariableName,
                            ToVariableName = variableAssignment.ToVariableName,
                            Value = fromSageVariable.Quantity,
                            OldValue = variableAssignment.VariableValue,
                            FromTkoRefId = fromSageVariable.TkoRefId

                        });
                    }
                    else
                    {
                        // Treated as a deleted measurement: the target receives "0", keeps the
                        // assignment's own source name, and takes its reference id from the
                        // takeoff object.
                        var modifiedVariableInfo = new VariableUpdateRequest
                        {
                            FromVariableName = variableAssignment.FromVariableName,
                            ToVariableName = variableAssignment.ToVariableName,
                            Value = "0",
                            OldValue = variableAssignment.VariableValue,
                            IsMeasurementDeleted = true,
                            FromTkoRefId = takeoffObject.TkoRefId,
                        };
                        // Notes and assembly description hold text, so they are cleared to an
                        // empty string rather than set to "0".
                        if (variableAssignment.ToVariableName == Constants.NotesVariableName || variableAssignment.ToVariableName == Constants.AssemblyDescriptionVariableName)
                        {
                            modifiedVariableInfo.Value = string.Empty;
                        }
                        modifiedVariableInfoCollection.Add(modifiedVariableInfo);
                    }
                }
            }
            // Only the target name and value are passed to the estimate; the other request fields
            // stay here to update the models once the result is known.
            var modifiedVariableInputCollection = new ModifiedVariableInputCollection();
            foreach (var modifiedVariableInfo in modifiedVariableInfoCollection)
            {
                modifiedVariableInputCollection.Add(new ModifiedVariableInput(modifiedVariableInfo.ToVariableName, modifiedVariableInfo.Value));
            }
            var variableUpdateResult = SetResourceVariable(modifiedVariableInputCollection, pass);
            // On overall success every request is applied to its model; on failure, per-variable
            // results decide which models are updated and which receive the error.
            if (variableUpdateResult.Sucess)
            {

                foreach (var modifiedVariableInfo in modifiedVariableInfoCollection)
                {
                    // First throws if no assignment in the pass has this ToVariableName (ordinal,
                    // case-sensitive); if several share the name, only the first is updated.
                    var variableAssignmentModel = pass.VariableAssignmentList.First(variable => string.Equals(variable.ToVariableName, modifiedVariableInfo.ToVariableName));
                    variableAssignmentModel.IsNew = false;
                    variableAssignmentModel.IsResourceVariableValid = true;
                    variableAssignmentModel.IsModified = false;
                    // The sent value becomes the current value and FromVariableValue is cleared,
                    // so nothing is left pending for this variable.
                    variableAssignmentModel.VariableValue = modifiedVariableInfo.Value;
                    variableAssignmentModel.FromVariableValue = null;
                    variableAssignmentModel.FromTakeoffNumber = modifiedVariableInfo.FromTkoRefId;
                    variableAssignmentModel.FromVariableName = modifiedVariableInfo.FromVariableName;
                    // A deleted measurement also loses its foreground highlight and its
                    // re-evaluate link flag.
                    if (modifiedVariableInfo.IsMeasurementDeleted)
                    {
                        variableAssignmentModel.Foreground = null;
                        variableAssignmentModel.ReEvaluateLink = false;
                    }
                }
            }
            else
            {
                // A request with no entry in the per-variable results is left unchanged on this
                // path.
                foreach (var modifiedVariableInfo in modifiedVariableInfoCollection)
                {
                    var variableResult = variableUpdateResult.ModifiedVariableInfoCollection.FirstOrDefault(a => a.VariableName == modifiedVariableInfo.ToVariableName);
                    if (variableResult != null)
                    {
                        if (!variableResult.Success)
                        {
                            var variableAssignmentModel = pass.VariableAssignmentList.First(variable => string.Equals(variable.ToVariableName, modifiedVariableInfo.ToVariableName));
                            variableAssignmentModel.IsResourceVariableValid = false;
                            variableAssignmentModel.ReEvaluateLink = false;
                            // The per-variable error is preferred; when it is null or empty the
                            // batch-level error is used instead, and the error code follows the
                            // same fallback.
                            variableAssignmentModel.ErrorMessage = variableResult?.Error;
                            if (String.IsNullOrEmpty(variableAssignmentModel.ErrorMessage))
                            {
                                variableAssignmentModel.ErrorMessage = variableUpdateResult.Error;
                            }
                            variableAssignmentModel.ErrorCode = variableResult?.ErrorCode;
                            if (String.IsNullOrEmpty(variableAssignmentModel.ErrorCode))
                            {
                                variableAssignmentModel.ErrorCode = variableUpdateResult.ErrorCode;
                            }

                            // The source reference is recorded even on failure, so the mapping
                            // still points at the takeoff variable that was attempted.
                            variableAssignmentModel.FromTakeoffNumber = modifiedVariableInfo.FromTkoRefId;
                            variableAssignmentModel.FromVariableName = modifiedVariableInfo.FromVariableName;
                        }
                        else
                        {
                            // Variables that succeeded inside a failed batch are updated as on the
                            // success path, except that IsNew and IsResourceVariableValid are not
                            // changed.
                            var variableAssignmentModel = pass.VariableAssignmentList.First(variable => string.Equals(variable.ToVariableName, modifiedVariableInfo.ToVariableName));
                            variableAssignmentModel.IsModified = false;
                            variableAssignmentModel.VariableValue = modifiedVariableInfo.Value;
                            variableAssignmentModel.FromVariableValue = null;
                            variableAssignmentModel.FromTakeoffNumber = modifiedVariableInfo.FromTkoRefId;
                            variableAssignmentModel.FromVariableName = modifiedVariableInfo.FromVariableName;
                            if (modifiedVariableInfo.IsMeasurementDeleted)
                            {
                                variableAssignmentModel.Foreground = null;
                                variableAssignmentModel.ReEvaluateLink = false;
                            }
                        }
                    }
                }
            }
            
            return variableUpdateResult;
        }

        #region Methods

        /// <summary>
        /// Processes each review node once per distinct AssignmentId and returns how many
        /// assignments were saved; failures are counted in failedAssignmentCount and listed in the
        /// error collection. Example: nodes for A, A and B give totalEstimates 2; if A fails, both
        /// A nodes receive error entries, but failedAssignmentCount is increased only once.
        /// </summary>
        public int SubmitModifiedAssignments(List<ReviewItemNodeDto> modifiedAssignments, AutoChangeCodePreferenceDto autoSubmitPreference, out List<AutoSubmissionErrorInfo> fullAutoSubmisstionErrorInfoCollection, out int failedAssignmentCount, IProgressManager progressManager, Action<string, int> reportStatus)
        {
            // While the batch runs, any change to the estimate variable collection reloads the
            // resource variables from history; the finally block unsubscribes the handler even
            // when an exception is thrown.
            EventHandler onEstVariableCollectionChangedEventHandler = (sender, args) =>
            {
                this.InitializeResourceVariableFromHistory(null, true);
            };

            try
            {
                this.OnEstVariableCollectionChanged += onEstVariableCollectionChangedEventHandler;
                fullAutoSubmisstionErrorInfoCollection = new List<AutoSubmissionErrorInfo>();
                var autoSubmittedAssignmentCount = 0;
                failedAssignmentCount = 0;
                this.IncludeLastPass = true;
                string error = string.Empty;
                int modifiedAssemblyIndex = 0;

                bool isCancelRequested = false;

                // Cancellation only sets a flag that is checked at the top of each iteration, so
                // an assignment already in progress is finished, saved and closed first.
                progressManager.OnCancelRequested += (s, e) =>
                {
                    isCancelRequested = true;
                };

                // The total counts distinct ids, matching the number of nodes that actually reach
                // UpdateAssignment.
                int totalEstimates = modifiedAssignments.Select(a => a.AssignmentId).Distinct().Count();
                Dictionary<string, AutoSubmissionErrorInfo> autoSubmissionEstimationList = new Dictionary<string, AutoSubmissionErrorInfo>();
                // The location column name is resolved once from Columns before the loop and
                // stored on the preference.
                if (autoSubmitPreference != null && autoSubmitPreference.IsLocationRequired)
                {
                    autoSubmitPreference.LocationFieldName = this.Columns.GetColumn(ItemVariableKnownFieldType.Location);
                }
                foreach (var modifiedAssignment in modifiedAssignments)
                {
                    if (isCancelRequested)
                        break;
                    // The cache holds null for an assignment that succeeded, so a repeated node
                    // for it is skipped silently; a non-null entry marks the repeated node as
                    // being in error as well.
                    if (autoSubmissionEstimationList.ContainsKey(modifiedAssignment.AssignmentId))
                    {
                        var modifiedErrorInfo = autoSubmissionEstimationList[modifiedAssignment.AssignmentId];
                        if (modifiedErrorInfo != null)
                        {
                            modifiedAssignment.IsInErrorState = true;
                            modifiedAssignment.ErrorInfo = modifiedErrorInfo.ErrorInfo;
                            fullAutoSubmisstionErrorInfoCollection.Add(new AutoSubmissionErrorInfo() { ReviewItemNodeDto = modifiedAssignment, ErrorInfo = modifiedErrorInfo.ErrorInfo, ErrorCode = "ResError" });

                        }
                        continue;
                    }
                    // The index counts only processed assignments. Example: the first of 3 gives
                    // Math.Ceiling(33.33) = 34 percent, and the last gives 100.
                    modifiedAssemblyIndex++;
                    progressManager.ReportProgress(modifiedAssemblyIndex);
                    var statusMessage = $"Updating assignment {modifiedAssemblyIndex} of {totalEstimates}";
                    progressManager.ReportStatus(statusMessage);
                    // Guards the percentage division; the progress manager still receives the
                    // index and status text.
                    if (totalEstimates != 0)
                    {
                        reportStatus.Invoke(statusMessage, (int)Math.Ceiling((modifiedAssemblyIndex / (double)totalEstimates) * 100));
                    }
                    AutoSubmissionErrorInfo autoSubmissionErrorInfo = null;
                    var result = this.UpdateAssignment(modifiedAssignment.AssignmentId, autoSubmitPreference, out error);
                    if (result)
                    {
                        // The checks below run in sequence, and each failing check overwrites
                        // error, so when several fail the notes message (E104) wins over E101,
                        // which wins over E076.
                        var fields = new List<string>();
                        if (autoSubmitPreference != null)
                        {
                            fields = autoSubmitPreference.GetAllFields();
                        }
                        var errorDetails = new List<string>();
                        if (!BridgeAssignment.IsItemDetailMappingValidInAllPasses(Columns, true, fields, out errorDetails))
                        {
                            result = false;
                            error = string.Format(Messages.E076, String.Join(", ", errorDetails));
                        }
                        if (!BridgeAssignment.IsAssemblyDescriptionMappingValidInAllPasses(true))
                        {
                            result = false;
                            error = Messages.E101;
                        }
                        if (!BridgeAssignment.IsNotesMappingValidInAllPasses(true, Notes))
                        {
                            result = false;
                            error = Messages.E104;
                        }
                    }
                    if (result)
                    {
                        // The appended description and extra notes apply only when the preference
                        // carries data and the current resource is an assembly.
                        if (autoSubmitPreference != null && autoSubmitPreference.IsDataAvailable() && CurrentResourceType == ResourceType.Assembly)
                        {
                            if (autoSubmitPreference.IsDescriptionRequired)
                            {
                                var appendDescription = autoSubmitPreference.AppendDescription;
                                if (!string.IsNullOrEmpty(appendDescription))
                                {
                                    appendDescription = appendDescription.Trim();
                                }
                                if (!string.IsNullOrEmpty(appendDescription))
                                {
                                    // The first resource is used; First throws if the resource
                                    // collection is empty.
                                    string resourceId = this.BridgeAssignment.ResourceCollection.First().ResourceId;
                                    string assemblyName = Estimate.GetCurrentAssemblyName(out error);
                                    // Example: a current name of "Wall " and an appended
                                    // description of " Paint" give "Wall - Paint". The name
                                    // returned by SaveCurrentAssemblyName is the one stored
                                    // afterwards.
                                    assemblyName = $"{assemblyName.Trim()} - {appendDescription.Trim()}"; ;
                                    assemblyName = this.SaveCurrentAssemblyName(resourceId, assemblyName, out error);
                                    this.BridgeAssignment.ResourceCollection.First().ModifiedDescription = assemblyName;
                                    foreach (var pass in this.BridgeAssignment.AssignmentPassCollection)
                                    {
                                        // The earlier source value is captured before the
                                        // description is overwritten: FromVariableValue if set,
                                        // otherwise ActualFromValue. It is restored only for
                                        // descriptions mapped to a takeoff variable.
                                        var oldActualValue = string.IsNullOrEmpty(pass.DescriptionVariable.FromVariableValue) ? pass.DescriptionVariable.ActualFromValue : pass.DescriptionVariable.FromVariableValue;

                                        pass.DescriptionVariable.VariableDisplayValue = assemblyName;
                                        pass.DescriptionVariable.VariableValue = assemblyName;
                                        if (pass.DescriptionVariable.IsMappedToTakeoffVariable)
                                        {
                                            pass.DescriptionVariable.ActualFromValue = oldActualValue;
                                        }
                                        // Marks the description as exempt from the truncate rule
                                        // after being set here.
                                        pass.DescriptionVariable.IsTruncateRuleOverriden = true;
                                    }
                                }
                            }
                            if (autoSubmitPreference.IsAssemblyNotesRequired)
                            {
                                string assemblyNotes = autoSubmitPreference.AssemblyNotes;
                                if (!string.IsNullOrEmpty(assemblyNotes))
                                {
                                    assemblyNotes = assemblyNotes.Trim();
                                }
                                if (!string.IsNullOrEmpty(assemblyNotes))
                                {
                                    // The trimmed notes are appended on a new line, with no
                                    // leading newline when Notes is empty.
                                    this.Notes = this.Notes + (string.IsNullOrEmpty(this.Notes) ? "" : Environment.NewLine) + assemblyNotes;
                                }
                            }
                        }
                        result = this.SaveAssignment(out error, false);
                        if (result)
                        {
                            autoSubmittedAssignmentCount++;
                        }
                    }

                    // A failed update, validation or save is recorded with a default message when
                    // no error text came back.
                    if (!result)
                    {
                        failedAssignmentCount++;
                        if (String.IsNullOrEmpty(error))
                        {
                            error = "Error occured when updating the assignment. Please review and submit the changes manually.";
                        }
                        autoSubmissionErrorInfo = new AutoSubmissionErrorInfo() { ReviewItemNodeDto = modifiedAssignment, ErrorInfo = error, ErrorCode = "ResError" };
                        fullAutoSubmisstionErrorInfoCollection.Add(autoSubmissionErrorInfo);
                    }
                    // The outcome is cached under the assignment id; Close runs after each
                    // assignment, whatever the result, before the next one is loaded.
                    autoSubmissionEstimationList.Add(modifiedAssignment.AssignmentId, autoSubmissionErrorInfo);
                    Close();
                }
                return autoSubmittedAssignmentCount;
            }
            finally
            {
                this.OnEstVariableCollectionChanged -= onEstVariableCollectionChangedEventHandler;
            }
        }

        /// <summary>
        /// Loads the assignment and pushes takeoff changes through each pass, then refreshes item
        /// details. It returns false with error set on most failures; on some paths error stays
        /// empty, and the caller then substitutes its generic message.
        /// </summary>
        private bool UpdateAssignment(string assignmentId, AutoChangeCodePreferenceDto autoSubmitPreference, out string error)
        {
            error = string.Empty;
            List<string> warningMessage = new List<string>();
            if (!this.Load(assignmentId, 0, out error))
            {
                return false;
            }

            //Check if both editable and non-editable TKO are Registered.
            if (this.BridgeAssignment.PrimaryTkoCollection.FirstOrDefault(item => !_licenseManager.IsTakeoffInterfaceRegistered(item.TkoSystemId)) != null)
            {
                // Returns with error still empty when any primary takeoff's system is not
                // registered with the license manager.
                return false;
            }

            // Copied so the loop walks the passes present at load time, even if UpdatePass changes
            // the live collection.
            List<BridgeAssignmentPass> passCollection = BridgeAssignment.AssignmentPassCollection.ToList();
            // Any item variable flagged ModifiedInEstimate (set by ScanForChangesInEstimate) stops
            // the update with E096 before any pass is touched.
            if (BridgeAssignment.ItemDetailCollection.SelectMany(a => a.VariableAssignmentList).Any(a => a.ModifiedInEstimate))
            {
                error = Messages.E096;
                return false;
            }
            // Navigation advances one pass per iteration until a pass update changes the pass
            // count; after that, the remaining passes in the copy are still updated, but without
            // navigating. Example: with 3 passes, if updating the first changes the count, passes
            // 2 and 3 are updated while navigation stays at index 0.
            int index = -1;
            bool stopLoop = false;
            foreach (var pass in passCollection)
            {
                if (!stopLoop)
                {
                    index++;
                    NavigateToPass(index);
                }
                //Update the value for each pass
                int currentPassCount = this.BridgeAssignment.AssignmentPassCollection.Count;
                if (!UpdatePass(pass, out error))
                {
                    return false;
                }
                stopLoop = stopLoop || currentPassCount != this.BridgeAssignment.AssignmentPassCollection.Count;
            }

            //Add the new items which dosent have any measurements to bridge database. This needs to be done to calculate 
            //accurate fields for empty items.
            AddNewItems();
            // Reloading item variables from history collects warnings; W077 is dropped when the
            // preference allows truncation, and any other warning aborts with that warning as the
            // error.
            InitializeItemVariableFromHistory(null, false, out warningMessage);
            if (autoSubmitPreference != null && autoSubmitPreference.TruncateAllowed && warningMessage.Any())
            {
                warningMessage.RemoveAll(a => string.Equals(a, Messages.W077));
            }
            if (warningMessage.Any())
            {
                error = warningMessage.First();
                return false;
            }

            // With no passes left, the assignment counts as updated without recomputing item
            // details.
            if (!this.BridgeAssignment.AssignmentPassCollection.Any())
                return true;

            //Update the item detail value based on the measurements.
            if (this.UpdateItemDetailFromModifiedMeasurement(autoSubmitPreference, out warningMessage) && !warningMessage.Any())
                return true;

            // Item detail recomputation can fail with no warnings, in which case error keeps its
            // earlier value.
            if (warningMessage.Any())
            {
                error = warningMessage.First();
            }

            return false;
        }

        /// <summary>
        /// Scan for changes in estimate and initialize the properties.
        /// </summary>
        private void ScanForChangesInEstimate(BridgeAssignment bridgeAssignment)
        {
            // Compares the saved item details with the estimate's items by position, not by id:
            // detail i is checked against estimate item i, and details beyond the estimate's item
            // count are skipped.
            this.AssignmentModifiedInEstimate = false;
            var sageItems = this.Estimate.GetMinifiedItemsEx();
            string descriptionColumnName = Columns.GetColumn(ItemVariableKnownFieldType.Description);
            string quantityColumnName = Columns.GetColumn(ItemVariableKnownFieldType.Quantity);
            for (int index = 0; index < bridgeAssignment.ItemDetailCollection.Count; index++)
            {
                var bridgeItemDetail = bridgeAssignment.ItemDetailCollection[index];
                BridgeAssignmentEstItem estItem;
                if (sageItems.Count >= index + 1)
                {
                    estItem = sageItems[index];
                    // Items whose quantity is below .01 in both the estimate and the saved detail
                    // are not compared.
                    if (Math.Abs(estItem.QuantityGenerated) < .01 && Math.Abs(bridgeItemDetail.QuantityGenerated) < .01)
                        continue;
                    if (estItem.LineType == renlaVio.Bridge.EstimatingInterface.LineType.Item)
                    {
                        //Check if Estimate Item are same
                        if (estItem.EstItemId != bridgeItemDetail.EstItemId)
                        {
                            // When the item at this position has a different id, the detail is
                            // marked deleted and the whole assignment is flagged as modified,
                            // without comparing its variables.
                            bridgeItemDetail.IsDeleted = true;
                            this._logger.Log("The estimate item ID are not matching. The changes in ESTIMATE cannot be detect. " + $"SAGE ESTIMATE ID: {estItem.EstItemId}, SAVED ESTIMATE ID: {bridgeItemDetail.EstItemId}");
                            this.AssignmentModifiedInEstimate = true;
                            continue;
                        }
                        // Sheet and takeoff-name variables are compared only when the description
                        // column is not the default Description column, and the unadjusted
                        // quantity only when the quantity column is not the default Quantity
                        // column.
                        var changedVariables = bridgeItemDetail.VariableAssignmentList.Where(a =>
                            {
                                if (string.Equals(a.ToVariableName, Constants.SheetVariableName) || string.Equals(a.ToVariableName, Constants.TakeoffNameVariableName))
                                {
                                    return !string.Equals(descriptionColumnName, ItemVariableKnownFieldType.Description.ToString(),
                                        StringComparison.InvariantCultureIgnoreCase);
                                    //We ignore the materialBlock and sheetVariable values changes when two columns are same as sheet and material block will be same in that case
                                }
                                if (string.Equals(a.ToVariableName, Constants.QuantityUadjVariableName))
                                {
                                    return !string.Equals(quantityColumnName, ItemVariableKnownFieldType.Quantity.ToString(),
                                        StringComparison.InvariantCultureIgnoreCase);
                                }
                                return true;
                            })
                            .Where(dbItem => !estItem.VariableAssignmentList.Any(sageItem =>
                            {
                                if (!string.Equals(dbItem.ToVariableName, sageItem.ToVariableName))
                                    return false;

                                // Null values are normalized to empty on both models, so this
                                // comparison also changes the compared objects.
                                if (string.IsNullOrEmpty(dbItem.VariableValue))
                                {
                                    dbItem.VariableValue = string.Empty;
                                }
                                if (string.IsNullOrEmpty(sageItem.VariableValue))
                                {
                                    sageItem.VariableValue = string.Empty;
                                }

                                // Whitespace is removed and case is ignored. Example: "12 ft" and
                                // "12FT" count as equal.
                                var dbVariableValue = Regex.Replace(dbItem.VariableValue, @"\s", "");
                                var sageVariableValue = Regex.Replace(sageItem.VariableValue, @"\s", "");
                                if (string.Equals(dbVariableValue, sageVariableValue, StringComparison.OrdinalIgnoreCase))
                                    return true;

                                // For numeric estimate variables, values that both parse are equal
                                // within 0.01. Example: "10.004" and "10" match, but "10.02" and
                                // "10" do not; a value that fails to parse never matches.
                                if (sageItem.Type == renlaVio.Domain.RVar.VarType.Double)
                                {
                                    if (double.TryParse(dbItem.VariableValue, out double dbItemNumericValue) &&
                                        double.TryParse(sageItem.VariableValue, out double sageItemNumericValue))
                                    {
                                        if (Math.Abs(dbItemNumericValue - sageItemNumericValue) < 0.01)
                                            return true;
                                    }
                                    return false;
                                }
                                else
                                {
                                    return false;
                                }
                            })).ToList();

                        if (changedVariables.Any())
                        {
                            foreach (var variableAssignmentModel in changedVariables)
                            {
                                // The saved value is kept in CurrentVariableValueInBridgeDatabase
                                // before the variable is flagged as edited in the estimate.
                                variableAssignmentModel.CurrentVariableValueInBridgeDatabase = variableAssignmentModel.ActualFromValue;
                                variableAssignmentModel.ModifiedInEstimate = true;
                            }
                            this.AssignmentModifiedInEstimate = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the mapping indicators and flags on all mapped item variables, then recomputes
        /// them from the primary takeoffs and afterwards from the secondary ones, and finally
        /// refreshes the item table and fill column colors.
        /// </summary>
        public void UpdateEstItemColorCodes(BridgeAssignment bridgeAssignment, TkoDropCache itemTableColumnTkoDropCache, TkoDropCache fillColumnTkoDropCache)
        {
            List<VariableAssignment> itemVariableCollection = bridgeAssignment.GetAllMappedItemVariables();

            // The reset makes every flag reflect only what the processing below sets.
            itemVariableCollection.ForEach(variable =>
            {
                variable.MapIndicationColor = null;
                variable.IsModified = false;
                variable.DisplaySecondaryMeasurementMappingIndicator = false;
            });

            bridgeAssignment.GetAllItemVariables().ForEach(variable =>
            {
                variable.MappedToTakeoffVariableText = null;
            });

            List<BridgeAssignmentTakeoffObject> secondaryTakeoffCollection = bridgeAssignment.GetAllSecondaryTakeoffObjects();
            List<BridgeAssignmentTakeoffObject> takeoffCollection = bridgeAssignment.GetAllPrimaryTakeoffObjects();

            Action<List<BridgeAssignmentTakeoffObject>, bool> variableProcessor = (tkoCollection, primaryTko) =>
            {
                foreach (var takeoffObject in tkoCollection)
                {
                    // Item variables are tied to a takeoff object by FromTakeoffNumber equal to
                    // its TkoRefId.
                    List<VariableAssignment> variableCollection = itemVariableCollection.Where(variable => variable.FromTakeoffNumber == takeoffObject.TkoRefId).ToList();
                    // For primary takeoffs, only variables already mapped to a primary measurement
                    // or missing their takeoff variable, and with a source name, are processed.
                    if (primaryTko)
                    {
                        //let's check if we have any non-editable variable that may be empty. In that case, we need to
                        //set the MappedToPrimaryMeasurement to true
                        variableCollection = variableCollection.Where(variable => (variable.MappedToPrimaryMeasurement || variable.MissingTkoVariable) && !string.IsNullOrEmpty(variable.FromVariableName)).ToList();
                    }

                    foreach (var variable in variableCollection)
                    {
                        variable.MappedToPrimaryMeasurement = primaryTko;
                        variable.MappedToSecondaryMeasurement = !primaryTko;
                        var takeoffVariable = takeoffObject.GetVariable(variable.FromVariableName);
                        if (takeoffVariable != null)
                        {
                            var actualFromValue = variable.ActualFromValue ?? string.Empty;
                            // The indicator color is copied only when the item has a value or a
                            // non-zero quantity.
                            if (!string.IsNullOrEmpty(variable.VariableValue) || !variable.IsQuantityZero)
                            {
                                variable.MapIndicationColor = takeoffVariable.MapIndicationColor;
                                variable.DisplaySecondaryMeasurementMappingIndicator = !primaryTko;
                                takeoffVariable.IsMappedToAnyItemVariable = true;
                            }

                            // An Item line with a non-zero quantity is flagged modified, along
                            // with its takeoff variable, when the takeoff's current value differs
                            // from ActualFromValue (null treated as empty).
                            if (!takeoffObject.GetVariableValue(variable.FromVariableName).AreEqual(actualFromValue) && !variable.IsQuantityZero && variable.LineType == renlaVio.Bridge.EstimatingInterface.LineType.Item)
                            {
                                variable.IsModified = true;
                                takeoffVariable.IsModified = true;
                            }

                            //Add the text "Mapped to VARIABLE_NAME"
                            variable.MappedToTakeoffVariableText = $"Mapped to {takeoffVariable.VariableName}";
                        }
                        else if (!string.IsNullOrEmpty(variable.VariableValue) && !variable.IsQuantityZero && variable.LineType == renlaVio.Bridge.EstimatingInterface.LineType.Item)
                        {
                            //set the ReEValuateLink=true if takeoffobject has been deleted
                            if (takeoffObject.IsDeleted)
                            {

                                // Re-evaluating the link is requested only when the whole takeoff
                                // object is deleted, not just the variable.
                                variable.ReEvaluateLink = true;
                            }

                            // A variable already known to be missing from the takeoff is not
                            // flagged modified here.
                            if (!variable.MissingTkoVariable)
                            {
                                variable.IsModified = true;
                            }
                        }
                    }
                }
            };

            // The secondary call runs last, so a variable matched by both calls ends up marked as
            // mapped to a secondary measurement.
            variableProcessor.Invoke(takeoffCollection, true);
            variableProcessor.Invoke(secondaryTakeoffCollection, false);

            //update indicator colors
            UpdateItemTableMapIndicationColor(bridgeAssignment, itemTableColumnTkoDropCache, null);

            UpdateFillColumnMapIndicationColor(bridgeAssignment, fillColumnTkoDropCache, null);
        }
        #endregion
    }
}
