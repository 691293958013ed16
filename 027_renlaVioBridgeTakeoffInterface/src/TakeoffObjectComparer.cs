using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.TakeoffInterface
{
    /// <summary>
    /// Equality comparer for the <see cref="TakeoffObject"/> class. Use this comparer
    /// when comparing 2 instances of the <see cref="TakeoffObject"/> class when you are interested
    /// in finding out if they have the same takeoff id and not whether the 2 instance points
    /// to the same object.
    /// </summary>
    public class TakeoffObjectComparer : IEqualityComparer<TakeoffObject>
    {
        /// <summary>
        /// Two objects are equal when their Ids match, ignoring case under the current culture. Two
        /// nulls are equal, and null never equals a non-null object.
        /// </summary>
        public bool Equals(TakeoffObject tko1, TakeoffObject tko2)
        {
            if (tko1 == tko2) { return true; }
            if (tko1 == null || tko2 == null) { return false; }
            return string.Equals(tko1.Id, tko2.Id, StringComparison.CurrentCultureIgnoreCase);
        }

        public int GetHashCode(TakeoffObject tko)
        {
            // A null object and a null Id both hash to 0.
            if (tko == null) { return 0; }
            if (tko.Id != null)
            {
                // Lower-cases the Id so that ids differing only by case hash alike, matching
                // Equals for ordinary text.
                return tko.Id.ToLowerInvariant().GetHashCode();
            }
            return 0;
        }
    }
}
