/*
 * Shows modal message boxes through CustomMessageBoxWindow and runs a deferred, optionally
 * cancellable busy indicator on the DevExpress splash screen, with both roles exported as one
 * shared MEF instance. Each Show method builds a window from its arguments and from the one-shot
 * apply-to-all setting made by ShowApplyToAllItemsButton. It then closes any busy indicator,
 * blocks in ShowDialog, and copies the checkbox choice back to the public selection properties.
 * BeginWaiting shows the indicator at once or arms a timer, and EndWaiting stops a pending timer
 * or closes the indicator. Status and maximum values reported while no indicator is shown are
 * cached and replayed when it appears.
 */
using DevExpress.Xpf.Core;
using System;
using System.ComponentModel.Composition;
using System.Timers;
using System.Waf.Applications.Services;
using System.Waf.Presentation;
using System.Waf.Presentation.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// The Shared creation policy gives every importer of either interface this same instance, so
    /// the message and progress state below is common to both roles.
    /// </summary>
    [Export(typeof(IMessageService))]
    [Export(typeof(IProgressManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MessageService : IMessageService, IProgressManager
    {
        #region Fields
        /// <summary>
        /// Checkbox caption, used only when the apply-to-all option is displayed.
        /// ShowApplyToAllItemsButton replaces it and nothing restores the default, so later callers
        /// get the last description set.
        /// </summary>
        private string _description = "Apply to all items";
        /// <summary>
        /// Last status text, kept so an indicator shown later starts with it. It is written by
        /// ReportStatus while no splash is shown, and by a non-empty BeginWaiting text.
        /// </summary>
        private string _status;
        /// <summary>
        /// Maximum applied when the indicator is next shown; SetMaximumProgress changes it only
        /// while no splash is active.
        /// </summary>
        private double _maximumProgress = 10;
        /// <summary>
        /// Window activated after the indicator closes; when it is null, the application's main
        /// window is used instead.
        /// </summary>
        private Window _owner;
        /// <summary>
        /// Mode for the next indicator; BeginWaiting overwrites it unless a splash is already
        /// active.
        /// </summary>
        private bool _isIndeterminateProgress = true;
        /// <summary>
        /// Set by EndWaiting so that a timer callback running afterward does not show the
        /// indicator. It is cleared by BeginWaiting and after the timer callback runs.
        /// </summary>
        private bool _isBusyReset = false;
        /// <summary>
        /// True while a message box is open. A deferred indicator is not shown then, and a zero
        /// defer is turned into a timed one.
        /// </summary>
        private bool _messageActive = false;
        /// <summary>
        /// One-shot defer timer; its Elapsed callback runs on a thread-pool thread, not the UI
        /// thread.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Raised when the user asks to cancel on the busy indicator; HandleCancelRequest relays it
        /// with the original sender and arguments.
        /// </summary>
        public event System.EventHandler OnCancelRequested = null;

        /// <summary>
        /// Cancel settings handed to the indicator in SetBusyState; EndWaiting resets them to false
        /// and "Stop".
        /// </summary>
        private bool _canCancel;
        private string _cancelText;
        /// <summary>
        /// Set by BeginWaiting and never cleared here. EndWaiting uses it to decide whether the
        /// indicator's cancel handler must be detached before closing.
        /// </summary>
        private bool _progressManagerActivated;
        /// <summary>
        /// Last value passed to ReportProgress, kept even when no indicator is shown and exposed
        /// through ProgressValue. It is not replayed to a newly shown indicator.
        /// </summary>
        private int _value = 0;
        #endregion

        /// <summary>
        /// Every Show method overwrites the display flag on each call, so these defaults only
        /// matter to code that reads the properties before the first message box.
        /// </summary>
        public MessageService()
        {
            DisplayDoNotShowMessageOption = true;
            DisplayApplyToAllMessageOption = false;
            IsDoNotShowMessageOptionSelected = false;
            IsApplyToAllSelected = false;
        }
        /// <summary>
        /// Get or set of Display dont show selection
        /// </summary>
        public bool DisplayDoNotShowMessageOption { get; set; }
        /// <summary>
        /// Get or set of dont show selection
        /// </summary>
        public bool IsDoNotShowMessageOptionSelected { get; set; }
        /// <summary>
        /// Get or set of apply to all button selection
        /// </summary>
        public bool IsApplyToAllSelected { get; set; }
        /// <summary>
        /// Get or set of apply to all button
        /// </summary>
        public bool DisplayApplyToAllMessageOption { get; set; }

        public int ProgressValue => _value;

        #region Private Methods

        /// <summary>
        /// Called just before every ShowDialog. It closes a shown busy indicator through EndWaiting
        /// so the indicator cannot cover the modal box. It also marks a message as active so a
        /// pending defer timer will not show the indicator while the box is open.
        /// </summary>
        private void OnMessageWindowOpening()
        {
            if (DXSplashScreen.IsActive)
            {
                //make sure the splash screen is closed before message window is opened
                EndWaiting();
            }
            _messageActive = true;
        }

        /// <summary>
        /// Cleared after ShowDialog returns. A deferred indicator whose timer fired while the box
        /// was open has already been skipped and is not shown afterward.
        /// </summary>
        private void OnMessageWindowClosed()
        {
            _messageActive = false;
        }
        #endregion
        #region IMessageService Methods

        /// <summary>
        /// Arms the apply-to-all checkbox for the next Show call only, because each Show method
        /// clears DisplayApplyToAllMessageOption after its dialog closes.
        /// </summary>
        public void ShowApplyToAllItemsButton(string description = "Apply to all items")
        {
            DisplayApplyToAllMessageOption = true;
            _description = description;
        }
        /// <summary>
        /// Shows an exclamation box with a custom header colour and an optional hint. Unlike
        /// ShowError, the default-button handling and Topmost come from the arguments. Returns true
        /// only when the box closed with OK or Yes, so Cancel, No or closing the window give false.
        /// </summary>
        public bool ShowCriticalWarning(object owner, string message, string caption = "Warning", bool displayDoNotShowMessageOption = false, string hint = "", MessageBoxButton messageBoxButton = MessageBoxButton.OK, bool setDefaultButton = false, bool topMost = true)
        {
            // The property mirrors the argument for callers that read it afterward; the window
            // receives the same value directly a few lines below.
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            // An owner that is not a Window becomes null here, and the box is then shown without
            // an owner.
            var parentWindow = owner as Window;
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, MessageBoxImage.Exclamation, setDefaultButton);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            // Copies the one-shot apply-to-all flag; the caption is passed to the window only when
            // the option is displayed.
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption)
            {
                window.ApplyToAllMessageOptionContent = _description;
            }

            window.Hint = hint;
            // Converts the hex string into a Brush for the header title.
            var brushConverter = new BrushConverter();
            var headerTitleForeground = (Brush)brushConverter.ConvertFromString("#C00000");
            window.HeaderTitleForeground = headerTitleForeground;

            // Only a visible window becomes the owner; otherwise the box is unowned and relies on
            // Topmost to stay in front.
            if (parentWindow != null && parentWindow.IsVisible)
            {
                window.Owner = parentWindow;
            }

            window.Topmost = topMost;
            // OnMessageWindowOpening closes any busy indicator before the modal loop starts.
            // OnMessageWindowClosed runs only if ShowDialog returns without throwing.
            OnMessageWindowOpening();
            window.ShowDialog();
            OnMessageWindowClosed();
            // Resets the one-shot apply-to-all request, so the next message box hides it unless
            // ShowApplyToAllItemsButton is called again.
            DisplayApplyToAllMessageOption = false;
            // The window's single option state feeds both selection properties, whichever checkbox
            // was displayed; for example, ticking do-not-show also sets IsApplyToAllSelected to
            // true.
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            return window.Result == MessageBoxResult.OK || window.Result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Always topmost, always passes true for the default-button argument, and uses the icon
        /// chosen by the caller. The true/false result follows the same OK-or-Yes rule as
        /// ShowCriticalWarning.
        /// </summary>
        public bool ShowError(object owner, string message, string caption = "Error", bool displayDoNotShowMessageOption = false, MessageBoxImage messageBoxImage = MessageBoxImage.Error, MessageBoxButton messageBoxButton = MessageBoxButton.OK)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            var parentWindow = owner as Window;
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, messageBoxImage, true);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption)
            {
                window.ApplyToAllMessageOptionContent = _description;
            }

            if (parentWindow != null && parentWindow.IsVisible)
            {
                window.Owner = parentWindow;
            }

            window.Topmost = true;
            OnMessageWindowOpening();
            window.ShowDialog();
            OnMessageWindowClosed();
            DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            return window.Result == MessageBoxResult.OK || window.Result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Same flow as the string overload, but the box is built with an empty message and shows
        /// the caller's TextBlock instead, so formatted inline text can be passed.
        /// </summary>
        public bool ShowError(object owner, TextBlock textBlock, string caption = "Error", bool displayDoNotShowMessageOption = false, MessageBoxImage messageBoxImage = MessageBoxImage.Error, MessageBoxButton messageBoxButton = MessageBoxButton.OK)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            var parentWindow = owner as Window;
            var window = new CustomMessageBoxWindow(string.Empty, caption, messageBoxButton, messageBoxImage, true);
            window.DisplayTextBlock(textBlock);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption)
            {
                window.ApplyToAllMessageOptionContent = _description;
            }

            if (parentWindow != null && parentWindow.IsVisible)
            {
                window.Owner = parentWindow;
            }

            window.Topmost = true;
            OnMessageWindowOpening();
            window.ShowDialog();
            OnMessageWindowClosed();
            DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            return window.Result == MessageBoxResult.OK || window.Result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Topmost is set only when there is no visible owner; an owned box stays above its owner
        /// through WPF ownership.
        /// </summary>
        public bool ShowInformation(object owner, string message, string caption = "Info", bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.OK)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            var parentWindow = owner as Window;
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, MessageBoxImage.Information, true);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption)
            {
                window.ApplyToAllMessageOptionContent = _description;
            }

            if (parentWindow != null && parentWindow.IsVisible)
            {
                window.Owner = parentWindow;
            }
            else
                window.Topmost = true;
            OnMessageWindowOpening();
            window.ShowDialog();
            OnMessageWindowClosed();
            DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            return window.Result == MessageBoxResult.OK || window.Result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Maps the result to three states: Yes gives true, No gives false, and anything else gives
        /// null, such as Cancel or closing the window. For example, with an OK button, pressing OK
        /// returns null, not true.
        /// </summary>
        public bool? ShowQuestion(object owner, string message, string caption, MessageBoxImage messageBoxImage = MessageBoxImage.Question, bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.YesNoCancel)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            var parentWindow = owner as Window;
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, messageBoxImage, true);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption)
            {
                window.ApplyToAllMessageOptionContent = _description;
            }

            if (parentWindow != null && parentWindow.IsVisible)
            {
                window.Owner = parentWindow;
            }
            else
                window.Topmost = true;
            OnMessageWindowOpening();
            window.ShowDialog();
            OnMessageWindowClosed();
            DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            if (window.Result == MessageBoxResult.Yes)
            {
                return true;
            }
            if (window.Result == MessageBoxResult.No)
            {
                return false;
            }

            return null;
        }
        /// <summary>
        /// Same as ShowCriticalWarning except for the warning icon; it keeps the window's own
        /// header colour.
        /// </summary>
        public bool ShowWarning(object owner, string message, string caption = "Warning", bool displayDoNotShowMessageOption = false, string hint = "", MessageBoxButton messageBoxButton = MessageBoxButton.OK, bool setDefaultButton = false, bool topMost = true)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            var parentWindow = owner as Window;
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, MessageBoxImage.Warning, setDefaultButton);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption)
            {
                window.ApplyToAllMessageOptionContent = _description;
            }

            window.Hint = hint;

            if (parentWindow != null && parentWindow.IsVisible)
            {
                window.Owner = parentWindow;
            }

            window.Topmost = topMost;
            OnMessageWindowOpening();
            window.ShowDialog();
            OnMessageWindowClosed();
            DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            return window.Result == MessageBoxResult.OK || window.Result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Returns the raw MessageBoxResult, so callers can tell Cancel or a closed window apart
        /// from No. The default buttons are YesNoCancel.
        /// </summary>
        public MessageBoxResult ShowYesNoQuestion(object owner, string message, string caption, bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.YesNoCancel, MessageBoxImage messageBoxImage = MessageBoxImage.Question)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            var parentWindow = owner as Window;
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, messageBoxImage, true);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption)
            {
                window.ApplyToAllMessageOptionContent = _description;
            }

            if (parentWindow != null && parentWindow.IsVisible)
            {
                window.Owner = parentWindow;
            }
            else
                window.Topmost = true;
            OnMessageWindowOpening();
            window.ShowDialog();
            OnMessageWindowClosed();
            DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;

            return window.Result;
        }
        #endregion

        #region IProgressManager Methods
        /// <summary>
        /// Starts a busy indicator in one of three ways. If a splash is already shown, only its
        /// status text changes and the other arguments are ignored. With deferInterval 0 and no
        /// message box open, it is shown at once. Otherwise a one-shot timer shows it after the
        /// delay, unless EndWaiting runs first; for example, BeginWaiting(true, false, "Saving")
        /// followed by EndWaiting 300 ms later shows nothing, because the 1000 ms timer is stopped.
        /// </summary>
        public void BeginWaiting(bool indeterminateProgress, bool canCancel, string text, int deferInterval = 1000, string cancelText = "Stop")
        {
            _progressManagerActivated = true;
            if (DXSplashScreen.IsActive)
            {
                ReportStatus(text);
                return;
            }
            _isIndeterminateProgress = indeterminateProgress;
            _cancelText = cancelText;
            _canCancel = canCancel;
            // Stops a previous pending timer so two deferred shows cannot overlap; the old timer
            // is then replaced below.
            _timer?.Stop();
            // Clears any earlier EndWaiting mark so the new timer is allowed to show the
            // indicator.
            _isBusyReset = false;
            if (deferInterval == 0 && !_messageActive)
            {
                SetBusyState(text);
                return;
            }
            // A zero defer while a message box is open falls back to 1000 ms. The indicator then
            // appears only if the box has closed by the time the timer fires.
            if (deferInterval == 0)
                deferInterval = 1000;
            // AutoReset false makes the timer fire once.
            _timer = new Timer(deferInterval) { Enabled = true, AutoReset = false };
            _timer.Start();
            _timer.Elapsed += (sender, args) =>
            {
                _timer.Stop();
                // Skips the show when EndWaiting ran during the delay or a message box is open at
                // that moment; the text captured from BeginWaiting is used.
                if (!_isBusyReset && !_messageActive)
                    SetBusyState(text);
                _isBusyReset = false; // No need to keep track of this anymore
            };
        }

        /// <summary>
        /// Serialises SetBusyState and EndWaiting, which can run on the UI thread and on the
        /// timer's thread.
        /// </summary>
        readonly object _obj = new object();
        /// <summary>
        /// Shows the BusyIndicator splash, then configures it through CallSplashScreenMethod, which
        /// works only once the splash exists. It returns if a splash is already active, so repeated
        /// calls do not stack. Any exception is swallowed, so a failed show leaves no indicator and
        /// raises no error.
        /// </summary>
        private void SetBusyState(string text)
        {
            lock (_obj)
            {
                try
                {
                    if (DXSplashScreen.IsActive)
                    {
                        return;
                    }
                    DXSplashScreen.Show<BusyIndicator>();
                    if (_isIndeterminateProgress)
                        DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.SetIndeterminateProgress());
                    else
                        DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.SetIncrementalProgress());

                    // A non-empty text replaces the cached status, while an empty one keeps the
                    // text from an earlier ReportStatus. For example, ReportStatus("Loading")
                    // followed by BeginWaiting(true, false, "", 0) shows Loading.
                    if (!string.IsNullOrEmpty(text))
                        _status = text;

                    if (!string.IsNullOrEmpty(_status))
                        DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.ReportStatus(_status));

                    // Replays the maximum cached by SetMaximumProgress calls made while no splash
                    // was active.
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.SetMaximumProgress(_maximumProgress));

                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.CanCancel = _canCancel);
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.CancelText = _cancelText);
                    // Hooks the indicator's cancel requests back to this service; EndWaiting
                    // detaches this handler before closing.
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.OnCancelRequested += this.HandleCancelRequest);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Relays the indicator's cancel request to OnCancelRequested subscribers; with none
        /// subscribed, the request is dropped.
        /// </summary>
        private void HandleCancelRequest(object sender, EventArgs e)
        {
            if (OnCancelRequested != null)
                OnCancelRequested(sender, e);
        }

        /// <summary>
        /// Always records the value for ProgressValue, but forwards it only while a splash is
        /// shown; exceptions are swallowed.
        /// </summary>
        public void ReportProgress(int value)
        {
            try
            {
                _value = value;
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.ReportProgress(value));
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// While a splash is shown, the text goes straight to it and _status is left unchanged.
        /// Otherwise it is cached for the next SetBusyState.
        /// </summary>
        public void ReportStatus(string text)
        {
            try
            {
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.ReportStatus(text));
                }
                else
                    _status = text;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Switches a shown indicator to indeterminate mode. With no splash active it does nothing,
        /// and does not even update the flag.
        /// </summary>
        public void SetIndeterminateProgress()
        {
            try
            {
                if (DXSplashScreen.IsActive)
                {
                    _isIndeterminateProgress = true;
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.SetIndeterminateProgress());
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Stops a pending deferred show and closes the indicator. The timer stop and the
        /// _isBusyReset mark happen even when nothing is shown, which is what keeps a later timer
        /// callback from showing the indicator.
        /// </summary>
        public void EndWaiting()
        {
            lock (_obj)
            {
                _canCancel = false;
                _cancelText = "Stop";
                _timer?.Stop();
                _isBusyReset = true;
                if (!DXSplashScreen.IsActive)
                {
                    return;
                }

                try
                {
                    // Until BeginWaiting has run, no cancel handler can have been attached by this
                    // class, so the splash is just closed.
                    if (!_progressManagerActivated)
                    {
                        DXSplashScreen.Close();
                        return;
                    }
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.OnCancelRequested -= this.HandleCancelRequest);

                    // After the splash closes, focus goes back to the owner or main window; the
                    // null-conditional skips this when neither exists.
                    DXSplashScreen.Close();
                    (_owner ?? Application.Current.MainWindow)?.Activate(); //#fixfocus


                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Only the inactive case updates _maximumProgress. For example, SetMaximumProgress(50)
        /// with no splash, then a show, uses 50; a later SetMaximumProgress(80) on the shown
        /// indicator is not kept, so the next show still uses 50.
        /// </summary>
        public void SetMaximumProgress(double value)
        {
            try
            {
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicator>(x => x.SetMaximumProgress(value));
                }
                else _maximumProgress = value;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Closes every open CustomMessageBoxWindow, walking backwards so indices stay valid as
        /// closed windows leave Application.Current.Windows. Each pending ShowDialog on those boxes
        /// then returns to its caller.
        /// </summary>
        public void CloseAll()
        {
            for (int i = Application.Current.Windows.Count - 1; i >= 0; i--)
            {
                if (Application.Current.Windows[i] is CustomMessageBoxWindow)
                {
                    Application.Current.Windows[i].Close();
                }
            }
        }
        #endregion
    }

}
