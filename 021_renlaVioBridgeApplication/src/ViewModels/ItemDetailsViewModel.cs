/*
 * Backs the item details grid of the assignment being edited, holding the shown items and the
 * estimate's item column schema. Each edit, delete, substitute or drop is sent over the message
 * bus as a request, and any answer comes back through a callback that sets a local result. That
 * result counts only if the callback runs before SendMessage returns; otherwise the method returns
 * false. LoadItemDetail fills the grid, and the cancel, save and close handlers replace it with an
 * empty collection. Two modal dialogs ask how a dropped description is applied and which location
 * or WBS value to use, and column widths are kept in the user settings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using CommonServiceLocator;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The item details grid of the assignment being edited. Edits made in the grid are sent to
    /// the assignment view model over the message bus, which applies them through its
    /// AssignmentManager and answers whether they were taken.
    /// </summary>
    [Export(typeof(ItemDetailsViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ItemDetailsViewModel : ViewModelBase<IItemDetailsView>
    {
        /// <summary>
        /// Every request to the assignment goes through this bus, so the grid never changes items
        /// itself.
        /// </summary>
        private readonly IMessageBusService _messageBusService;
        /// <summary>
        /// Starts empty and is never set to null by the code shown, so Count, Any and IndexOf are
        /// safe before the first load.
        /// </summary>
        private ObservableCollection<BridgeAssignmentEstItem> _itemDetailCollection = new ObservableCollection<BridgeAssignmentEstItem>();
        /// <summary>
        /// Stays null until an estimate context exists at load time, and while it is null
        /// SaveColumnWidth does nothing.
        /// </summary>
        private ColumnInfoCollection _itemFieldSchemaCollection;
        private bool _isReadOnly;
        private string _selectedPhase;

        [ImportingConstructor]
        public ItemDetailsViewModel(IItemDetailsView view) : base(view)
        {
            // Both services are read once, at construction, from the shared helper.
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            MessageService = ServiceLocatorHelper.Instance.MessageService;
        }

        public IMessageService MessageService { get; }

        /// <summary>Whether the open estimate lets items be added to an assembly during takeoff.</summary>
        public bool CanAddItemsDuringAssemblyTakeoff => BridgeContext.Instance.Bridge?.Estimate?.EstimateContext?.CanAddItemsDuringAssemblyTakeoff ?? false;

        /// <summary>Asks the assignment whether an item table header's drop info for the column may be cleared.</summary>
        public bool CanClearItemTableHeaderDropInfo(string itemTableName, string columnName)
        {
            // Stays false when no handler answers, so the header's drop info is kept by default.
            var result = false;
            _messageBusService.SendMessage("CanClearItemTableHeaderDropInfo", new NotificationEventArgs<CanClearItemTableHeaderDropInfoRequest, bool>(
                "CanClearItemTableHeaderDropInfo", new CanClearItemTableHeaderDropInfoRequest { ItemTableName = itemTableName, ColumnName = columnName }, done => result = done));
            return result;
        }

        public ObservableCollection<BridgeAssignmentEstItem> ItemDetailCollection
        {
            get { return _itemDetailCollection; }
            private set { _itemDetailCollection = value; RaisePropertyChanged(() => ItemDetailCollection); }
        }

        public ColumnInfoCollection ItemFieldSchemaCollection
        {
            get { return _itemFieldSchemaCollection; }
            private set { _itemFieldSchemaCollection = value; RaisePropertyChanged(() => ItemFieldSchemaCollection); }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; RaisePropertyChanged(() => IsReadOnly); }
        }

        /// <summary>The phase given to one-time items added from the grid.</summary>
        public string SelectedPhase
        {
            get { return _selectedPhase; }
            set { _selectedPhase = value; RaisePropertyChanged(() => SelectedPhase); }
        }

        public ResourceType CurrentResourceType { get; private set; }

        /// <summary>Shows the items of the assignment, with the estimate's item columns.</summary>
        public void LoadItemDetail(ObservableCollection<BridgeAssignmentEstItem> itemDetailCollection, ResourceType resourceType)
        {
            // The resource type is recorded even when the schema can't be loaded yet.
            CurrentResourceType = resourceType;
            // The schema is fetched only once, on the first load that has an estimate context, and
            // later loads reuse it.
            if (ItemFieldSchemaCollection == null && BridgeContext.Instance.Bridge?.Estimate?.EstimateContext != null)
                ItemFieldSchemaCollection = BridgeContext.Instance.Bridge.Estimate.GetItemFieldSchemaCollection();
            // A null input gives an empty grid rather than a null collection. A new instance is
            // set instead of clearing the old one, so the property change tells the grid to
            // rebind.
            ItemDetailCollection = itemDetailCollection ?? new ObservableCollection<BridgeAssignmentEstItem>();
        }

        public void OnAssignmentCancelled() => ItemDetailCollection = new ObservableCollection<BridgeAssignmentEstItem>();

        public void OnAssignmentSaved() => ItemDetailCollection = new ObservableCollection<BridgeAssignmentEstItem>();

        public void OnAssignmentViewClosed()
        {
            // Widths are saved before the grid is emptied, while the columns still hold their
            // sizes.
            SaveColumnWidth();
            ItemDetailCollection = new ObservableCollection<BridgeAssignmentEstItem>();
        }

        /// <summary>Keeps each column's width in the user settings.</summary>
        public void SaveColumnWidth()
        {
            if (ItemFieldSchemaCollection == null)
                return;
            var user = ServiceLocatorHelper.Instance.BridgeSettings.User;
            // Any edit still pending in the grid is committed before the widths are read.
            ViewCore.CommitAnyPendingInItemDetailGrid();
            foreach (var column in ItemFieldSchemaCollection)
                user.Save("ItemDetails:" + column.FieldName, ViewCore.GetColumnWidth(column.FieldName).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// True unless the security service locks the assignment history for the current user.
        /// </summary>
        public bool CanModifyAssignmentHistoryMapping() =>
            !ServiceLocator.Current.GetInstance<IBridgeSecurityService>().IsAssignmentHistoryLockedForCurrentUser();

        /// <summary>
        /// A read-only grid blocks every item, and a null item is never editable.
        /// </summary>
        public bool CanUpdateItemValue(BridgeAssignmentEstItem item) => !IsReadOnly && item != null && !item.IsReadOnly;

        public bool CanEditItem(BridgeAssignmentEstItem item) => CanUpdateItemValue(item);

        /// <summary>
        /// A row handle outside 0..Count-1, such as -1 or Count, gives false without indexing the
        /// collection.
        /// </summary>
        public bool CanEditItem(int rowHandle) => rowHandle >= 0 && rowHandle < ItemDetailCollection.Count && CanEditItem(ItemDetailCollection[rowHandle]);

        /// <summary>
        /// Deleting needs an editable grid with at least one item.
        /// </summary>
        public bool CanDeleteItem() => !IsReadOnly && ItemDetailCollection.Any();

        /// <summary>
        /// Substituting has the same rule as deleting.
        /// </summary>
        public bool CanSubstituteItem() => !IsReadOnly && ItemDetailCollection.Any();

        public void DeleteItem(BridgeAssignmentEstItem item)
        {
            // Only the row index is sent, and an item not in the collection gives -1.
            _messageBusService.SendMessage("DeleteItemRequested", new NotificationEventArgs<int>(ItemDetailCollection.IndexOf(item)));
        }

        public void SubstituteItem(BridgeAssignmentEstItem item)
        {
            // The item itself is sent, not its index.
            _messageBusService.SendMessage("SubstituteItemRequested", new NotificationEventArgs<BridgeAssignmentEstItem>(item));
        }

        public bool AddAndSubstituteItem(string newItemCode, int rowHandle)
        {
            var result = false;
            // The row handle is passed as the item index. The result stays false unless the
            // handler reports success.
            _messageBusService.SendMessage("AddAndSubstituteItemRequested", new NotificationEventArgs<AddAndSubstituteItemRequest, bool>(
                "AddAndSubstituteItemRequested", new AddAndSubstituteItemRequest { ItemIndex = rowHandle, NewItemCode = newItemCode }, done => result = done));
            return result;
        }

        /// <summary>A value typed into the grid; false when the assignment refused it.</summary>
        public bool UpdateItemValueUpdateFromManualEntryEvent(int rowId, string columnName, string newValue, string oldValue, bool isFillAllColumnEntry)
        {
            // Starts false, so a value that no handler answers counts as refused.
            var result = false;
            _messageBusService.SendMessage("ItemValueUpdateFromManualEntry", new NotificationEventArgs<ItemValueUpdateFromManualEntryEventArgs, bool>(
                "ItemValueUpdateFromManualEntry",
                new ItemValueUpdateFromManualEntryEventArgs { RowId = rowId, ColumnName = columnName, NewValue = newValue, OldValue = oldValue, IsFillAllColumnEntry = isFillAllColumnEntry },
                done => result = done));
            return result;
        }

        /// <summary>A takeoff variable dropped on a cell or on a column header.</summary>
        public bool UpdateItemValueUpdateFromDropObjectEvent(int rowId, string columnName, TakeoffVariableDto takeoffVariable, string oldValue, bool isDroppedOnHeader, bool hasItems, bool appendVariableValue)
        {
            // Starts false in the same way as for manual entries.
            var result = false;
            // The new value is the variable's Quantity, so a null variable sends a null new value.
            _messageBusService.SendMessage("ItemValueUpdateFromDropObject", new NotificationEventArgs<ItemValueUpdateFromDropObjectEventArgs, bool>(
                "ItemValueUpdateFromDropObject",
                new ItemValueUpdateFromDropObjectEventArgs
                {
                    RowId = rowId, ColumnName = columnName, TakeoffVariable = takeoffVariable, NewValue = takeoffVariable?.Quantity,
                    OldValue = oldValue, IsDroppedOnHeader = isDroppedOnHeader, HasItems = hasItems, AppendVariableValue = appendVariableValue
                },
                done => result = done));
            return result;
        }

        /// <summary>
        /// Asks whether a value dropped on the item description is appended (true) or replaces it
        /// (false); null when the user cancels.
        /// </summary>
        public bool? GetItemDescriptionFormatType()
        {
            // A new view model is resolved for each call and set up for items before the dialog is
            // shown.
            var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
            var view = (ISelectVariableMappingTypeView)viewModel.View;
            view.SetResourceType(ResourceType.Item);
            bool? result = null;
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, vm =>
            {
                // A result is set only when the dialog closes with OK and one option is chosen, so
                // closing without a choice leaves null.
                if (view.DialogResult == true && (vm.AppendOptionSelected || vm.ReplaceOptionSelected))
                    result = vm.AppendOptionSelected;
            });
            return result;
        }

        /// <summary>Puts the item's own description back, dropping the mapped value.</summary>
        public void ResetItemDescription(int rowHandle, BridgeAssignmentEstItem item, VariableAssignment descriptionVariable)
        {
            // Without a description mapping there is nothing to reset.
            if (descriptionVariable == null)
                return;
            var oldValue = descriptionVariable.VariableValue;
            // Sent as a manual entry, not a fill-all entry, with the item's description as the new
            // value and the mapped value as the old one, so the assignment applies it like a typed
            // edit.
            UpdateItemValueUpdateFromManualEntryEvent(rowHandle, descriptionVariable.ToVariableName, item.Description, oldValue, false);
        }

        /// <summary>Lets the user pick a location or WBS value; empty when cancelled.</summary>
        public string SelectLocationOrWbsValues(SortedObservableCollection<ComboboxItem> values, ColumnInfo columnInfo)
        {
            // The listing is loaded with the values and the column before its view is taken.
            var viewModel = ServiceLocator.Current.GetInstance<LocationOrWbsListingViewModel>();
            viewModel.Load(values, columnInfo);
            var view = (ILocationOrWbsListingView)viewModel.View;
            // Stays empty when the dialog is cancelled or closed with nothing selected.
            var result = string.Empty;
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, vm =>
            {
                if (view.DialogResult == true && vm.SelectedItem != null)
                    result = vm.SelectedItem.Id;
            });
            return result;
        }
    }
}
