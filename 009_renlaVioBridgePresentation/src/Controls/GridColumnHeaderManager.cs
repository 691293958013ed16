/*
 * Lets a grid column header accept rows dragged from elsewhere and fill that column of the item
 * details grid with the dragged takeoff's quantity. The manager only accepts drops: it never
 * starts a drag and supplies no rows. During drag-over it reports the data area as the target, and
 * over a column whose ColumnInfo forbids drops it hides the source's drag info and shows a
 * no-entry cursor; leaving restores both. On drop it resolves the dragged takeoff and checks the
 * view model's read-only and mapping rules. It then sends either one update for the whole column
 * or one per Item row, truncating, length-checking and extending combo lookups along the way. The
 * shared application context's fill-in-progress flag stays raised for the whole fill.
 */
namespace renlaVio.Bridge.Presentation.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Waf.Applications.Services;
    using System.Windows;

    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.DragDrop;
    using DevExpress.Xpf.Grid.TreeList;

    using renlaVio.Bridge.Application;
    using Application.ViewModels;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Common.Properties;
    using renlaVio.Bridge.Core;
    using Core.Model;
    using renlaVio.Bridge.Core.Services;

    using ServiceLocator = CommonServiceLocator.ServiceLocator;

    /// <summary>
    /// The grid column header manager.
    /// </summary>
    public class GridColumnHeaderManager : DevExpress.Xpf.Grid.DragDropManagerBase
    {
        #region Fields

        /// <summary>
        /// The header.
        /// </summary>
        private readonly FrameworkElement header;
        /// <summary>
        /// The source manager from the latest drag-over, kept so drag-leave can show its drag info
        /// again.
        /// </summary>
        private DragDropManagerBase sourceManager;
        /// <summary>
        /// The cursor captured at each drag-over. It is restored when the column accepts the drop
        /// or the drag leaves.
        /// </summary>
        private System.Windows.Forms.Cursor prevCursor;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GridColumnHeaderManager"/> class. 
        /// GridColumnHeaderManager Constructor.
        /// </summary>
        /// <param name="header">
        /// The header.
        /// </param>
        public GridColumnHeaderManager(FrameworkElement header)
        {
            // The header's DataContext is expected to be its GridColumn; the Grid property and
            // both drag handlers read it from there.
            this.header = header;
            // Drop-only: this header is a drop target and never a drag source.
            AllowDrop = true;
            AllowDrag = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the grid.
        /// </summary>
        private GridControl Grid
        {
            get
            {
                // Resolves the column's view and then its data control; the result is null when
                // that control is not a GridControl.
                return ((this.header.DataContext as GridColumn)?.View).DataControl as GridControl;
            }
        }

        /// <summary>
        /// Gets the items source.
        /// </summary>
        protected override IList ItemsSource
        {
            get
            {
                // Supplies no rows, because this manager never starts a drag.
                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The on drop.
        /// </summary>
        /// <param name="sourceManager">
        /// The source manager.
        /// </param>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="pt">
        /// The point.
        /// </param>
        protected override void OnDrop(DragDropManagerBase sourceManager, System.Windows.UIElement source, Point pt)
        {
            // Fetched before the try, so the finally block can always clear the flag on this same
            // context.
            IApplicationContext bridgeAppContext = ServiceLocator.Current.GetInstance<IApplicationContext>();

            try
            {
                // Only the first dragged row is used, and a drop with no dragged rows does
                // nothing.
                if (sourceManager.DraggingRows != null && sourceManager.DraggingRows.Count > 0)
                {
                    // The grid's DataContext is the item details view model. A read-only model, or
                    // one that refuses mapping changes, ends the drop before anything is changed.
                    ItemDetailsViewModel itemDetailsViewModel = ((this.Grid).DataContext as ItemDetailsViewModel);
                    if (itemDetailsViewModel.IsReadOnly)
                    {
                        return;
                    }

                    if (!itemDetailsViewModel.CanModifyAssignmentHistoryMapping())
                    {
                        return;
                    }

                    // Accepts a takeoff variable directly, or one wrapped by a bridge assignment
                    // takeoff object through its TkoDescription. Any other row type leaves this
                    // null and the drop does nothing.
                    var draggedTakeoffObject = sourceManager.DraggingRows[0] as TakeoffVariableDto;
                    if (draggedTakeoffObject == null && sourceManager.DraggingRows[0] is BridgeAssignmentTakeoffObject)
                    {
                        draggedTakeoffObject = (sourceManager.DraggingRows[0] as BridgeAssignmentTakeoffObject).TkoDescription;
                    }

                    if (draggedTakeoffObject != null)
                    {
                        // A takeoff without a quantity has nothing to fill, so the drop stops
                        // before the flag is raised.
                        if (String.IsNullOrEmpty(draggedTakeoffObject.Quantity))
                        {
                            return;
                        }

                        // Marks a column fill as running in the shared context. Early returns
                        // below skip the normal reset, so the finally block clears it.
                        bridgeAppContext.FillColumnInProgress = true;

                        var columnToFill = this.header.DataContext as GridColumn;

                        // The base-type variable serves only the null test and the DataContext
                        // read; the GridColumn reference is used everywhere else.
                        DevExpress.Xpf.Core.DXFrameworkContentElement column = columnToFill;
                        if (column != null)
                        {
                            var columnData = column.DataContext as ColumnInfo;

                            // True when at least one grid line is an Item. With no Item lines and
                            // a ColumnInfo that allows drops, one update is made with row index 0.
                            // Otherwise each Item row is filled in turn.
                            bool anyParts = itemDetailsViewModel.ItemDetailCollection.Any(itemdetail => itemdetail.LineType == EstimatingInterface.LineType.Item);

                            bool descriptionFormatType = false;
                            if (columnData != null && !anyParts && columnData.IsDropAllowed)
                            {
                                // Apply the value to a custom Item Variable
                                if (columnData.KnownFieldType == ItemVariableKnownFieldType.Description)
                                {
                                    // A Description column needs the description format from the
                                    // view model; a null answer aborts the drop with nothing
                                    // updated.
                                    var itemdescriptionType = itemDetailsViewModel.GetItemDescriptionFormatType();
                                    if (!itemdescriptionType.HasValue)
                                    {
                                        return;
                                    }

                                    descriptionFormatType = itemdescriptionType.Value;
                                }

                                // The column is identified to the view model by its Tag. No
                                // current cell value is passed, and anyParts is false on this
                                // path.
                                itemDetailsViewModel.UpdateItemValueUpdateFromDropObjectEvent(0, (columnToFill.Tag).ToString(), draggedTakeoffObject, null, true, anyParts, descriptionFormatType);
                            }
                            else
                            {
                                // Per-drop state: the truncation warning appears at most once per
                                // drop, and the description format is asked for at most once.
                                var truncatedWarningShown = false;
                                bool descriptionTypeQueried = false;

                                // iterate the Item Detail collection and apply to all valid rows.
                                for (int n = 0; n < itemDetailsViewModel.ItemDetailCollection.Count; n++)
                                {
                                    // Re-read for each row because truncation below may shorten
                                    // the local copy.
                                    string quantity = draggedTakeoffObject.Quantity;
                                    var itemdetail = itemDetailsViewModel.ItemDetailCollection[n];

                                    // Only Item lines are filled, and none at all when the column
                                    // is read-only.
                                    if (itemdetail.LineType == EstimatingInterface.LineType.Item && !columnToFill.ReadOnly)
                                    {
                                        // A ColumnInfo that forbids drops stops the fill at the
                                        // first Item row. A column without ColumnInfo counts as
                                        // allowing drops.
                                        if (columnData != null && !columnData.IsDropAllowed)
                                        {
                                            return;
                                        }

                                        var textEdit = (columnToFill).EditSettings as DevExpress.Xpf.Editors.Settings.TextEditSettings;

                                        // When truncation is allowed, an over-long quantity is cut
                                        // to MaxLength, so "123456" with MaxLength 4 becomes
                                        // "1234".
                                        if (columnData != null && columnData.AllowTruncate && !string.IsNullOrEmpty(quantity) && quantity.Length > columnData.MaxLength)
                                        {
                                            quantity = quantity.Substring(0, columnData.MaxLength);
                                            if (!truncatedWarningShown)
                                            {
                                                // The warning appears only while the user setting is
                                                // on. Ticking the do-not-show option turns the
                                                // setting off, so later drops stay silent.
                                                if (BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode)
                                                {
                                                    var msgService = ServiceLocatorHelper.Instance.MessageService;
                                                    msgService.ShowWarning(
                                                                    null,
                                                                    Messages.W077,
                                                                    "Warning",
                                                                    true,
                                                                    "",
                                                                    MessageBoxButton.OK,
                                                                    false,
                                                                    true);

                                                    truncatedWarningShown = true;
                                                    if (msgService.IsDoNotShowMessageOptionSelected)
                                                    {
                                                        // Update the preference value so that the warning message would not be displayed in the session
                                                        BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInManualMode = false;
                                                    }
                                                }
                                            }
                                        }

                                        // A value still longer than the text editor's MaxLength
                                        // shows an error naming the column header and the limit,
                                        // then stops. Rows updated before this one keep their new
                                        // values.
                                        if ((textEdit != null) && (quantity.Length > (textEdit).MaxLength))
                                        {
                                            ServiceLocatorHelper.Instance.MessageService.ShowError(
                                                string.Format(Messages.E021, ((columnToFill).Header).ToString(), (textEdit).MaxLength), "Error");
                                            return;
                                        }

                                        // The cell's current text is read before the update and
                                        // passed to the view model with the dropped takeoff.
                                        string targetCellValue = Grid.GetCellValue(n, (columnToFill).FieldName) as string;
                                        // Rows the view model refuses to update are skipped
                                        // without a message.
                                        if (itemdetail != null && itemDetailsViewModel.CanUpdateItemValue(itemdetail))
                                        {
                                            // A column with no ColumnInfo is not treated as a
                                            // Description column, so no format is asked for.
                                            if (!descriptionTypeQueried && columnData != null && columnData.KnownFieldType == ItemVariableKnownFieldType.Description)
                                            {
                                                descriptionTypeQueried = true;
                                                var itemdescriptionType = itemDetailsViewModel.GetItemDescriptionFormatType();
                                                if (!itemdescriptionType.HasValue)
                                                {
                                                    return;
                                                }

                                                descriptionFormatType = itemdescriptionType.Value;
                                            }

                                            DevExpress.Xpf.Editors.Settings.ComboBoxEditSettings comboEdit = (columnToFill).EditSettings as DevExpress.Xpf.Editors.Settings.ComboBoxEditSettings;

                                            // There will be no data after dropping Custom item variable data into editable combo edit or textedit.
                                            if (comboEdit != null)
                                            {
                                                // A combo editor whose ItemsSource is not a
                                                // SortedObservableCollection of ComboboxItem falls
                                                // through with no update for that row.
                                                SortedObservableCollection<ComboboxItem> lookupData = (comboEdit).ItemsSource as SortedObservableCollection<ComboboxItem>;
                                                if (lookupData != null)
                                                {
                                                    // Looks the quantity up by Id, ignoring case under
                                                    // the invariant culture.
                                                    ComboboxItem comboitem = lookupData.FirstOrDefault(item => string.Equals(item.Id, quantity, StringComparison.InvariantCultureIgnoreCase));

                                                    if (comboitem == null)
                                                    {
                                                        // Create a new combo element.
                                                        comboitem = new ComboboxItem
                                                        {
                                                            Id = quantity,
                                                            Name = quantity,
                                                            Description = quantity
                                                        };
                                                        // A missing value becomes a new lookup entry whose
                                                        // Id, Name and Description all equal the quantity.
                                                        // The source is then reassigned and the row updated
                                                        // as for an existing entry.
                                                        lookupData.Add(comboitem);

                                                        // TW 17750: When replacing the item source, the editor does not update
                                                        // the current value with new text; Need to explicitely set the current value.
                                                        (comboEdit).ItemsSource = lookupData;
                                                        itemDetailsViewModel.UpdateItemValueUpdateFromDropObjectEvent(n, (columnToFill.Tag).ToString(), draggedTakeoffObject, targetCellValue, true, true, descriptionFormatType);
                                                    }
                                                    else
                                                    {
                                                        itemDetailsViewModel.UpdateItemValueUpdateFromDropObjectEvent(n, (columnToFill.Tag).ToString(), draggedTakeoffObject, targetCellValue, true, true, descriptionFormatType);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Columns whose editor is not a combo box are
                                                // updated directly with the quantity and current
                                                // cell value.
                                                itemDetailsViewModel.UpdateItemValueUpdateFromDropObjectEvent(n, (columnToFill.Tag).ToString(), draggedTakeoffObject, targetCellValue, true, true, descriptionFormatType);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Cleared before any errors are shown, so dialogs appear with no fill in
                        // progress.
                        bridgeAppContext.FillColumnInProgress = false;
                        if (bridgeAppContext.ErrorMessages != null && bridgeAppContext.ErrorMessages.Any())
                        {
                            // Errors collected in the shared context during the fill are each
                            // shown once, duplicates removed.
                            bridgeAppContext.ErrorMessages.Distinct().ToList().ForEach(error => itemDetailsViewModel.MessageService.ShowError(error, "Error"));
                        }

                        // Reset so the next drop starts with no collected errors.
                        bridgeAppContext.ErrorMessages = null;
                    }
                }
            }
            finally
            {
                // Covers every early return and any exception above.
                bridgeAppContext.FillColumnInProgress = false;
            }
        }

        /// <summary>
        /// The calc dragging rows.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        protected override IList CalcDraggingRows(DevExpress.Xpf.Core.IndependentMouseEventArgs e)
        {
            // This manager never provides dragging rows.
            return null;
        }

        /// <summary>
        /// The can start drag.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        protected override bool CanStartDrag(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Drags never start from a column header.
            return false;
        }

        /// <summary>
        /// Raises the start drag event.
        /// </summary>
        /// <param name="e">The <see cref="DevExpress.Xpf.Core.IndependentMouseEventArgs"/> instance containing the event data.</param>
        /// <returns>Start drag event args</returns>
        protected override StartDragEventArgs RaiseStartDragEvent(DevExpress.Xpf.Core.IndependentMouseEventArgs e)
        {
            // No start-drag event is raised, since no drag starts here.
            return null;
        }

        protected override bool CanShowDropMarker()
        {
            // The drop marker is always allowed over this header.
            return true;
        }

        public override void OnDragOver(DragDropManagerBase sourceManager, System.Windows.UIElement source, Point pt)
        {
            // Captured before anything below changes the cursor.
            prevCursor = System.Windows.Forms.Cursor.Current;
            base.OnDragOver(sourceManager, source, pt);
            // Reports the data area as the drop target; DragDropTemplateVisibilityConverter maps
            // DataArea to Visible.
            sourceManager.SetDropTargetType(DropTargetType.DataArea);

            // Without a column there is nothing to check: the cursor is restored and the source
            // manager is not remembered.
            System.Windows.FrameworkContentElement column = this.header.DataContext as GridColumn;
            if (column == null)
            {
                System.Windows.Forms.Cursor.Current = prevCursor;
                return;
            }

            var columnData = column.DataContext as ColumnInfo;

            // Treats a missing ColumnInfo as drop-allowed, the same way OnDrop does.
            if (columnData != null && !columnData.IsDropAllowed)
            {
                // Hide the drag information.
                sourceManager.SetDragInfoVisibility(false);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.No;
            }
            else
            {
                sourceManager.SetDragInfoVisibility(true);
                System.Windows.Forms.Cursor.Current = prevCursor;
            }

            // Kept so OnDragLeave can restore this source's drag info.
            this.sourceManager = sourceManager;
        }

        protected override void OnDragLeave()
        {
            base.OnDragLeave();
            // Shows the drag info again in case this header hid it during drag-over.
            if (this.sourceManager != null)
            {
                this.sourceManager.SetDragInfoVisibility(true);
            }

            // Puts back the cursor captured at the last drag-over.
            System.Windows.Forms.Cursor.Current = prevCursor;
        }

        #endregion
    }
}
