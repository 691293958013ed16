/*
 * Implements review mode for an assignment that has already been sent to the estimate. It loads
 * the assignment through the assignment manager and lets the user change takeoff variable values,
 * item variable values, notes and the assembly name, or delete passes. Every edit sets an
 * IsModified flag and ORs a bit into a change-type mask, then re-evaluates the Submit command.
 * Load may submit, cancel and reload the assignment to capture updated variable collections, and
 * later edits merge those collections back into the manager. Save commits pending changes,
 * validates and confirms, then calls the base save and closes. Close removes the licence and
 * message-bus handlers that the constructor registered.
 */
#region Using directives

using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using static renlaVio.Bridge.Infrastructure.Extensions;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;

#endregion Using directives

namespace renlaVio.Bridge.Application.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Waf.Applications;

    /// <summary>
    /// Exported as a non-shared MEF part, so each import gets its own instance with its own change
    /// mask, modified flag and captured variable collections.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ReviewModeAssignmentDetailViewModel))]
    public class ReviewModeAssignmentDetailViewModel : AssignmentDetailViewModel
    {
        #region Non-Public Methods

        #region Override Methods

        /// <summary>
        /// Accumulates the kinds of change with bitwise OR as edits happen. Only CancelAssignment
        /// resets it to None, and GetAssignmentSubmittedEventArgs passes it on to the submitted
        /// event.
        /// </summary>
        private AssignmentChangeType _changeType;
        /// <summary>
        /// OnRefreshCompleted sets this just before it reloads, so that the next Load does not send
        /// the ReviewItemRequested message; Load reads the flag and then clears it.
        /// </summary>
        private bool _disableSendingFocuseNodeRequest;

        /// <summary>
        /// In review mode a save also needs an unsaved edit, so an untouched review cannot be
        /// saved. Outside review mode only the base rule and the read-only state matter.
        /// </summary>
        protected override bool CanSaveAssignment
        {
            get
            {
                if (this.IsAssignmentInReviewMode)
                {
                    return base.CanSaveAssignment && !this.IsReadOnly && this.IsModified;
                }
                else
                {
                    return base.CanSaveAssignment && !this.IsReadOnly;
                }
            }
        }

        /// <summary>
        /// Shows a wait cursor while the manager cancels. It then clears the change mask and
        /// IsModified, so a later edit starts from a clean state, and broadcasts
        /// AssignmentCancelled.
        /// </summary>
        protected override void CancelAssignment(bool force = false)
        {
            // Keeps the current cursor so it can be put back once the cancel work is done.
            var oldCurrentCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            // DoEvents pumps pending messages so the wait cursor is painted before the blocking
            // work starts.
            System.Windows.Forms.Application.DoEvents();

            this._changeType = AssignmentChangeType.None;

            this.AssignmentManager.Cancel(force);
            // The secondary takeoff panel is hidden here; Load decides its visibility again when
            // an assignment is opened.
            SecondaryTakeoffObjectVisibility = System.Windows.Visibility.Collapsed;

            // Raised so that bindings read the history type again after the manager's state has
            // been reset.
            this.RaisePropertyChanged(() => this.SelectedAssignmentHistoryType);
            this.IsModified = false;

            this.MessageBusService.SendMessage(MessageTokens.AssignmentCancelled, new NotificationEventArgs());

            System.Windows.Forms.Cursor.Current = oldCurrentCursor;
            System.Windows.Forms.Application.UseWaitCursor = false;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Returns false without saving when pending resource variable changes cannot be committed,
        /// when invalid primary takeoff objects exist, or when the user declines the deleted-pass
        /// warning. Otherwise it runs the base save under a progress display and closes as not
        /// cancelled on success.
        /// </summary>
        public override bool Save(bool checkForLastUnSavedPass = false)
        {
            var oldCurrentCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            System.Windows.Forms.Application.DoEvents();

            // A failed commit stops the save before any validation or prompt runs.
            if (this.CommitResourceVarPendingChanges() == false)
            {
                return false;
            }

            if (this.BridgeAssignment.InvalidPrimaryTakeoffObjectsExists())
            {
                this.MessageService.ShowError(Messages.E077, "Error");
                return false;
            }


            // The warning appears only when a pass was deleted in this session and the user
            // setting allows it. Ticking the do-not-show option turns the setting off for later
            // saves.
            if (this.AnyPassDeletedByUser && BridgeContext.Instance.BridgeSettings.User.ShowWarningforDeletedPass)
            {
                var result = this.MessageService.ShowYesNoQuestion(null, Messages.W2080, "Warning", true);
                if (this.MessageService.IsDoNotShowMessageOptionSelected)
                {
                    BridgeContext.Instance.BridgeSettings.User.ShowWarningforDeletedPass = false;
                }

                // Any answer other than Yes cancels the save.
                if (result != MessageBoxResult.Yes)
                {
                    return false;
                }
            }

            var success = false;

            // The progress display and the assignment-busy flag are undone in the finally block,
            // so they clear even if the base save throws.
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            progressManager.BeginWaiting(true, false, "Saving Assignment . . .", 5000, "Stop");
            try
            {
                this.ShellService.IsAssignmentBusy = true;
                success = base.Save();
                if (success)
                {
                    // Passing true closes the view model after a successful save; Close also
                    // clears the in-progress and modified flags.
                    this.Close(true);
                }
            }
            finally
            {
                progressManager.EndWaiting();
                this.ShellService.IsAssignmentBusy = false;
                System.Windows.Forms.Cursor.Current = oldCurrentCursor;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
            }
            return success;
        }

        /// <summary>
        /// Applies modified takeoff variables to the current pass. When doForAllPass is set and
        /// more than one pass exists, it applies them to every pass by stepping through the passes
        /// with the navigation commands. It stops with a licence error, before changing anything,
        /// if any primary takeoff object belongs to an unregistered takeoff interface.
        /// </summary>
        public override void UpdateModifiedTakeoffVariable(bool doForAllPass = false)
        {
            try
            {
                var anyTakeoffObjectDeleted = false;
                // Finds the first primary takeoff object whose takeoff system is not registered
                // with the licence manager.
                var unlicensedTakeoffObject = this.BridgeAssignment.PrimaryTkoCollection.FirstOrDefault((item) => !this.LicenseManager.IsTakeoffInterfaceRegistered(item.TkoSystemId));
                if (unlicensedTakeoffObject != null)
                {
                    var takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
                    this.MessageService.ShowError(this, string.Format(Messages.E083, takeoffEngineFactory.GetTkoSystemDescription(unlicensedTakeoffObject.TkoSystemId)), "License Not Found", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                    return;
                }

                // This value covers all takeoff objects and is used by the all-pass path; the
                // single-pass path overwrites it from the current pass only.
                anyTakeoffObjectDeleted = this.BridgeAssignment.TakeoffObjectCollection.Any((item) => item.IsDeleted);
                // With a single pass the all-pass request is ignored and the else branch runs.
                if (doForAllPass && this.BridgeAssignment.AssignmentPassCollection.Count > 1)
                {
                    // This flag makes UpdatePass report an invalid-mapping error only once across
                    // the passes; the finally block clears the flag and the error list.
                    this.ApplicationContext.ApplyAllChangesInProgress = true;
                    var currentPassSequenceId = this.CurrentPass.PassSequenceId;
                    this.GoToFirstPassCommand.Execute(null);
                    // The loop variable is used only to test for modifications. UpdatePass works
                    // on CurrentPass, which starts at the first pass and moves forward once per
                    // iteration through the navigation commands.
                    foreach (var pass in this.BridgeAssignment.AssignmentPassCollection.ToList())
                    {
                        // A pass counts as modified when any of its own variables is modified, or
                        // when any item-line variable in the assignment is modified. The item
                        // check does not depend on the pass, so one modified item variable makes
                        // every pass update.
                        var passModified = pass.VariableAssignmentList.Any((variable) => variable.IsModified) ||
                            this.BridgeAssignment.ItemDetailCollection.Any((item) => item.LineType == LineType.Item && item.VariableAssignmentList.Any((itemVariable) => itemVariable.IsModified));
                        if (passModified)
                        {
                            this.UpdatePass();
                        }

                        this.GoToNextPassCommand.Execute(null);
                        // Expands the primary measurement row of the pass just moved to. When the
                        // run started from the first pass and this pass was unmodified, row 0 is
                        // expanded too.
                        this.ViewCore.ExpandPrimaryMeasurementRow(this.CurrentPassIndex);
                        if (!passModified && currentPassSequenceId == 1)
                        {
                            this.ViewCore.ExpandPrimaryMeasurementRow(0);
                        }
                    }

                    // When the run began on a later pass, the first pass's row is expanded as
                    // well.
                    if (currentPassSequenceId > 1)
                    {
                        this.ViewCore.ExpandPrimaryMeasurementRow(0);
                    }
                }
                else
                {
                    // UpdatePass runs first, so the deletion check below sees any takeoff objects
                    // it removed.
                    this.UpdatePass();
                    anyTakeoffObjectDeleted = this.CurrentPass.PrimaryTakeoffObjectCollection.Any((item) => item.IsDeleted);
                    if (!anyTakeoffObjectDeleted)
                    {
                        anyTakeoffObjectDeleted = this.CurrentPass.SecondaryTakeoffObjectCollection.Any((item) => item.IsDeleted);
                    }

                    // Marks the pass as updated and merges the variable info captured during Load
                    // back into the manager.
                    this.CurrentPass.IsUpdated = true;
                    this.AssignmentManager.MergeUpdatedAssignmentVariableCollection(this._updatedAssignmentVariableInfo, this._resourceVariableCollectionInfo);
                }

                // Quantities are flagged as cleared only when a deleted takeoff object was seen
                // and no quantities have been generated yet.
                if (anyTakeoffObjectDeleted && !this.AssignmentManager.HasQuantitiesGenerated())
                {
                    this.AssignmentManager.IsQuantityClearedFromDeletedMeasurement = true;
                }
            }
            finally
            {
                this.ApplicationContext.ApplyAllChangesInProgress = false;
                this.ApplicationContext.ErrorMessages.Clear();
            }
        }

        /// <summary>
        /// Sets the takeoff-value bit before calling the manager, so the bit stays set even when
        /// the update fails.
        /// </summary>
        public override PassVariableUpdateResult UpdateNewTkoVariableValue(IEnumerable<VariableAssignment> variableAssignmentCollection)
        {
            this._changeType |= AssignmentChangeType.TkoVarValueChange;
            var result = this.AssignmentManager.UpdateNewTkoVariableValue(variableAssignmentCollection, this.CurrentPass);
            if (result.Sucess)
            {
                this.CurrentPass.RaiseVariableAssignmentListChangedEvent();
                // A change aimed at the #Description# variable also counts as a reference value
                // change.
                if (variableAssignmentCollection.Any((variable) => variable.ToVariableName == "#Description#"))
                {
                    this._changeType |= AssignmentChangeType.ReferenceValueChange;
                }

                // After a successful update it refreshes, in order, the resources, the
                // zero-quantity item variables (review mode only), the colour codes and the item
                // grid, and then marks the edit as unsaved.
                this.ViewCore.RefreshResources();
                if (this.IsAssignmentInReviewMode)
                {
                    this.AssignmentManager.RefreshZeroQuantityItemVariables(false);
                }

                this.AssignmentManager.UpdateColorCodes(this.CurrentPass, this.BridgeAssignment, this.AssignmentManager.GetItemTableColumnTkoDropCache(), this.AssignmentManager.GetFillColumnTkoDropCache());
                this.ItemDetailsViewModel.LoadItemDetail(this.BridgeAssignment.ItemDetailCollection, this.AssignmentManager.CurrentResourceType);
                this.IsModified = true;
            }
            else if (result.ErrorCode == "InvalidPassVariable")
            {
                if (string.IsNullOrEmpty(result.Error))
                {
                    result.Error = Messages.E026;
                }

                this.MessageService.ShowError(result.Error, "Error");
            }
            else if (result.ErrorCode != "InvalidUnit")
            {
                this.MessageService.ShowError(result.Error, "Error");
            }

            // Runs after success and failure alike, so the modified indicator and the Submit
            // button reflect the latest state.
            this.RaisePropertyChanged(() => this.IsAnyTkoVariableModified);
            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
            return result;
        }

        /// <summary>
        /// Pushes changed takeoff values into every item variable that is mapped to a takeoff
        /// variable, row by row. Once an item value is set, it clears the modified flag of the
        /// source takeoff variables so they are not applied again. Errors collected in the shared
        /// application context during the run are shown once each, and then the list is dropped.
        /// </summary>
        private void ApplyAllChangedItemVariableMappedValue()
        {
            this._changeType |= AssignmentChangeType.TkoVarValueChange;

            var applicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            try
            {
                // FillColumnInProgress marks the bulk fill; the finally block clears it again even
                // when an item update throws.
                applicationContext.FillColumnInProgress = true;
                // Other code adds errors to this shared list during the fill, so the list is
                // created when it is missing.
                if (applicationContext.ErrorMessages == null)
                {
                    applicationContext.ErrorMessages = new System.Collections.ObjectModel.Collection<string>();
                }
                var items = this.BridgeAssignment.ItemDetailCollection;

                var takeoffObjs = new List<BridgeAssignmentTakeoffObject>();
                // Only primary and secondary takeoff objects that are not deleted serve as
                // sources.
                var allPrimaryTko =
                    this.BridgeAssignment.GetAllPrimaryTakeoffObjects().Where((rec) => !rec.IsDeleted);

                takeoffObjs.AddRange(allPrimaryTko);
                var allSecondaryTko =
                    this.BridgeAssignment.GetAllSecondaryTakeoffObjects().Where((rec) => !rec.IsDeleted);
                takeoffObjs.AddRange(allSecondaryTko);
                // Get the modified variables only
                var tkoVariables = takeoffObjs.SelectMany((rec) => rec.TakeoffVariableCollection)
                    .Where((rec) => rec.IsModified).ToList();

                // Tracks whether any item value was truncated during the run, so that one warning
                // can cover all rows.
                var itemVariableTruncated = false;
                for (var index = 0; index < items.Count; index++)
                {
                    var itemVariables = items[index].VariableAssignmentList;
                    if (itemVariables == null)
                    {
                        return;
                    }
                    var itemVariablesColl = itemVariables.Where((rec) => rec.IsMappedToTakeoffVariable);
                    foreach (var itemVariable in itemVariablesColl)
                    {
                        // Validation decides whether the changed takeoff value may be written to
                        // this row's column. In both cases the column's drop-down list is
                        // refreshed with the item value.
                        if (this.AssignmentManager.ValidateItemValueUpdateFromChangedTakeoffValue(index, itemVariable.ToVariableName, itemVariable))
                        {
                            // When validation left the truncation warning on the variable, the
                            // truncation is recorded for the run and the message is cleared from
                            // the variable, so only one dialog appears afterwards.
                            if (itemVariable.ErrorMessage == Messages.W077)
                            {
                                itemVariableTruncated = true;
                                itemVariable.ErrorMessage = string.Empty;
                            }
                            var add = this.SetItemVariableFromChangedTakeoffValue(index, itemVariable.ToVariableName, itemVariable.FromVariableValue, itemVariable.VariableValue);
                            this.UpdateColumnDropDownItemCollection(itemVariable.ToVariableName, itemVariable.VariableValue);
                            // Source takeoff variables are matched by takeoff reference id and by
                            // variable name ignoring case; for example, a source named Length
                            // matches LENGTH.
                            if (add)
                            {
                                foreach (
                                 var tkovariable in tkoVariables.Where((rec) => rec.TkoRefId == itemVariable.FromTakeoffNumber && string.Equals(rec.VariableName, itemVariable.FromVariableName, StringComparison.InvariantCultureIgnoreCase)))
                                {
                                    tkovariable.IsModified = false;
                                }
                            }
                        }
                        else
                        {
                            this.UpdateColumnDropDownItemCollection(itemVariable.ToVariableName, itemVariable.VariableValue);
                        }

                    }
                }
                if (applicationContext.ErrorMessages != null && applicationContext.ErrorMessages.Any())
                {
                    // Distinct collapses repeated messages, so three rows that fail the same way
                    // give a single dialog.
                    applicationContext.ErrorMessages.Distinct().ToList().ForEach((error) => this.MessageService.ShowError(error, "Error"));
                }

                applicationContext.ErrorMessages = null;
                applicationContext.FillColumnInProgress = false;
                // The truncation warning is shown at most once per assignment, guarded by a flag
                // on the assignment, and only while the user setting allows it.
                if (itemVariableTruncated && BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode && !this.BridgeAssignment.WarningForItemDetailTruncationInManualModeCompleted)
                {
                    this.BridgeAssignment.WarningForItemDetailTruncationInManualModeCompleted = true;
                    this.MessageService.ShowWarning(null, Messages.W077, "Warning", true, "");
                    if (this.MessageService.IsDoNotShowMessageOptionSelected)
                    {
                        BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode = false;
                    }
                }
            }
            finally
            {
                applicationContext.FillColumnInProgress = false;
            }
        }

        /// <summary>
        /// Review mode does not allow changing the object; this and the next property return false
        /// whatever the state.
        /// </summary>
        public override bool CanChangrenlaVioObject
        {
            get
            {
                return false;
            }
        }
        public override bool CanEditResourceVariableValue
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Defers to the base. In review mode a successful change marks the edit as unsaved, flags
        /// the current pass as updated, merges the stored variable info again and re-evaluates
        /// Submit.
        /// </summary>
        public override bool SetResourceVariable(VariableAssignment variable, object newValue, object oldValue, out string error, out string errorCode)
        {
            var success = base.SetResourceVariable(variable, newValue, oldValue, out error, out errorCode);
            if (success && IsAssignmentInReviewMode)
            {
                this.IsModified = true;
                if (this.CurrentPass != null)
                {
                    this.CurrentPass.IsUpdated = true;
                    this.AssignmentManager.MergeUpdatedAssignmentVariableCollection(this._updatedAssignmentVariableInfo, this._resourceVariableCollectionInfo);
                }
                SubmitAssignmentCommand.RaiseCanExecuteChanged();
            }

            return success;
        }


        /// <summary>
        /// The index is zero-based, so the second of three passes is formatted with 2 and 3.
        /// Without an assignment or pass list the fixed one-of-one label is used.
        /// </summary>
        public override string PageInfo
        {
            get
            {
                if (this.BridgeAssignment == null || this.BridgeAssignment.AssignmentPassCollection == null)
                {
                    return Resources.Pass1of1Label;
                }
                return string.Format(Resources.Pass0of1Label, this.CurrentPassIndex + 1, this.AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count);
            }
        }


        public override string DeletePassToolTip
        {
            get
            {
                return "In Review Mode, pressing this button will delete this pass FROM THE ESTIMATE. Hold the CTRL key down while pressing this button to delete ALL PASSES from the Estimate and press the SEND button to complete the deletion.";
            }
        }
        /// <summary>
        /// DeletePass sets this and Save reads it to decide whether to show the deleted-pass
        /// warning; this class never resets it.
        /// </summary>
        internal bool AnyPassDeletedByUser
        {
            get; set;
        }


        /// <summary>
        /// Adding passes is not offered in review mode.
        /// </summary>
        protected override bool CanAddPass
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Counts the existing passes plus the new-pass requests still queued in the manager; for
        /// example, 3 passes and 1 queued request give 4. It is 0 when nothing is loaded.
        /// </summary>
        public override int SubmittedPassCount
        {
            get
            {
                if (this.BridgeAssignment != null && this.BridgeAssignment.AssignmentPassCollection != null)
                {
                    return this.BridgeAssignment.AssignmentPassCollection.Count + this.AssignmentManager.NewPassRequestInQueue.Count;
                }
                return 0;
            }
        }
        /// <summary>
        /// Each navigation override lets the base move the pass first, then broadcasts
        /// PassIndexChanged and refreshes IsAnyTkoVariableModified.
        /// </summary>
        protected override void GoToFirstPass()
        {
            base.GoToFirstPass();
            this.OnPassIndexChanged();
        }
        protected override bool GoToLastPass()
        {
            if (base.GoToLastPass())
            {
                this.OnPassIndexChanged();
                return false;
            }
            return true;
        }

        protected override void GoToNextPass()
        {
            base.GoToNextPass();
            this.OnPassIndexChanged();
        }

        protected override void GoToPreviousPass()
        {
            base.GoToPreviousPass();
            this.OnPassIndexChanged();
        }

        /// <summary>
        /// A null index does nothing and returns true. Otherwise it moves to the pass, broadcasts
        /// the index change and selects the first primary takeoff object as a focusing selection,
        /// even when the move failed; only then does it return the move result.
        /// </summary>
        public bool GoToPassByIndex(int? passIndex)
        {
            if (passIndex.HasValue)
            {
                var success = this.GoToPassByIndex(passIndex.Value, false);
                this.OnPassIndexChanged();

                const bool isFromFocusing = true;
                if (this.CurrentPass != null && this.CurrentPass.PrimaryTakeoffObjectCollection != null &&
                                   this.CurrentPass.PrimaryTakeoffObjectCollection.Any())
                {
                    this.UpdateSelectedTakeoffObjectCollection(this.CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault(), isFromFocusing);
                }

                if (!success)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// After the base deletion it marks the assignment as modified, sets the deletion bit, arms
        /// the deleted-pass warning in Save and flags quantities as cleared.
        /// </summary>
        public override void DeletePass(bool all = false)
        {
            base.DeletePass(all);
            this.IsModified = true;
            this._changeType |= AssignmentChangeType.TkoAdditionOrDeletion;
            this.AnyPassDeletedByUser = true;
            this.AssignmentManager.IsQuantityClearedFromDeletedMeasurement = true;
            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
            this.OnPassIndexChanged();
        }

        /// <summary>
        /// Listeners on the message bus learn of every pass change, and the modified indicator is
        /// read again for the new pass.
        /// </summary>
        private void OnPassIndexChanged()
        {
            this.MessageBusService.SendMessage("PassIndexChanged", new NotificationEventArgs());

            this.RaisePropertyChanged(() => this.IsAnyTkoVariableModified);
        }

        /// <summary>
        /// Validates the item-detail column mappings across all passes and stops with an error
        /// listing the invalid items if that fails. When the mappings are valid and the view is not
        /// read-only, modified pass variables that refer to a deleted measurement cause the pass to
        /// be deleted. Otherwise the variables are applied as new takeoff values. After either
        /// branch, mapped item values are filled again.
        /// </summary>
        private void UpdatePass()
        {
            var invalidItems = new List<string>();
            if (!this.BridgeAssignment.IsItemDetailMappingValidInAllPasses(this.AssignmentManager.Columns, false,
                null, out invalidItems))
            {
                // During an all-pass run the error is shown only once; the message name stored in
                // the shared error list serves as the marker.
                if (this.ApplicationContext.ApplyAllChangesInProgress)
                {
                    if (this.ApplicationContext.ErrorMessages.Contains(nameof(Messages.E076)))
                    {
                        return;
                    }
                    this.MessageService.ShowError(string.Format(Messages.E076, string.Join(", ", invalidItems)), "Error");
                    this.ApplicationContext.ErrorMessages.Add(nameof(Messages.E076));
                    return;
                }
                this.MessageService.ShowError(
                string.Format(Messages.E076, string.Join(", ", invalidItems)), "Error");
            }
            else
            {
                if (this.IsReadOnly)
                    return;

                if (this.CurrentPass.VariableAssignmentList != null && this.CurrentPass.VariableAssignmentList.Any())
                {
                    var changedvariables =
                        this.CurrentPass.VariableAssignmentList.Where((item) => item.IsModified).ToList();
                    if (changedvariables != null && changedvariables.Any())
                    {
                        // Changed variables that point at a deleted measurement lead to pass
                        // deletion instead of a value update.
                        if (this.AssignmentManager.IsDeletedMeasurementExists(changedvariables))
                        {
                            if (this.BridgeAssignment.AssignmentPassCollection.Any())
                            {
                                // If last pass then just clear the variable values
                                if (this.BridgeAssignment.AssignmentPassCollection.Count == 1)
                                {
                                    // For the only pass, when a mapped measurement was removed,
                                    // every variable except the assembly description and notes is
                                    // set to 0. Every variable also has its modified flag and
                                    // source value cleared.
                                    if (this.CurrentPass.VariableAssignmentList.Any((item) => item.IsMappedMeasurementRemoved))
                                    {
                                        foreach (var passVar in this.CurrentPass.VariableAssignmentList)
                                        {
                                            if (passVar.ToVariableName != Constants.AssemblyDescriptionVariableName &&
                                                passVar.ToVariableName != Constants.NotesVariableName)
                                            {
                                                passVar.VariableValue = "0";
                                            }

                                            passVar.IsModified = false;
                                            passVar.FromVariableValue = string.Empty;
                                        }
                                    }

                                    // The takeoff variables of the first primary object and of all
                                    // secondary objects lose their item mapping and their modified
                                    // flags before the pass is deleted.
                                    if (this.CurrentPass.PrimaryTakeoffObjectCollection != null)
                                    {
                                        if (this.CurrentPass.PrimaryTakeoffObjectCollection.Any())
                                        {
                                            foreach (
                                                var tkoPassVar in
                                                    this.CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault()
                                                        .TakeoffVariableCollection)
                                            {
                                                tkoPassVar.IsMappedToAnyItemVariable = false;
                                                tkoPassVar.IsModified = false;
                                            }
                                        }
                                    }
                                    if (this.CurrentPass.SecondaryTakeoffObjectCollection != null)
                                    {
                                        if (this.CurrentPass.SecondaryTakeoffObjectCollection.Any())
                                        {
                                            foreach (var tkoObj in this.CurrentPass.SecondaryTakeoffObjectCollection)
                                            {
                                                foreach (
                                                    var tkoPassVar in
                                                        tkoObj.TakeoffVariableCollection)
                                                {
                                                    tkoPassVar.IsMappedToAnyItemVariable = false;
                                                    tkoPassVar.IsModified = false;
                                                }
                                            }
                                        }
                                    }
                                    // The pass is deleted, new items are added and the assignment
                                    // is marked as modified; the CanEditResourceVariableValue
                                    // binding is raised again.
                                    this.AssignmentManager.DeletePass(true);

                                    this._changeType |= AssignmentChangeType.TkoAdditionOrDeletion;
                                    this.AssignmentManager.AddNewItems();
                                    this.IsModified = true;
                                    this.RaisePropertyChanged(() => this.CanEditResourceVariableValue);
                                    this.OnAssignmentContextChanged();
                                }
                                else if (this.AssignmentManager.DeletePass(true))
                                {
                                    this.IsModified = true;
                                    this.OnAssignmentContextChanged();
                                }
                            }
                        }
                        else
                        {
                            // Without any takeoff objects the values cannot be applied, so the
                            // method returns before the item fill below.
                            this._changeType |= AssignmentChangeType.TkoVarValueChange;
                            if (this.BridgeAssignment.TakeoffObjectCollection == null ||
                                !this.BridgeAssignment.TakeoffObjectCollection.Any())
                            {
                                return;
                            }
                            this.UpdateNewTkoVariableValue(changedvariables);

                            this.UpdateResourceVariableStatus();

                            this.RefreshItemDetails();
                        }
                    }

                    // The mapped item values are filled again after either branch, as long as a
                    // pass remains.
                    if (this.BridgeAssignment.AssignmentPassCollection.Any())
                    {
                        this.ApplyAllChangedItemVariableMappedValue();
                    }
                    this.RaisePropertyChanged(() => this.IsAnyTkoVariableModified);
                    this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
                }
            }
        }


        /// <summary>
        /// Marks the edit as unsaved only on success, but re-evaluates Submit in every case; the
        /// two overrides that follow work the same way.
        /// </summary>
        public override bool SetItemVariableFromManualEntry(int rowIndex, string columnName, string newValue, string oldValue, bool isFillAllColumnEntry)
        {
            var success = base.SetItemVariableFromManualEntry(rowIndex, columnName, newValue, oldValue, isFillAllColumnEntry);

            if (success)
            {
                this.IsModified = true;
            }

            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
            return success;
        }

        public override bool SetItemVariableFromChangedTakeoffValue(int rowIndex, string columnName, string newValue, string oldValue)
        {
            var success = base.SetItemVariableFromChangedTakeoffValue(rowIndex, columnName, newValue, oldValue);

            if (success)
            {
                this.IsModified = true;
            }
            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
            return success;
        }



        public override bool SetItemVariableFromDropObject(int rowIndex, string columnName, TakeoffVariableDto takeoffVariable, string oldValue, bool isDroppedOnHeader, bool hasItems = true, bool appendVariableValue = false)
        {
            var success = base.SetItemVariableFromDropObject(rowIndex, columnName, takeoffVariable, oldValue, isDroppedOnHeader, hasItems, appendVariableValue);

            if (success)
            {
                this.IsModified = true;
            }
            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
            return success;
        }
        #endregion Override Methods

        #region Private Variables

        /// <summary>
        /// Variable data captured when Load submits and reloads, and merged back into the manager
        /// after later edits. Load replaces both collections with empty ones before each load.
        /// </summary>
        private ICollection<EstResVariable> _resourceVariableCollectionInfo;
        private List<NewPassVariableInfo> _updatedAssignmentVariableInfo;

        /// <summary>
        /// Sets IncludeLastPass and registers the licence-change and ProcessingRefresh handlers;
        /// Close removes both handlers.
        /// </summary>
        [ImportingConstructor]
        public ReviewModeAssignmentDetailViewModel(IAssignmentDetailView view)
            : base(view)
        {
            this.IncludeLastPass = true;
            this.LicenseManager.LicenseContextChanged += this.OnLicenseContextChanged;
            this.MessageBusService.RegisterToReceiveMessages<object, bool>("ProcessingRefresh", this.OnProcessingRefresh);
        }

        /// <summary>
        /// The history type cannot be changed in review mode.
        /// </summary>
        public override bool CanChangeAssignmentHistoryType
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Unsaved-edit flag. Edits set it; a refresh reload, a cancel and a close clear it. In
        /// review mode CanSaveAssignment requires it.
        /// </summary>
        public bool IsModified { get; set; }
        #endregion Private Variables

        #region Events


        /// <summary>
        /// Reloads only while an assignment is open, staying on the same pass, and suppresses the
        /// review-node focus request for that reload.
        /// </summary>
        public void OnRefreshCompleted(object sender, NotificationEventArgs e)
        {
            if (this.AssignmentInProgress)
            {
                this.IsModified = false;
                this._disableSendingFocuseNodeRequest = true;
                this.LoadWrapper(this.BridgeAssignment.AssignmentId, this.CurrentPassIndex);

                this.RaisePropertyChanged(() => this.IsAnyTkoVariableModified);
            }
        }

        /// <summary>
        /// Losing the review licence closes the assignment as cancelled.
        /// </summary>
        private void OnLicenseContextChanged(object sender, EventArgs e)
        {
            if (!this.LicenseManager.CanPerformAssignmentReview)
            {
                this.Close(true);
            }
        }


        /// <summary>
        /// Saves the item grid's column widths and reports completion back to the sender with true.
        /// </summary>
        private void OnProcessingRefresh(object sender, NotificationEventArgs<object, bool> e)
        {
            this.ItemDetailsViewModel.SaveColumnWidth();
            e.Completed(true);
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Wraps Load in a progress display, a wait cursor and the assignment-busy flag, and undoes
        /// all three in finally whatever Load returns or throws.
        /// </summary>
        public bool LoadWrapper(string assignmentId, int? passIndex = null)
        {
            var oldCurrentCursor = System.Windows.Forms.Cursor.Current;

            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            progressManager.BeginWaiting(true, false, "Loading Assignment . . .", 5000, "Stop");

            try
            {
                this.ShellService.IsAssignmentBusy = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                return this.Load(assignmentId, passIndex);
            }
            finally
            {
                progressManager.EndWaiting();
                System.Windows.Forms.Cursor.Current = oldCurrentCursor;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
                this.ShellService.IsAssignmentBusy = false;
            }
        }
        /// <summary>
        /// Loads the assignment. When takeoff variables were modified in any pass, it submits all
        /// changes to collect the updated assignment and resource variables, cancels, loads again
        /// and merges the collected values into the fresh load. A failed load or an exception shows
        /// an error, hides the resource grid, closes and returns false.
        /// </summary>
        public bool Load(string assignmentId, int? passIndex = null)
        {
            // Reset on every load, so that merges never use data from a previous assignment.
            this._updatedAssignmentVariableInfo = new List<NewPassVariableInfo>();
            this._resourceVariableCollectionInfo = new System.Collections.ObjectModel.Collection<EstResVariable>();

            string error;

            // Read before the flag and the context are reset, so the suppression applies to this
            // load only.
            var focusingReviewNode = this._disableSendingFocuseNodeRequest || !ApplicationContext.AllowSendingReviewNodeFocusRequest;
            this._disableSendingFocuseNodeRequest = false;
            ApplicationContext.EnableSendingReviewNodeFocusRequest();
            try
            {
                this.AssignmentManager.RootAssignmentViewOperationMode = this.ShellService.RootAssignmentViewOperationMode;
                var success = this.AssignmentManager.Load(assignmentId, passIndex, out error);

                // Some non TKO type variable values are dependent on Tko variable value
                // Hence islands of calculations are possible
                if (success)
                {
                    // If any Tko variable values modified in any pass
                    if (this.TkoVariableModifiedInAnyPass)
                    {
                        // Submit all changes in current mode and get back the updated assignment variable collection
                        this.AssignmentManager.SubmitAllChangesAndGetNewVariableCollection(out this._updatedAssignmentVariableInfo);
                        // Get resource variable collection
                        this._resourceVariableCollectionInfo = this.AssignmentManager.GetAllResourceVariableCollection();
                        // The manager is cancelled so that the second load starts from the
                        // estimate's state before the collected values are merged in.
                        this.AssignmentManager.Cancel();
                        success = this.AssignmentManager.Load(assignmentId, passIndex, out error);
                        if (success)
                        {
                            this.AssignmentManager.MergeUpdatedAssignmentVariableCollection(this._updatedAssignmentVariableInfo, this._resourceVariableCollectionInfo);
                        }
                    }
                }

                // An empty assignment only triggers a warning; loading continues.
                if(this.AssignmentManager.EmptyAssignment)
                {
                    this.MessageService.ShowWarning(System.Windows.Application.Current.MainWindow, "The assignment pass is not submitted to Estimate. Any changes to takeoff variables cannot be processed.", "Warning", false, "");
                }
                // A failed load with no error text gets a generic message.
                if (!success)
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        error = "Error occurred when loading the assignment. Please ensure the record exists in the estimate application.";
                    }

                    this.MessageService.ShowError(System.Windows.Application.Current.MainWindow, error, "Error");
                    this.ViewCore.UpdateResourceVariableGrid(false);
                    this.Close(true);
                    return false;
                }

                // Review state is set only after a successful load, so a failed load leaves these
                // flags unchanged.
                this.IsAssignmentInReviewMode = true;
                this.ShellService.IsAssignmentReviewInProgress = true;
                this.AssignmentInProgress = true;

                if (this.AssignmentManager.BridgeAssignment.ResourceType == ResourceType.Assembly)
                {
                    this.IsAssemblyTakeoffInProgress = true;
                }
                this.DrillDownCommand.RaiseCanExecuteChanged();

                this.ViewCore.UpdateResourceVariableGrid(true);

                // The secondary takeoff panel is shown when any pass has a secondary object.
                if (BridgeAssignment.AssignmentPassCollection.Any((pass) => pass.SecondaryTakeoffObjectCollection.Any()))
                {
                    this.SecondaryTakeoffObjectVisibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.SecondaryTakeoffObjectVisibility = System.Windows.Visibility.Collapsed;
                }
                this.RaisePropertyChanged(() => this.SelectedAssignmentHistoryType);

                ItemDetailsViewModel.IsReadOnly = this.AssignmentManager.IsReadOnly;

                if (passIndex != null)
                {
                    this.GoToPassByIndex(passIndex.Value, true);
                }

                // The item grid is cleared before it is filled again from the assignment's item
                // collection.
                if (this.ItemDetailsViewModel != null && this.ItemDetailsViewModel.ItemDetailCollection != null)
                {
                    this.ItemDetailsViewModel.ItemDetailCollection.Clear();
                }

                this.UpdateFocusingTakeoffObject();
                this.ItemDetailsViewModel.LoadItemDetail(this.BridgeAssignment.ItemDetailCollection, this.AssignmentManager.CurrentResourceType);
                this.UpdateColumnDropDownItemCollection();

                this.OnAssignmentContextChanged();


                // An assignment counts as orphan when no pass has a primary takeoff object; the
                // label is then shown with the standalone message.
                var isOrphanAssignment = !this.BridgeAssignment.AssignmentPassCollection.Any((a) => a.PrimaryTakeoffObjectCollection != null && a.PrimaryTakeoffObjectCollection.Any());
                this.TakeoffObjectWarningMessage = "Standalone Takeoff - Generated from Bridge";
                if (isOrphanAssignment)
                {
                    this.DisplayAssignmentLabel = true;
                }

                // When every resource is a one-time item, a one-time message replaces the
                // standalone text. All is also true for an empty resource collection.
                if (this.BridgeAssignment.ResourceCollection.All((a) => a.IsOneTimeItem))
                {
                    this.DisplayAssignmentLabel = true;
                    if(this.BridgeAssignment.PrimaryTkoCollection.Any())
                    {
                        this.TakeoffObjectWarningMessage = "One Time Item";
                    }
                    else
                    {
                        this.TakeoffObjectWarningMessage = "One Time Item - no measurement";
                    }

                }

                // Check if assignment modified in estimate, show a different warning
                // that doesnt say about clearning takeoff variable or pass updates
                // as estimate takeoff objects  are not updated
                if (this.AssignmentManager.AssignmentModifiedInEstimate)
                {
                    // The warning is queued at ApplicationIdle priority, so it appears after the
                    // dispatcher has handled higher-priority work such as layout. The message is
                    // chosen by whether any takeoff variable is modified at that time.
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke((new Action(() =>
                    {
                        if (this.IsAnyTkoVariableModified)
                        {
                            this.MessageService.ShowWarning(System.Windows.Application.Current.MainWindow, Messages.W2095, "Error", false, "");
                        }
                        else
                        {
                            this.MessageService.ShowWarning(System.Windows.Application.Current.MainWindow, Messages.W2094, "Error", false, "");
                        }
                    })), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }

                if (this.CurrentPass != null)
                {
                    // Describes the assignment and its first primary takeoff object for the focus
                    // request sent below.
                    var reviewAssignmentRequestInfo = new ReviewAssignmentRequestInfo
                    {
                        AssignmentId = this.BridgeAssignment.AssignmentId,
                        PrimaryTko = this.CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault(),
                    };

                    if (reviewAssignmentRequestInfo.PrimaryTko != null)
                    {
                        // Set the focussing Tko 
                        this.UpdateSelectedTakeoffObjectCollection(
                            this.CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault(), true);
                    }

                    // The request is sent only when neither the refresh flag nor the application
                    // context suppressed focusing.
                    if (!focusingReviewNode)
                    {
                        this.MessageBusService.SendMessage("ReviewItemRequested", new NotificationEventArgs<ReviewAssignmentRequestInfo>(reviewAssignmentRequestInfo));
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                this.Logger.LogError(ex);


                error = "Error occurred when loading the assignment. The record is corrupted and cannot be opened.";

                this.MessageService.ShowError(System.Windows.Application.Current.MainWindow, error, "Error");
                this.ViewCore.UpdateResourceVariableGrid(false);
                this.Close(true);
                return false;
            }
        }

        /// <summary>
        /// Hands the change mask accumulated since the last cancel to the submitted event.
        /// </summary>
        protected override AssignmentSubmittedEventArgs GetAssignmentSubmittedEventArgs(BridgeAssignment assignment)
        {
            return new AssignmentSubmittedEventArgs(this._changeType, assignment, false);
        }


        /// <summary>
        /// Acts only for an assembly takeoff whose new name differs from the first resource's
        /// description, using a case-sensitive ordinal comparison. The manager saves the current
        /// pass's description value. A non-empty result becomes the modified description; an empty
        /// result shows an error and restores the description variable to the resource's
        /// description.
        /// </summary>
        public override bool SaveCurrentAssemblyName(string newValue)
        {
            if (!this.AssignmentInProgress)
            {
                return false;
            }
            if (this.BridgeAssignment.ResourceCollection == null || !this.BridgeAssignment.ResourceCollection.Any())
            {
                return false;
            }
            var resource = this.BridgeAssignment.ResourceCollection.First();
            if (IsAssemblyTakeoffInProgress && !string.Equals(newValue, resource.Description))
            {
                string error;
                var newResourceDescription = this.AssignmentManager.SaveCurrentAssemblyName(resource.ResourceId, this.CurrentPass.DescriptionVariable.VariableValue, out error);
                if (!string.IsNullOrEmpty(newResourceDescription))
                {
                    resource.ModifiedDescription = newResourceDescription;
                    resource.AppendedDescription = string.Empty;
                    this.CurrentPass.DescriptionVariable.VariableDisplayValue = newResourceDescription;
                    this.CurrentPass.DescriptionVariable.AppendedVariableValue = string.Empty;

                    // IsModified is set here only when no takeoff variable is modified.
                    if (!this.IsAnyTkoVariableModified)
                    {
                        this.IsModified = true;
                    }

                    this._changeType |= AssignmentChangeType.ReferenceValueChange;
                    this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
                    return true;
                }
                else
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        error = "The save operation failed.";
                    }

                    this.MessageService.ShowError(error, "Error");

                    this.CurrentPass.DescriptionVariable.VariableValue = resource.Description;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Closing is never blocked in review mode.
        /// </summary>
        public override bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// After the base close it clears the in-progress and modified flags, removes the handlers
        /// added in the constructor and shows the navigation pane again.
        /// </summary>
        public override void Close(bool isCancelled = true)
        {
            base.Close(isCancelled);
            this.ShellService.IsAssignmentInProgress = false;
            this.AssignmentInProgress = false;
            this.IsModified = false;
            this.MessageBusService.UnregisterToReceiveMessages<object, bool>("ProcessingRefresh", this.OnProcessingRefresh);
            this.LicenseManager.LicenseContextChanged -= this.OnLicenseContextChanged;
            this.ShellService.ShowNavigationPane();
        }

        /// <summary>
        /// A notes edit sets its own bit in the change mask. It marks the edit as unsaved only when
        /// no takeoff variable is modified, and always re-evaluates Submit.
        /// </summary>
        protected internal override void OnNotesModified(string oldValue, string newValue)
        {
            base.OnNotesModified(oldValue, newValue);
            this._changeType |= AssignmentChangeType.NotesModified;
            if (!this.IsAnyTkoVariableModified)
            {
                this.IsModified = true;
            }
            this.SubmitAssignmentCommand.RaiseCanExecuteChanged();
        }
        #endregion Methods
        #endregion
    }
}
