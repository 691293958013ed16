/*
 * The constructor draws GrabRequestId from 1 to 9999, because Random.Next excludes its upper
 * bound; the setter can overwrite it.
 */
using System;

namespace renlaVio.Bridge.Core.Model
{
    public class TkoGrabRequestInfo
    {
        public TkoGrabRequestInfo()
        {
            Random random = new Random();
            GrabRequestId = random.Next(1, 10000);
        }

        public int GrabRequestId { get; set; }

        public string PassId { get; set; }

        public VariableAssignment VariableAssignment { get; set; }
    }
}
