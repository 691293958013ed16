/*
 * These two members of ReviewItemListingViewModel work in opposite directions. One turns stored
 * assignments of the current bridge into review nodes on a worker thread; the other submits full
 * automatic nodes as new assignments. Reading uses _bridgeDataService and the bridge in
 * BridgeContext. Submitting creates one AssignmentManager per resource group, always closes it,
 * and reports failures only through _logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Presentation.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        /// <summary>
        /// One review node for every primary takeoff object of every pass of the stored
        /// assignments (only the given assignment when an id is passed). A node is a modified
        /// assignment when a mapped takeoff value no longer matches the value sent to the estimate.
        /// </summary>
        private async Task<List<ReviewItemNodeDto>> GetReviewAssignmentNodes(IProgressManager progressManager, string assignmentId)
        {
            // The bridge is read on the calling thread, and the worker thread uses that instance.
            var bridge = BridgeContext.Instance.Bridge;
            // Progress reporting is optional; a null manager is skipped.
            progressManager?.ReportStatus("Reading assignments . . .");
            return await Task.Run(() =>
            {
                var nodes = new List<ReviewItemNodeDto>();
                // The summary is copied into a list before iterating.
                foreach (var assignment in _bridgeDataService.GetCurrentBridgeAssignmentSummary(bridge.BridgeId, assignmentId ?? string.Empty).ToList())
                {
                    // Only the first resource of an assignment is used; an assignment with no
                    // resource produces no nodes.
                    var resource = assignment.ResourceCollection?.FirstOrDefault();
                    if (resource == null)
                        continue;
                    // The index is the pass's position in the collection, and it is stored on each
                    // node.
                    for (var passIndex = 0; passIndex < assignment.AssignmentPassCollection.Count; passIndex++)
                    {
                        var pass = assignment.AssignmentPassCollection[passIndex];
                        // One flag per pass: a single variable whose ActualFromValue differs by
                        // ordinal comparison from VariableValue marks every node of that pass as
                        // modified; "10" against "10.0" counts as a difference.
                        var modified = pass.VariableAssignmentList.Any(variable => !string.Equals(variable.ActualFromValue, variable.VariableValue));
                        foreach (var tko in pass.PrimaryTakeoffObjectCollection)
                        {
                            // Each node carries its own new copy of six takeoff object fields.
                            nodes.Add(new ReviewItemNodeDto(false)
                            {
                                AssignmentId = assignment.AssignmentId,
                                PassIndex = passIndex,
                                TakeoffSystemId = tko.TkoSystemId,
                                EstSystemId = bridge.Estimate.EstSystemId,
                                TakeoffObjectType = tko.TkoTypeId,
                                EstResourceId = resource.ResourceId,
                                EstResourceDesc = resource.Description,
                                EstResourceType = resource.ResourceType,
                                UserId = assignment.CreatedByCollection?.FirstOrDefault(),
                                ReviewItemType = modified ? ReviewItemType.ModifiedAssignment : ReviewItemType.UnModifiedAssignment,
                                TakeoffObject = new BridgeAssignmentTakeoffObject
                                {
                                    TkoSystemId = tko.TkoSystemId,
                                    TkoProjectId = tko.TkoProjectId,
                                    TkoTypeId = tko.TkoTypeId,
                                    TkoId = tko.TkoId,
                                    TkoRefId = tko.TkoRefId,
                                    Description = tko.Description
                                }
                            });
                        }
                    }
                }
                // Nodes come out in assignment, pass, takeoff object order.
                return nodes;
            });
        }

        /// <summary>
        /// Submits the full automatic nodes: one new assignment per resource, holding every
        /// takeoff object mapped to that resource, with its linked secondary takeoff objects, saved
        /// as a fully automatic assignment. A resource that cannot be added or saved is logged
        /// and skipped.
        /// </summary>
        private void AddMultiplePassAssignments(IEnumerable<ReviewItemNodeDto> fullAutoItems, bool truncateAllowed, bool reloadTkoVariable, IEstimateContext estimate)
        {
            // The group key is id plus type, so one id with two resource types yields two
            // assignments.
            foreach (var resourceGroup in fullAutoItems.GroupBy(item => new { item.EstResourceId, item.EstResourceType }))
            {
                // A fresh manager per group; the finally block closes it even when the loop
                // continues early.
                var assignmentManager = new AssignmentManager { InAutoSubmissionMode = true };
                try
                {
                    assignmentManager.InitializeNewAssignment();
                    // A failed resource is logged and the group is skipped; the next group still
                    // runs.
                    if (!assignmentManager.AddResource(resourceGroup.Key.EstResourceId, resourceGroup.Key.EstResourceType))
                    {
                        _logger.Log($"Resource '{resourceGroup.Key.EstResourceId}' could not be added for full automatic assignment.");
                        continue;
                    }
                    // The history type is set after the resource is added and before any takeoff
                    // object.
                    assignmentManager.SelectedAssignmentHistoryType = Common.AssignmentHistoryType.FullyAutomatic;
                    foreach (var item in resourceGroup)
                    {
                        // All of an item's secondary objects are wrapped in one entry paired with
                        // its primary; null when there are none.
                        var secondary = item.SecondaryTakeoffObjectCollection != null && item.SecondaryTakeoffObjectCollection.Any()
                            ? new List<BridgeAssignmentSecondaryTakeoffObject> { new BridgeAssignmentSecondaryTakeoffObject(item.TakeoffObject, item.SecondaryTakeoffObjectCollection) }
                            : null;
                        // Variables reload only when both the caller's flag and the item's flag
                        // are true.
                        assignmentManager.AddPrimaryAndSecondaryTko(item.TakeoffObject, secondary, null, reloadTkoVariable && item.ReloadVariable);
                    }
                    string error;
                    // A failed save is logged, not thrown, so the remaining groups are still
                    // submitted.
                    if (!assignmentManager.SaveAssignment(out error, true))
                        _logger.Log($"Full automatic assignment of resource '{resourceGroup.Key.EstResourceId}' failed: {error}");
                }
                finally
                {
                    assignmentManager.Close();
                }
            }
        }
    }
}
