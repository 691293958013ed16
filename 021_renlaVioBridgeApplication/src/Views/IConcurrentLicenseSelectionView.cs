using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for selecting a concurrent licence.
    /// </summary>
    public interface IConcurrentLicenseSelectionView : IModalView
    {
    }
}
