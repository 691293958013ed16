/*
 * Exposes estimate lock operations on an entity service, each forwarding to the entity strategy
 * through UseEntityStrategy. The lock methods differ only in the EstimateLockState they pass. The
 * temporary variants return the EstimateTemporaryLock that the strategy yields.
 */
using System.ComponentModel;

namespace DorriVia.Data
{
    public abstract class EstimateServiceBase : EntityService
    {
        internal EstimateServiceBase(ConnectionInfo connectionInfo) : base(connectionInfo) { }

        /// <summary>
        /// EditorBrowsable Advanced hides this member from default IntelliSense listings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void LockEstimate() => UseEntityStrategy(strategy => strategy.LockEstimate(EstimateLockState.Locked));

        public EstimateTemporaryLock LockEstimateTemporarily() => UseEntityStrategy(strategy => strategy.LockEstimateTemporarily(EstimateLockState.Locked));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void LockEstimateToPreventModification() => UseEntityStrategy(strategy => strategy.LockEstimate(EstimateLockState.LockedToPreventModification));

        public EstimateTemporaryLock LockEstimateToPreventModificationTemporarily() => UseEntityStrategy(strategy => strategy.LockEstimateTemporarily(EstimateLockState.LockedToPreventModification));

        public void UnlockEstimate() => UseEntityStrategy(strategy => strategy.UnlockEstimate(false, false));

        /// <summary>
        /// Differs from UnlockEstimate only in passing true as the strategy's first argument.
        /// </summary>
        public void ForceUnlockEstimate() => UseEntityStrategy(strategy => strategy.UnlockEstimate(true, false));

        public bool IsEstimateLocked() => UseEntityStrategy(strategy => strategy.IsEstimateLocked());

        internal void MarkEstimateAsMru() => UseEntityStrategy(strategy => strategy.MarkEstimateAsMru());
    }
}
