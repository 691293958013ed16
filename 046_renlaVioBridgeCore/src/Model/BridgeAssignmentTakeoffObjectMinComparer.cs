/*
 * Treats two takeoff object summaries as equal when their system, project, object and type ids all
 * match, for use in sets, Distinct or dictionaries; two nulls are equal, one null is not.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class BridgeAssignmentTakeoffObjectMinComparer : IEqualityComparer<BridgeAssignmentTakeoffObjectSummary>
    {
        public bool Equals(BridgeAssignmentTakeoffObjectSummary tko1, BridgeAssignmentTakeoffObjectSummary tko2)
        {
            if (ReferenceEquals(tko1, tko2)) return true;
            if (tko1 == null || tko2 == null) return false;

            if (tko1.TkoSystemId == tko2.TkoSystemId && tko1.TkoProjectId == tko2.TkoProjectId && tko1.TkoId == tko2.TkoId && tko1.TkoTypeId == tko2.TkoTypeId)
                return true;
            return false;
        }

        public int GetHashCode(BridgeAssignmentTakeoffObjectSummary tko)
        {
            if (tko == null)
                return 0;

            // Combines the same four ids that Equals compares, so equal summaries always share a
            // hash.
            return (tko.TkoSystemId + tko.TkoProjectId + tko.TkoId + tko.TkoTypeId).GetHashCode();
        }
    }
}
