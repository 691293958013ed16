namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="DefaultSpreadsheetLayoutEntity"/> objects.
    /// </summary>
    [EntityCollectionType(typeof(DefaultSpreadsheetLayoutEntity))]
    public sealed class DefaultSpreadsheetLayoutEntityCollection : EntityCollection<DefaultSpreadsheetLayoutEntity>
    {
    }
}
