namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="EstimateModelEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(EstimateModelEntity))]
    public sealed class EstimateModelEntityCollection : EntityCollection<EstimateModelEntity>
    {
    }
}
