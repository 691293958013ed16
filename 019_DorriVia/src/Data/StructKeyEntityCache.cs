/*
 * Entity read cache keyed by a value type, where the type's default value is treated as an invalid
 * key.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    internal sealed class StructKeyEntityCache<TEntity, TKey> : EntityReadCache<TEntity, TKey>
        where TEntity : Entity
        where TKey : struct
    {
        internal StructKeyEntityCache(Func<TEntity, TKey> getKey, Func<IServiceStrategyFactory, IList<TEntity>> loadFunction)
            : base(getKey, loadFunction) { }

        /// <summary>
        /// For an int key, 0 is rejected and 5 is accepted.
        /// </summary>
        protected override bool IsValidKey(TKey key) { return !key.Equals(default(TKey)); }
    }
}
