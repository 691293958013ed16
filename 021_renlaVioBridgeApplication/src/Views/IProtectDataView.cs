using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for protecting data with a password.
    /// </summary>
    public interface IProtectDataView : IModalView
    {
    }
}
