using System;

namespace DorriVia.Data
{

    /// <summary>
    /// Represents a strongly typed collection of <see cref="SpreadsheetLayoutDetailEntity"/> instances. This class cannot be inherited.
    /// </summary>
    [EntityCollectionType(typeof(SpreadsheetLayoutDetailEntity))]
    internal sealed class SpreadsheetLayoutDetailEntityCollection : EntityCollection<SpreadsheetLayoutDetailEntity>
    {
        /// <summary>
        /// Deleting all entities in a collection is not supported.
        /// </summary>
        public override void DeleteAll()
        {
            // Clearing the whole collection in one call is refused for this type, so callers have
            // to remove layout detail records one at a time instead.
            throw new NotSupportedException();
        }
    }
}
