using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for adding a WBS code.
    /// </summary>
    public interface IAddWbsCodeView : IModalView
    {
    }
}
