namespace DorriVia.Catalog
{
    /// <summary>
    /// What a catalog branch holds; the numbers follow <see cref="EstimatingDBKind"/>.
    /// </summary>
    public enum CatalogBranchType
    {
        Standard = 0,
        Estimate = 1,
        Report = 3,
        ExternalReport = 4
    }
}
