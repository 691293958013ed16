using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Review item settings dialog.
    /// </summary>
    public interface IReviewItemSettingsView : IModalView
    {
    }
}
