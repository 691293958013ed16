using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using Sage.Configuration;
using Sage.Linq;
using Sage.Wpf.Utilities;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Telerik.Windows.Data;
using Sage.Platform.EventLogging;
using SortingState = Telerik.Windows.Controls.SortingState;

namespace Sage.EstDataSource.Wpf {
    /// <summary>
    ///     This class can be used to serialize and restore grid's configuration (group-by, sorting, etc.)
    /// </summary>
    public sealed class RadGridViewSerializer {
        #region Private properties

        /// <summary>
        ///     Gets the settings used for saving the grid.
        /// </summary>
        private static XmlWriterSettings SaveGridSettings => new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Replace };

        #endregion

        #region Public methods

        /// <summary>
        ///     Serializes the grid settings into the file.
        /// </summary>
        /// <param name="grid">The grid to serialize.</param>
        /// <param name="systemHiddenColumns">A list of hidden column names</param>
        /// <param name="preferencesFileName">The preferences file name, relative to the user preferences roaming folder</param>
        public static void SerializeGridSettings(GridViewDataControl grid, ICollection<string> systemHiddenColumns, string preferencesFileName) {
            if (grid == null) {
                throw new ArgumentNullException(nameof(grid));
            }

            if (string.IsNullOrEmpty(preferencesFileName)) {
                throw new ArgumentNullException(nameof(preferencesFileName));
            }

            var userSettingsDir = LibraryManager.UserPreferencesRoamingDirectory;
            if (!Directory.Exists(userSettingsDir)) {
                Directory.CreateDirectory(userSettingsDir);
            }

            // Any earlier layout file is removed before writing, so a failed write leaves no stale
            // layout behind, only a missing or partial file.
            var fileName = Path.Combine(userSettingsDir, preferencesFileName);
            if (File.Exists(fileName)) {
                File.Delete(fileName);
            }

            // The writer is disposed before returning, which flushes the XML and releases the file
            // handle for a later read.
            using (var writer = XmlWriter.Create(fileName, SaveGridSettings)) {
                SerializeGridInfo(grid, writer, systemHiddenColumns);
            }
        }

        /// <summary>
        ///     Serializes the grid settings into a stream.
        /// </summary>
        /// <param name="grid">The grid to serialize.</param>
        /// <param name="systemHiddenColumns">A list of hidden column names</param>
        /// <param name="stream">The stream to write to.</param>
        public static void SerializeGridSettings(GridViewDataControl grid, Collection<string> systemHiddenColumns, Stream stream) {
            if (grid == null) {
                throw new ArgumentNullException(nameof(grid));
            }

            if (stream == null) {
                throw new ArgumentNullException(nameof(stream));
            }

            // A null list is swapped for an empty one so every column's own visibility is written;
            // the stream is left open for the caller.
            systemHiddenColumns = systemHiddenColumns ?? new Collection<string>();

            using (var writer = XmlWriter.Create(stream, SaveGridSettings)) {
                SerializeGridInfo(grid, writer, systemHiddenColumns);
            }

            // Only the stream is flushed here; the caller owns the stream and must dispose it and
            // rewind it before reading it back.
            stream.Flush();
        }

        /// <summary>
        ///     Loads the persisted grid layout.
        /// </summary>
        /// <param name="grid">The grid to restore the layout to.</param>
        /// <param name="isRenamableColumn">A delegate to check if a column is renamable.</param>
        /// <param name="preferencesFileName">The preferences file name, relative to the user preferences roaming folder</param>
        /// <returns>
        ///     The restored serialization information, or null if no layout was restored.
        /// </returns>
        public static GridViewSerializationInfo DeserializeGridSettings(GridViewDataControl grid, Func<string, bool> isRenamableColumn, string preferencesFileName) {
            if (grid == null) {
                throw new ArgumentNullException(nameof(grid));
            }
            if (string.IsNullOrEmpty(preferencesFileName)) {
                throw new ArgumentNullException(nameof(preferencesFileName));
            }

            var userSettingsDir = LibraryManager.UserPreferencesRoamingDirectory;
            // A missing folder or file is treated as "no saved layout" and returns null, leaving
            // the grid as it is.
            if (!Directory.Exists(userSettingsDir)) {
                return null;
            }

            var fileName = Path.Combine(userSettingsDir, preferencesFileName);
            if (!File.Exists(fileName)) {
                return null;
            }

            using (var reader = XmlReader.Create(fileName)) {
                return DeserializeGridInfo(grid, isRenamableColumn, reader, false, null);
            }
        }

        /// <summary>
        /// Loads the persisted grid layout.
        /// </summary>
        /// <param name="grid">The grid to restore the layout to.</param>
        /// <param name="isRenamableColumn">A delegate to check if a column is renamable.</param>
        /// <param name="stream">The stream to read from.</param>
        /// <returns>The restored serialization information, or null if no layout was restored.</returns>
        public static GridViewSerializationInfo DeserializeGridSettings(GridViewDataControl grid, Func<string, bool> isRenamableColumn, Stream stream) {
            return DeserializeGridSettings(grid, isRenamableColumn, stream, false);
        }

        /// <summary>
        /// Loads the persisted grid layout.
        /// </summary>
        /// <param name="grid">The grid to restore the layout to.</param>
        /// <param name="isRenamableColumn">A delegate to check if a column is renamable.</param>
        /// <param name="stream">The stream to read from.</param>
        /// <param name="skipDeserializeGroups">Whether to skip loading persisted grouping information</param>
        /// <returns>The restored serialization information, or null if no layout was restored.</returns>
        public static GridViewSerializationInfo DeserializeGridSettings(GridViewDataControl grid, Func<string, bool> isRenamableColumn, Stream stream, bool skipDeserializeGroups) {
            if (grid == null) {
                throw new ArgumentNullException(nameof(grid));
            }

            if (stream == null) {
                throw new ArgumentNullException(nameof(stream));
            }

            using (var reader = XmlReader.Create(stream)) {
                return DeserializeGridInfo(grid, isRenamableColumn, reader, skipDeserializeGroups, null);
            }
        }

        /// <summary>
        ///     Restores the grid settings from the file.
        /// </summary>
        /// <param name="grid">The grid to be restored from the file..</param>
        /// <param name="isRenamableColumn">A delegate for determining if a column is renameable.</param>
        /// <param name="reader">The reader to restore the settings from.</param>
        /// <param name="skipDeserializeGroups">if set to <c>true</c> [skip deserialize groups].</param>
        /// <param name="allColumnsGridViewInfo">Optional layout holding all columns; missing columns are added from it.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     reader in the DeserializeGridSettings because reader
        ///     cannot be null.
        /// </exception>
        /// <returns>
        ///     The restored serialization information, or null if the settings could not be read.
        /// </returns>
        public static GridViewSerializationInfo DeserializeGridInfo(
            GridViewDataControl grid,
            Func<string, bool> isRenamableColumn,
            XmlReader reader,
            bool skipDeserializeGroups,
            GridViewSerializationInfo allColumnsGridViewInfo) {
            if (grid == null) {
                throw new ArgumentNullException(nameof(grid));
            }

            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            var serializer = new XmlSerializer(typeof(GridViewSerializationInfo));
            GridViewSerializationInfo serializationInfo;

            // A corrupt or incompatible layout is logged and yields null rather than an exception,
            // and in that case the grid is left untouched.
            try {
                serializationInfo = (GridViewSerializationInfo)serializer.Deserialize(reader);
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex)) {
                EventLogger.LogException(ex);
                return null;
            }

            // Search text is applied first, but only once the search panel loads, so it may take
            // effect after the columns, groups and filters are restored.
            DeserializeFullTextSearch(grid, serializationInfo);
            if (allColumnsGridViewInfo != null) {
                // Columns in the full layout but absent from the saved one are merged in before
                // restoring, so newly added columns still get a position and settings.
                MissingColumnAdder.AddMissingColumns(allColumnsGridViewInfo.Columns, serializationInfo.Columns);
            }

            // Columns must be restored before groups and filters, because both look columns up by
            // unique name and grouping relies on the restored sort order.
            DeserializeColumns(grid, serializationInfo, isRenamableColumn);
            if (!skipDeserializeGroups) {
                DeserializeGroupDescriptors(grid, serializationInfo);
            }

            DeserializeFilterDescriptors(grid, serializationInfo);

            return serializationInfo;
        }

        #endregion

        #region Private methods

        /// <summary>
        ///     Serializes the grid information.
        /// </summary>
        /// <param name="grid">The grid to be serialized.</param>
        /// <param name="writer">Where the grid will be serialized to.</param>
        /// <param name="systemHiddenColumns">A collection of hidden column unique names</param>
        private static void SerializeGridInfo(GridViewDataControl grid, XmlWriter writer, ICollection<string> systemHiddenColumns) {
            // Search text is read from the first search panel's view model; with no panel, or a
            // different view model, null is saved and nothing is restored.
            var searchPanel = grid.ChildrenOfType<GridViewSearchPanel>().FirstOrDefault();
            var searchViewModel = searchPanel?.DataContext as SearchViewModel;
            var serializationInfo = new GridViewSerializationInfo {
                SearchText = searchViewModel?.SearchText,
                Columns = GetColumnsSerializationInfo(grid, systemHiddenColumns),
                Filters = GetFiltersSerializationInfo(grid)
            };

            var serializer = new XmlSerializer(typeof(GridViewSerializationInfo));
            serializer.Serialize(writer, serializationInfo);
        }

        /// <summary>
        ///     Turns the grid data control's columns information to a GridViewColumnSerializationInfo collection.
        /// </summary>
        /// <param name="grid">The grid to perform the transformation on.</param>
        /// <param name="systemHiddenColumns">A collection of column unique names that are never persisted as IsVisible</param>
        /// <returns>
        ///     Attribute collection of columns that represents the grid columns.
        /// </returns>
        private static List<GridViewColumnSerializationInfo> GetColumnsSerializationInfo(GridViewDataControl grid, ICollection<string> systemHiddenColumns) {
            var sortInfo = new Dictionary<GridViewColumn, Tuple<ListSortDirection?, int>>(grid.Columns.Count);
            var groupColumns = grid.GroupDescriptors.OfType<ColumnGroupDescriptor>().ToList();

            // The group position is the descriptor's index among column group descriptors. If a
            // column is grouped twice, only its first position is kept.
            for (var i = 0; i < groupColumns.Count; i++) {
                var groupDescriptor = groupColumns[i];
                if (!sortInfo.ContainsKey(groupDescriptor.Column)) {
                    sortInfo.Add(groupDescriptor.Column, Tuple.Create(groupDescriptor.SortDirection, i));
                }
            }

            var result = new List<GridViewColumnSerializationInfo>(grid.Columns.Count);
            foreach (var column in grid.Columns) {
                var isVisible = true;

                // A system-hidden column is always saved as visible, so a column hidden by the
                // system is never saved as hidden by the user.
                if ((systemHiddenColumns == null) || !systemHiddenColumns.Contains(column.UniqueName)) {
                    isVisible = column.IsVisible;
                }

                int groupIndex = -1;
                int groupSortDirection = -1;

                if (sortInfo.TryGetValue(column, out Tuple<ListSortDirection?, int> columnGroupSortInfo)) {
                    groupIndex = columnGroupSortInfo.Item2;
                    // The sort direction is saved as an int: -1 means none or not grouped, and
                    // otherwise it is the ListSortDirection value (0 ascending, 1 descending),
                    // matching the restore.
                    groupSortDirection = columnGroupSortInfo.Item1 == null ? -1 : (int)columnGroupSortInfo.Item1.Value;
                }

                // IsLocked marks only the last frozen column. For example, with FrozenColumnCount
                // 3 it is true just for the column at DisplayIndex 2.
                var columnInfo = new GridViewColumnSerializationInfo {
                    UniqueName = column.UniqueName,
                    DisplayIndex = column.DisplayIndex,
                    IsVisible = isVisible,
                    Header = column.Header?.ToString(),
                    WidthUnitType = column.Width.UnitType,
                    WidthValue = column.Width.Value,
                    WidthDesiredValue = column.Width.DesiredValue,
                    WidthDisplayValue = column.Width.DisplayValue,
                    SortingState = column.SortingState,
                    SortingIndex = column.SortingIndex,
                    GroupIndex = groupIndex,
                    GroupSortDirection = groupSortDirection,
                    IsLocked = grid.FrozenColumnCount > 0 && grid.FrozenColumnCount == column.DisplayIndex + 1,
                };

                result.Add(columnInfo);
            }

            return result;
        }

        /// <summary>
        ///     Turns the grid data control's filters information to a GridViewColumnFilterSerializationInfo collection.
        /// </summary>
        /// <param name="grid">The grid to perform the transformation on.</param>
        /// <returns>Attribute collection of filters that represents the grid filters.</returns>
        private static List<GridViewColumnFilterSerializationInfo> GetFiltersSerializationInfo(GridViewDataControl grid) {
            var result = new List<GridViewColumnFilterSerializationInfo>(grid.FilterDescriptors.Count);

            foreach (IColumnFilterDescriptor columnFilterDescriptor in grid.FilterDescriptors.OfType<IColumnFilterDescriptor>()) {
                var filterInfo = new GridViewColumnFilterSerializationInfo {
                    ColumnUniqueName = columnFilterDescriptor.Column.UniqueName,
                    SelectDistinctValues = columnFilterDescriptor.DistinctFilter.DistinctValues.ToArray(),
                    LogicalOperator = columnFilterDescriptor.FieldFilter.LogicalOperator,
                    Filter1IsActive = columnFilterDescriptor.FieldFilter.Filter1?.IsActive ?? false,
                    Filter2IsActive = columnFilterDescriptor.FieldFilter.Filter2?.IsActive ?? false,
                };

                // Operator, case and value are saved only for active filters; inactive ones keep
                // the serialization defaults.
                if (columnFilterDescriptor.FieldFilter.Filter1?.IsActive ?? false) {
                    filterInfo.Filter1Operator = columnFilterDescriptor.FieldFilter.Filter1.Operator;
                    filterInfo.Filter1IsCaseSensitive = columnFilterDescriptor.FieldFilter.Filter1.IsCaseSensitive;
                    filterInfo.Filter1Value = columnFilterDescriptor.FieldFilter.Filter1.Value;
                }

                if (columnFilterDescriptor.FieldFilter.Filter2?.IsActive ?? false) {
                    filterInfo.Filter2Operator = columnFilterDescriptor.FieldFilter.Filter2.Operator;
                    filterInfo.Filter2IsCaseSensitive = columnFilterDescriptor.FieldFilter.Filter2.IsCaseSensitive;
                    filterInfo.Filter2Value = columnFilterDescriptor.FieldFilter.Filter2.Value;
                }

                result.Add(filterInfo);
            }

            return result;
        }

        /// <summary>
        ///     Deserializes the full text search options.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="serializationInfo">The serialization information.</param>
        private static void DeserializeFullTextSearch(GridViewDataControl grid, GridViewSerializationInfo serializationInfo) {
            // Empty search text is skipped, so a blank saved search never clears text the user has
            // already typed.
            if (string.IsNullOrEmpty(serializationInfo.SearchText)) {
                return;
            }

            var searchPanel = grid.ChildrenOfType<GridViewSearchPanel>().FirstOrDefault();
            if (searchPanel == null) {
                return;
            }

            // The handler waits for Loaded because the search panel's DataContext may not exist
            // yet. It is never detached, so every later Loaded reapplies the saved text.
            searchPanel.Loaded += (sender, e) => {
                var searchViewModel = searchPanel.DataContext as SearchViewModel;
                if (searchViewModel != null) {
                    searchViewModel.SearchText = serializationInfo.SearchText;
                }
            };
        }

        /// <summary>
        ///     Deserializes the columns.
        /// </summary>
        /// <param name="grid">The grid to be restored.</param>
        /// <param name="serializationInfo">The grid serialization info.</param>
        /// <param name="isRenamableColumn">A function for determining if a column is renamable.</param>
        private static void DeserializeColumns(GridViewDataControl grid, GridViewSerializationInfo serializationInfo, Func<string, bool> isRenamableColumn) {
            // Each column starts at its current index plus 5000, so columns missing from the saved
            // layout sort after every restored one and keep their relative order. For example, an
            // unsaved column at index 2 gets 5002 and ends up after saved indexes 0 to 10.
            var columnDisplayIndexes = new Tuple<int, GridViewColumn>[grid.Columns.Count];
            for (int i = 0; i < grid.Columns.Count; i++) {
                GridViewColumn column = grid.Columns[i];
                columnDisplayIndexes[i] = Tuple.Create((column.DisplayIndex + 5000), column);
            }

            // The existing sorts are cleared first so the restored sorts replace them rather than
            // adding to them.
            grid.SortDescriptors.Clear();
            // A sorted dictionary keyed by SortingIndex rebuilds the multi-column sort in its
            // saved priority. A duplicate index keeps the last column seen.
            var sortInfo = new SortedDictionary<int, ColumnSortDescriptor>();

            foreach (GridViewColumnSerializationInfo gridViewColumnInfo in serializationInfo.Columns) {
                // Saved columns that no longer exist in the grid are skipped.
                GridViewColumn gridViewColumn = grid.Columns[gridViewColumnInfo.UniqueName];

                if (gridViewColumn == null) {
                    continue;
                }

                if (!string.IsNullOrEmpty(gridViewColumnInfo.Header)) {
                    // A null delegate means every column may be renamed. An empty saved header
                    // never overwrites the current one.
                    if (isRenamableColumn == null || isRenamableColumn(gridViewColumnInfo.UniqueName)) {
                        gridViewColumn.Header = gridViewColumnInfo.Header;
                    }
                }

                int index = grid.Columns.IndexOf(gridViewColumn);
                columnDisplayIndexes[index] = Tuple.Create(gridViewColumnInfo.DisplayIndex, gridViewColumn);

                gridViewColumn.IsVisible = gridViewColumnInfo.IsVisible;

                // Data type keys may not have an ActualWidth value, therefore we use these columns DesiredValue as actualWidth
                if (gridViewColumnInfo.ActualWidth > 0) {
                    gridViewColumn.Width = gridViewColumnInfo.ActualWidth;
                }
                else {
                    gridViewColumn.Width = new GridViewLength(
                        gridViewColumnInfo.WidthValue,
                        gridViewColumnInfo.WidthUnitType,
                        gridViewColumnInfo.WidthDesiredValue,
                        gridViewColumnInfo.WidthDisplayValue);
                }

                gridViewColumn.SortingState = gridViewColumnInfo.SortingState;
                if (gridViewColumnInfo.SortingState != SortingState.None) {
                    bool isAscending = gridViewColumn.SortingState == SortingState.Ascending;

                    sortInfo[gridViewColumnInfo.SortingIndex] = new ColumnSortDescriptor {
                        Column = gridViewColumn,
                        SortDirection = isAscending ? ListSortDirection.Ascending : ListSortDirection.Descending
                    };
                }
            }

            foreach (ColumnSortDescriptor descriptor in sortInfo.Values) {
                grid.SortDescriptors.Add(descriptor);
            }

            // Duplicate unique names in the saved data are ignored so the lookup cannot throw.
            var columns = serializationInfo.Columns.ToDictionarySetCapacityIgnoreDuplicates(c => c.UniqueName);
            var columnTuplesInDisplayIndexOrder = columnDisplayIndexes.OrderBy(column => column.Item1).ToList();

            int displayIndex = -1;
            // Display indexes are renumbered from 0 in sorted order, which closes gaps and
            // collapses duplicate or out-of-range saved values into a valid sequence.
            foreach (var columnDisplayIndex in columnTuplesInDisplayIndexOrder) {
                columnDisplayIndex.Item2.DisplayIndex = ++displayIndex;

                if (columnDisplayIndex.Item2.UniqueName != null && columns.TryGetValue(columnDisplayIndex.Item2.UniqueName, out GridViewColumnSerializationInfo colinfo) && colinfo.IsLocked) {
                    // The frozen count is set so the locked column is the last frozen one. If
                    // several columns are locked, the last one in display order wins.
                    grid.FrozenColumnCount = columnDisplayIndex.Item2.DisplayIndex + 1;
                }
            }
        }

        /// <summary>
        ///     Deserializes the group descriptors.
        /// </summary>
        /// <param name="grid">The grid to be restored.</param>
        /// <param name="serializationInfo">The grid serialization info.</param>
        private static void DeserializeGroupDescriptors(GridViewDataControl grid, GridViewSerializationInfo serializationInfo) {
            try {
                // Notifications are suspended so the grid regroups once rather than after each
                // added descriptor.
                grid.GroupDescriptors.SuspendNotifications();
                try {
                    grid.GroupDescriptors.Clear();

				    var groupColumns = serializationInfo.Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
                
                    if (groupColumns.Count == 0) {
                        return;
                    }

                    foreach (var columnSerialInfo in groupColumns) {
                        GridViewColumn grdColumn = grid.Columns[columnSerialInfo.UniqueName];

                        if (grdColumn == null) {
                            continue;
                        }

                        ListSortDirection? groupSortDirection = null;
                        // 0 and 1 map to ascending and descending; -1 or any other value restores
                        // the group with no sort direction.
                        if (columnSerialInfo.GroupSortDirection == 0) {
                            groupSortDirection = ListSortDirection.Ascending;
                        }
                        else if (columnSerialInfo.GroupSortDirection == 1) {
                            groupSortDirection = ListSortDirection.Descending;
                        }

                        var groupDescriptor = new ColumnGroupDescriptor { Column = grdColumn, SortDirection = groupSortDirection };
                        var frameworkElement = groupDescriptor.DisplayContent as FrameworkElement;
                        if (frameworkElement != null) {
                            // The header chip content is measured and arranged at a fixed 70 by 20
                            // size so it has a layout before the grouping panel shows it.
                            Size windowSize = new Size(70, 20);
                            frameworkElement.Measure(windowSize);
                            frameworkElement.Arrange(new Rect(windowSize));
                            frameworkElement.InvalidateMeasure();
                            frameworkElement.InvalidateArrange();
                            frameworkElement.UpdateLayout();                       
                            groupDescriptor.DisplayContent = frameworkElement;
                        }
                        grid.GroupDescriptors.Add(groupDescriptor);
                    }
                }
                finally {
                    grid.GroupDescriptors.ResumeNotifications();
                }
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex)) {
                // On any catchable failure grouping is dropped entirely rather than left partly
                // restored, and notifications are resumed again.
                grid.GroupDescriptors.Clear();
                grid.GroupDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        ///     Deserializes the filter descriptors.
        /// </summary>
        /// <param name="grid">The grid to be restored.</param>
        /// <param name="serializationInfo">The grid serialization info.</param>
        private static void DeserializeFilterDescriptors(GridViewDataControl grid, GridViewSerializationInfo serializationInfo) {
            // Filter notifications are suspended so the data is refiltered once, after all filters
            // are applied.
            grid.FilterDescriptors.SuspendNotifications();

            try {
                foreach (var gridViewColumn in grid.Columns) {
                    // Only active filters are cleared, so existing filters are replaced by the
                    // saved ones rather than combined with them.
                    if (gridViewColumn.ColumnFilterDescriptor.IsActive) {
                        gridViewColumn.ClearFilters();
                    }
                }

                foreach (var columnFilterInfo in serializationInfo.Filters) {
                    GridViewColumn gridViewColumn = grid.Columns[columnFilterInfo.ColumnUniqueName];

                    if (gridViewColumn == null) {
                        continue;
                    }

                    IColumnFilterDescriptor columnFilterDescriptor = gridViewColumn.ColumnFilterDescriptor;
                    foreach (object s in columnFilterInfo.SelectDistinctValues) {
                        columnFilterDescriptor.DistinctFilter.AddDistinctValue(s);
                    }

                    columnFilterDescriptor.FieldFilter.LogicalOperator = columnFilterInfo.LogicalOperator;

                    // Only filters saved as active are written back, and their operator is set
                    // before their value.
                    if (columnFilterInfo.Filter1IsActive) {
                        columnFilterDescriptor.FieldFilter.Filter1.Operator = columnFilterInfo.Filter1Operator;
                        columnFilterDescriptor.FieldFilter.Filter1.Value = columnFilterInfo.Filter1Value;
                        columnFilterDescriptor.FieldFilter.Filter1.IsCaseSensitive = columnFilterInfo.Filter1IsCaseSensitive;
                    }

                    if (columnFilterInfo.Filter2IsActive) {
                        columnFilterDescriptor.FieldFilter.Filter2.Operator = columnFilterInfo.Filter2Operator;
                        columnFilterDescriptor.FieldFilter.Filter2.Value = columnFilterInfo.Filter2Value;
                        columnFilterDescriptor.FieldFilter.Filter2.IsCaseSensitive = columnFilterInfo.Filter2IsCaseSensitive;
                    }
                }
            }
            finally {
                grid.FilterDescriptors.ResumeNotifications();
            }
        }

        #endregion
    }
}
