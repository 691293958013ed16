using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for managing bridges.
    /// </summary>
    public interface IManageBridgeView : IModalView
    {
    }
}
