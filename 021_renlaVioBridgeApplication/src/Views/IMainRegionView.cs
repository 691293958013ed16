using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// View shown in the shell's main region; its data context decides whether it may close.
    /// </summary>
    public interface IMainRegionView : IView
    {
    }
}
