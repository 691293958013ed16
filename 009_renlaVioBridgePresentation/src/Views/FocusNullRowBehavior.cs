using System.Windows;
using System.Windows.Interactivity;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Leaves a grid view with no focused row once it is loaded, so no row shows as selected
    /// before the user picks one.
    /// </summary>
    public class FocusNullRowBehavior : Behavior<DataViewBase>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.FocusedRowHandle = DataControlBase.InvalidRowHandle;
        }
    }
}
