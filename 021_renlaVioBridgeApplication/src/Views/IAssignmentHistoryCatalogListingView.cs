using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Modal list of assignment history catalogs.
    /// </summary>
    public interface IAssignmentHistoryCatalogListingView : IModalView
    {
    }
}
