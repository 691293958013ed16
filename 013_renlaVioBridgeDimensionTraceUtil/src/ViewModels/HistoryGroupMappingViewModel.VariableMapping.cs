/*
 * Applies the user's choice of source variable to a target variable in the current group
 * assignment history and clears required-status flags. Resource targets are matched by target name
 * in AssignList, and item targets by order index in ItemHeaderDropInfo. A description target opens
 * a modal dialog that records whether the value is appended. Both update methods then leave the
 * completed state, refresh command availability and the save and cancel flags from HasChanges, and
 * reload the selected mapping details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.Core.Services;
using System.Security.Cryptography;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Infrastructure;
using CommonServiceLocator;
using renlaVio.Bridge.Common;
using ItemVariableAssignment = renlaVio.Bridge.DimensionTraceUtility.Core.Model.ItemVariableAssignment;
using ResourceVariableAssignment = renlaVio.Bridge.DimensionTraceUtility.Core.Model.ResourceVariableAssignment;
using VariableAssignment = renlaVio.Bridge.DimensionTraceUtility.Core.Model.VariableAssignment;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    public partial class HistoryGroupMappingViewModel
    {
        /// <summary>
        /// Maps tkoVariable onto a resource target; a null or empty tkoVariable removes the
        /// existing mapping for that target.
        /// </summary>
        public void UpdateResourceVariableMapping(ResourceVariableAssignment variableAssignment, string tkoVariable)
        {
            // A null, empty or whitespace-only target name has nothing to key on, so nothing
            // changes.
            if (string.IsNullOrEmpty(variableAssignment.ToVariableName?.Trim()))
                return;

            // Generic extension variables may still be mapped here, unlike in
            // UpdateItemVariableMapping, which rejects every extension name.
            if (DisplayVariableFieldForExtensionAction && GroupAssignmentHistory.IsExtensionVariableName(tkoVariable) && !GroupAssignmentHistory.IsGenericExtensionVariable(tkoVariable))
                return;
            
            string resourceVariableName = variableAssignment.ToVariableName;

            bool appendAssemblyDescription = false;
            bool continueUpdate = true;
            if ((resourceVariableName == "#Description#") && (!string.IsNullOrEmpty(tkoVariable)))
            {

                 
                // For the description target the user picks append or replace in a dialog that
                // cannot be cancelled, starting from the stored AppendAssemblyDescription choice.
                var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
                viewModel.DefaultOptionUpdatedAsAppend = GroupAssignmentHistory.AppendAssemblyDescription;
                viewModel.CanCancel = false;
                var view = viewModel.View as ISelectVariableMappingTypeView;
                view.SetResourceType(ResourceType.Assembly);
                ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view,viewModel, r =>
                {
                    // The choice is stored only when the view reports a true dialog result;
                    // otherwise AppendAssemblyDescription keeps its previous value.
                    if (view.DialogResult.HasValue && view.DialogResult.Value)
                    {
                        appendAssemblyDescription = viewModel.AppendOptionSelected;
                        GroupAssignmentHistory.AppendAssemblyDescription = appendAssemblyDescription;
                    }
                });
                
            }
            if (!continueUpdate) return;
            // At most one assignment is expected per target name, because FirstOrDefault returns
            // only the first match.
            var sourceMapping = GroupAssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == resourceVariableName);
            if (sourceMapping != null)
            {
                if (string.IsNullOrEmpty(tkoVariable))
                {
                    GroupAssignmentHistory.AssignList.Remove(sourceMapping);

                    // After an unmapping, the code may add a fallback assignment from an extension
                    // variable, indexed by the order of the matching history variable.
                    if (CreateGroupExtension)
                    {
                        var extVariable = GroupAssignmentHistory.ExtensionVariableCollection.FirstOrDefault(e => e.Name == sourceMapping.FromVariableName);
                        if (extVariable != null && extVariable.Name != sourceMapping.FromVariableName && sourceMapping.FromVariableName != "<various>")
                        {
                            var hVariable = GroupAssignmentHistory.TkoVariableCollection.FirstOrDefault(a => a.VariableName == extVariable.Name);
                            if (hVariable != null)
                            {
                                GroupAssignmentHistory.AssignList.Add(new VariableAssignment
                                {
                                    FromVariableName = extVariable.Name,
                                    ToVariableName = sourceMapping.ToVariableName,
                                    ToVariableDisplayName = sourceMapping.ToVariableDisplayName,
                                    Index = hVariable.Order
                                });
                                 
                            }
                        }
                    }
                }
                else
                {
                    // Choosing the source that is already mapped does not change the assignment,
                    // so the method returns before the change flags are updated. For the
                    // description target, the details are still reloaded.
                    if (sourceMapping.FromVariableName == tkoVariable)
                    {
                        if ((resourceVariableName == "#Description#") && (!string.IsNullOrEmpty(tkoVariable)))
                        {
                            LoadSelectedGroupMappingDetails();
                        }
                        return;
                    }
                    // Example: A→X exists and the user picks B for X. If nothing is mapped from B,
                    // A→X is removed and B→X is added below. If B→Y already exists, A→X is kept
                    // and its source is set to B.
                    if (!GroupAssignmentHistory.AssignList.Any(t => t.FromVariableName == tkoVariable))
                    {
                        GroupAssignmentHistory.AssignList.Remove(sourceMapping);
                        sourceMapping = null;
                    }

                }
            }
            // This reuses the surviving assignment or creates a new one, so after a non-empty
            // choice the target has an assignment from tkoVariable.
            if (!string.IsNullOrEmpty(tkoVariable))
            {
                if (sourceMapping == null)
                {
                    sourceMapping = new VariableAssignment()
                    {
                        FromVariableName = tkoVariable,
                        ToVariableName = resourceVariableName
                    };
                    GroupAssignmentHistory.AssignList.Add(sourceMapping);
                }
                sourceMapping.FromVariableName = tkoVariable;
            }

            // Any edit to a completed history takes it out of the completed state and marks the
            // status as changed.
            if (IsGroupAssignmentHistoryCompleted)
            {
                _currentApprovalState = 2;
                IsGroupAssignmentHistoryCompleted = false;
                IsGroupAssignmentHistoryCompletedStatusChanged = true;
            }

            // The command states are refreshed after the collections change, so that their
            // can-execute checks see the new mapping.
            SaveGroupAssignmentHistoryDetailsCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
            CompleteGroupHistoryDetailsCommand.RaiseCanExecuteChanged();
            // CanCancel and CanSaveGroupAssignmentHistory both receive the single result of
            // HasChanges.
            CanCancel = CanSaveGroupAssignmentHistory = HasChanges();
            LoadSelectedGroupMappingDetails();
        }

        /// <summary>
        /// Maps tkoVariable onto an item header column; a null or empty tkoVariable removes that
        /// column's mapping.
        /// </summary>
        public void UpdateItemVariableMapping(ItemVariableAssignment variableAssignment, string tkoVariable)
        {
            if (string.IsNullOrEmpty(variableAssignment.ToVariableName?.Trim()))
                return;

            // Any extension variable name is rejected here while the extension field is displayed.
            if (DisplayVariableFieldForExtensionAction && GroupAssignmentHistory.IsExtensionVariableName(tkoVariable))
                return;
            
            bool appendVariableValue = false;
            // Item mappings are matched on Index equal to the column's Order, not on the target
            // name.
            var sourceMapping = GroupAssignmentHistory.ItemHeaderDropInfo.FirstOrDefault(i => i.Index == variableAssignment.Order);
            if (sourceMapping != null)
            {
                if (string.IsNullOrEmpty(tkoVariable))
                {
                    GroupAssignmentHistory.ItemHeaderDropInfo.Remove(sourceMapping);
                }
                else
                {
                    if ((variableAssignment.ToVariableName == "Description" && !string.IsNullOrEmpty(tkoVariable)))
                    {

                        // The dialog starts from the column's current append setting. Its callback
                        // writes the choice back to variableAssignment.
                        var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
                        viewModel.DefaultOptionUpdatedAsAppend = variableAssignment.AppendVariableValue;
                        viewModel.CanCancel = false;
                        var view = viewModel.View as ISelectVariableMappingTypeView;
                        view.SetResourceType(ResourceType.Item);
                        ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, r =>
                                                                                                     {
                                                                                                         // In this branch the choice is taken whatever the
                                                                                                         // dialog result is.
                                                                                                         appendVariableValue =
                                                                                                             viewModel.AppendOptionSelected;
                                                                                                         variableAssignment
                                                                                                             .
                                                                                                             AppendVariableValue
                                                                                                             =
                                                                                                             viewModel.AppendOptionSelected;
                                                                                                     });
                    }
                    // appendVariableValue holds whatever the callback has set by this point, and
                    // stays false for columns other than Description, so any earlier append
                    // setting on the mapping is cleared.
                    sourceMapping.AppendVariableValue = appendVariableValue;
                    sourceMapping.FromVariableName = tkoVariable;
                }
            }
            else if (!string.IsNullOrEmpty(tkoVariable))
            {
                if ((variableAssignment.ToVariableName == "Description" && !string.IsNullOrEmpty(tkoVariable)))
                {

                    // A new Description mapping gets the same dialog, without a preset default
                    // option.
                    var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
                    viewModel.CanCancel = false;
                    var view = viewModel.View as ISelectVariableMappingTypeView;
                    view.SetResourceType(ResourceType.Item);
                    ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, r =>
                                                                                                 {
                                                                                                     // In this branch append counts only when the dialog
                                                                                                     // closed with a true result; any other result means
                                                                                                     // replace.
                                                                                                     appendVariableValue =
                                                                                                         viewModel.AppendOptionSelected
                                                                                                         &&
                                                                                                         ((IModalView)viewModel.View).DialogResult == true;
                                                                                                     variableAssignment.
                                                                                                         AppendVariableValue
                                                                                                         =
                                                                                                         viewModel.AppendOptionSelected
                                                                                                         &&
                                                                                                         ((IModalView)viewModel.View).DialogResult == true;
                                                                                                 });
                }
                sourceMapping = new VariableAssignment()
                {
                    FromVariableName = tkoVariable,
                    ToVariableName = variableAssignment.ToVariableName,
                    Index = variableAssignment.Order,
                    AppendVariableValue = appendVariableValue
                };
                GroupAssignmentHistory.ItemHeaderDropInfo.Add(sourceMapping);
            }

            // Same completed-state reset as in UpdateResourceVariableMapping.
            if (IsGroupAssignmentHistoryCompleted)
            {
                _currentApprovalState = 2;
                IsGroupAssignmentHistoryCompleted = false;
                IsGroupAssignmentHistoryCompletedStatusChanged = true;
            }

            SaveGroupAssignmentHistoryDetailsCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
            CompleteGroupHistoryDetailsCommand.RaiseCanExecuteChanged();
            CanCancel = CanSaveGroupAssignmentHistory = HasChanges();
            LoadSelectedGroupMappingDetails();
        }

        /// <summary>
        /// Reports whether any history variable is required or shows a status and is not locked by
        /// DisableRequiredField. Returns false when the collection is null.
        /// </summary>
        internal bool CanClearRequiredStatus()
        {
            if (TkoVariableCollection != null)
                return TkoVariableCollection.Any(a => (a.IsRequired || a.DisplayVariableStatus) && !a.DisableRequiredField);
            return false;
        }

        /// <summary>
        /// Clears required and status flags on the assignment history's variables and on the
        /// matching view-model history variables. Extension variables with the same name are
        /// cleared as well.
        /// </summary>
        internal void ClearRequiredStatus()
        {
            bool hasChanges = false;
            if (TkoVariableCollection != null)
            {
                // The loop walks GroupAssignmentHistory.TkoVariableCollection, but the guard above
                // checks the view model's TkoVariableCollection, which is also used for the lookup
                // below.
                foreach (var item in GroupAssignmentHistory.TkoVariableCollection)
                {
                    if (item.IsRequired || item.DisplayVariableStatus)
                    {
                        var extVariable = GroupAssignmentHistory.ExtensionVariableCollection.FirstOrDefault(a => a.Name == item.VariableName);
                        var historyVariable = TkoVariableCollection.FirstOrDefault(a => a.VariableName == item.VariableName);
                        // The flags on item itself are cleared only when an extension variable of
                        // the same name exists.
                        if (extVariable != null)
                        {
                            // Only clears that involve an extension variable set hasChanges and so
                            // trigger the refresh below.
                            hasChanges = true;
                            item.IsRequired = false;
                            item.DisplayVariableStatus = false;

                            extVariable.IsRequired = false;
                            extVariable.DisplayVariableStatus = false;
                        }
                        // The view-model copy is cleared whether or not an extension variable
                        // matched.
                        if (historyVariable != null)
                        {
                            historyVariable.IsRequired = false;
                            historyVariable.DisplayVariableStatus = false;
                        }
                    }  
                }
            }
            
            // Without a counted change, command states and the save and cancel flags are left
            // untouched.
            if (hasChanges)
            {
                SaveGroupAssignmentHistoryDetailsCommand.RaiseCanExecuteChanged();
                CanCancel = CanSaveGroupAssignmentHistory = HasChanges();
                CancelCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
