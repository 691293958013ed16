using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Core.Services
{
    /// <summary>
    /// Shared MEF part, so every importer sees the same caches. Nothing here is locked, so callers
    /// are expected to use it from one thread at a time.
    /// </summary>
    [Export(typeof(IEstimateCacheService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class EstimateCacheService : IEstimateCacheService
    {
        private readonly ITakeoffEngineFactory _takeoffEngineFactory;

        private readonly IBridgeDataService _bridgeDataService;

        private readonly IMessageBusService _messageBusService;

        /// <summary>
        /// Keyed by TkoId. Built once per load and then trimmed as ids are reported used, so it
        /// only shrinks until a forced reload or a clear.
        /// </summary>
        private Dictionary<string, BridgeAssignmentTakeoffObject> _unusedPrimaryTkoCollection;

        private Dictionary<string, BridgeAssignmentTakeoffObject> _unusedSecondaryTkoCollection;

        /// <summary>
        /// Lookups by id are kept across calls and dropped only by ClearTkoCollectionCache.
        /// </summary>
        private Dictionary<string, BridgeAssignmentTakeoffObject> _tkoCollection;

        private readonly List<ResourceCache> _resourceCacheCollection;

        /// <summary>
        /// Maps an estimate resource id to whether the estimate still has that resource. It is kept
        /// across history reloads and reset only with the resource cache.
        /// </summary>
        private Dictionary<string, Boolean> _resourceAvailabilityList;

        /// <summary>
        /// Null means "not loaded". GetCurrentAssignmentHistoryRecords reloads it on the next call,
        /// and SaveAssignmentHistoryRecord skips updates while it is null.
        /// </summary>
        private List<AssignmentHistorySummary> _assignmentHistoryCollection;

        /// <summary>
        /// Index n gives the suffix for the nth secondary variable request: 0 gives "a", 25 gives
        /// "z", 26 gives "aa", 701 gives "zz".
        /// </summary>
        private List<String> _alphaCollection = new List<String>();

        #region ctor

        /// <summary>
        /// The constructor takes no imports and pulls its services through ServiceLocatorHelper.
        /// The locator must therefore be set up before this part is first created.
        /// </summary>
        [ImportingConstructor]
        public EstimateCacheService()
        {
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _resourceCacheCollection = new List<ResourceCache>();
            _takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            // Any "AssignmentHistoryChanged" message drops the cached history, whatever its
            // boolean payload.
            _messageBusService.RegisterToReceiveMessages<Boolean>("AssignmentHistoryChanged", OnAssignmentHistoryChanged);

            // The generator yields only 26 + 26*26 = 702 strings, so Take(1000) returns all 702 of
            // them.
            _alphaCollection = GenerateAlphabetString().Take(1000).ToList();
        }
        #endregion

        #region IEstimateCacheService Implementation
        /// <summary>
        /// Adds the resource variable value.
        /// </summary>
        /// <param name="resourceIdCollection">The resource identifier collection.</param>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="value">The value.</param>
        public void AddResourceVariableValue(IEnumerable<String> resourceIdCollection, String variableName, String value)
        {
            if (resourceIdCollection == null)
                throw new ArgumentNullException("resourceIdCollection");

            if (variableName == null)
                throw new ArgumentNullException("variableName");

            if (value == null)
                throw new ArgumentNullException("value");

            // The sequence is materialised once so a lazy source is enumerated only a single time.
            resourceIdCollection = resourceIdCollection.ToList();

            foreach (var resourceId in resourceIdCollection)
            {
                // This is a linear search, so each id costs time in proportion to the number of
                // cached resources.
                var resourceCache = _resourceCacheCollection.FirstOrDefault(item => item.ResourceId == resourceId);
                if (resourceCache == null)
                {
                    resourceCache = new ResourceCache();
                    resourceCache.ResourceId = resourceId;
                    _resourceCacheCollection.Add(resourceCache);
                }

                // A repeated variable name overwrites the earlier value instead of throwing on a
                // duplicate key.
                if (resourceCache.ResourceVariableCollection.ContainsKey(variableName))
                {
                    resourceCache.ResourceVariableCollection[variableName] = value;
                    continue;
                }

                resourceCache.ResourceVariableCollection.Add(variableName, value);
            }
        }

        /// <summary>
        /// Clears the resource collection cache.
        /// </summary>
        public void ClearResourceCollectionCache()
        {
            _resourceCacheCollection.Clear();
            // Availability is tied to the resources, so it is dropped here. The next history load
            // then asks the estimate again.
            _resourceAvailabilityList = null;
        }

        /// <summary>
        /// Clears the assignment history cache.
        /// </summary>
        public void ClearAssignmentHistoryCache()
        {
            _assignmentHistoryCollection = null;
        }

        /// <summary>
        /// Clears the tko collection cache.
        /// </summary>
        public void ClearTkoCollectionCache()
        {
            _unusedPrimaryTkoCollection = null;
            _unusedSecondaryTkoCollection = null;
            _tkoCollection = null;
        }

        /// <summary>
        /// Retrieves the value for the resource variable.
        /// </summary>
        /// <param name="resourceIdCollection">The resource identifier collection. Value is retrieved using the latest id found in this collection.</param>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="value">The value.</param>
        /// <returns>True if the value is found. Otherwise returns false.</returns>
        public bool GetResourceVariableValue(IEnumerable<String> resourceIdCollection, string variableName, out string value)
        {
            if (resourceIdCollection == null)
                throw new ArgumentNullException("resourceIdCollection");

            if (variableName == null)
                throw new ArgumentNullException("variableName");

            // The out value is an empty string, never null, whenever the method returns false.
            value = String.Empty;

            if (!_resourceCacheCollection.Any())
                return false;

            // The last matching entry wins. Entries are appended in first-seen order of resource
            // ids, so the most recently created cache entry takes precedence, not the order of
            // resourceIdCollection.
            var resourceCache = _resourceCacheCollection.Where(resource => resourceIdCollection.Contains(resource.ResourceId) && resource.ResourceVariableCollection.ContainsKey(variableName)).LastOrDefault();
            if (resourceCache != null)
            {
                value = resourceCache.ResourceVariableCollection[variableName];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets all current assignments.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="estSystemId">The est system id.</param>
        /// <param name="tkoSystemId">The tko system id.</param>
        /// <returns></returns>
        public ICollection<AssignmentHistorySummary> GetCurrentAssignmentHistoryRecords(String catalogId, String estSystemId, String tkoSystemId)
        {
            if (_assignmentHistoryCollection == null)
            {
                _assignmentHistoryCollection = _bridgeDataService.GetAssignmentHistorySummaryCollection(catalogId, estSystemId, tkoSystemId, ResourceType.All, Common.AssignmentHistoryType.All).ToList();
                // When assembly takeoff is not supported, Assembly-type records are dropped.
                if (!BridgeContext.Instance.Bridge.Estimate.EstimateContext.IsAssemblyTakeoffSupported())
                {
                    _assignmentHistoryCollection = _assignmentHistoryCollection.Where(a => a.EstResourceType != ResourceType.Assembly).ToList();
                }

                var estimate = BridgeContext.Instance.Bridge.Estimate.EstimateContext;
                //For our history check we dont need the availability check to be too frequently updated.
                if (_resourceAvailabilityList == null)
                {
                    _resourceAvailabilityList = new Dictionary<string, bool>();
                }

                //Pull only available assignments.
                _assignmentHistoryCollection = new List<AssignmentHistorySummary>(_assignmentHistoryCollection.Where(record =>
                {
                    // Each resource is asked about once and the answer is reused. Repeated ids in
                    // the history skip the costly IsResourceAvailable call.
                    if (_resourceAvailabilityList.ContainsKey(record.EstResourceId))
                    {
                        return _resourceAvailabilityList[record.EstResourceId];
                    }
                    var found = estimate.IsResourceAvailable(record.EstResourceId, record.EstResourceType == ResourceType.Assembly);
                    _resourceAvailabilityList.Add(record.EstResourceId, found);
                    return found;
                }).ToList());
            }

            return _assignmentHistoryCollection;
        }

        /// <summary>
        /// Saves the assignment history record.
        /// </summary>
        /// <param name="assignmentHistory"></param>
        public void SaveAssignmentHistoryRecord(AssignmentHistory assignmentHistory)
        {
            // Nothing is cached, so there is nothing to update. The next load reads the stored
            // data instead.
            if (_assignmentHistoryCollection == null)
                return;

            var currentRecord = assignmentHistory.GetAssignmentHistorySummary();

            // A record counts as the same link when all five key fields match. The old entry is
            // replaced so at most one summary per key is held.
            var existingRecord = _assignmentHistoryCollection.FirstOrDefault(
                a =>
                    a.TakeoffSystemId == assignmentHistory.TakeoffSystemId &&
                    a.EstSystemId == assignmentHistory.EstSystemId &&
                    a.TakeoffObjectType == assignmentHistory.TakeoffObjectType &&
                    a.EstResourceType == assignmentHistory.EstResourceType &&
                    a.EstResourceId == assignmentHistory.EstResourceId);

            if (existingRecord != null)
            {
                _assignmentHistoryCollection.Remove(existingRecord);
            }

            _assignmentHistoryCollection.Add(currentRecord);
        }


        /// <summary>
        /// Gets all unused primary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <param name="reportProgres"></param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, bool forceNew, Action<Int32, int> reportProgres)
        {
            // The used-id list is also passed to the factory, but it is applied again below. On a
            // cached call the set must still drop ids used since it was loaded.
            if (_unusedPrimaryTkoCollection == null || forceNew)
            {
                _unusedPrimaryTkoCollection = new Dictionary<String, BridgeAssignmentTakeoffObject>();

                var primaryTkoObjectCollection = _takeoffEngineFactory.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId, reportProgres);
                foreach (var tko in primaryTkoObjectCollection)
                {
                    // Duplicate TkoIds from the factory are kept first-wins instead of throwing.
                    if (!_unusedPrimaryTkoCollection.ContainsKey(tko.TkoId))
                        _unusedPrimaryTkoCollection.Add(tko.TkoId, tko);
                }
            }

            foreach (var usedTkoId in usedTkoIdCollection)
            {
                if (_unusedPrimaryTkoCollection.ContainsKey(usedTkoId))
                    _unusedPrimaryTkoCollection.Remove(usedTkoId);
            }

            // This returns the dictionary's live Values view. Later calls that remove ids or
            // reload change what an earlier caller holds.
            return _unusedPrimaryTkoCollection.Values;
        }


        /// <summary>
        /// Gets all unused primary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <param name="reportProgres"></param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, String userId, bool forceNew, Action<Int32, int> reportProgres)
        {
            // The owner match ignores case. Filtering happens after the shared cache is trimmed,
            // so other users' objects stay cached.
            return GetAllUnusedPrimaryTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId, forceNew, reportProgres).Where(a => String.Equals(a.CreatedBy, userId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Gets all unused primary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, bool forceNew)
        {
            // This matches the progress-reporting overload, minus the progress callback passed to
            // the factory.
            if (_unusedPrimaryTkoCollection == null || forceNew)
            {
                _unusedPrimaryTkoCollection = new Dictionary<String, BridgeAssignmentTakeoffObject>();

                var primaryTkoObjectCollection = _takeoffEngineFactory.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId);
                foreach (var tko in primaryTkoObjectCollection)
                {
                    if (!_unusedPrimaryTkoCollection.ContainsKey(tko.TkoId))
                        _unusedPrimaryTkoCollection.Add(tko.TkoId, tko);
                }
            }

            foreach (var usedTkoId in usedTkoIdCollection)
            {
                if (_unusedPrimaryTkoCollection.ContainsKey(usedTkoId))
                    _unusedPrimaryTkoCollection.Remove(usedTkoId);
            }

            return _unusedPrimaryTkoCollection.Values;
        }


        /// <summary>
        /// Gets all unused primary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedPrimaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, String userId, bool forceNew)
        {
            return GetAllUnusedPrimaryTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId, forceNew).Where(a => String.Equals(a.CreatedBy, userId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Gets all unused secondary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <param name="reportProgres"></param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, bool forceNew, Action<Int32, int> reportProgres)
        {
            // Secondary objects have their own cache, separate from the primary one. Forcing a
            // reload of one leaves the other as it is.
            if (_unusedSecondaryTkoCollection == null || forceNew)
            {
                _unusedSecondaryTkoCollection = new Dictionary<String, BridgeAssignmentTakeoffObject>();

                var secondaryTkoObjectCollection = _takeoffEngineFactory.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId, reportProgres);
                foreach (var tko in secondaryTkoObjectCollection)
                {
                    if (!_unusedSecondaryTkoCollection.ContainsKey(tko.TkoId))
                        _unusedSecondaryTkoCollection.Add(tko.TkoId, tko);
                }
            }

            foreach (var usedTkoId in usedTkoIdCollection)
            {
                if (_unusedSecondaryTkoCollection.ContainsKey(usedTkoId))
                    _unusedSecondaryTkoCollection.Remove(usedTkoId);
            }

            return _unusedSecondaryTkoCollection.Values;
        }


        /// <summary>
        /// Gets all unused secondary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="reportProgres"></param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, String userId, bool forceNew, Action<Int32, int> reportProgres)
        {
            return GetAllUnusedSecondaryTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId, forceNew, reportProgres).Where(a => String.Equals(a.CreatedBy, userId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Gets all unused secondary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, bool forceNew)
        {
            if (_unusedSecondaryTkoCollection == null || forceNew)
            {
                _unusedSecondaryTkoCollection = new Dictionary<String, BridgeAssignmentTakeoffObject>();

                var secondaryTkoObjectCollection = _takeoffEngineFactory.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId);
                foreach (var tko in secondaryTkoObjectCollection)
                {
                    if (!_unusedSecondaryTkoCollection.ContainsKey(tko.TkoId))
                        _unusedSecondaryTkoCollection.Add(tko.TkoId, tko);
                }
            }

            foreach (var usedTkoId in usedTkoIdCollection)
            {
                if (_unusedSecondaryTkoCollection.ContainsKey(usedTkoId))
                    _unusedSecondaryTkoCollection.Remove(usedTkoId);
            }

            return _unusedSecondaryTkoCollection.Values;
        }


        /// <summary>
        /// Gets all unused secondary takeoff objects.
        /// </summary>
        /// <param name="tkoTypeIdCollection">The takeoff type identifier collection.</param>
        /// <param name="usedTkoIdCollection">The used takeoff identifier collection.</param>
        /// <param name="tkoProjectId">The takeoff project identifier.</param>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="forceNew">if set to <c>true</c> [force new].</param>
        /// <returns></returns>
        public ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedSecondaryTakeoffObjects(ICollection<String> tkoTypeIdCollection, ICollection<String> usedTkoIdCollection, String tkoProjectId, String tkoSystemId, String userId, bool forceNew)
        {
            return GetAllUnusedSecondaryTakeoffObjects(tkoTypeIdCollection, usedTkoIdCollection, tkoProjectId, tkoSystemId, forceNew).Where(a => String.Equals(a.CreatedBy, userId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Gets the takeoff object.
        /// </summary>
        /// <param name="tkoSystemId">The takeoff system identifier.</param>
        /// <param name="tkoId">The takeoff identifier.</param>
        /// <returns></returns>
        public BridgeAssignmentTakeoffObject GetTakeoffObject(String tkoSystemId, String tkoId)
        {
            if (_tkoCollection == null)
            {
                _tkoCollection = new Dictionary<string, BridgeAssignmentTakeoffObject>();
            }

            // Lookup is by tkoId alone. tkoSystemId is not part of the key, so the same id from
            // another system returns the cached object.
            if (_tkoCollection.ContainsKey(tkoId))
            {
                return _tkoCollection[tkoId];
            }

            var tko = _takeoffEngineFactory.GetTakeoffObject(tkoSystemId, tkoId);

            // A null result is not cached, so missing objects are looked up again on every call.
            if (tko != null && !_tkoCollection.ContainsKey(tko.TkoId))
                _tkoCollection.Add(tko.TkoId, tko);

            return tko;
        }

        private void OnAssignmentHistoryChanged(object sender, NotificationEventArgs<Boolean> e)
        {
            _assignmentHistoryCollection = null;
        }
        #endregion

        /// <summary>
        /// The count must be between 0 and 701. Outside that range, List indexing throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public String GetResourceVariableCodeSuffix(Int32 secondaryVariableRequestCount)  
        {
            return _alphaCollection[secondaryVariableRequestCount];
        }

        /// <summary>
        /// Yields the single letters a–z first, then the two-letter pairs aa–zz in order.
        /// </summary>
        IEnumerable<string> GenerateAlphabetString()
        {
            for (var i = 'a'; i <= 'z'; i++)
            {
                yield return new string(i, 1);
            }

            for (var i = 'a'; i <= 'z'; i++)
                for (var j = 'a'; j <= 'z'; j++)
                {
                    yield return new string(new[] { i, j });
                }
        }
    }
}
