namespace DorriVia.Data
{
    /// <summary>
    /// Collection of <see cref="SelfPerformEntity"/> instances.
    /// </summary>
    [EntityCollectionType(typeof(SelfPerformEntity))]
    internal sealed class SelfPerformEntityCollection : EntityCollection<SelfPerformEntity>
    {
    }
}
