// Stand-in for Telerik UI for WPF, Telerik.Windows.Controls.GridView(.SearchPanel): the grid control, its rows, cells and descriptors, as 047 calls them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);
    }

    public class DataItemCollection : ObservableCollection<object>
    {
        public ObservableCollection<object> Groups { get; } = new ObservableCollection<object>();
    }

    public class SelectionChangeEventArgs : RadRoutedEventArgs { }

    public class GridViewDataControl : Control
    {
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;
        public event EventHandler<GridViewElementExportingToDocumentEventArgs> ElementExportingToDocument;

        public DataItemCollection Items { get; } = new DataItemCollection();
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();
        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();
        public GroupDescriptorCollection GroupDescriptors { get; } = new GroupDescriptorCollection();
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();
        public ObservableCollection<GridViewCellInfo> SelectedCells { get; } = new ObservableCollection<GridViewCellInfo>();
        public object SelectedItem { get; set; }
        public GridViewCellInfo CurrentCellInfo { get; set; }
        public double RowHeight { get; set; }
        public int FrozenColumnCount { get; set; }
        public bool ShowColumnFooters { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowGroupFooters { get; set; }

        private readonly HashSet<object> expanded = new HashSet<object>();

        public void UnselectAll() { SelectedItems.Clear(); SelectedCells.Clear(); SelectedItem = null; }
        /// <summary>
        /// Does nothing in this stub, whereas the Telerik grid scrolls the item's row into view.
        /// </summary>
        public void ScrollIntoView(object item) { }
        public bool IsExpanded(object group) => expanded.Contains(group);
        public void ExpandAllGroups() { foreach (var g in Items.Groups) expanded.Add(g); }
        public void CollapseAllGroups() => expanded.Clear();
        /// <summary>
        /// Always throws in this stub, whereas the Telerik grid writes its rows to the stream as an
        /// Excel workbook.
        /// </summary>
        public void ExportToXlsx(Stream stream, GridViewDocumentExportOptions options) => throw new NotSupportedException("Excel export is not available in this build.");
    }

    public class GridViewScrollViewer : ScrollViewer { }

    public class GridViewRowItem : Control
    {
        public object Item => DataContext;
    }

    public class GridViewRow : GridViewRowItem { }

    public class GridViewHeaderRow : GridViewRowItem
    {
        public IEnumerable<GridViewCellBase> Cells => this.ChildrenOfType<GridViewCellBase>();
    }

    public class GridViewCellBase : ContentControl
    {
        public GridViewColumn Column { get; set; }
    }

    public class GridViewCell : GridViewCellBase
    {
        public GridViewRowItem ParentRow => this.ParentOfType<GridViewRowItem>();
    }

    public class GridViewCellInfo
    {
        /// <summary>
        /// The item and data control are dropped, so this cell info carries only the column;
        /// Telerik's GridViewCellInfo also exposes the item.
        /// </summary>
        public GridViewCellInfo(object item, GridViewColumn column, GridViewDataControl dataControl) { Column = column; }
        public GridViewColumn Column { get; }
    }

    public class ColumnGroupDescriptor : IGroupDescriptor
    {
        public GridViewColumn Column { get; set; }
        public ListSortDirection? SortDirection { get; set; }
        public object DisplayContent { get; set; }
    }

    public class ColumnSortDescriptor : ISortDescriptor
    {
        public GridViewColumn Column { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public class CellSelectionStyle
    {
        public bool IsBold { get; set; }
        public double FontSize { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    public class GridViewSearchPanel : Control { }

    public class SearchViewModel
    {
        public string SearchText { get; set; }
    }

    public static class GridViewSearchPanelCommands
    {
        public static ICommand ClearSearchValue { get; } = new RoutedUICommand("Clear search", "ClearSearchValue", typeof(GridViewSearchPanel));
    }
}
