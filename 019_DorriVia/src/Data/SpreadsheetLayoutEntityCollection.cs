/*
 * Typed collection of spreadsheet layout entities that refuses bulk deletion.
 */
namespace DorriVia.Data
{
    /// <summary>
    /// Collection of <see cref="SpreadsheetLayoutEntity"/> instances.
    /// </summary>
    [EntityCollectionType(typeof(SpreadsheetLayoutEntity))]
    internal sealed class SpreadsheetLayoutEntityCollection : EntityCollection<SpreadsheetLayoutEntity>
    {
        /// <summary>
        /// Throws just as each layout's own Delete does, so bulk and single deletion are refused
        /// alike.
        /// </summary>
        public override void DeleteAll()
        {
            throw new System.NotSupportedException();
        }
    }
}
