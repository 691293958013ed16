using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.DimensionTraceUtility.Controls
{
    /// <summary>
    /// Drop-target factory the trace utility's grids are given, as the Bridge's views have theirs;
    /// it keeps the base drop-target behaviour unchanged.
    /// </summary>
    public class DragDropManagerFactory : DragDropManagerBase.DragDropManagerDropTargetFactory
    {
    }
}
