/*
 * Spreads a TableView's free width evenly over its columns that are not fixed-width, switched on
 * per view by an attached bool property. Setting the property true subscribes to changes of the
 * view's visible columns and its actual width, and each change recomputes the widths. Setting it
 * false removes the same two handlers. The Get/Set pair lets XAML read and write the property on a
 * TableView.
 */
namespace renlaVio.Bridge.Presentation.Controls
{
    using System;
    using System.Windows;
    using DevExpress.Xpf.Grid;

    /// <summary>
    /// The columns width helper class.
    /// </summary>
    public class ColumnsWidthHelper
    {
        #region Properties

        /// <summary>
        /// The use custom auto width property.
        /// </summary>
        public static readonly DependencyProperty UseCustomAutoWidthProperty = DependencyProperty.RegisterAttached(
            "UseCustomAutoWidth",
            typeof(bool),
            typeof(ColumnsWidthHelper),
            new UIPropertyMetadata(false, UseCustomAutoWidthPropertyChanged));

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Gets the use custom auto width.
        /// </summary>
        /// <param name="obj">
        /// The dependency object.
        /// </param>
        /// <returns>
        /// Returns boolean value.
        /// </returns>
        [AttachedPropertyBrowsableForType(typeof(TableView))]
        public static bool GetUseCustomAutoWidth(DependencyObject obj)
        {
            // Returns the registered default of false on objects where the property was never set.
            return (bool)obj.GetValue(UseCustomAutoWidthProperty);
        }

        /// <summary>
        /// Sets the use custom auto width.
        /// </summary>
        /// <param name="obj">
        /// The dependency object.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        [AttachedPropertyBrowsableForType(typeof(TableView))]
        public static void SetUseCustomAutoWidth(DependencyObject obj, bool value)
        {
            obj.SetValue(UseCustomAutoWidthProperty, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// WPF raises this callback only when the value actually changes. The handlers are static
        /// methods, so the same delegates that were added can be removed.
        /// </summary>
        private static void UseCustomAutoWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // Either change re-runs the full width calculation; the handlers cast the sender
                // to TableView.
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(TableView.VisibleColumnsProperty, typeof(TableView)).AddValueChanged(sender, VisibleColumnsChanged);
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(TableView.ActualWidthProperty, typeof(TableView)).AddValueChanged(sender, ActualWidthChanged);
            }
            else
            {
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(TableView.VisibleColumnsProperty, typeof(TableView)).RemoveValueChanged(sender, VisibleColumnsChanged);
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(TableView.ActualWidthProperty, typeof(TableView)).RemoveValueChanged(sender, ActualWidthChanged);
            }
        }

        private static void VisibleColumnsChanged(object sender, EventArgs e)
        {
            AdjustColumnsWidth((TableView)sender);
        }

        private static void ActualWidthChanged(object sender, EventArgs e)
        {
            AdjustColumnsWidth((TableView)sender);
        }

        private static void AdjustColumnsWidth(TableView view)
        {
            // A view with no visible columns has nothing to size.
            if (view.VisibleColumns.Count == 0)
            {
                return;
            }

            // A fixed 20 units is held back from the view's actual width, so a view 620 wide
            // spreads at most 600.
            var columnDetailsWidth = 20.0;
            var autoWidth = view.ActualWidth - columnDetailsWidth;
            var n = view.VisibleColumns.Count;
            // Fixed-width columns keep their width, take it out of the pool and drop out of the
            // count. For example, with 600 free, five columns and one fixed at 100, the remaining
            // 500 is shared by four columns at 125 each.
            foreach (var i in view.VisibleColumns)
            {
                if (i.FixedWidth)
                {
                    autoWidth -= i.Width;
                    n--;
                }
            }

            // When every visible column is fixed, n is zero and the double division gives infinity
            // or NaN, but the loop below then assigns no widths.
            var columnWidth = autoWidth / n;

            foreach (var i in view.VisibleColumns)
            {
                if (!i.FixedWidth)
                {
                    // Each share is floored at the column's MinWidth, so a share of 40 with
                    // MinWidth 60 gives 60, and the total can then exceed the view width.
                    i.Width = columnWidth > i.MinWidth ? columnWidth : i.MinWidth;
                }
            }
        }

        #endregion
    }
}
