using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Sage.Wpf
{
    /// <summary>
    /// A button that also carries a menu (its <see cref="FrameworkElement.ContextMenu"/>), opened
    /// below the button by <see cref="OpenButtonMenu"/>.
    /// </summary>
    public class SplitButton : Button
    {
        /// <summary>
        /// Opens the button's menu under the button; does nothing when it has none.
        /// </summary>
        protected void OpenButtonMenu()
        {
            if (ContextMenu == null)
            {
                return;
            }

            ContextMenu.PlacementTarget = this;
            ContextMenu.Placement = PlacementMode.Bottom;
            ContextMenu.IsOpen = true;
        }
    }
}
