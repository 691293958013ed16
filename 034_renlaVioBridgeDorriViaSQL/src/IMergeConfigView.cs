using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interface for the MergeConfig view.
    /// </summary>
    public interface IMergeConfigView : IView
    {
    }
}
