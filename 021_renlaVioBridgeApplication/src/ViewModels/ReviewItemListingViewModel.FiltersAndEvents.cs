/*
 * Handles the review-item tree's category filters, its busy state, the shell events it reacts to
 * (bridge loaded or closed, user or user-id filter changed, assignment submitted, root mode
 * changed) and the caches that remember which tree nodes are expanded. Each filter toggle flips
 * one flag in CurrentAssignmentViewOperationMode, saves the expanded nodes, awaits
 * LoadTreeNodeCollection and then clears IsBusy. IsBusy is set before that work and cleared after
 * it because its setter drives the status text and the view's busy display. AddExpandedNode and
 * RemoveExpandedNode keep four string sets, one per hierarchy and user-id display combination.
 * OnAssignmentSubmitted uses RemoveExpandedNode to collapse the affected nodes before reloading
 * and reselecting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Common.Properties;
using System.Linq.Expressions;


namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class ReviewItemListingViewModel: ViewModelBase<IReviewItemListingView>
    {
        /// <summary>
        /// The setter, not the field, updates NoRecordsExist, the status text and the view. Callers
        /// rely on setting it true before a reload and false afterwards.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;

                if (value)
                {
                    NoRecordsExist = true;
                    ReviewItemListingStatusDisplayText = Resources.LoadingLabel;
                }
                else
                {
                    // When the full automatic filter is on, clearing busy leaves NoRecordsExist
                    // and the status text unchanged, so they keep their last values, such as the
                    // loading label set when busy began.
                    if (!CurrentAssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment))
                    {
                        NoRecordsExist = false;
                        ReviewItemListingStatusDisplayText = string.Empty;
                    }
                }

                // The view gets the state for both true and false. The change notification comes
                // last, so bound controls already see the updated status values.
                ViewCore.SetBusyState(value);
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public bool IsAutoRefreshRequired { get; set; }

        /// <summary>
        /// ModifiedAssignment is tested by equality, not as a flag. A combined mode such as
        /// ModifiedAssignment plus UnModifiedAssignment gets the full automatic header unless the
        /// root mode is Review.
        /// </summary>
        public string ProcessAllNodesTooltipHeader
        {
            get
            {
                if (_shellService.AssignmentViewOperationMode == AssignmentViewOperationMode.ModifiedAssignment ||
                    _shellService.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Review)
                    return Resources.SubmitModifiedAssignmentsTooltipHeader;

                return Resources.SubmitFullAutomaticAssignmentsTooltipHeader;
            }
        }

        /// <summary>
        /// Uses the same condition as the header so the two texts match. Both are re-raised at the
        /// end of a root mode change.
        /// </summary>
        public string ProcessAllNodesTooltip
        {
            get
            {
                if (_shellService.AssignmentViewOperationMode == AssignmentViewOperationMode.ModifiedAssignment ||
                    _shellService.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Review)
                    return Resources.SubmitModifiedAssignmentsTooltip;

                return Resources.SubmitFullAutomaticAssignmentsTooltip;
            }
        }

        /// <summary>
        /// Reads and writes the shared BridgeContext setting directly and raises no change
        /// notification. It decides which expanded-node sets are used, and whether
        /// AddAssignmentNode groups new parents under user-id rows.
        /// </summary>
        public bool DisplayUserIdInReviewItemHierarchyUserId
        {
            get { return BridgeContext.Instance.AssignmentViewSetting.DisplayUserIdInReviewItemHierarchy; }

            set { BridgeContext.Instance.AssignmentViewSetting.DisplayUserIdInReviewItemHierarchy = value; }
        }

        /// <summary>
        /// The value lives in the shell service, so other code sees the same setting.
        /// OnBridgeClosed resets it to false.
        /// </summary>
        public bool ShowSecondaryMeasurements
        {
            get { return _shellService.ShowSecondaryMeasurements; }
            set
            {
                _shellService.ShowSecondaryMeasurements = value;
                RaisePropertyChanged(() => ShowSecondaryMeasurements);
            }
        }

        public bool CanShowSecondaryMeasurements
        {
            get { return _canShowSecondaryMeasurements; }
            set
            {
                _canShowSecondaryMeasurements = value;
                RaisePropertyChanged(() => CanShowSecondaryMeasurements);
            }
        }

        /// <summary>
        /// The changed-assignments filter is gated only by the review license, as is the
        /// unchanged-assignments filter below.
        /// </summary>
        private bool CanExecuteChangedAssignments()
        {
            return _licenseManager.CanPerformAssignmentReview;
        }
        /// <summary>
        /// The full and semi automatic filters share one requirement: both the automatic and the
        /// manual assignment licenses.
        /// </summary>
        private bool CanExecuteFullAutomaticAssignments()
        {
            return _licenseManager.CanPerformAutomaticAssignment && _licenseManager.CanPerformManualAssignment;
        }

        private bool CanExecuteSemiAutomaticAssignments()
        {
            return _licenseManager.CanPerformAutomaticAssignment && _licenseManager.CanPerformManualAssignment;
        }

        /// <summary>
        /// Two routes enable processing all nodes: full automatic submission of unmodified
        /// assignments, or review submission of takeoff items in modified mode.
        /// </summary>
        private bool CanProcessAllNodes()
        {
            // Route one needs at least one UnModifiedAssignment node, both licenses, no assignment
            // running and the FullAutomaticAssignment flag set.
            if (ReviewItemNodeCollection.Any(reviewItemNode => reviewItemNode.ReviewItemType == ReviewItemType.UnModifiedAssignment))
            {
                if (_licenseManager.CanPerformAutomaticAssignment &&
                    _licenseManager.CanPerformManualAssignment &&
                    !IsAssignmentInProgress &&
                    CurrentAssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment))
                {
                    return true;
                }
            }
            // Route two needs a TakeoffItem node, the review license, a shell mode exactly equal
            // to ModifiedAssignment and no assignment running. Example: only TakeoffItem nodes
            // while in full automatic mode fails route one for lack of unmodified nodes, and fails
            // route two unless the mode is exactly ModifiedAssignment, so the result is false.
            return ReviewItemNodeCollection.Count(reviewItemNode => reviewItemNode.ReviewItemType == ReviewItemType.TakeoffItem) > 0 &&
                (_licenseManager.CanPerformAssignmentReview &&
                _shellService.AssignmentViewOperationMode == AssignmentViewOperationMode.ModifiedAssignment &&
                !IsAssignmentInProgress);
        }

        private bool CanExecuteUnchangedAssignments()
        {
            return _licenseManager.CanPerformAssignmentReview;
        }

        /// <summary>
        /// Flips the FullAutomaticAssignment flag and reloads the tree with expansion preserved.
        /// </summary>
        private async void ToggleFullAutomaticAssignments()
        {
            IsBusy = true;

            // The flag is cleared when set and set when clear; the other flags in the mode are
            // left alone.
            if (CurrentAssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment))
                CurrentAssignmentViewOperationMode &= ~AssignmentViewOperationMode.FullAutomaticAssignment;
            else
                CurrentAssignmentViewOperationMode |= AssignmentViewOperationMode.FullAutomaticAssignment;

            RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);

            // The expanded nodes are saved before the reload so the rebuilt tree can restore them.
            SaveExpandedNodeCollectionView();
            await LoadTreeNodeCollection(false, true);

            // CanProcessAllNodes depends on the FullAutomaticAssignment flag and on the reloaded
            // nodes, so the command is re-evaluated only after the reload.
            ProcessAllNodesCommand.RaiseCanExecuteChanged();

            // The IsBusy setter reads the flag just toggled to decide whether to clear the status
            // text.
            IsBusy = false;
        }

        /// <summary>
        /// Same sequence as the full automatic toggle for the ModifiedAssignment flag, but it ends
        /// by updating the focused item instead of re-evaluating the process-all command.
        /// </summary>
        private async void ToggleModifiedAssignments()
        {
            IsBusy = true;

            if (CurrentAssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.ModifiedAssignment))
                CurrentAssignmentViewOperationMode &= ~AssignmentViewOperationMode.ModifiedAssignment;
            else
                CurrentAssignmentViewOperationMode |= AssignmentViewOperationMode.ModifiedAssignment;

            RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);

            SaveExpandedNodeCollectionView();
            await LoadTreeNodeCollection(false, true);

            UpdateFocusedReviewItem();
            IsBusy = false;
        }

        /// <summary>
        /// Same sequence for the SemiAutomaticAssignment flag, again re-evaluating the process-all
        /// command after the reload.
        /// </summary>
        private async void ToggleSemiAutomaticAssignments()
        {
            IsBusy = true;

            if (CurrentAssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment))
                CurrentAssignmentViewOperationMode &= ~AssignmentViewOperationMode.SemiAutomaticAssignment;
            else
                CurrentAssignmentViewOperationMode |= AssignmentViewOperationMode.SemiAutomaticAssignment;

            RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);

            SaveExpandedNodeCollectionView();
            await LoadTreeNodeCollection(false, true);
            ProcessAllNodesCommand.RaiseCanExecuteChanged();

            IsBusy = false;
        }

        /// <summary>
        /// Same sequence for the UnModifiedAssignment flag, ending with the focused item update.
        /// </summary>
        private async void ToggleUnModifiedAssignments()
        {
            IsBusy = true;

            if (CurrentAssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.UnModifiedAssignment))
                CurrentAssignmentViewOperationMode &= ~AssignmentViewOperationMode.UnModifiedAssignment;
            else
                CurrentAssignmentViewOperationMode |= AssignmentViewOperationMode.UnModifiedAssignment;

            RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);

            SaveExpandedNodeCollectionView();
            await LoadTreeNodeCollection(false, true);

            UpdateFocusedReviewItem();
            IsBusy = false;
        }

        /// <summary>
        /// Unlike the toggles, this replaces the whole mode with UnModifiedAssignment alone,
        /// dropping every other flag. It returns a Task so callers can await the reload.
        /// </summary>
        private async Task ShowUnModifiedAssignments()
        {
            IsBusy = true;
            CurrentAssignmentViewOperationMode = AssignmentViewOperationMode.UnModifiedAssignment;

            RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);

            SaveExpandedNodeCollectionView();
            await LoadTreeNodeCollection(false, true);

            UpdateFocusedReviewItem();
            IsBusy = false;
        }

        /// <summary>
        /// Resets all per-project state when the bridge closes. The caches use null-conditional
        /// calls because they may not have been created yet; the expanded-node sets are created
        /// lazily in AddExpandedNode and RemoveExpandedNode.
        /// </summary>
        private void OnBridgeClosed()
        {
            _currentProjectId = null;

            _currentTkoProjectForAutoAssignment = null;

            _expandedResourceNodeCollectionCache?.Clear();

            _expandedTakeoffObjectNodeCollectionCache?.Clear();

            _expandedUserIdResourceNodeCollectionCache?.Clear();

            _expandedUserIdTakeoffObjectNodeCollectionCache?.Clear();

            _selectedReviewItemNodeCollection?.Clear();

            _fullAutoSubmisstionErrorInfo = null;

            _reviewItemNodeCollectionCache?.Clear();

            _modifiedAssignmentAutoSubmissionErrorInfo = null;

            // The setter writes false to the shell service and notifies. Clearing the activation
            // flag too means a later switch to Manual mode will not toggle the measurements back
            // on.
            ShowSecondaryMeasurements = false;
            _showSecondaryMeasurementsActivated = false;

            Clear();
        }

        /// <summary>
        /// While a load requested by the estimating system is in progress, loading is left to
        /// OnLoadBridgeFromEstimatingSystemRequestCompleted, which calls Load(true). The user-id
        /// controls are updated in both cases.
        /// </summary>
        private void OnBridgeLoaded()
        {
            if (!_applicationContext.LoadBridgeFromEstimatingSystemRequestInProgress)
                Load(false);

            UpdateUserIdViewControls();
        }

        private void OnLoadBridgeFromEstimatingSystemRequestCompleted()
        {
            Load(true);
        }

        /// <summary>
        /// Skipped only while an assignment is in progress in full or semi automatic mode. For
        /// example, FullAutomaticAssignment with no assignment running still proceeds.
        /// </summary>
        private void OnUserIDFilterValueChanged()
        {
            if ((!_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment) &&
                !_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment)) ||
                !IsAssignmentInProgress)
            {
                // The activation flag is taken from the user's saved assignment preference.
                _userIdFilterActivated = _bridgeSettings.User.AssignmentPreference.ApplyUserIdFilter;

                // If the user-id view cannot be shown, user-id display is turned off before the
                // controls are updated and the tree refreshed.
                if (!CanDisplayUserIdView())
                    DisplayUserIdInReviewItemHierarchyUserId = false;

                UpdateUserIdViewControls();

                Refresh();
            }
        }

        /// <summary>
        /// Picks the takeoff project for auto assignment. A single project is used directly. With
        /// several, the context's auto-assignment source is used. With no bridge or no projects,
        /// the field keeps its value.
        /// </summary>
        private void OnCurrentUserChanged()
        {
            if (BridgeContext.Instance.Bridge != null)
            {
                var tkoCollection = BridgeContext.Instance.Bridge.TakeoffProjectCollection;
                if (tkoCollection?.Any() == true)
                {
                    if (tkoCollection.Count() == 1)
                    {
                        _currentTkoProjectForAutoAssignment = tkoCollection.FirstOrDefault();
                    }
                    else
                    {
                        _currentTkoProjectForAutoAssignment = BridgeContext.Instance.TkoSourceForAutoAssignment;
                    }
                }
            }

            // Uses the same gate as the user-id filter handler, so no refresh happens during a
            // running automatic assignment.
            if ((!_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment) &&
                !_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment)) ||
                !IsAssignmentInProgress)
                Refresh();
        }

        /// <summary>
        /// Refreshes the tree after an assignment, collapses the nodes it touched, reloads, then
        /// reselects the previously selected item.
        /// </summary>
        private async void OnAssignmentSubmitted(object sender, NotificationEventArgs<AssignmentSubmittedEventArgs> e)
        {
            // On an error result, any answer other than Yes stops the handler before anything is
            // refreshed.
            if (e.Data.IsError && _messageService.ShowYesNoQuestion(null, Resources.AssignmentErrorConfirmationMessageForReview, Resources.ApplicationTitle,
           false, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // The selection is captured before the refresh so it can be reselected once the tree
            // is rebuilt.
            var selectedAssignmentNode = SelectedReviewItem;
            var assignmentAction = e.Data.AssignmentAction;
            string keys = null;

            if (e.Data.Key != null)
            {
                keys = e.Data.Key;
            }
            // Awaited before the key lookup so ReviewItemNodeCollectionView reflects the submitted
            // state.
            await Refresh(true);

            // The sets deduplicate nodes reached through several keys. visitedNodes is shared by
            // every FindChildrenOfAssignmentNode call, so it accumulates across all keys and
            // assignments.
            var accumulatedChildren = new HashSet<ReviewItemNodeDto>();
            var accumulatedAssignments = new HashSet<ReviewItemNodeDto>();
            var visitedNodes = new HashSet<string>();

            // Key may hold several takeoff keys separated by commas; "A,B" gives two passes. A
            // null key gives no passes, so only the refresh, reload and reselection happen.
            foreach (var key in keys?.Split(',') ?? new string[0])
            {
                // Matches takeoff items and their children whose TkoKey equals the current key.
                var affectedAssignments = ReviewItemNodeCollectionView.Where(record => (record.ReviewItemType == ReviewItemType.TakeoffItem || record.ReviewItemType == ReviewItemType.ChildOfTakeoffItem)
                    && record.TkoKey == key);

                foreach (var assignment in affectedAssignments)
                {
                    accumulatedAssignments.Add(assignment);

                    ReviewItemNodeDto targetNode;
                    HashSet<string> visitedAssignments;

                    var findChildrenOfAssignmentNode = DataProvider.Instance.FindChildrenOfAssignmentNode(
                    ReviewItemNodeCollection, visitedNodes, out visitedAssignments, out targetNode, assignment.AssignmentKey);

                    foreach (var item in findChildrenOfAssignmentNode)
                    {
                        accumulatedChildren.Add(item);
                    }
                }
            }

            // The expanded state of affected assignments and their children is dropped, so these
            // nodes come back collapsed after the reload. The nodes themselves are handed over,
            // since their keys are built from their own fields.
            foreach (var node in accumulatedAssignments)
            {
                RemoveExpandedNode(node);
            }

            foreach (var node in accumulatedChildren)
            {
                RemoveExpandedNode(node);
            }

            // Reloading after the removals rebuilds the affected nodes collapsed.
            await LoadTreeNodeCollection(true);

            if (selectedAssignmentNode != null)
            {
                string lastResourceKey = string.Empty;
                // A resource key is built only in the ResourceFirst hierarchy; otherwise it stays
                // empty.
                if (_shellService.ReviewItemDisplayHierarchy == renlaVio.Bridge.Common.ResourcrenlaVioDisplayHierarchy.ResourceFirst)
                {
                    // The resource key is the project id of the takeoff shortcut source, or of the
                    // non-takeoff source when the takeoff source is null (null when neither is
                    // set). With user ids shown, the user id is appended: project "P1" and user
                    // "U7" give "P1_U7".
                    lastResourceKey = BridgeContext.Instance.TkoSourceForAssignmentShortCutProcessing == null ? BridgeContext.Instance.NonTkoSourceForAssignmentShortCutProcessing?.TkoProjectId : BridgeContext.Instance.TkoSourceForAssignmentShortCutProcessing.TkoProjectId;

                    if (DisplayUserIdInReviewItemHierarchyUserId)
                    {
                        lastResourceKey = lastResourceKey + "_" + selectedAssignmentNode.UserId;
                    }
                }
                // Takeoff items are found again by TkoKey; any other node type by its
                // AssignmentKey.
                String lastKey = (selectedAssignmentNode.ReviewItemType == ReviewItemType.TakeoffItem)
                                     ? selectedAssignmentNode.TkoKey
                                     : selectedAssignmentNode.AssignmentKey;

                RaisePropertyChanged(() => IsAnyReviewItemSelected);

                // Non-takeoff selections are reselected as UnModifiedAssignment. The second
                // argument is true only when a takeoff shortcut source is set.
                await SelectReviewItemNodesFromShortCut(selectedAssignmentNode.ReviewItemType == ReviewItemType.TakeoffItem ? ReviewItemType.TakeoffItem : ReviewItemType.UnModifiedAssignment,
                        BridgeContext.Instance.TkoSourceForAssignmentShortCutProcessing != null, lastKey, lastResourceKey, selectedAssignmentNode.UserId);
            }
            else
            {
                RaisePropertyChanged(() => IsAnyReviewItemSelected);
            }

            // nameof supplies the resource's name, not its text. If the action renders as
            // "Assign", the status becomes "AssignTakeoffSuccessfullyAssigned".
            LastAssignedReviewItemStatus = assignmentAction + nameof(Resources.TakeoffSuccessfullyAssigned);
        }

        /// <summary>
        /// Returns early with an empty or null view, leaving the sets untouched. TakeoffObjectFirst
        /// uses the takeoff sets; every other hierarchy uses the resource sets. Both sets for the
        /// chosen hierarchy are created if null.
        /// </summary>
        public void RemoveExpandedNode(ReviewItemNodeDto treeRecord)
        {
            if (ReviewItemNodeCollectionView == null || !ReviewItemNodeCollectionView.Any())
                return;

            if (SelectedReviewItemHierarchy == (int)renlaVio.Bridge.Common.ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
            {
                if (_expandedTakeoffObjectNodeCollectionCache == null)
                    _expandedTakeoffObjectNodeCollectionCache = new HashSet<string>();

                if (_expandedUserIdTakeoffObjectNodeCollectionCache == null)
                    _expandedUserIdTakeoffObjectNodeCollectionCache = new HashSet<string>();

                // With user ids shown, Level -1 nodes (user-id rows) are keyed by UserId and other
                // nodes by TkoKey. Example: a Level 2 node with TkoKey "T9" removes "T9" from the
                // user-id takeoff set.
                if (DisplayUserIdInReviewItemHierarchyUserId)
                {
                    if (treeRecord.Level == -1)
                    {
                        if (_expandedUserIdTakeoffObjectNodeCollectionCache.Contains(treeRecord.UserId))
                        {
                            _expandedUserIdTakeoffObjectNodeCollectionCache.Remove(treeRecord.UserId);
                        }

                    }
                    else
                    {
                        if (_expandedUserIdTakeoffObjectNodeCollectionCache.Contains(treeRecord.TkoKey))
                        {
                            _expandedUserIdTakeoffObjectNodeCollectionCache.Remove(treeRecord.TkoKey);
                        }
                    }

                }
                else
                {
                    if (_expandedTakeoffObjectNodeCollectionCache.Contains(treeRecord.TkoKey))
                    {
                        _expandedTakeoffObjectNodeCollectionCache.Remove(treeRecord.TkoKey);
                    }
                }
            }
            else
            {
                // The resource branch mirrors the takeoff branch, with ResourceKey in place of
                // TkoKey.
                if (_expandedResourceNodeCollectionCache == null)
                    _expandedResourceNodeCollectionCache = new HashSet<string>();

                if (_expandedUserIdResourceNodeCollectionCache == null)
                    _expandedUserIdResourceNodeCollectionCache = new HashSet<string>();

                if (DisplayUserIdInReviewItemHierarchyUserId)
                {
                    if (treeRecord.Level == -1)
                    {
                        if (_expandedUserIdResourceNodeCollectionCache.Contains(treeRecord.UserId))
                        {
                            _expandedUserIdResourceNodeCollectionCache.Remove(treeRecord.UserId);
                        }
                    }
                    else
                    {
                        if (_expandedUserIdResourceNodeCollectionCache.Contains(treeRecord.ResourceKey))
                        {
                            _expandedUserIdResourceNodeCollectionCache.Remove(treeRecord.ResourceKey);
                        }
                    }
                }
                else
                {
                    if (_expandedResourceNodeCollectionCache.Contains(treeRecord.ResourceKey))
                    {
                        _expandedResourceNodeCollectionCache.Remove(treeRecord.ResourceKey);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RemoveExpandedNode with the same choice of set and key.
        /// </summary>
        public void AddExpandedNode(ReviewItemNodeDto treeRecord)
        {
            // Ignored while _restoringExpandedNodes is set, so expansions made during restoration
            // do not write into the sets being restored.
            if (_restoringExpandedNodes)
                return;

            if (ReviewItemNodeCollectionView == null || !ReviewItemNodeCollectionView.Any())
                return;

            if (SelectedReviewItemHierarchy == (int)renlaVio.Bridge.Common.ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
            {
                if (_expandedTakeoffObjectNodeCollectionCache == null)
                    _expandedTakeoffObjectNodeCollectionCache = new HashSet<string>();

                if (_expandedUserIdTakeoffObjectNodeCollectionCache == null)
                    _expandedUserIdTakeoffObjectNodeCollectionCache = new HashSet<string>();

                if (DisplayUserIdInReviewItemHierarchyUserId)
                {
                    if (treeRecord.Level == -1)
                    {
                        if (!_expandedUserIdTakeoffObjectNodeCollectionCache.Contains(treeRecord.UserId))
                        {
                            _expandedUserIdTakeoffObjectNodeCollectionCache.Add(treeRecord.UserId);
                        }
                    }
                    else
                    {
                        if (!_expandedUserIdTakeoffObjectNodeCollectionCache.Contains(treeRecord.TkoKey))
                        {
                            _expandedUserIdTakeoffObjectNodeCollectionCache.Add(treeRecord.TkoKey);
                        }
                    }

                }
                else
                {
                    if (!_expandedTakeoffObjectNodeCollectionCache.Contains(treeRecord.TkoKey))
                    {
                        _expandedTakeoffObjectNodeCollectionCache.Add(treeRecord.TkoKey);
                    }
                }
            }
            else
            {
                if (_expandedResourceNodeCollectionCache == null)
                    _expandedResourceNodeCollectionCache = new HashSet<string>();

                if (_expandedUserIdResourceNodeCollectionCache == null)
                    _expandedUserIdResourceNodeCollectionCache = new HashSet<string>();

                if (DisplayUserIdInReviewItemHierarchyUserId)
                {
                    if (treeRecord.Level == -1)
                    {
                        if (!_expandedUserIdResourceNodeCollectionCache.Contains(treeRecord.UserId))
                        {
                            _expandedUserIdResourceNodeCollectionCache.Add(treeRecord.UserId);
                        }
                    }
                    else
                    {
                        if (!_expandedUserIdResourceNodeCollectionCache.Contains(treeRecord.ResourceKey))
                        {
                            _expandedUserIdResourceNodeCollectionCache.Add(treeRecord.ResourceKey);
                        }
                    }

                }
                else if (!_expandedResourceNodeCollectionCache.Contains(treeRecord.ResourceKey))
                {
                    _expandedResourceNodeCollectionCache.Add(treeRecord.ResourceKey);
                }
            }
        }

        /// <summary>
        /// Inserts the nodes of one assignment into the current view without a full reload. Each
        /// node is attached to a matching parent, or a new parent row is created for it.
        /// </summary>
        private async Task AddAssignmentNode(string assignmentId)
        {
            if (_restoringExpandedNodes)
                return;

            // New ids continue after the largest Id in the view, or from 1 when the view is empty,
            // so the first new id there is 2.
            var currentId = ReviewItemNodeCollectionView.Any() ? ReviewItemNodeCollectionView.Select(a => a.Id).Max() : 1;

            var records = await GetReviewAssignmentNodes(null, assignmentId);

            foreach (var newValue in records)
            {
                newValue.Id = ++currentId;

                // Existing cache entries are left as they are; only keys not yet cached are
                // inserted.
                if (!_reviewItemNodeCollectionCache.ContainsKey(newValue.Key))
                {
                    _reviewItemNodeCollectionCache.AddOrUpdate(newValue.Key, newValue, (oldKey, oldValue) =>
                    {
                        oldValue.ReviewItemType = newValue.ReviewItemType;
                        oldValue.IsMappedMeasurementRemoved = newValue.IsMappedMeasurementRemoved;
                        oldValue.TakeoffObject = newValue.TakeoffObject;
                        return oldValue;
                    });
                }

                ReviewItemNodeDto parentItem = null;

                // The parent is found with the comparer matching the hierarchy. Dummy rows are
                // excluded so a placeholder is never chosen as a parent.
                if (_shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                {
                    var tkoComparer = new TakeoffObjectNodeComparer();
                    parentItem = _reviewItemNodeCollectionView.FirstOrDefault(a => !a.IsDummy && tkoComparer.Equals(a, newValue));
                }
                else
                {
                    var resourceNodeComparer = new ResourceNodeComparer();
                    parentItem = _reviewItemNodeCollectionView.FirstOrDefault(a => !a.IsDummy && resourceNodeComparer.Equals(a, newValue));
                }

                if (parentItem != null)
                {
                    //could have new child node with new revision..
                    if (parentItem.Key != newValue.Key && parentItem.AssignmentKey == newValue.AssignmentKey && records.All(a => a.PassIndex != parentItem.PassIndex))
                    {
                        parentItem.PassIndex = newValue.PassIndex;
                    }
                    newValue.ParentId = parentItem.Id;

                    // A collapsed parent gets no new row in the view; the node is only linked to
                    // it through ParentId.
                    if (parentItem.IsExpanded)
                    {
                        _reviewItemNodeCollectionView.Add(newValue);
                    }
                }
                else
                {
                    // With no parent, a clone of the node becomes a new Level 1 parent, and the
                    // node itself is not added to the view. Example: max Id 10 gives record 11,
                    // parent 12, dummy 13.
                    var parent = newValue.Clone() as ReviewItemNodeDto;
                    int userIdParentId = -1;

                    // With user ids shown, an empty UserId becomes "__Unassigned__" on the clone.
                    // The parent hangs under the mapped user-id row, or stays at -1 when there is
                    // no map or no entry.
                    if (DisplayUserIdInReviewItemHierarchyUserId)
                    {
                        if (string.IsNullOrEmpty(parent.UserId))
                        {
                            parent.UserId = "__Unassigned__";
                        }

                        if (_userIdMap != null && _userIdMap.ContainsKey(parent.UserId))
                        {
                            userIdParentId = _userIdMap[parent.UserId];
                        }
                    }

                    parent.IsVisible = IsReviewItemVisible(parent);

                    parent.Level = 1;
                    parent.Id = ++currentId;
                    parent.ParentId = userIdParentId;

                    _reviewItemNodeCollectionView.Add(parent);

                    // A hidden Level 0 dummy row is placed under the new parent. The parent lookup
                    // above skips dummy rows.
                    var dummy = new ReviewItemNodeDto(true);
                    dummy.Id = ++currentId;
                    dummy.ParentId = parent.Id;
                    dummy.Level = 0;
                    dummy.IsDummy = true;
                    dummy.IsVisible = false;

                    _reviewItemNodeCollectionView.Add(dummy);
                }
            }

        }

        /// <summary>
        /// Expansion is saved whenever the old root mode was not None. The tree is rebuilt only for
        /// a non-None new mode when the event does not suppress the refresh.
        /// </summary>
        private async void OnAssignmentViewOperationModeChanged(object sender, NotificationEventArgs<RootAssignmentViewOperationModeChangedArgs> e)
        {
            if (e.Data.OldValue != RootAssignmentViewOperationMode.None)
            {
                SaveExpandedNodeCollectionView();
            }

            if (e.Data.NewValue != RootAssignmentViewOperationMode.None && !e.Data.SuppressTreeRefresh)
            {
                IsBusy = true;

                RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);

                RaisePropertyChanged(() => CurrentRootAssignmentViewOperationMode);

                ProcessAllNodesCommand.RaiseCanExecuteChanged();

                // Coming from None, the cache is cleared only if a new manual assignment requires
                // it.
                if (e.Data.OldValue == RootAssignmentViewOperationMode.None)
                {
                    //Clear cache when review mode changes only if a new manual assignment operation performed..
                    if (_updateRequiredForNewManualAssignment)
                    {
                        Clear();
                    }
                }
                else
                {
                    // A changed display hierarchy is adopted from the shell and the cache is
                    // cleared. Otherwise the cache is cleared, after a second save of the expanded
                    // nodes, only when switching to Automatic with assembly or labor resources in
                    // custom mode.
                    if (SelectedReviewItemHierarchy != (int)_shellService.ReviewItemDisplayHierarchy)
                    {
                        SelectedReviewItemHierarchy = (int)_shellService.ReviewItemDisplayHierarchy;
                        Clear();
                    }
                    else if (_shellService.ResourceTypeInCustomMode.HasFlag(ResourceType.RaldaVoAssembly) || _shellService.ResourceTypeInCustomMode.HasFlag(ResourceType.Labor))
                    {
                        if (e.Data.NewValue == RootAssignmentViewOperationMode.Automatic)
                        {
                            SaveExpandedNodeCollectionView();
                            Clear();
                        }
                    }
                }

                await LoadTreeNodeCollection(false, true);

                UpdateFocusedReviewItem();

                IsBusy = false;

                // Both tooltips depend on the root mode, so they are re-raised after the reload.
                RaisePropertyChanged(() => ProcessAllNodesTooltip);
                RaisePropertyChanged(() => ProcessAllNodesTooltipHeader);
            }

            // Entering None with secondary measurements shown records that fact before toggling.
            // Entering Manual later with the flag set clears the flag and toggles again.
            if (e.Data.NewValue == RootAssignmentViewOperationMode.None && ShowSecondaryMeasurements)
            {
                _showSecondaryMeasurementsActivated = true;
                ToggleShowSecondaryMeasurements();
            }

            if (e.Data.NewValue == RootAssignmentViewOperationMode.Manual && _showSecondaryMeasurementsActivated)
            {
                _showSecondaryMeasurementsActivated = false;
                ToggleShowSecondaryMeasurements();
            }

        }
    }
}
