/*
 * Keeps a process-wide record of connections (SQL instances, databases and estimates) that have
 * already passed validation, so repeat checks do not go back to the server. Validate dispatches on
 * the runtime type to ValidateEstimate, ValidateDB or ValidateInstance. Each of these returns
 * early when its key is already cached and adds the key only after the server read and the support
 * check succeed, so a failure leaves nothing cached. Estimate validation first validates its
 * database and resolves a missing identity. Remove and RemoveDBConnectionInfoFromCache evict
 * entries, and AddValidated marks a connection as validated without checking it. All three
 * dictionaries use normalized, upper-case keys built by CreateKey.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text;
using Sage.Database.SqlClient;
using ResStrings = DorriVia.Resources.Strings;

namespace DorriVia.Data
{
    /// <summary>
    ///   Provides a cache for validated connection information schemas.
    /// </summary>
    public static class ValidationCache
    {
        /// <summary>
        /// Used as a thread-safe set of instance keys; the stored value is always true.
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> InstanceInfoCache =
            new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Database keys include the connection's type name, so estimate, standard and address book
        /// connections to the same database are separate entries.
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> DatabaseInfoCache =
            new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Estimate keys combine the instance, the database and the numeric identity.
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> EstimateInfoCache =
            new ConcurrentDictionary<string, bool>();

        /// <summary>
        ///   Validates the specified <paramref name = "connectionInfo" />.
        /// </summary>
        /// <param name = "connectionInfo"><see cref = "ConnectionInfo" /> to validate and add to
        ///   the validation cache if validation is successful.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="connectionInfo"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="connectionInfo"/> is not valid.</exception>
        /// <exception cref="EstimatingVersionException">Estimating software version is not supported.</exception>
        /// <exception cref = "ArgumentException"><paramref name = "connectionInfo" /> is of a type
        ///   that cannot be validated by <see cref = "ValidationCache" />.</exception>
        /// <exception cref = "EstimateNotFoundException">Estimate specified by <paramref name = "connectionInfo" />
        ///   does not exist.</exception>
        public static void Validate(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (!connectionInfo.IsValid)
            {
                throw new ArgumentException(ResStrings.ConnectionInfoNotValidExceptionMsg, "connectionInfo");
            }

            // Estimate connections are tested first; any type not matched by the three checks is
            // rejected.
            var estimateInfo = connectionInfo as EstimateConnectionInfo;
            if (estimateInfo != null)
            {
                ValidateEstimate(estimateInfo);
                return;
            }

            var dbInfo = connectionInfo as DBConnectionInfo;
            if (dbInfo != null)
            {
                ValidateDB(dbInfo);
                return;
            }

            var instanceInfo = connectionInfo as InstanceConnectionInfo;
            if (instanceInfo != null)
            {
                ValidateInstance(instanceInfo);
                return;
            }

            throw CreateUnknownConnectionInfoException("connectionInfo");
        }

        /// <summary>
        ///   Removes the specified <paramref name = "connectionInfo" /> from the validation cache,
        ///   regardless of whether it exists in the cache.
        /// </summary>
        /// <param name = "connectionInfo"><see cref = "ConnectionInfo" /> to remove
        ///   from the validation cache (whether it exists in the cache or not).</param>
        public static void Remove(ConnectionInfo connectionInfo)
        {
            // Null or invalid--not cached, nothing to do.
            if (connectionInfo == null || !connectionInfo.IsValid)
            {
                return;
            }

            bool result;
            if (connectionInfo is EstimateConnectionInfo)
            {
                string key = CreateKey(connectionInfo);
                // TryRemove on a key that is not present simply returns false, which is ignored.
                EstimateInfoCache.TryRemove(key, out result);
                return;
            }

            var dbInfo = connectionInfo as DBConnectionInfo;
            if (dbInfo != null)
            {
                // Evicts the keys for all three database connection types with this instance and
                // name, not only the type that was passed in.
                RemoveDBConnectionInfoFromCache(dbInfo.InstanceConnectionInfo, dbInfo.Name);
                return;
            }

            if (connectionInfo is InstanceConnectionInfo)
            {
                string key = CreateKey(connectionInfo);
                InstanceInfoCache.TryRemove(key, out result);
            }
        }

        internal static void RemoveDBConnectionInfoFromCache(InstanceConnectionInfo connectionInfo, string databaseName)
        {
            // Estimate, Standard, and AddressBook databases should be the only ones
            // cached, so always remove them even though connection may not exist within them.
            var dbConnectionInfos = new DBConnectionInfo[]
            {
                new EstimateDBConnectionInfo(connectionInfo, databaseName),
                new StandardDBConnectionInfo(connectionInfo, databaseName),
                new AddressBookDBConnectionInfo(connectionInfo, databaseName),
            };

            // Each throwaway connection exists only so CreateKey can produce its type-specific
            // key.
            foreach (string key in dbConnectionInfos.Select(CreateKey))
            {
                bool result;
                DatabaseInfoCache.TryRemove(key, out result);
            }
        }

        internal static void ValidateInstance(InstanceConnectionInfo connectionInfo)
        {
            string key = CreateKey(connectionInfo);
            // A cache hit skips the server read entirely.
            if (InstanceInfoCache.ContainsKey(key))
            {
                return;
            }

            var instanceService = new InstanceService(connectionInfo);
            InstanceInfo instanceInfo = instanceService.ReadInstanceInfo();
            // Throws if the instance is not supported, so the key below is never added for it.
            instanceInfo.VerifySupported();

            // Concurrent callers may both do the read; TryAdd simply ignores the second add.
            InstanceInfoCache.TryAdd(key, true);
        }

        internal static void ValidateDB(DBConnectionInfo connectionInfo)
        {
            string key = CreateKey(connectionInfo);
            if (DatabaseInfoCache.ContainsKey(key))
            {
                return;
            }

            var dbService = new DBService(connectionInfo.InstanceConnectionInfo);
            DBInfo dbInfo = dbService.ReadDBInfo(connectionInfo.Name);
            // The concrete connection type is passed so that support is checked for that kind of
            // database.
            dbInfo.VerifySupported(connectionInfo.GetType());

            DatabaseInfoCache.TryAdd(key, true);
        }

        internal static void ValidateEstimate(EstimateConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (!connectionInfo.IsValid)
            {
                throw new ArgumentException(ResStrings.ConnectionInfoNotValidExceptionMsg, "connectionInfo");
            }

            // Goes through Validate, which repeats the null and validity checks and then caches
            // the database before the estimate itself is touched.
            Validate(connectionInfo.DBConnectionInfo);
            // This must run before CreateKey, because the key uses Identity, and this call may
            // fill Identity in.
            EnsureValidEstimateId(connectionInfo);

            string key = CreateKey(connectionInfo);
            if (EstimateInfoCache.ContainsKey(key))
            {
                return;
            }

            var estimateDBService = new EstimateDBService(connectionInfo.DBConnectionInfo);
            // A null result means no estimate with this identity exists in the database.
            EstimateInfo estimateInfo = estimateDBService.ReadEstimateInfoInternal(connectionInfo.Identity);
            if (estimateInfo == null)
            {
                throw CreateEstimateNotFoundException(connectionInfo, null);
            }

            EstimateInfoCache.TryAdd(key, true);
        }

        /// <summary>Whether the connection is already in the cache of its kind.</summary>
        internal static bool IsValidated(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null || !connectionInfo.IsValid)
            {
                return false;
            }

            string key = CreateKey(connectionInfo);
            // Any type other than an instance or a database connection is looked up in the
            // estimate cache.
            return connectionInfo is InstanceConnectionInfo ? InstanceInfoCache.ContainsKey(key)
                : connectionInfo is DBConnectionInfo ? DatabaseInfoCache.ContainsKey(key)
                : EstimateInfoCache.ContainsKey(key);
        }

        internal static bool AreValidated(System.Collections.Generic.IEnumerable<ConnectionInfo> connectionInfos)
        {
            // Returns true for an empty sequence.
            return connectionInfos.All(IsValidated);
        }

        internal static void AddValidated(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (!connectionInfo.IsValid)
            {
                throw new ArgumentException(ResStrings.ConnectionInfoNotValidExceptionMsg, "connectionInfo");
            }

            string key = CreateKey(connectionInfo);

            var instanceConnectionInfo = connectionInfo as InstanceConnectionInfo;
            if (instanceConnectionInfo != null)
            {
                // Adds the key without contacting the server; any type that is not one of the
                // three kinds is ignored without an error.
                InstanceInfoCache.TryAdd(key, true);
                return;
            }

            var dbConnectionInfo = connectionInfo as DBConnectionInfo;
            if (dbConnectionInfo != null)
            {
                DatabaseInfoCache.TryAdd(key, true);
                return;
            }

            var estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
            if (estimateConnectionInfo != null)
            {
                EstimateInfoCache.TryAdd(key, true);
            }
        }

        internal static Exception CreateEstimateNotFoundException(EstimateConnectionInfo connectionInfo,
            EstimateInfo estimateInfo)
        {
            // Picks the first usable identifier: the connection name, then the estimate's name,
            // then the Guid Id when it is not empty, and last the numeric identity. For example,
            // with no names, an empty Id and Identity 42, the identifier is "Identity=42".
            string identifier = !string.IsNullOrEmpty(connectionInfo.Name)
                ? connectionInfo.Name
                : !string.IsNullOrEmpty(estimateInfo?.Name)
                    ? string.Format(CultureInfo.InvariantCulture, "Name='{0}'", estimateInfo.Name)
                    : connectionInfo.Id != Guid.Empty
                        ? "Id=" + connectionInfo.Id
                        : "Identity=" + connectionInfo.Identity.ToString(CultureInfo.InvariantCulture);

            // Uses the "invalid" wording only when an estimate was found but is flagged invalid.
            string message = (estimateInfo != null) && estimateInfo.Invalid
                ? ResStrings.EstimateNotFoundInvalidExceptionMsg
                : ResStrings.EstimateNotFoundExceptionMsg;

            string exceptionMessage = string.Format(CultureInfo.CurrentCulture, message, identifier,
                connectionInfo.DBConnectionInfo.Name);

            return new EstimateNotFoundException(connectionInfo, exceptionMessage);
        }

        private static string CreateKey(ConnectionInfo connectionInfo)
        {
            var estimateconnectionInfo = connectionInfo as EstimateConnectionInfo;
            if (estimateconnectionInfo != null)
            {
                // Unlike the instance key, this uses the instance name as given, without
                // normalization; CreateKey upper-cases it anyway.
                string instance = estimateconnectionInfo.DBConnectionInfo.InstanceConnectionInfo.Name;
                string identity = estimateconnectionInfo.Identity.ToString(CultureInfo.InvariantCulture);

                return CreateKey(instance, estimateconnectionInfo.DBConnectionInfo.Name, identity);
            }

            var dbConnectionInfo = connectionInfo as DBConnectionInfo;
            if (dbConnectionInfo != null)
            {
                // For example, StandardDBConnectionInfo on instance "srv" with database "Est"
                // gives the key "STANDARDDBCONNECTIONINFO|SRV|EST".
                string instance = dbConnectionInfo.InstanceConnectionInfo.Name.ToUpperInvariant();
                return CreateKey(connectionInfo.GetType().Name, instance, dbConnectionInfo.Name);
            }

            var instanceConnectionInfo = connectionInfo as InstanceConnectionInfo;
            if (instanceConnectionInfo != null)
            {
                var serverInstance = new SqlServerInstanceInfo(instanceConnectionInfo.Name);
                // Normalizes the server instance name before upper-casing, so different spellings
                // of the same instance name map to one key.
                string instance = serverInstance.Normalize(true);
                return CreateKey(instance.ToUpperInvariant());
            }

            throw CreateUnknownConnectionInfoException("connectionInfo");
        }

        private static string CreateKey(params string[] values)
        {
            var sb = new StringBuilder();
            // Upper-cases every part, so keys ignore case; a null part would throw here.
            foreach (string key in values.Select(x => @x.ToUpperInvariant()))
            {
                sb.Append(key + "|");
            }

            // Removes the trailing separator; every caller passes at least one value, because an
            // empty array would make the length negative and throw.
            sb.Length -= "|".Length;

            return sb.ToString();
        }

        private static Exception CreateUnknownConnectionInfoException(string parameterName)
        {
            return new ArgumentException(ResStrings.UnknownConnectionInfoTypeExceptionMsg, parameterName);
        }

        /// <summary>
        /// A positive Identity is taken as already resolved; otherwise the estimate is looked up by
        /// its Guid Id and its identity is written back into the caller's connection object.
        /// </summary>
        private static void EnsureValidEstimateId(EstimateConnectionInfo connectionInfo)
        {
            // If already valid, nothing to do.
            if (connectionInfo.Identity > 0)
            {
                return;
            }

            using (var factory = connectionInfo.CreateServiceStrategyFactory())
            {
                var service = factory.CreateEstimateDBServiceStrategy(connectionInfo.DBConnectionInfo, null);
                EstimateInfo estimateInfo = service.ReadEstimateInfo(connectionInfo.Id);
                if (estimateInfo == null)
                {
                    throw CreateEstimateNotFoundException(connectionInfo, null);
                }

                // Changes the passed connection, so callers see the resolved identity after
                // validation.
                connectionInfo.Identity = estimateInfo.ConnectionInfo.Identity;
            }
        }
    }
}
