/*
 * Handles the shell's mapping actions: adding a layer, confirming exit, opening the preference,
 * about and mapping dialogs, and loading assignment history for default mapping.
 * ShowHistoryMappingWindow either toggles an open mapping window or opens a single-record or
 * group-edit dialog based on the grid selection, then calls LoadHistoryMappingDetails, which
 * publishes the chosen record and the whole selection on the message bus. ApplyDefaultMapping
 * loads history for cached top-level records on a background task and sets _abortDefaultMapping
 * when finished, after which the public list overload stops forwarding to the debounced action.
 * ApplyDefaultMappingWithProgressBar loads history on the calling thread, with a cancellable
 * progress display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region internal methods
        /// <summary>
        /// A null or empty layer name returns without touching the record. Otherwise the record
        /// takes the name even when AddLayer returns null, and the layer list only grows when a
        /// Layer object comes back.
        /// </summary>
        internal void SaveNewLayer(DimensionTraceInfo record, string layer)
        {
            if (string.IsNullOrEmpty(layer))
                return;
            var layerInfo = ReferenceDataService.AddLayer(layer);
            record.Layer = layer;
            if (layerInfo != null)
            {
                LayerCollection.Add(layerInfo);
                // Rebuilds the list ordered by Desc and assigns it to the property, so adding "B"
                // to [A, C] yields [A, B, C].
                LayerCollection = new ObservableCollection<Layer>(LayerCollection.OrderBy(a => a.Desc));
            }
        }
        internal bool CanExit()
        {
            try
            {
                // Answering No makes ShowWarning return false, which cancels the exit and leaves
                // everything open.
                if (!_messageService.ShowWarning(this, "Are you sure you want to exit? \n\nNote the utility does not 'save' your work. You must EXPORT any work you’ve done since the utility will start fresh each time. \nExport your work to save it and keep track of where you stop. Continue working from there the next time you start the utility. \nAny multiple IMPORTS into Dimension will simply add or update the information already there. \n\nSee the User Guide under HELP for more information.", "Warning", false, "", MessageBoxButton.YesNo))
                    return false;
                // Layout and configuration are saved before the database is closed, and the loaded
                // flag is cleared after the close.
                base.ViewCore.SaveLayout();
                this.ApplicationConfigService.Save();
                _standardDbContext.Close();
                _standardDbContext.IsDatabaseLoaded = false;
                return true;
            }
            catch (Exception ex)
            {
                // A failure during shutdown is only logged, and true is still returned so it never
                // blocks the exit.
                _logger.LogError(ex);
                return true;
            }
        }
        void ShowUserPreferenceWindow()
        {
            // Preferences need a loaded database; otherwise only an error message is shown.
            if (!_standardDbContext.IsDatabaseLoaded)
                _messageService.ShowError("Cannot edit user preference. Please select the SAGE database and try again.", "Error");
            else
            {
                UserPreferenceViewModel viewModel = ServiceLocator.Current.GetInstance<UserPreferenceViewModel>();
                IUserPreferenceView view = viewModel.View as IUserPreferenceView;
                _dialogService.ShowDialog<UserPreferenceViewModel>(view, viewModel, data =>
                {
                });
            }
        }
        void RequestGroupEdit()
        {
            this.ShowHistoryMappingWindow();
        }
        /// <summary>
        /// Acts as a toggle: if a mapping window is open and ShowMapping is false it is closed; if
        /// ShowMapping is true it is brought forward; if none is open a new one is created.
        /// </summary>
        void ShowHistoryMappingWindow()
        {
            var isWindowOpen = false;
            foreach (Window item in System.Windows.Application.Current.Windows)
            {
                // The plain mapping window is looked for first, and the group-edit window only
                // when the first search finds nothing.
                if (string.Equals(item.Title, "Bridge Mapping", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (this.ShowMapping)
                    {
                        item.Activate();
                        isWindowOpen = true;
                        break;
                    }

                    // Closing returns at once, so neither a new window is opened nor are details
                    // loaded.
                    item.Close();
                    return;

                }

            }
            if (!isWindowOpen)
            {
                foreach (Window item in System.Windows.Application.Current.Windows)
                {
                    if (string.Equals(item.Title, "Bridge Mapping - Edit Group", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (this.ShowMapping)
                        {
                            item.Activate();
                            isWindowOpen = true;
                            break;
                        }
                        item.Close();
                        return;
                    }
                }

            }

            if (!isWindowOpen)
            {
                var selectedItems = base.ViewCore.GetSelectedItems();
                // True when exactly one non-secondary (parent) item is selected, e.g. one parent
                // plus its two secondary trace items.
                var isSingleParentItem= selectedItems.Count(a => a.IsSecondaryTraceItem == false) == 1;
                // Several items with zero or several parents reach the dialog choice below; one
                // item, or one parent with its secondaries, opens the single-record view in the
                // else branch.
                if (selectedItems.Count() > 1 && !isSingleParentItem)
                {
                    // A selection holding an error record, or made only of secondary items, opens
                    // the single-record view; otherwise, e.g. three parents with no errors, the
                    // modal group editor gets the parent items only.
                    var record = selectedItems.FirstOrDefault(a => a.StatusId == (int)Status.Error);
                    var isMultipleItemsSelected = selectedItems.Count() > 1 && (selectedItems.All(a => a.IsSecondaryTraceItem));
                    if (record != null || isMultipleItemsSelected || isSingleParentItem)
                    {
                        var viewModel = ServiceLocator.Current.GetInstance<HistoryMappingViewModel>();
                        IHistoryMappingView view = viewModel.View as IHistoryMappingView;
                        _dialogService.Show<HistoryMappingViewModel>(view, viewModel, data =>
                        {
                        });
                    }
                    else if (record == null)
                    {
                        var viewModel = ServiceLocator.Current.GetInstance<HistoryGroupMappingViewModel>();
                        IHistoryGroupMappingView view = viewModel.View as IHistoryGroupMappingView;
                        List<DimensionTraceInfo> dimensionTraceInfos = base.ViewCore.GetSelectedItems().Where(a => a.IsSecondaryTraceItem == false).ToList<DimensionTraceInfo>();
                        viewModel.ActivateGroupEditMode(dimensionTraceInfos, _currentResourceType);
                        _dialogService.ShowDialog<HistoryGroupMappingViewModel>(view, viewModel, data =>
                        {
                        });
                    }
                }
                else
                {
                    var viewModel = ServiceLocator.Current.GetInstance<HistoryMappingViewModel>();
                    IHistoryMappingView view = viewModel.View as IHistoryMappingView;
                    _dialogService.Show<HistoryMappingViewModel>(view, viewModel, data =>
                    {
                    });
                }
                // Tells listeners the current resource type once a window has been opened.
                _messageBusService.SendMessage<ResourceType>("CurrentResourceTypeChanged", new NotificationEventArgs<ResourceType>(_currentResourceType));
            }
            // Runs both when a window was just opened and when an existing one was activated.
            if (CurrentResourceItem != null)
            {
                LoadHistoryMappingDetails(base.ViewCore.GetSelectedItems());
            }
        }
        /// <summary>
        /// Does nothing while ShowMapping is false. A null selection becomes an empty list, so the
        /// final message always carries a collection.
        /// </summary>
        internal void LoadHistoryMappingDetails(IEnumerable<DimensionTraceInfo> selectedItems)
        {
            try
            {
                if (!this.ShowMapping)
                    return;
                if (selectedItems == null)
                {
                    selectedItems = new List<DimensionTraceInfo>();
                }
                var countOfTotalItems = selectedItems.Count();
                var countOfSelectedItems = selectedItems.Count(a => a.IsSecondaryTraceItem == false);
                var isMultipleItemsSelected = selectedItems.Count() > 1 && (selectedItems.All(a => a.IsSecondaryTraceItem));
                DimensionTraceInfo recordToOpen = null;
                if (CurrentResourceItem == null)
                {
                    recordToOpen = null;
                }
                else
                    if ((countOfTotalItems == 0 || countOfSelectedItems > 1) || isMultipleItemsSelected)
                {
                    recordToOpen = null;
                    _messageBusService.SendMessage<DimensionTraceInfo>("LoadHistoryMappingDetails", new NotificationEventArgs<DimensionTraceInfo>(recordToOpen));
                }
                else if (countOfTotalItems > 1)
                {
                    recordToOpen = selectedItems.FirstOrDefault(a => a.IsSecondaryTraceItem == false);
                    _messageBusService.SendMessage<DimensionTraceInfo>("LoadHistoryMappingDetails", new NotificationEventArgs<DimensionTraceInfo>(recordToOpen));
                }
                else
                {
                    // A single selected item is published as it is, whether or not it is
                    // secondary.
                    recordToOpen = selectedItems.FirstOrDefault();
                    _messageBusService.SendMessage<DimensionTraceInfo>("LoadHistoryMappingDetails", new NotificationEventArgs<DimensionTraceInfo>(recordToOpen));
                }

                // Sent in every path, including when CurrentResourceItem is null and no
                // single-record message went out.
                _messageBusService.SendMessage<IEnumerable<DimensionTraceInfo>>("LoadHistoryMultipleMappingDetails", new NotificationEventArgs<IEnumerable<DimensionTraceInfo>>(selectedItems));
            }
            catch (Exception ex)
            {
                // Any error is shown to the user rather than logged.
                _messageService.ShowError(ex.Message);
            }
        }
        #endregion internal methods
        #region private methods
        public void ShowAboutWindow()
        {
            AboutViewModel viewModel = ServiceLocator.Current.GetInstance<AboutViewModel>();
            IAboutView view = viewModel.View as IAboutView;
            // Show, not ShowDialog, so the About window does not block the shell.
            _dialogService.Show<AboutViewModel>(view, viewModel, data =>
            {
            });
        }
        void ApplyDefaultMapping()
        {
            // Clearing the flag enables the debounced overload while this run is in progress.
            _abortDefaultMapping = false;
            // The query is deferred, so it is enumerated on the worker thread: level 0, non-error
            // records, in Id order.
            var records = _resourceCollectionCache.Where(a => a.Level == 0 && !(a.StatusId == (int)Status.Error)).OrderBy(a => a.Id);
            Task.Factory.StartNew(() =>
            {
                foreach (var record in records)
                {
                    // Checked before each record, so setting the flag elsewhere stops the loop
                    // early.
                    if (_abortDefaultMapping)
                        break;
                    if (record.AssignmentHistory == null)
                    {
                        try
                        {
                            // Only records with no history yet and an IncompleteMapping status are
                            // loaded.
                            if (record.StatusId == (int)Status.IncompleteMapping)
                            {
                                _appDataService.LoadAssignmentHistory(record);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex);
                            // A failed record is marked Error and the loop carries on with the
                            // next one.
                            record.StatusId = (int)Status.Error;
                        }
                    }
                }
                // Marks the run finished, which makes ApplyDefaultMapping(list) return without
                // action.
                _abortDefaultMapping = true;
            });
        }
        bool CanApplyDefaultMapping()
        {
            // Needs auto mapping switched on, at least one non-empty item or resource variable
            // mapping collection, and a Sage database source.
            if (!this._applicationConfigService.GetAutoMappingActiveSetting())
                return false;
            else
                if (!_applicationConfigService.GetAutoItemVariableMappingCollection().Any() && !_applicationConfigService.GetAutoResourceVariableMappingCollection().Any())
                return false;
            if (DatabaseSource != DatabaseSource.Sage)
                return false;
            return true;
        }
        public void ApplyDefaultMapping(List<DimensionTraceInfo> data)
        {
            // Forwards only while a background run is active and a debounced action has been set
            // up.
            if (_abortDefaultMapping || null == _applyDefaultMappingDebouncedAction)
            {
                return;
            }
            _applyDefaultMappingDebouncedAction.Invoke(data);
        }
        /// <summary>
        /// Returns false when the user cancels or an exception occurs; a selection with no
        /// IncompleteMapping records returns true without any work.
        /// </summary>
        private bool ApplyDefaultMappingWithProgressBar(List<DimensionTraceInfo> selectedItems)
        {
            var requestCompleted = true;
            try
            {

                if (selectedItems.Any(a => a.StatusId == (int)Status.IncompleteMapping))
                {
                    IsBusy = true;
                    var progressManager = ServiceLocator.Current.GetInstance<System.Waf.Presentation.Services.IProgressManager>();
                    Mouse.OverrideCursor = Cursors.Wait;
                    // Pumps pending window messages so the wait cursor shows before the blocking
                    // loop starts.
                    System.Windows.Forms.Application.DoEvents();
                    bool isCancelRequested = false;
                    // The handler sets a captured flag that the loop checks before each record.
                    progressManager.OnCancelRequested += (s, e) =>
                    {
                        isCancelRequested = true;
                    };

                    string message = "The Sage Database is still loading in the background. " + Environment.NewLine + "The Export will automatically begin when loading has completed.";
                    var count = selectedItems.Count(a => a.StatusId == (int)Status.IncompleteMapping);
                    progressManager.SetMaximumProgress(count);
                    // The waiting dialog appears only above 10 records, so 11 pending records show
                    // it and 10 do not.
                    if (count > 10)
                        progressManager.BeginWaiting(false, true, message, 0, "Cancel Export");
                    // The loop runs on the calling thread through Invoke, not on a separate task.
                    Action action = () =>
                    {
                        int progress = 0;
                        foreach (var record in selectedItems.Where(a => a.StatusId == (int)Status.IncompleteMapping))
                        {
                            if (isCancelRequested)
                            {
                                requestCompleted = false;
                                break;
                            }
                            if (record.AssignmentHistory == null)
                            {
                                try
                                {
                                    if (record.StatusId == (int)Status.IncompleteMapping)
                                    {
                                        LoadAssignmentHistory(record);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed record is deselected and marked Error, so it drops
                                    // out of the IncompleteMapping set.
                                    record.IsSelected = false;
                                    _logger.LogError(ex);
                                    record.StatusId = (int)Status.Error;
                                }

                                // Progress counts only records that had no history; records
                                // already loaded are passed over without a report.
                                progress++;
                                if (progress > 0)
                                {
                                    progressManager.ReportProgress(progress);
                                }
                            }
                        }
                    };
                    action.Invoke();
                    progressManager.EndWaiting();

                }
            }
            catch (Exception ex)
            {
                requestCompleted = false;
                _logger.LogError(ex);
                _messageService.ShowError(ex.ToString());
            }
            finally
            {
                // Runs on success, cancel and failure alike, restoring the cursor and the busy
                // state.
                Mouse.OverrideCursor = null;
                IsBusy = false;
            }
            return requestCompleted;
        }
        /// <summary>
        /// Public wrapper over the data service call, used by the progress loop above.
        /// </summary>
        public void LoadAssignmentHistory(DimensionTraceInfo record)
        {
            _appDataService.LoadAssignmentHistory(record);
        }
        #endregion private methods
    }
}
