using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Sage.Wpf {
    /// <summary>
    /// Attached behavior that executes a command when an item of an
    /// ItemsControl is double-clicked.
    /// </summary>
    public static class ItemsControlBehavior {
        /// <summary>
        /// Identifies the ItemDoubleClickedCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemDoubleClickedCommandProperty =
            DependencyProperty.RegisterAttached(
                "ItemDoubleClickedCommand",
                typeof(ICommand),
                typeof(ItemsControlBehavior),
                new FrameworkPropertyMetadata(null)
            );

        /// <summary>
        /// Identifies the HandleItemDoubleClick dependency property.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "WPF pattern.")]
        public static readonly DependencyProperty HandleItemDoubleClickProperty =
            DependencyProperty.RegisterAttached(
                "HandleItemDoubleClick",
                typeof(bool),
                typeof(ItemsControlBehavior),
                new FrameworkPropertyMetadata(false, OnHandleItemDoubleClickChanged)
            );

        /// <summary>
        /// Identifies the ItemDoubleClickedCommandParameter dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemDoubleClickedCommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "ItemDoubleClickedCommandParameter",
                typeof(object),
                typeof(ItemsControlBehavior),
                new FrameworkPropertyMetadata(null)
            );

        /// <summary>
        /// Identifies the ItemDoubleClickedLeftButtonOnly dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemDoubleClickedLeftButtonOnlyProperty =
            DependencyProperty.RegisterAttached(
                "ItemDoubleClickedLeftButtonOnly",
                typeof(bool),
                typeof(ItemsControlBehavior),
                new FrameworkPropertyMetadata(true)
            );

        /// <summary>
        /// Determines whether [handle item double click] [the specified target].
        /// </summary>
        public static bool GetHandleItemDoubleClick(DependencyObject target) {
            return target != null && ((bool)target.GetValue(HandleItemDoubleClickProperty));
        }

        /// <summary>
        /// Sets the handle item double click.
        /// </summary>
        public static void SetHandleItemDoubleClick(DependencyObject target, bool value) {
            if (target != null) {
                target.SetValue(HandleItemDoubleClickProperty, value);
            }
        }

        /// <summary>
        /// Sets the item double clicked command.
        /// </summary>
        public static void SetItemDoubleClickedCommand(DependencyObject target, ICommand value) {
            if (target != null) {
                target.SetValue(ItemDoubleClickedCommandProperty, value);
            }
        }

        /// <summary>
        /// Sets the item double clicked command parameter.
        /// </summary>
        public static void SetItemDoubleClickedCommandParameter(DependencyObject target, object value) {
            if (target != null) {
                target.SetValue(ItemDoubleClickedCommandParameterProperty, value);
            }
        }

        /// <summary>
        /// Sets the item double clicked left button only.
        /// </summary>
        public static void SetItemDoubleClickedLeftButtonOnly(DependencyObject target, bool value) {
            if (target != null) {
                target.SetValue(ItemDoubleClickedLeftButtonOnlyProperty, value);
            }
        }

        /// <summary>
        /// Called when [handle ITEM double click changed].
        /// </summary>
        private static void OnHandleItemDoubleClickChanged(DependencyObject target, DependencyPropertyChangedEventArgs e) {
            var itemsControl = target as ItemsControl;
            if (itemsControl == null) {
                return;
            }

            if ((bool)e.NewValue) {
                // Removing the handler before adding it keeps one subscription even if the
                // property is set to true more than once.
                itemsControl.MouseDoubleClick -= new MouseButtonEventHandler(OnMouseDoubleClick);
                itemsControl.MouseDoubleClick += new MouseButtonEventHandler(OnMouseDoubleClick);
            }
            else {
                itemsControl.MouseDoubleClick -= new MouseButtonEventHandler(OnMouseDoubleClick);
            }
        }

        /// <summary>
        /// Called when [mouse double click].
        /// </summary>
        private static void OnMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // mark the event as handled, so no other control in process of double clicking can use it
            e.Handled = true;
            var itemsControl = sender as ItemsControl;
            var dependencyObject = e.OriginalSource as DependencyObject;
            if (itemsControl == null || dependencyObject == null) {
                return;
            }

            // The clicked element is resolved to its item container. A click on empty space or a
            // scroll bar has no container, so no command runs.
            var item = ItemsControl.ContainerFromElement(itemsControl, dependencyObject);
            if (item == null || item == DependencyProperty.UnsetValue) {
                return;
            }

            // The container must map to an actual data item; a null item runs no command.
            if (itemsControl.ItemContainerGenerator.ItemFromContainer(item) != null) {
                // By default, a double click is ignored if the middle or right button is held
                // down.
                if ((bool)itemsControl.GetValue(ItemDoubleClickedLeftButtonOnlyProperty) &&
                    (e.MiddleButton != MouseButtonState.Released || e.RightButton != MouseButtonState.Released)) {
                    return;
                }

                var itemDoubleClickedCommand = itemsControl.GetValue(ItemDoubleClickedCommandProperty) as ICommand;
                // The same parameter is passed to both CanExecute and Execute. It comes from the
                // attached parameter property, not from the clicked item.
                var param = itemsControl.GetValue(ItemDoubleClickedCommandParameterProperty);
                if (itemDoubleClickedCommand != null && itemDoubleClickedCommand.CanExecute(param)) {
                    itemDoubleClickedCommand.Execute(param);
                }
            }
        }
    }
}
