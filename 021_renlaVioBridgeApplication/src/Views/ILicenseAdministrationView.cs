using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Licence administration dialog.
    /// </summary>
    public interface ILicenseAdministrationView : IModalView
    {
    }
}
