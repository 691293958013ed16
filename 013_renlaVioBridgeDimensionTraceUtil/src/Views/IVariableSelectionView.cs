/*
 * Modal view that can be placed at a System.Drawing point, which has integer coordinates.
 */
using System.Drawing;
using System.Waf.Applications;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    public interface IVariableSelectionView : IModalView
    {
        void SetPosition(Point point);
    }
}
