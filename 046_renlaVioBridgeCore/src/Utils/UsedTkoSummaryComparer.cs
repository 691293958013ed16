/*
 * Equality comparer for UsedTkoSummary, used by hash sets, dictionaries and Distinct.
 */
using System.Collections.Generic;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Core.Utils
{
    /// <summary>
    /// Takeoff object and resource identity; the assignment that uses them is not compared.
    /// </summary>
    public class UsedTkoSummaryComparer : IEqualityComparer<UsedTkoSummary>
    {
        public bool Equals(UsedTkoSummary x, UsedTkoSummary y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            // IsPrimaryTko is compared, but IsSecondaryTko and AssignmentId are not.
            return x.TkoSystemId == y.TkoSystemId && x.TkoProjectId == y.TkoProjectId && x.TkoTypeId == y.TkoTypeId
                   && x.TkoId == y.TkoId && x.ResourceType == y.ResourceType && x.ResourceId == y.ResourceId
                   && x.IsPrimaryTko == y.IsPrimaryTko;
        }

        public int GetHashCode(UsedTkoSummary obj)
        {
            if (obj == null) return 0;
            // Hashes the concatenated ids and XORs in the resource type. IsPrimaryTko is left out,
            // which still gives equal objects equal hashes. Because the ids are concatenated,
            // "ab"+"c" and "a"+"bc" hash alike.
            return (obj.TkoSystemId + obj.TkoProjectId + obj.TkoTypeId + obj.TkoId + obj.ResourceId).GetHashCode() ^ (int)obj.ResourceType;
        }
    }
}
