using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interface for the BackupConfig view.
    /// </summary>
    public interface IBackupConfigView : IView
    {
    }
}
