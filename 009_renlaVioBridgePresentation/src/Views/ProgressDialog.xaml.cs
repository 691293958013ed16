namespace renlaVio.Bridge.Presentation.Views
{
    #region Usings
    using System;
    using System.Windows;
    using System.Windows.Input;
    #endregion

    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog
    {
        /// <summary>
        /// The _can cancel.
        /// </summary>
        private bool _canCancel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressDialog"/> class.
        /// </summary>
        public ProgressDialog()
        {
            this.InitializeComponent();
            // The dialog starts without a cancel option; 130 is the collapsed height and must
            // agree with the value set when CanCancel is false.
            this.pnlCancel.Visibility = Visibility.Collapsed;
            this.Height = 130;
            // The default range is 0 to 10 until SetMaximumProgress replaces it.
            this.ProgressBar.Maximum = 10;
        }
        public  event EventHandler OnCancelRequeted;
     
        /// <summary>
        /// The report status.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        public void ReportStatus(string  message)
        {
            txtMessage.Text = message;
        }

        /// <summary>
        /// The report progress.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void ReportProgress(int value)
        {
            this.ProgressBar.Value = value;
        }

        /// <summary>
        /// The set maximum progress.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void SetMaximumProgress(double value)
        {
            // Setting a maximum always leaves indeterminate mode, so callers need not reset it
            // separately.
            this.ProgressBar.IsIndeterminate = false;
            this.ProgressBar.Maximum = value;
        }

        /// <summary>
        /// The set indeterminate progress.
        /// </summary>
        internal void SetIndeterminateProgress()
        {
            this.ProgressBar.IsIndeterminate = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled before raising the event so a second click cannot request
            // cancellation twice; nothing here enables it again.
            btnCancel.IsEnabled = false;
            if (this.OnCancelRequeted != null)
                this.OnCancelRequeted(this, EventArgs.Empty);
          
        }

        public bool CanCancel
        {
            get { return _canCancel; }
            set
            {
                _canCancel = value;
                // Showing the cancel panel adds 50 to the height (130 to 180); both heights must
                // change together with the panel layout.
                if (value)
                {
                    this.pnlCancel.Visibility = Visibility.Visible;
                    this.Height = 180;
                }
                else
                {
                    this.pnlCancel.Visibility = Visibility.Collapsed;
                    this.Height = 130;
                }
            }
        }
      
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Any left click on the window body starts a drag, since the window has no standard title
        /// bar to drag by.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }
    }
}
