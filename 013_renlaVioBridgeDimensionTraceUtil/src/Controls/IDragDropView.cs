/*
 * Contract for a view that handles a resource being dragged over it, dropped on it, or leaving it.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Controls
{
    using System.Windows;

    public interface IDragDropView
    {
        void OnResourceDragLeave();
        void OnResourceDragOver(object sourceManager, UIElement source, Point pt);
        void OnResourceDrop(object sourceManager, UIElement source, Point pt);
    }
}
