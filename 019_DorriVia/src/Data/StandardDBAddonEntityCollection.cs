/*
 * Typed collection of StandardDB add-ons whose DeleteAll always throws NotSupportedException.
 */
using System;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(StandardDBAddonEntity))]
    internal sealed class StandardDBAddonEntityCollection : EntityCollection<StandardDBAddonEntity>
    {
        public override void DeleteAll() { throw new NotSupportedException(); }
    }
}
