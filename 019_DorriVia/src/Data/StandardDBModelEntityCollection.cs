/*
 * Typed collection of StandardDB models whose DeleteAll always throws NotSupportedException.
 */
using System;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(StandardDBModelEntity))]
    public sealed class StandardDBModelEntityCollection : EntityCollection<StandardDBModelEntity>
    {
        public override void DeleteAll() { throw new NotSupportedException(); }
    }
}
