/*
 * Keeps a static lookup from instance guid to model item for the active document, built lazily
 * from every item under the models' roots. A lookup that misses rebuilds the whole map once before
 * giving up with null, so items added since the last build can still be found.
 * ResetModelItemsCache drops the map, and the next lookup rebuilds it. Items with an empty
 * instance guid are skipped, and items sharing a guid are collapsed by the nested comparer so that
 * ToDictionary never meets a duplicate key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Navisworks.Api;

namespace renlaVio.CYTEREL.Addin.Utils
{
    /// <summary>
    /// This class is used to cache the model items of the active document by instance guid
    /// to improve performance of searching items.
    /// </summary>
    public class ModelItemsCache
    {
        private static Dictionary<Guid, ModelItem> cachedModelItems;

        public static ModelItem GetRootItemDescendantsAndSelf(Guid guid)
        {
            // A miss on an existing map also triggers a full rebuild. For example, a guid absent
            // from the map causes a rescan of the document before the method answers.
            if (cachedModelItems == null || !cachedModelItems.ContainsKey(guid))
            {
                cachedModelItems = Application
                    .ActiveDocument
                    .Models
                    .RootItemDescendantsAndSelf
                    .Where(x => x.InstanceGuid != Guid.Empty)
                    .Distinct(new ModelItemEqualityComparer())
                    .ToDictionary(x => x.InstanceGuid);

                // The guid is still absent after a fresh rebuild, so no item in the active
                // document carries it.
                if (!cachedModelItems.ContainsKey(guid))
                {
                    return null;
                }
            }
            return cachedModelItems[guid];
        }

        public static void ResetModelItemsCache()
        {
            cachedModelItems = null;
        }

        /// <summary>
        /// Treats two items as equal when their instance guids match, and two nulls as equal.
        /// Distinct keeps the first item seen for each guid.
        /// </summary>
        private class ModelItemEqualityComparer : IEqualityComparer<ModelItem>
        {
            public bool Equals(ModelItem firstItem, ModelItem secondItem)
            {
                if (secondItem == null && firstItem == null)
                {
                    return true;
                }
                if (firstItem == null || secondItem == null)
                {
                    return false;
                }
                if (firstItem.InstanceGuid == secondItem.InstanceGuid)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Hashes on the guid alone, which keeps it consistent with Equals above.
            /// </summary>
            public int GetHashCode(ModelItem modelItem)
            {
                return modelItem.InstanceGuid.GetHashCode();
            }
        }
    }
}
