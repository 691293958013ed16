using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using CommonServiceLocator;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region Public Functions

        
        /// <summary>
        /// Submit Drill Down Request to the Estimation Manager to cascade the Assignment History Selection into plan view.
        /// </summary>
        /// <param name="reviewItem"></param>
        public void SubmitDrillDownRequest(ReviewItemNodeDto reviewItem)
        {
            // Nodes without a takeoff object have nothing to locate on the plan and are ignored
            // silently.
            if (reviewItem == null || reviewItem.TakeoffObject == null)
                return;
            // A standalone assignment has no measurements, so drilling down would have no target.
            if (reviewItem.StandaloneAssignment)
            {
                _messageService.ShowError("There are no measurements used in the selected assignment.", "Error");
                return;
            }
            _messageBusService.SendMessage("SubmitDrillDownRequested", new NotificationEventArgs<BridgeAssignmentTakeoffObject>(reviewItem.TakeoffObject));

        }

        /// <summary>
        /// To update the Assignment History Type of a dto.
        /// </summary>
        /// <param name="reviewItem"></param>
        public void UpdateAssignmentHistoryType(ReviewItemNodeDto reviewItem)
        {
            if (reviewItem == null)
                return;

            // The lock is checked before any node is expanded or saved, so a locked user leaves
            // the view untouched.
            if (_bridgeSecurityService.IsAssignmentHistoryLockedForCurrentUser())
            {
                _messageService.ShowWarning("The assignment history is locked. You are not allowed to update the mapping.", "Warning", "", false);
                return;
            }

            //Save the node expand collection in the view
            SaveExpandedNodeCollectionView();

            // The type flips between two values. BidPrice becomes FullAuto, and any other current
            // type becomes BidPrice.
            var newAssignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
            if (reviewItem.AssignmentHistoryType == AssignmentHistoryType.SemiAutomatic)
                newAssignmentHistoryType = AssignmentHistoryType.FullyAutomatic;
            // Children must be populated before querying ReviewItemNodeCollectionView, or a
            // collapsed parent yields no children and the update falls to the parent-only branch.
            if (!reviewItem.IsExpanded)
            {
                PopulateChildren(reviewItem);
            }
            List<ReviewItemNodeDto> reviewItemCollection = null;
            // Children are grouped by the key that identifies one assignment record in each
            // hierarchy. Only the first of each group is kept, so each record is updated once.
            // Dummy placeholder nodes are excluded.
            if (_shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst)
            {
                reviewItemCollection =
                    ReviewItemNodeCollectionView.Where(rec => rec.ParentId == reviewItem.Id && !rec.IsDummy)
                        .GroupBy(rec => new {rec.TakeoffSystemId, rec.TakeoffObjectType})
                        .Select(rec => rec.FirstOrDefault())
                        .ToList();
            }
            else if (_shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
            {
                reviewItemCollection =
                    ReviewItemNodeCollectionView.Where(rec => rec.ParentId == reviewItem.Id && !rec.IsDummy)
                        .GroupBy(rec => new { rec.EstSystemId, rec.EstResourceId})
                        .Select(rec => rec.FirstOrDefault())
                        .ToList();
            }

           
            if (reviewItemCollection != null && reviewItemCollection.Any())
            {
                // The single-assignment preference applies only when switching to FullAuto in the
                // takeoff-object-first hierarchy. For example, two distinct resource groups under the
                // takeoff object stop the whole change before anything is saved.
                if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto != null)
                {
                    if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto.Value &&
                        newAssignmentHistoryType == AssignmentHistoryType.FullyAutomatic && reviewItemCollection.Count > 1 &&
                        _shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                    {
                        _messageService.ShowError(Messages.E068, "Error");
                        return;
                    }
                }
                // Every record is validated before any is updated, so a failed validation leaves
                // them all unchanged.
                if (reviewItemCollection.Any(resourceItemDto => resourceItemDto != null && !ValidateAssignmentHistoryTypeChangeRequest(resourceItemDto, newAssignmentHistoryType)))
                {
                    return;
                }
                foreach (var resourceItemDto in reviewItemCollection)
                {
                    if (resourceItemDto == null)
                        continue;
                        _bridgeDataService.UpdateAssignmentHistoryType(
                        BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId,
                        resourceItemDto.EstSystemId, resourceItemDto.EstResourceType, resourceItemDto.EstResourceId,
                        resourceItemDto.TakeoffSystemId, resourceItemDto.TakeoffObjectType, newAssignmentHistoryType);
                }
            }
            else
            {
                //Perform validation on Select at Item Hierarchy and Hierarchical Resource Type
                if (!ValidateAssignmentHistoryTypeChangeRequest(reviewItem, newAssignmentHistoryType))
                {
                    return;
                }

                _bridgeDataService.UpdateAssignmentHistoryType(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId,
                    reviewItem.EstSystemId, reviewItem.EstResourceType, reviewItem.EstResourceId,
                    reviewItem.TakeoffSystemId, reviewItem.TakeoffObjectType, newAssignmentHistoryType);
            }
            // The cache must be cleared before Refresh, or the list would be rebuilt from the
            // stale assignment history.
            _estimateCacheService.ClearAssignmentHistoryCache();
            //To refresh the Review List
            Refresh();
        }

        /// <summary>
        /// To validate if the assignment history type change request can be processed
        /// </summary>
        /// <param name="reviewItem"></param>
        /// <param name="newAssignmentHistoryType"></param>
        /// <returns></returns>
        private bool ValidateAssignmentHistoryTypeChangeRequest(ReviewItemNodeDto reviewItem,
            AssignmentHistoryType newAssignmentHistoryType)
        {
            if (newAssignmentHistoryType != AssignmentHistoryType.FullyAutomatic)
            {
                return true;
            }
            // Only takeoff resources are checked against select-at-takeoff items. E090 takes
            // precedence over E088 when both would apply.
            if (newAssignmentHistoryType == AssignmentHistoryType.FullyAutomatic &&
                reviewItem.EstResourceType == ResourceType.Item)
            {
                bool isSelectedALLNodesAtTakeoffItemLevel = true;
                bool result = BridgeContext.Instance.Bridge.Estimate.EstimateContext.HasSelectAtTakeoffItems(
                    reviewItem.EstResourceId, out isSelectedALLNodesAtTakeoffItemLevel);
                if (result &&
                    !BridgeContext.Instance.Bridge.Estimate.EstimateContext
                        .CanSubmitSelectAtTakeoffAssembliesInFullAutoMode)
                {
                    _messageService.ShowError(Messages.E090, "Error");
                    return false;
                }
                if (result && !isSelectedALLNodesAtTakeoffItemLevel)
                {
                    _messageService.ShowError(Messages.E088, "Error");
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// To delete the Assignment History for the selected node
        /// </summary>
        /// <param name="reviewItemCollection"></param>
        public async void DeleteAssignmentHistory(IEnumerable<ReviewItemNodeDto> reviewItemCollection)
        {
            // The return value is the Yes/No answer; nothing is deleted unless the user confirms.
            var suppressConfirmationMessage =
                  _messageService.ShowWarning(this, Messages.W046, Messages.C017, false, string.Empty, System.Windows.MessageBoxButton.YesNo, false, true);
            if (suppressConfirmationMessage)
            {
                var assignmentHistoryCollection = new Collection<AssignmentHistory>();

                foreach (var nodeDto in reviewItemCollection)
                {
                    assignmentHistoryCollection.Add(new AssignmentHistory(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId)
                    {
                        EstResourceId = nodeDto.EstResourceId,
                        EstSystemId = nodeDto.EstSystemId,
                        EstResourceType = nodeDto.EstResourceType,
                        TakeoffObjectType = nodeDto.TakeoffObjectType,
                        TakeoffSystemId = nodeDto.TakeoffSystemId,
                        AssignmentHistoryType = nodeDto.AssignmentHistoryType
                    });
                }

                // Deletion runs before IsBusy is set, so only the refresh shows the busy state.
                // The method is async void, so callers cannot await it or catch its exceptions.
                _historyController.DeleteAssignmentHistory(assignmentHistoryCollection);
                
                IsBusy = true;

                await Refresh();

                IsBusy = false;
                
            }
         }
        
        #endregion

        #region Command Functions

        private void ToggleShowSecondaryMeasurements()
        {
            // The flag is set before the message is sent, so listeners that read
            // ShowSecondaryMeasurements already see the new state.
            if (!ShowSecondaryMeasurements)
            {
                ShowSecondaryMeasurements = true;
                _messageBusService.SendMessage("ShowSecondaryMeasurements", new NotificationEventArgs());
            }
            else
            {
                ShowSecondaryMeasurements = false;
                _messageBusService.SendMessage("HideSecondaryMeasurements", new NotificationEventArgs());
            }
        }

        #endregion

        #region Event Callbacks

        private void OnRequestReviewItemListingPosition(object sender, NotificationEventArgs<bool, ReviewItemListingPosition> e)
        {
            var reviewItemListingPosition = ViewCore.GetReviewItemListingPosition();
            e.Completed(reviewItemListingPosition);
        }
        


        /// <summary>
        /// Turning auto-assignment off clears and hides any open secondary measurements. It then
        /// disables the toggle, and RaiseCanExecuteChanged makes bound buttons and menus update.
        /// </summary>
        private void OnAutoAssignSecondaryMeasurementsValueChanged()
        {
            //If Auto Assignment functionality is off
            if (!_bridgeSettings.User.AssignmentPreference.AutoAssignSecondaryMeasurements)
            {
                //Close secondary measurement window if it is already open
                if (ShowSecondaryMeasurements)
                {
                    _messageBusService.SendMessage("ClearAllSecondaryMeasurement", new NotificationEventArgs("ClearAllSecondaryMeasurement"));
                    ServiceLocator.Current.GetInstance<SecondaryTkoViewModel>().HideWindow();
                }
                //Suppress toggle secondary measurement button and menu options
                ShowSecondaryMeasurements = false;
                CanShowSecondaryMeasurements = false;
                
            }
            else //Otherwise the option can be toggled
            {
                CanShowSecondaryMeasurements = true;
            }



            ShowSecondaryMeasurementsCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Review Item Context Menu Helper Function

        /// <summary>
        /// Triggered on selection of a review item node
        /// </summary>
        /// <param name="reviewItemNode"></param>
        public void OnReviewItemNodeSelectionChanged(ReviewItemNodeDto reviewItemNode)
        {
            _messageBusService.SendMessage("ReviewItemNodeSelectionChanged", new NotificationEventArgs<ReviewItemNodeDto>("ReviewItemNodeSelectionChanged", reviewItemNode));
        }

        /// <summary>
        /// Triggered when the node needs to be appended to the Selection list.
        /// </summary>
        /// <param name="reviewItem"></param>
        public void AddNodeToSelectionList(ReviewItemNodeDto reviewItem)
        {
            // This guard prevents duplicates by Id; unlike ClearPreviousInvalidNodeSelections, it
            // does nothing when the collection is null.
            if (_selectedReviewItemNodeCollection == null || _selectedReviewItemNodeCollection.Any(item => item.Id == reviewItem.Id))
            {
                return;
            }
            reviewItem.IsChecked = true;
            _selectedReviewItemNodeCollection.Add(reviewItem);
        }
        
        /// <summary>
        /// Triggered before the newly selected node is added to the existing list.
        /// It verifies if any existing node selection has to be cleared and removed from selection list.
        /// If already selected nodes are valid, the the new node is added to the selection list
        /// The method return a value true or false indicating if the new node needs to be rendered checked or not
        /// </summary>
        /// <param name="reviewItem"></param>
        public bool ClearPreviousInvalidNodeSelections(ReviewItemNodeDto reviewItem, bool suppressMessage = false)
        {
            if (_selectedReviewItemNodeCollection != null && _selectedReviewItemNodeCollection.All(item => item.Id != reviewItem.Id))
            {
                reviewItem.IsChecked = true;
                _selectedReviewItemNodeCollection.Add(reviewItem);
            }

            // A single node, which is the one just added, can never conflict, so the new node is
            // rendered unchecked and nothing is removed. This line dereferences the collection
            // even when the guard above found it null.
            if (_selectedReviewItemNodeCollection.Count == 1)
                return false;


            // Lazy query over the live selection: it is re-evaluated by Any() and by ToList(), so
            // it must be materialized before IsChecked is cleared and the collection is rebuilt
            // below.
            var invalidSelectionNodeItems =
                _selectedReviewItemNodeCollection.Where(
                    item => item.Id != reviewItem.Id && !string.Equals(item.TakeoffObjectType, reviewItem.TakeoffObjectType));
            if (invalidSelectionNodeItems.Any())
            {
                // suppressMessage is set by SelectAllChildNodes so that bulk selection does not
                // raise the warning. Choosing "do not show" turns the warning off in the user
                // settings.
                if(!suppressMessage)
                {
                    if (_bridgeSettings.User.ShowWarningOnInvalidNodeSelection)
                    {
                        _messageService.ShowWarning(this, Messages.W040, Messages.C012, true, "", System.Windows.MessageBoxButton.OK, false, true);
                        if (_messageService.IsDoNotShowMessageOptionSelected)
                        {
                            _bridgeSettings.User.ShowWarningOnInvalidNodeSelection = false;
                        }
                    }
                }
                

                // Unchecking first lets the rebuilt collection be filtered on IsChecked; the new
                // node stays checked, so it survives. The method returns true when any earlier
                // selection was dropped this way.
                invalidSelectionNodeItems.ToList().ForEach(item => item.IsChecked = false);

                _selectedReviewItemNodeCollection = new ObservableCollection<ReviewItemNodeDto>(_selectedReviewItemNodeCollection.Where(item => item.IsChecked));

                return true;
            }
            //--For estimating Hierarchy in Resource Takeoff Mode--
            if (SelectedReviewItemHierarchy == 1)
            {
                var invalidSelectionNodeByResourceType =
                _selectedReviewItemNodeCollection.Where(
                    item => item.Id != reviewItem.Id && !(item.EstResourceType == reviewItem.EstResourceType));
                if (invalidSelectionNodeByResourceType.Any())
                {
                    if (!suppressMessage)
                    {
                        if (_bridgeSettings.User.ShowWarningOnInvalidNodeSelection)
                        {
                            _messageService.ShowWarning(this, Messages.W040, Messages.C012, true, "", System.Windows.MessageBoxButton.OK, false, true);
                            if (_messageService.IsDoNotShowMessageOptionSelected)
                            {
                                _bridgeSettings.User.ShowWarningOnInvalidNodeSelection = false;
                            }
                        }
                    }


                    invalidSelectionNodeByResourceType.ToList().ForEach(item => item.IsChecked = false);

                    _selectedReviewItemNodeCollection = new ObservableCollection<ReviewItemNodeDto>(_selectedReviewItemNodeCollection.Where(item => item.IsChecked));

                    return true;
                }
                var invalidSelectionNodeByBidPriceAssignmentInItemHierarchy =
                _selectedReviewItemNodeCollection.Where(
                    item => item.Id != reviewItem.Id && item.EstResourceType == ResourceType.Item);
                if (invalidSelectionNodeByBidPriceAssignmentInItemHierarchy.Any())
                {
                    if (!suppressMessage)
                    {
                        if (_bridgeSettings.User.ShowWarningOnInvalidNodeSelection)
                        {
                            _messageService.ShowWarning(this, Messages.W040, Messages.C012, true, "", System.Windows.MessageBoxButton.OK, false, true);
                            if (_messageService.IsDoNotShowMessageOptionSelected)
                            {
                                _bridgeSettings.User.ShowWarningOnInvalidNodeSelection = false;
                            }
                        }
                    }


                    invalidSelectionNodeByBidPriceAssignmentInItemHierarchy.ToList().ForEach(item => item.IsChecked = false);

                    _selectedReviewItemNodeCollection = new ObservableCollection<ReviewItemNodeDto>(_selectedReviewItemNodeCollection.Where(item => item.IsChecked));

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Triggered when the node should be removed from the selected list
        /// This function removes the node from selection if it is already present
        /// </summary>
        /// <param name="reviewItem"></param>
        public void RemoveSelectedReviewItemNode(ReviewItemNodeDto reviewItem)
        {
            // The collection is rebuilt from the checked items rather than having one entry
            // removed, so any other entries already unchecked are dropped as well.
            var itemToBeDeleted = _selectedReviewItemNodeCollection.FirstOrDefault(item => item.Id == reviewItem.Id);
            if (itemToBeDeleted != null)
            {
                itemToBeDeleted.IsChecked = false;
            }
            _selectedReviewItemNodeCollection =
                new ObservableCollection<ReviewItemNodeDto>(
                    _selectedReviewItemNodeCollection.Where(item => item.IsChecked));
        }

        /// <summary>
        /// Selects all child nodes in the view.
        /// </summary>
        /// <param name="reviewItem"></param>
        /// <returns></returns>
        public IEnumerable<ReviewItemNodeDto> SelectAllChildNodes(ReviewItemNodeDto reviewItem)
        {
             //Set a flag to indicate to child nodes that the drag selection is in progress
            //That helps manage the quantity view updation functionality while node selections are manupulated
            IsSelectAllNodesInProgress = true;
            // Children must exist in the view before the first child is looked up. If the node
            // still has no children, childNode is null, nothing is selected and the list is empty.
            if (!reviewItem.IsExpanded)
            {
                PopulateChildren(reviewItem);
            }
            //Get the 1st child node rendered
            var childNode =
                ReviewItemNodeCollectionView.FirstOrDefault(item => item.ParentId == reviewItem.Id);

            //Clear other node selections first
            if (childNode != null)
                ClearPreviousInvalidNodeSelections(childNode, true);

            //Get the child node collection
            var childNodes = ReviewItemNodeCollectionView.Where(item => item.ParentId == reviewItem.Id).ToList();

            //Since a child node dependency propoerty binding may not be available when IsExpanded is set to false
            //Set up an additional uncheck to uncheked parent selection and dummy node rendition first
            if (childNode != null)
                childNode.IsChecked = false;
            if (childNodes.Any())
            {
                childNodes.ForEach(childNodeItem =>
                {
                    childNodeItem.IsChecked = true;
                    AddNodeToSelectionList(childNodeItem);
                });
            }
            //Reset the flag to notify drag selection is not in progress.
             IsSelectAllNodesInProgress = false;
            return childNodes;
        }

        #endregion

        private void UpdateUserIdViewControls()
        {
            // Items are found by caption, so this depends on the resource strings matching the
            // captions used when the collection was built.
            var userIdTakeoff = ReviewItemHierarchyCollection.FirstOrDefault(a=> a.Caption == Resources.UserIDTakeoffComboboxItem);
            if (userIdTakeoff != null)
            {
                userIdTakeoff.IsEnabled = CanDisplayUserIdView();
                if(userIdTakeoff.IsChecked && !userIdTakeoff.IsEnabled)
                {
                    // A user ID view that becomes unavailable while selected falls back to
                    // hierarchy 1 for takeoff or 0 for resource.
                    userIdTakeoff.IsChecked = false;
                    SelectedReviewItemHierarchy = 1;
                }
            }
            var userIdResource =
                ReviewItemHierarchyCollection.FirstOrDefault(a=>a.Caption == Resources.UserIDResourceComboboxItem);
            if (userIdResource != null)
            {
                userIdResource.IsEnabled = CanDisplayUserIdView();
                if (userIdResource.IsChecked && !userIdResource.IsEnabled)
                {
                    userIdResource.IsChecked = false;
                    SelectedReviewItemHierarchy = 0;
                }
            }
        }

        public bool CanDisplayUserIdView()
        {
            if (!BridgeContext.Instance.IsProjectLoaded)
            {
                return false;
            }
            // At least one takeoff project must be able to return user data. The view is also
            // blocked while the user ID filter is active.
            if (BridgeContext.Instance.Bridge.TakeoffProjectCollection.All(a=> a.TakeoffProjectContext.CanReturnUserData() == false))
            {
                return false;
            }
            return !_userIdFilterActivated;
        }

        private void OnRefreshActionRequest()
        {
            // Both caches are cleared so the refresh reloads takeoff objects and assignment
            // history rather than reusing cached copies.
            _estimateCacheService.ClearTkoCollectionCache();
            _estimateCacheService.ClearAssignmentHistoryCache();
            Refresh();
        }

    }
}
