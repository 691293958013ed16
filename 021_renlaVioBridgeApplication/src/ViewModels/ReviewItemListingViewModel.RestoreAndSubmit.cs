/*
 * Restores the expanded rows of the review-item tree after it is rebuilt, and runs the bulk
 * submission of modified assignments for the review-item listing.
 * RestoreExpandedNodeCollectionView picks one of four cached key sets from the selected hierarchy
 * and the user-id display option. It finds the matching rows on a worker thread and sends each
 * expand or collapse to the UI dispatcher. ProcessAllNodes either clears the selection and queues
 * SubmitModifiedAssignments at idle priority, or runs the fully automatic path.
 * SubmitModifiedAssignments gathers the modified-assignment nodes, asks about truncation and code
 * changes through dialogs, submits them inside an estimate bulk-takeoff session with progress
 * reporting, then refreshes the listing and reports the counts.
 */
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace renlaVio.Bridge.Application.ViewModels
{
    #region Review Item listing
    /// <summary>
    /// Handler for ReviewItem listing
    /// </summary>
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region Events
        /// <summary>
        /// Re-expands the rows whose keys were cached before the tree was rebuilt. The lookup runs
        /// on a thread-pool thread, while each ExpandTreeListRowData or CollapseAll call is sent
        /// synchronously to the UI dispatcher, so rows are expanded one at a time in cache order.
        /// If the tree view is null or empty nothing happens; if the chosen cache is null or empty
        /// the whole tree is collapsed instead.
        /// </summary>
        public async Task RestoreExpandedNodeCollectionView()
        {
            // Set for the whole restore and cleared in finally, so the flag never stays raised
            // after a lookup or view call throws.
            _restoringExpandedNodes = true;
            try
            {
                await Task.Run(() =>
                {
                    // The selected hierarchy value is cast to the enum. TakeoffObjectFirst matches
                    // level-1 rows by TkoKey; any other value matches them by ResourceKey.
                    ResourcrenlaVioDisplayHierarchy resourcrenlaVioDisplayHierarchy = (ResourcrenlaVioDisplayHierarchy) SelectedReviewItemHierarchy;
                    if (ReviewItemNodeCollectionView != null && ReviewItemNodeCollectionView.Any())
                    {
                        if (resourcrenlaVioDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                        {
                            // With user ids shown, the user-id variant of the cache is used. Each
                            // cached key is tried first as a row key and then as a user id.
                            if (DisplayUserIdInReviewItemHierarchyUserId)
                            {
                                if ((_expandedUserIdTakeoffObjectNodeCollectionCache != null) && 
                                    (_expandedUserIdTakeoffObjectNodeCollectionCache.Any()))
                                {
                                    foreach (var item in _expandedUserIdTakeoffObjectNodeCollectionCache)
                                    {
                                        // Prefer a real (non-dummy) level-1 row whose
                                        // takeoff-object key equals the cached value.
                                        ReviewItemNodeDto reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                            (reviewItem => (reviewItem.IsDummy == false && reviewItem.Level == 1 && reviewItem.TkoKey == item));
                                        if (reviewItemNodeDto == null)
                                        {
                                            // Fallback: a level -1 row whose UserId equals the
                                            // cached value, so user-id group rows are restored
                                            // from the same cache. A key matching neither row is
                                            // skipped.
                                            reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                                (reviewItem => (reviewItem.Level == -1 && reviewItem.UserId == item));
                                        }
                                        if (reviewItemNodeDto != null)
                                        {
                                            // Invoke blocks this worker thread until the row has
                                            // been expanded on the UI thread, because WPF controls
                                            // may only be touched from the thread that owns them.
                                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                            {
                                                ViewCore.ExpandTreeListRowData(reviewItemNodeDto,false);
                                            });
                                        };
                                    }
                                }
                                else
                                {
                                    // No cached keys for this hierarchy means nothing was
                                    // expanded, so the tree is collapsed to match. The return only
                                    // leaves the lambda; finally still resets the flag.
                                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        ViewCore.CollapseAll();
                                    });
                                    return;
                                }
                            }
                            else
                            {
                                // Same lookup as above, but it uses the cache kept for when user
                                // ids are hidden.
                                if ((_expandedTakeoffObjectNodeCollectionCache != null) &&
                                 (_expandedTakeoffObjectNodeCollectionCache.Any()))
                                {
                                    foreach (var item in _expandedTakeoffObjectNodeCollectionCache)
                                    {
                                        ReviewItemNodeDto reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                            (reviewItem => (reviewItem.IsDummy == false && reviewItem.Level == 1 && reviewItem.TkoKey == item));
                                        if (reviewItemNodeDto == null)
                                        {
                                            reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                                (reviewItem => (reviewItem.Level == -1 && reviewItem.UserId == item));
                                        }
                                        if (reviewItemNodeDto != null)
                                        {
                                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                            {
                                                ViewCore.ExpandTreeListRowData(reviewItemNodeDto,false);
                                            });
                                        }
                                    }
                                }
                                else
                                {
                                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        ViewCore.CollapseAll();
                                    });
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (DisplayUserIdInReviewItemHierarchyUserId)
                            {
                                // Resource-first hierarchy: level-1 rows are matched on
                                // ResourceKey instead of TkoKey, with the same user-id fallback.
                                if (_expandedUserIdResourceNodeCollectionCache != null &&
                                    _expandedUserIdResourceNodeCollectionCache.Any())
                                {
                                    foreach (var item in _expandedUserIdResourceNodeCollectionCache)
                                    {
                                        ReviewItemNodeDto reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                            (reviewItem => (reviewItem.IsDummy == false && reviewItem.Level == 1 && reviewItem.ResourceKey == item));
                                        if (reviewItemNodeDto == null)
                                        {
                                            reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                                (reviewItem => (reviewItem.Level == -1 && reviewItem.UserId == item));
                                        }
                                        if (reviewItemNodeDto != null)
                                        {
                                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                            {
                                                ViewCore.ExpandTreeListRowData(reviewItemNodeDto, false);
                                            });
                                        }
                                    }
                                }
                                else
                                {
                                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        ViewCore.CollapseAll();
                                    });
                                    return;
                                }
                            }
                            else
                            {
                                // Resource cache used when user ids are hidden.
                                if (_expandedResourceNodeCollectionCache != null && _expandedResourceNodeCollectionCache.Any())
                                {
                                    foreach (var item in _expandedResourceNodeCollectionCache)
                                    {
                                        ReviewItemNodeDto reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                            (reviewItem => (reviewItem.IsDummy == false && reviewItem.Level == 1 && reviewItem.ResourceKey == item));
                                        if (reviewItemNodeDto == null)
                                        {
                                            reviewItemNodeDto = ReviewItemNodeCollectionView.FirstOrDefault
                                                (reviewItem => (reviewItem.Level == -1 && reviewItem.UserId == item));
                                        }
                                        if (reviewItemNodeDto != null)
                                        {
                                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                            {
                                                ViewCore.ExpandTreeListRowData(reviewItemNodeDto, false);
                                            });
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty cache collapses the tree. This is the last branch,
                                    // so no return is needed.
                                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        ViewCore.CollapseAll();
                                    });
                                }
                            }
                        }
                    }
                });
            }
            finally
            {
                _restoringExpandedNodes = false;
            }
        }
        /// <summary>
        /// Entry point for processing every node automatically. IsProcessingInAutoMode is raised at
        /// the start and lowered in finally, even when the chosen path throws.
        /// </summary>
        private async void ProcessAllNodes()
        {
            try
            {
                _shellService.IsProcessingInAutoMode = true;
                // Either a modified-assignment view or a custom root mode sends the work through
                // SubmitModifiedAssignments; every other mode goes to the fully automatic submit.
                if ((_shellService.AssignmentViewOperationMode == AssignmentViewOperationMode.ModifiedAssignment) ||
                    (_shellService.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Custom))
                {
                    // The selected collection, selected item, focused nodes and custom selection
                    // are all cleared before submitting, so no row stays selected while the
                    // listing is refreshed.
                    _selectedReviewItemNodeCollection?.Clear();
                    SelectedReviewItem = null;
                    ViewCore.ClearFocusedNodes(true);
                    ViewCore.SetFocusForSelectedNodes(false, null);
                    ViewCore.ClearCustomSelection(false);

                    // The submit is queued on the current thread's dispatcher at ContextIdle
                    // priority. It therefore runs after pending input, render and background work,
                    // which lets the view apply the cleared selection first.
                    await Dispatcher.CurrentDispatcher.BeginInvoke(new Action(async () =>
                    {
                        await SubmitModifiedAssignments();
                    }), DispatcherPriority.ContextIdle);
                    return;
                }
                else
                {
                    SubmitFullyAutomaticAssignments();
                }
            }
            finally
            {
                _shellService.IsProcessingInAutoMode = false;
            }
        }

        /// <summary>
        /// Submits every cached node of type ModifiedAssignment in one estimate bulk-takeoff
        /// session. It returns early without changes when there are no such nodes or when a dialog
        /// answer cancels. Only EstimateEngineException is caught and shown. Any other exception
        /// propagates after finally has closed the progress window, ended bulk mode and ended the
        /// waiting state.
        /// </summary>
        private async Task SubmitModifiedAssignments()
        {
            IProgressManager progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            Int32 failedAssignmentCount = 0;
            
            //SP1- Bulk Optimization Changes
            IEstimateContext estimate = null;
            EstimateLockInfo estimateLock = null;
            // Stays empty until a progress window is opened; both cleanup blocks use it to tell
            // whether a window is still open.
            Guid estimateProgressbarWindowGuid = Guid.Empty;
            EstimateProgressWindow estimateProgressbarWindowOptions = new EstimateProgressWindow()
            {
                Title = "Please wait . .",
                Heading = "renlaVio Bridge Update in Progress",
                PercentCompleteIndeterminate = false
            };
            try
            {
                // Nodes are taken from the values of the node cache, filtered to the
                // ModifiedAssignment type.
                List<ReviewItemNodeDto> reviewItemNodeCollection = _reviewItemNodeCollectionCache.Where(a => a.Value.ReviewItemType == ReviewItemType.ModifiedAssignment).Select(a => a.Value).ToList();

                if (!reviewItemNodeCollection.Any())
                {
                    return;
                }

                // Default is no truncation. A missing setting leaves it false, and an unparsable
                // value also yields false, because TryParse sets its out value to false on
                // failure.
                bool truncateAllowed = false;
                var bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
                if (!string.IsNullOrEmpty(bridgeSettings.User.Get("TruncateWBSInFullAutoMode")))
                {
                    Boolean.TryParse(bridgeSettings.User.Get("TruncateWBSInFullAutoMode"), out bool truncateWbsInFullAut0);
                    truncateAllowed = truncateWbsInFullAut0;
                }
                bool continueSubmitOperation = true;

                // When the warning is enabled, the dialog answer replaces the stored setting. Yes
                // allows truncation, Change cancels the whole submit, and any other answer or a
                // null result continues without truncation.
                if (BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInFullAuto)
                {
                    var messageService = ServiceLocator.Current.GetInstance<IModalDialogService>();
                    var viewModel = ServiceLocator.Current.GetInstance<FullAutoWarningDialogViewModel>();
                    messageService.ShowDialog(viewModel.View as IFullAutoWarningDialog, viewModel, resultDialog =>
                    {
                        truncateAllowed = false;
                        if (resultDialog != null)
                        {
                            if (resultDialog.Result == FullAutoWarningResult.Yes)
                            {
                                truncateAllowed = true;
                            }
                            else if (resultDialog.Result == FullAutoWarningResult.Change)
                            {
                                continueSubmitOperation = false;
                            }
                        }
                    });
                }

                // This check, and the one after the attributes dialog, read flags written inside
                // the dialog callbacks. They rely on each callback having run before ShowDialog
                // returns.
                if (!continueSubmitOperation)
                {
                    return;
                }

                // Code-change preferences are looked up by the estimating system id of the current
                // estimate.
                AutoChangeCodePreference autoChangeCodePreference = bridgeSettings.GetAutoChangeCodePreference(BridgeContext.Instance.Bridge.Estimate.EstSystemId);
                AutoChangeCodePreferenceDto stdItemChangeCodePreference = new AutoChangeCodePreferenceDto();

                // The estimate context stays null unless the bridge, its estimate and that
                // estimate's context are all present.
                if ((BridgeContext.Instance.Bridge != null) &&
                (BridgeContext.Instance.Bridge.Estimate != null) &&
                (BridgeContext.Instance.Bridge.Estimate.EstimateContext != null))
                {
                    estimate = BridgeContext.Instance.Bridge.Estimate.EstimateContext;
                }

                // The attributes dialog is offered only when the estimate supports assembly
                // takeoff and at least one preference field is active. Otherwise an empty
                // AutoChangeCodePreferenceDto is submitted.
                if ((estimate != null) && estimate.IsAssemblyTakeoffSupported() &&
                    (autoChangeCodePreference != null) && (autoChangeCodePreference.IsAnyFieldActive()))
                {
                    stdItemChangeCodePreference = new AutoChangeCodePreferenceDto();

                    if (_reviewItemNodeCollectionCache.Any(a => a.Value.ReviewItemType == ReviewItemType.ModifiedAssignment))
                    {
                        var viewModel = ServiceLocator.Current.GetInstance<UpdateAssignmentAttributesViewModel>();
                        var messageService = ServiceLocator.Current.GetInstance<IModalDialogService>();
                        viewModel.Init(autoChangeCodePreference);
                        messageService.ShowDialog(viewModel.View as IUpdateAssignmentAttributesView, viewModel, resultDialog =>
                        {
                            // Any result other than OK, including null, cancels the submit. OK
                            // replaces the preference with the one edited in the dialog.
                            continueSubmitOperation = false;
                            if (resultDialog != null)
                            {
                                if (resultDialog.Result == UpdateAssignmentAttributesResult.OK)
                                {
                                    continueSubmitOperation = true;
                                    stdItemChangeCodePreference = resultDialog.AutoChangeCodePreference;
                                }
                            }

                        });
                    }
                }

                //SP1 - Auto Change WBS and CSI Codes
                if (!continueSubmitOperation)
                {
                    return;
                }

                // Progress counts assignments, not nodes. For example, five nodes on assignments
                // 7, 7, 8, 9, 9 give a maximum of 3 and the text "Updating assignment 0 of 3".
                Int32 assignmentCount = reviewItemNodeCollection.Select(a => a.AssignmentId).Distinct().Count();

                progressManager.SetMaximumProgress(assignmentCount);
                progressManager.BeginWaiting(false, true,
                string.Format("Updating assignment {0} of {1}", 0, assignmentCount),
                0, "Stop");
                
                var assignmentManager = new AssignmentManager { InAutoSubmissionMode = true };

                //SP1- Bulk Optimization Changes
                estimateLock = estimate.InitiateBulkTakeoffMode();

                // Bulk takeoff mode is entered before submitting, and the returned lock is kept
                // for EndBulkTakeoffMode. The estimate's own progress window is opened only when
                // the lock reports OpenEstimate.
                if (estimateLock.OpenEstimate)
                {
                    estimateProgressbarWindowGuid = estimate.OpenProgressWindow(estimateProgressbarWindowOptions);
                }

                // Whichever source set it, the setting or the warning dialog, the truncation
                // decision reaches the manager inside the preference object.
                stdItemChangeCodePreference.TruncateAllowed = truncateAllowed;
                // The manager returns the success count and outputs the failed count and the error
                // info. Its callback copies each status message and percentage into the estimate's
                // progress window.
                var successCount = assignmentManager.SubmitModifiedAssignments(reviewItemNodeCollection, stdItemChangeCodePreference, out var modifiedAssignmentAutoSubmisstionErrorInfo, out failedAssignmentCount, progressManager,
                    (statusMessage, progressPercentage) =>
                    {
                        // Checked again here because no window was opened when OpenEstimate is
                        // false.
                        if (estimateLock.OpenEstimate)
                        {
                            estimateProgressbarWindowOptions.Detail = statusMessage;
                            estimate.UpdateProgressWindow(estimateProgressbarWindowGuid, estimateProgressbarWindowOptions);
                            estimateProgressbarWindowOptions.PercentComplete = progressPercentage;
                        }
                    });
                progressManager.EndWaiting();

                //SP1- Bulk Optimization Changes
                if (estimateProgressbarWindowGuid != Guid.Empty)
                {
                    // The window is closed and bulk mode ended here, and the guid and lock are
                    // cleared, so the finally block does neither a second time. The listing is
                    // refreshed only after the estimate has left bulk mode.
                    estimate.CloseProgressWindow(estimateProgressbarWindowGuid);
                    estimateProgressbarWindowGuid = Guid.Empty;
                }
                if ((estimate != null) && (estimateLock != null))
                {
                    estimate.EndBulkTakeoffMode(estimateLock);
                    estimateLock = null;
                }

                // IsBusy covers the reload of the listing and the application of the error info
                // that the manager returned.
                IsBusy = true;
                await Refresh();
                _modifiedAssignmentAutoSubmissionErrorInfo = modifiedAssignmentAutoSubmisstionErrorInfo;
                UpdateModifiedAssignmentAutoSubmissionErrorInfo(_modifiedAssignmentAutoSubmissionErrorInfo);
                IsBusy = false;

                // All succeeded: an info box is shown, the item field schema is reloaded and the
                // unmodified assignments are shown. A mix: E093 is appended to the success count.
                // All failed: E094 is shown. With zero successes and zero failures, no message
                // appears.
                if (successCount > 0 && failedAssignmentCount == 0)
                {
                    // The override cursor is cleared before each message box, so no wait cursor is
                    // left over it.
                    Mouse.OverrideCursor = null;
                    //Refresh Item Detail Schema property for modified standard items in BridgeContext instance as Assignment Manager submit updated standard item in user settings only.
                    BridgeContext.Instance.RefreshItemFieldSchemaCollection();
                    var message = string.Format("{0} assignments updated successfully", successCount);
                    _messageService.ShowInformation(System.Windows.Application.Current.MainWindow, message, "Info", false, MessageBoxButton.OK);
                    await ShowUnModifiedAssignments();
                }
                else if (successCount > 0 && failedAssignmentCount != 0)
                {
                    Mouse.OverrideCursor = null;
                    var message = string.Format("{0}{1}{2}", string.Format("{0} assignments updated successfully", successCount),
                        Environment.NewLine, Messages.E093);
                    _messageService.ShowWarning(System.Windows.Application.Current.MainWindow, message, "Warning", false, "", MessageBoxButton.OK, false, true);
                }
                else if (successCount == 0 && failedAssignmentCount != 0)
                {
                    Mouse.OverrideCursor = null;
                    _messageService.ShowWarning(System.Windows.Application.Current.MainWindow, Messages.E094, "Warning", false, "", MessageBoxButton.OK, false, true);
                }
            }
            catch (EstimateEngineException e)
            {
                // Engine errors are logged and shown in an error box; the finally block still
                // releases the progress window and bulk mode.
                _logger.LogError(e);
                _messageService.ShowError(System.Windows.Application.Current.MainWindow, e.Message, "Error", false, MessageBoxImage.Error, MessageBoxButton.OK);
            }
            finally
            {
                //SP1- Bulk Optimization Changes
                if (estimateProgressbarWindowGuid != Guid.Empty)
                {
                    // The guid or the lock is still set here only if an exception was thrown
                    // before the normal cleanup cleared them.
                    estimate.CloseProgressWindow(estimateProgressbarWindowGuid);
                }
                if ((estimate != null) && (estimateLock != null))
                {
                    estimate.EndBulkTakeoffMode(estimateLock);
                }
                // EndWaiting runs on every exit, including the early returns made before
                // BeginWaiting and the normal path that has already called it once.
                progressManager.EndWaiting();
            }
        }
        #endregion
    }
    #endregion
}
