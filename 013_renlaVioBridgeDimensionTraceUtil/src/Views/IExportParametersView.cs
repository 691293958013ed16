/*
 * Modal export-parameters view that can allow a BPX file and switch between TSX and JSON views.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    public interface IExportParametersView : IModalView
    {
        void AllowBpxFile(bool createBpxFile);
        void ActivateTsxView();
        void ActivateJsonView();
    }
}
