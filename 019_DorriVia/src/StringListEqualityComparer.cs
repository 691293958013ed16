/*
 * Compares string lists element by element in order; two nulls or the same instance count as
 * equal.
 */
using Sage;
using System;
using System.Collections.Generic;
using System.Linq;

using DorriVia.Data;

namespace DorriVia
{
    internal sealed class StringListEqualityComparer : IEqualityComparer<IList<string>>
    {
        public bool Equals(IList<string> x, IList<string> y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            return x != null && y != null && x.SequenceEqual(y);
        }

        public int GetHashCode(IList<string> obj)
        {
            // XOR ignores order and cancels pairs, so [a, b] and [b, a] hash alike, and [a, a]
            // hashes like an empty list.
            return obj.Aggregate(
                0,
                (current, t) => current ^ StringHelper.GetOrdinalHashCode(t));
        }
    }
}
