using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for checking out a concurrent licence.
    /// </summary>
    public interface IConcurrentLicenseCheckoutView : IModalView
    {
    }
}
