/*
 * Finds the group entity a key falls under: the entry with the greatest key not above it in
 * ordinal order.
 */
using System;
using System.Collections.Generic;
using DorriVia.Data;

namespace DorriVia.Algorithms
{
    internal static class EntityHelper
    {
        internal static TEntity ComputeGroupEntity<TEntity>(string key, SortedDictionary<string, TEntity> groupEntities)
            where TEntity: Entity
        {
            if (string.IsNullOrEmpty(key))
            {
                return default(TEntity);
            }

            TEntity previousGroupEntity = default(TEntity);
            foreach (KeyValuePair<string, TEntity> kvp in groupEntities)
            {
                // This relies on keys enumerating in ascending ordinal order. Example: with keys
                // "01" and "03", "02" gives "01", "03" gives "03", and "00" gives default.
                if (string.Compare(key, kvp.Key, StringComparison.Ordinal) < 0)
                {
                    return previousGroupEntity;
                }

                previousGroupEntity = kvp.Value;
            }

            return previousGroupEntity;
        }
    }
}
