/*
 * Holds FormulaEntity items. Bulk deletion is refused, because DeleteAll always throws
 * NotSupportedException.
 */
using System;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(FormulaEntity))]
    public sealed class FormulaEntityCollection : EntityCollection<FormulaEntity>
    {
        public override void DeleteAll()
        {
            throw new NotSupportedException();
        }
    }
}
