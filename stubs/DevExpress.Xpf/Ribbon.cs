// Stand-in for DevExpress WPF v14.1, DevExpress.Xpf.Ribbon(.Customization): ribbon window, ribbon control, pages, groups, backstage and status bar, as 009's shell and 013 use them.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Ribbon
{
    public class DXRibbonWindow : DXWindow { }

    [ContentProperty("ItemLinks")]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public bool IsVisible { get; set; } = true;
        public string Caption { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    [ContentProperty("Groups")]
    public class RibbonPage : FrameworkContentElement
    {
        public object Caption { get; set; }
        public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();
    }

    [ContentProperty("Pages")]
    public class RibbonPageCategoryBase : FrameworkContentElement
    {
        public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase { }

    public class RibbonPopupMenuShowingEventArgs : RoutedEventArgs
    {
        public PopupMenu Menu { get; set; }
    }
    public delegate void RibbonPopupMenuShowingEventHandler(object sender, RibbonPopupMenuShowingEventArgs e);

    public class ToolbarCustomizationMenuShowingEventArgs : RoutedEventArgs
    {
        public PopupMenu Menu { get; set; }
    }
    public delegate void ToolbarCustomizationMenuShowingEventHandler(object sender, ToolbarCustomizationMenuShowingEventArgs e);

    public enum RibbonQuickAccessToolbarShowMode { AboveRibbon, BelowRibbon }

    [ContentProperty("Categories")]
    public class RibbonControl : Control
    {
        public object ApplicationMenu { get; set; }
        public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new ObservableCollection<RibbonPageCategoryBase>();
        public BarItemLinkCollection ToolbarItemLinks { get; } = new BarItemLinkCollection();
        public bool IsMinimized { get; set; }
        public RibbonQuickAccessToolbarShowMode ToolbarShowMode { get; set; }
        /// <summary>
        /// Neither event is raised anywhere in this stub, so handlers attached to them never run;
        /// DevExpress raises them before it shows the matching popup menu so that handlers can
        /// change it.
        /// </summary>
        public event RibbonPopupMenuShowingEventHandler RibbonPopupMenuShowing;
        public event ToolbarCustomizationMenuShowingEventHandler ToolbarCustomizationMenuShowing;
    }

    public class RibbonStatusBarControl : Control
    {
        public BarItemLinkCollection LeftItemLinks { get; } = new BarItemLinkCollection();
        public BarItemLinkCollection RightItemLinks { get; } = new BarItemLinkCollection();
    }

    [ContentProperty("Items")]
    public class BackstageViewControl : Control
    {
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
        /// <summary>
        /// Setting IsOpen here opens no backstage view, since nothing reads it; in DevExpress it
        /// opens or closes the backstage.
        /// </summary>
        public bool IsOpen { get; set; }
        public object SelectedTab { get; set; }
    }

    public class BackstageItemBase : ContentControl { }

    public class BackstageButtonItem : BackstageItemBase
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(BackstageButtonItem), new PropertyMetadata(null));
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }

    public class BackstageTabItem : BackstageItemBase
    {
        public object ControlPane { get; set; }
    }
}

namespace DevExpress.Xpf.Ribbon.Customization
{
    public class TabsCustomizationControl : Control { }
}
