/*
 * Code-behind for an item-details grid (gvItems with its table view gvItemsView) that passes cell
 * edits, drag-drop mappings and context-menu commands to the ItemDetailsViewModel held in
 * DataContext. The handlers assume that DataContext is an ItemDetailsViewModel. Edits go to the
 * view model's update methods, and a rejected value is written back into the cell. The shared flag
 * _isEstItemVariableValueReset makes the CellValueChanged event raised by that write-back ignore
 * itself. The fill and clear commands loop over rows, set progress flags on the shared
 * IApplicationContext, show its collected errors once each, and reset those flags in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Presentation.Controls;
using CommonServiceLocator;
using System.ComponentModel.Composition;
using System.Waf.Applications.Services;
using renlaVio.Bridge.EstimatingInterface;
using System.Windows.Interactivity;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IItemDetailsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ItemDetailsView : IItemDetailsView
    {
        /// <summary>
        /// True only while one of the fill commands runs. It is passed to
        /// UpdateItemValueUpdateFromManualEntryEvent as its last argument so the view model can
        /// tell a bulk fill from a single typed edit, and each fill's finally block sets it back to
        /// false.
        /// </summary>
        private bool _isFillAllColumnEntry;
        /// <summary>
        /// Set just before SetCellValue writes a rejected cell's old value back. That write raises
        /// CellValueChanged again; the handler sees this flag, clears it and returns, so the
        /// restored value is not sent to the view model as a new edit.
        /// </summary>
        private bool _isEstItemVariableValueReset;
        /// <summary>
        /// Row handle of the only selected cell, or -1 when the selection holds zero or several
        /// cells; the right-button handler moves focus back to this row.
        /// </summary>
        private int _firstSelectedRowHandle;
        /// <summary>
        /// Set when the view model rejects a value typed into a cell; Fill All clears it before its
        /// loop and stops after any row once it is set.
        /// </summary>
        private bool _isFillAllColumnEntryTerminated;

        /// <summary>
        /// The drop-target factory and the custom drag-drop manager are both registered on gvItems.
        /// The manager is given this view and registered as the grid's manager, so drag feedback
        /// and drops on the grid go through it.
        /// </summary>
        public ItemDetailsView()
        {
            InitializeComponent();
            DragManager.SetDropTargetFactory(gvItems,new DragDropManagerFactory());
            var manager = new ItemDetailsDragDropManager(this);
            manager.Attach(gvItems);
            DragDropManagerBase.SetDragDropManager(gvItems, manager);
            // Subscribed in code, so right-clicks restore focus to the remembered row before the
            // context menu is built.
            gvItemsView.MouseRightButtonDown += gvItemsView_MouseRightButtonDown;
        }

        /// <summary>
        /// Sends a committed cell edit to the view model. The "Item" column swaps or adds an item;
        /// any other column updates the variable named by the column's Tag. A rejected value is
        /// written back.
        /// </summary>
        private void gvItems_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // This event was raised by the write-back below, not by the user. The flag is consumed
            // here so the next real edit is processed normally.
            if (_isEstItemVariableValueReset)
            {
                _isEstItemVariableValueReset = false;
                e.Handled = true;
                return;
            }
            // Both values keep null as null rather than becoming empty strings, so the view model
            // can tell a cleared cell from one holding "".
            string oldVal = e.OldValue == null ? null : e.OldValue.ToString();
            string val = e.Value == null ? null : e.Value.ToString();
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            if (!_isFillAllColumnEntry)
                _isFillAllColumnEntry = false;

            if (e.Column != null)
            {
                // The column Tag carries the field name. "Item" means an item code was typed,
                // which AddAndSubstituteItem resolves for this row handle.
                if (e.Column.Tag.ToString() == "Item")
                {
                    viewModel.AddAndSubstituteItem(val, e.RowHandle);
                }
                else if (!viewModel.UpdateItemValueUpdateFromManualEntryEvent(e.RowHandle, e.Column.Tag.ToString(), val, oldVal, _isFillAllColumnEntry))
                {
                    // Rejected edit: the termination flag stops a running Fill All, and the reset
                    // flag covers the CellValueChanged raised by SetCellValue. Example: the user
                    // types "12" over "10" and the view model returns false; "10" is written back,
                    // and the second event sees the flag, clears it and returns.
                    _isFillAllColumnEntryTerminated = true;
                    _isEstItemVariableValueReset = true;
                    gvItems.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                }
            }
            // Marked handled on every path that reaches here, whether the edit was accepted or
            // rolled back.
            e.Handled = true;
        }

        /// <summary>
        /// Shows the drag information again when the pointer leaves the grid; a null manager is
        /// ignored.
        /// </summary>
        public void OnItemDetailsDragLeave(DragDropManagerBase sourceManager)
        {
            if (sourceManager != null)
            {
                sourceManager.SetDragInfoVisibility(true);
            }
        }

        /// <summary>
        /// Hides the drag information over a column whose ColumnInfo forbids drops. A point that
        /// hits no column, or a column without ColumnInfo, keeps allowDrop true.
        /// </summary>
        public void OnItemDetailsDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            bool allowDrop = true;

            // pt is relative to gvItems; the element under it identifies the column through the
            // visual tree.
            IInputElement element = gvItems.InputHitTest(pt);
            ColumnBase column = gvItems.View.GetColumnByTreeElement(element as DependencyObject);
            if (column != null)
            {
                //get the column info associated with the column
                ColumnInfo columnInfo = column.DataContext as ColumnInfo;
                if (columnInfo != null)
                {
                    if (!columnInfo.IsDropAllowed)
                        allowDrop = false;
                }
            }

            sourceManager.SetDragInfoVisibility(allowDrop);
        }

        /// <summary>
        /// Maps a dragged takeoff value onto the grid cell under pt. The drop is abandoned silently
        /// when any guard fails: read-only view, no permission, blank quantity, no column or cell,
        /// drop-forbidden or read-only column, or a row outside the collection. Only the first
        /// dragged row is used.
        /// </summary>
        public void OnItemDetailsDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {

            // Both guards run before the dragged rows are looked at, so a refused drop changes
            // nothing.
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            //reject if we are in read-only mode
            if (viewModel.IsReadOnly)
            {
                return;
            }
            if (!viewModel.CanModifyAssignmentHistoryMapping())
            {
                return;
            }
            // The dragged row may be a TakeoffVariableDto itself or a
            // BridgeAssignmentTakeoffObject wrapping one in TkoDescription; any other row type
            // leaves tvDto null and the drop does nothing.
            TakeoffVariableDto tvDto = sourceManager.DraggingRows[0] as TakeoffVariableDto;
            //if the table row dragged dirctly for item mapping
            if (tvDto == null)
            {
                if (sourceManager.DraggingRows[0] is BridgeAssignmentTakeoffObject)
                {
                    tvDto = (sourceManager.DraggingRows[0] as BridgeAssignmentTakeoffObject).TkoDescription;
                }
            }

            if (tvDto != null)
            {
                //reject drop if we are attempting to map to a blank cell
                if (string.IsNullOrEmpty(tvDto.Quantity))
                {
                    // Mapping a blank quantity would only clear the cell, so the drop is refused.
                    return;
                }

                // The current mouse position must also hit something inside the grid before the
                // drop point is resolved.
                Point clickedOrigin = Mouse.GetPosition(gvItems);
                if (gvItems.InputHitTest(clickedOrigin) is DependencyObject)
                {
                    // The element at pt gives both the column and the cell element; without both
                    // there is nothing to map to.
                    IInputElement element = gvItems.InputHitTest(pt);
                    if (element != null)
                    {
                        ColumnBase column = gvItems.View.GetColumnByTreeElement(element as DependencyObject);
                        FrameworkElement cellContent = gvItems.View.GetCellElementByTreeElement(element as DependencyObject);
                        if (column == null || cellContent == null)
                            return;

                        //get the column info associated with the column
                        ColumnInfo columnInfo = column.DataContext as ColumnInfo;
                        if (columnInfo == null)
                            return;
                        if (columnInfo != null)
                        {
                            //reject if we are not allowing gdrop for the column
                            if (!columnInfo.IsDropAllowed)
                                return;
                        }

                        //reject drop if we are over a readonly column
                        if (column.ReadOnly)
                            return;

                        // The row handle is used directly as an index into ItemDetailCollection,
                        // so only handles 0..Count-1 pass. est_item is only read again in the
                        // item-table branch below.
                        BridgeAssignmentEstItem est_item = null;
                        int rowhandle = gvItemsView.GetRowHandleByTreeElement(cellContent);
                        if (rowhandle >= 0 && rowhandle < viewModel.ItemDetailCollection.Count)
                        {
                            est_item = viewModel.ItemDetailCollection[rowhandle];
                        }
                        else
                            return;

                        // A local copy, so truncation changes what is written without touching the
                        // dragged DTO.
                        string quantity = tvDto.Quantity;

                        // Truncation happens only when the column allows it. Example: MaxLength
                        // 10, AllowTruncate true, quantity "ABCDEFGHIJKL" (12 chars) becomes
                        // "ABCDEFGHIJ". The W077 warning is shown while the user setting is on,
                        // and ticking the do-not-show option turns that setting off for later
                        // drops.
                        if (!string.IsNullOrEmpty(quantity) && (quantity.Length > columnInfo.MaxLength) && columnInfo.AllowTruncate)
                        {
                            quantity = quantity.Substring(0, columnInfo.MaxLength);
                            if (BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode)
                            {
                                IMessageService messageService = ServiceLocatorHelper.Instance.MessageService;
                                messageService.ShowWarning(null, Messages.W077, "Warning", true, "", MessageBoxButton.OK, false, true);
                                if (messageService.IsDoNotShowMessageOptionSelected)
                                    BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode = false;
                            }
                        }

                        // Reached with an over-long value only when truncation is not allowed.
                        // Example: MaxLength 10, AllowTruncate false, 12 characters gives the E021
                        // error, built from the column header and 10, and the drop stops.
                        if (quantity.Length > columnInfo.MaxLength)
                        {
                            ServiceLocatorHelper.Instance.MessageService.ShowError(string.Format(Messages.E021, column.Header, columnInfo.MaxLength), "Error");
                            return;
                        }

                        // The cell's GridCellData gives the row handle and row object actually
                        // shown; the old value is read by the column Tag, which is the field name.
                        if (cellContent.DataContext!=null)
                        {
                            int currentrowhandle = ((GridCellData)cellContent.DataContext).RowData.RowHandle.Value;
                            BridgeAssignmentEstItem currentAssemblyItem = ((GridCellData)cellContent.DataContext).RowData.Row as BridgeAssignmentEstItem;
                            string oldValue = gvItems.GetCellValue(currentrowhandle, column.Tag.ToString()) as string;

                            // Stays false for every column except Description, where the view
                            // model's description format decides it.
                            bool isDescFormatTypeFreeForm = false;

                            // Two cases accept the drop: the view model allows updating this row,
                            // or the row is an item-table line ("editable corner point"). Both run
                            // the same steps and call the same update.
                            if (currentAssemblyItem != null && viewModel.CanUpdateItemValue(currentAssemblyItem))
                            {
                                if (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                {
                                    // A null answer from GetItemDescriptionFormatType abandons the
                                    // drop before any value is written.
                                    bool? isLocalItem = viewModel.GetItemDescriptionFormatType();
                                    if (!isLocalItem.HasValue)
                                        return;
                                    isDescFormatTypeFreeForm = isLocalItem.Value;
                                }

                                // For a combo-box column the dropped value is added to its item
                                // list when no Id matches it, compared case-insensitively, so the
                                // editor can show it. Example: dropping "abc" when "ABC" is listed
                                // adds nothing.
                                ComboBoxEditSettings settings = column.EditSettings as ComboBoxEditSettings;
                                if (settings != null)
                                {
                                    var values = settings.ItemsSource as SortedObservableCollection<ComboboxItem>;
                                    if (values == null)
                                        return;
                                    if (values.FirstOrDefault(item => string.Equals(item.Id, quantity, StringComparison.InvariantCultureIgnoreCase)) == null)
                                    {
                                        values.Add(new ComboboxItem { Id = quantity, Name = quantity, Description = quantity });
                                        settings.ItemsSource = values;
                                    }
                                }

                                // The view model receives the row handle, the field name from the
                                // Tag, the whole DTO and the old cell value. The possibly
                                // truncated quantity is only used for the combo list above.
                                viewModel.UpdateItemValueUpdateFromDropObjectEvent(currentrowhandle, column.Tag.ToString(), tvDto, oldValue, false, true, isDescFormatTypeFreeForm);
                            }
                            // editable corner point
                            else if ( currentAssemblyItem != null && est_item != null && est_item.LineType == LineType.ItemTable )
                            {
                                // Same description-format check as in the first branch; a null
                                // answer abandons the drop.
                                if (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description)
                                {
                                    bool? isLocalItem = viewModel.GetItemDescriptionFormatType();
                                    if (!isLocalItem.HasValue)
                                        return;
                                    isDescFormatTypeFreeForm = isLocalItem.Value;
                                }

                                // Same combo-list step as in the first branch, so the dropped
                                // value can be shown in the editor.
                                ComboBoxEditSettings settings = column.EditSettings as ComboBoxEditSettings;
                                if (settings != null)
                                {
                                    var values = settings.ItemsSource as SortedObservableCollection<ComboboxItem>;
                                    if (values == null)
                                        return;
                                    if (values.FirstOrDefault(item => string.Equals(item.Id, quantity, StringComparison.InvariantCultureIgnoreCase)) == null)
                                    {
                                        values.Add(new ComboboxItem { Id = quantity, Name = quantity, Description = quantity });
                                        settings.ItemsSource = values;
                                    }
                                }

                                // Same call and arguments as the first branch, made here for the
                                // item-table row.
                                viewModel.UpdateItemValueUpdateFromDropObjectEvent(currentrowhandle, column.Tag.ToString(), tvDto, oldValue, false, true, isDescFormatTypeFreeForm);

                            }
                        }

                    }
                    // Once the mouse check has passed, the method returns here whether or not a
                    // value was written.
                    return;
                }
            }

        }

        /// <summary>
        /// Decides whether a cell editor may open. Read-only view or column, a held Shift key, a
        /// read-only VariableAssignment in the focused cell, or an item the view model will not let
        /// be edited in the "Item" column each cancel it.
        /// </summary>
        private void gvItems_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            if( viewModel.IsReadOnly || e.Column.ReadOnly)
            {
                e.Cancel = true;
                return;
            }

            // With Shift held, the click changes the selection instead of opening an editor; the
            // fill-selected menu also checks Shift.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                e.Cancel = true;
                return;
            }
            else
            {
                // The focused cell's own variable decides. e.Cancel is assigned its IsReadOnly
                // value, so a writable variable leaves the editor allowed.
                var cell = gvItemsView.GetCellElementByRowHandleAndColumn(gvItemsView.FocusedRowHandle, gvItemsView.FocusedColumn);
                if (cell != null)
                {
                    VariableAssignment itemVariable = GetItemVariable(cell);
                    if (itemVariable != null)
                    {
                        e.Cancel = itemVariable.IsReadOnly;
                    }
                }
            }

            // Even a writable cell in the "Item" column opens only when CanEditItem accepts the
            // selected row.
            if (gvItems.CurrentColumn.Tag?.ToString() == "Item" && gvItems.SelectedItem != null)
            {
                BridgeAssignmentEstItem selectedItem = gvItems.SelectedItem as BridgeAssignmentEstItem;
                if (selectedItem != null)
                {
                    if (!viewModel.CanEditItem(selectedItem))
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the context menus. A cell menu gets item commands, mapping deletion and fill
        /// commands for the clicked cell. A column-header menu loses built-in grouping, sorting,
        /// filter and chooser entries and gains Fill All and Clear All. A selection spanning
        /// several columns leaves the menu unchanged.
        /// </summary>
        private void gvItems_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (GetSelectedColumns().Count > 1)
                return;

            ItemDetailsViewModel viewmodel = DataContext as ItemDetailsViewModel;
            // Menus not tied to a grid column get no customization at all.
            GridColumn gridColumn = e.MenuInfo.Column as GridColumn;
            if (gridColumn == null)
            {
                return;
            }
            if (e.MenuType == GridMenuType.RowCell)
            {
                // itemVariable stays null when the focused cell is not on an item row, which hides
                // the substitute, mapping and fill entries below.
                var cell = gvItemsView.GetCellElementByRowHandleAndColumn(gvItemsView.FocusedRowHandle, gvItemsView.FocusedColumn);
                VariableAssignment itemVariable = GetItemVariable(cell);

                GridCellMenuInfo info = (GridCellMenuInfo)e.MenuInfo;
                TableView view = (TableView)sender;
                // The right-clicked cell is selected through SelectCell. When exactly one cell was
                // selected, the focused row is set to the invalid handle first.
                var selectedcells = gvItemsView.GetSelectedCells();
                if (selectedcells != null && selectedcells.Count == 1)
                    view.FocusedRowHandle = DataControlBase.InvalidRowHandle;
                view.SelectCell(info.Row.RowHandle.Value, info.Column as GridColumn);

                // Add Item appears only when the current resource type is not Item and the view
                // model allows adding during assembly takeoff. It is disabled with no collection,
                // in read-only mode, or when several cells are selected.
                if (viewmodel != null && viewmodel.CurrentResourceType!=ResourceType.Item && viewmodel.CanAddItemsDuringAssemblyTakeoff)
                {
                    //Item: AddItem
                    BarButtonItem btnAddItem = new BarButtonItem { Name = "btnAddItem", Content = "Add Item" };
                    // The click only publishes a message on the message bus; the selection is not
                    // passed along.
                    btnAddItem.ItemClick += btnAddItem_ItemClick;
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(btnAddItem);
                    if (viewmodel != null)
                    {
                        if (viewmodel.ItemDetailCollection == null || viewmodel.IsReadOnly || (selectedcells != null && selectedcells.Count > 1))
                            btnAddItem.IsEnabled = false;
                    }
                }

                //Item: DeleteItem
                if (viewmodel != null && viewmodel.CanDeleteItem())
                {
                    // Shown when the view model allows deletion, and disabled under the same three
                    // conditions as Add Item.
                    BarButtonItem deleteitmBtn = new BarButtonItem { Name = "btnDeleteItem", Content = "Delete Item" };
                    deleteitmBtn.ItemClick += btnDeleteItem_ItemClick;
                    e.Customizations.Add(new BarItemLinkSeparator());
                    e.Customizations.Add(deleteitmBtn);

                    if (viewmodel != null)
                    {
                        if (viewmodel.ItemDetailCollection == null || viewmodel.IsReadOnly || (selectedcells != null && selectedcells.Count > 1))
                            deleteitmBtn.IsEnabled = false;
                    }
                }

                //Item: SubstituteItem
                if (itemVariable != null && !itemVariable.HasError && !itemVariable.IsMappedToTakeoffVariable &&
                     itemVariable.LineType == LineType.Item
                    && viewmodel != null &&viewmodel.CurrentResourceType != ResourceType.Item  && viewmodel.CanSubstituteItem())
                {
                    // Substitute is offered only for an error-free Item line whose variable is not
                    // mapped to a takeoff variable, outside the Item resource type, and when the
                    // view model allows substitution.
                    BarButtonItem substituteItmBtn = new BarButtonItem { Name = "btnSubstituteItem", Content = renlaVio.Bridge.Common.Properties.Resources.SubstituteItemLabel };
                    substituteItmBtn.ItemClick += btnSubstituteItem_ItemClick;
                    e.Customizations.Add(substituteItmBtn);

                    if (viewmodel != null)
                    {
                        if (viewmodel.ItemDetailCollection == null || viewmodel.IsReadOnly || (selectedcells != null && selectedcells.Count > 1))
                            substituteItmBtn.IsEnabled = false;
                    }

                }

                //VariableAssignment: delete mapping
                if (itemVariable != null && !itemVariable.HasError && (itemVariable.LineType == LineType.Item || itemVariable.LineType == LineType.ItemTable))
                {
                    // On an Item line, Delete Mapping needs exactly one selected cell and is
                    // disabled when the variable is not mapped to a takeoff variable.
                    if (itemVariable.LineType == LineType.Item)
                    {
                        if (viewmodel != null && selectedcells != null && selectedcells.Count == 1)
                        {
                            // The button's final Tag is the cell element; deleteMapping_Click
                            // reads it back to find the variable to unmap.
                            BarButtonItem deleteMappingBtn = new BarButtonItem();
                            deleteMappingBtn.Name = "deleteMapping";
                            deleteMappingBtn.Content = "Delete Mapping";
                            deleteMappingBtn.Tag = itemVariable;
                            deleteMappingBtn.ItemClick += deleteMapping_Click;
                            deleteMappingBtn.Tag = cell; //<--IMPORTANT: this is mandatory to check for this control in IsEnable based on content click

                            e.Customizations.Add(deleteMappingBtn);
                            if (viewmodel.ItemDetailCollection == null || viewmodel.IsReadOnly || (selectedcells != null && selectedcells.Count > 1) || ((!itemVariable.IsMappedToTakeoffVariable) && (itemVariable.LineType == LineType.Item)))
                                deleteMappingBtn.IsEnabled = false;
                        }
                    }
                    else if (itemVariable.LineType == LineType.ItemTable)
                    {
                        // On an item-table line, the row handle from the menu must be
                        // non-negative. The button is disabled when the view model says the header
                        // drop information for this row's description and variable cannot be
                        // cleared.
                        int rowhanle = info.Row.RowHandle.Value;
                        if (viewmodel != null && itemVariable != null && rowhanle > -1)
                        {
                            // Built like the Item-line button, with the cell element as its final
                            // Tag.
                            BarButtonItem deleteMappingBtn = new BarButtonItem();
                            deleteMappingBtn.Name = "deleteMapping";
                            deleteMappingBtn.Content = "Delete Mapping";
                            deleteMappingBtn.Tag = itemVariable;
                            deleteMappingBtn.ItemClick += deleteMapping_Click;
                            deleteMappingBtn.Tag = cell; //<--IMPORTANT: this is mandatory to check for this control in IsEnable based on content click

                            e.Customizations.Add(deleteMappingBtn);
                            //to be disable -> (if item detail null || read only || (select cels count > 1) || (if selected cell row is not editable))
                            BridgeAssignmentEstItem selected_item = viewmodel.ItemDetailCollection[rowhanle];
                            if (viewmodel != null)
                            {
                                if (selected_item == null || viewmodel.ItemDetailCollection == null || viewmodel.IsReadOnly || 
                                    !viewmodel.CanClearItemTableHeaderDropInfo(selected_item.Description, itemVariable.ToVariableName))
                                    deleteMappingBtn.IsEnabled = false;
                            }
                        }
                    }
                }

                //check if the cell belongs to a column that requires fill options
                ColumnInfo columnInfo = viewmodel.ItemFieldSchemaCollection[gridColumn.VisibleIndex];
                // Quantity, Description and Item fields are treated as computed, so the fill
                // commands below are disabled for them.
                bool isComputedColumn = (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Quantity)
                    || (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Description) 
                    || (columnInfo.KnownFieldType == ItemVariableKnownFieldType.Item);


                // Fill options exist only for error-free Item lines. Shift or a multi-cell
                // selection gives Fill Selected; otherwise Fill Column is offered.
                if (itemVariable != null && !itemVariable.HasError && itemVariable.LineType == LineType.Item)
                {
                    // Returns right after adding Fill Selected, so gvItems.Focus below is skipped
                    // in this case.
                    if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) || (selectedcells != null && selectedcells.Count > 1))
                    {
                        BarButtonItem btnFillSelected = new BarButtonItem { Name = "btnFillSelected", Content = renlaVio.Bridge.Common.Properties.Resources.FillSelectedLabel };
                        btnFillSelected.ItemClick += btnFillSelected_ItemClick;
                        e.Customizations.Add(btnFillSelected);
                        if (viewmodel != null)
                        {
                            // Disabled on read-only data or column, on the "Unit" and "Item"
                            // headers, and on computed columns.
                            if (viewmodel.ItemDetailCollection == null || viewmodel.IsReadOnly || gridColumn.ReadOnly || 
                                (string)gridColumn.Header == "Unit" || (string)gridColumn.Header == "Item" || isComputedColumn)
                                btnFillSelected.IsEnabled = false;
                        }
                        return;
                    }
                    else
                    {
                        // Fill Column shares the enable rules of Fill Selected but copies the
                        // value into every row of the column.
                        BarButtonItem btnFillColumn = new BarButtonItem();
                        if (viewmodel != null)
                        {
                            if (viewmodel.ItemDetailCollection == null || viewmodel.IsReadOnly || gridColumn.ReadOnly
                                || (string)gridColumn.Header == "Unit" || (string)gridColumn.Header == "Item" || isComputedColumn)
                                btnFillColumn.IsEnabled = false;
                        }
                        btnFillColumn.Name = "btnFillColumn";
                        btnFillColumn.Content = renlaVio.Bridge.Common.Properties.Resources.FillColumnLabel;
                        btnFillColumn.ItemClick += btnFillColumn_ItemClick;
                        e.Customizations.Add(btnFillColumn);
                    }

                }
                // Returns keyboard focus to the grid after the cell menu has been built.
                gvItems.Focus();
            }

            // Everything below applies to the column-header menu only; cell menus return here.
            if (e.MenuType != GridMenuType.Column)
                return;

            // Removes the built-in grouping, sorting, filter editor, search panel and column
            // chooser entries from the header menu.
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemClearGrouping" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemClearGroupSummarySorting" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "FilterEditor" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "SearchPanel" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemClearSorting" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemGroupBox" });

            BarButtonItem btnFillall = new BarButtonItem();
            btnFillall.Name = "btnFillAll";
            btnFillall.Content = renlaVio.Bridge.Common.Properties.Resources.FillAllLabel;
            BarButtonItem btnClearAll = new BarButtonItem();
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Content = renlaVio.Bridge.Common.Properties.Resources.ClearAllLabel;

            // Both buttons are disabled on read-only, "Unit" and "Item" columns. Elsewhere they
            // are enabled only when the collection exists, the view is editable, and at least one
            // row exists.
            if (gridColumn.ReadOnly || (string)gridColumn.Header == "Unit" || (string)gridColumn.Header == "Item")
            {
                btnClearAll.IsEnabled = false;
                btnFillall.IsEnabled = false;
            }
            else
            {
                if (viewmodel.ItemDetailCollection==null || viewmodel.IsReadOnly)
                {
                    btnClearAll.IsEnabled = false;
                    btnFillall.IsEnabled = false;
                }
                else
                {
                    bool isItemExists = viewmodel.ItemDetailCollection.Any();
                    btnClearAll.IsEnabled = isItemExists;
                    btnFillall.IsEnabled = isItemExists;
                }
            }
            // Fill All is also disabled on "Quantity". Example: an editable Quantity column with
            // rows keeps Clear All enabled while Fill All is disabled.
            if ((string)gridColumn.Header == "Quantity" || (string)gridColumn.Header == "Item")
                btnFillall.IsEnabled = false;
            e.Customizations.Add(new BarItemLinkSeparator());
            btnFillall.ItemClick += btnFillAll_ItemClick;
            e.Customizations.Add(btnFillall);

            btnClearAll.ItemClick += btnClearAll_ItemClick;
            e.Customizations.Add(btnClearAll);

        }

        /// <summary>
        /// Deletes the item of the single selected cell's row; with zero or several selected cells
        /// nothing happens.
        /// </summary>
        private void btnDeleteItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;

            if (viewModel != null)
            {
                GridMenuInfo gridMenuInfo = ((GridCellMenuInfo)((BarButtonItem)sender).DataContext);
                IList<GridCell> selectedCells = gvItemsView.GetSelectedCells();
                if (selectedCells != null && selectedCells.Any())
                {
                    if (selectedCells.Count > 1)
                    {
                        return;
                    }
                    // The selected cell's row handle is used as the index into
                    // ItemDetailCollection.
                    BridgeAssignmentEstItem selecteditem = viewModel.ItemDetailCollection[selectedCells.FirstOrDefault().RowHandle];

                    viewModel.DeleteItem(selecteditem);
                }
            }
        }
        /// <summary>
        /// Requests a new item through the message bus with empty notification arguments; the
        /// selection plays no part.
        /// </summary>
        private void btnAddItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ServiceLocatorHelper.Instance.MessageBusService.SendMessage("AddNewTimeItemRequested",
                new System.Waf.Applications.NotificationEventArgs());
        }
        /// <summary>
        /// Substitutes the item of the single selected cell's row; with several selected cells it
        /// returns.
        /// </summary>
        private void btnSubstituteItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            if (viewModel != null)
            {
                GridMenuInfo gridMenuInfo = ((GridCellMenuInfo)((BarButtonItem)sender).DataContext);
                var column = gridMenuInfo.Column;
                IList<GridCell> selectedCells = gvItemsView.GetSelectedCells();
                if (selectedCells != null && selectedCells.Any())
                {
                    if (selectedCells.Count > 1)
                    {
                        return;
                    }
                    BridgeAssignmentEstItem selecteditem = viewModel.ItemDetailCollection[selectedCells.FirstOrDefault().RowHandle];

                    viewModel.SubstituteItem( selecteditem);
                }
            }
        }

        /// <summary>
        /// Lets the user pick one value and writes it into every row of the header-menu column. The
        /// choices come from the combo-box list, or, for Description, from the descriptions already
        /// in the grid. Rejected rows are rolled back, and a termination flag stops the loop. The
        /// finally block resets the shared flags on every path.
        /// </summary>
        private void btnFillAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            var viewModel = DataContext as ItemDetailsViewModel;
            if (viewModel == null)
                return;
            if (!viewModel.CanModifyAssignmentHistoryMapping())
                return ;

            IApplicationContext _bridgeApplicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            try
            {
                // The column comes from the GridMenuInfo of the clicked element's DataContext.
                GridColumn column = ((GridMenuInfo)((FrameworkContentElement)e.OriginalSource).DataContext).Column as GridColumn;
                ColumnInfo columnInfo = column.DataContext as ColumnInfo;
                // FillColumnInProgress and the cleared W056 flag tell shared code that a bulk fill
                // is running; both are reset in finally.
                _bridgeApplicationContext.FillColumnInProgress = true;
                _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;

                if (viewModel != null)
                {
                    SortedObservableCollection<ComboboxItem> columnValues = null;
                    // Non-Description columns offer their combo-box items; a column without
                    // EditSettings ends the command before anything is written.
                    if (columnInfo.FieldName != "Description")
                    {
                        if (column.EditSettings == null)
                            return;
                        columnValues = (column.EditSettings as ComboBoxEditSettings).ItemsSource as SortedObservableCollection<ComboboxItem>;
                    }
                    else
                    {
                        // Description choices come from existing rows: Item lines and item-table
                        // line items whose Description variable has a value, de-duplicated by
                        // display text. Example: rows showing "Pipe", "Pipe" and "Valve" give two
                        // choices.
                        columnValues = new SortedObservableCollection<ComboboxItem>();

                        for (int i = 0; i < viewModel.ItemDetailCollection.Count; i++)
                        {
                            BridgeAssignmentEstItem SelectedItem = viewModel.ItemDetailCollection[i];
                            if (SelectedItem.LineType == LineType.Item || SelectedItem.IsItemTableLineItem)
                            {
                                VariableAssignment descVariable = SelectedItem.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == "Description");
                                if (descVariable != null && !string.IsNullOrEmpty(descVariable.VariableValue))
                                    if (!columnValues.Any(a => string.Equals(a.Name, descVariable.VariableDisplayValue)))
                                        columnValues.Add(new ComboboxItem { Name = descVariable.VariableDisplayValue, Description = descVariable.VariableDisplayValue, Id = descVariable.VariableDisplayValue });
                            }
                        }
                    }

                    // The view model shows the choices and returns the picked value; null or empty
                    // means the user made no choice and nothing is changed.
                    string value = viewModel.SelectLocationOrWbsValues(columnValues, columnInfo);
                    if (string.IsNullOrEmpty(value))
                        return;

                    // The termination flag is cleared before the loop, so a rejection from an
                    // earlier edit cannot stop this fill.
                    _isFillAllColumnEntry = true;
                    _isFillAllColumnEntryTerminated = false;
                    // i is used both as collection index and as grid row handle, so this loop
                    // relies on row handles matching collection order.
                    for (int i = 0; i < viewModel.ItemDetailCollection.Count; i++)
                    {
                        BridgeAssignmentEstItem SelectedItem = viewModel.ItemDetailCollection[i];
                        object oldvalue = gvItems.GetCellValue(i, column);
                        string oldValue = oldvalue == null ? string.Empty : oldvalue.ToString();
                        // A rejected row gets its old text back; the reset flag keeps the
                        // CellValueChanged raised by that write from being handled as a new edit.
                        if (!viewModel.UpdateItemValueUpdateFromManualEntryEvent(i, column.Tag.ToString(), value.ToString(), oldValue, _isFillAllColumnEntry))
                        {
                            _isEstItemVariableValueReset = true;
                            gvItems.SetCellValue(i, column, oldValue);
                        }
                        if (_isFillAllColumnEntryTerminated)
                            break;
                    }

                    // Errors gathered in the application context during the loop are shown once
                    // each after it ends.
                    if (_bridgeApplicationContext.ErrorMessages != null && _bridgeApplicationContext.ErrorMessages.Any())
                    {
                        _bridgeApplicationContext.ErrorMessages.Distinct().ToList().ForEach(error => viewModel.MessageService.ShowError(error, "Error"));
                    }

                }
            }
            finally
            {
                // Runs on every exit, including the early returns inside try, so no fill flag or
                // error list outlives this command.
                _bridgeApplicationContext.ErrorMessages = null;
                _bridgeApplicationContext.FillColumnInProgress = false;
                _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;
                _bridgeApplicationContext.FillColumnRequestCancelled = false;
                _isFillAllColumnEntry = false;
            }
        }

        /// <summary>
        /// Copies the focused row's value in the menu column into the row of every selected cell.
        /// The menu is only built when the selection spans at most one column, so every selected
        /// cell lies in this column.
        /// </summary>
        private void btnFillSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            if (viewModel == null)
                return;
            if (!viewModel.CanModifyAssignmentHistoryMapping())
                return;

            IApplicationContext _bridgeApplicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            try
            {
                GridMenuInfo gridMenuInfo = ((GridCellMenuInfo)((BarButtonItem)sender).DataContext);
                GridColumn column = gridMenuInfo.Column as GridColumn;
                IList<GridCell> selectedCells = gvItemsView.GetSelectedCells();
                if (selectedCells != null && selectedCells.Any())
                {
                    // The source value is read once before the loop. Example: rows 2, 4 and 5
                    // selected with focus on row 2 holding "A" gives "A" in all three; row 2 is
                    // rewritten with its own value.
                    object value = gvItems.GetFocusedRowCellValue(column);
                    _isFillAllColumnEntry = true;
                    _bridgeApplicationContext.FillColumnInProgress = true;
                    _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;

                    for (int i = 0; i < selectedCells.Count; i++)
                    {
                        BridgeAssignmentEstItem SelectedItem = viewModel.ItemDetailCollection[selectedCells[i].RowHandle];
                        object oldvalue = gvItems.GetCellValue(selectedCells[i].RowHandle, column);
                        string oldValue = oldvalue == null ? string.Empty : oldvalue.ToString();
                        if (!viewModel.UpdateItemValueUpdateFromManualEntryEvent(selectedCells[i].RowHandle, column.Tag.ToString(), value == null ? null : value.ToString(), oldValue, _isFillAllColumnEntry))
                        {
                            _isEstItemVariableValueReset = true;
                            gvItems.SetCellValue(selectedCells[i].RowHandle, column, oldValue);
                        }
                    }
                    // Refreshes the grid once after all rows are written rather than after each
                    // one.
                    gvItems.RefreshData();

                    if (_bridgeApplicationContext.ErrorMessages != null && _bridgeApplicationContext.ErrorMessages.Any())
                    {
                        _bridgeApplicationContext.ErrorMessages.Distinct().ToList().ForEach(error => viewModel.MessageService.ShowError(error, "Error"));
                    }
                }
            }
            finally
            {
                _bridgeApplicationContext.ErrorMessages = null;
                _bridgeApplicationContext.FillColumnInProgress = false;
                _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;
                _bridgeApplicationContext.FillColumnRequestCancelled = false;
                _isFillAllColumnEntry = false;
            }
        }

        /// <summary>
        /// Copies the clicked row's value into every row of the clicked column; a menu row without
        /// a handle ends the command.
        /// </summary>
        private void btnFillColumn_ItemClick(object sender, ItemClickEventArgs e)
        {
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            if (viewModel == null)
                return;
            if (!viewModel.CanModifyAssignmentHistoryMapping())
                return;

            IApplicationContext _bridgeApplicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            try
            {
                GridCellMenuInfo info = (GridCellMenuInfo)((BarButtonItem)sender).DataContext;
                ColumnBase column = info.Column;
                RowData itemrow = info.Row;
                if (itemrow.RowHandle == null)
                    return;
                GridColumn gridColumn = column as GridColumn;
                // The value is read from the focused column at the clicked row, then written
                // through the menu's column in the loop below.
                object value = gvItems.GetCellValue(itemrow.RowHandle.Value, gvItemsView.FocusedColumn);
                _isFillAllColumnEntry = true;
                _bridgeApplicationContext.FillColumnInProgress = true;
                _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;
                // Unlike Fill All, this loop has no termination check; each rejected row is rolled
                // back on its own.
                for (int i = 0; i < viewModel.ItemDetailCollection.Count; i++)
                {
                    BridgeAssignmentEstItem SelectedItem = viewModel.ItemDetailCollection[i];
                    object oldvalue = gvItems.GetCellValue(i, gridColumn);
                    string oldValue = oldvalue == null ? string.Empty : oldvalue.ToString();
                    if (!viewModel.UpdateItemValueUpdateFromManualEntryEvent(i, gridColumn.Tag.ToString(), value == null ? null : value.ToString(), oldValue, _isFillAllColumnEntry))
                    {
                        _isEstItemVariableValueReset = true;
                        gvItems.SetCellValue(i, gridColumn, oldValue);
                    }
                }

                if (_bridgeApplicationContext.ErrorMessages != null && _bridgeApplicationContext.ErrorMessages.Any())
                {
                    _bridgeApplicationContext.ErrorMessages.Distinct().ToList().ForEach(error => viewModel.MessageService.ShowError(error, "Error"));
                }
            }
            finally
            {
                _bridgeApplicationContext.ErrorMessages = null;
                _bridgeApplicationContext.FillColumnInProgress = false;
                _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;
                _bridgeApplicationContext.FillColumnRequestCancelled = false;
                _isFillAllColumnEntry = false;
            }
        }

        /// <summary>
        /// Removes the takeoff mapping of the single selected cell. A Description cell has its
        /// description reset through the view model; any other cell is sent a null value with its
        /// current value as old. DeleteItemVariableMappingInProgress is true for the whole
        /// operation.
        /// </summary>
        private void deleteMapping_Click(object sender, ItemClickEventArgs e)
        {
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            if (viewModel == null)
                return;
            if (!viewModel.CanModifyAssignmentHistoryMapping())
                return;
            var _applicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            try
            {
                _applicationContext.DeleteItemVariableMappingInProgress = true;
                IList<GridCell> selectedCells = gvItemsView.GetSelectedCells();
                if (selectedCells != null && selectedCells.Any())
                {
                    if (selectedCells.Count > 1)
                    {
                        return;
                    }
                    // The cell element stored in the button's Tag when the menu was built
                    // identifies the variable.
                    FrameworkElement cell = (sender as BarButtonItem).Tag as FrameworkElement;
                    if (cell != null)
                    {
                        VariableAssignment visibleColumnVariable = GetItemVariable(cell);
                        BridgeAssignmentEstItem selecteditem = viewModel.ItemDetailCollection[selectedCells.FirstOrDefault().RowHandle];
                        // The column's visible index selects its schema entry; the Description
                        // field needs its own reset path.
                        if (viewModel.ItemFieldSchemaCollection[selectedCells.FirstOrDefault().Column.VisibleIndex].KnownFieldType == ItemVariableKnownFieldType.Description)
                        {
                            viewModel.ResetItemDescription(selectedCells.FirstOrDefault().RowHandle, selecteditem, visibleColumnVariable);
                            visibleColumnVariable.DisableMapping = true; //Disable mapping last
                        }
                        else
                        {
                            // A null new value clears the cell through the normal manual-entry
                            // path, with false for the bulk-fill argument.
                            viewModel.UpdateItemValueUpdateFromManualEntryEvent(selectedCells.FirstOrDefault().RowHandle, visibleColumnVariable.ToVariableName, null, visibleColumnVariable.VariableValue, false);
                            visibleColumnVariable.DisableMapping = true; //Disable mapping last
                        }

                    }
                }
            }
            finally
            {
                _applicationContext.DeleteItemVariableMappingInProgress = false;
            }
        }

        /// <summary>
        /// Writes an empty string into every row of the header-menu column and rolls back rows the
        /// view model rejects. Progress flags are reset in finally.
        /// </summary>
        private void btnClearAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            if (viewModel == null)
                return;
            if (!viewModel.CanModifyAssignmentHistoryMapping())
                return;

            IApplicationContext _bridgeApplicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            try
            {
                // The header menu provides a GridColumnMenuInfo, so the column is read from it
                // directly.
                GridColumn column = ((GridColumnMenuInfo)(sender as BarButtonItem).DataContext).Column;

                _bridgeApplicationContext.FillColumnInProgress = true;
                _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;

                for (int i = 0; i < viewModel.ItemDetailCollection.Count; i++)
                {
                    BridgeAssignmentEstItem SelectedItem = viewModel.ItemDetailCollection[i];
                    object oldvalue = gvItems.GetCellValue(i, column);
                    string oldValue = oldvalue == null ? string.Empty : oldvalue.ToString();
                    if (!viewModel.UpdateItemValueUpdateFromManualEntryEvent(i, column.Tag.ToString(), string.Empty, oldValue, _isFillAllColumnEntry))
                    {
                        _isEstItemVariableValueReset = true;
                        gvItems.SetCellValue(i, column, oldValue);
                    }
                }

                if (_bridgeApplicationContext.ErrorMessages != null && _bridgeApplicationContext.ErrorMessages.Any())
                {
                    _bridgeApplicationContext.ErrorMessages.Distinct().ToList().ForEach(error => viewModel.MessageService.ShowError(error, "Error"));
                }
            }
            finally
            {
                _bridgeApplicationContext.ErrorMessages = null;
                _bridgeApplicationContext.FillColumnInProgress = false;
                _bridgeApplicationContext.MessageW056DisplayedDuringFillColumnProcess = false;
                _bridgeApplicationContext.FillColumnRequestCancelled = false;
                _bridgeApplicationContext.FillColumnInProgress = false;
            }

        }



        /// <summary>
        /// Tracks the single selected cell. Its row handle is kept for right-click refocusing, and
        /// when it lies in the Phase column its text becomes SelectedPhase. Any other selection
        /// leaves SelectedPhase empty and the handle at -1.
        /// </summary>
        private void gvItemsView_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            var selectedcells = gvItemsView.GetSelectedCells();
            ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
            // Cleared on every selection change, so only a single Phase cell sets it again below.
            viewModel.SelectedPhase = string.Empty;//whenever selection changes refresh the list
            if (selectedcells.Count == 1)
            {
                GridCell objGridCell = selectedcells.First();
                var propertyValue = gvItems.GetCellValue(objGridCell.RowHandle, objGridCell.Column);
                // Stored before the schema check, so right-click refocusing works even when there
                // is no schema yet.
                _firstSelectedRowHandle = objGridCell.RowHandle;
                if (viewModel.ItemFieldSchemaCollection == null)
                    return;

                if (viewModel.ItemFieldSchemaCollection[objGridCell.Column.VisibleIndex].KnownFieldType == ItemVariableKnownFieldType.Phase)
                {
                    if (propertyValue == null)
                        viewModel.SelectedPhase = string.Empty;
                    else
                        viewModel.SelectedPhase = propertyValue.ToString();
                }
            }
            else
                _firstSelectedRowHandle = -1;
        }

        /// <summary>
        /// Adjusts an editor opened by double-click. It runs only for an active editor on an Item
        /// line that has a Description variable, at a valid row that is not a group row. A Manual
        /// field on a row the view model refuses to edit is made read-only and closed.
        /// </summary>
        private void gvItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (gvItemsView == null || gvItemsView.ActiveEditor == null)
                return;

            BridgeAssignmentEstItem item = gvItems.GetFocusedRow() as BridgeAssignmentEstItem;
            if (item == null)
                return;

            if (item.LineType != LineType.Item)
                return;

            //selected object doesn't have description, not editable
            if (item.VariableAssignmentList.FirstOrDefault(variable => string.Equals(variable.ToVariableName, "Description", StringComparison.InvariantCultureIgnoreCase)) == null)
                return;

            int rowhandle = gvItemsView.GetRowHandleByMouseEventArgs(e);
            if (rowhandle == DataControlBase.InvalidRowHandle)
                return;

            // To prevent Exception while editing any item detail grid cell on double click, Allow double click if it is not a group row
            if (!gvItems.IsGroupRowHandle(rowhandle))
            {
                FrameworkElement cell = gvItemsView.GetCellElementByRowHandleAndColumn(rowhandle, gvItemsView.GetColumnByMouseEventArgs(e));
                LightweightCellEditor editor = cell as LightweightCellEditor;

                // The editor is made writable first; the Manual-field check below may set it back
                // to read-only and close it.
                editor.Edit.IsReadOnly = false;

                VariableAssignment var = item.VariableAssignmentList[editor.Column.VisibleIndex];
                ItemDetailsViewModel viewModel = DataContext as ItemDetailsViewModel;
                if (viewModel != null)
                {
                    ColumnInfo col = viewModel.ItemFieldSchemaCollection[editor.Column.VisibleIndex];
                    if (col.KnownFieldType == ItemVariableKnownFieldType.Manual)
                    {
                        if (!viewModel.CanEditItem(rowhandle))
                        {
                            editor.Edit.IsReadOnly = true;
                            gvItemsView.CloseEditor();
                            return;
                        }
                    }
                }

                TextBox tb = (gvItemsView.ActiveEditor.EditCore as TextBox);
                // Moves the caret to the end of the text, so typing appends to the existing value
                // instead of starting at its beginning.
                tb.CaretIndex = tb.Text.Length;
            }
        }

        /// <summary>
        /// Pushes an open cell editor's value into the grid; does nothing when no cell is being
        /// edited.
        /// </summary>
        public void CommitAnyPendingInItemDetailGrid()
        {
            if (gvItems.View.IsEditing)
            {
                gvItems.View.CommitEditing();
            }
        }

        /// <summary>
        /// Finds the column whose Tag equals the name and returns its rendered width. It returns 0
        /// when no column matches, for example a name with no matching Tag.
        /// </summary>
        public double GetColumnWidth(string columnName)
        {
            var column = gvItems.Columns.FirstOrDefault(col => col.Tag != null && col.Tag.ToString() == columnName);

            if (column != null)
            {
                return column.ActualWidth;
            }
            return 0;
        }

        /// <summary>
        /// Tab in the last column is swallowed so focus stays in the grid. Shift+Tab passes through
        /// unchanged.
        /// </summary>
        private void gvItemsView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                return;
            if (e.Key == Key.Tab)
            {
                if (gvItems.CurrentColumn.VisibleIndex == (gvItems.Columns.Count - 1))
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Before the context menu opens, focus returns to the row of the single selected cell
        /// remembered by the selection handler; with -1 only the view is focused.
        /// </summary>
        private void gvItemsView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_firstSelectedRowHandle != -1)
                gvItemsView.FocusedRowHandle = _firstSelectedRowHandle;

            gvItemsView.Focus();
        }

        /// <summary>
        /// Distinct columns of the current selection. ShowGridMenu uses the count to leave menus
        /// unchanged when several columns are selected.
        /// </summary>
        private HashSet<GridColumn> GetSelectedColumns()
        {
            var selectedcells = gvItemsView.GetSelectedCells();
            var columns = new HashSet<GridColumn>();

            foreach (var cell in selectedcells)
            {
                if (!columns.Contains(cell.Column))
                    columns.Add(cell.Column);
            }

            return columns;
        }

        /// <summary>
        /// The variable shown in a cell: the row's VariableAssignmentList entry at the cell column's
        /// visible index, the order the columns are built in. Null for a cell of no item row.
        /// </summary>
        private VariableAssignment GetItemVariable(FrameworkElement cell)
        {
            var editor = cell as LightweightCellEditor;
            var item = (cell?.DataContext as GridCellData)?.RowData?.Row as BridgeAssignmentEstItem;
            if (editor?.Column == null || item?.VariableAssignmentList == null)
                return null;
            // Also null when the cell is not a LightweightCellEditor. Example: a cell in the
            // column at visible index 3 maps to the fourth entry of the row's list.
            return item.VariableAssignmentList[editor.Column.VisibleIndex];
        }

    }
}
