/*
 * Reports the outcome of a temporary lock attempt over several estimates by placing each in one of
 * four sets: locked, already locked, no edit rights, or missing or inaccessible. The sets are
 * exposed as read-only collections and summarised by AllEstimatesLocked.
 */
namespace DorriVia.Data
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    internal sealed class EstimateTemporaryLockResult
    {
        private readonly HashSet<EstimateConnectionInfo> _lockedEstimates;
        private readonly HashSet<EstimateConnectionInfo> _notLockedAlreadyLockedEstimates;
        private readonly HashSet<EstimateConnectionInfo> _notLockedNoEditRightsEstimates;
        private readonly HashSet<EstimateConnectionInfo> _notLockedDoesNotExistOrInaccessibleEstimates;

        /// <summary>
        /// Starts with four empty sets, so a default result reports all estimates locked.
        /// </summary>
        internal EstimateTemporaryLockResult()
        {
            _lockedEstimates = new HashSet<EstimateConnectionInfo>();
            _notLockedAlreadyLockedEstimates = new HashSet<EstimateConnectionInfo>();
            _notLockedNoEditRightsEstimates = new HashSet<EstimateConnectionInfo>();
            _notLockedDoesNotExistOrInaccessibleEstimates = new HashSet<EstimateConnectionInfo>();
        }

        /// <summary>
        /// Keeps the given sets by reference, so later changes the caller makes to them show
        /// through the properties. None may be null, or AllEstimatesLocked throws
        /// NullReferenceException.
        /// </summary>
        internal EstimateTemporaryLockResult(
            HashSet<EstimateConnectionInfo> lockedEstimates,
            HashSet<EstimateConnectionInfo> notLockedAlreadyLockedEstimates,
            HashSet<EstimateConnectionInfo> notLockedNoEditRightsEstimates,
            HashSet<EstimateConnectionInfo> notLockedDoesNotExistOrInaccessibleEstimates)
        {
            _lockedEstimates = lockedEstimates;
            _notLockedAlreadyLockedEstimates = notLockedAlreadyLockedEstimates;
            _notLockedNoEditRightsEstimates = notLockedNoEditRightsEstimates;
            _notLockedDoesNotExistOrInaccessibleEstimates = notLockedDoesNotExistOrInaccessibleEstimates;
        }

        /// <summary>
        /// True whenever the three failure sets are empty, whatever LockedEstimates holds, so a
        /// result covering no estimates at all also reports true.
        /// </summary>
        public bool AllEstimatesLocked => _notLockedAlreadyLockedEstimates.Count == 0 && _notLockedNoEditRightsEstimates.Count == 0 && _notLockedDoesNotExistOrInaccessibleEstimates.Count == 0;

        public IReadOnlyCollection<EstimateConnectionInfo> LockedEstimates => _lockedEstimates;

        public IReadOnlyCollection<EstimateConnectionInfo> NotLockedAlreadyLockedEstimates => _notLockedAlreadyLockedEstimates;

        public IReadOnlyCollection<EstimateConnectionInfo> NotLockedNoEditRightsEstimates => _notLockedNoEditRightsEstimates;

        public IReadOnlyCollection<EstimateConnectionInfo> NotLockedDoesNotExistOrInaccessibleEstimates => _notLockedDoesNotExistOrInaccessibleEstimates;
    }
}
