using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Presentation.Services;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Used and unused takeoff objects of one takeoff project of the loaded bridge.
    /// </summary>
    public class TkoUsageSummary
    {
        public ICollection<UsedTkoSummary> UsedPrimaryTkoCollection { get; set; }
        public ICollection<BridgeAssignmentTakeoffObject> UnusedPrimaryTkoCollection { get; set; }
        public ICollection<BridgeAssignmentTakeoffObject> UnusedSecondaryTkoCollection { get; set; }
    }

    /// <summary>
    /// Finds the takeoff objects that automatic assignment can still use: the unused primary and
    /// secondary measurements of the takeoff types the assignment history maps, and the secondary
    /// measurements that go with a primary one.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AssignmentHelper
    {
        private readonly IBridgeDataService _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
        private readonly IEstimateCacheService _estimateCacheService = ServiceLocatorHelper.Instance.EstimateCacheService;

        /// <summary>
        /// Used primary measurements of the project, and the unused primary and secondary ones of
        /// the takeoff types that the current history catalog maps for the project's takeoff system.
        /// </summary>
        public TkoUsageSummary GetTkoUsageSummary(BridgrenlaVioProject tkoProject, IProgressManager progressManager)
        {
            var bridge = BridgeContext.Instance.Bridge;
            var history = ReadHistory(tkoProject, progressManager);
            var usedPrimary = _bridgeDataService.GetPrimaryTkoUsedSummary(bridge.BridgeId).Where(used => IsInProject(used, tkoProject)).ToList();
            var primaryTypes = history.Select(record => record.TakeoffObjectType).Distinct().ToList();
            return new TkoUsageSummary
            {
                UsedPrimaryTkoCollection = usedPrimary,
                UnusedPrimaryTkoCollection = primaryTypes.Any()
                    ? _estimateCacheService.GetAllUnusedPrimaryTakeoffObjects(primaryTypes, usedPrimary.Select(used => used.TkoId).Distinct().ToList(), tkoProject.TkoProjectId, tkoProject.TkoSystemId, true).ToList()
                    : new List<BridgeAssignmentTakeoffObject>(),
                UnusedSecondaryTkoCollection = GetUnusedSecondaryTko(tkoProject, history)
            };
        }

        /// <summary>
        /// Unused secondary measurements of the given project, or of every takeoff project of the
        /// bridge when none is given.
        /// </summary>
        public List<BridgeAssignmentTakeoffObject> GetCurrentUnusedSecondaryTko(BridgrenlaVioProject tkoProject, IProgressManager progressManager)
        {
            var projects = tkoProject != null ? new[] { tkoProject } : BridgeContext.Instance.Bridge.TakeoffProjectCollection.ToArray();
            return projects.SelectMany(project => GetUnusedSecondaryTko(project, ReadHistory(project, progressManager))).ToList();
        }

        /// <summary>
        /// The current history records of the catalog for the project's takeoff system.
        /// </summary>
        private ICollection<AssignmentHistorySummary> ReadHistory(BridgrenlaVioProject tkoProject, IProgressManager progressManager)
        {
            var bridge = BridgeContext.Instance.Bridge;
            progressManager?.ReportStatus($"Reading takeoff objects of '{tkoProject.TkoProjectName}' . . .");
            return _estimateCacheService.GetCurrentAssignmentHistoryRecords(bridge.AssignmentHistoryCatalogId, bridge.Estimate.EstSystemId, tkoProject.TkoSystemId)
                   ?? new List<AssignmentHistorySummary>();
        }

        /// <summary>
        /// The unused secondary measurements of the project, of the secondary takeoff types the history maps.
        /// </summary>
        private List<BridgeAssignmentTakeoffObject> GetUnusedSecondaryTko(BridgrenlaVioProject tkoProject, ICollection<AssignmentHistorySummary> history)
        {
            var usedSecondaryIds = _bridgeDataService.GetSecondaryTkoUsedSummary(BridgeContext.Instance.Bridge.BridgeId).Where(used => IsInProject(used, tkoProject)).Select(used => used.TkoId).Distinct().ToList();
            var secondaryTypes = history.Where(record => record.SecondaryTakeoffObjectTypeCollection != null)
                                        .SelectMany(record => record.SecondaryTakeoffObjectTypeCollection).Distinct().ToList();
            return secondaryTypes.Any()
                ? _estimateCacheService.GetAllUnusedSecondaryTakeoffObjects(secondaryTypes, usedSecondaryIds, tkoProject.TkoProjectId, tkoProject.TkoSystemId, true).ToList()
                : new List<BridgeAssignmentTakeoffObject>();
        }

        private static bool IsInProject(UsedTkoSummary used, BridgrenlaVioProject tkoProject)
        {
            return used.TkoSystemId == tkoProject.TkoSystemId && used.TkoProjectId == tkoProject.TkoProjectId;
        }

        /// <summary>
        /// The unused secondary measurements of the requested types that the user's link rule
        /// (description or WBS code) joins to the request's primary one. With the ambient flag the
        /// found measurements are taken out of the shared list, so a later primary measurement
        /// cannot get them again.
        /// </summary>
        public List<BridgeAssignmentTakeoffObject> GetLinkedSecondaryTkoCollection(SecondaryTkoLoadRequest request, List<BridgeAssignmentTakeoffObject> unusedSecondaryTkoCollection, bool useAmbientUnusedSecondaryTkoNodeCollection)
        {
            var types = request.SecondaryTkoTypeCollection ?? new List<string>();
            var candidates = (unusedSecondaryTkoCollection ?? new List<BridgeAssignmentTakeoffObject>())
                .Where(tko => types.Contains(tko.TkoTypeId, StringComparer.InvariantCultureIgnoreCase)).ToList();
            var linked = CommonServiceLocator.ServiceLocator.Current.GetInstance<IAssignmentHistoryService>()
                .GetLinkedSecondaryMeasurements(request.PrimaryTko, candidates, false);
            if (useAmbientUnusedSecondaryTkoNodeCollection && unusedSecondaryTkoCollection != null)
                unusedSecondaryTkoCollection.RemoveAll(linked.Contains);
            return linked;
        }
    }
}
