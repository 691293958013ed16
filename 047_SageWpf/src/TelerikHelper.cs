/*
 * Static helpers for Telerik controls. One method sets the shared Office2013 palette colors and
 * font. An attached EnsureFocus property focuses a control when its value changes to false. Other
 * methods put a tree item into edit mode after a short timer delay, pull the first item of a given
 * type out of an event payload, and scroll a grid so an item sits at the top.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeView;

namespace Sage.Wpf
{
    /// <summary>
    /// Telerik control extensions/helpers
    /// </summary>
    public static class TelerikHelper
    {
        #region Fields
        /// <summary>
        /// Delay in milliseconds before ForceTreeViewEdit looks for the item's container.
        /// </summary>
        private const int TimerInterval = 100;
        /// <summary>
        /// Attached bool with no default value given, so it starts as false. The callback runs only
        /// when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty EnsureFocusProperty =
            DependencyProperty.RegisterAttached("EnsureFocus", typeof(bool), typeof(TelerikHelper), new PropertyMetadata(OnEnsureFocusChanged));
        #endregion Fields

        /// <summary>
        /// Assigns the static Office2013 palette, so the colors and font apply to every control
        /// that uses that theme.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Set colors to Sage Style Guide theme (https://wiki.example/display/tel/Sage+theme).")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Set colors to Sage Style Guide theme.")]
        public static void SetSageStyleGuideThemeColors()
        {
            // Each string is parsed by ColorConverter as a "#AARRGGBB" color and cast to Color; a
            // malformed string would throw here.
            Telerik.Windows.Controls.Office2013Palette.Palette.AccentColor = (Color)ColorConverter.ConvertFromString("#FF0072C6");
            Telerik.Windows.Controls.Office2013Palette.Palette.AccentMainColor = (Color)ColorConverter.ConvertFromString("#FF9ACE99");
            Telerik.Windows.Controls.Office2013Palette.Palette.BasicColor = (Color)ColorConverter.ConvertFromString("#FFFDFDFD");
            Telerik.Windows.Controls.Office2013Palette.Palette.MainColor = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
            Telerik.Windows.Controls.Office2013Palette.Palette.StrongColor = (Color)ColorConverter.ConvertFromString("#FF767676");
            Telerik.Windows.Controls.Office2013Palette.Palette.InvertedColor = (Color)ColorConverter.ConvertFromString("#FF000000");
            Telerik.Windows.Controls.Office2013Palette.Palette.EffectAccentLowColor = (Color)ColorConverter.ConvertFromString("#FFE7E7E7");
            Telerik.Windows.Controls.Office2013Palette.Palette.EffectAccentHighColor = (Color)ColorConverter.ConvertFromString("#FFDCE9DC");
            Telerik.Windows.Controls.Office2013Palette.Palette.EffectLowColor = (Color)ColorConverter.ConvertFromString("#33FFFFFF");
            Telerik.Windows.Controls.Office2013Palette.Palette.EffectHighColor = (Color)ColorConverter.ConvertFromString("#33000000");
            Telerik.Windows.Controls.Office2013Palette.Palette.MediumLightColor = (Color)ColorConverter.ConvertFromString("#FFE1E1E1");
            Telerik.Windows.Controls.Office2013Palette.Palette.LowLightMainColor = (Color)ColorConverter.ConvertFromString("#FFF1F1F1");
            Telerik.Windows.Controls.Office2013Palette.Palette.LowLightColor = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
            Telerik.Windows.Controls.Office2013Palette.Palette.LowDarkColor = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
            Telerik.Windows.Controls.Office2013Palette.Palette.MediumDarkColor = (Color)ColorConverter.ConvertFromString("#FFC6C6C6");
            Telerik.Windows.Controls.Office2013Palette.Palette.HighLightColor = (Color)ColorConverter.ConvertFromString("#FFD4D4D4");
            Telerik.Windows.Controls.Office2013Palette.Palette.HighDarkColor = (Color)ColorConverter.ConvertFromString("#FFABABAB");
            Telerik.Windows.Controls.Office2013Palette.Palette.ValidationColor = (Color)ColorConverter.ConvertFromString("#FFD41111");
            Telerik.Windows.Controls.Office2013Palette.Palette.FontFamily = new FontFamily("Segoe UI");
        }

        /// <summary>
        /// A null target reads as false instead of throwing.
        /// </summary>
        public static bool GetEnsureFocus(DependencyObject dependencyObject)
        {
            return dependencyObject != null && (bool)dependencyObject.GetValue(EnsureFocusProperty);
        }

        /// <summary>
        /// A null target is ignored.
        /// </summary>
        public static void SetEnsureFocus(DependencyObject dependencyObject, bool value)
        {
            if (dependencyObject != null)
            {
                dependencyObject.SetValue(EnsureFocusProperty, value);
            }
        }

        /// <summary>
        /// Defers BeginEdit by one timer tick so that a freshly added item can get its container
        /// first. The timer stops on its first tick, so there is one attempt only. If no container
        /// exists by then, nothing happens. DispatcherTimer ticks on the dispatcher of the thread
        /// that created it.
        /// </summary>
        public static void ForceTreeViewEdit(RadTreeView treeView, object item)
        {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(TimerInterval) };
            timer.Tick += (o, args) =>
            {
                timer.Stop();
                // ContainerFromItemRecursive also searches nested levels, so items below the root
                // can be found.
                var treeViewItem = treeView.ContainerFromItemRecursive(item) as EditableHeaderedItemsControl;
                if (treeViewItem != null)
                {
                    treeViewItem.BeginEdit();
                }
            };

            timer.Start();
        }

        /// <summary>
        /// Gets the payload item from the routed event data.
        /// </summary>
        /// <typeparam name="T">The type of object being get.</typeparam>
        /// <param name="payload">The routed event data that contains the item..</param>
        /// <returns>The item, the default value if it is not found.</returns>
        public static T GetItemFromPayload<T>(object payload)
        {
            // A payload that is not enumerable gives default(T). Otherwise the first element that
            // is a T is returned. A string counts as enumerable, so GetItemFromPayload<char>("ab")
            // returns 'a'.
            var enumerable = payload as IEnumerable;
            if (enumerable == null)
                return default(T);
            var items = enumerable.OfType<T>();
            return items.FirstOrDefault();
        }

        /// <summary>
        /// Scrolls an item to the top row of a radgridview.
        /// </summary>
        /// <param name="grid">The radgridview that contains the item.</param>
        /// <param name="item">The item to scroll to the top.</param>
        public static void ScrollItemToTop(RadGridView grid, object item)
        {
            if (grid == null || item == null)
            {
                return;
            }
            // ScrollIntoView runs before the index check. An item not in Items therefore still
            // gets this call but no offset scroll.
            grid.ScrollIntoView(item);
            if (grid.Items.IndexOf(item) < 0)
            {
                return;
            }
            //item's Index * rowheight to keep item in view on resize
            double itemOffset = grid.Items.IndexOf(item) * grid.RowHeight;
            // Takes the first GridViewScrollViewer in the grid's visual tree. If the template has
            // no such viewer, the null-conditional skips the scroll.
            grid.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault()?.ScrollToVerticalOffset(itemOffset);
        }

        /// <summary>
        /// Only a change to false focuses the target. A change to true does nothing, and targets
        /// that are not a Control are ignored.
        /// </summary>
        private static void OnEnsureFocusChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == false)
            {
                var control = dependencyObject as Control;
                control?.Focus();
            }
        }
    }
}
