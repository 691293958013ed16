using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Review item request list; resources can be dropped onto it.
    /// </summary>
    public interface IReviewItemRequestHandlerView : IView, IDragDropView
    {
    }
}
