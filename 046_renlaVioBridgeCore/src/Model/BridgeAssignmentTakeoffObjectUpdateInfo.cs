/*
 * Identifies one takeoff object by its takeoff system, project and takeoff ids.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class BridgeAssignmentTakeoffObjectUpdateInfo
    {
        public string TkoSystemId { get; set; }

        public string TkoProjectId { get; set; }

        public string TkoId { get; set; }
    }
}
