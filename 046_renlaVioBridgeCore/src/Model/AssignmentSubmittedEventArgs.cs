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

        /// <summary>
        /// The submission met errors; the review list then asks before it refreshes. The senders
        /// here send only after a successful save, so it stays false.
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// The action that the review list puts before the "TakeoffSuccessfullyAssigned" status
        /// name; null adds nothing.
        /// </summary>
        public string AssignmentAction { get; set; }

        /// <summary>
        /// Review list takeoff keys (TkoKey), separated by commas, whose rows lose their expanded
        /// state on the refresh; empty names none.
        /// </summary>
        public string Key { get; set; } = string.Empty;
    }
}
