/*
 * An attached property that turns row double-clicks on a TableView into showing or hiding a nested
 * grid. Setting ExpandOnDoubleClick to true subscribes a static handler, and setting it to false
 * removes it. The handler passes the clicked row to ChangeRowState, which finds the nested grid
 * inside that row's element and toggles its visibility.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Windows;

namespace renlaVio.Bridge.UILib
{
    public class DetailExpandHelper
    {
        public static readonly DependencyProperty ExpandOnDoubleClickProperty =
           DependencyProperty.RegisterAttached("ExpandOnDoubleClick",
               typeof(Boolean), typeof(DetailExpandHelper),
                   new UIPropertyMetadata(false, ExpandOnDoubleClickChanged));

        private static
            void ExpandOnDoubleClickChanged(DependencyObject sender,
                                            DependencyPropertyChangedEventArgs e)
        {
            // The property must be attached to a TableView; the cast fails on any other element.
            TableView view = (TableView)sender;

            if ((Boolean)e.NewValue)
            {
                view.RowDoubleClick
                    +=
                   new RowDoubleClickEventHandler(view_RowDoubleClick);
            }
            else
            {
                // Removal works because delegates to the same static method compare equal, even
                // though this is a new instance.
                view.RowDoubleClick
                    -=
                   new RowDoubleClickEventHandler(view_RowDoubleClick);
            }

        }

        static void view_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            TableView view = (TableView)sender;
            int rowHandle = e.HitInfo.RowHandle;
            ChangeRowState(view, rowHandle);

        }

        /// <summary>
        /// Searches the row element for a GridControl named gvTkoListing. A visible grid is
        /// collapsed unless forceVisible is true; otherwise it is made visible.
        /// </summary>
        public static void ChangeRowState(TableView view, int rowHandle, bool forceVisible = false)
        {
            FrameworkElement element = view.GetRowElementByRowHandle(rowHandle);
            // A row with no element, such as one not currently rendered, is left unchanged.
            if (element == null) return;
            GridControl gridControl = DevExpress.Xpf.Core.Native.LayoutHelper.FindElement(element,
                            (el) => { return el is GridControl && el.Name == "gvTkoListing"; }) as GridControl;
            if (gridControl != null && gridControl.Visibility == Visibility.Visible && !forceVisible)
            {
                gridControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (gridControl != null)
                {
                    gridControl.Visibility = Visibility.Visible;
                }
            }
        }

        public static bool GetExpandOnDoubleClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(ExpandOnDoubleClickProperty);
        }

        public static void SetExpandOnDoubleClick(DependencyObject obj, bool value)
        {
            obj.SetValue(ExpandOnDoubleClickProperty, value);
        }

    }
}
