// Stand-in for DevExpress WPF v14.1, DevExpress.Xpf.Grid: grid and tree-list controls, views, columns, nodes, row data and their event arguments, as the Bridge's WPF parts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public enum MultiSelectMode { None, Row }
    public enum AutoGenerateColumnsMode { None, AddNew }
    public enum GridViewNavigationStyle { None, Row }
    public enum ShowFilterPanelMode { Default, Never }
    public enum NewItemRowPosition { None, Bottom }
    public enum FixedStyle { None, Right }
    public enum GridMenuType { Column, RowCell, Row }
    public enum TableViewSelectMode { None, Row }

    public class ColumnBase : DXFrameworkContentElement
    {
        public string FieldName { get; set; }
        public object Header { get; set; }
        public double Width { get; set; } = double.NaN;
        public int VisibleIndex { get; set; }
        public double ActualWidth { get; set; }
        public BindingBase Binding { get; set; }
        public DataTemplate CellTemplate { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
        public DataTemplate HeaderToolTipTemplate { get; set; }
        public double MinWidth { get; set; }
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public BaseEditSettings EditSettings { get; set; }
        public DefaultBoolean AllowEditing { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool ReadOnly { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public DefaultBoolean AllowSorting { get; set; }
        public DefaultBoolean AllowResizing { get; set; }
        public DefaultBoolean AllowMoving { get; set; }
        public DefaultBoolean AllowColumnFiltering { get; set; }
        public DefaultBoolean AllowBestFit { get; set; }
        public bool AllowAutoFilter { get; set; } = true;
        public object AutoFilterValue { get; set; }
        public FixedStyle Fixed { get; set; }
        public bool FixedWidth { get; set; }
        public bool Visible { get; set; } = true;
        public DataViewBase View { get; internal set; }
    }

    public class GridColumn : ColumnBase { }

    public class TreeListColumn : ColumnBase { }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn GetColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn this[string fieldName] => GetColumnByFieldName(fieldName);
    }

    public class RowDataBase : DependencyObject
    {
        public DataViewBase View { get; set; }
    }

    public class RowData : RowDataBase
    {
        public object Row { get; set; }
        public RowHandle RowHandle { get; set; }
        public int Level { get; set; }
    }

    public class RowHandle
    {
        public RowHandle(int value) { Value = value; }
        public int Value { get; }
    }

    public class GridCellData : DependencyObject
    {
        public object Data { get; set; }
        public RowData RowData { get; set; }
    }

    public class GridColumnData : DependencyObject
    {
        public ColumnBase Column { get; set; }
    }

    public class GridSortInfo { }

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public ColumnBase Column { get; set; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
    }

    public class RowFilterEventArgs : EventArgs
    {
        public int ListSourceRowIndex { get; set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public class SelectedItemChangedEventArgs : RoutedEventArgs
    {
        public object NewItem { get; set; }
    }
    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public static class DXGridDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }

    /// <summary>Walks a node collection and the children of every node, depth first.</summary>
    public class TreeListNodeIterator : IEnumerator<TreeListNode>
    {
        private readonly Stack<TreeListNode> stack = new Stack<TreeListNode>();
        private readonly IList<TreeListNode> roots;
        private readonly bool visibleOnly;

        public TreeListNodeIterator(IList<TreeListNode> nodes, bool visibleOnly) { roots = nodes; this.visibleOnly = visibleOnly; Reset(); }

        public TreeListNode Current { get; private set; }
        object IEnumerator.Current => Current;

        public bool MoveNext()
        {
            if (stack.Count == 0) return false;
            Current = stack.Pop();
            if (!visibleOnly || Current.IsExpanded)
                for (int i = Current.Nodes.Count - 1; i >= 0; i--) stack.Push(Current.Nodes[i]);
            return true;
        }

        public void Reset() { stack.Clear(); Current = null; for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]); }
        internal TreeListNode Find(Func<TreeListNode, bool> match) { while (MoveNext()) if (match(Current)) return Current; return null; }
        public void Dispose() { }
    }

    public class DataPresenter : ContentControl { }
    public class GridRow : ContentControl { }
    public class ToggleStateButton : System.Windows.Controls.Primitives.ToggleButton { }
    public class TreeListNodeExpandButton : System.Windows.Controls.Primitives.ToggleButton { }

    public class LightweightCellEditor : ContentControl
    {
        public BaseEdit Edit { get; set; }
        public ColumnBase Column { get; set; }
    }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public class RowControl : Control { }
    public class GridRowContent : ContentControl { }

    public class DataViewBase : Control
    {
        public DataControlBase DataControl { get; internal set; }
        public int FocusedRowHandle { get; set; }
        public object FocusedRow { get; set; }
        public ColumnBase FocusedColumn { get; set; }
        public BaseEdit ActiveEditor { get; set; }
        public bool IsEditing { get; set; }
        public int TopRowIndex { get; set; }
        public bool ShowFocusedRectangle { get; set; }
        public bool AllowEditing { get; set; } = true;
        public bool AutoWidth { get; set; }
        public GridViewNavigationStyle NavigationStyle { get; set; }
        public bool AllowPerPixelScrolling { get; set; }
        public bool AllowColumnFiltering { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public event GridMenuEventHandler ShowGridMenu;
        public event ColumnHeaderClickEventHandler ColumnHeaderClick;
        public event ShowingEditorEventHandler ShowingEditor;
        public event EditorEventHandler HiddenEditor;
        public event EditorEventHandler ShownEditor;
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public GridPopupMenu GridMenu { get; } = new GridPopupMenu();

        public static readonly DependencyProperty RowHandleProperty =
            DependencyProperty.RegisterAttached("RowHandle", typeof(RowHandle), typeof(DataViewBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static RowHandle GetRowHandle(DependencyObject element) => (RowHandle)element.GetValue(RowHandleProperty);
        /// <summary>
        /// Does nothing in this stub, whereas DevExpress scrolls the view so that the row with this
        /// handle is shown.
        /// </summary>
        public void ScrollIntoView(int rowHandle) { }
        public Style RowStyle { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public FrameworkElement ScrollContentPresenter { get; protected set; }
        /// <summary>
        /// Always gives InvalidRowHandle and null here, whereas DevExpress hit-tests the mouse
        /// position to find the row and column under the pointer.
        /// </summary>
        public int GetRowHandleByMouseEventArgs(MouseEventArgs e) => DataControlBase.InvalidRowHandle;
        public ColumnBase GetColumnByMouseEventArgs(MouseEventArgs e) => null;

        /// <summary>
        /// These only flip IsEditing in this stub; unlike DevExpress, no cell editor is created or
        /// closed, ActiveEditor stays as it was, and no editing events are raised.
        /// </summary>
        public void ShowEditor() => IsEditing = true;
        public void CloseEditor() => IsEditing = false;
        public void CommitEditing() => IsEditing = false;
        public void CancelRowEdit() => IsEditing = false;
        /// <summary>
        /// Always give null or InvalidRowHandle here, whereas DevExpress looks up the visual row or
        /// cell element, or maps an element of the visual tree back to its row and column.
        /// </summary>
        public FrameworkElement GetRowElementByRowHandle(int rowHandle) => null;
        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, ColumnBase column) => null;
        public int GetRowHandleByTreeElement(DependencyObject element) => DataControlBase.InvalidRowHandle;
        public ColumnBase GetColumnByTreeElement(DependencyObject element) => null;
        public FrameworkElement GetCellElementByTreeElement(DependencyObject element) => null;
    }

    public class GridDataViewBase : DataViewBase { }

    public class GridViewBase : GridDataViewBase
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool AllowGrouping { get; set; } = true;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowDoubleClickEventHandler RowDoubleClick;
        public event GridSelectionChangedEventHandler SelectionChanged;
    }

    public class TableView : GridViewBase
    {
        public static readonly DependencyProperty VisibleColumnsProperty =
            DependencyProperty.Register("VisibleColumns", typeof(IList<GridColumn>), typeof(TableView), new PropertyMetadata(null));

        public IList<GridColumn> VisibleColumns => (IList<GridColumn>)GetValue(VisibleColumnsProperty);
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public TableViewSelectMode MultiSelectMode { get; set; }
        public bool ShowHorizontalLines { get; set; } = true;
        public GridControl Grid => DataControl as GridControl;
        /// <summary>
        /// AddNewRow, SelectCells and SelectCell do nothing in this stub, and GetSelectedCells
        /// always gives an empty list, unlike DevExpress, which keeps and reports a real cell
        /// selection.
        /// </summary>
        public void AddNewRow() { }
        public void SelectCells(int startRowHandle, GridColumn startColumn, int endRowHandle, GridColumn endColumn) { }
        /// <summary>
        /// Always gives a fresh hit info whose RowHandle is InvalidRowHandle and whose Column is
        /// null, whatever element is passed, whereas DevExpress works out what part of the view the
        /// element belongs to.
        /// </summary>
        public TableViewHitInfo CalcHitInfo(DependencyObject d) => new TableViewHitInfo();
        public IList<GridCell> GetSelectedCells() => new List<GridCell>();
        public void SelectCell(int rowHandle, GridColumn column) { }
    }

    public class DataControlBase : Control
    {
        public const int InvalidRowHandle = int.MinValue;
        public static bool AllowInfiniteGridSize { get; set; }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase), new PropertyMetadata(null));

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get; set; }
        public object CurrentItem { get; set; }
        public IList SelectedItems { get; set; } = new ObservableCollection<object>();
        public ColumnBase CurrentColumn { get; set; }
        public MultiSelectMode SelectionMode { get; set; }
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public int VisibleRowCount { get; set; }

        public event ItemsSourceChangedEventHandler ItemsSourceChanged;
        public event CurrentItemChangedEventHandler CurrentItemChanged;
        public event SelectedItemChangedEventHandler SelectedItemChanged;

        public void UnselectAll() => SelectedItems.Clear();
        /// <summary>
        /// SelectItem does nothing and GetSelectedRowHandles always gives an empty array here,
        /// unlike DevExpress, which selects rows and reports their handles; only UnselectAll has an
        /// effect, by clearing SelectedItems.
        /// </summary>
        public void SelectItem(int rowHandle) { }
        public int[] GetSelectedRowHandles() => new int[0];
        /// <summary>
        /// Both do nothing in this stub, whereas DevExpress re-reads the data and redraws the rows.
        /// </summary>
        public void RefreshData() { }
        public void RefreshRow(int rowHandle) { }

        // Row handles are the rows' indexes in ItemsSource (no grouping or sorting here).
        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? ((IList)ItemsSource)[rowHandle] : null;
        public bool IsValidRowHandle(int rowHandle) => ItemsSource is IList list && rowHandle >= 0 && rowHandle < list.Count;
        public bool IsGroupRowHandle(int rowHandle) => rowHandle < 0 && rowHandle != InvalidRowHandle;
        /// <summary>
        /// Gives the visible index back unchanged, while DevExpress maps it through sorting and
        /// grouping; with this stub, visible index 3 is row handle 3 and, through GetRow, the item
        /// at ItemsSource index 3.
        /// </summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex) => visibleIndex;
        public object GetCellValue(int rowHandle, string fieldName) => Field(GetRow(rowHandle), fieldName)?.GetValue(GetRow(rowHandle));
        public object GetCellValue(int rowHandle, ColumnBase column) => GetCellValue(rowHandle, column?.FieldName);
        public void SetCellValue(int rowHandle, string fieldName, object value) => Field(GetRow(rowHandle), fieldName)?.SetValue(GetRow(rowHandle), value);
        public void SetCellValue(int rowHandle, ColumnBase column, object value) => SetCellValue(rowHandle, column?.FieldName, value);
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public object GetFocusedRowCellValue(ColumnBase column) => GetCellValue(FocusedRowHandle, column);

        private int FocusedRowHandle => (this as GridControl)?.View?.FocusedRowHandle ?? (this as TreeListControl)?.View?.FocusedRowHandle ?? InvalidRowHandle;
        private static System.ComponentModel.PropertyDescriptor Field(object row, string fieldName) =>
            row == null || fieldName == null ? null : System.ComponentModel.TypeDescriptor.GetProperties(row)[fieldName];
    }

    [ContentProperty("Columns")]
    public class GridControl : DataControlBase
    {
        public const int NewItemRowHandle = -2147483646;
        private DataViewBase view;
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        /// <summary>
        /// Setting the view links it back to this grid, but adding a column to Columns does not set
        /// the column's View, so ColumnBase.View stays null here, unlike DevExpress, where a column
        /// reports the view it belongs to.
        /// </summary>
        public DataViewBase View { get => view; set { view = value; if (value != null) value.DataControl = this; } }
        public event GridSelectionChangedEventHandler SelectionChanged;
        public event RoutedEventHandler EndSorting;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public ObservableCollection<GridSortInfo> SortInfo { get; } = new ObservableCollection<GridSortInfo>();
        public object FilterCriteria { get; set; }
    }

    [ContentProperty("Columns")]
    public class TreeListControl : DataControlBase
    {
        private TreeListView view;
        public ObservableCollection<TreeListColumn> Columns { get; } = new ObservableCollection<TreeListColumn>();
        public TreeListView View { get => view; set { view = value; if (value != null) value.DataControl = this; } }
        public event TreeListSelectionChangedEventHandler SelectionChanged;
        /// <summary>
        /// Always gives an empty array in this stub, whereas DevExpress gives the selected nodes.
        /// </summary>
        public TreeListNode[] GetSelectedNodes() => new TreeListNode[0];
    }

    public class TreeListNode
    {
        public TreeListNode() { Nodes = new TreeListNodeCollection(this); }
        public object Content { get; set; }
        public bool IsExpanded { get; set; }
        public bool? IsChecked { get; set; }
        public TreeListNodeCollection Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNode VisibleParent => ParentNode;
        public int RowHandle { get; set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool HasChildren => Nodes.Count > 0;
        public void ExpandAll() { IsExpanded = true; foreach (var n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { IsExpanded = false; foreach (var n in Nodes) n.CollapseAll(); }
    }

    public class TreeListNodeCollection : ObservableCollection<TreeListNode>
    {
        private readonly TreeListNode owner;
        public TreeListNodeCollection(TreeListNode owner) { this.owner = owner; }
        protected override void InsertItem(int index, TreeListNode item) { item.ParentNode = owner; base.InsertItem(index, item); }
    }

    public class TreeListView : DataViewBase
    {
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public bool ShowCheckboxes { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection(null);
        public TreeListNode FocusedNode { get; set; }
        public TableViewSelectMode MultiSelectMode { get; set; }

        public event TreeList.TreeListNodeAllowEventHandler NodeExpanding;
        public event TreeListNodeEventHandler NodeCheckStateChanged;
        public event TreeList.TreeListNodeFilterEventHandler CustomNodeFilter;
        public event RowDoubleClickEventHandler RowDoubleClick;

        /// <summary>
        /// Always give null here, so nodes can be found only by content; DevExpress looks nodes up
        /// by row handle or key value.
        /// </summary>
        public TreeListNode GetNodeByRowHandle(int rowHandle) => null;
        public TreeListNode GetNodeByKeyValue(object keyValue) => null;
        /// <summary>
        /// Searches every node, collapsed branches included, because the iterator is built with
        /// visibleOnly false, and gives the first node whose Content equals the argument, or null.
        /// </summary>
        public TreeListNode GetNodeByContent(object content) => new TreeListNodeIterator(Nodes, false).Find(n => Equals(n.Content, content));
        /// <summary>
        /// Do nothing in this stub, whereas DevExpress checks or unchecks every node's check box.
        /// </summary>
        public void CheckAllNodes() { }
        public void UncheckAllNodes() { }
        /// <summary>
        /// Always gives a fresh hit info with InvalidRowHandle and nothing hit, whatever element is
        /// passed.
        /// </summary>
        public TreeList.TreeListViewHitInfo CalcHitInfo(DependencyObject d) => new TreeList.TreeListViewHitInfo();
        public void ExpandAllNodes() { foreach (var n in Nodes) n.ExpandAll(); }
        public void CollapseAllNodes() { foreach (var n in Nodes) n.CollapseAll(); }
        protected virtual Native.SelectionStrategyBase CreateSelectionStrategy() => null;
    }

    public class TreeListRowData : RowData
    {
        public TreeListNode Node { get; set; }
    }

    public abstract class TreeListNodeImageSelector
    {
        public abstract System.Windows.Media.ImageSource Select(TreeListRowData rowData);
    }

    public class GridViewHitInfoBase
    {
        public int RowHandle { get; set; } = DataControlBase.InvalidRowHandle;
        public ColumnBase Column { get; set; }
        public bool InRow { get; set; }
        public bool InRowCell { get; set; }
    }

    public enum TableViewHitTest { None, ColumnHeader, ColumnHeaderFilterButton, TopHeaders, ScrollBar }

    public class TableViewHitInfo : GridViewHitInfoBase
    {
        public TableViewHitTest HitTest { get; set; }
        public new GridColumn Column { get => base.Column as GridColumn; set => base.Column = value; }
        public bool InColumnHeader { get; set; }
    }

    // Event arguments and handlers.
    public class ItemsSourceChangedEventArgs : RoutedEventArgs
    {
        public object NewItemsSource { get; set; }
    }
    public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);

    public class CurrentItemChangedEventArgs : RoutedEventArgs { }
    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

    public class GridSelectionChangedEventArgs : RoutedEventArgs { }
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    public class TreeListSelectionChangedEventArgs : RoutedEventArgs { }
    public delegate void TreeListSelectionChangedEventHandler(object sender, TreeListSelectionChangedEventArgs e);

    public class RowEventArgs : RoutedEventArgs
    {
        public new DataViewBase Source { get => base.Source as DataViewBase; set => base.Source = value; }
        public int RowHandle { get; set; }
        public object Row { get; set; }
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public MouseButton ChangedButton { get; set; }
        public GridViewHitInfoBase HitInfo { get; set; }
    }
    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public class ColumnHeaderClickEventArgs : RoutedEventArgs
    {
        public ColumnBase Column { get; set; }
    }
    public delegate void ColumnHeaderClickEventHandler(object sender, ColumnHeaderClickEventArgs e);

    public class CellValueChangedEventArgs : RowEventArgs
    {
        public ColumnBase Column { get; set; }
        public object Value { get; set; }
        public object OldValue { get; set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class ShowingEditorEventArgs : RowEventArgs
    {
        public ColumnBase Column { get; set; }
        public bool Cancel { get; set; }
    }
    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);

    public class EditorEventArgs : RowEventArgs
    {
        public object Value { get; set; }
        public ColumnBase Column { get; set; }
    }
    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    public enum ExceptionMode { DisplayError, NoAction }

    public class InvalidRowExceptionEventArgs : RowEventArgs
    {
        public ExceptionMode ExceptionMode { get; set; }
    }
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    public class FocusedRowChangedEventArgs : RoutedEventArgs
    {
        public object NewRow { get; set; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class GridMenuInfo
    {
        public ColumnBase Column { get; set; }
        public RowData Row { get; set; }
    }

    public class GridPopupMenu : PopupMenu
    {
        public GridMenuInfo MenuInfo { get; set; }
    }
    public class GridCellMenuInfo : GridMenuInfo { }
    public class GridColumnMenuInfo : GridMenuInfo
    {
        public new GridColumn Column => base.Column as GridColumn;
    }

    public class GridMenuEventArgs : RoutedEventArgs
    {
        public GridMenuType MenuType { get; set; }
        public GridMenuInfo MenuInfo { get; set; }
        public BarManagerActionCollection Customizations { get; } = new BarManagerActionCollection();
    }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public class TreeListNodeEventArgs : RoutedEventArgs
    {
        public TreeListNode Node { get; set; }
    }
    public delegate void TreeListNodeEventHandler(object sender, TreeListNodeEventArgs e);


    public class DragDropManagerBase : DevExpress.Mvvm.UI.Interactivity.Behavior<FrameworkElement>
    {
        public class DragDropManagerDropTargetFactory { }

        public static readonly DependencyProperty DragDropManagerProperty =
            DependencyProperty.RegisterAttached("DragDropManager", typeof(DragDropManagerBase), typeof(DragDropManagerBase), new PropertyMetadata(null));
        public static void SetDragDropManager(DependencyObject element, DragDropManagerBase value) => element.SetValue(DragDropManagerProperty, value);

        public bool AllowDrop { get; set; }
        public bool AllowDrag { get; set; }
        public IList DraggingRows { get; protected set; }

        protected virtual IList ItemsSource => null;
        /// <summary>
        /// In this stub these virtuals give null or false and the void ones do nothing, so no drag
        /// starts and no drop is handled unless a subclass overrides them, whereas the DevExpress
        /// base class carries out dragging and dropping itself.
        /// </summary>
        protected virtual IList CalcDraggingRows(IndependentMouseEventArgs e) => null;
        protected virtual bool CanStartDrag(MouseButtonEventArgs e) => false;
        protected virtual DragDrop.StartDragEventArgs RaiseStartDragEvent(IndependentMouseEventArgs e) => null;
        protected virtual bool CanShowDropMarker() => false;
        protected virtual void OnDragLeave() { }
        protected virtual void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt) { }
        public virtual void OnDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt) { }
        public void SetDropTargetType(DropTargetType dropTargetType) { }
        public void SetDragInfoVisibility(bool isVisible) { }
    }

    public class GridDragDropManager : DragDropManagerBase
    {
        protected object MouseDownHitInfo { get; set; }
        public GridViewBase View => (AssociatedObject as GridControl)?.View as GridViewBase;
    }

    public class TreeListDragDropManager : DragDropManagerBase { }

    public enum DropTargetType { None, DataArea, InsertRowsBefore, InsertRowsAfter, InsertRowsIntoGroup }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListNodeAllowEventArgs : TreeListNodeEventArgs { }
    public delegate void TreeListNodeAllowEventHandler(object sender, TreeListNodeAllowEventArgs e);

    public class TreeListNodeFilterEventArgs : TreeListNodeEventArgs
    {
        public bool Visible { get; set; }
    }
    public delegate void TreeListNodeFilterEventHandler(object sender, TreeListNodeFilterEventArgs e);

    public class TreeListSelectionStrategyRow : Native.SelectionStrategyBase
    {
        public TreeListSelectionStrategyRow(TreeListView view) : base(view) { }
    }

    public class TreeListViewHitInfo : GridViewHitInfoBase
    {
        public bool InNodeImage { get; set; }
        public bool InNodeExpandButton { get; set; }
    }
}

namespace DevExpress.Xpf.Grid.Native
{
    public abstract class SelectionStrategyBase
    {
        protected readonly DataViewBase view;
        protected SelectionStrategyBase(DataViewBase view) { this.view = view; }
        public virtual void OnAfterProcessKeyDown(KeyEventArgs e) { }
        public virtual bool UpdateBorderForFocusedElementCore() => true;
    }
}

namespace DevExpress.Xpf.Grid.DragDrop
{
    public class StartDragEventArgs : RoutedEventArgs
    {
        public bool CanDrag { get; set; }
    }

    public class GridDragOverEventArgs : RoutedEventArgs
    {
        public IList DraggedRows { get; set; }
        public bool AllowDrop { get; set; }
        public bool ShowDragInfo { get; set; }
    }

    public class GridStartDragEventArgs : StartDragEventArgs
    {
        public DragDropManagerBase Manager { get; set; }
        public TableViewHitInfo HitInfo { get; set; }
    }

    public class TreeListStartDragEventArgs : StartDragEventArgs
    {
        public DragDropManagerBase Manager { get; set; }
        public TreeList.TreeListViewHitInfo HitInfo { get; set; }
    }

    public class TreeListDragOverEventArgs : RoutedEventArgs
    {
        public bool AllowDrop { get; set; }
    }
}

namespace DevExpress.Xpf.Grid.LookUp
{
    public class LookUpEdit : LookUpEditBase
    {
        public bool AutoPopulateColumns { get; set; } = true;
        public ControlTemplate PopupContentTemplate { get; set; }
    }
}
