// Stand-in for DevExpress WPF v14.1, DevExpress.Xpf.Core(.Native): windows, splash screen, theme manager, tab control, wait indicator, tree helpers, as the Bridge's WPF parts call them.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public class DXFrameworkContentElement : FrameworkContentElement { }

    public class DXWindow : Window
    {
        public enum ButtonParts { PART_Minimize, PART_Maximize }
    }

    public interface ISplashScreen
    {
        void Progress(double value);
        void CloseSplashScreen();
        void SetProgressState(bool isIndeterminate);
    }

    /// <summary>Shows one splash window of type T at a time.</summary>
    public static class DXSplashScreen
    {
        private static Window current;

        public static bool IsActive => current != null;

        /// <summary>
        /// The window is created and shown on the calling thread, unlike DevExpress, which runs the
        /// splash screen on its own thread.
        /// </summary>
        public static void Show<T>() where T : Window, new()
        {
            current = new T();
            current.Show();
        }

        public static void Close()
        {
            var window = current;
            current = null;
            window?.Close();
        }

        /// <summary>
        /// The action runs synchronously on the calling thread, whereas DevExpress dispatches it to
        /// the splash screen's thread.
        /// </summary>
        public static void CallSplashScreenMethod<T>(Action<T> action) where T : Window
        {
            if (current is T window) action(window);
        }
    }

    public static class ThemeManager
    {
        /// <summary>
        /// Setting the name only stores it; no theme is applied, unlike DevExpress.
        /// </summary>
        public static string ApplicationThemeName { get; set; }
    }

    public class DXTabItem : TabItem { }

    public class TabControlSelectionChangedEventArgs : EventArgs
    {
        public object NewSelectedItem { get; set; }
    }

    public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);

    public class DXTabControl : ItemsControl
    {
        /// <summary>
        /// SelectionChanged is never raised in this stub, unlike DevExpress, which raises it when
        /// the selected tab changes.
        /// </summary>
        public event TabControlSelectionChangedEventHandler SelectionChanged;
    }

    public class WaitIndicator : ContentControl { }

    public class IndependentMouseEventArgs : EventArgs { }

    public static class DragManager
    {
        public static readonly DependencyProperty DropTargetFactoryProperty =
            DependencyProperty.RegisterAttached("DropTargetFactory", typeof(object), typeof(DragManager), new PropertyMetadata(null));
        /// <summary>
        /// The factory is stored only; no drag and drop is wired up.
        /// </summary>
        public static void SetDropTargetFactory(DependencyObject element, object value) => element.SetValue(DropTargetFactoryProperty, value);
    }
}

namespace DevExpress.Xpf.Core.Native
{
    /// <summary>Walks the logical and visual trees.</summary>
    public static class LayoutHelper
    {
        public static DependencyObject GetParent(DependencyObject element, bool logicalTreeOnly = false)
        {
            if (element == null) return null;
            if (logicalTreeOnly || !(element is Visual || element is System.Windows.Media.Media3D.Visual3D))
                return LogicalTreeHelper.GetParent(element);
            return VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element);
        }

        public static T FindParentObject<T>(DependencyObject child) where T : class
        {
            for (var d = child; d != null; d = GetParent(d))
                if (d is T t) return t;
            return null;
        }

        public static DependencyObject FindLayoutOrVisualParentObject(DependencyObject child, Type parentType, bool useLogicalTree = false)
        {
            for (var d = child; d != null; d = GetParent(d, useLogicalTree))
                if (parentType.IsInstanceOfType(d)) return d;
            return null;
        }

        public static FrameworkElement FindElement(FrameworkElement treeRoot, Predicate<FrameworkElement> predicate)
        {
            foreach (var element in Descendants(treeRoot))
                if (element is FrameworkElement fe && predicate(fe)) return fe;
            return null;
        }

        public static FrameworkElement FindElementByName(FrameworkElement treeRoot, string name)
            => FindElement(treeRoot, e => e.Name == name);

        public static FrameworkElement FindElementByType(FrameworkElement treeRoot, Type type)
            => FindElement(treeRoot, e => type.IsInstanceOfType(e));

        /// <summary>The visual descendants of root, depth first; root itself only when includeStartNode.</summary>
        public static IEnumerable<DependencyObject> VisualChildren(this DependencyObject root, bool includeStartNode)
        {
            foreach (var d in Descendants(root))
                if (includeStartNode || d != root) yield return d;
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject root)
        {
            if (root == null) yield break;
            yield return root;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
                foreach (var d in Descendants(VisualTreeHelper.GetChild(root, i)))
                    yield return d;
        }
    }

    /// <summary>Depth-first walk of the visual tree below (and including) a root.</summary>
    public class VisualTreeEnumerator : IEnumerator<DependencyObject>
    {
        private readonly Stack<DependencyObject> stack = new Stack<DependencyObject>();
        private readonly DependencyObject root;

        public VisualTreeEnumerator(DependencyObject root) { this.root = root; Reset(); }

        public DependencyObject Current { get; private set; }
        object System.Collections.IEnumerator.Current => Current;

        public bool MoveNext()
        {
            if (stack.Count == 0) return false;
            Current = stack.Pop();
            for (int i = VisualTreeHelper.GetChildrenCount(Current) - 1; i >= 0; i--)
                stack.Push(VisualTreeHelper.GetChild(Current, i));
            return true;
        }

        public void Reset() { stack.Clear(); Current = null; if (root != null) stack.Push(root); }
        public void Dispose() { }
    }

    /// <summary>An adorner that hosts one child element over the adorned element.</summary>
    public class AdornerContainer : Adorner
    {
        private readonly UIElement child;

        public AdornerContainer(UIElement adornedElement, UIElement child) : base(adornedElement)
        {
            this.child = child;
            AddVisualChild(child);
        }

        protected override int VisualChildrenCount => 1;
        protected override Visual GetVisualChild(int index) => child;
        protected override Size ArrangeOverride(Size finalSize) { child.Arrange(new Rect(finalSize)); return finalSize; }
    }
}
