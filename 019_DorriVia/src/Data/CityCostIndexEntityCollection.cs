namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="CityCostIndexEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(CityCostIndexEntity))]
    public sealed class CityCostIndexEntityCollection : EntityCollection<CityCostIndexEntity>
    {
    }
}
