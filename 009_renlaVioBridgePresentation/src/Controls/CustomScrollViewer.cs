using System.Windows;
using System.Windows.Controls;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class CustomScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Every child added to this viewer has its RequestBringIntoView marked handled. Focusing
        /// or selecting content inside therefore never makes this viewer scroll on its own.
        /// </summary>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            var addedElement = visualAdded as FrameworkElement;
            if (addedElement == null) return;

            //Subscribe to RequestBringIntoView event
            addedElement.RequestBringIntoView += (d, args) =>
            {
                //Mark the event as Handled, so the ScrollViewer will NOT process this event
                args.Handled = true;
            };
        }
    }
}
