/*
 * Holds ItemTableEntity items. DeleteAll always throws NotSupportedException, so the collection
 * cannot be cleared in bulk.
 */
using System;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(ItemTableEntity))]
    public sealed class ItemTableEntityCollection : EntityCollection<ItemTableEntity>
    {
        public override void DeleteAll()
        {
            throw new NotSupportedException();
        }
    }
}
