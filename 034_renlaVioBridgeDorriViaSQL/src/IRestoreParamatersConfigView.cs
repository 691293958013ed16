using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interface for the RestoreParametersConfig view.
    /// </summary>
    public interface IRestoreParamatersConfigView : IView
    {
    }
}
