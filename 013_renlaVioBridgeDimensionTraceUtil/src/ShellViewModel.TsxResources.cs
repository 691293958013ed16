/*
 * Loads the WBS codes, bid codes and dimension extensions from the TSX database context into the
 * view model's observable collections. It then uses a background task to build a trace record for
 * every item folder and item, giving items styles, shown-quantity options and TSX-specific
 * attributes. The select-all and clear-all handlers change IsSelected on top-level rows of the
 * current resource view that match the item or non-item kind and the hidden filter. They save each
 * change through the app data service and then call OnItemSelectionChanged once.
 */
using DevExpress.Xpf.Data;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Data;
using renlaVio.Bridge.Infrastructure.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region Private Methods


        /// <summary>
        /// updateProgress receives status text and may be null. Cancellation is written to the
        /// console, and any other exception is logged and shown in a dialog. Neither is rethrown,
        /// so the awaiting caller always sees normal completion.
        /// </summary>
        private async Task AddTsxDbResources(Action<string> updateProgress = null)
        {
            try
            {
                // FirstOrDefault gives null here when the line style collection has no entry whose
                // Id matches SolidLine.
                ImageItem lineStyle = ReferenceDataService.LineStyleItemCollection.FirstOrDefault(a => a.Id == (int)LineStyle.SolidLine);
                ImageItem pointStyle = ReferenceDataService.GetRandomPointStyle();
                ImageItem fillStyle = ReferenceDataService.GetRandomFillStyle();
                ImageItem descQuantityStyle = ReferenceDataService.GetDefaultDescQuantityStyle();

                // LayerCollection is reset to an empty collection and nothing in this method fills
                // it.
                LayerCollection = new ObservableCollection<Layer>();
                
                
                // The collection starts empty so that bindings still get an empty collection when
                // the database has no WBS codes. When codes exist, it is replaced by a copy sorted
                // by Description.
                WBSCollection = new ObservableCollection<WbsCode>();
                var wbs_list = _tsxDbContext.WbsCodeCollection.ToList();
                if (wbs_list != null && wbs_list.Any())
                {
                    WBSCollection = new ObservableCollection<WbsCode>(wbs_list.OrderBy(a => a.Description));
                    // LoadWbsItem receives the first element of the unsorted list, which need not
                    // be the first row shown in the sorted collection.
                    LoadWbsItem(wbs_list.FirstOrDefault());
                }
                WbsCodeExist = WBSCollection != null && WBSCollection.Any();
                BidCodeCollection = new ObservableCollection<BidCode>();
                var bid_list = _tsxDbContext.BidCodeCollection.ToList();
                if (bid_list != null && bid_list.Any())
                {
                    BidCodeCollection = new ObservableCollection<BidCode>(bid_list.OrderBy(a => a.Code));
                }
                RaisePropertyChanged(() => BidCodeCollection);
                ExtensionCollection = new ObservableCollection<DimensionExtension>();
                CurrentExtensionVariableCollection = new ObservableCollection<ExtensionVariable>();

                ExtensionDropdownCollection = new ObservableCollection<DimensionExtension>();

                var ext_list = _tsxDbContext.ExtensionCollection.ToList();
                if (ext_list != null && ext_list.Any())
                {

                    ExtensionCollection = new ObservableCollection<DimensionExtension>(ext_list.OrderBy(a => a.Description));

                    // Each variable of every extension gets a measurement list chosen by its Type.
                    // The dropdown below is built from the same ext_list objects, so its entries
                    // share these variables.
                    foreach (var item in ExtensionCollection)
                    {
                        if (item.ExtensionVariableCollection != null)
                        {
                            foreach (ExtensionVariable extVariable in item.ExtensionVariableCollection)
                            {
                                extVariable.MPTkoCollection = ReferenceDataService.GetMultipageMeasurementCollection(extVariable.Type).ToList();
                            }
                        }
                    }
                    ExtensionDropdownCollection = new ObservableCollection<DimensionExtension>(ext_list.OrderBy(a => a.Description));
                    // A blank DimensionExtension at index 0 gives the dropdown an empty choice, so
                    // three extensions produce four dropdown entries.
                    ExtensionDropdownCollection.Insert(0, new DimensionExtension());

                    LoadExtension(ext_list.FirstOrDefault());
                }
                ExtensionExist = ext_list != null && ext_list.Any();
                // Init runs even when ext_list is empty, so the reference service is always reset
                // to the current database's extensions.
                ReferenceDataService.Init(ext_list);
                updateProgress?.Invoke("Loading traces . . .");
                // The token is handed to Task.Run. If it is already cancelled, the awaited task
                // throws OperationCanceledException, which the first catch handles.
                await Task.Run(() =>
                {
                    // total is used only in the progress messages.
                    int total = _tsxDbContext.GetTotalItemCount();
                    int total_processed = 0;
                    pointStyle = ReferenceDataService.GetRandomPointStyle();
                    fillStyle = ReferenceDataService.GetRandomFillStyle();
                    // Folders are not counted toward progress. Each one is marked IsItem and added
                    // through AddTraceItem.
                    foreach (EstRowData c in _tsxDbContext.GetAllItemFolders())
                    {
                        var trace_info = _appDataService.GetDimensionTraceItem(c, _currentDatabaseId);
                        trace_info.IsItem = true;
                        _appDataService.AddTraceItem(trace_info);
                    }
                    // The styles are drawn once before the loop, so every item in one load gets
                    // the same point and fill style.
                    pointStyle = ReferenceDataService.GetRandomPointStyle();
                    fillStyle = ReferenceDataService.GetRandomFillStyle();
                    foreach (EstRowData c in _tsxDbContext.GetAllItems())
                    {
                        total_processed++;
                        // The check reports only on every hundredth item, so 250 items produce
                        // messages at 100 and 200 and nothing for the last 50.
                        if (total_processed > 0 && total_processed % 100 == 0)
                        {
                            updateProgress?.Invoke(string.Format("Processing {0} of {1} items", total_processed, total));
                        }
                        DimensionTraceInfo trace_info = _appDataService.GetDimensionTraceItem(c, _currentDatabaseId);
                        EstRowDataItem item = c as EstRowDataItem;
                        // Only EstRowDataItem rows whose DataType is above Perimeter take this
                        // path. Their DataType becomes both the data type and the quantity
                        // reference, and the extension reference is updated to match.
                        if (item != null && item.DataType > (int)DimensionQuantityType.Perimeter)
                        {
                            trace_info.DataType = item.DataType;
                            trace_info.DimensionQuantityRefId = item.DataType;
                            _appDataService.UpdateExtensionReference(trace_info);
                        }
                        trace_info.IsItem = true;
                        InitTraceItem(trace_info, lineStyle, pointStyle, fillStyle, descQuantityStyle, false);
                        
                        // A non-empty ShowQuantities list replaces the existing options with
                        // canonically cased names. Unrecognised entries are dropped, so ["AREA",
                        // "width", "count"] becomes ["Area", "Count"].
                        if (c.ShowQuantities != null && c.ShowQuantities.Any())
                        {
                            trace_info.ShowQuantityOptions?.Clear();
                            foreach (string i in c.ShowQuantities)
                            {
                                if (String.Equals(i, "area", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    trace_info.ShowQuantityOptions.Add("Area");
                                }
                                else if (String.Equals(i, "count",
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    trace_info.ShowQuantityOptions.Add("Count");
                                }
                                else if (String.Equals(i, "perimeter",
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    trace_info.ShowQuantityOptions.Add("Perimeter");
                                }
                                else if (String.Equals(i, "length",
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    trace_info.ShowQuantityOptions.Add("Length");
                                }
                            }
                        }
                        // For TSX rows, trace_info is reassigned to whatever
                        // ApplyTsxItemAttributes returns, and that returned object is what
                        // UpdateStatus receives.
                        if (c is EstRowDataTsxItem)
                        {
                            trace_info = ApplyTsxItemAttributes(c, trace_info);
                            UpdateStatus(trace_info);
                        }
                    }
                }, _token.Value);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is only logged to the console, and the user gets no message.
                System.Console.WriteLine($"\n{nameof(OperationCanceledException)} thrown\n");
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown to the user.
                _logger.LogError(ex);
                _messageService.ShowError(ex.ToString(), "Error");
            }
        }
        #endregion
        #region Command Event

        /// <summary>
        /// The rows are the top-level entries of the current view: items when the resource type is
        /// Item, otherwise non-items. Only rows whose IsHidden equals ShowHidden are included.
        /// </summary>
        internal void OnSelectAllSelections(List<DimensionTraceInfo> collection)
        {
            IEnumerable<DimensionTraceInfo> collectionView = null;
            if(CurrentResourceType == ResourceType.Item)
            {
                collectionView = CurrentResourceItemCollectionView.Where(a => a.Level == 0 && a.IsItem && a.IsHidden == ShowHidden);
            }
            else
            {
                collectionView = CurrentResourceItemCollectionView.Where(a => a.Level == 0 && !a.IsItem && a.IsHidden == ShowHidden);
            }
            
            foreach (DimensionTraceInfo item in collectionView)
            {
                // Rows with Error status are never selected.
                if (item.StatusId != (int)Status.Error)
                {
                    item.IsSelected = true;
                    // Each change is saved individually, so a view with n matching rows makes n
                    // update calls before one selection-changed notification.
                    _appDataService.UpdateTraceItem(item);
                }
            }
            OnItemSelectionChanged();
        }

        internal void OnClearAllSelections(List<DimensionTraceInfo> collection)
        {
            IEnumerable<DimensionTraceInfo> collectionView = null;
            if (CurrentResourceType == ResourceType.Item)
            {
                // Only rows that are already selected are picked, using the same level, kind and
                // hidden filters as select-all.
                collectionView = CurrentResourceItemCollectionView.Where(a => a.Level == 0 && a.IsSelected && a.IsItem && a.IsHidden == ShowHidden);
            }
            else
            {
                collectionView = CurrentResourceItemCollectionView.Where(a => a.Level == 0 && a.IsSelected && !a.IsItem && a.IsHidden == ShowHidden);
            }

            foreach (DimensionTraceInfo item in collectionView)
            {
                // Unlike select-all, there is no status check here, so rows in Error status are
                // cleared too.
                item.IsSelected = false;
                _appDataService.UpdateTraceItem(item);
            }
            OnItemSelectionChanged();
        }
        #endregion
    }
}
