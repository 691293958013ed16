using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Sage.Wpf.Utilities
{
    /// <summary>
    /// Class GridViewColumnFilterSerializationInfo.
    /// </summary>
    public sealed class GridViewColumnFilterSerializationInfo
    {
        /// <summary>
        /// Gets or sets the column unique name.
        /// </summary>
        /// <value>The column unique name.</value>
        /// <remarks>
        /// The <see cref="Telerik.Windows.Controls.GridViewDataColumn.UniqueName" /> of the <see cref="Telerik.Windows.Controls.GridViewDataColumn" /> for which we want to store the <see cref="Telerik.Windows.Controls.GridViewDataColumn.ColumnFilterDescriptor" />.
        /// </remarks>
        [XmlAttribute("ColumnUniqueName")]
        public string ColumnUniqueName
        {
            get { return this.columnUniqueName; }
            // Null is stored as an empty string, so readers never see null.
            set { this.columnUniqueName = value ?? string.Empty; }
        }
        private string columnUniqueName = string.Empty;
        /// <summary>
        /// Gets or sets the selected distinct values when the ListBox based FilterColumn is used.
        /// </summary>
        /// <value>The select distinct values.</value>
        [XmlElement("SelectDistinctValues")]
        public object[] SelectDistinctValues
        {
            get { return this.selectDistinctValues; }
            // Null becomes an empty array, so a missing element deserialises to no selected
            // values.
            set { this.selectDistinctValues = value ?? new object[0]; }
        }
        private object[] selectDistinctValues = new object[0];

        /// <summary>
        /// Gets or sets a value indicating whether the first filter is activated.
        /// </summary>
        /// <value><c>true</c> if the first filter is activated ;otherwise, <c>false</c>.</value>
        [XmlAttribute("Filter1IsActive")]
        public bool Filter1IsActive { get; set; }

        /// <summary>
        /// Gets the logical operator.
        /// </summary>
        /// <value>The logical operator.</value>
        [XmlIgnore()]
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        /// <summary>
        /// Gets the logical operator as an integer for serialization purposes only.
        /// </summary>
        /// <value>The logical operator.</value>
        [XmlAttribute("LogicalOperator")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int LogicalOperatorForSerializationOnly
        {
            // The enum is written as its integer value, so renumbering
            // FilterCompositionLogicalOperator would change the meaning of stored layouts.
            get { return (int)this.LogicalOperator; }
            set { this.LogicalOperator = (FilterCompositionLogicalOperator)value; }
        }

        /// <summary>
        /// Gets or sets the filter1 operator.
        /// </summary>
        /// <value>The filter1 operator.</value>
        [XmlIgnore()]
        public FilterOperator Filter1Operator { get; set; }
        /// <summary>
        /// Gets or sets the filter1 operator as an integer for serialization purposes only.
        /// </summary>
        /// <value>The filter1 operator.</value>
        [XmlAttribute("Filter1Operator")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Filter1OperatorForSerializationOnly
        {
            // Stored as an integer, so saved layouts depend on the FilterOperator numeric values.
            get { return (int)this.Filter1Operator; }
            set { this.Filter1Operator = (FilterOperator)value; }
        }
        /// <summary>
        /// Gets or sets the filter1 value.
        /// </summary>
        /// <value>The filter1 value.</value>
        [XmlElement("Filter1Value")]
        public object Filter1Value { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the first filter is case sensitive.
        /// </summary>
        /// <value><c>true</c> if the first filter is case sensitive; otherwise, <c>false</c>.</value>
        [XmlAttribute("Filter1IsCaseSensitive")]
        public bool Filter1IsCaseSensitive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the second filter is activated.
        /// </summary>
        /// <value><c>true</c> if the second filter is activated; otherwise, <c>false</c>.</value>
        [XmlAttribute("Filter2IsActive")]
        public bool Filter2IsActive { get; set; }
        /// <summary>
        /// Gets or sets the filter2 operator.
        /// </summary>
        /// <value>The filter2 operator.</value>
        [XmlIgnore()]
        public FilterOperator Filter2Operator { get; set; }
        /// <summary>
        /// Gets or sets the filter2 operator as an integer for serialization purposes only.
        /// </summary>
        /// <value>The filter2 operator.</value>
        [XmlAttribute("Filter2Operator")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Filter2OperatorForSerializationOnly
        {
            get { return (int)this.Filter2Operator; }
            set { this.Filter2Operator = (FilterOperator)value; }
        }
        /// <summary>
        /// Gets or sets the filter2 value.
        /// </summary>
        /// <value>The filter2 value.</value>
        [XmlElement("Filter2Value")]
        public object Filter2Value { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the second filter is case sensitive.
        /// </summary>
        /// <value><c>true</c> if the second filter is case sensitive; otherwise, <c>false</c>.</value>
        [XmlAttribute("Filter2IsCaseSensitive")]
        public bool Filter2IsCaseSensitive { get; set; }
    }

    /// <summary>
    /// Saved state of one grid column: position, visibility, width, sort, group and lock. Columns
    /// are matched by UniqueName.
    /// </summary>
    [DebuggerDisplay("UniqueName = {UniqueName}")]
    public sealed class GridViewColumnSerializationInfo
    {
        private string uniqueName = string.Empty;
        /// <summary>
        /// Gets or sets the unique name.
        /// </summary>
        /// <value>The unique name.</value>
        /// <remarks>
        /// The <see cref="Telerik.Windows.Controls.GridViewDataColumn.UniqueName" /> of the <see cref="Telerik.Windows.Controls.GridViewDataColumn" /> for which we want to store the <see cref="Telerik.Windows.Controls.GridViewDataColumn.ColumnFilterDescriptor" />.
        /// </remarks>
        [XmlAttribute("UniqueName")]
        public string UniqueName
        {
            get { return this.uniqueName; }
            set { this.uniqueName = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the index of the display.
        /// </summary>
        /// <value>The index of the display.</value>
        [XmlAttribute("DisplayIndex")]
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        [XmlIgnore()]
        public bool IsVisible { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible as a string for serialization purposes only.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        [XmlAttribute("IsVisible")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IsVisibleForSerializationOnly
        {
            get { return XmlConvert.ToString(this.IsVisible); }
            // Reading is lenient: surrounding spaces and any letter case of "true" give true, and
            // anything else, including null, gives false.
            set { this.IsVisible = (value ?? string.Empty).Trim().ToUpper() == "TRUE"; }
        }

        private string header = string.Empty;
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        [XmlAttribute("Header")]
        public string Header
        {
            get { return this.header; }
            set { this.header = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the width actual width.
        /// </summary>
        /// <value>The width actual width.</value>
        [XmlAttribute("ActualWidth")]
        public double ActualWidth { get; set; }
        /// <summary>
        /// Gets or sets the width unit type.
        /// </summary>
        /// <value>The width unit type.</value>
        [XmlIgnore()]
        public GridViewLengthUnitType WidthUnitType { get; set; }
        /// <summary>
        /// Gets or sets the width unit type as an integer for serialization purposes only.
        /// </summary>
        /// <value>The width unit type.</value>
        [XmlAttribute("WidthUnitType")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WidthUnitTypeForSerializationOnly
        {
            // Stored as an integer of GridViewLengthUnitType.
            get { return (int)this.WidthUnitType; }
            set { this.WidthUnitType = (GridViewLengthUnitType)value; }
        }
        /// <summary>
        /// Gets or sets the width value.
        /// </summary>
        /// <value>The width value.</value>
        [XmlAttribute("WidthValue")]
        public double WidthValue { get; set; }
        /// <summary>
        /// Gets or sets the width desired value.
        /// </summary>
        /// <value>The width desired value.</value>
        [XmlAttribute("WidthDesiredValue")]
        public double WidthDesiredValue { get; set; }
        /// <summary>
        /// Gets or sets the width display value.
        /// </summary>
        /// <value>The width display value.</value>
        [XmlAttribute("WidthDisplayValue")]
        public double WidthDisplayValue { get; set; }

        /// <summary>
        /// Gets or sets the sorting state of the column.
        /// </summary>
        /// <value>The sorting state.</value>
        [XmlAttribute("SortingState")]
        public SortingState SortingState { get; set; }
        /// <summary>
        /// Gets or sets the index of the sorting (the sorting index is relative between the sortings of all columns). A sorting index of -1 means that the column is not sorted.
        /// </summary>
        /// <value>The index of the sorting.</value>
        [XmlAttribute("SortingIndex")]
        public int SortingIndex { get; set; }

        /// <summary>
        /// Gets or sets the index of the grouping.
        /// </summary>
        /// <value>The index of the grouping.</value>
        [XmlAttribute("GroupIndex")]
        public int GroupIndex { get; set; } = -1;
        /// <summary>
        /// Gets or sets the sort direction the column.
        /// </summary>
        /// <value>The sort direction.</value>
        [XmlAttribute("GroupSortDirection")]
        public int GroupSortDirection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked.
        /// </summary>
        /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
        [XmlIgnore()]
        public bool IsLocked { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked as a string for serialization purposes only.
        /// </summary>
        /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
        [XmlAttribute("IsLocked")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IsLockedForSerializationOnly
        {
            get { return XmlConvert.ToString(this.IsLocked); }
            // Parsed with the same lenient rule as IsVisible: only a trimmed "true" in any case
            // counts as true.
            set { this.IsLocked = (value ?? string.Empty).Trim().ToUpper() == "TRUE"; }
        }
    }

    /// <summary>
    /// Root of a saved grid layout. Null lists and strings assigned by the serializer are replaced
    /// with empty ones.
    /// </summary>
    [XmlRoot("ColumnHeadersLayout")]
    public sealed class GridViewSerializationInfo
    {
        private string searchText = string.Empty;
        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        [XmlAttribute("SearchText")]
        public string SearchText
        {
            get { return this.searchText; }
            set { this.searchText = value ?? string.Empty; }
        }

        private List<GridViewColumnSerializationInfo> columns = new List<GridViewColumnSerializationInfo>();
        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>The columns.</value>
        /// <remarks>This collection contains only columns that may be deserialized.</remarks>
        [XmlElement("Column")]
        public List<GridViewColumnSerializationInfo> Columns
        {
            get { return this.columns; }
            set { this.columns = value ?? new List<GridViewColumnSerializationInfo>(); }
        }

        private List<GridViewColumnFilterSerializationInfo> filters = new List<GridViewColumnFilterSerializationInfo>();
        /// <summary>
        /// Gets or sets the filters.
        /// </summary>
        /// <value>The filters.</value>
        /// <remarks>This collection contains only filters that may be deserialized.</remarks>
        [XmlElement("Filter")]
        public List<GridViewColumnFilterSerializationInfo> Filters
        {
            get { return this.filters; }
            set { this.filters = value ?? new List<GridViewColumnFilterSerializationInfo>(); }
        }
    }

    /// <summary>
    /// Merges columns that a saved layout lacks into it, keeping each new column just before the
    /// column it preceded in the full model.
    /// </summary>
    internal static class MissingColumnAdder
    {
        /// <summary>
        /// After this call destinationColumnsInfo holds each model column exactly once, with
        /// DisplayIndex 0..n-1 in list order. allColumnsInfo is re-sorted and renumbered as well.
        /// </summary>
        internal static void AddMissingColumns(List<GridViewColumnSerializationInfo> allColumnsInfo,
            List<GridViewColumnSerializationInfo> destinationColumnsInfo)
        {
            if (allColumnsInfo == null)
            {
                throw new ArgumentNullException(nameof(allColumnsInfo));
            }
            if (destinationColumnsInfo == null)
            {
                throw new ArgumentNullException(nameof(destinationColumnsInfo));
            }

            // Drops saved columns unknown to the model, and drops repeated names, before counting.
            RemoveUnknownAndDuplicateColumns(allColumnsInfo, destinationColumnsInfo);
            // After renumbering, a DisplayIndex equals the list position, which
            // GetUniqueNamesAfter relies on.
            SortAndSetDisplayIndexes(allColumnsInfo);
            SortAndSetDisplayIndexes(destinationColumnsInfo);
            // With unknowns and duplicates removed, an equal count means nothing is missing, so
            // no column is added.
            if (destinationColumnsInfo.Count == allColumnsInfo.Count)
            {
                return;
            }
            
            var destinationUniqueNames = new HashSet<string>(destinationColumnsInfo.Select(c => c.UniqueName));
            var unknownDestinationColumns = allColumnsInfo
                .Where(c => !destinationUniqueNames.Contains(c.UniqueName))
                .ToList();

            var newCapacity = destinationColumnsInfo.Count + unknownDestinationColumns.Count;
            if (destinationColumnsInfo.Capacity < newCapacity)
            {
                destinationColumnsInfo.Capacity = newCapacity;
            }
            var unknownColumnsClass = new List<MissingColumnInfo>();
            for (var i = 0; i < unknownDestinationColumns.Count; i++)
            {
                // Gathers the names that follow this column in the model, plus the missing columns
                // after it. The new column goes before the first of these already in the
                // destination. Example: model A,B,C,D and saved D,A. B's set is {C,D}, so B goes
                // before D, giving B,D,A. C's set is {D}, giving B,C,D,A.
                var uniqueNamesBefore = GetUniqueNamesAfter(allColumnsInfo, unknownDestinationColumns[i].DisplayIndex);
                for (var j = i + 1; j < unknownDestinationColumns.Count; j++)
                {
                    uniqueNamesBefore.Add(unknownDestinationColumns[j].UniqueName);
                }
                unknownColumnsClass.Add(new MissingColumnInfo(
                    unknownDestinationColumns[i],
                    uniqueNamesBefore));
            }
            foreach (var c in unknownColumnsClass)
            {
                for (var i = 0; i < destinationColumnsInfo.Count; i++)
                {
                    var columnInfo = destinationColumnsInfo[i];
                    if (c.UniqueNamesBefore.Contains(columnInfo.UniqueName))
                    {
                        // Insert shifts the matched column right, so the new column takes its
                        // place. The break stops the same column being inserted twice.
                        destinationColumnsInfo.Insert(i, c.Column);
                        c.InsertedIntoDestination = true;
                        break;
                    }
                }
            }
            // Columns with no follower in the destination were last among those present, so they
            // are appended in model order.
            destinationColumnsInfo.AddRange(unknownColumnsClass
                .Where(c => !c.InsertedIntoDestination)
                .Select(c => c.Column));
            // Insertions invalidated the indexes, so they are renumbered 0..n-1 by position.
            SetDisplayIndexByPosition(destinationColumnsInfo);
        }

        private static void RemoveUnknownAndDuplicateColumns(List<GridViewColumnSerializationInfo> allColumnsInfo, List<GridViewColumnSerializationInfo> destinationColumnsInfo)
        {
            var modelUniqueNames = new HashSet<string>(allColumnsInfo.Select(c => c.UniqueName));
            var usedUniqueNames = new HashSet<string>();
            // Walks backwards so RemoveAt does not shift entries not yet visited. For a repeated
            // name the last occurrence is the one kept.
            for (int i = destinationColumnsInfo.Count - 1; i >= 0; i--)
            {
                var columnInfo = destinationColumnsInfo[i];
                if (!modelUniqueNames.Contains(columnInfo.UniqueName)
                    || !usedUniqueNames.Add(columnInfo.UniqueName))
                {
                    destinationColumnsInfo.RemoveAt(i);
                }
            }
        }

        private static void SortAndSetDisplayIndexes(List<GridViewColumnSerializationInfo> columns)
        {
            // Sort is not stable, so columns with equal DisplayIndex may swap places before being
            // renumbered.
            columns.Sort((x, y) => x.DisplayIndex.CompareTo(y.DisplayIndex));
            SetDisplayIndexByPosition(columns);
        }

        private static void SetDisplayIndexByPosition(IList<GridViewColumnSerializationInfo> columns)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                columns[i].DisplayIndex = i;
            }
        }

        private static ISet<string> GetUniqueNamesAfter(IList<GridViewColumnSerializationInfo> columns, int index)
        {
            var result = new HashSet<string>();
            // Returns the names at positions after index, not including index itself. An index at
            // or past the end gives an empty set.
            for (int i = index + 1; i < columns.Count; i++)
            {
                result.Add(columns[i].UniqueName);
            }
            return result;
        }

        private sealed class MissingColumnInfo
        {
            internal MissingColumnInfo(GridViewColumnSerializationInfo column, ISet<string> uniqueNamesBefore)
            {
                this.Column = column ?? throw new ArgumentNullException(nameof(column));
                this.UniqueNamesBefore = uniqueNamesBefore ?? throw new ArgumentNullException(nameof(uniqueNamesBefore));
            }
            internal GridViewColumnSerializationInfo Column { get; }
            internal ISet<string> UniqueNamesBefore { get; }
            internal bool InsertedIntoDestination { get; set; }
        }
    }
}
