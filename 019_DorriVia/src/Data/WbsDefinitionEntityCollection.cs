namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="WbsDefinitionEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(WbsDefinitionEntity))]
    public sealed class WbsDefinitionEntityCollection : EntityCollection<WbsDefinitionEntity>
    {
    }
}
