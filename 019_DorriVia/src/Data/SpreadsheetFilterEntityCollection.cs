namespace DorriVia.Data
{
    /// <summary>
    /// Contains a collection of <see cref="SpreadsheetFilterEntity"/>.
    /// </summary>
    [EntityCollectionType(typeof(SpreadsheetFilterEntity))]
    internal sealed class SpreadsheetFilterEntityCollection : EntityCollection<SpreadsheetFilterEntity>
    {
    }
}
