/*
 * Compares assignment-history items only by EstItemId, so sets and Distinct treat items with the
 * same id as duplicates.
 */
using System.Collections.Generic;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.CatalogConverter
{
    /// <summary>
    /// Two assignment-history items are equal when their EstItemId is equal.
    /// </summary>
    public sealed class EstItemIdEqualityComparer : IEqualityComparer<AssignmentEstItem>
    {
        public bool Equals(AssignmentEstItem x, AssignmentEstItem y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return false;
            // The comparison is ordinal, and two items whose ids are both null count as equal.
            return string.Equals(x.EstItemId, y.EstItemId);
        }

        public int GetHashCode(AssignmentEstItem obj)
        {
            // A null id hashes to 0, which matches Equals treating two null ids as equal.
            return obj.EstItemId?.GetHashCode() ?? 0;
        }
    }
}
