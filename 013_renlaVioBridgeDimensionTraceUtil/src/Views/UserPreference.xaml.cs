/*
 * The window edits user preferences: the user drags take-off variables from a history grid onto
 * resource and item variable rows to map them, adds and validates resource variables, and has
 * window geometry and grid column widths remembered between openings. The constructor restores the
 * saved layout from the app config service, wires the drag managers, and registers Closing and
 * Loaded handlers; Closing writes the layout back under the same keys. The view model is taken
 * from DataContext only in the Loaded handler, so the menu, drop and validation handlers that call
 * it assume the window has loaded. A drag stores its source row in _sourceCellValue at start, and
 * OnResourceDrop reads it to update the mapping of the row under the mouse. The
 * _validationInProgress flag is shared by the editor-closing and cell-changed handlers so that
 * cancelling or reverting an edit does not re-enter validation.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using CommonServiceLocator;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using DevExpress.Xpf.Grid.DragDrop;
using DevExpress.Xpf.Core;
using Point = System.Windows.Point;
using renlaVio.Bridge.DimensionTraceUtility.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Core.Native;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.UILib;
using DevExpress.Xpf.Bars;
using DevExpress.Data;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Waf.Applications.Services;
using DevExpress.Xpf.Ribbon;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IUserPreferenceView))]
    public partial class UserPreference : DXWindow, IUserPreferenceView, IDragDropView
    {
        /// <summary>
        /// Take-off variable row captured when a drag starts from the take-off grid; cleared at
        /// every drag start and read by OnResourceDrop for the variable name to map.
        /// </summary>
        HistoryTkoVariable _sourceCellValue;
        private readonly IAppConfigService _appConfigService;
        /// <summary>
        /// Assigned only in the Loaded handler from DataContext.
        /// </summary>
        private UserPreferenceViewModel _viewModel;
        /// <summary>
        /// True while a drag-monitor timer runs, so repeated drag-over callbacks start at most one
        /// timer; the timer clears it once the left button is released.
        /// </summary>
        private bool _gridDropMonitorTimerEnabled;
        /// <summary>
        /// Re-entrancy guard: cancelling a row edit or writing back an old cell value can raise
        /// editor events again, and while this is true those nested calls return at once.
        /// </summary>
        private bool _validationInProgress;

        public UserPreference()
        {
            InitializeComponent();
            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();

            // Each value starts null, so any missing setting keeps it null and the all-four check
            // below falls back to centering the window.
            double? userPreferenceWindowLeft = null;
            double? userPreferenceWindowTop = null;
            double? userPreferenceWindowHeight = null;
            double? userPreferenceWindowWidth = null;
            // The stored height gates the whole restore: without it neither geometry nor the saved
            // column and group widths are applied, and the XAML defaults stay.
            if (_appConfigService.Settings.UISetings.UserPreferenceWindowHeight.HasValue)
            {
                if (_appConfigService.Settings.UISetings.UserPreferenceWindowTop.HasValue)
                    userPreferenceWindowTop = _appConfigService.Settings.UISetings.UserPreferenceWindowTop;
                if (_appConfigService.Settings.UISetings.UserPreferenceWindowLeft.HasValue)
                    userPreferenceWindowLeft = _appConfigService.Settings.UISetings.UserPreferenceWindowLeft;
                if (_appConfigService.Settings.UISetings.UserPreferenceWindowHeight.HasValue)
                    userPreferenceWindowHeight = _appConfigService.Settings.UISetings.UserPreferenceWindowHeight;
                if (_appConfigService.Settings.UISetings.UserPreferenceWindowWidth.HasValue)
                    userPreferenceWindowWidth = _appConfigService.Settings.UISetings.UserPreferenceWindowWidth;

                // Widths are stored as strings; an empty value or one that fails double.TryParse,
                // such as "abc", leaves the column's XAML width untouched.
                string itemVariableColumnWidthString = _appConfigService.Settings.GetSetting("user_preference:item_variable:detail_column_width");
                double itemVariableColumnWidth;
                if (!string.IsNullOrEmpty(itemVariableColumnWidthString) && double.TryParse(itemVariableColumnWidthString, out itemVariableColumnWidth))
                {
                    var itemVariableToGridColumn = gvItemDetails.Columns.GetColumnByFieldName("ToVariableName");

                    if (itemVariableToGridColumn != null)
                        itemVariableToGridColumn.Width = itemVariableColumnWidth;
                }
                itemVariableColumnWidthString = _appConfigService.Settings.GetSetting("user_preference:item_variable:mapped_takeoff_column_width");
                if (!string.IsNullOrEmpty(itemVariableColumnWidthString) && double.TryParse(itemVariableColumnWidthString, out itemVariableColumnWidth))
                {
                    var itemVariableFromGridColumn = gvItemDetails.Columns.GetColumnByFieldName("FromVariableDisplayName");

                    if (itemVariableFromGridColumn != null)
                        itemVariableFromGridColumn.Width = itemVariableColumnWidth;
                }
                // Width of the layout group that holds the item variable grid, saved from its
                // Width in the Closing handler.
                string itemVariableGridWidthString = _appConfigService.Settings.GetSetting("user_preference:item_variable_grid_width");
                double itemVariableGridWidth;
                if (!string.IsNullOrEmpty(itemVariableGridWidthString) && double.TryParse(itemVariableGridWidthString, out itemVariableGridWidth))
                    gvItemDetailsGroup.Width = itemVariableGridWidth;
            }

            // The saved rectangle is applied only when all four parts exist and Utility.IsOnScreen
            // accepts them; otherwise the window opens centered on the screen.
            if (userPreferenceWindowLeft != null && userPreferenceWindowTop != null && userPreferenceWindowWidth != null && userPreferenceWindowHeight != null
                && Utility.IsOnScreen(userPreferenceWindowLeft.Value, userPreferenceWindowTop.Value, userPreferenceWindowWidth.Value, userPreferenceWindowHeight.Value))
            {
                Top = userPreferenceWindowTop.Value;
                Left = userPreferenceWindowLeft.Value;
                Height = userPreferenceWindowHeight.Value;
                Width = userPreferenceWindowWidth.Value;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            // The main window owns this dialog; the Closing handler reactivates it so focus
            // returns there.
            Owner = Application.Current.MainWindow;

            // Saves the current position, size and layout widths under the same settings and keys
            // the constructor reads, so the next opening restores them.
            Closing += new CancelEventHandler((sender, args) =>
            {
                _appConfigService.Settings.UISetings.UserPreferenceWindowTop = Top;
                _appConfigService.Settings.UISetings.UserPreferenceWindowLeft = Left;
                _appConfigService.Settings.UISetings.UserPreferenceWindowHeight = Height;
                _appConfigService.Settings.UISetings.UserPreferenceWindowWidth = Width;

                var itemVariableToGridColumn = gvItemDetails.Columns.GetColumnByFieldName("ToVariableName");
                if (itemVariableToGridColumn != null)
                    _appConfigService.Settings.AddSetting("user_preference:item_variable:detail_column_width",itemVariableToGridColumn.ActualWidth.ToString());

                var itemVariableFromGridColumn = gvItemDetails.Columns.GetColumnByFieldName("FromVariableDisplayName");
                if (itemVariableFromGridColumn != null)
                    _appConfigService.Settings.AddSetting("user_preference:item_variable:mapped_takeoff_column_width", itemVariableFromGridColumn.ActualWidth.ToString());

                _appConfigService.Settings.AddSetting("user_preference:item_variable_grid_width", gvItemDetailsGroup.Width.ToString());

                if (Owner != null)
                    Owner.Activate();
            });

            Loaded += new RoutedEventHandler((s, e) =>
            {
                // DataContext must be a UserPreferenceViewModel by load time, since the next line
                // calls it without a check.
                _viewModel = DataContext as UserPreferenceViewModel;
                string lastTabUsed = _viewModel.GetLastUsedUserPrefTab();
                // Tabs are matched by element Name against the name SaveLastUsedUserPrefTab stored
                // from the selection handler; when nothing matches, the default tab stays
                // selected.
                foreach (var item in tabControlUserPreferences.Items)
                {
                    var tabItem = (DXTabItem)item;
                    if (tabItem != null && tabItem.Name.ToString() == lastTabUsed)
                    {
                        ((DXTabItem)item).IsSelected = true;
                        break;
                    }
                }

                // Setting IsSelected above raises SelectionChanged, which now that _viewModel is
                // set stores the same tab name again before OnLoaded runs.
                _viewModel.OnLoaded();
            });

            // Each target grid gets its own drop-target factory and its own DragDropManager, built
            // with this window and attached to that grid.
            DragManager.SetDropTargetFactory(gvDetails, new DragDropManagerFactory());
            var resourceVariableDragDropManager = new DragDropManager(this);
            resourceVariableDragDropManager.Attach(gvDetails);
            DragDropManagerBase.SetDragDropManager(gvDetails, resourceVariableDragDropManager);

            DragManager.SetDropTargetFactory(gvItemDetails, new DragDropManagerFactory());
            var itemVariableDragDropManager = new DragDropManager(this);
            itemVariableDragDropManager.Attach(gvItemDetails);
            DragDropManagerBase.SetDragDropManager(gvItemDetails, itemVariableDragDropManager);
        }

        private void gvDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // The menu is built from the focused cell, not the clicked point; with no focused cell
            // or no bound data no custom items are added.
            var cell = gvDetailsView.GetCellElementByRowHandleAndColumn(gvDetailsView.FocusedRowHandle, gvDetailsView.FocusedColumn);
            if (cell == null || cell.DataContext == null)
                return;

            var removeMenu = new BarButtonItem();
            removeMenu.Name = "btnDeleteMapping";
            removeMenu.Content = "Delete Mapping";

            // Delete Mapping is offered only when the row already has a source variable; the click
            // clears it and refreshes the save command so its enabled state follows the change.
            var boundRow = ((GridCellData)cell.DataContext).RowData?.Row;
            var assignment = boundRow as ResourceVariableAssignment;
            if (assignment != null)
            {
                if (!string.IsNullOrEmpty(assignment.FromVariableName))
                {
                    removeMenu.ItemClick += new ItemClickEventHandler((s, args) =>
                    {
                        _viewModel.ClearResourceVariableMapping(assignment);
                        _viewModel.RefreshSaveCommand();
                    });
                    e.Customizations.Add(removeMenu);
                }

                // The three fixed rows #Description#, #Notes# and Quantity cannot be deleted, and
                // ShowingEditor keeps them read-only; every other resource row gets Delete
                // Variable.
                if (assignment.ToVariableName != "#Description#" && assignment.ToVariableName != "#Notes#" && assignment.ToVariableName != "Quantity")
                {
                    var deleteMenu = new BarButtonItem();
                    deleteMenu.Name = "btnDeleteVariable";
                    deleteMenu.Content = "Delete Variable";
                    deleteMenu.ItemClick += new ItemClickEventHandler((s, args) =>
                    {
                        _viewModel.DeleteResourceVariablMapping(assignment);
                        _viewModel.RefreshSaveCommand();
                    });
                    e.Customizations.Add(deleteMenu);
                }
            }
        }

        private void gvItemDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // The item grid offers only Delete Mapping; a row with no mapped source, or a row of
            // another type, makes the null-conditional check return before any item is added.
            var cell = gvItemDetailsView.GetCellElementByRowHandleAndColumn(gvItemDetailsView.FocusedRowHandle, gvItemDetailsView.FocusedColumn);
            if (cell == null || cell.DataContext == null)
                return;

            var removeMenu = new BarButtonItem();
            removeMenu.Name = "btnDeleteMapping";
            removeMenu.Content = "Delete Mapping";

            var boundRow = ((GridCellData)cell.DataContext).RowData?.Row;
            var assignment = boundRow as ItemVariableAssignment;

            if (string.IsNullOrEmpty(assignment?.FromVariableName))
                return;

            if (assignment != null)
            {
                removeMenu.ItemClick += new ItemClickEventHandler((s, args) =>
                {
                    _viewModel.ClearItemVariablMapping(assignment);
                    _viewModel.RefreshSaveCommand();
                });
                e.Customizations.Add(removeMenu);
            }
        }

        public void OnResourceDragLeave()
        {

        }

        public void OnResourceDragOver(object objSourceManager, UIElement source, Point pt)
        {
            // Callbacks from anything other than a DragDropManagerBase are ignored.
            var dragManager = objSourceManager as DragDropManagerBase;
            if (dragManager == null) return;

            var position = System.Windows.Input.Mouse.GetPosition(this);

            // Any element under the mouse within the window starts the auto-scroll timer, unless
            // one is already running.
            if (InputHitTest(position) is DependencyObject)
            {
                if (_gridDropMonitorTimerEnabled)
                    return;

                _gridDropMonitorTimerEnabled = true;
                // Every 5 ms tick reads the mouse again and nudges the outer scroll viewer, so the
                // panel scrolls while a row is dragged near its edges.
                var timer = new System.Windows.Forms.Timer();
                timer.Interval = 5;
                timer.Tick += (a, b) =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // A released left button means the drag has ended; the timer stops, but
                        // this last tick still runs the scroll check below.
                        if (System.Windows.Input.Mouse.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                        {
                            timer.Stop();
                            _gridDropMonitorTimerEnabled = false;
                        }

                        //Auto scroll when it's started the resource details dragging.
                        position = System.Windows.Input.Mouse.GetPosition(this);
                        // Scrolls 0.5 px per tick: up when y is below 395 (y - 370 < 25), down
                        // when y passes ActualHeight - 100, e.g. beyond 700 in an 800-high window.
                        const double marginFromEdge = 25;
                        double y = position.Y;
                        double autoScrollStep = 0.5;

                        if (y - 370 < marginFromEdge)
                        {
                            pnlScrollbar.ScrollToVerticalOffset(pnlScrollbar.VerticalOffset - autoScrollStep);
                        }
                        else if (y > this.ActualHeight - marginFromEdge - 75)
                        {
                            pnlScrollbar.ScrollToVerticalOffset(pnlScrollbar.VerticalOffset + autoScrollStep);
                        }
                    });
                };
                timer.Start();
            }
        }

        public void OnResourceDrop(object sourceManager, UIElement source, Point pt)
        {
            // Nothing happens unless a drag started from a visible take-off variable with a
            // display name.
            if (_sourceCellValue != null)
            {
                // The resource grid is hit-tested first with the current mouse position; only when
                // nothing there is hit is the item grid tried.
                Point pos = Mouse.GetPosition(gvDetails);
                var hitTestObject = gvDetails.InputHitTest(pos) as DependencyObject;

                if (hitTestObject != null)
                {
                    // Walking up from the hit element to its GridRow lets a drop land on any part
                    // of a cell.
                    var row = LayoutHelper.FindParentObject<GridRow>(hitTestObject);
                    if (row != null && row.DataContext != null)
                    {
                        var rowItem = ((RowData)row.DataContext).Row as ResourceVariableAssignment;
                        if (rowItem != null)
                        {
                            // The dragged take-off variable's VariableName becomes the mapping
                            // source of the target resource row.
                            _viewModel.UpdateResourceVariableMapping(rowItem, _sourceCellValue.VariableName.ToString());
                        }
                    }
                }
                else //check for item variable gridview
                {
                    pos = Mouse.GetPosition(gvItemDetails);
                    hitTestObject = gvItemDetails.InputHitTest(pos) as DependencyObject;

                    if (hitTestObject != null)
                    {
                        var row = LayoutHelper.FindParentObject<GridRow>(hitTestObject);
                        if (row != null && row.DataContext != null)
                        {
                            var rowItem = ((RowData)row.DataContext).Row as ItemVariableAssignment;
                            _viewModel.UpdateItemVariableMapping(rowItem, _sourceCellValue.VariableName.ToString());
                        }
                    }
                }
            }
        }

        public void ShowDialogEx()
        {
            // Modal: returns only after the window closes.
            ShowDialog();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // The view model is told of the cancel before closing; the Closing handler still saves
            // the layout.
            var viewModel = DataContext as UserPreferenceViewModel;
            if (viewModel != null)
            {
                viewModel.OnCancel();
            }

            this.Close();
        }

        private void resourceLayout_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both grids are kept 2 px narrower than the layout, and FromVariableDisplayName takes
            // what ToVariableName leaves: a 400-wide grid with a 150-wide ToVariableName gives 400
            // - 2 - 150 = 248.
            gvItemDetails.Width = resourceLayout.ActualWidth - 2;
            gvItemDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").Width = gvItemDetails.ActualWidth - 2 - gvItemDetails.Columns.GetColumnByFieldName("ToVariableName").ActualWidth;
            // ToVariableName is then sized from the other column's ActualWidth in the same way.
            gvItemDetails.Columns.GetColumnByFieldName("ToVariableName").Width = gvItemDetails.ActualWidth - 2 - gvItemDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").ActualWidth;

            gvDetails.Width = resourceLayout.ActualWidth - 2;
            gvDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").Width = gvDetails.ActualWidth - 2 - gvDetails.Columns.GetColumnByFieldName("ToVariableName").ActualWidth;
            gvDetails.Columns.GetColumnByFieldName("ToVariableName").Width = gvDetails.ActualWidth - 2 - gvDetails.Columns.GetColumnByFieldName("FromVariableDisplayName").ActualWidth;
        }

        private void pnlRoot_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel scrolls the outer scroll viewer by Delta, e.g. 120 px up for one forward
            // notch; marking it handled keeps the inner grids from scrolling too.
            pnlScrollbar.ScrollToVerticalOffset(pnlScrollbar.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void gvDetails_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // When a grid gets a new items source, selection is cleared and focus moved to the
            // invalid handle so no row starts out selected or focused.
            var gridControl = sender as GridControl;
            if (gridControl != null)
            {
                gridControl.SelectedItems.Clear();
                gridControl.View.FocusedRowHandle = GridControl.InvalidRowHandle;
            }
        }

        /// <summary>
        /// A header click on a descending column clears the sort and is marked handled, so clicks
        /// cycle ascending, descending, none; the next three handlers repeat this for the other
        /// grids.
        /// </summary>
        private void gvDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == ColumnSortOrder.Descending)
            {
                (e.Column.SortOrder) = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        private void gvTkoDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == ColumnSortOrder.Descending)
            {
                (e.Column.SortOrder) = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        private void gvItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == ColumnSortOrder.Descending)
            {
                (e.Column.SortOrder) = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        private void gvTkoItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == ColumnSortOrder.Descending)
            {
                (e.Column.SortOrder) = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        private void tkoLayoutGroup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The take-off grid's single column fills the grid width less 2 px.
            gvTkoDetails.Width = tkoLayoutGroup.ActualWidth - 2;
            gvTkoDetails.Columns.GetColumnByFieldName("VariableDisplayName").Width = gvTkoDetails.ActualWidth - 2;
        }

        private void tkoVariableDragDropManager_StartDrag(object sender, GridStartDragEventArgs e)
        {
            // Cleared first so a refused or aborted drag cannot leave a stale row for
            // OnResourceDrop.
            _sourceCellValue = null;
            var gridHitInfo = e.HitInfo as TableViewHitInfo;
            if (gridHitInfo == null || gridHitInfo.Column == null)
                return;

            var cell = gvTkoDetailsView.GetCellElementByRowHandleAndColumn(gridHitInfo.RowHandle, gridHitInfo.Column);
            if (cell == null || cell.DataContext == null)
                return;

            var boundRow = ((GridCellData)cell.DataContext).RowData?.Row;
            var rowItem = boundRow as HistoryTkoVariable;
            // Rows whose TkoVariableVisible is not true cannot be dragged.
            if (rowItem == null || rowItem.TkoVariableVisible != true)
            {
                e.CanDrag = false;
                return;
            }
            _sourceCellValue = rowItem;
            // A row with an empty display name is stored but cannot be dragged.
            if (string.IsNullOrEmpty(_sourceCellValue?.VariableDisplayName?.ToString()))
                e.CanDrag = false;
        }

        private void gvDetails_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

        }

        #region Resource variable grid events

        private void gvDetailsView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // The grid takes no action of its own on an invalid row; errors are reported by
            // HiddenEditor and CellValueChanged.
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }

        private void gvDetailsView_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            // The three fixed rows never open an editor.
            ResourceVariableAssignment rowItem = e.Row as ResourceVariableAssignment;
            if (rowItem != null)
                if (rowItem.ToVariableName == "#Description#" || rowItem.ToVariableName == "#Notes#" || rowItem.ToVariableName == "Quantity")
                    e.Cancel = true;
        }

        private void gvDetailsView_HiddenEditor(object sender, EditorEventArgs e)
        {
            if (_validationInProgress)
                return;

            try
            {
                _validationInProgress = true;
                // Only the new-item row is checked here: an empty name, a name not exactly in
                // FormulaVariableCollection, or a name held by more than one entry cancels the row
                // edit.
                if (e.RowHandle == GridControl.NewItemRowHandle)
                {
                    var rowItem = e.Row as ResourceVariableAssignment;
                    if (rowItem != null)
                    {
                        if (string.IsNullOrEmpty(rowItem.ToVariableName?.Trim()))
                        {
                            e.Source.CancelRowEdit();
                            //force validation failure due to empty data, needed to restore focus to newitemrow
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ((e.Source as TableView).Grid).CurrentColumn = e.Column;
                            }));
                        }
                        else if (_viewModel.FormulaVariableCollection.Count(a => a == rowItem.ToVariableName) == 0)
                        {
                            e.Source.CancelRowEdit();
                            string msg = string.Format("The variable '{0}' was not found in the sage database.", rowItem.ToVariableName);
                            ServiceLocator.Current.GetInstance<IMessageService>().ShowError(
                                    msg, "Error");
                            // Restoring the current column is deferred until the cancel has
                            // finished, so focus returns to the new-item row.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ((e.Source as TableView).Grid).CurrentColumn = e.Column;
                            }));
                        }
                        else if (_viewModel.ResourceVariableAssignmentCollection.Count(a => a.ToVariableName == rowItem.ToVariableName) > 1)
                        {
                            e.Source.CancelRowEdit();
                            string msg = string.Format("The variable '{0}' is already added to the list.", rowItem.ToVariableName);
                            ServiceLocator.Current.GetInstance<IMessageService>().ShowError(
                                    msg, "Error");
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ((e.Source as TableView).Grid).CurrentColumn = e.Column;
                            }));
                        }
                    }
                }
            }
            finally
            {
                _validationInProgress = false;
            }
        }

        private void newItemRow_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A click on the new-item row selects the first column and adds a row unless one with
            // an empty name already exists, so blank rows do not pile up.
            if (gvDetails.View.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                gvDetails.CurrentColumn = gvDetails.Columns[0];
                var newItemRow = gvDetails.GetRow(GridControl.NewItemRowHandle);
                if (newItemRow == null)
                {
                    bool emptyRow = _viewModel.ResourceVariableAssignmentCollection.Any(a => string.IsNullOrEmpty(a.ToVariableName));
                    if (!emptyRow)
                        (gvDetails.View as TableView).AddNewRow();
                }
                gvDetails.View.Focus();

                // Deferred to Loaded priority so the editor exists when ShowEditor runs; a combo
                // editor then opens its dropdown at once.
                Dispatcher.BeginInvoke(
                   () =>
                   {
                       gvDetails.View.ShowEditor();
                       var combo = gvDetails.View.ActiveEditor as ComboBoxEdit;
                       if (combo == null)
                           return;
                       combo.ShowPopup();
                   },
                   DispatcherPriority.Loaded);
            }
        }

        private void gvDetailsView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Value == null)
                return;
            // A value matching a formula variable, ignoring case, is committed at once, which
            // raises CellValueChanged and its validation.
            if (e.Column.FieldName == "ToVariableName" && _viewModel.FormulaVariableCollection.Any(a => String.Equals(a, e.Value.ToString(), StringComparison.InvariantCultureIgnoreCase)))
            {
                gvDetails.View.CommitEditing();
            }
        }

        private void gvDetailsView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Validates every resource row edit with the same three rules; for example, typing
            // "Width" into a second row counts two entries, shows an error and reverts.
            if (e.Row == null)
                return;

            if (_validationInProgress)
                return;

            try
            {
                _validationInProgress = true;
                bool valid = true;
                var rowItem = e.Row as ResourceVariableAssignment;
                if (string.IsNullOrEmpty(rowItem.ToVariableName?.Trim()))
                {
                    valid = false;
                    ServiceLocator.Current.GetInstance<IMessageService>().ShowError(
                           "Please select a value from the list.", "Error");
                }
                else if (_viewModel.FormulaVariableCollection.Count(a => a == rowItem.ToVariableName) == 0)
                {
                    valid = false;
                    string msg = string.Format("The variable '{0}' was not found in the sage database.", rowItem.ToVariableName);
                    ServiceLocator.Current.GetInstance<IMessageService>().ShowError(
                           msg, "Error");
                }
                else if (_viewModel.ResourceVariableAssignmentCollection.Count(a => a.ToVariableName == rowItem.ToVariableName) > 1)
                {
                    valid = false;
                    string msg = string.Format("The variable '{0}' is already added to the list.", rowItem.ToVariableName);
                    ServiceLocator.Current.GetInstance<IMessageService>().ShowError(
                           msg, "Error");
                }

                if (!valid)
                    gvDetails.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                else
                {
                    // A valid value is committed and the save command refreshed so Save reflects
                    // the change.
                    gvDetails.View.CommitEditing();

                    _viewModel.RefreshSaveCommand();
                }
                e.Handled = true;
            }
            finally
            {
                _validationInProgress = false;
            }
        }

        #endregion

        private void tabControlUserPreferences_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            // Selections before Loaded are not saved, since _viewModel is still null then; the
            // element Name stored here is what Loaded matches.
            if (e.NewSelectedItem != null && _viewModel != null)
                _viewModel.SaveLastUsedUserPrefTab(((DXTabItem)e.NewSelectedItem).Name);
        }

        public void Close(bool result)
        {
            // Sets the modal result, then closes, which runs the Closing handler and saves the
            // layout.
            DialogResult = result;
            Close();
        }
    }
}
