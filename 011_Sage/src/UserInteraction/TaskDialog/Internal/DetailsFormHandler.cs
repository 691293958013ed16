/*
 * Animates expanding and collapsing of a task dialog's details area by growing or shrinking the
 * registered main form in steps on a 30 ms timer. ShowDetails and HideDetails raise
 * ShowHideStarted, record the target state, measure how far the content height must change and
 * start the timer. Each tick moves the form by HeightOffset until the remainder is small, then
 * applies that remainder and raises ShowHideCompleted. RegisterMainForm and RegisterContent must
 * both be called before a toggle.
 */
using System;
using System.Windows.Forms;

namespace Sage.UserInteraction.TaskDialog.Internal
{
    internal class DetailsFormHandler
    {
        /// <summary>
        /// Pixels moved per tick.
        /// </summary>
        private const int HeightOffset = 5;
        
        private Form mainForm;

        public ExpandedInfoState CurrentExpandedInfoState { get; internal set; } = ExpandedInfoState.Hiding;

        /// <summary>
        /// Pixels already moved in the current animation.
        /// </summary>
        private int counter;
        private ContentAreaCtrl contentCtrl;
        /// <summary>
        /// Total pixels to move, kept as an absolute difference; the direction comes from
        /// CurrentExpandedInfoState.
        /// </summary>
        private int adjustedHeight;

        private readonly Timer showHideTimer = new Timer();
        
        public DetailsFormHandler()
        {
            showHideTimer.Interval = 30;
            showHideTimer.Tick += ShowHideTimer_Tick;
        }

        public event ShowHideClickEventHandler ShowHideStarted;
        public event ShowHideClickEventHandler ShowHideCompleted;

        public void RegisterMainForm(Form mainForm)
        {
            this.mainForm = mainForm;
            CurrentExpandedInfoState = ExpandedInfoState.Hiding;
            counter = 0;
            adjustedHeight = 0;
        }

        public void UnRegisterMainForm()
        {
            // Stopping the timer first keeps a pending tick from touching the cleared form.
            showHideTimer.Stop();
            mainForm = null;
        }

        public void RegisterContent(ContentAreaCtrl contentCtrl)
        {

            this.contentCtrl = contentCtrl;
        }

        public void ShowDetails()
        {
            ShowHideStarted?.Invoke(this, new ShowHideEventArgs(ExpandedInfoState.Showing));

            CurrentExpandedInfoState = ExpandedInfoState.Showing;
            counter = 0;
            var oldHeight = contentCtrl.Height;
            var newHeight = contentCtrl.GetContentHeight(ExpandedInfoState.Showing);
            // Example: a content height of 100 going to 123 gives 23; the main form grows by that
            // amount, not the content control directly.
            adjustedHeight = Math.Abs(newHeight - oldHeight);

            Console.WriteLine(@"Initial size: " + contentCtrl.Size);
            showHideTimer.Start();
        }

        public void HideDetails()
        {
            if (ShowHideStarted != null)
            {
                ShowHideStarted(this, new ShowHideEventArgs(ExpandedInfoState.Hiding));
            }
            CurrentExpandedInfoState = ExpandedInfoState.Hiding;
            counter = 0;
            var oldHeight = contentCtrl.Height;
            var newHeight = contentCtrl.GetContentHeight(ExpandedInfoState.Hiding);
            adjustedHeight = Math.Abs(newHeight - oldHeight);

            Console.WriteLine(@"Initial size: " + contentCtrl.Size);
            showHideTimer.Start();
        }

        private void ShowHideTimer_Tick(object sender, EventArgs e)
        {
            // Example with 23: ticks at counter 0, 5, 10 and 15 each add 5; at counter 20 the
            // remainder 3 is at most 5, so the last step is 3 and the total is exactly 23.
            if (adjustedHeight - counter <= HeightOffset)
            {
                showHideTimer.Stop();

                AdjustMainFormHeight(adjustedHeight - counter);

                //make sure the size reaches its destination
                Console.WriteLine(@"Final ContentAreaCtrl size: " + contentCtrl.Size);
                ShowHideCompleted?.Invoke(this, new ShowHideEventArgs(CurrentExpandedInfoState));
            }
            else
            {
                AdjustMainFormHeight(HeightOffset);
                counter += HeightOffset;
            }
        }

        private void AdjustMainFormHeight(int offset)
        {
            if (CurrentExpandedInfoState == ExpandedInfoState.Showing)
                mainForm.Height += offset;
            else
                mainForm.Height -= offset;
        }
    }

    internal class ShowHideEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the state the details area is moving to.
        /// </summary>
        public ExpandedInfoState CurrentState { get; } = ExpandedInfoState.Hiding;

        public ShowHideEventArgs(ExpandedInfoState state)
        {
            CurrentState = state;
        }
    }
}
