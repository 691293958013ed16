/*
 * Lets an outside editor act as a drop target for tree-list drags by always reporting the data
 * area as the target, while the drop method does nothing.
 */
using System.Windows;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class TreeListControlDragDropManager : TreeListDragDropManager
    {       
        public void ProcessDragOverEditor(UIElement source, Point pt)
        {
            SetDropTargetType(DropTargetType.DataArea);
        }

        public void ProcessDropToEditor(UIElement source, Point pt)
        {
        }
    }
}
