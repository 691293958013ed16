/*
 * Holds FormulaTableEntity items. DeleteAll always throws NotSupportedException, so the collection
 * cannot be cleared in bulk.
 */
using System;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(FormulaTableEntity))]
    internal sealed class FormulaTableEntityCollection : EntityCollection<FormulaTableEntity>
    {
        public override void DeleteAll()
        {
            throw new NotSupportedException();
        }
    }
}
