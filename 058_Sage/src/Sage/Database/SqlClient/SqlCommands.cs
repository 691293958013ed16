/*
 * Runs SQL Server administrative work on a caller-supplied SqlConnection. This covers maintenance
 * across all tables, switching constraints and triggers on or off, backup and restore, creating,
 * attaching, detaching, renaming and dropping databases, and reading server or database metadata.
 * Most server-level statements go through the private Master* helpers. These open the connection
 * if needed, switch to master, run the statement, then return to the original database and close
 * again if it was not open, unless that database was dropped or renamed. Backup, restore and index
 * defragmentation run through DoSqlActionWithMessageFilter, which can forward server progress
 * messages to a caller and raise collected errors afterwards. Names placed inside [ ] or quotes in
 * statement text pass through two extension helpers that double ] and '.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Linq;

using Sage.Database;
using Sage.Database.Resources;
using Sage.Security.ACL;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Holds no fields. All state lives in the caller's SqlConnection, and several methods change
    /// its current database or open state, some restoring both afterwards and some not.
    /// </summary>
    public static class SqlCommands
    {
        /// <summary>
        /// Rebuilds all indexes on all tables in the database and sets their fillfactor value.
        /// </summary>
        public static void DBReindexAllTables(SqlConnection connection)
        {
            // A fill factor of 0 makes DBCC DBREINDEX keep each index's existing fill factor
            // rather than set a new one.
            DBReindexAllTables(connection, 0);
        }

        /// <summary>
        /// Rebuilds all indexes on all tables in the database and sets their fillfactor value.
        /// </summary>
        public static void DBReindexAllTables(SqlConnection connection, int fillFactor)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            // SQL Server accepts fill factors only from 0 to 100, so out-of-range values are
            // rejected here before any round trip. For example, 80 leaves leaf pages 80 percent
            // full.
            if (fillFactor < 0 || fillFactor > 100) throw new ArgumentOutOfRangeException("fillFactor", "The fill factor value must be between 0 and 100.");

            using (SqlCommand command = connection.CreateCommand())
            {
                // Zero removes the client-side timeout, because rebuilding every index on a large
                // database can run far longer than the default 30 seconds.
                command.CommandTimeout = 0;
                command.CommandType = CommandType.StoredProcedure;
                // sp_MSforeachtable runs the text in its command1 parameter once per user table,
                // putting the quoted table name where the ? appears.
                command.CommandText = "sp_MSforeachtable";

                // N' ' as the index name makes DBREINDEX rebuild every index on the table. For
                // fillFactor 90 the text becomes DBCC DBREINDEX ('?',N' ',90).
                SqlParameter parameter = SqlServerCrudHelper.CreateParameter("command1",
                    String.Format(CultureInfo.InvariantCulture, "DBCC DBREINDEX ('?',N' ',{0})", fillFactor));
                command.Parameters.Add(parameter);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void EnableAllDBConstraints(SqlConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "sp_MSforeachtable";
                // CHECK CONSTRAINT ALL turns foreign key and check constraints back on for later
                // writes. Because there is no WITH CHECK, rows written while they were off are not
                // re-validated.
                SqlParameter parameter = SqlServerCrudHelper.CreateParameter("command1", "ALTER TABLE ? CHECK CONSTRAINT ALL");
                command.Parameters.Add(parameter);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void DisableAllDBConstraints(SqlConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "sp_MSforeachtable";
                // Turns off foreign key and check constraints on every table, so writes that would
                // break them succeed until EnableAllDBConstraints runs.
                SqlParameter parameter = SqlServerCrudHelper.CreateParameter("command1", "ALTER TABLE ? NOCHECK CONSTRAINT ALL");
                command.Parameters.Add(parameter);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void EnableAllTableTriggers(SqlConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "sp_MSforeachtable";
                // ALL covers every DML trigger defined on each table.
                SqlParameter parameter = SqlServerCrudHelper.CreateParameter("command1", "ALTER TABLE ? ENABLE TRIGGER ALL");
                command.Parameters.Add(parameter);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void DisableAllTableTriggers(SqlConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "sp_MSforeachtable";
                // With triggers off, inserts, updates and deletes on each table run without firing
                // any of them until EnableAllTableTriggers is called.
                SqlParameter parameter = SqlServerCrudHelper.CreateParameter("command1", "ALTER TABLE ? DISABLE TRIGGER ALL");
                command.Parameters.Add(parameter);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void EnableTableCheckConstraint(SqlConnection connection, string checkConstraintName, string tableName)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(checkConstraintName)) throw new ArgumentException(Strings.TriggerNameBlankMsg, "checkConstraintName");
            if (string.IsNullOrEmpty(tableName)) throw new ArgumentException(Strings.TableNameBlankMsg, "tableName");

            using (SqlCommand command = connection.CreateCommand())
            {
                // Both names are placed into the statement as given, with no escaping or
                // delimiting. A name with spaces or special characters must therefore arrive
                // already wrapped in [ ].
                command.CommandText =
                    String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} CHECK CONSTRAINT {1}", tableName, checkConstraintName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void DisableTableCheckConstraint(SqlConnection connection, string checkConstraintName, string tableName)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(checkConstraintName)) throw new ArgumentException(Strings.TriggerNameBlankMsg, "checkConstraintName");
            if (string.IsNullOrEmpty(tableName)) throw new ArgumentException(Strings.TableNameBlankMsg, "tableName");

            using (SqlCommand command = connection.CreateCommand())
            {
                // NOCHECK affects only the named constraint on the named table, leaving the
                // table's other constraints as they are.
                command.CommandText =
                    String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} NOCHECK CONSTRAINT {1}", tableName, checkConstraintName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void EnableTableTrigger(SqlConnection connection, string triggerName, string tableName)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(triggerName)) throw new ArgumentException(Strings.TriggerNameBlankMsg, "triggerName");
            if (string.IsNullOrEmpty(tableName)) throw new ArgumentException(Strings.TableNameBlankMsg, "tableName");

            using (SqlCommand command = connection.CreateCommand())
            {
                // Table-scoped form: the trigger name must belong to a DML trigger on tableName.
                command.CommandText = String.Format(CultureInfo.InvariantCulture, "ENABLE TRIGGER {0} ON {1}", triggerName, tableName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void DisableTableTrigger(SqlConnection connection, string triggerName, string tableName)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(triggerName)) throw new ArgumentException(Strings.TriggerNameBlankMsg, "triggerName");
            if (string.IsNullOrEmpty(tableName)) throw new ArgumentException(Strings.TableNameBlankMsg, "tableName");

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = String.Format(CultureInfo.InvariantCulture, "DISABLE TRIGGER {0} ON {1}", triggerName, tableName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void EnableDBTrigger(SqlConnection connection, string triggerName)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(triggerName)) throw new ArgumentException(Strings.TriggerNameBlankMsg, "triggerName");

            using (SqlCommand command = connection.CreateCommand())
            {
                // ON DATABASE addresses a database-scoped DDL trigger in the connection's current
                // database, not a table trigger.
                command.CommandText = String.Format(CultureInfo.InvariantCulture, "ENABLE TRIGGER {0} ON DATABASE", triggerName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void DisableDBTrigger(SqlConnection connection, string triggerName)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(triggerName)) throw new ArgumentException(Strings.TriggerNameBlankMsg, "triggerName");

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = String.Format(CultureInfo.InvariantCulture, "DISABLE TRIGGER {0} ON DATABASE", triggerName);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        public static void BackupDatabase(SqlConnection connection, string databaseName, string backupFilePath)
        {
            BackupDatabaseWithProgress(connection, databaseName, backupFilePath, null);
        }

        public static void BackupDatabaseWithProgress(SqlConnection connection, string databaseName, string backupFilePath, SqlInfoMessageEventHandler onInfoMessage)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(backupFilePath)) throw new ArgumentException(Strings.BackupFileBlankMsg, "backupFilePath");
            if (string.IsNullOrEmpty(databaseName)) throw new ArgumentException(Strings.DatabaseNameBlankMsg, "databaseName");

            // Asked before the connection is opened here. The master helper returns the connection
            // in the open or closed state it found it in.
            bool serverSupportsCompression = DoesDatabaseServerSupportBackupCompression(connection);

            // Runs before the backup so the target folder exists when the server process writes
            // the file.
            SetupBackupDirectory(connection, backupFilePath);

            SqlConnectionHelper.OpenConnection(connection);
            // Switching to the target database makes the following CHECKPOINT apply to it rather
            // than to whatever database the connection was on.
            connection.ChangeDatabase(databaseName);

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                // CHECKPOINT flushes the database's dirty pages to disk before the backup starts.
                command.CommandText = "CHECKPOINT;";
                command.ExecuteNonQuery();
            }

            // STATS sets how often the server reports percent complete. Without a handler it
            // reports every 10 percent, about 10 messages. With one it reports every 2 percent,
            // about 50 messages, for a finer progress display.
            int statsValue = onInfoMessage == null ? 10 : 2;            
            // Placeholders are out of order: {2} is STATS, {3} the optional COMPRESSION clause and
            // {4} the backup set name. COPY_ONLY leaves the server's regular backup sequence
            // untouched, and INIT overwrites any sets already in the file, so restore (FILE = 1)
            // reads this backup.
            string commandText = string.Format(CultureInfo.InvariantCulture,
                    "BACKUP DATABASE [{0}] TO  DISK = N'{1}' WITH COPY_ONLY, NOFORMAT, INIT, NAME = N'{4}-Full Database Backup', SKIP, NOREWIND, NOUNLOAD, {3} STATS = {2}", 
                    databaseName.EscapeSQLBracket(), backupFilePath.EscapeSQLQuote(), statsValue, serverSupportsCompression ? "COMPRESSION," : string.Empty, databaseName.EscapeSQLQuote());

            // Discards idle pooled connections before the backup statement runs.
            SqlConnection.ClearAllPools();
            // The helper runs the BACKUP from master. Because the connection is open on
            // databaseName at this point, it switches back there and leaves the connection open
            // afterwards.
            Action sqlAction = () => MasterExecuteNonQuery(connection, commandText);
            DoSqlActionWithMessageFilter(connection, sqlAction, onInfoMessage);
        }

        /// <summary>
        /// Restores the database from a given backup file in the backupFilePath
        /// </summary>
        /// <param name="connection">A Valid SQL connection.</param>
        /// <param name="backupFilePath">The .bak file to be used fror the restore operation.</param>
        /// <param name="replace">Replaces the database if it exists on the SQL instance.</param>
        public static void RestoreDatabase(SqlConnection connection, string backupFilePath, string databaseName, bool replace)
        {
            // doFixup = true means that we are not restoring from a backup on the server (so when we restore we also should restore the users and security)
            // that may be in our .bak file. This is normally the situation we are in, so this option is set to true as a default. When we are restoring the
            // server back from a backup which we created from the server we don't know what the login and password are for the user account on the database.
            // Adding this option makes this work when only a path to backup file was provided by the user

            RestoreDatabaseWithProgress(connection, backupFilePath, databaseName, replace, null, true);
        }

        public static void RestoreDatabaseWithProgress(SqlConnection connection, string backupFilePath, string databaseName, bool replace, SqlInfoMessageEventHandler onInfoMessage)
        {
            RestoreDatabaseWithProgress(connection, backupFilePath, databaseName, replace, onInfoMessage, true);
        }

        public static void RestoreDatabaseWithProgress(SqlConnection connection, string backupFilePath, string databaseName, bool replace, SqlInfoMessageEventHandler onInfoMessage, bool doFixup)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (string.IsNullOrEmpty(backupFilePath)) throw new ArgumentException(Strings.BackupFileBlankMsg, "backupFilePath");
            if (string.IsNullOrEmpty(databaseName)) throw new ArgumentException(Strings.DatabaseNameBlankMsg, "databaseName");

            SqlConnection.ClearAllPools();
            // RESTORE FILELISTONLY yields the logical names of the backup's data and log files,
            // which the MOVE clauses below need.
            SqlFileLocationInfo backupLogicalLocations = GetBackupLogicalFileInfo(connection, backupFilePath);
            // Reads the server's default data and log folders; these are where the restored files
            // are placed.
            SqlFileLocationInfo defaultLocations = GetDefaultFileLocations(connection);

            string databaseFilePath = backupLogicalLocations.Data;
            // Holds the target path of the data file. With a default data folder D:\Data and
            // databaseName Shop, it becomes D:\Data\Shop.mdf, and the log target becomes the log
            // folder plus Shop_Log.ldf.
            string databaseLogPath = String.Format(CultureInfo.InvariantCulture, "{0}\\{1}.mdf", defaultLocations.Data, databaseName);
            string logFilePath = backupLogicalLocations.Log;
            string logLogPath = String.Format(CultureInfo.InvariantCulture, "{0}\\{1}_Log.ldf", defaultLocations.Log, databaseName);

            int statsValue = onInfoMessage == null ? 10 : 2;
            // Each MOVE maps a logical file name from the backup to a new physical path, so the
            // restore does not reuse the paths recorded in the backup. REPLACE lets the restore
            // overwrite an existing database of the same name. FILE = 1 reads the first backup set
            // in the file.
            string command =
                string.Format(CultureInfo.InvariantCulture,
                @"RESTORE DATABASE [{0}] FROM DISK = N'{1}' WITH FILE = 1, NOUNLOAD, {2} STATS = {7},
                MOVE N'{3}' TO N'{4}',
                MOVE N'{5}' TO N'{6}'", databaseName.EscapeSQLBracket(), backupFilePath.EscapeSQLQuote(), replace ? "REPLACE, " : string.Empty,
                databaseFilePath.EscapeSQLQuote(), databaseLogPath.EscapeSQLQuote(), logFilePath.EscapeSQLQuote(), logLogPath.EscapeSQLQuote(), statsValue);

            // Runs from master, because a database cannot be restored while the connection is
            // using it.
            Action sqlAction = () => MasterExecuteNonQuery(connection, command);
            DoSqlActionWithMessageFilter(connection, sqlAction, onInfoMessage);

            // Snapshot taken after the restore, because the Master* helper has already restored
            // the caller's state by then; the finally block returns the connection to this
            // database and open or closed state. The wait needs the connection open.
            ConnectionState prevState = connection.State;
            SqlConnectionHelper.OpenConnection(connection);

            // Wait for DB_STATE to become set correctly before issuing another statement.
            WaitForDBSteadyState(connection, databaseName);
            // Records the database the connection is on after the wait, so the finally block can
            // return to it after the fix-up switches into the restored database.
            string prevDatabase = connection.Database;

            try
            {
                // Runs the restored database's own security fix-up procedure, if it has one, from
                // inside that database.
                if (doFixup)
                {
                    SqlConnectionHelper.OpenConnection(connection);
                    connection.ChangeDatabase(databaseName);
                    //per cr1310, fix security on the restored DB, by looking for [Security].[Fix] in the restored database and running it.
                    FixSecurityIfApplicable(connection);
                }
            }
            finally
            {
                // ChangeDatabase needs an open connection, so the switch back is skipped when the
                // fix-up left it closed.
                if ((connection.State & ConnectionState.Open) == ConnectionState.Open)
                {
                    connection.ChangeDatabase(prevDatabase);
                }

                if ((prevState & ConnectionState.Open) == 0)
                {
                    connection.Close();
                }
            }
        }

        public static void WaitForDBSteadyState(SqlConnection connection, string databaseName)
        {
            // Polls at most 100 times, one second apart, so the wait ends after roughly 100
            // seconds even if the state never settles.
            for (int iter = 0; iter < 100; iter++)
            {
                SqlSystemDBInfo info = GetSystemDBInfo(connection, databaseName);
                // In sys.databases, 0 is ONLINE, 3 RECOVERY_PENDING, 4 SUSPECT, 5 EMERGENCY and 6
                // OFFLINE. These end the wait. 1 RESTORING and 2 RECOVERING keep it polling.
                if (info.State == 0 || (info.State >= 3 && info.State <= 6))
                    break;

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// An empty name returns null. The connection is returned to the database it was on,
        /// unless that was master or none.
        /// </summary>
        public static SqlSystemDBInfo GetSystemDBInfo(SqlConnection connection, string database)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            // With no name there is nothing to look up. A caller that reads State from the result
            // must handle null.
            if (string.IsNullOrEmpty(database)) return null;

            // Defaults apply when no row matches. State 6 reads as OFFLINE, so a database that
            // does not exist ends WaitForDBSteadyState at once.
            int state = 6;
            string collation = string.Empty;
            int compatibilityLevel = 0;
            SqlDBRecoveryModel recoveryModel = SqlDBRecoveryModel.None;
            bool result = false;

            string currentDatabase = connection.Database;
            // Expects an open connection, since ChangeDatabase needs one. The query reads
            // sys.databases from master.
            connection.ChangeDatabase("master");
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText =
                    @"
SELECT
    [state],
    [collation_name], 
    [compatibility_level],
    [recovery_model]
FROM
    [sys].[databases]
WHERE
    UPPER([name]) = UPPER(@databaseName);";

                // The name is passed as a parameter. UPPER on both sides makes the match
                // case-insensitive, whatever the server collation is.
                command.Parameters.AddWithValue("@databaseName", database);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        result = true;

                        // Each column is read only when it is not NULL; otherwise the default set
                        // above stays. The byte reads match the tinyint types of these catalog
                        // columns.
                        if (!reader.IsDBNull((int)SqlSystemDBQuery.State))
                            state = reader.GetByte((int)SqlSystemDBQuery.State);

                        if (!reader.IsDBNull((int)SqlSystemDBQuery.CollationName))
                            collation = reader.GetString((int)SqlSystemDBQuery.CollationName);

                        if (!reader.IsDBNull((int)SqlSystemDBQuery.CompatibilityLevel))
                            compatibilityLevel = reader.GetByte((int)SqlSystemDBQuery.CompatibilityLevel);

                        if (!reader.IsDBNull((int)SqlSystemDBQuery.RecoveryModel))
                            recoveryModel = (SqlDBRecoveryModel)reader.GetByte((int)SqlSystemDBQuery.RecoveryModel);
                    }
                }
            }

            // Not switching back to master avoids a needless round trip, since the connection is
            // already there.
            if (!string.IsNullOrEmpty(currentDatabase) && !string.Equals(currentDatabase, "master", StringComparison.OrdinalIgnoreCase))
                connection.ChangeDatabase(currentDatabase);

            // A database with no matching row still yields an object, with state 6, empty
            // collation, level 0 and SqlDBRecoveryModel.None.
            return new SqlSystemDBInfo(state, collation, compatibilityLevel, recoveryModel);
        }

        public static void DefragmentIndexes(
            SqlConnection connection, 
            SqlInfoMessageEventHandler onInfoMessage = null)
        {
            // Runs in whatever database the connection is currently on, so the stored procedure
            // must exist there.
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = 0;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "[dbo].[dba_indexDefrag_sp]";
                // Passes a zero time value for the procedure's @defragDelay parameter.
                command.Parameters.AddWithValue("@defragDelay", "00:00:00");

                // The lambda captures the command, which stays alive inside the using block while
                // the filter wrapper runs it.
                Action sqlAction = () => command.ExecuteNonQuery();
                DoSqlActionWithMessageFilter(connection, sqlAction, onInfoMessage);
            }
        }

        public static string GetServerVersionString(SqlConnection connection)
        {
            // @@Version returns the full server version and edition text as one string.
            return (string)MasterExecuteScalar(connection, "SELECT @@Version");
        }

        public static void RenameDatabase(SqlConnection connection, string databaseName, string proposedName)
        {
            // Passing the old name as invalidDatabase stops the helper from switching back to a
            // database that no longer exists under that name.
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                "ALTER DATABASE [{0}] MODIFY NAME = [{1}]", databaseName.EscapeSQLBracket(), proposedName.EscapeSQLBracket()), databaseName);
        }

        public static bool DoesDatabaseExist(SqlConnection connection, string databaseName)
        {
            // Reads the sysdatabases compatibility view from master. When there is no row
            // ExecuteScalar yields null, the string cast gives null, and the method returns false.
            object result = MasterExecuteScalar(connection, string.Format(CultureInfo.InvariantCulture,
                "SELECT [name] FROM sysdatabases WHERE [name] = '{0}'", databaseName.EscapeSQLQuote()));

            return !String.IsNullOrEmpty((string)result);
        }

        /// <summary>
        /// The 'backup compression default' row exists on servers that support compressed backups,
        /// and on Express (engine edition 4), which lists it but cannot compress. A missing row or
        /// Express becomes -1, and any other value, 0 included, means support.
        /// </summary>
        public static bool DoesDatabaseServerSupportBackupCompression(SqlConnection connection)
        {
            // The query yields an int. Engine edition 4 or a missing configuration row becomes -1,
            // which the check below reads as no support.
            int result = (int)MasterExecuteScalar(connection, "SELECT CASE WHEN SERVERPROPERTY('EngineEdition') = 4 THEN -1 ELSE ISNULL((SELECT value FROM sys.configurations WHERE name = 'backup compression default'),-1) END");

            if (result != -1)
                return true;

            return false;
        }

        public static void CreateDatabase(SqlConnection connection, string databaseName, string dataFile,
            string logFile)
        {
            // Need to switch out of the DB we are trying to create otherwise we get an exceptions (Why? because it normally is open, right? if it isn't it can open it?)
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                "CREATE DATABASE [{0}] ON PRIMARY ( NAME = N'{3}', FILENAME = N'{1}.mdf' ) LOG ON ( NAME = N'{3}_log', FILENAME = N'{2}_log.LDF' )", databaseName.EscapeSQLBracket(), dataFile.EscapeSQLQuote(), logFile.EscapeSQLQuote(), databaseName.EscapeSQLQuote()));

            // Waits in 30-second steps, at most six times, until the new database reports state 0
            // (ONLINE), then uses it once, so callers get a database that can be opened.
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                @"
                            DECLARE @retries int = 6 DECLARE @state int
                            SELECT @state = [state] from sys.databases where [name] = N'{1}'
                            WHILE (@state != 0 AND @retries > 0)
                            BEGIN
                        	    WAITFOR DELAY '00:00:30'
                        	    SELECT @state = [state] from sys.databases where [name] = N'{1}'
                        	    SET @retries = @retries - 1
                            END
                            USE [{0}]
                            SELECT @@VERSION [Version]
                        ", databaseName.EscapeSQLBracket(), databaseName.EscapeSQLQuote()));
        }

        public static void SimpleModeRecovery(SqlConnection connection, string databaseName)
        {
            // SIMPLE recovery lets the log be truncated at checkpoints rather than held until a
            // log backup.
            MasterExecuteNonQuery(connection, String.Format(CultureInfo.InvariantCulture,
                "ALTER DATABASE [{0}] SET RECOVERY SIMPLE", databaseName.EscapeSQLBracket()));
        }

        public static void DropDatabase(SqlConnection connection, string databaseName)
        {
            DropDatabase(connection, databaseName, false);
        }

        public static void DropDatabase(SqlConnection connection, string databaseName, bool singleUserMode)
        {
            // drop database will hang if there are any open connections in the connection pool
            SqlConnection.ClearAllPools();

            // Single-user mode first disconnects other sessions, which would otherwise block the
            // drop.
            if (singleUserMode)
            {
                SetSingleUserMode(connection, databaseName);
            }
            // The dropped name is passed as invalidDatabase so the helper does not try to return
            // to it afterwards.
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                "DROP DATABASE [{0}]", databaseName.EscapeSQLBracket()), databaseName);
        }

        public static void SetSingleUserMode(SqlConnection connection, string databaseName)
        {
            // ROLLBACK IMMEDIATE rolls back other sessions' open transactions and disconnects
            // them, rather than waiting for them to finish.
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                "ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", databaseName.EscapeSQLBracket()));
        }

        public static void SetRestrictedUserMode(SqlConnection connection, string databaseName)
        {
            // Restricted mode admits only members of db_owner, dbcreator or sysadmin; other
            // sessions are rolled back and disconnected.
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                "ALTER DATABASE [{0}] SET RESTRICTED_USER WITH ROLLBACK IMMEDIATE", databaseName.EscapeSQLBracket()));
        }

        public static void SetMultiuserMode(SqlConnection connection, string databaseName)
        {
            // Reopens the database to any number of sessions after single-user or restricted mode.
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                "ALTER DATABASE [{0}] SET MULTI_USER", databaseName.EscapeSQLBracket()));
        }

        public static void DetachDatabase(SqlConnection connection, string databaseName)
        {
            // The 'true' second argument tells sp_detach_db to skip updating statistics before
            // detaching. The detached name is passed as invalidDatabase.
            MasterExecuteNonQuery(connection, string.Format(CultureInfo.InvariantCulture,
                "EXEC sp_detach_db '{0}', 'true'", databaseName.EscapeSQLQuote()), databaseName);
        }

        public static void AttachDatabase(SqlConnection connection, string databaseName,
            string fullPathDataFile, string fullPathLogFile)
        {
            // The data-file-only form is used when no log path is given. Both paths are
            // server-side paths, read by the SQL Server process.
            string sql = String.Format(CultureInfo.InvariantCulture,
                "CREATE DATABASE [{0}] ON (FILENAME = '{1}') FOR ATTACH",
                databaseName.EscapeSQLBracket(), fullPathDataFile.EscapeSQLQuote());

            // log path can be an empty string when attaching a database in simple recovery model
            if (!String.IsNullOrEmpty(fullPathLogFile))
            {
                sql = String.Format(CultureInfo.InvariantCulture,
                    "CREATE DATABASE [{0}] ON (FILENAME = '{1}'), (FILENAME ='{2}') FOR ATTACH",
                    databaseName.EscapeSQLBracket(), fullPathDataFile.EscapeSQLQuote(), fullPathLogFile.EscapeSQLQuote());
            }

            MasterExecuteNonQuery(connection, sql);
        }

        public static SqlFileLocationInfo GetPhysicalFileLocations(SqlConnection connection, string databaseName)
        {
            SqlFileLocationInfo fileInfo = new SqlFileLocationInfo();

            // The three-part name reads the target database's catalog while the connection sits on
            // master.
            DataTable locationsData = MasterExecuteDataTable(connection, string.Format(CultureInfo.InvariantCulture,
                "SELECT * FROM [{0}].[sys].[database_files] ORDER BY [type]", databaseName.EscapeSQLBracket()));

            using (locationsData)
            {
                // ORDER BY [type] puts data rows (type 0) before log rows (type 1). With one data
                // file and one log file, row 0 is the data file and row 1 the log. Fewer than two
                // rows makes the indexing throw.
                fileInfo.Data = locationsData.Rows[0]["physical_name"].ToString();
                fileInfo.Log = locationsData.Rows[1]["physical_name"].ToString();

                return fileInfo;
            }
        }

        public static UInt64 GetDatabaseSize(SqlConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandTimeout = 0;
                // Sizes in database_files are 8 KB pages, so the sum times 8 gives kilobytes for
                // each filegroup. The query runs against the connection's current database through
                // db_name().
                command.CommandText = @"
SELECT 
CAST(ISNULL((select sum(cast(gs.size as float))*convert(float,8) from sys.database_files gs where gs.data_space_id = g.data_space_id), 0) AS float) AS [Size]
FROM
master.sys.databases AS dtb,
sys.filegroups AS g
WHERE
(dtb.name=db_name())
";

                // ExecuteScalar takes the value from the first row the query returns.
                double size = (double)command.ExecuteScalar();
                // Converts kilobytes to bytes. For example, 1,280 pages give 10,240 KB, and the
                // result is 10,485,760 bytes.
                return Convert.ToUInt64(size) * 1024;
            }
        }

        public static string GetBackupDirectory(SqlConnection connection)
        {
            // xp_instance_regread resolves the key under the connected instance's own registry
            // hive and returns the configured backup folder.
            const string backupDirQuery = @"
declare @BackupDirectory nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'BackupDirectory', @BackupDirectory OUTPUT

select @BackupDirectory [BackupDirectory]
";

            object result = MasterExecuteScalar(connection, backupDirQuery);

            // A missing registry value arrives as DBNull, and both null and DBNull produce an
            // empty string rather than an exception.
            if (result != null && result != DBNull.Value)
                return (string)result;

            return String.Empty;
        }

        public static SqlFileLocationInfo GetDefaultFileLocations(SqlConnection connection)
        {
            SqlFileLocationInfo fileInfo = new SqlFileLocationInfo();
            // If either default folder is unset, both fall back to the setup data root plus \DATA.
            // For a root of C:\SQL that is C:\SQL\DATA. The fallback is written back to the
            // registry so later reads find it.
            const string defaultLocationSql = @"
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
";

            using(DataTable defaultFileLocationData = MasterExecuteDataTable(connection, defaultLocationSql))
            {
                // The batch selects exactly one row; any other count leaves both paths unset and
                // leads to the exception below.
                if (defaultFileLocationData.Rows.Count == 1)
                {
                    DataRow row = defaultFileLocationData.Rows[0];
                    
                    if(!row.IsNull(0))
                        fileInfo.Data = row[0].ToString();

                    if (!row.IsNull(1))
                        fileInfo.Log = row[1].ToString();
                }

                // Both locations are required, because restore builds its MOVE targets from them.
                if(String.IsNullOrEmpty(fileInfo.Data) || String.IsNullOrEmpty(fileInfo.Log))
                    throw new DataException(Strings.DefaultLocationNotDefinedMsg);

                return fileInfo;
            }
        }

        public static IList<string> GetServerFolderFiles(SqlConnection connection, string path)
        {
            // The command is built inside a factory so the master helper can create it on the
            // connection after switching to master. The helper then disposes it.
            Func<SqlConnection, SqlCommand> getServerFolderFilesQuery = delegate(SqlConnection sqlConnection)
            {
                SqlCommand getLogicalInfoCommand = sqlConnection.CreateCommand();

                getLogicalInfoCommand.CommandType = CommandType.Text;
                // xp_dirtree with depth 1 and file flag 1 lists the folder's immediate entries
                // with a depth and an isFile column. Filtering on isFile = 1 drops subfolders.
                getLogicalInfoCommand.CommandText = @"
DECLARE @Path nvarchar(500) = @filePath
 
DECLARE @FindFile TABLE
 (FileNames nvarchar(500)
  ,depth int
  ,isFile int)
 
INSERT INTO @FindFile 
EXEC master.sys.xp_dirtree @Path,1,1
 
SELECT FileNames from @FindFile where isFile=1
";

                SqlParameter parameter = SqlServerCrudHelper.CreateParameter("filePath", path);
                getLogicalInfoCommand.Parameters.Add(parameter);

                return getLogicalInfoCommand;
            };

            // Each row holds a bare file name, not a full path, so callers combine it with the
            // folder path themselves.
            using (DataTable serverFilesInfoData = MasterExecuteDataTable(connection, getServerFolderFilesQuery))
            {
                var files = new List<string>();
                for (int i = 0, length = serverFilesInfoData.Rows.Count; i < length; i++)
                {
                    string fileName = serverFilesInfoData.Rows[i][0].ToString();
                    files.Add(fileName);
                }
                return files;
            }
        }

        /// <summary>
        /// Sets the Default File Locations in the Server Registry for new DB creates.
        /// NOTE: Does not move any existing files around.
        /// </summary>
        public static void SetDefaultFileLocations(SqlConnection connection, string dataPath,
            string logPath)
        {
            // A null path formats as an empty string, so it writes an empty N'' value for that
            // registry entry.
            string setDefaultLocationSql =
                String.Format(CultureInfo.CurrentCulture, @"
EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultData', REG_SZ, N'{0}'
EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultLog', REG_SZ, N'{1}'
", dataPath == null ? null : dataPath.EscapeSQLQuote(), logPath == null ? null : logPath.EscapeSQLQuote());

            MasterExecuteNonQuery(connection, setDefaultLocationSql);
        }

        public static SqlFileLocationInfo GetBackupLogicalFileInfo(SqlConnection connection, string backupFilePath)
        {
            SqlFileLocationInfo fileInfo = new SqlFileLocationInfo();

            // FILELISTONLY lists the files inside the first backup set without restoring anything.
            string fileInfoSql = String.Format(CultureInfo.InvariantCulture,
                "RESTORE FILELISTONLY FROM DISK = N'{0}' WITH NOUNLOAD, FILE = 1", backupFilePath.EscapeSQLQuote());

            using (DataTable logicalInfoData = MasterExecuteDataTable(connection, fileInfoSql))
            {
                // Only a backup with exactly one data row and one log row is accepted. A backup
                // with two data files and a log gives three rows, leaves both names empty, and
                // ends in the DataException below.
                if (logicalInfoData.Rows.Count == 2)
                {
                    foreach (DataRow row in logicalInfoData.Rows)
                    {
                        // In the FILELISTONLY output, Type D marks a data file and L a log file,
                        // and LogicalName is the name that MOVE refers to.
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

                if (String.IsNullOrEmpty(fileInfo.Data) || String.IsNullOrEmpty(fileInfo.Log))
                    throw new DataException(Strings.DefaultLocationNotDefinedMsg);

                return fileInfo;
            }
        }

        public static SqlDBRecoveryModel ReadRecoveryModel(SqlConnection connection, string databaseName)
        {
            // Leaves the connection open and on master after the call.
            SqlConnectionHelper.OpenConnection(connection);
            connection.ChangeDatabase("master");

            using (SqlCommand command = connection.CreateCommand())
            {
                command.Parameters.AddWithValue("@DatabaseName", databaseName);
                command.CommandText = "SELECT [recovery_model] FROM [sys].[databases] WHERE [name] = @DatabaseName;";
                object result = command.ExecuteScalar();

                // ExecuteScalar returns null when no database has that exact name. Otherwise the
                // tinyint is unboxed as a byte and cast to the enum.
                if (result == null)
                    return SqlDBRecoveryModel.None;
                else
                    return (SqlDBRecoveryModel)(byte)result;
            }
        }

        public static void TruncateLogFiles(SqlConnection connection, string databaseName)
        {
            SqlConnectionHelper.OpenConnection(connection);
            // Leaves the connection open on databaseName afterwards.
            connection.ChangeDatabase(databaseName);

            List<string> logNames = new List<string>();

            using (SqlCommand command = connection.CreateCommand())
            {
                // Type 1 in sys.master_files marks log files, and DB_ID() limits the rows to the
                // database just switched to.
                command.CommandText =
                    @"
SELECT
    [name]
FROM
    [sys].[master_files]
WHERE
    [database_id] = DB_ID() AND
    [type] = 1;";

                // All names are read before any shrink runs, because the connection cannot run
                // another command while this reader is still open.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        logNames.Add(reader.GetString((int)SqlMasterFilesQuery.Name));
                }
            }

            foreach (string logName in logNames)
            {
                //This is needed because if we try to shrink it, when the model is in FULL mode, it won't work, I suspected this
                //when working on bug 57526, but I couldn't reproduce it on my local boxes. It seems to be a client config issue.
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.CommandText = "CHECKPOINT;";
                    command.ExecuteNonQuery();
                }

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    command.Parameters.AddWithValue("@LogicalLogName", logName);

                    // TRUNCATEONLY releases free space at the end of the log file without moving
                    // any pages, and NO_INFOMSGS suppresses informational output.
                    command.CommandText = "DBCC SHRINKFILE(@LogicalLogName, 0, TRUNCATEONLY) WITH NO_INFOMSGS;";
                    command.ExecuteNonQuery();
                }
            }
        }

        public static bool IsParameterSniffingDisabled(SqlConnection connection)
        {
            bool disabled = false;
            //This is a literal not user input that is why this looks a bit funky
            using (DataTable status = MasterExecuteDataTable(connection, "DBCC TRACESTATUS(4136)"))
            {
                // TRACESTATUS returns one row for the flag, and its Status column is 1 when the
                // flag is on. Any other row count leaves the result false.
                if (status.Rows.Count == 1)
                    disabled = ((short)status.Rows[0]["Status"] == 1);
            }

            return disabled;
        }

        public static DateTime GetBuildDateTime(SqlConnection connection, string databaseName)
        {
            // When no row matches, ExecuteScalar yields null, and the unboxing cast to DateTime
            // throws NullReferenceException.
            return (DateTime)MasterExecuteScalar(connection, String.Format(CultureInfo.InvariantCulture,
                "select create_date from sys.databases where [name] = '{0}'", databaseName == null ? null : databaseName.EscapeSQLQuote()));
        }

        public static bool IsLocalMachineInstance(SqlConnection connection)
        {
            var select = "SELECT SERVERPROPERTY('MachineName')";

            // SERVERPROPERTY('MachineName') gives the host name without any instance name. A null
            // result compares unequal, so the method returns false.
            string serverMachineName = MasterExecuteScalar(connection, select) as string;
            string localMachineName = System.Environment.MachineName;

            // Ordinal case-insensitive comparison, so SERVER01 and server01 count as the same
            // machine.
            return string.Compare(serverMachineName, localMachineName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool IsDatabaseOnline(SqlConnection connection, string databaseName)
        {
            // DATABASEPROPERTYEX returns NULL for an unknown name. That becomes null through the
            // as cast and makes the method return false.
            string status = String.Format(CultureInfo.InvariantCulture,
                "SELECT DATABASEPROPERTYEX ('{0}', 'Status')", databaseName == null ? null : databaseName.EscapeSQLQuote());

            return string.Compare(MasterExecuteScalar(connection, status) as string, "ONLINE", StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static void FixSecurityIfApplicable(SqlConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");

            using (SqlCommand command = connection.CreateCommand())
            {
                // Checks in the connection's current database. ISNULL turns a missing object into
                // 0, so the int cast never sees DBNull.
                command.CommandText = "SELECT ISNULL(OBJECT_ID(N'[Security].[Fix]'), 0);";
                if ((int)command.ExecuteScalar() == 0)
                    return;
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                // The fix-up procedure runs with no client timeout in the current database; it is
                // not wrapped in the master helper.
                command.CommandTimeout = 0;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "[Security].[Fix]";
                command.ExecuteNonQuery();
            }
        }

        #region Utility Methods

        /// <summary>
        /// Assumes that a master query can be performed on the connection and the database in the connection will
        /// be closed after use.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="commandText">The SQL query.</param>
        private static void MasterExecuteNonQuery(SqlConnection connection, string commandText)
        {
            // An empty invalidDatabase never matches a real database name, so the helper returns
            // to the caller's database as usual.
            MasterExecuteNonQuery(connection, commandText, string.Empty);
        }

        /// <summary>
        /// Performs a non-query command on the database specified by connection.CurrentDatabase or master if dataset. 
        /// Assumes that a master query can be performed on the connection and the database in the connection will
        /// be closed after use.
        /// </summary>
        private static void MasterExecuteNonQuery(SqlConnection connection, string commandText, string invalidDatabase)
        {
            // Captured before opening so the finally block can put back both the original database
            // and the original open or closed state.
            string database = connection.Database;
            ConnectionState connectionState = connection.State;

            try
            {
                SqlConnectionHelper.OpenConnection(connection);

                // Skipping the switch when already on master avoids a needless round trip.
                if (!String.Equals(database, "master", StringComparison.OrdinalIgnoreCase))
                    connection.ChangeDatabase("master");

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 0;
                    command.CommandText = commandText;
                    SqlCommandHandler.ExecuteNonQuery(command);
                }
            }
            finally
            {
                // Example: a closed connection on Shop is opened and moved to master, then DROP
                // DATABASE [Shop] runs with invalidDatabase Shop. It does not switch back and is
                // closed again. Without invalidDatabase, ChangeDatabase would fail on the dropped
                // database.
                if (!String.Equals(database, "master", StringComparison.OrdinalIgnoreCase) &&
                    !String.Equals(database, invalidDatabase, StringComparison.OrdinalIgnoreCase) &&
                    !String.IsNullOrEmpty(database)) connection.ChangeDatabase(database);

                // Any original state other than exactly Open, including Closed or Broken, closes
                // the connection again.
                if (connectionState != ConnectionState.Open)
                    connection.Close();
            }
        }

        /// <summary>
        /// Assumes that a master query can be performed on the connection and the database in the connection will
        /// be closed after use.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="commandText">The SQL query.</param>
        /// <returns>The first result of the query.</returns>
        private static object MasterExecuteScalar(SqlConnection connection, string commandText)
        {
            // Same switching and restoring rules as MasterExecuteNonQuery, but hands back the
            // first column of the first row.
            return MasterExecuteScalar(connection, commandText, string.Empty);
        }

        /// <summary>
        /// Performs a scalar command on the database specified by connection.CurrentDatabase or master if dataset. 
        /// Assumes that a master query can be performed on the connection and the database in the connection will
        /// be closed after use.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="commandText">The SQL query.</param>
        /// <returns>The first result of the query.</returns>
        private static object MasterExecuteScalar(SqlConnection connection,
            string commandText, string invalidDatabase)
        {
            string database = connection.Database;
            ConnectionState state = connection.State;

            try
            {
                SqlConnectionHelper.OpenConnection(connection);

                if (!String.Equals(database, "master", StringComparison.OrdinalIgnoreCase))
                    connection.ChangeDatabase("master");

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 0;
                    command.CommandText = commandText;
                    // The scalar is returned after the finally block has restored the connection's
                    // database and state.
                    return command.ExecuteScalar();
                }
            }
            finally
            {
                if (!String.Equals(database, "master", StringComparison.OrdinalIgnoreCase) &&
                    !String.Equals(database, invalidDatabase, StringComparison.OrdinalIgnoreCase) &&
                    !String.IsNullOrEmpty(database)) connection.ChangeDatabase(database);

                if (state != ConnectionState.Open)
                    connection.Close();
            }
        }

        /// <summary>
        /// Performs a datatable query on the database specified by connection.CurrentDatabase or master if dataset. 
        /// Assumes that a master query can be performed on the connection and the database in the connection will
        /// be closed after use.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="commandText">The SQL query.</param>
        /// <returns>A datatable of results from one or more queries.</returns>
        private static DataTable MasterExecuteDataTable(SqlConnection connection, string sql)
        {
            // Wraps plain SQL text in a factory so it shares the one DataTable path with callers
            // that need to add parameters.
            Func<SqlConnection, SqlCommand> createSqlCommand = delegate(SqlConnection sqlConnection)
            {
                SqlCommand command = sqlConnection.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandTimeout = 0;
                command.CommandText = sql;

                return command;
            };

            return MasterExecuteDataTable(connection, createSqlCommand, String.Empty);
        }

        /// <summary>
        /// Assumes that a master query can be performed on the connection and the database in the connection will
        /// be closed after use.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="createSqlCommand">A created SQL command that needs to be executed upon a master connection.</param>
        /// <returns></returns>
        private static DataTable MasterExecuteDataTable(SqlConnection connection, Func<SqlConnection, SqlCommand> sqlCommand)
        {
            return MasterExecuteDataTable(connection, sqlCommand, String.Empty);
        }

        private static DataTable MasterExecuteDataTable(SqlConnection connection, Func<SqlConnection, SqlCommand> createSqlCommand,
            string invalidDatabase)
        {
            // A null factory is rejected before the connection's database or state is touched.
            if (createSqlCommand == null)
                throw new ArgumentNullException("createSqlCommand");

            string database = connection.Database;
            ConnectionState state = connection.State;

            try
            {
                SqlConnectionHelper.OpenConnection(connection);

                if (!String.Equals(database, "master", StringComparison.OrdinalIgnoreCase))
                    connection.ChangeDatabase("master");

                // The command comes from the caller's factory and is disposed here after the fill.
                using (SqlCommand command = createSqlCommand(connection))
                {
                    using (DataTable dataTable = new DataTable())
                    {
                        using (SqlDataAdapter adapater = new SqlDataAdapter(command))
                        {
                            adapater.Fill(dataTable);
                            // Invariant locale makes sorting and string comparison on the returned
                            // table independent of the machine's culture.
                            dataTable.Locale = CultureInfo.InvariantCulture;

                            return dataTable;
                        }
                    }
                }
            }
            finally
            {
                if (!String.Equals(database, "master", StringComparison.OrdinalIgnoreCase) &&
                    !String.Equals(database, invalidDatabase, StringComparison.OrdinalIgnoreCase) &&
                    !String.IsNullOrEmpty(database))
                    connection.ChangeDatabase(database);

                if (state != ConnectionState.Open)
                    connection.Close();
            }
        }

        /// <summary>
        /// Escapes the single quotes in database/file names.  See bug 56621.
        /// </summary>
        /// <param name="value">The value to escape a single quote from task.</param>
        /// <returns>The value with a replaced single quote token.</returns>
        private static string EscapeSQLQuote(this string value)
        {
            // Doubles single quotes for use inside '...' or N'...' literals; for example, O'Brien
            // becomes O''Brien.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Escapes the closing brackets in names placed inside [ ] delimiters.
        /// </summary>
        /// <param name="value">The name to escape.</param>
        /// <returns>The name with each closing bracket doubled.</returns>
        private static string EscapeSQLBracket(this string value)
        {
            // Doubles closing brackets for use inside [ ] identifiers; for example, a]b becomes
            // a]]b. Null passes through as null.
            return value == null ? null : value.Replace("]", "]]");
        }

        private static void SetupBackupDirectory(SqlConnection connection, string backupFilePath)
        {
            //Create the directory if the path doesn't exist and this is a local instance path
            string directory = Path.GetDirectoryName(backupFilePath);
            // A bare file name has no directory part, so there is nothing to create.
            if (String.IsNullOrEmpty(directory))
                return;

            // Directory calls here act on the client's file system, which is the server's only
            // when both run on the same machine.
            if (!IsLocalMachineInstance(connection))
                return;

            if (Directory.Exists(directory))
                return;

            // Only a newly created directory gets the access rules below; an existing one is left
            // as it is.
            Directory.CreateDirectory(directory);

            // Checks the access rights for the well-known world SID (Everyone) on the new folder.
            // If full control is missing, it grants it with inheritance to subfolders and files,
            // so the server process writing the backup can write there.
            SimpleFileACL manager = new SimpleFileACL();
            manager.SetupACL(directory, WellKnownSidType.WorldSid);
            if (!manager.HasRight(FileSystemRights.FullControl))
            {
              manager.SetFolderAccessRights(
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow,
                false,
                false
                );
            }
        }

        private static void DoSqlActionWithMessageFilter(SqlConnection connection, Action sqlAction, SqlInfoMessageEventHandler onInfoMessage)
        {
            // Collected errors and the handler wrapper are created only when a caller supplies a
            // progress handler.
            List<SqlError> messages = null;
            SqlInfoMessageEventHandler infoMessageFilter = null;

            try
            {
                if (onInfoMessage != null)
                {
                    messages = new List<SqlError>();
                    infoMessageFilter = CreateInfoMessageFilter(onInfoMessage, messages);

                    // With this flag on, errors of severity 16 or below arrive as InfoMessage
                    // events instead of exceptions. Execution continues, so the filter must
                    // collect them for ThrowInfoMessageErrors.
                    connection.FireInfoMessageEventOnUserErrors = true;
                    connection.InfoMessage += infoMessageFilter;
                }

                sqlAction();

                // Raises the first collected error once the action has returned. Without a
                // handler, server errors surface as ordinary exceptions from the action itself.
                if (onInfoMessage != null)
                    ThrowInfoMessageErrors(messages);
            }
            finally
            {
                if (onInfoMessage != null)
                {
                    connection.InfoMessage -= infoMessageFilter;
                    // Unhooks the handler and resets the flag even when the action throws, so
                    // later commands on this connection raise errors normally again.
                    connection.FireInfoMessageEventOnUserErrors = false;
                }
            }
        }

        private static SqlInfoMessageEventHandler CreateInfoMessageFilter(SqlInfoMessageEventHandler onInfoMessage, List<SqlError> messages)
        {
            return (sender, infoMessage) =>
            {
                // Classes 0 to 10 are informational, such as STATS progress lines. Class 11 and
                // above are errors, for example a class 16 message when the backup device cannot
                // be opened.
                if (infoMessage != null && infoMessage.Errors.Count > 0)
                    foreach (SqlError error in infoMessage.Errors)
                        if (error.Class >= 11)
                            messages.Add(error);

                // Every message, errors included, is still forwarded to the caller's handler.
                onInfoMessage(sender, infoMessage);
            };
        }

        private static void ThrowInfoMessageErrors(List<SqlError> messages)
        {
            // Only the first collected error is raised, wrapped in SqlLocalException. An empty
            // list means the action succeeded.
            if (messages.Any())
                throw new SqlLocalException(messages[0]);
        }

        #endregion
    }
}
