/*
 * Builds and maintains the review-item tree for the listing view. LoadTreeNodeCollection reads the
 * shell's operation-mode flags and the license. Only for categories not yet loaded, it fills the
 * shared _reviewItemNodeCollectionCache with proposed auto-assignment nodes and existing
 * review-assignment nodes, then rebuilds the tree, recomputes visibility and restores expansion.
 * Per-category loaded flags are set after each load and cleared by Clear and
 * RemoveAllAssignmentReviewNodes, so the next load fetches those categories again.
 * PopulateChildren expands a node lazily by swapping its dummy child for clones of matching cache
 * entries, and the remaining methods forward selection, deletion and measurement requests over the
 * message bus and return the handler's boolean reply.
 */
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Validation;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.TakeoffInterface;
using CommonServiceLocator;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace renlaVio.Bridge.Application.ViewModels{
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region LoadTreeNodeCollections

        /// <summary>
        /// Returns false only when nothing was attempted, either because no view mode is active or
        /// because CanLoadTreeNodes refused. Once loading starts it returns true, even if an
        /// exception was caught and shown. cachePersisted false forces a fetch even when the cache
        /// already holds nodes of the requested kind, and isSuppressed is passed through to
        /// AddProposedAssignmentNodes.
        /// </summary>
        public async Task<bool> LoadTreeNodeCollection(bool isSuppressed = false, bool cachePersisted = true)
        {
            // With no view mode selected, existing nodes are hidden instead of removed, so they
            // can be shown again later without a reload.
            if (_shellService.AssignmentViewOperationMode == AssignmentViewOperationMode.None &&
                ReviewItemNodeCollectionView != null)
            {
                foreach (var reviewItemNode in ReviewItemNodeCollectionView)
                {
                    reviewItemNode.IsVisible = false;
                }

                NoRecordsExist = true;
                return false;
            }

            if (!CanLoadTreeNodes())
            {
                // Recomputed from the current nodes so the empty-state flag stays consistent with
                // what is displayed when loading is refused.
                NoRecordsExist = ReviewItemNodeCollectionView == null ||
                   !ReviewItemNodeCollection.Any(item => item.IsVisible);
                return false;
            }


            // The wait cursor and the DoEvents call that pumps the Windows Forms message loop make
            // the cursor change appear before the long awaits start; the finally block resets
            // both.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            System.Windows.Forms.Application.DoEvents();
            NoRecordsExist = false;
            // EndWaiting in the finally block closes whichever waiting dialog either branch below
            // opened, including after an exception.
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            try
            {
                // Set when either branch performs a load step; it keeps the review branch from
                // opening a second waiting dialog and forces BuildTreeNodes below.
                bool bViewLoaded = false;
                if (_licenseManager.CanPerformAutomaticAssignment)
                {
                    if (_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment) ||
                        _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment))
                    {
                        // The auto-assignment load runs only when a selected auto mode has not
                        // been loaded yet or a refresh was requested. Example: semi loaded earlier
                        // and the user now also enables full, so the second clause is true and the
                        // load runs again.
                        if ((!_isSemiAutomaticAssignmentLoaded &&
                            _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                SemiAutomaticAssignment)) ||
                            (!_isFullAutomaticAssignmentLoaded &&
                             _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                 FullAutomaticAssignment)) || IsAutoRefreshRequired)
                        {
                            // Combined from the flags: both set gives SemiAutomatic |
                            // FullyAutomatic, only full gives FullyAutomatic, only semi gives
                            // SemiAutomatic.
                            AssignmentHistoryType assignmentHistoryType = AssignmentHistoryType.FullyAutomatic;
                            if (_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                SemiAutomaticAssignment)  &&  
                                _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                    FullAutomaticAssignment))
                            {
                                assignmentHistoryType = AssignmentHistoryType.SemiAutomatic | AssignmentHistoryType.FullyAutomatic;
                            }
                            else if(_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                FullAutomaticAssignment))
                                {
                                     assignmentHistoryType = AssignmentHistoryType.FullyAutomatic;
                                }
                                else if(_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                    SemiAutomaticAssignment))
                                     {
                                          assignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
                                     }
                          

                            // The scan is skipped when cachePersisted is true and the cache
                            // already holds any semi- or full-automatic node. In that case the
                            // loaded flags below are still set, so the cached nodes are reused as
                            // they are.
                            if (!cachePersisted || !_reviewItemNodeCollectionCache.Any(a =>
                                a.Value.ReviewItemType == ReviewItemType.SemiAutomaticAssignment ||
                                a.Value.ReviewItemType == ReviewItemType.FullAutomaticAssignment))
                            {
                                progressManager.BeginWaiting(true, false, "Scanning for Auto Takeoff Objects . . .",
                                    1000, "Stop");
                                await AddProposedAssignmentNodes(assignmentHistoryType, progressManager,
                                    _currentTkoProjectForAutoAssignment, isSuppressed);
                            }

                            // These flags make later calls with the same mode skip this branch
                            // until Clear resets them.
                            if (!_isSemiAutomaticAssignmentLoaded &&
                                _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                    SemiAutomaticAssignment))
                            {
                                _isSemiAutomaticAssignmentLoaded = true;
                            }

                            if (!_isFullAutomaticAssignmentLoaded &&
                                _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.
                                    FullAutomaticAssignment))
                            {
                                _isFullAutomaticAssignmentLoaded = true;
                            }

                            // The refresh request is consumed here so one request triggers only
                            // one reload.
                            if (IsAutoRefreshRequired)
                            {
                                IsAutoRefreshRequired = false;
                            }

                            bViewLoaded = true;
                        }
                    }       
                }

                if (_licenseManager.CanPerformAssignmentReview)
                {
                    // The review branch runs when either review mode is selected and not yet
                    // loaded. Both flags are set together afterwards, so enabling the other review
                    // mode later does not load again.
                    if ((!_isUnModifiedAssignmentLoaded && _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.UnModifiedAssignment)) ||
                            (!_isModifiedAssignmentLoaded && _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.ModifiedAssignment)) )
                    {
                        // A pending new manual assignment forces a fetch even with a populated
                        // cache. The flag is reset before the await, so it is already cleared if
                        // the load throws.
                        if (!cachePersisted || _updateRequiredForNewManualAssignment || !_reviewItemNodeCollectionCache.Any(a =>
                                a.Value.ReviewItemType == ReviewItemType.ModifiedAssignment ||
                                a.Value.ReviewItemType == ReviewItemType.UnModifiedAssignment))
                        {
                            _updateRequiredForNewManualAssignment = false;
                            // If the auto branch already opened a waiting dialog, it stays in use
                            // here.
                            if (!bViewLoaded)
                            {
                                progressManager.BeginWaiting(true, false, "Loading existing assignments from Bridge database . . .", 1000, "Stop");
                            }
                            var status = await AddReviewAssignmentNodes(progressManager);
                        }
                        _isModifiedAssignmentLoaded = true;
                        _isUnModifiedAssignmentLoaded = true;
                        bViewLoaded = true;
                    }
                }

                // When nothing was loaded and the cache is not persisted, the existing nodes stay
                // as they are. Otherwise the tree is rebuilt from the cache, which is created
                // empty if null so BuildTreeNodes always has a dictionary.
                if (bViewLoaded || cachePersisted)
                {
                    if (_reviewItemNodeCollectionCache == null)
                    {
                        _reviewItemNodeCollectionCache = new ConcurrentDictionary<string, ReviewItemNodeDto>();
                    }

                    BuildTreeNodes();
                }

                if (ReviewItemNodeCollectionView != null)
                {
                    // Every node's visibility is recomputed from the current mode flags. A group
                    // node at level -1 takes its value from its children's IsVisible as it stands
                    // at that point in the loop.
                    foreach (var node in ReviewItemNodeCollectionView)
                    {
                        node.IsVisible = IsReviewItemVisible(node);
                    }
                }
                NoRecordsExist = ReviewItemNodeCollectionView == null || !ReviewItemNodeCollectionView.Any(item => item.IsVisible);
                // The list is refreshed before the expansion state is restored, so restoring works
                // on the rebuilt nodes.
                ViewCore.RefreshList();
                await RestoreExpandedNodeCollectionView();

                // Submission error details are reapplied only while full-automatic mode is shown.
                if (_shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment))
                {
                    UpdateFullAutoAssignmentSubmissionErrorInfo(_fullAutoSubmisstionErrorInfo);
                }

            }
            catch (renlaVio.Bridge.DataProvider.DbException e)
            {
                // Database failures are logged and shown through the E005 message with the
                // exception text inserted.
                _logger.LogError(e);
                _messageService.ShowError(String.Format(Messages.E005, e.Message), "Error");
            }
            catch (TakeoffEngineException e)
            {
                _logger.LogError(e);
                // Takeoff engine failures show their own message, or W042 when that message is
                // null or empty.
                _messageService.ShowError(!string.IsNullOrEmpty(e.Message) ? e.Message : Messages.W042, "Error");
            }
            catch (Exception e)
            {
                // Any other exception is logged and shown with the generic W042 text; the method
                // still returns true afterwards.
                _logger.LogError(e);
                _messageService.ShowError(Messages.W042, "Error");
            }
            finally
            {
                // Runs on success and on failure: the process-all command and its tooltips depend
                // on the node set just rebuilt.
                ProcessAllNodesCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(() => ProcessAllNodesTooltip);
                RaisePropertyChanged(() => ProcessAllNodesTooltipHeader);
                progressManager.EndWaiting();
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.Forms.Application.DoEvents();
            }

            return true;
        }

        /// <summary>
        /// Expands a node lazily. A node that has not been expanded carries one dummy child
        /// (IsDummy with ParentId equal to its Id) so the tree shows an expander. Expanding removes
        /// that dummy and adds clones of the matching cache entries as real children.
        /// </summary>
        public void PopulateChildren(ReviewItemNodeDto treeRecord)
        {
            if (!_childNodesLoadingEnabled)
            {
                return;
            }

            try
            {
                // An already expanded node keeps its children, so expanding it again adds no
                // duplicates.
                if (treeRecord.IsExpanded)
                {
                    return;
                }

                // Marked expanded before the dummy lookup. A node without a dummy therefore stays
                // expanded and gets no children.
                treeRecord.IsExpanded = true;
                var dummyRecord = ReviewItemNodeCollectionView.FirstOrDefault(item => item.IsDummy && item.ParentId == treeRecord.Id);

                if (dummyRecord != null)
                {
                    ReviewItemNodeCollectionView.Remove(dummyRecord);
                }
                else
                {
                    return;
                }

                ObservableCollection<ReviewItemNodeDto> records;
                // In takeoff-object-first hierarchy, children are cache entries with the same
                // takeoff object id and review type whose resource type is enabled in custom mode.
                if (this.SelectedReviewItemHierarchy == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                {

                    records = new ObservableCollection<ReviewItemNodeDto>(_reviewItemNodeCollectionCache.Select(item=> item.Value).Where(
                                    item => string.Equals(item.TakeoffObject.TkoId,
                                                treeRecord.TakeoffObject.TkoId) &&
                                            _shellService.ResourceTypeInCustomMode.HasFlag(
                                                item.EstResourceType) && item.ReviewItemType == treeRecord.ReviewItemType));
                }
                else
                {
                    // In resource-first hierarchy, children must match the resource id,
                    // description, review type and removed-measurement flag, and are ordered by
                    // takeoff object description.
                    if (DisplayUserIdInReviewItemHierarchyUserId == false)
                    {
                        records =
                          new ObservableCollection<ReviewItemNodeDto>((from item in _reviewItemNodeCollectionCache.Select(item => item.Value)
                                                                       where
                                                                           string.Equals(item.EstResourceId,
                                                                               treeRecord.EstResourceId) &&
                                                                           item.ReviewItemType ==
                                                                           treeRecord.ReviewItemType &&
                                                                           _shellService.ResourceTypeInCustomMode
                                                                               .HasFlag(item.EstResourceType) &&
                                                                           item.IsMappedMeasurementRemoved ==
                                                                           treeRecord.IsMappedMeasurementRemoved &&
                                                                           string.Equals(item.EstResourceDesc, treeRecord.EstResourceDesc)
                                                                       orderby item.TakeoffObject.Description
                                                                       select item));
                    }
                    else
                    {
                        // With user ids shown, the takeoff object's creator must also match,
                        // compared ordinal and case-insensitive.
                        records =
                           new ObservableCollection<ReviewItemNodeDto>((from item in _reviewItemNodeCollectionCache.Select(item => item.Value)
                                                                        where
                                                                            string.Equals(item.EstResourceId,
                                                                                treeRecord.EstResourceId) &&
                                                                            string.Equals(item.TakeoffObject.CreatedBy,
                                                                                treeRecord.TakeoffObject.CreatedBy,
                                                                                System.StringComparison
                                                                                    .OrdinalIgnoreCase) &&
                                                                            item.ReviewItemType ==
                                                                            treeRecord.ReviewItemType &&
                                                                            _shellService.ResourceTypeInCustomMode.HasFlag(item.EstResourceType) &&
                                                                            item.IsMappedMeasurementRemoved ==
                                                                            treeRecord.IsMappedMeasurementRemoved &&
                                                                            string.Equals(item.EstResourceDesc, treeRecord.EstResourceDesc)
                                                                        orderby item.TakeoffObject.Description
                                                                        select item));
                    }
                }

                // New ids continue after the largest id in the view. Example: with a maximum of 40
                // and three matches, the children get ids 41, 42 and 43.
                var count = ReviewItemNodeCollectionView.Select(item => item.Id).Max();
                var tmpRecords = new ObservableCollection<ReviewItemNodeDto>();
                records.ToList().ForEach(item =>
                {
                    // The changes are made on the object returned by Clone rather than on the
                    // cache entry. ErrorInfo is cleared, Level set to 0 and ParentId pointed at
                    // the expanded node.
                    var tempNode = (ReviewItemNodeDto)item.Clone();
                    tempNode.Id = ++count;
                    tempNode.ErrorInfo = string.Empty;
                    tempNode.Level = 0;
                    tempNode.ParentId = treeRecord.Id;
                    tmpRecords.Add(tempNode);
                });

                tmpRecords.ToList().ForEach(item => ReviewItemNodeCollectionView.Add(item));
            }
            catch (Exception e)
            {
                // Failures are only logged. The node then remains marked expanded, and its dummy
                // may already be removed.
                _logger.LogError(e);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A group node at level -1 is visible when any of its children in the view is visible.
        /// Other nodes are visible when the mode flag matching their review type is set, and
        /// unknown types are hidden.
        /// </summary>
        public bool IsReviewItemVisible(ReviewItemNodeDto reviewItemNode)
        {
            if (reviewItemNode.Level == -1)
            {
                return _reviewItemNodeCollectionView.Any(a => a.ParentId == reviewItemNode.Id && a.IsVisible);
            }
            else if (reviewItemNode.ReviewItemType == ReviewItemType.SemiAutomaticAssignment)
            {
                return _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.SemiAutomaticAssignment);
            }
            else if (reviewItemNode.ReviewItemType == ReviewItemType.FullAutomaticAssignment)
            {
                return _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.FullAutomaticAssignment);
            }
            else if (reviewItemNode.ReviewItemType == ReviewItemType.UnModifiedAssignment)
            {
                return _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.UnModifiedAssignment);
            }
            else if (reviewItemNode.ReviewItemType == ReviewItemType.ModifiedAssignment)
            {
                return _shellService.AssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.ModifiedAssignment);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Resets the review-loaded flags only while a new manual assignment is pending. The next
        /// LoadTreeNodeCollection then enters the review branch, and the same pending flag forces
        /// the fetch.
        /// </summary>
        public void RemoveAllAssignmentReviewNodes()
        {
            if (!_updateRequiredForNewManualAssignment)
                return;
            _isModifiedAssignmentLoaded = false;
            _isUnModifiedAssignmentLoaded = false;
        }

        /// <summary>
        /// Clears all four loaded flags so the next load re-enters every selected branch, and
        /// empties the view and selection. The cache dictionary itself is not cleared here.
        /// </summary>
        public void Clear()
        {
            _isFullAutomaticAssignmentLoaded = false;
            _isSemiAutomaticAssignmentLoaded = false;
            _isModifiedAssignmentLoaded = false;
            _isUnModifiedAssignmentLoaded = false;
            ReviewItemNodeCollectionView?.Clear();
            _selectedReviewItemNodeCollection?.Clear();
            LastSelectedNodes = null;
        }

        public bool IsAssignmentHistoryExisting(ReviewItemNodeDto reviewItem)
        {
            // Looks up existing history in the Bridge's history catalog using the item's system,
            // object-type and resource keys.
            return _bridgeDataService.IsAssignmentHistoryExisting(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, reviewItem.EstSystemId,
            reviewItem.TakeoffSystemId, reviewItem.TakeoffObjectType, reviewItem.EstResourceType, reviewItem.EstResourceId);
        }

        /// <summary>
        /// async void, so callers cannot await it or observe its exceptions. When a loaded
        /// project's id differs from the remembered one, the hierarchy from the shell service is
        /// reapplied, and the last argument says whether this is the first load.
        /// </summary>
        public async void Load(bool checkIfCollectionIsEmpty = false)
        {
            if (_shellService.IsProjectLoaded && this._currentProjectId != BridgeContext.Instance.Bridge.BridgeId)
            {                
                this.SelectedReviewItemHierarchy = (int)_shellService.ReviewItemDisplayHierarchy;
                OnTreeDisplayHierarchySelected((int)_shellService.ReviewItemDisplayHierarchy, this._currentProjectId == null, DisplayUserIdInReviewItemHierarchyUserId);

                RaisePropertyChanged(() => CurrentAssignmentViewOperationMode);
                RaisePropertyChanged(() => CurrentRootAssignmentViewOperationMode);
            }
            // The tree is fetched on the first call, or on request when the collection is empty.
            // cachePersisted false bypasses the cache, and IsBusy brackets the await.
            if (this._currentProjectId == null || (checkIfCollectionIsEmpty && !ReviewItemNodeCollection.Any()))
            {
                this.IsBusy = true;
                await this.LoadTreeNodeCollection(true, false);
                UpdateFocusedReviewItem();
                this.IsBusy = false; 
            }
            // The project id is remembered only after loading, and only while a project is open,
            // so a call without a project leaves the next call treated as the first.
            if (_shellService.IsProjectLoaded)
            {
                this._currentProjectId = BridgeContext.Instance.Bridge.BridgeId;
            }
           
        }

        /// <summary>
        /// Works only while an assignment is in progress and the object is non-null. It checks the
        /// single object for invalid measurements, then sends the request and returns the value the
        /// handler's callback set.
        /// </summary>
        public bool AddSecondaryMeasurement(BridgeAssignmentTakeoffObject tkoObj)
        {
            if (IsAssignmentInProgress && tkoObj != null)
            {
                var retVule = false;
                var result = new List<BridgeAssignmentTakeoffObject>() { tkoObj }
                    .CheckForInvalidMeasurements();
                if (result != null)
                {
                    // E001, E002 and E083 show their message and refuse. E003 asks Yes/No and
                    // continues only on Yes. A null result or any other code proceeds.
                    switch (result.ErrorCode)
                    {
                        case "E001":
                            _messageService.ShowWarning(this, result.ErrorInfo, "Warning", false, String.Empty);
                            return false;
                        case "E002":
                            _messageService.ShowWarning(this, result.ErrorInfo, "Warning", false, String.Empty);
                            return false;
                        case "E003":
                            if (!_messageService.ShowWarning(this, result.ErrorInfo, "Warning", false,
                                String.Empty, MessageBoxButton.YesNo))
                            { return false; }
                            break;
                        case "E083":
                            _messageService.ShowError(this, result.ErrorInfo, "Error", false, MessageBoxImage.Stop, MessageBoxButton.OK);
                            return false;
                        default:
                            break;
                    } 
                }
                // retVule changes only inside the callback, so the method returns false unless a
                // handler invoked it before SendMessage returned.
                _messageBusService.SendMessage("AddSecondaryMeasurement", new NotificationEventArgs<BridgeAssignmentTakeoffObject, bool>("AddSecondaryMeasurement", tkoObj, (args) => { retVule = args; }));
                return retVule;
            }
            return false;
        }

        /// <summary>
        /// Stores the selection before validating, so LastSelectedNodes also holds null or invalid
        /// selections. The result is the handler's reply, or false when validation fails or no
        /// request is sent.
        /// </summary>
        public bool LoadSelectedNodes(Collection<ReviewItemNodeDto> data)
        {
            LastSelectedNodes = data;
            if (data == null)
            {
                return false;
            }
            var retVule = false;
            string errorInfo;
            retVule = ReviewItemValidator.IsValidSelection(data, out errorInfo);
            if (!retVule)
            {
                _messageService.ShowError(errorInfo, "Error");
                return false;
            }
            // A selection made up only of auto-assignment nodes is sent whole. All is true for an
            // empty collection, so an empty selection that passes validation also takes this path.
            if (data.All(item => item.ReviewItemType == ReviewItemType.SemiAutomaticAssignment || item.ReviewItemType == ReviewItemType.FullAutomaticAssignment))
            {
                _messageBusService.SendMessage("LoadAutoAssignmentRequest", new NotificationEventArgs<Collection<ReviewItemNodeDto>, bool>("LoadAutoAssignmentRequest", data, (args) => { retVule = args; }));
            }
            else
            {
                // Other selections are represented by their first record, and a request is sent
                // only when that record is a review assignment.
                var firstRecord = data.FirstOrDefault();
                if (firstRecord != null)
                {
                    if (firstRecord.ReviewItemType == ReviewItemType.ModifiedAssignment || firstRecord.ReviewItemType == ReviewItemType.UnModifiedAssignment)
                    {
                        // Focus requests for review nodes are disabled before the review load is
                        // requested.
                        _applicationContext.DisableSendingReviewNodeFocusRequest();
                        _messageBusService.SendMessage("LoadAssignmentReviewRequest", new NotificationEventArgs<ReviewItemNodeDto, bool>("LoadAssignmentReviewRequest", firstRecord, (args) => { retVule = args; }));
                    }
                }
            }
            return retVule;
        }

        /// <summary>
        /// Only modified and unmodified review assignments are forwarded for deletion.
        /// Auto-assignment nodes return false without sending anything.
        /// </summary>
        public bool DeleteAssignment(ReviewItemNodeDto data)
        {
            if (data == null)
            {
                return false;
            }
            var retVule = false;
            if (data != null)
            {
                if (data.ReviewItemType  == ReviewItemType.ModifiedAssignment
                    || data.ReviewItemType == ReviewItemType.UnModifiedAssignment)
                {
                    _messageBusService.SendMessage("LoadDeleteAssignmentRequest", new NotificationEventArgs<ReviewItemNodeDto, bool>("LoadAssignmentReviewRequest", data, (args) => { retVule = args; }));
                }
            }
            return retVule;
        }


    }
}
