// Stand-in for DevExpress WPF v14.1, DevExpress.Xpf.LayoutControl, .NavBar and .Docking: layout groups and items, the navigation bar, and the dock layout manager, as the Bridge's WPF parts use them.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.LayoutControl
{
    public enum LayoutGroupView { Group, GroupBox }

    public class LayoutGroup : StackPanel
    {
        public object Header { get; set; }
        public LayoutGroupView View { get; set; }
        public Style GroupBoxStyle { get; set; }
        public bool IsCollapsible { get; set; }
        public bool IsCollapsed { get; set; }
        public event EventHandler Expanded;
    }

    public class LayoutControl : LayoutGroup
    {
        public static readonly DependencyProperty AllowHorizontalSizingProperty =
            DependencyProperty.RegisterAttached("AllowHorizontalSizing", typeof(bool), typeof(LayoutControl), new PropertyMetadata(false));
        public static bool GetAllowHorizontalSizing(UIElement element) => (bool)element.GetValue(AllowHorizontalSizingProperty);
        public static void SetAllowHorizontalSizing(UIElement element, bool value) => element.SetValue(AllowHorizontalSizingProperty, value);

        public Thickness Padding { get; set; }
    }

    public class LayoutItem : ContentControl
    {
        public object Label { get; set; }
    }
}

namespace DevExpress.Xpf.NavBar
{
    public enum DisplaySource { Items, Content }

    public class NavBarGroup : FrameworkContentElement
    {
        public object Header { get; set; }
        public object Content { get; set; }
        public DisplaySource DisplaySource { get; set; }
    }

    public class NavBarViewBase : Control { }
    public class NavigationPaneView : NavBarViewBase
    {
        public bool IsExpanded { get; set; } = true;
    }
    public class NavPaneExpandButton : Button { }

    public class NavBarControl : Control
    {
        public NavBarViewBase View { get; set; }
        public NavBarGroup ActiveGroup { get; set; }
        public ObservableCollection<NavBarGroup> Groups { get; } = new ObservableCollection<NavBarGroup>();
    }
}

namespace DevExpress.Xpf.Docking
{
    public class BaseLayoutItem : ContentControl
    {
        public new LayoutGroup Parent => base.Parent as LayoutGroup;
        public Size FloatSize { get; set; }
        public GridLength ItemWidth { get; set; }
        public GridLength ItemHeight { get; set; }
        public object Caption { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool AllowClose { get; set; } = true;
        public bool AllowHide { get; set; } = true;
    }

    public class LayoutPanel : BaseLayoutItem
    {
        public bool IsClosed { get; set; }
    }

    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        public Orientation Orientation { get; set; }
        public ObservableCollection<BaseLayoutItem> Items { get; } = new ObservableCollection<BaseLayoutItem>();
    }

    public class AutoHideGroup : LayoutGroup
    {
        public Dock DockType { get; set; }
        public static readonly DependencyProperty AutoHideSizeProperty =
            DependencyProperty.RegisterAttached("AutoHideSize", typeof(Size), typeof(AutoHideGroup), new PropertyMetadata(Size.Empty));
        public static Size GetAutoHideSize(DependencyObject target) => (Size)target.GetValue(AutoHideSizeProperty);
        public static void SetAutoHideSize(DependencyObject target, Size value) => target.SetValue(AutoHideSizeProperty, value);
        public Size AutoHideSize { get => GetAutoHideSize(this); set => SetAutoHideSize(this, value); }
    }

    public interface IDockController
    {
        void Restore(BaseLayoutItem item);
        void Activate(BaseLayoutItem item);
    }

    public class DockLayoutManager : Control
    {
        private sealed class Controller : IDockController
        {
            /// <summary>
            /// Restore only clears IsClosed and Activate only moves keyboard focus to the item,
            /// whereas DevExpress puts a closed panel back into the layout and makes the item the
            /// active one.
            /// </summary>
            public void Restore(BaseLayoutItem item) { if (item is LayoutPanel p) p.IsClosed = false; }
            public void Activate(BaseLayoutItem item) => item.Focus();
        }

        public IDockController DockController { get; } = new Controller();
        /// <summary>
        /// Never raised in this stub, whereas DevExpress raises it after a panel is docked, floated
        /// or auto-hidden.
        /// </summary>
        public event Base.DockOperationCompletedEventHandler DockOperationCompleted;
        public LayoutGroup LayoutRoot { get; set; }
        public ObservableCollection<AutoHideGroup> AutoHideGroups { get; } = new ObservableCollection<AutoHideGroup>();
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public enum DockOperation { Dock, Float, AutoHide }

    public class DockOperationCompletedEventArgs : RoutedEventArgs
    {
        public DockOperation DockOperation { get; set; }
        public Docking.BaseLayoutItem Item { get; set; }
    }

    public delegate void DockOperationCompletedEventHandler(object sender, DockOperationCompletedEventArgs e);
}
