/*
 * Entity read cache keyed by strings. It passes key extraction, loading and an optional key
 * comparer to the base, and rejects blank keys.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    internal sealed class StringKeyEntityCache<TEntity> : EntityReadCache<TEntity, string>
        where TEntity : Entity
    {
        internal StringKeyEntityCache(Func<TEntity, string> getKey, Func<IServiceStrategyFactory, IList<TEntity>> loadFunction)
            : base(getKey, loadFunction) { }

        internal StringKeyEntityCache(IEqualityComparer<string> entityKeyComparer, Func<TEntity, string> getKey, Func<IServiceStrategyFactory, IList<TEntity>> loadFunction) 
            : base(entityKeyComparer, getKey, loadFunction) { }
        /// <summary>
        /// Null, empty and whitespace-only keys are invalid; for example "" and "  " are rejected,
        /// "A" is accepted.
        /// </summary>
        protected override bool IsValidKey(string key) { return !string.IsNullOrWhiteSpace(key); }
    }
}
