/*
 * Backs the editable reference grids for layers, bid codes, WBS codes and extensions, plus the
 * selected item details grid. Each CellValueChanged handler checks the edited row against its view
 * model collection and requires a non-empty, unique key. A failing edit is undone by writing the
 * old value back into the cell. A per-grid "validation in progress" flag makes the handler ignore
 * the change event raised by its own write-back. When the database source is Tsx, renaming shows a
 * warning until the user opts out. The extensions grid also copies, pastes and clears cells from
 * the keyboard through clipboard text of the form "columnName|description|json".
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using CommonServiceLocator;
using Newtonsoft.Json;
using System.Waf.Applications.Services;

#endregion

namespace renlaVio.Bridge.DimensionTraceUtility
{
    /// <summary>
    ///     Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : IShellView
    {
        /// <summary>
        /// Redraws one row of the selected item details grid, identified by its DevExpress row
        /// handle, so that it shows the current values of its bound object.
        /// </summary>
        public void RefreshDataRow(int rowHandle)
        {
            this.gvSelectedItemDetails.RefreshRow(rowHandle);
        }

        /// <summary>
        /// Validates an edited layer row: its trimmed description must be non-empty and unique in
        /// LayerCollection. A valid rename is then reported to the view model.
        /// </summary>
        private void gvLayers_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_layerValidationInProgress == false)
            {
                try
                {
                    // Set before any SetCellValue call. The write-back below changes the cell
                    // again, and this flag turns that nested call into a no-op. The finally block
                    // clears it even on the early return.
                    _layerValidationInProgress = true;
                    var allowupdate = true;
                    var layer = e.Row as Layer;

                    IMessageService msg = ServiceLocator.Current.GetInstance<IMessageService>();
                    // Trimming first means a description of only spaces counts as empty.
                    if (string.IsNullOrEmpty(layer.Desc?.Trim()))
                    {
                        msg.ShowError("Description cannot be empty", "Error");
                        allowupdate = false;
                    }
                    else if (_viewModel.LayerCollection.Count(a => string.Equals(a.Desc?.Trim(),layer.Desc?.Trim())) > 1)
                    {
                        // The edited row is itself in the collection, so a count above 1 means
                        // another row has the same trimmed description. For example, "Base " and
                        // "Base" give a count of 2. string.Equals compares ordinally and is
                        // case-sensitive, so "base" and "Base" are allowed together.
                        msg.ShowError(string.Format("A record with description '{0}' already exists", layer.Desc),"Error");
                        allowupdate = false;
                    }

                    if (allowupdate == false)
                    {
                        // Restores the previous value. The return skips both the warning and the
                        // view model notification, so a rejected edit never reaches the view
                        // model.
                        gvLayer.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                        return;
                    }

                    // Warns only for the Tsx source and only while the user has not ticked the "do
                    // not show" option. That choice is stored in the field below and suppresses
                    // every later layer warning for the lifetime of this view.
                    if (_doNotShowLayerModifiedWarningMessage == false && _viewModel.DatabaseSource == DatabaseSource.Tsx)
                    {
                        msg.ShowWarning(null,
                            "Changing the Layer description will create a new Layer in Dimension. " + Environment.NewLine +
                             "You should delete the old Layer in Dimension Settings if it is no longer needed.",
                            "Warning", true, "", MessageBoxButton.OK);
                        _doNotShowLayerModifiedWarningMessage = msg.IsDoNotShowMessageOptionSelected;
                    }

                    // Passes the old value as text (null if it was null) and the trimmed new
                    // description. This runs for every accepted layer edit, even when the warning
                    // was not shown.
                    _viewModel.OnLayerUpdated(e.OldValue?.ToString(), layer.Desc?.Trim());
                }
                finally
                {
                    _layerValidationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Validates an edited bid code the same way as layers, with two differences. Codes are
        /// compared as stored, without trimming, so "A1 " and "A1" both count as distinct. No view
        /// model notification follows an accepted edit.
        /// </summary>
        private void gvBidCode_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_bidCodeValidationInProgress == false)
            {
                try
                {
                    _bidCodeValidationInProgress = true;
                    var allowupdate = true;
                    var bidcode = e.Row as BidCode;

                    IMessageService msg = ServiceLocator.Current.GetInstance<IMessageService>();
                    if (string.IsNullOrEmpty(bidcode.Code?.Trim()))
                    {
                        msg.ShowError("Bidcode cannot be empty", "Error");
                        allowupdate = false;
                    }
                    else if (_viewModel.BidCodeCollection.Count(a => string.Equals(a.Code, bidcode.Code)) > 1)
                    {
                        msg.ShowError(string.Format("A record with bidcode '{0}' already exists", bidcode.Code),"Error");
                        allowupdate = false;
                    }

                    if (allowupdate == false)
                    {
                        gvBidCode.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                        return;
                    }

                    if (_doNotShowBidcodeModifiedWarningMessage == false && _viewModel.DatabaseSource == DatabaseSource.Tsx)
                    {
                        // The warning depends on the edited column's visible position, not its
                        // field name. Whichever column is displayed first triggers it, even after
                        // the user reorders columns.
                        if (e.Column.VisibleIndex == 0)
                        {
                            msg.ShowWarning(null,
                                "Changing the Bid Code will create a new Bid Code in Dimension. " + Environment.NewLine +
                                     "You should delete the old Bid Code in Dimension Settings if it is no longer needed.",
                                "Warning", true, "", MessageBoxButton.OK);
                            _doNotShowBidcodeModifiedWarningMessage = msg.IsDoNotShowMessageOptionSelected;
                        }
                    }
                }
                finally
                {
                    _bidCodeValidationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Scrolls the details grid so the first selected data row is at the top. If there is no
        /// selection, or only rows with negative handles are selected, it does nothing. For
        /// example, selected handles {-1, 4, 7} set TopRowIndex to 4.
        /// </summary>
        public void ScrollSelectedItemDetailsView()
        {
            var selectedrowhandles = this.gvSelectedItemDetails.GetSelectedRowHandles();
            int rownoindex = -1;
            // Any() guards FirstOrDefault: with no match, FirstOrDefault returns 0, which cannot
            // be told apart from a real handle 0. Leaving rownoindex at -1 marks "nothing to
            // scroll to".
            if (selectedrowhandles.Any(a => a >= 0))
            {
                rownoindex = selectedrowhandles.FirstOrDefault(a => a >= 0);
            }

            if (rownoindex != -1)
            {
                gvSelectedItemDetailsView.TopRowIndex = rownoindex;
            }
        }


        /// <summary>
        /// Validates an edited WBS row. The Description check runs whatever column was edited,
        /// comparing untrimmed values. Only Description edits go on to the warning and the view
        /// model update.
        /// </summary>
        private void gvWBSCode_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_wbsItemValidationInProgress == false)
            {
                try
                {
                    _wbsItemValidationInProgress = true;
                    var allowupdate = true;
                    var wbscode = e.Row as WbsCode;

                    IMessageService msg = ServiceLocator.Current.GetInstance<IMessageService>();
                    if (string.IsNullOrEmpty(wbscode.Description?.Trim()))
                    {
                        msg.ShowError("The WBS code cannot be empty", "Error");
                        allowupdate = false;
                    }
                    else if (_viewModel.WBSCollection.Count(a => string.Equals(a.Description, wbscode.Description)) > 1)
                    {
                        msg.ShowError(string.Format("A record with WBS code '{0}' already exists", wbscode.Description),"Error");
                        allowupdate = false;
                    }

                    if (allowupdate == false)
                    {
                        gvWBSCode.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                        return;
                    }

                    // Edits to other columns that pass validation are accepted with no further
                    // action.
                    if (e.Column.FieldName == "Description")
                    {
                        if (_doNotShowWbsCodeModifiedWarningMessage == false && _viewModel.DatabaseSource == DatabaseSource.Tsx)
                        {
                            msg.ShowWarning(null,
                                "Changing the WBS description will create a new WBS Code in Dimension. " + Environment.NewLine +
                                 "You should delete the old WBS Code in Dimension Settings if it is no longer needed.",
                                "Warning", true, "", MessageBoxButton.OK);
                            _doNotShowWbsCodeModifiedWarningMessage = msg.IsDoNotShowMessageOptionSelected;
                        }

                        // The new description is trimmed before it is handed over, although
                        // uniqueness was checked on the untrimmed text.
                        _viewModel.OnWbsCodeUpdated(e.OldValue?.ToString(), wbscode.Description?.Trim());
                    }
                }
                finally
                {
                    _wbsItemValidationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Validates an edited extension row, like the WBS handler. The untrimmed Description must
        /// be non-empty and unique, and only Description edits trigger the Tsx warning and
        /// OnExtensionNameUpdated.
        /// </summary>
        private void gvExtensions_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_extensionValidationInProgress == false)
            {
                try
                {
                    _extensionValidationInProgress = true;
                    var allowupdate = true;
                    var extension = e.Row as DimensionExtension;

                    IMessageService msg = ServiceLocator.Current.GetInstance<IMessageService>();
                    if (string.IsNullOrEmpty(extension.Description?.Trim()))
                    {
                        msg.ShowError("Description cannot be empty", "Error");
                        allowupdate = false;
                    }
                    else if (_viewModel.ExtensionCollection.Count(a => string.Equals(a.Description, extension.Description)) > 1)
                    {
                        msg.ShowError(string.Format("A record with Description '{0}' already exists", extension.Description),"Error");
                        allowupdate = false;
                    }

                    if (allowupdate == false)
                    {
                        gvExtensions.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                        return;
                    }

                    if (e.Column.FieldName == "Description")
                    {
                        if (_doNotShowExtensionNameModifiedWarningMessage == false &&
                            _viewModel.DatabaseSource == DatabaseSource.Tsx)
                        {
                            msg.ShowWarning(null,
                                "Changing the Extension description will create a new Extension in Dimension. " + Environment.NewLine +
                                 "You should delete the old Extension in Dimension Settings if it is no longer needed.",
                                "Warning", true, "", MessageBoxButton.OK);
                            _doNotShowExtensionNameModifiedWarningMessage = msg.IsDoNotShowMessageOptionSelected;
                        }

                        _viewModel.OnExtensionNameUpdated(e.OldValue?.ToString(),extension.Description?.Trim());
                    }
                }
                finally
                {
                    _extensionValidationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Returns null when the grid exposes no selection collection. Otherwise it returns a new
        /// list in selection order, where any item that is not a WbsCode becomes a null entry
        /// because of the as cast.
        /// </summary>
        public IEnumerable<WbsCode> GetSelectedWbsItems()
        {
            var lstSelectedWbsItems = new List<WbsCode>();

            var selectedRows = this.gvWBSCode.SelectedItems;
            if (selectedRows == null) return null;
            foreach (var gridrow in selectedRows)
            {
                WbsCode row = gridrow as WbsCode;
                lstSelectedWbsItems.Add(row);
            }

            return lstSelectedWbsItems;
        }

        /// <summary>
        /// Same contract as GetSelectedWbsItems, applied to the extensions grid and
        /// DimensionExtension items.
        /// </summary>
        public IEnumerable<DimensionExtension> GetSelectedExtensions()
        {
            var lstSelectedViewItems = new List<DimensionExtension>();

            var selectedRows = this.gvExtensions.SelectedItems;
            if (selectedRows == null) return null;
            foreach (var gridrow in selectedRows)
            {
                DimensionExtension row = gridrow as DimensionExtension;
                lstSelectedViewItems.Add(row);
            }
        
            return lstSelectedViewItems;
        }

        /// <summary>
        /// Selects the first item whenever a non-empty source is assigned, so the grid never starts
        /// with no selection. The source must implement IList; null and empty sources are left
        /// without a selection.
        /// </summary>
        private void gvExtensions_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            if (e.NewItemsSource == null || ((System.Collections.IList)e.NewItemsSource).Count == 0)
            {
                return;
            }

            (sender as GridControl).SelectedItem = ((System.Collections.IList)e.NewItemsSource)[0];
        }

        /// <summary>
        /// Commits Uom edits while the value is still changing, so the row receives it without the
        /// user leaving the cell. It does nothing while _suppressCellValueChangeEventMonitor is
        /// set.
        /// </summary>
        private void gvExtensionsView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (_suppressCellValueChangeEventMonitor)
            {
                return;
            }

            if (e.Column.FieldName == "Uom")
            {
                (sender as TableView).CommitEditing();
            }
        }

        /// <summary>
        /// Adds clipboard shortcuts to the extensions grid. Ctrl+C and Ctrl+V are always consumed.
        /// Delete is consumed only when no in-place editor is open, so inside an editor it still
        /// deletes text. Escape cancels the row edit but is left unhandled.
        /// </summary>
        private void gvExtensions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.C) && ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
            {
                this.CopyExtensionVariableCellValue();
                e.Handled = true;
            }
            else if ((e.Key == Key.V) && ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
            {
                this.PasteExtensionVariableCellValue();
                e.Handled = true;
            }
            else if ((e.Key == Key.Delete))
            {
                if (((GridControl)sender).View.ActiveEditor == null)
                {
                    ClearExtensionVariableCellValue();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape)
            {
                this.gvExtensionsView.CancelRowEdit();
            }

            // Forwards the same event arguments to the view's own OnPreviewKeyDown after the
            // grid-specific handling.
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Clears every selected extension cell to its column's empty value: null for the text
        /// columns Description and HelpLink, false for the flags CalcByGrp and HelpExt. Uom cells
        /// and any other column are left unchanged.
        /// </summary>
        private void ClearExtensionVariableCellValue()
        {
            var selectedCells = this.gvExtensionsView.GetSelectedCells();
            if (selectedCells != null && selectedCells.Count() != 0)
            {
                foreach (var cell in selectedCells)
                {
                    var column = cell.Column;
                    if (column.FieldName == "Description")
                    {
                        this.gvExtensions.SetCellValue(cell.RowHandle, cell.Column, null);
                    }
                    else if (column.FieldName == "CalcByGrp")
                    {
                        this.gvExtensions.SetCellValue(cell.RowHandle, cell.Column, false);
                    }
                    else if (column.FieldName == "HelpLink")
                    {
                        this.gvExtensions.SetCellValue(cell.RowHandle, cell.Column, null);
                    }
                    else if (column.FieldName == "HelpExt")
                    {
                        this.gvExtensions.SetCellValue(cell.RowHandle, cell.Column, false);
                    }
                }
            }
        }

        /// <summary>
        /// Copying is possible only with exactly one selected cell. Its column must not forbid
        /// editing, and its value must be non-null with non-empty text.
        /// </summary>
        private bool CanCopyExtensionVariableCellValue()
        {
            var selectedCells = this.gvExtensionsView.GetSelectedCells();
            if (selectedCells != null && selectedCells.Count() == 1)
            {
                var selectedCell = selectedCells.First();

                if (selectedCell.Column.AllowEditing == DevExpress.Utils.DefaultBoolean.False)
                {
                    return false;
                }

                var cellValue = this.gvExtensions.GetCellValue(selectedCell.RowHandle, selectedCell.Column);
                if (cellValue == null || string.IsNullOrEmpty(cellValue.ToString()))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Paste is possible only if the clipboard text splits on '|' into exactly three parts.
        /// When columnName is given, the first part must equal it. For example, "colUom|Wall|{...}"
        /// passes for "colUom" and fails for "colHelpLink". A '|' inside the description or JSON
        /// adds parts and makes it fail.
        /// </summary>
        private bool CanPasteExtensionVariableCellValue(string columnName)
        {
            string data = Clipboard.GetText(TextDataFormat.Text);
            if (!string.IsNullOrEmpty(data))
            {
                if (!data.Contains("|"))
                {
                    return false;
                }

                var split = data.Split('|');
                if (split.Count() != 3)
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(columnName))
                {
                    if (split[0] != columnName)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies a single selected cell as "column name|description|JSON of all five extension
        /// fields". The full row snapshot is stored, and the paste later picks the field named by
        /// the first part.
        /// </summary>
        private void CopyExtensionVariableCellValue()
        {
            var selectedCells = this.gvExtensionsView.GetSelectedCells();
            if (selectedCells != null && selectedCells.Count() == 1)
            {
                var selectedCell = selectedCells.First();
                var extension = this.gvExtensions.GetRow(selectedCell.RowHandle) as DimensionExtension;
                if (extension != null)
                {
                    var dict = new Dictionary<string, object>();
                    dict.Add("Description", extension.Description);
                    dict.Add("Uom", extension.Uom);
                    dict.Add("CalcByGrp", extension.CalcByGrp);
                    dict.Add("HelpLink", extension.HelpLink);
                    dict.Add("HelpExt", extension.HelpExt);

                    // Uses the column's Name, such as "colUom", not its FieldName. This matches
                    // the case labels in PasteExtensionVariableCellValue. A row described "Wall"
                    // yields text beginning "colUom|Wall|{\"Description\":\"Wall\",...".
                    Clipboard.SetDataObject(selectedCell.Column.Name + "|" + extension.Description + "|" + JsonConvert.SerializeObject(dict));
                }
            }
        }

        /// <summary>
        /// Reads clipboard text in the copy format and writes one field value into every selected
        /// data cell, except Description cells. Text that is not in the format is ignored, and
        /// malformed JSON is swallowed by the JsonException catch.
        /// </summary>
        private void PasteExtensionVariableCellValue()
        {
            try
            {
                string data = Clipboard.GetText(TextDataFormat.Text);
                if (!string.IsNullOrEmpty(data))
                {
                    if (!data.Contains("|"))
                    {
                        return;
                    }

                    var split = data.Split('|');
                    if (split.Count() != 3)
                    {
                        return;
                    }

                    var columnNameofCopiedContent = split[0];
                    // Json.NET fills a Dictionary<string, object> with JSON-typed values: booleans
                    // as Boolean, integers as Int64, strings as String. These may differ from the
                    // row property types.
                    var dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(split[2]);

                    if (dict == null)
                    {
                        return;
                    }

                    object value = null;
                    // The copied cell's column decides which field is taken. An unknown column
                    // name, or a missing key, leaves value null, and that null is then written to
                    // the targets.
                    switch (columnNameofCopiedContent)
                    {
                        case "colDescription":
                            if (dict.ContainsKey("Description"))
                            {
                                value = dict["Description"];
                            }

                            break;
                        case "colUom":
                            if (dict.ContainsKey("Uom"))
                            {
                                value = dict["Uom"];
                            }

                            break;
                        case "colCalcByGrp":
                            if (dict.ContainsKey("CalcByGrp"))
                            {
                                value = dict["CalcByGrp"];
                            }

                            break;
                        case "colHelpLink":
                            if (dict.ContainsKey("HelpLink"))
                            {
                                value = dict["HelpLink"];
                            }

                            break;
                        case "colHelpExt":
                            if (dict.ContainsKey("HelpExt"))
                            {
                                value = dict["HelpExt"];
                            }

                            break;
                    }

                    var selectedCells = this.gvExtensionsView.GetSelectedCells();
                    // Requires a focused data row. The same value goes into each selected cell
                    // with a non-negative handle, whatever its column, so pasting a copied Uom
                    // onto a CalcByGrp cell writes the Uom value there. Description cells are
                    // skipped, so descriptions never change through paste.
                    if (selectedCells != null && selectedCells.Count() != 0 && this.gvExtensionsView.FocusedRowHandle > -1)
                    {
                        foreach (var cell in selectedCells.Where(a => a.RowHandle >= 0))
                        {
                            if (cell.Column.FieldName != "Description")
                            {
                                this.gvExtensions.SetCellValue(cell.RowHandle, cell.Column, value);
                            }
                        }
                    }
                }
            }
            catch (JsonException)
            {
            }
            finally
            {
            }
        }
    }
}
