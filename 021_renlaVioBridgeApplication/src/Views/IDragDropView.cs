/*
 * Drag-and-drop contract. DragOver and Drop each receive the source manager, source element and
 * Point, and DragLeave receives nothing.
 */
using System.Windows;

namespace renlaVio.Bridge.Application.Views
{
    public interface IDragDropView
    {
        void OnResourceDragLeave();

        void OnResourceDragOver(object sourceManager, UIElement source, Point pt);

        void OnResourceDrop(object sourceManager, UIElement source, Point pt);
    }
}
