/*
 * Supplies two helpers for DevExpress grids. GroupRowSelectionHelper keeps a selected flag per row
 * handle in SelectedGroupRows and raises a change notification after every update; it can be
 * attached to any element through an attached property. GroupRowSelectionBehavior turns each grid
 * SelectionChanged event into a pulse on an attached SelectionChanged flag. The flag is set to
 * true and then reset to false on the dispatcher, so bindings see a true-then-false edge each
 * time.
 */
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Presentation.Converters;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class GroupRowSelectionHelper : ModelBase
    {
        public GroupRowSelectionHelper()
        {
            SelectedGroupRows = new SelectedGroupRows();
        }

        public SelectedGroupRows SelectedGroupRows { get; set; }

        /// <summary>
        /// Upserts the flag, so a repeated row handle overwrites its entry instead of failing on
        /// Add; the notification is raised even when the value did not change.
        /// </summary>
        public void SetNewIsSelectedValue(int rowHandle, bool value)
        {
            // add to dictionary and trigger value changed
            if (SelectedGroupRows.ContainsKey(rowHandle))
                SelectedGroupRows[rowHandle] = value;
            else
                SelectedGroupRows.Add(rowHandle, value);

            OnPropertyChanged("SelectedGroupRows");
        }



        public static GroupRowSelectionHelper GetGroupRowSelectionHelper(DependencyObject obj)
        {
            return (GroupRowSelectionHelper)obj.GetValue(GroupRowSelectionHelperProperty);
        }

        public static void SetGroupRowSelectionHelper(DependencyObject obj, GroupRowSelectionHelper value)
        {
            obj.SetValue(GroupRowSelectionHelperProperty, value);
        }

        /// <summary>
        /// Attached property with a null default, so a helper instance can be placed on any
        /// DependencyObject and read back through the static accessors.
        /// </summary>
        public static readonly DependencyProperty GroupRowSelectionHelperProperty =
            DependencyProperty.RegisterAttached("GroupRowSelectionHelper", typeof(GroupRowSelectionHelper), typeof(GroupRowSelectionHelper), new UIPropertyMetadata(null));
    }

    public class GroupRowSelectionBehavior : Behavior<GridControl>
    {
        public static bool GetSelectionChanged(DependencyObject obj)
        {
            return (bool)obj.GetValue(SelectionChangedProperty);
        }

        public static void SetSelectionChanged(DependencyObject obj, bool value)
        {
            obj.SetValue(SelectionChangedProperty, value);
        }

        public static readonly DependencyProperty SelectionChangedProperty =
            DependencyProperty.RegisterAttached("SelectionChanged", typeof(bool), typeof(GroupRowSelectionBehavior),
            new PropertyMetadata(false, (d, e) =>
            {
                // Only the change to true schedules a reset; the reset to false re-enters this
                // callback but does nothing, so each pulse ends after one cycle.
                if ((bool)e.NewValue == true)
                {
                    // The reset is queued at Render priority on the dispatcher of the current
                    // thread, so it runs after the current synchronous property-change processing
                    // has finished.
                    Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(() =>
                    {
                        SetSelectionChanged(d, false);
                    }), DispatcherPriority.Render);
                }
            }));

        protected override void OnAttached()
        {
            base.OnAttached();
            // Subscribing here and unsubscribing in OnDetaching means the grid keeps no handler
            // once the behavior is removed.
            AssociatedObject.SelectionChanged += OnGridSelectionChanged;
        }

        private void OnGridSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            SetSelectionChanged(AssociatedObject, true);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= OnGridSelectionChanged;
            base.OnDetaching();
        }
    }
}
