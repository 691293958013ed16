/*
 * Maps one estimating database row's drawing and takeoff attributes onto a dimension trace item,
 * and drives the shell's resource panels and its secondary tool windows. ApplyTsxItemAttributes
 * copies each attribute only when the row holds a usable value, looking up styles, bid codes and
 * dimension quantities in reference collections. The Toggle methods share one pattern: they scan
 * the application's open windows, then activate, close or create the matching window, and keep a
 * private display flag in step. Closing a window clears its flag through either the dialog
 * callback or an On...Closed handler. The Load methods then publish the current selection on the
 * message bus whenever the matching Show property is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        /// <summary>
        /// Returns the same traceItem it receives, changed in place; a row that is not an
        /// EstRowDataTsxItem comes back untouched. For a TSX row, an attribute that is empty or
        /// fails to parse leaves the trace item's existing value as it is, so earlier values
        /// survive. Lookup-based attributes are different: once the id parses, FirstOrDefault can
        /// set them to null when no reference entry matches.
        /// </summary>
        private DimensionTraceInfo ApplyTsxItemAttributes(Core.EstimatingInterface.EstRowData dbItem, DimensionTraceInfo traceItem)
        {
            if (dbItem is Core.Services.EstRowDataTsxItem)
            {
                //apply extension name
                if (!string.IsNullOrEmpty(dbItem.ExtensionName))
                {
                    // The four name lookups further down search this collection. When
                    // ExtensionName is empty it is not reloaded, and those lookups use whatever
                    // collection the trace item already holds.
                    traceItem.DataTypeCollection = ReferenceDataService.GetDataTypeCollectionByExtensionName(dbItem.ExtensionName, true);
                }

                // Clearing first means the quantity options afterwards hold only the flags this
                // row sets, even if the trace item is being refilled.
                traceItem.ShowQuantityOptions?.Clear();
                var dbTsxItem = dbItem as Core.Services.EstRowDataTsxItem;
                short pointSize = 0;
                // PointSize must fit in a short; a value such as "40000" fails TryParse and leaves
                // the old size in place.
                if (!string.IsNullOrEmpty(dbTsxItem.PointSize) && short.TryParse(dbTsxItem.PointSize, out pointSize))
                {
                    traceItem.PointSize = pointSize;
                }

                // numValue is reused by every int.TryParse below. Each use sits behind a
                // successful parse, so a value left over from an earlier field is never read.
                int numValue = 0;
                // The raw DataType is copied first. The branch below may then replace it with -1.
                traceItem.DataType = dbTsxItem.DataType;
                // When DataType equals 5, DataType1 holds a name instead of a number. The name is
                // matched against DataTypeCollection to get the dimension quantity reference id,
                // DataType is set to -1 and the extension name is copied. If no entry matches, the
                // id stays unchanged but DataType still becomes -1.
                if (dbTsxItem.DataType == 5 && !string.IsNullOrEmpty(dbTsxItem.DataType1))
                {
                    var dimQuantityItem = traceItem.DataTypeCollection.FirstOrDefault(dq => dq.Name == dbTsxItem.DataType1);
                    if (dimQuantityItem != null)
                    {
                        traceItem.DimensionQuantityRefId = dimQuantityItem.DimensionQuantityRefId;
                    }
                    traceItem.DataType = -1;
                    traceItem.ExtensionName = dbItem.ExtensionName;
                }

                // Slots 2 to 4 repeat the slot-1 rule with their own Id and name fields. They do
                // not copy the extension name.
                if (dbTsxItem.DataType2Id == 5 && !string.IsNullOrEmpty(dbTsxItem.DataType2))
                {
                    var dimQuantityItem = traceItem.DataTypeCollection.FirstOrDefault(dq => dq.Name == dbTsxItem.DataType2);
                    if (dimQuantityItem != null)
                    {
                        traceItem.DimensionQuantityRefId2 = dimQuantityItem.DimensionQuantityRefId;
                    }
                    traceItem.DataType2 = -1;
                }
                if (dbTsxItem.DataType3Id == 5 && !string.IsNullOrEmpty(dbTsxItem.DataType3))
                {
                    var dimQuantityItem = traceItem.DataTypeCollection.FirstOrDefault(dq => dq.Name == dbTsxItem.DataType3);
                    if (dimQuantityItem != null)
                    {
                        traceItem.DimensionQuantityRefId3 = dimQuantityItem.DimensionQuantityRefId;
                    }
                    traceItem.DataType3 = -1;
                }
                if (dbTsxItem.DataType4Id == 5 && !string.IsNullOrEmpty(dbTsxItem.DataType4))
                {
                    var dimQuantityItem = traceItem.DataTypeCollection.FirstOrDefault(dq => dq.Name == dbTsxItem.DataType4);
                    if (dimQuantityItem != null)
                    {
                        traceItem.DimensionQuantityRefId4 = dimQuantityItem.DimensionQuantityRefId;
                    }
                    traceItem.DataType4 = -1;
                }
                // Style ids arrive as strings. They are parsed and resolved to the reference item
                // with the same Id.
                if (!string.IsNullOrEmpty(dbTsxItem.PointStyleId) && int.TryParse(dbTsxItem.PointStyleId, out numValue))
                {
                    var imageItem = ReferenceDataService.PointStyleItemCollection.FirstOrDefault(img => img.Id == numValue);
                    traceItem.PointStyle = imageItem;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.PointColor))
                {
                    // A color is assigned only when the hex string converts to a non-null value,
                    // so a bad string keeps the previous color.
                    var color = Utils.GetColorFromHexString(dbTsxItem.PointColor);
                    if (color != null)
                    {
                        traceItem.PointColor = color;
                    }
                }
                // Transparency is stored as a signed string. Exactly "-1" maps to 0. Any other
                // value containing a minus sign has every '-' removed and is rescaled. A value
                // without a minus sign, such as "128", changes nothing.
                if (!string.IsNullOrEmpty(dbTsxItem.PointTransparency))
                {
                    if (dbTsxItem.PointTransparency != "-1")
                    {
                        if (dbTsxItem.PointTransparency.Contains("-") && int.TryParse(dbTsxItem.PointTransparency.Replace("-", ""), out numValue))
                        {
                            // numValue * 100 / 255 is integer arithmetic, done before the double
                            // is assigned. For "-128": 12800 / 255 = 50 (50.19 truncated), so
                            // PointTransparency becomes 50. For "-255" the result is 100.
                            double percentageValue = numValue * 100 / 255;
                            traceItem.PointTransparency = Convert.ToInt32(percentageValue);
                        }
                    }
                    else
                    {
                        traceItem.PointTransparency = 0;
                    }
                }
                if (!string.IsNullOrEmpty(dbTsxItem.PointText))
                {
                    traceItem.PointText = dbTsxItem.PointText;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.PointTextColor))
                {
                    var color = Utils.GetColorFromHexString(dbTsxItem.PointTextColor);
                    if (color != null)
                    {
                        traceItem.PointTextColor = color;
                    }
                }
                if (!string.IsNullOrEmpty(dbTsxItem.PointTextSize) && int.TryParse(dbTsxItem.PointTextSize, out numValue))
                {
                    traceItem.PointTextSize = numValue;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.LineStyleId) && int.TryParse(dbTsxItem.LineStyleId, out numValue))
                {
                    // An id of 5 clears the line style and skips the reference lookup.
                    if (numValue == 5) //Blank Line Style
                    {
                        traceItem.LineStyle = null;
                    }
                    else
                    {
                        var imageItem = ReferenceDataService.LineStyleItemCollection.FirstOrDefault(img => img.Id == numValue);
                        traceItem.LineStyle = imageItem;
                    }

                }
                if (!string.IsNullOrEmpty(dbTsxItem.LineColor))
                {
                    var color = Utils.GetColorFromHexString(dbTsxItem.LineColor);
                    if (color != null)
                    {
                        traceItem.LineColor = color;
                    }
                }
                if (!string.IsNullOrEmpty(dbTsxItem.LineTransparency))
                {
                    if (dbTsxItem.LineTransparency != "-1")
                    {
                        if (dbTsxItem.LineTransparency.Contains("-") && int.TryParse(dbTsxItem.LineTransparency.Replace("-", ""), out numValue))
                        {
                            // Same 0 to 255 to percentage integer scaling as point transparency.
                            // For example, "-64" gives 6400 / 255 = 25.
                            double percentageValue = numValue * 100 / 255;
                            traceItem.LineTransparency = Convert.ToInt32(percentageValue);
                        }
                    }
                    else
                    {
                        traceItem.LineTransparency = 0;
                    }

                }
                if (!string.IsNullOrEmpty(dbTsxItem.LineWidth) && int.TryParse(dbTsxItem.LineWidth, out numValue))
                {
                    traceItem.LineWidth = numValue;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.FillStyleId) && int.TryParse(dbTsxItem.FillStyleId, out numValue))
                {
                    var imageItem = ReferenceDataService.FillStyleItemCollection.FirstOrDefault(img => img.Id == numValue);
                    traceItem.FillStyle = imageItem;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.FillColor))
                {
                    var color = Utils.GetColorFromHexString(dbTsxItem.FillColor);
                    if (color != null)
                    {
                        traceItem.FillColor = color;
                    }
                }
                if (!string.IsNullOrEmpty(dbTsxItem.FillTransparency))
                {
                    if (dbTsxItem.FillTransparency != "-1")
                    {
                        if (dbTsxItem.FillTransparency.Contains("-") && int.TryParse(dbTsxItem.FillTransparency.Replace("-", ""), out numValue))
                        {
                            // Same integer scaling again. For example, "-200" gives 20000 / 255 =
                            // 78.
                            double percentageValue = numValue * 100 / 255;
                            traceItem.FillTransparency = Convert.ToInt32(percentageValue);
                        }
                    }
                    else
                    {
                        traceItem.FillTransparency = 0;
                    }
                }
                // The flags below are only ever set to true for a matching string, never reset to
                // false. A trace item that already had a flag on keeps it even when this row holds
                // "0".
                if (!string.IsNullOrEmpty(dbTsxItem.LineClose) && dbTsxItem.LineClose == "1")
                {
                    traceItem.LineClose = true;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.CurvedLine) && dbTsxItem.CurvedLine == "1")
                {
                    traceItem.CurvedLine = true;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.ShowSegmentLengths) && dbTsxItem.ShowSegmentLengths == "1")
                {
                    traceItem.ShowSegmentLengths = true;
                }
                // This flag uses the exact string "WY" instead of "1"; any other value leaves it
                // unchanged.
                if (!string.IsNullOrEmpty(dbTsxItem.DisplayNegativeAreaWarning) && dbTsxItem.DisplayNegativeAreaWarning == "WY")
                {
                    traceItem.DisplayNegativeAreaWarning = true;
                }
                // These comparisons have no null check, because an equality test on a null string
                // is simply false. Each "1" adds one option name to the list cleared at the top.
                if (dbTsxItem.AreaShowQuantities == "1")
                {
                    traceItem.ShowQuantityOptions.Add("Area");
                }
                if (dbTsxItem.CountShowQuantities == "1")
                {
                    traceItem.ShowQuantityOptions.Add("Count");
                }
                if (dbTsxItem.PerimeterShowQuantities == "1")
                {
                    traceItem.ShowQuantityOptions.Add("Perimeter");
                }
                if (dbTsxItem.LengthShowQuantities == "1")
                {
                    traceItem.ShowQuantityOptions.Add("Length");
                }
                if (!string.IsNullOrEmpty(dbTsxItem.LeaderSize) && int.TryParse(dbTsxItem.LeaderSize, out numValue))
                {
                    traceItem.LeaderSize = numValue;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.Layer))
                {
                    traceItem.Layer = dbTsxItem.Layer;
                }
                // DescQty is resolved against its reference collection in the same way as the
                // style ids.
                if (!string.IsNullOrEmpty(dbTsxItem.DescQty) && int.TryParse(dbTsxItem.DescQty, out numValue))
                {
                    var imageItem = ReferenceDataService.DescQuantityItemCollection.FirstOrDefault(img => img.Id == numValue);
                    traceItem.DescQuantity = imageItem;
                }
                if (!string.IsNullOrEmpty(dbTsxItem.BidCode))
                {
                    // The bid code string is matched against the database context's bid code
                    // collection by Code. No match stores null.
                    var bid = _tsxDbContext.BidCodeCollection.FirstOrDefault(bc => bc.Code == dbTsxItem.BidCode);
                    traceItem.BidCode = bid;
                }
                // A non-null collection replaces the trace item's WBS defaults with new WbsDefault
                // objects holding copied Description and Value. An empty source leaves an empty
                // list, and a null source leaves the old list alone.
                if (dbTsxItem.WbsDefaultCollection != null)
                {
                    traceItem.WbsDefaultCollection = new System.Collections.Generic.List<Core.Model.WbsDefault>();
                    foreach (var wbs in dbTsxItem.WbsDefaultCollection)
                    {
                        traceItem.WbsDefaultCollection.Add(new Core.Model.WbsDefault()
                        {
                            Description = wbs.Description,
                            Value = wbs.Value
                        });
                    }
                }
            }

            return traceItem;
        }

        /// <summary>
        /// Switches the resource panel to WBS codes and hides the left navigation bar. When the
        /// trace extension variables window is shown, it is reloaded with an empty selection, so it
        /// does not keep showing data for the previous panel.
        /// </summary>
        private void DisplayWbsCodes()
        {
            HideLeftNavigationBar = true;
            ResourceDisplayMode = ResourceDisplayMode.WbsCodes;
            ResourceHeader = "WBS Codes";
            if (ShowTraceExtensionVariables)
            {
                LoadTraceExtensionVariableCollection(new List<DimensionTraceInfo>());
            }
        }

        /// <summary>
        /// Same switch as DisplayWbsCodes, for the bid code panel.
        /// </summary>
        private void DisplayBidCodes()
        {
            HideLeftNavigationBar = true;
            ResourceDisplayMode = ResourceDisplayMode.BidCodes;
            ResourceHeader = "Bidcodes";
            if (ShowTraceExtensionVariables)
            {
                LoadTraceExtensionVariableCollection(new List<DimensionTraceInfo>());
            }
        }

        /// <summary>
        /// Same switch as DisplayWbsCodes, for the layer panel.
        /// </summary>
        private void DisplayLayers()
        {
            HideLeftNavigationBar = true;
            ResourceDisplayMode = ResourceDisplayMode.Layers;
            ResourceHeader = "Layers";
            if (ShowTraceExtensionVariables)
            {
                LoadTraceExtensionVariableCollection(new List<DimensionTraceInfo>());
            }
        }

        /// <summary>
        /// Same switch as DisplayWbsCodes, for the extension panel.
        /// </summary>
        private void DisplayExtensions()
        {
            HideLeftNavigationBar = true;
            ResourceDisplayMode = ResourceDisplayMode.Extensions;
            ResourceHeader = "Extensions";
            if (ShowTraceExtensionVariables)
            {
                LoadTraceExtensionVariableCollection(new List<DimensionTraceInfo>());
            }
        }

        private void ExpandAllResources()
        {
            ViewCore.ExpandAllResources();
        }

        /// <summary>
        /// Resetting the flag when the window closes lets the next toggle create a new window
        /// instead of looking for one that is gone.
        /// </summary>
        private void OnTraceExtensionVariableWindowClosed()
        {
            _displayTraceExtensionVariablesWindow = false;
        }

        private void OnExtensionVariableWindowClosed()
        {
            _displayExtensionVariablesWindow = false;
        }

        private void OnTraceWbsDefaultWindowClosed()
        {
            _displayTraceDefaultWbsValuesWindow = false;
        }

        private void OnWbsDefaultWindowClosed()
        {
            _displayWbsDefaultsWindow = false;
        }


        private void CollapseAllResources()
        {
            ViewCore.CollapseAllResources();
        }

        /// <summary>
        /// Stores the chosen WBS code. When the defaults window is shown, it pushes the view's
        /// whole WBS selection to it, not just this code.
        /// </summary>
        internal void LoadWbsItem(WbsCode wbsCode)
        {
            SelectedWBSItem = wbsCode;
            if (ShowDefaultWbsCode)
            {
                LoadWbsDefaultValues(ViewCore.GetSelectedWbsItems());
            }

        }

        /// <summary>
        /// Opens, focuses or closes the trace WBS defaults window according to
        /// ShowTraceDefaultWbsValues, and then publishes the selected trace items to it.
        /// </summary>
        private void ToggleTraceDefaultWbsValuesViewWindow()
        {
            bool windowFound = false;
            // The scan skips the shell window and stops at the first TraceWbsDefaultView it finds.
            // With the Show flag on, that window is activated. With it off, the window is closed
            // and the method returns before publishing anything.
            foreach (var item in System.Windows.Application.Current.Windows)
            {
                if (item is ShellView)
                {
                    continue;
                }
                else if (item is Views.TraceWbsDefaultView)
                {
                    if (ShowTraceDefaultWbsValues)
                    {
                        var win = item as System.Windows.Window;
                        win.Activate();
                        windowFound = true;
                        break;
                    }
                    else
                    {
                        var win = item as System.Windows.Window;
                        win.Close();
                        _displayTraceDefaultWbsValuesWindow = false;
                        return;
                    }
                }
            }

            // When no matching window is open, a new one is created and the flag is set, whatever
            // ShowTraceDefaultWbsValues holds. The view model comes from the service locator and
            // its View is shown through the dialog service. The callback clears the flag when the
            // dialog finishes.
            if (!windowFound)
            {
                _displayTraceDefaultWbsValuesWindow = true;
                var itemCollection = ViewCore.GetSelectedItems();
                if (itemCollection != null && itemCollection.Count() > 1)
                {
                    var wbsDefaultModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ViewModels.TraceWbsDefaultViewModel>();
                    var wbsDefaultView = wbsDefaultModel.View as ITraceWbsDefaultView;
                    _dialogService.Show(wbsDefaultView, wbsDefaultModel, (data) =>
                    {
                        _displayTraceDefaultWbsValuesWindow = false;
                    });
                }
                else
                {
                    var wbsDefaultModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ViewModels.TraceWbsDefaultViewModel>();
                    var wbsDefaultView = wbsDefaultModel.View as ITraceWbsDefaultView;
                    _dialogService.Show(wbsDefaultView, wbsDefaultModel, (data) =>
                    {
                        _displayTraceDefaultWbsValuesWindow = false;
                    });
                }
            }
            // Runs after the window exists or was activated. LoadTraceWbsDefaultValues itself
            // returns early when the Show flag is off.
            LoadTraceWbsDefaultValues(ViewCore.GetSelectedItems());
        }

        /// <summary>
        /// Same open, focus or close pattern as the trace version, for the WBS code defaults
        /// window, driven by ShowDefaultWbsCode and _displayWbsDefaultsWindow.
        /// </summary>
        private void ToggleDefaultWbsCodesViewWindow()
        {
            bool windowFound = false;
            foreach (var item in System.Windows.Application.Current.Windows)
            {
                if (item is ShellView)
                {
                    continue;
                }
                else if (item is Views.WbsCodeDefaultView)
                {
                    if (ShowDefaultWbsCode)
                    {
                        var win = item as System.Windows.Window;
                        win.Activate();
                        windowFound = true;
                        break;
                    }
                    else
                    {
                        var win = item as System.Windows.Window;
                        win.Close();
                        _displayWbsDefaultsWindow = false;
                        return;
                    }
                }
            }

            if (!windowFound)
            {
                _displayWbsDefaultsWindow = true;
                if (SelectedWBSItem != null)
                {
                    var wbsDefaultModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ViewModels.WbsDefaultViewModel>();
                    var wbsDefaultView = wbsDefaultModel.View as IWbsDefaultView;
                    _dialogService.Show(wbsDefaultView, wbsDefaultModel, (data) =>
                    {
                        _displayWbsDefaultsWindow = false;
                    });
                }
                else
                {
                    var wbsDefaultModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ViewModels.WbsDefaultViewModel>();
                    var wbsDefaultView = wbsDefaultModel.View as IWbsDefaultView;
                    _dialogService.Show(wbsDefaultView, wbsDefaultModel, (data) =>
                    {
                        _displayWbsDefaultsWindow = false;
                    });
                }
            }
            // Publishes the view's selected WBS codes. A closed window never reaches this line,
            // because of the return inside the loop.
            LoadWbsDefaultValues(ViewCore.GetSelectedWbsItems());

        }

        /// <summary>
        /// Does nothing unless ShowTraceDefaultWbsValues is on. Otherwise it sends the selection
        /// under the message key "LoadTraceWbsDefaultValues" for whoever listens on the message
        /// bus.
        /// </summary>
        internal void LoadTraceWbsDefaultValues(IEnumerable<DimensionTraceInfo> selectedItems)
        {
            try
            {
                if (!ShowTraceDefaultWbsValues)
                {
                    return;
                }
                // A null selection becomes an empty list, so subscribers always get a collection
                // and can clear their display.
                if (selectedItems == null)
                {
                    selectedItems = new List<DimensionTraceInfo>();
                }

                var count = selectedItems.Count();


                _messageBusService.SendMessage("LoadTraceWbsDefaultValues", new System.Waf.Applications.NotificationEventArgs<IEnumerable<DimensionTraceInfo>>(selectedItems));
            }
            catch (System.Exception ex)
            {
                _messageService.ShowError(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Sends the WBS codes under "LoadWbsDefaultValues" when ShowDefaultWbsCode is on. Unlike
        /// the trace version, a null collection is passed through as it is.
        /// </summary>
        internal void LoadWbsDefaultValues(IEnumerable<Core.Model.WbsCode> wbsCodeCollection)
        {
            try
            {
                if (!ShowDefaultWbsCode)
                {
                    return;
                }

                _messageBusService.SendMessage("LoadWbsDefaultValues", new System.Waf.Applications.NotificationEventArgs<IEnumerable<Core.Model.WbsCode>>(wbsCodeCollection));
            }
            catch (System.Exception ex)
            {
                _messageService.ShowError(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Same window-toggle pattern for the trace extension variables window, driven by
        /// ShowTraceExtensionVariables. Here the dialog callbacks leave the flag alone, so only
        /// OnTraceExtensionVariableWindowClosed or the close branch clears
        /// _displayTraceExtensionVariablesWindow.
        /// </summary>
        private void ToggleTraceExtensionVariablesViewWindow()
        {
            bool windowFound = false;
            foreach (var item in System.Windows.Application.Current.Windows)
            {
                if (item is ShellView)
                {
                    continue;
                }
                else if (item is Views.TraceExtensionVariableView)
                {
                    if (ShowTraceExtensionVariables)
                    {
                        var win = item as System.Windows.Window;
                        win.Activate();
                        windowFound = true;
                        break;
                    }
                    else
                    {
                        var win = item as System.Windows.Window;
                        win.Close();
                        _displayTraceExtensionVariablesWindow = false;
                        return;
                    }
                }
            }

            if (!windowFound)
            {
                _displayTraceExtensionVariablesWindow = true;
                var itemCollection = ViewCore.GetSelectedItems();
                if (itemCollection != null && itemCollection.Count() > 1)
                {
                    var extensionVariableModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ViewModels.TraceExtensionVariableViewModel>();
                    var extensionVariableView = extensionVariableModel.View as ITraceExtensionVariableView;
                    _dialogService.Show(extensionVariableView, extensionVariableModel, (data) =>
                    {

                    });
                }
                else
                {
                    var extensionVariableModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ViewModels.TraceExtensionVariableViewModel>();
                    var extensionVariableView = extensionVariableModel.View as ITraceExtensionVariableView;
                    _dialogService.Show(extensionVariableView, extensionVariableModel, (data) =>
                    {

                    });
                }
            }
            // Loads the extension variables for the current trace selection once the window is
            // open or focused.
            LoadTraceExtensionVariableCollection(ViewCore.GetSelectedItems());
        }
    }
}
