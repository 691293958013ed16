/*
 * Modal listing dialog whose maximum allowed length callers set as an int.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface ILocationOrWbsListingView : IModalView
    {
        void SetMaxAllowedLength(int maxLength);
    }
}
