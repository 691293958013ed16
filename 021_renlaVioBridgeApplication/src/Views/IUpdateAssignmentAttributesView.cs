using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for updating assignment attributes.
    /// </summary>
    public interface IUpdateAssignmentAttributesView : IModalView
    {
    }
}
