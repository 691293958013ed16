/*
 * Makes a backstage button flip the IsPinned flag of the RecentBridge in its DataContext on each
 * left-button release.
 */
using System.Windows.Input;
using DevExpress.Xpf.Ribbon;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class ToggleBackstageButtonItem : BackstageButtonItem
    {
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            var dataContext = ((BackstageButtonItem)e.Source as System.Windows.FrameworkElement).DataContext as RecentBridge;

            if (dataContext == null) return;

            if (dataContext.IsPinned)
            {
                dataContext.IsPinned = false;
            }
            else
            {
                dataContext.IsPinned = true;
            }
            // Marked handled only after a toggle; when DataContext is not a RecentBridge, the
            // method returns early and the event stays unhandled.
            e.Handled = true;
        }
    }
}
