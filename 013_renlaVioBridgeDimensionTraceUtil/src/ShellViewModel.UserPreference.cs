/*
 * Applies the mapping and format changes the user confirmed in the user preference dialog to every
 * eligible stored trace item, reporting progress and allowing cancellation. The handler reads the
 * dialog's view model, pushes each removal, addition and format update through _appDataService
 * item by item, and counts successes and failures. Secondary trace items left with no assignments
 * are collected during the loop and deleted only after the summary message, both from storage and
 * from the cached and visible collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Infrastructure;
using CommonServiceLocator;
using Microsoft.Win32;
using Newtonsoft.Json;
using renlaVio.Bridge.DimensionTraceUtility.Properties;
using DevExpress.Xpf.Core.ConditionalFormatting;
using System.Data;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region event handlers

        /// <summary>
        /// Runs when the preference dialog closes; nothing is saved unless the dialog returned
        /// true, some mapping list is non-empty or a format update was requested, and the change is
        /// not limited to new traces.
        /// </summary>
        private void UserPreferenceViewModel_OnFinish(object sender, EventArgs e)
        {
            //save the changes
            var view = ((IUserPreferenceView) sender);
            // The dialog's DataContext is cast straight to UserPreferenceViewModel, so a view
            // bound to another type throws here.
            var viewModel = ((UserPreferenceViewModel)view.DataContext);

            if (view.DialogResult.HasValue && view.DialogResult.Value)
            {
                //extension variable/item variable mapping changes
                if ((viewModel.RemovedAutoItemVariableMapping.Any() 
                    || viewModel.NewAutoItemVariableMapping.Any())
                    || viewModel.RemovedAutoResourceVariableMapping.Any() 
                    || viewModel.NewAutoResourceVariableMapping.Any()
                    || viewModel.UpdateExtensionVariableFormat)
                {
                    if (!viewModel.UpdateOnlyForNewTraces)
                    {
                        // An open history mapping window is closed before records change, because
                        // the details it shows would otherwise go stale.
                        if (System.Windows.Application.Current.Windows.OfType<HistoryMapping>().Any())
                        {
                            var historyMapping =
                                    System.Windows.Application.Current.Windows.OfType<HistoryMapping>().FirstOrDefault();

                            if (historyMapping != null)
                            {
                                historyMapping.Close();
                            }
                        }

                        //make sure that we wont do the default mapping
                        _abortDefaultMapping = true;

                        // Only top-level primary traces not in Error status are processed;
                        // secondary items are reached through their parent further down.
                        var items = _resourceCollectionCache.Where(a => a.Level == 0 
                            && a.IsSecondaryTraceItem == false 
                            && a.StatusId != (int)Status.Error).ToList();

                        var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();

                        int count = 0;
                        // The maximum is the item count, and the counter is bumped before each
                        // item's work, so the bar reaches the maximum as the last item starts.
                        progressManager.SetMaximumProgress(items.Count());
                        progressManager.ReportProgress(0);

                        var recordsUpdated = 0;
                        var recordsFailed = 0;

                        //this dialog will close when done or on cancelled
                        progressManager.BeginWaiting(false, true, "Saving records . . . ", 1000, "Stop");

                        bool result = false;
                        bool isCancelRequested = false;
                        // The cancel flag is only read at the top of each iteration, so the item
                        // in progress finishes before the loop stops.
                        progressManager.OnCancelRequested += delegate(object s, EventArgs ev) { isCancelRequested = true; };

                        string lastErrorMessage = string.Empty;

                        bool wasChange = false;                    
                        // Traces to delete are gathered here and removed only after the loop, so
                        // the collections being read are not changed mid-pass.
                        List<DimensionTraceInfo> toDelete = new List<DimensionTraceInfo>();

                        foreach (var item in items)
                        {
                            try
                            {
                                if (isCancelRequested) break;

                                // result becomes true as soon as any step for this item returns
                                // true; dbResult keeps its previous value when a step's list is
                                // empty.
                                result = false;
                                bool dbResult = false;

                                progressManager.ReportProgress(++count);

                                // remove old mapping
                                if (viewModel.RemovedAutoItemVariableMapping.Any())
                                {
                                    // Each call gets the item, the changed mappings and the
                                    // new-traces flag, and reports through its return value
                                    // whether it changed anything.
                                    dbResult = _appDataService.RemoveAutoItemVariableMapping(
                                        item,
                                        viewModel.RemovedAutoItemVariableMapping,
                                        viewModel.UpdateOnlyForNewTraces);
                                }

                                if (!result)
                                    result = dbResult;

                                // add new mapping
                                if (viewModel.NewAutoItemVariableMapping.Any())
                                {
                                    dbResult = _appDataService.AddAutoItemVariableMapping(
                                        item,
                                        viewModel.NewAutoItemVariableMapping,
                                        viewModel.UpdateOnlyForNewTraces);
                                }

                                if (!result)
                                    result = dbResult;

                                // remove old mapping
                                if (viewModel.RemovedAutoResourceVariableMapping.Any())
                                {
                                    dbResult = _appDataService.RemoveAutoResourceVariableMapping(
                                        item,
                                        viewModel.RemovedAutoResourceVariableMapping,
                                        viewModel.UpdateOnlyForNewTraces);
                                }

                                if (!result)
                                    result = dbResult;

                                // add new mapping
                                if (viewModel.NewAutoResourceVariableMapping.Any())
                                {
                                    dbResult = _appDataService.AddAutoResourceVariableMapping(
                                        item,
                                        viewModel.NewAutoResourceVariableMapping,
                                        viewModel.UpdateOnlyForNewTraces);
                                }

                                // Because result is still false here, dbResult is true only if
                                // AddAutoResourceVariableMapping ran and returned true, so
                                // secondary items are checked only when that step is the first to
                                // succeed for this item.
                                if (!result)
                                {
                                    result = dbResult;

                                    if (dbResult)
                                    {
                                        // Secondary traces of the current item are read back from
                                        // storage to see which of them lost all assignments.
                                        var secondaryTraceItems = _appDataService.GetAllSecondaryTraceItems(item.Id);

                                        foreach (var sec in secondaryTraceItems)
                                        {
                                            // Items with no assignment history at all are left
                                            // alone; only a history whose AssignList is null or
                                            // empty marks the item for deletion.
                                            if (sec.DimensionTraceInfo.AssignmentHistory == null)
                                            {
                                                continue;
                                            }

                                            if (sec.DimensionTraceInfo.AssignmentHistory.AssignList == null ||
                                                !sec.DimensionTraceInfo.AssignmentHistory.AssignList.Any())
                                            {
                                                toDelete.Add(sec.DimensionTraceInfo);
                                                wasChange = true;
                                            }
                                        }
                                    }
                                }

                                // The format update runs for every item when requested, whatever
                                // the earlier steps returned.
                                if (viewModel.UpdateExtensionVariableFormat)
                                {
                                    dbResult = _appDataService.UpdateExtensionVariableFormat(
                                        item,
                                        viewModel.UpdateOnlyForNewTraces);
                                }

                                if (!result)
                                    result = dbResult;

                                // An item counts as updated only if some step returned true and it
                                // has a DataType, so one that changed but lacks a DataType is
                                // counted in neither total.
                                if (result)
                                {
                                    if (item.DataType != null)
                                    {
                                        recordsUpdated++;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one item is logged and counted but does not stop
                                // the loop; only the last error text is kept for the summary.
                                lastErrorMessage = ex.Message;
                                recordsFailed++;
                                _logger.LogError(ex);
                            }
                        }
                        // The waiting dialog is closed before any message box so the two never
                        // overlap.
                        progressManager.EndWaiting();

                        // Mapping details are reloaded for the current selection when the mapping
                        // panel is shown, replacing the window closed earlier.
                        if (ShowMapping)
                        {
                            if (CurrentResourceItem != null)
                            {
                                LoadHistoryMappingDetails(ViewCore.GetSelectedItems());
                            }
                        }

                        // Success is reported only if nothing failed; mixed results give a warning
                        // with the count and the last error. When nothing was updated and nothing
                        // failed, for example after an early cancel, no message appears.
                        if (recordsUpdated > 0 && recordsFailed == 0)
                        {
                            _messageService.ShowInformation(null, string.Format("{0} records updated successfully.", recordsUpdated), "Info", false, MessageBoxButton.OK);
                        }
                        else if (recordsUpdated > 0 && recordsFailed > 0)
                        {
                            var message = string.Format("{0} records updated successfully.", recordsUpdated) + Environment.NewLine +
                            Environment.NewLine +
                            "There was an error when updating one or more records." + Environment.NewLine + lastErrorMessage;

                            _messageService.ShowWarning(message, "Warning", "", false);
                        }
                        else if (recordsFailed > 0)
                        {
                            _messageService.ShowWarning("There was an error when updating the records." + Environment.NewLine + lastErrorMessage, "Warning", "", false);
                        }

                        //remove update if any
                        if (wasChange)
                        {
                            foreach (var trace in toDelete)
                            {
                                _resourceCollectionCache.Remove(trace);
                                // Each queued trace leaves the cache first, then storage, and is
                                // then looked up by Id in the visible collection, since that list
                                // may hold a different instance.
                                _appDataService.DeleteTraceItem(trace);

                                var itemToRemove = CurrentResourceItemCollectionView.FirstOrDefault(a => a.Id == trace.Id);
                                if (itemToRemove != null)
                                    CurrentResourceItemCollectionView.Remove(itemToRemove);
                            }

                            // One change notification after all removals refreshes the bound grid
                            // once instead of once per trace.
                            RaisePropertyChanged(() => CurrentResourceItemCollectionView);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
