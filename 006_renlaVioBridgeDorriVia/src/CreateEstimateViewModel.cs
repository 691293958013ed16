/*
 * Backs the create-estimate dialog by holding the estimate name and the two folder paths,
 * validating them, and creating the estimate file through the estimate context's server. Load must
 * supply the context before Save is called, since Save reads its server and logger. Errors reach
 * the view in two ways: the IDataErrorInfo indexer marks individual fields once
 * IsValidationEnabled is set, and Save shows the first failing check in a message box. IsBusy
 * drives IsProgresssBarVisible, whose timer delays the progress bar so that short operations never
 * show it.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using renlaVio.Domain;
using CommonServiceLocator;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Application = System.Windows.Application;

namespace renlaVio.Bridge.DorriVia
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    class CreateEstimateViewModel : ViewModelBase<ICreateEstimateView>, IDataErrorInfo
    {
        private readonly IMessageService _messageService;
        /// <summary>
        /// Must be set by Load before Save runs.
        /// </summary>
        private SageEstimateContext _estimateContext;
        private string _estimateFileName;
        private string _estimateFolderPath;
        private string _databaseFolderPath;
        private bool _isValidationEnabled;
        private bool _isBusy;
        /// <summary>
        /// These flags coordinate the delayed progress bar. _isBusyTimerWaiting marks a pending
        /// timer, and _isBusyReset records that busy ended before the timer fired.
        /// </summary>
        private bool _isBusyReset;
        private bool _isBusyTimerWaiting;
        private bool _isProgresssBarVisible;
        private string _statusText;

        [ImportingConstructor]
        public CreateEstimateViewModel(ICreateEstimateView view) : base(view)
        {
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
        }

        public bool IsProgresssBarVisible
        {
            get
            {
                return _isProgresssBarVisible;
            }
            set
            {
                // Showing is delayed two seconds; hiding is immediate. Example: IsBusy goes true
                // at 0 s and false at 0.5 s. The false branch sets _isBusyReset, and the tick at 2
                // s sees it and leaves the bar hidden.
                if (value)
                {
                    // A second show request while a timer is pending does nothing, so only one
                    // timer runs at a time.
                    if (_isBusyTimerWaiting) return;

                    var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
                    // Cleared before the timer starts so that a reset left over from an earlier
                    // cycle does not suppress this one.
                    _isBusyReset = false;
                    timer.Start();
                    _isBusyTimerWaiting = true;
                    timer.Tick += (sender, args) =>
                    {
                        timer.Stop();
                        _isBusyTimerWaiting = false;
                        if (!_isBusyReset)
                        {
                            _isProgresssBarVisible = true;
                            RaisePropertyChanged(() => IsProgresssBarVisible);
                        }
                        _isBusyReset = false;
                    };
                }
                else
                {
                    // Hiding also clears the status text and resets the view's progress value and
                    // mode, so the next busy period starts from zero.
                    _isProgresssBarVisible = false;
                    _isBusyReset = true;
                    StatusText = string.Empty;
                    ViewCore.SetProgressManagerValue(0);
                    ViewCore.UpdateProgressManagerType(true);
                    RaisePropertyChanged(() => IsProgresssBarVisible);
                }
            }
        }

        public string EstimateFileName
        {
            get { return _estimateFileName; }
            set
            {
                _estimateFileName = value;
                RaisePropertyChanged(() => EstimateFileName);
            }
        }

        public string EstimateFolderPath
        {
            get { return _estimateFolderPath; }
            set
            {
                _estimateFolderPath = value;
                RaisePropertyChanged(() => EstimateFolderPath);
            }
        }

        public string DatabaseFolderPath
        {
            get { return _databaseFolderPath; }
            set
            {
                _databaseFolderPath = value;
                RaisePropertyChanged(() => DatabaseFolderPath);
            }
        }

        /// <summary>
        /// Set by Save once validation passes and before creation is attempted, so it holds the
        /// attempted path even if creation fails.
        /// </summary>
        public string EstimateFullFileName { get; private set; }

        public string StatusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                _statusText = value;
                RaisePropertyChanged(() => StatusText);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Setting busy also requests or hides the progress bar through its delayed setter.
                IsProgresssBarVisible = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        internal void Load(SageEstimateContext estimateContext)
        {
            _estimateContext = estimateContext;
        }

        public bool IsValidationEnabled
        {
            get { return _isValidationEnabled; }
            set
            {
                _isValidationEnabled = value;
                // Raising change for the three fields makes bindings re-query the indexer, so
                // field errors appear or disappear as soon as validation is switched.
                RaisePropertyChanged(() => EstimateFileName);
                RaisePropertyChanged(() => EstimateFolderPath);
                RaisePropertyChanged(() => DatabaseFolderPath);
            }
        }

        public void Save(Action<bool> completed)
        {
            RaisePropertyChanged(() => EstimateFileName);
            RaisePropertyChanged(() => EstimateFolderPath);
            RaisePropertyChanged(() => DatabaseFolderPath);
            IsValidationEnabled = true;

            var isValid = true;
            var errorMessage = string.Empty;

            // Checks run in order and the first failure decides the message. The duplicate-file
            // check needs a folder, so an empty folder path skips it and is then reported by the
            // folder check that follows.
            if (string.IsNullOrEmpty(EstimateFileName))
            {
                isValid = false;
                errorMessage = "Please specify estimate file name";
            }
            else if (EstimateFileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                isValid = false;
                errorMessage = "The estimate filename is invalid";
            }
            else if (!string.IsNullOrEmpty(EstimateFolderPath) && File.Exists(Path.Combine(EstimateFolderPath, EstimateFileName + ".PEE")))
            {
                isValid = false;
                errorMessage = string.Format("A file with the same name '{0}' already exists in that folder", EstimateFileName);
            }
            else if (string.IsNullOrEmpty(EstimateFolderPath))
            {
                isValid = false;
                errorMessage = "Please specify the estimate folder";
            }
            else if (!Directory.Exists(EstimateFolderPath))
            {
                isValid = false;
                errorMessage = "The estimate folder path specified does not exist";
            }
            else if (string.IsNullOrEmpty(DatabaseFolderPath))
            {
                isValid = false;
                errorMessage = "Please specify the database folder";
            }
            else if (!Directory.Exists(DatabaseFolderPath))
            {
                isValid = false;
                errorMessage = "The database folder path specified does not exist";
            }

            if (isValid)
            {
                IsBusy = true;
                // Example: folder Est and name Job1 give Est\Job1.PEE; the separator is always a
                // backslash.
                EstimateFullFileName = string.Format("{0}\\{1}.PEE", EstimateFolderPath, EstimateFileName);

                // The previous cursor is kept so the finally block can restore it whatever
                // happens.
                var cursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                System.Windows.Forms.Application.UseWaitCursor = true;
                // Processes pending window messages so the wait cursor can take effect before the
                // blocking create call.
                System.Windows.Forms.Application.DoEvents();

                // Waits until the dispatcher has run an empty action at ApplicationIdle priority,
                // so UI work queued at higher priority is processed before the thread blocks.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { })).Wait();

                var db = _estimateContext.PecomServer;
                try
                {
                    // The new estimate is created and then closed at once; success is reported
                    // only after both calls return.
                    db.Estimates.QuickCreate(EstimateFullFileName, "", DatabaseFolderPath);
                    db.Estimates.Close(EstimateFullFileName);
                    // Busy is cleared before the callback because the view's callback closes the
                    // window, and the Closing handler refuses to close while busy.
                    IsBusy = false;

                    completed(true);
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    _estimateContext.Logger.LogError(ex);
                    // An exception with an empty message falls back to a generic text, so the user
                    // always sees an error.
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        _messageService.ShowError(null, ex.Message, "Error", false);
                    }
                    else
                    {
                        _messageService.ShowError(null, "An unexpected error occurred when processing your request. Please contact support.", "Error", false);
                    }
                    completed(false);
                }
                finally
                {
                    // Runs after both success and failure and restores the cursor even though the
                    // callback has already run.
                    Cursor.Current = cursor;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            else
            {
                // The callback runs before the error box, and the box appears only when a check
                // set a message.
                completed(false);

                if (!string.IsNullOrEmpty(errorMessage))
                    _messageService.ShowError(null, errorMessage, "Error", false);
            }
        }

        public string Error
        {
            // An empty string means there is no object-level error; per-field errors come from the
            // indexer.
            get { return ""; }
        }

        public string this[string name]
        {
            get
            {
                string result = null;
                // Returning null before the first Save keeps a new, empty dialog from showing
                // errors.
                if (!IsValidationEnabled)
                    return result;

                // Names not listed here return null. The file-name messages mirror Save's checks,
                // except in the empty case, which uses a shorter text.
                if (name == "EstimateFileName")
                {
                    if (string.IsNullOrEmpty(EstimateFileName))
                    {
                        result = "Please enter name";
                    }
                    else if (EstimateFileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                    {
                        result = "The estimate filename is invalid";
                    }
                    else if (!string.IsNullOrEmpty(EstimateFolderPath))
                    {
                        if (File.Exists(Path.Combine(EstimateFolderPath, EstimateFileName + ".PEE")))
                        {
                            result = string.Format("A file with the same name '{0}' already exists in that folder", EstimateFileName);
                        }
                    }
                }
                else if (name == "EstimateFolderPath")
                {
                    if (string.IsNullOrEmpty(EstimateFolderPath))
                    {
                        result = "Please specify the estimate folder";
                    }
                    else if (!Directory.Exists(EstimateFolderPath))
                    {
                        result = "The estimate folder path specified does not exist";
                    }
                }
                else if (name == "DatabaseFolderPath")
                {
                    if (string.IsNullOrEmpty(DatabaseFolderPath))
                    {
                        result = "Please specify the database folder";
                    }
                    else if (!Directory.Exists(DatabaseFolderPath))
                    {
                        result = "The database folder path specified does not exist";
                    }
                }

                return result;
            }
        }
    }
}
