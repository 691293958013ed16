/*
 * Turns the cached trace and resource records into the grid's visible list, exports the selected
 * traces, and applies edits made in the grid. LoadSelectedResourceItemCollection narrows
 * _resourceCollectionCache by tree node, hidden, selected, incomplete and search settings into
 * CurrentResourceItemCollectionView. Once the UI is idle it selects the first row and reloads any
 * open side panels. OnTraceRecordUpdated handles one edited cell: it resets or rebuilds assignment
 * history and extension data, persists the record and may warn the user. UpdateTraceRecord applies
 * one dimension quantity value to many records through that handler, with a progress bar and a
 * cancel option. The ExtensionDeletedWarningMessageDisplayed flag is shared between the two so the
 * warning appears once per batch.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.UILib;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;
using ModelBase = renlaVio.Bridge.Core.Model.ModelBase;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        /// <summary>
        /// Builds the grid list from a chain of deferred LINQ filters over the cache, always
        /// starting from Level 0 records of the current resource type. The predicates read
        /// SelectedTreeResourceItem, the toggles and the search string only when the query is
        /// materialized into a new ObservableCollection.
        /// </summary>
        public void LoadSelectedResourceItemCollection()
        {
            try
            {
                // The list is reset first, so the deferred work in the finally block never sees
                // the previous node's rows, even when a filter step throws.
                CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>();
                // With no tree node selected the grid stays empty, but the finally block still
                // runs and selects null.
                if (SelectedTreeResourceItem == null)
                {
                    CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>();
                    return;
                }

                // The node's Level chooses which id field is matched below. Levels other than
                // those tested leave the list unfiltered by node.
                int resourceLevel = SelectedTreeResourceItem.Level;

                IEnumerable<DimensionTraceInfo> resourceCollection;
                if (_currentResourceType == ResourceType.Item)
                {
                    #region Trace
                    resourceCollection = _resourceCollectionCache.Where(a => a.IsItem && a.Level == 0);

                    // ShowHidden is exclusive: when it is on, only hidden records are listed, not
                    // hidden plus visible ones.
                    if (!ShowHidden)
                    {
                        resourceCollection = resourceCollection.Where(a => !a.IsHidden);
                    }
                    else
                    {
                        resourceCollection = resourceCollection.Where(a => a.IsHidden);
                    }

                    // For Sage, a level 1 node matches on ParentId and a level 2 node matches on
                    // GroupId.
                    if (DatabaseSource == DatabaseSource.Sage)
                    {
                        if (resourceLevel == 1)
                        {
                            resourceCollection = resourceCollection
                                   .Where(a => a.ParentId == SelectedTreeResourceItem.Id);
                        }
                        else if (resourceLevel == 2)
                        {
                            resourceCollection = resourceCollection
                                   .Where(a => a.GroupId == SelectedTreeResourceItem.Id);
                        }
                    }
                    else
                    {
                        // Outside Sage, the node with id "-1" shows every item. Any other node
                        // matches records whose ParentId string contains the node id anywhere, not
                        // only when the two are equal.
                        if (SelectedTreeResourceItem.Id != "-1")
                        {
                            resourceCollection = resourceCollection
                                   .Where(a => a.ParentId != null && a.ParentId.Contains(SelectedTreeResourceItem.Id));
                        }
                    }


                    // Selected-only takes precedence: if both toggles are on, only the selected
                    // filter applies and incomplete records are not singled out.
                    if (DisplayOnlySelectedItems)
                    {
                        resourceCollection = resourceCollection.Where(a => a.IsSelected);
                    }
                    else if (DisplayOnlyIncompleteItems)
                    {
                        resourceCollection = resourceCollection.Where(a => !a.IsValid);
                    }

                    // The search is a case-insensitive substring match on FullDescription, using
                    // the search panel's current string.
                    if (ViewCore.SearchModeActive)
                    {
                        resourceCollection = resourceCollection.Where(a =>
                              a.FullDescription.IndexOf(SearchViewModel.SearchString,
                                 StringComparison.OrdinalIgnoreCase) >= 0);
                    }

                    // The deferred query runs here, once, and its result becomes the bound
                    // collection.
                    CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>(resourceCollection);

                    #endregion
                }
                else
                {
                    // Resources (non-items) skip the database-source split. Only a level 1 node
                    // narrows them, by exact ParentId; all other levels show every Level 0
                    // resource.
                    resourceCollection = _resourceCollectionCache.Where(a => !a.IsItem && a.Level == 0);

                    if (!ShowHidden)
                    {
                        resourceCollection = resourceCollection.Where(a => !a.IsHidden);
                    }
                    else
                    {
                        resourceCollection = resourceCollection.Where(a => a.IsHidden);
                    }

                    if (resourceLevel == 1)
                    {
                        resourceCollection = resourceCollection
                               .Where(a => a.ParentId == SelectedTreeResourceItem.Id);
                    }

                    if (DisplayOnlySelectedItems)
                    {
                        resourceCollection = resourceCollection.Where(a => a.IsSelected);
                    }
                    else if (DisplayOnlyIncompleteItems)
                    {
                        resourceCollection = resourceCollection.Where(a => !a.IsValid);
                    }

                    if (ViewCore.SearchModeActive)
                    {
                        resourceCollection = resourceCollection.Where(a =>
                            a.FullDescription.IndexOf(SearchViewModel.SearchString,
                                   StringComparison.OrdinalIgnoreCase) >= 0);
                    }

                    CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>(resourceCollection);
                }
            }
            finally
            {
                // Need to invoke in Dispatcher, otherwise there can be unexpected UI freeze.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    // Queued at ContextIdle so it runs after the new collection has been bound and
                    // rendered. It selects the first row, or null when the list is empty.
                    DimensionTraceInfo firstTraceItem = null;
                    if (CurrentResourceItemCollectionView != null && CurrentResourceItemCollectionView.Any())
                    {
                        firstTraceItem = CurrentResourceItemCollectionView.FirstOrDefault();
                    }

                    ViewCore.SelectFirstTraceItem(firstTraceItem);

                    // Each enabled side panel asks the view for its selection separately, and is
                    // skipped when the view returns null.
                    if (ShowMapping)
                    {
                        var selectedItems = ViewCore.GetSelectedItems();
                        if (selectedItems != null)
                        {
                            LoadHistoryMappingDetails(selectedItems);
                        }
                    }

                    if (ShowTraceExtensionVariables)
                    {
                        var selectedItems = ViewCore.GetSelectedItems();
                        if (selectedItems != null)
                        {
                            LoadTraceExtensionVariableCollection(selectedItems);
                        }
                    }

                    if (ShowTraceDefaultWbsValues)
                    {
                        var selectedItems = ViewCore.GetSelectedItems();
                        if (selectedItems != null)
                        {
                            LoadTraceWbsDefaultValues(selectedItems);
                        }
                    }

                }), DispatcherPriority.ContextIdle);
            }
        }
        
        /// <summary>
        /// Inserts data directly after the row at index, so index 3 places it at position 4. Index
        /// must lie between -1 and Count - 1, or Insert throws.
        /// </summary>
        public void LoadNewTraceItem(DimensionTraceInfo selectedTraceItem, DimensionTraceInfo data, int index)
        {
            try
            {
                // Without a tree node nothing is inserted, but the deferred re-selection in
                // finally still happens.
                if (SelectedTreeResourceItem == null)
                {
                    return;
                }

                CurrentResourceItemCollectionView.Insert(index + 1, data);
                // Raised explicitly so bindings on the whole collection property update as well as
                // those listening for item changes.
                RaisePropertyChanged(() => CurrentResourceItemCollectionView);
            }
            finally
            {
                // Need to invoke in Dispatcher, otherwise there can be unexpected UI freeze.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    // Selects the row passed in, not the inserted one, once the UI is idle.
                    ViewCore.SelectFirstTraceItem(selectedTraceItem);

                }), DispatcherPriority.ContextIdle);
            }
        }

        /// <summary>
        /// Export is disabled until the cache has been loaded and while the view model is busy.
        /// </summary>
        public bool CanExportTsxFile()
        {
            if (_resourceCollectionCache == null)
            {
                return false;
            }

            return !IsBusy;
        }

        /// <summary>
        /// Makes the export command re-query CanExportTsxFile after the grid selection changes.
        /// </summary>
        internal void OnItemSelectionChanged()
        {
            ExportTsxFileCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Validates the selected visible traces, applies default mapping, gathers lookup data and
        /// opens the export parameters dialog. Any step that fails returns before the dialog is
        /// shown.
        /// </summary>
        private void ExportTsxFile()
        {
            #region Hiding and Closing View

            // Only the first open HistoryMapping window is closed.
            if ((Application.Current.Windows.OfType<HistoryMapping>().Any()))
            {
                var mappingWindow = (Application.Current.Windows.OfType<HistoryMapping>()).FirstOrDefault();
                mappingWindow.Close();
            }

            #endregion

            // This query is deferred, so each Any, ToList and later enumeration re-reads the
            // current IsSelected, IsHidden and StatusId values.
            var selectedItems = (_resourceCollectionCache.Where(a => a.Level == 0 && a.IsSelected && a.IsHidden == false));

            var selectedItemsCount = selectedItems.Count();
            // A single invalid selected trace blocks the whole export.
            if (selectedItems.Any(a => !a.IsValid))
            {
                _messageService.ShowError("The Export could not be completed. There are one or more selected entries that are INCOMPLETE. They are missing some required information. Please use the 'Show Incomplete' button to display the incomplete selections and correct them before re - exporting.", "Error");

                return;
            }
            // Default mapping runs on a snapshot list. A false result stops the export with no
            // further message here.
            if (!ApplyDefaultMappingWithProgressBar(selectedItems.ToList()))
            {
                return;
            }

            // Because the sequence is deferred, StatusId is read when the export consumes it,
            // which is after the default mapping step has run.
            selectedItems = selectedItems.Where(i => i.StatusId != (int)Status.Unknown);
            var exportViewModel = ServiceLocator.Current.GetInstance<ExportParametersViewModel>();
            var wbsCodeCollection = _appDataService.GetAlternateAndWbsCodes().ToList();
            var bidCodeCollection = new List<BidCode>();
            var layerCollection = new List<Layer>();
            var extensions = new List<DimensionExtension>();
            var genericExtensions = new List<StdExt>();
            // Bid codes, layers and extensions are loaded only for the Tsx source. Other sources
            // pass empty lists. genericExtensions is empty on every path here.
            if (DatabaseSource == DatabaseSource.Tsx)
            {
                bidCodeCollection = BidCodeCollection.ToList();
                layerCollection = LayerCollection.ToList();
                extensions = _tsxDbContext.GetExtensions().ToList();
            }

            exportViewModel.Init(selectedItems, wbsCodeCollection, bidCodeCollection, layerCollection);

            var view = exportViewModel.View as IExportParametersView;

            // The callback passes the dialog's view model, the same deferred selection and the
            // gathered collections to ExportDimensionTrace.
            _dialogService.ShowDialog(view,
                exportViewModel, vm => ExportDimensionTrace(view, vm, selectedItems, wbsCodeCollection, extensions, genericExtensions));
        }

        private static void OpenBridgeApplication(string catalogFileName)
        {
            // Disposing the Process object releases only the handle; the started program keeps
            // running.
            using (var p = new Process())
            {
                p.StartInfo.FileName = catalogFileName;
                p.Start();
            }
        }

        private void ImportTsxFile()
        {

        }



        /// <summary>
        /// Clears the view's grid filters, then rebuilds the tree. ClearResourceFilters below only
        /// rebuilds the tree.
        /// </summary>
        private void ClearAllFilters()
        {
            ViewCore.ClearAllFilters();

            RefreshTreelisting();
        }

        public void ClearResourceFilters()
        {
            RefreshTreelisting();
        }

        internal void OnCloseSearchPanel()
        {
            // Validation is switched off before the search string is emptied, and then the grid is
            // rebuilt from the cache.
            SearchViewModel.IsValidationEnabled = false;
            SearchViewModel.SearchString = string.Empty;
            LoadSelectedResourceItemCollection();
        }

        /// <summary>
        /// Ignored while busy. The search text comes from SearchViewModel, which must pass
        /// validation first.
        /// </summary>
        internal void FilterResource(string searchText)
        {
            if (IsBusy)
            {
                return;
            }
            SearchViewModel.IsValidationEnabled = true;
            if (!SearchViewModel.IsValid)
            {
                return;
            }

            // The tree is refreshed and the view is told the search is done before the grid list
            // is rebuilt.
            RefreshTreelisting();
            ViewCore.OnSearchCompleted();
            LoadSelectedResourceItemCollection();
        }

        /// <summary>
        /// Applies the side effects of one edited field, then refreshes status and persists the
        /// record. Exceptions are logged and not rethrown, so a batch caller continues with the
        /// next record.
        /// </summary>
        internal void OnTraceRecordUpdated(string fieldName, DimensionTraceInfo record, object oldValue,
            bool suppressWarning, bool randomizeRecord, int rowHandle = -1)
        {
            if (record == null)
            {
                return;
            }


            try
            {
                var isDimensionQuantityAssigned = false;
                var unassignDimensionQuantity = false;
                // Read before any reset below, so the warning at the end knows whether extension
                // values existed before this edit.
                bool hadValidDimensionValues = record.CreateExtension;
                if (fieldName == "DimensionQuantityRefId")
                {
                    record.DataType = ReferenceDataService.GetDataType(record.DimensionQuantityRefId);
                    // If oldValue is not a boxed int, intNullable is null and the record is
                    // treated as having had no quantity.
                    var intNullable = oldValue as int?;
                    var dimensionQuantityRefId = record.DimensionQuantityRefId;
                    // Ids above 4 count as assigned. Old null to new 7 sets
                    // isDimensionQuantityAssigned. Old 7 to new 9 also sets it, while 7 to 7 does
                    // not. Old 7 to new 3, or to null, sets unassignDimensionQuantity. Old 3 to
                    // new 2 sets neither.
                    isDimensionQuantityAssigned = dimensionQuantityRefId.HasValue && dimensionQuantityRefId.Value > 4 && (intNullable.HasValue
                                                                                                                                && intNullable.Value != dimensionQuantityRefId.Value ||
                                                                                                                                !intNullable.HasValue);
                    unassignDimensionQuantity = intNullable.HasValue && intNullable.Value > 4 && (!dimensionQuantityRefId.HasValue ||
                                                                                                     dimensionQuantityRefId.HasValue && !(dimensionQuantityRefId.Value > 4));
                    
                    // Both branches drop the assignment history, turn off extension creation, mark
                    // history incomplete and delete the record's extension variables.
                    if (unassignDimensionQuantity)
                    {
                        record.AssignmentHistory = null;
                        record.CreateExtension = false;
                        record.UpdateAssignmentHistoryCompletedStatus(false);
                        _appDataService.RemoveExtensionVariables(record);
                    }
                    else if (isDimensionQuantityAssigned)
                    {
                        record.AssignmentHistory = null;
                        record.CreateExtension = false;
                        record.UpdateAssignmentHistoryCompletedStatus(false);
                        _appDataService.RemoveExtensionVariables(record);
                    }

                    _appDataService.UpdateTraceAttributes(record);
                    // Layer is cut to at most 80 characters before it is saved as a possibly new
                    // layer.
                    record.Layer = record.Layer?.Truncate(80);
                    SaveNewLayer(record, record.Layer);
                    record.IsDefaultValueApplied = false;
                    // History cleared above, or never loaded, is rebuilt for the new quantity.
                    if (record.AssignmentHistory == null)
                    {
                        LoadAssignmentHistory(record);
                    }

                    // Only auto-mapped records without a formula that have history and a previous
                    // value get their no-formula mapping and history rewritten here.
                    if (record.StatusId == (int)Status.AutoMapped && !record.HasFormula && record.AssignmentHistory != null && oldValue != null && (int)oldValue != record.DataType)
                    {
                        _appDataService.UpdateNoFormulaItemMapping(record);
                        _appDataService.UpdateAssignmentHistory(record);
                    }

                    // Moving from a quantity above 4 to none, or to 4 or below, detaches the
                    // record from a standard trace extension and clears its name.
                    if (oldValue != null && (int)oldValue > 4 && (!record.DimensionQuantityRefId.HasValue || (record.DimensionQuantityRefId.HasValue && record.DimensionQuantityRefId.Value <= 4)) && record.LinkedToStandardTraceExtension)
                    {
                        record.LinkedToStandardTraceExtension = false;
                        record.ExtensionName = null;
                    }
                    // DisableLoadingHistoryMappingDetails lets callers suppress this per-record
                    // panel refresh.
                    if (ShowMapping && !DisableLoadingHistoryMappingDetails)
                    {
                        LoadHistoryMappingDetails(ViewCore.GetSelectedItems());
                    }
                }
                else if (fieldName == "Layer")
                {
                    record.Layer = record.Layer?.Truncate(80);
                    SaveNewLayer(record, record.Layer);
                }
                else if (fieldName == "ExtensionName")
                {
                    // Extension renames affect assignment history only for the Tsx source.
                    if (DatabaseSource == DatabaseSource.Tsx)
                    {
                        UpdateAssignmentHistoryOnExtensionChanged(record);
                    }
                }
                else if (fieldName == "FullDescription")
                {
                    // Descriptions must be unique, ignoring case, among other Level 0 records of
                    // the same kind. A duplicate is reverted to oldValue, saved, redrawn and
                    // reported, and the return skips the status update below.
                    if (_resourceCollectionCache != null && _resourceCollectionCache.Any(a => a.Id != record.Id && a.IsItem == record.IsItem && a.Level == 0 && string.Equals(a.FullDescription, record.FullDescription, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        var copyFullDescription = record.FullDescription;
                        record.FullDescription = oldValue == null ? null : oldValue.ToString();
                        _appDataService.UpdateTraceItem(record);
                        if (rowHandle != -1)
                        {
                            ViewCore.RefreshDataRow(rowHandle);
                        }

                        _messageService.ShowError($"A trace with the description <b>'{copyFullDescription}'</b> already exists. " + Environment.NewLine + "Please use a unique description.",
                           "Error");
                        return;
                    }

                    if (DatabaseSource == DatabaseSource.Tsx)
                    {
                        // Renames are keyed by InitialTraceName, so repeated renames of one trace
                        // reuse a single entry holding the latest name.
                        var traceModifiedInfo = _traceModifiedInfoCollection.FirstOrDefault(a => a.TraceName == record.InitialTraceName);
                        if (traceModifiedInfo == null)
                        {
                            traceModifiedInfo = new TraceModifiedInfo(record.InitialTraceName, record.InitialExtensionName);
                            _traceModifiedInfoCollection.Add(traceModifiedInfo);
                        }

                        traceModifiedInfo.ModifedTraceName = record.FullDescription;
                        traceModifiedInfo.IsTraceNameModifed = true;
                    }
                }

                // An invalid record cannot stay selected. This keeps it out of the selected set
                // that export checks.
                var isValid = record.IsValid;
                if (record.IsSelected && !isValid)
                {
                    record.IsSelected = false;
                }
               
                // Every field branch that reaches here ends with a status recalculation and a
                // save.
                record.UpdateStatus();
                _appDataService.UpdateTraceItem(record);
                // A newly assigned quantity gets its extension reference and generic extension
                // variables only after the record has been saved, and its history is marked
                // incomplete again.
                if (isDimensionQuantityAssigned)
                {
                    _appDataService.UpdateExtensionReference(record);
                    _appDataService.AddGenericExtensionVariables(record);
                    record.UpdateAssignmentHistoryCompletedStatus(false);
                    if (ShowMapping && !DisableLoadingHistoryMappingDetails)
                    {
                        LoadHistoryMappingDetails(ViewCore.GetSelectedItems());
                    }
                }

                // For Tsx, a row with no fill, line or point style is redrawn explicitly when the
                // grid supplied its handle.
                if (rowHandle != -1 && DatabaseSource == DatabaseSource.Tsx)
                {
                    if (record.FillStyle == null && record.LineStyle == null && record.PointStyle == null)
                    {
                        ViewCore.RefreshDataRow(rowHandle);
                    }
                }

                // Not shown for Tsx. It fires when an assignment replaced a record that had
                // extension values, or when a quantity was unassigned. The flag limits it to one
                // warning until a caller resets it.
                if (!ExtensionDeletedWarningMessageDisplayed && DatabaseSource != DatabaseSource.Tsx
                                                              && (isDimensionQuantityAssigned && hadValidDimensionValues 
                                                                  || unassignDimensionQuantity))
                {
                    // The wait cursor is removed so the message box is shown with a normal cursor.
                    if (Mouse.OverrideCursor == Cursors.Wait)
                    {
                        Mouse.OverrideCursor = null;
                    }

                    _messageService.ShowWarning("Existing Extension mapping no longer applies. Mapping has been deleted", "Warning");
                    ExtensionDeletedWarningMessageDisplayed = true;
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
            }
        }

        /// <summary>
        /// Sets every record in collection to the same dimension quantity, passing each one through
        /// OnTraceRecordUpdated with its previous value. The loop runs synchronously on the calling
        /// thread.
        /// </summary>
        internal void UpdateTraceRecord(List<DimensionTraceInfo> collection, object cellObjValue,
            bool suppressWarning, bool randomizeRecord)
        {
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // Pumps pending messages so the wait cursor appears before the loop starts.
                System.Windows.Forms.Application.DoEvents();
                var isCancelRequested = false;

                // Cancelling only raises a flag. The loop checks it before each record, so the
                // record in progress always finishes.
                progressManager.OnCancelRequested += (s, e) => isCancelRequested = true;

                var totalCount = (collection.Count());
                progressManager.SetMaximumProgress(totalCount);

                // The progress dialog appears only above 50 records; for example, 51 records show
                // it and 50 do not.
                if (totalCount > 50)
                {
                    progressManager.BeginWaiting(false, true, "Updating Dimension Quantity...", 0, "Stop");
                }

                var iCount = 0;
                var task = new Action(() =>
                {
                    try
                    {
                        ExtensionDeletedWarningMessageDisplayed = false;
                        foreach (var item in collection)
                        {
                            // Restores the wait cursor when a warning inside OnTraceRecordUpdated
                            // has cleared it.
                            if (Mouse.OverrideCursor == null)
                            {
                                Mouse.OverrideCursor = Cursors.Wait;
                            }

                            if (isCancelRequested)
                            {
                                progressManager.ReportStatus("Stopping . . . ");
                                return;
                            }

                            var oldDimensionValue = item.DimensionQuantityRefId;
                            if (cellObjValue != null)
                            {
                                // The cell value is parsed through its string form, so "7" becomes
                                // 7. A non-numeric value throws, and the outer catch ends waiting
                                // and logs the error.
                                item.DimensionQuantityRefId = Convert.ToInt32(cellObjValue.ToString());
                            }
                            else
                            {
                                item.DimensionQuantityRefId = null;
                            }
                            OnTraceRecordUpdated("DimensionQuantityRefId", item, oldDimensionValue, suppressWarning, randomizeRecord);
                            // Progress is reported after every record, for example "3 of 120
                            // traces updated..".
                            if (++iCount > 0)
                            {
                                progressManager.ReportProgress(iCount);
                                progressManager.ReportStatus($"{iCount} of {totalCount} traces updated..");
                            }
                        }
                    }
                    finally
                    {
                        // Reset after the batch so a later single edit can show the extension
                        // warning again.
                        ExtensionDeletedWarningMessageDisplayed = false;
                    }
                });
                task();
                progressManager.EndWaiting();
            }
            catch (Exception ex)
            {
                progressManager.EndWaiting();
                _logger.LogError(ex);
            }
            finally

            {
                // The cursor is restored whether the batch finished, was cancelled or failed.
                Mouse.OverrideCursor = null;
            }
        }

       
    }
}
