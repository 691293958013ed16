using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for clearing takeoff assignment counts.
    /// </summary>
    public interface IClearTkoAssignmentCountView : IModalView
    {
        /// <summary>
        /// Updates the Select Bridge Label
        /// </summary>
        void UpdateSelectBridgeLabel();
    }
}
