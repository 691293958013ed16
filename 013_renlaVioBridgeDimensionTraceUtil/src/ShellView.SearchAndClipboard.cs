/*
 * Handles the shell window's search panel and the clear, copy and paste actions on the
 * selected-item details grid. Pressing Return or the search button, when the view model is not
 * busy, sends the text to the view model's FilterResource, but only while the panel is visible.
 * Emptying the box or closing the panel resets search mode, refocuses the resource listing and
 * notifies the view model. Copy writes the row of a single selected cell to the clipboard as
 * "columnName|id|json". CanPaste and PasteCellValue read that back, pick one value by the copied
 * column name and apply it to the selected cells. Paste and clear share the fields
 * _supressDataTypeChangeWarning and _randomizeRecord, which are passed on to UpdateTraceRecord.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Linq;
using DevExpress.Xpf.Bars;
using System.Windows.Threading;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    /// <summary>
    /// Implementation of the shell view. It extends DXRibbonWindow because this is reference from the shell module.
    /// </summary>
    public partial class ShellView : DXRibbonWindow, IShellView
    {
        /// <summary>
        /// Clicking a column header while a cell editor is open closes that editor before the grid
        /// reacts to the header click.
        /// </summary>
        private void gvSelectedItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (gvSelectedItemDetailsView.ActiveEditor != null)
            {
                gvSelectedItemDetailsView.CloseEditor();
            }
        }

        private void txtSearch_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only the Return key starts a search, and every other key is ignored here.
            if (e.Key != Key.Return)
            {
                return;
            }

            // No new search starts while the view model reports it is busy.
            if (_viewModel.IsBusy)
            {
                return;
            }

            Search();
        }

        /// <summary>
        /// Reacts only to the change from non-empty to empty text. For example, old "abc" and new
        /// "" clears the filter, while old "" and new "a", or old "ab" and new "abc", returns
        /// early.
        /// </summary>
        private void txtSearch_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (e.OldValue == null || string.IsNullOrEmpty(e.OldValue.ToString()))
            {
                return;
            }

            if (e.NewValue != null && !string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                return;
            }

            // Passing false keeps the search panel and its no-records message visible while the
            // filters are reset.
            ClearSearchFilter(false);
            _viewModel.ClearResourceFilters();
        }

        /// <summary>
        /// Walks up recursively from the given node, expanding each ancestor until it reaches a
        /// node without a parent. The node itself is not expanded. Only its ancestors are, so the
        /// node becomes reachable in the tree.
        /// </summary>
        private void ExpandParentNode(TreeListNode node)
        {
            if (node.ParentNode == null)
            {
                return;
            }
            node.ParentNode.IsExpanded = true;
            ExpandParentNode(node.ParentNode);
        }

        private void btnCloseSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            ClearSearchFilter();
        }

        public void OpenSearchPanel()
        {
            // If the panel is already open, it only regains focus and any typed text is kept.
            if (searchPanel.Visibility == Visibility.Visible)
            {
                txtSearch.Focus();
                return;
            }

            // On first opening, the panel starts with an empty box that has focus.
            searchPanel.Visibility = Visibility.Visible;
            txtSearch.Text = null;
            txtSearch.Focus();
        }

        /// <summary>
        /// Resets search mode and the text, then returns focus to the resource listing. With
        /// closePanel true, the panel and its no-records message are also hidden. The view model is
        /// notified in both cases.
        /// </summary>
        public void ClearSearchFilter(bool closePanel = true)
        {
            // The focused row handle is read before anything changes so the listing can scroll
            // back to it. -1 stands for no focused node and skips the scroll.
            int rowHandle = -1;
            if (gvResourceListingView.FocusedNode != null)
            {
                rowHandle = gvResourceListingView.FocusedNode.RowHandle;
            }

            _searchModeActive = false;
            txtSearch.Text = null;

            // Focus moves to the listing grid before scrolling, so the remembered row is shown in
            // the grid that now has focus.
            gvResourceListing.Focus();
            if (rowHandle != -1)
            {
                gvResourceListingView.ScrollIntoView(rowHandle);
            }
            if (closePanel)
            {
                searchPanel.Visibility = System.Windows.Visibility.Collapsed;
                txtNoRecordsFound.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Called whether or not the panel was closed, so the view model always learns that the
            // search ended.
            _viewModel.OnCloseSearchPanel();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.IsBusy)
            {
                return;
            }

            Search();
        }

        /// <summary>
        /// Empty text does nothing. Non-empty text turns search mode on even if the panel is
        /// hidden, but the filter request is sent only while the panel is visible.
        /// </summary>
        private void Search()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text))
            {
                _searchModeActive = true;
                if (searchPanel.Visibility == Visibility.Visible)
                {
                    _viewModel.FilterResource(txtSearch.Text);
                }
            }
        }


        /// <summary>
        /// Reloads the listing grid's data so it shows the result of the filter the view model just
        /// finished.
        /// </summary>
        public void OnSearchCompleted()
        {
            gvResourceListing.RefreshData();
        }

        /// <summary>
        /// Resets every selected cell by field name: flag columns become false, the description
        /// becomes the bare code, and data-type columns are left to UpdateTraceRecord. All other
        /// columns become null. DisableLoadingHistoryMappingDetails stays true while the cells
        /// change. The finally block then calls LoadHistoryMappingDetails once for the current
        /// selection and clears the flag, even when an exception is thrown.
        /// </summary>
        private void ClearCellValue()
        {
            try
            {
                IList<GridCell> cells = gvSelectedItemDetailsView.GetSelectedCells();
                _viewModel.DisableLoadingHistoryMappingDetails = true;

                if (cells != null && cells.Count() != 0)
                {
                    foreach (GridCell cell in cells)
                    {
                        // A SagrenlaVioUnit cell is left as it is, and clearing goes on with the
                        // other selected cells.
                        if(((GridColumn)cell.Column).FieldName == "SagrenlaVioUnit")
                        {
                            continue;
                        }
                        // The IsSelected check box is cleared only on rows that are not secondary
                        // trace items, and secondary rows keep their tick.
                        if (((GridColumn)cell.Column).FieldName == "IsSelected")
                        {
                            var row = gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                            if (!row.IsSecondaryTraceItem)
                            {
                                gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, false);
                            }
                        }
                        else if (((GridColumn)cell.Column).FieldName == "CreateExtension")
                        {
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, false);
                        }
                        else if (((GridColumn)cell.Column).FieldName == "LineClose")
                        {
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, false);
                        }
                        else if (((GridColumn)cell.Column).FieldName == "CurvedLine")
                        {
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, false);
                        }
                        else if (((GridColumn)cell.Column).FieldName == "ShowSegmentLengths")
                        {
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, false);
                        }
                        else if (((GridColumn)cell.Column).FieldName == "DisplayNegativeAreaWarning")
                        {
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, false);
                        }
                        else if (((GridColumn)cell.Column).FieldName == "FullDescription")
                        {
                            DimensionTraceInfo row = gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                            row.Description = string.Empty;
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, $"{row.Code}   ");
                        }
                        else if (((GridColumn)cell.Column).FieldName == "DimensionQuantityRefId" ||
                            ((GridColumn)cell.Column).FieldName == "DimensionQuantityRefId2" ||
                            ((GridColumn)cell.Column).FieldName == "DimensionQuantityRefId3" ||
                            ((GridColumn)cell.Column).FieldName == "DimensionQuantityRefId4")
                        {
                            continue;
                        }
                        else if (((GridColumn)cell.Column).FieldName == "ExtensionName")
                        {
                            DimensionTraceInfo row = gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, null);
                        }
                        else
                        {
                            gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, null);
                        }
                    }
                }
                // A non-negative focused row handle means a data row has focus, and only then is
                // the data-type update considered.
                if (gvSelectedItemDetailsView.FocusedRowHandle > -1)
                {
                    // When the first selected cell is in the DimensionQuantityRefId column, the
                    // row of every selected cell is collected. A row appears once for each of its
                    // selected cells. The rows are passed to UpdateTraceRecord with null as the
                    // new value, together with the current warning and randomize flags.
                    if (((GridColumn)cells.First().Column).FieldName == "DimensionQuantityRefId" && ((GridColumn)cells.First().Column).FieldName == "DimensionQuantityRefId")
                    {
                        List<DimensionTraceInfo> recordsToUpdate = new List<DimensionTraceInfo>();
                        foreach (GridCell cell in cells)
                        {
                            DimensionTraceInfo record = gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                            recordsToUpdate.Add(record);
                        }
                        if(recordsToUpdate.Any())
                        {
                            _viewModel.UpdateTraceRecord(recordsToUpdate, null, _supressDataTypeChangeWarning, _randomizeRecord);
                        }
                    }
                }                
            }
            finally
            {
                // Runs after any outcome, so the history mapping details always reflect the
                // selection after the clear.
                _viewModel.LoadHistoryMappingDetails(GetSelectedItems());
                _viewModel.DisableLoadingHistoryMappingDetails = false;
            }
        }
         
        /// <summary>
        /// Copy is allowed only for exactly one selected cell, whose column is not explicitly
        /// closed to editing and whose value has non-empty text. For example, two selected cells
        /// give false, and so does a null value or one whose ToString is "".
        /// </summary>
        private bool CanCopy()
        {
            IList<GridCell> cells = gvSelectedItemDetailsView.GetSelectedCells();
            if (cells != null && cells.Count() == 1)
            {
                GridCell cell = cells.First();
                // Only an explicit DefaultBoolean.False blocks copying. Default and True both
                // pass.
                if (cell.Column.AllowEditing == DefaultBoolean.False)
                {
                    return false;
                }

                object val = gvSelectedItemDetails.GetCellValue(cell.RowHandle, cell.Column);

                if (val == null || string.IsNullOrEmpty(val.ToString()))
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts clipboard text only in the copy format "column|id|json", meaning it must contain
        /// '|' and split into exactly three parts. With a non-empty columnName, the first part must
        /// equal it. For example, "colLineColor|42|{...}" passes for "colLineColor" and fails for
        /// "colFillColor". A null or empty columnName accepts any source column.
        /// </summary>
        private bool CanPaste(string columnName)
        {
            string copiedData = Clipboard.GetText(System.Windows.TextDataFormat.Text);
            if (!string.IsNullOrEmpty(copiedData))
            {
                if (!copiedData.Contains("|"))
                {
                    return false;
                }

                string[] kp = copiedData.Split(new[] { '|' });

                if (kp.Count() != 3)
                {
                    /// it indicates not copied from allowed column
                    return false;
                }

                if (!string.IsNullOrEmpty(columnName) && kp[0] != columnName)
                {
                    /// we have copied from non-allowed columns.
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs only for exactly one selected cell. The whole row is captured whatever the column,
        /// and the column's Name, not its FieldName, is placed first so paste can choose which
        /// value to take.
        /// </summary>
        private void CopyCellValue()
        {
            IList<GridCell> cells = gvSelectedItemDetailsView.GetSelectedCells();


            if (cells != null && cells.Count() == 1)
            {
                GridCell cell = cells.First();
                DimensionTraceInfo dataItem = gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                if (dataItem != null)
                {
                    // Values are stored under the row's property names. PasteCellValue looks them
                    // up by these same keys, so a key renamed here must be renamed there too.
                    Dictionary<string, object> data = new Dictionary<string, object>();

                    data.Add("Description", dataItem.Description);
                    data.Add("CreateExtension", dataItem.CreateExtension);
                    data.Add("SagrenlaVioUnit", dataItem.SagrenlaVioUnit);
                    data.Add("DimensionQuantityRefId", dataItem.DimensionQuantityRefId);
                    data.Add("DimensionQuantityRefId2", dataItem.DimensionQuantityRefId2);
                    data.Add("DimensionQuantityRefId3", dataItem.DimensionQuantityRefId3);
                    data.Add("DimensionQuantityRefId4", dataItem.DimensionQuantityRefId4);
                    data.Add("ExtensionName", dataItem.ExtensionName);

                    data.Add("PointColor", dataItem.PointColor);
                    data.Add("PointSize", dataItem.PointSize);
                    data.Add("PointText", dataItem.PointText);
                    data.Add("PointTextSize", dataItem.PointTextSize);
                    data.Add("PointTextColor", dataItem.PointTextColor);
                    data.Add("LineColor", dataItem.LineColor);
                    data.Add("FillColor", dataItem.FillColor);
                    data.Add("LineWidth", dataItem.LineWidth);

                    data.Add("LineClose", dataItem.LineClose);
                    data.Add("CurvedLine", dataItem.CurvedLine);
                    data.Add("ShowSegmentLengths", dataItem.ShowSegmentLengths);

                    // Reference objects are stored by Id, or by -1 when absent. Paste resolves the
                    // Id against the reference collections, so -1 finds an item only if one has
                    // that Id.
                    data.Add("PointStyle", dataItem.PointStyle == null ? -1 : dataItem.PointStyle.Id);
                    data.Add("LineStyle", dataItem.LineStyle == null ? -1 : dataItem.LineStyle.Id);
                    data.Add("FillStyle", dataItem.FillStyle == null ? -1 : dataItem.FillStyle.Id);

                    // The bid code is stored by its Code text, or null when the row has none, and
                    // paste matches it against BidCodeCollection by that text.
                    data.Add("BidCode", dataItem.BidCode == null ? null : dataItem.BidCode.Code);
                    data.Add("Layer", dataItem.Layer);
                    data.Add("DescQuantity", dataItem.DescQuantity == null ? -1 : dataItem.DescQuantity.Id);
                    data.Add("LeaderSize", dataItem.LeaderSize);
                    data.Add("DisplayNegativeAreaWarning", dataItem.DisplayNegativeAreaWarning);

                    // No options, or an empty list, is stored as an empty string. Otherwise the
                    // string form of each non-null entry goes into a list, which serializes as a
                    // JSON array.
                    if (dataItem.ShowQuantityOptions == null || !dataItem.ShowQuantityOptions.Any())
                    {
                        data.Add("ShowQuantityOptions", string.Empty);
                    }
                    else
                    {
                        List<string> list = new List<string>();
                        foreach (var c in dataItem.ShowQuantityOptions)
                        {
                            if (c != null)
                            {
                                list.Add(c.ToString());
                            }
                        }
                        data.Add("ShowQuantityOptions", list);
                    }

                    data.Add("PointTransparency", dataItem.PointTransparency);
                    data.Add("LineTransparency", dataItem.LineTransparency);
                    data.Add("FillTransparency", dataItem.FillTransparency);

                    // The column name, row Id and JSON are joined with '|' into the text that
                    // CanPaste and PasteCellValue split into three parts.
                    Clipboard.SetDataObject($"{((GridColumn)cell.Column).Name}|{dataItem.Id}|{JsonConvert.SerializeObject(data)}");
                }
            }
        }

        /// <summary>
        /// Parses the copy format, takes the single value belonging to the copied column, and
        /// writes it to the selected cells. Data-type columns go to UpdateTraceRecord instead, and
        /// without a focused data row the value becomes the column's auto-filter value. Any format
        /// mismatch returns quietly. The finally block resets _supressDataTypeChangeWarning after
        /// every call, so a suppression lasts for one paste.
        /// </summary>
        private void PasteCellValue()
        {
            try
            {
                string text = Clipboard.GetText(System.Windows.TextDataFormat.Text);
                if (!string.IsNullOrEmpty(text))
                {
                    string colName;
                    if (!text.Contains("|"))
                    {
                        return;
                    }

                    string[] kp = text.Split(new[] { '|' });
                    // The same three-part rule as CanPaste is checked again here, so paste does
                    // not depend on CanPaste having run.
                    if (kp.Count() != 3)
                    {
                        return;
                    }

                    colName = kp[0];
                    string dataStore = kp[2];

                    Dictionary<string, object> data;
                    try
                    {
                        // With object values, Json.NET returns whole numbers as long, fractions as
                        // double, and arrays as JArray. The cases below rely on this.
                        data = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStore);
                    }
                    catch (JsonException)
                    {
                        return;
                    }
                    if (data == null)
                    {
                        return;
                    }

                    object newValue = null;
                    // The value is chosen by the column it was copied from, not by the target
                    // column. When CanPaste is given a column name, it is the check that makes the
                    // two match.
                    switch (colName)
                    {
                        // colExport and colName both carry the CreateExtension flag.
                        case "colExport":
                        case "colName":
                            if (data.ContainsKey("CreateExtension"))
                            {
                                newValue = data["CreateExtension"];
                            }

                            break;

                        case "colSageUnit":
                            if (data.ContainsKey("SagrenlaVioUnit"))
                            {
                                newValue = data["SagrenlaVioUnit"];
                            }
                            break;
                        case "colDataType":
                            if (data.ContainsKey("DimensionQuantityRefId"))
                            {
                                newValue = data["DimensionQuantityRefId"];
                            }
                            break;
                        case "colDataType2":
                            if (data.ContainsKey("DimensionQuantityRefId2"))
                            {
                                newValue = data["DimensionQuantityRefId2"];
                            }
                            break;
                        case "colDataType3":
                            if (data.ContainsKey("DimensionQuantityRefId3"))
                            {
                                newValue = data["DimensionQuantityRefId3"];
                            }
                            break;
                        case "colDataType4":
                            if (data.ContainsKey("DimensionQuantityRefId4"))
                            {
                                newValue = data["DimensionQuantityRefId4"];
                            }
                            break;
                        case "colExtension":
                            if (data.ContainsKey("ExtensionName"))
                            {
                                newValue = data["ExtensionName"];
                            }
                            break;
                        case "colPointColor":
                            if (data.ContainsKey("PointColor"))
                            {
                                newValue = data["PointColor"];
                            }
                            break;
                        case "colPointSize":
                            if (data.ContainsKey("PointSize"))
                            {
                                newValue = data["PointSize"];
                            }
                            break;
                        case "colPointText":
                            if (data.ContainsKey("PointText"))
                            {
                                newValue = data["PointText"];
                            }
                            break;
                        case "colPointTextSize":
                            if (data.ContainsKey("PointTextSize"))
                            {
                                newValue = data["PointTextSize"];
                            }
                            break;
                        case "colPointTextColor":
                            if (data.ContainsKey("PointTextColor"))
                            {
                                newValue = data["PointTextColor"];
                            }
                            break;
                        case "colLineColor":
                            if (data.ContainsKey("LineColor"))
                            {
                                newValue = data["LineColor"];
                            }
                            break;
                        case "colFillColor":
                            if (data.ContainsKey("FillColor"))
                            {
                                newValue = data["FillColor"];
                            }
                            break;
                        case "colLineWidth":
                            if (data.ContainsKey("LineWidth"))
                            {
                                newValue = data["LineWidth"];
                            }
                            break;
                        case "colPointStyle":
                            if (data.ContainsKey("PointStyle"))
                            {
                                // The style Id comes back as a long, so it is parsed through its
                                // text and then looked up in the reference collection. A null,
                                // unparsable or unknown Id leaves newValue null.
                                object val = data["PointStyle"];
                                int dataId = 0;
                                if (val == null || !int.TryParse(val.ToString(), out dataId))
                                {
                                    break;
                                }

                                newValue = _viewModel.ReferenceDataService.PointStyleItemCollection.FirstOrDefault(a => a.Id == dataId);
                            }
                            break;
                        case "colLineStyle":
                            if (data.ContainsKey("LineStyle"))
                            {
                                if (data.ContainsKey("LineStyle"))
                                {
                                    object val = data["LineStyle"];
                                    int dataId = 0;
                                    if (val == null || !int.TryParse(val.ToString(), out dataId))
                                    {
                                        break;
                                    }
                                    newValue = _viewModel.ReferenceDataService.LineStyleItemCollection.FirstOrDefault(a => a.Id == dataId);
                                }
                            }
                            break;
                        case "colCloseLine":
                            if (data.ContainsKey("LineClose"))
                            {
                                newValue = data["LineClose"];
                            }
                            break;
                        case "colCurvedLine":
                            if (data.ContainsKey("CurvedLine"))
                            {
                                newValue = data["CurvedLine"];
                            }
                            break;
                        case "colSegmentLength":
                            if (data.ContainsKey("ShowSegmentLengths"))
                            {
                                newValue = data["ShowSegmentLengths"];
                            }
                            break;
                        case "colFillStyle":
                            if (data.ContainsKey("FillStyle"))
                            {
                                if (data.ContainsKey("FillStyle"))
                                {
                                    object val = data["FillStyle"];
                                    int dataId = 0;
                                    if (val == null || !int.TryParse(val.ToString(), out dataId))
                                    {
                                        break;
                                    }

                                    newValue = _viewModel.ReferenceDataService.FillStyleItemCollection.FirstOrDefault(a => a.Id == dataId);
                                }
                            }
                            break;
                        case "colLayer":
                            if (data.ContainsKey("Layer"))
                            {
                                newValue = data["Layer"];
                            }
                            break;
                        case "colDescQuantity":
                            if (data.ContainsKey("DescQuantity"))
                            {
                                object val = data["DescQuantity"];
                                int dataId = 0;
                                if (val == null || !int.TryParse(val.ToString(), out dataId))
                                {
                                    break;
                                }

                                newValue = _viewModel.ReferenceDataService.DescQuantityItemCollection.FirstOrDefault(a => a.Id == dataId);
                            }
                            break;
                        case "colBidCode":
                            if (data.ContainsKey("BidCode"))
                            {
                                // A null bid code stops here. Otherwise the JSON string is matched
                                // with object.Equals against each item's Code, so only an item
                                // whose Code equals that text is found.
                                object val = data["BidCode"];
                                if (val == null)
                                {
                                    break;
                                }

                                newValue = _viewModel.BidCodeCollection.FirstOrDefault(a => object.Equals(a.Code, val));
                            }
                            break;
                        case "colLeaderSize":
                            if (data.ContainsKey("LeaderSize"))
                            {
                                newValue = data["LeaderSize"];
                            }
                            break;
                        case "colDisplayNegativeAreaWarning":
                            if (data.ContainsKey("DisplayNegativeAreaWarning"))
                            {
                                newValue = data["DisplayNegativeAreaWarning"];
                            }
                            break;
                        // ShowQuantityOptions arrives as a JArray, and its JToken items are copied
                        // into a list. A copied empty string is not a JArray, so newValue stays
                        // null.
                        case "colShowQuantities":
                            {
                                if (data.ContainsKey("ShowQuantityOptions"))
                                {
                                    List<object> list = new List<object>();
                                    JArray jArray = data["ShowQuantityOptions"] as JArray;
                                    if (jArray == null)
                                    {
                                        break;
                                    }

                                    foreach (var c in jArray)
                                    {
                                        list.Add(c);
                                    }

                                    newValue = list;
                                }
                            }
                            break;
                        case "colPointTransparency":
                            if (data.ContainsKey("PointTransparency"))
                            {
                                newValue = data["PointTransparency"];
                            }
                            break;
                        case "colLineTransparency":
                            if (data.ContainsKey("LineTransparency"))
                            {
                                newValue = data["LineTransparency"];
                            }
                            break;
                        case "colFillTransparency":
                            if (data.ContainsKey("FillTransparency"))
                            {
                                newValue = data["FillTransparency"];
                            }
                            break;
                        // An unrecognised column name leaves newValue null, and null is what gets
                        // written to the selected cells below.
                        default:
                            break;
                    }


                    IList<GridCell> cells = gvSelectedItemDetailsView.GetSelectedCells();

                    // With no selected cells nothing changes, and only the finally block runs.
                    if (cells != null && cells.Count() != 0)
                    {
                        if (gvSelectedItemDetailsView.FocusedRowHandle > -1)
                        {
                            // Which path runs depends only on the first selected cell's column.
                            if (((GridColumn)cells.First().Column).FieldName == "DimensionQuantityRefId")
                            {
                                if (newValue != null)
                                {
                                    // The value goes through its text to a number. For example, a
                                    // long 12 becomes "12" and then 12, the Id that is looked for
                                    // in each row's DataTypeCollection.
                                    int newDimensionQuantityRefId = Convert.ToInt16(newValue.ToString());
                                    int? dataTypeToApply = _viewModel.GetDataType(newDimensionQuantityRefId);
                                    List<DimensionTraceInfo> recordsToUpdate = new List<DimensionTraceInfo>();

                                    foreach (GridCell cell in cells)
                                    {
                                        DimensionTraceInfo record = gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                                        // Only rows whose DataTypeCollection offers that Id are
                                        // updated, and the other selected rows are skipped without
                                        // notice.
                                        if (record.DataTypeCollection.Any(d => d.Id == newDimensionQuantityRefId))
                                        {
                                            recordsToUpdate.Add(record);
                                        }
                                    }

                                    if (recordsToUpdate.Any())
                                    {
                                        // _randomizeRecord is set here and not reset in this
                                        // method, so later calls that pass it, such as
                                        // ClearCellValue, see true.
                                        _randomizeRecord = true;
                                        _viewModel.UpdateTraceRecord(recordsToUpdate, newValue, _supressDataTypeChangeWarning, _randomizeRecord);
                                    }
                                }
                            }
                            else
                            {
                                // In a mixed selection, DimensionQuantityRefId cells are left out
                                // of this path.
                                foreach (GridCell cell in cells.Where(a => ((GridColumn)a.Column).FieldName != "DimensionQuantityRefId"))
                                {
                                    if (((GridColumn)cell.Column).FieldName == "SagrenlaVioUnit")
                                    {
                                        continue;
                                    }

                                    DimensionTraceInfo row = gvSelectedItemDetails.GetRow(cell.RowHandle) as DimensionTraceInfo;
                                    // IsSelected is pasted only into valid rows, and
                                    // CreateExtension only into rows that have a formula.
                                    if (((GridColumn)cell.Column).FieldName == "IsSelected" && !row.IsValid)
                                    {
                                        continue;
                                    }
                                    if (((GridColumn)cell.Column).FieldName == "CreateExtension" && !row.HasFormula)
                                    {
                                        continue;
                                    }
                                    // The pasted text is passed through Truncate(260) and stored
                                    // on the row, and the cell shows it after the code and three
                                    // spaces. For example, code "A1" and "Wall" give "A1   Wall",
                                    // and a null value gives "A1   ".
                                    if (((GridColumn)cell.Column).FieldName == "FullDescription")
                                    {
                                        string newDescrition = string.Empty;
                                        if (newValue != null)
                                        {
                                            newDescrition = newValue.ToString();
                                        }

                                        newDescrition = newDescrition.Truncate(260);
                                        row.Description = newDescrition;
                                        gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, $"{row.Code}   {newDescrition}");
                                    }
                                    else if (((GridColumn)cell.Column).FieldName == "Layer")
                                    {
                                        string newDescrition = string.Empty;
                                        if (newValue != null)
                                        {
                                            newDescrition = newValue.ToString();
                                        }

                                        newDescrition = newDescrition.Truncate(80);
                                        row.Layer = newDescrition;
                                        gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, newDescrition);
                                    }
                                    else
                                    {
                                        // Other columns receive the deserialized value as it is,
                                        // such as a long for a whole number, a bool for a flag, or
                                        // a resolved reference item.
                                        gvSelectedItemDetails.SetCellValue(cell.RowHandle, cell.Column, newValue);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a focused data row, the value becomes the auto-filter value
                            // of the first selected cell's column.
                            cells.First().Column.AutoFilterValue = newValue;
                        }
                    }
                }
            }
            finally
            {
                // Runs after every paste, including the early returns, so the suppression flag is
                // never carried into a later update.
                _supressDataTypeChangeWarning = false;
            }
        }
    }
}
