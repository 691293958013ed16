namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="EstimateAddonBasisEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(EstimateAddonBasisEntity))]
    internal sealed class EstimateAddonBasisEntityCollection : EntityCollection<EstimateAddonBasisEntity>
    {
    }
}
