/*
 * Rebuilds the flat list of tree nodes that the review item listing shows, from the cached review
 * item nodes. BuildTreeNodes keeps one node per distinct takeoff object or resource, can add a top
 * node per user id, and numbers every node from one running id so that ParentId values link
 * children to parents. Each item node also gets a hidden placeholder child. The finished list
 * replaces ReviewItemNodeCollectionView as a new collection, and _userIdMap is reset in the same
 * pass. CanLoadTreeNodes combines license checks with the shell's operation mode flags.
 */
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region "Methods"

        //=======================================================================
        private void BuildTreeNodes()
        {
            //-----------------------------------------------------------------------
            if (ReviewItemNodeCollectionView == null)
            {
                // Creates the collection on first use so the steps below can clear it without a
                // null check.
                ReviewItemNodeCollectionView = new System.Collections.ObjectModel.ObservableCollection<ReviewItemNodeDto>();
            }

            //-----------------------------------------------------------------------
            if (_reviewItemNodeCollectionCache == null || !_reviewItemNodeCollectionCache.Any())
            {
                if (ReviewItemNodeCollectionView != null)
                {
                    // With nothing cached, the view is emptied and a change is raised explicitly,
                    // because the collection object itself stays the same one.
                    ReviewItemNodeCollectionView.Clear();
                    this.RaisePropertyChanged(() => ReviewItemNodeCollectionView);
                }
                return;
            }

            //-----------------------------------------------------------------------
            _childNodesLoadingEnabled = false;
            // The running id starts at -1 and is pre-incremented, so the first node built gets 0.
            // User-id nodes take ids first, and item nodes continue after them.
            int id = -1;

            //-----------------------------------------------------------------------
            ReviewItemType reviewItemType = ReviewItemType.None;

            //-----------------------------------------------------------------------
            if (this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment) && reviewItemType == ReviewItemType.None)
            {
                reviewItemType = ReviewItemType.FullAutomaticAssignment;
            }

            //-----------------------------------------------------------------------
            if (this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment))
            {
                if (reviewItemType == ReviewItemType.None)
                {
                    reviewItemType = ReviewItemType.SemiAutomaticAssignment;
                }
                else
                {
                    reviewItemType |= ReviewItemType.SemiAutomaticAssignment;
                }
            }

            //-----------------------------------------------------------------------
            if (this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.UnModifiedAssignment))
            {
                if (reviewItemType == ReviewItemType.None)
                {
                    reviewItemType = ReviewItemType.UnModifiedAssignment;
                }
                else
                {
                    reviewItemType |= ReviewItemType.UnModifiedAssignment;
                }
            }

            //-----------------------------------------------------------------------
            if (this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.ModifiedAssignment))
            {
                if (reviewItemType == ReviewItemType.None)
                {
                    reviewItemType = ReviewItemType.ModifiedAssignment;
                }
                else
                {
                    reviewItemType |= ReviewItemType.ModifiedAssignment;
                }
            }

            //-----------------------------------------------------------------------
            _userIdMap = new Dictionary<string, int>();

            //-----------------------------------------------------------------------
            List<ReviewItemNodeDto> outputCollection = new List<ReviewItemNodeDto>();

            //-----------------------------------------------------------------------
            if (DisplayUserIdInReviewItemHierarchyUserId)
            {
                // A null or empty UserId is grouped under "__Unassigned__". Other ids are trimmed,
                // so a whitespace-only id becomes empty and is dropped. The ids are then
                // de-duplicated and sorted, which gives the user nodes a stable order.
                var userIdCollection = this._reviewItemNodeCollectionCache.Select(a => string.IsNullOrEmpty(a.Value.UserId) ? "__Unassigned__" : a.Value.UserId.Trim()).Where(a => !string.IsNullOrEmpty(a)).Distinct().OrderBy(a => a).ToList();
                foreach (string userId in userIdCollection)
                {
                    // With users "a" and "b", the user nodes get ids 0 and 1, and _userIdMap maps
                    // each user to its node id.
                    id++;

                    if (!_userIdMap.ContainsKey(userId))
                    {
                        _userIdMap.Add(userId, id);
                    }

                    // User nodes are top-level dummies: ParentId -1 and Level -1 mark them as
                    // roots above the item nodes.
                    ReviewItemNodeDto userIdNode = new ReviewItemNodeDto(isDummy: true)
                    {
                        Id = id,
                        UserId = userId,
                        ParentId = -1,
                        Level = -1,
                        IsDummy = true,
                        IsVisible = true,
                        IsUserIdNode = true,
                    };

                    outputCollection.Add(userIdNode);
                }
            }

            //-----------------------------------------------------------------------
            var distinctCollection = new List<ReviewItemNodeDto>();

            //-----------------------------------------------------------------------
            if (this._shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
            {
                // Ordering by key before Distinct makes the entry with the lowest key represent
                // each takeoff object, since Distinct keeps first occurrences. In the ThenBy
                // chain, false sorts before true. Within one description the order is therefore:
                // other types, then full automatic, semi automatic, modified and unmodified. This
                // branch applies whether or not user ids are displayed.
                distinctCollection = (from a in this._reviewItemNodeCollectionCache.OrderBy(a => a.Key).Where(a => a.Value.TakeoffObject != null)
                                      select a).Select(a => a.Value).Distinct(new TakeoffObjectNodeComparer()).OrderBy(item => item.TakeoffObject.Description)
                                      .ThenBy(item => item.ReviewItemType == ReviewItemType.UnModifiedAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.ModifiedAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.SemiAutomaticAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.FullAutomaticAssignment).ToList();
            }
            else if (!DisplayUserIdInReviewItemHierarchyUserId)
            {
                // When user ids are hidden, items are grouped per resource only. Entries without
                // an EstResourceId are left out, and sorting follows the same rules as the takeoff
                // branch.
                distinctCollection = (from a in this._reviewItemNodeCollectionCache.OrderBy(a => a.Key).Where(a => !string.IsNullOrEmpty(a.Value.EstResourceId))
                                      select a).Select(a => a.Value).Distinct(new ResourceNodeComparer()).OrderBy(item => item.EstResourceDesc)
                                      .ThenBy(item => item.ReviewItemType == ReviewItemType.UnModifiedAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.ModifiedAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.SemiAutomaticAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.FullAutomaticAssignment).ToList();
            }
            else
            {
                // When user ids are shown, the comparer also groups by user, so one resource can
                // appear once for each user.
                distinctCollection = (from a in this._reviewItemNodeCollectionCache.OrderBy(a => a.Key).Where(a => !string.IsNullOrEmpty(a.Value.EstResourceId))
                                      select a).Select(a => a.Value).Distinct(new ResourceAndUserNodeComparer()).OrderBy(item => item.EstResourceDesc)
                                      .ThenBy(item => item.ReviewItemType == ReviewItemType.UnModifiedAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.ModifiedAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.SemiAutomaticAssignment).ThenBy(item => item.ReviewItemType == ReviewItemType.FullAutomaticAssignment).ToList();
            }

            //-----------------------------------------------------------------------
            ReviewItemNodeCollectionView.Clear();

            //-----------------------------------------------------------------------
            distinctCollection.ForEach(distinctCollectionItem => distinctCollectionItem.Id = ++id);

            //-----------------------------------------------------------------------
            foreach (var item in distinctCollection.ToList())
            {
                // Every rebuilt node starts collapsed, and its expansion history is reset.
                item.WasExpanded = false;
                item.IsExpanded = false;
                // The loop runs over a ToList snapshot, because each pass appends to
                // distinctCollection, and enumerating the list itself while adding would throw.
                // Take user nodes 0–1 and items 2–3: the hidden dummies get ids 4 and 5, with
                // ParentId 2 and 3. Each item node thus has one child entry before any real
                // children are added.
                distinctCollection.Add(new ReviewItemNodeDto(isDummy: true) { Id = ++id, ParentId = item.Id, Level = 0, IsDummy = true, IsVisible = false });
            }

            //-----------------------------------------------------------------------
            var outputFinalCollection = distinctCollection;
            // User nodes are appended after the items and their placeholders, so only the ids link
            // nodes; position in the list does not.
            if (DisplayUserIdInReviewItemHierarchyUserId)
            {
                // Concat builds a new list, which leaves distinctCollection itself unchanged.
                outputFinalCollection = outputFinalCollection.Concat(outputCollection).ToList();
            }

            //-----------------------------------------------------------------------
            ReviewItemNodeCollectionView = new System.Collections.ObjectModel.ObservableCollection<ReviewItemNodeDto>(outputFinalCollection);

            //-----------------------------------------------------------------------
            _childNodesLoadingEnabled = true;
        }

        /// <summary>
        /// Returns true only when at least one operation mode flag is set that the license also
        /// permits.
        /// </summary>
        public bool CanLoadTreeNodes()
        {
            // Automatic-assignment licensing covers the semi and full automatic modes. Review
            // licensing covers the unmodified and modified modes. For example, a license that
            // permits review but not automatic assignment, in a mode of only
            // FullAutomaticAssignment, yields false.
            return (this._licenseManager.CanPerformAutomaticAssignment && (this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment) || this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment))) ||
                (this._licenseManager.CanPerformAssignmentReview && (this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.UnModifiedAssignment) || this._shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.ModifiedAssignment)));
        }
        #endregion
    }
}
