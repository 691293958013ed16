using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Modal list of takeoff projects.
    /// </summary>
    public interface ITakeoffProjectsView : IModalView
    {
    }
}
