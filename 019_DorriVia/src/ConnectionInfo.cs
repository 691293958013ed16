using System.Data.SqlClient;
using DorriVia.Data;

namespace DorriVia
{
    /// <summary>
    /// This is the base class for containing a connection to a DorriVia database.
    /// </summary>
    public abstract class ConnectionInfo
    {
        /// <summary>
        /// Determines if this ConnectionInfo has all the required parameters to open a connection
        /// </summary>
        public abstract bool IsValid { get; }

        /// <summary>
        /// Gets the connection string associated with this ConnectionInfo.
        /// </summary>
        internal abstract string ConnectionString { get; }

        /// <summary>
        /// Create a SqlCommand, using this ConnectionInfo
        /// </summary>
        internal abstract SqlCommand CreateCommand(SqlConnection connection);

        /// <summary>
        /// Create a SqlParameter, using this ConnectionInfo
        /// </summary>
        internal abstract SqlParameter CreateParameter();

        /// <summary>
        /// Create a SqlConnection to a Estimating database, using this ConnectionInfo
        /// </summary>
        internal abstract SqlConnection CreateOpenConnection();

        /// <summary>
        /// Create a IServiceStrategyFactory, using this ConnectionInfo
        /// </summary>
        internal abstract IServiceStrategyFactory CreateServiceStrategyFactory();

        /// <summary>
        /// Create a ConnectionInfo object and fill in the relevant properites.
        /// </summary>
        protected abstract ConnectionInfo ShallowClone();

        /// <summary>
        /// Creates a new ConnectionInfo object and copy all the values of this connection info
        /// to that new object.
        /// </summary>
        protected abstract ConnectionInfo DeepClone();

        /// <summary>
        /// A custom-generated equals operator for comparing two ConnectionInfo objects. The object
        /// parameter must be explicitly cast to the appropriate type (InstanceConnectionInfo, DBConnectionInfo, or EstimateConnectionInfo)
        /// </summary>
        protected abstract bool EqualsInternal(object value);

        /// <summary>
        /// A custom-generated hashcode generator for the ConnectionInfo object.
        /// </summary>
        protected abstract int GetHashCodeInternal();

        /// <summary>
        /// The internal constructor keeps every derived kind inside this assembly.
        /// </summary>
        internal ConnectionInfo() { }

        public static bool operator ==(ConnectionInfo left, ConnectionInfo right)
        {
            // Two nulls are equal and a null left side never equals a non-null right. Otherwise
            // the derived EqualsInternal decides, so it must accept null and objects of other
            // types.
            if (left is null)
                return right is null;
            else
                return left.Equals(right);
        }

        public static bool operator !=(ConnectionInfo left, ConnectionInfo right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return EqualsInternal(obj);
        }

        public override int GetHashCode()
        {
            // Must agree with EqualsInternal: connection infos that compare equal need equal hash
            // codes.
            return GetHashCodeInternal();
        }

        /// <summary>
        /// Creates a new ConnectionInfo object with the same type of this ConnectionInfo (Base-only, Instance, Estimate)
        /// and connection properies.
        /// </summary>
        /// <returns>The same type of connection info as the original, with a unique object identifier.</returns>
        public ConnectionInfo ShallowCopy()
        {
            return ShallowClone();
        }

        /// <summary>
        /// Creates a new ConnectionInfo object with the same type of this ConnectionInfo (Base-only, Instance, Estimate) and
        /// connection properties.
        /// </summary>
        /// <returns>The same type of connection info as the original, with a unique object identifier.</returns>
        public ConnectionInfo DeepCopy()
        {
            return DeepClone();
        }

        internal static string ConvertToSerializableConnectionString(ConnectionInfo connectionInfo)
        {
            var instanceConnectionInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionInfo);
            var dbConnectionInfo = ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo);

            // Encryption and certificate trust default to true when no instance is found. The
            // other fields stay null so that reading the text back applies its own defaults.
            var connectionStringInfo = new ConnectionStringInfo()
            {
                Encrypt = instanceConnectionInfo?.Encrypt ?? true,
                TrustServerCertificate = instanceConnectionInfo?.TrustServerCertificate ?? true,

                InstanceName = instanceConnectionInfo?.Name,
                DatabaseName = dbConnectionInfo?.Name,
                EstimateSessionLockId = (connectionInfo as EstimateConnectionInfo)?.SessionLockId,
                EstimateIdentity = (connectionInfo as EstimateConnectionInfo)?.Identity,
                EstimateName = (connectionInfo as EstimateConnectionInfo)?.Name,

                IntegratedSecurity = instanceConnectionInfo?.IntegratedSecurity,
                UserId = instanceConnectionInfo?.UserName,
                EncryptedPassword = instanceConnectionInfo?.EncryptedPassword,
                DBKind = dbConnectionInfo == null ? EstimatingDBKind.Undefined : ConnectionInfoNavigator.GetDatabaseType(dbConnectionInfo),
                ConnectionTimeoutInSeconds = instanceConnectionInfo?.ConnectionTimeoutSeconds,
                CommandTimeoutInSeconds = instanceConnectionInfo?.CommandTimeoutSeconds,
                Pooling = instanceConnectionInfo?.Pooling,
            };

            return ConnectionStringInfo.ConvertToSerializableConnectionString(connectionStringInfo);
        }

        internal static ConnectionInfo ConvertFromSerializableConnectionString(string serializableConnectionString)
        {
            ConnectionStringInfo connectionStringInfo = ConnectionStringInfo.ConvertFromSerializableConnectionString(serializableConnectionString);

            // Absent values get defaults here: integrated security on, pooling on, and the
            // settings default timeouts. A string written without an instance therefore reads back
            // as an integrated-security instance.
            var instance = new InstanceConnectionInfo(
                connectionStringInfo.InstanceName)
            {
                Encrypt = connectionStringInfo.Encrypt,
                TrustServerCertificate = connectionStringInfo.TrustServerCertificate,
                IntegratedSecurity = connectionStringInfo.IntegratedSecurity ?? true,
                UserName = connectionStringInfo.UserId,
                EncryptedPassword = connectionStringInfo.EncryptedPassword,
                ConnectionTimeoutSeconds = connectionStringInfo.ConnectionTimeoutInSeconds ?? InstanceConnectionInfo.SettingsDefaultConnectionTimeout,
                CommandTimeoutSeconds = connectionStringInfo.CommandTimeoutInSeconds ?? InstanceConnectionInfo.SettingsDefaultCommandTimeout,
                Pooling = connectionStringInfo.Pooling ?? true
            };

            EstimatingDBKind databaseType = connectionStringInfo.DBKind ?? EstimatingDBKind.Undefined;

            // Only a kind of zero or one of the four listed kinds rebuilds a database-level
            // connection. Any other stored kind falls through and yields just the instance,
            // discarding the database and estimate fields.
            if (databaseType == 0 ||
                databaseType == EstimatingDBKind.Estimate ||
                databaseType == EstimatingDBKind.AddressBook ||
                databaseType == EstimatingDBKind.ReportDesign ||
                databaseType == EstimatingDBKind.ExternalReport)
            {
                // A missing database name is passed on as an empty string rather than null.
                string databaseName = connectionStringInfo.DatabaseName ?? string.Empty;

                DBConnectionInfo dbInfo = DBConnectionInfo.CreateFromKind(instance, databaseType, databaseName);

                if (dbInfo is EstimateDBConnectionInfo estimateDBInfo)
                {
                    int estimateIdentity = connectionStringInfo.EstimateIdentity ?? 0;

                    // An estimate connection is rebuilt only for an identity above zero. A missing
                    // or non-positive identity returns the database-level info, and the stored
                    // estimate name and session lock id are dropped.
                    if (estimateIdentity > 0)
                    {
                        return new EstimateConnectionInfo(estimateDBInfo)
                        {
                            Identity = estimateIdentity,
                            Name = connectionStringInfo.EstimateName,
                            SessionLockId = connectionStringInfo.EstimateSessionLockId ?? System.Guid.Empty,
                        };
                    }
                }

                return dbInfo;
            }

            return instance;
        }
    }
}
