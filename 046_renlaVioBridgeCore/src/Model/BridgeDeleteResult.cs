/*
 * Result of a bridge delete, holding a list of assignment takeoff objects that starts empty, not
 * null.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class BridgeDeleteResult
    {
        public BridgeDeleteResult()
        {
            BridgeAssignmentTakeoffObjectCollection = new List<BridgeAssignmentTakeoffObject>();
        }

        public List<BridgeAssignmentTakeoffObject> BridgeAssignmentTakeoffObjectCollection
        {
            get; set;
        }
    }
}
