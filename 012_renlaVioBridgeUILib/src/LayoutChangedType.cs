namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// This enum has the different types of changes that may take place in the Report Layout
    /// </summary>
    public enum LayoutChangedType
    {
        /// <summary>
        /// Members are numbered from 0 in this order, so inserting one shifts the numbers of all
        /// later members.
        /// </summary>
        ColumnsCollection,
        FilerChanged,
        SortingChanged,
        ColumnGroupIndex,
        ColumnVisibleIndex,
        ColumnWidth,
        ColumnVisible,
        None
    }
}
