using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog asking for the user id.
    /// </summary>
    public interface IUserIdView : IModalView
    {
    }
}
