namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="LocationEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(LocationEntity))]
    public sealed class LocationEntityCollection : EntityCollection<LocationEntity>
    {
    }
}
