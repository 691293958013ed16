using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Warning shown before a fully automatic assignment run.
    /// </summary>
    public interface IFullAutoWarningDialog : IModalView
    {
        /// <summary>
        /// Gets the Truncate action
        /// </summary>
        bool Truncate { get; }
    }
}
