/*
 * Holds an assignment's id and resource type plus summary lists of creators, resources, passes,
 * takeoff objects and item details. The constructor fills every collection with an empty instance,
 * so callers can add to them at once without null checks. The setters are public, so a caller can
 * still replace a collection, including with null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Light copy of an assignment for caches and history scans: resources, passes, takeoff objects
    /// and item variables, without the estimate or takeoff engines.
    /// </summary>
    public class BridgeAssignmentSummary
    {
        /// <summary>
        /// Both arguments are stored as given; the id is not checked for null or empty.
        /// </summary>
        public BridgeAssignmentSummary(string assignmentId, ResourceType resourceType)
        {
            AssignmentId = assignmentId;
            ResourceType = resourceType;
            CreatedByCollection = new List<string>();
            ResourceCollection = new Collection<BridgeAssignmentResourceSummary>();
            AssignmentPassCollection = new Collection<BridgeAssignmentPassSummary>();
            TakeoffObjectCollection = new Collection<BridgeAssignmentTakeoffObjectSummary>();
            ItemDetailCollection = new Collection<BridgeAssignmentEstItemSummary>();
        }

        public string AssignmentId { get; set; }
        public ResourceType ResourceType { get; set; }
        public List<string> CreatedByCollection { get; set; }
        public Collection<BridgeAssignmentResourceSummary> ResourceCollection { get; set; }
        public Collection<BridgeAssignmentPassSummary> AssignmentPassCollection { get; set; }
        public Collection<BridgeAssignmentTakeoffObjectSummary> TakeoffObjectCollection { get; set; }
        public Collection<BridgeAssignmentEstItemSummary> ItemDetailCollection { get; set; }
    }
}
