using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Treats nodes as the same resource when they share a resource id (ignoring case), review
    /// type, removed-measurement flag and trimmed description.
    /// </summary>
    public class ResourceNodeComparer : IEqualityComparer<ReviewItemNodeDto>
    {
        public bool Equals(ReviewItemNodeDto node1, ReviewItemNodeDto node2)
        {
            //Check whether the compared objects reference the same data.
            if (ReferenceEquals(node1, node2))
            {
                return true;
            }

            //Check whether any of the compared objects is null.
            if (node1 == null || node2 == null)
            {
                return false;
            }


            //Check whether the assignment node properties are equal.
            return string.Equals(node1.EstResourceId, node2.EstResourceId, StringComparison.CurrentCultureIgnoreCase)
                   && node1.ReviewItemType == node2.ReviewItemType
                   && node1.IsMappedMeasurementRemoved == node2.IsMappedMeasurementRemoved
                   && string.Equals(node1.EstResourceDesc?.Trim(), node2.EstResourceDesc?.Trim());
        }

        /// <summary>
        /// The hash uses only EstResourceId. The other fields narrow equality without changing the
        /// bucket.
        /// </summary>
        public int GetHashCode(ReviewItemNodeDto reviewItemNode)
        {
            //Check whether the object is null
            if (reviewItemNode == null)
            {
                return 0;
            }

            //Get hash code for the EstResourceId field if it is not null.
            return reviewItemNode.EstResourceId == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(reviewItemNode.EstResourceId);

        }
    }
}
