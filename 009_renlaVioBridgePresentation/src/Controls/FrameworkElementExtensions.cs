using System.Windows;

namespace renlaVio.Bridge.Infrastructure
{
    /// <summary>
    /// Placement helpers for elements on screen (ReviewItemListingView reports its panel's position).
    /// </summary>
    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// The element's top edge in screen coordinates.
        /// </summary>
        public static double GetTop(this FrameworkElement element)
        {
            return element.PointToScreen(new Point(0, 0)).Y;
        }
    }
}
