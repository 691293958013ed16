/*
 * Code-behind for a WPF user control that MEF exports as IAssignmentDetailView. It shows a primary
 * and a secondary measurement grid, a resource-variable grid (gvVariableListing, with gridView as
 * its table view) and an editable resource header. Mouse, drag-and-drop, context-menu, command and
 * keyboard events become calls on the AssignmentDetailViewModel taken from DataContext, which owns
 * the data changes. The view itself only adjusts styles, adorners, focus, visibility and column
 * widths. State shared between handlers: _currentTkoVariable is set when a measurement context
 * menu opens and read by the map items; _tkoGrid is captured from nested detail grids and backs
 * the Tko column-width properties; the source/target VariableAssignment pair is written by
 * CanDropTakeoffVariableValue just before DropTakeoffVariableValue reads it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.ComponentModel.Composition;
using DevExpress.Xpf.Grid;
using System.Windows.Documents;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Application.ViewModels;
using System.Windows.Controls.Primitives;
using renlaVio.Bridge.Presentation.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using renlaVio.Bridge.UILib;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.DragDrop;
using DevExpress.Xpf.LayoutControl;
using System.Windows.Interop;
using System.Windows.Threading;
using DevExpress.Xpf.Grid.DragDrop;
using CommonServiceLocator;
using DragEventArgs = System.Windows.DragEventArgs;
using DragEventHandler = System.Windows.DragEventHandler;

namespace renlaVio.Bridge.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAssignmentDetailView))]
    public partial class AssignmentDetailView : UserControl, IAssignmentDetailView
    {
        #region Fields

        /// <summary>
        /// Takeoff variable chosen by the most recent primary or secondary context-menu opening.
        /// The map menu handlers act on whatever this holds at click time, so it follows the last
        /// cell or detail row that was under the mouse when a menu opened.
        /// </summary>
        private TakeoffVariableDto _currentTkoVariable;
        /// <summary>
        /// One-shot flag, set just before an old value is written back into the resource grid. It
        /// makes resourceVariableGrid_CellValueChanged swallow the change event that this write
        /// raises, and that handler clears it on the next event it sees.
        /// </summary>
        bool _isEstResVariableValueReset = false;
        /// <summary>
        /// Dragged VariableAssignment (first dragged row), written on every
        /// CanDropTakeoffVariableValue call; DropTakeoffVariableValue reads it right after its own
        /// call to that method.
        /// </summary>
        VariableAssignment _sourceVariableAssignment = null;
        /// <summary>
        /// Resource row under the pointer, written by CanDropTakeoffVariableValue only when a grid
        /// row with a DataContext is hit; otherwise it keeps its earlier value.
        /// </summary>
        VariableAssignment _targetVariableAssignment = null;
        /// <summary>
        /// Nested detail GridControl captured by gvTkoListing_Loaded and
        /// gvTkoListing_LayoutChanged; the Tko*ColumnWidth properties index its columns 0 to 2, so
        /// it must be set before they are used.
        /// </summary>
        private GridControl _tkoGrid;
        /// <summary>
        /// Header EditableTextBlock captured in txtResourceHeaderTextBlock_OnLoaded; OnResourceDrop
        /// hit-tests it and CommitAnyPendingInResourceGrid ends its edit.
        /// </summary>
        private EditableTextBlock _resourceHeader;
        #endregion

        #region Constructors
        public AssignmentDetailView()
        {
            InitializeComponent();

            // Static DevExpress setting, so it applies to every GridControl in the process, not
            // only this view's grids.
            GridControl.AllowInfiniteGridSize = true;
            // Needs to be set in code behind
            DragManager.SetDropTargetFactory(resourceLayout, new DragDropManagerFactory());
            var dropManager = new DragDropManager(this);
            dropManager.Attach(resourceLayout);
            DragDropManagerBase.SetDragDropManager(resourceLayout, dropManager);

            DragManager.SetDropTargetFactory(gridView, new DragDropManagerFactory());
            var dropManager2 = new DragDropManager(this);
            dropManager2.Attach(gridView);
            DragDropManagerBase.SetDragDropManager(gridView, dropManager2);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null until an AssignmentDetailViewModel is the DataContext; most handlers below
        /// dereference it without a check, so they assume the view model is already bound.
        /// </summary>
        public AssignmentDetailViewModel ViewModel => DataContext as AssignmentDetailViewModel;

        /// <summary>
        /// Each layout/column width property reads ActualWidth (the rendered size) but writes Width
        /// (the requested size). Saving a read value and restoring it later therefore fixes the
        /// element at its earlier rendered width.
        /// </summary>
        public double EstimatingLayoutWidth
        {
            get { return resourceLayout.ActualWidth; }
            set { resourceLayout.Width = value; }
        }

        public double PrimaryLayoutWidth
        {
            get { return primaryMeasurementLayout.ActualWidth; }
            set { primaryMeasurementLayout.Width = value; }
        }

        public double SecondaryLayoutWidth
        {
            get { return secondaryMeasurementLayout.ActualWidth; }
            set { secondaryMeasurementLayout.Width = value; }
        }

        public double EstResNameColumnWidth
        {
            get { return estResNameColumn.ActualWidth; }
            set { estResNameColumn.Width = value; }
        }

        public double EstResQuantityColumnWidth
        {
            get { return estResQuantityColumn.ActualWidth; }
            set { estResQuantityColumn.Width = value; }
        }

        public double EstResTkoQuantityColumnWidth
        {
            get { return estResTkoQuantityColumn.ActualWidth; }
            set { estResTkoQuantityColumn.Width = value; }
        }

        public double EstResUnitColumnWidth
        {
            get { return estResUnitColumn.ActualWidth; }
            set { estResUnitColumn.Width = value; }
        }

        public double EstResTkoNameColumnWidth
        {
            get { return estResTkoNameColumn.ActualWidth; }
            set { estResTkoNameColumn.Width = value; }
        }

        /// <summary>
        /// The Tko width properties address detail-grid columns by position: 0 is the name, 1 the
        /// quantity and 2 the unit column of the detail template.
        /// </summary>
        public double TkoNameColumnWidth
        {
            get { return _tkoGrid.Columns[0].ActualWidth; }
            set { _tkoGrid.Columns[0].Width = value; }
        }

        public double TkoQuantityColumnWidth
        {
            get { return _tkoGrid.Columns[1].ActualWidth; }
            set { _tkoGrid.Columns[1].Width = value; }
        }
        public double TkoUnitColumnWidth
        {
            get { return _tkoGrid.Columns[2].ActualWidth; }
            set { _tkoGrid.Columns[2].Width = value; }
        }
        #endregion

        #region IView
        public bool TryClose()
        {
            // Closing depends only on the view model's answer; no view state is consulted.
            return ViewModel.CanClose();
        }

        #endregion

        #region Other

        private void takeoffVariableGrid_StartDrag(object sender, GridStartDragEventArgs e)
        {
            // Read-only assignments cannot start a drag from the takeoff variable grid.
            if (ViewModel.IsReadOnly)
                e.CanDrag = false;
        }

        private void takeoffVariableGrid_DragOver(object sender, GridDragOverEventArgs e)
        {
            
            // Only the first dragged row is inspected. If it is a TakeoffVariableDto the default
            // drag handling proceeds; anything else hides the drag info and refuses the drop.
            if (e.DraggedRows != null &&
                e.DraggedRows.Count > 0 &&
                e.DraggedRows[0] is TakeoffVariableDto)
                return;

            e.ShowDragInfo = false;
            e.AllowDrop = false;
            e.Handled = true;
        }

        private void primaryMeasurementCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Pasting into the primary area is disabled in read-only and in review mode.
            if (ViewModel.IsReadOnly || ViewModel.IsAssignmentInReviewMode)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }

        private void primaryMeasurementCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // After adding from the clipboard, the row style is reset to SelectedRowStyle so the
            // grid shows the plain selection style again.
            ViewModel.AddPrimaryTkoFromClipboard();
            primaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        private void primaryMeasurementLayout_DragEnter(object sender, DragEventArgs e)
        {
            // SetCurrentValue dims the grid without replacing any binding or style on Opacity;
            // DragLeave and Drop undo it with ClearValue.
            gvPrimaryMeasurement.SetCurrentValue(UIElement.OpacityProperty, 0.8);
            primaryMeasurementLayout.Background = new SolidColorBrush(Colors.GhostWhite);
        }

        private void primaryMeasurementLayout_DragLeave(object sender, DragEventArgs e)
        {
            // Adorners and colours set during DragOver are removed here, so a drag that leaves
            // without dropping restores the plain look.
            RemoveAdorner(primaryMeasurementLayout);
            gvPrimaryMeasurement.ClearValue(OpacityProperty);
            primaryMeasurementLayout.Background = new SolidColorBrush(Colors.White);
        }

        private void primaryMeasurementLayout_DragOver(object sender, DragEventArgs e)
        {
            // Effects start as None, so every path that does not reach the Copy assignment below
            // refuses the drop. In drill-down mode nothing can be dropped on the primary area.
            e.Effects = DragDropEffects.None;
            if (ViewModel.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.DrillDown)
            {
                e.Handled = true;
                return;
            }
            var sErrorMessage = string.Empty;
            // The error text is not used; only the validity result matters here. The false
            // argument marks the primary target, where the secondary handlers pass true.
            if (ViewModel.IsValidTkoDropObject(e.Data, out sErrorMessage, false))
            {
                // DragOver fires repeatedly, and each call adds another PreviewDragAdorner;
                // RemoveAdorner later strips all of them together.
                var adornerLayer = AdornerLayer.GetAdornerLayer(primaryMeasurementLayout);
                gvPrimaryMeasurement.SetCurrentValue(UIElement.OpacityProperty, 0.8);

                // The preview text depends on whether a new primary object can be queued: the
                // queue message is used when it can, and the plain primary message otherwise.
                if (ViewModel.CanQueuePrimaryTko())
                    adornerLayer.Add(new PreviewDragAdorner(primaryMeasurementLayout, ViewModel.GetPrimaryTakeoffObjectPreviewMessageForQueue()));
                else
                    adornerLayer.Add(new PreviewDragAdorner(primaryMeasurementLayout, ViewModel.GetPrimaryTakeoffObjectPreviewMessage()));
                primaryMeasurementLayout.Background = new SolidColorBrush(Colors.LightGreen);
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void primaryMeasurementLayout_Drop(object sender, DragEventArgs e)
        {
            // Visuals are reset before any check, so they return to normal even when the drop is
            // then ignored.
            RemoveAdorner(primaryMeasurementLayout);
            primaryMeasurementLayout.Background = new SolidColorBrush(Colors.White);
            gvPrimaryMeasurement.ClearValue(OpacityProperty);

            // Read-only assignments, or a false CanChangrenlaVioObject, discard the dropped data.
            if (ViewModel.IsReadOnly || !ViewModel.CanChangrenlaVioObject)
                return;

            var lstDraggedTkoRecord = ViewModel.GetTkoFromDropObject(e.Data, false);
            if (lstDraggedTkoRecord != null)
            {
                // The add is queued at ContextIdle, so it runs after this Drop handler returns and
                // pending higher-priority dispatcher work (input, layout, render) has been
                // processed. The row style reset runs in the same callback so it applies after the
                // new rows exist.
                Dispatcher.CurrentDispatcher.InvokeAsync(() =>
                {
                    ViewModel.AddPrimaryTkoFromDropObject(lstDraggedTkoRecord);
                    primaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
                }, DispatcherPriority.ContextIdle);
            }
        }

        private void primaryMeasurementLayout_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover highlight for the group box; MouseLeave puts the default style back by
            // assigning null.
            primaryMeasurementLayout.GroupBoxStyle = Resources["LayoutGroupHoveredStyle"] as Style;
        }

        private void primaryMeasurementLayout_MouseLeave(object sender, MouseEventArgs e)
        {
            primaryMeasurementLayout.GroupBoxStyle = null;
        }

        private void primaryMeasurementLayout_MouseUp(object sender, MouseButtonEventArgs e)
        {
            gvPrimaryMeasurement.Focus();
        }

        private void gvPrimaryMeasurement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hit-test at the current mouse position. A click that hits something outside a data
            // row (header, empty space) is swallowed, so selection does not change.
            var _hitInfo = primaryMeasurementView.InputHitTest(Mouse.GetPosition(primaryMeasurementView));
            if (_hitInfo != null)
            {
                var info = primaryMeasurementView.CalcHitInfo(_hitInfo as DependencyObject);
                if (info == null || !info.InRow)
                {
                    e.Handled = true;
                    return;
                }
            }

                // When nothing is hit at all, the click still falls through to here. SelectedItem
                // is passed through an "as" cast, so it reaches the view model as null when it is
                // not a BridgeAssignmentTakeoffObject.
                ViewModel.UpdateSelectedTakeoffObjectCollection(gvPrimaryMeasurement.SelectedItem as BridgeAssignmentTakeoffObject, false);
        }

        private void primaryTkoDrillDownItem_Click(object sender, RoutedEventArgs e)
        {
            // Acts on the focused row, which the context-menu handler moves to the clicked row
            // before the menu shows.
            var tko = primaryMeasurementView.FocusedRow as BridgeAssignmentTakeoffObject;
            if (tko != null)
                ViewModel.SubmitDrillDownRequest(tko, true);
        }

        /// <summary>
        /// Maps the variable chosen by the last context-menu opening onto the pass's notes
        /// variable. Nothing happens when the assignment has no resources or the pass has no notes
        /// variable. After a failed update, the error is shown and then cleared on the variable.
        /// </summary>
        private void primaryTkoMapToNotes_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;
            string errorStackTrace = string.Empty;
            // Read once into a local so the whole update uses the variable chosen when the menu
            // opened.
            var tkoVariable = _currentTkoVariable;
            // With an empty resource collection the click does nothing.
            if (ViewModel.BridgeAssignment.ResourceCollection.Any())
            {
                string prevVariableValue = null;
                var notesVar = ViewModel.CurrentPass.NotesVariable;
                if (notesVar == null)
                    return;
                prevVariableValue = notesVar.VariableValue;

                // The E065 error is shown when the notes variable already carries an error
                // message, a non-negative FromTakeoffNumber and a FromVariableName. Execution
                // still continues to the update afterwards.
                if (!string.IsNullOrEmpty(notesVar.ErrorMessage) && notesVar.FromTakeoffNumber > -1 &&
                    !string.IsNullOrEmpty(notesVar.FromVariableName))
                {
                    ViewModel.MessageService.ShowError(Messages.E065, "Error");
                }

                // In review mode the update stops unless the view model allows resource variables
                // to be updated.
                if (ViewModel.IsAssignmentInReviewMode && notesVar != null && !ViewModel.CanUpdateResourceVariable())
                    return;

                // The previous value goes in so the view model can report, or revert to, the value
                // before the mapping. On failure the error is displayed and then cleared from the
                // variable.
                if (!ViewModel.SetResourceVariable(notesVar, tkoVariable, prevVariableValue, true, out errorMessage,
                        out errorStackTrace))
                {
                    ViewModel.DisplayResourceVariableUpdateError(errorMessage, errorStackTrace, notesVar, tkoVariable.Quantity,
                        prevVariableValue);
                    notesVar.ClearError();
                }
            }
        }

        /// <summary>
        /// Same steps as the primary map handler, applied to the current pass's notes variable with
        /// the variable picked by the secondary grid's context menu.
        /// </summary>
        private void secondaryTkoMap_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;
            string errorStackTrace = string.Empty;
            var tkoVariable = _currentTkoVariable;
            if (ViewModel.BridgeAssignment.ResourceCollection.Any())
            {
                string prevVariableValue = null;
                var notesVar = ViewModel.CurrentPass.NotesVariable;
                if (notesVar == null)
                    return;
                prevVariableValue = notesVar.VariableValue;

                if (!string.IsNullOrEmpty(notesVar.ErrorMessage) && notesVar.FromTakeoffNumber > -1 &&
                    !string.IsNullOrEmpty(notesVar.FromVariableName))
                {
                    ViewModel.MessageService.ShowError(Messages.E065, "Error");
                }

                if (ViewModel.IsAssignmentInReviewMode && notesVar != null && !ViewModel.CanUpdateResourceVariable())
                    return;

                if (!ViewModel.SetResourceVariable(notesVar, tkoVariable, prevVariableValue, true, out errorMessage,
                        out errorStackTrace))
                {
                    ViewModel.DisplayResourceVariableUpdateError(errorMessage, errorStackTrace, notesVar, tkoVariable.Quantity,
                        prevVariableValue);
                    notesVar.ClearError();
                }
            }
        }

        private void primaryTkoRemoveMapToNotes_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;
            string ErrorStackTrace = string.Empty;

            // Nothing to reset when the pass has no notes variable.
            if (ViewModel.CurrentPass.NotesVariable == null)
                return;

            var prevVariableValue = ViewModel.CurrentPass.NotesVariable.VariableValue;
            var defaultNotesValue = ViewModel.GetResourceDefaultNotes();
            // Equals is null-aware: when both values are null, or they already match, no update is
            // made.
            if (Equals(defaultNotesValue, prevVariableValue))
                return;

            // String-value overload: writes the default notes text, keeping the prior value for
            // error reporting.
            if (!ViewModel.SetResourceVariable(ViewModel.CurrentPass.NotesVariable, defaultNotesValue, prevVariableValue,
                    out errorMessage, out ErrorStackTrace))
            {
                ViewModel.DisplayResourceVariableUpdateError(errorMessage, ErrorStackTrace,
                    ViewModel.CurrentPass.NotesVariable, defaultNotesValue, prevVariableValue);
                ViewModel.CurrentPass.NotesVariable.ClearError();
            }
        }


        /// <summary>
        /// Mirror of primaryTkoRemoveMapToNotes_Click for the secondary grid's menu; it also resets
        /// the current pass's notes variable to the default notes.
        /// </summary>
        private void secondaryTkoRemoveMap_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;
            string ErrorStackTrace = string.Empty;

            if (ViewModel.CurrentPass.NotesVariable == null)
                return;

            var prevVariableValue = ViewModel.CurrentPass.NotesVariable.VariableValue;
            var defaultNotesValue = ViewModel.GetResourceDefaultNotes();
            if (Equals(defaultNotesValue, prevVariableValue))
                return;

            if (!ViewModel.SetResourceVariable(ViewModel.CurrentPass.NotesVariable, defaultNotesValue, prevVariableValue,
                    out errorMessage, out ErrorStackTrace))
            {
                ViewModel.DisplayResourceVariableUpdateError(errorMessage, ErrorStackTrace,
                    ViewModel.CurrentPass.NotesVariable, defaultNotesValue, prevVariableValue);
                ViewModel.CurrentPass.NotesVariable.ClearError();
            }
        }

        private void gvPrimaryMeasurement_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Both map items start collapsed and are shown only once a variable has been resolved
            // below, so an early return leaves them hidden.
            primaryTkoRemoveMap.Visibility = Visibility.Collapsed;
            primaryTkoMap.Visibility = Visibility.Collapsed;
            var _hitInfo = primaryMeasurementView.InputHitTest(Mouse.GetPosition(primaryMeasurementView));
            // The info reports whether the pointer is on a data row and whether a column was hit.
            var info = primaryMeasurementView.CalcHitInfo(_hitInfo as DependencyObject);

            if (info != null && info.InRow)
            {
                primaryTkoDrillDownItem.Visibility = Visibility.Visible;

                _currentTkoVariable = null;
                // On a cell of the primary grid's own row, the variable used is the
                // TkoDescription-named variable of the pass's PrimaryTakeoffObject, not of the
                // clicked cell. If there is none, the map items stay hidden.
                if (info.Column != null)
                {
                    var tko = ViewModel.CurrentPass.PrimaryTakeoffObject;
                    if (tko != null)
                    {
                        var desc =
                            tko.TakeoffVariableCollection.FirstOrDefault(
                                a => a.VariableName == Constants.TkoDescriptionVariableName);
                        if (desc != null)
                            _currentTkoVariable = desc;
                    }

                    if (_currentTkoVariable == null) return;
                }
                else
                {
                    // With no column hit, the pointer is inside the row's expanded area. The first
                    // nested GridControl among the row element's visual children is found, and its
                    // row under the pointer provides the TakeoffVariableDto. A click on the nested
                    // grid's column header leaves the map items hidden.
                    var childElement = primaryMeasurementView.GetRowElementByRowHandle(info.RowHandle)
                        .VisualChildren(false).OfType<GridControl>().FirstOrDefault();
                    if (childElement != null)
                    {
                        childElement.View.InputHitTest(Mouse.GetPosition(childElement.View));
                        var rowInfo = (childElement.View as TableView).CalcHitInfo(_hitInfo as DependencyObject);
                        if (rowInfo != null && rowInfo.InColumnHeader) return;
                        var dataRow = childElement.View.GetRowElementByRowHandle(rowInfo.RowHandle);
                        _currentTkoVariable = (TakeoffVariableDto)((RowData)dataRow.DataContext).Row;
                    }
                }


                primaryTkoMap.Visibility = Visibility.Visible;
                primaryTkoMap.IsEnabled = true;

                // Negative row handles are not data rows, so focus moves only for non-negative
                // handles. This lets the drill-down item act on the clicked row through
                // FocusedRow.
                if (info.RowHandle >= 0)
                    primaryMeasurementView.FocusedRowHandle = info.RowHandle;

                // Review mode shows the map item but disables both map actions.
                if (ViewModel.IsAssignmentInReviewMode)
                {
                    primaryTkoMap.IsEnabled = false;
                    primaryTkoRemoveMap.IsEnabled = false;
                }
                else
                {
                    // If the notes variable is already mapped to the chosen variable, the remove
                    // item appears and the map item is disabled, so only one of the two can be
                    // used.
                    if (_currentTkoVariable != null && ViewModel.CurrentPass != null &&
                        ViewModel.CurrentPass.NotesVariable != null &&
                        ViewModel.CurrentPass.NotesVariable.MappedToTakeoffVariable(_currentTkoVariable))
                    {
                        primaryTkoRemoveMap.Visibility = Visibility.Visible;
                        primaryTkoMap.IsEnabled = false;
                    }
                }
            }
            else
            {
                // Outside a data row, review mode suppresses the whole menu. Otherwise only the
                // drill-down and map items are hidden and the rest of the menu still opens.
                if (ViewModel.IsAssignmentInReviewMode)
                {
                    e.Handled = true;
                    return;
                }

                primaryTkoDrillDownItem.Visibility = Visibility.Collapsed;
                primaryTkoMap.Visibility = Visibility.Collapsed;
            }
        }

        private void gvPrimaryMeasurement_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the view model re-apply selection styles once the grid exists, provided a view
            // model is bound.
            if (ViewModel != null)
                ViewModel.UpdateStyleForSelectedTakeoffObject();
        }

        private void gvSecondaryMeasurement_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            secondaryTkoRemoveMap.Visibility = Visibility.Collapsed;
            secondaryTkoMap.Visibility = Visibility.Collapsed;
            var _hitInfo = secondaryMeasurementView.InputHitTest(Mouse.GetPosition(secondaryMeasurementView));
            var info = secondaryMeasurementView.CalcHitInfo(_hitInfo as DependencyObject);
            if (info != null && info.InRow)
            {
                secondaryTkoDrillDownItem.Visibility = Visibility.Visible;
                // On a cell hit, the visible rows are scanned by handle 0..Count-1 for the one
                // under the pointer, and the matching SecondaryTakeoffObjectCollection entry
                // supplies the TkoDescription variable. This relies on row handle i showing
                // collection item i: a pointer over handle 2 uses collection index 2.
                if (info.Column != null)
                {
                    _currentTkoVariable = null;
                    for (var index = 0; index < ViewModel.CurrentPass.SecondaryTakeoffObjectCollection.Count; index++)
                    {
                        var gridRow = secondaryMeasurementView.GetRowElementByRowHandle(index);
                        if (gridRow != null && gridRow.InputHitTest(Mouse.GetPosition(gridRow)) != null)
                        {
                            var desc =
                                ViewModel.CurrentPass.SecondaryTakeoffObjectCollection[index].TakeoffVariableCollection
                                    .FirstOrDefault(a => a.VariableName == Constants.TkoDescriptionVariableName);
                            // The scan stops at the first row under the pointer, whether or not it
                            // has a description variable.
                            if (desc == null)
                                break;
                            _currentTkoVariable = desc;
                            break;
                        }
                    }

                    if (_currentTkoVariable == null) return;
                }
                else
                {
                    // As in the primary handler, a hit outside any column resolves the variable
                    // from the nested detail grid, and a click on its column header leaves the map
                    // items hidden.
                    var childElement = secondaryMeasurementView.GetRowElementByRowHandle(info.RowHandle)
                        .VisualChildren(false).OfType<GridControl>().FirstOrDefault();
                    if (childElement != null)
                    {
                        childElement.View.InputHitTest(Mouse.GetPosition(childElement.View));
                        var rowInfo = (childElement.View as TableView).CalcHitInfo(_hitInfo as DependencyObject);
                        if (rowInfo != null && rowInfo.InColumnHeader) return;
                        var dataRow = childElement.View.GetRowElementByRowHandle(rowInfo.RowHandle);
                        var dr = (TakeoffVariableDto)((RowData)dataRow.DataContext).Row;

                        _currentTkoVariable = dr;
                    }
                }

                secondaryTkoMap.Visibility = Visibility.Visible;
                secondaryTkoMap.IsEnabled = true;

                // Focus follows the clicked data row so the drill-down item acts on it.
                if (info.RowHandle >= 0)
                    secondaryMeasurementView.FocusedRowHandle = info.RowHandle;

                if (ViewModel.IsAssignmentInReviewMode)
                {
                    secondaryTkoMap.IsEnabled = false;
                    secondaryTkoRemoveMap.IsEnabled = false;
                }
                else
                {
                    if (_currentTkoVariable != null && ViewModel.CurrentPass != null &&
                        ViewModel.CurrentPass.NotesVariable != null &&
                        ViewModel.CurrentPass.NotesVariable.MappedToTakeoffVariable(_currentTkoVariable))
                    {
                        secondaryTkoRemoveMap.Visibility = Visibility.Visible;
                        secondaryTkoMap.IsEnabled = false;
                    }
                }
            }
            else
            {
                // Outside a data row: in review mode the whole menu is suppressed; otherwise only
                // the drill-down and map items are hidden.
                if (ViewModel.IsAssignmentInReviewMode)
                {
                    e.Handled = true;
                    return;
                }

                secondaryTkoDrillDownItem.Visibility = Visibility.Collapsed;
                secondaryTkoMap.Visibility = Visibility.Collapsed;
            }
        }

        private void seondaryTkoDrillDownItem_Click(object sender, RoutedEventArgs e)
        {
            // Acts on the secondary grid's focused row, set to the clicked row when the menu
            // opened.
            var tko = secondaryMeasurementView.FocusedRow as BridgeAssignmentTakeoffObject;
            if (tko != null)
                ViewModel.SubmitDrillDownRequest(tko, true);
        }

        private void secondaryDropAreaCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Unlike the primary area, clipboard paste into the secondary drop area is never
            // disabled here.
            e.CanExecute = true;
        }

        private void secondaryDropAreaCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.AddSecondaryTkoFromClipboard();
            secondaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        private void secondaryMeasurementCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The secondary grid's paste command is also always enabled.
            e.CanExecute = true;
        }

        private void secondaryMeasurementCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.AddSecondaryTkoFromClipboard();
            secondaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        private void secondaryMeasurementDropAreaLayout_DragLeave(object sender, DragEventArgs e)
        {
            // Only the preview adorners are removed; this drop area changes no opacity or
            // background during a drag.
            RemoveAdorner(secondaryMeasurementDropAreaLayout);
        }

        private void secondaryMeasurementDropAreaLayout_DragOver(object sender, DragEventArgs e)
        {
            // Valid data adds a preview adorner and allows Copy; anything else stays at None and
            // is marked handled. The true flag marks the secondary target.
            e.Effects = DragDropEffects.None;
            string errorMessage = string.Empty;
            if (ViewModel.IsValidTkoDropObject(e.Data, out errorMessage, true))
            {
                AdornerLayer.GetAdornerLayer(secondaryMeasurementDropAreaLayout)
                    .Add(new PreviewDragAdorner(secondaryMeasurementDropAreaLayout, ViewModel.GetSecondaryTakeoffObjectPreviewMessage()));
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void secondaryMeasurementDropAreaLayout_Drop(object sender, DragEventArgs e)
        {
            // The drop proceeds whenever GetTkoFromDropObject returns records; the add itself is
            // deferred to ContextIdle, as on the primary area.
            RemoveAdorner(secondaryMeasurementDropAreaLayout);

            var lstDraggedTkoRecord = ViewModel.GetTkoFromDropObject(e.Data, true);
            if (lstDraggedTkoRecord == null)
                return;

            Dispatcher.CurrentDispatcher.InvokeAsync(() =>
            {
                ViewModel.AddSecondaryTkoFromDropObject(lstDraggedTkoRecord);
            }, DispatcherPriority.ContextIdle);
        }

        private void secondaryMeasurementDropAreaLayout_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void secondaryMeasurementDropAreaLayout_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void secondaryMeasurementDropAreaLayout_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A click releases focus onto the drop area itself.
            secondaryMeasurementDropAreaLayout.Focus();
        }

        private void secondaryMeasurementLayout_DragEnter(object sender, DragEventArgs e)
        {
            // Entering the grid area clears the container background and dims the grid, ready for
            // the DragOver feedback.
            secondaryMeasurementContainer.Background = Brushes.Transparent;
            gvSecondaryMeasurement.SetCurrentValue(UIElement.OpacityProperty, 0.8);
            secondaryMeasurementLayout.Background = new SolidColorBrush(Colors.GhostWhite);
        }

        private void secondaryMeasurementLayout_DragLeave(object sender, DragEventArgs e)
        {
            RemoveAdorner(secondaryMeasurementLayout);

            gvSecondaryMeasurement.ClearValue(OpacityProperty);
            secondaryMeasurementLayout.Background = new SolidColorBrush(Colors.White);
        }

        private void secondaryMeasurementLayout_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            string errorMessage = string.Empty;
            // Invalid data is refused and marked handled before any visual change.
            if (!ViewModel.IsValidTkoDropObject(e.Data, out errorMessage, true))
            {
                e.Handled = true;
                return;
            }

            var adornerLayer = AdornerLayer.GetAdornerLayer(secondaryMeasurementLayout);

            // The pointer is converted to grid coordinates. A point that hits nothing inside the
            // grid keeps the dimming but leaves Effects at None and adds no adorner.
            var pt = e.GetPosition(gvSecondaryMeasurement);

            gvSecondaryMeasurement.SetCurrentValue(UIElement.OpacityProperty, 0.8);

            if (gvSecondaryMeasurement.InputHitTest(pt) as DependencyObject == null)
                return;

            // Only a pointer over grid content gets the preview adorner, the green background and
            // Copy.
            adornerLayer.Add(new PreviewDragAdorner(secondaryMeasurementLayout, ViewModel.GetSecondaryTakeoffObjectPreviewMessage()));
            secondaryMeasurementLayout.Background = new SolidColorBrush(Colors.LightGreen);
            e.Effects = DragDropEffects.Copy;
        }

        private void secondaryMeasurementLayout_Drop(object sender, DragEventArgs e)
        {
            RemoveAdorner(secondaryMeasurementLayout);
            secondaryMeasurementLayout.Background = new SolidColorBrush(Colors.White);
            var pt = e.GetPosition(gvSecondaryMeasurement);

            // The pattern check is a null test: a drop outside the grid's content is ignored after
            // the visuals are reset.
            if (!(gvSecondaryMeasurement.InputHitTest(pt) as DependencyObject is DependencyObject))
                return;

            var lstDraggedTkoRecord = ViewModel.GetTkoFromDropObject(e.Data, true);

            if (lstDraggedTkoRecord == null)
                return;

            // Deferred like the other drops. The row style reset follows the add in the same
            // callback.
            Dispatcher.CurrentDispatcher.InvokeAsync(() =>
            {
                ViewModel.AddSecondaryTkoFromDropObject(lstDraggedTkoRecord);
                secondaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
            }, DispatcherPriority.ContextIdle);
        }

        private void secondaryMeasurementLayout_MouseEnter(object sender, MouseEventArgs e)
        {
            secondaryMeasurementLayout.GroupBoxStyle = Resources["LayoutGroupHoveredStyle"] as Style;
        }

        private void secondaryMeasurementLayout_MouseLeave(object sender, MouseEventArgs e)
        {
            secondaryMeasurementLayout.GroupBoxStyle = null;
        }

        private void secondaryMeasurementLayout_MouseUp(object sender, MouseButtonEventArgs e)
        {
            gvSecondaryMeasurement.Focus();
        }

        private void gvSecondaryMeasurement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks that miss a data row are swallowed, so they cannot change selection.
            var _hitInfo = secondaryMeasurementView.InputHitTest(Mouse.GetPosition(secondaryMeasurementView));
            var info = secondaryMeasurementView.CalcHitInfo(_hitInfo as DependencyObject);
            
            if (info == null || !info.InRow)
            {
                e.Handled = true;
                return;
            }

            // A click inside a nested detail grid whose DataContext is exactly RowData (an exact
            // type match, not a subclass test) selects that master row's
            // BridgeAssignmentTakeoffObject, so detail clicks select their owning row.
            var parentElement =
                LayoutHelper.FindParentObject<GridControl>(_hitInfo as DependencyObject);
            if (parentElement != null)
            {
                if (parentElement.DataContext != null && parentElement.DataContext.GetType() == typeof(RowData))
                {
                    var row = ((RowData)parentElement.DataContext).Row;
                    var bat = row as BridgeAssignmentTakeoffObject;
                    if (bat != null) gvSecondaryMeasurement.SelectedItem = bat;
                }
            }

            ViewModel.UpdateSelectedTakeoffObjectCollection(gvSecondaryMeasurement.SelectedItem as BridgeAssignmentTakeoffObject, false);
        }

        /// <summary>
        /// Selects the given primary object and sets styles. A deleted object clears both grids'
        /// row styles; a live object gives the primary grid RowStyle and the secondary
        /// SelectedRowStyle; null gives both SelectedRowStyle.
        /// </summary>
        public void UpdateStyleForPrimaryTakeoffObject(BridgeAssignmentTakeoffObject selectedTakeoffObject)
        {
            gvPrimaryMeasurement.SelectedItem = selectedTakeoffObject;
            if (selectedTakeoffObject != null)
            {
                if (selectedTakeoffObject.IsDeleted)
                {
                    primaryMeasurementView.RowStyle = null;
                    secondaryMeasurementView.RowStyle = null;
                    return;
                }
                primaryMeasurementView.RowStyle = Resources["RowStyle"] as Style;
                secondaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
                return;
            }

            primaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
            secondaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        /// <summary>
        /// Secondary counterpart, with no null case, so callers must pass an object. A deleted
        /// object clears both row styles; otherwise the secondary grid gets RowStyle and the
        /// primary SelectedRowStyle.
        /// </summary>
        public void UpdateStyleForSecondaryTakeoffObject(BridgeAssignmentTakeoffObject selectedTakeoffObject)
        {
            gvSecondaryMeasurement.SelectedItem = selectedTakeoffObject;
            if (selectedTakeoffObject.IsDeleted)
            {
                primaryMeasurementView.RowStyle = null;
                secondaryMeasurementView.RowStyle = null;
                return;
            }
            secondaryMeasurementView.RowStyle = Resources["RowStyle"] as Style;
            primaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        public void RefreshPrimaryMeasurements()
        {
            gvPrimaryMeasurement.RefreshData();
        }

        public void RefreshSecondaryMeasurements()
        {
            gvSecondaryMeasurement.RefreshData();
        }

        public void RefreshPrimaryMeasurementViewRowStyle()
        {
            primaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        public void RefreshSecondaryMeasurementViewRowStyle()
        {
            secondaryMeasurementView.RowStyle = Resources["SelectedRowStyle"] as Style;
        }

        private void gvTkoListing_Loaded(object sender, RoutedEventArgs e)
        {
            var grid = sender as GridControl;
            // The loaded nested grid becomes the target of the Tko width properties.
            _tkoGrid = grid;

            // Each saved width is applied only when greater than zero. If any link in the
            // null-conditional chain is null, the comparison is false and the template width
            // stays; a stored 0 also keeps the default.
            if (ViewModel?.BridgeSettings?.User?.UIPreference?.TkoQuantityColumnWidth > 0)
                TkoQuantityColumnWidth = ViewModel.BridgeSettings.User.UIPreference.TkoQuantityColumnWidth;
            if (ViewModel?.BridgeSettings?.User?.UIPreference?.TkoNameColumnWidth > 0)
                TkoNameColumnWidth = ViewModel.BridgeSettings.User.UIPreference.TkoNameColumnWidth;
            if (ViewModel?.BridgeSettings?.User?.UIPreference?.TkoUnitColumnWidth > 0)
                TkoUnitColumnWidth = ViewModel.BridgeSettings.User.UIPreference.TkoUnitColumnWidth;
        }

        private void gvTkoListing_LayoutChanged(object sender, GridLayoutChangedEventArgs e)
        {
            // The sender is the layout helper, and its Grid becomes the current _tkoGrid. The
            // grid's Tag is cast to RowDataBase to learn which parent view owns it.
            var grid = sender as GridLayoutHelper;
            _tkoGrid = grid.Grid;
            // Only detail grids inside primaryMeasurementView write their widths back to
            // preferences; secondary detail grids update _tkoGrid but save nothing.
            if (((RowDataBase)grid.Grid.Tag).View.Name == "primaryMeasurementView")
            {
                if (ViewModel?.BridgeSettings?.User?.UIPreference != null)
                {
                    {
                        ViewModel.BridgeSettings.User.UIPreference.TkoNameColumnWidth = TkoNameColumnWidth;
                        ViewModel.BridgeSettings.User.UIPreference.TkoQuantityColumnWidth = TkoQuantityColumnWidth;
                        ViewModel.BridgeSettings.User.UIPreference.TkoUnitColumnWidth = TkoUnitColumnWidth;
                    }
                }
            }
        }

        private void btnPrimaryMeasurementExpandToggle_Click(object sender, RoutedEventArgs e)
        {
            // Toggles expansion of the focused primary row, then stores the detail-grid widths
            // read through _tkoGrid.
            DetailExpandHelper.ChangeRowState(
                (TableView)gvPrimaryMeasurement.View,
                gvPrimaryMeasurement.View.FocusedRowHandle, false);
            SaveDetailsTemplateGridColumnsWidth();
        }

        private void btnSecondaryMeasurementExpandToggle_Click(object sender, RoutedEventArgs e)
        {
            // The secondary toggle changes row state only and saves no widths.
            DetailExpandHelper.ChangeRowState(
                (TableView)gvSecondaryMeasurement.View,
                gvSecondaryMeasurement.View.FocusedRowHandle, false);
        }

        public void ExpandPrimaryMeasurementRow(int rowHandle)
        {
        }

        private void gvVariableListing_Loaded(object sender, RoutedEventArgs e)
        {
            // The value column header reads AssignedLabel in review mode and VariableQuantityLabel
            // otherwise. CanDropTakeoffVariableValue matches column headers against these same
            // resource strings.
            var valueColumn = gvVariableListing.Columns["VariableValue"];
            if (valueColumn != null)
            {
                if (ViewModel != null && ViewModel.IsAssignmentInReviewMode)
                    valueColumn.Header = renlaVio.Bridge.Common.Properties.Resources.AssignedLabel;
                else
                    valueColumn.Header = renlaVio.Bridge.Common.Properties.Resources.VariableQuantityLabel;
            }
            // Headers are hidden when the assignment is neither in review nor in progress. Nothing
            // here shows them again; UpdateResourceVariableGrid does that.
            if (ViewModel != null)
                if (!ViewModel.IsAssignmentInReviewMode &&
                    !ViewModel.AssignmentInProgress)
                    gridView.ShowColumnHeaders = false;
        }

        public void UpdateResourceVariableGrid(bool isColumnHeadersVisible)
        {
            gridView.ShowColumnHeaders = isColumnHeadersVisible;
        }

        private void gvVariableListing_MouseLeave(object sender, MouseEventArgs e)
        {
            // Closes the resource tooltip whenever the pointer leaves the grid.
            resourceToolTip.IsOpen = false;
        }

        private void resourceLayout_MouseEnter(object sender, MouseEventArgs e)
        {
            resourceLayout.GroupBoxStyle = Resources["LayoutGroupHoveredStyle"] as Style;
        }

        private void resourceLayout_MouseLeave(object sender, MouseEventArgs e)
        {
            resourceLayout.GroupBoxStyle = null;
        }

        /// <summary>
        /// Undoes the resource drag feedback: opacity, background, transform and cursor.
        /// </summary>
        public void OnResourceDragLeave()
        {
            gvVariableListing.ClearValue(OpacityProperty);
            resourceLayout.Background = new SolidColorBrush(Colors.White);
            resourceLayout.RenderTransform = null;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Handles three kinds of drag. A TakeoffVariableDto, or a BridgeAssignmentTakeoffObject
        /// through its TkoDescription, follows the row under the pointer. Anything else must pass
        /// CanDropTakeoffVariableValue. A non-DevExpress manager, or one with no dragged rows, ends
        /// the handler at once.
        /// </summary>
        public void OnResourceDragOver(object objSourceManager, UIElement source, Point pt)
        {
            var mgrSource = objSourceManager as DragDropManagerBase;
            if (mgrSource == null)
                return;

            if (mgrSource.DraggingRows == null)
                return;

            if (mgrSource.DraggingRows.Count <= 0)
                return;

            var tkoVariable = mgrSource.DraggingRows[0] as TakeoffVariableDto;
            if (tkoVariable == null)
                if (mgrSource.DraggingRows[0] is BridgeAssignmentTakeoffObject)
                {
                    tkoVariable = (mgrSource.DraggingRows[0] as BridgeAssignmentTakeoffObject).TkoDescription;
                }

            if (tkoVariable != null)
            {
                var pt1 = Mouse.GetPosition(gvVariableListing);
                var _hitInfo = gvVariableListing.InputHitTest(pt1) as DependencyObject;
                if (_hitInfo != null)
                {
                    var row =
                        LayoutHelper.FindParentObject<GridRow>(_hitInfo);
                    if (row != null)
                    {
                        var estResVariable = ((RowData)row.DataContext).Row as VariableAssignment;
                        if (estResVariable != null)
                        {
                            // The resource row under the pointer becomes the current item, so it
                            // is highlighted as the drop target.
                            gvVariableListing.CurrentItem = estResVariable;
                        }

                        // Auto-scroll: a pointer within 35 pixels of the grid's top moves
                        // TopRowIndex back one row per DragOver. For example, with TopRowIndex 3
                        // and the pointer at y=20, three more events reach row 0, where scrolling
                        // stops.
                        if (pt1.Y < 35 && gvVariableListing.View.TopRowIndex > 0)
                        {
                            gvVariableListing.View.TopRowIndex--;
                        }
                    }
                }
                // In the accepted paths the grid drag manager gets true; in the refused path it
                // gets false and the cursor becomes No.
                var c = objSourceManager as GridControlDragDropManager;
                if (c != null)
                    c.ProcessDragOverEditor(source, pt, true);

                return;
            }
            if (!CanDropTakeoffVariableValue(mgrSource))
            {
                var c = objSourceManager as GridControlDragDropManager;
                if (c != null)
                {
                    c.ProcessDragOverEditor(source, pt, false);
                    Cursor = Cursors.No;
                }
                return;
            }

            var mgr = objSourceManager as GridControlDragDropManager;
            if (mgr != null)
            {
                mgr.ProcessDragOverEditor(source, pt, true);
                Cursor = Cursors.Arrow;
            }
        }

        public void OnResourceDrop(object objSourceManager, UIElement source, Point pt)
        {
            // Drops are ignored unless resource values are editable and history mapping may
            // change.
            if (!ViewModel.CanEditResourceVariableValue)
                return;
            if (!ViewModel.CanModifyAssignmentHistoryMapping())
                return;
            string errorMessage;
            string errorStackTrace;
            var pt1 = Mouse.GetPosition(gvVariableListing);

            var mgrSource = objSourceManager as DragDropManagerBase;
            if (mgrSource != null)
            {
                // Each dragged row is processed in turn. A TakeoffVariableDto, or a
                // BridgeAssignmentTakeoffObject through DraggingRows[0]'s TkoDescription, is
                // mapped onto the target; any other row type goes to DropTakeoffVariableValue.
                if (mgrSource.DraggingRows.Count > 0)
                {
                    resourceLayoutContainer.Background = new SolidColorBrush(Colors.Transparent);
                    resourceLayout.Background = new SolidColorBrush(Colors.White);
                    for (var iCount = 0; iCount < mgrSource.DraggingRows.Count; iCount++)
                    {
                        var tkoVariable = mgrSource.DraggingRows[iCount] as TakeoffVariableDto;
                        if (tkoVariable == null)
                            if (mgrSource.DraggingRows[0] is BridgeAssignmentTakeoffObject)
                                tkoVariable = (mgrSource.DraggingRows[0] as BridgeAssignmentTakeoffObject).TkoDescription;
                        if (tkoVariable != null)
                        {
                            // A drop over a resource row maps onto that row's VariableAssignment,
                            // keeping its old value for error reporting.
                            var _hitInfo = gvVariableListing.InputHitTest(pt1) as DependencyObject;
                            if (_hitInfo != null)
                            {
                                var row = LayoutHelper.FindParentObject<GridRow>(_hitInfo);
                                if (row != null)
                                {
                                    string estResValue = null;
                                    if (row.DataContext != null)
                                    {
                                        var estResVar = ((RowData)row.DataContext).Row as VariableAssignment;
                                        if (estResVar != null)
                                        {
                                            estResValue = estResVar.VariableValue;
                                        }
                                        // A variable flagged with a mapped-value error shows E065
                                        // and skips this dragged row; the loop moves on to the
                                        // next one.
                                        if (estResVar.HasErrorInMappedValue)
                                        {
                                            ViewModel.MessageService.ShowError(Messages.E065, "Error");
                                            continue;
                                        }
                                        if (ViewModel.IsAssignmentInReviewMode && estResVar != null && !ViewModel.CanUpdateResourceVariable())
                                            continue;

                                        // A failed update is displayed and its error cleared. In
                                        // review mode item details refresh after every attempt.
                                        if (!ViewModel.SetResourceVariable(estResVar, tkoVariable, estResValue, true, out errorMessage,
                                                out errorStackTrace))
                                        {
                                            ViewModel.DisplayResourceVariableUpdateError(errorMessage, errorStackTrace, estResVar,
                                                tkoVariable.Quantity, estResValue);
                                            estResVar.ClearError();
                                        }
                                        if (ViewModel.IsAssignmentInReviewMode)
                                            ViewModel.RefreshItemDetails();
                                    }
                                }
                            }
                            else
                            {
                                // A drop outside the grid rows is tested against the resource
                                // header. A header hit maps onto the current pass's
                                // DescriptionVariable, except for EP resource types or an empty
                                // resource collection.
                                var pt2 = Mouse.GetPosition(_resourceHeader);
                                var _EpHitInfo = _resourceHeader.InputHitTest(pt2) as DependencyObject;
                                if (_EpHitInfo != null)
                                {
                                    if (ViewModel.BridgeAssignment.ResourceType == ResourceType.EP)
                                        continue;

                                    if (ViewModel.BridgeAssignment.ResourceCollection.Any())
                                    {
                                        string prevEpValue = null;
                                        var epVar = ViewModel.CurrentPass.DescriptionVariable;
                                        if (epVar == null)
                                            continue;
                                        prevEpValue = epVar.VariableValue;

                                        // Same E065 rule as the notes mapping, except that here
                                        // the row is skipped rather than continuing to the update.
                                        if (!string.IsNullOrEmpty(epVar.ErrorMessage) && epVar.FromTakeoffNumber > -1 &&
                                            !string.IsNullOrEmpty(epVar.FromVariableName))
                                        {
                                            ViewModel.MessageService.ShowError(Messages.E065, "Error");
                                            continue;
                                        }

                                        if (ViewModel.IsAssignmentInReviewMode && epVar != null && !ViewModel.CanUpdateResourceVariable())
                                            continue;
                                        // A null or false answer from
                                        // CanAssignVariableToAssemblyName ends the whole drop, not
                                        // just this row.
                                        var ret = ViewModel.CanAssignVariableToAssemblyName();
                                        if (ret == null || ret == false) return;
                                        ret = ViewModel.SetResourceVariable(epVar, tkoVariable, prevEpValue, true,
                                            out errorMessage, out errorStackTrace);
                                        if (ret == false)
                                        {
                                            ViewModel.DisplayResourceVariableUpdateError(errorMessage, errorStackTrace, epVar,
                                                tkoVariable.Quantity, prevEpValue);
                                            epVar.ClearError();
                                        }
                                    }
                                }
                            }
                            // After each takeoff-variable row, the DevExpress manager gets the
                            // drop position with true.
                            var c = objSourceManager as GridControlDragDropManager;
                            c?.ProcessDragOverEditor(source, pt, true);
                        }
                        else
                        {
                            DropTakeoffVariableValue(mgrSource, iCount);
                        }
                    }
                }
            }
        }

        private bool CanDropTakeoffVariableValue(DragDropManagerBase sourceManager, bool isDragOver = true)
        {
            // Two rules decide the drop. The first dragged row must be a VariableAssignment. The
            // column under the pointer must be headed AssignedLabel, or TakeoffLabel during
            // drag-over only.
            _sourceVariableAssignment = sourceManager.DraggingRows[0] as VariableAssignment;
            if (_sourceVariableAssignment == null) return false;

            var pt1 = Mouse.GetPosition(gvVariableListing);
            var hitDependencyObject = gvVariableListing.InputHitTest(pt1) as DependencyObject;
            var column = ((TableView)gvVariableListing.View).GetColumnByTreeElement(hitDependencyObject);

            if (column == null || column.Header == null)
                return false;
            // Header text is compared case-insensitively against resource strings. With isDragOver
            // false, only the AssignedLabel column accepts; gvVariableListing_Loaded gives the
            // value column that header only in review mode.
            if (string.Equals(column.Header.ToString(), renlaVio.Bridge.Common.Properties.Resources.AssignedLabel,
                    StringComparison.InvariantCultureIgnoreCase) || (string.Equals(column.Header.ToString(), renlaVio.Bridge.Common.Properties.Resources.TakeoffLabel,
                    StringComparison.InvariantCultureIgnoreCase) && isDragOver))
                if (hitDependencyObject != null)
                {
                    var row = LayoutHelper.FindParentObject<GridRow>(hitDependencyObject);
                    if (row != null && row.DataContext != null)
                    {
                        _targetVariableAssignment = ((RowData)row.DataContext).Row as VariableAssignment;
                        // Source and target must share FromVariableName, compared
                        // case-insensitively: "Length" onto "LENGTH" passes, while different names
                        // refuse.
                        if (_targetVariableAssignment != null && string.Equals(_sourceVariableAssignment.FromVariableName,
                                _targetVariableAssignment.FromVariableName, StringComparison.InvariantCultureIgnoreCase))
                            return true;
                    }
                }
            return false;
        }

        private void DropTakeoffVariableValue(DragDropManagerBase sourceManager, int iCount)
        {
            // Re-validates with drop rules (isDragOver false), which also refreshes both fields,
            // and requires update permission.
            if (CanDropTakeoffVariableValue(sourceManager, false) && ViewModel.CanUpdateResourceVariable())
            {
                if (_sourceVariableAssignment == null || _targetVariableAssignment == null)
                    return;

                // Only the source assignment is passed to the view model; item details are
                // refreshed afterwards.
                ViewModel.UpdateNewTkoVariableValue(new Collection<VariableAssignment>() { _sourceVariableAssignment });
                ViewModel.RefreshItemDetails();
            }
        }


        private void resourceVariableGrid_StartDrag(object sender, GridStartDragEventArgs e)
        {
            // Starts a separate WPF drag from the main window, carrying the variable's stream text
            // and the VariableAssignment itself. An empty stream starts no drag. DoDragDrop does
            // not return until the drag ends.
            if (e.Manager.DraggingRows != null && e.Manager.DraggingRows.Count > 0)
            {
                VariableAssignment item = e.Manager.DraggingRows[0] as VariableAssignment;

                if (item != null)
                {
                    var dataObj = new DataObject();
                    if (item != null)
                    {
                        string currentValue = ViewModel.GetResourceVariableStream(item);
                        if (string.IsNullOrEmpty(currentValue)) return;
                        dataObj.SetData(DataFormats.Text, currentValue);
                        dataObj.SetData(typeof (VariableAssignment), item);
                        DragDrop.DoDragDrop(System.Windows.Application.Current.MainWindow, dataObj,
                            DragDropEffects.Copy | DragDropEffects.Move);
                    }
                }
            }
        }

        public void RefreshResources()
        {
            gvVariableListing.RefreshData();
        }

        private void gvVariableListing_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void resourceVariableGrid_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only row-cell menus are customised. The column chooser item is removed from each of
            // them.
            if (e.MenuType != GridMenuType.RowCell) return;
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });
            var dataControlMenuInfo = (gridView.GridMenu.MenuInfo as GridCellMenuInfo);
            if (dataControlMenuInfo != null)
            {
                // Items depend on mode. In review mode, Drill down appears only for a variable
                // mapped to a takeoff variable with a non-empty Foreground. Otherwise Get Takeoff
                // Quantity is always added, plus a separator, Drill down and Delete Mapping under
                // the same mapped/Foreground condition.
                if (dataControlMenuInfo.Row != null && dataControlMenuInfo.Column is GridColumn)
                {
                    var row = gridView.GetRowElementByRowHandle(dataControlMenuInfo.Row.RowHandle.Value);
                    if (row != null && row.DataContext != null)
                    {
                        var v = ((RowData)row.DataContext).Row as VariableAssignment;
                        if (v != null)
                        {
                            if (ViewModel.IsAssignmentInReviewMode)
                            {
                                if (v.IsMappedToTakeoffVariable &&
                                    !string.IsNullOrEmpty(v.Foreground))
                                {
                                    BarButtonItem bbi = new BarButtonItem { Name = "drillDown", Content = "Drill down", Tag = "drillDown" };
                                    bbi.ItemClick += drillDown_Click;
                                    e.Customizations.Add(bbi);
                                }
                            }
                            else
                            {
                                BarButtonItem bbi2 = new BarButtonItem
                                {
                                    Name = "grabTakeoffQuantity",
                                    Content = "Get Takeoff Quantity",
                                    Tag = "grabTakeoffQuantity",
                                    IsEnabled = ViewModel.CanGrabTakeoffQuantity()
                                };
                                bbi2.ItemClick += grabTakeoffQuantity_Click;
                                e.Customizations.Add(bbi2);
                                if (v.IsMappedToTakeoffVariable && !string.IsNullOrEmpty(v.Foreground))
                                {
                                    e.Customizations.Add(new BarItemLinkSeparator());
                                    BarButtonItem bbi2x = new BarButtonItem
                                    {
                                        Name = "drillDown",
                                        Content = "Drill down",
                                        Tag = "drillDown"
                                    };
                                    bbi2x.ItemClick += drillDown_Click;
                                    e.Customizations.Add(bbi2x);
                                    BarButtonItem bbi2y = new BarButtonItem
                                    {
                                        Name = "deleteMapping",
                                        Content = "Delete Mapping",
                                        Tag = "deleteMapping",
                                        IsEnabled = !ViewModel.IsReadOnly
                                    };
                                    bbi2y.ItemClick += deleteMapping_Click;
                                    e.Customizations.Add(bbi2y);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void drillDown_Click(object sender, ItemClickEventArgs e)
        {
            // Each menu-item handler re-resolves the clicked row from the grid menu's info and its
            // row handle.
            var dataControlMenuInfo = (gridView.GridMenu.MenuInfo as GridCellMenuInfo);
            if (dataControlMenuInfo != null)
            {
                if (dataControlMenuInfo.Row != null && e.Item.Tag != null)
                {
                    var column = dataControlMenuInfo.Column as GridColumn;
                    if (column != null)
                    {
                        var fieldName = column.FieldName;
                        var row = gridView.GetRowElementByRowHandle(dataControlMenuInfo.Row.RowHandle.Value);
                        if (row != null && row.DataContext != null)
                        {
                            var estResVar = ((RowData)row.DataContext).Row as VariableAssignment;
                            // The "as" cast lets a non-VariableAssignment row reach the view model
                            // as null.
                            ViewModel.SubmitDrillDownRequest(estResVar);
                        }
                    }
                }
            }
        }

        private void grabTakeoffQuantity_Click(object sender, ItemClickEventArgs e)
        {
            // Blocked when the assignment history mapping may not be modified.
            if (!ViewModel.CanModifyAssignmentHistoryMapping())
                return;
            var menuInfo = (gridView.GridMenu.MenuInfo as GridCellMenuInfo);
            if (menuInfo != null)
            {
                if (menuInfo.Row != null && e.Item.Tag != null)
                {
                    var column = menuInfo.Column as GridColumn;
                    if (column != null)
                    {
                        var fieldName = column.FieldName;
                        var row = gridView.GetRowElementByRowHandle(menuInfo.Row.RowHandle.Value);
                        if (row != null && row.DataContext != null)
                        {
                            var estResVar = ((RowData)row.DataContext).Row as VariableAssignment;
                            ViewModel.GrabTakeoffQuantity(estResVar);
                        }
                    }
                }
            }
        }

        private void deleteMapping_Click(object sender, ItemClickEventArgs e)
        {
            // Same history-mapping gate as Get Takeoff Quantity.
            if (!ViewModel.CanModifyAssignmentHistoryMapping())
                return;
            var menuInfo = (gridView.GridMenu.MenuInfo as GridCellMenuInfo);
            if (menuInfo != null)
            {
                if (menuInfo.Row != null && e.Item.Tag != null)
                {
                    var column = menuInfo.Column as GridColumn;
                    if (column != null)
                    {
                        var fieldName = column.FieldName;
                        var row = gridView.GetRowElementByRowHandle(menuInfo.Row.RowHandle.Value);
                        if (row != null && row.DataContext != null)
                        {
                            var estResVar = ((RowData)row.DataContext).Row as VariableAssignment;
                            if (estResVar != null)
                            {
                                string errorMessage;
                                string ErrorStackTrace;
                                // The variable's own current value is passed as both the new and
                                // the previous value. Any error outputs are not displayed here.
                                ViewModel.SetResourceVariable(estResVar, estResVar.VariableValue, estResVar.VariableValue, out errorMessage,
                                    out ErrorStackTrace);
                            }
                        }
                    }
                }
            }
        }

        private void resourceVariableValueItem_Click(object sender, ItemClickEventArgs e)
        {
            var menuInfo = (gridView.GridMenu.MenuInfo as GridCellMenuInfo);
            if (menuInfo != null)
            {
                if (menuInfo.Row != null && e.Item.Tag != null)
                {
                    var column = menuInfo.Column as GridColumn;
                    if (column != null)
                    {
                        var fieldName = column.FieldName;
                        var row = gridView.GetRowElementByRowHandle(menuInfo.Row.RowHandle.Value);
                        if (row != null && row.DataContext != null)
                        {
                            var estResVar = ((RowData)row.DataContext).Row as VariableAssignment;
                            // Acts only on a modified variable when the clicked item's Tag is
                            // "UseNewTakeoffValueItem" (case-insensitive), and only with update
                            // permission.
                            if (estResVar != null && estResVar.IsModified && string.Equals(e.Item.Tag.ToString(),
                                    "UseNewTakeoffValueItem", StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (ViewModel.CanUpdateResourceVariable())
                                {
                                    ViewModel.UpdateNewTkoVariableValue(new Collection<VariableAssignment>() {estResVar});
                                    ViewModel.RefreshItemDetails();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void updateAllModifiedTakeoffVarible_Click(object sender, RoutedEventArgs e)
        {
            // With Ctrl held, UpdateModifiedTakeoffVariable(true) runs under the WinForms wait
            // cursor. DoEvents pumps messages so the cursor change appears before and after the
            // work. Without Ctrl the call passes false and no cursor change is made.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                var currentCursor = System.Windows.Forms.Cursor.Current;
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.Windows.Forms.Application.UseWaitCursor = true;
                    System.Windows.Forms.Application.DoEvents();
                    ViewModel.UpdateModifiedTakeoffVariable(true);
                    System.Windows.Forms.Cursor.Current = currentCursor;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception)
                {
                    System.Windows.Forms.Cursor.Current = currentCursor;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            else
            {
                ViewModel.UpdateModifiedTakeoffVariable(false);
            }
        }


        private void resourceVariableGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // One event is consumed when the reset flag is set or no assignment is in progress.
            // The flag is cleared here in both cases.
            if (_isEstResVariableValueReset || !ViewModel.IsAssignmentInProgress)
            {
                _isEstResVariableValueReset = false;
                e.Handled = true;
                return;
            }

            // Only the column at visible index 1 is processed, and only when the sender is a
            // TableView. Edits in any other column pass through untouched.
            if (e.Column.VisibleIndex == 1)
            {
                if (sender is TableView)
                {
                    RowEventArgs args = e as RowEventArgs;
                    if (args == null) return;
                    var estResVariable = args.Row as VariableAssignment;
                    if (estResVariable != null)
                    {
                        // Manual entry is attempted only if the view model allows it for this
                        // variable; otherwise the old value is written back straight away.
                        if (ViewModel.CanPerformManualEntryForEstResVariable(estResVariable))
                        {
                            string errorMessage;
                            string errorStackTrace;
                            if (!ViewModel.SetResourceVariable(estResVariable, e.Value, e.OldValue, out errorMessage,
                                    out errorStackTrace))
                            {
                                // When the update fails and DisplayResourceVariableUpdateError
                                // returns false, the old value is restored at Render priority and
                                // the editor is reopened with its text selected. For example,
                                // typing 12 over 10 ends with 10 selected in an open editor.
                                if (!ViewModel.DisplayResourceVariableUpdateError(errorMessage, errorStackTrace, estResVariable, e.Value,
                                    e.OldValue))
                                {
                                    Dispatcher.BeginInvoke(new Action(delegate
                                    {
                                        // The flag is set just before SetCellValue, so the change
                                        // event that the revert raises is swallowed.
                                        _isEstResVariableValueReset = true;
                                        gvVariableListing.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                                        gvVariableListing.View.ShowEditor();
                                        gvVariableListing.View.ActiveEditor?.SelectAll();
                                    }), DispatcherPriority.Render);
                                }
                            }
                            if (ViewModel.IsAssignmentInReviewMode)
                                ViewModel.RefreshItemDetails();
                        }
                        else
                        {
                            _isEstResVariableValueReset = true;
                            gvVariableListing.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                        }
                        e.Handled = true;
                    }
                }
            }
        }

        private void resourceLayout_DragEnter(object sender, DragEventArgs e)
        {
            // Entering the resource area only dims the grid; the background stays white until
            // DragOver accepts.
            gvVariableListing.SetCurrentValue(UIElement.OpacityProperty, 0.8);
            resourceLayout.Background = new SolidColorBrush(Colors.White);
        }

        private void resourceLayout_DragLeave(object sender, DragEventArgs e)
        {
            RemoveAdorner(resourceLayout);
            resourceLayout.Background = new SolidColorBrush(Colors.White);
            gvVariableListing.ClearValue(OpacityProperty);
        }

        private void resourceLayout_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            var adornerLayer = AdornerLayer.GetAdornerLayer(resourceLayout);
            gvVariableListing.SetCurrentValue(UIElement.OpacityProperty, 0.8);
            // Only a List<ResourceItemTreeRecord> payload is accepted. A missing or empty list
            // leaves Effects at None.
            if (!e.Data.GetDataPresent(typeof (List<ResourceItemTreeRecord>)))
                return;

            var dragActivities = (List<ResourceItemTreeRecord>)e.Data.GetData(typeof (List<ResourceItemTreeRecord>));

            if (dragActivities == null || !dragActivities.Any())
                return;
            // The first record decides the kind of drag: an assembly (not IsItem) is refused while
            // an assignment is in progress.
            if (!dragActivities.FirstOrDefault().IsItem && ViewModel.AssignmentInProgress)
            {
                return;
            }
            // The preview text counts every record but names the kind from the first one: three
            // items give "Dragging 3 Item/s", one assembly gives "Dragging 1 Assembly".
            var msg = string.Format("Dragging {0} {1}", dragActivities.Count,
                dragActivities.FirstOrDefault().IsItem ? "Item/s" : "Assembly");
            adornerLayer.Add(new PreviewDragAdorner(resourceLayout, msg));
            resourceLayout.Background = new SolidColorBrush(Colors.LightGreen);
            e.Effects = DragDropEffects.Copy;
        }

        private void resourceLayout_Drop(object sender, DragEventArgs e)
        {
            RemoveAdorner(resourceLayout);
            resourceLayout.Background = new SolidColorBrush(Colors.White);
            gvVariableListing.ClearValue(OpacityProperty);
            
            if (!e.Data.GetDataPresent(typeof(List<ResourceItemTreeRecord>)))
                return;

            var dragActivities = (List<ResourceItemTreeRecord>)e.Data.GetData(typeof(List<ResourceItemTreeRecord>));

            if (dragActivities == null || !dragActivities.Any())
                return;

            // Records are added in list order through the manual-mode resource type taken from the
            // shell service.
            foreach (var resource in dragActivities)
            {
                var shellService = ServiceLocator.Current.GetInstance<IShellService>();
                // A nonzero CurrentAssemblyResourceTreeId shows E024 and abandons the drop before
                // anything is added.
                if (ViewModel.CurrentAssemblyResourceTreeId != 0)
                {
                    ViewModel.MessageService.ShowError(Messages.E024, "Error");
                    return;
                }

                if (ViewModel.CanAddNewResource(resource))
                {
                    string sErrorMessage = string.Empty;
                    var result = ViewModel.AddResource(resource, shellService.ResourceTypeInManualMode, out sErrorMessage);

                    // CancelAssignment stops all remaining records. Fail shows the message and
                    // stops after marking selection. A record the view model will not add is
                    // skipped.
                    if (result == AddResourceResult.CancelAssignment)
                        return;

                    // An unselected record becomes selected only on Success; one already selected
                    // stays selected.
                    if(resource.IsSelected == false)
                        resource.IsSelected = result == AddResourceResult.Success;

                    if (result == AddResourceResult.Fail)
                    {
                        ViewModel.MessageService.ShowError(sErrorMessage, "Error");
                        break;
                    }
                }
                else
                {
                    if (resource.IsSelected == false)
                        resource.IsSelected = false;
                    continue;
                }
            }
        }

        #region Layout

        /// <summary>
        ///     Removes the adorner.
        /// </summary>
        private void RemoveAdorner(LayoutGroup layout)
        {
            var adornerLayer = AdornerLayer.GetAdornerLayer(layout);
            if (adornerLayer != null)
            {
                // Every PreviewDragAdorner on the element is removed, since DragOver adds a new
                // one on each call; other adorners stay.
                var adorners = adornerLayer.GetAdorners(layout);
                if (adorners != null)
                {
                    foreach (var adorner in adorners.OfType<PreviewDragAdorner>())
                    {
                        adornerLayer.Remove(adorner);
                    }
                }
            }
        }

        #endregion

        private void resourceVariableComboBox_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // A combo selection change commits pending header and grid edits straight away.
            CommitAnyPendingInResourceGrid();
        }

        public void CommitAnyPendingInResourceGrid()
        {
            // in a delayed scenario the resource handler may have disappeares, ignore this scenario
            if (_resourceHeader != null)
                _resourceHeader.EndEdit();
            // CommitEditing runs only while a cell is actually being edited.
            if (gvVariableListing.View.IsEditing)
            {
                ((TableView) gvVariableListing.View).CommitEditing();
            }
        }

        public void CorrectToolbarDisplay()
        {
            if (DataContext != null)
            {
                AssignmentDetailViewModel detailView = DataContext as AssignmentDetailViewModel;

                // All five paginator controls share the view model's CanDisplayPaginator flag.
                btnFirstPass.IsVisible = detailView.CanDisplayPaginator;
                btnPreviousPass.IsVisible = detailView.CanDisplayPaginator;
                txtPageInfo.IsVisible = detailView.CanDisplayPaginator;
                btnNextPass.IsVisible = detailView.CanDisplayPaginator;
                btnLastPass.IsVisible = detailView.CanDisplayPaginator;
            }
        }


        private void gvVariableListing_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // In the VariableValue column, a press on the drop-down button (a ToggleStateButton
            // inside a ComboBoxEdit) opens the cell editor.
            if (gvVariableListing.CurrentColumn.FieldName == "VariableValue")
            {
                var parent = LayoutHelper.FindParentObject<ToggleStateButton>(e.OriginalSource as DependencyObject);
                if (parent != null)
                {
                    var popup = LayoutHelper.FindParentObject<ComboBoxEdit>(parent);
                    if (popup != null)
                    {
                        gridView.ShowEditor();
                    }
                }
            }
        }


        private void gvVariableListing_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Tab, or an unbound pass list, leaves keyboard handling untouched.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                return;

            if (ViewModel?.CurrentPass?.VariableAssignmentListView == null)
                return;

            // Tab is not marked handled, so the grid's own navigation still runs after the edit is
            // committed.
            if (e.Key == Key.Tab && gridView.ActiveEditor != null)
            {
                // currentRowHandle is the focused handle plus 1, and newVariableIndex is one more
                // than that. Entries named "#Description#" are left out of the count.
                var currentRowHandle = gridView.FocusedRowHandle + 1;
                gridView.CommitEditing();
                // newVariableIndex = the next index to display in the est variable grid
                int newVariableIndex = currentRowHandle + 1;

                // The index wraps to 1 past the end: with five counted entries and focus on handle
                // 4, current is 5 and new is 6, which becomes 1.
                if (ViewModel.CurrentPass != null && ViewModel.CurrentPass.VariableAssignmentListView != null)
                    if (newVariableIndex > ViewModel.CurrentPass.VariableAssignmentListView.Count(a => a.ToVariableName != "#Description#"))
                    {
                        newVariableIndex = 1;
                    }
                ViewModel.SetLastAccessedEstVariableIndex(currentRowHandle, newVariableIndex);
            }
        }

        public void SaveAssignmentPanelControlsWidth()
        {
            // Only BridgeSettings is null-checked; User and UIPreference must exist.
            if(ViewModel == null || ViewModel.BridgeSettings == null)
                return;
            // Stores the rendered widths of the three layout groups and five resource columns in
            // the user's UI preferences.
            ViewModel.BridgeSettings.User.UIPreference.EstimatingLayoutWidth = EstimatingLayoutWidth;
            ViewModel.BridgeSettings.User.UIPreference.PrimaryLayoutWidth = PrimaryLayoutWidth;
            ViewModel.BridgeSettings.User.UIPreference.SecondaryLayoutWidth = SecondaryLayoutWidth;
            ViewModel.BridgeSettings.User.UIPreference.EstResNameColumnWidth = EstResNameColumnWidth;
            ViewModel.BridgeSettings.User.UIPreference.EstResQuantityColumnWidth = EstResQuantityColumnWidth;
            ViewModel.BridgeSettings.User.UIPreference.EstResTkoQuantityColumnWidth = EstResTkoQuantityColumnWidth;
            ViewModel.BridgeSettings.User.UIPreference.EstResUnitColumnWidth = EstResUnitColumnWidth;
            ViewModel.BridgeSettings.User.UIPreference.EstResTkoNameColumnWidth = EstResTkoNameColumnWidth;
        }

        public void SaveDetailsTemplateGridColumnsWidth()
        {
            // Tko widths are saved only once a detail grid has been captured.
            if (_tkoGrid != null)
            {
                {
                    ViewModel.BridgeSettings.User.UIPreference.TkoNameColumnWidth = TkoNameColumnWidth;
                    ViewModel.BridgeSettings.User.UIPreference.TkoQuantityColumnWidth = TkoQuantityColumnWidth;
                    ViewModel.BridgeSettings.User.UIPreference.TkoUnitColumnWidth = TkoUnitColumnWidth;
                }
            }
        }

        public void Close()
        {
            // Closing is delegated to the view model with true.
            if (ViewModel != null)
                ViewModel.Close(true);
        }

        public void LoadNewAssignmentState()
        {
            // All three drop areas go back to a white background for a newly loaded assignment.
            resourceLayout.Background = new SolidColorBrush(Colors.White);
            primaryMeasurementLayout.Background = new SolidColorBrush(Colors.White);
            secondaryMeasurementLayout.Background = new SolidColorBrush(Colors.White);
        }

        public void SetLastAccessedIndex(int currentRowHandle, int newRowHandle)
        {
            // Deferred to Render priority. The new handle is applied only if it equals the current
            // one, focus is still on the current row, or nothing is focused. For example, current
            // 3 and new 4 with focus moved to 7 keeps focus on 7.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (currentRowHandle == newRowHandle || (gridView.FocusedRowHandle == currentRowHandle || gridView.FocusedRowHandle < 0))
                {
                    gridView.FocusedRowHandle = newRowHandle;
                }
            }), DispatcherPriority.Render);
        }

        public void SetErrorVariableIndex(int errorVariableIndex)
        {
                // Focuses the grid, moves to the failing variable's row and scrolls it into view.
                gridView.Focus();
                gridView.FocusedRowHandle = errorVariableIndex;
                gridView.ScrollIntoView(errorVariableIndex);
        }

        private void measurement_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var grid = sender as GridControl;
            var row = grid?.GetRow(e.ListSourceRowIndex);

            var takeoffVariableDto = row as TakeoffVariableDto;
            // Hidden takeoff variables are filtered out. Other rows are not marked handled, so the
            // grid's normal filtering decides for them.
            if (takeoffVariableDto != null && takeoffVariableDto.Hidden)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }

        private void txtResourceHeaderText_Changed(object sender, EventArgs e)
        {
            string sErrorMessage, sErrorStack;

            var assemblyDescriptionBox = (EditableTextBlock)sender;
            // An unmodified text only leaves edit mode.
            if (!assemblyDescriptionBox.IsModified)
            { assemblyDescriptionBox.IsInEditMode = false; return; }

            var nAssemblyResourceTreeId = assemblyDescriptionBox.Text;
            assemblyDescriptionBox.IsInEditMode = false;

            var currentDescVar = ViewModel.CurrentPass.DescriptionVariable;
            var prevAssemblyName = string.Empty;
            var oldAssemblyName = string.Empty;
            // With no description variable on the pass, the typed text is saved directly as the
            // assembly name.
            if (currentDescVar == null)
            {
                var txt = assemblyDescriptionBox.Text;
                assemblyDescriptionBox.IsInEditMode = false;
                ViewModel.SaveCurrentAssemblyName(txt);
                return;
            }
            oldAssemblyName = currentDescVar.VariableDisplayValue;
            prevAssemblyName = ViewModel.GetCurrentPassAssemblyName(out sErrorMessage);
            // Names are compared after trimming, with null-safe calls: "Wall A " against "Wall A"
            // counts as unchanged and nothing is written.
            if (string.Equals(nAssemblyResourceTreeId?.Trim(), prevAssemblyName?.Trim())) return;

            // When manual entry is not allowed, the variable's display value is set back to the
            // name shown before the edit.
            if (!ViewModel.CanPerformManualEntryForEstResVariable(currentDescVar))
            {
                currentDescVar.VariableDisplayValue = oldAssemblyName;
                return;
            }

           
            // A failed write is displayed and then cleared from the description variable.
            if (!ViewModel.SetResourceVariable(ViewModel.CurrentPass.DescriptionVariable, nAssemblyResourceTreeId, prevAssemblyName,
                    out sErrorMessage, out sErrorStack))
            {
                ViewModel.DisplayResourceVariableUpdateError(sErrorMessage, sErrorStack, ViewModel.CurrentPass.DescriptionVariable, nAssemblyResourceTreeId, prevAssemblyName);
                ViewModel.CurrentPass.DescriptionVariable.ClearError();
            }
        }

        private void txtResourceHeaderTextBlock_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter-key path of the same rename; it acts only on a modified text.
            if (e.Key != Key.Return)
                return;

            var changedSender = (EditableTextBlock) sender;
            if (!changedSender.IsModified)
                return;

            var sErrorMessage = string.Empty;
            var sErrorStack = string.Empty;

            var assemblyDescVar = ViewModel.CurrentPass.DescriptionVariable;
            if (assemblyDescVar == null)
            {
                var txt = changedSender.Text;
                changedSender.IsInEditMode = false;
                ViewModel.SaveCurrentAssemblyName(txt);
                return;
            }
            
            var sPrevAssemblyName = ViewModel.GetCurrentPassAssemblyName(out sErrorMessage);
            var sNewAssemblyName = changedSender.Text;

            // Unlike the Changed handler, this comparison is exact, with no trimming.
            if (string.Equals(sNewAssemblyName, sPrevAssemblyName))
                return;

            #region Add assignment
            // A refused manual entry restores the previous name and marks the key handled, so
            // Enter goes no further.
            if (!ViewModel.CanPerformManualEntryForEstResVariable(assemblyDescVar))
            {
                assemblyDescVar.VariableDisplayValue = sPrevAssemblyName;
                e.Handled = true;
                return;
            }
            #endregion

            ((EditableTextBlock) sender).IsInEditMode = false;
            // On the allowed path edit mode ends before the write; a failure is displayed and the
            // error cleared.
            if (!ViewModel.SetResourceVariable(ViewModel.CurrentPass.DescriptionVariable, sNewAssemblyName, sPrevAssemblyName, out sErrorMessage,
                out sErrorStack))
            {
                ViewModel.DisplayResourceVariableUpdateError(sErrorMessage, sErrorStack, ViewModel.CurrentPass.DescriptionVariable, sNewAssemblyName, sPrevAssemblyName);
                ViewModel.CurrentPass.DescriptionVariable.ClearError();
            }
        }

        private void txtResourceHeaderTextBlock_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Keeps the header for hit-testing and commits, and subscribes its Changed event to
            // the rename handler.
            _resourceHeader = sender as EditableTextBlock;
            if (_resourceHeader != null)
            {
                _resourceHeader.Changed += txtResourceHeaderText_Changed;
            }
        }

        private void resource_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var grid = sender as GridControl;
            var row = grid?.GetRow(e.ListSourceRowIndex) as VariableAssignment;
           
            // Hidden resource variables are filtered out; other rows keep the default filtering.
            if (row != null && row.Hidden)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }

        private void txtResourceHeaderTextBlock_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The header menu appears only while an assembly takeoff is in progress and not in
            // review mode.
            if (!ViewModel.IsAssemblyTakeoffInProgress)
                return;
            if (ViewModel.IsAssignmentInReviewMode)
                return;
            var dependencyObject = e.OriginalSource;

            // create menu items
            var Reset = new MenuItem { };
            // One item is labelled "Delete Mapping" when the description variable is mapped to a
            // takeoff variable, and "Reset" otherwise. Both labels run the same handler.
            if (ViewModel.CurrentPass.DescriptionVariable != null && ViewModel.CurrentPass.DescriptionVariable.IsMappedToTakeoffVariable)
                Reset.Header = "Delete Mapping";
            else
                Reset.Header = "Reset";
            // create context menu
            var ctxm = new ContextMenu();
            ctxm.Items.Add(Reset);

            (sender as EditableTextBlock).ContextMenu = ctxm;
            // The original assembly name is read when the menu is built, so the click restores the
            // name as it was then.
            var assemblyName = ViewModel.GetOriginalAssemblyName();
            Reset.Click += (s, args) =>
            {
                // The click needs both history-mapping permission and reset permission.
                if (!ViewModel.CanModifyAssignmentHistoryMapping())
                    return;
                if(!ViewModel.CanResetAssemblyDescription())
                    return;
                // With no description variable on the pass, the original name is saved directly.
                if (ViewModel.CurrentPass.DescriptionVariable == null)
                {
                    ViewModel.SaveCurrentAssemblyName(assemblyName);
                    return;
                }

                var sError = string.Empty;
                var prevAssemblyName = string.Empty;

                var oldAssemblyName = ViewModel.GetCurrentAssemblyName(out sError);

                ((EditableTextBlock)sender).IsInEditMode = false;
                // Writes the original name over the current one. The second out value lands in
                // prevAssemblyName, which goes to DisplayResourceVariableUpdateError in the
                // stack-trace position.
                if (!ViewModel.SetResourceVariable(ViewModel.CurrentPass.DescriptionVariable, assemblyName, oldAssemblyName,
                    out sError, out prevAssemblyName))
                {
                    ViewModel.DisplayResourceVariableUpdateError(sError, prevAssemblyName,
                        ViewModel.CurrentPass.DescriptionVariable, assemblyName, oldAssemblyName);
                    ViewModel.CurrentPass.DescriptionVariable.ClearError();
                }
            };

        }

        #endregion
    }
}
