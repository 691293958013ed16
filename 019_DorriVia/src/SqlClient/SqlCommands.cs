using Sage.Database.SqlClient;
using DorriVia.Data.EntityValues;
using DorriVia.Database;
using DorriVia.Resources;
using Sage.Security.ACL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace DorriVia.SqlClient
{
    /// <summary>
    /// Contains the SQL statements associated with manipulating databases and tables.
    /// </summary>
    internal static class SqlCommands
    {
        #region Public Methods (15)
        /// <summary>
        /// re-Indexes all the tables within the database.
        /// </summary>
        /// <param name="connection"></param>
        public static void DBReindexAllTables(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                // Timeout 0 means no client-side limit, because rebuilding every table can run
                // long.
                command.CommandTimeout = 0;
                command.CommandType = CommandType.StoredProcedure;
                // sp_MSforeachtable runs command1 once per user table, replacing ? with that
                // table's name.
                command.CommandText = "sp_MSforeachtable";

                // In DBCC DBREINDEX, a blank index name rebuilds every index on the table, and
                // fill factor 0 keeps each index's stored fill factor.
                DbParameter parameter = ParameterHelper.CreateParameter(
                    "command1",
                    string.Format(CultureInfo.InvariantCulture, "DBCC DBREINDEX ('?', N' ', 0)"));

                command.Parameters.Add(parameter);

                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Toggles the specified check constraint on the specified table.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="checkConstraintName"></param>
        /// <param name="tableName"></param>
        public static void EnableTableCheckConstraint(SqlConnection connection, string checkConstraintName, string tableName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (string.IsNullOrEmpty(checkConstraintName))
            {
                throw new ArgumentException(Strings.TriggerNameBlankMsg, nameof(checkConstraintName));
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException(Strings.TableNameBlankMsg, nameof(tableName));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                // Names are inserted as given, without brackets or escaping. A name that needs
                // quoting must be passed already bracketed.
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} CHECK CONSTRAINT {1}", tableName, checkConstraintName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Toggles the specified trigger on the specified table.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="triggerName"></param>
        /// <param name="tableName"></param>
        public static void EnableTableTrigger(SqlConnection connection, string triggerName, string tableName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (string.IsNullOrEmpty(triggerName))
            {
                throw new ArgumentException(Strings.TriggerNameBlankMsg, nameof(triggerName));
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException(Strings.TableNameBlankMsg, nameof(tableName));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                // Names are inserted as given, as in EnableTableCheckConstraint.
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "ENABLE TRIGGER {0} ON {1}", triggerName, tableName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Toggles the specified trigger on the specified table.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="triggerName"></param>
        /// <param name="tableName"></param>
        public static void DisableTableTrigger(SqlConnection connection, string triggerName, string tableName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (string.IsNullOrEmpty(triggerName))
            {
                throw new ArgumentException(Strings.TriggerNameBlankMsg, nameof(triggerName));
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException(Strings.TableNameBlankMsg, nameof(tableName));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "DISABLE TRIGGER {0} ON {1}", triggerName, tableName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Toggles the specified trigger on the database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="triggerName"></param>
        public static void EnableDBTrigger(SqlConnection connection, string triggerName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (string.IsNullOrEmpty(triggerName))
            {
                throw new ArgumentException(Strings.TriggerNameBlankMsg, nameof(triggerName));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                // The trigger name is inserted as given, without brackets or escaping.
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "ENABLE TRIGGER {0} ON DATABASE", triggerName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Toggles the specified trigger on the database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="triggerName"></param>
        public static void DisableDBTrigger(SqlConnection connection, string triggerName)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (string.IsNullOrEmpty(triggerName))
            {
                throw new ArgumentException(Strings.TriggerNameBlankMsg, nameof(triggerName));
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "DISABLE TRIGGER {0} ON DATABASE", triggerName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Backs up the specified database to the designated file.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <param name="backupFilePath"></param>
        public static void BackupDatabase(SqlConnection connection, string databaseName, string backupFilePath)
        {
            BackupDatabaseWithProgress(connection, databaseName, backupFilePath, null);
        }

        /// <summary>
        /// Backs up the specified database to the designated file and provides feedback via the specified SqlInfoMessageEventHandler.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <param name="backupFilePath"></param>
        /// <param name="onInfoMessage"></param>
        public static void BackupDatabaseWithProgress(SqlConnection connection, string databaseName, string backupFilePath, SqlInfoMessageEventHandler onInfoMessage)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (string.IsNullOrEmpty(backupFilePath))
            {
                throw new ArgumentException(Strings.BackupFileBlankMsg, nameof(backupFilePath));
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentException(Strings.DatabaseNameBlankMsg, nameof(databaseName));
            }

            // Only the presence of the backup compression setting is tested, not its value. When
            // the setting exists and the server is not Express, COMPRESSION is requested explicitly.
            bool compressionSupported = DoesDatabaseServerSupportBackupCompression(connection);

            SetupBackupDirectory(connection, backupFilePath);

            // ChangeDatabase needs an open connection. The connection is left on databaseName, and
            // MasterExecuteNonQuery returns it there after the backup runs in master.
            SqlConnectionHelper.OpenConnection(connection);
            // CHECKPOINT acts on the current database, so it must run inside the database being
            // backed up. It writes dirty pages to disk before the backup starts.
            connection.ChangeDatabase(databaseName);

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                command.CommandText = "CHECKPOINT;";

                command.ExecuteNonQuery();
            }

            // STATS sets the progress interval in percent. A value of 2 gives about 50 messages
            // for a caller showing progress, and 10 gives about 10 when there is no handler.
            int statFreqCount = onInfoMessage != null ? 2 : 10;
            // COPY_ONLY keeps this backup out of the database's regular backup sequence. INIT
            // overwrites any sets already in the file, so the file holds only this backup, which
            // Restore and GetBackupLogicalFileInfo read as set 1. SKIP ignores expiration checks
            // on existing sets.
            string commandText = string.Format(
                CultureInfo.InvariantCulture,
                "BACKUP DATABASE [{0}] TO  DISK = N'{1}' WITH COPY_ONLY, NOFORMAT, INIT, NAME = N'{4}-Full Database Backup', SKIP, NOREWIND, NOUNLOAD, {3} STATS = {2}",
                databaseName.EscapeSqlBracket(),
                backupFilePath.EscapeSqlQuote(),
                statFreqCount,
                compressionSupported ? "COMPRESSION," : string.Empty,
                databaseName.EscapeSqlQuote());

            SqlConnection.ClearAllPools(); //Clear the pool so connection releases DB.
            DoSqlActionWithMessageFilter(connection, () => MasterExecuteNonQuery(connection, commandText), onInfoMessage);
        }

        /// <summary>
        /// Restores the specified database backup into the loaded database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="backupFilePath"></param>
        /// <param name="databaseName"></param>
        /// <param name="replace"></param>
        public static void RestoreDatabase(SqlConnection connection, string backupFilePath, string databaseName, bool replace)
        {
            RestoreDatabaseWithProgress(connection, backupFilePath, databaseName, replace, null, true);
        }

        /// <summary>
        /// Restores the specified database backup into the loaded database and provides feedback via the specified SqlInfoMessageEventHandler.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="backupFilePath"></param>
        /// <param name="databaseName"></param>
        /// <param name="replace"></param>
        /// <param name="onInfoMessage"></param>
        /// <param name="doFixup"></param>
        public static void RestoreDatabaseWithProgress(SqlConnection connection, string backupFilePath, string databaseName, bool replace, SqlInfoMessageEventHandler onInfoMessage, bool doFixup)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (string.IsNullOrEmpty(backupFilePath))
            {
                throw new ArgumentException(Strings.BackupFileBlankMsg, nameof(backupFilePath));
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentException(Strings.DatabaseNameBlankMsg, nameof(databaseName));
            }

            SqlConnection.ClearAllPools(); //Clear the pool so connection releases DB.
            // Without replace, an existing database is an error. With replace, the RESTORE below
            // gets REPLACE and overwrites it.
            if (!replace && DoesDatabaseExist(connection, databaseName))
            {
                throw new SqlLocalException(string.Format(CultureInfo.CurrentCulture, Strings.DBExistsErrorMsg, databaseName));
            }

            // The MOVE clauses need the logical file names stored in the backup.
            // GetBackupLogicalFileInfo throws unless the backup holds exactly one data file and
            // one log file.
            SqlFileLocationInfo backupLocationInfo = GetBackupLogicalFileInfo(connection, backupFilePath);
            SqlFileLocationInfo defaultLocationInfo = GetDefaultFileLocations(connection);

            // A 32-digit hex GUID ("N" format) keeps the new file names apart from the files of
            // any database already present, including the one being replaced. For a data folder
            // "X:\Data" and database "Est", the data file becomes "X:\Data\Est_<32 hex
            // digits>.mdf", and the log becomes "Est_<same digits>_Log.ldf" in the log folder.
            string uniqueFileName = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture);
            string dataSource = backupLocationInfo.Data;
            string dataDestination = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}_{2}.mdf", defaultLocationInfo.Data, databaseName, uniqueFileName);
            string logSource = backupLocationInfo.Log;
            string logDestination = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}_{2}_Log.ldf", defaultLocationInfo.Log, databaseName, uniqueFileName);
            int statFreqCount = onInfoMessage != null ? 2 : 10;
            // The restore runs while impersonating the sa login, so the caller's login needs
            // IMPERSONATE on it or the batch fails. REVERT returns to the caller's own login
            // within the same batch.
            string command = string.Format(
                    CultureInfo.InvariantCulture,
                    @"
EXECUTE AS login=N'sa';
RESTORE DATABASE [{0}] FROM DISK = N'{1}' WITH FILE = 1, NOUNLOAD, {2} STATS = {7},
    MOVE N'{3}' TO N'{4}',
    MOVE N'{5}' TO N'{6}';
REVERT;",
                    databaseName.EscapeSqlBracket(),
                    backupFilePath.EscapeSqlQuote(),
                    replace ? "REPLACE, " : string.Empty,
                    dataSource.EscapeSqlQuote(), dataDestination.EscapeSqlQuote(),
                    logSource.EscapeSqlQuote(), logDestination.EscapeSqlQuote(),
                    statFreqCount);

            DoSqlActionWithMessageFilter(
                connection,
                () => MasterExecuteNonQuery(connection, command),
                onInfoMessage);

            // The restore leaves the connection in the caller's open or closed state, which is
            // kept here and restored in the finally block.
            var state = connection.State;
            SqlConnectionHelper.OpenConnection(connection);

            // Waits until sys.databases reports a settled state before the connection switches
            // into the restored database.
            WaitForDBSteadyState(connection, databaseName);

            connection.ChangeDatabase(databaseName);

            // Called with the connection on the restored database.
            SqlUtilities.SetCurrentDBTrustworthy(connection);

            // Captured after the switch, so currentDB here is databaseName. The finally block
            // returns the connection to it.
            string currentDB = connection.Database;

            try
            {
                if (doFixup)
                {
                    SqlConnectionHelper.OpenConnection(connection);
                    connection.ChangeDatabase(databaseName);

                    FixSecurityIfApplicable(connection);
                }

                // Cleared only when both procedures exist, which limits the call to databases that
                // carry that schema.
                if (SqlUtilities.HasStoredProcedure(connection, "Security", "SetDatabaseIsDefault") &&
                    SqlUtilities.HasStoredProcedure(connection, "dbo", "est__Construct_Select"))
                {
                    SqlUtilities.SetDatabaseIsDefault(connection, false);
                }
            }
            finally
            {
                if ((connection.State & ConnectionState.Open) == ConnectionState.Open)
                {
                    connection.ChangeDatabase(currentDB);
                }

                if ((state & ConnectionState.Open) == 0)
                {
                    //We did not have a connection to start with
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Attempts to wait for the database to reach a steady state after restore.
        /// </summary>
        public static void WaitForDBSteadyState(SqlConnection connection, string databaseName)
        {
            // Polls up to 100 times, one second apart, for about 100 seconds in all. After that it
            // returns without error whatever the state. Steady means ONLINE, or any state from
            // RECOVERY_PENDING through OFFLINE in SqlDBStatus order, so this relies on the order
            // of those enum values.
            for (int i = 0; i < 100; ++i)
            {
                SqlSystemDBInfo dbInfo = GetSystemDBInfo(connection, databaseName);

                if (
                    dbInfo.State == (byte)SqlDBStatus.ONLINE ||
                    (dbInfo.State >= (byte)SqlDBStatus.RECOVERY_PENDING && dbInfo.State <= (byte)SqlDBStatus.OFFLINE)
                )
                {
                    return;
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Gets the system information (state, collation, compatibility level, recovery model and access) of the specified database.
        /// </summary>
        /// <param name="connection">The connection being used.</param>
        /// <param name="database">The database name.</param>
        /// <returns>The system information of the database.</returns>
        public static SqlSystemDBInfo GetSystemDBInfo(SqlConnection connection, string database)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // An empty name returns null rather than throwing.
            if (string.IsNullOrEmpty(database))
            {
                return null;
            }

            // The connection must already be open, because ChangeDatabase below needs it. These
            // are the values returned when no row is found: OFFLINE, empty collation, level 0,
            // recovery None, and not accessible.
            byte state = (byte)SqlDBStatus.OFFLINE;
            string collation = string.Empty;
            int compatibility = 0;
            var recoveryModel = SqlDBRecoveryModel.None;
            bool isAccessible = false;
            bool keyFound = false;

            string currentDatabase = connection.Database;

            // Get the System related DB info (state). The database must have empty collation if it can't be accessed.
            connection.ChangeDatabase("master");

            using (SqlCommand command = connection.CreateCommand())
            {
                // UPPER on both sides gives a case-insensitive name match whatever the server
                // collation.
                command.CommandText = @"
SELECT
    [state],
    [collation_name], 
    [compatibility_level],
    [recovery_model],
    HAS_DBACCESS([name])
FROM
    [sys].[databases]
WHERE
    UPPER([name]) = UPPER(@databaseName);";
                command.Parameters.AddWithValue("@databaseName", database);

                using (var reader = command.ExecuteReader())
                {
                    // Only a found row replaces the defaults, and NULL columns keep them.
                    if (reader.Read())
                    {
                        keyFound = true;

                        if (!reader.IsDBNull(0))
                        {
                            state = reader.GetByte(0);
                        }

                        if (!reader.IsDBNull(1))
                        {
                            collation = reader.GetString(1);
                        }

                        if (!reader.IsDBNull(2))
                        {
                            compatibility = reader.GetByte(2);
                        }

                        if (!reader.IsDBNull(3))
                        {
                            recoveryModel = (SqlDBRecoveryModel)reader.GetByte(3);
                        }

                        if (!reader.IsDBNull(4))
                        {
                            // The result from HAS_DBACCESS will be 1 if the user has database access otherwise 0
                            isAccessible = reader.GetInt32(4) == 1;
                        }
                    }
                }
            }

            // The connection is returned to the database it was on, unless that was master or
            // empty.
            if (!string.IsNullOrEmpty(currentDatabase)
                && !string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase))
            {
                connection.ChangeDatabase(currentDatabase);
            }

            return new SqlSystemDBInfo(state, collation, compatibility, recoveryModel, isAccessible);
        }

        /// <summary>
        /// Defragments all of the indexes within the database.
        /// </summary>
        public static void DefragmentIndexes(SqlConnection connection, SqlInfoMessageEventHandler onInfoMessage = null)
        {
            // Runs in the connection's current database, which must contain
            // [dbo].[dba_indexDefrag_sp]. The connection must be open.
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "[dbo].[dba_indexDefrag_sp]";
                // Passes a zero delay as the time string "00:00:00".
                command.Parameters.AddWithValue("@defragDelay", "00:00:00");

                DoSqlActionWithMessageFilter(connection, () => command.ExecuteNonQuery(), onInfoMessage);
            }
        }

        /// <summary>
        /// Returns the version of the server.
        /// </summary>
        /// <returns></returns>
        public static string GetServerVersionString(DbConnection connection)
        {
            return (string)MasterExecuteScalar(connection, "SELECT @@Version");
        }

        /// <summary>
        /// Renames the specified database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <param name="proposedName"></param>
        public static void RenameDatabase(SqlConnection connection, string databaseName, string proposedName)
        {
            // The old name is passed as invalidDatabase. After the rename it no longer exists, so
            // a connection that was on it stays on master.
            MasterExecuteNonQuery(
                connection,
                string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE [{0}] MODIFY NAME = [{1}]", databaseName.EscapeSqlBracket(), proposedName.EscapeSqlBracket()),
                databaseName);
        }

        /// <summary>
        /// Determines whether or not the specified database exists on the server.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static bool DoesDatabaseExist(DbConnection connection, string databaseName)
        {
            // No matching row makes the scalar null, which gives false. The name match follows the
            // server collation, unlike the UPPER comparison in GetSystemDBInfo.
            return !string.IsNullOrEmpty((string)MasterExecuteScalar(
                connection,
                string.Format(CultureInfo.InvariantCulture, "SELECT [name] FROM sysdatabases WHERE [name] = '{0}'", databaseName.EscapeSqlQuote())));
        }

        /// <summary>
        /// Determines whether or not the specified database server can compress backups.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool DoesDatabaseServerSupportBackupCompression(DbConnection connection)
        {
            // ISNULL turns a missing option row into -1. The option's own value does not matter.
            // Express (engine edition 4) lists the option but cannot compress, so it also gives -1.
            int compressionDefault = (int)MasterExecuteScalar(
                connection,
                "SELECT CASE WHEN SERVERPROPERTY('EngineEdition') = 4 THEN -1 ELSE ISNULL((SELECT value FROM sys.configurations WHERE name = 'backup compression default'),-1) END");

            return compressionDefault != -1;
        }

        /// <summary>
        /// Creates a database on the specified connection with the given name.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <param name="dataFile"></param>
        /// <param name="logFile"></param>
        public static void CreateDatabase(SqlConnection connection, string databaseName, string dataFile, string logFile)
        {
            // Extensions are appended to both paths, so pass them without one. For example,
            // dataFile "X:\Data\Est" becomes "X:\Data\Est.mdf" and logFile "X:\Data\Est" becomes
            // "X:\Data\Est_log.LDF". The logical names are the database name and the name plus
            // "_log".
            MasterExecuteNonQuery(
                connection,
                string.Format(
                    CultureInfo.InvariantCulture,
                    "CREATE DATABASE [{0}] ON PRIMARY ( NAME = N'{3}', FILENAME = N'{1}.mdf' ) LOG ON ( NAME = N'{3}_log', FILENAME = N'{2}_log.LDF' )",
                    databaseName.EscapeSqlBracket(),
                    dataFile.EscapeSqlQuote(),
                    logFile.EscapeSqlQuote(),
                    databaseName.EscapeSqlQuote()));

            // Polls every 30 seconds until state is 0 (ONLINE), with no upper bound. A missing row
            // leaves @state NULL, which ends the loop at once. The USE then fails if the database
            // still cannot be entered, and ExecuteNonQuery discards the SELECT result.
            string sql = string.Format(
                CultureInfo.InvariantCulture,
@"
DECLARE @retries int = 6 DECLARE @state int
SELECT @state = [state] from sys.databases where [name] = N'{1}'
WHILE (@state != 0)
BEGIN
WAITFOR DELAY '00:00:30'
SELECT @state = [state] from sys.databases where [name] = N'{1}'
END
USE [{0}]
SELECT @@VERSION [Version];",
                databaseName.EscapeSqlBracket(),
                databaseName.EscapeSqlQuote());

            // MasterExecuteNonQuery sets timeout 0, so the client does not cut this wait short.
            MasterExecuteNonQuery(
                connection,
                sql);
        }

        /// <summary>
        /// Sets the database recovery mode to simple for the specified database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        public static void SimpleModeRecovery(SqlConnection connection, string databaseName)
        {
            MasterExecuteNonQuery(
                connection,
                string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE [{0}] SET RECOVERY SIMPLE", databaseName.EscapeSqlBracket()));
        }

        /// <summary>
        /// Drops the specified database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        public static void DropDatabase(SqlConnection connection, string databaseName)
        {
            DropDatabase(connection, databaseName, false);
        }

        /// <summary>
        /// Drops the specified database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <param name="singleUserMode"></param>
        public static void DropDatabase(SqlConnection connection, string databaseName, bool singleUserMode)
        {
            // Pooled connections still using the database would block the DROP.
            SqlConnection.ClearAllPools(); //Clear the pool so connection releases DB.

            if (singleUserMode)
            {
                // SINGLE_USER WITH ROLLBACK IMMEDIATE first disconnects other sessions and rolls
                // back their open transactions.
                SetSingleUserMode(connection, databaseName);
            }

            // databaseName is passed as invalidDatabase, so the connection is never switched back
            // into the dropped database.
            MasterExecuteNonQuery(
                connection,
                string.Format(CultureInfo.InvariantCulture, "DROP DATABASE [{0}]", databaseName.EscapeSqlBracket()),
                databaseName);
        }

        /// <summary>
        /// Moves the specified database into single user mode.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        public static void SetSingleUserMode(SqlConnection connection, string databaseName)
        {
            // ROLLBACK IMMEDIATE ends other sessions' open transactions at once instead of waiting
            // for them to finish.
            MasterExecuteNonQuery(
                connection,
                string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", databaseName.EscapeSqlBracket()));
        }

        /// <summary>
        /// Sets the specified database to restricted user mode. Only users with the db_owner, dbcreator, or sysadmin roles
        /// can access the database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        public static void SetRestrictedUserMode(SqlConnection connection, string databaseName)
        {
            MasterExecuteNonQuery(
                connection,
                string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE [{0}] SET RESTRICTED_USER WITH ROLLBACK IMMEDIATE", databaseName.EscapeSqlBracket()));
        }

        /// <summary>
        /// Moves the specified database back into multi-user mode.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        public static void SetMultiuserMode(SqlConnection connection, string databaseName)
        {
            MasterExecuteNonQuery(
                connection,
                string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE [{0}] SET MULTI_USER", databaseName.EscapeSqlBracket()));
        }

        /// <summary>
        /// Detaches the given database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        public static void DetachDatabase(SqlConnection connection, string databaseName)
        {
            // 'true' is the skip-checks argument, which skips UPDATE STATISTICS before detaching.
            // databaseName is passed as invalidDatabase for the same reason as DropDatabase.
            MasterExecuteNonQuery(
                connection,
                string.Format(CultureInfo.InvariantCulture, "EXEC sp_detach_db '{0}', 'true'", databaseName.EscapeSqlQuote()),
                databaseName);
        }

        /// <summary>
        /// Attaches the given database using the specified data/log file paths.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <param name="fullPathDataFile"></param>
        /// <param name="fullPathLogFile"></param>
        public static void AttachDatabase(SqlConnection connection, string databaseName, string fullPathDataFile, string fullPathLogFile)
        {
            string sqlAction = string.Format(
                CultureInfo.InvariantCulture,
                "CREATE DATABASE [{0}] ON (FILENAME = '{1}') FOR ATTACH",
                databaseName.EscapeSqlBracket(),
                fullPathDataFile.EscapeSqlQuote());

            // Without a log path only the data file is named, and SQL Server takes the log
            // location recorded in that file.
            if (!string.IsNullOrEmpty(fullPathLogFile))
            {
                sqlAction = string.Format(
                    CultureInfo.InvariantCulture,
                    "CREATE DATABASE [{0}] ON (FILENAME = '{1}'), (FILENAME ='{2}') FOR ATTACH",
                    databaseName.EscapeSqlBracket(),
                    fullPathDataFile.EscapeSqlQuote(),
                    fullPathLogFile.EscapeSqlQuote());
            }

            MasterExecuteNonQuery(connection, sqlAction);
        }

        /// <summary>
        /// Gets the used size of the database in bytes.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static ulong GetDatabaseSize(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // Runs in the connection's current database through db_name(), not in master. The
            // connection must be open.
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                command.CommandText = @"
SELECT 
CAST(ISNULL((select sum(cast(gs.size as float))*convert(float,8) from sys.database_files gs where gs.data_space_id = g.data_space_id), 0) AS float) AS [Size]
FROM
master.sys.databases AS dtb,
sys.filegroups AS g
WHERE
(dtb.name=db_name())
";

                var result = command.ExecuteScalar();

                // Size counts 8 KB pages, so 1,280 pages give 10,240 KB, returned as 10,485,760
                // bytes. Convert.ToUInt64 rounds any fraction to the nearest whole number.
                var kbUsage = Convert.ToUInt64((double)result);

                return kbUsage * 1024;
            }
        }

        /// <summary>
        /// Gets the backup directory as selected within SQL Server.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static string GetBackupDirectory(DbConnection connection)
        {
            // xp_instance_regread maps the path to the current instance's own registry key.
            object result = MasterExecuteScalar(connection, // User Master DB because it is guaranteed to exist.
@"
declare @BackupDirectory nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'BackupDirectory', @BackupDirectory OUTPUT

select @BackupDirectory [BackupDirectory]
");
            // An unset registry value comes back as NULL and is returned as an empty string.
            return result != null && result != DBNull.Value ? (string)result : string.Empty;
        }

        /// <summary>
        /// Gets the default directory as selected within SQL Server.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static SqlFileLocationInfo GetDefaultFileLocations(SqlConnection connection)
        {
            SqlFileLocationInfo locations = new SqlFileLocationInfo();

            // If either registry value is missing, both fall back to SQLDataRoot plus "\DATA", so
            // a root of "X:\MSSQL" gives "X:\MSSQL\DATA". That fallback is written back to the
            // registry and persists for later calls.
            using (DataTable dataTable = MasterExecuteDataTable(
                connection,
@"
DECLARE @SmoDefaultFile nvarchar(512)
DECLARE @SmoDefaultLog nvarchar(512)
EXEC master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultData', @SmoDefaultFile OUTPUT
EXEC master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultLog', @SmoDefaultLog OUTPUT

IF ((@SmoDefaultFile is null) OR (@SmoDefaultLog is null))
BEGIN
    DECLARE @SQLDataRoot nvarchar(512)
    EXEC master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\Setup', N'SQLDataRoot', @SQLDataRoot OUTPUT
    SET @SmoDefaultFile = @SQLDataRoot + '\DATA'
    SET @SmoDefaultLog = @SmoDefaultFile

    EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultData', REG_SZ, @SmoDefaultFile
    EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultLog', REG_SZ, @SmoDefaultLog
END

SELECT @SmoDefaultFile [File], @SmoDefaultLog [Log]
"))
            {
                if (dataTable.Rows.Count == 1)
                {
                    DataRow row = dataTable.Rows[0];

                    if (!row.IsNull(0))
                    {
                        locations.Data = row[0].ToString();
                    }

                    if (!row.IsNull(1))
                    {
                        locations.Log = row[1].ToString();
                    }
                }

                // Throws when either location is still empty, for example when SQLDataRoot is also
                // unset.
                if (string.IsNullOrEmpty(locations.Data) || string.IsNullOrEmpty(locations.Log))
                {
                    throw new DataException(Strings.DefaultLocationNotDefinedMsg);
                }

                return locations;
            }
        }

        /// <summary>
        /// Gets the list of windows based drive names within the current instance.
        /// The result is a list similar to the following: { 'C:', 'D:', 'E:' }.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static IList<string> GetServerFixedDriveNames(SqlConnection connection)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                // Runs in the current database, not master, and the temp table is created and
                // dropped within one batch. Rows from all four xp_fixeddrives calls are kept as
                // returned, and repeats are not removed. The appended ':' turns "C" into "C:".
                command.CommandText = @"
CREATE TABLE #FixedDrive([Name] SYSNAME NOT NULL, [Size] BIGINT NOT NULL);
INSERT #FixedDrive(Name, Size) EXECUTE [master].[dbo].[xp_fixeddrives];
INSERT #FixedDrive(Name, Size) EXECUTE [master].[dbo].[xp_fixeddrives] 1;
INSERT #FixedDrive(Name, Size) EXECUTE [master].[dbo].[xp_fixeddrives] 2;
INSERT #FixedDrive(Name, Size) EXECUTE [master].[dbo].[xp_fixeddrives] 3;
UPDATE #FixedDrive SET [Name] = [Name] + N':';
SELECT
    [Name]
FROM
    #FixedDrive;
DROP TABLE #FixedDrive;
";
                using (var reader = command.ExecuteReader())
                {
                    List<string> drives = new List<string>();

                    while (reader.Read())
                    {
                        drives.Add(reader.GetString(0));
                    }

                    return drives;
                }
            }
        }

        /// <summary>
        /// Gets the list of subdirectory names within the specified parent folder path.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="parentFolderPath"></param>
        /// <returns></returns>
        public static IList<string> GetServerSubfolders(SqlConnection connection, string parentFolderPath)
        {
            // Returns folder names only, not full paths, from one level below parentFolderPath on
            // the server machine. Depth 1 with the file flag set makes xp_dirtree list files too,
            // and IsFile = 0 filters them out.
            using (DataTable dataTable = MasterExecuteDataTable(connection, sqlConnection =>
            {
                SqlCommand command = sqlConnection.CreateCommand();

                command.CommandText = @"
DECLARE @Path NVARCHAR(500) = @filePath;
DECLARE @FindFile TABLE
(
    [Names] NVARCHAR(500),
    [Depth] INT,
    [IsFile] INT
);
 
INSERT INTO @FindFile 
    EXECUTE [master].[sys].[xp_dirtree] @Path, 1, 1;
SELECT
    [Names]
FROM
    @FindFile
WHERE
    [IsFile] = 0;";

                DbParameter parameter = ParameterHelper.CreateParameter("filePath", parentFolderPath);
                command.Parameters.Add(parameter);
                return command;
            }))
            {
                List<string> items = new List<string>(dataTable.Rows.Count);

                for (int i = 0, len = dataTable.Rows.Count; i < len; i++)
                {
                    items.Add(dataTable.Rows[i][0].ToString());
                }

                return items;
            }
        }

        /// <summary>
        /// Gets the list of file names in the specified folder path.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static IList<string> GetServerFolderFiles(SqlConnection connection, string path)
        {
            // Same listing as GetServerSubfolders, but keeping files only.
            using (DataTable dataTable = MasterExecuteDataTable(connection, sqlConnection =>
            {
                SqlCommand command = sqlConnection.CreateCommand();

                command.CommandText = @"
DECLARE @Path nvarchar(500) = @filePath
 
DECLARE @FindFile TABLE
 (FileNames nvarchar(500)
  ,depth int
  ,isFile int)
 
INSERT INTO @FindFile 
EXEC master.sys.xp_dirtree @Path,1,1
 
SELECT FileNames from @FindFile where isFile=1
";
                DbParameter parameter = ParameterHelper.CreateParameter("filePath", path);
                command.Parameters.Add(parameter);
                return command;
            }))
            {
                var items = new List<string>();

                for (int i = 0, len = dataTable.Rows.Count; i < len; i++)
                {
                    string item = dataTable.Rows[i][0].ToString();
                    items.Add(item);
                }

                return items;
            }
        }

        /// <summary>
        /// Sets the default file locations with the specified data and log paths.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="dataPath"></param>
        /// <param name="logPath"></param>
        public static void SetDefaultFileLocations(SqlConnection connection, string dataPath, string logPath)
        {
            // Writes the instance registry. Later calls to GetDefaultFileLocations, and so the
            // destinations chosen by restore, use these paths.
            string sqlAction = string.Format(
@"
EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultData', REG_SZ, N'{0}'
EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultLog', REG_SZ, N'{1}'",
                dataPath.EscapeSqlQuote(),
                logPath.EscapeSqlQuote());

            MasterExecuteNonQuery(connection, sqlAction);
        }

        /// <summary>
        /// Returns the logical file info of the backup file specified.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="backupFilePath"></param>
        /// <returns></returns>
        public static SqlFileLocationInfo GetBackupLogicalFileInfo(SqlConnection connection, string backupFilePath)
        {
            SqlFileLocationInfo fileInfo = new SqlFileLocationInfo();
            // FILE = 1 reads the first backup set, the same set the restore uses.
            string sqlAction = string.Format(
                CultureInfo.InvariantCulture,
                "RESTORE FILELISTONLY FROM DISK = N'{0}' WITH NOUNLOAD, FILE = 1",
                backupFilePath.EscapeSqlQuote());

            using (DataTable table = MasterExecuteDataTable(connection, sqlAction))
            {
                // Any other file count leaves both names empty and throws below.
                if (table.Rows.Count == 2)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (row["Type"].ToString() == "D")
                        {
                            fileInfo.Data = row["LogicalName"].ToString();
                        }

                        if (row["Type"].ToString() == "L")
                        {
                            fileInfo.Log = row["LogicalName"].ToString();
                        }
                    }
                }

                if (string.IsNullOrEmpty(fileInfo.Data) || string.IsNullOrEmpty(fileInfo.Log))
                {
                    throw new DataException(Strings.DefaultLocationNotDefinedMsg);
                }

                return fileInfo;
            }
        }

        /// <summary>
        ///     Reads the Recovery model for the specified database.
        /// </summary>
        public static SqlDBRecoveryModel ReadRecoveryModel(SqlConnection connection, string databaseName)
        {
            // Leaves the connection open and on master.
            SqlConnectionHelper.OpenConnection(connection);
            connection.ChangeDatabase("master");

            using (var command = connection.CreateCommand())
            {
                command.Parameters.AddWithValue("@DatabaseName", databaseName);
                command.CommandText = "SELECT [recovery_model] FROM [sys].[databases] WHERE UPPER([name]) = UPPER(@DatabaseName);";

                var recoveryModel = command.ExecuteScalar();

                // No matching row gives None.
                return recoveryModel == null ? SqlDBRecoveryModel.None : (SqlDBRecoveryModel)(byte)recoveryModel;
            }
        }

        /// <summary>
        /// Truncates the transaction log of the database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        public static void TruncateLogFiles(SqlConnection connection, string databaseName)
        {
            SqlConnectionHelper.OpenConnection(connection);
            connection.ChangeDatabase(databaseName);

            // All names are read before the shrink commands run, because an open reader blocks
            // further commands on this connection.
            var logNames = new List<string>();

            using (var command = connection.CreateCommand())
            {
                command.CommandText = @"
SELECT
    [name]
FROM
    [sys].[master_files]
WHERE
    [database_id] = DB_ID() AND
    [type] = 1;";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        logNames.Add(reader.GetString(0));
                    }
                }
            }

            // A CHECKPOINT before each shrink lets a database in SIMPLE recovery mark inactive log
            // space as reusable.
            foreach (var logName in logNames)
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.CommandText = "CHECKPOINT;";

                    command.ExecuteNonQuery();
                }

                using (var command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.Parameters.AddWithValue("@LogicalLogName", logName);
                    // TRUNCATEONLY only releases free space at the end of the file, and the target
                    // size 0 is ignored with it. The connection is left on databaseName.
                    command.CommandText = "DBCC SHRINKFILE(@LogicalLogName, 0, TRUNCATEONLY) WITH NO_INFOMSGS;";

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the checked in date of the content of the database. If the content is from a file backup,
        /// the checked in date will be tied to the individual file date and not the actual build date. The
        /// normal (and usually correct) method for determining build date is to get the creation date
        /// of the database from SQL.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static DateTime GetBuildDateTime(DbConnection connection, string databaseName)
        {
            // No matching row yields null, and the cast throws.
            return (DateTime)MasterExecuteScalar(
                connection,
                string.Format(CultureInfo.InvariantCulture, "select create_date from sys.databases where [name] = '{0}'", databaseName.EscapeSqlQuote()));
        }

        /// <summary>
        /// Returns the name of the machine the SQL Server instance is running on.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static string GetServerMachineName(DbConnection connection)
        {
            return MasterExecuteScalar(connection, "SELECT SERVERPROPERTY(N'MachineName')") as string;
        }

        /// <summary>
        /// Returns true when the SQL Server instance owns by the operating system instance.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool IsLocalMachineInstance(DbConnection connection)
        {
            string serverMachineName = GetServerMachineName(connection);
            string environmentMachineName = Environment.MachineName;

            // Case-insensitive. A null server name never matches, which gives false.
            return string.Compare(serverMachineName, environmentMachineName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Returns true when the database is online.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static bool IsDatabaseOnline(DbConnection connection, string databaseName)
        {
            string sql = string.Format(
                CultureInfo.InvariantCulture,
                "SELECT DATABASEPROPERTYEX ('{0}', 'Status')",
                databaseName.EscapeSqlQuote());
            // DATABASEPROPERTYEX returns NULL for an unknown name, which gives false.
            return string.Compare(
                MasterExecuteScalar(connection, sql) as string,
                "ONLINE",
                StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Fixes the security of the database, if applicable.
        /// </summary>
        public static void FixSecurityIfApplicable(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            using (var command = connection.CreateCommand())
            {
                // Runs in the current database. OBJECT_ID is NULL when [Security].[Fix] is absent,
                // and ISNULL turns that into 0, so the method returns without calling it.
                command.CommandText = "SELECT ISNULL(OBJECT_ID(N'[Security].[Fix]'), 0);";

                if ((int)command.ExecuteScalar() == 0)
                {
                    return;
                }
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                command.CommandType = CommandType.StoredProcedure;

                command.CommandText = "[Security].[Fix]";

                command.ExecuteNonQuery();
            }
        }
        #endregion Public Methods (15) 

        #region Private Methods (14)

        private static void MasterExecuteNonQuery(SqlConnection connection, string commandText)
        {
            MasterExecuteNonQuery(connection, commandText, string.Empty);
        }

        private static void MasterExecuteNonQuery(
            SqlConnection connection,
            string commandText,
            string invalidDatabase)
        {
            string currentDatabase = connection.Database;
            ConnectionState state = connection.State;

            try
            {
                SqlConnectionHelper.OpenConnection(connection);

                // Statements such as DROP, RESTORE and ALTER DATABASE ... SET SINGLE_USER fail
                // while this connection is using the target database, so the statement always runs
                // from master.
                if (!string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase))
                {
                    connection.ChangeDatabase("master");
                }

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.CommandText = commandText;

                    SqlCommandHandler.ExecuteNonQuery(command);
                }
            }
            finally
            {
                // The caller's database is restored afterwards unless it was master or empty. It
                // is also not restored when it is the database this call has just dropped, renamed
                // or detached, passed as invalidDatabase because it no longer exists under that
                // name. In those cases the connection stays on master.
                if (!string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(currentDatabase, invalidDatabase, StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrEmpty(currentDatabase))
                {
                    connection.ChangeDatabase(currentDatabase);
                }

                // A connection that was not open on entry is closed again, so the caller's open or
                // closed state is kept.
                if (state != ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        private static object MasterExecuteScalar(DbConnection connection, string commandText)
        {
            return MasterExecuteScalar(connection, commandText, string.Empty);
        }

        private static object MasterExecuteScalar(
            DbConnection connection,
            string commandText,
            string invalidDatabase)
        {
            string currentDatabase = connection.Database;
            ConnectionState state = connection.State;

            try
            {
                SqlConnectionHelper.OpenConnection(connection);

                if (!string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase))
                {
                    connection.ChangeDatabase("master");
                }

                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.CommandText = commandText;

                    return command.ExecuteScalar();
                }
            }
            finally
            {
                if (!string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(currentDatabase, invalidDatabase, StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrEmpty(currentDatabase))
                {
                    connection.ChangeDatabase(currentDatabase);
                }

                if (state != ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        private static DataTable MasterExecuteDataTable(SqlConnection connection, string sql)
        {
            return MasterExecuteDataTable(
                connection,
                sqlConnection =>
                {
                    SqlCommand command = sqlConnection.CreateCommand();
                    command.CommandTimeout = 0;
                    command.CommandText = sql;
                    return command;
                },
                string.Empty);
        }

        private static DataTable MasterExecuteDataTable(
            SqlConnection connection,
            Func<SqlConnection, SqlCommand> sqlCommand)
        {
            return MasterExecuteDataTable(connection, sqlCommand, string.Empty);
        }

        private static DataTable MasterExecuteDataTable(
            SqlConnection connection,
            Func<SqlConnection, SqlCommand> createSqlCommand,
            string invalidDatabase)
        {
            if (createSqlCommand == null)
            {
                throw new ArgumentNullException(nameof(createSqlCommand));
            }

            string currentDatabase = connection.Database;
            ConnectionState state = connection.State;

            try
            {
                SqlConnectionHelper.OpenConnection(connection);

                if (!string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase))
                {
                    connection.ChangeDatabase("master");
                }

                // The factory receives the connection after the switch to master, so the command
                // it builds runs there.
                using (SqlCommand command = createSqlCommand(connection))
                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(command))
                {
                    DataTable table = new DataTable();
                    dataAdapter.Fill(table);

                    table.Locale = CultureInfo.InvariantCulture;

                    return table;
                }
            }
            finally
            {
                if (!string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(currentDatabase, invalidDatabase, StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrEmpty(currentDatabase))
                {
                    connection.ChangeDatabase(currentDatabase);
                }

                if (state != ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Escapes single quotes (') with two consecutive single quotes ('') within the given value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlQuote(this string value)
        {
            // For example, "O'Brien" becomes "O''Brien" for use inside N'...' literals.
            return StringHelper.Replace(value, "'", "''");
        }

        /// <summary>
        /// Escapes closing brackets (]) with two consecutive closing brackets (]]) within the given value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlBracket(this string value)
        {
            // Only ] needs doubling inside [...], so "a]b" is written as "[a]]b]". Null stays
            // null.
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Creates the backup directory and configures the security when setting up a local instance.
        /// This must be executed against the 'master' database.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="backupFilePath"></param>
        private static void SetupBackupDirectory(SqlConnection connection, string backupFilePath)
        {
            string backupFolder = Path.GetDirectoryName(backupFilePath);

            if (string.IsNullOrEmpty(backupFolder))
            {
                return;
            }

            // Directory and ACL calls act on this machine's file system, while BACKUP writes to
            // the server's file system. The two only refer to the same folder when both are the
            // same machine.
            if (!IsLocalMachineInstance(connection))
            {
                return; //We can't access the backup directory on a instance proper.
            }

            if (Directory.Exists(backupFolder))
            {
                return; //If the directory already exists, then the rights must already be setup.
            }

            //The folder doesn't exist; let's create it and set the rights.
            Directory.CreateDirectory(backupFolder);

            SimpleFileACL acl = new SimpleFileACL();
            // Grants Everyone (the world SID) full control, inherited by subfolders and files,
            // unless HasRight reports that right as already present.
            acl.SetupACL(backupFolder, System.Security.Principal.WellKnownSidType.WorldSid);

            if (!acl.HasRight(System.Security.AccessControl.FileSystemRights.FullControl))
            {
                acl.SetFolderAccessRights(
                    System.Security.AccessControl.FileSystemRights.FullControl,
                    System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                    System.Security.AccessControl.PropagationFlags.None,
                    System.Security.AccessControl.AccessControlType.Allow,
                    false,
                    false);
            }
        }

        /// <summary>
        /// Performs the provided Action with the InfoMessage of the SqlConnection set up to filter messages to the given <see cref="onInfoMessage"/> SqlInfoMessageEventHandler. Errors are
        /// automatically propagated on messages of sufficient class.
        /// </summary>
        /// <param name="sqlAction">The action to perform.</param>
        /// <param name="connection">The connection to act on.</param>
        /// <param name="onInfoMessage">The message handler to use.</param>
        private static void DoSqlActionWithMessageFilter(SqlConnection connection, Action sqlAction, SqlInfoMessageEventHandler onInfoMessage)
        {
            List<SqlError> sqlErrorMessages = null;
            SqlInfoMessageEventHandler infoMessage = null;
            try
            {
                // With a handler attached, FireInfoMessageEventOnUserErrors makes SQL Server
                // errors of severity 16 or lower arrive as InfoMessage events instead of
                // exceptions. The action then returns normally, and the collected errors are
                // thrown after it. Without a handler nothing changes, and errors throw from the
                // action itself.
                if (onInfoMessage != null)
                {
                    sqlErrorMessages = new List<SqlError>();

                    // Create an info message handler to pipe error-class info messages for propagation to our caller
                    infoMessage = CreateInfoMessageFilter(onInfoMessage, sqlErrorMessages);

                    // Hookup our info message handler to propagate severe messages
                    connection.FireInfoMessageEventOnUserErrors = true;
                    connection.InfoMessage += infoMessage;
                }

                // the client's handler will be taking care of the catching / throwing of exceptions
                // called here unconditionally to allow for message filtering when available and errors
                // to be raised properly to the caller
                sqlAction.Invoke();

                // Only errors collected during the action are thrown here. If the action itself
                // threw, this step is skipped and that exception propagates.
                if (onInfoMessage != null && sqlErrorMessages != null)
                {
                    // Throw any propagated error-class info messages as exceptions
                    ThrowInfoMessageErrors(sqlErrorMessages);
                }
            }
            finally
            {
                // The flag is reset to false, not to its earlier value, so a caller that had
                // turned it on loses that setting.
                if (onInfoMessage != null)
                {
                    connection.InfoMessage -= infoMessage;
                    connection.FireInfoMessageEventOnUserErrors = false;
                }
            }
        }

        private static SqlInfoMessageEventHandler CreateInfoMessageFilter(SqlInfoMessageEventHandler onInfoMessage, List<SqlError> messages)
        {
            return (sender, infoMessage) =>
            {
                if (infoMessage != null && infoMessage.Errors.Count > 0)
                {
                    foreach (SqlError item in infoMessage.Errors)
                    {
                        // Class 11 and above are error severities. Lower classes are
                        // informational, such as the percent-complete messages produced by STATS.
                        // Every message, error or not, is still passed to the caller's handler
                        // below.
                        if (item.Class >= 11)
                        {
                            messages.Add(item);
                        }
                    }
                }

                onInfoMessage.Invoke(sender, infoMessage);
            };
        }

        private static void ThrowInfoMessageErrors(IReadOnlyList<SqlError> messages)
        {
            // Only the first collected error becomes the exception, and any later ones are
            // dropped.
            if (messages.Any())
            {
                throw new SqlLocalException(messages[0]);
            }
        }

    }
    #endregion Private Methods (14)

} // EOF SqlCommands
