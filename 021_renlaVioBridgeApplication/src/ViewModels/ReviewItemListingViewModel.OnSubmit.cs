/*
 * Handles an assignment-submitted notification by pruning the review tree. The view and the
 * ReviewItemCollection dictionary, which is keyed by node id, are updated together. First it drops
 * automatic-assignment question nodes for the submitted takeoff objects. It then removes matching
 * nodes in one of two ways: if takeoff objects are given, it removes nodes at any level plus their
 * children and any ancestors left childless; otherwise it removes the level-1 nodes of the items
 * to be unprocessed. It may then clear everything, and it finally sets the title.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;

    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.Infrastructure;
    using renlaVio.Bridge.TakeoffInterface;

    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region Inner Methods

        /// <summary>
        /// Returns at once when the view cannot be shown, so the tree and the dictionary stay
        /// untouched in that case.
        /// </summary>
        private async void OnSubmit(NotificationEventArgs<AssignmentSubmittedEventArgs> e)
        {
            if (!this.CanShow())
            {
                return;
            }

            // A null takeoff list gives an empty set, so no question node matches; Distinct then
            // ToList turns ids A, A, B into [A, B] and avoids re-running the query for each
            // Contains.
            IEnumerable<string> currentTkoIdCollection = e.Value.AssignedTakeoffObjects == null
                ? Enumerable.Empty<string>()
                : e.Value.AssignedTakeoffObjects.Select(item => item.TkoId).Distinct().ToList();

            // ToList materializes the matches first, so removing keys in the loop below does not
            // change the sequence being walked.
            var questionParentNodes = this.ReviewItemCollection.Where(
                a =>
                    (a.Value.ReviewItemType == ReviewItemType.FullAutomaticAssignment
                     || a.Value.ReviewItemType == ReviewItemType.SemiAutomaticAssignment)
                    && currentTkoIdCollection.Contains(a.Value.TakeoffObject.TkoId)).ToList();

            if (questionParentNodes.Any())
            {
                foreach (var questionParentNode in questionParentNodes)
                {
                    this.ReviewItemCollection.Remove(questionParentNode.Key);
                }

                // The view gets the whole list in one call after the dictionary entries are gone.
                this.ReviewItemView.RemoveQuestionNodes(questionParentNodes);
            }


            var isTakeoffObjectProvided = e.Value.AssignedTakeoffObjects != null;
            // In Conflict mode every node of a takeoff object is removed whatever its resource;
            // otherwise a node must match the resource type and one of the given resource ids.
            var removeAllUsedNodes = e.Value.AssignmentMeasurementType == AssignmentMeasurementType.Conflict;
            var currentResourceType = e.Value.ResourceType;
            var currentResourceIdCollection = e.Value.ResourceIdCollection;
            // Both sources are walked by the same loop, and the branch inside picks the handling
            // for each item.
            foreach (var item in isTakeoffObjectProvided ? e.Value.AssignedTakeoffObjects : e.Value.ItemsToBeUnProcessed.AsEnumerable())
            {
                if (isTakeoffObjectProvided)
                {
                    // remove all the nodes that are assigned tp the current estimation resource of given
                    // takeoff object
                    List<ReviewItemNodeDto> foundNodes = this.ReviewItemCollection.Where(
                                                a => a.Value.TakeoffSystemId == item.TkoSystemId && item.TkoTypeId == a.Value.TakeoffObjectType &&  item.TkoId == a.Value.TakeoffObject.TkoId
                                                     && (removeAllUsedNodes
                                                         || (a.Value.EstResourceType == currentResourceType
                                                         && currentResourceIdCollection.Contains(a.Value.EstResourceId))))
                                            .Select(a => a.Value).ToList();

                    // UI will help into finding all the children and parent hence passes
                    // all of them into rmove collection
                    ICollection<int> deletedNodeIdCollection =
                        this.ReviewItemView.RemoveNodes(foundNodes);
                    // The ids reported by the view are turned back into nodes while they are still
                    // in the dictionary, because the later walk needs their Level and ParentId.
                    var deletedNodes = this.ReviewItemCollection.Where(node => deletedNodeIdCollection.Contains(node.Value.Id))
                                            .Select(a => a.Value).ToList();

                    // remove all children from collection
                    var deletedChildNodes = this.ReviewItemCollection.Where(node => node.Value.ParentId != null && deletedNodeIdCollection.Contains((int)node.Value.ParentId));
                    // Nodes whose ParentId is among the deleted ids are added to both lists, so
                    // they also leave the dictionary.
                    foreach (var node in deletedChildNodes)
                    {
                        deletedNodeIdCollection.Add(node.Value.Id);
                        deletedNodes.Add(node.Value);
                    }

                    // remove all the nodes from model
                    foreach (var node in deletedNodeIdCollection.Where(node => this.ReviewItemCollection.ContainsKey(node)))
                    {

                        this.ReviewItemCollection.Remove(node);
                    }


                    // first get the last parent node of deleted node
                    if (deletedNodes.Any())
                    {
                        // The lowest Level marks the topmost deleted node, and the upward walk
                        // starts from it.
                        var parentNode = deletedNodes.OrderBy(a => a.Level).FirstOrDefault();

                        // The walk climbs while the current node has no remaining children. For
                        // example, if a level-2 node is deleted and its level-1 parent had no
                        // other child, the parent is removed next and its own parent is checked.
                        if (parentNode != null)
                        {
                            // if there is parent node then remove all the parent tree based upon the
                            // childs that are there in list
                            while (parentNode != null
                                   && !this.ReviewItemCollection
                                            .Select(a => a.Value)
                                            .Any(a => a.ParentId == parentNode.Id))
                            {
                                // if there is no more childs left and this is the last production
                                // node i.e. production .. mark up measurement is there
                                if (!deletedNodeIdCollection.Contains(parentNode.Id))
                                {
                                    // Nodes already in the deleted set were removed earlier, so
                                    // only ancestors that are now childless are removed here, from
                                    // both the dictionary and the view.
                                    this.ReviewItemCollection.Remove(parentNode.Id);
                                    this.ReviewItemView.RemoveNode(parentNode);
                                }

                                // When no key matches, SingleOrDefault returns a default pair
                                // whose Value is null, and that ends the loop at the root.
                                parentNode =
                                    this.ReviewItemCollection.SingleOrDefault(a => a.Key == parentNode.ParentId).Value;
                            }
                        }
                    }
                }
                else
                {
                    // if this is un process stating then take object id which are given by user.
                    if (e.Value.ItemsToBeUnProcessed == null || e.Value.ItemsToBeUnProcessed.Count == 0)
                    {
                        // This check runs inside the loop for each item to be unprocessed.
                        throw new ArgumentException(
                            "If takeoff objects are not passed then some items should be there to be un processed.");
                    }

                    // if list is not provided then remove all nodes belonging to a takeoff object
                    // but should not be a top child as most of the cases it is intersect node
                    var nodes =
                        this.ReviewItemCollection
                            .Where(
                                a =>
                                a.Value.Level == 1
                                && a.Value.TakeoffSystemId == item.TkoSystemId && item.TkoTypeId == a.Value.TakeoffObjectType && item.TkoId == a.Value.TakeoffObject.TkoId
                                && (removeAllUsedNodes
                                    || (a.Value.EstResourceType == currentResourceType
                                        && currentResourceIdCollection.Contains(a.Value.EstResourceId))))
                            .Select(a => a.Value)
                            .ToList();

                    // Only level-1 nodes are passed in, and the view returns the ids it removed.
                    ICollection<int> nodeIdCollection = this.ReviewItemView.RemoveNodes(nodes);

                    foreach (int nodeId in nodeIdCollection)
                    {
                        // The indexer needs each returned id to still be a key; every node is
                        // removed from the view one by one and then from the dictionary.
                        this.ReviewItemView.RemoveNode(this.ReviewItemCollection[nodeId]);
                        this.ReviewItemCollection.Remove(nodeId);
                    }
                }
            }

            // The whole tree is cleared unless the resource is kept and the action is neither
            // ResetAll nor SetConflictToResolved.
            if (!e.Value.DoKeepEstimationResource
                || e.Value.ActionType == AssignmentActionType.ResetAll
                || e.Value.ActionType == AssignmentActionType.SetConflictToResolved)
            {
                this.ReviewItemView.Clear2();
                this.ReviewItemCollection.Clear();
            }

            // The title is set on every path that gets past the CanShow check.
            this.ReviewItemView.Title = Resources.NodeHasBeenRemoved;
        }
        #endregion
    }
}
