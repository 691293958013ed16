/*
 * Carries one primary takeoff object, stored as given without a null check, and a secondary list
 * that the constructor creates empty.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class NewPassRequest
    {
        public NewPassRequest(BridgeAssignmentTakeoffObject primaryTko)
        {
            PrimaryTko = primaryTko;
            SecondaryTkoCollection = new List<BridgeAssignmentTakeoffObject>();
        }

        public BridgeAssignmentTakeoffObject PrimaryTko { get; set; }

        public List<BridgeAssignmentTakeoffObject> SecondaryTkoCollection { get; set; }
    }
}
