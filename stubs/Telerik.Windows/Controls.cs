// Stand-in for Telerik UI for WPF, Telerik.Windows(.Controls): menus, tree view, list box, combo box, rich text box, palette, localization, visual-tree helpers, as 047 calls them.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs { }
}

namespace Telerik.Windows.Controls
{
    public static class ChildrenOfTypeExtensions
    {
        /// <summary>All visual descendants of type T, depth first.</summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T t) yield return t;
                foreach (var c in child.ChildrenOfType<T>()) yield return c;
            }
        }
    }

    public static class ParentOfTypeExtensions
    {
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var p = element == null ? null : Parent(element); p != null; p = Parent(p))
                if (p is T t) return t;
            return null;
        }

        private static DependencyObject Parent(DependencyObject d) =>
            d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
    }

    public class LocalizationManager
    {
        /// <summary>
        /// Returns null for every key in this stub, whereas Telerik's LocalizationManager returns
        /// the control's built-in text for a key that is not overridden.
        /// </summary>
        public virtual string GetStringOverride(string key) => null;
    }

    public class Office2013Palette
    {
        /// <summary>
        /// Every colour here starts as default(Color) and FontFamily as null, whereas Telerik's
        /// palette carries the Office 2013 theme's colours and font.
        /// </summary>
        public static Office2013Palette Palette { get; } = new Office2013Palette();
        public Color AccentColor { get; set; }
        public Color AccentMainColor { get; set; }
        public Color BasicColor { get; set; }
        public Color MainColor { get; set; }
        public Color StrongColor { get; set; }
        public Color InvertedColor { get; set; }
        public Color EffectAccentLowColor { get; set; }
        public Color EffectAccentHighColor { get; set; }
        public Color EffectLowColor { get; set; }
        public Color EffectHighColor { get; set; }
        public Color MediumLightColor { get; set; }
        public Color LowLightMainColor { get; set; }
        public Color LowLightColor { get; set; }
        public Color LowDarkColor { get; set; }
        public Color MediumDarkColor { get; set; }
        public Color HighLightColor { get; set; }
        public Color HighDarkColor { get; set; }
        public Color ValidationColor { get; set; }
        public FontFamily FontFamily { get; set; }
    }

    public class RadMenuItem : HeaderedItemsControl
    {
        public object Icon { get; set; }
        /// <summary>
        /// These are plain properties in this stub, so clicking the item runs no Command, unlike
        /// Telerik's RadMenuItem, which executes it with CommandParameter.
        /// </summary>
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public bool IsSeparator { get; set; }
        public bool IsChecked { get; set; }
    }

    public class RadMenuSeparatorItem : RadMenuItem { }

    public class RadContextMenu : ItemsControl
    {
        /// <summary>
        /// Setting IsOpen shows nothing and OnOpened is never called in this stub, whereas in
        /// Telerik's RadContextMenu setting it opens the menu.
        /// </summary>
        public bool IsOpen { get; set; }
        protected virtual void OnOpened(RadRoutedEventArgs e) { }

        /// <summary>The element of type T under the mouse in the menu's placement target.</summary>
        public T GetClickedElement<T>() where T : FrameworkElement
        {
            var target = PlacementTarget;
            var hit = target == null ? null : target.InputHitTest(Mouse.GetPosition(target)) as DependencyObject;
            return hit as T ?? hit?.ParentOfType<T>();
        }

        public UIElement PlacementTarget { get; set; }
    }

    public class EditableHeaderedItemsControl : HeaderedItemsControl
    {
        public bool IsInEditMode { get; private set; }
        /// <summary>
        /// Only sets the flag in this stub, whereas Telerik's BeginEdit switches the item to its
        /// editor.
        /// </summary>
        public bool BeginEdit() => IsInEditMode = true;
    }

    public class RadTreeView : ItemsControl
    {
        public SelectionMode SelectionMode { get; set; }
        public System.Collections.IList SelectedItems { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
        /// <summary>
        /// Finds only containers of top-level items in this stub, unlike Telerik's, which also
        /// searches nested tree items.
        /// </summary>
        public object ContainerFromItemRecursive(object item) => ItemContainerGenerator.ContainerFromItem(item);
    }

    public class RadTreeViewItem : EditableHeaderedItemsControl
    {
        public RadTreeView ParentTreeView => this.ParentOfType<RadTreeView>();
        public bool IsSelected { get; set; }
        public object Item => DataContext;
    }

    public class RadListBox : ListBox { }

    public class RadListBoxItem : ListBoxItem
    {
        public RadListBox ParentSelector => this.ParentOfType<RadListBox>();
    }

    public class RadComboBox : ComboBox { }

    public class RadGridView : GridViewDataControl { }

    public class GridViewColumn : FrameworkContentElement
    {
        public string UniqueName { get; set; }
        public int DisplayIndex { get; set; }
        public bool IsVisible { get; set; } = true;
        public object Header { get; set; }
        public GridViewLength Width { get; set; }
        public double MinWidth { get; set; }
        public double ActualWidth { get; set; }
        public SortingState SortingState { get; set; }
        public int SortingIndex { get; set; } = -1;
        public Telerik.Windows.Data.IColumnFilterDescriptor ColumnFilterDescriptor { get; set; }
        public void ClearFilters() => ColumnFilterDescriptor?.Clear();
    }

    public class GridViewBoundColumnBase : GridViewColumn { }
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        public bool IsComboBoxEditable { get; set; }
    }

    public enum SortingState { None, Ascending, Descending }
    public enum GridViewLengthUnitType { Auto, Pixel }

    public struct GridViewLength
    {
        public GridViewLength(double value, GridViewLengthUnitType type, double desiredValue, double displayValue)
        {
            Value = value; UnitType = type; DesiredValue = desiredValue; DisplayValue = displayValue;
        }
        public static GridViewLength Auto => new GridViewLength(1, GridViewLengthUnitType.Auto, 0, 0);
        public double Value { get; }
        public GridViewLengthUnitType UnitType { get; }
        public double DesiredValue { get; }
        public double DisplayValue { get; }
        public static implicit operator GridViewLength(double value) => new GridViewLength(value, GridViewLengthUnitType.Pixel, value, value);
    }

    public enum ExportElement { HeaderRow, GroupHeaderCell }

    public class GridViewDocumentExportOptions
    {
        public bool ExportDefaultStyles { get; set; }
        public bool ShowColumnFooters { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowGroupFooters { get; set; }
        public bool AutoFitColumnsWidth { get; set; }
    }

    public class GridViewDocumentVisualExportParameters
    {
        public CellSelectionStyle Style { get; set; }
    }

    public class GridViewElementExportingToDocumentEventArgs : System.EventArgs
    {
        public ExportElement Element { get; set; }
        public object VisualParameters { get; set; }
    }

    public class GridViewCellExportingEventArgs : GridViewElementExportingToDocumentEventArgs { }

    public class RadRichTextBox : Control
    {
        public Telerik.Windows.Documents.UI.Layers.UILayersBuilder UILayersBuilder { get; set; }
        public bool IsSpellCheckingEnabled { get; set; } = true;
    }
}
