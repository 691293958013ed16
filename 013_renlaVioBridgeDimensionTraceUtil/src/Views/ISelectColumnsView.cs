/*
 * Modal view for picking columns, which closes with a boolean result.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using System.Waf.Applications;

    public interface ISelectColumnsView : IModalView
    {
        void Close(bool result);
    }
}
