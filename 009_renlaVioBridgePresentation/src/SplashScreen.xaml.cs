/*
 * Serves as the splash window, showing progress on its bar, and closes only after the "board"
 * storyboard from its resources finishes: CloseSplashScreen starts the animation and
 * OnAnimationCompleted then closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;


namespace renlaVio.Bridge.Presentation
{
    public partial class SplashScreen : Window, ISplashScreen
    {
        private System.Windows.Media.Animation.Storyboard board => (System.Windows.Media.Animation.Storyboard)Resources["board"];

        public SplashScreen()
        {
            InitializeComponent();
            board.Completed += this.OnAnimationCompleted;

        }

        public void CloseSplashScreen()
        {
            // Closing is deferred; Close runs from the Completed handler wired in the constructor.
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
        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            board.Completed -= OnAnimationCompleted;
            Close();
        }
    }
}
