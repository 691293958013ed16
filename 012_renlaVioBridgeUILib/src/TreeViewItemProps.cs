/*
 * An attached bool property, IsRootLevel, false by default, with standard accessors. XAML can use
 * it to flag elements as top level; nothing in this class sets it.
 */
using System.Windows;

namespace renlaVio.Bridge.UILib
{
    public static class TreeViewItemProps
    {
        public static readonly DependencyProperty IsRootLevelProperty =
            DependencyProperty.RegisterAttached("IsRootLevel", typeof(bool), typeof(TreeViewItemProps), new UIPropertyMetadata(false));
        public static bool GetIsRootLevel(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsRootLevelProperty);
        }
        public static void SetIsRootLevel(DependencyObject obj, bool value)
        {
            obj.SetValue(IsRootLevelProperty, value);
        }

    }
}
