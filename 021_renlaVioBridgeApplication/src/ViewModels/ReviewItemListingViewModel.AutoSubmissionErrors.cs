/*
 * Shows the errors from automatic assignment submission on the rows of the review item tree, and
 * picks the takeoff project that automatic assignment should use. Both error updaters work the
 * same way: they read ReviewItemNodeCollectionView and SelectedReviewItemHierarchy, clear every
 * existing ErrorInfo, and then, for each error record, find the matching row and write its message
 * there. A matching row can sit under a parent that is not yet expanded; the updaters ask ViewCore
 * to expand that parent before they look for the child row. LoadTkoProjectForAutoAssignment fills
 * the _currentTkoProjectForAutoAssignment field for later auto-assignment work, asking the user to
 * choose a project when more than one exists and no source is already set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Input;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using CommonServiceLocator;
using static renlaVio.Bridge.Common.Properties.Messages;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region Methods

        /// <summary>
        /// Puts errors from fully automatic assignment onto tree rows. An error record goes to at
        /// most one row: the top-level row or a child row, depending on the display hierarchy and
        /// on the record's ErrorCode.
        /// </summary>
        private void UpdateFullAutoAssignmentSubmissionErrorInfo(List<AutoSubmissionErrorInfo> fullAutoSubmisstionErrorInfo)
        {
            // A null or empty error list returns before the clearing step, so messages already
            // shown on rows stay as they are.
            if (fullAutoSubmisstionErrorInfo == null || !fullAutoSubmisstionErrorInfo.Any())
            {
                return;
            }
            // With no rows there is nothing to mark, and the clearing step below would do nothing
            // anyway.
            if (ReviewItemNodeCollectionView == null || !ReviewItemNodeCollectionView.Any())
            {
                return;
            }
            // Set the ErrorInfo to null for all nodes where ErrorInfo is not null - to set initial state
            var reviewItemsWithError = ReviewItemNodeCollectionView.Where(rec => !string.IsNullOrEmpty(rec.ErrorInfo)).ToList();
            // Clearing runs once, before any matching, so a row that no incoming record matches
            // ends up with no message.
            if (reviewItemsWithError.Any())
            {
                reviewItemsWithError.ToList().ForEach(rec => rec.ErrorInfo = null);
            }

            // Each record is handled on its own; if two records match the same row, the later
            // one's message overwrites the earlier one.
            foreach (var item in fullAutoSubmisstionErrorInfo)
            {
                ReviewItemNodeDto errorInfoObj = null;
                // In takeoff-object-first order, rows are narrowed by takeoff object keys: the L1
                // row takes takeoff errors, and an L0 row with the matching resource takes
                // resource errors.
                if (SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                {
                    // Where is deferred, so this query is evaluated again at each FirstOrDefault
                    // below; any rows that expanding the parent adds to the view are seen by the
                    // child search. Dummy rows and rows not marked fully automatic never match.
                    var relevantNodeCollection = ReviewItemNodeCollectionView.Where(rec => { 
                        return !rec.IsDummy && rec.TakeoffObject.TkoProjectId == item.ReviewItemNodeDto.TakeoffObject.TkoProjectId
                            && rec.TakeoffObjectType == item.ReviewItemNodeDto.TakeoffObjectType 
                            && rec.TakeoffSystemId == item.ReviewItemNodeDto.TakeoffSystemId 
                            && rec.TakeoffObject.TkoId == item.ReviewItemNodeDto.TakeoffObject.TkoId 
                            && rec.AssignmentHistoryType == AssignmentHistoryType.FullyAutomatic;}
                            );
                    // This is null when no L1 row matches; a takeoff error then marks nothing.
                    var relevantNode = relevantNodeCollection.FirstOrDefault(rec => rec.Level == (int)TakeoffReviewItemLevel.L1);

                    // An ErrorCode other than "TkoError" or "ResError" leaves errorInfoObj null,
                    // so that record is skipped.
                    if (item.ErrorCode == "TkoError")
                    {
                        errorInfoObj = relevantNode;
                    }
                    else if (item.ErrorCode == "ResError")
                    {
                        // The parent is expanded only once. When no L1 row matched, expansion is
                        // skipped, but the L0 search below still runs.
                        if (relevantNode != null && !relevantNode.WasExpanded)
                        {
                            ViewCore.ExpandTreeListRowData(relevantNode);
                        }
                        // The row must match both the resource id and the resource type, at level
                        // L0.
                        errorInfoObj = relevantNodeCollection.FirstOrDefault(rec =>
                            rec.EstResourceId == item.ReviewItemNodeDto.EstResourceId
                            && rec.EstResourceType == item.ReviewItemNodeDto.EstResourceType
                            && rec.Level == (int)TakeoffReviewItemLevel.L0);
                    }
                }
                else
                {
                    var relevantNodeCollection = ReviewItemNodeCollectionView.Where(rec => { 
                        return !rec.IsDummy && rec.EstResourceId == item.ReviewItemNodeDto.EstResourceId
                        && rec.EstResourceType == item.ReviewItemNodeDto.EstResourceType
                        && rec.AssignmentHistoryType == AssignmentHistoryType.FullyAutomatic;
                        });
                    // In resource-first order the roles swap: rows are narrowed by resource id and
                    // type, the L1 row takes resource errors, and takeoff errors go to an L0
                    // child.
                    var relevantNode = relevantNodeCollection.FirstOrDefault(rec => rec.Level == (int)ResourceReviewItemLevel.L1);
                    if (item.ErrorCode == "TkoError")
                    {
                        // The L1 resource row is expanded first so its takeoff children can be
                        // searched.
                        if (relevantNode != null && !relevantNode.WasExpanded)
                        {
                            ViewCore.ExpandTreeListRowData(relevantNode);
                        }
                        // The same four takeoff keys used in the other order, limited here to L0
                        // rows.
                        errorInfoObj = relevantNodeCollection.FirstOrDefault(rec => rec.TakeoffObject.TkoProjectId == item.ReviewItemNodeDto.TakeoffObject.TkoProjectId
                            && rec.TakeoffObjectType == item.ReviewItemNodeDto.TakeoffObjectType
                            && rec.TakeoffSystemId == item.ReviewItemNodeDto.TakeoffSystemId
                            && rec.TakeoffObject.TkoId == item.ReviewItemNodeDto.TakeoffObject.TkoId
                            && rec.Level == (int)ResourceReviewItemLevel.L0);
                    }
                    else if (item.ErrorCode == "ResError")
                    {
                        errorInfoObj = relevantNode;
                    }
                }
                // A record that matched no row, or that carries empty ErrorInfo, is dropped
                // without any message.
                if (errorInfoObj != null && !string.IsNullOrEmpty(item.ErrorInfo))
                {
                    // When the text equals the W077 message (current culture, ignoring case), the
                    // row shows W101 instead; any other text is copied unchanged.
                    if (item.ErrorInfo.Equals(W077, StringComparison.CurrentCultureIgnoreCase))
                    {
                        errorInfoObj.ErrorInfo = W101;
                    }
                    else
                    {
                        errorInfoObj.ErrorInfo = item.ErrorInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the fully automatic updater, except that rows are selected by
        /// ReviewItemType.ModifiedAssignment instead of assignment history, and the resource match
        /// also checks the resource description.
        /// </summary>
        private void UpdateModifiedAssignmentAutoSubmissionErrorInfo(List<AutoSubmissionErrorInfo> autoSubmisstionErrorInfo)
        {
            if (autoSubmisstionErrorInfo == null || !autoSubmisstionErrorInfo.Any())
            {
                return;
            }
            if (ReviewItemNodeCollectionView == null || !ReviewItemNodeCollectionView.Any())
            {
                return;
            }

            // Set the ErrorInfo to null for all nodes where ErrorInfo is not null - to set initial state
            var reviewItemsWithError = ReviewItemNodeCollectionView.Where(rec => !string.IsNullOrEmpty(rec.ErrorInfo)).ToList();
            if (reviewItemsWithError.Any())
            {
                reviewItemsWithError.ToList().ForEach(rec => rec.ErrorInfo = null);
            }
            foreach (var item in autoSubmisstionErrorInfo)
            {
                ReviewItemNodeDto errorInfoObj = null;
                if (SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                {
                    // Takeoff-object-first narrowing, limited to non-dummy modified-assignment
                    // rows.
                    var relevantNodeCollection = ReviewItemNodeCollectionView.Where(rec=> { return !rec.IsDummy && rec.TakeoffObject.TkoProjectId == item.ReviewItemNodeDto.TakeoffObject.TkoProjectId
                        && rec.TakeoffObjectType == item.ReviewItemNodeDto.TakeoffObjectType 
                        && rec.TakeoffSystemId == item.ReviewItemNodeDto.TakeoffSystemId
                        && rec.TakeoffObject.TkoId == item.ReviewItemNodeDto.TakeoffObject.TkoId
                        && rec.ReviewItemType == ReviewItemType.ModifiedAssignment; });
                    var relevantNode = relevantNodeCollection.FirstOrDefault(rec => rec.Level == (int)TakeoffReviewItemLevel.L1);

                    if (item.ErrorCode == "TkoError")
                    {
                        errorInfoObj = relevantNode;
                    }
                    else if (item.ErrorCode == "ResError")
                    {
                        // Expands the L1 takeoff row before its resource children are searched.
                        if (relevantNode != null && !relevantNode.WasExpanded)
                        {
                            ViewCore.ExpandTreeListRowData(relevantNode);
                        }
                        // An empty description in the record matches a row with any description;
                        // otherwise the descriptions must be equal, ignoring case under the
                        // invariant culture, so "Concrete" matches "CONCRETE".
                        errorInfoObj = relevantNodeCollection.FirstOrDefault(rec => rec.EstResourceId == item.ReviewItemNodeDto.EstResourceId
                        && (string.IsNullOrEmpty(item.ReviewItemNodeDto.EstResourceDesc) || item.ReviewItemNodeDto.EstResourceDesc.Equals(rec.EstResourceDesc, StringComparison.InvariantCultureIgnoreCase))
                        && rec.EstResourceType == item.ReviewItemNodeDto.EstResourceType
                        && rec.Level == (int)TakeoffReviewItemLevel.L0);
                    }
                }
                else
                {
                    // Here the description check is part of the narrowing filter, so the L1
                    // resource row must match the description as well.
                    var relevantNodeCollection = ReviewItemNodeCollectionView.Where(rec => {
                        return !rec.IsDummy && rec.EstResourceId == item.ReviewItemNodeDto.EstResourceId
                        && (string.IsNullOrEmpty(item.ReviewItemNodeDto.EstResourceDesc) || item.ReviewItemNodeDto.EstResourceDesc.Equals(rec.EstResourceDesc, StringComparison.InvariantCultureIgnoreCase))
                        && rec.EstResourceType == item.ReviewItemNodeDto.EstResourceType
                        && rec.ReviewItemType == ReviewItemType.ModifiedAssignment;
                        });
                    var relevantNode = relevantNodeCollection.FirstOrDefault(rec => rec.Level == (int)ResourceReviewItemLevel.L1);

                    if (item.ErrorCode == "TkoError")
                    {
                        // Expands the L1 resource row before its takeoff children are searched.
                        if (relevantNode != null && !relevantNode.WasExpanded)
                        {
                            ViewCore.ExpandTreeListRowData(relevantNode);
                        }
                        // Looks for an L0 row using all four takeoff keys.
                        errorInfoObj = relevantNodeCollection.FirstOrDefault(rec => rec.TakeoffObject.TkoProjectId == item.ReviewItemNodeDto.TakeoffObject.TkoProjectId
                        && rec.TakeoffObjectType == item.ReviewItemNodeDto.TakeoffObjectType 
                        && rec.TakeoffSystemId == item.ReviewItemNodeDto.TakeoffSystemId
                        && rec.TakeoffObject.TkoId == item.ReviewItemNodeDto.TakeoffObject.TkoId
                        && rec.Level == (int)ResourceReviewItemLevel.L0);
                    }
                    else if (item.ErrorCode == "ResError")
                    {
                        errorInfoObj = relevantNode;
                    }
                }
                // Same W077-to-W101 substitution as the fully automatic updater.
                if (errorInfoObj != null && !string.IsNullOrEmpty(item.ErrorInfo))
                {
                    if (item.ErrorInfo.Equals(W077, StringComparison.CurrentCultureIgnoreCase))
                    {
                        errorInfoObj.ErrorInfo = W101;
                    }
                    else
                    {
                        errorInfoObj.ErrorInfo = item.ErrorInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the takeoff project for auto assignment and selects the project to be used for auto assignment
        /// </summary>
        /// <param name="isSuppressed">Indicates whether to suppress the message for opening the bridge file when there are no takeoff projects</param>
        public async Task<bool> LoadTkoProjectForAutoAssignment(bool isSuppressed = false)
        {
            // Stays false unless a project is taken from the single entry, from the context, or
            // from the dialog's OK path.
            var tkoProjectSelected = false;

            var projects = BridgeContext.Instance.Bridge.TakeoffProjectCollection;
            if (projects != null && projects.Any())
            {
                // With exactly one project there is nothing to choose, so it is used without
                // prompting.
                if (projects.Count() == 1)
                {
                    _currentTkoProjectForAutoAssignment = projects.FirstOrDefault();
                    tkoProjectSelected = true;
                }
                else
                {
                    // With several projects, a source already held by the context is used, and no
                    // dialog is shown.
                    _currentTkoProjectForAutoAssignment = BridgeContext.Instance.TkoSourceForAutoAssignment;
                    if (_currentTkoProjectForAutoAssignment == null)
                    {
                        // Set mouse cursor to normal because when in a scenario where no Tko projects are present and user clicks
                        // full assignment without selecting any item for assignment, dialog was opening with hour glass cursor
                        Mouse.OverrideCursor = null;
                        // The dialog is built from the service locator's instance. Its project
                        // list is filled with the current projects before BindTakeoffDetails runs.
                        var modalDialogService = ServiceLocatorHelper.Instance.ModalDialogService;
                        var viewModel = ServiceLocator.Current.GetInstance<TakeoffProjectsViewModel>();
                        var view = viewModel.View as ITakeoffProjectsView;
                        viewModel.TakeoffProjects = new ObservableCollection<BridgrenlaVioProject>(projects);
                        viewModel.BindTakeoffDetails();
                        modalDialogService.ShowDialog(view, viewModel,
                            (result) =>
                            {
                                // Only OK, which the dialog allows once a system and a project are
                                // chosen, takes the project; a cancel or close leaves none.
                                if (view.DialogResult == true)
                                {
                                    _currentTkoProjectForAutoAssignment = viewModel.SelectedTakeoffProject;
                                    tkoProjectSelected = true;
                                }
                            });
                    }
                    else
                    {
                        // The source taken from the context counts as a selection.
                        tkoProjectSelected = true;
                    }
                }
            }
            else if (!isSuppressed)
            {
                // Reset mouse cursor
                Mouse.OverrideCursor = null;
                // When there are no Takeoff Projects, prompt the user to create/open a Takeoff Project (Bridge File)
                if (_messageService.ShowYesNoQuestion(this, string.Format(W052, Environment.NewLine), C018) == MessageBoxResult.Yes)
                {
                    // The collection is read again right after this message is sent.
                    _messageBusService.SendMessage("EditBridgeRequested", new NotificationEventArgs());
                    // Check again to see if any takeoff projects have been added - Bridge file creation/open process is now complete.
                    projects = BridgeContext.Instance.Bridge.TakeoffProjectCollection;
                    if (projects != null && projects.Any())
                    {
                        // The view is refreshed only when projects now exist; a selection is still
                        // not made in this path.
                        IsBusy = true;
                        await Refresh();
                        IsBusy = false;
                    }
                }
            }
            // Returns false when there are no projects, whether or not the user then opened a
            // bridge file, and also when the prompt was suppressed.
            return tkoProjectSelected;
        }
        #endregion Methods
    }
}
