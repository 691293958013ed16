/*
 * View model for a dialog that creates a new estimate in the active SQL instance. Init supplies
 * the estimate context. Load then fills in the server name, the list of usable standard databases
 * and the folder branches, and restores the last branch and standard database from user settings.
 * Save checks the name and the branch text read from the view, then creates the branch path and
 * the estimate on a worker task. While it runs, IsBusy drives a delayed progress bar, and the
 * outcome goes back through a callback. Validation errors reach the view through IDataErrorInfo
 * once Save has enabled them.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Threading;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// A non-shared MEF export gives each import its own view model instance, so per-dialog state
    /// does not carry over between dialogs.
    /// </summary>
    [Export(typeof(CreateEstimateViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    internal class CreateEstimateViewModel : ViewModelBase<ICreateEstimateView>, IDataErrorInfo
    {
        private readonly IMessageService _messageService;

        private SageEstimateContext _estimateContext;

        private string _currentServer;

        private string _estimateName;

        private bool _isValidationEnabled;

        private bool _isBusy;

        private IBridgeSettings _bridgeSettings;
        /// <summary>
        /// These two flags coordinate the delayed display in IsProgresssBarVisible. The reset flag
        /// records that busy ended before the timer fired. The waiting flag stops a second timer
        /// from starting while one is pending.
        /// </summary>
        private bool _isBusyReset;

        private bool _isBusyTimerWaiting;

        private bool _isProgresssBarVisible;

        private string _statusText;

        private ObservableCollection<EstimateInfo> _estimateBranchCollection;

        private ObservableCollection<EstimateDatabase> _estimateDatabaseCollection;

        private EstimateDatabase _selectedStandardDatabase;

        private EstimateInfo _selectedEstimateBranch;

        /// <summary>
        /// Set in Load and used by Save to build the standard database connection, so Load must run
        /// before a Save that uses a standard database.
        /// </summary>
        private global::DorriVia.InstanceConnectionInfo _connectionInfo;

        private bool _isEditMode;

        [ImportingConstructor]
        public CreateEstimateViewModel(ICreateEstimateView view)
            : base(view)
        {
            // Services come from the global service locator rather than from the constructor, so
            // the locator must be set up before this part is composed.
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
        }

        public bool IsProgresssBarVisible
        {
            get { return _isProgresssBarVisible; }
            set
            {
                // Setting true does not show the bar at once; a 2 second timer shows it only if
                // busy was not cleared in the meantime. For example, a save lasting 1.5 s sets the
                // reset flag at 1.5 s, so the tick at 2 s does nothing. A save lasting 3 s shows
                // the bar at 2 s.
                if (value)
                {
                    // A pending timer already covers this request, so no second one is started.
                    if (_isBusyTimerWaiting)
                        return;

                    var timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(2) };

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
                    return;
                }

                // Clearing hides the bar at once, marks any pending timer as cancelled, and resets
                // the status text and the view's progress indicator.
                _isProgresssBarVisible = false;
                _isBusyReset = true;
                StatusText = string.Empty;
                ViewCore.SetProgressManagerValue(0);
                ViewCore.UpdateProgressManagerType(true);
                RaisePropertyChanged(() => IsProgresssBarVisible);
            }
        }

        public string CurrentServer
        {
            get { return _currentServer; }
            set
            {
                _currentServer = value;
                RaisePropertyChanged(() => CurrentServer);
            }
        }

        public string EstimateName
        {
            get { return _estimateName; }
            set
            {
                _estimateName = value;
                RaisePropertyChanged(() => EstimateName);
            }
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

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Busy state drives the progress bar through its delayed setter rather than
                // through the field.
                IsProgresssBarVisible = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public EstimateInfo SelectedEstimateBranch
        {
            get { return _selectedEstimateBranch; }
            set
            {
                _selectedEstimateBranch = value;
                RaisePropertyChanged(() => SelectedEstimateBranch);
            }
        }

        public ObservableCollection<EstimateInfo> EstimateBranchCollection
        {
            get { return _estimateBranchCollection; }
            set
            {
                _estimateBranchCollection = value;
                RaisePropertyChanged(() => EstimateBranchCollection);
            }
        }

        public ObservableCollection<EstimateDatabase> EstimateDatabaseCollection
        {
            get { return _estimateDatabaseCollection; }
            set
            {
                _estimateDatabaseCollection = value;
                RaisePropertyChanged(() => EstimateDatabaseCollection);
            }
        }

        public EstimateDatabase SelectedStandardDatabase
        {
            get
            {
                return _selectedStandardDatabase;
            }

            set
            {
                _selectedStandardDatabase = value;
                RaisePropertyChanged(() => SelectedStandardDatabase);
                // The clear-selection flag is derived from this value, so its binding is told to
                // read it again too.
                RaisePropertyChanged(() => CanClearStandarDatabaseSelection);
            }
        }

        public bool CanClearStandarDatabaseSelection
        {
            get { return SelectedStandardDatabase != null; }
        }

        public bool IsValidationEnabled
        {
            get { return _isValidationEnabled; }
            set
            {
                _isValidationEnabled = value;
                // Raising EstimateName makes the view query the IDataErrorInfo indexer again,
                // which now returns an error for an empty name.
                RaisePropertyChanged(() => EstimateName);
            }
        }

        /// <summary>
        /// Set by Save on success to the created estimate's id and name, for the caller to read
        /// after completed(true).
        /// </summary>
        public EstimateInfo SelectedEstimatingInfo { get; set; }

        /// <summary>
        /// Must be called before Load or Save, because both use the context, including its logger.
        /// </summary>
        internal void Init(SageEstimateContext estimateContext)
        {
            _estimateContext = estimateContext;
        }

        /// <summary>
        /// Reads the active instance and its database names on the calling thread, rebuilds both
        /// collections, then applies the saved selections.
        /// </summary>
        internal void Load()
        {
            _connectionInfo = global::DorriVia.Data.InstanceService.ReadActiveInstance();
            CurrentServer = _connectionInfo.Name;
            var dbService = new global::DorriVia.Data.DBService(_connectionInfo);
            var databaseNames = dbService.ReadDBNames();

            EstimateBranchCollection = new ObservableCollection<EstimateInfo>();

            LoadEstimateDatabaseCollection(databaseNames, dbService);
            // Only folder entries from the context become selectable branches.
            EstimateBranchCollection = new ObservableCollection<EstimateInfo>(_estimateContext.GetEsimateBranchCollection().Where(a => a.IsFolder));
            SelectedEstimateBranch = EstimateBranchCollection.FirstOrDefault(a => a.ParentId == "-2");
            SelectedStandardDatabase = null;

            // User settings override the default branch; if the stored id no longer matches a
            // branch, FirstOrDefault leaves no branch selected.
            var branch = _bridgeSettings.User.Get("SAGESQLCreateEstimateBranch");
            if (!string.IsNullOrEmpty(branch))
            {
                SelectedEstimateBranch = EstimateBranchCollection.FirstOrDefault(a => a.Id == branch);
            }

            var standardDb = _bridgeSettings.User.Get("SAGESQLCreateStandardDatabase");
            if (!string.IsNullOrEmpty(standardDb))
            {
                SelectedStandardDatabase = EstimateDatabaseCollection.FirstOrDefault(a => a.Name == standardDb);
            }
        }

        /// <summary>
        /// Adds only databases that can serve as a standard database. The info must load, be
        /// supported and valid, pass the compatibility and version checks, be online and carry a
        /// StandardDBConnectionInfo. A read failure is logged and that database is skipped, so one
        /// bad database does not stop the rest of the list.
        /// </summary>
        private void LoadEstimateDatabaseCollection(System.Collections.Generic.IList<string> databaseNames, DBService service)
        {
            EstimateDatabaseCollection = new ObservableCollection<EstimateDatabase>();

            foreach (var databaseName in databaseNames)
            {
                DBInfo dbInfo;
                try
                {
                    dbInfo = service.ReadDBInfo(databaseName);
                }
                catch (Exception exp)
                {
                    _estimateContext.Logger.LogError(exp);
                    continue;
                }

                if (dbInfo == null || dbInfo.ConnectionInfo == null)
                    continue;

                if (!dbInfo.IsSupported || dbInfo.Invalid || !dbInfo.IsCompatibilityLevelSupported || !dbInfo.IsEstimatingVersionSupported
                    || dbInfo.DBState != DBState.Online || dbInfo.ConnectionInfo as global::DorriVia.StandardDBConnectionInfo == null)
                {
                    continue;
                }

                // Adds through the current thread's dispatcher; Id and Name are both the database
                // name, and Load and Save match on Name.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    EstimateDatabaseCollection.Add(new EstimateDatabase()
                    {
                        Id = databaseName,
                        Name = databaseName
                    });
                });
            }
        }

        /// <summary>
        /// Because this is async void, callers learn the result only through completed. It gets
        /// false for a missing name or branch and for any failure, and true once the estimate
        /// exists. A call made while busy returns without invoking completed.
        /// </summary>
        public async void Save(Action<bool> completed)
        {
            if (IsBusy)
                return;

            RaisePropertyChanged(() => EstimateName);
            // Enabling validation raises EstimateName again, so an empty name shows its error even
            // if the user never typed in the field.
            IsValidationEnabled = true;
            // The branch is read as text from the view, not from SelectedEstimateBranch.
            var selectedBranch = ViewCore.Branch;
            if (string.IsNullOrEmpty(EstimateName) || string.IsNullOrEmpty(selectedBranch))
            {
                completed(false);
                return;
            }

            IsBusy = true;
            StatusText = "Please wait...";
            ViewCore.UpdateProgressManagerType(true);
            try
            {
                // Database work runs off the UI thread, and it reads EstimateName and
                // SelectedStandardDatabase from that worker thread.
                await Task.Run(() =>
                {
                    EstimateCreationInfo creationInfo;
                    // When a standard database is chosen, the estimate is created from that
                    // database on the active instance; otherwise it is created without one.
                    if (SelectedStandardDatabase != null)
                    {
                        var standardDbConnectionInfo = new global::DorriVia.StandardDBConnectionInfo(_connectionInfo, SelectedStandardDatabase.Name);
                        creationInfo = new EstimateCreationInfo(EstimateName, standardDbConnectionInfo);
                    }
                    else
                    {
                        creationInfo = new EstimateCreationInfo(EstimateName);
                    }

                    // Removes the text "All Estimates" from the branch path, then writes or reads
                    // that branch in the active estimate database so it exists before the estimate
                    // is created there.
                    creationInfo.Branch = new BranchService(global::DorriVia.Data.EstimateDBService.ReadActiveEstimateDB())
                            .WriteOrReadBranches(selectedBranch.Replace("All Estimates", string.Empty));

                    var newEstimateConnectionInfo = new global::DorriVia.Data.EstimateDBService(global::DorriVia.Data.EstimateDBService.ReadActiveEstimateDB())
                        .CreateEstimate(creationInfo);
                    SelectedEstimatingInfo = new EstimateInfo()
                    {
                        Id = newEstimateConnectionInfo.Id.ToString(),
                        Name = EstimateName
                    };
                });

                // IsBusy is cleared before completed runs, so the callback sees a view model that
                // is no longer busy.
                IsBusy = false;
                completed(true);
            }
            catch (Exception exp)
            {
                IsBusy = false;
                _estimateContext.Logger.LogError(exp);
                // After logging, shows the exception message if there is one, or a generic message
                // otherwise.
                if (!string.IsNullOrEmpty(exp.Message))
                {
                    _messageService.ShowError(null, exp.Message, "Error", false, MessageBoxImage.Error, MessageBoxButton.OK);
                }
                else
                {
                    _messageService.ShowError(null, "An unexpected error occurred when processing your request. Please contact support.", "Error", false, MessageBoxImage.Error, MessageBoxButton.OK);
                }
                completed(false);
            }
        }

        /// <summary>
        /// Adds a branch entry with only FullPath set from the typed text and selects it; Id and
        /// IsFolder keep their defaults.
        /// </summary>
        internal void ProcessNewValue(string displayText)
        {
            EstimateInfo newValue = new EstimateInfo();
            newValue.FullPath = displayText;
            EstimateBranchCollection.Add(newValue);
            SelectedEstimateBranch = newValue;
        }

        public string Error
        {
            // There is no object-level error, because validation is per property.
            get { return ""; }
        }

        public string this[string name]
        {
            get
            {
                string result = null;

                // Returns null, meaning no error, until Save enables validation; only EstimateName
                // is checked.
                if (!IsValidationEnabled)
                    return result;

                switch (name)
                {
                    case "EstimateName" when string.IsNullOrEmpty(EstimateName):
                        {
                            result = "Please specify the estimate name";
                            break;
                        }
                }
                return result;
            }
        }

        /// <summary>
        /// Creates a folder branch under parent with a new GUID id and selects it. A null parent
        /// throws NullReferenceException on parent.Id; otherwise the method always returns true.
        /// </summary>
        public bool AddBranch(string name, EstimateInfo parent)
        {
            EstimateInfo newValue = new EstimateInfo()
            {
                Name = name,
                IsFolder = true,
                Id = Guid.NewGuid().ToString(),
                ParentId = parent.Id
            };
            EstimateBranchCollection.Add(newValue);
            SelectedEstimateBranch = newValue;
            return true;
        }
    }
}
