/*
 * Builds the review listing's nodes in the shared concurrent cache _reviewItemNodeCollectionCache,
 * keyed by each node's Key. AddProposedAssignmentNodes resolves a takeoff project and may stop
 * with a warning if the user forbids multiple full-auto mappings. On a worker thread it then reads
 * assignment history, loads existing assignments with progress reporting and gets a usage summary
 * of takeoff objects. It pairs history records with unused primary objects, drops pairs already
 * assigned and attaches linked secondary objects before caching. AddReviewAssignmentNodes merges
 * nodes from GetReviewAssignmentNodes into the same cache, patching existing entries instead of
 * replacing them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Presentation.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using renlaVio.Bridge.Core;
using System.Windows.Input;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Common.Properties;
using System.Runtime.CompilerServices;
using System.Windows;
using System.ComponentModel.Composition;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        /// <param name="historyType">AssignmentHistoryType</param>
        /// <param name="progressManager">IProgressManager</param>
        async Task AddProposedAssignmentNodes(AssignmentHistoryType historyType, IProgressManager progressManager = null, BridgrenlaVioProject tkoProject = null,bool isSuppressed= false)
        {
            try
            {
                // With no project argument the loader is awaited and a false result ends the
                // method; otherwise the argument becomes the shared field. Either way the field is
                // checked again below before use.
                if (tkoProject == null)
                {
                    var tkoProjectloaded = await LoadTkoProjectForAutoAssignment(isSuppressed);
                    if (!tkoProjectloaded) return;
                }
                else
                {
                    // The worker lambda and the history lookups below read this shared field, not
                    // the parameter.
                    _currentTkoProjectForAutoAssignment = tkoProject;
                }
                
                if (_currentTkoProjectForAutoAssignment == null) return;
                var estId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
                // The nullable preference is acted on only when it has a value and that value is
                // true; null or false skip the multiple-mapping check.
                if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto != null)
                    if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto.Value)
                    {
                        string errorMessage = string.Empty;
                        // The controller fills errorMessage through the out parameter, and it is
                        // formatted into the E102 warning.
                        if (_historyController.HasMultipleFullAutoMappings(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, estId,
                            _currentTkoProjectForAutoAssignment.TkoSystemId, out errorMessage))
                        {
                            // Busy state and the wait cursor are reset and pending messages are
                            // pumped, so the UI is idle before the warning appears and the method
                            // returns.
                            IsBusy = false;
                            System.Windows.Input.Mouse.OverrideCursor = null;
                            System.Windows.Forms.Application.DoEvents();
                            _messageService.ShowWarning(null,
                                string.Format(Messages.E102, errorMessage), "Warning");
                            return;
                        }
                    }

                // The history query, assignment loading and joins run on a thread-pool thread;
                // awaiting it means callers continue only after the nodes are cached.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    var assignmentHistoryResult = _estimateCacheService.GetCurrentAssignmentHistoryRecords(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId,
                    BridgeContext.Instance.Bridge.Estimate.EstSystemId, _currentTkoProjectForAutoAssignment.TkoSystemId);

                    // With no history records nothing can be proposed; when IsAutoRefreshRequired
                    // is set, the cache and listing are emptied so stale nodes do not remain.
                    if (!assignmentHistoryResult.Any())
                    {
                        if (IsAutoRefreshRequired)
                        {
                            if (_reviewItemNodeCollectionCache != null)
                            {
                                _reviewItemNodeCollectionCache.Clear();
                            }

                            Clear();
                        }


                        return;
                    }

                    // This local is captured by the progress callback below and lets it set the
                    // maximum only once.
                    var totalCountInitialized = false;

                    if (progressManager != null)
                    {
                        // The callback ignores reports until it sees a total over 200 and then
                        // sets the maximum once. After that it reports every progress value
                        // divisible by 50. Example: total 450 sets a maximum of 450, then 50, 100
                        // … 450 are reported and 37 is skipped. A total of 200 or less never sets
                        // the maximum, so nothing is reported.
                        _bridgeDataService.AssignmentLoadingEventPipe = delegate (int progress, int totalCount)
                        {
                            if (!totalCountInitialized)
                            {
                                if (totalCount > 200)
                                {
                                    progressManager.SetMaximumProgress(totalCount);
                                    totalCountInitialized = true;
                                }
                            }
                            else if (progress % 50 == 0)
                            {
                                progressManager.ReportProgress(progress);
                                progressManager.ReportStatus(
                                    "Loading existing assignments from Bridge database " + (progress) +
                                    " of " + (totalCount) + " . . . ");
                            }
                        };
                    }
                    // The load runs synchronously on this worker thread and drives the callback.
                    // Afterwards progress becomes indeterminate and the pipe is cleared, so later
                    // loads do not report into this manager.
                    _bridgeDataService.LoadAssignmentsToCache(BridgeContext.Instance.Bridge.BridgeId);
                    if (progressManager != null)
                    {
                        progressManager.SetIndeterminateProgress();
                    }
                    _bridgeDataService.AssignmentLoadingEventPipe = null;

                    var assignmentHelper = ServiceLocator.Current.GetInstance<AssignmentHelper>();
                    var tkoSummary = assignmentHelper.GetTkoUsageSummary(_currentTkoProjectForAutoAssignment, progressManager);
                    // The unused secondary objects are kept in a field; it is null when no summary
                    // is returned.
                    _unusedSecondaryTkoObjectCollection = tkoSummary?.UnusedSecondaryTkoCollection.ToList();

                    // Without unused primary objects no proposal can be formed, so the method ends
                    // with the cache unchanged.
                    if (tkoSummary == null || tkoSummary.UnusedPrimaryTkoCollection == null ||
                        !tkoSummary.UnusedPrimaryTkoCollection.Any()) return;

                    // from the AssignmentHistory results JOIN with unused Primary collection to form ReviewItem Nodes
                    var proposedAssignmentNodeQuery = from history in assignmentHistoryResult
                                                      join tko in tkoSummary.UnusedPrimaryTkoCollection on history.TakeoffObjectType equals tko.TkoTypeId
                                                      select new ReviewItemNodeDto(false)
                                                      {
                                                          // Every history record pairs with each unused
                                                          // primary object of the same takeoff type. For
                                                          // example, two records and three unused objects of
                                                          // one type yield six nodes. FullyAutomatic history
                                                          // maps to a full automatic review item, and any
                                                          // other history type maps to semi automatic.
                                                          AssignmentHistorySummary = history,
                                                          TakeoffSystemId = history.TakeoffSystemId,
                                                          EstSystemId = history.EstSystemId,
                                                          TakeoffObjectType = history.TakeoffObjectType,
                                                          IsItem = history.EstResourceType == ResourceType.Item,
                                                          ReviewItemType =
                                                              history.AssignmentHistoryType == AssignmentHistoryType.FullyAutomatic
                                                                  ? Common.ReviewItemType.FullAutomaticAssignment
                                                                  : Common.ReviewItemType.SemiAutomaticAssignment,
                                                          AssignmentHistoryType = history.AssignmentHistoryType,
                                                          EstResourceId = history.EstResourceId,
                                                          EstResourceDesc = history.EstResourceDesc,
                                                          EstResourceType = history.EstResourceType,
                                                          UserId = tko.CreatedBy,
                                                          TakeoffObject = tko
                                                      };
                    // leave out proposed assignments that are already assigned
                    var reducedReviewItemNodeQuery = from reviewItem in proposedAssignmentNodeQuery
                                                     join usedTko in tkoSummary.UsedPrimaryTkoCollection
                                            on new { id = reviewItem.TakeoffObject.TkoId, resourceId = reviewItem.EstResourceId, resourceType = reviewItem.EstResourceType, reviewItem.TakeoffObject.TkoTypeId }
                                     equals new { id = usedTko.TkoId, resourceId = usedTko.ResourceId, resourceType = usedTko.ResourceType, usedTko.TkoTypeId }
                                     into ps
                                                     from usedTko in ps.DefaultIfEmpty()
                                                     where usedTko == null
                                                     select reviewItem;
                    // The list starts empty and is replaced only if a handler of this message
                    // invokes the callback. The loop uses whatever the variable holds when it
                    // starts.
                    var unusedSecondaryTkoCollection = new List<BridgeAssignmentTakeoffObject>();

                    _messageBusService.SendMessage<bool, List<BridgeAssignmentTakeoffObject>>(
                            "GetUnusedSecondaryTkoCollection",
                            new NotificationEventArgs<bool, List<BridgeAssignmentTakeoffObject>>(
                                "GetUnusedSecondaryTkoCollection",
                                true, _ => { unusedSecondaryTkoCollection = _; }));

                    // The queries are lazy, so both joins execute here. Each remaining node's
                    // secondaries are chosen from the unused secondary set using the type list of
                    // its history record.
                    foreach (var item in reducedReviewItemNodeQuery)
                    {
                        var secondaryTkoLoadRequest = new SecondaryTkoLoadRequest();
                        secondaryTkoLoadRequest.PrimaryTko = item.TakeoffObject;
                        secondaryTkoLoadRequest.ReviewItemNode = item;
                        secondaryTkoLoadRequest.SecondaryTkoTypeCollection = item.AssignmentHistorySummary.SecondaryTakeoffObjectTypeCollection.ToList();
                        item.SecondaryTakeoffObjectCollection = assignmentHelper.GetLinkedSecondaryTkoCollection(secondaryTkoLoadRequest, unusedSecondaryTkoCollection, useAmbientUnusedSecondaryTkoNodeCollection: true);
                        // A null or empty secondary collection leaves HasSecondaryTko false.
                        item.HasSecondaryTko = item.SecondaryTakeoffObjectCollection != null && item.SecondaryTakeoffObjectCollection.Any();
                        // A node already cached under the same Key is replaced outright by the new
                        // proposal.
                        _reviewItemNodeCollectionCache.AddOrUpdate(item.Key, item, (oldkey, existingVal) => item);
                    }
                });
            }
            catch (OperationCanceledException)
            {
                // Cancellation is logged and absorbed; other exceptions reach the awaiting caller.
                _logger.Log("Operation cancelled");
            }

        }

        /// <summary>
        /// Returns how many nodes were fetched, whether each was newly inserted or merged into an
        /// existing entry.
        /// </summary>
        async Task<int> AddReviewAssignmentNodes(IProgressManager progressManager)
        {
            // The empty string is passed through unchanged as the second argument of
            // GetReviewAssignmentNodes.
            var reviewItemNodeCollection = await GetReviewAssignmentNodes(progressManager, "");

            foreach (var newValue in reviewItemNodeCollection)
            {
                // New keys are inserted as is. For an existing key, the cached instance is kept
                // and only ReviewItemType, IsMappedMeasurementRemoved and TakeoffObject are copied
                // onto it, so other state on that node survives.
                _reviewItemNodeCollectionCache.AddOrUpdate(newValue.Key, newValue, (oldKey, oldValue) =>
                {
                    oldValue.ReviewItemType = newValue.ReviewItemType;
                    oldValue.IsMappedMeasurementRemoved = newValue.IsMappedMeasurementRemoved;
                    oldValue.TakeoffObject = newValue.TakeoffObject;
                    return oldValue;
                });
            }
            // The count is taken from the fetched collection, not from the cache, so it does not
            // reflect the cache's total size.
            return reviewItemNodeCollection.Count;
        }
    }
}
