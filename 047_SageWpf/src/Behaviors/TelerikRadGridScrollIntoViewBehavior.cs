namespace Sage.Wpf.Behaviors; 

using System.Linq;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

/// <summary>
/// Allows selected Row to scroll into view when Grid Loads or Refreshes
/// </summary>
/// <remarks>
/// This Behavior scrolls the GridView so that the selected row is within its visible area.
/// </remarks>
public sealed class TelerikRadGridScrollIntoViewBehavior : Behavior<RadGridView> {
    /// <summary>
    /// Subscribe to the SelectionChanged event when this behavior is attached to the grid.
    /// </summary>
    protected override void OnAttached() {
        base.OnAttached();

        this.AssociatedObject.SelectionChanged += this.GridSelectionChanged;
    }

    /// <summary>
    /// Unsubscribe from the SelectionChanged event when this behavior is detached from the grid.
    /// </summary>
    protected override void OnDetaching() {
        this.AssociatedObject.SelectionChanged -= this.GridSelectionChanged;
        base.OnDetaching();
    }

    private void GridSelectionChanged(object sender, SelectionChangeEventArgs e) {
        var grid = sender as RadGridView;
        var selectedItem = grid?.SelectedItem;
        if (selectedItem != null) {
            // This is a pixel offset, not an index. With row height 30, the item at index 10 gives
            // 300. It assumes every row has the same height.
            double rowIndex = grid.Items.IndexOf(selectedItem) * grid.RowHeight;
            // No scroll viewer exists if the template is not applied yet.
            var scrollViewer = grid.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
            if (scrollViewer == null) {
                return;
            }
            double verticalOffset = scrollViewer.VerticalOffset;
            double viewHeight = scrollViewer.ViewportHeight;
            // The row is treated as visible while its top lies inside the viewport; a partly
            // visible bottom row is not scrolled.
            if (rowIndex < verticalOffset || rowIndex > verticalOffset + viewHeight) {
                scrollViewer.ScrollToVerticalOffset(rowIndex);
            }
        }
    }
}
