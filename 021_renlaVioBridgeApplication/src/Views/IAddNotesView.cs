using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for adding notes to an assignment.
    /// </summary>
    public interface IAddNotesView : IModalView
    {
    }
}
