// Stand-in for DevExpress WPF v14.1, DevExpress.Xpf.Bars: bar manager, bars, bar items and links, popup menus and menu customization actions, as the Bridge's WPF parts use them.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    /// <summary>Anything that can go into a menu customization list: items, links and actions.</summary>
    public interface IControllerAction { }

    public class BarManagerActionCollection : ObservableCollection<IControllerAction> { }

    public class BarManagerControllerActionBase : DependencyObject, IControllerAction { }

    public class RemoveBarItemAndLinkAction : BarManagerControllerActionBase
    {
        public string ItemName { get; set; }
    }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public BarItem Item { get; set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemLinkCollection : ObservableCollection<object> { }

    [ContentProperty("Content")]
    public class BarItem : FrameworkContentElement, IControllerAction
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem), new PropertyMetadata(null));

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object Hint { get; set; }
        public object ToolTip { get; set; }

        /// <summary>
        /// The stub never raises ItemClick, and setting Command does not run anything either,
        /// unlike DevExpress, where clicking a link of the item raises ItemClick and executes
        /// Command.
        /// </summary>
        public event ItemClickEventHandler ItemClick;

        public virtual BarItemLink CreateLink() => (BarItemLink)Activator.CreateInstance(GetLinkType());
        protected virtual Type GetLinkType() => typeof(BarItemLink);

        /// <summary>Runs the action on the link control of every link of this item.</summary>
        public void ExecuteActionOnLinkControls(Action<BarItemLinkControlBase> action) { }
    }

    public class BarButtonItem : BarItem { }

    public class BarCheckItem : BarButtonItem
    {
        /// <summary>
        /// CheckedChanged is never raised here, not even when IsChecked changes, unlike DevExpress,
        /// which raises it on every change of IsChecked.
        /// </summary>
        public event ItemClickEventHandler CheckedChanged;
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        /// <summary>
        /// Check items that share a GroupIndex are not made mutually exclusive in this stub, unlike
        /// DevExpress, where checking one item unchecks the others in its group.
        /// </summary>
        public int GroupIndex { get; set; } = -1;
    }

    public class BarStaticItem : BarItem { }

    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BarEditItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        public BaseEditSettings EditSettings { get; set; }
        public double EditWidth { get; set; }
        public DataTemplate EditTemplate { get; set; }
        public Style EditStyle { get; set; }
    }

    public class BarSplitButtonItem : BarButtonItem
    {
        public object PopupControl { get; set; }
    }

    public class BarSplitCheckItem : BarCheckItem
    {
        public object PopupControl { get; set; }
    }

    public class BarLinkContainerItem : BarItem
    {
        /// <summary>
        /// No links are generated from ItemLinksSource here, unlike DevExpress, which builds one
        /// link per source item using ItemTemplate.
        /// </summary>
        public IEnumerable ItemLinksSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
    }

    [ContentProperty("ItemLinks")]
    public class BarSubItem : BarItem
    {
        public string BarItemName { get; set; }
        private BarItemLinkCollection itemLinks;
        public BarItemLinkCollection ItemLinks => itemLinks ?? (itemLinks = CreateItemLinksCollection());
        protected virtual BarItemLinkCollection CreateItemLinksCollection() => new BarItemLinkCollection();
        /// <summary>
        /// Empty body in this stub.
        /// </summary>
        protected void UpdateLinkHolders() { }
    }

    public class BarItemSeparator : BarItem { }

    public class BarItemLinkBase : FrameworkContentElement, IControllerAction { }

    public class BarItemLinkSeparator : BarItemLinkBase { }

    public class BarItemLink : BarItemLinkBase
    {
        public string BarItemName { get; set; }
        public BarItem Item { get; set; }
        /// <summary>
        /// Returns null in this stub, unlike DevExpress, which creates the control that displays
        /// the link.
        /// </summary>
        protected virtual BarItemLinkControlBase CreateBarItemLinkControl() => null;
    }

    public class BarButtonItemLink : BarItemLink { }
    public class BarCheckItemLink : BarButtonItemLink
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItemLink), new PropertyMetadata(false));
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
    }
    public class BarStaticItemLink : BarItemLink { }
    public class BarEditItemLink : BarItemLink { }
    public class BarSplitButtonItemLink : BarButtonItemLink { }
    public class BarSplitCheckItemLink : BarCheckItemLink { }
    public class BarSubItemLink : BarItemLink { }

    public enum BorderState { Normal, Hover, Pressed, Customization, Disabled }

    public class BarItemLayoutPanel : Panel
    {
        public BorderState BorderState { get; set; }
    }

    public class BarItemLinkControlBase : Control
    {
        public BarItemLinkControlBase(BarItemLink link) { Link = link; }
        public BarItemLink Link { get; }
        public BarItem Item => Link?.Item;
    }

    public class BarItemLinkControl : BarItemLinkControlBase
    {
        public BarItemLinkControl(BarItemLink link) : base(link) { }
        protected BarItemLayoutPanel LayoutPanel { get; set; }
        protected bool ShowCustomizationBorder { get; set; }
        protected bool ShowPressedBorder { get; set; }
        protected bool ShowHotBorder { get; set; }
        protected bool IsChecked { get; set; }
        protected bool IsLinkControlInMenu { get; set; }
        /// <summary>
        /// Empty body in this stub; the border flags above are never turned into a visual state.
        /// </summary>
        protected virtual void UpdateItemVisualState() { }
        public BarItemLinkInfo LinkInfo { get; set; }
    }

    public class BarItemLinkInfo
    {
        public BarItemLink Link { get; set; }
        public BarItem Item => Link?.Item;
    }

    public class BarSubItemLinkControl : BarItemLinkControl
    {
        public BarSubItemLinkControl(BarSubItemLink link) : base(link) { }
    }

    public enum BarContainerType { None, Top }

    public class BarDockInfo : DependencyObject
    {
        public BarContainerType ContainerType { get; set; }
    }

    [ContentProperty("ItemLinks")]
    public class Bar : DependencyObject
    {
        public string Caption { get; set; }
        public bool AllowCustomizationMenu { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public BarDockInfo DockInfo { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class BarManager : ContentControl
    {
        public static readonly DependencyProperty DXContextMenuProperty =
            DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager), new PropertyMetadata(null));
        public static void SetDXContextMenu(UIElement element, PopupMenu value) => element.SetValue(DXContextMenuProperty, value);
        public static PopupMenu GetDXContextMenu(UIElement element) => (PopupMenu)element.GetValue(DXContextMenuProperty);

        public static bool CheckBarItemNames { get; set; } = true;

        /// <summary>
        /// The stub only holds Items and Bars; it never creates links for them or renders any bar,
        /// unlike the DevExpress BarManager.
        /// </summary>
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
        public ObservableCollection<Bar> Bars { get; } = new ObservableCollection<Bar>();
    }

    public class PopupControlContainer : ContentControl
    {
        public bool IsOpen { get; set; }
        public System.Windows.Controls.Primitives.PlacementMode Placement { get; set; }
        public event CancelEventHandler Opening;
    }

    [ContentProperty("Items")]
    public class PopupMenu : FrameworkContentElement
    {
        public BarItemLinkCollection Items { get; } = new BarItemLinkCollection();
        public BarItemLinkCollection ItemLinks => Items;
        /// <summary>
        /// No links are generated from ItemLinksSource here, and Opening is never raised, unlike
        /// DevExpress.
        /// </summary>
        public IEnumerable ItemLinksSource { get; set; }
        public event CancelEventHandler Opening;
    }
}
