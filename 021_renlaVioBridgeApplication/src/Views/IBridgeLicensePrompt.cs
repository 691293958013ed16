using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Prompt shown when the Bridge licence needs attention.
    /// </summary>
    public interface IBridgeLicensePrompt : IModalView
    {
    }
}
