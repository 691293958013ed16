namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="PhaseEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(PhaseEntity))]
    public sealed class PhaseEntityCollection : EntityCollection<PhaseEntity>
    {
    }
}
