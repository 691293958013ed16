/*
 * Modal user-preference view, which closes with a boolean result.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using System.Waf.Applications;

    public interface IUserPreferenceView : IModalView
    {
        void Close(bool result);
    }
}
