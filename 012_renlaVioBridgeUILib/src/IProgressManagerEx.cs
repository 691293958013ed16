using System.Waf.Presentation.Services;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// The contract ProgressManagerEx is exported under: the busy indicator of IProgressManager.
    /// </summary>
    public interface IProgressManagerEx : IProgressManager
    {
    }
}
