namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="StandardDBLinkEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(StandardDBLinkEntity))]
    public sealed class StandardDBLinkEntityCollection : EntityCollection<StandardDBLinkEntity>
    {
    }
}
