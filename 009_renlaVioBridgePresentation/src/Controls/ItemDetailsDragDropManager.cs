/*
 * Receives drags over the item details area and passes drag-over, drag-leave and drop to the
 * ItemDetailsView given at construction. Members used to start a drag from this manager throw
 * NotSupportedException.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using renlaVio.Bridge.Presentation.Views;
using System.Collections;
using System.Windows;
using System.Windows.Input;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class ItemDetailsDragDropManager : DragDropManagerBase
    {
        private readonly ItemDetailsView _view;
        /// <summary>
        /// Holds the source manager of the latest drag-over, because OnDragLeave gets no arguments
        /// and hands this stored value to the view; it is null if a leave comes before any
        /// drag-over.
        /// </summary>
        private DragDropManagerBase _sourceManager;


        public ItemDetailsDragDropManager(ItemDetailsView view)
        {
            _view = view;
        }

        protected override IList CalcDraggingRows(DevExpress.Xpf.Core.IndependentMouseEventArgs e)
        {
            throw new System.NotSupportedException();
        }

        protected override bool CanStartDrag(MouseButtonEventArgs e)
        {
            throw new System.NotSupportedException();
        }

        protected override IList ItemsSource
        {
            get { throw new System.NotSupportedException(); }
        }

        protected override StartDragEventArgs RaiseStartDragEvent(DevExpress.Xpf.Core.IndependentMouseEventArgs e)
        {
            throw new System.NotSupportedException();
        }

        public override void OnDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            base.OnDragOver(sourceManager, source, pt);
            _view.OnItemDetailsDragOver(sourceManager, source, pt);
            // Each drag-over replaces the stored manager, after the view has already been
            // notified.
            _sourceManager = sourceManager;

        }

        protected override void OnDragLeave()
        {
            base.OnDragLeave();
            _view.OnItemDetailsDragLeave(_sourceManager);
        }

        protected override void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            // The whole drop is handed to the view without calling the base OnDrop.
            _view.OnItemDetailsDrop(sourceManager, source, pt);
        }
    }
}
