/*
 * Decides whether a set of selected review nodes can be acted on together, returning false with a
 * message at the first broken rule and true otherwise.
 */
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Core.Validation
{
    public static class ReviewItemValidator
    {
        /// <summary>
        /// The rules run in order: one resource type, one resource id, all nodes automatic or all
        /// nodes review, and, for automatic nodes, one takeoff object type. An empty collection
        /// passes every rule; a null one throws at the first LINQ call.
        /// </summary>
        public static bool IsValidSelection(Collection<ReviewItemNodeDto> data, out string error)
        {
            error = string.Empty;

            // Checks if the resource type and reviewitemType are both item or assembly items.
            if (data.Select(a => a.EstResourceType).Distinct().Count() > 1)
            {
                error = "The selection includes both assembly and item resources. Please try again by selecting any one of the resource type.";
                return false;
            }

            // Check if assembly group has more than 1 resource.
            if (data.Select(a => a.EstResourceId).Distinct().Count() > 1)
            {
                error = "The selection includes more than one resource. Please try again by selecting one resource.";
                return false;
            }

            // Checks if the nodes are checked or unchecked.
            if (!data.All(item => item.ReviewItemType == ReviewItemType.FullAutomaticAssignment || item.ReviewItemType == ReviewItemType.SemiAutomaticAssignment))
            {
                // Reached only when some node is not automatic. All nodes must then be modified or
                // unmodified review nodes, so one full-automatic node plus one modified node fails
                // here.
                if (!data.All(item => item.ReviewItemType == ReviewItemType.UnModifiedAssignment || item.ReviewItemType == ReviewItemType.ModifiedAssignment))
                {
                    error = "The selection includes both automatic and review nodes. Please try again by selecting any one of the types.";
                    return false;
                }
            }

            // Check if there are more then 1 takeoff object type.
            if (data.All(item => item.ReviewItemType == ReviewItemType.FullAutomaticAssignment || item.ReviewItemType == ReviewItemType.SemiAutomaticAssignment))
            {
                if (data.Select(item => item.TakeoffObjectType).Distinct().Count() > 1)
                {
                    error = Messages.E034;
                    return false;
                }
            }

            return true;
        }
    }
}
