/*
 * Backs a dialog that asks for a new assignment history catalog name when a restore meets an
 * existing catalog, then saves the renamed catalog with its history records. Init seeds the name,
 * old name and records and builds the warning text. Save checks the name, refuses one the data
 * service already finds, and runs the save on the thread pool while a callback advances the view's
 * progress manager. IsBusy, IsProgresssBarVisible and StatusText share the busy state: the bar
 * appears only after two seconds of work and is reset when work ends. The caller learns the
 * outcome through the Action<bool> passed to Save.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;

namespace renlaVio.Bridge.Application.ViewModels
{
    [Export(typeof(DuplicateCatalogWarningViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DuplicateCatalogWarningViewModel : ViewModelBase<IDuplicateCatalogWarning>
    {
        #region Fields

        private string _catalogName;
        private string _oldCatalogName;
        private Collection<AssignmentHistory> _assignmentHistoryCollection;
        private string _warningMessage;
        private readonly IMessageService _messageBoxService;
        private AssignmentHistoryCatalog _assignmentHistoryCatalog;
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IMessageService _messageService;
        private readonly ILogger _logger;
        private ObservableCollection<AssignmentHistoryCatalog> _assignmentHistoryCatalogCollection;
        private AssignmentHistoryCatalog _importFromAssignmentHistoryCatalog;
        private string _statusText;
        private bool _isBusy;
        /// <summary>
        /// Set when the bar is hidden so a pending timer tick does not show it afterwards.
        /// </summary>
        private bool _isBusyReset;
        /// <summary>
        /// True while a two-second show timer is pending, so a second request does not start
        /// another.
        /// </summary>
        private bool _isBusyTimerWaiting;
        private bool _isProgresssBarVisible;
        #endregion Fields

        /// <summary>
        /// Only the view is injected; services come from the shared service locator, and the
        /// catalog is created here so Init can set its name on it.
        /// </summary>
        [ImportingConstructor]
        public DuplicateCatalogWarningViewModel(IDuplicateCatalogWarning view)
            : base(view)
        {
            _messageBoxService = ServiceLocatorHelper.Instance.MessageService;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _assignmentHistoryCatalog = new AssignmentHistoryCatalog();
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _logger = ServiceLocatorHelper.Instance.Logger;
            _assignmentHistoryCatalogCollection = new ObservableCollection<AssignmentHistoryCatalog>();
        }


        /// <summary>
        /// Call before Save: it writes the new name into the catalog and keeps the records Save
        /// stores, and the warning names the old catalog the user clashed with.
        /// </summary>
        public void Init(string oldCatalogName, string newCatalogName,  Collection<AssignmentHistory> assignmentHistoryCollection)
        {

            AssignmentHistoryCatalog.Name = newCatalogName;
            _oldCatalogName = oldCatalogName;
            _assignmentHistoryCollection = assignmentHistoryCollection;
            _warningMessage = string.Format("The Bridge Assignment History Catalog '{0}' already exists. ", oldCatalogName) +
                              string.Format("You must use the History Catalog that was originally saved with the Project.{0}", Environment.NewLine) +
                              "Please enter a new catalog name to be used for this project, or Cancel the Restore.";
        }

        public string WarningMessage
        {
            get { return _warningMessage; }
        }

        public string StatusText
        {
            get { return _statusText; }
            set
            {
                _statusText = value;


                RaisePropertyChanged(() => StatusText);
            }
        }

        public bool IsProgresssBarVisible
        {
            get
            {
                return _isProgresssBarVisible;

            }
            set
            {
                // Setting true arms a one-shot two-second DispatcherTimer instead of showing the
                // bar at once, so short operations never flash it.
                if (value)
                {
                    //Only show the progress bar if the work is still running after two seconds
                    if (_isBusyTimerWaiting)
                    {
                        return;
                    }

                    var timer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(2)};
                    _isBusyReset = false;
                    timer.Start();
                    _isBusyTimerWaiting = true;

                    //Manage the tick notfication to restart timer
                    timer.Tick += (sender, args) =>
                    {
                        // The tick stops the timer and clears the waiting flag so a later true can
                        // arm a new one.
                        timer.Stop();
                        _isBusyTimerWaiting = false;

                        //Show the progress bar unless it has been reset meanwhile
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
                    // Hiding is immediate, marks any pending tick as reset, and returns status
                    // text and progress value to empty and zero for the next save.
                    _isProgresssBarVisible = false;
                    _isBusyReset = true;
                    //Reset progress bar for next use
                    StatusText = string.Empty;
                    ViewCore.SetProgressManagerValue(0);
                    ViewCore.UpdateProgressManagerType(true);
                    RaisePropertyChanged(() => IsProgresssBarVisible);
                }

            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Busy state drives the delayed bar, so busy periods shorter than two seconds end
                // before it appears.
                IsProgresssBarVisible = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public IMessageService MessageService
        {
            get { return _messageService; }
        }

        public AssignmentHistoryCatalog AssignmentHistoryCatalog
        {
            get { return _assignmentHistoryCatalog; }
            set
            {
                _assignmentHistoryCatalog = value;
                RaisePropertyChanged(() => AssignmentHistoryCatalog);
            }
        }

        /// <summary>
        /// Check if all required field are valid.
        /// </summary>
        /// <returns>Boolean 'true' if all required fields are valid, 'false' if not valid.</returns>
        public bool IsValid()
        {
            // Only the name is checked; null, empty or all-whitespace names fail.
            if (string.IsNullOrWhiteSpace(AssignmentHistoryCatalog.Name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Save the assignment history catalog with its history records.
        /// </summary>
        public async Task Save(Action<bool> saved)
        {
            // Validation is enabled on the catalog first; if IsValid fails, Save returns without
            // invoking the saved callback.
            AssignmentHistoryCatalog.IsValidationEnabled = true;
            if (IsValid())
            {

                // A name the data service already finds is refused with a warning and
                // saved(false).
                if (_bridgeDataService.GetAssignmentHistoryCatalogByName(AssignmentHistoryCatalog.Name) != null )
                {
                    _messageBoxService.ShowWarning(Messages.W012, "Warning");
                    saved(false);
                    return;
                }

                StatusText = "Saving records...";
                // Progress runs on a scale with a maximum of 1 and starts at 0.01 before any
                // record is reported.
                ViewCore.SetProgressManagerMaximum(1);
                ViewCore.SetProgressManagerValue(0.01);

                if (_assignmentHistoryCollection == null)
                {
                    _assignmentHistoryCollection = new Collection<AssignmentHistory>();

                }

                var numberOfRecordsToImport = _assignmentHistoryCollection.Count;

                var currentProgress = 0.0;
                var nextUpdateValue = 0.0;
                // Integer division aims at about one update per percent: 250 records give a step
                // of 2, and anything under 200 gives a step of 1.
                var recordStepValue = Math.Max(1, numberOfRecordsToImport / 100);
                nextUpdateValue = recordStepValue;

                Action<int> reportProgress = value =>
                {
                    // When the reported count reaches the next threshold the bar moves one step:
                    // with 250 records, a count of 2 sets it to 2/250 = 0.008 and the threshold to
                    // 4.
                    if (value >= nextUpdateValue || Math.Abs(value - numberOfRecordsToImport) < 0)
                    {
                        currentProgress = currentProgress + recordStepValue;
                        ViewCore.SetProgressManagerValue(currentProgress / numberOfRecordsToImport);
                        nextUpdateValue = nextUpdateValue + recordStepValue;
                    }
                };

                IsBusy = true;
                // The save runs off the UI thread; IsBusy is cleared and saved(true) called only
                // after it finishes.
                await Task.Run(
                        () => _bridgeDataService.SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog, _assignmentHistoryCollection, reportProgress));

                IsBusy = false;
                saved(true);
            }
        }

    }
}
