/*
 * Supplies the shared base of the SQL Server entity strategies: each instance keeps the factory,
 * the connection info, optional read options and cache, and a SqlCrudHelper built from the first
 * two, and it routes entity writes to SqlEntityWriter. The estimate operations (marking as most
 * recently used, locking, unlocking, checking the lock) all first require the connection info to
 * be an EstimateConnectionInfo. Locking runs a stored procedure whose return value is 0 on
 * success. Any other value sends control to ThrowLockException, which reads the estimate's current
 * info back and throws it as the reason. LockEstimateTemporarily opens its own connection and
 * transaction and passes that transaction to the helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// The base of the SQL Server service strategies: what they read and write through, and the
    /// estimate locking every entity service offers.
    /// </summary>
    internal abstract class SqlServiceStrategy : IEntityServiceStrategy
    {
        /// <summary>
        /// Only the factory and the connection info are required; read options and read cache may
        /// be null. The helper is built once here, so every call made through it uses the same
        /// factory and connection info as this strategy.
        /// </summary>
        protected SqlServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
        {
            ServiceStrategyFactory = serviceStrategyFactory ?? throw new ArgumentNullException(nameof(serviceStrategyFactory));
            ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
            ReadOptions = readOptions;
            ReadCache = readCache;
            Helper = new SqlCrudHelper(serviceStrategyFactory, connectionInfo);
        }

        internal SqlServiceStrategyFactory ServiceStrategyFactory { get; }

        internal ConnectionInfo ConnectionInfo { get; }

        public EntityReadOptions ReadOptions { get; }

        public EntityReadCacheSet ReadCache { get; }

        internal SqlCrudHelper Helper { get; }

        /// <summary>Runs the function with a table-valued parameter holding the identities.</summary>
        protected TValue UseIdentityTableParameter<TValue>(ISet<int> identities, Func<DbParameter, TValue> function)
        {
            return Helper.UseIdentityTableParameter(identities, function);
        }

        /// <summary>
        /// The estimate a row of a multi-estimate read belongs to: its EstimateId column, and its
        /// GlobalDataSourceId column when the row has one.
        /// </summary>
        internal static EstimateConnectionInfo ReadEstimateConnectionInfo(EstimateDBConnectionInfo estimateDBConnectionInfo, IDataRecord reader, IDictionary<string, int> ordinalMap)
        {
            // The EstimateId column must be in the ordinal map, or the indexer throws
            // KeyNotFoundException. The GlobalDataSourceId column is optional in two ways: it may
            // be absent from the map or null in the row, and in either case Id is not assigned.
            var estimateConnectionInfo = new EstimateConnectionInfo(estimateDBConnectionInfo)
            {
                Identity = reader.GetInt32(ordinalMap["EstimateId"])
            };
            if (ordinalMap.TryGetValue("GlobalDataSourceId", out int globalDataSourceOrdinal) && !reader.IsDBNull(globalDataSourceOrdinal))
            {
                estimateConnectionInfo.Id = reader.GetGuid(globalDataSourceOrdinal);
            }
            return estimateConnectionInfo;
        }

        /// <summary>
        /// The three write overloads pass this strategy's factory and connection info to
        /// SqlEntityWriter; unlike the estimate operations, they do not require an estimate
        /// connection.
        /// </summary>
        public void WriteEntity(Entity entity)
        {
            SqlEntityWriter.WriteEntity(ServiceStrategyFactory, ConnectionInfo, entity);
        }

        public void WriteEntities<TEntity>(IList<TEntity> entities) where TEntity : Entity
        {
            SqlEntityWriter.WriteEntities(ServiceStrategyFactory, ConnectionInfo, entities);
        }

        public void WriteEntities(IEntityContainer container)
        {
            SqlEntityWriter.WriteEntities(ServiceStrategyFactory, ConnectionInfo, container);
        }

        public void MarkEstimateAsMru()
        {
            // Throws NotSupportedException before any database call when the connection info is
            // not for a single estimate.
            RequireEstimate();
            Helper.ExecuteNonReaderStoredProcedure(EstimateDBNames.EstimateMarkMruStoredProcName, new[] { Helper.CreateEstimateIdParameter() });
        }

        /// <summary>
        /// Locks the estimate for this session; when the database refuses, the reason is read back
        /// and thrown as an <see cref="EstimateLockException"/>.
        /// </summary>
        public void LockEstimate(EstimateLockState desiredLockState)
        {
            // Asking for Unlocked takes the full unlock path, so the helper also validates the
            // lock and a nonzero return is thrown.
            if (desiredLockState == EstimateLockState.Unlocked)
            {
                UnlockEstimate(false, false);
                return;
            }

            // ExecuteLock returns the procedure's return value: 0 means the lock was granted, and
            // any other value ends in ThrowLockException, which always throws.
            if (ExecuteLock(desiredLockState) != 0)
            {
                ThrowLockException(desiredLockState);
            }
        }

        /// <summary>
        /// Locks the estimate in a transaction of its own, held until the returned lock is disposed.
        /// </summary>
        public EstimateTemporaryLock LockEstimateTemporarily(EstimateLockState desiredLockState)
        {
            EstimateConnectionInfo estimate = RequireEstimate();
            // This connection is opened from the estimate itself rather than taken from the
            // factory's kept connection, so the lock's transaction is separate from other work on
            // the same database.
            SqlConnection connection = estimate.CreateOpenConnection();
            SqlTransaction transaction = null;
            try
            {
                transaction = connection.BeginTransaction();
                var returnParameter = Helper.CreateReturnParameter();
                Helper.ExecuteNonReaderStoredProcedure(transaction, EstimateDBNames.EstimateLockTemporarilyStoredProcName, new[]
                {
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter(EntityValues.EstimateValues.LockStateColumnName, (int)desiredLockState),
                    Helper.CreateParameter(EntityValues.EstimateValues.LastLockedMachineNameColumnName, Environment.MachineName, SqlCrudHelper.MaximumMachineNameLength),
                    returnParameter
                });
                // A null return value counts as success. Unlike ExecuteLock, no session lock id is
                // sent here.
                if ((int)(returnParameter.Value ?? 0) != 0)
                {
                    ThrowLockException(desiredLockState);
                }
                // On success the transaction passes to the returned lock. The catch below disposes
                // the connection and transaction only on failure, and that includes the lock
                // exception thrown just above.
                return new EstimateTemporaryLock(transaction);
            }
            catch
            {
                EstimateTemporaryLock.DisposeConnectionAndTransaction(connection, transaction);
                throw;
            }
        }

        /// <summary>
        /// Unlocks the estimate; unless told to ignore the lock, only the session holding it may.
        /// </summary>
        public void UnlockEstimate(bool ignoreEstimateLock, bool ignoreReturnValue)
        {
            RequireEstimate();
            if (!ignoreEstimateLock)
            {
                // Unless told to ignore it, the lock is checked through the helper before the
                // unlock procedure runs.
                Helper.ValidateEstimateLock();
            }

            // With ignoreReturnValue set, a refused unlock is accepted without an exception;
            // otherwise it becomes a lock exception.
            if (ExecuteLock(EstimateLockState.Unlocked) != 0 && !ignoreReturnValue)
            {
                ThrowLockException(EstimateLockState.Unlocked);
            }
        }

        public bool IsEstimateLocked()
        {
            EstimateInfo estimateInfo = ReadEstimateInfo(RequireEstimate());
            // An estimate whose info cannot be read back counts as not locked rather than
            // throwing.
            return estimateInfo != null && estimateInfo.LockState != EstimateLockState.Unlocked;
        }

        private int ExecuteLock(EstimateLockState lockState)
        {
            EstimateConnectionInfo estimate = RequireEstimate();
            DbParameter returnParameter = Helper.CreateReturnParameter();
            Helper.ExecuteNonReaderStoredProcedure(EstimateDBNames.EstimateLockStoredProcName, new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter(EntityValues.EstimateValues.LockStateColumnName, (int)lockState),
                Helper.CreateParameter(EntityValues.EstimateValues.SessionLockIdColumnName, estimate.SessionLockId),
                Helper.CreateParameter(EntityValues.EstimateValues.LastLockedMachineNameColumnName, Environment.MachineName, SqlCrudHelper.MaximumMachineNameLength),
                returnParameter
            });
            // This is the database's return value, and a null is taken as 0, which means success.
            return (int)(returnParameter.Value ?? 0);
        }

        private void ThrowLockException(EstimateLockState desiredLockState)
        {
            EstimateConnectionInfo estimate = RequireEstimate();
            // The info is read after the refusal, so the exception reports the estimate as it is
            // now. If the estimate cannot be found, a not-found exception is thrown instead.
            EstimateInfo estimateInfo = ReadEstimateInfo(estimate);
            if (estimateInfo == null)
            {
                throw ValidationCache.CreateEstimateNotFoundException(estimate, null);
            }
            // The requested state is stored on the info that the exception carries, next to the
            // state read back from the database.
            estimateInfo.FailedDesiredLockState = desiredLockState;
            throw new EstimateLockException(estimateInfo, estimateInfo.GetDetailedMessage(estimate));
        }

        private EstimateInfo ReadEstimateInfo(EstimateConnectionInfo estimate)
        {
            // Uses a fresh estimate DB strategy from the same factory, with no read options, to
            // look the estimate up by its identity.
            return ServiceStrategyFactory.CreateEstimateDBServiceStrategy(estimate.DBConnectionInfo, null).ReadEstimateInfo(estimate.Identity);
        }

        private EstimateConnectionInfo RequireEstimate()
        {
            // Every estimate operation in this class starts here; any other connection info type
            // throws NotSupportedException.
            return ConnectionInfo as EstimateConnectionInfo
                ?? throw new NotSupportedException(DorriVia.Resources.Strings.ConnectionInfoNotValidExceptionMsg);
        }
    }
}
