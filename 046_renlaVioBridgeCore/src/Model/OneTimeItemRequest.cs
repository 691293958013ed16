/*
 * Bundles a takeoff object, a resource tree record and a SupressUI flag, with no logic.
 */
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class OneTimeItemRequest
    {
        public bool SupressUI { get; set; }

        public BridgeAssignmentTakeoffObject Tko { get; set; }

        public ResourceItemTreeRecord ResourceItemTreeRecord { get; set; }
    }
}
