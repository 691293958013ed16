/*
 * Adds estimate items and assemblies to the current assignment, decides whether a user may
 * hand-edit or remap a variable, and applies variable edits through AssignmentManager. Each add
 * asks the manager first, then refreshes item details and color codes, announces the change on the
 * message bus, and re-validates the selected assignment history type, which can reset it to
 * semi-automatic or cancel the whole assignment. Edits pass through the permission checks first,
 * then call SetResourceVariable. On success the matching VariableAssignment in CurrentPass is
 * brought in line and a row selection is queued for when the dispatcher is idle; on failure the
 * old values are put back, and the assignment is cancelled if the manager is faulted. The tracked
 * assembly id, CurrentPass.LastAccessedVariableName with MoveToNextVariable, and the
 * ApplicationContext fill-column flags carry state between these calls.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.Validation;
using renlaVio.Bridge.EstimatingInterface;
using CommonServiceLocator;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Data.Common;
using Point = System.Windows.Point;
using ListBox = System.Windows.Controls.ListBox;
using renlaVio.Bridge.Application.Views;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        #region Methods

        /// <summary>
        /// Adds an item or assembly to the current assignment. An assembly is refused before the
        /// manager adds it when one is already tracked. In that case the assignment is not
        /// cancelled, unlike the other failure paths.
        /// </summary>
        public AddResourceResult AddResource(ResourceItemTreeRecord resourceItem, ResourceType resourceType, out string error)
        {
            // The out parameter is cleared first so the early refusal below and the success path
            // never hand back stale text.
            error = string.Empty;
            // A non-zero _currentAssemblyResourceTreeId means an assembly is already being taken
            // off, so a second one is refused. Items are never blocked here.
            if (resourceType == ResourceType.Assembly && this._currentAssemblyResourceTreeId != 0)
            {
                error = renlaVio.Bridge.Common.Properties.Messages.E043;
                return AddResourceResult.Fail;
            }

            // On this overload the manager fills error itself, replacing the empty string set
            // above.
            if (this.AssignmentManager.AddResource(resourceItem, resourceType, out error))
            {
                if (resourceType == ResourceType.Assembly)
                {
                    this.IsAssemblyTakeoffInProgress = true;
                    // Recording the tree id is what makes the guard above refuse later assemblies
                    // and lets IsCurrentAssemblyResource match this record.
                    this._currentAssemblyResourceTreeId = resourceItem.Id;
                    this.MessageBusService.SendMessage("AssemblyResourceAdded", new NotificationEventArgs());
                }
                else
                {
                    this.MessageBusService.SendMessage("ItemResourceAdded", new NotificationEventArgs());
                }

                // The item details, in-progress flag, color codes and context notification are
                // refreshed before the history check, so a cancel below still starts from the
                // updated state.
                ItemDetailsViewModel.LoadItemDetail(BridgeAssignment.ItemDetailCollection, AssignmentManager.CurrentResourceType);
                this.AssignmentInProgress = true;
                AssignmentManager.UpdateColorCodes(this.CurrentPass, this.BridgeAssignment, AssignmentManager.GetItemTableColumnTkoDropCache(),
                    AssignmentManager.GetFillColumnTkoDropCache());
                this.OnAssignmentContextChanged();

                // The history type is validated only after the resource is in place, because the
                // result can depend on what was just added.
                var validationResult = ValidateSelectedAssignmentHistoryType(SelectedAssignmentHistoryType);

                if (validationResult == HistoryValidationResult.ResetToSemiHistoryType)
                {
                    SelectedAssignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
                }
                else if (validationResult == HistoryValidationResult.CancelAssignment)
                {
                    // The assignment is cancelled with true and the distinct CancelAssignment
                    // result is returned, so callers can tell this apart from a plain Fail.
                    this.CancelAssignment(true);
                    return AddResourceResult.CancelAssignment;
                }

                return AddResourceResult.Success;
            }
            else
            {
                if (resourceType == ResourceType.Assembly)
                {
                    // After a failed assembly add, the select-at-takeoff flag is re-read from the
                    // manager so the view reflects whatever state the manager kept.
                    this.HasSelectAtTakeoffItems = AssignmentManager.HasSelectAtTakeoffItems();
                }

                // Falls back to E043 so the caller always gets a message to show, even when the
                // manager supplied none.
                if (string.IsNullOrEmpty(error))
                {
                    error = renlaVio.Bridge.Common.Properties.Messages.E043;
                }

                // Every manager failure cancels the assignment, unlike the early refusal at the
                // top.
                this.CancelAssignment(true);
                return AddResourceResult.Fail;
            }
        }

        /// <summary>
        /// Same flow as the tree-record overload, but the assembly check follows the manager's add
        /// and it does not record _currentAssemblyResourceTreeId. So a later call still sees 0 for
        /// an assembly added here.
        /// </summary>
        public AddResourceResult AddResource(string resourceId, ResourceType resourceType, out string error)
        {
            error = string.Empty;
            // This manager overload takes no error output, so error is still empty in the failure
            // branch and the E043 fallback below always applies.
            if (this.AssignmentManager.AddResource(resourceId, resourceType))
            {
                if (resourceType == ResourceType.Assembly)
                {
                    // The already-tracked-assembly test runs here after the manager has accepted
                    // the add and returns Fail without cancelling.
                    if (this._currentAssemblyResourceTreeId != 0)
                    {
                        error = renlaVio.Bridge.Common.Properties.Messages.E043;
                        return AddResourceResult.Fail;
                    }

                    // Only the in-progress flag is set for an assembly. The tracked tree id stays
                    // as it was.
                    this.IsAssemblyTakeoffInProgress = true;
                    this.MessageBusService.SendMessage("AssemblyResourceAdded", new NotificationEventArgs());
                }
                else
                {
                    this.MessageBusService.SendMessage("ItemResourceAdded", new NotificationEventArgs());
                }

                ItemDetailsViewModel.LoadItemDetail(BridgeAssignment.ItemDetailCollection, AssignmentManager.CurrentResourceType);
                this.AssignmentInProgress = true;
                AssignmentManager.UpdateColorCodes(this.CurrentPass, this.BridgeAssignment, AssignmentManager.GetItemTableColumnTkoDropCache(),
                    AssignmentManager.GetFillColumnTkoDropCache());
                this.OnAssignmentContextChanged();

                var validationResult = ValidateSelectedAssignmentHistoryType(SelectedAssignmentHistoryType);

                if (validationResult == HistoryValidationResult.ResetToSemiHistoryType)
                {
                    SelectedAssignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
                }
                else if (validationResult == HistoryValidationResult.CancelAssignment)
                {
                    this.CancelAssignment(true);
                    return AddResourceResult.CancelAssignment;
                }

                return AddResourceResult.Success;
            }
            else
            {
                if (resourceType == ResourceType.Assembly)
                {
                    this.HasSelectAtTakeoffItems = AssignmentManager.HasSelectAtTakeoffItems();
                }

                if (string.IsNullOrEmpty(error))
                {
                    error = renlaVio.Bridge.Common.Properties.Messages.E043;
                }

                // As in the other overload, a failed manager add cancels the assignment before
                // Fail is returned.
                this.CancelAssignment(true);
                return AddResourceResult.Fail;
            }
        }

        /// <summary>
        /// Assemblies may be added only while no pass holds any variable assignment. When
        /// ItemDetailCollection is null, the passes are not inspected at all and the answer is
        /// true.
        /// </summary>
        public bool CanAddAssemblyResource()
        {
            if (BridgeAssignment.ItemDetailCollection != null)
            {
                // Any pass with at least one entry in VariableAssignmentList blocks the add. For
                // example, two passes with zero and three variables give false.
                return !BridgeAssignment.AssignmentPassCollection.Any(a => a.VariableAssignmentList.Any());
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true for any record, including null. Callers are never blocked by this check.
        /// </summary>
        public bool CanAddResource(ResourceItemTreeRecord resourceItem)
        {
            return true;
        }

        /// <summary>
        /// Decides whether a resource variable may take a manual value, showing the blocking
        /// message or a Yes/No prompt itself. The result is false whenever a message blocked the
        /// edit or the user answered No.
        /// </summary>
        public bool CanPerformManualEntryForEstResVariable(VariableAssignment variable)
        {
            bool canEdit = true;

            // Outside review mode, a bad mapped value stops the edit before the history-lock check
            // is reached. In review mode the same case is handled further down, after
            // CanUpdateResourceVariable.
            if (!IsAssignmentInReviewMode && variable.HasErrorInMappedValue)
            {
                MessageService.ShowError(Messages.E065, "Error");
                return false;
            }

            // A locked history blocks edits only of mapped variables.
            // CanModifyAssignmentHistoryMapping shows its own warning.
            if (variable.IsMappedToTakeoffVariable && !CanModifyAssignmentHistoryMapping())
            {
                return false;
            }

            if (IsAssignmentInReviewMode)
            {
                // In review mode, CanUpdateResourceVariable must first confirm that no modified
                // variable refers to a deleted measurement. Otherwise the edit is refused.
                if (CanUpdateResourceVariable())
                {
                    // A mapped variable in a review can only be overwritten under a one-time
                    // assignment. canEdit is set false and the method falls through to return it.
                    if (variable.IsMappedToTakeoffVariable &&
                        SelectedAssignmentHistoryType != AssignmentHistoryType.OnetimeAssignment)
                    {
                        MessageService.ShowError(Messages.E066, "Error");
                        canEdit = false;
                    }
                    else if (variable.HasErrorInMappedValue)
                    {
                        MessageService.ShowError(Messages.E065, "Error");
                        return false;
                    }
                }
                else
                {
                    // The E058 message has already been shown by CanUpdateResourceVariable, so
                    // this branch only records the refusal.
                    canEdit = false;
                }
            }
            else if (variable.IsMappedToTakeoffVariable && SelectedAssignmentHistoryType != AssignmentHistoryType.OnetimeAssignment)
            {
                // Outside review mode, overwriting a mapped variable under a persistent history
                // type needs explicit consent. The user's Yes/No answer becomes the result.
                // Unmapped variables skip this and stay editable.
                canEdit = MessageService.ShowCriticalWarning(
                    this,
                    $"{string.Format(Messages.W056, variable.FromVariableName, Environment.NewLine)}",
                    renlaVio.Bridge.Common.Properties.Resources.WarningLabel,
                    false, "", MessageBoxButton.YesNo, true, true
                    );
            }

            return canEdit;
        }

        /// <summary>
        /// Same decision for item variables, with one difference: while a fill-column run is in
        /// progress, messages are collected or the W056 answer is reused, so the user is not
        /// prompted once per row.
        /// </summary>
        public bool CanPerformManualEntryForEstItemVariable(VariableAssignment variable, string oldValue)
        {
            // A variable with no previous value and no takeoff source (a negative
            // FromTakeoffNumber, such as the -1 set by the manual edit paths) is freely editable
            // outside review mode, and every other check is skipped.
            if (string.IsNullOrEmpty(oldValue) && variable.FromTakeoffNumber < 0 && !IsAssignmentInReviewMode)
                return true;

            bool canEdit = true;

            // The history-lock check comes before the error checks, so a locked history wins over
            // E065.
            if (variable.IsMappedToTakeoffVariable && !CanModifyAssignmentHistoryMapping())
            {
                return false;
            }

            // Outside review mode, a mapped variable that already has an error cannot be edited.
            if (!IsAssignmentInReviewMode && variable.HasError &&
                variable.IsMappedToTakeoffVariable)
            {
                MessageService.ShowError(Messages.E065, "Error");
                return false;
            }

            if (IsAssignmentInReviewMode)
            {
                // In a review, a mapped variable under any type other than one-time assignment is
                // always refused.
                if (variable.IsMappedToTakeoffVariable &&
                    SelectedAssignmentHistoryType != AssignmentHistoryType.OnetimeAssignment)
                {
                    canEdit = false;

                    // During a fill-column run each refusal appends E070 to
                    // ApplicationContext.ErrorMessages, creating the collection on first use,
                    // instead of opening a dialog. Three refused rows add three entries.
                    if (this.ApplicationContext.FillColumnInProgress)
                    {
                        if (ApplicationContext.ErrorMessages == null)
                        {
                            ApplicationContext.ErrorMessages = new Collection<string>();
                        }
                        ApplicationContext.ErrorMessages.Add(Messages.E070);
                    }
                    else
                    {
                        MessageService.ShowError(Messages.E070, "Error");
                    }
                    
                }
                else if (variable.HasError &&
                    variable.IsMappedToTakeoffVariable) //HH-2674: Unable to modify variable when estimator has chosen to overwrite
                {
                    // The same collect-or-show choice applies to E065 for mapped variables that
                    // carry an error in a review.
                    if (this.ApplicationContext.FillColumnInProgress)
                    {
                        if (ApplicationContext.ErrorMessages == null)
                        {
                            ApplicationContext.ErrorMessages = new Collection<string>();
                        }
                        ApplicationContext.ErrorMessages.Add(Messages.E065);
                    }
                    else
                    {
                        MessageService.ShowError(Messages.E065, "Error");
                    }

                    canEdit = false;
                }
            }
            else if (variable.IsMappedToTakeoffVariable && !ApplicationContext.DeleteItemVariableMappingInProgress &&
                     SelectedAssignmentHistoryType != AssignmentHistoryType.OnetimeAssignment)
            {
                // W056 is asked once per fill-column run. Later rows return the first answer, so
                // if the user chose No, every later row returns false without a prompt.
                if (this.ApplicationContext.FillColumnInProgress && this.ApplicationContext.MessageW056DisplayedDuringFillColumnProcess)
                {
                    return !this.ApplicationContext.FillColumnRequestCancelled;
                }

                // The consent prompt is skipped while a mapping deletion is in progress, as the
                // branch condition requires.
                canEdit = MessageService.ShowCriticalWarning(
                    this,
                    $"{string.Format(Messages.W056, variable.FromVariableName, Environment.NewLine)}",
                    renlaVio.Bridge.Common.Properties.Resources.WarningLabel,
                    false, "", MessageBoxButton.YesNo, true, true
                );

                // The answer is stored only during a fill-column run, which is what lets the
                // shortcut above reuse it.
                if (this.ApplicationContext.FillColumnInProgress)
                {
                    this.ApplicationContext.MessageW056DisplayedDuringFillColumnProcess = true;
                    this.ApplicationContext.FillColumnRequestCancelled = !canEdit;
                }
            }

            return canEdit;
        }

        /// <summary>
        /// A tracked id of 0 means no assembly is active, so any record counts as current. With id
        /// 12 tracked, record 12 gives true and record 7 gives false.
        /// </summary>
        public bool IsCurrentAssemblyResource(ResourceItemTreeRecord resourceItem)
        {
            if (_currentAssemblyResourceTreeId == 0 || _currentAssemblyResourceTreeId == resourceItem.Id)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the check below finds a deleted measurement. A null or empty
        /// variable list, no modified variables, or a read-only view all give true.
        /// </summary>
        public bool CanUpdateResourceVariable()
        {
            if (CurrentPass.VariableAssignmentList != null &&
                  CurrentPass.VariableAssignmentList.Any())
            {
                // Only variables flagged IsModified are sent to the deleted-measurement check.
                var updatedResourceVariables =
                    CurrentPass.VariableAssignmentList.Where(item => item.IsModified).ToList();

                if (updatedResourceVariables.Any() && !IsReadOnly)
                {
                    if (AssignmentManager.IsDeletedMeasurementExists(updatedResourceVariables))
                    {
                        MessageService.ShowError(Messages.E058, "Error");
                        return false;
                    }
                }
            }
            return true;
        }

        public bool DisplayResourceVariableUpdateError(string error, string errorCode,
            VariableAssignment variableAssignment, object newValue, object oldValue)
        {
            // For an invalid prior pass, a note is appended naming the pass with a 1-based number.
            // CurrentPassIndex 0 shows as "Pass [1]".
            if (errorCode == "InvalidPassVariable")
            {
                error += Environment.NewLine + Environment.NewLine
                         + $"Bridge is unable to allow editing the prior Pass [{CurrentPassIndex + 1}].{Environment.NewLine}"
                         + $"Please cancel this assignment and resubmit the pass(es) with proper variable values.";

                MessageService.ShowError(error, "Error");

                return false;
            }

            // InvalidUnit is not shown again because SetResourceVariable sets that code only after
            // the user has already declined the unit warning.
            if (errorCode != "InvalidUnit")
            {
                MessageService.ShowError(error, "Error");
            }

            // Every path returns false, so callers can return this value directly as the
            // failed-edit result.
            return false;
        }

        /// <summary>
        /// Applies a takeoff value dropped or mapped onto an estimate variable. It returns false
        /// with error and errorCode filled when the user declines the unit prompt or the manager
        /// rejects the value.
        /// </summary>
        public virtual bool SetResourceVariable(VariableAssignment variable, TakeoffVariableDto newValue, string oldValue,
            bool userDrop, out string error, out string errorCode)
        {
            error = string.Empty;
            errorCode = string.Empty;

            // The update stays allowed when the unit check is skipped or finds the units
            // compatible.
            var proceedUpdate = true;
            // The unit compatibility check runs only when the current takeoff system id matches
            // "renlaVio", ignoring case. Other takeoff systems skip the prompt and go straight to
            // the update.
            if (string.Equals(BridgeContext.Instance.GetCurrentTkoSystemId(), "renlaVio", StringComparison.OrdinalIgnoreCase))
            {
                if (!BridgeAssignmentValidator.CheckDimensionUnitCompatibility(variable, newValue))
                {
                    string message = $"The takeoff unit '{newValue.UnitOfMeasurement}' appears to be inconsistent with the estimate unit '{variable.UnitOfMeasurement}'. OK to continue ?";
                    proceedUpdate = MessageService.ShowWarning(this, message, "Warning", false, string.Empty, MessageBoxButton.YesNo, false, true);
                    if (!proceedUpdate)
                    {
                        // InvalidUnit tells DisplayResourceVariableUpdateError not to repeat the
                        // message the user has just answered.
                        errorCode = "InvalidUnit";
                        error = message;
                    }

                }
            }

            if (!proceedUpdate)
            {
                return false;
            }

            // These two fields are read by the deferred selection callback below. They are set
            // before the manager call and are left set even if it fails.
            this.CurrentPass.LastAccessedVariableName = variable.ToVariableName;
            this.CurrentPass.MoveToNextVariable = true;
            // The current source name and takeoff number are saved so the failure branch can put
            // them back.
            string fromVariableName = variable.FromVariableName;
            int fromTakeoffNumber = variable.FromTakeoffNumber;
            ModifiedVariableInput modifiedVariableInput = new ModifiedVariableInput(variable.ToVariableName, newValue.Quantity);
            modifiedVariableInput.OldValue = oldValue;
            // The caching argument is the inverse of the variable's RestrictCaching flag. The
            // quantity travels as the new value and oldValue travels alongside it.
            UpdateVariableResult updateVariableResult = AssignmentManager.SetResourceVariable(modifiedVariableInput, this.CurrentPass, true, true, !variable.RestrictCaching);
            error = updateVariableResult.Error;
            errorCode = updateVariableResult.ErrorCode;
            if (updateVariableResult.Success)
            {
                // The list entry is looked up again by exact ordinal name, and First throws if
                // none matches. The updates go to that instance, not to the argument.
                VariableAssignment variableAssignment = this.CurrentPass.VariableAssignmentList.First(var => var.ToVariableName.Equals(variable.ToVariableName, StringComparison.Ordinal));
                variableAssignment.IsNew = false;
                variableAssignment.IsModified = false;
                variableAssignment.IsResourceVariableValid = true;
                // The stored value, actual source value, takeoff reference and source name all
                // mirror the dropped takeoff value, and the cached source value and foreground are
                // cleared.
                variableAssignment.VariableValue = newValue.Quantity;
                variableAssignment.ActualFromValue = newValue.Quantity;
                variableAssignment.FromTakeoffNumber = newValue.TkoRefId;
                variableAssignment.FromVariableName = newValue.VariableName;
                variableAssignment.FromVariableValue = null;
                variableAssignment.Foreground = null;

                // In review mode, zero-quantity item variables are refreshed before color codes
                // and item details are rebuilt.
                if (IsAssignmentInReviewMode)
                {
                    AssignmentManager.RefreshZeroQuantityItemVariables(false);
                }

                AssignmentManager.UpdateColorCodes(this.CurrentPass, this.BridgeAssignment, AssignmentManager.GetItemTableColumnTkoDropCache(),
                    AssignmentManager.GetFillColumnTkoDropCache());
                this.ItemDetailsViewModel.LoadItemDetail(this.BridgeAssignment.ItemDetailCollection, AssignmentManager.CurrentResourceType);
                // Queued at ApplicationIdle, so the list-changed event and the row selection run
                // after pending higher-priority dispatcher work, once the refreshed list can be
                // shown.
                Dispatcher.CurrentDispatcher.BeginInvoke(() =>
                {
                    this.CurrentPass.RaiseVariableAssignmentListChangedEvent();
                    if (string.IsNullOrEmpty(this.CurrentPass.LastAccessedVariableName))
                        return;
                    variable = this.CurrentPass.VariableAssignmentListView.FirstOrDefault(o => o.ToVariableName.Equals(this.CurrentPass.LastAccessedVariableName, StringComparison.Ordinal));
                    // The lookup returns null when the name is not in the list view; then there is
                    // no row to restore and the selection is left as it is.
                    if (variable == null)
                        return;
                    int index = this.CurrentPass.GetVariableVisibleIndex(variable.ToVariableName);
                    int ctr = index;
                    // An index of 0 or below leaves the selection alone. This also covers a
                    // variable that is not visible.
                    if (index <= 0)
                        return;
                    // Past the last non-description row the next index wraps to 0. With 6 such
                    // rows, index 6 gives SetLastAccessedIndex(5, 0), while index 3 gives (2, 3).
                    if (index >= this.CurrentPass.VariableAssignmentListView.Count(a => a.ToVariableName != "#Description#"))
                        index = 0;
                    // When MoveToNextVariable is false, both arguments point at the edited row
                    // instead of the next one.
                    if (this.CurrentPass.MoveToNextVariable)
                        this.ViewCore.SetLastAccessedIndex(ctr - 1, index);
                    else
                        this.ViewCore.SetLastAccessedIndex(ctr - 1, ctr - 1);
                    // The flag is cleared once used, so a later refresh without an edit does not
                    // advance the selection again.
                    this.CurrentPass.MoveToNextVariable = false;
                }, DispatcherPriority.ApplicationIdle);

                // Only user drops stamp the mapping time on this path. The manual-entry overload
                // always stamps it.
                if (userDrop)
                {
                    variableAssignment.SetMappingUpdatedTimestamp();
                }
            }
            else
            {
                // A faulted manager cancels the assignment with false before the variable is
                // rolled back.
                if (AssignmentManager.FaultedState)
                {
                    this.CancelAssignment(false);
                }

                // The passed variable is marked invalid with the manager's error and has its old
                // value and source restored, so the grid shows the rejected state.
                variable.IsResourceVariableValid = false;
                variable.ErrorCode = errorCode;
                variable.ErrorMessage = error;
                variable.VariableValue = oldValue;
                variable.FromTakeoffNumber = fromTakeoffNumber;
                variable.FromVariableName = fromVariableName;
                return false;
            }

            // Change notification and the submit command refresh happen only after a successful
            // update.
            this.RaisePropertyChanged(() => this.IsAnyTkoVariableModified);
            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
            return true;
        }

        /// <summary>
        /// Applies a value the user typed by hand. The value is sent as a manual string, and a
        /// successful edit detaches the variable from any takeoff source.
        /// </summary>
        public virtual bool SetResourceVariable(VariableAssignment variable, object newValue, object oldValue,
            out string error, out string errorCode)
        {
            error = string.Empty;
            errorCode = string.Empty;

            // With no current pass or an empty variable list there is nothing to update, and false
            // is returned with empty error fields.
            if (this.CurrentPass == null || this.CurrentPass.VariableAssignmentList == null ||
                !this.CurrentPass.VariableAssignmentList.Any())
            {
                return false;
            }

            this.CurrentPass.LastAccessedVariableName = variable.ToVariableName;
            this.CurrentPass.MoveToNextVariable = true;
            // IsNew is cleared before the manager call and restored from this copy if the call
            // fails.
            var isVariableNew = variable.IsNew;
            variable.IsNew = false;
            // A null new or old value is passed on as null, not as an empty string. The stored
            // value below uses an empty string instead.
            ModifiedVariableInput modifiedVariable = new ModifiedVariableInput(variable.ToVariableName, newValue != null ? newValue.ToString() : null);
            modifiedVariable.OldValue = oldValue != null ? oldValue.ToString() : null;
            modifiedVariable.IsManualValue = true;
            UpdateVariableResult updateVariableResult = AssignmentManager.SetResourceVariable(modifiedVariable, this.CurrentPass,
                true, true, !variable.RestrictCaching);
            error = updateVariableResult.Error;
            errorCode = updateVariableResult.ErrorCode;
            if (updateVariableResult.Success)
            {
                // As in the other overload, the updates go to the list's own instance, found by
                // ordinal name.
                variable = this.CurrentPass.VariableAssignmentList.First(item => item.ToVariableName.Equals(variable.ToVariableName, StringComparison.Ordinal));

                // The assembly description and notes are kept in the pass's dedicated
                // DescriptionVariable and NotesVariable, so they are updated there instead of on
                // the list entry.
                if (variable.ToVariableName == Constants.AssemblyDescriptionVariableName)
                {
                    this.CurrentPass.DescriptionVariable.VariableValue = newValue?.ToString() ?? string.Empty;
                    // The display value is read from the assembly name, and error is overwritten
                    // by that call even though the method still returns true.
                    this.CurrentPass.DescriptionVariable.VariableDisplayValue =
                        GetCurrentAssemblyName(out error);
                    this.CurrentPass.DescriptionVariable.AppendedVariableValue = string.Empty;
                    this.CurrentPass.DescriptionVariable.IsModified = false;
                    // A takeoff number of -1 and cleared source fields mark the value as manual,
                    // which is the state the early check in
                    // CanPerformManualEntryForEstItemVariable looks for.
                    this.CurrentPass.DescriptionVariable.FromTakeoffNumber = -1;
                    this.CurrentPass.DescriptionVariable.FromVariableValue = null;
                    this.CurrentPass.DescriptionVariable.FromVariableName = null;
                    this.CurrentPass.DescriptionVariable.Foreground = null;
                    this.CurrentPass.DescriptionVariable.SetMappingUpdatedTimestamp();
                    AssignmentManager.UpdateColorCodes(this.CurrentPass, this.BridgeAssignment,
                        AssignmentManager.GetItemTableColumnTkoDropCache(), AssignmentManager.GetFillColumnTkoDropCache());
                }
                else if (variable.ToVariableName == Constants.NotesVariableName)
                {
                    this.CurrentPass.NotesVariable.VariableValue = newValue?.ToString() ?? string.Empty;
                    this.CurrentPass.NotesVariable.IsModified = false;
                    this.CurrentPass.NotesVariable.FromTakeoffNumber = -1;
                    this.CurrentPass.NotesVariable.FromVariableValue = null;
                    this.CurrentPass.NotesVariable.FromVariableName = null;
                    this.CurrentPass.NotesVariable.Foreground = null;
                    this.CurrentPass.NotesVariable.SetMappingUpdatedTimestamp();
                    AssignmentManager.UpdateColorCodes(this.CurrentPass, this.BridgeAssignment,
                        AssignmentManager.GetItemTableColumnTkoDropCache(), AssignmentManager.GetFillColumnTkoDropCache());
                }
                else
                {
                    // Ordinary variables lose their takeoff link the same way and have their
                    // mapping time stamped.
                    variable.VariableValue = newValue?.ToString() ?? string.Empty;
                    variable.IsModified = false;
                    variable.FromTakeoffNumber = -1;
                    variable.FromVariableName = null;
                    variable.Foreground = null;
                    variable.SetMappingUpdatedTimestamp();

                    if (IsAssignmentInReviewMode)
                    {
                        AssignmentManager.RefreshZeroQuantityItemVariables(false);
                    }

                    ItemDetailsViewModel.LoadItemDetail(this.BridgeAssignment.ItemDetailCollection, AssignmentManager.CurrentResourceType);
                    AssignmentManager.UpdateColorCodes(this.CurrentPass, this.BridgeAssignment,
                        AssignmentManager.GetItemTableColumnTkoDropCache(), AssignmentManager.GetFillColumnTkoDropCache());

                    // The same idle-priority selection restore as in the takeoff overload, nested
                    // in conditions rather than early returns.
                    Dispatcher.CurrentDispatcher.BeginInvoke(() =>
                    {
                        this.CurrentPass.RaiseVariableAssignmentListChangedEvent();

                        // HH-5022: To keep the highlight on the selected variable

                        if (!string.IsNullOrEmpty(this.CurrentPass.LastAccessedVariableName))
                        {
                            variable =
                                this.CurrentPass.VariableAssignmentListView.FirstOrDefault(
                                    o =>
                                        o.ToVariableName.Equals(this.CurrentPass.LastAccessedVariableName,
                                            StringComparison.Ordinal));
                            if (variable == null)
                                return;
                            var index = this.CurrentPass.GetVariableVisibleIndex(variable.ToVariableName);
                            var ctr = index;
                            if (index > 0)
                            {
                                // Wraps the next index to 0 past the last non-description row.
                                // With 4 such rows, visible index 4 selects (3, 0).
                                if (index >=
                                    this.CurrentPass.VariableAssignmentListView.Count(
                                        a => a.ToVariableName != "#Description#"))
                                {

                                    index = 0;
                                }
                                if (this.CurrentPass.MoveToNextVariable)
                                {
                                    this.ViewCore.SetLastAccessedIndex(ctr - 1, index);
                                }
                                else
                                {
                                    this.ViewCore.SetLastAccessedIndex(ctr - 1, ctr - 1);

                                }

                                this.CurrentPass.MoveToNextVariable = false;
                            }
                        }
                    }, DispatcherPriority.ApplicationIdle);
                }
            }
            else
            {
                // On failure IsNew is put back, the failure flag is set, and the displayed value
                // returns to the old one, or an empty string when oldValue is null.
                variable.IsNew = isVariableNew;
                // This field is set here but not cleared by this method.
                this._isEditingResourceVariableFailed = true;
                variable.VariableValue = oldValue == null ? string.Empty : oldValue.ToString();

                // As in the takeoff overload, a faulted manager cancels the assignment with false.
                if (this.AssignmentManager.FaultedState)
                {
                    this.CancelAssignment(false);
                }

                return false;
            }

            // IsAnyTkoVariableModified is re-raised and the submit command re-evaluated, so the
            // view can pick up the change.
            this.RaisePropertyChanged(() => this.IsAnyTkoVariableModified);
            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
            return true;
        }

        /// <summary>
        /// Applies only when the manager has a review loaded: mapped variables become read-only and
        /// all others editable. Outside a review the flags are left untouched.
        /// </summary>
        public void UpdateResourceVariableStatus()
        {
            if (this.AssignmentManager.IsAssignmentLoadedForReview)
            {
                foreach (VariableAssignment variable in CurrentPass.VariableAssignmentList)
                {
                    if (variable.IsMappedToTakeoffVariable)
                    {
                        variable.IsReadOnly = true;
                    }
                    else
                    {
                        variable.IsReadOnly = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a resource automatically when exactly one history record matches the primary
        /// takeoff object. Returns true only if that add succeeded.
        /// </summary>
        private bool TryAddResource(BridgeAssignmentTakeoffObject primaryTko)
        {
            // Runs only on the first pass, with a primary takeoff object, and while the assignment
            // has no resources yet. Any other state returns false.
            if (AssignmentManager.CurrentPassIndex == 0 && primaryTko != null && (this.BridgeAssignment.ResourceCollection == null || this.BridgeAssignment.ResourceCollection.Count == 0))
            {
                // History records for the current catalog, estimating system and takeoff system
                // are narrowed to the takeoff object's type.
                var assignmentHistories = ServiceLocator.Current.GetInstance<IEstimateCacheService>().GetCurrentAssignmentHistoryRecords(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId,
                    BridgeContext.Instance.Bridge.Estimate.EstSystemId,
                    primaryTko.TkoSystemId).Where(a => a.TakeoffObjectType == primaryTko.TkoTypeId);

                // Zero or several matching records are ambiguous, so nothing is added. For
                // example, two records of the same type give false.
                if (assignmentHistories.Count() == 1)
                {
                    var history = assignmentHistories.First();
                    string error = string.Empty;
                    // Any resource type other than Item is treated as an assembly.
                    if (history.EstResourceType == ResourceType.Item)
                    {
                        var estResource = BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetResourceItem(history.EstResourceId);
                        // The resource must exist in the estimate and the string overload of
                        // AddResource must return Success. Only then are the display and select
                        // messages sent, and error is not used.
                        if (estResource != null && this.AddResource(history.EstResourceId, history.EstResourceType, out error) == AddResourceResult.Success)
                        {
                            this.MessageBusService.SendMessage("DisplayItemResources",
                                new NotificationEventArgs());
                            this.MessageBusService.SendMessage("SelectItemResource",
                                new NotificationEventArgs<EstResourceItem>(estResource));
                            return true;
                        }
                    }
                    else
                    {
                        var estResource = BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetResourceAssembly(history.EstResourceId);
                        if (estResource != null && this.AddResource(history.EstResourceId, history.EstResourceType, out error) == AddResourceResult.Success)
                        {
                            this.MessageBusService.SendMessage("DisplayAssemblyResources",
                                new NotificationEventArgs());
                            this.MessageBusService.SendMessage("SelectAssemblyResource",
                                new NotificationEventArgs<EstResourceAssembly>(estResource));
                            return true;
                        }
                    }
                }
            }
            // Reached when the preconditions fail, the history match is not unique, or the add did
            // not succeed.
            return false;
        }        

        /// <summary>
        /// Mapping changes are allowed when the history is not locked for the current user, or when
        /// the one-time type is selected. Otherwise a warning is shown and false is returned.
        /// </summary>
        public bool CanModifyAssignmentHistoryMapping()
        {
            var historyLocked = this.BridgeSecurityService.IsAssignmentHistoryLockedForCurrentUser();
            if (!historyLocked)
            {
                return true;
            }

            // A one-time assignment is not stored as history, so the lock does not apply to it.
            if (this.SelectedAssignmentHistoryType == AssignmentHistoryType.OnetimeAssignment)
            {
                return true;
            }

            this.MessageService.ShowWarning("The assignment history is locked. You are not allowed to update the mapping. You can change the Assignment History to One-Time Assignment and continue.", "Warning", "", false);
            return false;
        }

        #endregion

        /// <summary>
        /// Auto-properties raise no change notification, so replacing a command after binding
        /// reaches the view only if it reads the property again.
        /// </summary>
        public DelegateCommand RemovePrimaryTakeoffObjectCommand { get; set; }

        public DelegateCommand RemoveSecondaryTakeoffObjectCommand { get; set; }

        public DelegateCommand PastePrimaryTkoCommand { get; set; }
    }
}
