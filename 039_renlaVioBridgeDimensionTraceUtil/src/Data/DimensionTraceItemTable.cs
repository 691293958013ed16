namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    /// <summary>
    /// Dimension data base table definition
    /// </summary>
    public enum DimensionTraceItemTable
    {
        /// <summary>
        /// The implicit values 0 to 8 follow declaration order, so inserting a member shifts the
        /// later ones.
        /// </summary>
        DatabaseId,
        IsGroup,
        IsItem,
        Level,
        ParentId,
        Id,
        ResourceId,
        SageId,
        Data
    }
}
