/*
 * Holds a primary takeoff object, secondary type names and a review node; the list is null until
 * assigned.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class SecondaryTkoLoadRequest
    {
        public BridgeAssignmentTakeoffObject PrimaryTko { get; set; }

        public List<string> SecondaryTkoTypeCollection { get; set; }

        public ReviewItemNodeDto ReviewItemNode { get; set; }
    }
}
