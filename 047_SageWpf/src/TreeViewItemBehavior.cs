using System.Windows;
using System.Windows.Controls;


namespace Sage.Wpf
{
    /// <summary>
    /// Attached behavior that brings a tree view item into view when it
    /// becomes selected.
    /// </summary>
    public static class TreeViewItemBehavior
    {
        /// <summary>
        /// Register the "Attached" property IsBroughtIntoViewWhenSelected (IsBIVWS)
        /// </summary>
        public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty =
            DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected", typeof(bool), typeof(TreeViewItemBehavior),
            new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));


        /// <summary>
        /// Sets the attached property IsBroughtIntoViewWhenSelected (IsBIVWS)
        /// </summary>
        public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
        {
            // Unlike the other setters here, a null item is not guarded against.
            treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
        }
        
        /// <summary>
        /// Called when [is brought into view when selected changed].
        /// </summary>
        /// <param name="depObj">The dep obj.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            TreeViewItem item = depObj as TreeViewItem;
            
            if (item == null)
            {
                return;
            }

            // A non-bool value is ignored, leaving any existing subscription in place.
            if (!(e.NewValue is bool))
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                // Each change to true adds another handler, so setting true twice without a false
                // in between makes BringIntoView run twice per selection.
                item.Selected += OnTreeViewItemSelected;
            }
            else
            {
                item.Selected -= OnTreeViewItemSelected;
            }
        }
        
        /// <summary>
        /// Called when [tree view item selected].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            // Only react to the Selected event raised by the TreeViewItem
            // whose IsSelected property was modified.  Ignore all ancestors
            // who are merely reporting that a descendant's Selected fired.
            if (!ReferenceEquals(sender, e.OriginalSource))
            {
                return;
            }

            TreeViewItem item = e.OriginalSource as TreeViewItem;

            if (item != null)
            {
                // BringIntoView scrolls only this item's container into view; it does not expand
                // collapsed ancestors.
                item.BringIntoView();
            }
        }
    }
}
