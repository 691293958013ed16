/*
 * Modal secondary Tko view that can be shown or hidden and can clear or add measurement selections
 * by key.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface ISecondaryTkoView: IModalView
    {
        void ClearAllSecondaryMeasurementSelection();
        void AddSecondaryMeasurementSelection(string keyId);
        void HideWindow();
        void ShowWindow();
    }
}
