namespace renlaVio.Bridge.Core.Model
{
    public class AssignmentSubmittedEventArgs
    {
        private readonly AssignmentChangeType _changeType;
        private readonly BridgeAssignment _assignment;
        private readonly bool _isNewAssignment;

        /// <summary>
        /// Values are fixed at construction. isNewAssignment defaults to true, so a change to an
        /// existing assignment must pass false explicitly.
        /// </summary>
        public AssignmentSubmittedEventArgs(AssignmentChangeType changeType, BridgeAssignment assignment, bool isNewAssignment=true)
        {
            _changeType = changeType;
            _assignment = assignment;
            _isNewAssignment = isNewAssignment;
        }

        public AssignmentChangeType ChangeType => _changeType;

        public BridgeAssignment Assignment => _assignment;

        public bool IsNewAssignment => _isNewAssignment;
    }
}
