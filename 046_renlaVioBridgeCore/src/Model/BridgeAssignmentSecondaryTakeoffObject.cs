/*
 * Holds one primary takeoff object together with a list of secondary takeoff objects, both exposed
 * as settable properties.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class BridgeAssignmentSecondaryTakeoffObject
    {
        /// <summary>
        /// Stores both arguments as given, with no null checks and no copy of the list.
        /// </summary>
        public BridgeAssignmentSecondaryTakeoffObject(BridgeAssignmentTakeoffObject primaryTko, List<BridgeAssignmentTakeoffObject> secondaryTkoCollection)
        {
            PrimaryTko = primaryTko;
            SecondaryTkoCollection = secondaryTkoCollection;
        }

        public BridgeAssignmentTakeoffObject PrimaryTko { get; set; }

        public List<BridgeAssignmentTakeoffObject> SecondaryTkoCollection { get; set; }
    }
}
