using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for selecting an estimate project.
    /// </summary>
    public interface ISelectEstimateProjectView : IModalView
    {
    }
}
