/*
 * An extended busy window that also shows a checklist of steps. AddProgressMessageList turns step
 * texts into ProgressMessage items in the collection exposed through the
 * BusyIndicatorExDataContext set as DataContext. ReportStatus matches a text against those items,
 * marks that item current and marks every earlier item completed. DisplayEndResult marks all steps
 * done, hides the progress bar and enables OK, whose click raises OnCompleted. Closing still goes
 * through the storyboard started by CloseSplashScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// Interaction logic for BusyIndicatorEx.xaml
    /// </summary>
    public partial class BusyIndicatorEx : Window, ISplashScreen
    {
        private bool _canCancel;
        private System.Windows.Media.Animation.Storyboard board => (System.Windows.Media.Animation.Storyboard)Resources["board"];
        private string _cancelText;
        private BusyIndicatorExDataContext _dataContext;
        public event EventHandler OnCancelRequested;
        public event EventHandler OnCompleted;

        public BusyIndicatorEx()
        {
            this.InitializeComponent();
            board.Completed += OnAnimationCompleted;
            pnlCancel.Visibility = Visibility.Collapsed;
            progressBar.Maximum = 10d;

            // The collection is created before DataContext is assigned, so bindings start with a
            // non-null list. AddProgressMessageList relies on it being non-null.
            _dataContext = new BusyIndicatorExDataContext();
            _dataContext.ProgressMessageCollection = new System.Collections.ObjectModel.ObservableCollection<ProgressMessage>();
            DataContext = _dataContext;
        }

        public void CloseSplashScreen()
        {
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
            // If no steps have been loaded, ReportStatus does nothing. The message text is not
            // shown anywhere, unlike in BusyIndicator.
            if (_dataContext.ProgressMessageCollection != null && _dataContext.ProgressMessageCollection.Any())
            {
                //Find current message
                var current = _dataContext.ProgressMessageCollection.FirstOrDefault(a => a.Message == message);
                // The match uses exact string equality and takes the first hit. A message that is
                // not in the list leaves every item unchanged.
                if (current != null)
                {
                    current.IsCurrent = true;
                    current.NotStarted = false;

                    //Mark previous as completed
                    var indexPos = _dataContext.ProgressMessageCollection.IndexOf(current);

                    // Example: for steps A, B, C, ReportStatus("C") finds index 2, so A and B
                    // become completed and C becomes current. Items after the match are not
                    // touched.
                    if (indexPos > 0)
                    {
                        for (int i = 0; i < indexPos; i++)
                        {
                            var previous = _dataContext.ProgressMessageCollection[i];
                            previous.NotStarted = false;
                            previous.IsCurrent = false;
                            previous.IsCompleted = true;
                        }
                    }
                }
            }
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
            // Visibility is restored here because DisplayEndResult collapses the bar.
            progressBar.Visibility = Visibility.Visible;
            progressBar.IsIndeterminate = true;
        }

        internal void SetIncrementalProgress()
        {
            progressBar.Visibility = Visibility.Visible;
            progressBar.IsIndeterminate = false;
        }

        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            board.Completed -= OnAnimationCompleted;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Disabled before raising the event so the request is raised once per click; this
            // class never re-enables the button.
            btnCancel.IsEnabled = false;
            if (OnCancelRequested != null)
            {
                OnCancelRequested(this, EventArgs.Empty);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Disabled before raising so OnCompleted fires once. It can fire again only after
            // DisplayEndResult re-enables the button.
            btnOK.IsEnabled = false;
            if (OnCompleted != null)
            {
                OnCompleted(this, EventArgs.Empty);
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
                // Unlike BusyIndicator, toggling the cancel panel does not change the window
                // height.
                if (value)
                {
                    pnlCancel.Visibility = Visibility.Visible;
                }
                else
                {
                    pnlCancel.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        internal void AddProgressMessageList(List<string> messageList)
        {
            // OK stays disabled while steps run, until DisplayEndResult is called.
            btnOK.IsEnabled = false;

            // Items are appended, so a second call adds duplicates, and ReportStatus would then
            // match the first copy.
            foreach (var item in messageList)
            {
                // New steps start with NotStarted set and with IsCurrent and IsCompleted false.
                _dataContext.ProgressMessageCollection.Add(new ProgressMessage() { Message = item, NotStarted = true });
            }
        }

        internal void DisplayEndResult()
        {
            foreach (var item in _dataContext.ProgressMessageCollection)
            {
                // Only IsCompleted is set; IsCurrent and NotStarted keep their earlier values.
                item.IsCompleted = true;
            }
            progressBar.Visibility = Visibility.Collapsed;
            btnOK.IsEnabled = true;
        }
    }
}
