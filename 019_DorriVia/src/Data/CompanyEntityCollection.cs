namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="CompanyEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(CompanyEntity))]
    public sealed class CompanyEntityCollection : EntityCollection<CompanyEntity>
    {
    }
}
