/*
 * Contract for the review item tree listing, which works on ReviewItemNodeDto nodes. It covers
 * refresh, expand, collapse, focus and selection, and busy state. It also reports the expanded
 * nodes, the selected nodes and the listing position.
 */
using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IReviewItemListingView : IView
    {
        void RefreshList();

        /// <summary>
        /// focusNode defaults to false; pass true to also ask for focus on the expanded node.
        /// </summary>
        void ExpandTreeListRowData(ReviewItemNodeDto reviewItemNode, bool focusNode = false);

        ReviewItemNodeDto GetFocusedReviewItem();

        void SetFocusedReviewItem(ReviewItemNodeDto focusedReviewItem);

        /// <summary>
        /// Clears any selection present.
        /// </summary>
        void ClearCustomSelection(bool isAssignmentInProgress = false);

        void CollapseAll();

        void SetBusyState(bool p);
        /// <summary>
        /// Both parameters are optional: isChecked defaults to true and reviewItemCollection
        /// defaults to null.
        /// </summary>
        void SetFocusForSelectedNodes(bool isChecked = true, Collection<ReviewItemNodeDto> reviewItemCollection = null);
        void ClearFocusedNodes(bool isRefresh = false);
        int GetCurrentFocussedNode();
        void SetFocusOnAdjacentNode(int rowHandle);
        List<ReviewItemNodeDto> GetExpandedNodeCollection();
        List<ReviewItemNodeDto> GetSelectedNodes();
        ReviewItemListingPosition GetReviewItemListingPosition();
    }
}
