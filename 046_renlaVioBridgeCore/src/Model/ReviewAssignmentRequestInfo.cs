/*
 * Carries an assignment id together with a primary takeoff object.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ReviewAssignmentRequestInfo
    {
        public string AssignmentId { get; set; }
        
        public BridgeAssignmentTakeoffObject PrimaryTko { get; set; }
    }
}
