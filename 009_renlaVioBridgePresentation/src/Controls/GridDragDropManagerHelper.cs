namespace renlaVio.Bridge.Presentation.Controls
{
    /// <summary>
    /// The grid drag drop manager helper class.
    /// </summary>
    public class GridDragDropManagerHelper
    {
        /// <summary>
        /// The use drag drop manager property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty UseDragDropManagerProperty = System.Windows.DependencyProperty.RegisterAttached(
            "UseDragDropManager",
            typeof(bool),
            typeof(GridDragDropManagerHelper),
            new System.Windows.PropertyMetadata(
                false,
                (d, e) =>
                {
                    // On true, the element becomes a drop target: a factory is set and a header
                    // manager is attached and registered. The same element is passed as the header
                    // the manager reads its column from.
                    if ((bool)e.NewValue)
                    {
                        DevExpress.Xpf.Core.DragManager.SetDropTargetFactory(d, new DocumentPaneItemFactory());

                        GridColumnHeaderManager gridColumnHeaderManager = new GridColumnHeaderManager(d as System.Windows.FrameworkElement);
                        gridColumnHeaderManager.Attach(d);
                        DevExpress.Xpf.Grid.DragDropManagerBase.SetDragDropManager(d as System.Windows.UIElement, gridColumnHeaderManager);
                    }
                    else
                    {
                        // On false, both the factory and the manager are cleared. The manager
                        // attached earlier is not detached here.
                        DevExpress.Xpf.Core.DragManager.SetDropTargetFactory(d, null);
                        DevExpress.Xpf.Grid.DragDropManagerBase.SetDragDropManager(d as System.Windows.UIElement, null);
                    }
                }));

        #region Methods

        /// <summary>
        /// The get view mode.
        /// </summary>
        /// <param name="obj">
        /// The dependency object.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool GetDragUseDragDropManager(System.Windows.DependencyObject obj)
        {
            // The getter name differs from the registered name "UseDragDropManager", so XAML
            // property lookup relies on the setter alone.
            return (bool)obj.GetValue(UseDragDropManagerProperty);
        }

        /// <summary>
        /// The set use drag drop manager.
        /// </summary>
        /// <param name="obj">
        /// The dependency object.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetUseDragDropManager(System.Windows.DependencyObject obj, bool value)
        {
            obj.SetValue(UseDragDropManagerProperty, value);
        }

        #endregion
    }
}
