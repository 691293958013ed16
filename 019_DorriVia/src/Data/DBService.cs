using Sage;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using DorriVia.Database;
using DorriVia.Licensing.Internal;
using EstimatingDatabase = DorriVia.Database;

namespace DorriVia.Data
{
    /// <summary>Provides access to the Estimating databases.</summary>
    /// <remarks>
    /// <para>
    /// <b>DBService</b> instances can be acquired using the <see cref="EstimatingData.DatabaseService"/>
    /// property. An instance of this class provides access to the databases on a particular database server instance.
    /// </para>
    /// <para>
    /// All calls to <b>DBService</b> methods require a connection to a database server instance. Any special
    /// requirements that an application may have when connecting to a server instance can be specified using the
    /// <see cref="EstimatingData.EnsureEarlierVersion"/> and <see cref="EstimatingData.StorageLocation"/> properties. For
    /// more information, see the <see cref="EstimatingData.DatabaseService"/> property.
    /// </para>
    /// </remarks>
    public sealed class DBService
    {
        #region Public Methods

        /// <summary>Initializes a new instance of the DBService class.</summary>
        /// <param name="connectionInfo">Specifies the database server instance to which this service will connect.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="connectionInfo"/> is null.</exception>
        public DBService(InstanceConnectionInfo connectionInfo)
        {
            // Validation runs before the value is stored, so every method below can rely on a
            // non-null ConnectionInfo.
            ValidationCache.Validate(connectionInfo);
            ConnectionInfo = connectionInfo;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Specifies a string collection holding case-insensitive names of SQL system databases (currently master, tempdb,
        /// model, msdb).
        /// </summary>
        public static ISet<string> SystemDBNames
        {
            // A new set is built on every read, so a caller that adds or removes names changes
            // only its own copy. Lookups ignore case, so "MASTER" and "Master" both match
            // "master".
            get { return new HashSet<string> { "master", "tempdb", "model", "msdb" }.ToHashSet(StringComparer.OrdinalIgnoreCase); }
        }

        #endregion

        #region Static Internal Methods

        internal static void PropagateSecurity(DBConnectionInfo connectionInfo, string estimateDBName)
        {
            // With no estimate database named, null or empty, there is nothing to grant access to,
            // so this is a no-op.
            if (String.IsNullOrEmpty(estimateDBName)) return;

            bool isAB = (connectionInfo is AddressBookDBConnectionInfo);
            bool isSt = (connectionInfo is StandardDBConnectionInfo);

            // Only Address Book and Standard databases carry permissions into an estimate
            // database. Any other kind returns silently rather than throwing.
            if (!isAB && !isSt) return;
            
            EstimateDBConnectionInfo estimateDBInfo = new EstimateDBConnectionInfo(connectionInfo.InstanceConnectionInfo, estimateDBName);

            // The connection is opened on the estimate database, and the source database name is
            // passed in, so the grants are made inside the estimate database.
            using (SqlConnection connection = estimateDBInfo.CreateOpenConnection())
            {
                if (isAB)
                {
                    SqlUtilities.PropagateAddressBookDBOnlyPermissions(connection, connectionInfo.Name);
                }
                else
                {
                    SqlUtilities.PropagateStandardDBOnlyPermissions(connection, connectionInfo.Name);
                }
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Every strategy call in this class targets this server instance. It is set only in the
        /// constructor.
        /// </summary>
        internal InstanceConnectionInfo ConnectionInfo { get; }

        #endregion

        #region Public Methods

        /// <summary>Creates a Standard database.</summary>
        /// <param name="databaseName">A string representing the name of the database.</param>
        /// <param name="estimateDBName">An optional string representing the name of the estimate database to which access is to be propagated.</param>
        /// <returns>An object holding information on the connection to the newly created database.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="databaseName"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="databaseName"/> is an empty string or contains only white space.</exception>
        /// <exception cref="DBServiceException">An error occurred while creating the database.</exception>
        public StandardDBConnectionInfo CreateStandardDB(string databaseName, string estimateDBName)
        {
            // Validation of databaseName happens in the overload it forwards to, so a null or
            // blank name throws there.
            StandardDBCreationInfo creationInfo = new StandardDBCreationInfo(databaseName) { EstimateDBName = estimateDBName };
            return CreateStandardDB(creationInfo);
        }

        /// <summary>Creates a Standard database.</summary>
        /// <param name="creationInfo">A <see cref="StandardDBCreationInfo"/> object containing property values to use in creating the database.</param>
        /// <returns>An object holding information on the connection to the newly created database.</returns>
        /// <remarks>
        /// The <b>StandardDBCreationInfo</b> class provides several properties that can be used to specify initial values
        /// for the database. For more information, see <see cref="StandardDBCreationInfo"/>.
        /// </remarks>
        /// <example>The following example demonstrates how to use this method.
        /// <code language="cs">
        /// DBService service = EstimatingData.DatabaseService;
        /// string databaseName = "DesignInc";
        /// 
        /// StandardDBCatalogValue selectedCatalog = StandardDBCatalogValue.DesignAll;
        /// string desc = "Created " + DateTime.Now.ToString("f");
        /// 
        /// var creationInfo = new StandardDBCreationInfo(databaseName, selectedCatalog, desc);
        /// creationInfo.DivisionDescriptions = new[] {"Concrete", "Drywall", "Wood"};
        /// creationInfo.ProjectTypeDescriptions = new[] { "Bridge", "Highway", "Marina" };
        /// 
        /// StandardDBConnectionInfo connectionInfo = service.CreateStandardDB(creationInfo);
        /// if (!connectionInfo.Exists())
        ///     throw new InvalidOperationException(String.Format("Could not create {0}.", connectionInfo.DisplayName));
        /// Console.WriteLine(@"Created ""{0}"" successfully.", connectionInfo.DisplayName);
        /// 
        /// // Activate the database
        /// connectionInfo.Activate();
        /// </code>
        /// </example>
        public StandardDBConnectionInfo CreateStandardDB(StandardDBCreationInfo creationInfo)
        {
            if (creationInfo == null) throw new ArgumentNullException(nameof(creationInfo));
            creationInfo.Validate();

            using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                // The empty database is created outside the try block, so a failure here leaves
                // nothing to clean up, and the catch below only ever deletes a database that this
                // call has just created.
                factory.CreateDBServiceStrategy(ConnectionInfo).CreateEmptyDB(creationInfo.DBName, EstimatingDBKind.Standard, creationInfo.EstimateDBName);

                // The connection info, read options and caches are built for the new database name
                // only after CreateEmptyDB has returned, so they always refer to a database that
                // now exists.
                var connectionInfo = new StandardDBConnectionInfo(ConnectionInfo, creationInfo.DBName);
                var options = new EntityReadOptions();
                var caches = new EntityReadCacheSet(connectionInfo, options);

                try
                {
                    IStandardDBServiceStrategy strategy = factory.CreateStandardDBServiceStrategy(connectionInfo, options, caches);
                    // Entities are built through the same factory that made the strategy, so both
                    // share the factory's connection settings.
                    IList<Entity> entities = creationInfo.GetEntities(factory);
                    strategy.WriteEntities(entities);

                    // We can't activate the new database until all entities have been inserted into it.
                    if (creationInfo.ConstructInfo != null) ActivateDB(connectionInfo);

                    // The new database is added to the validation cache only after its entities
                    // are written and any activation has finished, so a half-built database is
                    // never cached.
                    ValidationCache.AddValidated(connectionInfo);
                    return connectionInfo;
                }
                catch (Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
                {
                    // Delete the newly created database.
                    DeleteDBNoThrow(creationInfo.DBName);
                    // The bare rethrow keeps the original exception and its stack trace, so the
                    // caller sees what went wrong in creation rather than anything from the
                    // cleanup attempt.
                    throw;
                }
            }
        }

        /// <summary>Creates an Address Book database.</summary>
        /// <param name="databaseName">A string representing the name of the database.</param>
        /// <param name="estimateDBName">An optional string representing the name of the estimate database to which access is to be propagated.</param>
        /// <returns>An object holding information on the connection to the newly created database.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="databaseName"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="databaseName"/> is an empty string or contains only white space.</exception>
        /// <exception cref="DBServiceException">An error occurred while creating the database.</exception>
        public AddressBookDBConnectionInfo CreateAddressBookDB(string databaseName, string estimateDBName)
        {
            // Validation of databaseName happens in the overload it forwards to.
            AddressBookDBCreationInfo creationInfo = new AddressBookDBCreationInfo(databaseName) { EstimateDBName = estimateDBName };
            return CreateAddressBookDB(creationInfo);
        }

        /// <summary>Creates an Address Book database.</summary>
        /// <param name="creationInfo">An <see cref="AddressBookDBCreationInfo"/> object containing property values to use in creating the database.</param>
        /// <returns>An object holding information on the connection to the newly created database.</returns>
        /// <remarks>
        /// The <b>AddressBookDBCreationInfo</b> class provides several properties that can be used to specify initial values
        /// for the database. For more information, see <see cref="AddressBookDBCreationInfo"/>.
        /// </remarks>
        /// <example>The following example demonstrates how to use this method.
        /// <code language="cs">
        /// DBService service = EstimatingData.DatabaseService;
        /// var connectionInfo = service.CreateAddressBookDB("DesignInc Addresses");
        /// if (!connectionInfo.Exists())
        ///     throw new InvalidOperationException(String.Format("Could not create {0}.", connectionInfo.DisplayName));
        /// Console.WriteLine(@"Created ""{0}"" successfully.", connectionInfo.DisplayName);
        /// </code>
        /// </example>
        public AddressBookDBConnectionInfo CreateAddressBookDB(AddressBookDBCreationInfo creationInfo)
        {
            if (creationInfo == null) throw new ArgumentNullException(nameof(creationInfo));
            creationInfo.Validate();

            using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                factory.CreateDBServiceStrategy(ConnectionInfo).CreateEmptyDB(creationInfo.DBName, EstimatingDBKind.AddressBook, creationInfo.EstimateDBName);

                var connectionInfo = new AddressBookDBConnectionInfo(ConnectionInfo, creationInfo.DBName);
                var options = new EntityReadOptions();
                var caches = new EntityReadCacheSet(connectionInfo, options);

                try
                {
                    IAddressBookDBServiceStrategy strategy = factory.CreateAddressBookDBServiceStrategy(connectionInfo, options, caches);
                    IList<Entity> entities = creationInfo.Entities;
                    strategy.WriteEntities(entities);
                    // The database is added to the validation cache only once every entity has
                    // been written.
                    ValidationCache.AddValidated(connectionInfo);
                    return connectionInfo;
                }
                catch (Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
                {
                    // Delete the newly created database.
                    DeleteDBNoThrow(creationInfo.DBName);
                    throw;
                }
            }
        }

        /// <summary>Creates an Estimate database.</summary>
        /// <param name="databaseName">A string representing the name of the database.</param>
        /// <returns>An object holding information on the connection to the newly created database.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="databaseName"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="databaseName"/> is an empty string or contains only white space.</exception>
        /// <exception cref="DBServiceException">An error occurred while creating the database.</exception>
        /// <example>The following example demonstrates how to use this method.
        /// <code language="cs">
        /// DBService service = EstimatingData.DatabaseService;
        /// var connectionInfo = service.CreateEstimateDB("DesignInc");
        /// if (!connectionInfo.Exists())
        ///     throw new InvalidOperationException(String.Format("Could not create {0}.", connectionInfo.DisplayName));
        /// Console.WriteLine(@"Created ""{0}"" successfully.", connectionInfo.DisplayName);
        ///
        /// // Activate the database.
        /// connectionInfo.Activate();
        /// </code>
        /// </example>
        public EstimateDBConnectionInfo CreateEstimateDB(string databaseName)
        {
            EstimateDBCreationInfo creationInfo = new EstimateDBCreationInfo(databaseName);
            return CreateEstimateDB(creationInfo);
        }

        /// <summary>Creates an Estimate database.</summary>
        /// <param name="creationInfo">An <see cref="EstimateDBCreationInfo"/> object containing property values to use in creating the database.</param>
        /// <returns>An object holding information on the connection to the newly created database.</returns>
        /// <remarks>
        /// The <b>EstimateDBCreationInfo</b> class provides several properties that can be used to specify initial values
        /// for the database. For more information, see <see cref="EstimateDBCreationInfo"/>.
        /// </remarks>
        /// <example>The following example demonstrates how to use this method.
        /// <code language="cs">
        /// DBService service = EstimatingData.DatabaseService;
        /// string databaseName = "DesignInc";
        /// 
        /// string desc = "Created " + DateTime.Now.ToString("f");
        /// 
        /// var creationInfo = new EstimateDBCreationInfo(databaseName, desc);
        /// 
        /// EstimateDBConnectionInfo connectionInfo = service.CreateEstimateDB(creationInfo);
        /// if (!connectionInfo.Exists())
        ///     throw new InvalidOperationException(String.Format("Could not create {0}.", connectionInfo.DisplayName));
        /// Console.WriteLine(@"Created ""{0}"" successfully.", connectionInfo.DisplayName);
        /// 
        /// // Activate the database
        /// connectionInfo.Activate();
        /// </code>
        /// </example>
        public EstimateDBConnectionInfo CreateEstimateDB(EstimateDBCreationInfo creationInfo)
        {
            if (creationInfo == null) throw new ArgumentNullException(nameof(creationInfo));
            creationInfo.Validate();
            // The connection info is built before the database exists but is added to the cache
            // only after CreateEmptyDB returns without throwing.
            var connectionInfo = new EstimateDBConnectionInfo(ConnectionInfo, creationInfo.DBName);
            UseStrategy(strategy =>
            {
                // The new database's own name is passed as the estimate database name.
                strategy.CreateEmptyDB(creationInfo.DBName, EstimatingDBKind.Estimate, creationInfo.DBName);
                // CreateEmptyDB returns nothing; 0 only satisfies the Func result type of
                // UseStrategy and is discarded.
                return 0;
            });
            ValidationCache.AddValidated(connectionInfo);
            return connectionInfo;
        }

        /// <summary>Creates an external report database.</summary>
        /// <param name="databaseName">A string representing the name of the external report database.</param>
        /// <param name="estimateDBName">An optional string representing the name of the estimate database to which access is to be propagated.</param>
        /// <returns>An object holding information on the new external report database.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="databaseName"/> is null.</exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="databaseName"/> is an empty string, contains only white space, or does not end with
        /// "_ExternalReport".
        /// </exception>
        public ExternalReportDBConnectionInfo CreateExternalReportDB(string databaseName, string estimateDBName)
        {
            // Only null is checked here. Every other name goes straight to CreateEmptyDB.
            if (databaseName == null) throw new ArgumentNullException(nameof(databaseName));
            using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                // This factory is disposed before the result is built, since no further strategy
                // work follows creation.
                factory.CreateDBServiceStrategy(ConnectionInfo).CreateEmptyDB(databaseName, EstimatingDBKind.ExternalReport, estimateDBName);
            }
            var result = new ExternalReportDBConnectionInfo(ConnectionInfo, databaseName);
            ValidationCache.AddValidated(result);
            return result;
        }

        /// <summary>Retrieves information on a database.</summary>
        /// <param name="databaseName">Specifies the name of the database. This can be a system database.</param>
        /// <returns>A <see cref="DBInfo"/> object with information describing the specified database.</returns>
        public DBInfo ReadDBInfo(string databaseName)
        {
            // System database names are passed through like any other name; nothing here filters
            // them.
            return UseStrategy(strategy => strategy.ReadDBInfo(databaseName));
        }

        /// <summary>Returns a list of the names of all Estimating databases in the Sage SQL database server instance, including standard, system,
        /// and other non-Estimating databases.</summary>
        /// <returns>An IList object representing the list of database names.</returns>
        /// <remarks>
        /// <para>
        /// The names are all uppercase, and the only access rights needed on the Sage SQL database server instance are
        /// those that provide access to the SQL master database.
        /// </para>
        /// <para><b>Backwards Compatibility:</b></para>
        /// <para>
        /// This method is new for SDK 19.0 (Estimating v12.1). The similar <see cref="EstimatingData.GetDatabaseList(string)"/>
        /// method yields the same list for Estimating databases, but does not include any system or other non-Estimating databases.
        /// </para>
        /// </remarks>
        public IList<string> ReadDBNames()
        {
            return UseStrategy(strategy => strategy.ReadDBNames());
        }

        /// <summary>Checks whether the database exists.</summary>
        /// <param name="databaseName">Specifies the name of the database. This can be a system database.</param>
        /// <returns>True if database exists; False otherwise.</returns>
        public bool DBExists(string databaseName)
        {
            // This overload always compares names without regard to case.
            return DBExists(databaseName, StringCaseComparison.IgnoreCase);
        }

        /// <summary>Checks whether the database exists.</summary>
        /// <param name="databaseName">Specifies the name of the database. This can be a system database.</param>
        /// <param name="caseComparison">Specifies whether the comparison should be case-insensitive or case-sensitive.</param>
        /// <returns>True if database exists; False otherwise.</returns>
        public bool DBExists(string databaseName, StringCaseComparison caseComparison)
        {
            // An exception from the server call propagates to the caller rather than being
            // reported as false.
            return UseStrategy(strategy => strategy.DBExists(databaseName, caseComparison));
        }

        /// <summary>Deletes a database.</summary>
        /// <param name="databaseName">Specifies the name of the database to delete.</param>
        /// <exception cref="ArgumentNullException"><paramref name="databaseName"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="databaseName"/> is an empty string or contains only white space.</exception>
        /// <exception cref="DBInUseException">The database cannot be deleted because it is in use.</exception>
        /// <exception cref="DBServiceException">An error occurred while deleting the database.</exception>
        /// <remarks>
        /// <para>
        /// This method checks for connections to the specified database. Any applications connected to the database
        /// will cause the deletion to fail by throwing a <see cref="DBInUseException"/>. SQL system connections (such
        /// as internal connections used by SQL for database maintenance tasks) are the only exception.
        /// </para>
        /// <para>
        /// The DeleteDB(string, bool) overload provides an option to ignore all existing connections, unless they are
        /// system connections.</para>
        /// </remarks>
        public void DeleteDB(string databaseName)
        {
            DeleteDB(databaseName, false);
        }

        /// <summary>Deletes a database.</summary>
        /// <param name="databaseName">Specifies the name of the database to delete.</param>
        /// <param name="ignoreConnections">
        /// If True, the method will not check for connections to the specified database and will delete the database
        /// regardless of whether it is in use. Do not set this value to True unless directed to do so by Sage Customer
        /// Service.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="databaseName"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="databaseName"/> is an empty string or contains only white space.</exception>
        /// <exception cref="DBInUseException">The database cannot be deleted because it is in use.</exception>
        /// <exception cref="DBServiceException">An error occurred while deleting the database.</exception>
        public void DeleteDB(string databaseName, bool ignoreConnections)
        {
            UseStrategy(strategy =>
            {
                strategy.DeleteDB(databaseName, ignoreConnections);
                // 0 only satisfies the Func result type of UseStrategy and is discarded.
                return 0;
            });
            // The cache entry is dropped only after the server delete succeeds. If the delete
            // throws, the cached entry for this name stays.
            ValidationCache.RemoveDBConnectionInfoFromCache(ConnectionInfo, databaseName);
        }

        /// <summary>Renames a database.</summary>
        /// <param name="currentDatabaseName">A string representing the current name of the database.</param>
        /// <param name="newDatabaseName">A string representing the new name for the database.</param>
        /// <returns>An object holding information on the connection to the renamed database.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="currentDatabaseName"/> and/or <paramref name="newDatabaseName"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="currentDatabaseName"/> and/or <paramref name="newDatabaseName"/> is an empty string or
        /// contains only white space.
        /// </exception>
        /// <exception cref="DBServiceException">An error occurred while renaming the database.</exception>
        public DBConnectionInfo RenameDB(string currentDatabaseName, string newDatabaseName)
        {
            var result = UseStrategy(strategy => strategy.RenameDB(currentDatabaseName, newDatabaseName));
            // A null result from the strategy is passed on unchanged, and the cache is left as it
            // was.
            if (result == null) return null;

            // Only the old name is evicted, because a cached entry under that name no longer
            // points at an existing database.
            ValidationCache.RemoveDBConnectionInfoFromCache(ConnectionInfo, currentDatabaseName);

            return result;
        }

        #endregion Public Methods

        #region Static Internal Methods

        /// <summary>Serializes use of the native database proxies.</summary>
        internal static readonly object DatabaseProxySync = new object();

        internal static IStandardDBProxy BuildStandardDBProxy()
        {
            // The type is resolved by name at run time, so renaming that class is not caught by
            // the compiler and only fails when this method runs.
            return NativeObjectHelper.CreateBusinessObjectInstance<IStandardDBProxy>("Sage.EstSqlBusinessObjects.StandardDBProxy");
        }

        internal static DorriVia.Takeoff.IModelInterviewProxy BuildModelInterviewProxy()
        {
            // The model type is resolved by name at run time, so the string must match the type
            // name exactly.
            return NativeObjectHelper.CreateModelsInstance<DorriVia.Takeoff.IModelInterviewProxy>("DorriVia.Models.ModelInterviewProxy");
        }

        #endregion Static Internal Methods

        #region Internal Methods

        internal DBConnectionInfo BackupAndRestore(string databaseName, string restoredDatabaseName, IProgress<string> progress, CancellationToken cancellationToken)
        {
            // Progress reports and cancellation are handed to the strategy unchanged. This class
            // reports nothing itself and makes no cancellation checks of its own.
            return UseStrategy(strategy => strategy.BackupAndRestore(databaseName, restoredDatabaseName, progress, cancellationToken));
        }

        internal DBConnectionInfo AttachDB(AttachDBInfo info)
        {
            // A null info is rejected before any factory is created, so no connection is opened
            // for it.
            if (info == null) throw new ArgumentNullException(nameof(info));

            bool exists = false;
            try
            {
                var result = UseStrategy(strategy => strategy.AttachDB(info));
                exists = true;
                return result;
            }
            catch (Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
            {
                if (exists) DeleteDBNoThrow(info.DBName);

                throw;
            }
        }

        internal void DetachDB(string databaseName)
        {
            UseStrategy(strategy =>
            {
                strategy.DetachDB(databaseName);
                // 0 only satisfies the Func result type of UseStrategy and is discarded.
                return 0;
            });
            // The cached entry is removed only after a successful detach, so a failed detach
            // leaves it in place.
            ValidationCache.RemoveDBConnectionInfoFromCache(ConnectionInfo, databaseName);
        }

        /// <returns> Info on user connections</returns>
        internal IList<DBConnectedUserInfo> ReadConnectedUsersInfoExcludeUser(string databaseName)
        {
            // The lookup runs on a fresh strategy, so the list reflects the connections at the
            // moment of this call only.
            return UseStrategy(strategy => strategy.ReadConnectedUsersInfoExcludeUser(databaseName));
        }

        #endregion Internal Methods

        #region Private Static Methods

        private static void ActivateDB(StandardDBConnectionInfo connectionInfo)
        {
            string regKey = DBActivation.UserDefinedSerialNumber;
            string regName = DBActivation.CurrentRegistrationName;
            string divList = "";

            using (ClientAuthentication clientAuth = ClientAuthentication.BuildSqlDBRegistrationClient())
            using (EstimatingDatabase.DBActivation activation = new EstimatingDatabase.DBActivation())
            {
                //authenticate at server
                clientAuth.Authenticate();

                string divisionText = divList;
                // The same division text must reach both the code calculation and Activate,
                // because the activation code is derived from the registration key, the
                // registration name and that text together.
                uint actCode = EstimatingSecurity.CalcActivationCode(regKey, regName, divisionText);

                activation.Activate(connectionInfo, regName, regKey, actCode, divisionText);
            }
        }

        #endregion Private Static Methods

        #region Private Methods

        private void DeleteDBNoThrow(string databaseName)
        {
            try
            {
                // This always uses the overload that checks for connections, so a database that is
                // still in use is not force-deleted during cleanup.
                DeleteDB(databaseName);
            }
            catch (Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
            {
                // OK to ignore. We're just cleaning up due to an error creating the database.
            }
        }

        /// <summary>
        /// Each call builds its own factory and disposes it before returning, so no strategy
        /// outlives a single operation. The func must not keep the strategy or use it after it
        /// returns.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<IDBServiceStrategy, TResult> func)
        {
            using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = factory.CreateDBServiceStrategy(ConnectionInfo);
                return func(strategy);
            }
        }

        #endregion Private Methods
    }
}
