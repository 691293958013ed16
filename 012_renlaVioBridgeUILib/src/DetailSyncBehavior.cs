/*
 * Attached to a detail GridControl nested inside a master grid. On attach it walks up from the
 * detail grid's templated parent to the enclosing GridControl. It takes the first ScrollViewer
 * inside that grid, scrolls it to the top, and listens to the master's PreviewMouseWheel. Wheel
 * input that starts inside the detail grid moves the master's ScrollViewer instead. Detaching
 * removes the handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.UILib
{
    public class DetailSyncBehavior : Behavior<GridControl>
    {
        private ScrollViewer _scrollViewer;

        public GridControl DetailGrid => AssociatedObject;
        public GridControl MasterGrid { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The search starts at TemplatedParent, so the detail grid must sit inside a template.
            // If no master is found the behavior does nothing.
            MasterGrid = LayoutHelper.FindParentObject<GridControl>(((FrameworkElement)DetailGrid).TemplatedParent);
            if (MasterGrid == null) return;
            MasterGrid.PreviewMouseWheel += MasterGrid_PreviewMouseWheel;
            _scrollViewer = (ScrollViewer)LayoutHelper.FindElementByType((FrameworkElement)MasterGrid, typeof(ScrollViewer));
            if (_scrollViewer == null) return;
            _scrollViewer.ScrollToTop();
        }

        private void MasterGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var gridParent = LayoutHelper.FindParentObject<GridControl>(e.OriginalSource as DependencyObject);
            // gridParent is the nearest GridControl above the event source. Matching DetailGrid
            // means the wheel is over this detail grid and not over a grid nested deeper.
            if (_scrollViewer != null && gridParent == DetailGrid)
            {
                // A negative Delta scrolls down. The offset moves by 1 whatever the delta's size.
                // The event is not marked handled.
                if (e.Delta < 0)
                    _scrollViewer.ScrollToVerticalOffset(_scrollViewer.VerticalOffset + 1);
                else
                    _scrollViewer.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - 1);
            }
        }

        protected override void OnDetaching()
        {
            if (MasterGrid != null)
                MasterGrid.PreviewMouseWheel -= MasterGrid_PreviewMouseWheel;
            base.OnDetaching();
        }
    }
}
