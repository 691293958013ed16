using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for restoring a bridge from a backup.
    /// </summary>
    public interface IRestoreBridgeView : IModalView
    {
    }
}
