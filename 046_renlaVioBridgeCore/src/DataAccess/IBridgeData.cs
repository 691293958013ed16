/*
 * Declares the internal contract for the bridge database. It covers opening, upgrading and closing
 * the store, and reading, adding, updating and deleting bridges, bridge assignments and bridge
 * preferences. It also covers assignment history catalogs and the history records and summaries
 * inside them. Most lookups take string identifiers, and a few take record GUIDs as strings. Raw
 * assignment data can come back as CTBlob collections from the FairCom c-tree library. Several
 * long-running operations accept an optional progress callback.
 */
using System;
using System.Collections.Generic;
using FairCom.CtreeDb;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Core.DataAccess
{
    /// <summary>
    /// The bridge database as the data service and the assignment cache use it.
    /// </summary>
    internal interface IBridgeData
    {
        void AddAssignmentHistory(AssignmentHistory assignmentHistory);
        /// <summary>
        /// Unlike the other add and save methods for history records, which return void, this
        /// returns a Model.Bridge to the caller.
        /// </summary>
        Model.Bridge AddBridge(Model.Bridge bridge);
        void DeleteAssignmentHistory(AssignmentHistory assignmentHistory);
        /// <summary>
        /// The progress callback defaults to null, so callers may omit it. Here it takes a double,
        /// while the read and save callbacks elsewhere take an int.
        /// </summary>
        void DeleteAssignmentHistoryCatalog(string assignmentHistoryCatalogId, Action<double> reportProgress = null);
        Model.BridgeDeleteResult DeleteBridge(Model.Bridge bridge);
        /// <summary>
        /// This overload deletes by a pair of string identifiers instead of a Bridge object, and
        /// returns the same BridgeDeleteResult type as the overload above.
        /// </summary>
        Model.BridgeDeleteResult DeleteBridge(string id, string bridgeId);
        IEnumerable<AssignmentHistory> GetAllAssignmentHistoryRecords(string assignmentHistoryCatalogId, Action<int> reportProgress = null);
        /// <summary>
        /// These two methods return assignment data and assignment history data for one bridge as
        /// CTBlob sequences rather than as model objects.
        /// </summary>
        IEnumerable<CTBlob> GetAllBridgeAssignmentBlobCollection(string bridgeId);
        IEnumerable<CTBlob> GetAllBridgeAssignmentHistoryBlobCollection(string bridgeId);
        IEnumerable<Model.BridgePreference> GetAllBridgePreferences(string bridgeId);
        Model.BridgeAssignment GetAssignmentDetails(string bridgeId, string assignmentId);
        AssignmentHistory GetAssignmentHistory(AssignmentHistory assignmentHistory);
        AssignmentHistoryCatalog GetAssignmentHistoryCatalog(string catalogId);
        IEnumerable<AssignmentHistoryCatalog> GetAssignmentHistoryCatalogCollection();
        int GetAssignmentHistoryCount(string assignmentHistoryCatalogId);
        /// <summary>
        /// The three overloads filter by different key sets. This one filters by catalog,
        /// estimating system and takeoff system and type. The next adds a resource type and id. The
        /// last pairs the estimating system with a resource and has no takeoff fields.
        /// </summary>
        IEnumerable<AssignmentHistory> GetAssignmentHistoryRecordCollection(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, string tkoType);
        IEnumerable<AssignmentHistory> GetAssignmentHistoryRecordCollection(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, string tkoType, Common.ResourceType resourceType, string resourceId);
        IEnumerable<AssignmentHistory> GetAssignmentHistoryRecordCollection(string assignmentHistoryCatalogId, string estimatingSystemId, Common.ResourceType resourceType, string resourceId);
        IEnumerable<AssignmentHistorySummary> GetAssignmentHistorySummaryCollection(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, Common.ResourceType resourceType, Common.AssignmentHistoryType assignmentHistoryType);
        /// <summary>
        /// disableExternalInterfaceLoad defaults to false. Callers that pass only bridgeId
        /// therefore get the default behaviour.
        /// </summary>
        Model.Bridge GetBridge(string bridgeId, bool disableExternalInterfaceLoad = false);
        Model.BridgeAssignment GetBridgeAssignmentFromRecordId(string guid);
        Model.BridgeAssignmentHistory GetBridgeAssignmentHistory(string bridgeId, string assignmentId);
        Model.BridgeAssignmentSummary GetBridgeAssignmentSummary(Model.BridgeAssignment item, bool skipItem = false);
        IEnumerable<Model.BridgeAssignmentSummary> GetBridgeAssignmentSummaryCollection(string bridgeId);
        Model.BridgeEstimateSummary GetBridgeEstimateProject(string bridgeId);
        Model.Bridge GetBridgeFromRecordId(string guid);
        Model.BridgePreference GetBridgePreference(string bridgeId, string preferenceKey, string userId = "");
        Model.BridgeSummary GetBridgeSummary(string bridgeId, bool isMultipleEstSourceExists);
        IEnumerable<Model.BridgeSummary> GetBridgeSummaryCollection(bool isMultipleEstSourceExists);
        /// <summary>
        /// Combines the record-GUID lookup with the same optional disableExternalInterfaceLoad flag
        /// that GetBridge takes.
        /// </summary>
        Model.BridgeSummary GetBridgeSummaryFromRecordId(string guid, bool isMultipleEstSourceExists, bool disableExternalInterfaceLoad = false);
        IEnumerable<Model.BridgrenlaVioProjectSummary> GetBridgeTkoProjectSummaryCollection();
        Model.ClientDbUpgradeParameter GetClientUpdgradeParameters();
        AssignmentHistory GetFullAutoAssignmentHistoryRecord(string assignmentHistoryCatalogId, string estSystemId, string tkoSystemId, string tkoType);
        IEnumerable<Model.BridgePreference> GetOldCommonBridgePreferences();
        /// <summary>
        /// Returns BridgeData.GuidLink, a type nested in BridgeData, for a given GUID string.
        /// </summary>
        BridgeData.GuidLink GetRequestTypeFromGuid(string guid);
        bool IsAssignmentHistoryExisting(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, string tkoType, Common.ResourceType resourceType, string resourceId);
        bool IsBridgeExisting(Guid id);
        /// <summary>
        /// createOk is passed through to the implementation, and the outcome comes back as a
        /// DataProvider.DatabaseStatus value rather than a bool.
        /// </summary>
        DataProvider.DatabaseStatus Open(bool createOk);
        /// <summary>
        /// This overload takes an optional source catalog id and an int progress callback, both
        /// defaulted.
        /// </summary>
        AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, string importFromCatalogId = "", Action<int> reportProgress = null);
        /// <summary>
        /// This overload takes an explicit sequence of records. Both overloads return an
        /// AssignmentHistoryCatalog.
        /// </summary>
        AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, IEnumerable<AssignmentHistory> recordCollection, Action<int> reportProgress = null);
        string SaveBridgeAssignment(Model.BridgeAssignment bridgeAssignment);
        void SaveBridgeAssignmentHistory(Model.BridgeAssignmentHistory bridgeAssignmentHistory);
        void SaveBridgePreference(Model.BridgePreference item);
        void UpdateAssignmentHistory(AssignmentHistory assignmentHistory);
        void UpdateAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog);
        /// <summary>
        /// Identifies the records by catalog, estimating system, resource and takeoff fields, then
        /// applies newValue as their AssignmentHistoryType.
        /// </summary>
        void UpdateAssignmentHistoryType(string assignmentHistoryCatalogId, string estimateSystemId, Common.ResourceType resourceType, string resourceId, string takeoffSystemId, string takeoffObjectType, Common.AssignmentHistoryType newValue);
        void UpdateBridge(Model.Bridge bridge);
        void Close();
        bool UpgradeDatabase();
        /// <summary>
        /// The table is chosen by an int index, and the count is returned as a long.
        /// </summary>
        long GetRecordCount(int tableIndex);
    }
}
