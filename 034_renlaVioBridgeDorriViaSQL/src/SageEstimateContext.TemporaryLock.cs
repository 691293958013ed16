/*
 * Writes assembly or item takeoff session entities, either directly or under a temporary lock on
 * the estimate followed by a recalculation. The locked path reads the estimate's info by project
 * id and, if the estimating application is running with the estimate locked, closes it first. It
 * then binds a new estimate service to that connection and takes the temporary lock. Release
 * disposes the lock and reopens the estimate only when acquisition had closed it.
 */
using System;
using renlaVio.Bridge.EstimatingInterface;
using DorriVia;
using DorriVia.Data;
using DorriVia.Takeoff;
namespace renlaVio.Bridge.DorriVia.SQL
{
    public partial class SageEstimateContext : EstimateContext
    {
        internal void WriteAssemblyTakeoffSessionEntities()
        {
            // When parallel run isn't supported or bulk mode is active, entities are written with
            // no lock and no recalculation.
            if (!CanSupportSageParallelRun() || _bulkModeActivated)
            {
                AssemblyTakeoffSession.WriteEntities();
                return;
            }

            RunUnderTemporaryEstimateLock(() =>
            {
                AssemblyTakeoffSession.WriteEntities();
                EstimateService.Recalculate();
            });
        }

        internal void WriteItemTakeoffSessionEntities()
        {
            if (!CanSupportSageParallelRun() || _bulkModeActivated)
            {
                ItemTakeoffSession.WriteEntities();
                return;
            }

            RunUnderTemporaryEstimateLock(() =>
            {
                ItemTakeoffSession.WriteEntities();
                EstimateService.Recalculate();
            });
        }

        private void RunUnderTemporaryEstimateLock(Action action)
        {
            // Acquisition sits outside the try, so if it throws, release is never called with a
            // half-built lock.
            var lockInfo = AcquireTemporaryLockOnEstimate();
            try
            {
                action();
            }
            finally
            {
                // Runs even when the write or recalculation throws, so the lock is freed and a
                // closed estimate is reopened.
                ReleaseTemporaryEstimateLock(lockInfo);
            }
        }

        private EstimateLockInfo AcquireTemporaryLockOnEstimate()
        {
            try
            {
                var estimateInfo =
                    EstimateDbService.ReadEstimateInfo(new Guid(_projectMetadata.Id));
                // Reopen only if the application is running and reports the estimate Locked; that
                // estimate is closed here and the flag tells release to reopen it.
                var doReopen = EstimatingAutomationServer.IsEstimatingRunning()
                               && estimateInfo.LockState ==
                               EstimateLockState.Locked;

                if (doReopen) EstimatingAutomationServer.CloseEstimate(estimateInfo.ConnectionInfo);
                // Replaces the stored service with one bound to this estimate's connection before
                // locking.
                _estimateService = new EstimateService(estimateInfo.ConnectionInfo);
                var lockObj = _estimateService.LockEstimateTemporarily();
                return new EstimateLockInfo
                {
                    LockObj = lockObj,
                    OpenEstimate = doReopen
                };
            }
            catch (Exception ex)
            {
                // Only the message survives; the inner exception and its stack trace are not
                // attached.
                throw new EstimateEngineException(ex.Message);
            }
        }

        private void ReleaseTemporaryEstimateLock(EstimateLockInfo estimateLockInfo)
        {
            // The lock is disposed only when it is an EstimateTemporaryLock.
            if (estimateLockInfo != null && estimateLockInfo?.LockObj != null)
            {
                var lockObj = estimateLockInfo?.LockObj as EstimateTemporaryLock;
                if (lockObj != null) lockObj.Dispose();
            }

            try
            {
                // Estimate info is read again here, and any reopen failure is logged rather than
                // thrown, so it cannot hide an exception from the action.
                if (estimateLockInfo.OpenEstimate)
                {
                    var estInfo =
                        EstimateDbService.ReadEstimateInfo(new Guid(_projectMetadata.Id));
                    EstimatingAutomationServer.OpenEstimate(estInfo.ConnectionInfo);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
            }
        }

        internal static string BuildElementNameField = "OstConditionName";
        internal static string BuildElementIdField = "OstConditionGuid";
        internal static string CadProjectIdField = "OstProjectGuid";
    }
}
