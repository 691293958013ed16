namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="SubcontractorEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(SubcontractorEntity))]
    public sealed class SubcontractorEntityCollection : EntityCollection<SubcontractorEntity>
    {
    }
}
