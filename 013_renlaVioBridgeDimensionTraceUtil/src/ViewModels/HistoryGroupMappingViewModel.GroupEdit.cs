/*
 * Lets several traces be mapped together through one synthetic history held in
 * GroupAssignmentHistory. ActivateGroupEditMode stores the selection, then
 * LoadAssignmentHistoryGroup loads missing histories, merges them, snapshots the result and
 * rebuilds the grids. Edits change only the group history; HasChanges compares it with the
 * snapshot to enable Save and Cancel. SaveGroupAssignmentHistory pushes the difference to each
 * trace through ApplyMappings and the app data service and takes a new snapshot, while
 * CancelChanges restores the group history from the snapshot. The snapshot and completion fields
 * are shared by all of these, so loading must come before any edit, save or cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using VariableAssignment = renlaVio.Bridge.DimensionTraceUtility.Core.Model.VariableAssignment;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// The group edit: one history stands for all selected traces. A mapping the traces share is
    /// shown as it is, one they hold differently shows "&lt;various&gt;"; saving writes every
    /// mapping that is not "&lt;various&gt;" (and every mapping removed) to each trace.
    /// </summary>
    public partial class HistoryGroupMappingViewModel
    {
        /// <summary>
        /// Mappings whose source is this placeholder are skipped on save, so each trace keeps its
        /// own source for that target.
        /// </summary>
        private const string Various = "<various>";

        /// <summary>
        /// Only stores the selection and resource type; histories are not read until
        /// LoadAssignmentHistoryGroup runs.
        /// </summary>
        internal void ActivateGroupEditMode(List<DimensionTraceInfo> selectedItems, ResourceType resourceType)
        {
            CurrentSelectedItems = new ObservableCollection<DimensionTraceInfo>(selectedItems);
            _currentResourceType = resourceType;
            GroupEditModeActive = true;
        }

        /// <summary>
        /// Builds the group history from the selected traces' histories, the first trace's giving
        /// the variables, and keeps a copy to compare and cancel against.
        /// </summary>
        internal void LoadAssignmentHistoryGroup()
        {
            try
            {
                // Loads only traces with a data type and no history yet; an exception stops the
                // loop, so traces after the failing one have no history and are left out of the
                // group below.
                foreach (var item in CurrentSelectedItems.Where(a => a.AssignmentHistory == null && a.DataType.HasValue))
                    _appDataService.LoadAssignmentHistory(item);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception);
                _messageService.ShowError(exception.Message, "Error");
            }

            var histories = CurrentSelectedItems.Where(a => a.AssignmentHistory != null).Select(a => a.AssignmentHistory).ToList();
            // When no trace has a history, the details are hidden and nothing is rebuilt.
            if (!histories.Any())
            {
                ViewCore.HideMappingDetails();
                return;
            }

            // The first history's resource and item variable collections are shared by reference,
            // while its extension and required variables are copied below.
            var first = histories.First();
            GroupAssignmentHistory = new AssignmentHistory
            {
                EstResourceType = first.EstResourceType,
                ResourceVariableCollection = first.ResourceVariableCollection,
                ItemVariableCollection = first.ItemVariableCollection,
                // Copies, so the group's extension and required edits reach the traces only on save.
                TkoVariableCollection = new Collection<HistoryVariable>(first.TkoVariableCollection.Select(v => new HistoryVariable { Order = v.Order, VariableName = v.VariableName, AllowOverrideDefaultValue = v.AllowOverrideDefaultValue, IsRequired = v.IsRequired, DisplayVariableStatus = v.DisplayVariableStatus, IsFromGenericTrace = v.IsFromGenericTrace, IsDataType1 = v.IsDataType1 }).ToList()),
                ExtensionVariableCollection = new Collection<ExtensionVariable>(first.ExtensionVariableCollection.Select(v => new ExtensionVariable { Name = v.Name, AllowOverrideDefaultValue = v.AllowOverrideDefaultValue, Description = v.Description, IsRequired = v.IsRequired, DisplayVariableStatus = v.DisplayVariableStatus, IsFromGenericTrace = v.IsFromGenericTrace, IsDataType1 = v.IsDataType1 }).ToList()),
                AppendAssemblyDescription = histories.All(a => a.AppendAssemblyDescription),
                AssignList = CommonMappings(histories.Select(a => a.AssignList), a => a.ToVariableName),
                ItemHeaderDropInfo = CommonMappings(histories.Select(a => a.ItemHeaderDropInfo), a => a.Index.ToString())
            };
            // Example: all FullyAutomatic gives FullyAutomatic; one FullyAutomatic and one of any
            // other type gives SemiAutomatic.
            var types = histories.Select(a => a.AssignmentHistoryType.ToBridgeHistoryType()).Distinct().ToList();
            GroupAssignmentHistoryType = types.Count == 1 ? types[0] : AssignmentHistoryType.SemiAutomatic;
            // The group counts as completed only if every trace is, and it creates an extension
            // only if every trace does.
            IsGroupAssignmentHistoryCompleted = CurrentSelectedItems.All(a => a.IsAssignmentHistoryCompleted);
            CreateGroupExtension = CurrentSelectedItems.All(a => a.CreateExtension);
            // The snapshot is taken before the grids are built, so the HasChanges call in
            // LoadSelectedGroupMappingDetails reports no changes after loading.
            TakeSnapshot();

            ViewCore.ShowGroupMappingDetails();
            ViewCore.LoadGroupAssignmentHistory();
            LoadSelectedGroupMappingDetails();
        }

        /// <summary>
        /// Mappings keyed by target: the same source in every history keeps it, a different or
        /// missing one gives "&lt;various&gt;".
        /// </summary>
        private static Collection<VariableAssignment> CommonMappings(IEnumerable<ICollection<VariableAssignment>> lists, Func<VariableAssignment, string> key)
        {
            // A null list counts as empty, so a trace without mappings makes every target show as
            // various.
            var all = lists.Select(l => l ?? new Collection<VariableAssignment>()).ToList();
            var result = new Collection<VariableAssignment>();
            // Groups every mapping of every trace by key; the first one found supplies the target
            // name, display name and index.
            foreach (var group in all.SelectMany(l => l).GroupBy(key))
            {
                var sample = group.First();
                // Example: traces A and B both map Width to W, so W keeps Width; if C has no W, or
                // maps Length to W, W gets the placeholder. AppendVariableValue is the first
                // mapping's flag and is kept only when the source is shared.
                bool same = all.All(l => l.Any(a => key(a) == group.Key && a.FromVariableName == sample.FromVariableName));
                result.Add(new VariableAssignment
                {
                    FromVariableName = same ? sample.FromVariableName : Various,
                    ToVariableName = sample.ToVariableName,
                    ToVariableDisplayName = sample.ToVariableDisplayName,
                    Index = sample.Index,
                    AppendVariableValue = same && sample.AppendVariableValue
                });
            }
            return result;
        }

        private void TakeSnapshot()
        {
            // Holds only the fields HasChanges and CancelChanges compare, with mappings copied, so
            // later edits to the group lists do not reach it.
            _oldGroupAssignmentHistory = new AssignmentHistory
            {
                AppendAssemblyDescription = GroupAssignmentHistory.AppendAssemblyDescription,
                AssignList = new Collection<VariableAssignment>(GroupAssignmentHistory.AssignList.Select(CopyOf).ToList()),
                ItemHeaderDropInfo = new Collection<VariableAssignment>(GroupAssignmentHistory.ItemHeaderDropInfo.Select(CopyOf).ToList())
            };
            _oldGroupAssignmentHistoryType = GroupAssignmentHistoryType;
            _oldCreateExtensionValue = CreateGroupExtension;
            // Completion is tracked as a toggle since the last snapshot and not as a saved value.
            IsGroupAssignmentHistoryCompletedStatusChanged = false;
        }

        private static VariableAssignment CopyOf(VariableAssignment a) =>
            new VariableAssignment { FromVariableName = a.FromVariableName, ToVariableName = a.ToVariableName, ToVariableDisplayName = a.ToVariableDisplayName, Index = a.Index, AppendVariableValue = a.AppendVariableValue };

        /// <summary>
        /// Rebuilds the three grids from the group history.
        /// </summary>
        private void LoadSelectedGroupMappingDetails()
        {
            if (GroupAssignmentHistory == null)
                return;

            // Description and Notes get orders -100 and -99 so they sort first; each row's source
            // is the first AssignList mapping to that variable and may be the placeholder.
            ResourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>(GroupAssignmentHistory.ResourceVariableCollection.OrderBy(a => a.Order).Select(v => new ResourceVariableAssignment
            {
                Order = v.VariableName == "#Description#" ? -100 : v.VariableName == "#Notes#" ? -99 : v.Order,
                ToVariableName = v.VariableName,
                FromVariableName = GroupAssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == v.VariableName)?.FromVariableName,
                AppendAssemblyDescription = v.VariableName == "#Description#" && GroupAssignmentHistory.AppendAssemblyDescription
            }).OrderBy(a => a.Order));

            // Hidden variables are skipped. An extension variable counts as mapped only if
            // something maps to it, and an unmapped one is hidden and not overridable unless it
            // comes from a generic trace.
            TkoVariableCollection = new ObservableCollection<HistoryTkoVariable>(GroupAssignmentHistory.TkoVariableCollection.Where(a => !a.Hide).OrderBy(a => a.Order).Select(v =>
            {
                bool mapped = !GroupAssignmentHistory.IsExtensionVariable(v) || GroupAssignmentHistory.IsMapped(v.VariableName);
                return new HistoryTkoVariable { Order = v.Order, VariableName = v.VariableName, IsFromGenericTrace = v.IsFromGenericTrace, IsDataType1 = v.IsDataType1, TkoVariableVisible = v.IsFromGenericTrace | mapped, AllowOverrideDefaultValue = mapped && v.AllowOverrideDefaultValue, IsRequired = v.IsRequired };
            }));

            // Item rows start from the header drop mappings, named by display name when one
            // exists; item variables already present take the variable's order, and others are
            // added as unmapped rows.
            var itemVariables = GroupAssignmentHistory.ItemHeaderDropInfo.Select(a => new ItemVariableAssignment { ToVariableName = a.ToVariableDisplayName ?? a.ToVariableName, Order = a.Index, FromVariableName = a.FromVariableName, AppendVariableValue = a.AppendVariableValue }).ToList();
            foreach (HistoryVariable itemVariable in GroupAssignmentHistory.ItemVariableCollection)
            {
                var existing = itemVariables.FirstOrDefault(a => a.ToVariableName == itemVariable.VariableName);
                if (existing != null)
                    existing.Order = itemVariable.Order;
                else
                    itemVariables.Add(new ItemVariableAssignment { Order = itemVariable.Order, ToVariableName = itemVariable.VariableName });
            }
            ItemVariableAssignmentCollection = new ObservableCollection<ItemVariableAssignment>(itemVariables.OrderBy(a => a.Order));

            UpdateResourceVariableMappingColorCodes(GroupAssignmentHistory);
            UpdateItemVariableMappingColorCodes();
            // Save and Cancel are enabled exactly when HasChanges finds a difference from the
            // snapshot.
            CanCancel = CanSaveGroupAssignmentHistory = HasChanges();
            ViewCore.HistoryMappingLoaded();
        }

        private bool HasChanges()
        {
            // Before the first load, nothing counts as changed.
            if (GroupAssignmentHistory == null || _oldGroupAssignmentHistory == null)
                return false;
            return GroupAssignmentHistoryType != _oldGroupAssignmentHistoryType
                || IsGroupAssignmentHistoryCompletedStatusChanged
                || CreateGroupExtension != _oldCreateExtensionValue
                || GroupAssignmentHistory.AppendAssemblyDescription != _oldGroupAssignmentHistory.AppendAssemblyDescription
                || !SameMappings(GroupAssignmentHistory.AssignList, _oldGroupAssignmentHistory.AssignList)
                || !SameMappings(GroupAssignmentHistory.ItemHeaderDropInfo, _oldGroupAssignmentHistory.ItemHeaderDropInfo);
        }

        /// <summary>
        /// The order of entries does not matter: lists are equal when their counts match and each
        /// entry in the first has a match in the second on target, index, source and append flag.
        /// </summary>
        private static bool SameMappings(ICollection<VariableAssignment> a, ICollection<VariableAssignment> b) =>
            a.Count == b.Count && a.All(x => b.Any(y => y.ToVariableName == x.ToVariableName && y.Index == x.Index && y.FromVariableName == x.FromVariableName && y.AppendVariableValue == x.AppendVariableValue));

        private void CancelChanges()
        {
            // The group gets copies, so the snapshot stays intact for a later cancel or compare.
            GroupAssignmentHistory.AssignList = new Collection<VariableAssignment>(_oldGroupAssignmentHistory.AssignList.Select(CopyOf).ToList());
            GroupAssignmentHistory.ItemHeaderDropInfo = new Collection<VariableAssignment>(_oldGroupAssignmentHistory.ItemHeaderDropInfo.Select(CopyOf).ToList());
            GroupAssignmentHistory.AppendAssemblyDescription = _oldGroupAssignmentHistory.AppendAssemblyDescription;
            GroupAssignmentHistoryType = _oldGroupAssignmentHistoryType;
            CreateGroupExtension = _oldCreateExtensionValue == true;
            // A completion toggle since the snapshot is undone by flipping the value back.
            if (IsGroupAssignmentHistoryCompletedStatusChanged)
                IsGroupAssignmentHistoryCompleted = !IsGroupAssignmentHistoryCompleted;
            IsGroupAssignmentHistoryCompletedStatusChanged = false;
            ViewCore.LoadGroupAssignmentHistory();
            LoadSelectedGroupMappingDetails();
            RaiseCommandStates();
        }

        /// <summary>
        /// Writes the group's mappings, history type, extension and approval to every selected
        /// trace; "&lt;various&gt;" leaves each trace's own mapping as it is.
        /// </summary>
        private void SaveGroupAssignmentHistory()
        {
            // Computed once against the snapshot before any trace is changed, and used for every
            // trace's completion status below.
            bool mappingsChanged = !SameMappings(GroupAssignmentHistory.AssignList, _oldGroupAssignmentHistory.AssignList)
                || !SameMappings(GroupAssignmentHistory.ItemHeaderDropInfo, _oldGroupAssignmentHistory.ItemHeaderDropInfo);
            foreach (var item in CurrentSelectedItems.Where(a => a.AssignmentHistory != null))
            {
                var history = item.AssignmentHistory;
                // The required state goes only to the trace's variables that allow overriding the
                // default.
                foreach (var variable in GroupAssignmentHistory.TkoVariableCollection)
                    foreach (var own in history.TkoVariableCollection.Where(a => a.VariableName == variable.VariableName && a.AllowOverrideDefaultValue))
                        own.IsRequired = variable.IsRequired;
                // AssignList entries are matched by target name, header drop entries by index.
                ApplyMappings(_oldGroupAssignmentHistory.AssignList, GroupAssignmentHistory.AssignList, history.AssignList, a => a.ToVariableName);
                ApplyMappings(_oldGroupAssignmentHistory.ItemHeaderDropInfo, GroupAssignmentHistory.ItemHeaderDropInfo, history.ItemHeaderDropInfo, a => a.Index.ToString());
                history.AppendAssemblyDescription = GroupAssignmentHistory.AppendAssemblyDescription;
                history.AssignmentHistoryType = GroupAssignmentHistoryType.ToTraceHistoryType();
                // The extension is added or removed only on traces whose own flag differs from the
                // group's.
                if (CreateGroupExtension != item.CreateExtension)
                {
                    if (CreateGroupExtension)
                        _appDataService.AddAllExtensionVariables(item);
                    else
                        _appDataService.RemoveExtensionVariables(item);
                    item.CreateExtension = CreateGroupExtension;
                }
                // A changed mapping reopens an approved trace unless the group was approved itself.
                item.UpdateAssignmentHistoryCompletedStatus(IsGroupAssignmentHistoryCompletedStatusChanged ? IsGroupAssignmentHistoryCompleted : item.IsAssignmentHistoryCompleted && !mappingsChanged);
                // The trace item and then its history are written for each trace in turn, so an
                // exception leaves earlier traces saved.
                _appDataService.UpdateTraceItem(item);
                _appDataService.UpdateAssignmentHistory(item);
            }
            _saveCompleted = true;
            // The saved state becomes the new baseline, so Save and Cancel are turned off until
            // the next edit.
            TakeSnapshot();
            CanCancel = CanSaveGroupAssignmentHistory = false;
            RaiseCommandStates();
            _messageBusService.SendMessage("TraceItemSelected", new NotificationEventArgs());
        }

        private static void ApplyMappings(ICollection<VariableAssignment> oldGroup, ICollection<VariableAssignment> newGroup, ICollection<VariableAssignment> target, Func<VariableAssignment, string> key)
        {
            // First pass: any target dropped from the group since the snapshot is removed from the
            // trace, including ones the trace mapped differently.
            foreach (var removed in oldGroup.Where(o => !newGroup.Any(n => key(n) == key(o))))
                foreach (var mapping in target.Where(t => key(t) == key(removed)).ToList())
                    target.Remove(mapping);
            // Second pass: each mapping with a real source replaces any trace mapping with the
            // same key. Example: group W←Width over trace W←Length leaves the trace with W←Width,
            // while a placeholder W leaves the trace's W as it is.
            foreach (var mapping in newGroup.Where(n => n.FromVariableName != Various))
            {
                foreach (var old in target.Where(t => key(t) == key(mapping)).ToList())
                    target.Remove(old);
                // A copy is added so that the trace does not share mapping objects with the group.
                target.Add(CopyOf(mapping));
            }
        }

        private void CompleteGroupHistoryDetails()
        {
            // Both values flip, so marking twice returns the flag to false and the completion no
            // longer counts as a change.
            IsGroupAssignmentHistoryCompleted = !IsGroupAssignmentHistoryCompleted;
            IsGroupAssignmentHistoryCompletedStatusChanged = !IsGroupAssignmentHistoryCompletedStatusChanged;
            CanCancel = CanSaveGroupAssignmentHistory = HasChanges();
            RaiseCommandStates();
        }

        /// <summary>
        /// An empty selection cannot create an extension, and neither can one holding any trace
        /// that has no formula or is a secondary trace.
        /// </summary>
        private bool CanCreateGroupExtension() =>
            CurrentSelectedItems != null && CurrentSelectedItems.Any() && CurrentSelectedItems.All(a => a.HasFormula && !a.IsSecondaryTraceItem);

        /// <summary>
        /// Turning the extension off also drops the group's mappings from extension variables.
        /// </summary>
        private void ToggleGroupExtensionVariables()
        {
            CreateGroupExtension = !CreateGroupExtension;
            if (CreateGroupExtension)
            {
                CreateExtension();
            }
            else
            {
                // Mappings whose source is one of the group's extension variables are removed from
                // both lists.
                var extensionVariables = GroupAssignmentHistory.ExtensionVariableCollection.Select(a => a.Name).ToList();
                GroupAssignmentHistory.AssignList = new Collection<VariableAssignment>(GroupAssignmentHistory.AssignList.Where(a => !extensionVariables.Contains(a.FromVariableName)).ToList());
                GroupAssignmentHistory.ItemHeaderDropInfo = new Collection<VariableAssignment>(GroupAssignmentHistory.ItemHeaderDropInfo.Where(a => !extensionVariables.Contains(a.FromVariableName)).ToList());
            }
            LoadSelectedGroupMappingDetails();
            RaiseCommandStates();
        }

        internal void UpdateGroupAssignmentHistoryType(AssignmentHistoryType assignmentHistoryType)
        {
            // FullyAutomatic is refused if any selected trace that is not an item has
            // select-at-takeoff items without defaults in the standard database; the type then
            // stays as it was.
            if (assignmentHistoryType == AssignmentHistoryType.FullyAutomatic
                && CurrentSelectedItems.Any(a => !a.IsItem && _standardDbContext.HasSelectAtTakeoffItemsWithNoDefaults(a.ResourceId)))
            {
                _messageService.ShowError("Select at Takeoff Assemblies cannot be set up as Fully Automatic since they require manual input at takeoff time.", "Error");
                return;
            }
            GroupAssignmentHistoryType = assignmentHistoryType;
            ViewCore.LoadGroupAssignmentHistory();
            CanCancel = CanSaveGroupAssignmentHistory = HasChanges();
            RaiseCommandStates();
        }

        /// <summary>
        /// Returns the required state the variable now has, or null when it cannot be overridden.
        /// </summary>
        internal bool? UpdateExtensionVariableRequiredStatus(string variableName, bool value)
        {
            // Only the group's copies change here; the save copies the state to each trace's
            // overridable variables.
            var historyVariable = GroupAssignmentHistory.TkoVariableCollection.FirstOrDefault(a => a.VariableName == variableName);
            if (historyVariable == null || !historyVariable.AllowOverrideDefaultValue)
                return null;
            historyVariable.IsRequired = value;
            var extensionVariable = GroupAssignmentHistory.ExtensionVariableCollection.FirstOrDefault(a => a.Name == variableName);
            if (extensionVariable != null)
            {
                extensionVariable.IsRequired = value;
                // A required variable gets an empty default, an optional one "0".
                extensionVariable.DefaultValue = value ? string.Empty : "0";
            }
            // Save and Cancel are enabled outright because HasChanges does not compare required
            // states.
            CanCancel = CanSaveGroupAssignmentHistory = true;
            RaiseCommandStates();
            return value;
        }

        internal void ClearResourceVariableMapping(List<ResourceVariableAssignment> selectedItems)
        {
            // Each selected row is cleared by passing a null source to the single-row update.
            foreach (var item in selectedItems)
                UpdateResourceVariableMapping(item, null);
        }

        internal void ClearItemVariableMapping(List<ItemVariableAssignment> selectedItems)
        {
            foreach (var item in selectedItems)
                UpdateItemVariableMapping(item, null);
        }

        /// <summary>
        /// Unsaved changes are offered for saving; Cancel keeps the window open.
        /// </summary>
        internal bool CanClose()
        {
            if (!HasChanges())
                return true;
            // Yes saves and closes, No closes without saving, Cancel keeps the window open.
            var answer = _messageService.ShowYesNoQuestion(View, "Do you want to save the changes to the group mapping?", "Bridge Mapping");
            if (answer == MessageBoxResult.Cancel)
                return false;
            if (answer == MessageBoxResult.Yes)
                SaveGroupAssignmentHistory();
            return true;
        }

        internal void OnClose()
        {
            // Both handlers are unregistered by message name, so the closed window no longer
            // receives resource type changes or selections.
            _messageBusService.UnregisterToReceiveMessages<ResourceType>("CurrentResourceTypeChanged", SetCurrentResourceType);
            _messageBusService.UnregisterToReceiveMessages<IEnumerable<DimensionTraceInfo>>("LoadHistoryMultipleMappingDetails", ShowGroupEditActivateOption);
        }

        private void SetCurrentResourceType(object sender, NotificationEventArgs<ResourceType> e)
        {
            _currentResourceType = e.Data;
        }

        /// <summary>
        /// Outside group edit the window offers the group edit for a selection of several
        /// top-level traces.
        /// </summary>
        private void ShowGroupEditActivateOption(object sender, NotificationEventArgs<IEnumerable<DimensionTraceInfo>> e)
        {
            // While group edit is active, selection messages are ignored and the offer stays as it
            // is.
            if (GroupEditModeActive)
                return;
            // Example: two top-level traces and one secondary trace count as 2, so the option is
            // shown; one top-level trace with secondaries hides it.
            if (e.Data != null && e.Data.Count(a => !a.IsSecondaryTraceItem) > 1)
                ViewCore.ShowGroupEditActivateOption();
            else
                ViewCore.HideGroupEditActivateOption();
        }

        /// <summary>
        /// Each command's enabled state is queried again, since it depends on the fields changed
        /// just before.
        /// </summary>
        private void RaiseCommandStates()
        {
            SaveGroupAssignmentHistoryDetailsCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
            CompleteGroupHistoryDetailsCommand.RaiseCanExecuteChanged();
            ShowGroupExtensionCommand.RaiseCanExecuteChanged();
        }
    }
}
