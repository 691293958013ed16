/*
 * Bundles an assignment history with its takeoff object so both travel together as one selected
 * item.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Application.ViewModels
{
    public class SelectedAssignment
    {
        public AssignmentHistory AssignmentHistory;
        public BridgeAssignmentTakeoffObject TakeoffObject;

        /// <summary>
        /// Stores both arguments without checks, so either field may be null.
        /// </summary>
        public SelectedAssignment(AssignmentHistory assignmentHistory, BridgeAssignmentTakeoffObject takeoffObject)
        {
            AssignmentHistory = assignmentHistory;
            TakeoffObject = takeoffObject;
        }
    }
}
