/*
 * Backs a dialog that creates or edits an assignment history catalog and can delete one.
 * LoadAssignmentHistoryCatalogCollection fills a name-sorted list with a blank placeholder entry
 * (Id "-1") at the top, and Save treats that entry as "import nothing". Edit switches to edit mode
 * and loads a stored catalog by name, so Save updates it instead of inserting a new one. Save and
 * DeleteAsync check names and references through the bridge data service, then run long imports or
 * deletions on a worker thread while a callback advances the view's progress in steps of about 1%.
 * IsBusy drives IsProgresssBarVisible, which shows the overlay only if the work is still running
 * after a two-second timer.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Common.Properties;
using System;
using renlaVio.Bridge.Infrastructure.Logging;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Defines default instance creation comportment
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(AddAssignmentHistoryCatalogViewModel))]
    public class AddAssignmentHistoryCatalogViewModel : ViewModelBase<IAddAssignmentHistoryCatalogView>
    {

        #region Declarations

        /// <summary>
        /// Filled from the same ServiceLocatorHelper MessageService property as _messageService;
        /// Save warns through this one and DeleteAsync reports through the other.
        /// </summary>
        private readonly IMessageService _messageBoxService;

        #endregion

        #region Constructor

        /// <summary>
        /// Only the view is injected and services come from ServiceLocatorHelper. The edited
        /// catalog starts as an empty AssignmentHistoryCatalog, so IsValid and Add can use it
        /// before Edit replaces it.
        /// </summary>
        [ImportingConstructor]
        public AddAssignmentHistoryCatalogViewModel(IAddAssignmentHistoryCatalogView view)
            : base(view)
        {
            _messageBoxService = ServiceLocatorHelper.Instance.MessageService;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _assignmentHistoryCatalog = new AssignmentHistoryCatalog();
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _logger = ServiceLocatorHelper.Instance.Logger;
            _assignmentHistoryCatalogCollection = new ObservableCollection<AssignmentHistoryCatalog>();
            ImportFromAssignmentHistoryCatalog = new AssignmentHistoryCatalog();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads all catalogs, sorts them by name and puts a placeholder first, so the import
        /// selector starts on "none". For stored catalogs named B and A the list becomes
        /// placeholder, A, B, with the placeholder selected.
        /// </summary>
        public async Task LoadAssignmentHistoryCatalogCollection()
        {
            // ToList inside Task.Run makes the whole enumeration happen on the worker thread, not
            // later on the caller's thread.
            var collection = await Task.Run(() => _bridgeDataService.GetAssignmentHistoryCatalogCollection().ToList());

            var database = new ObservableCollection<AssignmentHistoryCatalog>(collection.OrderBy(item => item.Name).ToList());
            database.Insert(0, new AssignmentHistoryCatalog() { Id = "-1", Name = "" });
            // The collection is replaced as a whole, so bindings get one change notification
            // instead of one per item.
            AssignmentHistoryCatalogCollection = database;
            // A new placeholder instance is selected on each load, so any earlier import choice is
            // dropped when the list is reloaded.
            ImportFromAssignmentHistoryCatalog = database.FirstOrDefault(a => a.Id == "-1");

        }

        /// <summary>
        /// Being async void, it returns nothing to await, so callers cannot tell when the
        /// collection has been loaded.
        /// </summary>
        public async void InitAsync()
        {
            await LoadAssignmentHistoryCatalogCollection();
        }

        /// <summary>
        /// Only the name is checked; a null, empty or whitespace-only name fails.
        /// </summary>
        public bool IsValid()
        {
            if (String.IsNullOrWhiteSpace(AssignmentHistoryCatalog.Name))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Properties

        private string _statusText = null;
        public string StatusText
        {
            get { return _statusText; }
            set
            {
                _statusText = value;
                RaisePropertyChanged(() => StatusText);
            }
        }

        /// <summary>
        /// _isBusyTimerWaiting is true while a two-second timer is pending. _isBusyReset records
        /// that the bar was switched off during that wait, so the pending tick does not show it.
        /// </summary>
        private bool _isBusy;
        private bool _isBusyReset;
        private bool _isBusyTimerWaiting;
        private bool _isProgresssBarVisible;

        /// <summary>
        /// Setting true does not show the bar at once: it starts a two-second timer, and the bar
        /// appears on the tick only if false was not set in the meantime. Example: true at 0 s and
        /// false at 1 s sets _isBusyReset, so the tick at 2 s leaves the bar hidden. A second true
        /// while a timer waits is ignored. Setting false hides the bar at once and resets the
        /// status text and progress.
        /// </summary>
        public bool IsProgresssBarVisible
        {
            get { return _isProgresssBarVisible; }
            set
            {
                if (value)
                {
                    if (_isBusyTimerWaiting)
                    {
                        return;
                    }

                    // DispatcherTimer raises Tick on the dispatcher thread it was created on, so
                    // the handler can raise property changes for the bound view.
                    var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
                    //Inserted so that if there is quick action it does not bother user with timed busy overlay
                    _isBusyReset = false;
                    timer.Start();
                    _isBusyTimerWaiting = true;

                    // The handler can be attached after Start because the first tick comes only
                    // two seconds later, on this same thread.
                    timer.Tick += (sender, args) =>
                    {
                        timer.Stop();
                        _isBusyTimerWaiting = false;
                        if (!_isBusyReset)
                        {
                            _isProgresssBarVisible = true;
                            RaisePropertyChanged(() => IsProgresssBarVisible);
                        }
                        // Cleared so the next true request starts without a leftover reset.
                        _isBusyReset = false;
                    };
                }
                else
                {
                    _isProgresssBarVisible = false;
                    _isBusyReset = true;
                    StatusText = string.Empty;
                    ViewCore.SetProgressManagerValue(0);
                    ViewCore.UpdateProgressManagerType(true);
                    RaisePropertyChanged(() => IsProgresssBarVisible);
                }
            }
        }

        /// <summary>
        /// Turns on Busy Indicator
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            // Showing the bar goes through IsProgresssBarVisible and its delay. CanDelete is
            // raised again because its getter depends on IsBusy.
            set
            {
                _isBusy = value;
                IsProgresssBarVisible = value;
                RaisePropertyChanged(() => IsBusy);
                RaisePropertyChanged(() => CanDelete);
            }
        }

        private readonly IMessageService _messageService;

        /// <summary>
        /// Gets the message service.
        /// </summary>
        /// <value>The message service.</value>
        public IMessageService MessageService
        {
            get { return _messageService; }
        }

        private bool _canDelete;
        private readonly ILogger _logger;

        /// <summary>
        /// Gets or sets a value indicating whether this instance can delete.
        /// </summary>
        /// <value><c>true</c> if this instance can delete; otherwise, <c>false</c>.</value>
        public bool CanDelete
        {
            get
            {
                // While busy, delete is off whatever _canDelete holds.
                if (IsBusy)
                {
                    return false;
                }
                return _canDelete;
            }
            set
            {
                _canDelete = value;
                RaisePropertyChanged(() => CanDelete);
            }
        }

        private bool _isReadOnly;

        /// <summary>
        /// Toggles read only mode
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        private bool _isEditMode = false;
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                _isEditMode = value;
                RaisePropertyChanged(() => IsEditMode);
            }
        }

        private AssignmentHistoryCatalog _importFromAssignmentHistoryCatalog;

        /// <summary>
        /// The catalog whose records a new catalog copies; null or the "-1" placeholder means no
        /// import.
        /// </summary>
        public AssignmentHistoryCatalog ImportFromAssignmentHistoryCatalog
        {
            get { return _importFromAssignmentHistoryCatalog; }
            set
            {
                _importFromAssignmentHistoryCatalog = value;
                RaisePropertyChanged(() => ImportFromAssignmentHistoryCatalog);
            }
        }

        private ObservableCollection<AssignmentHistoryCatalog> _assignmentHistoryCatalogCollection;
        public ObservableCollection<AssignmentHistoryCatalog> AssignmentHistoryCatalogCollection
        {
            get { return _assignmentHistoryCatalogCollection; }
            set
            {
                _assignmentHistoryCatalogCollection = value;
                RaisePropertyChanged(() => AssignmentHistoryCatalogCollection);
            }
        }

        private AssignmentHistoryCatalog _assignmentHistoryCatalog;
        private readonly IBridgeDataService _bridgeDataService;

        /// <summary>
        /// Gets or sets the assignmentHistoryCatalog.
        /// </summary>
        /// <value>The assignmentHistoryCatalog.</value>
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
        /// DeleteAsync sets this on every exit; it is true only after a deletion has finished.
        /// </summary>
        public bool IsDeleted { get; private set; }

        #endregion

        #region Commands

        /// <summary>
        ///    Save this instance.
        /// </summary>
        /// <param name="saved">The saved.</param>
        public async Task Save(Action<bool> saved)
        {
            // Turned on before IsValid so the model's validation is active from the first save
            // attempt.
            AssignmentHistoryCatalog.IsValidationEnabled = true;

            if (IsValid())
            {
                // A lookup by name finds duplicates in both modes. In edit mode, a match with a
                // different Id (compared ignoring case) is another catalog, while a match with the
                // same Id is the one being edited. In add mode, any match rejects the name. A
                // rejection shows W012 and calls saved(false); a successful save ends with
                // saved(true).
                var existingAssignmentHistoryCatalog = _bridgeDataService.GetAssignmentHistoryCatalogByName(AssignmentHistoryCatalog.Name);
                if (_isEditMode)
                {
                    if (existingAssignmentHistoryCatalog != null
                        && !string.Equals(existingAssignmentHistoryCatalog.Id, AssignmentHistoryCatalog.Id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        _messageBoxService.ShowWarning(Messages.W012);
                        saved(false);
                        return;
                    }
                    _bridgeDataService.UpdateAssignmentHistoryCatalog(AssignmentHistoryCatalog);
                }
                else
                {
                    if (existingAssignmentHistoryCatalog != null)
                    {
                        _messageBoxService.ShowWarning(Messages.W012);
                        saved(false);
                        return;
                    }

                    // An empty id tells SaveAssignmentHistoryCatalog to import nothing; null,
                    // empty and "-1" all map to it.
                    string importFromCatalogId = string.Empty;
                    if (ImportFromAssignmentHistoryCatalog != null &&
                        !string.IsNullOrEmpty(ImportFromAssignmentHistoryCatalog.Id) &&
                        !String.Equals(ImportFromAssignmentHistoryCatalog.Id, "-1"))
                    {
                        importFromCatalogId = ImportFromAssignmentHistoryCatalog.Id;
                    }

                    if (!String.IsNullOrEmpty(importFromCatalogId))
                    {
                        StatusText = "Saving records...";
                        ViewCore.SetProgressManagerMaximum(1);
                        // The maximum is 1, so progress is set as a fraction; the small first
                        // value gives visible movement before counting starts.
                        ViewCore.SetProgressManagerValue(0.01);
                        int numberOfRecordsToImport = await Task.Run(() => _bridgeDataService.GetAssignmentHistoryCount(importFromCatalogId));

                        double currentProgress = 0;
                        double nextUpdateValue = 0;
                        // One step is 1% of the record count, truncated by integer division. With
                        // 2,550 records a step is 25, so each crossing moves the bar by 25/2550.
                        int recordStepValue = numberOfRecordsToImport / 100; //1%
                        nextUpdateValue = recordStepValue;
                        // The data service calls this with a running record count. The value only
                        // decides whether the next threshold is reached; each call that reaches it
                        // moves the bar by one step.
                        Action<int> reportProgress = (value) =>
                        {
                            if (value >= nextUpdateValue || Math.Abs(value - numberOfRecordsToImport) < 0)
                            {
                                currentProgress = currentProgress + recordStepValue;
                                ViewCore.SetProgressManagerValue(currentProgress / numberOfRecordsToImport);
                                nextUpdateValue = nextUpdateValue + recordStepValue;
                            }
                        };

                        // Busy wraps only the background import; the save without import below
                        // runs on the calling thread without the overlay.
                        IsBusy = true;
                        await Task.Run(() => _bridgeDataService.SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog, importFromCatalogId, reportProgress));
                        IsBusy = false;
                    }
                    else
                    {
                        _bridgeDataService.SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog, importFromCatalogId, null);
                    }
                }
                saved(true);
            }
        }

        /// <summary>
        /// Copies only non-empty fields onto the current catalog, so null or empty values in
        /// catalog leave the existing values alone; a null catalog changes nothing.
        /// </summary>
        internal void Add(AssignmentHistoryCatalog catalog)
        {
            if (catalog != null)
            {
                if (!string.IsNullOrEmpty(catalog.Name))
                {
                    AssignmentHistoryCatalog.Name = catalog.Name;
                }
                if (!string.IsNullOrEmpty(catalog.Id))
                {
                    AssignmentHistoryCatalog.Id = catalog.Id;
                }
                if (!string.IsNullOrEmpty(catalog.Notes))
                {
                    AssignmentHistoryCatalog.Notes = catalog.Notes;
                }
            }
        }

        /// <summary>
        /// Checks run in order: user confirmation, then no bridge may reference this catalog's Id,
        /// then at least two catalogs must exist. Only then are the records deleted in the
        /// background, with the same 1% progress steps as Save. Every exit sets IsDeleted to the
        /// returned value; any exception is logged, reported with E020 and returns false.
        /// </summary>
        public async Task<bool> DeleteAsync()
        {
            try
            {
                var result = MessageService.ShowQuestion(View, Messages.W2078, Messages.C022, MessageBoxImage.Warning, false);
                // Anything but true, including a null result, cancels the delete.
                if (result != true)
                {
                    IsDeleted = false;
                    return false;
                }

                IEnumerable<BridgeSummary> bridgeCollection = new List<BridgeSummary>();
                // The lambda assigns the captured variable, so the result is read from
                // bridgeCollection after the await rather than from the task.
                await Task.Run(() => { return bridgeCollection = _bridgeDataService.GetBridgeSummaryCollection(false); });
                if (bridgeCollection.Any(item => item.AssignmentHistoryCatalogId == AssignmentHistoryCatalog.Id))
                {
                    _messageService.ShowError(Messages.E089);
                    IsDeleted = false;
                    return false;
                }

                IEnumerable<AssignmentHistoryCatalog> collection = new List<AssignmentHistoryCatalog>();
                await Task.Run(() => { return collection = _bridgeDataService.GetAssignmentHistoryCatalogCollection(); });
                // A count of one means this is the only catalog left.
                if (collection.Count() == 1)
                {
                    _messageService.ShowError("You must have at least one Assignment History Catalog.  This is the last Catalog and cannot be deleted. ");
                    IsDeleted = false;
                    return false;
                }

                StatusText = "Deleting records...";
                ViewCore.SetProgressManagerMaximum(1);
                ViewCore.SetProgressManagerValue(0.01);
                // Counts this catalog's records to size the progress steps, as Save does for the
                // import source.
                int numberOfRecordsToImport = await Task.Run(() => _bridgeDataService.GetAssignmentHistoryCount(AssignmentHistoryCatalog.Id));

                double currentProgress = 0;
                double nextUpdateValue = 0;
                int recordStepValue = numberOfRecordsToImport / 100; //1%
                nextUpdateValue = recordStepValue;
                Action<double> reportProgress = (value) =>
                {
                    if (value >= nextUpdateValue || Math.Abs(value - numberOfRecordsToImport) < 0)
                    {
                        currentProgress = currentProgress + recordStepValue;
                        ViewCore.SetProgressManagerValue(currentProgress / numberOfRecordsToImport);
                        nextUpdateValue = nextUpdateValue + recordStepValue;
                    }
                };

                IsBusy = true;
                await Task.Run(() => _bridgeDataService.DeleteAssignmentHistoryCatalog(AssignmentHistoryCatalog.Id, reportProgress));
                // IsDeleted becomes true only after the awaited deletion returns without throwing.
                IsBusy = false;
                IsDeleted = true;
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError(Messages.E020);
                IsDeleted = false;
                return false;
            }
        }

        /// <summary>
        /// Switches both the view and the flag to edit mode, then replaces the edited catalog with
        /// the stored one found by name. The field is set directly, so IsEditMode raises no change
        /// notification.
        /// </summary>
        internal void Edit(string catalogName)
        {
            ViewCore.EditMode();
            _isEditMode = true;
            AssignmentHistoryCatalog = _bridgeDataService.GetAssignmentHistoryCatalogByName(catalogName);
        }
        #endregion
    }
}
