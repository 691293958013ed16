/*
 * Declares the cache that the bridge uses for estimate resources, resource variable values,
 * assignment history records and takeoff objects. Callers read through getters keyed by catalog,
 * system and object IDs, and write through AddResourceVariableValue and
 * SaveAssignmentHistoryRecord. Each cached area has its own Clear method, so one area can be reset
 * without touching the others. The unused takeoff object queries come in a primary and a secondary
 * family of four overloads each, which differ only in an optional user ID and an optional
 * two-integer progress callback.
 */
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Common;
using System.Collections.Generic;
using System;

namespace renlaVio.Bridge.Core.Services
{
    
    /// <summary>
    /// Every member works with the cache rather than with the database service, so what callers get
    /// back depends on what was saved or loaded since the matching Clear call.
    /// </summary>
    public interface IEstimateCacheService
    {

        /// <summary>
        /// Stores a variable value against a collection of resource IDs together with a variable
        /// name, the same key shape that GetResourceVariableValue takes for its lookup.
        /// </summary>
        void AddResourceVariableValue(IEnumerable<string> resourceIdCollection, string variableName, string value);
        /// <summary>
        /// This will clear the cache on the Estimate Resource Collection
        /// </summary>
        void ClearResourceCollectionCache();
        /// <summary>
        /// Follows the Try pattern. The bool result tells whether a value was found for this
        /// resource ID collection and variable name, and the out parameter carries the value.
        /// </summary>
        bool GetResourceVariableValue(IEnumerable<string> resourceIdCollection, string variableName, out string value);

        /// <summary>
        /// Pairs with SaveAssignmentHistoryRecord and GetCurrentAssignmentHistoryRecords, which
        /// write and read the same assignment history area.
        /// </summary>
        void ClearAssignmentHistoryCache();
        /// <summary>
        /// Covers the takeoff object area that the GetAllUnused... overloads and GetTakeoffObject
        /// read from.
        /// </summary>
        void ClearTkoCollectionCache();
        /// <summary>
        /// This will retrieve the list of all AssigmentHistory for given Estimate and Takeoff System IDs for mathcing
        /// </summary>
        ICollection<AssignmentHistorySummary> GetCurrentAssignmentHistoryRecords(string catalogId, string estSystemId, string tkoSystemId);

        /// <summary>
        /// This will retrieve SINGLE BridgeAssignmentTakeoffObject for given Takeoff System and TakeoffObject IDs for mathcing
        /// </summary>
        BridgeAssignmentTakeoffObject GetTakeoffObject(string tkoSystemId, string tkoId);

        /// <summary>
        /// This will retrieve the list of unused BridgeAssignmentTakeoffObject from the bridge cache
        /// </summary>
        /// <param name="tkoTypeIdCollection">List of the TakeoffObject Type.ID to search for</param>
        /// <param name="usedTkoIdCollection">List of Used BridgeAssigmentTakeoffObject</param>
        /// <param name="tkoProjectId">Takeoff Project ID to search for</param>
        /// <param name="tkoSystemId">Takeoff Type ID to search for</param>
        /// <param name="forceNew">This Flag clears the cache and get new record collection</param>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                     ICollection<string> usedTkoIdCollection,
                                                                                     string tkoProjectId,
                                                                                     string tkoSystemId,
                                                                                     bool forceNew,
                                                                                     Action<int, int> reportProgres);

        /// <summary>
        /// Same as the overload above, with an added userId that narrows the query to one user; the
        /// progress callback still receives two integers.
        /// </summary>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                    ICollection<string> usedTkoIdCollection,
                                                                                    string tkoProjectId,
                                                                                    string tkoSystemId,
                                                                                    string userId,
                                                                                    bool forceNew,
                                                                                    Action<int, int> reportProgres);

        /// <summary>
        /// Variant with no progress callback, for callers that do not report loading progress.
        /// </summary>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                     ICollection<string> usedTkoIdCollection,
                                                                                     string tkoProjectId,
                                                                                     string tkoSystemId,
                                                                                     bool forceNew);

        /// <summary>
        /// Variant with both a userId and no progress callback, which completes the four
        /// combinations for primary takeoff objects.
        /// </summary>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                     ICollection<string> usedTkoIdCollection,
                                                                                     string tkoProjectId,
                                                                                     string tkoSystemId,
                                                                                     string userId,
                                                                                     bool forceNew);

        /// <summary>
        /// Secondary counterpart of the primary queries, with the same parameter order and the same
        /// filters: type IDs, IDs already used, project, system and forceNew.
        /// </summary>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                     ICollection<string> usedTkoIdCollection,
                                                                                     string tkoProjectId,
                                                                                     string tkoSystemId,
                                                                                     bool forceNew,
                                                                                     Action<int, int> reportProgres);

        /// <summary>
        /// Secondary variant that takes a userId and a progress callback.
        /// </summary>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                    ICollection<string> usedTkoIdCollection,
                                                                                    string tkoProjectId,
                                                                                    string tkoSystemId,
                                                                                    string userId,
                                                                                    bool forceNew,
                                                                                    Action<int, int> reportProgres);

        /// <summary>
        /// Secondary variant with neither a userId nor a progress callback.
        /// </summary>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                     ICollection<string> usedTkoIdCollection,
                                                                                     string tkoProjectId,
                                                                                     string tkoSystemId,
                                                                                     bool forceNew);

        /// <summary>
        /// Secondary variant that takes a userId but no progress callback.
        /// </summary>
        ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<string> tkoTypeIdCollection,
                                                                                     ICollection<string> usedTkoIdCollection,
                                                                                     string tkoProjectId,
                                                                                     string tkoSystemId,
                                                                                     string userId,
                                                                                     bool forceNew);

        /// <summary>
        /// This will save the AssignmentHistory record in the cache
        /// </summary>
        /// <param name="assignmentHistory">the record to be saved</param>
        void SaveAssignmentHistoryRecord(AssignmentHistory assignmentHistory);
        /// <summary>
        /// Maps a count of secondary variable requests to a string suffix for resource variable
        /// codes, so different counts can give different codes.
        /// </summary>
        string GetResourceVariableCodeSuffix(int secondaryVariableRequestCount);
    }
}
