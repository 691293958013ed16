/*
 * Handles the assignment counts of takeoff projects. Async methods clear the counts for all
 * projects or for given takeoff ids, or rebuild them from an estimate and return the projects.
 * Sync methods pick out used takeoff objects, find secondaries linked to a primary among unused
 * ones, and test a single link.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Core.Services
{
    public interface IAssignmentHistoryService
    {
        Task ClearAllAssignmentCount(List<BridgrenlaVioProject> tkoProjectCollection);
        Task ClearTkoAssignmentCount(BridgrenlaVioProject tkoProject, List<string> tkoIdCollection);
        Task<List<BridgrenlaVioProject>> RefreshAssignmentCountFromEstimate(string estimateId);
        IEnumerable<BridgeAssignmentTakeoffObject> GetUsedTakeoffObjects(IEnumerable<BridgeAssignmentTakeoffObject> takeoffObjectCollection);
        List<BridgeAssignmentTakeoffObject> GetLinkedSecondaryMeasurements(BridgeAssignmentTakeoffObject primaryTko, List<BridgeAssignmentTakeoffObject> unusedSecondaryTkoCollection, bool reloadTko = true);
        bool IsMeasurementLinked(BridgeAssignmentTakeoffObject primaryTko, BridgeAssignmentTakeoffObject secondaryTko);
    }
}
