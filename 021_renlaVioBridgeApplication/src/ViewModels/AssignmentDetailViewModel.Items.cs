/*
 * Keeps the assignment's item-detail grid in step with the underlying assignment data, and routes
 * grid edits through validation before applying them. Collection-change handlers rebuild item and
 * resource variables from history, fill drop-down column choices from values already assigned,
 * reload the grid and report initialization errors after a deferred dispatcher hop. Drop,
 * manual-entry and changed-takeoff updates are validated first, then applied through
 * AssignmentManager. Each of these handlers answers its notification with e.Completed. Item
 * deletion and add-and-substitute requests can also remove passes, reset the history type or
 * cancel the whole assignment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        #region Public Methods

        /// <summary>
        /// For every drop-down column in the item schema, collects each distinct non-blank value
        /// that any item currently assigns to that column. It adds that value as a choice whose Id,
        /// Name and Description are all the raw value. Existing choices are never removed, so
        /// repeated calls only grow the list. Example: items assigning "A", "A" and "B" add "A"
        /// once and "B" once.
        /// </summary>
        public void UpdateColumnDropDownItemCollection()
        {
            if (ItemDetailsViewModel.ItemFieldSchemaCollection != null && ItemDetailsViewModel.ItemFieldSchemaCollection.Any())
            {
                // ToList takes a snapshot of the drop-down columns before the nested loops run.
                foreach (ColumnInfo dropDownColumn in ItemDetailsViewModel.ItemFieldSchemaCollection.Where(column => column.EditControl == ItemVariableFieldType.DropDownList).ToList())
                {
                    foreach (BridgeAssignmentEstItem itemDetail in BridgeAssignment.ItemDetailCollection)
                    {
                        // Only the first variable assignment whose target name matches the column
                        // is considered for each item.
                        VariableAssignment wbsVariable = itemDetail.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == dropDownColumn.FieldName);
                        if (wbsVariable != null && !string.IsNullOrWhiteSpace(wbsVariable.VariableValue))
                        {
                            // The choice collection is created lazily, the first time a non-blank
                            // value is found for the column.
                            if (dropDownColumn.ColumnDropDownItemCollection == null)
                            {
                                dropDownColumn.ColumnDropDownItemCollection = new Common.SortedObservableCollection<ComboboxItem>();
                            }

                            // Duplicates are detected by Id. Because Id equals the variable value,
                            // a value already offered is not added twice.
                            if (dropDownColumn.ColumnDropDownItemCollection.All(column => column.Id != wbsVariable.VariableValue))
                            {
                                dropDownColumn.ColumnDropDownItemCollection.Add(new ComboboxItem { Id = wbsVariable.VariableValue, Name = wbsVariable.VariableValue, Description = wbsVariable.VariableValue });
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs when the estimate variable collection changes. It reinitializes resource variables
        /// from history, refreshes the history-type binding and redraws the resource variable grid
        /// only when the assignment has items. It then queues the list-changed event on the current
        /// pass.
        /// </summary>
        private void OnEstVariableCollectionChanged(object sender, EventArgs e)
        {
            AssignmentManager.InitializeResourceVariableFromHistory(null, true);

            RaisePropertyChanged(() => SelectedAssignmentHistoryType);

            if (this.BridgeAssignment != null && this.BridgeAssignment.ItemDetailCollection != null && this.BridgeAssignment.ItemDetailCollection.Any())
            {
                ViewCore.UpdateResourceVariableGrid(true);
            }

            // The flag coalesces bursts of change notifications into a single queued raise.
            // Further calls are ignored until the ApplicationIdle callback has run and cleared the
            // flag.
            if (!_raiseVariableAssignmentListChangedEventRequestInQueue)
            {
                _raiseVariableAssignmentListChangedEventRequestInQueue = true;
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    CurrentPass.RaiseVariableAssignmentListChangedEvent();
                    _raiseVariableAssignmentListChangedEventRequestInQueue = false;
                }), DispatcherPriority.ApplicationIdle);
            }
        }

        private void OnItemCollectionChanged(object sender, EventArgs e)
        {
            // Rebuilds with the default, which does not restrict initialization to item table
            // mapping.
            InitializeItemCollection();
        }

        /// <summary>
        /// The order matters here. Item variables are initialized from history first, which also
        /// receives UpdateColumnDropDownItemCollection as a callback. Color codes, drop-down
        /// choices and the grid load all read the values that step produces. Error reporting is
        /// deferred to the dispatcher at Input priority, so it runs after this method returns.
        /// </summary>
        private void InitializeItemCollection(bool useItemTableMappingOnly = false)
        {
            List<string> errorMessageCollection;
            // errorMessageCollection is captured by the deferred lambda below and is read only
            // when that callback runs.
            AssignmentManager.InitializeItemVariableFromHistory(UpdateColumnDropDownItemCollection, useItemTableMappingOnly, out errorMessageCollection);
            // Color codes are refreshed only when at least one detail line is of type Item.
            if (BridgeAssignment.ItemDetailCollection.Any(itemDetail => itemDetail.LineType == LineType.Item))
            {
                AssignmentManager.UpdateEstItemColorCodes(BridgeAssignment, AssignmentManager.GetItemTableColumnTkoDropCache(), AssignmentManager.GetFillColumnTkoDropCache());
            }

            UpdateColumnDropDownItemCollection();
            ItemDetailsViewModel.LoadItemDetail(BridgeAssignment.ItemDetailCollection, AssignmentManager.CurrentResourceType);

            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                if (errorMessageCollection != null && errorMessageCollection.Any())
                {
                    // Every W077 entry is removed and counted, because that message gets its own
                    // one-time warning instead of joining the error list.
                    var removedCount = errorMessageCollection.RemoveAll(a => a == Messages.W077);
                    var validationMessages = new List<string>();
                    errorMessageCollection = errorMessageCollection.Distinct().ToList();
                    foreach (var message in errorMessageCollection)
                    {
                        // _itemVariableInitializationErrors remembers messages already reported by
                        // this view model. Re-initializing the items therefore only reports errors
                        // not seen before.
                        if (!_itemVariableInitializationErrors.Contains(message))
                        {
                            validationMessages.Add(message);
                            _itemVariableInitializationErrors.Add(message);
                        }
                    }
                    errorMessageCollection = null;
                    // The truncation warning appears at most once per assignment, because the flag
                    // is set before showing it. It also appears only while the user setting allows
                    // it. Ticking the do-not-show option turns that setting off.
                    if (removedCount != 0 && BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode && !this.BridgeAssignment.WarningForItemDetailTruncationInManualModeCompleted)
                    {
                        this.BridgeAssignment.WarningForItemDetailTruncationInManualModeCompleted = true;
                        MessageService.ShowWarning(null, Messages.W077, "Warning", true, string.Empty, MessageBoxButton.OK, false, true);
                        if (MessageService.IsDoNotShowMessageOptionSelected)
                        {
                            BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode = false;
                        }
                    }
                    if (validationMessages.Any())
                    {
                        //show error to user only if new errors occurred
                        MessageService.ShowError(string.Format("{0}{1}{1}{2}", "Error occurred when initializing the item variable values - please CANCEL this assignment, correct the error in takeoff and resubmit the measurement: ", Environment.NewLine, string.Join(Environment.NewLine, validationMessages.Distinct())), "Error");
                    }
                }
            }), DispatcherPriority.Input);
        }

        /// <summary>
        /// Handles a takeoff object dropped on an item cell or column header. If the target
        /// validates, the result of applying the value is sent back through e.Completed. Otherwise
        /// the submit command re-evaluates whether it can execute, and the request completes with
        /// false.
        /// </summary>
        private void OnItemValueUpdateFromDropObject(object sender, NotificationEventArgs<ItemValueUpdateFromDropObjectEventArgs, bool> e)
        {
            int rowIndex = e.Data.RowId;
            string columnName = e.Data.ColumnName;
            bool isDroppedOnHeader = e.Data.IsDroppedOnHeader;
            if (ValidateItemDetail(rowIndex, columnName, isDroppedOnHeader))
            {
                bool isSetSuccessful = SetItemVariableFromDropObject(rowIndex, columnName, e.Data.TakeoffVariable, e.Data.OldValue, isDroppedOnHeader, e.Data.HasItems, e.Data.AppendVariableValue);
                e.Completed(isSetSuccessful);
            }
            else
            {
                SubmitAssignmentCommand.RaiseCanExecuteChanged();
                e.Completed(false);
            }
        }

        private void OnItemValueUpdateFromChangedTakeoffValue(object sender, NotificationEventArgs<ItemValueUpdateFromChangedTakeoffValueEventArgs, bool> e)
        {
            // Validation for this case is done by AssignmentManager using the changed variable
            // assignment, not by ValidateItemDetail.
            if (AssignmentManager.ValidateItemValueUpdateFromChangedTakeoffValue(e.Data.RowId, e.Data.ColumnName, e.Data.VariableAssignment))
            {
                // The assignment's FromVariableValue becomes the new value, and its current
                // VariableValue is passed as the old one.
                bool isSetSuccessful = SetItemVariableFromChangedTakeoffValue(e.Data.RowId, e.Data.ColumnName, e.Data.VariableAssignment.FromVariableValue, e.Data.VariableAssignment.VariableValue);
                e.Completed(isSetSuccessful);
            }
            else
            {
                SubmitAssignmentCommand.RaiseCanExecuteChanged();
                e.Completed(false);
            }
        }

        private void OnItemValueUpdateFromManualEntry(object sender, NotificationEventArgs<ItemValueUpdateFromManualEntryEventArgs, bool> e)
        {
            int rowIndex = e.Data.RowId;
            string columnName = e.Data.ColumnName;
            bool isFillAllColumnEntry = e.Data.IsFillAllColumnEntry;

            // The fill-all-column flag is passed in the same position that the drop handler uses
            // for the header-drop flag.
            if (ValidateItemDetail(rowIndex, columnName, isFillAllColumnEntry))
            {
                bool isSetSuccessful = SetItemVariableFromManualEntry(e.Data.RowId, e.Data.ColumnName, e.Data.NewValue, e.Data.OldValue, e.Data.IsFillAllColumnEntry);
                e.Completed(isSetSuccessful);
            }
            else
            {
                SubmitAssignmentCommand.RaiseCanExecuteChanged();
                e.Completed(false);
            }
        }

        private void OnSelectItemAtTakeoffRequested(object sender, NotificationEventArgs<BridgeAssignmentEstItem> e)
        {
        }

        /// <summary>
        /// If the manager deletes the item, passes are removed from the first pass onward. This
        /// continues while items remain and the estimate context reports that no item was added in
        /// the first pass. If the collection ends up empty, the assignment is force-cancelled.
        /// Otherwise the ribbon is notified along with the manager's message. Any exception is
        /// logged and shown, and does not propagate.
        /// </summary>
        private void OnDeleteItemRequested(object sender, NotificationEventArgs<int> e)
        {
            try
            {
                string itemMessage = string.Empty;
                if (AssignmentManager.DeleteItem(e.Data, out itemMessage))
                {
                    while (this.BridgeAssignment.ItemDetailCollection.Any())
                    {
                        if (!BridgeContext.Instance.Bridge.Estimate.EstimateContext.IsAnyItemAddedInFirstPass())
                        {
                            GoToFirstPass();
                            DeletePass(false);
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (!this.BridgeAssignment.ItemDetailCollection.Any())
                    {
                        CancelAssignment(true);
                    }
                    else
                    {
                        // Item deleted from takeoff, so send a message to the ribbon buttons to update any bindings
                        MessageBusService.SendMessage("ItemDeletedInAssignment", new NotificationEventArgs<string>("ItemDeletedInAssignment", itemMessage));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                MessageService.ShowError(ex.Message, "Error");
            }

        }

        /// <summary>
        /// AddAndSubstituteItem returns null on failure, with the reason in errorMsg. e.Completed
        /// receives true only when a resource was returned and nothing threw afterwards.
        /// </summary>
        private void OnAddAndSubstituteItemRequest(object sender, NotificationEventArgs<AddAndSubstituteItemRequest, bool> e)
        {
            ItemResource resource = null;
            bool isResourceAssigned = false;

            try
            {
                string errorMsg = string.Empty;

                resource = AssignmentManager.AddAndSubstituteItem(e.Data.NewItemCode, e.Data.ItemIndex, out errorMsg);

                if (resource == null)
                {
                    MessageService.ShowError(errorMsg, "Error");
                }
                else
                {
                    isResourceAssigned = true;

                    // The new item is located by matching its Index to the requested item index,
                    // not by position.
                    BridgeAssignmentEstItem newItem = this.BridgeAssignment.ItemDetailCollection.FirstOrDefault(a => a.Index == e.Data.ItemIndex);

                    HistoryValidationResult historyValidationResult;

                    #region Find and Set Quantity Variable

                    if (!string.IsNullOrEmpty(resource.ResourceVariableName) && this.CurrentPass.PrimaryTakeoffObject != null)
                    {
                        string defaultQuantityVariableName = this.CurrentPass.PrimaryTakeoffObject.DefaultQuantityVariableName;
                        double delta = Math.Abs(newItem.QuantityGenerated - this.CurrentPass.PrimaryTakeoffObject.DefaultQuantityValue);

                        // The default quantity variable is re-applied only when the new item's
                        // generated quantity is within 0.01 of the primary takeoff object's
                        // default quantity. Example: 12.004 against 12.0 gives a delta of 0.004,
                        // so the value is set. 12.5 against 12.0 gives 0.5, so it is skipped.
                        if (!string.IsNullOrEmpty(defaultQuantityVariableName) && delta < 0.01)
                        {
                            VariableAssignment quantityVariableAssignment = this.CurrentPass.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == resource.ResourceVariableName);

                            TakeoffVariableDto defaultQuantityVariable = this.CurrentPass.PrimaryTakeoffObject.GetVariable(defaultQuantityVariableName);

                            if (quantityVariableAssignment != null && defaultQuantityVariable != null)
                            {
                                var successMessage = string.Empty;
                                this.SetResourceVariable(quantityVariableAssignment, defaultQuantityVariable, quantityVariableAssignment.VariableValue, false, out errorMsg, out successMessage);
                            }
                        }
                    }

                    #endregion Find and Set Quantity Variable

                    // The selected history type is re-checked after the substitution. The result
                    // can downgrade it to semi-automatic or force-cancel the assignment.
                    historyValidationResult = this.ValidateSelectedAssignmentHistoryType(this.SelectedAssignmentHistoryType);

                    if (historyValidationResult == HistoryValidationResult.ResetToSemiHistoryType)
                    {
                        this.SelectedAssignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
                    }
                    else if (historyValidationResult == HistoryValidationResult.CancelAssignment)
                    {
                        this.CancelAssignment(force: true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                MessageService.ShowError(ex.Message, "Error");
                // An exception thrown after the resource was obtained still reports failure to the
                // requester.
                isResourceAssigned = false;
            }

            e.Completed(isResourceAssigned);
        }

        private void OnSubstituteItemRequested(object sender, NotificationEventArgs<BridgeAssignmentEstItem> e)
        {
            AssignmentManager.SubstituteItem(e.Data);
        }

        /// <summary>
        /// When a fill-column operation is in progress, failures are appended to the shared
        /// application context's ErrorMessages, which is created on first use. This replaces one
        /// error dialog per row. Outside a fill operation, the error is shown immediately.
        /// </summary>
        public virtual bool SetItemVariableFromChangedTakeoffValue(int rowIndex, string columnName, string newValue, string oldValue)
        {
            var context = ServiceLocator.Current.GetInstance<IApplicationContext>();
            string errorMessage;

            if (!AssignmentManager.SetItemVariableFromChangedTakeoffValue(rowIndex, columnName, newValue, oldValue, out errorMessage))
            {
                if (!context.FillColumnInProgress)
                {
                    MessageService.ShowError(errorMessage, "Error");
                }
                else
                {
                    if (context.ErrorMessages == null)
                    {
                        context.ErrorMessages = new Collection<string>();
                    }

                    context.ErrorMessages.Add(errorMessage);
                }
                return false;
            }

            return true;
        }

        public virtual bool SetItemVariableFromDropObject(int rowIndex, string columnName, TakeoffVariableDto takeoffVariable, string oldValue, bool isDroppedOnHeader, bool hasItems = true, bool appendVariableValue = false)
        {
            // Determine whether this column is Known so that it can let the user select quantity from the context menu
            ColumnInfo columnInfo = BridgeContext.Instance.Bridge.ItemFieldSchemaCollection.FirstOrDefault(item => item.FieldName == columnName);
            // rowIndex is used directly as a position in ItemDetailCollection, not matched against
            // item Index values.
            BridgeAssignmentEstItem bridgeAssignmentEstItem = this.BridgeAssignment.ItemDetailCollection[rowIndex];

            // One-time items get a warning on cell drops, not on header drops, and only while the
            // user setting is enabled. Ticking the do-not-show option turns that setting off.
            if (bridgeAssignmentEstItem.IsOneTimeItem && !isDroppedOnHeader && BridgeContext.Instance.BridgeSettings.User.ShowWarningForOnetimeItemMapping)
            {
                string warningMessage = @"One-Time items do not allow permanent mapping. You can still drag & drop values into other fields as usual, but those mappings are also one-time.";
                MessageService.ShowWarning(this, warningMessage, "Warning", true, string.Empty, MessageBoxButton.OK, false, true);

                if (MessageService.IsDoNotShowMessageOptionSelected)
                {
                    BridgeContext.Instance.BridgeSettings.User.ShowWarningForOnetimeItemMapping = false;
                }
            }

            // Quantity columns never take a mapping from a drop. Header drops and regular items
            // return false. One-time items take the takeoff variable's Quantity as a manual entry,
            // without fill-all.
            if (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Quantity)
            {
                if (isDroppedOnHeader || !bridgeAssignmentEstItem.IsOneTimeItem)
                {
                    return false;
                }
                else
                {
                    return SetItemVariableFromManualEntry(rowIndex, columnName, takeoffVariable.Quantity, oldValue, false);
                }
            }
            else
            {
                string errorMessage;
                if (!AssignmentManager.SetItemVariableFromDropObject(rowIndex, columnName, takeoffVariable, oldValue, isDroppedOnHeader, hasItems, appendVariableValue, out errorMessage))
                {
                    // An empty error from the manager falls back to the generic E049 message, so
                    // the user always sees some text.
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = Messages.E049;
                    }

                    MessageService.ShowError(errorMessage, "Error");
                    return false;
                }
                return true;
            }
        }

        #endregion
    }
}
