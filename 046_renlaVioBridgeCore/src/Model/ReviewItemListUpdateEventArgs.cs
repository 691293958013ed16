using System.Waf.Applications;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Asks the review item list to update its nodes in place for one assignment. Data names the
    /// assignment, whether it is new and what changed in it.
    /// </summary>
    public class ReviewItemListUpdateEventArgs : NotificationEventArgs<AssignmentSubmittedEventArgs>
    {
        public ReviewItemListUpdateEventArgs(AssignmentSubmittedEventArgs data) : base(data)
        {
        }
    }
}
