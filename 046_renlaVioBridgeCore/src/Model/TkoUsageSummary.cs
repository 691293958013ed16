/*
 * Splits takeoff objects into used and unused, primary and secondary, with each used one carried
 * as a UsedTkoSummary. The constructor sets all four to empty lists, so they can be enumerated at
 * once. Because they are typed as IEnumerable, callers replace a sequence rather than add to it.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class TkoUsageSummary
    {
        public TkoUsageSummary()
        {
            UnusedPrimaryTkoCollection = new List<BridgeAssignmentTakeoffObject>();
            UnusedSecondaryTkoCollection = new List<BridgeAssignmentTakeoffObject>();
            UsedPrimaryTkoCollection = new List<UsedTkoSummary>();
            UsedSecondaryTkoCollection = new List<UsedTkoSummary>();
        }

        public IEnumerable<UsedTkoSummary> UsedPrimaryTkoCollection { get; set; }

        public IEnumerable<UsedTkoSummary> UsedSecondaryTkoCollection { get; set; }

        public IEnumerable<BridgeAssignmentTakeoffObject> UnusedPrimaryTkoCollection { get; set; }

        public IEnumerable<BridgeAssignmentTakeoffObject> UnusedSecondaryTkoCollection { get; set; }
    }
}
