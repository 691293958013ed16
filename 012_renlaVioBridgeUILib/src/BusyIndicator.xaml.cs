/*
 * A draggable progress window with a status line, a progress bar and an optional cancel panel.
 * Callers push text and progress values through the public methods, and CanCancel shows or hides
 * the cancel panel and resizes the window to match. CloseSplashScreen does not close at once: it
 * starts the "board" storyboard, and the window closes only when that animation completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// Interaction logic for BusyIndicator.xaml
    /// </summary>
    public partial class BusyIndicator : Window, ISplashScreen
    {
        private bool _canCancel;
        /// <summary>
        /// Looked up in the window's resources on every access; the cast throws if the resource is
        /// missing or is not a Storyboard.
        /// </summary>
        private System.Windows.Media.Animation.Storyboard board => (System.Windows.Media.Animation.Storyboard)Resources["board"];
        private string _cancelText;
        public event EventHandler OnCancelRequested;

        public BusyIndicator()
        {
            this.InitializeComponent();
            // Hooked here so that finishing the storyboard started by CloseSplashScreen is what
            // actually closes the window.
            board.Completed += OnAnimationCompleted;

            // The starting state matches CanCancel's default of false.
            pnlCancel.Visibility = Visibility.Collapsed;
            // The default maximum is 10, so ReportProgress(5) shows a half-full bar until
            // SetMaximumProgress changes the range.
            progressBar.Maximum = 10d;
        }

        public void CloseSplashScreen()
        {
            // The window stays open for the length of the animation; Close runs in
            // OnAnimationCompleted.
            board.Begin(this);
        }

        public void Progress(double value)
        {
            progressBar.Value = value;
        }

        public void SetProgressState(bool isIndeterminate)
        {
            progressBar.IsIndeterminate = isIndeterminate;
        }

        public void ReportStatus(string message)
        {
            txtMessage.Text = message;
        }

        public void ReportProgress(int value)
        {
            progressBar.Value = value;
        }

        public void SetMaximumProgress(double value)
        {
            progressBar.Maximum = value;
        }

        internal void SetIndeterminateProgress()
        {
            progressBar.IsIndeterminate = true;
        }

        internal void SetIncrementalProgress()
        {
            progressBar.IsIndeterminate = false;
        }

        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            // Detached before Close so the handler does not run again for this window.
            board.Completed -= OnAnimationCompleted;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Disabled before raising the event so repeated clicks cannot raise it again; nothing
            // in this class re-enables it.
            btnCancel.IsEnabled = false;
            // With no subscribers, a click only disables the button.
            if (OnCancelRequested != null)
            {
                OnCancelRequested(this, EventArgs.Empty);
            }
        }

        public string CancelText
        {
            get => _cancelText;
            set
            {
                _cancelText = value;
                btnCancel.Content = _cancelText;
            }
        }

        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                _canCancel = value;
                if (value)
                {
                    pnlCancel.Visibility = Visibility.Visible;
                    // The window grows from 130 to 180 to make room for the cancel panel.
                    Height = 180;
                }
                else
                {
                    pnlCancel.Visibility = Visibility.Collapsed;
                    Height = 130;
                }
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a drag, because DragMove needs the left button held
            // down.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }
    }
}
