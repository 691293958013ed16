/*
 * Treats two ObjectEntityView instances as equal when both are null or their ModelItemId values
 * match, and hashes by that id. Sets and Distinct therefore keep one view per model item.
 */
using renlaVio.CYTEREL.Models;
using System.Collections.Generic;

namespace renlaVio.CYTEREL.Models
{
    public class ObjectEntityViewComparer : IEqualityComparer<ObjectEntityView>
    {
        public bool Equals(ObjectEntityView firstItem, ObjectEntityView secondItem)
        {
            if (secondItem == null && firstItem == null)
                return true;
            else if (firstItem == null || secondItem == null)
                return false;
            else if (firstItem.ModelItemId == secondItem.ModelItemId)
                return true;
            else
                return false;
        }
        public int GetHashCode(ObjectEntityView modelItem)
        {
            // Unlike Equals, this throws on a null item.
            return modelItem.ModelItemId.GetHashCode();
        }
    }
}
