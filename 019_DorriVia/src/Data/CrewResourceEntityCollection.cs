namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="CrewResourceEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(CrewResourceEntity))]
    public sealed class CrewResourceEntityCollection : EntityCollection<CrewResourceEntity>
    {
    }
}
