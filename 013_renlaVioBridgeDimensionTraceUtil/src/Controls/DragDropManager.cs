/*
 * Acts as a drop target only for a grid: drag-over, drag-leave and drop are passed on to the
 * IDragDropView given at construction, while the members a drag source would need throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;

namespace renlaVio.Bridge.DimensionTraceUtility.Controls
{
    /// <summary>
    /// Drop-only manager of the mapping grids: drag over, leave and drop go to the window
    /// (IDragDropView); it never starts a drag itself.
    /// </summary>
    public class DragDropManager : DragDropManagerBase
    {
        private readonly IDragDropView _view;

        public DragDropManager(IDragDropView view)
        {
            _view = view;
        }

        protected override IList ItemsSource
        {
            // Rows come only from a drag source; this manager has none, so the getter throws.
            get { throw new NotSupportedException(); }
        }

        public override void OnDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            base.OnDragOver(sourceManager, source, pt);
            // Runs the base handling first, then passes the source manager, source element and
            // point to the view unchanged.
            _view.OnResourceDragOver(sourceManager, source, pt);
        }

        protected override IList CalcDraggingRows(IndependentMouseEventArgs e)
        {
            throw new NotSupportedException();
        }

        protected override bool CanStartDrag(MouseButtonEventArgs e)
        {
            throw new NotSupportedException();
        }

        protected override void OnDragLeave()
        {
            base.OnDragLeave();
            // The base runs first here as well, then the view is told the drag left.
            _view.OnResourceDragLeave();
        }

        protected override void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            // The base OnDrop is not called, so the view alone decides what a drop does.
            _view.OnResourceDrop(sourceManager, source, pt);
        }

        protected override StartDragEventArgs RaiseStartDragEvent(IndependentMouseEventArgs e)
        {
            throw new NotSupportedException();
        }
    }
}
