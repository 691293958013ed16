namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="RateTableEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(RateTableEntity))]
    public sealed class RateTableEntityCollection : EntityCollection<RateTableEntity>
    {
    }
}
