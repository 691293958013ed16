/*
 * Runs a deferred, cancellable busy indicator on the DevExpress splash screen using
 * BusyIndicatorEx, exported as one shared MEF instance. BeginWaiting shows it at once or after a
 * one-shot timer, and EndWaiting stops the timer or closes the indicator. The Report and Set
 * methods forward to a shown indicator or cache values for the next show. It also relays a
 * completed event, can ask the indicator to display its end result, and keeps a list of progress
 * messages that is replayed when the indicator appears and discarded by EndWaiting.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Timers;
using System.Waf.Presentation;
using System.Waf.Presentation.Services;
using System.Windows;

namespace renlaVio.Bridge.UILib
{
    [Export(typeof(IProgressManagerEx))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ProgressManagerEx : IProgressManagerEx, IProgressManager
    {
        #region Fields
        private string _description = "Apply to all items";
        private string _status;
        private double _maximumProgress = 10;
        private Window _owner;
        private bool _isIndeterminateProgress = true;
        private bool _isBusyReset = false;
        private bool _messageActive = false;
        private Timer _timer;
        public event System.EventHandler OnCancelRequested = null;

        /// <summary>
        /// Raised when the indicator reports completion; HandleCompletedRequest relays it with the
        /// original sender and arguments.
        /// </summary>
        public event System.EventHandler OnCompleted = null;

        private bool _canCancel;
        private string _cancelText;
        private bool _progressManagerActivated;
        private int _value = 0;
        /// <summary>
        /// Messages cached by AddProgressMessageList while no indicator is shown. It is null until
        /// then and reset to null by EndWaiting.
        /// </summary>
        private List<string> _progressMessageList;
        #endregion

        public ProgressManagerEx()
        { }

        public int ProgressValue => _value;

        #region Private Methods
        private void OnMessageWindowOpening()
        {
            if (DXSplashScreen.IsActive)
            {
                //make sure the splash screen is closed before message window is opened
                EndWaiting();
            }
            _messageActive = true;
        }

        private void OnMessageWindowClosed()
        {
            _messageActive = false;
        }
        #endregion

        /// <summary>
        /// Three paths: a status-only update when a splash is already shown, an immediate show with
        /// deferInterval 0 and no message active, otherwise a one-shot timer. For example,
        /// deferInterval 500 shows the indicator half a second later unless EndWaiting has run by
        /// then.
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
            _timer?.Stop();
            _isBusyReset = false;
            if (deferInterval == 0 && !_messageActive)
            {
                SetBusyState(text);
                return;
            }
            if (deferInterval == 0)
                deferInterval = 1000;
            _timer = new System.Timers.Timer(deferInterval) { Enabled = true, AutoReset = false };
            _timer.Start();
            _timer.Elapsed += (sender, args) =>
            {
                _timer.Stop();
                // The callback holds the same lock as EndWaiting, so checking _isBusyReset and
                // showing the indicator cannot interleave with a close. SetBusyState takes the
                // lock again, which Monitor allows on the same thread.
                lock (_busyStateLock)
                {
                    if (!_isBusyReset && !_messageActive)
                        SetBusyState(text);
                    _isBusyReset = false; // No need to keep track of this anymore
                }
            };
        }

        readonly object _busyStateLock = new object();
        /// <summary>
        /// Shows BusyIndicatorEx, replays the cached messages, mode, status and maximum, then wires
        /// the cancel and completion events. It returns at once if a splash is already active and
        /// swallows any exception.
        /// </summary>
        private void SetBusyState(string text)
        {
            lock (_busyStateLock)
            {
                try
                {
                    if (DXSplashScreen.IsActive)
                    {
                        return;
                    }
                    DXSplashScreen.Show<BusyIndicatorEx>();
                    // Replayed after Show, so AddProgressMessageList takes its active branch and
                    // sends the list to the indicator instead of caching it again.
                    if (_progressMessageList != null && _progressMessageList.Any())
                    {
                        AddProgressMessageList(_progressMessageList);
                    }
                    if(_isIndeterminateProgress)
                        DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.SetIndeterminateProgress());
                    else
                        DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.SetIncrementalProgress());

                    if (!string.IsNullOrEmpty(text))
                        _status = text;

                    if(!string.IsNullOrEmpty(_status))
                        DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.ReportStatus(_status));

                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.SetMaximumProgress(_maximumProgress));

                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.CanCancel = _canCancel);
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.CancelText = _cancelText);
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.OnCancelRequested += this.HandleCancelRequest);
                    // Completion is relayed through OnCompleted; EndWaiting detaches this handler
                    // before closing.
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.OnCompleted += this.HandleCompletedRequest);
                }
                catch
                {

                }
            }
        }

        private void HandleCancelRequest(object sender, EventArgs e)
        {
            if (OnCancelRequested != null)
                OnCancelRequested(sender, e);
        }

        private void HandleCompletedRequest(object sender, EventArgs e)
        {
            if (OnCompleted != null)
                OnCompleted(sender, e);
        }

        public void ReportProgress(int value)
        {
            try
            {
                _value = value;
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.ReportProgress(value));
                }
            }
            catch
            {

            }
        }

        public void ReportStatus(string text)
        {
            try
            {
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.ReportStatus(text));
                }
                else
                    _status = text;
            }
            catch
            {

            }
        }

        public void SetIndeterminateProgress()
        {
            try
            {
                if (DXSplashScreen.IsActive)
                {
                    _isIndeterminateProgress = true;
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.SetIndeterminateProgress());
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Asks a shown indicator to display its end result; when none is shown, the call is
        /// dropped rather than cached.
        /// </summary>
        public void DisplayEndResult()
        {

            if (DXSplashScreen.IsActive)
            {
                DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.DisplayEndResult());
            }


        }


        /// <summary>
        /// Besides stopping the timer and closing the splash, this drops the cached message list,
        /// so the next indicator starts without the previous session's messages. Exceptions from
        /// closing are swallowed.
        /// </summary>
        public void EndWaiting()
        {
            lock (_busyStateLock)
            {
                _progressMessageList = null;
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
                    if (!_progressManagerActivated)
                    {
                        DXSplashScreen.Close();
                        return;
                    }
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.OnCancelRequested -= this.HandleCancelRequest);
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.OnCompleted -= this.HandleCompletedRequest);

                    DXSplashScreen.Close();
                    (_owner ?? Application.Current.MainWindow)?.Activate(); //#fixfocus


                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Caches the maximum only while no splash is shown; a value sent to a shown indicator is
        /// not remembered for the next one.
        /// </summary>
        public void SetMaximumProgress(double value)
        {
            try
            {
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.SetMaximumProgress(value));
                }
                else _maximumProgress = value;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Closes open CustomMessageBoxWindow instances, iterating backwards so indices stay valid
        /// as windows leave the collection.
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

        /// <summary>
        /// Sends the list to a shown indicator, or keeps the reference for the next SetBusyState. A
        /// later call while inactive replaces the earlier list rather than merging with it.
        /// </summary>
        public void AddProgressMessageList(List<string> messageList)
        {
            if (DXSplashScreen.IsActive)
            {
                DXSplashScreen.CallSplashScreenMethod<BusyIndicatorEx>(x => x.AddProgressMessageList(messageList));
            }
            else
            {
                _progressMessageList = messageList;
            }
        }
    }
}
