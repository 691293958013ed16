/*
 * Keeps the flat, parent-linked list of review-item nodes in step with an assignment change,
 * without always rebuilding the whole tree. In split operation mode it only sets a flag. Otherwise
 * it either patches the list in place for an edited assignment or trims nodes used by a new
 * assignment. When a new assignment has primary TKOs but none of them match a listed node, it
 * falls through to a full reload. Every path works on two shared stores:
 * `_reviewItemNodeCollectionView`, the list the grid binds to, and
 * `_reviewItemNodeCollectionCache`, a concurrent dictionary of nodes by `Key`. Both must be edited
 * together so that later lookups and expansions stay consistent.
 */
using CommonServiceLocator;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using static renlaVio.Bridge.Common.Constants;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DataProvider;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region Event Handler  Methods
        
        /// <summary>
        /// This is an async void event handler, so an exception rethrown from either catch block
        /// goes straight to the dispatcher and not back to whoever raised the event. No message is
        /// registered for it: nothing here sends a ReviewItemListUpdateEventArgs.
        /// </summary>
        private async void OnUpdateReviewItemNodeListInvoked(object sender, ReviewItemListUpdateEventArgs e)
        {
            
            // The operation mode decides whether the list is touched at all: split mode never
            // edits nodes here, while every other mode goes through the update or reload logic
            // below.
            switch (_shellService.AssignmentViewOperationMode)
            {   
               case AssignmentViewOperationMode.Split:
                    // Split mode does no tree work; it only records that an assignment with at
                    // least one primary TKO arrived, and ignores events with a null or empty
                    // primary collection.
                    if ((e.Data?.Assignment != null) && (e.Data?.Assignment?.PrimaryTkoCollection != null) && 
                        e.Data.Assignment.PrimaryTkoCollection.Any())
                    {
                        _updateRequiredForNewManualAssignment = true;
                    }
                    break;
                default:
                    // An edited, already existing assignment is merged into the current list in
                    // place; this branch always ends at the break after the finally block.
                    if (!e.Data.IsNewAssignment)
                    {
                        try
                        {
                            // With an empty list there is nothing to patch, so control goes
                            // straight to the finally block and the break, and no data is fetched.
                            if (ReviewItemNodeCollectionView.Any())
                            {
                                // DoEvents pumps pending window messages so the wait cursor is
                                // drawn before the awaited fetch and the list work below.
                                Mouse.OverrideCursor = Cursors.Wait;
                                System.Windows.Forms.Application.DoEvents(); 

                                // The focused node is captured before the list is replaced, so
                                // focus can be moved next to it once the rebuild finishes.
                                var owner = this.ViewCore.GetCurrentFocussedNode();
                                // New ids continue from the current maximum, so they never clash
                                // with ids already in the list; with a maximum of 40, the first
                                // fetched node becomes 41.
                                var id = ReviewItemNodeCollectionView.Max(m => m.Id);
                                // These are the fresh nodes for this assignment. Both the resource
                                // pass and the TKO pass below compare against them.
                                var assignmentNodes = await this.GetReviewAssignmentNodes(null,e.Data?.Assignment?.AssignmentId);
                                var assignment = e.Data.Assignment;

                                // A resource change only rewrites descriptions: every listed node
                                // that shares an `EstResourceId` with a cached node of this
                                // assignment gets the first resource's `FullDescription`.
                                if (e.Data.ChangeType.HasFlag(AssignmentChangeType.Resource))
                                {
                                    var res = assignment?.ResourceCollection?.FirstOrDefault();
        
                                    if (res != null)
                                    {
                                        // The cached node's description is set inside the inner
                                        // loop, so it is only updated when at least one listed
                                        // node has the same resource id.
                                        foreach (var item in _reviewItemNodeCollectionCache.Where(w => w.Value.AssignmentKey == e.Data.Assignment.AssignmentId))
                                        {
                                            foreach (var reviewItemNode in ReviewItemNodeCollectionView.Where(w => w.EstResourceId == item.Value.EstResourceId))
                                            {
                                                reviewItemNode.EstResourceDesc = res.FullDescription;
                                                item.Value.EstResourceDesc = res.FullDescription;
                                            }
                                        }
                                    }
                                }
        
                                // A primary or secondary TKO change swaps this assignment's manual
                                // nodes for the freshly fetched ones and then prunes whatever no
                                // longer matches.
                                if (e.Data.ChangeType.HasFlag(AssignmentChangeType.SecondaryTko) || e.Data.ChangeType.HasFlag(AssignmentChangeType.PrimaryTko))
                                {
                                    // The manual nodes are copied out before the field is
                                    // replaced, because the fetched nodes look up their former
                                    // parent among them by `Key`.
                                    var currentManualNodes = _reviewItemNodeCollectionView.Where(w => w.IsManual && w.AssignmentKey == e.Data.Assignment.AssignmentId).ToList();
                                    // Assigning a new ObservableCollection breaks any binding to
                                    // the old instance; the grid only sees the new list through
                                    // the property-changed notification raised at the end.
                                    _reviewItemNodeCollectionView = new ObservableCollection<ReviewItemNodeDto>(_reviewItemNodeCollectionView.Where(w => !(w.IsManual && w.AssignmentKey == e.Data.Assignment.AssignmentId)).ToList());

                                    foreach (var currentNode in currentManualNodes)
                                    {
                                        ReviewItemNodeDto removedItem = null;

                                        if (_reviewItemNodeCollectionCache.Any())
                                        {
                                            // The removed manual nodes are also dropped from the
                                            // cache by `Key`; the `Any` check only skips the call
                                            // when the cache is empty.
                                            _reviewItemNodeCollectionCache.TryRemove(currentNode.Key, out removedItem);
                                        }
                                    }

                                    // Each fetched node is either reattached under its former
                                    // parent, placed under a matching parent, or added as a new
                                    // resource-level root with a dummy child.
                                    foreach (var newNode in assignmentNodes)
                                    {
                                        // The id is taken even if the node is later cloned or not
                                        // shown, so ids in the list can have gaps.
                                        newNode.Id = ++id;

                                        if (!_reviewItemNodeCollectionCache.ContainsKey(newNode.Key))
                                        {
                                            // The ContainsKey guard means an existing cache entry
                                            // with the same key is kept, and the update delegate
                                            // is effectively not used here.
                                            _reviewItemNodeCollectionCache.AddOrUpdate(newNode.Key, newNode,
                                                (key, value) => newNode);
                                        }

                                        // A fetched node with the same `Key` as a removed manual
                                        // node goes back under that node's old parent and is
                                        // always added, whether or not that parent is expanded.
                                        var assignmentNode = currentManualNodes.FirstOrDefault(w => w.Key == newNode.Key);

                                        if (assignmentNode != null)
                                        {
                                            newNode.ParentId = assignmentNode.ParentId;
                                            _reviewItemNodeCollectionView.Add(newNode);
                                            continue;
                                        }

                                        ReviewItemNodeDto parentItem = null;

                                        // The parent is looked up with the comparer that matches
                                        // the display hierarchy: takeoff object first, resource
                                        // only, or resource plus user when user id nodes are
                                        // shown.
                                        if (this._shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                                        {
                                            var tkoComparer = new TakeoffObjectNodeComparer();
                                            parentItem = this._reviewItemNodeCollectionView.FirstOrDefault(f => tkoComparer.Equals(f, newNode));

                                            if (parentItem != null)
                                            {
                                                //New TKOs added manually should not break heirarchy when Takeoff Description changes
                                                parentItem.TakeoffObject.Description = newNode.TakeoffObject.Description;
                                            }
                                        }
                                        else if (!this.DisplayUserIdInReviewItemHierarchyUserId)
                                        {
                                            var resourceNodeComparer = new ResourceNodeComparer();
                                            parentItem = this._reviewItemNodeCollectionView.FirstOrDefault(f => resourceNodeComparer.Equals(f, newNode));
                                        }
                                        else
                                        {
                                            var resourceNodeComparer = new ResourceAndUserNodeComparer();
                                            parentItem = this._reviewItemNodeCollectionView.FirstOrDefault(f => resourceNodeComparer.Equals(f, newNode));
                                        }

                                        if (parentItem != null)
                                        {
                                            //TAK-3500 ProductionIssue - Passes are not getting updated in review items grid with regenerate
                                            //but we should only update for automatic assignments
                                            if ((parentItem.Key != newNode.Key) && (parentItem.AssignmentKey == newNode.AssignmentKey) 
                                                && assignmentNodes.All(w => w.AssignmentKey == parentItem.AssignmentKey))
                                            {
                                                // Pass index is copied only when the parent is a
                                                // different node from the same assignment and every
                                                // fetched node belongs to that same assignment.
                                                parentItem.PassIndex = newNode.PassIndex;
                                            }

                                            // The child is linked to its parent in any case, but
                                            // it only enters the visible list if the parent is
                                            // expanded; otherwise it lives only in the cache.
                                            newNode.ParentId = parentItem.Id;

                                            if (parentItem.IsExpanded)
                                            {
                                                _reviewItemNodeCollectionView.Add(newNode);
                                            }
                                        }
                                        else 
                                        {
                                            // With no matching parent, a clone of the node becomes
                                            // a new resource-level entry, placed at the root (-1)
                                            // or under the user id node found in `_userIdMap`.
                                            var clonedNode = newNode.Clone() as ReviewItemNodeDto;
                                            if (!this.DisplayUserIdInReviewItemHierarchyUserId)
                                            {
                                                clonedNode.ParentId = -1;
                                            }
                                            else if(this._userIdMap.ContainsKey(clonedNode.UserId))
                                            {
                                                clonedNode.ParentId = this._userIdMap[clonedNode.UserId];
                                            }
                                        
                                            // The clone's visibility is recomputed with
                                            // `IsReviewItemVisible` rather than taken from the
                                            // fetched node.
                                            clonedNode.IsVisible = this.IsReviewItemVisible(clonedNode);
                                            clonedNode.Level = (byte)ReviewItemHierachyLevel.Resource;
                                            // The clone takes another new id, so with a maximum of
                                            // 40 the sequence is: fetched node 41, clone 42, dummy
                                            // 43.
                                            clonedNode.Id = ++id;
                                        
                                            _reviewItemNodeCollectionView.Add(clonedNode);
                                        
                                            // A hidden Item-level dummy child is placed under the
                                            // new resource node; it is excluded from the
                                            // NoRecordsExist check and from cache removal.
                                            ReviewItemNodeDto dummyNode = new ReviewItemNodeDto(true)
                                            {
                                                Id = ++id,
                                                ParentId = clonedNode.Id,
                                                Level = (byte)ReviewItemHierachyLevel.Item,
                                                IsDummy = true,
                                                IsVisible = false
                                            };
                                        
                                            _reviewItemNodeCollectionView.Add(dummyNode);
                                        }
                                    }
                               
                                    // The pruning pass checks every manual node still listed for
                                    // this assignment, including those just added, and marks the
                                    // ones with no counterpart for deletion.
                                    var nodeCollectionToRemove = _reviewItemNodeCollectionView.Where(w => w.IsManual).Where(w => w.AssignmentKey == e.Data.Assignment.AssignmentId).ToList();

                                    List<int> nodeToDeleteIdCollection = new List<int>();

                                    foreach (var node in nodeCollectionToRemove)
                                    {
                                        var nodeExistInAssignment = false;

                                        // Here the hierarchy is read from
                                        // `SelectedReviewItemHierarchy`, whereas the parent lookup
                                        // above reads it from the shell service.
                                        if (this.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                                        {
                                            nodeExistInAssignment = _reviewItemNodeCollectionCache.Select(s => s.Value).Any(node.TkoEquals) ||
                                                                    assignmentNodes.Any(a => a.TkoEquals(node));
                                        }
                                        else if (!this.DisplayUserIdInReviewItemHierarchyUserId)
                                        {
                                            nodeExistInAssignment = _reviewItemNodeCollectionCache.Select(s => s.Value).Any(node.ResourceEquals) ||
                                                                    assignmentNodes.Any(a => a.ResourceEquals(node));
                                        }
                                        else
                                        {
                                            // When user ids are displayed, cache entries are
                                            // matched on resource alone, but fetched nodes must
                                            // match on both resource and user.
                                            nodeExistInAssignment = _reviewItemNodeCollectionCache.Select(s => s.Value).Any(node.ResourceEquals) ||
                                                                    assignmentNodes.Any(a => a.ResourceAndUserEquals(node));
                                        }

                                        // A node is deleted only when neither the cache nor the
                                        // fetched nodes contain an equivalent under the chosen
                                        // equality.
                                        if (!nodeExistInAssignment)
                                        {
                                            nodeToDeleteIdCollection.Add(node.Id);
                                        }
                                    }

                                    // The deleted nodes are kept aside before the list is rebuilt
                                    // without them, so they can also be cleared from the cache.
                                    var updatedCollection = _reviewItemNodeCollectionView.Where(w => nodeToDeleteIdCollection.Contains(w.Id)).ToList();
                                    _reviewItemNodeCollectionView = new ObservableCollection<ReviewItemNodeDto>(_reviewItemNodeCollectionView.Where(w => !nodeToDeleteIdCollection.Contains(w.Id)).ToList());
        
                                    // Cached nodes of this assignment whose TKO is not among the
                                    // fetched nodes are queued for cache removal as well, even if
                                    // they are not in the visible list.
                                    foreach (var node in _reviewItemNodeCollectionCache.Values.Where(w => w.AssignmentKey == e.Data.Assignment.AssignmentId))
                                    {
                                        if (assignmentNodes.All(a => !a.TkoEquals(node)))
                                        {
                                            updatedCollection.Add(node);
                                        }
                                    }
        
                                    foreach (var node in updatedCollection)
                                    {
                                        // Dummy nodes are skipped, so only real nodes are removed
                                        // from the cache by `Key`.
                                        if (!node.IsDummy)
                                        {
                                            ReviewItemNodeDto removedItem = null;
        
                                            if (_reviewItemNodeCollectionCache.Any())
                                            {
                                                _reviewItemNodeCollectionCache.TryRemove(node.Key, out removedItem);
                                            }
                                        }
                                    }

                                    // NoRecordsExist is true when the list is null or holds only
                                    // dummy nodes.
                                    this.NoRecordsExist = this.ReviewItemNodeCollectionView == null || !this.ReviewItemNodeCollectionView.Any(a => !a.IsDummy);
                                    // This notification is what rebinds the grid to the replaced
                                    // collection instance.
                                    this.RaisePropertyChanged(() => this.ReviewItemNodeCollectionView);
                                    this.RaisePropertyChanged(() => this.NoRecordsExist);
                                    this.ViewCore.RefreshList();
                                    // Expansion state is restored before focus is moved, so the
                                    // adjacent node is looked up in the expanded tree.
                                    await this.RestoreExpandedNodeCollectionView();
                                    // Focus goes next to the node that was focused before the
                                    // rebuild.
                                    this.ViewCore.SetFocusOnAdjacentNode(owner);
                                }
                            }
                        }  
                        catch (Exception)
                        {
                            // IsBusy is reset before rethrowing; this catch does not log.
                            this.IsBusy = false;
                            throw;
                        }
                        finally
                        {
                            // On every outcome the command state is refreshed and the cursor is
                            // reset, and DoEvents lets the cursor change be drawn.
                            this.ProcessAllNodesCommand.RaiseCanExecuteChanged();
                            Mouse.OverrideCursor = null;
                            System.Windows.Forms.Application.DoEvents();
                        }

                        break;
                    }
                    else if(e.Data.IsNewAssignment)
                    {
                        try
                        {
                            // With an empty list the handler returns at once; the finally block
                            // still clears the cursor override.
                            if (!this.ReviewItemNodeCollectionView.Any())
                            {
                                return;
                            }

                            Mouse.OverrideCursor = Cursors.Wait;
                            System.Windows.Forms.Application.DoEvents();

                            // TKO ids now used as secondary TKOs are taken out of the unused
                            // secondary list, and the list is rebuilt with `ToList`.
                            if ((e.Data.Assignment.SecondaryTkoCollection != null) &&
                                e.Data.Assignment.SecondaryTkoCollection.Any())
                            {
                                var usedTkoIdCollection =
                                    e.Data.Assignment.SecondaryTkoCollection.Select(s => s.TkoId);
                                this._unusedSecondaryTkoObjectCollection = this._unusedSecondaryTkoObjectCollection
                                    .Where(w => !(usedTkoIdCollection.Contains(w.TkoId))).ToList();
                            }

                            // Only a new assignment with primary TKOs trims the tree; without them
                            // the selection is cleared in the else branch below.
                            if ((e.Data.Assignment.PrimaryTkoCollection != null) &&
                                e.Data.Assignment.PrimaryTkoCollection.Any())
                            {
                                // `resourceNodes` is a deferred query, so each later use
                                // enumerates the list again, excluding dummy and user id nodes.
                                var resourceNodes =
                                    _reviewItemNodeCollectionView.Where(x => !x.IsDummy && !x.IsUserIdNode);
                                // `ResourceCollection` is read without a null check; these ids
                                // select both the cache keys and the parent nodes handled below.
                                var currentResourceIdCollection = e.Data.Assignment.ResourceCollection
                                    .Select(s => s.ResourceId).ToList();
                                
                                //TAK-3823: Added partial condition to check if resourceType is partial
                                var currentResourceType = e.Data.Assignment.ResourceType;

                                var removeAllUsedNodes = _bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto ?? false;

                                var currentTkoIdCollection = e.Data.Assignment.PrimaryTkoCollection
                                    .Select(s => s.TkoId);

                                //In Extension mode, we need to expand the resource nodes in order to get the full list of tko objects
                                //Based on assignment tko objects, we remove the existing tko from the grid   
                                var availableNodesForProcessing = new List<string>(
                                    _reviewItemNodeCollectionCache.Where(w =>
                                        currentResourceIdCollection.Contains(w.Value.EstResourceId) ||
                                        //If partial assignment in full auto, we need to add the parent node
                                        currentResourceType.ToString().ToLower() == "partial").Select(s => s.Key));

                                var parentNodesOfExpandedItems = new List<ReviewItemNodeDto>();
                                var removableParentNodes = resourceNodes
                                    .Where(w => currentResourceIdCollection.Contains(w.EstResourceId)).ToList();
                                // Matching resource nodes that were never expanded get their
                                // children loaded first. A node is only expanded when its
                                // `EstResourceId` appears among the selected cache keys, and when
                                // the resource type is "partial" every cache key counts.
                                foreach (var parentNode in removableParentNodes)
                                {
                                    if (availableNodesForProcessing.Contains(parentNode.EstResourceId) &&
                                        !parentNode.WasExpanded)
                                    {
                                        this.PopulateChildren(parentNode);
                                    }
                                }

                                // The listed nodes whose `Id` equals a primary TKO's `TkoRefId`
                                // are the ones the new assignment used up.
                                foreach (var item in e.Data.Assignment.PrimaryTkoCollection)
                                {
                                    parentNodesOfExpandedItems.AddRange(resourceNodes
                                        .Where(w => w.Id == item.TkoRefId));
                                }

                                // If no listed node matches a primary TKO, this block is skipped
                                // and control falls through to the full reload after the try.
                                if (parentNodesOfExpandedItems.Any())
                                {
                                    foreach (var parentNode in removableParentNodes)
                                    {
                                        // A resource parent is spared when it has at least as many
                                        // children in the list as are being removed under it. For
                                        // example, with 3 children and 2 removed, 3 >= 2, so the
                                        // parent is dropped from the removal list.
                                        var condition1 = (_reviewItemNodeCollectionView.Count(w => w.ParentId == parentNode.Id) >=
                                                          parentNodesOfExpandedItems.Count(w => w.ParentId == parentNode.Id));
                                        if (condition1)
                                        {
                                            parentNodesOfExpandedItems = parentNodesOfExpandedItems.Where(w => w.Id != parentNode.Id).ToList();
                                        }
                                    }

                                    // The nodes still in the removal list are deleted by id.
                                    List<int> deletedNodeIdCollection = parentNodesOfExpandedItems.Select(s => s.Id).ToList();
                                    var childTkoCollection = resourceNodes.Where(w => w.ParentId != null);
                                    var remainingTkoCollection = _reviewItemNodeCollectionView.Where(w =>
                                        !deletedNodeIdCollection.Contains(w.Id)).ToList();
                                    // Nodes that have a parent but would be left with no children
                                    // in the list are deleted too.
                                    var deletableChildNodes = childTkoCollection.Where(w =>
                                        !remainingTkoCollection.Any(a => a.ParentId == w.Id))
                                        .ToList();

                                    if (deletableChildNodes.Any())
                                    {
                                        deletedNodeIdCollection.AddRange(deletableChildNodes.Select(s => s.Id));
                                    }

                                    // The list is rebuilt without the deleted ids, which again
                                    // needs the property-changed notification below.
                                    _reviewItemNodeCollectionView = new ObservableCollection<ReviewItemNodeDto>(
                                        _reviewItemNodeCollectionView.Where(w =>
                                            !deletedNodeIdCollection.Contains(w.Id)).ToList());

                                    // Only the matched TKO nodes are removed from the cache; the
                                    // childless nodes found above stay cached.
                                    foreach (var node in parentNodesOfExpandedItems)
                                    {
                                        if (!node.IsDummy)
                                        {
                                            ReviewItemNodeDto removedItem = null;

                                            if (_reviewItemNodeCollectionCache.Any())
                                            {
                                                _reviewItemNodeCollectionCache.TryRemove(node.Key, out removedItem);
                                            }
                                        }
                                    }

                                    // An assignment node is added only when an unmodified
                                    // assignment is loaded or some cached node already carries an
                                    // assignment key.
                                    if (_isUnModifiedAssignmentLoaded ||
                                        _reviewItemNodeCollectionCache.Any(a => a.Value.AssignmentKey != null))
                                    {
                                        await this.AddAssignmentNode(e.Data?.Assignment?.AssignmentId);
                                    }

                                    // As in the edit path, a list that holds only dummies counts
                                    // as having no records.
                                    this.NoRecordsExist = this.ReviewItemNodeCollectionView == null ||
                                                          !this.ReviewItemNodeCollectionView.Any(a => !a.IsDummy);
                                    this.RaisePropertyChanged(() => this.ReviewItemNodeCollectionView);
                                    this.RaisePropertyChanged(() => this.NoRecordsExist);
                                    this.ViewCore.RefreshList();
                                    await this.RestoreExpandedNodeCollectionView();
                                    this.ProcessAllNodesCommand.RaiseCanExecuteChanged();
                                    // Returning here skips the full reload that follows the try
                                    // block.
                                    return;
                                }
                            }
                            else
                            {
                                // Without primary TKOs nothing is trimmed; only the selection and
                                // the view's focus and custom selection are cleared.
                                this._selectedReviewItemNodeCollection?.Clear();
                                this.SelectedReviewItem = null;

                                this.ViewCore.ClearFocusedNodes();
                                this.ViewCore.SetFocusForSelectedNodes();
                                this.ViewCore.ClearCustomSelection();
                                this.ProcessAllNodesCommand.RaiseCanExecuteChanged();
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Unlike the edit path, this catch logs the exception before resetting
                            // IsBusy and rethrowing.
                            this._logger.LogError(ex);
                            this.IsBusy = false;
                            throw;
                        }
                        finally
                        {
                            // The cursor is reset on every exit from the try, including the early
                            // returns.
                            Mouse.OverrideCursor = null;
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
        
                    // The full reload is reached only by a new assignment whose primary TKOs
                    // matched no listed node.
                    this.IsBusy = true;
        
                    // During the reload the shell shows the request handler's view, resolved
                    // through the service locator.
                    var reviewItemRequestHandlerViewModel = ServiceLocator.Current.GetInstance<ReviewItemRequestHandlerViewModel>();
                    this._shellService.CurrentView = reviewItemRequestHandlerViewModel.View;
                    this._isFullAutomaticAssignmentLoaded = false;
                    this._isSemiAutomaticAssignmentLoaded = false;
                    // All assignment-loaded flags are cleared, so the reload starts with no
                    // assignment state recorded.
                    this._isModifiedAssignmentLoaded = false;
                    this._isUnModifiedAssignmentLoaded = false;
        
                    this._selectedReviewItemNodeCollection?.Clear();
                    // The cache is emptied along with the selection, so `LoadTreeNodeCollection`
                    // rebuilds both stores from scratch.
                    this._reviewItemNodeCollectionCache?.Clear();
                    // The selection and custom selection are cleared only after the awaited load
                    // completes, so nothing chosen during the load survives it.
                    await this.LoadTreeNodeCollection(false, true);
        
                    this.SelectedReviewItem = null;
        
                    this.ViewCore.ClearCustomSelection();
        
                    this.ProcessAllNodesCommand.RaiseCanExecuteChanged();
                    // IsBusy is cleared only after the reload succeeds; an exception thrown by
                    // `LoadTreeNodeCollection` leaves it set.
                    this.IsBusy = false;
                    break;
            }
        }

        #endregion

    }
}
