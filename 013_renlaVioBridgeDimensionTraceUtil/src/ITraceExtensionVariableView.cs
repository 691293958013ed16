/*
 * Modal view that can be retitled with an extension name.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.Waf.Applications;

    public interface ITraceExtensionVariableView : IModalView
    {        
        void UpdateTitle(string extensionName);
    }
}
