/*
 * Keeps the review item tree, its selection and its focus in step with assignment, license, pass
 * and hierarchy events. Most handlers end in one of three reload paths: Refresh,
 * OnTreeDisplayHierarchySelected and OnResourceTypeChange. Each sets IsBusy, calls
 * SaveExpandedNodeCollectionView, rebuilds the tree with LoadTreeNodeCollection, then calls
 * UpdateFocusedReviewItem. UpdateFocusedReviewItem reads the assignment, the first primary takeoff
 * object and the modified state from the detail view model shown in the shell. It hands them to
 * SelectReviewItem, which looks for the node in a different way for each display hierarchy. The
 * handlers share SelectedReviewItem, LastSelectedNodes and the two submission error info fields,
 * and any of them can clear, change or read these.
 */
namespace renlaVio.Bridge.Application.ViewModels {
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using renlaVio.Bridge.Application.Services;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Common.Properties;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.Core.License;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.Core.Services;
    using renlaVio.Bridge.EstimatingInterface;
    using renlaVio.Bridge.Infrastructure.Logging;

    using CommonServiceLocator;

    #endregion

    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView> {
        #region Methods

        /// <summary>
        /// Called when when the cancel assignment has been initiated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotificationEventArgs"/> instance containing the event data.</param>
        private void OnCancelAssignment(object sender, NotificationEventArgs e) {
            // The wait cursor stays up for the whole handler. It is reset at the end, and also
            // just before the early return taken when the estimate can be neither loaded nor
            // reconnected.
            Mouse.OverrideCursor = Cursors.Wait;
            System.Windows.Forms.Application.DoEvents(); //Needed to prevent not responding for larger assignments
            // With LastSelectedNodes cleared, the next Refresh has no saved selection to hand back
            // to LoadSelectedNodes.
            LastSelectedNodes = null;
            // When the mode carries KeepReviewPanelAfterAssignment, this whole block is skipped,
            // so the panel, the selected item, focus and custom selection all stay as they are and
            // only the cursor is reset.
            if (!CurrentAssignmentViewOperationMode.HasFlag(AssignmentViewOperationMode.KeepReviewPanelAfterAssignment)) {
                // CloseCurrentView is asked not to force the close, so it can refuse. Its result
                // decides between switching to the review-only tab and keeping the current view.
                if (_shellService.CloseCurrentView(forceClose: false, hideAll: false)) {
                    //Reconnect to Estimate in case the asyn save operation moved this bridge another estimate
                    IEstimateContext estimate = BridgeContext.Instance.Bridge.Estimate.EstimateContext;
                    // loadStatus starts true, so an estimate that is already initialized skips
                    // Load and counts as loaded.
                    bool loadStatus = true;
                    string resultMessage = string.Empty;
                    bool isFlairBookSwitch = false;
                    if (!estimate.IsInitialized) {
                        loadStatus = estimate.Load(out resultMessage, out isFlairBookSwitch);
                    }

                    if (!loadStatus) {
                        // Load may fail without giving a message, so the generic E001 text is
                        // shown in that case.
                        if (string.IsNullOrEmpty(resultMessage)) {
                            resultMessage = Messages.E001;
                        }

                        _messageService.ShowError(resultMessage, Messages.C021);

                        // A reconnect is tried only when Load reports isFlairBookSwitch. The
                        // bridge is passed to UpdateBridge whatever the reconnect returns. If
                        // there was no switch, or the reconnect also fails, the handler returns
                        // without changing views or clearing the selection.
                        if (isFlairBookSwitch) {
                            loadStatus = estimate.Reconnect();
                            ServiceLocatorHelper.Instance.BridgeDataService.UpdateBridge(BridgeContext.Instance.Bridge);
                        }

                        if (!loadStatus) {
                            Mouse.OverrideCursor = null;
                            return;
                        }
                    }

                    //Load review only tab
                    ReviewItemRequestHandlerViewModel viewModel = ServiceLocator.Current.GetInstance<ReviewItemRequestHandlerViewModel>();
                    // The shell now shows the review-only handler's view, and the review is marked
                    // as no longer in progress.
                    _shellService.CurrentView = viewModel.View;
                    _shellService.IsAssignmentReviewInProgress = false;
                } else {
                    //Reset the mode so when Reload is initiated the panel is back to flyout mode
                    _shellService.AssignmentViewOperationMode = _shellService.AssignmentViewOperationMode;
                }

                // This runs after either result of CloseCurrentView. It clears the selected item,
                // the focused nodes and the custom selection, then makes ProcessAllNodesCommand be
                // queried again so its enabled state follows.
                SelectedReviewItem = null;
                ViewCore.ClearFocusedNodes(true);
                ViewCore.SetFocusForSelectedNodes();
                ViewCore.ClearCustomSelection();
                ProcessAllNodesCommand.RaiseCanExecuteChanged();
            }

            Mouse.OverrideCursor = null;
            // DoEvents runs again so the queued window messages, including the cursor reset, are
            // processed before the handler returns.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Called when manual assignment has been submitted.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotificationEventArgs"/> instance containing the event data.</param>
        private void OnManualModeAssignmentSubmitted(object sender, NotificationEventArgs e) {
        }

        /// <summary>
        /// Called when when a new assignment has been initiated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotificationEventArgs"/> instance containing the event data.</param>
        private void OnNewAssignmentInitiated(object sender, NotificationEventArgs e) {
            // A new assignment only makes ProcessAllNodesCommand query its can-execute state
            // again; the tree is not touched.
            ProcessAllNodesCommand.RaiseCanExecuteChanged();
        }

        private void OnFocusChanged(Collection<ReviewItemNodeDto> reviewItemCollection) => ViewCore.SetFocusForSelectedNodes(true, reviewItemCollection);

        /// <summary>
        /// Called when assignment history changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotificationEventArgs{bool}"/> instance containing the event data.</param>
        private void OnAssignmentHistoryChanged(object sender, NotificationEventArgs<bool> e) {
            // The flag is only stored here. No refresh is started by this handler.
            IsAutoRefreshRequired = e.Data;
        }

        /// <summary>
        /// Called when the resource type has been changed in custom mode.
        /// </summary>
        public async void OnResourceTypeChange(ResourceTypeInCustomModeChangedArgs args) {
            // With SuppressTreeRefresh set, the handler does nothing at all, not even toggle
            // IsBusy.
            if (!args.SuppressTreeRefresh) {
                IsBusy = true;
                // Expanded state is saved before Clear empties the tree. The image follows the
                // current hierarchy before the reload, and focus is restored only after the
                // awaited load.
                SaveExpandedNodeCollectionView();
                Clear();
                SetReviewItemDisplayHierarchyImageSource(SelectedReviewItemHierarchy);
                // The first argument false leaves the no-takeoff-project message in place, unlike
                // the hierarchy switch, which passes true.
                await LoadTreeNodeCollection(false, true);
                UpdateFocusedReviewItem();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Called when focus of review itemnode requested.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotificationEventArgs{ReviewAssignmentRequestInfo}"/> instance containing the event data.</param>
        private void OnFocusReviewItemNodeRequest(object sender, NotificationEventArgs<ReviewAssignmentRequestInfo> e) {
            // A request with no data is ignored. Otherwise isModifiedAssignment keeps its default
            // of false, so in takeoff-first mode only a deleted node or an unmodified assignment
            // node can be matched.
            ReviewAssignmentRequestInfo info = e.Data;
            if (info != null) {
                SelectReviewItem(info.AssignmentId, info.PrimaryTko);
            }
        }

        /// <summary>
        /// Called when selected pass has been changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotificationEventArgs"/> instance containing the event data.</param>
        private void OnPassIndexChanged(object sender, NotificationEventArgs e) {
            // A pass change runs the focus lookup again against the new CurrentPass of the detail
            // view model.
            UpdateFocusedReviewItem();
        }

        private void OnLicenseContextChanged(object sender, EventArgs e) {
            // The license can change which commands are allowed, so the five assignment commands
            // query their state again. The multiple-engine property is then raised, the sub menu
            // is rebuilt and the tree reloads.
            ExecuteFullAutomaticAssignmentsCommand.RaiseCanExecuteChanged();
            ExecuteSemiAutomaticAssignmentsCommand.RaiseCanExecuteChanged();
            ProcessAllNodesCommand.RaiseCanExecuteChanged();
            ExecuteChangedAssignmentsCommand.RaiseCanExecuteChanged();
            ExecuteUnchangedAssignmentsCommand.RaiseCanExecuteChanged();
            RaisePropertyChanged(() => CanUseMultiplrenlaVioEngines);
            BuildReviewSubMenuItems();
            Refresh();
        }

        private void BuildReviewSubMenuItems() {
            // The menu is rebuilt only when multiple engines are allowed; otherwise the existing
            // menu collection is left as it was. The field gets a fresh collection each time, so
            // the three entries (refresh, separator, change source) are not added twice.
            if (_licenseManager.CanUseMultiplrenlaVioEngines) {
                _reviewSubMenuItems = new ObservableCollection<BarSubItemLinkModel>();
                ReviewSubMenuItems.Add(new BarSubItemLinkModel { Caption = Resources.RefreshLabel });
                ReviewSubMenuItems.Add(new BarSubItemLinkModel { Caption = Resources.SeperatorCaption });
                ReviewSubMenuItems.Add(new BarSubItemLinkModel { Caption = Resources.ChangrenlaVioSourceLabel });
                // The change is raised after the entries are added, so bindings take up the new
                // instance with its three entries already in it.
                RaisePropertyChanged(() => ReviewSubMenuItems);
            }
        }
        /// <summary>
        /// Edits the review item settings.
        /// </summary>
        private void EditReviewItemSettings() {
            // The dialog gets its own ObservableCollection filled from the bridge's takeoff
            // projects. Adding or removing entries in the dialog leaves the bridge's collection
            // unchanged, although the project objects themselves are shared.
            Collection<BridgrenlaVioProject> takeoffProjects = BridgeContext.Instance.Bridge.TakeoffProjectCollection;

            IModalDialogService modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            ReviewItemSettingsViewModel viewModel = ServiceLocator.Current.GetInstance<ReviewItemSettingsViewModel>();
            IReviewItemSettingsView view = viewModel.View as IReviewItemSettingsView;

            viewModel.TakeoffProjects = new ObservableCollection<BridgrenlaVioProject>(takeoffProjects);
            // BindTakeoffDetails is called only after TakeoffProjects has been assigned.
            viewModel.BindTakeoffDetails();

            modalDialogService.ShowDialog(view, viewModel, vm => {
            });
        }

        /// <summary>
        /// Gets the review item hierarchy collection.
        /// </summary>
        /// <returns>Returns the collection of review item hierarchy collection.</returns>
        private ObservableCollection<BarSubItemLinkModel> GetReviewItemHierarchyCollection() =>
            new ObservableCollection<BarSubItemLinkModel>(
                new ObservableCollection<BarSubItemLinkModel>
                {
                    new BarSubItemLinkModel
                    {
                        // The list holds seven entries. Entries three and four repeat the Ids 0
                        // and 1 of the first two, so only DisplayUserData tells the user-id
                        // variants apart. CanDisplayUserIdView is read once when the list is
                        // built, so their enabled state does not change for this instance. OrderBy
                        // on SequenceId keeps the listed order, one to seven.
                        SequenceId = 1, Id = 0.ToString(CultureInfo.InvariantCulture), Caption = Resources.ResourceFirstComboboxItem,
                        SmallGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierResourcrenlaVio-16x16.png")),
                        LargeGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierResourcrenlaVio-32x32.png"))
                    },
                    new BarSubItemLinkModel { SequenceId = 2,
                        Id = 1.ToString(CultureInfo.InvariantCulture), Caption = Resources.TakeoffObjectFirstComboboxItem,
                        SmallGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-16x16.png")),
                        LargeGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-32x32.png"))
                    },
                    new BarSubItemLinkModel
                    {
                        SequenceId = 3, Id = 0.ToString(CultureInfo.InvariantCulture), DisplayUserData = true, IsEnabled = CanDisplayUserIdView(),
                        Caption = Resources.UserIDResourceComboboxItem,
                        SmallGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierResourcrenlaVio-16x16.png")),
                        LargeGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierResourcrenlaVio-32x32.png"))
                    },
                    new BarSubItemLinkModel { SequenceId = 4, Id = 1.ToString(CultureInfo.InvariantCulture), DisplayUserData = true, IsEnabled = CanDisplayUserIdView(), Caption = Resources.UserIDTakeoffComboboxItem,
                        SmallGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-16x16.png")),
                        LargeGlyph = new BitmapImage(new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-32x32.png"))
                    },
                    new BarSubItemLinkModel { SequenceId = 5, Id = 2.ToString(), Caption = Resources.SeperatorCaption },
                    new BarSubItemLinkModel { SequenceId = 6, Id = 3.ToString(), Caption = Resources.ExpandAllLabel },
                    new BarSubItemLinkModel { SequenceId = 7, Id = 4.ToString(), Caption = Resources.CollapseAllLabel }
                }.OrderBy(item => item.SequenceId));

        /// <summary>
        /// Called when tree display hierarchy selected.
        /// </summary>
        /// <param name="selectedViewModeId">Selected view mode id.</param>
        /// <param name="calledOnBridgeLoad">Whether the call happens while the bridge is loading.</param>
        /// <param name="displayUserId">Whether the user id is displayed in the hierarchy.</param>
        public async void OnTreeDisplayHierarchySelected(int selectedViewModeId, bool calledOnBridgeLoad = false, bool displayUserId = false) {
            // selectedViewModeId is compared with ResourcrenlaVioDisplayHierarchy values as an int
            // when the image is picked.
            IsBusy = true;
            // The user-id flag is set before the reload, so it is already in place when
            // LoadTreeNodeCollection runs.
            DisplayUserIdInReviewItemHierarchyUserId = displayUserId;
            SetReviewItemDisplayHierarchyImageSource(selectedViewModeId);
            // During a bridge load, only the flag and the image are set. No tree is loaded, no
            // focus is restored and no RefreshCompleted message is sent.
            if (!calledOnBridgeLoad) {
                // Passing true suppresses the no-takeoff-project message. Unlike Refresh, this
                // path keeps the stored submission error info and applies it again to the rebuilt
                // tree.
                await LoadTreeNodeCollection(true, true);
                UpdateFocusedReviewItem();
                UpdateFullAutoAssignmentSubmissionErrorInfo(_fullAutoSubmisstionErrorInfo);
                UpdateModifiedAssignmentAutoSubmissionErrorInfo(_modifiedAssignmentAutoSubmissionErrorInfo);
                // RefreshCompleted is sent here as well, so listeners treat a hierarchy switch the
                // same way as a Refresh.
                _messageBusService.SendMessage("RefreshCompleted", new NotificationEventArgs());
            }

            IsBusy = false;
        }

        private void SetReviewItemDisplayHierarchyImageSource(int selectedViewModeId) {
            // Only TakeoffObjectFirst and ResourceFirst change anything. Any other id leaves
            // SelectedItemImageUri and ImageVisible unchanged, and ImageVisible becomes true only
            // for ResourceFirst.
            if (selectedViewModeId == (int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst) {
                SelectedItemImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-16x16.png");
                ImageVisible = false;

            } else if (selectedViewModeId == (int)ResourcrenlaVioDisplayHierarchy.ResourceFirst) {
                SelectedItemImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierResourcrenlaVio-16x16.png");
                ImageVisible = true;
            }
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        /// <param name="isSuppressed">Whether to suppress the message that no takeoff project is open, as in LoadTreeNodeCollection.</param>
        private async Task Refresh(bool isSuppressed = false) {
            try {
                IsBusy = true;
                bool canRefresh = true;
                // Listeners can stop the refresh by calling the callback with false. canRefresh is
                // read right after SendMessage returns, so only a callback made before then
                // counts, and with no callback it stays true. Any callback also sets
                // NoRecordsExist to false, whatever it answers.
                _messageBusService.SendMessage("ProcessingRefresh", new NotificationEventArgs<object, bool>("ProcessingRefresh", null, args => {
                    canRefresh = args;
                    NoRecordsExist = false;
                }));

                if (canRefresh) {
                    // The stored error info is dropped, so a later hierarchy switch does not apply
                    // it again to the freshly loaded tree.
                    _fullAutoSubmisstionErrorInfo = null;
                    _modifiedAssignmentAutoSubmissionErrorInfo = null;
                    SaveExpandedNodeCollectionView();
                    // The cache may not exist yet, so it is emptied only when present. Expanded
                    // state is saved before Clear, and the tree is then loaded from scratch.
                    if (_reviewItemNodeCollectionCache != null) {
                        _reviewItemNodeCollectionCache.Clear();
                    }
                    Clear();
                    await LoadTreeNodeCollection(isSuppressed, false);
                    // The selection saved in LastSelectedNodes is reapplied after the load; after
                    // a cancelled assignment this is null.
                    LoadSelectedNodes(LastSelectedNodes);
                    UpdateFocusedReviewItem();
                    _messageBusService.SendMessage("RefreshCompleted", new NotificationEventArgs());
                    // UpdateFocusedReviewItem has just set focus. Unless an assignment is in
                    // progress, the focus is cleared again, so it survives a refresh only during
                    // an assignment.
                    if (!IsAssignmentInProgress) {
                        ViewCore.ClearFocusedNodes(true);
                    }
                }

                IsBusy = false;
            }
            catch (Exception ex) {
                _logger.LogError(ex);
                IsBusy = false;
            }
        }

        /// <summary>
        /// Selects the review item from the list.
        /// </summary>
        /// <param name="assignmentId">The assignment id.</param>
        /// <param name="primaryTko">The primary tko.</param>
        /// <param name="isModifiedAssignment">Whether the assignment has modified variables.</param>
        private void SelectReviewItem(string assignmentId, BridgeAssignmentTakeoffObject primaryTko, bool isModifiedAssignment = false) {
            // An empty string throws just like null. The focus request handler passes AssignmentId
            // unchecked, so this guard applies to it as well.
            if (string.IsNullOrEmpty(assignmentId)) {
                throw new ArgumentNullException(nameof(assignmentId));
            }

            // Focus is cleared first, so every early return and every failed lookup leaves no node
            // focused.
            ViewCore.SetFocusedReviewItem(null);
            ReviewItemNodeDto resourceNode = null;
            if (ReviewItemNodeCollectionView != null) {
                // In takeoff-first mode, only level-1 nodes that match all four takeoff fields,
                // ignoring case, are candidates. The assignment id is not used in this branch.
                if (_shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst) {
                    if (primaryTko == null) {
                        return;
                    }

                    IEnumerable<ReviewItemNodeDto> takeoffNodes =
                        ReviewItemNodeCollectionView.Where(
                            reviewItem =>
                            reviewItem.Level == 1 &&
                            (string.Equals(reviewItem.TakeoffObject.TkoSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase) &&
                             string.Equals(reviewItem.TakeoffObject.TkoProjectId, primaryTko.TkoProjectId, StringComparison.InvariantCultureIgnoreCase) &&
                             string.Equals(reviewItem.TakeoffObjectType, primaryTko.TkoTypeId, StringComparison.InvariantCultureIgnoreCase) &&
                             string.Equals(reviewItem.TakeoffObject.TkoId, primaryTko.TkoId, StringComparison.InvariantCultureIgnoreCase)));

                    // Order of choice: a deleted takeoff object picks the first deleted node, and
                    // a modified assignment picks the first ModifiedAssignment node. If either
                    // finds nothing, or neither applies, the first UnModifiedAssignment node is
                    // taken. For example, a modified flag with no ModifiedAssignment node still
                    // focuses the unmodified one.
                    if (primaryTko.IsDeleted) {
                        resourceNode = takeoffNodes.FirstOrDefault(reviewItem => reviewItem.TakeoffObject.IsDeleted == primaryTko.IsDeleted);
                    }
                    else if (isModifiedAssignment) {
                        resourceNode = takeoffNodes.FirstOrDefault(reviewItem => reviewItem.ReviewItemType == ReviewItemType.ModifiedAssignment);
                    }

                    if (resourceNode == null) {
                        resourceNode = takeoffNodes.FirstOrDefault(reviewItem => reviewItem.ReviewItemType == ReviewItemType.UnModifiedAssignment);
                    }

                    if (resourceNode == null) {
                        // Only logging: the flag and each candidate's level and type are written
                        // so a failed match can be traced. Focus is then set to null.
                        this._logger.Log("Failed to focus review assignement node");
                        this._logger.Log(string.Format("isModifiedAssignment:{0}", isModifiedAssignment));
                        foreach (ReviewItemNodeDto item in takeoffNodes) {
                            this._logger.Log(string.Format("item.Level:{0} item.ReviewItemType:{1}", item.Level, item.ReviewItemType));
                        }
                    }

                    // This branch only sets focus. SelectedReviewItem is not changed.
                    ViewCore.SetFocusedReviewItem(resourceNode);
                    return;
                }

                // In resource-first mode, the whole ReviewItemNodeCollection, not the view, is
                // searched for the first node with this assignment id, ignoring case.
                resourceNode =
                    ReviewItemNodeCollection.FirstOrDefault(
                             reviewItem => string.Equals(reviewItem.AssignmentId, assignmentId, StringComparison.InvariantCultureIgnoreCase));

                // Every level-1 node in the view with the same system id, resource type, resource
                // id and description gets its children populated before the level-0 search below.
                // The description is compared with case.
                if (primaryTko != null && resourceNode != null) {
                    ReviewItemNodeCollectionView.Where(reviewItem => reviewItem.Level == 1
                                                                     && string.Equals(reviewItem.EstSystemId, resourceNode.EstSystemId, StringComparison.InvariantCultureIgnoreCase)
                                                                     && reviewItem.EstResourceType == resourceNode.EstResourceType
                                                                     && string.Equals(reviewItem.EstResourceId, resourceNode.EstResourceId, StringComparison.InvariantCultureIgnoreCase)
                                                                     && string.Equals(reviewItem.EstResourceDesc, resourceNode.EstResourceDesc))
                    .ToList()
                    .ForEach(item => {
                        PopulateChildren(item);
                    });
                }

                if (primaryTko != null) {
                    // The level-0 node must match the assignment id and the takeoff system,
                    // project, id and ref id. It becomes SelectedReviewItem even when nothing
                    // matched, which is null.
                    resourceNode =
                        ReviewItemNodeCollectionView.FirstOrDefault(
                            reviewItem =>
                            reviewItem.Level == 0 && string.Equals(reviewItem.AssignmentId, assignmentId, StringComparison.InvariantCultureIgnoreCase)
                            && reviewItem.TakeoffObject != null
                            && string.Equals(reviewItem.TakeoffSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase) &&
                            string.Equals(reviewItem.TakeoffObject.TkoProjectId, primaryTko.TkoProjectId, StringComparison.InvariantCultureIgnoreCase) &&
                            string.Equals(reviewItem.TakeoffObject.TkoId, primaryTko.TkoId, StringComparison.InvariantCultureIgnoreCase) &&
                            reviewItem.TakeoffObject.TkoRefId == primaryTko.TkoRefId);
                    SelectedReviewItem = resourceNode;
                }
                else if (SelectedReviewItem != null) {
                    // With no takeoff object, the lookup needs an existing selection. With
                    // neither, the node found by assignment id is kept but never focused, because
                    // the check below needs a selection.
                    resourceNode = GetReviewItemNodeWithoutPrimaryTko(assignmentId);
                }

                if (resourceNode != null && SelectedReviewItem != null) {
                    // When a takeoff object was given, SelectedReviewItem was just set to
                    // resourceNode, so this check always passes. Without one, the selection is
                    // replaced only when the resource id matches, ignoring case.
                    if (string.Equals(resourceNode.EstResourceId, SelectedReviewItem.EstResourceId, StringComparison.InvariantCultureIgnoreCase)) {
                        SelectedReviewItem = resourceNode;
                    }

                    ViewCore.SetFocusedReviewItem(resourceNode);
                }
            }
        }

        /// <summary>
        /// Selects and focuses the node that was selected before a reload: a takeoff item by its
        /// takeoff key, any other node by its assignment key, of the same user. The source flag and
        /// resource key are not needed to find it, since both keys hold the takeoff project. An empty
        /// key (history nodes have no assignment key) finds nothing, and when no node matches,
        /// selection and focus stay as they are.
        /// </summary>
        private Task SelectReviewItemNodesFromShortCut(ReviewItemType reviewItemType, bool isTkoSource, string key, string resourceKey, string userId) {
            // The ?. gives null when no view exists yet. Nodes with no TakeoffObject never match,
            // even when an assignment key is compared. Key and user id are compared exactly, with
            // case.
            var node = string.IsNullOrEmpty(key) ? null : ReviewItemNodeCollectionView?.FirstOrDefault(reviewItem => reviewItem.TakeoffObject != null &&
                reviewItem.UserId == userId && (reviewItemType == ReviewItemType.TakeoffItem ? reviewItem.TkoKey : reviewItem.AssignmentKey) == key);
            if (node != null) {
                SelectedReviewItem = node;
                ViewCore.SetFocusedReviewItem(node);
            }

            // The work is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }

        private void UpdateFocusedReviewItem() {
            // Focus is updated only when the shell shows a ReviewModeAssignmentDetailViewModel
            // that has a current pass; otherwise nothing changes.
            if (_shellService.CurrentView == null) {
                return;
            }

            var viewModel = _shellService.CurrentView.DataContext as ReviewModeAssignmentDetailViewModel;
            if (viewModel == null || viewModel.CurrentPass == null) {
                return;
            }

            var assignmentId = viewModel.BridgeAssignment.AssignmentId;
            // The first primary takeoff object may be null. Then takeoff-first mode returns at
            // once and resource-first mode falls back to the existing selection.
            var primaryTko = viewModel.CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault();
            // The assignment counts as modified if any variable of the current pass is modified or
            // had a modified measurement applied, or any variable of an editable Item line is. A
            // read-only item line with a modified variable does not count.
            var hasModifiedAssignment = viewModel.CurrentPass.VariableAssignmentList.Any(
                item => item.IsModified || item.ModifiedMeasurementValueApplied) ||
                                        viewModel.BridgeAssignment.ItemDetailCollection.Where(
                                            item => !item.IsReadOnly &&
                                                    item.LineType == LineType.Item)
                                                 .SelectMany(item => item.VariableAssignmentList)
                                                 .Any(variable => variable.IsModified || variable.ModifiedMeasurementValueApplied);

            SelectReviewItem(assignmentId, primaryTko, hasModifiedAssignment);
        }

        private ReviewItemNodeDto GetReviewItemNodeWithoutPrimaryTko(string assignmentId) {
            ReviewItemNodeDto resourceNode = null;
            // The caller checks that SelectedReviewItem is set. Only in resource-first mode, with
            // an Item node selected, is a node searched for. Otherwise focus is cleared and null
            // is returned.
            if (_shellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst &&
                SelectedReviewItem.EstResourceType == ResourceType.Item) {
                // A positive ParentId picks the parent node by Id. Otherwise the first node with
                // the same assignment id and resource id, ignoring case, is used.
                if (SelectedReviewItem.ParentId > 0) {
                    resourceNode =
                        ReviewItemNodeCollectionView.FirstOrDefault(reviewItem => reviewItem.Id == SelectedReviewItem.ParentId);
                }
                else {
                    resourceNode =
                        ReviewItemNodeCollectionView
                               .FirstOrDefault(reviewItem => string.Equals(reviewItem.AssignmentId, assignmentId, StringComparison.InvariantCultureIgnoreCase)
                                                          && string.Equals(reviewItem.EstResourceId, SelectedReviewItem.EstResourceId, StringComparison.InvariantCultureIgnoreCase));
                }

                // The result is focused here even when it is null, and the caller focuses it
                // again.
                ViewCore.SetFocusedReviewItem(resourceNode);
            }
            else {
                ViewCore.SetFocusedReviewItem(null);
            }

            return resourceNode;
        }

        #endregion

        /// <summary>
        /// Both Refresh and OnResourceTypeChange call this before Clear empties the tree.
        /// </summary>
        public void SaveExpandedNodeCollectionView() {
            if (ReviewItemNodeCollectionView != null) {
                ReviewItemNodeCollectionView.Any();
            }
        }
    }
}
