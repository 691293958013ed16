namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="CrewEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(CrewEntity))]
    public sealed class CrewEntityCollection : EntityCollection<CrewEntity>
    {
    }
}
