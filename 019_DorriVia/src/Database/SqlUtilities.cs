/*
 * Static helpers that run SQL Server queries and stored procedure calls to administer the
 * program's databases. They probe server roles and whether objects exist, and read a database's
 * type, version, owner and GUID. They also switch security and row-level security on or off, set
 * the trustworthy flag, assign permissions, and manage database users and role members. Most
 * methods take a SqlConnection and leave its lifetime to the caller, while overloads taking a
 * connection-info object open their own connection and dispose it. Lookups fall back from
 * Security-schema functions to older dbo procedures, checking through HasObject first that each
 * routine exists.
 */
using DorriVia.Diagnostics;
using Sage;
using Sage.Platform.EventLogging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.SqlClient;
using Sage.Database.SqlClient;

namespace DorriVia.Database
{
    /// <summary>
    /// Various utilities and extensions for using SQL Server.
    /// </summary>
    /// <remarks>
    /// Use caution in making these APIs publicly exposed.
    /// </remarks>
    internal static class SqlUtilities
    {
        /// <summary>
        /// Length given to the name parameters built through SqlCrudHelper; SQL Server sysname
        /// identifiers are nvarchar(128), so this covers any valid principal name.
        /// </summary>
        private const int SQL_IDENTIFIER_MAX_LENGTH = 128;

        #region Methods

        /// <summary>
        /// Gets a value that indicates whether or not the authenticated user has the 'sysadmin' role on a SQL Server instance.
        /// </summary>
        /// <param name="instanceConnectionInfo">The connection info for a SQL Server instance.</param>
        /// <returns><c>true</c> if the user is in the 'sysadmin' role; otherwise, <c>false</c>.</returns>
        internal static bool IsUserSqlAdmin(InstanceConnectionInfo instanceConnectionInfo)
        {
            // The connection info object creates both the connection and the command, so its own
            // connection settings and command defaults apply; disposing them at the end of the
            // using blocks closes the connection.
            if (instanceConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(instanceConnectionInfo));
            }

            // Only SqlException is caught and logged; the method then returns false, so a failed
            // connection or query looks the same to callers as a user who is not a sysadmin. Other
            // exception types propagate.
            try
            {
                using (SqlConnection connection = instanceConnectionInfo.CreateOpenConnection())
                using (SqlCommand command = instanceConnectionInfo.CreateCommand(connection))
                {
                    command.CommandText = "SELECT IS_SRVROLEMEMBER('sysadmin')";
                    // IS_SRVROLEMEMBER returns 1 for a member, 0 for a non-member and NULL for an
                    // unknown role or login; a NULL arrives as DBNull, fails the int pattern and
                    // falls through to false.
                    if (command.ExecuteScalar() is int sysAdmin)
                    {
                        return sysAdmin == 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                EventLogger.WriteException(EstimatingEventSource.DataManagement, ex);
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether or not the specified function exists in the database.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <param name="schemaName">The function's schema name.</param>
        /// <param name="procedureName">The function's unqualified name.</param>
        /// <returns><c>true</c> if the function exists in the database; otherwise, <c>false</c>.</returns>
        internal static bool HasFunction(SqlConnection connection, string schemaName, string procedureName)
        {
            // FN limits the OBJECT_ID lookup to scalar functions, so an inline or table-valued
            // function of this name is reported as absent.
            return HasObject(connection, schemaName, procedureName, "FN");
        }

        /// <summary>
        /// Gets a value indicating whether or not the specified stored procedure exists in the database.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <param name="schemaName">The stored procedure's schema name.</param>
        /// <param name="procedureName">The stored procedure's unqualified name.</param>
        /// <returns><c>true</c> if the stored procedure exists in the database; otherwise, <c>false</c>.</returns>
        internal static bool HasStoredProcedure(SqlConnection connection, string schemaName, string procedureName)
        {
            // P is the OBJECT_ID type code for T-SQL stored procedures, so functions or views
            // sharing the name do not count.
            return HasObject(connection, schemaName, procedureName, "P");
        }

        /// <summary>
        /// Gets a value indicating whether or not the specified parameter exists on the specified stored procedure in the database.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <param name="schemaName">The stored procedure's schema name.</param>
        /// <param name="procedureName">The stored procedure's unqualified name.</param>
        /// <param name="parameterName">The parameter's unqualified name.</param>
        /// <returns><c>true</c> if the stored procedure exists in the database; otherwise, <c>false</c>.</returns>
        internal static bool HasStoredProcedureParameter(SqlConnection connection, string schemaName, string procedureName, string parameterName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // Runs on the caller's connection in its current catalog; the sys catalog views only
            // describe that database, so the caller must already be in the right one.
            using (SqlCommand command = connection.CreateCommand())
            {
                // sys.parameters stores names with their leading @, so the bare name passed in is
                // prefixed inside SQL. The join to sys.types on both type IDs keeps only
                // parameters whose type resolves.
                command.CommandText = @"
SELECT
    COUNT(*)
FROM
    [sys].[parameters] AS params
INNER JOIN [sys].[procedures] AS procs ON
    params.[object_id] = procs.[object_id]
INNER JOIN [sys].[types] AS t ON
    params.[system_type_id] = t.[system_type_id] AND
    params.[user_type_id] = t.[user_type_id]
WHERE
    procs.[schema_id] = SCHEMA_ID(@SchemaName) AND
    procs.[name] = @ProcedureName AND
    params.[name] = N'@' + @ParameterName;";

                command.Parameters.AddWithValue("@SchemaName", schemaName);
                command.Parameters.AddWithValue("@ProcedureName", procedureName);
                command.Parameters.AddWithValue("@ParameterName", parameterName);

                // COUNT(*) comes back as int; a procedure name is unique per schema and a
                // parameter name per procedure, so the count is 0 or 1 and only 1 gives true.
                return command.ExecuteScalar() is int scalar && scalar == 1;
            }
        }

        /// <summary>
        /// Writes the version's string form through the Security-schema procedure;
        /// GetDatabaseVersion reads it back through the matching Security function when that
        /// function exists.
        /// </summary>
        internal static void SetDatabaseVersion(SqlConnection connection, DBVersion version)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (version == null)
            {
                throw new ArgumentNullException(nameof(version));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                // A timeout of 0 makes the command wait without limit; most commands in this class
                // use the same setting.
                command.CommandTimeout = 0;
                command.CommandText = "[Security].[SetDatabaseVersion]";
                command.Parameters.AddWithValue("value", version.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opens a fresh connection from the connection info, reads the version in whatever catalog
        /// that connection lands in, and disposes the connection afterwards.
        /// </summary>
        internal static DBVersion GetDatabaseVersion(DBConnectionInfo databaseConnectionInfo)
        {
            if (databaseConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(databaseConnectionInfo));
            }

            using (SqlConnection sqlConnection = databaseConnectionInfo.CreateOpenConnection())
            {
                return GetDatabaseVersion(sqlConnection);
            }
        }

        /// <summary>
        /// Gets the current version of the specified database.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <param name="database">The database/catalog in context.</param>
        /// <returns>The current version of the database.</returns>
        internal static DBVersion GetDatabaseVersion(SqlConnection connection, string database)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // The catalog and state are captured before anything changes so the finally block can
            // put both back.
            string priorDatabase = connection.Database;
            ConnectionState priorState = connection.State;
            // ChangeDatabase needs an open connection, so the helper runs first; the recorded
            // prior state decides later whether to close again.
            SqlConnectionHelper.OpenConnection(connection);
            try
            {
                connection.ChangeDatabase(database);
                return GetDatabaseVersion(connection);
            }
            finally
            {
                // The prior catalog is restored only when one was recorded and it differs,
                // case-insensitively, from the current one; an empty prior catalog leaves the
                // connection in the requested database.
                if (!string.IsNullOrEmpty(priorDatabase) &&
                    !string.Equals(priorDatabase, connection.Database, StringComparison.OrdinalIgnoreCase))
                {
                    connection.ChangeDatabase(priorDatabase);
                }

                // A connection that was not open on entry is closed again, so the caller gets back
                // the state it passed in; an already-open connection stays open.
                if (priorState != ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Gets the current version of the specified database.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <returns>The current version of the database.</returns>
        internal static DBVersion GetDatabaseVersion(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // The Security-schema scalar function is preferred. The dbo procedure is tried only
            // when that function is missing, and null is returned when neither routine exists.
            if (HasFunction(connection, "Security", "GetDatabaseVersion"))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.CommandText = "SELECT [Security].[GetDatabaseVersion]()";
                    // The function's string result is parsed by DBVersion's string constructor,
                    // the same format SetDatabaseVersion writes.
                    return new DBVersion((string)command.ExecuteScalar());
                }
            }

            if (HasStoredProcedure(connection, "dbo", "est_GetBuildVersion"))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    int major;
                    int minor;
                    int build;
                    double revision;

                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = 0;
                    command.CommandText = "[dbo].[est_GetBuildVersion]";
                    // All four parts come back as int output parameters and are read after
                    // ExecuteNonQuery, once the procedure has filled them.
                    command.Parameters.Add("@Major", SqlDbType.Int).Direction = ParameterDirection.Output;
                    command.Parameters.Add("@Minor", SqlDbType.Int).Direction = ParameterDirection.Output;
                    command.Parameters.Add("@Build", SqlDbType.Int).Direction = ParameterDirection.Output;
                    command.Parameters.Add("@Revision", SqlDbType.Int).Direction = ParameterDirection.Output;
                    command.ExecuteNonQuery();
                    major = (int)command.Parameters["@Major"].Value;
                    minor = (int)command.Parameters["@Minor"].Value;
                    build = (int)command.Parameters["@Build"].Value;
                    // The integer revision is divided by 100000 to give the fractional revision
                    // DBVersion takes; for example an output of 32 becomes 0.00032.
                    revision = Convert.ToDouble((int)command.Parameters["@Revision"].Value) / 100000;
                    return new DBVersion(major, minor, build, revision);
                }
            }

            return null;
        }

        /// <summary>
        /// Same switch-and-restore pattern as the database-name overload of GetDatabaseVersion:
        /// make sure the connection is open, change catalog, read, then restore the prior catalog
        /// and close it if it was not open on entry.
        /// </summary>
        internal static EstimatingDBKind GetDatabaseType(SqlConnection connection, string database)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            string priorDatabase = connection.Database;
            ConnectionState priorState = connection.State;
            SqlConnectionHelper.OpenConnection(connection);
            try
            {
                connection.ChangeDatabase(database);
                return GetDatabaseType(connection);
            }
            finally
            {
                if (!string.IsNullOrEmpty(priorDatabase) &&
                    !string.Equals(priorDatabase, connection.Database, StringComparison.OrdinalIgnoreCase))
                {
                    connection.ChangeDatabase(priorDatabase);
                }

                if (priorState != ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }
        
        /// <summary>
        /// Each probe returns Undefined when its routine is missing. The dbo lookup therefore runs
        /// only when the Security function is absent or gives NULL or an unrecognized name.
        /// </summary>
        internal static EstimatingDBKind GetDatabaseType(SqlConnection connection)
        {
            // New method introduced in 2018.11 build 38.
            var databaseType = GetDatabaseTypeFromSecuritySchema(connection);

            // Old method.
            if (databaseType == EstimatingDBKind.Undefined)
            {
                databaseType = GetDatabaseTypeFromDbo(connection);
            }

            return databaseType;
        }

        /// <summary>
        /// Opens its own connection to the instance and lets the catalog-switching overload read
        /// the named database; the catalog restore in that overload acts on a connection disposed
        /// right after.
        /// </summary>
        internal static EstimatingDBKind GetDatabaseType(InstanceConnectionInfo instanceConnectionInfo, string database)
        {
            using (SqlConnection connection = instanceConnectionInfo.CreateOpenConnection())
            {
                return GetDatabaseType(connection, database);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether or not the logged in user has the 'sysadmin' role on a SQL Server instance.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="logonName">The SQL login principal name to test.</param>
        /// <returns><c>true</c> if the user is in the 'sysadmin' role; otherwise, <c>false</c>.</returns>
        internal static bool IsUserSqlAdmin(SqlConnection connection, string logonName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // Stays false unless the query returns exactly 1.
            var isUserSqlAdmin = false;

            // The caller's catalog is recorded so it can be restored after the query runs in
            // master.
            var initialCatalog = connection.Database;
            using (SqlCommand command = connection.CreateCommand())
            {
                try
                {
                    // Switching to master needs an open connection; the finally block switches
                    // back unless the caller's catalog was already master.
                    connection.ChangeDatabase("master");
                    command.CommandText = "SELECT IS_SRVROLEMEMBER('sysadmin')";
                    // With no logon name the one-argument form tests the connection's own login;
                    // otherwise the two-argument form tests the named login, passed as a
                    // parameter.
                    if (!string.IsNullOrEmpty(logonName))
                    {
                        command.CommandText = "SELECT IS_SRVROLEMEMBER('sysadmin', @LogonName)";
                        command.Parameters.AddWithValue("@LogonName", logonName);
                    }

                    // A NULL result, such as for a login that does not exist, is not an int, so
                    // the answer stays false.
                    if (command.ExecuteScalar() is int sysAdmin)
                    {
                        isUserSqlAdmin = sysAdmin == 1;
                    }
                }
                finally
                {
                    // Compared case-insensitively, so a caller whose catalog was already master is
                    // not switched again.
                    if (!string.Equals(initialCatalog, "master", StringComparison.OrdinalIgnoreCase))
                    {
                        connection.ChangeDatabase(initialCatalog);
                    }
                }
            }

            return isUserSqlAdmin;
        }

        /// <summary>
        /// Adds the specified SQL server login to the sysadmin role.
        /// </summary>
        /// <param name="connection">The connection whose master database contains the specified login's principal.</param>
        /// <param name="logonName">The SQL login principal name to add.</param>
        internal static void AddLoginSysAdminRole(SqlConnection connection, string logonName)
        {
            // Thin wrapper that fixes the role name to sysadmin.
            AddLoginFixedServerRole(connection, logonName, "sysadmin");
        }

        /// <summary>
        /// Adds the specified SQL server login to the specified role.
        /// </summary>
        /// <param name="connection">The connection whose master database contains the specified login's principal.</param>
        /// <param name="logonName">The SQL login principal name to add.</param>
        /// <param name="roleName">The role to add the principal to.</param>
        internal static void AddLoginFixedServerRole(SqlConnection connection, string logonName, string roleName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // sp_addsrvrolemember adds the login to the named fixed server role; lack of rights or
            // an unknown login surfaces as a SqlException from ExecuteNonQuery.
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                command.CommandText = "sp_addsrvrolemember";
                command.Parameters.AddWithValue("@loginame", logonName);
                command.Parameters.AddWithValue("@rolename", roleName);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates the specified login as a sysadmin user.
        /// </summary>
        /// <param name="connection">The connection talking to the server where the server-level login already exists. The user is created in the Estimating master database.</param>
        /// <param name="logonName">The SQL login principal name to add.</param>
        internal static void CreateEstimatingSqlSysAdmin(SqlConnection connection, string logonName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                // The work is done by a procedure in the Security schema of the connection's
                // current catalog, which receives the login name as its only argument.
                command.CommandText = "[Security].[CreateSQLSysAdmin]";
                command.Parameters.AddWithValue("loginname", logonName);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Asks the estimate database's Security admin function. A result that is not a bool,
        /// including NULL, gives false.
        /// </summary>
        internal static bool IsUserSageAdmin(EstimateDBConnectionInfo estimateDBConnectionInfo)
        {
            if (estimateDBConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(estimateDBConnectionInfo));
            }

            using (SqlConnection connection = estimateDBConnectionInfo.CreateOpenConnection())
            using (SqlCommand command = estimateDBConnectionInfo.CreateCommand(connection))
            {
                command.CommandText = "SELECT [Security].[IsAdmin]();";
                if (command.ExecuteScalar() is bool isAdmin)
                {
                    return isAdmin;
                }

                return false;
            }
        }

        /// <summary>
        /// SUSER_SNAME with no argument names the login of the current security context; a
        /// non-string scalar gives null through the as cast.
        /// </summary>
        internal static string GetLogonName(IDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT SUSER_SNAME();";
                return command.ExecuteScalar() as string;
            }
        }

        /// <summary>
        /// Gets the value of the <c>DorriViaSystemName</c> extended property for the specified connection.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <returns>The value of the system name extended property.</returns>
        internal static string GetSystemName(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                // class 0 selects extended properties defined on the database itself. The value
                // column is sql_variant, so a missing property or a non-string value both give
                // null through the as cast.
                command.CommandText = "SELECT [value] FROM [sys].[extended_properties] WHERE (([class] = 0) AND ([name] = 'DorriViaSystemName'))";
                return command.ExecuteScalar() as string;
            }
        }

        /// <summary>
        /// Reads the property through the connection that owns the transaction, using the
        /// connection overload.
        /// </summary>
        internal static string GetSystemName(SqlTransaction transaction)
        {
            if (transaction == null)
            {
                throw new ArgumentNullException(nameof(transaction));
            }

            return GetSystemName(transaction.Connection);
        }

        /// <summary>
        /// Whether the current user may use the database (HAS_DBACCESS).
        /// </summary>
        private static bool HasDBAccess(SqlConnection connection, string database)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                // HAS_DBACCESS returns 1 when the current login can use the database, 0 when it
                // cannot and NULL for an unknown name; anything but 1 is false.
                command.CommandText = "SELECT HAS_DBACCESS(@databaseName)";
                command.Parameters.AddWithValue("@databaseName", database);
                return command.ExecuteScalar() is int hasAccess && hasAccess == 1;
            }
        }

        /// <summary>
        /// The [state] values of sys.databases that are looked at.
        /// </summary>
        private static class DatabaseState
        {
            /// <summary>
            /// Zero is the ONLINE value of sys.databases.state; GetDBInfo runs its queries only for
            /// databases in that state.
            /// </summary>
            internal const int Ok = 0;
        }

        /// <summary>
        /// Gets information about the specified database that is on the specified connection.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <param name="database">The name of the database/catalog.</param>
        /// <returns>An object containing the information about the database.</returns>
        internal static SqlDBInfo GetDBInfo(SqlConnection connection, string database)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // The helper's result supplies state, compatibility level, collation and recovery
            // model; when it is null, null is passed straight back and no info object is built.
            var dbInfo = SqlCommands.GetSystemDBInfo(connection, database);

            if (dbInfo == null)
            {
                return null;
            }

            // These defaults describe a database that could not be inspected: Undefined type, no
            // version and Invalid set. As a result, offline or inaccessible databases come back
            // marked invalid.
            var type = EstimatingDBKind.Undefined;
            DBVersion databaseVersion = null;
            bool invalid = true;
            DataReasonInvalid reasonInvalid = DataReasonInvalid.None;

            // The queries run only for an online database the login can access, because switching
            // the connection into any other database would fail.
            if (dbInfo.State == DatabaseState.Ok && HasDBAccess(connection, database))
            {
                // The connection stays on this catalog after the method returns; nothing switches
                // it back.
                connection.ChangeDatabase(database);
                // One batch gathers every value in a single round trip. Each routine is called
                // only after checking that it exists, so databases lacking some of them still
                // return a row, with NULL in the columns whose routine is missing. The {0}
                // placeholder takes the dbo type procedure's name.
                var resultsSet = @"
DECLARE @DBType INT;
IF (COALESCE(OBJECT_ID(N'{0}', N'P'), 0) != 0)
BEGIN
    EXECUTE {0} @DBType OUTPUT;
END

DECLARE @DatabaseVersion NVARCHAR(MAX);
IF (OBJECT_ID(N'[Security].[GetDatabaseVersion]') is not null)
BEGIN
    SET @DatabaseVersion = [Security].[GetDatabaseVersion]();
END

DECLARE @Major INT;
DECLARE @Minor INT;
DECLARE @Build INT;
DECLARE @Revision INT;
IF (COALESCE(OBJECT_ID(N'[dbo].[est_GetBuildVersion]', N'P'), 0) != 0)
BEGIN
    EXECUTE [dbo].[est_GetBuildVersion] @Major OUTPUT, @Minor OUTPUT, @Build OUTPUT, @Revision OUTPUT;
END

DECLARE @Invalid BIT = 0;
DECLARE @ReasonInvalid INT = 0;
IF (@DBType = 0 OR @DBType = 2)
BEGIN
    -- Need to check validity on a row in the _BuildInfo table before it has a valid value.
    SET @Invalid = 1;

    -- Must check for column existence dynamically first to avoid errors.
    DECLARE @Statement NVARCHAR(MAX) = N'
    IF (
        EXISTS(
            SELECT
                1
            FROM
                [INFORMATION_SCHEMA].[TABLES]
            WHERE
                [TABLE_SCHEMA] = N''dbo'' AND
                [TABLE_NAME] = N''_BuildInfo'' AND
                [TABLE_TYPE] in (N''BASE TABLE'', N''VIEW'')) AND
        EXISTS(
            SELECT
                1
            FROM
                [sys].[columns]
            WHERE
                [object_id] = OBJECT_ID(N''[dbo].[_BuildInfo]'') AND
                [name] = N''Invalid'') AND
        EXISTS(
            SELECT
                1
            FROM
                [sys].[columns]
            WHERE
                [object_id] = OBJECT_ID(N''[dbo].[_BuildInfo]'') AND
                [name] = N''ReasonInvalid''))
    BEGIN
        SET @CanSelect = 1;
    END';

    DECLARE @CanSelect BIT = 0;
    EXECUTE sp_executesql
        @Statement,
        N'@CanSelect BIT OUTPUT',
        @CanSelect = @CanSelect OUTPUT;
    IF (@CanSelect = 1)
    BEGIN
        SET @Statement = N'SELECT @Invalid = [Invalid], @ReasonInvalid = [ReasonInvalid] FROM [dbo].[_BuildInfo];';
        EXECUTE sp_executesql
            @Statement,
            N'@Invalid BIT OUTPUT, @ReasonInvalid INT OUTPUT',
            @Invalid = @Invalid OUTPUT,
            @ReasonInvalid = @ReasonInvalid OUTPUT;
    END
END

SELECT
    @DBType AS Type,
    @Major AS Major,
    @Minor AS Minor,
    @Build AS Build,
    @Revision AS Revision,
    @DatabaseVersion AS DatabaseVersion,
    @Invalid AS Invalid,
    @ReasonInvalid AS ReasonInvalid
";

                using (SqlCommand typeCommand = connection.CreateCommand())
                {
                    // Only the procedure name is substituted, with the invariant culture. The
                    // batch contains no other braces, which string.Format would otherwise try to
                    // parse.
                    typeCommand.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, resultsSet, "[dbo].[est_GetDatabaseType]");
                    using (SqlDataReader reader = typeCommand.ExecuteReader())
                    {
                        // The batch ends with a single-row SELECT of local variables, and the
                        // columns are read by ordinal in that SELECT's order: type, the four
                        // version parts, string version, invalid flag, reason.
                        reader.Read();
                        if (!reader.IsDBNull(0))
                        {
                            // The integer the dbo procedure outputs is cast straight to the enum;
                            // with no procedure it stays NULL and the type stays Undefined.
                            type = (EstimatingDBKind)reader.GetInt32(0);
                        }

                        // The four-part version is built only when all four parts are non-null.
                        // Revision is scaled by 100000 as in GetDatabaseVersion, so 32 becomes
                        // 0.00032.
                        if (!reader.IsDBNull(1) && !reader.IsDBNull(2) && !reader.IsDBNull(3) && !reader.IsDBNull(4))
                        {
                            int major = reader.GetInt32(1);
                            int minor = reader.GetInt32(2);
                            int build = reader.GetInt32(3);
                            double revision = Convert.ToDouble(reader.GetInt32(4)) / 100000;
                            databaseVersion = new DBVersion(major, minor, build, revision);
                        }

                        // The string version from the Security function is read after the
                        // four-part one, so it replaces it when both exist.
                        if (!reader.IsDBNull(5))
                        {
                            databaseVersion = new DBVersion(reader.GetString(5));
                        }

                        // For types other than 0 and 2 the batch leaves @Invalid at 0, so those
                        // databases come back valid. For 0 and 2 it starts at 1 and changes only
                        // when the _BuildInfo table and both columns exist and supply a value.
                        if (!reader.IsDBNull(6))
                        {
                            invalid = reader.GetBoolean(6);
                        }

                        if (!reader.IsDBNull(7))
                        {
                            reasonInvalid = (DataReasonInvalid)reader.GetInt32(7);
                        }
                    }
                }
            }

            string connectionString = null;
            // A connection string is produced only for a recognized type. It copies the caller's
            // connection string, sets the catalog to this database and sets the application name
            // to the current process name.
            if (type != EstimatingDBKind.Undefined)
            {
                SqlConnectionStringBuilder csBuilder = new SqlConnectionStringBuilder(connection.ConnectionString)
                {
                    InitialCatalog = database,
                    ApplicationName = Process.GetCurrentProcess().ProcessName
                };

                connectionString = csBuilder.ConnectionString;
            }

            // DBState is copied whatever its value, so callers can tell an offline database from
            // one whose type simply was not recognized.
            return new SqlDBInfo()
            {
                ConnectionString = connectionString,
                DBState = dbInfo.State,
                DBType = type,
                DBName = database,
                CompatibilityLevel = dbInfo.CompatibilityLevel,
                CollationName = dbInfo.CollationName,
                EstimatingVersion = databaseVersion,
                Invalid = invalid,
                ReasonInvalid = reasonInvalid,
                RecoveryModel = dbInfo.RecoveryModel
            };
        }

        internal static bool IsRowLevelSecurityInstalled(IDbConnection connection)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                // The public property is read only when GetPublicProperty exists as a scalar
                // function. The ELSE branch selects an int, not a bit, so only the CAST branch can
                // yield a bool; a missing function gives false.
                command.CommandText = @"IF EXISTS (SELECT * FROM [dbo].[sysobjects] WHERE [id] = object_id(N'[Security].[GetPublicProperty]') and OBJECTPROPERTY([id], N'IsScalarFunction') = 1)
    SELECT CAST([Security].[GetPublicProperty]('DorriVia.SQL.RLSInstalled') AS BIT)
ELSE
    SELECT 0";
                if (command.ExecuteScalar() is bool isProperly
                    && isProperly)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Runs the Security-schema uninstall procedure with no timeout on the connection's current
        /// catalog; DisableSecurity calls it only when row-level security is reported as installed.
        /// </summary>
        internal static void UninstallRowLevelSecurity(IDbConnection connection)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "[Security].[UninstallRealRLS]";
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the Security-schema install procedure with no timeout on the connection's current
        /// catalog; EnableSecurity calls it only when row-level security is not reported as
        /// installed.
        /// </summary>
        internal static void InstallRowLevelSecurity(IDbConnection connection)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "[Security].[InstallRealRLS]";
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Assigns permissions for security, security integration, and database roles in all databases for all logins.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        internal static void PropagateDBPermissions(IDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // If the connection is running as a sysadmin, all database security helpers will fail if the database
            // is NOT trustworthy. We must ensure that the database is flagged as trustworthy before these commands.
            SqlUtilities.SetCurrentDBTrustworthy(connection);

            // One command object is reused: the standard-database procedure runs first, then the
            // address-book one, both with no timeout, and both after the trustworthy flag is set.
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0; // no timeout.
                command.CommandText = "[Security].[AssignStandardDatabasePerms_AllDatabases_AllUsers]";
                command.CommandType = CommandType.StoredProcedure;
                command.ExecuteNonQuery();

                command.CommandText = "[Security].[AssignAddressBookDatabasePerms_AllDatabases_AllUsers]";
                command.CommandType = CommandType.StoredProcedure;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Applies the standard permission procedure for one named database. Unlike
        /// PropagateDBPermissions and the address-book variant, it sets the trustworthy flag only
        /// when the connection's own login is sysadmin; that check switches briefly to master and
        /// back.
        /// </summary>
        internal static void PropagateStandardDBOnlyPermissions(SqlConnection connection, string database)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // If the connection is running as a sysadmin, all database security helpers will fail if the database
            // is NOT trustworthy. We must ensure that the database is flagged as trustworthy before these commands.
            if (SqlUtilities.IsUserSqlAdmin(connection, null))
            {
                SqlUtilities.SetCurrentDBTrustworthy(connection);
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0; // no timeout.
                // The procedure runs in the connection's current catalog and receives the target
                // database by name, while the trustworthy flag above applies to the current
                // catalog.
                command.CommandText = "[Security].[AssignStandardDatabasePermmisions_AllUsers]";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(ParameterHelper.CreateParameter("database", database));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same shape as the standard variant, but sets the current catalog trustworthy
        /// unconditionally before calling the address-book permission procedure.
        /// </summary>
        internal static void PropagateAddressBookDBOnlyPermissions(SqlConnection connection, string database)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // If the connection is running as a sysadmin, all database security helpers will fail if the database
            // is NOT trustworthy. We must ensure that the database is flagged as trustworthy before these commands.
            SqlUtilities.SetCurrentDBTrustworthy(connection);

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0; // no timeout.
                command.CommandText = "[Security].[AssignAddressBookDatabasePermmisions_AllUsers]";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(ParameterHelper.CreateParameter("database", database));
                command.ExecuteNonQuery();
            }
        }

        internal static void SetCurrentDBTrustworthy(IDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // The IDbConnection must really be a SqlConnection; any other implementation fails the
            // cast with InvalidCastException.
            using (SqlCommand command = ((SqlConnection)connection).CreateCommand())
            {
                command.CommandTimeout = 0;
                // ALTER DATABASE cannot take the database name as a parameter, so the statement is
                // built in SQL. QUOTENAME brackets the name passed as @DBName, and the text is run
                // through sp_executesql.
                command.CommandText = @"
DECLARE @Statement NVARCHAR(MAX) = N'ALTER DATABASE ';
SET @Statement = @Statement + QUOTENAME(@DBName);
SET @Statement = @Statement + N' SET TRUSTWORTHY ON;';
EXECUTE sp_executesql @Statement;";
                // The target is the connection's current catalog at call time.
                command.Parameters.AddWithValue("@DBName", connection.Database);
                command.ExecuteNonQuery();
            }
        }

        internal static bool IsCurrentDBTrustworthy(IDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = ((SqlConnection)connection).CreateCommand())
            {
                command.CommandTimeout = 0;
                // The name is placed inside a string literal in dynamic SQL, so REPLACE doubles
                // any single quotes first. is_trustworthy_on is a bit column, which SqlClient
                // returns as bool; if no row matches, the scalar is null and the result is false.
                command.CommandText = @"
DECLARE @Statement NVARCHAR(MAX) = N'SELECT [is_trustworthy_on] FROM [sys].[databases] WHERE [name] = N''';
SET @Statement = @Statement + REPLACE(@DBName, N'''', N'''''');
SET @Statement = @Statement + N''';';
EXECUTE sp_executesql @Statement;";
                command.Parameters.AddWithValue("@DBName", connection.Database);
                if (command.ExecuteScalar() is bool isTrustworthy)
                {
                    return isTrustworthy;
                }
            }

            return false;
        }

        internal static Guid GetDatabaseGuid(this IDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                // The function is called only when an object of that name exists with a function
                // type code (scalar, inline or table-valued, CLR scalar or CLR table-valued);
                // otherwise the batch selects NULL.
                command.CommandText = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    @"
IF (EXISTS(SELECT 1 FROM [sys].[objects] WHERE [object_id] = OBJECT_ID(N'{0}') AND [type] in (N'FN', N'IF', N'TF', N'FS', N'FT')))
BEGIN
    SELECT {0}();
END
ELSE
BEGIN
    SELECT NULL;
END
",
                    "[Security].[GetDatabaseGUID]");

                var scalar = command.ExecuteScalar();
                // Null or DBNull gives Guid.Empty. Anything else is parsed from its string form,
                // so a uniqueidentifier and a GUID-formatted string both work, and any other text
                // throws FormatException.
                return scalar == null || scalar == DBNull.Value ? Guid.Empty : new Guid(scalar.ToString());
            }
        }

        /// <summary>
        /// Opens its own connection from the connection info and calls the extension overload on it
        /// before disposing it.
        /// </summary>
        internal static Guid GetDatabaseGuid(DBConnectionInfo databaseConnectionInfo)
        {
            if (databaseConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(databaseConnectionInfo));
            }

            using (SqlConnection sqlConnection = databaseConnectionInfo.CreateOpenConnection())
            {
                return GetDatabaseGuid(sqlConnection);
            }
        }

        internal static void SetDatabaseGuid(this SqlConnection connection, Guid databaseId)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                // AddWithValue infers a uniqueidentifier parameter from the Guid, which the
                // Security procedure stores for the current catalog.
                command.CommandText = "[Security].[SetDatabaseGUID]";
                command.Parameters.AddWithValue("@value", databaseId);
                command.ExecuteNonQuery();
            }
        }

        internal static void SetDatabaseOwner(this SqlConnection connection, Guid databaseId)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                // Passes the GUID to the Security owner procedure; GetDatabaseOwner reads the
                // result back through the matching Security function.
                command.CommandText = "[Security].[SetDatabaseOwner]";
                command.Parameters.AddWithValue("@DatabaseGUID", databaseId);
                command.ExecuteNonQuery();
            }
        }

        internal static Guid? GetDatabaseOwner(this SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                command.CommandText = "SELECT [Security].[GetDatabaseOwner]();";
                var objOwner = command.ExecuteScalar();
                // DBNull maps to null. Any other value is unboxed to Guid?, so the function must
                // return a uniqueidentifier; a null scalar, when no row comes back, also unboxes
                // to null.
                if (objOwner == DBNull.Value)
                {
                    return null;
                }

                return (Guid?)objOwner;
            }
        }

        internal static void SetDatabaseIsActive(SqlConnection connection, bool isActive)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                command.CommandText = "[Security].[SetDatabaseIsActive]";
                // AddWithValue infers a bit parameter from the bool.
                command.Parameters.AddWithValue("@value", isActive);
                command.ExecuteNonQuery();
            }
        }

        internal static void SetDatabaseIsDefault(SqlConnection connection, bool isDefault)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                command.CommandText = "[Security].[SetDatabaseIsDefault]";
                // AddWithValue infers a bit parameter from the bool.
                command.Parameters.AddWithValue("@value", isDefault);
                command.ExecuteNonQuery();
            }
        }

        internal static bool IsRowLevelSecuritySupported(EstimatingDBKind databaseType, DBVersion version)
        {
            // Only Estimate databases qualify. A null version counts as supported; otherwise the
            // version must be at least 12.01.00.00032 under DBVersion's comparison.
            return
                databaseType == EstimatingDBKind.Estimate
                && (version == null || version >= new DBVersion("12.01.00.00032"));
        }

        internal static void DisableSecurity(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // The public property is cleared only when IsSecurityEnabled reports true. That method
            // opens and closes the connection only if it was closed on entry.
            if (IsSecurityEnabled(connection))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.Parameters.Add("@SecurityEnabled", SqlDbType.Bit).Value = 0;
                    // The procedure is called as a text batch with a literal property name and a
                    // bit parameter; ExecuteScalar is used, but its result is discarded.
                    command.CommandText = "[Security].[SetPublicProperty] 'DorriVia.SQL.SecurityEnabled', @SecurityEnabled";
                    command.ExecuteScalar();
                }
            }

            // For version 7.3+, the Role_User.ContextID column is forced by the DB to reference [Security].[Context].[ID].
            // For versions prior to that, the ContextID column does not need to have a valid value.  But for version 7.3+,
            // we need to make sure that the rows have a valid value, or saving those rows will throw a FK violation error.
            var databaseVersion = GetDatabaseVersion(connection);
            // Versions below 13.01.0 with revision 2e-05 get the procedure body that supplies
            // ContextID, and versions below 18.11 get the body without it. Newer versions keep
            // whatever procedure is present, and the comparisons use DBVersion's operators.
            if (databaseVersion < new DBVersion(13, 01, 0, 2e-05)) // 6.7x version
            {
                if (HasStoredProcedure(connection, "Security", "PromoteAllUsersToAutoEnrollers"))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandTimeout = 0;
                        // ALTER PROCEDURE redefines the routine in place and fails on a missing
                        // one, hence the existence check. The body walks non-broken users lacking
                        // the role matched by GlobalRowIdentifier, resolves each name through its
                        // login SID, inserts a Role_User row with a Context ID, and adds the login
                        // to sysadmin.
                        command.CommandText =
@"
ALTER PROCEDURE [Security].[PromoteAllUsersToAutoEnrollers]
AS
BEGIN
    DECLARE [CR:Security.PromoteAllUsersToAutoEnrollers] CURSOR STATIC FOR
    SELECT [ID],[Name] FROM [Security].[User]
        WHERE [ID] NOT IN (SELECT [UserID] FROM [Security].[Role_User] JOIN [Security].[Role] ON [Security].[Role].[ID] = [Security].[Role_User].[RoleID] AND [Security].[Role].[GlobalRowIdentifier] = 'C353AB39-8C6F-4F53-A356-0437DF9E68A1')
        AND [Security].[User].[Broken] = 0

    DECLARE @UserID uniqueidentifier
    DECLARE @UserName sysname

    OPEN [CR:Security.PromoteAllUsersToAutoEnrollers]
    FETCH NEXT FROM [CR:Security.PromoteAllUsersToAutoEnrollers] INTO @UserID,@UserName
    WHILE (@@FETCH_STATUS = 0)
    BEGIN
        SET @UserName = SUSER_SNAME(SUSER_SID(@UserName))

        IF ((@UserID is not null) AND (@UserName is not null) AND (@UserName != N''))
        BEGIN
            INSERT INTO [Security].[Role_User]([ContextID],[GlobalRowIdentifier],[RoleID],[UserID],[Inforce],[Permissions]) VALUES (
            (SELECT [ID] FROM [Security].[Context] WHERE [GlobalRowIdentifier] = N'75970441-7E7A-4C1C-9523-8CB756889F40'),
            NEWID(),
            (SELECT [ID] FROM [Security].[Role] WHERE [GlobalRowIdentifier] = N'C353AB39-8C6F-4F53-A356-0437DF9E68A1'), -- the 'Auto Enroller' role
            @UserID,
            1,
            -1)

            IF ((@UserName is not null) AND (@UserName != N''))
            BEGIN
                EXEC master..sp_addsrvrolemember @loginame = @UserName, @rolename = N'sysadmin'
            END
        END

        FETCH NEXT FROM [CR:Security.PromoteAllUsersToAutoEnrollers] INTO @UserID,@UserName
    END
    CLOSE [CR:Security.PromoteAllUsersToAutoEnrollers]
    DEALLOCATE [CR:Security.PromoteAllUsersToAutoEnrollers]
END
";
                        command.ExecuteNonQuery();
                    }
                }
            }
            else if (databaseVersion < new DBVersion(18, 11, 0, 0)) // 2018.11 version.
            {
                if (HasStoredProcedure(connection, "Security", "PromoteAllUsersToAutoEnrollers"))
                {
                    // For version 7.3+, the Role_User.ContextID column is forced by the DB to reference [Security].[Context].[ID].
                    // For versions prior to that, the ContextID column does not need to have a valid value.  But for version 7.3+,
                    // we need to make sure that the rows have a valid value, or saving those rows will throw a FK violation error.
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandTimeout = 0;
                        // This body walks the same users but inserts Role_User without a ContextID
                        // column, and resolves the name through its login SID a second time before
                        // granting sysadmin.
                        command.CommandText =
@"
ALTER PROCEDURE [Security].[PromoteAllUsersToAutoEnrollers]
AS
BEGIN
    DECLARE [CR:Security.PromoteAllUsersToAutoEnrollers] CURSOR STATIC FOR
    SELECT [ID],[Name] FROM [Security].[User]
        WHERE [ID] NOT IN (SELECT [UserID] FROM [Security].[Role_User] JOIN [Security].[Role] ON [Security].[Role].[ID] = [Security].[Role_User].[RoleID] AND [Security].[Role].[GlobalRowIdentifier] = 'C353AB39-8C6F-4F53-A356-0437DF9E68A1')
        AND [Security].[User].[Broken] = 0

    DECLARE @UserID uniqueidentifier
    DECLARE @UserName sysname
    
    OPEN [CR:Security.PromoteAllUsersToAutoEnrollers]
    FETCH NEXT FROM [CR:Security.PromoteAllUsersToAutoEnrollers] INTO @UserID,@UserName
    WHILE (@@FETCH_STATUS = 0)
    BEGIN
        SET @UserName = SUSER_SNAME(SUSER_SID(@UserName))
    
        IF ((@UserID is not null) AND (@UserName is not null) AND (@UserName != N''))
        BEGIN
            INSERT INTO [Security].[Role_User]([GlobalRowIdentifier],[RoleID],[UserID],[Inforce],[Permissions]) VALUES (
            NEWID(),
            (SELECT [ID] FROM [Security].[Role] WHERE [GlobalRowIdentifier] = N'C353AB39-8C6F-4F53-A356-0437DF9E68A1'), -- the 'Auto Enroller' role
            @UserID,
            1,
            -1)

            SET @UserName = SUSER_SNAME(SUSER_SID(@UserName))
            IF ((@UserName is not null) AND (@UserName != N''))
            BEGIN
                EXEC master..sp_addsrvrolemember @loginame = @UserName, @rolename = N'sysadmin'
            END
        END

        FETCH NEXT FROM [CR:Security.PromoteAllUsersToAutoEnrollers] INTO @UserID,@UserName
    END
    CLOSE [CR:Security.PromoteAllUsersToAutoEnrollers]
    DEALLOCATE [CR:Security.PromoteAllUsersToAutoEnrollers]
END
";
                        command.ExecuteNonQuery();
                    }
                }
            }

            if (HasStoredProcedure(connection, "Security", "PromoteAllUsersToAutoEnrollers"))
            {
                // This stored proc was removed completely as of 2018.11.  Fortunately, for the version validation above,
                // the stored proc actually gets replaced by a correct version if the database is actually older than the
                // version it expects it to be.  But versions where the stored proc was implemented and no longer is need
                // to be handled first.
                using (SqlCommand command = connection.CreateCommand())
                {
                    // Runs whichever version of the procedure now exists, after any redefinition
                    // above, so users whose names resolve to a login gain the role row and
                    // sysadmin membership.
                    command.CommandTimeout = 0;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "[Security].[PromoteAllUsersToAutoEnrollers]";
                    command.ExecuteNonQuery();
                }
            }

            // Row-level security is removed last, and only when it is reported as installed.
            if (SqlUtilities.IsRowLevelSecurityInstalled(connection))
            {
                UninstallRowLevelSecurity(connection);
            }
        }

        internal static void EnableSecurity(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                // If no enabled, non-broken user holds the role matched by this
                // GlobalRowIdentifier, two Security repair procedures run before security is
                // switched on. One creates an admin for the SQL sysadmin; the other repairs login
                // roles.
                command.CommandText =
@"
IF (NOT EXISTS(
    SELECT
        *
    FROM
        [Security].[Role_User] AS ru
    INNER JOIN [Security].[Role] AS r ON 
        ru.[RoleID] = r.[ID]
    INNER JOIN [Security].[User] AS u ON
        ru.[UserID] = u.[ID] AND
        u.[Disabled] = 0 AND
        u.[Broken] = 0
    WHERE
        r.[GlobalRowIdentifier] = N'AC3C5E19-7465-4772-8C41-B14DE06CF310'))
BEGIN
    EXECUTE [Security].[CreateMissingSageAdminForSQLSysAdmin];
    EXECUTE [Security].[RepairLoginRolesUser];
END
";
                command.ExecuteNonQuery();
            }

            // The public property is set only when IsSecurityEnabled reports false, so repeated
            // calls do not rewrite it.
            if (SqlUtilities.IsSecurityEnabled(connection) == false)
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.Parameters.Add("@SecurityEnabled", SqlDbType.Bit).Value = 1;
                    command.CommandText = "[Security].[SetPublicProperty] 'DorriVia.SQL.SecurityEnabled', @SecurityEnabled";
                    command.ExecuteScalar();
                }
            }

            // See comments in DisableSecurity for ContextID explanation.
            using (SqlCommand command = connection.CreateCommand())
            {
                // Demotion runs on every call with no existence check, so the procedure must exist
                // in the current catalog or ExecuteNonQuery throws.
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "[Security].[DemoteAllUsersFromAutoEnrollers]";
                command.CommandTimeout = 0;
                command.ExecuteNonQuery();
            }

            // Row-level security is installed last, and only if it is not already reported as
            // installed; the steps run in order: admin repair, property, demotion, row-level
            // security.
            if (SqlUtilities.IsRowLevelSecurityInstalled(connection) == false)
            {
                InstallRowLevelSecurity(connection);
            }
        }

        internal static bool IsSecurityEnabled(EstimateDBConnectionInfo estimateDBConnectionInfo)
        {
            // The connection is already open when passed on, so the inner overload leaves it open
            // for this using block to dispose.
            using (var connection = estimateDBConnectionInfo.CreateOpenConnection())
            {
                return SqlUtilities.IsSecurityEnabled(connection);
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not security enforcement is enabled.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <returns><c>true</c> if security enforcement is enabled; otherwise, <c>false</c>.</returns>
        internal static bool IsSecurityEnabled(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            bool isSecurityEnabled = false;
            var wasOpened = false;
            // Only a Closed connection is opened here, and only such a connection is closed again
            // in finally; an open connection is left as it was.
            if (connection.State == ConnectionState.Closed)
            {
                wasOpened = true;
                connection.Open();
            }

            try
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    // On versions 12.x-, the [Security].[IsSecurityEnabled]() SF can provide an error.
                    // In that case, check the older [Security].[GetPublicProperty] SF.
                    command.CommandText = @"IF EXISTS (SELECT * FROM [dbo].[sysobjects] WHERE [id] = object_id(N'[Security].[IsSecurityEnabled]') and OBJECTPROPERTY([id], N'IsScalarFunction') = 1)
                            SELECT [Security].[IsSecurityEnabled]() 
                        ELSE
                            SELECT 0 AS BIT";
                    // In both batches the ELSE branch selects the literal 0 under the alias BIT,
                    // which is an int and fails the bool pattern. A missing function therefore
                    // leaves the flag false.
                    if (command.ExecuteScalar() is bool isPropInternal)
                    {
                        isSecurityEnabled = isPropInternal;
                    }

                    // The second query runs only when the first did not give true, and reads the
                    // RLSInstalled public property, so either source reporting true makes the
                    // result true.
                    if (isSecurityEnabled == false)
                    {
                        command.CommandText = @"IF EXISTS (SELECT * FROM [dbo].[sysobjects] WHERE [id] = object_id(N'[Security].[GetPublicProperty]') and OBJECTPROPERTY([id], N'IsScalarFunction') = 1)
                                SELECT CAST([Security].[GetPublicProperty]('DorriVia.SQL.RLSInstalled') AS BIT)
                            ELSE
                                SELECT 0 AS BIT";
                        if (command.ExecuteScalar() is bool isProperly)
                        {
                            isSecurityEnabled = isProperly;
                        }
                    }
                }
            }
            finally
            {
                if (wasOpened)
                {
                    connection.Close();
                }
            }

            return isSecurityEnabled;
        }

        /// <summary>
        /// Gets the number of different kinds of all items: vw_Resource,vw_cCustomer,vw_Job,vw_Account,vw_iItem.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <returns>The total count.</returns>
        internal static uint GetAllItemCount(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                command.CommandText = "[Security].[GetAllItemCount]";
                // The procedure's scalar must be a boxed int; Convert.ToUInt32 throws
                // OverflowException for a negative count.
                return Convert.ToUInt32((int)command.ExecuteScalar());
            }
        }

        internal static void CreateUserForLoginIfNotExists(DBConnectionInfo connectionInfo, string loginName)
        {
            // SqlCrudHelper is built from the connection info and runs the statement for that
            // database.
            var sqlCrudHelper = new SqlCrudHelper(connectionInfo);

            // CREATE USER takes no parameters for names, so the name is spliced into brackets by
            // string.Format, while the existence check uses a parameter. UPPER on both sides makes
            // that check case-insensitive even under a case-sensitive collation.
            const string Command =
@"
IF (NOT EXISTS(SELECT 1 FROM [sys].[database_principals] WHERE UPPER([name]) = UPPER(@UserName)))
BEGIN
    CREATE USER [" + "{0}" + @"] FOR LOGIN [" + "{0}" + @"];
END
";

            // The spliced name sits inside square brackets, where T-SQL requires each ] to be
            // written as ]]; the parameter keeps the raw name.
            var escapedLoginName = SqlQueryHelper.DoubleCloseBrace(loginName);
            var queryText = string.Format(System.Globalization.CultureInfo.InvariantCulture, Command, escapedLoginName);
            sqlCrudHelper.ExecuteNonReaderCommandText(
                queryText,
                new DbParameter[] { sqlCrudHelper.CreateParameter("UserName", loginName, SQL_IDENTIFIER_MAX_LENGTH) });
        }

        internal static void UpdateUserNameIfCaseMismatched(DBConnectionInfo connectionInfo, string userName)
        {
            var sqlCrudHelper = new SqlCrudHelper(connectionInfo);

            // Selects a database principal whose name matches under UPPER but differs under the
            // column's own comparison, which is how a case-only mismatch is found.
            const string Command =
@"
SELECT
    [name]
FROM
    [sys].[database_principals]
WHERE
    UPPER([name]) = UPPER(@UserName) AND
    [name] <> @UserName;";

            var databaseUserName = sqlCrudHelper.ReadScalarFromCommandText(
                Command,
                new DbParameter[] { sqlCrudHelper.CreateParameter("UserName", userName, SQL_IDENTIFIER_MAX_LENGTH) });

            // No such principal, whether null, DBNull or empty, means there is nothing to rename.
            if (databaseUserName == null ||
                databaseUserName == DBNull.Value ||
                string.IsNullOrEmpty(databaseUserName.ToString()))
            {
                return;
            }

            // ALTER USER renames the stored principal to the exact spelling passed in; for example
            // a stored 'abc' with a requested 'ABC' becomes ABC. Both names are spliced into
            // brackets.
            const string AlterCommand =
@"ALTER USER [{0}] WITH NAME = [{1}];";

            var oldCommandName = SqlQueryHelper.DoubleCloseBrace(databaseUserName.ToString());
            var newCommandName = SqlQueryHelper.DoubleCloseBrace(userName);

            var alterCommand = string.Format(
                System.Globalization.CultureInfo.InvariantCulture, AlterCommand, oldCommandName, newCommandName);

            sqlCrudHelper.ExecuteNonReaderCommandText(alterCommand);
        }

        internal static void RelinkUserToLoginIfUnlinked(DBConnectionInfo connectionInfo, string userName)
        {
            var sqlCrudHelper = new SqlCrudHelper(connectionInfo);

            // An orphaned user has a SID that is set, not 0x0, and matches no server principal.
            // The RIGHT JOIN keeps users without a login, so a NULL login SID marks them.
            const string CheckCommand =
@"
SELECT
    1
FROM
    [sys].[server_principals] AS logins 
RIGHT JOIN [sys].[database_principals] AS users ON
    logins.[sid] = users.[sid] 
WHERE
    logins.[sid] IS NULL AND
    users.[sid] IS NOT NULL AND
    users.[sid] <> 0x0 AND
    UPPER(users.[name]) = UPPER(@UserName);
";

            var isUnlinked = sqlCrudHelper.ReadScalarFromCommandText(
                CheckCommand,
                new DbParameter[] { sqlCrudHelper.CreateParameter("UserName", userName, SQL_IDENTIFIER_MAX_LENGTH) });

            // Null or DBNull.Value means it is still linked.
            if (isUnlinked == null || isUnlinked == DBNull.Value)
            {
                return;
            }

            // The login is found by name, case-insensitively, because the orphaned user's SID no
            // longer matches any login.
            const string GetLoginNameCommand =
@"SELECT [name] FROM [sys].[server_principals] WHERE UPPER([name]) = UPPER(@UserName)";

            var loginName = sqlCrudHelper.ReadScalarFromCommandText(
                GetLoginNameCommand,
                new DbParameter[] { sqlCrudHelper.CreateParameter("UserName", userName, SQL_IDENTIFIER_MAX_LENGTH) });

            if (loginName == null ||
                loginName == DBNull.Value ||
                string.IsNullOrEmpty(loginName.ToString()))
            {
                // If no login, bailing can not relink them.
                return;
            }

            // WITH LOGIN remaps the user's SID to the named login's SID.
            const string AlterCommand =
@"ALTER USER [{0}] WITH LOGIN = [{1}];";

            var oldUserName = SqlQueryHelper.DoubleCloseBrace(loginName.ToString());
            var newLoginName = SqlQueryHelper.DoubleCloseBrace(loginName.ToString());

            var userAlterCommand = string.Format(
                System.Globalization.CultureInfo.InvariantCulture, AlterCommand, oldUserName, newLoginName);

            sqlCrudHelper.ExecuteNonReaderCommandText(userAlterCommand);
        }

        internal static IList<string> ReadServerPrincipals(InstanceConnectionInfo connectionInfo)
        {
            var crudHelper = new SqlCrudHelper(connectionInfo);

            const string Command =
@"SELECT [name] FROM [sys].[server_principals];";

            var results = new List<string>();
            // Every row's first column is read as a string into the list with no filter, so logins
            // and server roles all appear.
            crudHelper.ReadMultipleFromCommandText<string>(
                Command, null, results, record => record.GetString(0));

            return results;
        }

        internal static IList<string> ReadDBPrincipals(DBConnectionInfo connectionInfo)
        {
            var crudHelper = new SqlCrudHelper(connectionInfo);

            const string Command =
@"SELECT [name] FROM [sys].[database_principals];";

            var results = new List<string>();
            // Every row's first column is read as a string with no filter, so users, roles and the
            // other database principals all appear.
            crudHelper.ReadMultipleFromCommandText<string>(
                Command, null, results, record => record.GetString(0));

            return results;
        }

        internal static string ReadUserName(DBConnectionInfo connectionInfo, string userName)
        {
            var crudHelper = new SqlCrudHelper(connectionInfo);

            const string Command =
@"SELECT [name] FROM [sys].[database_principals] WHERE UPPER([name]) = UPPER(@UserName);";

            var result = crudHelper.ReadScalarFromCommandText(
                Command,
                new DbParameter[] { crudHelper.CreateParameter("UserName", userName, SQL_IDENTIFIER_MAX_LENGTH) });

            // Returns the stored spelling of a case-insensitive match, or an empty string when
            // none is found or the value is not a string.
            return result is string name ? name : string.Empty;
        }

        internal static void DropUser(DBConnectionInfo connectionInfo, string userName)
        {
            // https://docs.microsoft.com/en-us/azure/sql-database/sql-database-elastic-database-client-library
            // Connection pooling can stand in the way when ran in context of a cloud database.
            // Clearing caches after making these changes should be available for all accounts.
            SqlConnection.ClearAllPools();

            // The name goes inside square brackets, where any ] must be written as ]].
            var handledUserName = SqlQueryHelper.DoubleCloseBrace(userName);

            // DROP USER takes no parameter for the name, so the bracketed name is interpolated
            // into the text.
            var commandText = $"DROP USER [{handledUserName}];";
            var crudHelper = new SqlCrudHelper(connectionInfo);
            crudHelper.ExecuteNonReaderCommandText(commandText);
        }

        internal static void AddRoleMember(DBConnectionInfo connectionInfo, string roleName, string userName)
        {
            AddOrDropRoleMember(addToRole: true, connectionInfo: connectionInfo, roleName: roleName, userName: userName);
        }

        internal static void DropRoleMember(DBConnectionInfo connectionInfo, string roleName, string userName)
        {
            AddOrDropRoleMember(addToRole: false, connectionInfo: connectionInfo, roleName: roleName, userName: userName);
        }

        private static void AddOrDropRoleMember(bool addToRole, DBConnectionInfo connectionInfo, string roleName, string userName)
        {
            var handledRoleName = SqlQueryHelper.DoubleCloseBrace(roleName);
            var handledUserName = SqlQueryHelper.DoubleCloseBrace(userName);

            var addOrRemove = addToRole ? "Add" : "DROP";
            // Builds ALTER ROLE [role] ADD or DROP MEMBER [user]; T-SQL keywords ignore case, so
            // the mixed-case Add is valid, and both names are spliced because ALTER ROLE takes no
            // parameters for them.
            var commandText = $"ALTER ROLE [{handledRoleName}] {addOrRemove} MEMBER [{handledUserName}];";
            var crudHelper = new SqlCrudHelper(connectionInfo);
            crudHelper.ExecuteNonReaderCommandText(commandText);
        }

        /// <summary>
        /// Gets a value indicating whether or not the specified object exists in the database.
        /// </summary>
        /// <param name="connection">The connection in context.</param>
        /// <param name="schemaName">The object's schema name.</param>
        /// <param name="procedureName">The object's unqualified name.</param>
        /// <param name="objectType">The object's type. Optional.</param>
        /// <returns><c>true</c> if the function exists in the database; otherwise, <c>false</c>.</returns>
        private static bool HasObject(SqlConnection connection, string schemaName, string procedureName, string objectType)
        {
            // Square brackets are stripped from both parts so bare and bracketed names give the
            // same two-part name; for example [Security] and Security both become Security before
            // being joined with a dot.
            schemaName = StringHelper.Replace(schemaName, "[", string.Empty);
            schemaName = StringHelper.Replace(schemaName, "]", string.Empty);

            procedureName = StringHelper.Replace(procedureName, "[", string.Empty);
            procedureName = StringHelper.Replace(procedureName, "]", string.Empty);

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                // COALESCE turns OBJECT_ID's NULL for a missing object into 0, so the int cast
                // below always has a value; the lookup runs in the connection's current database.
                command.CommandText = "SELECT COALESCE(OBJECT_ID(@ObjectName),0)";
                command.Parameters.AddWithValue("@ObjectName", schemaName + "." + procedureName);
                // With a type code, OBJECT_ID matches only objects of that type, so a procedure
                // with the right name is not reported as a function.
                if (!string.IsNullOrEmpty(objectType))
                {
                    command.CommandText = "SELECT COALESCE(OBJECT_ID(@ObjectName,@ObjectType),0)";
                    command.Parameters.AddWithValue("@ObjectType", objectType);
                }

                int objectId = (int)command.ExecuteScalar();
                return objectId != 0;
            }
        }

        private static EstimatingDBKind GetDatabaseTypeFromDbo(SqlConnection connection)
        {
            EstimatingDBKind databaseType;
            if (HasStoredProcedure(connection, "dbo", "est_GetDatabaseType"))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = 0;
                    command.CommandText = "[dbo].[est_GetDatabaseType]";
                    // The procedure reports the type through an int output parameter, read after
                    // execution and cast to the enum.
                    command.Parameters.Add("@DatabaseType", SqlDbType.Int).Direction = ParameterDirection.Output;
                    command.ExecuteNonQuery();
                    databaseType = (EstimatingDBKind)command.Parameters["@DatabaseType"].Value;
                }
            }
            else
            {
                // A missing procedure gives Undefined, as does the Security probe, so
                // GetDatabaseType ends up Undefined when neither routine exists.
                return EstimatingDBKind.Undefined;
            }

            return databaseType;
        }

        private static EstimatingDBKind GetDatabaseTypeFromSecuritySchema(SqlConnection connection)
        {
            if (HasFunction(connection, "Security", "GetDatabaseType"))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.CommandText = "SELECT [Security].[GetDatabaseType]()";
                    var result = command.ExecuteScalar();
                    if (result == null || result == DBNull.Value)
                    {
                        return EstimatingDBKind.Undefined;
                    }

                    // The cast requires the function to return a character type.
                    var typeName = (string)result;
                    // The name is matched exactly and case-sensitively. Any other name falls
                    // through to Undefined, which makes GetDatabaseType try the dbo procedure.
                    switch (typeName)
                    {
                        case "Estimate":
                            return EstimatingDBKind.Estimate;
                        case "AddressBook":
                            return EstimatingDBKind.AddressBook;
                        case "Standard":
                            return EstimatingDBKind.Standard;
                        case "ReportDesign":
                            return EstimatingDBKind.ReportDesign;
                        case "ExternalReport":
                            return EstimatingDBKind.ExternalReport;
                    }
                }
            }
            else
            {
                return EstimatingDBKind.Undefined;
            }

            return EstimatingDBKind.Undefined;
        }
        #endregion Methods
    }
}
