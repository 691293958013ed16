/*
 * Caches entities by key, pairing a dictionary of individually added entities with a full list
 * that the readAll delegate reads lazily. Resolve looks in the dictionary first. On a miss it
 * reads the full list once and loads it into the dictionary. List entries whose key is already
 * cached are replaced by the cached instance, so each key maps to one object.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    internal class EntityReadCache<TEntity, TKey> where TEntity : Entity
    {
        private readonly Func<TEntity, TKey> getKey;
        private readonly Func<IServiceStrategyFactory, IList<TEntity>> readAll;

        /// <summary>
        /// Holds at most one entity per key; Add keeps the first entity stored for a key and
        /// ignores later ones.
        /// </summary>
        private readonly Dictionary<TKey, TEntity> map;

        private IList<TEntity> allEntities;
        /// <summary>
        /// Once set, Resolve returns a miss as null without reading again. AddAll clears it when it
        /// takes a different list.
        /// </summary>
        private bool allEntitiesAddedToMap;


        internal EntityReadCache(Func<TEntity, TKey> getKey, Func<IServiceStrategyFactory, IList<TEntity>> readAll)
        {
            map = new Dictionary<TKey, TEntity>();
            this.getKey = getKey;
            this.readAll = readAll;
        }

        internal EntityReadCache(IEqualityComparer<TKey> entityKeyComparer, Func<TEntity, TKey> getKey, Func<IServiceStrategyFactory, IList<TEntity>> readAll)
        {
            map = new Dictionary<TKey, TEntity>(entityKeyComparer);
            this.getKey = getKey;
            this.readAll = readAll;
        }

        internal ICollection<TEntity> GetAllEntities(IServiceStrategyFactory serviceStrategyFactory)
        {
            if (allEntities == null)
            {
                AddAll(readAll(serviceStrategyFactory));
            }

            return allEntities;
        }

        internal void AddAll(IList<TEntity> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            // Passing the current list again changes nothing, so the flag stays set.
            if (entities != allEntities)
            {
                allEntities = entities;
                // If map holds A under key 5 and the new list holds B with key 5, the list then
                // holds A.
                MergeMapEntitiesToAllEntities();
                allEntitiesAddedToMap = false;
            }
        }

        internal void Add(TEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            TKey key = getKey(entity);

            if (!map.ContainsKey(key))
            {
                map.Add(key, entity);
            }
        }

        internal TEntity Resolve(IServiceStrategyFactory serviceStrategyFactory, TKey key)
        {
            // Keys equal to default under the map's comparer, such as 0 for int, never resolve and
            // trigger no read.
            if (!IsValidKey(key))
            {
                return null;
            }

            TEntity entity = ResolveNoRead(key);
            if (entity != null || allEntitiesAddedToMap)
            {
                return entity;
            }

            // A miss before the full list is loaded causes one read; after that, misses return
            // null directly.
            ReadAndAddAll(serviceStrategyFactory);

            entity = ResolveNoRead(key);
            return entity;
        }

          internal void ReadAndAddAll(IServiceStrategyFactory serviceStrategyFactory)
        {
            if (allEntities == null)
            {
                allEntities = readAll(serviceStrategyFactory);
            }

            // Merging first keeps cached entries as the same instances; Add then inserts only keys
            // not yet in map.
            MergeMapEntitiesToAllEntities();

            foreach (TEntity entity in allEntities)
            {
                Add(entity);
            }

            allEntitiesAddedToMap = true;
        }

        protected virtual bool IsValidKey(TKey key)
        {
            return !map.Comparer.Equals(default, key);
        }

        private TEntity ResolveNoRead(TKey key)
        {
            map.TryGetValue(key, out TEntity entity);
            return entity;
        }

        private void MergeMapEntitiesToAllEntities()
        {
            for (int i = 0; i < allEntities.Count; ++i)
            {
                TEntity entity = allEntities[i];
                TKey key = getKey(entity);
                if (map.TryGetValue(key, out TEntity mapEntity))
                {
                    allEntities[i] = mapEntity;
                }
            }
        }
    }
}
