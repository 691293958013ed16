/*
 * Holds temporary locks on estimates in one estimate database, using a single SQL transaction that
 * is opened just before the first lock procedure call. A lock request goes from
 * LockEstimatesInternal to ExecuteLockStoredProcedure, which builds a table of distinct ids and
 * skips estimates already held. The bulk-lock procedure runs, and ComputeLockResult sorts each
 * estimate into success, already locked, no edit rights or inaccessible, recording successes in
 * lockedEstimates. UnlockEstimates calls a bulk-unlock procedure for a subset, or when every held
 * estimate is released, falls through to UnlockAllEstimates. UnlockAllEstimates, also called by
 * Dispose, drops the connection and the transaction. Every estimate passed in must belong to the
 * same database as the locker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Security;

using DorriVia.Data.SqlClient;
using Sage.Linq;

namespace DorriVia.Data {
    /// <summary>
    /// Instances are single-use per transaction: all locks share one transaction, and that
    /// transaction is released as a whole.
    /// </summary>
    internal sealed class EstimateTemporaryLocker : IDisposable {
        private readonly EstimateDBConnectionInfo estimateDBConnectionInfo;
        /// <summary>
        /// Estimates locked through this instance. Membership relies on how EstimateConnectionInfo
        /// defines equality.
        /// </summary>
        private readonly HashSet<EstimateConnectionInfo> lockedEstimates = new HashSet<EstimateConnectionInfo>();

        /// <summary>
        /// Null before the first lock procedure call and again after UnlockAllEstimates.
        /// </summary>
        private SqlTransaction transaction;

        public EstimateTemporaryLocker(EstimateDBConnectionInfo estimateDBConnectionInfo) {
            this.estimateDBConnectionInfo = estimateDBConnectionInfo ?? throw new ArgumentNullException(nameof(estimateDBConnectionInfo));
        }

        /// <summary>
        /// Returns the live set rather than a snapshot, so it changes as locks are taken and
        /// released.
        /// </summary>
        public IReadOnlyCollection<EstimateConnectionInfo> LockedEstimates {
            get { return this.lockedEstimates; }
        }

        public void Dispose() {
            this.UnlockAllEstimates();
        }

        public EstimateTemporaryLockResult LockEstimate(EstimateConnectionInfo estimateConnectionInfo) {
            return this.LockEstimatesInternal(false, new[] { estimateConnectionInfo });
        }

        /// <summary>
        /// Passes true so the procedure receives EstimateLockState.LockedToPreventModification
        /// instead of Locked.
        /// </summary>
        public EstimateTemporaryLockResult LockEstimateToPreventModifications(EstimateConnectionInfo estimateConnectionInfo) {
            return this.LockEstimatesInternal(true, new[] { estimateConnectionInfo });
        }

        public EstimateTemporaryLockResult LockEstimates(ICollection<EstimateConnectionInfo> estimates) {
            return this.LockEstimatesInternal(false, estimates);
        }

        public EstimateTemporaryLockResult LockEstimatesToPreventModifications(IEnumerable<EstimateConnectionInfo> estimates) {
            return this.LockEstimatesInternal(true, estimates);
        }

        public void UnlockEstimate(EstimateConnectionInfo estimateConnectionInfo) {
            this.UnlockEstimates(new[] { estimateConnectionInfo });
        }

        public void UnlockEstimates(IEnumerable<EstimateConnectionInfo> estimates) {
            // Does nothing when no transaction exists, nothing is held or the input is null.
            if (this.transaction == null || this.lockedEstimates.Count == 0 || estimates == null) {
                return;
            }
            var estimatesCollection = ConvertToCollection(estimates);
            if (estimatesCollection == null || estimatesCollection.Count == 0) {
                return;
            }
            using (var table = new DataTable()) {
                SetupIdDataTable(table);

                var uniqueIds = new HashSet<int>();
                foreach (var estimateConnectionInfo in estimatesCollection) {
                    // Only estimates actually held here are unlocked, each Identity once. Nulls
                    // and foreign estimates are ignored.
                    if (estimateConnectionInfo != null && this.lockedEstimates.Contains(estimateConnectionInfo) && uniqueIds.Add(estimateConnectionInfo.Identity)) {
                        table.Rows.Add(estimateConnectionInfo.Identity);
                    }
                }
                if (table.Rows.Count == 0) {
                    return;
                }
                // Example: three estimates held and all three named gives three rows, so the whole
                // transaction is dropped instead of calling the procedure.
                if (table.Rows.Count == this.lockedEstimates.Count) {
                    this.UnlockAllEstimates();
                    return;
                }

                var crudHelper = new SqlCrudHelper(this.estimateDBConnectionInfo);
                // The unlock runs inside the same transaction that took the locks.
                using (var command = this.SetupStoredProcedureCommand("[Security].[Estimate_BulkUnlock_Temporarily]", new DbParameter[] { crudHelper.CreateStructuredParameter("InputTable", table) })) {
                    command.ExecuteNonQuery();
                }
                // Removes every passed estimate from the set; ones that were never held have no
                // effect.
                this.lockedEstimates.ExceptWith(estimatesCollection);
            }
        }

        /// <summary>
        /// The set is cleared and the field nulled before disposal, so a later lock opens a fresh
        /// transaction even if disposal throws. Each disposal has its own try block so one failure
        /// does not skip the other. Disposing an uncommitted SqlTransaction rolls back the work
        /// done inside it.
        /// </summary>
        public void UnlockAllEstimates() {
            this.lockedEstimates.Clear();
            SqlConnection connection = this.transaction?.Connection;
            var oldTransaction = this.transaction;
            this.transaction = null;
            try {
                connection?.Dispose();
            } catch (Exception) {
                // Not going to let unlocking hurt execution.
            }
            try {
                oldTransaction?.Dispose();
            } catch (Exception) {
                // Not going to let unlocking hurt execution.
            }
        }

        /// <summary>
        /// Reuses an existing collection so the input is enumerated once; null input returns null.
        /// </summary>
        private static ICollection<EstimateConnectionInfo> ConvertToCollection(IEnumerable<EstimateConnectionInfo> estimates) {
            ICollection<EstimateConnectionInfo> asCollection = estimates as ICollection<EstimateConnectionInfo>;
            if (asCollection != null) {
                return asCollection;
            }
            return estimates?.ToArray();
        }

        /// <summary>
        /// A single int "Id" column, passed to both procedures as the structured "InputTable"
        /// parameter.
        /// </summary>
        private static void SetupIdDataTable(DataTable table) {
            table.Locale = System.Globalization.CultureInfo.InvariantCulture;
            table.Columns.Add(new DataColumn("Id", typeof(int)));
        }

        /// <summary>
        /// The procedure's int status column is cast straight to this enum, so declaration order
        /// fixes the values 0 to 3.
        /// </summary>
        private enum EstimateLockStatus {
            Locked,
            NotLockedDoesNotExistOrInaccessible,
            NotLockedAlreadyLocked,
            NotLockedNoEditRights
        }

        /// <summary>
        /// Null or empty input returns an empty result without touching the database, so no
        /// transaction is opened.
        /// </summary>
        private EstimateTemporaryLockResult LockEstimatesInternal(bool lockToPreventModificationsOnly, IEnumerable<EstimateConnectionInfo> estimates) {
            var estimatesCollection = ConvertToCollection(estimates);
            if (estimatesCollection == null || estimatesCollection.Count == 0) {
                return new EstimateTemporaryLockResult();
            }
            var result = this.ExecuteLockStoredProcedure(lockToPreventModificationsOnly, estimatesCollection);
            return this.ComputeLockResult(estimatesCollection, result);
        }

        private IDictionary<int, Tuple<EstimateTemporaryLocker.EstimateLockStatus, Guid>> ExecuteLockStoredProcedure(bool lockToPreventModificationsOnly, ICollection<EstimateConnectionInfo> estimates) {
            // EstimateIds will be a list of distinct Estimate IDs to lock.
            // Estimate IDs already locked within a given transaction are handled as a special case to avoid redundantly locking them within the transaction.
            using (var table = new DataTable()) {
                SetupIdDataTable(table);

                var uniqueIds = new HashSet<int>();
                var result = new Dictionary<int, Tuple<EstimateTemporaryLocker.EstimateLockStatus, Guid>>();
                foreach (var estimateConnectionInfo in estimates) {
                    if (estimateConnectionInfo != null) {
                        // A mismatched database throws partway through the loop, before any
                        // procedure call, so nothing is locked by this request.
                        if (!this.estimateDBConnectionInfo.Equals(estimateConnectionInfo.DBConnectionInfo)) {
                            throw new ArgumentException(Resources.Strings.TemporarilyLockEstimatesMismatchEstimateDBMsg, nameof(estimates));
                        }
                        if (this.LockedEstimates.Contains(estimateConnectionInfo) && !result.ContainsKey(estimateConnectionInfo.Identity)) {
                            // Add this estimate to the result as IsLocked=true.  
                            // This is the special case that avoids redundant locking on Estimates that are already locked by us.
                            result.Add(estimateConnectionInfo.Identity, Tuple.Create(EstimateTemporaryLocker.EstimateLockStatus.Locked, Guid.Empty));
                        } else if (uniqueIds.Add(estimateConnectionInfo.Identity)) {
                            // For this Estimate, we have not previously locked it within the transaction. It will be included in the attempt to lock.
                            table.Rows.Add(estimateConnectionInfo.Identity);
                        }
                    }
                }

                // When every requested estimate is already held, the procedure is skipped and the
                // transaction is not created.
                if (table.Rows.Count == 0) {
                    return result;
                }
                
                this.ExecuteLockStoredProcedure(lockToPreventModificationsOnly, table, result);
                return result;
            }
        }

        /// <summary>
        /// Sends the lock state as an int, the machine name up to 255 characters and the id table.
        /// Rows come back as id, status and, for locked rows, a session Guid.
        /// </summary>
        private void ExecuteLockStoredProcedure(bool lockToPreventModificationsOnly, DataTable table, IDictionary<int, Tuple<EstimateTemporaryLocker.EstimateLockStatus, Guid>> result) {
            var crudHelper = new SqlCrudHelper(this.estimateDBConnectionInfo);
            var parameters = new DbParameter[] {
                                                crudHelper.CreateParameter("LockState", (int)(lockToPreventModificationsOnly ? EstimateLockState.LockedToPreventModification : EstimateLockState.Locked)),
                                                crudHelper.CreateParameter("LastLockedMachineName", Environment.MachineName, 255),
                                                crudHelper.CreateStructuredParameter("InputTable", table)
                                               };
            // The transaction is created here, right before the first command needs it.
            this.EnsureTransactionExists();
            using (var command = this.SetupStoredProcedureCommand("[Security].[Estimate_BulkLock_Temporarily]", parameters)) {
                using (var reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        int estimateId = reader.GetInt32(0);
                        if (result.ContainsKey(estimateId)) {
                            // This is a potential cross-transaction lock (e.g. Add in one TX and Edit in another).
                            continue;
                        }
                        int outputLockedState = reader.GetInt32(1);
                        EstimateLockStatus sessionLockStatus = (EstimateLockStatus)outputLockedState;
                        // Column 2 is read only for Locked rows. Example: status 2
                        // (NotLockedAlreadyLocked) stores Guid.Empty.
                        Guid sessionRowId = sessionLockStatus == EstimateLockStatus.Locked ? reader.GetGuid(2) : Guid.Empty;
                        result.Add(estimateId, Tuple.Create(sessionLockStatus, sessionRowId));
                    }
                }
            }
        }

        /// <summary>
        /// Classifies each non-null estimate by its Identity. Ids absent from lockingInfo fall to
        /// NotLockedDoesNotExistOrInaccessible.
        /// </summary>
        private EstimateTemporaryLockResult ComputeLockResult(ICollection<EstimateConnectionInfo> estimates, IDictionary<int, Tuple<EstimateTemporaryLocker.EstimateLockStatus, Guid>> lockingInfo) {
            var successfulEstimates = new HashSet<EstimateConnectionInfo>();
            var alreadyLockedEstimates = new HashSet<EstimateConnectionInfo>();
            var noEditRightsEstimates = new HashSet<EstimateConnectionInfo>();
            var accessFailedEstimates = new HashSet<EstimateConnectionInfo>();
            foreach (var estimate in estimates) {
                if (estimate == null) {
                    continue;
                }
                lockingInfo.TryGetValue(estimate.Identity, out Tuple<EstimateTemporaryLocker.EstimateLockStatus, Guid> lockStatus);
                var lockedState = lockStatus?.Item1 ?? EstimateTemporaryLocker.EstimateLockStatus.NotLockedDoesNotExistOrInaccessible;
                switch (lockedState) {
                    case EstimateLockStatus.Locked:
                        // ID is included in the outputTable with a TRUE state.
                        Guid sessionLockRowUniqueId = lockStatus?.Item2 ?? Guid.Empty;
                        // Estimates already held carry Guid.Empty here, so their existing
                        // SessionLockId is left unchanged.
                        if (sessionLockRowUniqueId != Guid.Empty) {
                            estimate.SessionLockId = sessionLockRowUniqueId;
                        }
                        // Only successes are recorded as held, which is what UnlockEstimates later
                        // checks against.
                        this.lockedEstimates.Add(estimate);
                        successfulEstimates.Add(estimate);
                        break;
                    case EstimateLockStatus.NotLockedAlreadyLocked:
                        // ID is included in the outputTable with a FALSE state.
                        // To signal the estimate is already locked and leave the lock of the outer sessionscope.
                        alreadyLockedEstimates.Add(estimate);
                        break;
                    case EstimateLockStatus.NotLockedNoEditRights:
                        // ID is included in the outputTable with a FALSE state.
                        // To signal the user does not have edit access to this Estimate.
                        noEditRightsEstimates.Add(estimate);
                        break;
                    case EstimateLockStatus.NotLockedDoesNotExistOrInaccessible:
                    default:
                        accessFailedEstimates.Add(estimate);
                        break;
                }
            }
            return new EstimateTemporaryLockResult(successfulEstimates, alreadyLockedEstimates, noEditRightsEstimates, accessFailedEstimates);
        }

        /// <summary>
        /// If BeginTransaction throws, the newly opened connection is disposed and the error
        /// rethrown. Otherwise the connection is reached through transaction.Connection and closed
        /// in UnlockAllEstimates.
        /// </summary>
        private void EnsureTransactionExists() {
            if (this.transaction != null) {
                return;
            }
            SqlConnection connection = this.estimateDBConnectionInfo.CreateOpenConnection();
            try {
                this.transaction = connection.BeginTransaction();
            } catch {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Requires a non-null transaction. The lock path creates it first, and the unlock path
        /// returns early without one. On success the caller owns the command; on failure it is
        /// disposed here.
        /// </summary>
        private SqlCommand SetupStoredProcedureCommand(string storedProcedureName, IEnumerable<DbParameter> parameters) {
            var result = this.estimateDBConnectionInfo.CreateCommand(this.transaction.Connection);
            try {
                result.Transaction = this.transaction;
                result.CommandType = CommandType.StoredProcedure;
                result.CommandText = storedProcedureName;

                SqlCrudHelper.AddParameters(result, parameters);
                return result;
            } catch {
                result.Dispose();
                throw;
            }
        }
    }
}
