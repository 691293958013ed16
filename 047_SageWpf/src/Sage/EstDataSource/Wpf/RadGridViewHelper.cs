using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Sage.Linq;
using Sage.Wpf;
using Sage.Platform.EventLogging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Telerik.Windows.Data;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace Sage.EstDataSource.Wpf
{
	/// <summary>
	/// Provides helper methods for <see cref="RadGridView"/> controls; including exporting
	/// to Excel and managing column filters.
	/// </summary>
	public static class RadGridViewHelper
	{
		/// <summary>
		/// When a selection a row with no context, this string is used in the context. Using the name "Table Header" to make it clear what the user has selected.
		/// </summary>
		public const string TableHeader = "TableHeader";

		/// <summary>
		/// The minimum width applied to a column when it is best fitted.
		/// </summary>
		public const int MinGridColumnWidth = 5;

		/// <summary>
		/// Gets the text box of an editing element; for an editable combo box column the
		/// text box inside the combo box is returned.
		/// </summary>
		public static TextBox GetTextBox(object element, GridViewColumn column)
		{
			var tbx = element as TextBox;
			var cbx = element as RadComboBox;
			// Any element other than a combo box is returned as a TextBox, or null when it is not
			// one.
			if (cbx == null)
			{
				return tbx;
			}
			var cbxCol = column as GridViewComboBoxColumn;
			// A non-editable combo box column yields null, since the element is a combo box rather
			// than a TextBox.
			if (cbxCol != null && cbxCol.IsComboBoxEditable)
			{
				var tbxs = cbx.ChildrenOfType<TextBox>();
				if (tbxs != null)
				{
					tbx = tbxs.FirstOrDefault();
				}
			}
			return tbx;
		}

		/// <summary>
		/// Clears the grid of any selected items, cells or columns.
		/// </summary>
		/// <param name="grid"></param>
		public static void ClearSelection(GridViewDataControl grid)
		{
			if (grid == null)
			{
				return;
			}

			grid.UnselectAll();

			grid.SelectedItems?.Clear();
			grid.SelectedCells?.Clear();
			grid.SelectedItem = null;
		}

		/// <summary>
		/// If the mouse is over a grid column header, this function will return the grid column header.
		/// </summary>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static string ColumnHeaderUnderMouseText(DependencyObject grid)
		{
			var header = grid?.ChildrenOfType<GridViewHeaderRow>().FirstOrDefault();
			if (header == null || !header.IsMouseOver)
			{
				return string.Empty;
			}

			foreach (var cellBase in header.Cells)
			{
				if (cellBase.IsMouseOver)
				{
					return cellBase.Column.Header.ToString();
				}
			}
			// The mouse is over the header row but not over any header cell.
			return TableHeader;
		}

		/// <summary>
		/// Finds the grid cell at a specific mouse position.
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="point"></param>
		/// <returns></returns>
		public static GridViewCell FindCellFromPosition(Visual grid, Point point)
		{
			GridViewCell selectedCell = null;
			// Hit testing reports visuals from the top down, and Stop ends it at the first cell
			// that passes every check, so only one cell is returned.
			VisualTreeHelper.HitTest(grid, null, result =>
			{
				var cell = FindVisualParent<GridViewCell>(result.VisualHit);

				if (cell == null)
				{
					return HitTestResultBehavior.Continue;
				}

				if (!cell.IsVisible)
				{
					return HitTestResultBehavior.Continue;
				}

				// Cells whose row has no data item are skipped, so the result always belongs to a
				// data row.
				if (cell.ParentRow?.Item == null)
				{
					return HitTestResultBehavior.Continue;
				}

				// Requiring IsMouseOver means the point is expected to be the current mouse
				// position; any other point returns null.
				if (!cell.IsMouseOver)
				{
					return HitTestResultBehavior.Continue;
				}
				selectedCell = cell;
				return HitTestResultBehavior.Stop;
			}, new PointHitTestParameters(point));
			return selectedCell;
		}

		/// <summary>
		/// Selects a cell in a grid with the given model and column.
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="dataItem"></param>
		/// <param name="column"></param>
		public static void SelectCell(GridViewDataControl grid, object dataItem, GridViewColumn column)
		{
			if (grid == null || dataItem == null || column == null)
			{
				return;
			}
			var selectedCell = new GridViewCellInfo(dataItem, column, grid);
			// Clearing first makes the given cell the only selection; setting CurrentCellInfo and
			// then focusing lets keyboard navigation start from it.
			ClearSelection(grid);
			grid.SelectedCells.Add(selectedCell);
			grid.CurrentCellInfo = selectedCell;
			grid.Focus();
		}

		/// <summary>
		/// Gets the grid column at the specific display index.
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="displayIndex"></param>
		/// <returns></returns>
		public static GridViewColumn GetColumnAtDisplayIndex(GridViewDataControl grid, int displayIndex)
		{
			if (grid == null)
			{
				return null;
			}

			foreach (var column in grid.Columns)
			{
				if (column.DisplayIndex == displayIndex)
				{
					return column;
				}
			}
			return null;
		}

		/// <summary>
		/// If all columns of the selected cells are all in the same column, it will return
		/// the column index. If they are not the same it will return -1.
		/// </summary>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static int GetColumnIndexOfSelectedCells(GridViewDataControl grid)
		{
			// -1 means "no single column"; it is also the result when nothing is selected. The
			// value is a DisplayIndex, not a position in Columns.
			var column = -1;

			if (grid?.SelectedCells == null)
			{
				return column;
			}

			foreach (var cell in grid.SelectedCells)
			{
				if (column == -1)
				{
					column = cell.Column.DisplayIndex;
				}
				else if (column != cell.Column.DisplayIndex)
				{
					return -1;
				}
			}
			return column;
		}

		/// <summary>
		/// Displays a save file dialog, and then exports the content of a given
		/// <see cref="RadGridView"/> control to an Excel (XLSX) file
		/// in the location and with the name chosen by the user.
		/// </summary>
		public static void ExportToExcel(
			GridViewDataControl grid,
			string defaultFileName,
			string initialDirectory)
		{
			ExportToExcel(grid, defaultFileName, initialDirectory, null, null);
		}

		/// <summary>
		/// Displays a save file dialog, and then exports the content of a given
		/// <see cref="RadGridView"/> control to an Excel (XLSX) file
		/// in the location and with the name chosen by the user.
		/// </summary>
		public static void ExportToExcel(
			GridViewDataControl grid,
			string defaultFileName,
			string initialDirectory,
			Action beforeExportToExcelAction,
			Action afterExportToExcelAction)
		{
			if (grid == null)
			{
				return;
			}

			// Header and footer visibility follow the grid so the exported sheet matches what is
			// shown on screen.
			var options = new GridViewDocumentExportOptions
			{
				ExportDefaultStyles = false,
				ShowColumnFooters = grid.ShowColumnFooters,
				ShowColumnHeaders = grid.ShowColumnHeaders,
				ShowGroupFooters = grid.ShowGroupFooters,
				AutoFitColumnsWidth = true
			};

			using (var dialog = new System.Windows.Forms.SaveFileDialog())
			{
				dialog.Filter = Strings.ExcelFilter;
				dialog.DefaultExt = "xlsx";
				dialog.InitialDirectory = initialDirectory;
				dialog.FileName = defaultFileName;

				if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}

				var file = dialog.FileName;
				// An empty file name ends the export quietly without opening a file.
				if (string.IsNullOrEmpty(file))
				{
					return;
				}

				try
				{
					// The stream is disposed before the success prompt, so the file is closed
					// again before Process.Start hands it to another program.
					using (var fileStream = dialog.OpenFile())
					{
						try
						{
							// The wait cursor is reset in the finally block, so a failing export
							// or callback does not leave the application showing the busy cursor.
							Mouse.OverrideCursor = Cursors.Wait;

							// The handler is attached just before ExportToXlsx and detached after
							// it, so the bold header styling is hooked into exports started from
							// here rather than left on the grid for other exports.
							grid.ElementExportingToDocument += GridControl_ElementExportingToDocument;

							beforeExportToExcelAction?.Invoke();

							grid.ExportToXlsx(fileStream, options);

							afterExportToExcelAction?.Invoke();

							grid.ElementExportingToDocument -= GridControl_ElementExportingToDocument;
						}
						finally
						{
							Mouse.OverrideCursor = null;
						}
					}

					if (ViewModelUtilities.ShowParentedMessageBox(
						grid,
						Strings.ExportToExcelSuccessfulMsg,
						Strings.ExportToExcelSuccessfulTitle,
						MessageBoxButton.YesNo,
						MessageBoxImage.Question)
						== MessageBoxResult.Yes)
					{
						Process.Start(file);
					}
				}
				catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
				{
					ViewModelUtilities.ShowParentedMessageBox(
						grid,
						string.Format(CultureInfo.CurrentCulture, Strings.ExportToExcelExceptionMsg, ex.Message),
						Strings.ExportToExcelExceptionTitle,
						MessageBoxButton.OK,
						MessageBoxImage.Hand);
				}
			}
		}

		/// <summary>
		/// Clears the search value in a grid.
		/// </summary>
		/// <param name="dataGrid"></param>
		public static void ClearSearch(DependencyObject dataGrid)
		{
			(GridViewSearchPanelCommands.ClearSearchValue as RoutedUICommand)
				?.Execute(
					null,
					dataGrid.ChildrenOfType<GridViewSearchPanel>().FirstOrDefault());
		}

		/// <summary>
		/// Clears all filters in a given <see cref="RadGridView"/>.
		/// </summary>
		/// <remarks>
		/// One could just clear the contents of the filter descriptors in the given
		/// <see cref="RadGridView"/> control. Unfortunately due to the overall complexity of the
		/// <c>Telerik</c> library, such an approach seems to cause odd runtime failures
		/// in certain circumstances where the given <see cref="RadGridView.ItemsSource"/>
		/// is itself filtered via the backing model. Therefore it is necessary to iterate
		/// over each column until finding a hit for a filtered column.
		/// </remarks>
		/// <param name="dataGrid"><see cref="RadGridView"/> to clear column filters.</param>
		public static void ClearFilters(GridViewDataControl dataGrid)
		{
			if (dataGrid == null)
			{
				throw new ArgumentNullException(nameof(dataGrid));
			}

			foreach (var column in dataGrid.Columns)
			{
				// Only columns with an active filter are cleared, following the approach in the
				// remarks above.
				if (column.ColumnFilterDescriptor.IsActive)
				{
					column.ClearFilters();
				}
			}
		}

		/// <summary>
		/// Finds a <see cref="GridViewColumn"/> in a given grid by a given
		/// <see cref="GridViewColumn.UniqueName"/>.
		/// </summary>
		/// <param name="dataGrid"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static GridViewColumn FindColumnByUniqueName(
			GridViewDataControl dataGrid,
			string name)
		{
			if (dataGrid == null)
			{
				throw new ArgumentNullException(nameof(dataGrid));
			}

			foreach (var column in dataGrid.Columns)
			{
				if (column.UniqueName == name)
				{
					return column;
				}
			}
			return null;
		}

		/// <summary>
		/// If the grid has groups, expand all group levels in the given data grid.
		/// </summary>
		/// <param name="dataGrid"></param>
		public static void ExpandAllGroups(GridViewDataControl dataGrid)
		{
			// Ungrouped grids are skipped, so the expand call runs only when at least one group
			// exists.
			if (dataGrid?.Items?.Groups != null && dataGrid.Items.Groups.Count > 0)
			{
				dataGrid.ExpandAllGroups();
			}
		}

		/// <summary>
		/// If the grid has groups, collapse all group levels in the given data grid.
		/// </summary>
		/// <param name="dataGrid"></param>
		public static void CollapseAllGroups(GridViewDataControl dataGrid)
		{
			if (dataGrid?.Items?.Groups != null && dataGrid.Items.Groups.Count > 0)
			{
				dataGrid.CollapseAllGroups();
			}
		}

		/// <summary>
		/// Check if the grid has an Expanded Group.
		/// </summary>
		/// <param name="dataGrid"></param>
		/// <returns></returns>
		public static bool GetHasExpandedGroup(GridViewDataControl dataGrid)
		{
			return GetHasExpandedSubgroup(dataGrid, dataGrid?.Items?.Groups);
		}

		/// <summary>
		/// Check if the grid has a collapsed Group.
		/// </summary>
		/// <param name="dataGrid"></param>
		/// <returns></returns>
		public static bool GetHasCollapsedGroup(GridViewDataControl dataGrid)
		{
			return GetHasCollapsedSubgroup(dataGrid, dataGrid?.Items?.Groups);
		}

		/// <summary>
		/// Checks if grid has a top level column filter.
		/// </summary>
		/// <param name="dataGrid"></param>
		/// <returns></returns>
		public static bool HasTopLevelColumnFilter(GridViewDataControl dataGrid)
		{
			// Comparing with true turns a null grid or descriptor collection into false.
			return dataGrid?.FilterDescriptors?.Any(f => f is IColumnFilterDescriptor) == true;
		}

		/// <summary>
		/// Clears grid filter descriptors at the top level of given grid.
		/// Not going to clear Nested filters.
		/// </summary>
		/// <param name="dataGrid"></param>
		public static void ClearTopLevelColumnFilters(GridViewDataControl dataGrid)
		{
			if (dataGrid?.FilterDescriptors == null)
				return;

			// Walks backwards so RemoveAt does not shift unvisited entries; with four descriptors,
			// removing index 1 going forward would move index 2 to 1 and skip it.
			for (var i = dataGrid.FilterDescriptors.Count - 1; i >= 0; i--)
			{
				if (dataGrid.FilterDescriptors[i] is IColumnFilterDescriptor)
				{
					dataGrid.FilterDescriptors.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Sets the grid column to Auto width, sets the minimum width, and triggers
		/// for the grid to be updated so all of the headers can be seen.
		/// </summary>
		/// <param name="column"></param>
		public static void BestFitColumn(GridViewColumn column)
		{
			if (column == null)
			{
				return;
			}
			BestFitColumns(new[] { column });
		}

		/// <summary>
		/// Sets the grid columns to Auto width, sets the minimum width, and triggers
		/// for the grid to be updated so all of the headers can be seen.
		/// </summary>
		/// <param name="columns"></param>
		public static void BestFitColumns(ICollection<GridViewColumn> columns)
		{
			if (columns == null)
			{
				return;
			}
			System.Windows.Threading.DispatcherObject dispatcherObject = null;
			foreach (var column in columns)
			{
				if (column != null)
				{
					column.MinWidth = MinGridColumnWidth;
					column.Width = GridViewLength.Auto;
					dispatcherObject = column;
				}
			}
			// Queued at Background priority so layout can first measure the Auto widths set above;
			// dispatcherObject is the last non-null column, and an empty or all-null list
			// schedules nothing.
			dispatcherObject?.Dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Background,
				(ThreadStart)delegate
				{
					try
					{
						foreach (var c in columns)
						{
							// Fixes the measured width as an explicit width, so the column stops
							// resizing when its content changes later.
							c.Width = c.ActualWidth;
						}
					}
					catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
					{
						EventLogger.LogException(ex);
					}
				});
		}

		/// <summary>
		/// Shows hidden columns in a grid from most specific hidden column, to filling in the space to
		/// the right of the column and the space to the left of the visible column.
		/// </summary>
		/// <param name="column"></param>
		public static void ShowAdjacentHiddenColumns(GridViewColumn column)
		{
			var grid = column?.ParentOfType<GridViewDataControl>();
			if (grid == null)
			{
				return;
			}

			// Keys the columns by DisplayIndex; the later loops look columns up by display
			// position, not by their order in Columns.
			var dictionary = grid.Columns.Cast<GridViewColumn>().ToDictionarySetCapacityIgnoreDuplicates(c => c.DisplayIndex);
			// Moves right from the given column, showing hidden columns until the first visible
			// one; display indices with no entry are skipped rather than ending the walk.
			for (var i = column.DisplayIndex + 1; i < grid.Columns.Count; i++)
			{
				if (dictionary.TryGetValue(i, out var right))
				{
					// reached to the end of the column, or we found a visible column to right of the specified column
					if (right == null || right.IsVisible)
					{
						break;
					}

					// show the hidden column in the specified column's right
					right.IsVisible = true;
				}
			}

			// Same walk to the left, down to display index 0.
			for (var i = column.DisplayIndex - 1; i >= 0; i--)
			{
				if (dictionary.TryGetValue(i, out var left))
				{
					// reached to the end of the column, or we found a visible column to left of the specified column
					if (left == null || left.IsVisible)
					{
						break;
					}

					// show the hidden column in the specified column's left
					left.IsVisible = true;
				}
			}
		}

		private static bool GetHasExpandedSubgroup(GridViewDataControl dataGrid, IEnumerable groups)
		{
			if (dataGrid == null || groups == null)
			{
				return false;
			}

			foreach (var group in groups)
			{
				// Depth-first: subgroups of a collapsed group are still checked, so an expanded
				// subgroup under a collapsed parent counts.
				if (dataGrid.IsExpanded(group))
				{
					return true;
				}

				if (GetHasExpandedSubgroup(dataGrid, (group as IGroup)?.Subgroups))
				{
					return true;
				}
			}

			return false;
		}

		private static bool GetHasCollapsedSubgroup(GridViewDataControl dataGrid, IEnumerable groups)
		{
			if (dataGrid == null || groups == null)
			{
				return false;
			}

			foreach (var group in groups)
			{
				// A collapsed group returns true at once; its subgroups are searched only while
				// the parent is expanded.
				if (!dataGrid.IsExpanded(group))
				{
					return true;
				}

				if (GetHasCollapsedSubgroup(dataGrid, (group as IGroup)?.Subgroups))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The search starts at the parent of child, so child itself is never returned even when it
		/// is a T; reaching the root returns null.
		/// </summary>
		private static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
		{
			while (true)
			{
				var parentObject = VisualTreeHelper.GetParent(child);

				if (parentObject == null)
				{
					return null;
				}

				if (parentObject is T parent)
				{
					return parent;
				}
				child = parentObject;
			}
		}

		private static void GridControl_ElementExportingToDocument(object sender, GridViewElementExportingToDocumentEventArgs e)
		{
			// Only cell-level export events carry the styling; other elements keep the default
			// export style.
			if (!(e is GridViewCellExportingEventArgs cellExportingArgs))
			{
				return;
			}

			// Make the group header row bold.
			if (e.Element == ExportElement.GroupHeaderCell)
			{
				((GridViewDocumentVisualExportParameters)cellExportingArgs.VisualParameters).Style = new CellSelectionStyle
				{
					IsBold = true,
				};
			}
			// Make the column header row bigger and bold.
			if (e.Element == ExportElement.HeaderRow)
			{
				((GridViewDocumentVisualExportParameters)e.VisualParameters).Style = new CellSelectionStyle
				{
					FontSize = 16,
					IsBold = true
				};
			}
		}
	}
}
