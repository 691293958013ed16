/*
 * Caches per-bridge assignment summaries and an index from each takeoff object to the resources
 * assigned against it. The first read through LoadAssignments fills both from stored blobs in
 * batches of 100, building one summary per assignment and expanding it into takeoff rows; later
 * additions and removals patch the caches in place. Both dictionaries sit behind one static lock,
 * can be nulled by ClearCache and are recreated lazily. The _bridgeClosed flag lets a running load
 * stop early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Utils;
using FairCom.CtreeDb;
using renlaVio.Bridge.Core.DataAccess;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Manage caching of bridge assignments. 
    /// </summary>
    internal class BridgeAssignmentCacheService
    {
        #region properties

        /// <summary>
        /// Supplies the stored assignment blobs and turns each assignment into its summary.
        /// </summary>
        private readonly IBridgeData _bridgeDataHandler;
        /// <summary>
        /// Set by ClearCache(true) and reset by Init. The load loop and UpdateTkoResourceCache
        /// check it so nothing more is added after the bridge closes.
        /// </summary>
        private bool _bridgeClosed;
        /// <summary>
        /// Keyed by AssignmentId. An empty dictionary is what makes LoadAssignments read from
        /// storage again.
        /// </summary>
        private Dictionary<string, BridgeAssignmentSummary> _bridgeAssignmentCache = new Dictionary<string, BridgeAssignmentSummary>();
        /// <summary>
        /// Keyed by system, project, type and takeoff ids, each prefixed with its length.
        /// </summary>
        private Dictionary<string, List<UsedTkoSummary>> _takeoffResourceCache = new Dictionary<string, List<UsedTkoSummary>>();

        /// <summary>
        /// Receives (summaries loaded so far, total blobs) after each assignment is read during a
        /// load.
        /// </summary>
        public Action<int, int> AssignmentLoadingEventPipe { get; set; }
        /// <summary>
        /// Static, so every instance shares one lock. Monitor locks are reentrant, which lets
        /// AddAssignmentToCache call into LoadAssignments while holding it.
        /// </summary>
        private static readonly object _syncRoot = new object();
        #endregion

        #region .ctor

        internal BridgeAssignmentCacheService(IBridgeData bridgeDataHandler)
        {
            _bridgeDataHandler = bridgeDataHandler;
        }

        #endregion

        #region private methods
        /// <summary>
        /// RunWorkerAsync returns at once, so the caches may still be empty or partly filled when
        /// Init returns. The worker loads the bridge that BridgeContext holds when the work runs.
        /// </summary>
        internal void Init(string bridgeId)
        {
            _bridgeClosed = false;
            using (var backgroundWorker = new System.ComponentModel.BackgroundWorker())
            {
                backgroundWorker.DoWork += (sender, args) => { this.LoadAssignments(BridgeContext.Instance.Bridge.BridgeId); };
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Add newly created assignment to cache. 
        /// </summary>
        /// <param name="bridgeAssignment">Bridge assignment.</param>
        public void AddAssignmentToCache(BridgeAssignment bridgeAssignment)
        {
            lock (_syncRoot)
            {
                if (_bridgeAssignmentCache == null)
                {
                    _bridgeAssignmentCache = new Dictionary<string, BridgeAssignmentSummary>();
                }
                if (_takeoffResourceCache == null)
                {
                    _takeoffResourceCache = new Dictionary<string, List<UsedTkoSummary>>();
                }
                // Forces the initial load before this assignment is inserted. The summary is then
                // rebuilt from the given assignment rather than from storage.
                GetCurrentBridgeAssignmentSummary(bridgeAssignment.BridgeId);
                var bridgeAssignmentSummary = _bridgeDataHandler.GetBridgeAssignmentSummary(bridgeAssignment, false);
                if (_bridgeAssignmentCache.ContainsKey(bridgeAssignment.AssignmentId))
                {
                    _bridgeAssignmentCache[bridgeAssignment.AssignmentId] = bridgeAssignmentSummary;
                }
                else
                {
                    _bridgeAssignmentCache.Add(bridgeAssignment.AssignmentId, bridgeAssignmentSummary);   
                }
            
                // Takeoff rows are appended, not replaced. Rows already indexed for this
                // assignment id stay until RemoveTko filters them out.
                UpdateTkoResourceCache(bridgeAssignmentSummary);
            }
        }

        /// <summary>
        /// Update and refresh the resource they used with respective TKO cache. 
        /// </summary>
        private void UpdateTkoResourceCache(BridgeAssignmentSummary assignment)
        {
            // Takes no lock of its own; both callers hold _syncRoot. Once the bridge is closed,
            // nothing more is indexed.
            if (_bridgeClosed) return;
            if (_takeoffResourceCache == null)
            {
                _takeoffResourceCache = new Dictionary<string, List<UsedTkoSummary>>();
            }

            foreach (var tko in assignment.TakeoffObjectCollection)
            {
                // Example: system "A", project "12", type "3", id "4" give "1:A2:121:31:4".
                var category = TkoKey(tko.TkoSystemId, tko.TkoProjectId, tko.TkoTypeId, tko.TkoId);
                // Each takeoff is crossed with every resource. For example, 2 takeoffs and 3
                // resources give 6 rows, 3 under each takeoff key, all tagged with the assignment
                // id.
                foreach (var resource in assignment.ResourceCollection)
                {
                    var usedResource = new UsedTkoSummary(tko.TkoSystemId, tko.TkoProjectId, tko.TkoTypeId, tko.TkoId, resource.ResourceType, resource.ResourceId);
                    usedResource.IsPrimaryTko = tko.IsPrimaryTko;
                    // Secondary is set as the complement of primary, so every row falls into
                    // exactly one of the two queries below.
                    usedResource.IsSecondaryTko = !tko.IsPrimaryTko;
                    usedResource.AssignmentId = assignment.AssignmentId;
                    if (_takeoffResourceCache.ContainsKey(category))
                    {
                        _takeoffResourceCache[category].Add(usedResource);
                    }
                    else
                    {
                        _takeoffResourceCache.Add(category, new List<UsedTkoSummary>() {usedResource});
                    }
                }
            }
        }

        /// <summary>
        /// Clear cache.
        /// </summary>
        public void ClearCache(bool bridgeClosed = false)
        {
            // The flag is set before waiting for the lock, so a load holding the lock sees it at
            // its next check and stops. The default false clears the caches while letting later
            // loads run.
            _bridgeClosed = bridgeClosed;
            lock (_syncRoot)
            {
                // The dictionaries are nulled rather than emptied; LoadAssignments,
                // AddAssignmentToCache and GetTkoUsedSummary recreate them on demand.
                _bridgeAssignmentCache = null;
                _takeoffResourceCache = null;
            }
        }

        /// <summary>
        /// Load all assignments of bridge to cache. 
        /// </summary>
        /// <param name="bridgeId">Bridge identifier.</param>
        public void LoadAssignmentsToCache(string bridgeId)
        {
            LoadAssignments(bridgeId);
        }

        /// <summary>
        /// Get used takeoff summary new method. 
        /// </summary>
        /// <param name="bridgeId">Bridge identifier.</param>
        public IEnumerable<UsedTkoSummary> GetPrimaryTkoUsedSummary(string bridgeId)
        {
            var lstTkoSummary = new List<UsedTkoSummary>();

            LoadAssignments(bridgeId);
            // Enumerates the index outside the lock, after LoadAssignments has ensured it is
            // filled.
            foreach (var lstUsedResources in _takeoffResourceCache.Values)
            {
                foreach (var item in lstUsedResources)
                {
                    if (item.IsPrimaryTko)
                    {
                        lstTkoSummary.Add(item);
                    }
                }
            }

            // The same takeoff and resource can appear in several rows, one per assignment.
            // UsedTkoSummaryComparer decides which of them count as duplicates.
            return lstTkoSummary.Distinct(new UsedTkoSummaryComparer());
        }

        /// <summary>
        /// Get used takeoff summary new method. 
        /// </summary>
        /// <param name="bridgeId">Bridge identifier.</param>
        public IEnumerable<UsedTkoSummary> GetSecondaryTkoUsedSummary(string bridgeId)
        {
            var lstTkoSummary = new List<UsedTkoSummary>();

            LoadAssignments(bridgeId);
            foreach (var lstUsedResources in _takeoffResourceCache.Values)
            {
                foreach (var item in lstUsedResources)
                {
                    if (item.IsSecondaryTko)
                    {
                        lstTkoSummary.Add(item);
                    }
                }
            }

            // Same as the primary query, for rows whose IsPrimaryTko was false.
            return lstTkoSummary.Distinct(new UsedTkoSummaryComparer());
        }

        /// <summary>
        /// Get bridge assignment summary. 
        /// </summary>
        /// <param name="bridgeId">Bridge id.</param>
        /// <param name="assignmentId">Assignment id.</param>
        /// <returns>Summary collection.</returns>
        public IEnumerable<BridgeAssignmentSummary> GetCurrentBridgeAssignmentSummary(string bridgeId, string assignmentId = "")
        {
            LoadAssignments(bridgeId);
            if (!string.IsNullOrEmpty(assignmentId))
            {
                // A deferred query over the live dictionary, yielding zero or one summary.
                return _bridgeAssignmentCache.Where(a => a.Key == assignmentId).Select(item => item.Value);
            }

            // Values is a live view of the dictionary, not a copy.
            return _bridgeAssignmentCache.Values;
        }

        /// <summary>
        /// Load assignments for bridge. 
        /// </summary>
        /// <param name="bridgeId">Bridge id.</param>
        private void LoadAssignments(string bridgeId)
        {

                lock (_syncRoot)
                {
                    if (_bridgeAssignmentCache == null)
                    {
                        _bridgeAssignmentCache = new Dictionary<string, BridgeAssignmentSummary>();
                  
                    }

                    if (_takeoffResourceCache == null)
                    {
                        _takeoffResourceCache = new Dictionary<string, List<UsedTkoSummary>>();

                    }


                    // Loads only when no summary is cached. With zero stored assignments the cache
                    // stays empty, so every later call queries storage again.
                    if (!_bridgeAssignmentCache.Any())
                    {
                        var skip = 0;
                        var take = 100;
                        var count = 0;
                        var assignmentBlobCollection = _bridgeDataHandler.GetAllBridgeAssignmentBlobCollection(bridgeId);
                        count = assignmentBlobCollection.Count();

                        var blobReader = new BlobReader();
                        var bridgeAssignmentSummaryList = new List<BridgeAssignmentSummary>(count);
                        // Batch offsets are skip*take. With 250 blobs, batches start at 0, 100 and
                        // 200, then 300 < 250 fails. The skip == 0 term runs one pass even when
                        // count is 0.
                        while (skip == 0 || skip * take < count)
                        {
                            if (_bridgeClosed) break;
                            var blobBatch = assignmentBlobCollection.Skip(skip * take).Take(take);
                            foreach (var ctBlob in blobBatch)
                            {
                                var assignment = new BridgeAssignment();
                                blobReader.Read(assignment, ctBlob);
                                ctBlob.Clear();
                                var bridgeAssignmentSummary = _bridgeDataHandler.GetBridgeAssignmentSummary(assignment, false);
                                bridgeAssignmentSummaryList.Add(bridgeAssignmentSummary);

                                // Takeoff rows are indexed as each blob is read, while summaries
                                // reach the assignment cache only after the whole loop.
                                UpdateTkoResourceCache(bridgeAssignmentSummary);
                                // Stops without filling the assignment cache if the bridge closed
                                // or changed; takeoff rows already added are dropped.
                                if (_bridgeClosed || (BridgeContext.Instance.Bridge != null && BridgeContext.Instance.Bridge.BridgeId != bridgeId))
                                {
                                    _takeoffResourceCache = new Dictionary<string, List<UsedTkoSummary>>();
                                    return;
                                }
                                if (AssignmentLoadingEventPipe != null)
                                    AssignmentLoadingEventPipe(bridgeAssignmentSummaryList.Count, count);
                            }

                            skip++;

                        }

                        assignmentBlobCollection = null;
                        blobReader = null;
                        // An abort inside the blob loop returns before this point and leaves the
                        // assignment cache empty. The _bridgeClosed break at the top of a batch,
                        // however, still publishes the summaries read so far. A repeated
                        // AssignmentId makes ToDictionary throw.
                        _bridgeAssignmentCache = bridgeAssignmentSummaryList.ToDictionary(x => x.AssignmentId, x => x);
                        bridgeAssignmentSummaryList = null;
                    }
                }
          
        }

        /// <summary>
        /// Get Takeoff used summary.
        /// </summary>
        /// <param name="bridgeId">Bridge identifier.</param>
        /// <param name="takeoffSystemId">Takeoff System Id.</param>
        /// <param name="takeoffProjectId">Takeoff Project Id.</param>
        /// <param name="takeoffType">Takeoff Object Type.</param>
        /// <param name="tkoId">Takeoff Id.</param>
        public IEnumerable<UsedTkoSummary> GetTkoUsedSummary(string bridgeId, string takeoffSystemId, string takeoffProjectId, string takeoffType, string tkoId)
        {
            // Doesn't trigger a load, so before the index is filled every lookup returns null.
            if (_takeoffResourceCache == null)
            {
                _takeoffResourceCache = new Dictionary<string, List<UsedTkoSummary>>();
            }
            tkoId = TkoKey(takeoffSystemId, takeoffProjectId, takeoffType, tkoId);
            // Returns null when the takeoff has no rows; otherwise it returns the stored list
            // itself.
            if (!_takeoffResourceCache.ContainsKey(tkoId)) return null;
            return _takeoffResourceCache[tkoId];
        }

        /// <summary>
        /// Remove takeoff from bridge entirely if not used by assignment. 
        /// </summary>
        /// <param name="tkoCollection">Takeoff object collection.</param>
        /// <param name="assignmentId">Assignment id.</param>
        public void RemoveTko(IEnumerable<BridgeAssignmentTakeoffObject> tkoCollection, string assignmentId)
        {
            // Null or empty input does nothing.
            if (tkoCollection == null || !tkoCollection.Any()) return;
            lock (_syncRoot)
            {
                if (_takeoffResourceCache == null) return;
                foreach (var tko in tkoCollection)
                {
                    var category = TkoKey(tko.TkoSystemId, tko.TkoProjectId, tko.TkoTypeId, tko.TkoId);
                    if (_takeoffResourceCache.ContainsKey(category))
                    {
                        var lstUsedNodes = _takeoffResourceCache[category];
                        // The key remains even when its list becomes empty. Because a new list
                        // replaces the old one, a list returned earlier by GetTkoUsedSummary keeps
                        // its rows.
                        _takeoffResourceCache[category] = lstUsedNodes.Where(a => a.AssignmentId != assignmentId).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Each part is prefixed with its length, so different splits can't collide. For the first
        /// two parts, ("1","23") gives "1:12:23" while ("12","3") gives "2:121:3". A null part
        /// formats as "" and becomes "0:".
        /// </summary>
        internal static string TkoKey(object systemId, object projectId, object typeId, object tkoId)
        {
            var parts = new[] { $"{systemId}", $"{projectId}", $"{typeId}", $"{tkoId}" };
            return string.Join("", parts.Select(p => $"{p.Length}:{p}"));
        }
        #endregion
    }
}
