/*
 * Compares reference-type instances by identity, ignoring any overridden Equals or GetHashCode, so
 * two distinct but equal objects count as different keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Sage
{
    public sealed class ReferenceEqualityComparer<T> : IEqualityComparer<T>
        where T : class
    {
        #region IEqualityComparer<T> Members

        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public Int32 GetHashCode(T obj)
        {
            // Identity-based hash, consistent with ReferenceEquals in Equals.
            return RuntimeHelpers.GetHashCode(obj);
        }

        #endregion
    }
}
