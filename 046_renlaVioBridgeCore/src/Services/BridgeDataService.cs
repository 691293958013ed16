using System;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.DataAccess;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Infrastructure.Logging;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Infrastructure.Settings;
using FairCom.CtreeDb;
using renlaVio.Domain;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;

namespace renlaVio.Bridge.Core.Services
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IBridgeDataService))]
    public class BridgeDataService : IBridgeDataService
    {
        private readonly IBridgeSettings _bridgeSettings;
        private readonly IMessageBusService _messageBusService;
        private BridgeAssignmentCacheService _bridgeAssignmentCacheService;
        private IBridgeData _bridgeDataHandler;
        private bool _isInitialized;
        private readonly ILogger _logger;

        /// <summary>
        /// Initializes a new instance of <see cref="BridgeDataService"/>
        /// </summary>
        /// <param name="bridgeSettings"></param>
        /// <param name="messageBusService">Used to wire up to MessageBus events</param>
        [ImportingConstructor]
        public BridgeDataService(IBridgeSettings bridgeSettings, IMessageBusService messageBusService)
        {
            _bridgeSettings = bridgeSettings;
            _logger = ServiceLocatorHelper.Instance.Logger;
            _messageBusService = messageBusService;
            
            // The handlers go through the cache service, which exists only after Initialize has
            // succeeded, so these messages must not arrive before then.
            _messageBusService.RegisterToReceiveMessages("BridgeLoaded", (sender, args) => OnBridgeLoaded());
            _messageBusService.RegisterToReceiveMessages("BridgeClosed", (sender, args) => OnBridgeClosed());
        }

        public Action<int, int> AssignmentLoadingEventPipe
        {
            get { return _bridgeAssignmentCacheService.AssignmentLoadingEventPipe; }
            set { _bridgeAssignmentCacheService.AssignmentLoadingEventPipe = value; }
        }

        /// <summary>
        /// Loads the assignments into cache
        /// </summary>
        private void OnBridgeLoaded()
        {
            // Loads the cache for the bridge currently held in BridgeContext, not for a bridge
            // passed in, so the context must already point at the loaded bridge.
            _bridgeAssignmentCacheService.Init(BridgeContext.Instance.Bridge.BridgeId);
        }

        /// <summary>
        /// Called when [bridge closed].
        /// </summary>
        private void OnBridgeClosed()
        {
            // Unlike the public ClearCache, which passes false, closing a bridge passes true to
            // the cache service.
            _bridgeAssignmentCacheService.ClearCache(true);
        }

        /// <summary>
        /// Adds a new bridge.
        /// </summary>
        /// <param name="bridge">The bridge.</param>
        /// <returns></returns>
        public Model.Bridge AddBridge(Model.Bridge bridge)
        {
            return _bridgeDataHandler.AddBridge(bridge);
        }

        /// <summary>
        /// Saves the specified assignment history catalog.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        /// <param name="importFromCatalogId">The import from catalog identifier.</param>
        /// <param name="reportProgress">The report progress.</param>
        /// <returns></returns>
        public AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, string importFromCatalogId, Action<int> reportProgress = null)
        {
            return _bridgeDataHandler.SaveAssignmentHistoryCatalog(catalog, importFromCatalogId, reportProgress);
        }

        /// <summary>
        /// Saves the assignment history catalog.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        /// <param name="recordCollection">The record collection.</param>
        /// <param name="reportProgress">The report progress.</param>
        /// <returns></returns>
        public AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, IEnumerable<AssignmentHistory> recordCollection, Action<int> reportProgress = null)
        {
            return _bridgeDataHandler.SaveAssignmentHistoryCatalog(catalog, recordCollection, reportProgress);
        }

        /// <summary>
        /// Closes the database
        /// </summary>
        public void Close()
        {
            // Guarded because the handler is only known to be open after a successful Initialize;
            // calling Close before that does nothing.
            if (_isInitialized)
            {
                _bridgeDataHandler.Close();
            }
        }

        /// <summary>
        /// Deletes the assignment history.
        /// </summary>
        /// <param name="assignmentHistoryCollection">The assignment history collection.</param>
        /// <param name="reportProgress">The report progress.</param>
        public void DeleteAssignmentHistory(IEnumerable<AssignmentHistory> assignmentHistoryCollection, Action<int> reportProgress = null)
        {
            // Progress is the 1-based count of records reached so far and is reported before each
            // delete; if a delete throws, the last value reported includes the record that failed.
            int progress = 0;
            foreach (AssignmentHistory assignmentHistory in assignmentHistoryCollection)
            {
                progress++;
                if (reportProgress != null)
                {
                    reportProgress(progress);
                }

                _bridgeDataHandler.DeleteAssignmentHistory(assignmentHistory);
            }
        }

        /// <summary>
        /// Deletes the bridge.
        /// </summary>
        /// <param name="bridge">The bridge.</param>
        /// <returns></returns>
        public BridgeDeleteResult DeleteBridge(Model.Bridge bridge)
        {
            return _bridgeDataHandler.DeleteBridge(bridge);
        }

        /// <summary>
        /// Deletes the assignment history catalog.
        /// </summary>
        /// <param name="assignmentHistoryCatalogId">The assignment history catalog identifier.</param>
        /// <param name="reportProgress">The report progress.</param>
        public void DeleteAssignmentHistoryCatalog(string assignmentHistoryCatalogId, Action<double> reportProgress = null)
        {
            _bridgeDataHandler.DeleteAssignmentHistoryCatalog(assignmentHistoryCatalogId, reportProgress);
        }

        /// <summary>
        /// Deletes a bridge
        /// </summary>
        /// <param name="id"></param>
        /// <param name="bridgeId"></param>
        public BridgeDeleteResult DeleteBridge(string id, string bridgeId)
        {
            return _bridgeDataHandler.DeleteBridge(id, bridgeId);
        }

        /// <summary>
        /// Gets all assignment history records.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AssignmentHistory> GetAllAssignmentHistoryRecords(string assignmentHistoryCatalogId, Action<int> reportProgress = null)
        {
            // A null from the handler becomes an empty collection, so callers can always enumerate
            // the result.
            return _bridgeDataHandler.GetAllAssignmentHistoryRecords(assignmentHistoryCatalogId, reportProgress) ?? new System.Collections.ObjectModel.Collection<AssignmentHistory>();
        }

        /// <summary>
        /// Gets the history record count.
        /// </summary>
        public int GetAssignmentHistoryCount(string assignmentHistoryCatalogId)
        {
            return _bridgeDataHandler.GetAssignmentHistoryCount(assignmentHistoryCatalogId);
        }

        /// <summary>
        /// Fetches all ttko-variable assignment summary i.e tko (view + object), tko assignment, and estimating project summary
        /// </summary>
        public IEnumerable<BridgeAssignmentSummary> GetBridgeAssignmentSummaryCollection(string bridgeId)
        {
            return _bridgeDataHandler.GetBridgeAssignmentSummaryCollection(bridgeId);
        }

        /// <summary>
        /// Gets the current bridge assignment summary.
        /// </summary>
        /// <param name="bridgeId">The bridge identifier.</param>
        /// <param name="assignmentId">The assignment identifier.</param>
        /// <returns></returns>
        public IEnumerable<BridgeAssignmentSummary> GetCurrentBridgeAssignmentSummary(string bridgeId, string assignmentId = "")
        {
            return _bridgeAssignmentCacheService.GetCurrentBridgeAssignmentSummary(bridgeId, assignmentId);
        }
        
        /// <summary>
        /// Gets all bridge assignments.
        /// </summary>
        /// <param name="bridgeId">The bridge identifier.</param>
        /// <param name="streamWriter">Utf Stream for streaming data out</param>
        /// <returns></returns>
        public void WriteAllBridgeAssignments(string bridgeId, RStrmChrOut streamWriter)
        {
            int currentIteration = 0;
            int retrieveAtOneTime = 100;
            int totalCount = 0;
            IEnumerable<CTBlob> blobCollection = _bridgeDataHandler.GetAllBridgeAssignmentBlobCollection(bridgeId);
            totalCount = blobCollection.Count();

            BlobReader blobReader = new BlobReader();
            BridgeAssignment assignment = new BridgeAssignment();

            // The currentIteration == 0 test makes the loop body run at least once even with no
            // blobs; in that case Skip/Take yields nothing and nothing is written. Batches are 100
            // items: for 250 blobs, passes 0, 1 and 2 cover 0–99, 100–199 and 200–249, and the
            // loop stops when 3 * 100 >= 250.
            while (currentIteration == 0 || currentIteration * retrieveAtOneTime < totalCount)
            {
                // Each pass re-enumerates the collection from the start through Skip, so the
                // source is walked once for Count() and once per batch; the batching bounds each
                // pass's output, not the reads.
                foreach (CTBlob blob in blobCollection.Skip(currentIteration * retrieveAtOneTime).Take(retrieveAtOneTime))
                {
                    // A new object per blob keeps fields from one record from carrying over into
                    // the next read.
                    assignment = new BridgeAssignment();
                    blobReader.Read(assignment, blob);
                    streamWriter.ObjectBegin(ExportFileHelper.BridgeFileExportProperty.BridgeAssignment.ToString());
                    assignment.StreamOut(streamWriter);
                    streamWriter.ObjectEnd();
                    // Each blob is cleared once it has been written out, so its data is not held
                    // for the rest of the export.
                    blob.Clear();
                }
                currentIteration++;
            }
            blobCollection = null;
            blobReader = null;
        }


        /// <summary>
        /// Gets all bridge assignments.
        /// </summary>
        /// <param name="bridgeId">The bridge identifier.</param>
        /// <param name="streamWriter">Stream writer.</param>
        /// <returns></returns>
        public void WriteAllBridgeAssignmentHistory(string bridgeId, RStrmChrOut streamWriter)
        {
            int currentIteration = 0;
            int retrieveAtOneTime = 100;
            int totalCount = 0;
            IEnumerable<CTBlob> blobCollection = _bridgeDataHandler.GetAllBridgeAssignmentHistoryBlobCollection(bridgeId);
            totalCount = blobCollection.Count();

            BlobReader blobReader = new BlobReader();
            BridgeAssignmentHistory assignmentHistory = new BridgeAssignmentHistory();

            // Same 100-item batching as the assignment export: at least one pass, nothing written
            // for an empty collection, 250 records handled in three passes.
            while (currentIteration == 0 || currentIteration * retrieveAtOneTime < totalCount)
            {
                foreach (CTBlob blob in blobCollection.Skip(currentIteration * retrieveAtOneTime).Take(retrieveAtOneTime))
                {
                    assignmentHistory = new BridgeAssignmentHistory();
                    blobReader.Read(assignmentHistory, blob);
                    streamWriter.ObjectBegin(ExportFileHelper.BridgeFileExportProperty.BridgeAssignmentHistory.ToString());
                    assignmentHistory.StreamOut(streamWriter);                    
                    streamWriter.ObjectEnd();
                    blob.Clear();                                   
                }
                currentIteration++;
            }
            blobCollection = null;
            blobReader = null;
        }

        public List<BridgeAssignment> GetAllBridgeAssignments(string bridgeId)
        {
            List<BridgeAssignment> assignmentList = new List<BridgeAssignment>();
            int currentIteration = 0;
            int retrieveAtOneTime = 100;
            int totalCount = 0;
            IEnumerable<CTBlob> blobCollection = _bridgeDataHandler.GetAllBridgeAssignmentBlobCollection(bridgeId);
            totalCount = blobCollection.Count();

            BlobReader blobReader = new BlobReader();
            

            // Same batching as the exports, but every assignment is kept in the returned list, so
            // the whole set is held in memory at the end; an empty collection returns an empty
            // list.
            while (currentIteration == 0 || currentIteration * retrieveAtOneTime < totalCount)
            {
                foreach (CTBlob blob in blobCollection.Skip(currentIteration * retrieveAtOneTime).Take(retrieveAtOneTime))
                {
                    BridgeAssignment assignment = new BridgeAssignment();
                    blobReader.Read(assignment, blob);
                    assignmentList.Add(assignment);
                    blob.Clear();
                }
                currentIteration++;
            }
            blobCollection = null;
            blobReader = null;
            return assignmentList;
        }

        /// <summary>
        /// Gets all bridge preferences.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BridgePreference> GetAllBridgePreferences(string bridgeId)
        {
            return _bridgeDataHandler.GetAllBridgePreferences(bridgeId) ?? new System.Collections.ObjectModel.Collection<BridgePreference>();
        }

        /// <summary>
        /// Gets the old common bridge preferences.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BridgePreference> GetOldCommonBridgePreferences()
        {
            return _bridgeDataHandler.GetOldCommonBridgePreferences() ?? new System.Collections.ObjectModel.Collection<BridgePreference>();
        }
        /// <summary>
        /// Gets bridge takeoff project summary collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BridgrenlaVioProjectSummary> GetBridgeTkoProjectSummaryCollection()
        {
            return _bridgeDataHandler.GetBridgeTkoProjectSummaryCollection() ?? new System.Collections.ObjectModel.Collection<BridgrenlaVioProjectSummary>();
        }

        /// <summary>
        /// Gets the summary of the first bridge that matches the specified GUID
        /// </summary>
        /// <param name="guid">Unique identifier of the bridge</param>
        /// <param name="isMultipleEstSourceExists"></param>
        /// <param name="disableExternalInterfaceLoad"></param>
        /// <returns></returns>
        public BridgeSummary GetBridgeSummaryFromRecordId(string guid, bool isMultipleEstSourceExists, bool disableExternalInterfaceLoad = false)
        {
            return _bridgeDataHandler.GetBridgeSummaryFromRecordId(guid, isMultipleEstSourceExists, disableExternalInterfaceLoad);
        }


        /// <summary>
        /// Gets the Bridge object created for the specific bridge identifier.
        /// </summary>
        /// <param name="bridgeId">The bridge identifier.</param>
        /// <param name="isMultipleEstSourceExists"></param>
        /// <returns></returns>
        public BridgeSummary GetBridgeSummary(string bridgeId, bool isMultipleEstSourceExists)
        {
            return _bridgeDataHandler.GetBridgeSummary(bridgeId, isMultipleEstSourceExists);
        }

        /// <summary>
        /// Gets the summary of the bridge collection.
        /// </summary>
        /// <param name="isMultipleEstSourceExists"></param>
        /// <returns></returns>
        public IEnumerable<BridgeSummary> GetBridgeSummaryCollection(bool isMultipleEstSourceExists)
        {
            return _bridgeDataHandler.GetBridgeSummaryCollection(isMultipleEstSourceExists) ?? new System.Collections.ObjectModel.Collection<BridgeSummary>();
        }

        public IEnumerable<UsedTkoSummary> GetPrimaryTkoUsedSummary(string bridgeId)
        {
            return _bridgeAssignmentCacheService.GetPrimaryTkoUsedSummary(bridgeId);
        }

        public IEnumerable<UsedTkoSummary> GetSecondaryTkoUsedSummary(string bridgeId)
        {
            return _bridgeAssignmentCacheService.GetSecondaryTkoUsedSummary(bridgeId);
        }

        public BridgeAssignment GetAssignmentDetails(string bridgeId, string assignmentId)
        {
            return _bridgeDataHandler.GetAssignmentDetails(bridgeId, assignmentId);
        }

        public BridgeAssignmentHistory GetBridgeAssignmentHistory(string bridgeId, string assignmentId)
        {
            return _bridgeDataHandler.GetBridgeAssignmentHistory(bridgeId, assignmentId);
        }

        public IEnumerable<AssignmentHistorySummary> GetAssignmentHistorySummaryCollection(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, ResourceType resourceType, AssignmentHistoryType assignmentHistoryType)
        {
            return _bridgeDataHandler.GetAssignmentHistorySummaryCollection(assignmentHistoryCatalogId, estimatingSystemId, tkoSystemId, resourceType, assignmentHistoryType) ?? new System.Collections.ObjectModel.Collection<AssignmentHistorySummary>();            
        }

        public bool IsAssignmentHistoryExisting(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, string tkoType, ResourceType resourceType, string resourceId)
        {
            return _bridgeDataHandler.IsAssignmentHistoryExisting(assignmentHistoryCatalogId, estimatingSystemId, tkoSystemId, tkoType, resourceType, resourceId);
        }

        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, string tkoType)
        {
            return _bridgeDataHandler.GetAssignmentHistoryRecordCollection(assignmentHistoryCatalogId, estimatingSystemId, tkoSystemId, tkoType);
        }

        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, string tkoType, ResourceType resourceType, string resourceId)
        {
            return _bridgeDataHandler.GetAssignmentHistoryRecordCollection(assignmentHistoryCatalogId, estimatingSystemId, tkoSystemId, tkoType, resourceType, resourceId) ?? new System.Collections.ObjectModel.Collection<AssignmentHistory>();            
        }

        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string assignmentHistoryCatalogId, string estimatingSystemId, ResourceType resourceType, string resourceId)
        {
            return _bridgeDataHandler.GetAssignmentHistoryRecordCollection(assignmentHistoryCatalogId, estimatingSystemId, resourceType, resourceId) ?? new System.Collections.ObjectModel.Collection<AssignmentHistory>();
        }

        public IEnumerable<Model.AssignmentHistoryType> GetAssignmentHistoryTypes()
        {
            // The list is fixed in memory and not read from the database. Each Id is the enum's
            // database character from EnumHelper and each Name is a localized resource label.
            var assignmentHistoryTypes = new System.Collections.ObjectModel.Collection<Model.AssignmentHistoryType> 
            { 
                new Model.AssignmentHistoryType { Id = EnumHelper.ToDbChar(AssignmentHistoryType.SemiAutomatic), Name = Resources.SemiAutomaticLabel },
                new Model.AssignmentHistoryType { Id = EnumHelper.ToDbChar(AssignmentHistoryType.FullyAutomatic), Name = Resources.FullyAutomaticLabel },
                new Model.AssignmentHistoryType { Id = EnumHelper.ToDbChar(AssignmentHistoryType.Manual), Name = Resources.ManualLabel },                
                new Model.AssignmentHistoryType { Id = EnumHelper.ToDbChar(AssignmentHistoryType.OnetimeAssignment), Name = Resources.OnetimeAssignmentLabel },                                
            };

            return assignmentHistoryTypes;
        }


        /// <summary>
        /// Gets the Bridge object created for the specific bridge identifier.
        /// </summary>
        /// <param name="bridgeId">The bridge identifier.</param>
        /// <param name="disableExternalInterfaceLoad">Do not load estimating system interface dll when true.</param>
        /// <returns></returns>
        public Model.Bridge GetBridge(string bridgeId, bool disableExternalInterfaceLoad = false)
        {
            return _bridgeDataHandler.GetBridge(bridgeId, disableExternalInterfaceLoad);
        }

        /// <summary>
        /// Gets the first bridge assignment from the bridge assignment collection whose record ID is equal to the specified guid
        /// </summary>
        /// <param name="guid">GUID of the bridge record to be fetched</param>
        /// <returns></returns>
        public BridgeAssignment GetBridgeAssignmentFromRecordId(string guid)
        {
            return _bridgeDataHandler.GetBridgeAssignmentFromRecordId(guid);
        }

        /// <summary>
        /// Gets first (if any) bridge with the specified name in the bridges collection
        /// </summary>
        /// <param name="name">Name of the bridge to be fetched</param>
        /// <returns></returns>
        public BridgeSummary GetBridgeByName(string name)
        {
            // Uses the handler's summary list without the empty-collection fallback. Entries with
            // no name are skipped, and names compare ignoring case, so "Main" matches "MAIN".
            // Returns null when nothing matches.
            return _bridgeDataHandler.GetBridgeSummaryCollection(false).FirstOrDefault(o => !string.IsNullOrEmpty(o.Name) && o.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gets the first assignment history catalog with the specified name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public AssignmentHistoryCatalog GetAssignmentHistoryCatalogByName(string name)
        {
            // Names compare ignoring case. Unlike GetBridgeByName, nothing here skips catalogs
            // whose name is null.
            return _bridgeDataHandler.GetAssignmentHistoryCatalogCollection().FirstOrDefault(o => o.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gets the estimating system project corresponding to the bridge
        /// </summary>
        /// <param name="bridgeId"></param>
        /// <returns></returns>
        public BridgeEstimateSummary GetBridgeEstimateProject(string bridgeId)
        {
            return _bridgeDataHandler.GetBridgeEstimateProject(bridgeId);
        }

        /// <summary>
        /// Gets the bridge whose record ID is equal to the specified guid from the bridges collection
        /// </summary>
        /// <param name="guid">GUID of the bridge record to be fetched</param>
        /// <returns></returns>
        public Model.Bridge GetBridgeFromRecordId(string guid)
        {
            return _bridgeDataHandler.GetBridgeFromRecordId(guid);
        }

        /// <summary>
        /// Gets the specified preferece
        /// </summary>
        /// <param name="bridgeId">The bridge id to whom the preference is linked to (allow empty)</param>
        /// <param name="preferenceKey">The preference key.</param>
        /// <param name="userId">The user id to whom the preference is linked to (allow empty)</param>
        /// <returns></returns>
        public BridgePreference GetBridgePreference(string bridgeId, string preferenceKey, string userId = "")
        {
            return _bridgeDataHandler.GetBridgePreference(bridgeId, preferenceKey, userId);
        }

        /// <summary>
        /// Gets the type of the request with the specified unique identifier
        /// </summary>
        /// <param name="guid">Unique identifier of the entity for which to determine the request type</param>
        /// <returns></returns>
        public LoadRequestType GetRequestTypeFromGuid(string guid)
        {
            // Only bridge and bridge assignment GUIDs map to a request type; any other result
            // throws.
            BridgeData.GuidLink guidLinkType = _bridgeDataHandler.GetRequestTypeFromGuid(guid);
            if (guidLinkType == BridgeData.GuidLink.Bridge)
            {
                return LoadRequestType.Bridge;
            }
            else if (guidLinkType == BridgeData.GuidLink.BridgeAssignment)
            {
                return LoadRequestType.BridgeAssignment;
            }
            else
            {
                throw new InvalidOperationException(string.Format("The record with GUID {0} does not exist", guid));
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        public DatabaseStatus Initialize()
        {
            PConnection connection;

            // ArrFilenames holds the database file names separated by semicolons; each entry
            // becomes one file name for the connection.
            string[] fileNames = _bridgeSettings.ArrFilenames.Split(new[] {';'});

            BridgeDatabaseConnectionSettings dbConfigSettings = _bridgeSettings.GetDbConnectionInfo(userLevel: true);
            // Server mode connects with the configured server name, user, password and data
            // folder. Local mode uses only the client data folder and fails if that folder is
            // empty.
            if (dbConfigSettings.ServerUsed)
            {
                connection = new PConnection(
                    dbConfigSettings.GetServerName(),
                    dbConfigSettings.ServerUser,
                    dbConfigSettings.ServerPassword,
                    dbConfigSettings.ServerDataFolder,
                    fileNames);
            }
            else
            {
                connection = new PConnection(
                               _bridgeSettings.GetClientDataFolder(userLevel: true),
                               fileNames);
                // An empty client folder means the local configuration cannot be used, so this
                // throws before any open is tried.
                if (string.IsNullOrEmpty(connection.ClientDataFolder))
                {
                    throw new Exception("The database configuration is missing or corrupted. Please use the raldaVoCnfg.exe utility to verify the configuration information and try again.");
                }
            }
            // Hands off to the connection overload, which opens, may reopen and seed, and sets up
            // the cache.
            return Initialize(connection);
        }

        /// <summary>
        /// Checks whether Bridge database was upgraded and needs to be upgraded for the current version of software
        /// </summary>
        /// <returns>If return value is true then Bridge database is hidden so that database needs to be upgraded</returns>
        public bool UpgradeDatabase()
        {
            PConnection connection;

            string[] fileNames = _bridgeSettings.ArrFilenames.Split(new[] { ';' });

            BridgeDatabaseConnectionSettings dbConfigSettings = _bridgeSettings.GetDbConnectionInfo(userLevel: true);
            if (dbConfigSettings.ServerUsed)
            {
                connection = new PConnection(
                    dbConfigSettings.GetServerName(),
                    dbConfigSettings.ServerUser,
                    dbConfigSettings.ServerPassword,
                    dbConfigSettings.ServerDataFolder,
                    fileNames);
            }
            else
            {
                connection = new PConnection(
                               _bridgeSettings.GetClientDataFolder(userLevel: true),
                               fileNames);
                if (string.IsNullOrEmpty(connection.ClientDataFolder))
                {
                    throw new Exception("The database configuration is missing or corrupted. Please use the raldaVoCnfg.exe utility to verify the configuration information and try again.");
                }
            }

            // Replaces the handler without opening it through Initialize, so the cache service and
            // _isInitialized are not set up by this path.
            _bridgeDataHandler = new BridgeData(connection, _logger);
            return _bridgeDataHandler.UpgradeDatabase();
        }

        /// <summary>
        /// Checks if any bridge is existing.
        /// </summary>
        /// <returns></returns>
        public bool IsAnyBridgeCreated()
        {
            return _bridgeDataHandler.GetBridgeSummaryCollection(false).Any();
        }

        /// <summary>
        /// Checks if the bridge exists in database
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsBridgeExisting(Guid id)
        {
            return _bridgeDataHandler.IsBridgeExisting(id);
        }

        /// <summary>
        /// Saves the assignment history.
        /// </summary>
        /// <param name="assignmentHistoryCatalogId">The assignment history catalog identifier.</param>
        /// <param name="assignmentHistory">The assignment history.</param>
        public void SaveAssignmentHistory(string assignmentHistoryCatalogId, AssignmentHistory assignmentHistory)
        {
            // The catalog id is set before the lookup, so the existence check runs against this
            // catalog.
            assignmentHistory.AssignmentHistoryCatalogId = assignmentHistoryCatalogId;
            // A new record keeps only non-manual variable assignments and only items that still
            // have one. An existing record also drops variables flagged MissingTkoVariable before
            // the update.
            if (_bridgeDataHandler.GetAssignmentHistory(assignmentHistory) == null)
            {
                // Manual entries are removed from the record level and again from each item's
                // list. An item left with no assignments is then dropped.
                assignmentHistory.AssignList = assignmentHistory.AssignList.Where(variable => !variable.IsManualEntry).ToList();

                foreach (var item in assignmentHistory.EstItemList)
                {
                    item.VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(item.VariableAssignmentList.Where(variable => !variable.IsManualEntry));
                }
                // After the filtering above, this keeps only items that still have an assignment;
                // an item with an empty list is removed.
                assignmentHistory.EstItemList = assignmentHistory.EstItemList.Where(item => item.VariableAssignmentList.Any(variable => !variable.IsManualEntry)).ToList();
                _bridgeDataHandler.AddAssignmentHistory(assignmentHistory);
            }
            else
            {
                assignmentHistory.AssignList = assignmentHistory.AssignList.Where(variable => !variable.MissingTkoVariable).ToList();
                assignmentHistory.AssignList = assignmentHistory.AssignList.Where(variable => !variable.IsManualEntry).ToList();
                
                foreach (var item in assignmentHistory.EstItemList)
                {
                    item.VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(item.VariableAssignmentList.Where(variable => !variable.IsManualEntry));
                }

                assignmentHistory.EstItemList = assignmentHistory.EstItemList.Where(item => item.VariableAssignmentList.Any(variable => !variable.IsManualEntry)).ToList();
                _bridgeDataHandler.UpdateAssignmentHistory(assignmentHistory);                
            }
        }

        /// <summary>
        /// Saves the assignment history.
        /// </summary>
        /// <param name="assignmentHistoryCatalogId">The assignment history catalog identifier.</param>
        /// <param name="assignmentHistoryCollection">The assignment history collection.</param>
        /// <param name="isNewAssignment"></param>
        /// <param name="ignoreEmptyMapping">Ignores empty mapping while saving history</param>
        /// <param name="reportProgress">The report progress.</param>
        /// <param name="ignoreExistingMapping">Imports only new values with current history catalog</param>
        public void SaveAssignmentHistory(string assignmentHistoryCatalogId, IEnumerable<AssignmentHistory> assignmentHistoryCollection, bool isNewAssignment, bool ignoreEmptyMapping, Action<int> reportProgress = null, bool ignoreExistingMapping = true)
        {
            // Progress is the 1-based position of the record and is reported before that record is
            // saved.
            int progress = 0;
            foreach (AssignmentHistory assignmentHistory in assignmentHistoryCollection)
            {
                progress++;
                if (reportProgress != null)
                {
                    reportProgress(progress);
                }

                assignmentHistory.AssignmentHistoryCatalogId = assignmentHistoryCatalogId;
                AssignmentHistory oldHistoryRecord = _bridgeDataHandler.GetAssignmentHistory(assignmentHistory);
                if (oldHistoryRecord != null)
                {
                    // Variables flagged MissingTkoVariable are dropped only when the record
                    // already exists; new records keep them until the manual filter.
                    assignmentHistory.AssignList = assignmentHistory.AssignList.Where(variable => !variable.MissingTkoVariable).ToList();
                    #region Merging with old assignmenthistory
                    // With ignoreExistingMapping false, stored data is merged in: stored variables
                    // whose target name (compared ignoring case) is not in the incoming list are
                    // added, while incoming variables win on a name clash.
                    if (!ignoreExistingMapping)
                    {
                        #region Merging with old assignmenthistory list
                        foreach (VariableAssignment variableAssignment in oldHistoryRecord.AssignList)
                        {
                            VariableAssignment matchingVariableAssignment =
                                assignmentHistory.AssignList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));

                            if (matchingVariableAssignment == null)
                            {
                                assignmentHistory.AssignList.Add(variableAssignment);
                            }
                        }
                        #endregion

                        #region Merging with TKO history list

                        // A stored takeoff object type missing from the incoming record is added
                        // back together with its stored variables. If the type is already there,
                        // only its variable names that are not yet present are added.
                        foreach (HistoryTko tko in oldHistoryRecord.TkoCollection)
                        {
                            HistoryTko matchingTko = assignmentHistory.TkoCollection.FirstOrDefault(a => string.Equals(a.TakeoffObjectType, tko.TakeoffObjectType, StringComparison.InvariantCultureIgnoreCase));

                            if (matchingTko == null)
                            {
                                assignmentHistory.TkoCollection.Add(tko);
                                // Unlike the matches around it, this type comparison is ordinal
                                // and case-sensitive.
                                var variables = oldHistoryRecord.AssignList.Where(vaa => string.Equals(vaa.TakeoffObjectType, tko.TakeoffObjectType));
                                foreach (VariableAssignment variableAssignment in variables)
                                {
                                    VariableAssignment currentVariableAssignment =
                                        assignmentHistory.AssignList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));
                                    // A stored variable is added when no incoming variable has its
                                    // name, or when the incoming one is not mapped to a takeoff
                                    // variable; in the second case both remain in the list.
                                    if ((currentVariableAssignment == null || !currentVariableAssignment.IsMappedToTakeoffVariable) && !assignmentHistory.AssignList.Any(a => ReferenceEquals(a, variableAssignment)))
                                    {
                                        assignmentHistory.AssignList.Add(variableAssignment);
                                    }
                                }
                            }
                            else
                            {
                                foreach (var variable in tko.TkoVariableCollection)
                                {
                                    if (!matchingTko.TkoVariableCollection.Any(a => string.Equals(a.VariableName, variable.VariableName, StringComparison.InvariantCultureIgnoreCase)))
                                    {
                                        matchingTko.TkoVariableCollection.Add(variable);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion

                    // The manual filter runs after the merge, so manual entries brought back from
                    // the stored record are removed as well.
                    assignmentHistory.AssignList = assignmentHistory.AssignList.Where(variable => !variable.IsManualEntry).ToList();
                    

                    #region Merging with old assignmenthistory ESTimating items
                    // Estimating items are matched by EstItemId. Stored items that are not in the
                    // incoming record are added whole; for matching items, only the variable names
                    // they lack are added.
                    if (!ignoreExistingMapping)
                    {
                        foreach (AssignmentEstItem existingItem in oldHistoryRecord.EstItemList)
                        {
                            AssignmentEstItem matchingItem = assignmentHistory.EstItemList.FirstOrDefault(a => a.EstItemId == existingItem.EstItemId);
                            if (matchingItem == null)
                            {
                                assignmentHistory.EstItemList.Add(existingItem);
                            }
                            else
                            {
                                foreach (VariableAssignment variableAssignment in existingItem.VariableAssignmentList)
                                {
                                    VariableAssignment matchingVariableAssignment = matchingItem.VariableAssignmentList.FirstOrDefault(a => string.Equals(a.ToVariableName, variableAssignment.ToVariableName, StringComparison.OrdinalIgnoreCase));
                                    if (matchingVariableAssignment == null)
                                    {
                                        matchingItem.VariableAssignmentList.Add(variableAssignment);
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    foreach (var item in assignmentHistory.EstItemList)
                    {
                        item.VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(item.VariableAssignmentList.Where(variable => !variable.IsManualEntry));
                    }
                    
                    // On update, an item that has an item table name is kept even with no
                    // assignments left. New records below do not have this exception.
                    assignmentHistory.EstItemList = assignmentHistory.EstItemList.Where(item => !string.IsNullOrEmpty(item.ItemTableName) || item.VariableAssignmentList.Any(variable => !variable.IsManualEntry)).ToList();
                    _bridgeDataHandler.UpdateAssignmentHistory(assignmentHistory);
                }
                else
                {
                    assignmentHistory.AssignList = assignmentHistory.AssignList.Where(variable => !variable.IsManualEntry).ToList();
                    
                    foreach (var item in assignmentHistory.EstItemList)
                    {
                        item.VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(item.VariableAssignmentList.Where(variable => !variable.IsManualEntry));
                    }
                    
                    assignmentHistory.EstItemList = assignmentHistory.EstItemList.Where(item => item.VariableAssignmentList.Any(variable => !variable.IsManualEntry)).ToList();
                    // With ignoreEmptyMapping set, a new record is written only if it still has an
                    // assignment, item-table drop info or an estimating item after filtering;
                    // otherwise it is skipped without error.
                    if (!ignoreEmptyMapping || assignmentHistory.AssignList.Any() || assignmentHistory.ItemTableHeaderDropInfo.Any() || assignmentHistory.EstItemList.Any())
                    {
                        _bridgeDataHandler.AddAssignmentHistory(assignmentHistory);
                    }
                }
            }

        }

        #region [ Action Delegates ]

        /// <summary>
        /// delegate for the adding assignment to cache.
        /// </summary>
        /// <param name="assignment"></param>
        public delegate void CacheAssignment(BridgeAssignment assignment);
        #endregion
        /// <summary>
        /// Saves the bridge assignment.
        /// </summary>
        /// <param name="bridgeAssignment">The bridge assignment.</param>
        /// <param name="cache">if set to <c>true</c> [cache].</param>
        /// <returns></returns>
        public string SaveBridgeAssignment(BridgeAssignment bridgeAssignment, bool cache = true)
        {
            _bridgeDataHandler.SaveBridgeAssignment(bridgeAssignment);
            // The database write happens first; the cache is updated only when it was requested,
            // so with cache false the cache can differ from the stored data until it is reloaded.
            if (cache)
            {
                AddAssignmentToCache(bridgeAssignment);
            }

            // Returns AssignmentId as read from the object after the save.
            return bridgeAssignment.AssignmentId;
        }

        /// <summary>
        /// Saves the bridge assignment history.
        /// </summary>
        /// <param name="bridgeAssignmentHistory">The bridge assignment history.</param>
        public void SaveBridgeAssignmentHistory(BridgeAssignmentHistory bridgeAssignmentHistory)
        {
            _bridgeDataHandler.SaveBridgeAssignmentHistory(bridgeAssignmentHistory);
        }

        /// <summary>
        /// Adds the assignment to cache.
        /// </summary>
        /// <param name="bridgeAssignment">The bridge assignment.</param>
        private void AddAssignmentToCache(BridgeAssignment bridgeAssignment)
        {
            _bridgeAssignmentCacheService.AddAssignmentToCache(bridgeAssignment);
        }

        /// <summary>
        /// Saves the specified bridge preference.
        /// </summary>
        /// <param name="bridgePreference">The bridge preference.</param>
        public void SaveBridgePreference(BridgePreference bridgePreference)
        {
            _bridgeDataHandler.SaveBridgePreference(bridgePreference);
        }

        /// <summary>
        /// Updates the assignment history type.
        /// </summary>
        /// <param name="assignmentHistoryCatalogId">The assignment history catalog identifier.</param>
        /// <param name="estimateSystemId">The estimate system identifier.</param>
        /// <param name="resourceType">Type of the resource.</param>
        /// <param name="resourceId">The resource identifier.</param>
        /// <param name="takeoffSystemId">The takeoff system identifier.</param>
        /// <param name="takeoffObjectType">The takeoff object type.</param>
        /// <param name="newValue">The new value.</param>
        public void UpdateAssignmentHistoryType(string assignmentHistoryCatalogId, string estimateSystemId, ResourceType resourceType, string resourceId, string takeoffSystemId, string takeoffObjectType, AssignmentHistoryType newValue)
        {
            _bridgeDataHandler.UpdateAssignmentHistoryType(assignmentHistoryCatalogId, estimateSystemId, resourceType, resourceId, takeoffSystemId, takeoffObjectType, newValue);
        }

        /// <summary>
        /// Updates the bridge.
        /// </summary>
        /// <param name="bridge">The bridge.</param>
        public void UpdateBridge(Model.Bridge bridge)
        {
            _bridgeDataHandler.UpdateBridge(bridge);
        }

        /// <summary>
        /// Updates the assignment history catalog.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        public void UpdateAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog)
        {
            _bridgeDataHandler.UpdateAssignmentHistoryCatalog(catalog);
        }

        /// <summary>
        /// Gets the assignment history catalog collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AssignmentHistoryCatalog> GetAssignmentHistoryCatalogCollection()
        {
            return _bridgeDataHandler.GetAssignmentHistoryCatalogCollection() ?? new System.Collections.ObjectModel.Collection<AssignmentHistoryCatalog>();
        }

        /// <summary>
        /// Gets the assignment history catalog.
        /// </summary>
        /// <param name="catalogId">The catalog identifier.</param>
        /// <returns></returns>
        public AssignmentHistoryCatalog GetAssignmentHistoryCatalog(string catalogId)
        {
            return _bridgeDataHandler.GetAssignmentHistoryCatalog(catalogId);
        }

        /// <summary>
        /// Initializes the database
        /// </summary>
        /// <param name="connection">The connection.</param>
        internal DatabaseStatus Initialize(PConnection connection)
        {            
            _bridgeDataHandler = new BridgeData(connection, _logger);
            DatabaseStatus databaseStatus = _bridgeDataHandler.Open(true);
            // Both a fresh and an existing database count as success. Any other status is handed
            // back unchanged and leaves the service uninitialized, with no cache service created.
            if (databaseStatus == DatabaseStatus.NewDbCreated || databaseStatus == DatabaseStatus.OK)
            {
                // When the schema was altered during open, the handler is closed and reopened on
                // the same connection so the following work runs against the altered schema. The
                // status of the reopen is not checked; the first open's status decides the flow.
                if (BridgeContext.IsDatabaseSchemaAltered)
                {
                    _bridgeDataHandler.Close();
                    _bridgeDataHandler = new BridgeData(connection, _logger);
                    _bridgeDataHandler.Open(true);
                }

                // Set before seeding, so Close() will close the handler even if seeding throws
                // afterward.
                _isInitialized = true;

                // Seeding runs only on a freshly created database, never on an existing one, so
                // the default catalog is written once.
                if (databaseStatus == DatabaseStatus.NewDbCreated)
                {
                    ApplySeedScripts();
                }

                // The cache service is created only here. Until Initialize succeeds, every member
                // that goes through the cache service (the loading pipe, the bridge loaded and
                // closed messages, the used-summary lookups, RemoveTko, ClearCache) would
                // dereference null.
                _bridgeAssignmentCacheService = new BridgeAssignmentCacheService(_bridgeDataHandler);
                // Callers see Exists for a newly created database too; Created is reported only
                // through the seeding step above.
                return DatabaseStatus.OK;
            }

            return databaseStatus;
        }

        /// <summary>
        /// Creates the default assignment history catalog
        /// </summary>
        private void ApplySeedScripts()
        {            
            // This fixed id and name form the default catalog written when the database is
            // created. The catalog is saved with no source catalog to import from.
            var defaultCatalog = new AssignmentHistoryCatalog
                              {
                                  Name = "Standard",
                                  Id = "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a"
                              };
            
            SaveAssignmentHistoryCatalog(defaultCatalog, string.Empty);
        }

        /// <summary>
        /// Gets the full automatic assignment history record.
        /// </summary>
        /// <param name="assignmentHistoryCatalogId">The assignment history catalog identifier.</param>
        /// <param name="estSystemId">The est system identifier.</param>
        /// <param name="tkoSystemId">The tko system identifier.</param>
        /// <param name="tkoType">Type of the tko.</param>
        /// <returns></returns>
        public AssignmentHistory GetFullAutoAssignmentHistoryRecord(string assignmentHistoryCatalogId, string estSystemId, string tkoSystemId, string tkoType)
        {
            return _bridgeDataHandler.GetFullAutoAssignmentHistoryRecord(assignmentHistoryCatalogId, estSystemId, tkoSystemId, tkoType);
        }

        /// <summary>
        /// Clears the assignment cache.
        /// </summary>
        public void ClearCache()
        {
            _bridgeAssignmentCacheService.ClearCache(false);
        }

        /// <summary>
        /// Removes the assignment for picking the latest one is available.
        /// </summary>
        /// <param name="tkoCollection">The tko collection.</param>
        /// <param name="assignmentId">The assignment identifier.</param>
        public void RemoveTko(IEnumerable<BridgeAssignmentTakeoffObject> tkoCollection, string assignmentId)
        {
            _bridgeAssignmentCacheService.RemoveTko(tkoCollection, assignmentId);
        }
        
        /// <summary>
        /// Gets the TKO used summary collection.
        /// </summary>
        /// <param name="bridgeId">The bridge identifier.</param>
        /// <param name="takeoffSystemId">The takeoff system identifier.</param>
        /// <param name="takeoffProjectId">The takeoff project identifier.</param>
        /// <param name="takeoffType">Type of the takeoff.</param>
        /// <param name="tkoId">The tko identifier.</param>
        /// <returns></returns>
        public IEnumerable<UsedTkoSummary> GetTkoUsedSummary(string bridgeId, string takeoffSystemId, string takeoffProjectId, string takeoffType, string tkoId)
        {
            return _bridgeAssignmentCacheService.GetTkoUsedSummary(bridgeId, takeoffSystemId, takeoffProjectId, takeoffType, tkoId);
        }

        /// <summary>
        /// Verify Tko data while upgrading.
        /// </summary>
        /// <param name="backupFileName">Name of the backup file.</param>
        /// <param name="newFileName">Name of the new file.</param>
        /// <returns></returns>
        public bool VerifyData(string backupFileName, string newFileName)
        {
            // Each file gets its own single-file connection built from its folder and file name,
            // independent of the configured connection and of the handler this service normally
            // uses.
            var oldDb = new BridgeData(new PConnection(Path.GetDirectoryName(backupFileName), new[] {Path.GetFileName(backupFileName)}),_logger);
            var newDb = new BridgeData(new PConnection(Path.GetDirectoryName(newFileName), new[] { Path.GetFileName(newFileName) }), _logger);

            oldDb.Open(true);
            newDb.Open(true);

            // Starts true and is only cleared, so one table with a differing count fails the whole
            // check while the remaining tables are still compared and logged.
            bool result = true;
            try
            {
                // Tables are matched by position: index i of the backup is compared with index i
                // of the new file, so both databases must list their tables in the same order for
                // the counts to correspond.
                for (int i = 0, j = oldDb.DataBase.TableList.Count; i < j; i++)
                {
                    string tableName = oldDb.DataBase.TableList[i].GetName();
                    long oldDbRecordCount = oldDb.GetRecordCount(i);
                    long newDbRecordCount = newDb.GetRecordCount(i);
                    _logger.Log(string.Format("table name: ${0}, OLD DB record count: ${1},", tableName, oldDbRecordCount) +
                        string.Format(" NEW DB record count: ${0}", newDbRecordCount));
                    if (oldDbRecordCount != newDbRecordCount)
                    {
                        result = false;
                    }
                }
                return result;
            }
            finally
            {
                // Both handles are closed even when a count read throws, so the backup and new
                // files are not left open after a failed verification.
                oldDb.Close();
                newDb.Close();
            }
        }

        public ClientDbUpgradeParameter GetClientUpdgradeParameters()
        {
            return _bridgeDataHandler.GetClientUpdgradeParameters();
        }

        /// <summary>
        /// Gets the bridge assignment list from the data and loads it to the cache.
        /// This method will be called while restoring a DB, to make the restored database active for all bridges.
        /// </summary>
        public void LoadAssignmentsToCache(string bridgeId)
        {
            // Loads the given bridge's assignments through the cache service, which requires a
            // successful Initialize first.
            _bridgeAssignmentCacheService.LoadAssignmentsToCache(bridgeId);
        }
    }
}
