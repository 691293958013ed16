namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="UnitEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(UnitEntity))]
    public sealed class UnitEntityCollection : EntityCollection<UnitEntity>
    {
    }
}
