namespace Sage.JobCostIntegration
{
    /// <summary>
    /// This enumeration outlines options for secondary sorting for items with the same cost code
    /// and category. When transactions are combined for export, or are sorted for other reports,
    /// the one thing that is common across all export providers is cost code and category. This
    /// sort level is a secondary sort on items that share cost code and category.
    /// </summary>
    public enum ExtrasSortLevel
    {
        /// <summary>
        /// No secondary sort.
        /// </summary>
        None,

        /// <summary>
        /// Sort secondarily by Location.
        /// </summary>
        Location,

        /// <summary>
        /// Sort secondarily by WBS.
        /// </summary>
        Wbs
    }
}
