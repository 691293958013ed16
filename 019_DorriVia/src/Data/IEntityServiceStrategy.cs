/*
 * Defines the base contract for entity strategies: read options and a read cache, writes of one
 * entity, a list, or a container, and estimate locking.
 */
using System.Collections.Generic;

using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IEntityServiceStrategy
    {
        EntityReadOptions ReadOptions { get; }
        EntityReadCacheSet ReadCache { get; }

        void WriteEntity(Entity entity);
        void WriteEntities<TEntity>(IList<TEntity> entities) where TEntity : Entity;
        void WriteEntities(IEntityContainer container);

        void MarkEstimateAsMru();
        void LockEstimate(EstimateLockState desiredLockState);
        /// <summary>
        /// Unlike LockEstimate, returns an EstimateTemporaryLock object for the caller to hold.
        /// </summary>
        EstimateTemporaryLock LockEstimateTemporarily(EstimateLockState desiredLockState);
        void UnlockEstimate(bool ignoreEstimateLock, bool ignoreReturnValue);
        bool IsEstimateLocked();
    }
}
