 using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;
using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Services
{
    /// <summary>
    /// Contract for storing bridges, their assignments, assignment history catalogs and per-user
    /// preferences; the catalog, assignment and preference methods are keyed by string ids rather
    /// than Guid, while IsBridgeExisting takes a Guid.
    /// </summary>
    public interface IBridgeDataService
    {
        /// <summary>
        /// Callback with two integer arguments used to report assignment loading; it is settable so
        /// a caller can attach or replace the listener, and it may be null when nobody listens.
        /// </summary>
        Action<int, int> AssignmentLoadingEventPipe { get; set; }

        /// <summary>
        /// Clears data the service holds in memory; the next reads after it have to go back to the
        /// data store.
        /// </summary>
        void ClearCache();
        /// <summary>
        /// This will Create a Bridge Database. 
        /// </summary>
        /// <param name="bridge">A new Bridge that needs the database created.</param>
        /// <returns>Returns the Bridge with its ConnectionID set.</returns>
        Model.Bridge AddBridge(Model.Bridge bridge);
        /// <summary>
        /// The optional importFromCatalogId defaults to an empty string, so the default case passes
        /// no source catalog; reportProgress may be null.
        /// </summary>
        AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, string importFromCatalogId = "", Action<int> reportProgress = null);
        /// <summary>
        /// Overload that saves the catalog together with an explicit set of history records instead
        /// of a source catalog id.
        /// </summary>
        AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, IEnumerable<AssignmentHistory> recordCollection, Action<int> reportProgress = null);
        AssignmentHistoryCatalog GetAssignmentHistoryCatalog(string catalogId);
        void Close();
        Model.BridgeDeleteResult DeleteBridge(Model.Bridge bridge);
        /// <summary>
        /// Overload that deletes by id strings, for when no Bridge instance is at hand.
        /// </summary>
        Model.BridgeDeleteResult DeleteBridge(string id, string bridgeId);
        void DeleteAssignmentHistory(IEnumerable<AssignmentHistory> assignmentHistoryCollection, Action<int> reportProgress = null);
        /// <summary>
        /// Unlike the other progress callbacks, this one reports a double rather than an int.
        /// </summary>
        void DeleteAssignmentHistoryCatalog(string assignmentHistoryCatalogId, Action<double> reportProgress = null);
        IEnumerable<AssignmentHistory> GetAllAssignmentHistoryRecords(string assignmentHistoryCatalogId, Action<int> reportProgress = null);
        IEnumerable<BridgePreference> GetAllBridgePreferences(string bridgeId);
        /// <summary>
        /// This will retrieve the legacy global preferences saved on the Client
        /// Needed only for Upgrade
        /// </summary>
        /// <returns>Returns the preferences stored on the Client side</returns>
        IEnumerable<BridgePreference> GetOldCommonBridgePreferences();
        /// <summary>
        /// disableExternalInterfaceLoad defaults to false, so the external interface load stays on
        /// unless a caller turns it off.
        /// </summary>
        renlaVio.Bridge.Core.Model.BridgeSummary GetBridgeSummaryFromRecordId(string guid, bool isMultipleEstSourceExists, bool disableExternalInterfaceLoad = false);
        /// <summary>
        /// This will retrieve a Summary (name only) of the Bridge, without the need for loading
        /// the entire bridge (and its connection) into memory
        /// </summary>
        BridgeSummary GetBridgeSummary(string bridgeId, bool isMultipleEstSourceExists);
        /// <summary>
        /// isMultipleEstSourceExists is passed to every summary lookup, so callers have to supply
        /// it each time.
        /// </summary>
        IEnumerable<BridgeSummary> GetBridgeSummaryCollection(bool isMultipleEstSourceExists);

        /// <summary>
        /// This will retrieve The Estimate Project associated with the Bridge 
        /// from the External Estimating System External Interface.
        /// This will refresh the data if there are any changes on the Estimating Project
        /// </summary>
        /// <param name="bridgeId">Bridge Id</param>
        /// <returns>Returns the Estimate Project associated with the Bridge ID</returns>
        BridgeEstimateSummary GetBridgeEstimateProject(string bridgeId);

        /// <summary>
        /// This will retrieve The Takeoff Project Summary Collection associated with the Bridge 
        /// from the External Takeoff System External Interface
        /// This will refresh the data if there are any changes on the Takeoff Projects
        /// </summary>
        /// <returns>Returns The Take Off Projects</returns>
        IEnumerable<BridgrenlaVioProjectSummary> GetBridgeTkoProjectSummaryCollection();

        /// <summary>
        /// Both lookups need the bridge id as well as the assignment id.
        /// </summary>
        BridgeAssignment GetAssignmentDetails(string bridgeId, string assignmentId);
        BridgeAssignmentHistory GetBridgeAssignmentHistory(string bridgeId, string assignmentId);


        /// <summary>
        /// Existence check on the same key that the six-key GetAssignmentHistoryRecords overload
        /// takes.
        /// </summary>
        bool IsAssignmentHistoryExisting(string assignmentHistoryCatalogId,
                                        string estimatingSystemId,
                                        string tkoSystemId,
                                        string tkoType,
                                        Common.ResourceType resourceType,
                                        string resourceId);

        /// <summary>
        /// The overloads below filter on different key sets: this one leaves out the resource, the
        /// next adds resource type and id, and the third leaves out the takeoff system and type.
        /// </summary>
        IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string assignmentHistoryCatalogId,
                                                                    string estimatingSystemId,
                                                                    string tkoSystemId,
                                                                    string tkoType);

        IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string assignmentHistoryCatalogId,
                                                                    string estimatingSystemId,
                                                                    string tkoSystemId,
                                                                    string tkoType,
                                                                    Common.ResourceType resourceType,
                                                                    string resourceId);
        IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string assignmentHistoryCatalogId,
                                                                    string estimatingSystemId,
                                                                    Common.ResourceType resourceType,
                                                                    string resourceId);
        /// <summary>
        /// Lists the available assignment history types.
        /// </summary>
        IEnumerable<AssignmentHistoryType> GetAssignmentHistoryTypes();
        /// <summary>
        /// Retrieves all the TAKEOFF OBJECTS in takeoff whose mapped resources falls within the the estimate selection.
        /// This is matched for resource rank and assignment history type (full auto)
        /// </summary>
        /// <param name="assignmentHistoryCatalogId">Selected Assigmnent History Catalog</param>
        /// <param name="estSystemId">Selected Estimate ID</param>
        /// <param name="tkoSystemId">Selected Takeoff ID</param>
        /// <param name="tkoType">Selected Takeoff Type</param>
        /// <returns>Returns the matching Assignment History records</returns>
        AssignmentHistory GetFullAutoAssignmentHistoryRecord(string assignmentHistoryCatalogId, string estSystemId, string tkoSystemId, string tkoType);
        /// <summary>
        /// Creates an instance of a Bridge from its Id.
        /// </summary>
        /// <param name="bridgeId">The Database Connection Id</param>
        /// <returns>Returns the Bridge.</returns>
        Model.Bridge GetBridge(string bridgeId, bool disableExternalInterfaceLoad = false);

        /// <summary>
        /// Creates an instance of a BridgeAssignment Object from the GUID - uniqued identifier on Interface calls.
        /// </summary>
        /// <param name="guid">The GUID - uniqued identifier on Interface calls.</param>
        /// <returns>Returns a BridgeAssignment Object.</returns>
        Model.BridgeAssignment GetBridgeAssignmentFromRecordId(string guid);

        /// <summary>
        /// Lookup by name returns only a summary, not the full Bridge.
        /// </summary>
        Model.BridgeSummary GetBridgeByName(string name);
        Model.AssignmentHistoryCatalog GetAssignmentHistoryCatalogByName(string name);

        /// <summary>
        /// guid is an identifier passed as a string, not a Guid value.
        /// </summary>
        Model.Bridge GetBridgeFromRecordId(string guid);
        /// <summary>
        /// This will retrieve a single BridgePreference from the database 
        /// </summary>
        BridgePreference GetBridgePreference(string bridgeId, string preferenceKey, string userId = "");
        /// <summary>
        /// Works out which kind of load request a guid refers to.
        /// </summary>
        Common.LoadRequestType GetRequestTypeFromGuid(string guid);

        /// <summary>
        /// Returns a DatabaseStatus rather than throwing, so callers have to inspect the result.
        /// </summary>
        DatabaseStatus Initialize();
        /// <summary>
        /// This will allow users to check if there are any servers, which is Bridges, saved in this data store yet
        /// </summary>
        /// <returns>Returns true if there is atleast 1 Bridge created</returns>
        bool IsAnyBridgeCreated();
        /// <summary>
        /// Takes a Guid, unlike the string bridge ids used elsewhere in this interface.
        /// </summary>
        bool IsBridgeExisting(Guid id);

        /// <summary>
        /// ignoreExistingMapping defaults to true, while ignoreEmptyMapping has no default and must
        /// always be passed.
        /// </summary>
        void SaveAssignmentHistory(string assignmentHistoryCatalogId,
                                    IEnumerable<AssignmentHistory> assignmentHistoryCollection,
                                    bool isNewAssignment,
                                    bool ignoreEmptyMapping,
                                    Action<int> reportProgress = null,
                                    bool ignoreExistingMapping = true);
        /// <summary>
        /// Overload for saving a single record, with no progress reporting and no mapping flags.
        /// </summary>
        void SaveAssignmentHistory(string assignmentHistoryCatalogId, AssignmentHistory assignmentHistory);
        /// <summary>
        /// This will save the Bridge Assignment 
        /// </summary>
        string SaveBridgeAssignment(Model.BridgeAssignment bridgeAssignment, bool cache = true);
        /// <summary>
        /// Saves the history of a bridge assignment, not the catalog-level AssignmentHistory
        /// records.
        /// </summary>
        void SaveBridgeAssignmentHistory(BridgeAssignmentHistory bridgeAssignmentHistory);
        /// <summary>
        /// Saves a preference record; reading one back goes through GetBridgePreference, where
        /// userId defaults to an empty string.
        /// </summary>
        void SaveBridgePreference(BridgePreference bridgePreference);

        /// <summary>
        /// Changes only the history type of the record found by these six keys.
        /// </summary>
        void UpdateAssignmentHistoryType(string assignmentHistoryCatalogId,
                                        string estimateSystemId,
                                        Common.ResourceType resourceType,
                                        string resourceId,
                                        string takeoffSystemId,
                                        string takeoffObjectType,
                                        Common.AssignmentHistoryType newValue);

        /// <summary>
        /// Updates an existing catalog; SaveAssignmentHistoryCatalog is used to create one.
        /// </summary>
        void UpdateAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog);

        void UpdateBridge(Model.Bridge bridge);
        /// <summary>
        /// assignmentId defaults to an empty string when the caller does not pass one.
        /// </summary>
        IEnumerable<BridgeAssignmentSummary> GetCurrentBridgeAssignmentSummary(string bridgeId, string assignmentId = "");
        IEnumerable<BridgeAssignmentSummary> GetBridgeAssignmentSummaryCollection(string bridgeId);
        IEnumerable<AssignmentHistorySummary> GetAssignmentHistorySummaryCollection(string assignmentHistoryCatalogId,
                                                                                    string estimatingSystemId,
                                                                                    string tkoSystemId,
                                                                                    Common.ResourceType resourceType,
                                                                                    Common.AssignmentHistoryType assignmentHistoryType);
        IEnumerable<AssignmentHistoryCatalog> GetAssignmentHistoryCatalogCollection();

        /// <summary>
        /// Returns a bool to report the outcome of the upgrade instead of throwing.
        /// </summary>
        bool UpgradeDatabase();

        /// <summary>
        /// Returns a count only, without loading the records.
        /// </summary>
        int GetAssignmentHistoryCount(string assignmentHistoryCatalogId);

        /// <summary>
        /// Writes to the RStrmChrOut supplied by the caller.
        /// </summary>
        void WriteAllBridgeAssignments(string bridgeId, RStrmChrOut streamWriter);

        void WriteAllBridgeAssignmentHistory(string bridgeId, RStrmChrOut streamWriter);

        IEnumerable<UsedTkoSummary> GetPrimaryTkoUsedSummary(string bridgeId);

        IEnumerable<UsedTkoSummary> GetSecondaryTkoUsedSummary(string bridgeId);

        /// <summary>
        /// Narrows the used-takeoff summary down to a single takeoff object.
        /// </summary>
        IEnumerable<UsedTkoSummary> GetTkoUsedSummary(string bridgeId,
                                                       string takeoffSystemId,
                                                       string takeoffProjectId,
                                                       string takeoffType,
                                                       string tkoId);

        /// <summary>
        /// Removes the given takeoff objects from the assignment with the given id.
        /// </summary>
        void RemoveTko(IEnumerable<BridgeAssignmentTakeoffObject> tkoCollection, string assignmentId);

        /// <summary>
        /// Compares a backup file with a newly created file.
        /// </summary>
        bool VerifyData(string backupFileName, string newFileName);
        ClientDbUpgradeParameter GetClientUpdgradeParameters();

        /// <summary>
        /// This will preload all assignment records to the cache for selected bridge
        /// </summary>
        /// <param name="bridgeId">The Id of the bridge to load the assignments for</param>
        void LoadAssignmentsToCache(string bridgeId);
        /// <summary>
        /// Returns a concrete List, so the caller gets a collection it can modify.
        /// </summary>
        List<Model.BridgeAssignment> GetAllBridgeAssignments(string bridgeId);
    }
}
