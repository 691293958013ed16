/*
 * Treats drop-down items as equal when their Ids match, ignoring case under the current culture.
 * It hashes with the same comparer so that equal items share a hash; null items and null Ids hash
 * to 0.
 */
using System;
using System.Collections.Generic;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.DorriVia
{
    public class EstDropDownItemComparer : IEqualityComparer<EstDropDownItem>
    {
        public bool Equals(EstDropDownItem item1, EstDropDownItem item2)
        {
            if (item1 == item2) return true;
            if (item1 == null || item2 == null) return false;

            return string.Equals(item1.Id, item2.Id, StringComparison.CurrentCultureIgnoreCase);
        }

        public int GetHashCode(EstDropDownItem item)
        {
            if (item == null)
                return 0;
            if (item.Id != null)
                return StringComparer.CurrentCultureIgnoreCase.GetHashCode(item.Id);

            return 0;
        }
    }
}
