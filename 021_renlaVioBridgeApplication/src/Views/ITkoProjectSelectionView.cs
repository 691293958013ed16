using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for choosing a takeoff project.
    /// </summary>
    public interface ITkoProjectSelectionView : IModalView
    {
        /// <summary>
        /// Updates the Select Bridge Label
        /// </summary>
        void UpdateSelectBridgeLabel();
    }
}
