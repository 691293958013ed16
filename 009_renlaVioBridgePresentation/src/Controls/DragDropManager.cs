/*
 * Acts as a DevExpress drop target that only receives drags: drag-over, drag-leave and drop are
 * passed to the IDragDropView given at construction. Every member used to start a drag from this
 * manager throws NotSupportedException.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using renlaVio.Bridge.Application.Views;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class DragDropManager : DragDropManagerBase
    {
        readonly IDragDropView _view;

        public DragDropManager(IDragDropView view)
        {
           _view = view;
        }

        protected override IList ItemsSource
        {
            get { throw new NotSupportedException(); }
        }

        public override void OnDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            base.OnDragOver(sourceManager, source, pt);
            // Base handling runs first, then the view gets the source manager, element and point
            // for its own drag-over logic.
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
            _view.OnResourceDragLeave();
        }

        protected override void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            // The whole drop is handed to the view without calling the base OnDrop.
            _view.OnResourceDrop(sourceManager, source, pt);
        }

        protected override StartDragEventArgs RaiseStartDragEvent(IndependentMouseEventArgs e)
        {
            throw new NotSupportedException();
        }
    }
}
