/*
 * A read-only form of the assignment detail view model used for reviewing: it turns off adding
 * notes, adding or deleting passes and saving, and always lets the view close. Load marks review
 * mode, loads the assignment through the assignment manager with an optional starting pass, and
 * then refreshes item details and raises the context change. If the manager reports a load
 * failure, an error box is shown and nothing else is refreshed. LoadReadOnlyView instead hands an
 * assignment object already in memory to the manager.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.Core.Model;
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// NonShared means each import gets a new instance, unlike the shared audit-mode model.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ReadOnlyReviewModeAssignmentDetailViewModel))]
    public class ReadOnlyReviewModeAssignmentDetailViewModel : AssignmentDetailViewModel
    {

        [ImportingConstructor]
        public ReadOnlyReviewModeAssignmentDetailViewModel(IAssignmentDetailView view) : base(view)
        {
        }

        protected override bool CanAddNotes
        {
            get { return false; }
        }

        protected override bool CanAddPass
        {
            get { return false; }
        }
        protected override bool CanDeletePass
        {
            get { return false; }
        }
        protected override bool CanSaveAssignment
        {
            get { return false; }
        }

        public override string PageInfo
        {
            get
            {
                // With no assignment or pass collection, the fixed one-of-one label is shown.
                // Otherwise the zero-based index is shifted by one, so index 0 with three passes
                // formats as pass 1 of 3.
                if (this.BridgeAssignment == null || this.BridgeAssignment.AssignmentPassCollection == null)
                    return renlaVio.Bridge.Common.Properties.Resources.Pass1of1Label;
                return string.Format(renlaVio.Bridge.Common.Properties.Resources.Pass0of1Label, this.CurrentPassIndex + 1, this.AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count);
            }
        }

        /// <summary>
        /// Loads the specified assignment.
        /// </summary>
        /// <param name="assignmentId">Assignment Id.</param>
        /// <param name="passIndex">Optional pass index. The assignment pass will default to the first pass if this parameter is skipped.</param>
        public void Load(string assignmentId, ReviewItemType reviewItemType,int? passIndex=null)
        {
            // Review mode is set before the drill-down command re-evaluates, so its enabled state
            // reflects review mode.
            this.IsAssignmentInReviewMode = true;
            this.DrillDownCommand.RaiseCanExecuteChanged();
            this.ViewCore.UpdateResourceVariableGrid(true);
            string releaseAssignmentError;

            // On failure the manager's own message is shown if it gave one, otherwise a generic
            // text, and the method returns without touching item details.
            if (!this.AssignmentManager.Load(assignmentId, passIndex, out releaseAssignmentError))
            {
                if (string.IsNullOrEmpty(releaseAssignmentError))
                {
                    releaseAssignmentError = @"Error occurred when loading the assignment. Please ensure the record exists in the estimate application";
                }
                this.MessageService.ShowError(System.Windows.Application.Current.MainWindow, releaseAssignmentError, "Error", false, MessageBoxImage.Error, MessageBoxButton.OK);
                return;
            }

            // Only an explicit pass index causes a jump; otherwise the pass chosen by the
            // manager's load stands.
            if (passIndex != null)
            {
                GoToPassByIndex((int)passIndex);
            }

            //// Reset the ItemDetailsViewModel
            if (ItemDetailsViewModel != null && this.ItemDetailsViewModel.ItemDetailCollection != null)
                this.ItemDetailsViewModel.ItemDetailCollection.Clear();
            // Item details are rebuilt from the loaded assignment using the manager's current
            // resource type. The null check above guards only the clearing step.
            this.ItemDetailsViewModel.LoadItemDetail(BridgeAssignment.ItemDetailCollection, this.AssignmentManager.CurrentResourceType);

            // Raised last so listeners see the fully loaded assignment and item details.
            this.OnAssignmentContextChanged();

        }

        public void LoadReadOnlyView(BridgeAssignment bridgeAssignment)
        {
            // Unlike Load, this path sets no review flag and has no error handling.
            this.AssignmentManager.LoadReadOnlyView(bridgeAssignment);
            this.OnAssignmentContextChanged();
        }

        protected override void CancelAssignment(bool force = false)
        {
            // The old cursor is saved and a wait cursor shown, with DoEvents letting the UI
            // repaint before the cancel runs. The cursor is restored afterwards.
            System.Windows.Forms.Cursor cursorOld = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            System.Windows.Forms.Application.DoEvents();

            // After cancelling, the secondary takeoff is hidden, the history type binding is
            // refreshed and other parts are told the assignment was cancelled.
            this.AssignmentManager.Cancel(force);
            this.SecondaryTakeoffObjectVisibility = Visibility.Collapsed;
            RaisePropertyChanged(() => this.SelectedAssignmentHistoryType);
            MessageBusService.SendMessage(MessageTokens.AssignmentCancelled, new System.Waf.Applications.NotificationEventArgs());


            System.Windows.Forms.Cursor.Current = cursorOld;
            System.Windows.Forms.Application.UseWaitCursor = false;
            System.Windows.Forms.Application.DoEvents();

        }

        /// <summary>
        /// Returns true unconditionally, since saving is disabled in this mode.
        /// </summary>
        public override bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Closes the assignment details gracefully.
        /// </summary>
        /// <param name="isCancelled"></param>
        public override void Close(bool isCancelled=true)
        {
            // After the base close, both the shell's and this model's in-progress flags are
            // cleared.
            base.Close(isCancelled);
            this.ShellService.IsAssignmentInProgress = false;
            AssignmentInProgress = false;
        }

    }
}
