/*
 * Extends the DevExpress grid drag-drop manager so an outside editor can act as a drop target, and
 * so drags start only from the grid's own view.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Input;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class GridControlDragDropManager : GridDragDropManager
    {

        /// <summary>
        /// Switches drag feedback between a data-area target with drag info shown and no target
        /// with drag info hidden, depending on isDroppableArea.
        /// </summary>
        public void ProcessDragOverEditor(UIElement source, Point pt, bool isDroppableArea = true)
        {
            if (isDroppableArea)
            {
                SetDropTargetType(DropTargetType.DataArea);
                SetDragInfoVisibility(true);
            }
            else
            {
                SetDropTargetType(DropTargetType.None);
                SetDragInfoVisibility(false);
            }
        }

        public void ProcessDropToEditor(UIElement source, Point pt)
        {
        }

        protected override bool CanStartDrag(MouseButtonEventArgs e)
        {
            // No drag may start while a cell is being edited.
            if (View.IsEditing) return false;

            base.CanStartDrag(e);
            TableViewHitInfo tableViewHitInfo = MouseDownHitInfo as TableViewHitInfo;
            // A drag starts only when the mouse-down source lies inside this TableView and the hit
            // was not on a scroll bar.
            return LayoutHelper.FindLayoutOrVisualParentObject(e.OriginalSource as DependencyObject, typeof(TableView)) == View &&
                tableViewHitInfo.HitTest != TableViewHitTest.ScrollBar;
        }
    }
}
