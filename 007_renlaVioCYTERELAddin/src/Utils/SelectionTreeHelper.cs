/*
 * Finds takeoff items in the model tree. A takeoff item has an instance guid and a parent, and
 * none of its children has a guid. FindTakeoffItems walks downward lazily and yields the topmost
 * match on each branch. FindParentTakeoffItem walks upward to the nearest match and returns null
 * past the root.
 */
using System;
using System.Collections.Generic;
using Autodesk.Navisworks.Api;
using System.Linq;

namespace renlaVio.CYTEREL.Addin.Utils
{
    /// <summary>
    /// Helper for finding a TakeoffModelItem in a collection.
    /// </summary>
    public class SelectionTreeHelper
    {
        public static IEnumerable<ModelItem> FindTakeoffItems(IEnumerable<ModelItem> modelItems)
        {
            foreach (var item in modelItems)
            {
                if (IsTakeoffItem(item))
                {
                    yield return item;
                }
                else
                {
                    // Descends only below items that do not match, so nothing beneath a takeoff
                    // item is ever yielded.
                    foreach (var subItem in FindTakeoffItems(item.Children))
                    {
                        yield return subItem;
                    }
                }
            }
        }

        public static ModelItem FindParentTakeoffItem(ModelItem item)
        {
            if (item == null)
            {
                return null;
            }
            if (IsTakeoffItem(item))
            {
                return item;
            }
            return FindParentTakeoffItem(item.Parent);
        }

        private static bool IsTakeoffItem(ModelItem item)
        {
            if (item.InstanceGuid != Guid.Empty)
            {
                // All is true for an empty child list, so a leaf with a guid qualifies.
                if (item.Children.All(x => x.InstanceGuid == Guid.Empty))
                {
                    // Excludes the tree root, which has no parent.
                    return item.Parent != null;
                }
            }
            return false;
        }
    }
}
