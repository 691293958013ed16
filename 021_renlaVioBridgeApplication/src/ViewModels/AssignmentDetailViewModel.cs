/*
 * Runs the assignment detail screen: starting, cancelling and saving an assignment, adding new,
 * one-time and secondary items, and keeping the view, the shell service and the commands in step
 * with the assignment manager. Most actions first change the assignment manager's state and then
 * call OnAssignmentContextChanged, which copies that state to the shell service, sends bus
 * messages, re-queries commands, raises property changes and redraws the view grids. Save runs a
 * chain of checks, shows an error and returns false at the first failing check, and only then
 * calls SaveAssignment to persist and reset the local state. Cancel and save both show a wait
 * cursor and pump pending window messages, then restore the cursor. The selected takeoff
 * dictionary, the current assembly tree id and the drill-down request id are shared by these paths
 * and are reset when an assignment is cancelled or saved.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Threading;
    using renlaVio.Bridge.Common.Properties;
    using renlaVio.Bridge.Application.Services;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.Core.License;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.Core.Services;
    using renlaVio.Bridge.DataProvider;
    using renlaVio.Bridge.EstimatingInterface;
    using renlaVio.Bridge.Infrastructure.Logging;
    using renlaVio.Bridge.TakeoffInterface;

    using Infrastructure;

    using Microsoft.Win32;

    using Application = System.Windows.Forms.Application;
    using MouseEventArgs = System.Windows.Input.MouseEventArgs;

    using renlaVio.Bridge.Core.Extensions;

    /// <summary>
    /// Represents the controller class associated with Assignment View.
    /// </summary>
    [Export(typeof(AssignmentDetailViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        /// <summary>
        /// Item details view model
        /// </summary>
        private ItemDetailsViewModel _itemDetailsViewModel;

        /// <summary>
        /// The _one time item in progress.
        /// </summary>
        private bool _oneTimeItemInProgress;

        /// <summary>
        /// If any request raiseVariableAssignmentListChangedEvent then this flag will be set to true.Once the all request is executed then wait for 100ms and fire raiseVariableAssignmentListChangedEvent and set the flag to false.
        /// </summary>
        private bool _raiseVariableAssignmentListChangedEventRequestInQueue;

        /// <summary>
        /// The current assembly resource tree id.
        /// </summary>
        private int _currentAssemblyResourceTreeId;

        /// <summary>
        /// The is assembly takeoff in progress.
        /// </summary>
        private bool _isAssemblyTakeoffInProgress;

        /// <summary>
        /// The _is est resource grid header in edit mode.
        /// </summary>
        private bool _isEstResourceGridHeaderInEditMode;

        /// <summary>
        /// The secondary takeoff object visibility.
        /// </summary>
        private Visibility _secondaryTakeoffObjectVisibility;

        /// <summary>
        /// The _measurement items.
        /// </summary>
        private ObservableCollection<BridgeAssignmentTakeoffObject> _measurementItems;

        /// <summary>
        /// The _selected takeoff object.
        /// </summary>
        private BridgeAssignmentTakeoffObject _selectedTakeoffObject;

        /// <summary>
        /// Stores selected takeoff objects.
        /// Dictionary key is resourceItemTreeId.
        /// </summary>
        private Dictionary<int, BridgeAssignmentTakeoffObject> _selectedTakeoffObjectCollection;

        /// <summary>
        /// The _last focussed tko.
        /// </summary>
        private BridgeAssignmentTakeoffObject _lastFocussedTko;

        /// <summary>
        /// The _current grab request.
        /// </summary>
        private TkoGrabRequestInfo _currentGrabRequest;

        /// <summary>
        /// The _assignment in progress.
        /// </summary>
        private bool _assignmentInProgress;

        /// <summary>
        /// The _assignment history type collection.
        /// </summary>
        private ObservableCollection<Core.Model.AssignmentHistoryType> _assignmentHistoryTypeCollection;

        /// <summary>
        /// The _is assignment in review mode.
        /// </summary>
        private bool _isAssignmentInReviewMode;

        /// <summary>
        /// The is editing resource variable failed.
        /// </summary>
        private bool _isEditingResourceVariableFailed;

        /// <summary>
        /// The _is editing item detail failed.
        /// </summary>
        private bool _isEditingItemDetailFailed;

        /// <summary>
        /// The _display assignment label.
        /// </summary>
        private bool _displayAssignmentLabel;

        /// <summary>
        /// The takeoff object warning message.
        /// </summary>
        private string _takeoffObjectWarningMessage;

        /// <summary>
        /// Assignment helper object.
        /// </summary>
        private AssignmentHelper _assignmentHelper;

        private Core.Services.IAssignmentHistoryService _assignmentHistoryService;

        /// <summary>
        /// Stores the number of secondary trace request raised.
        /// </summary>
        private int _secondaryTraceRequestCount;

        /// <summary>
        /// Gets or sets the cancel assignment command.
        /// </summary>
        public DelegateCommand CancelAssignmentCommand { get; set; }

        /// <summary>
        /// Gets or sets the submit assignment command.
        /// </summary>
        public DelegateCommand SubmitAssignmentCommand { get; set; }

        /// <summary>
        /// Gets or sets the add notes command.
        /// </summary>
        public DelegateCommand AddNotesCommand { get; set; }

        /// <summary>
        /// Gets a value indicating whether can cancel assignment.
        /// </summary>
        private bool CanCancelAssignment
        {
            get
            {
                // The local in-progress flag is checked first; the manager is only asked when that
                // flag is false, so a locally started assignment can always be cancelled.
                return this.AssignmentInProgress || this.AssignmentManager.CanCancelAssignment();
            }
        }

        /// <summary>
        /// Gets a value indicating whether can save assignment.
        /// </summary>
        protected virtual bool CanSaveAssignment
        {
            get
            {
                // This check depends only on the manager; derived view models may override it to
                // add their own conditions.
                return this.AssignmentManager.CanSaveAssignment();
            }
        }

        /// <summary>
        /// The initialize new assignment.
        /// </summary>
        protected void InitializeNewAssignment()
        {
            // Notes are cleared before the manager sets up the new assignment, so the empty value
            // becomes part of the new assignment state.
            AssignmentManager.Notes = string.Empty;
            // Uses -1, the same value that cancel writes, for the last drill-down takeoff request.
            _lastRequestedTkoForDrillDown = -1;
            AssignmentManager.InitializeNewAssignment();
            // The item details view model or its collection can be null here, so the clear is
            // guarded.
            if (ItemDetailsViewModel != null && ItemDetailsViewModel.ItemDetailCollection != null)
            {
                ItemDetailsViewModel.ItemDetailCollection.Clear();
            }

            // The secondary trace request counter starts from zero for each new assignment.
            _secondaryTraceRequestCount = 0;
            this.ViewCore.LoadNewAssignmentState();
            this.AssignmentInProgress = false;
            // Runs last, so commands and bound properties are re-evaluated against the state set
            // up above.
            this.OnAssignmentContextChanged();
        }

        /// <summary>
        /// The on assignment context changed.
        /// </summary>
        protected void OnAssignmentContextChanged()
        {
            // The shell's assembly id is cleared first and is set again below only when the
            // manager still reports an assignment in progress.
            ShellService.CurrentAssemblyResourceId = string.Empty;
            this.ViewCore.RefreshPrimaryMeasurements();
            this.ViewCore.RefreshResources();
            if (this.CurrentPass != null)
            {
                // Makes the current pass raise its variable list change, so listeners reload the
                // variables of whichever pass is now current.
                this.CurrentPass.RaiseVariableAssignmentListChangedEvent();
            }

            // The shell flag always mirrors the manager after each context change, whether it is
            // now true or false.
            ShellService.IsAssignmentInProgress = AssignmentManager.IsAssignmentInProgress;
            if (ShellService.IsAssignmentInProgress)
            {
                ShellService.CurrentAssemblyResourceId = AssignmentManager.CurrentAssemblyResourceId;
                // The activation message is sent on every context change while an assignment is in
                // progress, not only the first time.
                MessageBusService.SendMessage("AssignmentActivated", new NotificationEventArgs());
            }


            // Each pass, notes and submit command re-queries its CanExecute, because the pass
            // count and the progress state may have changed.
            GoToFirstPassCommand.RaiseCanExecuteChanged();
            GoToLastPassCommand.RaiseCanExecuteChanged();
            GoToNextPassCommand.RaiseCanExecuteChanged();
            GoToPreviousPassCommand.RaiseCanExecuteChanged();
            DeletePassCommand.RaiseCanExecuteChanged();
            AddNotesCommand.RaiseCanExecuteChanged();
            AddPassCommand.RaiseCanExecuteChanged();
            SubmitAssignmentCommand.RaiseCanExecuteChanged();
            this.RaisePropertyChanged(() => SelectedAssignmentHistoryType);
            // Item details are read-only whenever the manager marks the assignment read-only or
            // the view is in review mode.
            this.ItemDetailsViewModel.IsReadOnly = AssignmentManager.IsReadOnly || IsAssignmentInReviewMode;
            
            DrillDownCommand.RaiseCanExecuteChanged();
            RaisePropertyChanged(() => CanAddNotes);
            RaisePropertyChanged(() => IsNotesNotEmpty);
            RaisePropertyChanged(() => PageInfo);
            RaisePropertyChanged(() => SubmittedPassCount);
            RaisePropertyChanged(() => CurrentPass);
            RaisePropertyChanged(() => CanChangeAssignmentHistoryType);
            RaisePropertyChanged(() => CanDisplayPaginator);
            RaisePropertyChanged(() => IsReadOnly);
            CancelAssignmentCommand.RaiseCanExecuteChanged();
            
                
            // The resource variable grid is shown only when the current pass has at least one
            // variable assignment; statuses are updated first so the grid displays current values.
            if (this.CurrentPass != null && this.CurrentPass.VariableAssignmentList != null && this.CurrentPass.VariableAssignmentList.Any())
            {
                UpdateResourceVariableStatus();
                ViewCore.UpdateResourceVariableGrid(true);
            }
            else
            {
                ViewCore.UpdateResourceVariableGrid(false);
            }

            // Resources are refreshed again after the grid has been shown or hidden, so the
            // resource panel matches the final grid state.
            ViewCore.RefreshResources();
            this.UpdateFocusingTakeoffObject();
        }

        /// <summary>
        /// The cancel assignment.
        /// </summary>
        /// <param name="force">
        /// The force.
        /// </param>
        protected virtual void CancelAssignment(bool force = false)
        {
            // The old cursor is kept and restored at the end of the method.
            var oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            Application.UseWaitCursor = true;
            // DoEvents pumps pending window messages so the wait cursor is painted before the
            // cancel work runs.
            Application.DoEvents();
            // The secondary takeoff panel and the resource variable grid are hidden in both
            // branches below.
            this.SecondaryTakeoffObjectVisibility = Visibility.Collapsed;
            this.ViewCore.UpdateResourceVariableGrid(false);
          
            this.ViewCore.SaveAssignmentPanelControlsWidth();
            // Pending item grid edits are committed, but the result is not checked, so cancel goes
            // on even if the commit fails.
            this.CommitItemVarPendingChanges();
            // The single bar evaluates both operands; the full reset runs when the local flag is
            // set or when force is true, and force is passed on to the manager.
            if (this.AssignmentInProgress | force)
            {
                // A fresh error list replaces the item variable initialization errors collected
                // for the cancelled assignment.
                this._itemVariableInitializationErrors = new List<string>();
                this.IsAssemblyTakeoffInProgress = false;
                this.AssignmentManager.Notes = string.Empty;
                this.AssignmentManager.Cancel(force);
                this.AssignmentInProgress = false;
                ShellService.IsAssignmentInProgress = false;
                this.RaisePropertyChanged(() => SelectedAssignmentHistoryType);
                this.MessageBusService.SendMessage(MessageTokens.AssignmentCancelled, new NotificationEventArgs());
                // Zero is written to the assembly tree id, and the drill-down id and takeoff
                // selection are reset, so the next assignment starts with no leftover selection.
                this._currentAssemblyResourceTreeId = 0;
                this._lastRequestedTkoForDrillDown = -1;
                this._selectedTakeoffObjectCollection.Clear();
            }
            else
            {
                // When nothing is in progress locally and force is false, only the shell flag, the
                // manager and the cancel message are handled; local fields keep their values.
                ShellService.IsAssignmentInProgress = false;
                this.AssignmentManager.Cancel(false);
                this.MessageBusService.SendMessage(MessageTokens.AssignmentCancelled, new NotificationEventArgs());
            }

            // The item details view model is notified in both branches, after the manager has
            // cancelled.
            this.ItemDetailsViewModel.OnAssignmentCancelled();
            Cursor.Current = oldCursor;
            Application.UseWaitCursor = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Sets the last accessed Est variable.
        /// </summary>
        /// <param name="variableName">In-complete variable name.</param>
        public void SetLastAccessedEstVariable(string variableName)
        {
            // Does nothing when there is no current pass.
            if (CurrentPass != null)
            {
                // Turns off moving to the next variable and records the given name as the last
                // accessed variable of the pass.
                CurrentPass.MoveToNextVariable = false;
                CurrentPass.LastAccessedVariableName = variableName;
            }
        }

        /// <summary>
        /// The save.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public virtual bool Save(bool checkForLastUnSavedPass = false)
        {
            // The wait cursor is set here; the finally block below restores it on every exit,
            // including early returns and exceptions.
            var oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            Application.UseWaitCursor = true;
            Application.DoEvents();
            try
            {
                // Pending resource variable edits must commit before anything else; on failure
                // save stops with false and nothing is validated.
                if (!this.CommitResourceVarPendingChanges())
                {
                    return false;
                }
                // While the estimate resource grid header is being edited, the description
                // variable value of the current pass is saved as the assembly name; this requires
                // CurrentPass to be set.
                if (this.IsEstResourceGridHeaderInEditMode)
                {
                    this.SaveCurrentAssemblyName(this.CurrentPass.DescriptionVariable.VariableValue);
                }

                // Pending item grid edits are committed next; a failed edit stops the save.
                if (!this.CommitItemVarPendingChanges())
                {
                    return false;
                }

                if (!AssignmentManager.CanSaveAssignment())
                {
                    Cursor.Current = oldCursor;
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                    return false;
                }

                // Bus notifications named Validation1, Validation2 and Validation3 mark how far
                // the save checks have got.
                MessageBusService.NotifyMethodInvocation("SaveAssignment.Validation1");

                // Any invalid resource variable mapping blocks the save with E056.
                if (BridgeAssignment.InvalidResourceVariableMappingExists())
                {
                    MessageService.ShowError(Messages.E056);
                    Cursor.Current = oldCursor;
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                    return false;
                }
                
                // In an operation mode that carries either review flag (full or semi automatic),
                // item values are not compared with their mapped takeoff values; in every other
                // mode they are.
                var allowEmptyItemDetails = !(ShellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment) || ShellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment));
                // Filled by the check below with column names that go into E076, joined with a
                // comma and space; for example, columns A and B give "A, B".
                List<string> mappedColumnsWithCompleteValues;
                if (!BridgeAssignment.IsItemDetailMappingValidInAllPasses(
                    AssignmentManager.Columns,
                    allowEmptyItemDetails,
                    null,
                    out mappedColumnsWithCompleteValues))
                {
                    MessageService.ShowError(string.Format(Messages.E076, string.Join(", ", mappedColumnsWithCompleteValues)));
                    Cursor.Current = oldCursor;
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                    return false;
                }

                // Assembly description and notes mappings are checked across all passes; review
                // mode is passed so the checks can apply its rules.
                if (!BridgeAssignment.IsAssemblyDescriptionMappingValidInAllPasses(this.IsAssignmentInReviewMode))
                {
                    MessageService.ShowError(Messages.E101);
                    Cursor.Current = oldCursor;
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                    return false;
                }

                if (!BridgeAssignment.IsNotesMappingValidInAllPasses(this.IsAssignmentInReviewMode, this.AssignmentManager.Notes))
                {
                    MessageService.ShowError(Messages.E104);
                    Cursor.Current = oldCursor;
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                    return false;
                }

                // The unsaved pass warning needs the caller to ask for it, unsaved passes in the
                // manager, at least one pass in the assignment, and the user setting turned on.
                if (checkForLastUnSavedPass)
                {
                    if (AssignmentManager.HasUnSavedPasses 
                        && AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count > 0
                        && BridgeContext.Instance.BridgeSettings.User.ShowWarningForUnSavedPass)
                    {
                        var confirmResult = MessageService.ShowWarning(
                            this,
                            Messages.W043,
                            "Warning",
                            true,
                            string.Empty,
                            MessageBoxButton.YesNo);

                        // Answering No to W043 stops the save.
                        if (!confirmResult)
                        {
                            Cursor.Current = oldCursor;
                            Application.UseWaitCursor = false;
                            Application.DoEvents();
                            return false;
                        }

                        // When the user ticks the do-not-show option, the user setting is turned
                        // off, so later saves skip this warning.
                        if (MessageService.IsDoNotShowMessageOptionSelected)
                        {
                            BridgeContext.Instance.BridgeSettings.User.ShowWarningForUnSavedPass = false;
                        }
                    }
                }
                MessageBusService.NotifyMethodInvocation("SaveAssignment.Validation2");

                // An item-type assignment with no items cannot be saved; the finally block
                // restores the cursor on this return.
                if (this.AssignmentManager.CurrentResourceType == ResourceType.Item && !this.AssignmentManager.HasItems())
                {
                    this.MessageService.ShowError(Messages.E100);
                    return false;
                }

                // Three quantity cases: no quantities outside review mode asks the user, no
                // quantities in review mode fixes zero quantities without asking, and quantities
                // not yet generated asks with W075.
                if (!this.AssignmentManager.HasQuantities() && !this.IsAssignmentInReviewMode)
                {
                    var result = MessageService.ShowYesNoQuestion(this, Messages.W029, "Generate items", false, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.No)
                    {
                        Cursor.Current = oldCursor;
                        Application.UseWaitCursor = false;
                        Application.DoEvents();
                        return false;
                    }

                    // The wait cursor is set again after the question dialog, so it shows during
                    // the save that follows.
                    Cursor.Current = Cursors.WaitCursor;
                    Application.UseWaitCursor = true;
                    Application.DoEvents();
                }
                else if (!this.AssignmentManager.HasQuantities() && this.IsAssignmentInReviewMode)
                {
                    // In review mode with the manual resource type set to Item, WBS values are
                    // cleared for items whose quantity is zero before the zero-quantity variables
                    // are refreshed.
                    if (this.ShellService.ResourceTypeInManualMode == ResourceType.Item)
                    {
                        this.AssignmentManager.ClearWBSValuesForItemsIfQuantityIsZero();
                    }

                    this.AssignmentManager.RefreshZeroQuantityItemVariables(true);
                    Cursor.Current = Cursors.WaitCursor;
                    Application.UseWaitCursor = true;
                    Application.DoEvents();
                }
                else if (!this.AssignmentManager.HasQuantitiesGenerated() && !this.AssignmentManager.IsQuantityClearedFromDeletedMeasurement)
                {
                    var result = this.MessageService.ShowYesNoQuestion(this, Messages.W075, "Generate items", false, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.No)
                    {
                        Cursor.Current = oldCursor;
                        Application.UseWaitCursor = false;
                        Application.DoEvents();
                        return false;
                    }
                }

                MessageBusService.NotifyMethodInvocation("SaveAssignment.Validation3");

                // Runs only after every check above has passed or been confirmed.
                var saveAssignmentResult = SaveAssignment();

                if (saveAssignmentResult)
                {
                    // The assembly takeoff flag is cleared only after a successful save.
                    IsAssemblyTakeoffInProgress = false;
                }

                return saveAssignmentResult;
            }
            catch (DbException ex)
            {
                throw ex;
            }
            catch (Exception exception)
            {
                this.Logger.LogError(exception);
                this.MessageService.ShowError(Messages.E025);
                return false;
            }
            finally
            {
                Cursor.Current = oldCursor;
                Application.UseWaitCursor = false;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The save assignment.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool SaveAssignment()
        {
            // The history type selected in the view is copied to the assignment before the manager
            // saves, so it is stored with it.
            this.BridgeAssignment.AssignmentHistoryType = this.SelectedAssignmentHistoryType;
            string errorMessage;
            // The second argument is true only outside review mode.
            var result = AssignmentManager.SaveAssignment(out errorMessage, !this.IsAssignmentInReviewMode);
            // IsNotesNotEmpty is raised whether or not the save succeeded.
            RaisePropertyChanged(() => IsNotesNotEmpty);
            if (!result)
            {
                // The manager's error message is shown as it is, and local state is left
                // unchanged.
                this.MessageService.ShowError(errorMessage);
                return false;
            }
            this.RaisePropertyChanged(() => SelectedAssignmentHistoryType);
            ShellService.IsAssignmentInProgress = false;
            _itemVariableInitializationErrors = new List<string>();
            this.AssignmentInProgress = false;
            // Subscribers get the submitted event built from the manager's assignment after the
            // local progress flags are cleared.
            MessageBusService.SendMessage("AssignmentSubmitted", new NotificationEventArgs<AssignmentSubmittedEventArgs>(GetAssignmentSubmittedEventArgs(AssignmentManager.BridgeAssignment)));
            this._currentAssemblyResourceTreeId = 0;
            this.ViewCore.UpdateResourceVariableGrid(false);
            this.ItemDetailsViewModel.OnAssignmentSaved();
            // The takeoff selection dictionary is cleared, and the panel widths are saved as the
            // last step.
            _selectedTakeoffObjectCollection.Clear();
            this.ViewCore.SaveAssignmentPanelControlsWidth();
            return true;
        }

        /// <summary>
        /// Updates the modified takeoff variable.
        /// </summary>
        /// <param name="doForAllPass">
        /// Whether the update is done for all passes.
        /// </param>
        public virtual void UpdateModifiedTakeoffVariable(bool doForAllPass = false)
        {
        }

        /// <summary>
        /// Updates the variable values of a new takeoff object.
        /// </summary>
        /// <param name="variableAssignmentCollection">
        /// The variable assignment collection.
        /// </param>
        /// <returns>
        /// The pass variable update result.
        /// </returns>
        public virtual PassVariableUpdateResult UpdateNewTkoVariableValue(IEnumerable<VariableAssignment> variableAssignmentCollection)
        {
            // The base version reports success without reading the collection; derived view models
            // can override it.
            return new PassVariableUpdateResult { Sucess = true };
        }

        #region Item View
        /// <summary>
        /// Gets or sets the item details view model
        /// </summary>
        public ItemDetailsViewModel ItemDetailsViewModel
        {
            get
            {
                return this._itemDetailsViewModel;
            }

            set
            {
                // Raises the change for ItemDetailsView rather than this property, because the
                // view is read through this view model.
                this._itemDetailsViewModel = value;                
                this.RaisePropertyChanged(() => ItemDetailsView);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether has select at takeoff items.
        /// </summary>
        public bool HasSelectAtTakeoffItems { get; set; }

        /// <summary>
        /// Gets the item details view from the view model
        /// </summary>
        public IView ItemDetailsView
        {
            get
            {
                // Returns null until an item details view model is set.
                if (this.ItemDetailsViewModel == null)
                {
                    return null;
                }

                return this.ItemDetailsViewModel.View;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether one time item in progress.
        /// </summary>
        public bool OneTimeItemInProgress
        {
            get
            {
                return this._oneTimeItemInProgress;
            }

            set
            {
                this._oneTimeItemInProgress = value;
                RaisePropertyChanged(() => OneTimeItemInProgress);
            }
        }

        /// <summary>
        /// The commit item variable pending changes.
        /// </summary>
        /// <returns>The commit item variable pending changes.</returns>
        private bool CommitItemVarPendingChanges()
        {
            // The failure flag is reset before the grid commit and read after it, so a handler
            // that sets it during the commit makes this return false.
            this._isEditingItemDetailFailed = false;
            // When the view does not implement IItemDetailsView, nothing is committed and the
            // method returns true; ItemDetailsViewModel itself must not be null.
            var itemDetailView = this.ItemDetailsViewModel.View as IItemDetailsView;
            if (itemDetailView != null)
            {
                itemDetailView.CommitAnyPendingInItemDetailGrid();
            }

            if (this._isEditingItemDetailFailed)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The on add new item.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public void OnAddNewItem(object sender, NotificationEventArgs e)
        {                                                                      
            string message;

            // The manager's message is shown as a warning even when the item was added.
            var result = this.AssignmentManager.AddItem(out message);
            if (!string.IsNullOrEmpty(message))
            {
                this.MessageService.ShowWarning(message);
            }

            // Only a successful add marks the assignment as in progress and refreshes the screen.
            if (result)
            {
                this.AssignmentInProgress = true;
                this.OnAssignmentContextChanged();
            }
        }

        /// <summary>
        /// Checks the takeoff with an empty name and ResourceType.None, then reports the outcome
        /// through the Completed callback, which is invoked once in either branch with true or
        /// false.
        /// </summary>
        public void OnAddSecondaryMeasurementRequestReceived(object sender, NotificationEventArgs<BridgeAssignmentTakeoffObject, bool> e)
        {
            if (this.CanAddSecondaryTko(e.Data, string.Empty, ResourceType.None))
            {
                this.AddSecondaryTko(e.Data);
                e.Completed.Invoke(true);
            }
            else
            {
                e.Completed.Invoke(false);
            }
        }

        /// <summary>
        /// The on one time item received.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public void OnOneTimeItemReceived(object sender, NotificationEventArgs<OneTimeItemRequest> e)
        {
            // In manual root mode the resource type comes from the manual-mode setting; otherwise
            // the manager's current type is used.
            var resourceType = ShellService.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Manual ? ShellService.ResourceTypeInManualMode : this.AssignmentManager.CurrentResourceType;
            try
            {
                if (e.Data.Tko != null)
                {
                    // Without the multiple-engine license, a takeoff that fails the
                    // multiple-source check stops the request with E061.
                    if (LicenseManager.CanUseMultiplrenlaVioEngines == false && BridgeAssignment.IsTkoFromMultipleSourceNotAdded(e.Data.Tko) == false)
                    {
                        MessageService.ShowError(Messages.E061);
                        return;
                    }

                    // If the user cannot access the takeoff, W103 still lets them go on by
                    // answering Yes; otherwise the request ends here.
                    var isOperationContinue = CheckIfUserCanAccessTko(new List<BridgeAssignmentTakeoffObject> { e.Data.Tko });
                    if (!isOperationContinue)
                    {
                        isOperationContinue = MessageService.ShowWarning(this, Messages.W103, "Warning", false, string.Empty, MessageBoxButton.YesNo);
                    }

                    if (!isOperationContinue)
                    {
                        return;
                    }
                }

                EstRowData selectedRowData = null;
                string description = string.Empty;
                double defaultQuantity = 0;
                string defaultUnit = string.Empty;
                // Quantity, unit and description defaults come from the takeoff; the description
                // uses the original description and falls back to the takeoff type id when that is
                // empty.
                if (e.Data != null && e.Data.Tko != null)
                {
                    defaultQuantity = e.Data.Tko.DefaultQuantityValue;
                    defaultUnit = e.Data.Tko.DefaultUnit;
                    description = !string.IsNullOrEmpty(e.Data.Tko.OriginalDescription)
                                     ? e.Data.Tko.OriginalDescription
                                     : e.Data.Tko.TkoTypeId;
                }

                if (e.Data != null)
                {
                    if (e.Data.ResourceItemTreeRecord != null)
                    {
                        selectedRowData = e.Data.ResourceItemTreeRecord.RowData;
                    }
                }

                // Without a tree record in the request, the row data of the focused resource item
                // node is used; it stays null if neither exists.
                if (selectedRowData == null)
                {
                    if (this.ShellService.FocussedResourceItemNode != null)
                    {
                        selectedRowData = this.ShellService.FocussedResourceItemNode.RowData;
                    }
                }

                string errorMessage;
                var item = this.AssignmentManager.AddOneTimeItem(selectedRowData,
                                            resourceType,
                                            this.ItemDetailsViewModel.SelectedPhase,
                                            description,
                                            defaultUnit,
                                            defaultQuantity,
                                            e.Data.SupressUI,
                                            out errorMessage);
                // The error message is shown as a warning, and an item may still be returned.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageService.ShowWarning(errorMessage);
                }

                if (item != null)
                {
                    if (e.Data.Tko != null)
                    {
                        // With the user preference for one-time items set, the history type
                        // becomes fully automatic before the takeoff is added.
                        if (BridgeSettings.User.AssignmentPreference.DefaultOnetimeItemToFulAutoMode)
                        {
                            this.SelectedAssignmentHistoryType = Common.AssignmentHistoryType.FullyAutomatic;
                        }

                        // The request's takeoff is added as the primary takeoff, with null for the
                        // second argument.
                        this.AddPrimaryAndSecondaryTko(e.Data.Tko, null);
                    }

                    this.AssignmentInProgress = true;
                    this.OnAssignmentContextChanged();
                    // Only items that are not one-time items have their history type checked, and
                    // a cancel result forces the assignment to be cancelled.
                    if (!item.IsOnetimeItem)
                    {
                        if (this.ValidateSelectedAssignmentHistoryType(this.SelectedAssignmentHistoryType) == HistoryValidationResult.CancelAssignment)
                        {
                            CancelAssignment(true);
                        }
                    }
                }
            }
            catch (EstimateEngineException est)
            {
                // Estimate engine failures are logged, shown with the exception message or E020
                // when it is empty, and the assignment is force-cancelled.
                this.Logger.LogError(est);
                var errorMessage = est != null && !string.IsNullOrEmpty(est.Message) ? est.Message : Messages.E020;
                this.MessageService.ShowError(errorMessage);
                this.CancelAssignment(true);
            }
        }

        /// <summary>
        /// The validate item detail.
        /// </summary>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="columnName">
        /// The column name.
        /// </param>
        /// <param name="isFillAllColumnEntry">
        /// The is fill all column entry.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool ValidateItemDetail(int rowIndex, string columnName, bool isFillAllColumnEntry)
        {
            // A null collection or a row index past the end counts as valid; for example, with 3
            // rows, index 3 is greater than 2 and returns true.
            if (this.BridgeAssignment.ItemDetailCollection == null || rowIndex > this.BridgeAssignment.ItemDetailCollection.Count - 1)
            {
                return true;
            }

            // Finds a variable in that row whose target name matches the column case-insensitively
            // and that has an error.
            var variableAssignment =
                this.BridgeAssignment.ItemDetailCollection[rowIndex].VariableAssignmentList.FirstOrDefault(
                    variable => string.Equals(columnName, variable.ToVariableName, StringComparison.InvariantCultureIgnoreCase) && variable.HasError);

            if (variableAssignment == null)
            {
                return true;
            }

            // A single edit shows E065 at once; during a fill-all entry the message is added to
            // the shared ErrorMessages collection instead of being shown.
            if (!isFillAllColumnEntry)
            {
                this.MessageService.ShowError(Messages.E065);
                return false;
            }

            // The shared error collection is created the first time it is needed.
            if (this.ApplicationContext.ErrorMessages == null)
            {
                this.ApplicationContext.ErrorMessages = new Collection<string>();
            }

            this.ApplicationContext.ErrorMessages.Add(Messages.E065);
            return false;
        }

        #endregion

        /// <summary>
        /// The update column drop down item collection.
        /// </summary>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <param name="variableValue">
        /// The variable value.
        /// </param>
        [ObsoleteAttribute]
        public void UpdateColumnDropDownItemCollection(string fieldName, string variableValue)
        {
            // Acts only when the item field schema has columns, and only on a drop-down column
            // whose field name matches case-insensitively.
            if (this.ItemDetailsViewModel.ItemFieldSchemaCollection != null
                && this.ItemDetailsViewModel.ItemFieldSchemaCollection.Any())
            {
                var itemFieldSchema =
                    this.ItemDetailsViewModel.ItemFieldSchemaCollection.FirstOrDefault(
                        column =>
                        string.Equals(column.FieldName, fieldName, StringComparison.InvariantCultureIgnoreCase)
                        && column.EditControl == ItemVariableFieldType.DropDownList);
                if (itemFieldSchema != null)
                {
                    // Blank or whitespace values are never added.
                    if (string.IsNullOrWhiteSpace(variableValue))
                    {
                        return;
                    }

                    // Ids are compared exactly, so a value is added once; for example, a new value
                    // X adds an entry whose Id, Name and Description are all X.
                    if (
                        itemFieldSchema.ColumnDropDownItemCollection.All(column => column.Id != variableValue))
                    {
                        itemFieldSchema.ColumnDropDownItemCollection.Add(
                            new ComboboxItem { Id = variableValue, Name = variableValue, Description = variableValue });
                    }
                }
            }
        }
    }
}
