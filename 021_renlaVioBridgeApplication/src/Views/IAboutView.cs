using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// About dialog.
    /// </summary>
    public interface IAboutView : IModalView
    {
    }
}
