using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Modal list of bridges to choose from.
    /// </summary>
    public interface IBridgeListingView : IModalView
    {
        /// <summary>
        /// Initializes row selection
        /// </summary>
        void InitRowSelection();
    }
}
