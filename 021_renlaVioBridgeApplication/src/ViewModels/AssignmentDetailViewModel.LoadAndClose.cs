/*
 * Handles the load and close steps of the assignment detail view model. On load it copies saved
 * column and panel widths from the user's UI preferences into the view. While open it answers
 * requests for the current secondary takeoff list and tells the view which variable row was last
 * accessed. Close removes this instance's message-bus handlers and AssignmentManager event
 * handlers, closes the manager and clears the in-progress flags on both the view model and the
 * shell service. Only then, optionally after broadcasting a cancellation, does it ask the view to
 * close and store its panel widths.
 */
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using static renlaVio.Bridge.Infrastructure.Extensions;
using renlaVio.Bridge.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Waf.Applications.Services;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Forms;
using CommonServiceLocator;
using SortDescription = System.ComponentModel.SortDescription;
using renlaVio.Bridge.EstimatingInterface;
using static System.Windows.Forms.DataFormats;
using static renlaVio.Bridge.Core.BridgeContext;
using mBox = System.Windows.MessageBox;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        #region Public Methods
        /// <summary>
        /// Both indexes default to -1, meaning "not given". When no last-accessed index is passed,
        /// the position is found from CurrentPass.LastAccessedVariableName and used for both
        /// indexes.
        /// </summary>
        public void SetLastAccessedEstVariableIndex(int currentVariableIndex = -1, int lastAccessedVariableIndex = -1)
        {
            //checking if the last accessed variable index
            if (lastAccessedVariableIndex == -1 && !string.IsNullOrEmpty(CurrentPass.LastAccessedVariableName))
            {
                //getting the variable which was last accessed.
                var lastAccessedVariable = CurrentPass.VariableAssignmentListView.FirstOrDefault(o => o.ToVariableName.Equals(CurrentPass.LastAccessedVariableName, StringComparison.Ordinal));
                //getting the accessed variable index
                lastAccessedVariableIndex = CurrentPass.VariableAssignmentListView.IndexOf(lastAccessedVariable);
                //assigning as current index
                currentVariableIndex = lastAccessedVariableIndex;
            }

            // The first row (index 0) and any index at or beyond Count are skipped, so the view is
            // not called for them.
            if (lastAccessedVariableIndex > 0 && CurrentPass.VariableAssignmentListView.Count > lastAccessedVariableIndex)
            {
                // The view receives both positions shifted down by one: a last-accessed variable
                // at index 3 gives (2, 2), and a call with (-1, 4) gives (-2, 3).
                ViewCore.SetLastAccessedIndex(currentVariableIndex - 1, lastAccessedVariableIndex - 1);
            }
        }

        /// <summary>
        /// isCancelled defaults to true, so a caller that does not pass false is treated as a
        /// cancel and triggers the AssignmentCancelled broadcast below.
        /// </summary>
        public override void Close(bool isCancelled = true)
        {
            // Each handler is removed under the same token and argument types it is registered
            // with, so a closed view model stops reacting to bus messages.
            MessageBusService.UnregisterToReceiveMessages<object, ICollection<BridgeAssignmentTakeoffObject>>("LoadDrillDownMenuItemsRequested", this.OnLoadDrillDownMenuItemsRequested);
            MessageBusService.UnregisterToReceiveMessages("AddNewTimeItemRequested", this.OnAddNewItem);
            MessageBusService.UnregisterToReceiveMessages<ItemValueUpdateFromManualEntryEventArgs, bool>("ItemValueUpdateFromManualEntry", this.OnItemValueUpdateFromManualEntry);
            MessageBusService.UnregisterToReceiveMessages<ItemValueUpdateFromChangedTakeoffValueEventArgs, bool>("ItemValueUpdateFromChangedTakeoffValue", this.OnItemValueUpdateFromChangedTakeoffValue);
            MessageBusService.UnregisterToReceiveMessages<ItemValueUpdateFromDropObjectEventArgs, bool>("ItemValueUpdateFromDropObject", this.OnItemValueUpdateFromDropObject);

            MessageBusService.UnregisterToReceiveMessages<BridgeAssignmentEstItem>("SelectItemAtTakeoffRequested", this.OnSelectItemAtTakeoffRequested);
            MessageBusService.UnregisterToReceiveMessages<BridgeAssignmentEstItem>("SubstituteItemRequested", this.OnSubstituteItemRequested);
            MessageBusService.UnregisterToReceiveMessages<AddAndSubstituteItemRequest, bool>("AddAndSubstituteItemRequested", this.OnAddAndSubstituteItemRequest);

            MessageBusService.UnregisterToReceiveMessages<int>("DeleteItemRequested", OnDeleteItemRequested);
            MessageBusService.UnregisterToReceiveMessages<bool, List<BridgeAssignmentTakeoffObject>>("GetSelectedSecondaryTkoCollection", this.OnGetSelectedSecondaryTkoCollection);
            MessageBusService.UnregisterToReceiveMessages<BridgeAssignmentTakeoffObject, bool>("AddSecondaryMeasurement", this.OnAddSecondaryMeasurementRequestReceived);
            MessageBusService.UnregisterToReceiveMessages<CanClearItemTableHeaderDropInfoRequest, bool>("CanClearItemTableHeaderDropInfo", this.OnCanClearItemTableHeaderDropInfo);

            // These handlers are detached before AssignmentManager.Close runs, so collection
            // changes raised while the manager closes are not delivered to this instance.
            AssignmentManager.OnItemCollectionChanged -= this.OnItemCollectionChanged;
            AssignmentManager.OnPrimaryTkoAdded -= this.OnPrimaryTkoAdded;
            AssignmentManager.OnEstVariableCollectionChanged -= this.OnEstVariableCollectionChanged;

            AssignmentManager.Close();
            SecondaryTakeoffObjectVisibility = Visibility.Collapsed;
            AssignmentInProgress = false;
            // The shell keeps its own in-progress flag, which is cleared together with this view
            // model's flag so the two stay in step.
            ShellService.IsAssignmentInProgress = false;

            // A close that is not a cancel, such as one passing false, ends the assignment without
            // sending the cancellation message.
            if (isCancelled)
            {
                MessageBusService.SendMessage(MessageTokens.AssignmentCancelled, new NotificationEventArgs());
            }

            // Resets the stored assembly resource tree id to 0 for the next assignment.
            _currentAssemblyResourceTreeId = 0;

            OnCloseViewRequested();
            ItemDetailsViewModel.OnAssignmentViewClosed();
            // Runs after the close request, so the view's current panel widths are the ones that
            // get saved.
            ViewCore.SaveAssignmentPanelControlsWidth();
        }

        /// <summary>
        /// Virtual so derived view models can report a different change type; the default reports
        /// every submission as Edited.
        /// </summary>
        protected virtual AssignmentSubmittedEventArgs GetAssignmentSubmittedEventArgs(BridgeAssignment assignment)
        {
            return new AssignmentSubmittedEventArgs(AssignmentChangeType.Edited, assignment, true);
        }
        #endregion

        #region Event Handlers
        void OnLoad()
        {
            // Each stored width is applied only when it is positive, so a zero or unset preference
            // leaves the view's own default width in place.
            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResNameColumnWidth > 0)
            {
                ViewCore.EstResNameColumnWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResNameColumnWidth;
            }

            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResQuantityColumnWidth > 0)
            {
                ViewCore.EstResQuantityColumnWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResQuantityColumnWidth;
            }

            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResTkoQuantityColumnWidth > 0)
            {
                ViewCore.EstResTkoQuantityColumnWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResTkoQuantityColumnWidth;
            }

            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResUnitColumnWidth > 0)
            {
                ViewCore.EstResUnitColumnWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResUnitColumnWidth;
            }
            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResTkoNameColumnWidth > 0)
            {
                ViewCore.EstResTkoNameColumnWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstResTkoNameColumnWidth;
            }


            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstimatingLayoutWidth > 0)
            {
                ViewCore.EstimatingLayoutWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.EstimatingLayoutWidth;
            }

            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.PrimaryLayoutWidth > 0)
            {
                ViewCore.PrimaryLayoutWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.PrimaryLayoutWidth;
            }

            if (renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.SecondaryLayoutWidth > 0)
            {
                ViewCore.SecondaryLayoutWidth = renlaVio.Bridge.Core.BridgeContext.Instance.BridgeSettings.User.UIPreference.SecondaryLayoutWidth;
            }


        }

        /// <summary>
        /// Always completes the request, with an empty list unless an assignment is in progress and
        /// it has a secondary takeoff collection.
        /// </summary>
        void OnGetSelectedSecondaryTkoCollection(object sender, NotificationEventArgs<bool, List<BridgeAssignmentTakeoffObject>> args)
        {
            List <BridgeAssignmentTakeoffObject> secondaryTkoList = new List<BridgeAssignmentTakeoffObject>();
            if (IsAssignmentInProgress && BridgeAssignment != null && BridgeAssignment.SecondaryTkoCollection != null)
            {
                // ToList gives the requester its own list, separate from the assignment's
                // collection.
                secondaryTkoList = BridgeAssignment.SecondaryTkoCollection.ToList();
            }

            args.Completed(secondaryTkoList.ToList());
        }
        #endregion

        private void LoadAssignmentHistoryTypes()
        {
            // Replaces the whole collection with a new ObservableCollection rather than refilling
            // it, so bindings see a new instance through the property.
            AssignmentHistoryTypeCollection = new ObservableCollection<AssignmentHistoryType>(DataService.GetAssignmentHistoryTypes());
        }
    }
}
