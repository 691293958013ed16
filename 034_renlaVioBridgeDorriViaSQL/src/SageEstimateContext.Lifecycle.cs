/*
 * Connects to an estimate and manages its lifetime, its lazily built services and its caches, from
 * Load through Clear to Close. Load reads the settings, opens the active estimate database and the
 * chosen estimate, and checks that the estimate links to a standard database. It then starts a
 * background task that indexes that database's items, assemblies and WBS codes. Properties create
 * services, sessions and caches on first use from the connection info that Load sets, so they must
 * not be read before Load succeeds. Clear resets per-takeoff state while the estimate stays open,
 * while Close also recalculates, releases locks and sessions, and can reopen the estimate in the
 * desktop application. The write helpers either save directly or wrap the save in
 * RunUnderTemporaryEstimateLock, depending on parallel-run support and bulk mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia;
using DorriVia.Data;
using DorriVia.Takeoff;
using System.Diagnostics;
using System.Text.RegularExpressions;
namespace renlaVio.Bridge.DorriVia.SQL
{
    public partial class SageEstimateContext : EstimateContext
    {
        #region Overrides

 
        public override bool CanSupportTakeoffIntegration()
        {
            // Takeoff integration needs an installed DorriVia version of at least 25.1, so
            // "25.0.9" is rejected and "25.1" or "26.0" is accepted.
            var minTakeoffVersion = new Version("25.1");

            // Settings are read only when no version has been cached yet, so later calls reuse the
            // value that ReadSageSQLSettings stored.
            if (SageInstalledVersion == null)
            {
                ReadSageSQLSettings();
            }

            if (SageInstalledVersion.CompareTo(minTakeoffVersion) < 0)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Walks every estimate item that EstimateItemService reads fresh, not the cached
        /// EstimateItemEntityCollection. From each item it takes the attachment whose name matches
        /// CadProjectIdField regardless of case, and collects its non-empty Data values once each,
        /// in first-seen order. Items with no attachments are skipped. For example, items carrying
        /// "A", "A" and "B" give ["A", "B"].
        /// </summary>
        public override ICollection<string> GetAllBridgeProjects()
        {
            List<string> idList = new List<string>();
            foreach (var item in EstimateItemService.ReadItems())
            {
                if (item.Attachments == null || !item.Attachments.Any()) continue;

                var cadProjectIdAttachment = item.Attachments.FirstOrDefault(a => string.Equals(a.Name, CadProjectIdField, StringComparison.InvariantCultureIgnoreCase));
                // The duplicate check uses List.Contains, which compares case-sensitively, so "p1"
                // and "P1" are both kept even though the attachment name match ignores case.
                if (cadProjectIdAttachment == null || string.IsNullOrEmpty(cadProjectIdAttachment.Data) || idList.Contains(cadProjectIdAttachment.Data))
                    continue;
                idList.Add(cadProjectIdAttachment.Data);
            }

            return idList;
        }

        #endregion

        #region Properties


        internal string DefaultUnit => "----";

        /// <summary>
        /// A plain field wrapper with no lazy creation, so it stays null until a caller assigns a
        /// session. SelectAtTakeoffDetails reads its Assembly.
        /// </summary>
        internal AssemblyTakeoffSession AssemblyTakeoffSession
        {
            get => _assemblyTakeoffSession;
            set => _assemblyTakeoffSession = value;
        }

        /// <summary>
        /// Built from the estimate connection and StandardDbEntities, so the first read can trigger
        /// the full standard-database read. ResetTakeoffSessionCache, and Clear when
        /// NewStandardDbItemAdded is set, drop the reference without disposing it, and the next
        /// read builds a new cache. Close disposes it.
        /// </summary>
        internal TakeoffSessionCache TakeoffSessionCache
        {
            get
            {
                // Don't create a cache by default after clear() it will create new cache

                if (_takeoffSessionCache == null)
                {
                    _takeoffSessionCache = new TakeoffSessionCache(_estimateConnectionInfo, StandardDbEntities);
                }

                return _takeoffSessionCache;
            }
        }


        /// <summary>
        /// Created on top of TakeoffSessionCache with WriteZeroQuantityItems enabled, so items
        /// whose quantity is zero are still written. ClearItemTakeoffSession, Clear and Close
        /// dispose the session and null it, and the next read creates a new one.
        /// </summary>
        internal ItemTakeoffSession ItemTakeoffSession
        {
            get
            {

                if (_itemTakeoff == null)
                    _itemTakeoff = new ItemTakeoffSession(TakeoffSessionCache) { WriteZeroQuantityItems = true };
                return _itemTakeoff;


            }
        }

        internal EstimateConnectionInfo EstimateConnectionInfo
        {
            get { return _estimateConnectionInfo; }
        }

        /// <summary>
        /// Only Load assigns this and Close sets it back to null, so it is null whenever no
        /// estimate is loaded.
        /// </summary>
        internal EstimateService EstimateService
        {
            get { return _estimateService; }
        }

        /// <summary>
        /// Built once from the EstimateConnectionInfo present at first access. Neither Clear nor
        /// Close resets this field, and the same holds for AlternateService and EstimateItemService
        /// below.
        /// </summary>
        internal EstimateAssemblyService EstimateAssemblyService
        {
            get
            {
                if (_estimateAssemblyService == null)
                {
                    _estimateAssemblyService = new EstimateAssemblyService(EstimateConnectionInfo);
                }
                return _estimateAssemblyService;
            }
        }

        internal AlternateService AlternateService
        {
            get
            {
                if (_alternateService == null)
                {
                    _alternateService = new AlternateService(EstimateConnectionInfo);
                }

                return _alternateService;
            }
        }

        internal EstimateItemService EstimateItemService
        {
            get
            {
                if (_estimateItemService == null)
                {
                    _estimateItemService = new EstimateItemService(EstimateConnectionInfo);
                }
                return _estimateItemService;
            }
        }

        /// <summary>
        /// When empty, this is built from the active estimate database read at that moment. Load
        /// usually assigns _estimateDbService directly before this is read.
        /// </summary>
        internal EstimateDBService EstimateDbService
        {
            get
            {
                if (_estimateDbService == null)
                {
                    var activeEstimateDb = EstimateDBService.ReadActiveEstimateDB();
                    _estimateDbService = new EstimateDBService(activeEstimateDb);
                }
                return _estimateDbService;
            }
        }




        /// <summary>
        /// Holds a snapshot of the estimate items taken at first read. Only Close clears it, so
        /// items written later do not appear here until a new session starts.
        /// </summary>
        internal EstimateItemEntityCollection EstimateItemEntityCollection
        {
            get
            {
                if (_estimateItemEntityCollection == null)
                {
                    _estimateItemEntityCollection = EstimateItemService.ReadItems();
                }
                return _estimateItemEntityCollection;
            }
        }

        /// <summary>
        /// Reads every WBS definition from the standard database on each call. It keeps those that
        /// have a description and whose type is Takeoff or Detail. The Load background task uses
        /// this to build _standardDbWbsCodeCollection.
        /// </summary>
        internal List<WbsDefinitionEntity> GetStandardDbWbsDefinitionCollection()
        {
            var service = new WbsService(_standardDbConnectionInfo);
            service.ReadOptions = new EntityReadOptions { ReadWithAll = true };
            return service.ReadWbsDefinitions().Where(dtwd => !string.IsNullOrEmpty(dtwd.Description) && (dtwd.WbsType == WbsType.Takeoff || dtwd.WbsType == WbsType.Detail)).ToList();
        }

        /// <summary>
        /// Caches the estimate-database WBS definitions, filtered like the standard-database list,
        /// and rereads them periodically based on a request counter. The first call reads them and
        /// leaves the counter at 1. Calls 2 to 30000 only increment it. Call 30001 finds 30000 %
        /// 30000 == 0, rereads, resets the counter to 0 and increments it to 1, so the list
        /// refreshes every 30000 calls.
        /// </summary>
        internal List<WbsDefinitionEntity> GetWbsEstimateDbDefinitionCollection()
        {
            //Note: If this persists problems then cache would need to be cleared when estimate dictionary is updated
            if (_wbsEstimateDbDefinitionCollection == null || _wbsEstimateDbDefinitionRequestCount % 30000 == 0)
            {
                var service = new WbsService(_estimateConnectionInfo);
                service.ReadOptions = new EntityReadOptions { ReadWithAll = true };
                _wbsEstimateDbDefinitionCollection = service.ReadWbsDefinitions().Where(dtwd => !string.IsNullOrEmpty(dtwd.Description) && (dtwd.WbsType == WbsType.Takeoff || dtwd.WbsType == WbsType.Detail)).ToList();
                _wbsEstimateDbDefinitionRequestCount = 0;
            }

            _wbsEstimateDbDefinitionRequestCount++;
            return _wbsEstimateDbDefinitionCollection;
        }

        /// <summary>
        /// Exposes the base EstimateContext notification to other types in this assembly and passes
        /// parentResourceId through unchanged.
        /// </summary>
        internal void NotifyItemUpdateEvent(string parentResourceId)
        {
            base.NotifyItemUpdateEvent(parentResourceId);
        }


        /// <summary>
        /// Reads with ReadWithAll off and lazy reading on, unlike the _standardDBService that Load
        /// creates with ReadWithAll on. Related data loads when it is touched, not up front.
        /// </summary>
        internal StandardDBAssemblyService AssemblyDbService
        {
            get
            {
                if (_assemblyDbService == null)
                {
                    _assemblyDbService = new StandardDBAssemblyService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true } };
                }
                return _assemblyDbService;
            }
        }

        /// <summary>
        /// Sets the select-at-takeoff flag. Clear and Close set it back to false.
        /// </summary>
        internal void SetHasSelectAtTakeoffItems(bool value)
        {
            _hasSelectAtTakeoffItems = value;
        }

        /// <summary>
        /// Configured like AssemblyDbService, with lazy reading and without ReadWithAll. It is
        /// built once from StandardDbConnectionInfo.
        /// </summary>
        internal StandardDBItemService ItemDbService
        {
            get
            {
                if (_itemDbService == null)
                {
                    _itemDbService = new StandardDBItemService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true } };
                }
                return _itemDbService;
            }
        }


        #region SelectAtTakeoff Related

        /// <summary>
        /// Throws InvalidOperationException when the takeoff session has no assembly. Otherwise it
        /// caches the assembly's select-at-takeoff details. The cache is not tied to a particular
        /// assembly, so it relies on Clear or Close nulling it before another assembly is used.
        /// </summary>
        internal List<EstimateAssemblySelectAtTakeoffDetailEntity> SelectAtTakeoffDetails
        {
            get
            {
                if (AssemblyTakeoffSession.Assembly == null)
                {
                    throw new InvalidOperationException("SelectAtTakeoffDetails - No assembly has beenselected");
                }

                if (_selectAtTakeoffDetails == null)
                {

                    _selectAtTakeoffDetails =
                        AssemblyTakeoffSession.Assembly.Details.OfType<EstimateAssemblySelectAtTakeoffDetailEntity>().ToList();
                }
                return _selectAtTakeoffDetails;
            }
        }

        /// <summary>
        /// Maps each select-at-takeoff detail's Ordinal to its default standard-database item. A
        /// detail lacking a default phase or item code gets the fallback item. For example, ordinal
        /// 2 with phase "100" and item "10" gets ReadItem("100", "10"), and ordinal 3 with no phase
        /// gets the fallback. Dictionary.Add throws on a repeated Ordinal. The map is cached until
        /// Clear or Close resets it.
        /// </summary>
        internal Dictionary<int, StandardDBItemEntity> SelectAtTakeoffDefaultItems
        {
            get
            {
                if (_selectAtTakeoffDefaultItems != null)
                {
                    return _selectAtTakeoffDefaultItems;
                }

                var itemDbService = new StandardDBItemService(StandardDbConnectionInfo);

                // The fallback is the first item that ReadItems returns. It is null when the
                // standard database has no items, and then every detail without defaults maps to
                // null.
                var estItemEntity = itemDbService.ReadItems().FirstOrDefault();

                _selectAtTakeoffDefaultItems = new Dictionary<int, StandardDBItemEntity>();
                foreach (var detail in SelectAtTakeoffDetails)
                {
                    var phaseCode = detail.DefaultPhase == null ? string.Empty : detail.DefaultPhase.PhaseCode;
                    var defaultItemCode = detail.DefaultItemCode;

                    if (string.IsNullOrEmpty(phaseCode) || string.IsNullOrEmpty(defaultItemCode))
                    {
                        _selectAtTakeoffDefaultItems.Add(detail.Ordinal, estItemEntity);
                    }
                    else
                    {
                        _selectAtTakeoffDefaultItems.Add(detail.Ordinal, itemDbService.ReadItem(phaseCode, defaultItemCode));
                    }
                }

                return _selectAtTakeoffDefaultItems;
            }
        }
        #endregion

        internal StandardDBConnectionInfo StandardDbConnectionInfo
        {
            get { return _standardDbConnectionInfo; }
        }

        /// <summary>
        /// Goes through StandardDbEntities, so reading this can start the full locked
        /// standard-database read.
        /// </summary>
        internal StandardDBItemEntityCollection StandardDBItemCollection
        {
            get { return StandardDbEntities.Items; }
        }

        /// <summary>
        /// The lock makes sure only one caller runs ReadEntities when the Load background task and
        /// another thread ask at the same time. IsDBInitialized is false during the read and true
        /// after it. If ReadEntities throws, the field stays null and the next read tries again.
        /// Close drops the entities, and Clear drops them only when NewStandardDbItemAdded is set.
        /// </summary>
        public StandardDBEntities StandardDbEntities
        {
            get
            {
                lock (_lockObject)
                {
                    if (_standardDBEntities == null)
                    {
                        IsDBInitialized = false;
                        _standardDBEntities = _standardDBService.ReadEntities();
                        IsDBInitialized = true;
                    }
                }
                return _standardDBEntities;
            }
        }

        /// <summary>
        /// When true, Clear discards the cached standard entities and the takeoff cache so they are
        /// read again with the added items. Clear does not reset this flag.
        /// </summary>
        internal bool NewStandardDbItemAdded
        {
            get; set;
        }

        /// <summary>
        /// Drops the cache without disposing it. The next TakeoffSessionCache read builds a fresh
        /// one.
        /// </summary>
        internal void ResetTakeoffSessionCache()
        {
            _takeoffSessionCache = null;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the cached path when one is set. Otherwise it reads the SQL version and platform
        /// from program-data settings. A platform that parses as 64 opens the version key on the
        /// native registry path; an empty, unparsable or other value uses the Wow6432Node path. It
        /// returns the key's InstallationPath value. When the key, the value or the directory is
        /// missing, it returns an empty string with the same user message in error.
        /// </summary>
        private string GetSageInstallationPath(out string error)
        {
            error = string.Empty;

            if (!string.IsNullOrEmpty(_sageInstallationPath))
            {
                return _sageInstallationPath;
            }


            var sageSQLVersion = _bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_SQL_VERSION");
            var sagePlatform = _bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_PLATFORM");

            int sagePlatformIntValue = 32;

            Microsoft.Win32.RegistryKey key = null;

            if (!string.IsNullOrEmpty(sagePlatform) && Int32.TryParse(sagePlatform, out sagePlatformIntValue) && sagePlatformIntValue == 64)
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sage\Estimating\" + $"{sageSQLVersion}");
            }
            else
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Sage\Estimating\" + $"{sageSQLVersion}");
            }

            if (key == null)
            {
                error = string.Format("DorriVia application {0} could not be found. ", sageSQLVersion) +
                        "If you have upgraded DorriVia application recently, please reinstall BRIDGE and try again.";
                return string.Empty;
            }

            var installationPathObj = key.GetValue("InstallationPath");

            if (installationPathObj == null)
            {
                _logger.Log("Registry key not found");
                error = string.Format("DorriVia application {0} could not be found. ", sageSQLVersion) +
                        "If you have upgraded DorriVia application recently, please reinstall BRIDGE and try again.";
                return string.Empty;
            }

            _sageInstallationPath = installationPathObj.ToString();

            if (!System.IO.Directory.Exists(_sageInstallationPath))
            {
                _logger.Log($"Path {_sageInstallationPath} does not exist");
                error = string.Format("DorriVia application {0} could not be found. ", sageSQLVersion) +
                        "If you have upgraded DorriVia application recently, please reinstall BRIDGE and try again.";
                return string.Empty;
            }

            return _sageInstallationPath;

        }

        /// <summary>
        /// Resets CAD project and building element ids, the select-at-takeoff and item flags, the
        /// takeoff sessions, the new-item and local alternate lists, the select-at-takeoff caches
        /// and the takeoff factory. The estimate connection, the services and, unless
        /// NewStandardDbItemAdded is set, the standard entities stay loaded. Any error from
        /// Initialize is ignored.
        /// </summary>
        public override void Clear()
        {
            CadProjectId = string.Empty;
            BuildingElementId = string.Empty;
            BuildingElementName = string.Empty;

            _hasSelectAtTakeoffItems = false;
            _isItems = false;


            string error;
            Initialize(out error);
            _itemTakeoff?.Dispose();
            _assemblyTakeoffSession?.Dispose();
            NewDbItemCollection?.Clear();


            // Entities cached before items were added would not contain those items. Both the
            // entities and the cache built from them are dropped so the next read reloads them.
            if (NewStandardDbItemAdded)
            {
                _standardDBEntities = null;
                _takeoffSessionCache = null;
            }

            _itemTakeoff = null;

            _localAlternateEntityCollection?.Clear();

            _assemblyTakeoffSession = null;

            _selectAtTakeoffDetails = null;
            _selectAtTakeoffDefaultItems = null;

            _takeoffFactory.Clear();

        }

        /// <summary>
        /// Recalculates only when the estimate is being reopened and its totals ask for it, then
        /// runs OnCloseEstimate. Any exception from these steps is logged and not rethrown, so the
        /// teardown below always runs. The teardown resets fields so Load can run again. error
        /// carries only installation-path problems from the reopen step.
        /// </summary>
        public override void Close(Action<string> reportStatus, bool openEstimateAtSource, out string error)
        {
            string estId = EstimateConnectionInfo.Id.ToString();
            error = string.Empty;
            try
            {
                // Recalculate as it will be closing
                if (openEstimateAtSource && EstimateService.ReadTotalsInfo().RequiresRecalculation)
                {
                    // In parallel-run mode Load took no lock, so the recalculation takes a
                    // temporary one. Otherwise the _lockObj from Load still holds the estimate.
                    if (CanSupportSageParallelRun())
                    {
                        RunUnderTemporaryEstimateLock(() =>
                        {
                            reportStatus.Invoke("ESTIMATE IS BEING RECALCULATED . . .");
                            EstimateService.Recalculate();
                        });

                    }
                    else
                    {
                        reportStatus.Invoke("ESTIMATE IS BEING RECALCULATED . . .");
                        EstimateService.Recalculate();
                    }
                }

                if (CanSupportSageParallelRun())
                {
                    RunUnderTemporaryEstimateLock(() => OnCloseEstimate());
                }
                else
                {
                    OnCloseEstimate();
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception);
            }
            IsDBInitialized = false;
            _estimateItemEntityCollection = null;
            _standardDBEntities = null;
            _takeoffFactory.Close();
            _hasSelectAtTakeoffItems = false;
            _takeoffSessionCache?.Dispose();
            _itemTakeoff?.Dispose();
            _assemblyTakeoffSession?.Dispose();
            // Disposing _lockObj releases the lock Load took when parallel runs are unsupported.
            // The null check covers parallel-run mode, where no lock was taken.
            _lockObj?.Dispose();

            _takeoffSessionCache = null;
            _itemTakeoff = null;
            _localAlternateEntityCollection?.Clear();
            _assemblyTakeoffSession = null;
            _estimateService = null;
            _projectConfigWindow = null;
            _faultedState = false;
            _isInitialized = false;

            _selectAtTakeoffDetails = null;
            _selectAtTakeoffDefaultItems = null;
            _isItems = false;
            _assemblyCache = null;



            // estId was captured at entry, so reopening uses the id of the estimate being closed.
            if (openEstimateAtSource)
            {
                var path = GetSageInstallationPath(out error);
                if (String.IsNullOrEmpty(error))
                {
                    var pathToExe = Path.Combine(path, "DORRIVIA.EXE");
                    Action<OpenEstimateArgs> openEstimateAction = OpenEstimate;
                    var args = new OpenEstimateArgs { EstimateId = estId, PathToExe = pathToExe };
                    // BeginInvoke runs OpenEstimate on a thread-pool thread, so Close returns
                    // without waiting up to about 15 seconds for the application to start. The
                    // callback calls EndInvoke to complete the asynchronous call.
                    System.IAsyncResult openSageAppTask = openEstimateAction.BeginInvoke(args, ar =>
                    {
                        openEstimateAction.EndInvoke(ar);
                    }, openEstimateAction);
                }
            }
        }

        /// <summary>
        /// Does what Close does when reopening, but without any teardown and always under a
        /// temporary lock regardless of CanSupportSageParallelRun. It recalculates if required,
        /// then launches OpenEstimate in the background. Exceptions are logged, and error holds
        /// only installation-path failures.
        /// </summary>
        public override void OpenEstimateInParallel(Action<string> reportStatus, out string error)
        {
            error = string.Empty;

            var estId = EstimateConnectionInfo.Id.ToString();
            try
            {
                // Recalculate as it will be closing
                if (EstimateService.ReadTotalsInfo().RequiresRecalculation)
                {
                    {
                        RunUnderTemporaryEstimateLock(() =>
                        {
                            reportStatus.Invoke("ESTIMATE IS BEING RECALCULATED . . .");

                            EstimateService.Recalculate();
                        });
                    }
                }


                var path = GetSageInstallationPath(out error);
                if (String.IsNullOrEmpty(error))
                {
                    var pathToExe = Path.Combine(path, "DORRIVIA.EXE");
                    Action<OpenEstimateArgs> openEstimateAction = OpenEstimate;
                    var args = new OpenEstimateArgs
                    {
                        EstimateId = estId,
                        PathToExe = pathToExe
                    };

                    System.IAsyncResult openSageAppTask = openEstimateAction.BeginInvoke(args, ar =>
                    {
                        openEstimateAction.EndInvoke(ar);
                    }, openEstimateAction);
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception);
            }
        }

        /// <summary>
        /// Reuses any running DORRIVIA process or starts the executable at PathToExe. It then finds
        /// the estimate by id in the active estimate database and asks the automation server to
        /// open it. Exceptions are logged, not thrown, because this runs on a background thread.
        /// </summary>
        public void OpenEstimate(OpenEstimateArgs args)
        {
            try
            {
                var sageApplication = Process.GetProcessesByName("DORRIVIA").FirstOrDefault();

                if (sageApplication == null)
                {
                    sageApplication = new Process { StartInfo = new ProcessStartInfo { FileName = args.PathToExe } };
                    sageApplication.Start();
                    int i = 0;
                    // Polls once a second and refreshes the process to read the title. If the
                    // window titles itself after 3 seconds the loop ends at i = 3. If it never
                    // does, the loop stops at i = 15, about 15 seconds, and opening goes ahead
                    // anyway.
                    while (string.IsNullOrEmpty(sageApplication.MainWindowTitle))
                    {
                        i += 1;
                        System.Threading.Thread.Sleep(1000);
                        sageApplication.Refresh();
                        if (i == 15)
                        {
                            break;
                        }
                    }
                }

                var estimateDbService = EstimateDBService.ReadActiveEstimateDB();
                var databaseService = new DBService(estimateDbService.InstanceConnectionInfo);
                var dbInfo = databaseService.ReadDBInfo(estimateDbService.Name);

                var dbService = new EstimateDBService(estimateDbService);
                // new Guid throws FormatException when EstimateId is not a GUID. The catch below
                // logs it.
                var estInfo = dbService.ReadEstimateInfo(new Guid(args.EstimateId));
                EstimatingAutomationServer.OpenEstimate(estInfo.ConnectionInfo);

                // The process is looked up again by name rather than through the earlier handle,
                // and the window is raised only when a process is found.
                sageApplication = Process.GetProcessesByName("DORRIVIA").FirstOrDefault();
                if (sageApplication != null)
                {
                    WindowHelper.BringProcessToFront(sageApplication);
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception);
            }
        }

        /// <summary>
        /// Only reports success with an empty error. Load returns this result, and Clear calls it
        /// and ignores the error.
        /// </summary>
        public bool Initialize(out string error)
        {
            try
            {

                error = string.Empty;

                return true;


            }
            catch (Exception exception)
            {
                error = exception.Message;
                _logger.LogError(exception);
                return false;
            }
        }

        /// <summary>
        /// Stores the project id in the metadata that the parameterless Load reads, then delegates
        /// to it.
        /// </summary>
        public override bool Load(string projectId, out string error, out bool editConnection)
        {
            _projectMetadata.Id = projectId;
            return Load(out error, out editConnection);
        }

        public override bool Load(out string error, out bool editConnection)
        {
            // Nothing below sets editConnection again, so every path returns false for it.
            editConnection = false;


            try
            {

                ReadSageSQLSettings();

                var id = _projectMetadata.Id;
                var dbService = EstimateDBService.ReadActiveEstimateDB();
                var databaseService = new DBService(dbService.InstanceConnectionInfo);
                var dbInfo = databaseService.ReadDBInfo(dbService.Name);

                // A null dbInfo means the database could not be read, and the user message names
                // no access or removal as the causes. Load stops before touching the estimate.
                if (dbInfo == null)
                {
                    error = string.Format("BRIDGE could not connect to the SAGE estimate database '{0}'. ", dbService.Name) +
                        "You don't have permission to access the database or the database has been removed.";
                    return false;
                }

                // A version mismatch here leads to the DBNotSupportedException handler, which
                // rewrites the message.
                dbInfo.VerifySupported(typeof(EstimateDBConnectionInfo));

                _estimateDbService = new EstimateDBService(dbService);

                // new Guid throws FormatException for a malformed stored id. The general handler
                // returns that message.
                var estInfo = EstimateDbService.ReadEstimateInfo(new Guid(id));
                if (estInfo == null)
                {
                    error = "The associated Estimate for this bridge has either been deleted or moved.";
                    return false;
                }
                _projectMetadata.Name = estInfo.Name;

                _estimateConnectionInfo = estInfo.ConnectionInfo;
                _estimateService = new EstimateService(estInfo.ConnectionInfo);

                var dbLinkService = new StandardDBLinkService(estInfo.ConnectionInfo);
                var standardDbLink = dbLinkService.ReadActivateStandardDBLink();
                // A takeoff needs the estimate's activated standard-database link. Without one
                // Load fails before any standard-database service exists.
                if (standardDbLink == null || standardDbLink.StandardDBConnectionInfo == null)
                {
                    error = "The estimate you selected is not linked to a database." + Environment.NewLine + "Please select an estimate that has an activated database associated with it.";
                    return false;
                }

                _standardDbConnectionInfo = standardDbLink.StandardDBConnectionInfo;

                var entityReadoptions = new EntityReadOptions { ReadWithAll = true };
                // StandardDbEntities reads through this service, and ReadWithAll makes that first
                // read bring related data along.
                _standardDBService = new StandardDBService(_standardDbConnectionInfo)
                {
                    ReadOptions = entityReadoptions
                };

                // Load returns without waiting for this index build, and the task is kept in
                // _loadDatabaseTask. Its first touch of StandardDbEntities performs the full
                // locked read off the calling thread.
                _loadDatabaseTask = System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    _dbItemDictionary = new Dictionary<string, Dictionary<string, StandardDBItemEntity>>();
                    _dbAssemblyDictionary = new Dictionary<string, StandardDBAssemblyEntity>();
                    var dbItems = StandardDbEntities.Items;
                    foreach (var assembly in StandardDbEntities.Assemblies)
                    {
                        // On a repeated assembly name the first assembly wins and later ones are
                        // ignored.
                        if (!_dbAssemblyDictionary.ContainsKey(assembly.Name))
                        {
                            _dbAssemblyDictionary.Add(assembly.Name, assembly);
                        }
                    }

                    Dictionary<string, StandardDBItemEntity> items = null;
                    // Indexes items by phase code, then item code, and the first item wins on a
                    // repeated pair. For example, (100, A), (100, B), (200, A), (100, A) give
                    // {100: {A, B}, 200: {A}}.
                    foreach (var item in dbItems)
                    {
                        items = null;
                        if (_dbItemDictionary.ContainsKey(item.Phase.PhaseCode))
                        {
                            items = _dbItemDictionary[item.Phase.PhaseCode];
                        }
                        else
                        {
                            items = new Dictionary<string, StandardDBItemEntity>();
                            _dbItemDictionary.Add(item.Phase.PhaseCode, items);
                        }

                        if (!items.ContainsKey(item.ItemCode))
                        {
                            items.Add(item.ItemCode, item);
                        }
                    }

                    // Each qualifying WBS definition becomes a WbsCode named by its description,
                    // holding one WbsValue per value and description pair.
                    _standardDbWbsCodeCollection = new List<WbsCode>();
                    foreach (var wbsDefinitionEntity in GetStandardDbWbsDefinitionCollection())
                    {
                        var wbsCode = new WbsCode { Name = wbsDefinitionEntity.Description };
                        foreach (var value in wbsDefinitionEntity.Values)
                        {
                            wbsCode.WbsValueCollection.Add(new WbsValue { Id = value.Value, Description = value.Description });
                        }
                        _standardDbWbsCodeCollection.Add(wbsCode);
                    }
                });

                _isInitialized = true;

                // Without parallel-run support, the estimate stays locked for the whole session
                // through _lockObj, which Close releases. The write helpers then write without a
                // temporary lock.
                if (!CanSupportSageParallelRun())
                    _lockObj = _estimateService.LockEstimateTemporarily();

                return Initialize(out error);
            }
            catch (DBNotSupportedException dbNotSupportedException)
            {
                error = dbNotSupportedException.Message;

                try
                {
                    var regexp =
                        new Regex(
                            @"The version '(\w+).(\w+).(\w+).(\w+)' of database '(\w+)' is not supported. The software is only compatible with version '(\w+).(\w+).(\w+).(\w+)' and must be upgraded before you can use this data.");
                    var match = regexp.Match(dbNotSupportedException.Message);
                    if (match.Success)
                    {
                        var groups = match.Groups;
                        var dbVersion = string.Format("{0}.{1}.{2}.{3}", groups[1].Value, groups[2].Value, groups[3].Value, groups[4].Value);
                        var dbname = groups[5].Value;
                        var supportedDbVersion = string.Format("{0}.{1}.{2}.{3}", groups[6].Value, groups[7].Value, groups[8].Value, groups[9].Value);

                        error = string.Format("The version '{0}' of the estimate database '{1}' is not supported.  Bridge is only compatible with version {2}. ", dbVersion, dbname, supportedDbVersion) +
                        "If you’ve recently upgraded DorriVia, you must also start Estimating to allow it to upgrade the Estimating database.";
                    }
                }
                catch
                {
                    //Ignored
                }

                _logger.LogError(dbNotSupportedException);
                return false;
            }
            catch (Exception exception)
            {
                error = exception.Message;
                _logger.LogError(exception);
                return false;
            }
        }

        /// <summary>
        /// Replaces the metadata with a new SageProjectInfo filled from the stream. This supplies
        /// the id the parameterless Load opens. StreamOut writes the same object, so the two stay
        /// symmetric.
        /// </summary>
        public override void StreamIn(RStrmIn reader)
        {
            _projectMetadata = new SageProjectInfo();
            _projectMetadata.StreamIn(reader);
        }

        public override void StreamOut(RStrmOut writer)
        {
            _projectMetadata.StreamOut(writer);
        }


        /// <summary>
        /// Disposes and forgets the item session. The next ItemTakeoffSession read builds a new one
        /// on the current TakeoffSessionCache.
        /// </summary>
        internal void ClearItemTakeoffSession()
        {
            if (_itemTakeoff != null)
            {
                //If we are working with standard DB the last session may still be open and the cache needs to be cleared - it will be recreated as needed
                _itemTakeoff.Dispose();
                _itemTakeoff = null;
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Writes directly when parallel runs are unsupported, because Load then holds the lock for
        /// the session, or when bulk mode is active. Otherwise the write is wrapped in a temporary
        /// estimate lock. WriteItemEntity below follows the same rule.
        /// </summary>
        internal void WriteEntity(Entity savedItem)
        {
            if (!CanSupportSageParallelRun() || _bulkModeActivated)
            {
                EstimateItemService.WriteEntity(savedItem);
            }
            else
            {
                RunUnderTemporaryEstimateLock(() => EstimateItemService.WriteEntity(savedItem));
            }
        }

        internal void WriteItemEntity(EstimateItemEntity savedItem)
        {
            if (!CanSupportSageParallelRun() || _bulkModeActivated)
            {
                EstimateItemService.WriteEntity(savedItem);
            }
            else
            {
                RunUnderTemporaryEstimateLock(() => EstimateItemService.WriteEntity(savedItem));
            }
        }

        /// <summary>
        /// Creates a new lazily reading UnitService on the standard database for each call and
        /// writes a UnitEntity built from newValue. It takes the same direct-or-locked choice as
        /// the estimate writes.
        /// </summary>
        internal void WriteUnitEntity(string newValue)
        {
            var unitService = new UnitService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true } };
            if (!CanSupportSageParallelRun() || _bulkModeActivated)
            {
                unitService.WriteEntity(new UnitEntity(newValue));
            }
            else
            {
                RunUnderTemporaryEstimateLock(() => unitService.WriteEntity(new UnitEntity(newValue)));
            }
        }

        /// <summary>
        /// Writes through the _standardDBService that Load creates, so it needs a successful Load
        /// first. It follows the same direct-or-temporary-lock choice as the other helpers.
        /// </summary>
        internal void WriteStandardDBItemEntity(StandardDBItemEntity dbItem)
        {
            if (!CanSupportSageParallelRun() || _bulkModeActivated)
            {
                _standardDBService.WriteEntity(dbItem);
            }
            else
            {
                RunUnderTemporaryEstimateLock(() => _standardDBService.WriteEntity(dbItem));
            }
        }

        #endregion
    }
}
