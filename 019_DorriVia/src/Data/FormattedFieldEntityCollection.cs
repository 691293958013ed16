namespace DorriVia.Data
{
    /// <summary>
    /// An entity collection of <see cref="FormattedFieldEntity"/> instances.
    /// </summary>
    [EntityCollectionType (typeof(FormattedFieldEntity))]
    internal sealed class FormattedFieldEntityCollection : EntityCollection<FormattedFieldEntity>
    {
    }
}
