using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Help text shown for automatic assignment mode.
    /// </summary>
    public interface IAutoModeHelpTextView : IModalView
    {
    }
}
