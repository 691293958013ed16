/*
 * Keeps takeoff objects' used-assignment counts in step with an estimate's assignments, and
 * decides which takeoff objects count as used under the bridge's assignment history records.
 * RefreshAssignmentCountFromEstimate loads an estimate and collects takeoff objects from the
 * estimate's own assignments and from each bridge's assignment summaries. It first clears counts
 * per system and project group through the private ClearTkoAssignmentCount, then counts again only
 * the objects that pass FilterUsedTakeoffObjects. GetUsedTakeoffObjects applies the same history
 * rule to the current bridge in BridgeContext and sets each object's UsedCount. The linking
 * methods match secondary measurements to a primary one either by description or by a WBS
 * variable, as user settings choose.
 */
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.TakeoffInterface;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Infrastructure.Settings;
using System.Threading.Tasks;

namespace renlaVio.Bridge.Core.Services
{
    /// <summary>
    /// MEF shares one instance, and its only field is the injected data service, so calls share
    /// state only through the takeoff engines, BridgeContext and the settings.
    /// </summary>
    [Export(typeof(IAssignmentHistoryService))]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
    public class AssignmentHistoryService : IAssignmentHistoryService
    {
        /// <summary>
        /// Source of bridge summaries, assignment summaries, assignment history records and
        /// used-takeoff summaries.
        /// </summary>
        private readonly IBridgeDataService _bridgeDataService;

        [ImportingConstructor]
        public AssignmentHistoryService(IBridgeDataService bridgeDataService)
        {
            this._bridgeDataService = bridgeDataService;
        }

        /// <summary>
        /// A null or empty list returns at once, and nothing happens when the license manager does
        /// not register the project's takeoff system.
        /// </summary>
        public async Task ClearAllAssignmentCount(List<BridgrenlaVioProject> tkoProjectCollection)
        {
            if (tkoProjectCollection == null || !tkoProjectCollection.Any())
            {
                return;
            }

            SbLicenseManager licManager = ServiceLocatorHelper.Instance.LicenseManager;

            // Only the first project is read; any other entries in the list are ignored.
            var tkoProject = tkoProjectCollection.First();

            if (licManager.IsTakeoffInterfaceRegistered(tkoProject.TkoSystemId))
            {
                // The engine calls run on a worker thread in a fixed order: load the project,
                // clear its counts, then refresh it.
                await Task.Run(() =>
                {
                    ITakeoffProjectContext tkoEngine = ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetTakeoffEngine(tkoProject.TkoSystemId);
                    tkoEngine.LoadTkoProject(tkoProject.TkoProjectId);
                    tkoEngine.ClearAssignmentCount(tkoProject.TkoProjectId);
                    tkoEngine.RefreshProject(tkoProject.TkoProjectId);
                });
            }
        }

        /// <summary>
        /// The batch is opened on the project's own TakeoffProjectContext, but each update goes
        /// through the engine that the factory returns for the same system id, with that batch
        /// object passed in.
        /// </summary>
        public async Task ClearTkoAssignmentCount(BridgrenlaVioProject tkoProject, List<string> tkoIdCollection)
        {
            ITakeoffEngineFactory tkoFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
            ITakeoffProjectContext tkoEngine = tkoFactory.GetTakeoffEngine(tkoProject.TkoSystemId);
            // The batch object may be null; the finally block ends it only when it is not, and it
            // does so even if an update throws.
            var etkoObj = tkoProject.TakeoffProjectContext.StartBatchOperation();

            try
            {
                if (tkoIdCollection.Any())
                {
                    await Task.Run(() =>
                    {
                        // Each id gets the same pair. It is 0 and 1 by default and -1 and 0 for
                        // "Naviswork" and "AsTOCtx". For example, system "renlaVio" passes (0, 1)
                        // for every id, and "Naviswork" passes (-1, 0).
                        short minus = 0;
                        short plus = 1;

                        if (tkoProject.TkoSystemId == "Naviswork")
                        {
                            minus = -1;
                            plus = 0;
                        }
                        else if (tkoProject.TkoSystemId == "AsTOCtx")
                        {
                            minus = -1;
                            plus = 0;
                        }

                        foreach (var tkoId in tkoIdCollection)
                        {
                            tkoEngine.UpdateUsedTakeOffObjectCount(etkoObj, tkoId, minus, plus);
                        }

                        // UpdateUsedComplete is called once after all ids, and only when the list
                        // had at least one id.
                        tkoEngine.UpdateUsedComplete();
                    });
                }

                // The refresh runs even when the id list is empty.
                tkoEngine.RefreshProject(tkoProject.TkoProjectId);
            }
            finally
            {
                if (etkoObj != null)
                {
                    tkoProject.TakeoffProjectContext.EndBatchOperation(etkoObj);
                }
            }
        }

        /// <summary>
        /// This matches the public overload but takes plain ids and starts the batch on the engine
        /// itself. The clear pass of RefreshAssignmentCountFromEstimate uses it for each group.
        /// </summary>
        private async Task ClearTkoAssignmentCount(string tkoSystemId, string tkoProjectId, List<string> tkoIdCollection)
        {
            ITakeoffEngineFactory tkoFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
            ITakeoffProjectContext tkoEngine = tkoFactory.GetTakeoffEngine(tkoSystemId);
            var etkoObj = tkoEngine.StartBatchOperation();
            try
            {
                if (tkoIdCollection.Any())
                {
                    await Task.Run(() =>
                    {
                        short minus = 0;
                        short plus = 1;

                        if (tkoSystemId == "Naviswork")
                        {
                            minus = -1;
                            plus = 0;
                        }
                        else if (tkoSystemId == "AsTOCtx")
                        {
                            minus = -1;
                            plus = 0;
                        }

                        foreach (var tkoId in tkoIdCollection)
                        {
                            tkoEngine.UpdateUsedTakeOffObjectCount(etkoObj, tkoId, minus, plus);
                        }

                        tkoEngine.UpdateUsedComplete();
                    });
                }

                tkoEngine.RefreshProject(tkoProjectId);
            }
            finally
            {
                if (etkoObj != null)
                {
                    tkoEngine.EndBatchOperation(etkoObj);
                }
            }
        }

        /// <summary>
        /// Returns one project entry per distinct system and project pair that was cleared. If the
        /// estimate fails to load, it returns an empty list and does no engine work. The msg and
        /// isSived outputs are not read afterwards.
        /// </summary>
        public async Task<List<BridgrenlaVioProject>> RefreshAssignmentCountFromEstimate(string estimateId)
        {
            string msg = string.Empty;
            bool isSived = false;

            ITakeoffEngineFactory tkoFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
            ITakeoffProjectContext tkoEngine = null;
            List<BridgrenlaVioProject> tkoProjectCollection = new List<BridgrenlaVioProject>();

            // The estimating engine is looked up by the key "SAGESQL" through
            // ServiceLocator.Current, while the takeoff factory comes from ServiceLocatorHelper.
            IEstimateContext estimateContext = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>().GetEstimatingEngine("SAGESQL");
            if (estimateContext.Load(estimateId, out msg, out isSived))
            {
                Dictionary<BridgeSummary, List<BridgeAssignmentSummary>> bridgeAssignmentCollection = new Dictionary<BridgeSummary, List<BridgeAssignmentSummary>>();
                List<BridgeAssignmentTakeoffObjectSummary> tkoObjectCollection = new List<BridgeAssignmentTakeoffObjectSummary>();

                // Assignments tagged "renlaVio" come from the estimate itself, while bridge ids
                // are resolved to summaries below.
                ICollection<string> bridgeCollection = estimateContext.GetAllBridgeProjects();
                var tkoSageCollection = estimateContext.GetAllTkoAssignments("renlaVio");

                foreach (var bridgeId in bridgeCollection)
                {
                    var bridge = _bridgeDataService.GetBridgeSummaryFromRecordId(bridgeId, ServiceLocatorHelper.Instance.EstimatingEngineFactory.MultipleEstSourceExists, true);

                    // A bridge id that resolves to null is skipped, so its assignments are neither
                    // cleared nor counted again.
                    if (bridge != null)
                    {
                        var assignments = _bridgeDataService.GetBridgeAssignmentSummaryCollection(bridge.BridgeId).ToList();
                        bridgeAssignmentCollection.Add(bridge, assignments);
                        // Every takeoff object of every assignment is gathered for clearing,
                        // whatever the history records say.
                        tkoObjectCollection.AddRange(assignments.SelectMany(a => a.TakeoffObjectCollection));
                    }
                }

                // The clear list holds every object found, while the load list holds the
                // estimate's own objects plus only those bridge objects that pass the history
                // filter.
                var tkoToBeClearedCollection = new List<BridgeAssignmentTakeoffObjectUpdateInfo>();
                var tkoToBeLoadedCollection = new List<BridgeAssignmentTakeoffObjectUpdateInfo>();

                if (tkoSageCollection != null && tkoSageCollection.Any())
                {
                    // The estimate's own takeoff assignments are always tagged with system
                    // "renlaVio". They go into both lists, so each one is cleared first and then
                    // counted again in the update pass.
                    tkoToBeClearedCollection.AddRange(tkoSageCollection.Select(tko => new BridgeAssignmentTakeoffObjectUpdateInfo { TkoSystemId = "renlaVio", TkoProjectId = tko.TkoProjectId, TkoId = tko.TkoId }));
                    tkoToBeLoadedCollection.AddRange(tkoSageCollection.Select(tko => new BridgeAssignmentTakeoffObjectUpdateInfo { TkoSystemId = "renlaVio", TkoProjectId = tko.TkoProjectId, TkoId = tko.TkoId }));
                }

                // For example, if a bridge has objects A and B and only A passes
                // FilterUsedTakeoffObjects, both are cleared but only A is counted again, so B's
                // count stays cleared.
                if (tkoObjectCollection.Any())
                {
                    tkoToBeClearedCollection.AddRange(tkoObjectCollection.Select(tko => new BridgeAssignmentTakeoffObjectUpdateInfo { TkoSystemId = tko.TkoSystemId, TkoProjectId = tko.TkoProjectId, TkoId = tko.TkoId }));

                    foreach (var item in bridgeAssignmentCollection)
                    {
                        var bridge = item.Key;
                        var assignments = item.Value;

                        var usedTkoFilteredCollection = FilterUsedTakeoffObjects(bridge, assignments);
                        tkoToBeLoadedCollection.AddRange(usedTkoFilteredCollection.Select(tko => new BridgeAssignmentTakeoffObjectUpdateInfo { TkoSystemId = tko.TkoSystemId, TkoProjectId = tko.TkoProjectId, TkoId = tko.TkoId }));
                    }
                }

                // The group key keeps the system id as given but lowercases the project id, so
                // "Proj1" and "PROJ1" merge into one group whose project id is "proj1". Ids are
                // not deduplicated within a group.
                var tkoSystemIdProjectIdGroup = tkoToBeClearedCollection.GroupBy(tko => new { tko.TkoSystemId, TkoProjectId = tko.TkoProjectId.ToLower() }).Select(group => new { group.Key.TkoSystemId, group.Key.TkoProjectId, TkoIdCollection = group.Select(tko => tko.TkoId).ToList() }).ToList();

                // The load list is built only from entries that are also in the clear list, so
                // every update group has a matching clear group.
                var tkoSystemIdProjectIdGroupForUpdateAction = tkoToBeLoadedCollection.GroupBy(tko => new { tko.TkoSystemId, TkoProjectId = tko.TkoProjectId.ToLower() }).Select(group => new { group.Key.TkoSystemId, group.Key.TkoProjectId, TkoIdCollection = group.Select(tko => tko.TkoId).ToList() }).ToList();

                // Groups are cleared one at a time. Each adds its project to the returned list
                // unless that list already holds the pair, compared ignoring case, and then loads
                // the project before clearing.
                foreach (var grp in tkoSystemIdProjectIdGroup)
                {
                    if (!tkoProjectCollection.Any(a =>
                        string.Equals(a.TkoSystemId, grp.TkoSystemId, StringComparison.CurrentCultureIgnoreCase) &&
                        string.Equals(a.TkoProjectId, grp.TkoProjectId, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        tkoProjectCollection.Add(new BridgrenlaVioProject(false) { TkoProjectId = grp.TkoProjectId, TkoSystemId = grp.TkoSystemId });
                    }

                    // ClearTkoAssignmentCount asks the factory again for an engine with this same
                    // system id.
                    tkoEngine = tkoFactory.GetTakeoffEngine(grp.TkoSystemId);
                    tkoEngine.LoadTkoProject(grp.TkoProjectId);
                    await ClearTkoAssignmentCount(grp.TkoSystemId, grp.TkoProjectId, grp.TkoIdCollection);
                }

                // Update all
                await Task.Run(() =>
                {
                    // The update pass starts only after every clear has finished, and it runs all
                    // groups on one worker task in order. Each id occurrence gets (1, 0), so an id
                    // listed twice in a group is updated twice.
                    foreach (var grp in tkoSystemIdProjectIdGroupForUpdateAction)
                    {
                        var groupTkoEngine = tkoFactory.GetTakeoffEngine(grp.TkoSystemId);
                        groupTkoEngine.LoadTkoProject(grp.TkoProjectId);
                        var etkoObj = groupTkoEngine.StartBatchOperation();
                        try
                        {
                            foreach (var tkoId in grp.TkoIdCollection)
                            {
                                groupTkoEngine.UpdateUsedTakeOffObjectCount(etkoObj, tkoId, 1, 0);
                            }

                            // A group built by GroupBy always holds at least one id, so this check
                            // is true for every group here.
                            if (grp.TkoIdCollection.Any())
                            {
                                groupTkoEngine.UpdateUsedComplete();
                                groupTkoEngine.RefreshProject(grp.TkoProjectId);
                            }
                        }
                        finally
                        {
                            if (etkoObj != null)
                            {
                                groupTkoEngine.EndBatchOperation(etkoObj);
                            }
                        }
                    }
                });
            }

            // The list holds one entry per clear group, using the lowercased project id taken from
            // the group key.
            return tkoProjectCollection;
        }

        /// <summary>
        /// Keeps an object when its system and type have no history records in the bridge's
        /// catalog, or when every record is matched by a primary usage with the same resource id
        /// and resource type. A usage map built from the assignments' resources comes first,
        /// followed by one history lookup per system and type.
        /// </summary>
        private IEnumerable<BridgeAssignmentTakeoffObjectSummary> FilterUsedTakeoffObjects(BridgeSummary bridge, IEnumerable<BridgeAssignmentSummary> assignments)
        {
            // The sequence is lazy and is enumerated again by Any and by the GroupBy below.
            var tkoCollection = assignments.SelectMany(a => a.TakeoffObjectCollection);

            var takeOffFilteredCollection = new List<BridgeAssignmentTakeoffObjectSummary>();

            if (tkoCollection == null || !tkoCollection.Any())
            {
                return takeOffFilteredCollection;
            }

            var usedTkoCollection = new Dictionary<string, List<UsedTkoSummary>>();

            foreach (var assignment in assignments)
            {
                foreach (var tko in assignment.TakeoffObjectCollection)
                {
                    // This key is built like tkoKey below and the used-takeoff cache's keys.
                    var keyTko = BridgeAssignmentCacheService.TkoKey(tko.TkoSystemId, tko.TkoProjectId, tko.TkoTypeId, tko.TkoId);

                    foreach (var resource in assignment.ResourceCollection)
                    {
                        // Each object and resource pair gets one entry, so an object in an
                        // assignment with three resources gets three. An assignment with no
                        // resources adds none, and its objects then pass only when no history
                        // records exist.
                        UsedTkoSummary newTko = new UsedTkoSummary(tko.TkoSystemId,
                                                                   tko.TkoProjectId,
                                                                   tko.TkoTypeId,
                                                                   tko.TkoId,
                                                                   resource.ResourceType,
                                                                   resource.ResourceId);
                        newTko.IsPrimaryTko = tko.IsPrimaryTko;
                        // An entry is marked secondary exactly when it is not primary.
                        newTko.IsSecondaryTko = !tko.IsPrimaryTko;
                        newTko.AssignmentId = assignment.AssignmentId;
                        if (usedTkoCollection.ContainsKey(keyTko))
                        {
                            usedTkoCollection[keyTko].Add(newTko);
                        }
                        else
                        {
                            usedTkoCollection.Add(keyTko, new List<UsedTkoSummary> { newTko });
                        }
                    }
                }
            }

            // Objects are grouped by system and type so that history records are fetched once per
            // group. For example, five objects of two types in one system lead to two lookups.
            foreach (var tkoTypeGroup in tkoCollection.GroupBy(tko => new { tko.TkoSystemId, tko.TkoTypeId }).Select(tkoObject => new { tkoObject.Key.TkoSystemId, tkoObject.Key.TkoTypeId, TkoIdCollection = tkoObject.Select(a => a).ToList() }).ToList())
            {
                // The records come from the bridge's history catalog and its estimating system id.
                var assignmentHistoryRecordCollection = _bridgeDataService.GetAssignmentHistoryRecords(bridge.AssignmentHistoryCatalogId, bridge.EstSystemId, tkoTypeGroup.TkoSystemId, tkoTypeGroup.TkoTypeId);

                foreach (var item in tkoTypeGroup.TkoIdCollection)
                {
                    var tkoKey = BridgeAssignmentCacheService.TkoKey(item.TkoSystemId, item.TkoProjectId, item.TkoTypeId, item.TkoId);
                    var usedTkoSummaryCollection = new List<UsedTkoSummary>();
                    // An object with no usage entries keeps an empty list, and it then fails the
                    // All test whenever there are records.
                    if (usedTkoCollection.ContainsKey(tkoKey))
                    {
                        usedTkoSummaryCollection = usedTkoCollection[tkoKey];
                    }

                    if (!assignmentHistoryRecordCollection.Any())
                    {
                        takeOffFilteredCollection.Add(item);
                    }
                    else if (assignmentHistoryRecordCollection.All(a => usedTkoSummaryCollection.Any(b => b.IsPrimaryTko && b.ResourceId == a.EstResourceId && b.ResourceType == a.EstResourceType)))
                    {
                        takeOffFilteredCollection.Add(item);
                    }
                }
            }

            return takeOffFilteredCollection;
        }

        /// <summary>
        /// Works like FilterUsedTakeoffObjects but for the bridge in BridgeContext, reading used
        /// summaries per object from the data service. It changes the input objects' UsedCount and
        /// returns every input object in input order, with none dropped.
        /// </summary>
        public IEnumerable<BridgeAssignmentTakeoffObject> GetUsedTakeoffObjects(IEnumerable<BridgeAssignmentTakeoffObject> takeoffObjectCollection)
        {
            var takeOffFilteredCollection = new List<BridgeAssignmentTakeoffObject>();

            if (takeoffObjectCollection == null || !takeoffObjectCollection.Any())
            {
                return takeOffFilteredCollection;
            }

            // The cache is keyed by system and type, so history records are fetched once per pair
            // within one call.
            var assignmentHistoryRecordsTypeCollection = new Dictionary<Tuple<string, string>, List<AssignmentHistory>>();
            foreach (BridgeAssignmentTakeoffObject item in takeoffObjectCollection)
            {
                var assignmentHistoryRecords = new List<AssignmentHistory>();
                var historyKey = Tuple.Create(item.TkoSystemId, item.TkoTypeId);
                if (assignmentHistoryRecordsTypeCollection.ContainsKey(historyKey))
                {
                    assignmentHistoryRecords = assignmentHistoryRecordsTypeCollection[historyKey];
                }
                else
                {
                    //Get current assignment history records
                    assignmentHistoryRecords = _bridgeDataService.GetAssignmentHistoryRecords(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, BridgeContext.Instance.Bridge.Estimate.EstSystemId, item.TkoSystemId, item.TkoTypeId).ToList() ?? new List<AssignmentHistory>();
                    assignmentHistoryRecordsTypeCollection.Add(historyKey, assignmentHistoryRecords);
                }

                // Usage is looked up by the current bridge id and the object's full identity, and
                // a null result becomes an empty list.
                var usedTkoSummaryCollection = _bridgeDataService.GetTkoUsedSummary(BridgeContext.Instance.Bridge.BridgeId, item.TkoSystemId, item.TkoProjectId, item.TkoTypeId, item.TkoId) ?? new List<UsedTkoSummary>();

                //Set UsedCount here as multiple assignment can occur assignment using different resource type
                //Distinct with assignmentId
                item.UsedCount = Convert.ToInt16(usedTkoSummaryCollection.Select(a => a.AssignmentId).Distinct().Count());

                if (!assignmentHistoryRecords.Any())
                {
                    takeOffFilteredCollection.Add(item);
                }
                else if (assignmentHistoryRecords.All(a => usedTkoSummaryCollection.Any(b => b.IsPrimaryTko && b.ResourceId == a.EstResourceId && b.ResourceType == a.EstResourceType)))
                {
                    takeOffFilteredCollection.Add(item);
                }
                else
                {
                    // An object that fails the history rule is still returned, but with a zero
                    // count.
                    item.UsedCount = 0;
                    takeOffFilteredCollection.Add(item);
                }
            }
            return takeOffFilteredCollection;
        }

        /// <summary>
        /// Returns an empty list when auto-assign is off. Description linking takes precedence:
        /// when it is on, WBS linking is never checked. reloadTko defaults to true, so objects are
        /// reloaded on every call unless the caller passes false.
        /// </summary>
        public List<BridgeAssignmentTakeoffObject> GetLinkedSecondaryMeasurements(BridgeAssignmentTakeoffObject primaryTko, List<BridgeAssignmentTakeoffObject> unusedSecondaryTkoCollection, bool reloadTko = true)
        {
            var linkedTkoCollection = new List<BridgeAssignmentTakeoffObject>();
            var bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;

            if (!bridgeSettings.User.AssignmentPreference.AutoAssignSecondaryMeasurements)
            {
                return new List<BridgeAssignmentTakeoffObject>();
            }

            if (bridgeSettings.User.AssignmentPreference.LinkSecondaryMeasurementUsingDesc)
            {
                string primaryMeasurementDescription = string.Empty;
                if (primaryTko != null && !string.IsNullOrEmpty(primaryTko.OriginalDescription))
                {
                    primaryMeasurementDescription = primaryTko.OriginalDescription;
                }

                // An empty primary description falls through to the final return of an empty list.
                if (!string.IsNullOrEmpty(primaryMeasurementDescription))
                {
                    // Descriptions are compared with exact, case-sensitive equality, and
                    // secondaries with an empty description never match.
                    return unusedSecondaryTkoCollection.Where(a => (!string.IsNullOrEmpty(a.OriginalDescription) && primaryMeasurementDescription == a.OriginalDescription)).ToList();
                }
            }
            else if (bridgeSettings.User.AssignmentPreference.LinkSecondaryMeasurementUsingWbsCode)
            {
                string wbsCode = bridgeSettings.User.AssignmentPreference.WbsCodeForSecondaryMeasurementLink;

                if (primaryTko != null)
                {
                    bool status = false;
                    // The primary's load status is not checked; its variable is read either way.
                    if (!primaryTko.IsLoaded || reloadTko)
                    {
                        primaryTko.LoadTakeoffObject(out status);
                    }

                    string primaryMeasurementVariableValue = primaryTko.GetVariableValue(wbsCode);

                    if (!string.IsNullOrEmpty(primaryMeasurementVariableValue))
                    {
                        foreach (var tko in unusedSecondaryTkoCollection)
                        {
                            // Secondaries without a project context are skipped. status starts
                            // true so that an object already loaded, with reloadTko false, still
                            // counts.
                            if (tko.TkoProject != null && tko.TkoProject.TakeoffProjectContext != null)
                            {
                                status = true;
                                BridgeAssignmentTakeoffObject tkoObject = tko;
                                if (!tkoObject.IsLoaded || reloadTko)
                                {
                                    tkoObject.LoadTakeoffObject(out status);
                                }
                                // The variable named by the WBS setting must equal the primary's
                                // value exactly and case-sensitively.
                                if (status && tkoObject.GetVariableValue(wbsCode) == primaryMeasurementVariableValue)
                                {
                                    linkedTkoCollection.Add(tkoObject);
                                }
                            }
                        }
                    }
                }
            }

            return linkedTkoCollection;
        }

        /// <summary>
        /// This is the pairwise form of GetLinkedSecondaryMeasurements, but it loads objects only
        /// when they are not already loaded. In description mode it compares the descriptions
        /// directly, so two empty descriptions count as linked here.
        /// </summary>
        public bool IsMeasurementLinked(BridgeAssignmentTakeoffObject primaryTko, BridgeAssignmentTakeoffObject secondaryTko)
        {
            var bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;

            if (!bridgeSettings.User.AssignmentPreference.AutoAssignSecondaryMeasurements)
            {
                return false;
            }

            if (bridgeSettings.User.AssignmentPreference.LinkSecondaryMeasurementUsingDesc)
            {
                return (primaryTko.OriginalDescription == secondaryTko.OriginalDescription);
            }
            else if (bridgeSettings.User.AssignmentPreference.LinkSecondaryMeasurementUsingWbsCode)
            {
                string wbsCode = bridgeSettings.User.AssignmentPreference.WbsCodeForSecondaryMeasurementLink;

                if (primaryTko != null)
                {
                    bool status = false;
                    if (!primaryTko.IsLoaded)
                    {
                        primaryTko.LoadTakeoffObject(out status);
                    }

                    string primaryMeasurementVariableValue = primaryTko.GetVariableValue(wbsCode);

                    if (!string.IsNullOrEmpty(primaryMeasurementVariableValue))
                    {
                        if (secondaryTko.TkoProject != null && secondaryTko.TkoProject.TakeoffProjectContext != null)
                        {
                            // As in GetLinkedSecondaryMeasurements, an already loaded secondary is
                            // treated as loaded successfully.
                            status = true;
                            if (!secondaryTko.IsLoaded)
                            {
                                secondaryTko.LoadTakeoffObject(out status);
                            }

                            return (status && secondaryTko.GetVariableValue(wbsCode) == primaryMeasurementVariableValue);
                        }
                    }
                }
            }

            return false;
        }
    }
}
