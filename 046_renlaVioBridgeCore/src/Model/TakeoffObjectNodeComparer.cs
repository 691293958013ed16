/*
 * Equality rule under which review nodes count as the same takeoff object. The takeoff, project
 * and system ids must match ignoring case, and ReviewItemType and the deleted state must be the
 * same. Resource fields play no part, so nodes for different resources of one takeoff object
 * compare equal.
 */
using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class TakeoffObjectNodeComparer : IEqualityComparer<ReviewItemNodeDto>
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
            
            return string.Equals(node1.TakeoffObject.TkoId, node2.TakeoffObject.TkoId, StringComparison.CurrentCultureIgnoreCase)
                   && string.Equals(node1.TakeoffObject.TkoProjectId, node2.TakeoffObject.TkoProjectId, StringComparison.CurrentCultureIgnoreCase)
                   && string.Equals(node1.TakeoffObject.TkoSystemId, node2.TakeoffObject.TkoSystemId, StringComparison.CurrentCultureIgnoreCase) 
                   && node1.ReviewItemType == node2.ReviewItemType
                   && node1.TakeoffObject.IsDeleted == node2.TakeoffObject.IsDeleted;
        }

        public int GetHashCode(ReviewItemNodeDto reviewItemNode)
        {
            //Check whether the object is null
            if (reviewItemNode == null)
            {
                return 0;
            }

            //Check whether the takeoff object is null
            if (reviewItemNode.TakeoffObject == null)
            {
                // A node without a takeoff object hashes to 0, like a null node.
                return 0;
            }

            // XORs hashes of only the three ids, using the same current-culture, case-ignoring
            // comparer that Equals uses, so nodes Equals accepts always hash alike. ReviewItemType
            // and IsDeleted are left out, which only adds collisions.
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(reviewItemNode.TakeoffObject.TkoId) ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(reviewItemNode.TakeoffObject.TkoProjectId) ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(reviewItemNode.TakeoffObject.TkoSystemId);

        }
    }
}
