using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Password dialog.
    /// </summary>
    public interface IPasswordView : IModalView
    {
    }
}
