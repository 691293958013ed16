/*
 * Pairs a takeoff object, addressed by system, project, type and object id, with a resource that
 * uses it. The constructor sets those six keys. AssignmentId and the primary and secondary flags
 * are set afterwards by the caller and start as null and false.
 */
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// One takeoff object and one resource of an assignment that uses it.
    /// </summary>
    public class UsedTkoSummary
    {
        public UsedTkoSummary(string tkoSystemId, string tkoProjectId, string tkoTypeId, string tkoId, ResourceType resourceType, string resourceId)
        {
            TkoSystemId = tkoSystemId;
            TkoProjectId = tkoProjectId;
            TkoTypeId = tkoTypeId;
            TkoId = tkoId;
            ResourceType = resourceType;
            ResourceId = resourceId;
        }

        public string TkoSystemId { get; set; }
        public string TkoProjectId { get; set; }
        public string TkoTypeId { get; set; }
        public string TkoId { get; set; }
        public ResourceType ResourceType { get; set; }
        public string ResourceId { get; set; }
        public string AssignmentId { get; set; }
        public bool IsPrimaryTko { get; set; }
        public bool IsSecondaryTko { get; set; }
    }
}
