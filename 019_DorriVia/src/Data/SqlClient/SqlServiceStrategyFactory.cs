/*
 * Builds each service's SQL Server strategy and passes itself to every strategy except the DB
 * strategy, so those strategies share the per-database connections it keeps. Connections are
 * stored by connection string, compared without regard to case. GetOrCreateOpenConnection opens a
 * connection on first use and marks it owned. AddReplaceConnection lets a caller install its own
 * connection and transaction, and this factory never closes those. Disposing closes only the owned
 * connections, and after that GetOrCreateOpenConnection refuses to open new ones.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Creates the SQL Server strategy of each service, and keeps one open connection (and the
    /// transaction in progress, if any) per database for the strategies it created. Connections
    /// it opened are closed when it is disposed; connections handed to it are left open.
    /// </summary>
    internal sealed class SqlServiceStrategyFactory : IServiceStrategyFactory
    {
        /// <summary>
        /// Keyed by connection string, ignoring case. Two connection infos whose strings differ
        /// only in letter case, such as "Database=X" and "database=x", therefore share one
        /// connection and one transaction.
        /// </summary>
        private readonly Dictionary<string, Entry> connections = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Set once by Dispose. Only GetOrCreateOpenConnection checks it, and it then throws
        /// ObjectDisposedException.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Returns the kept connection for the database and opens and records one on first use. A
        /// connection opened here has no transaction and is owned, so Dispose or a later
        /// replacement closes it.
        /// </summary>
        internal SqlConnection GetOrCreateOpenConnection(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null) throw new ArgumentNullException(nameof(connectionInfo));
            if (disposed) throw new ObjectDisposedException(GetType().Name);
            string key = connectionInfo.ConnectionString;
            if (!connections.TryGetValue(key, out Entry entry))
            {
                entry = new Entry { Connection = connectionInfo.CreateOpenConnection(), IsOwned = true };
                connections.Add(key, entry);
            }
            return entry.Connection;
        }

        /// <summary>
        /// Returns the transaction installed by AddReplaceConnection for this database. It returns
        /// null when there is no entry or when the connection was opened by
        /// GetOrCreateOpenConnection.
        /// </summary>
        internal SqlTransaction GetTransaction(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null) throw new ArgumentNullException(nameof(connectionInfo));
            return connections.TryGetValue(connectionInfo.ConnectionString, out Entry entry) ? entry.Transaction : null;
        }

        /// <summary>
        /// Makes the strategies use the given connection and transaction for the database; a null
        /// connection forgets the one kept for it.
        /// </summary>
        internal void AddReplaceConnection(ConnectionInfo connectionInfo, SqlConnection connection, SqlTransaction transaction)
        {
            if (connectionInfo == null) throw new ArgumentNullException(nameof(connectionInfo));
            string key = connectionInfo.ConnectionString;
            // The old connection is disposed only when this factory opened it and the caller is
            // not handing the same object back; a connection the caller supplied is left open.
            if (connections.TryGetValue(key, out Entry old) && old.IsOwned && !ReferenceEquals(old.Connection, connection))
            {
                old.Connection.Dispose();
            }
            // Removing first lets the Add below run without a duplicate-key error. If the caller
            // passes back the factory's own connection, it stays open but is now marked not owned,
            // so Dispose no longer closes it.
            connections.Remove(key);
            // A null connection leaves the database with no entry, so the next
            // GetOrCreateOpenConnection opens a fresh owned one.
            if (connection != null)
            {
                // Connections from a caller are always recorded as not owned, together with
                // whatever transaction came with them, which may be null.
                connections.Add(key, new Entry { Connection = connection, Transaction = transaction, IsOwned = false });
            }
        }

        public void Dispose()
        {
            // A second call does nothing.
            if (disposed)
                return;
            disposed = true;
            foreach (Entry entry in connections.Values)
            {
                // Connections handed in through AddReplaceConnection stay open; only the
                // connections this factory opened are disposed.
                if (entry.IsOwned)
                    entry.Connection.Dispose();
            }
            // Once the map is cleared, GetTransaction returns null for every database.
            connections.Clear();
        }

        /// <summary>
        /// Each creator passes this factory to the new strategy, so its database calls can share
        /// the connections kept here. The creators differ in the connection info type they accept
        /// and in whether they take read options and a read cache.
        /// </summary>
        public IAddressBookDBServiceStrategy CreateAddressBookDBServiceStrategy(AddressBookDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlAddressBookDBServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IAlternateServiceStrategy CreateAlternateServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlAlternateServiceStrategy(this, connectionInfo, readOptions, readCache);

        /// <summary>
        /// The branch, instance and layout strategies get the factory and the connection info only.
        /// </summary>
        public IBranchServiceStrategy CreateBranchServiceStrategy(EstimateDBConnectionInfo connectionInfo)
            => new SqlBranchServiceStrategy(this, connectionInfo);

        public ICityCostIndexServiceStrategy CreateCityCostIndexServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlCityCostIndexServiceStrategy(this, connectionInfo, readOptions, readCache);

        public ICrewServiceStrategy CreateCrewServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlCrewServiceStrategy(this, connectionInfo, readOptions, readCache);

        /// <summary>
        /// This strategy is the only one not given this factory.
        /// </summary>
        public IDBServiceStrategy CreateDBServiceStrategy(InstanceConnectionInfo connectionInfo)
            => new SqlDBServiceStrategy(connectionInfo);

        public IEstimateAssemblyServiceStrategy CreateEstimateAssemblyServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlEstimateAssemblyServiceStrategy(this, connectionInfo, readOptions, readCache);

        /// <summary>
        /// Takes read options but no read cache.
        /// </summary>
        public IEstimateDBServiceStrategy CreateEstimateDBServiceStrategy(EstimateDBConnectionInfo connectionInfo, EntityReadOptions readOptions)
            => new SqlEstimateDBServiceStrategy(this, connectionInfo, readOptions);

        public IEstimateItemServiceStrategy CreateEstimateItemServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlEstimateItemServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IEstimateServiceStrategy CreateEstimateServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlEstimateServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IFormulaServiceStrategy CreateFormulaServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlFormulaServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IInstanceServiceStrategy CreateInstanceServiceStrategy(InstanceConnectionInfo connectionInfo)
            => new SqlInstanceServiceStrategy(this, connectionInfo);

        public ILayoutServiceStrategy CreateLayoutServiceStrategy(EstimateDBConnectionInfo connectionInfo)
            => new SqlLayoutServiceStrategy(this, connectionInfo);

        public ILocationServiceStrategy CreateLocationServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlLocationServiceStrategy(this, connectionInfo, readOptions, readCache);

        /// <summary>
        /// Models live in estimates and in Standard DBs; one strategy serves both.
        /// </summary>
        public IModelServiceStrategy CreateModelServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
        {
            // Only estimate and Standard DB connection infos are accepted; any other type, and
            // also null, throws ArgumentException.
            if (connectionInfo is EstimateConnectionInfo || connectionInfo is StandardDBConnectionInfo)
                return new SqlModelServiceStrategy(this, connectionInfo, readOptions, readCache);
            throw new ArgumentException(DorriVia.Resources.Strings.ConnectionInfoNotValidExceptionMsg, nameof(connectionInfo));
        }

        public IPhaseServiceStrategy CreatePhaseServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlPhaseServiceStrategy(this, connectionInfo, readOptions, readCache);

        public ISecurityServiceStrategy CreateSecurityServiceStrategy(EstimateDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlSecurityServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IStandardDBAssemblyServiceStrategy CreateStandardDBAssemblyServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlStandardDBAssemblyServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IStandardDBItemServiceStrategy CreateStandardDBItemServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlStandardDBItemServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IStandardDBLinkServiceStrategy CreateStandardDBLinkServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlStandardDBLinkServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IStandardDBServiceStrategy CreateStandardDBServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlStandardDBServiceStrategy(this, connectionInfo, readOptions, readCache);

        public ISubcategoryServiceStrategy CreateSubcategoryServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlSubcategoryServiceStrategy(this, connectionInfo, readOptions, readCache);

        public ISubcontractorServiceStrategy CreateSubcontractorServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlSubcontractorServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IUnitServiceStrategy CreateUnitServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlUnitServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IWbsServiceStrategy CreateWbsServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlWbsServiceStrategy(this, connectionInfo, readOptions, readCache);

        public IXmlValueServiceStrategy CreateXmlValueServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            => new SqlXmlValueServiceStrategy(this, connectionInfo, readOptions, readCache);

        /// <summary>
        /// One kept database connection and its transaction. The transaction is null unless a
        /// caller installed one. IsOwned is true only for connections GetOrCreateOpenConnection
        /// opened, and those are the only ones this factory disposes.
        /// </summary>
        private sealed class Entry
        {
            internal SqlConnection Connection;
            internal SqlTransaction Transaction;
            internal bool IsOwned;
        }
    }
}
