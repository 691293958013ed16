/*
 * Manages whole databases on one SQL Server instance: it lists and probes them, reads their
 * metadata, attaches, detaches, renames and drops them, copies them by backup and restore, and
 * lists other sessions connected to them. Instance methods work through a shared SqlCrudHelper
 * built from the instance connection info. The static helpers take an already open SqlConnection,
 * so BackupAndRestore can run backup, restore, file cleanup and permission propagation in order on
 * a single connection. Delete, detach and rename put the database into single-user mode before
 * changing it. Operations that return a DBConnectionInfo reactivate it when it resolves to a
 * StandardDBConnectionInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using DorriVia.Database;
using DorriVia.DataAccess;
using DorriVia.Resources;
using Sage.Database.SqlClient;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// SQL Server implementation of IDBServiceStrategy; the helper is its only state, and each call
    /// opens and disposes its own connections and commands.
    /// </summary>
    internal sealed class SqlDBServiceStrategy : IDBServiceStrategy
    {
        /// <summary>
        /// Built once from the instance connection info; its ConnectionInfo is read back through
        /// the property below and through ConnectionInfoNavigator.
        /// </summary>
        private readonly SqlCrudHelper helper;

        internal SqlDBServiceStrategy(InstanceConnectionInfo connectionInfo)
        {
            this.helper = new SqlCrudHelper(connectionInfo);
        }

        /// <summary>
        /// Casts the helper's connection info back to the type the constructor passed in; if the
        /// helper returned any other type, this cast would throw.
        /// </summary>
        private InstanceConnectionInfo InstanceConnectionInfo
        {
            get
            {
                return (InstanceConnectionInfo)this.helper.ConnectionInfo;
            }
        }

        /// <summary>
        /// Returns null for a null or empty name instead of throwing, unlike the mutating methods
        /// below.
        /// </summary>
        public DBInfo ReadDBInfo(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                return null;
            }

            using (SqlConnection connection = this.helper.ConnectionInfo.CreateOpenConnection())
            {
                // The enum casts below map the codes SqlUtilities reports straight onto DBState
                // and DBRecoveryModel by numeric value.
                var info = SqlUtilities.GetDBInfo(connection, databaseName);
                // ConnectionInfo is built from the reported database type, so callers get the
                // kind-specific connection info rather than the instance one.
                var result = new DBInfo
                {
                    DBState = (DBState)info.DBState,
                    CollationName = info.CollationName,
                    CompatibilityLevel = info.CompatibilityLevel,
                    ConnectionInfo = DBConnectionInfo.CreateFromKind(this.InstanceConnectionInfo, info.DBType, info.DBName),
                    DBName = info.DBName,
                    EstimatingVersion = info.EstimatingVersion,
                    InstanceConnectionInfo = this.InstanceConnectionInfo,
                    Invalid = info.Invalid,
                    ReasonInvalid = info.ReasonInvalid,
                    RecoveryModel = (DBRecoveryModel)info.RecoveryModel
                };
                return result;
            }
        }

        public IList<string> ReadDBNames()
        {
            var result = new List<string>();
            // The four system databases are excluded by name.
            const string sql = @"
SELECT
    [name]
FROM
    [sys].[databases]
WHERE
    [name] NOT IN (N'master', N'tempdb', N'model', N'msdb')";
            // Each name is right-trimmed as its row is read.
            this.helper.ReadMultipleFromCommandText(sql, null, result, (IDataRecord reader) => reader.GetString(0).TrimEnd());
            // Sorted case-insensitively in the current culture, so "alpha", "Beta", "gamma" keep
            // that order whatever their case.
            result.Sort((x, y) => string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase));
            return result;
        }

        /// <summary>
        /// Returns false for a null or empty name without contacting the server.
        /// </summary>
        public bool DBExists(string databaseName, StringCaseComparison caseComparison)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                return false;
            }

            var instanceInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(this.helper.ConnectionInfo);
            using (SqlConnection connection = instanceInfo.CreateOpenConnection())
            using (SqlCommand command = instanceInfo.CreateCommand(connection))
            {
                // IgnoreCase upper-cases both sides in SQL, so 'Sales' matches 'SALES'; otherwise
                // = follows the server collation, which may itself be case-insensitive.
                if (caseComparison == StringCaseComparison.IgnoreCase)
                {
                    command.CommandText = @"
IF EXISTS (SELECT [name] FROM [sys].[databases] WHERE UPPER([name]) = UPPER(@Name))
SELECT 1
ELSE
SELECT 0";
                }
                else
                {
                    command.CommandText = @"
IF EXISTS (SELECT [name] FROM [sys].[databases] WHERE [name] = @Name)
SELECT 1
ELSE
SELECT 0";
                }

                // Capped at 128 characters, the length of a SQL Server sysname.
                DbParameter nameParam = this.helper.CreateParameter("Name", databaseName, 128);
                command.Parameters.Add(nameParam);

                var result = command.ExecuteScalar();
                // The batch always selects 1 or 0, so a positive int means the database exists; a
                // null result counts as absent.
                return result != null && (int)result > 0;
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentException for an empty name.
        /// </summary>
        public void DeleteDB(string databaseName, bool ignoreConnections)
        {
            if (databaseName == null)
            { throw new ArgumentNullException("databaseName"); }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidBlankStringMsg, "databaseName"));
            }

            // Clearing every client pool closes idle pooled connections this process holds, which
            // could otherwise keep the database in use.
            SqlConnection.ClearAllPools();
            using (SqlConnection connection = this.helper.ConnectionInfo.CreateOpenConnection())
            using (SqlCommand command = this.helper.ConnectionInfo.CreateCommand(connection))
            {
                // The database is switched to single-user mode before the DROP; ignoreConnections
                // is passed to that call unchanged.
                EstStoredProcs.DoSetDBUserAccessMode(connection, databaseName, UserAccessMode.SingleUserMode, ignoreConnections);
#pragma warning disable CA2100
                // The name is bracket-quoted with closing brackets doubled, so a name such as a]b
                // becomes [a]]b].
                command.CommandText = @"DROP DATABASE [" + SqlQueryHelper.DoubleCloseBrace(databaseName) + @"]";
#pragma warning restore CA2100
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Validates info, attaches the files, then looks up the kind of the attached database to
        /// build its connection info.
        /// </summary>
        public DBConnectionInfo AttachDB(AttachDBInfo info)
        {
            if (info == null)
            { throw new ArgumentNullException("info"); }

            info.Validate();

            SqlConnection.ClearAllPools();

            string commandText = GetAttachDBCommandText(info);

            this.helper.ExecuteCommand(commandText, CommandType.Text, null, command => command.ExecuteNonQuery());

            InstanceConnectionInfo instanceInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(this.helper.ConnectionInfo);
            // The kind is looked up only after the attach, once a database named info.DBName
            // exists.
            EstimatingDBKind estimatingDBKind = SqlDBServiceStrategyBase.GetDatabaseType(this.helper.ConnectionInfo, info.DBName);
            DBConnectionInfo dbInfo = DBConnectionInfo.CreateFromKind(instanceInfo, estimatingDBKind, info.DBName);

            // Only standard connection infos are reactivated; other kinds are returned as built.
            if (dbInfo is StandardDBConnectionInfo estDBInfo)
            {
                EstStoredProcs.ReactivateDB(estDBInfo);
            }

            return dbInfo;
        }

        /// <summary>
        /// Unlike DeleteDB and RenameDB, this does not clear connection pools first, and it sets
        /// single-user mode without an ignoreConnections argument.
        /// </summary>
        public void DetachDB(string databaseName)
        {
            if (databaseName == null)
            { throw new ArgumentNullException("databaseName"); }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidBlankStringMsg, "databaseName"));
            }

            InstanceConnectionInfo instanceInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(this.helper.ConnectionInfo);
            using (SqlConnection connection = instanceInfo.CreateOpenConnection())
            using (SqlCommand command = instanceInfo.CreateCommand(connection))
            {
                EstStoredProcs.DoSetDBUserAccessMode(connection, databaseName, UserAccessMode.SingleUserMode);
                // sp_detach_db receives the name as a typed parameter, so no bracket quoting is
                // needed here.
                command.CommandText = "sp_detach_db";
                command.CommandType = CommandType.StoredProcedure;
                DbParameter dbNameParam = this.helper.CreateParameter("dbname", databaseName, 128);
                command.Parameters.Add(dbNameParam);
                SqlCommandHandler.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Both names must be non-null and non-empty; the database ends in multi-user mode under
        /// its new name.
        /// </summary>
        public DBConnectionInfo RenameDB(string currentDatabaseName, string newDatabaseName)
        {
            if (currentDatabaseName == null)
            { throw new ArgumentNullException("currentDatabaseName"); }

            if (string.IsNullOrEmpty(currentDatabaseName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidBlankStringMsg, "currentDatabaseName"));
            }

            if (newDatabaseName == null)
            { throw new ArgumentNullException("newDatabaseName"); }

            if (string.IsNullOrEmpty(newDatabaseName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidBlankStringMsg, "newDatabaseName"));
            }

            SqlConnection.ClearAllPools();
            InstanceConnectionInfo instanceInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(this.helper.ConnectionInfo);
            using (SqlConnection connection = instanceInfo.CreateOpenConnection())
            using (SqlCommand command = instanceInfo.CreateCommand(connection))
            {
                // Single-user mode is set under the old name, and multi-user mode is restored
                // under the new name after MODIFY NAME, once the old name no longer resolves.
                EstStoredProcs.DoSetDBUserAccessMode(connection, currentDatabaseName, UserAccessMode.SingleUserMode);
#pragma warning disable CA2100
                command.CommandText = @"ALTER DATABASE [" + SqlQueryHelper.DoubleCloseBrace(currentDatabaseName) + @"] MODIFY NAME = [" + SqlQueryHelper.DoubleCloseBrace(newDatabaseName) + @"]";
#pragma warning restore CA2100
                SqlCommandHandler.ExecuteNonQuery(command);

                EstStoredProcs.DoSetDBUserAccessMode(connection, newDatabaseName, UserAccessMode.MultipleUserMode);
            }

            // The kind is resolved under the new name after the connection has been disposed.
            EstimatingDBKind estimatingDBKind = SqlDBServiceStrategyBase.GetDatabaseType(instanceInfo, newDatabaseName);
            DBConnectionInfo dbInfo = DBConnectionInfo.CreateFromKind(instanceInfo, estimatingDBKind, newDatabaseName);

            if (dbInfo is StandardDBConnectionInfo estDBInfo)
            {
                EstStoredProcs.ReactivateDB(estDBInfo);
            }

            return dbInfo;
        }

        /// <summary>
        /// Copies a database: it takes a copy-only backup, restores it under the new name with
        /// fresh file paths, then deletes the temporary .bak. Cancellation is checked only between
        /// steps, so a backup or restore that has started runs to completion, and a cancel after
        /// the backup returns before the .bak is deleted.
        /// </summary>
        public DBConnectionInfo BackupAndRestore(string databaseName, string restoredDatabaseName, IProgress<string> progress, CancellationToken cancelToken)
        {
            if (databaseName == null)
            { throw new ArgumentNullException("databaseName"); }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidBlankStringMsg, "databaseName"), "databaseName");
            }

            if (restoredDatabaseName == null)
            { throw new ArgumentNullException("restoredDatabaseName"); }

            if (string.IsNullOrEmpty(restoredDatabaseName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidBlankStringMsg, "restoredDatabaseName"), "restoredDatabaseName");
            }

            // progress may be null; every report is guarded.
            if (progress != null)
            { progress.Report(Strings.ProgressClearingConnectionPools); }

            SqlConnection.ClearAllPools();
            cancelToken.ThrowIfCancellationRequested();

            // The instance command timeout applies to both the backup and the restore command.
            int commandTimeoutSeconds = this.InstanceConnectionInfo.CommandTimeoutSeconds;
            // The kind is read from the source database before copying and reused for the restored
            // copy.
            EstimatingDBKind estimatingDBKind = SqlDBServiceStrategyBase.GetDatabaseType(this.InstanceConnectionInfo, databaseName);
            cancelToken.ThrowIfCancellationRequested();

            using (SqlConnection instanceConnection = this.InstanceConnectionInfo.CreateOpenConnection())
            {
                cancelToken.ThrowIfCancellationRequested();
                if (progress != null)
                { progress.Report(Strings.ProgressBackingUpDB); }

                string backupFilePath = BackupDB(instanceConnection, commandTimeoutSeconds, databaseName);

                cancelToken.ThrowIfCancellationRequested();
                if (progress != null)
                { progress.Report(Strings.ProgressRestoringToNewDBName); }

                RestoreDB(instanceConnection, commandTimeoutSeconds, backupFilePath, restoredDatabaseName);

                if (progress != null)
                { progress.Report(Strings.ProgressDeletingTemporaryBackup); }

                DeleteBackupFile(instanceConnection, backupFilePath);

                // Only Estimate-kind copies get permissions propagated, after this connection
                // switches into the restored database.
                if (estimatingDBKind == EstimatingDBKind.Estimate)
                {
                    if (progress != null)
                    { progress.Report(Strings.ProgressPropagatingPermissionsToNewDB); }

                    instanceConnection.ChangeDatabase(restoredDatabaseName);
                    SqlUtilities.PropagateDBPermissions(instanceConnection);
                }
            }

            // Connection info is built for the restored name, using the kind of the source
            // database.
            DBConnectionInfo dbInfo = DBConnectionInfo.CreateFromKind(this.InstanceConnectionInfo, estimatingDBKind, restoredDatabaseName);

            if (dbInfo is StandardDBConnectionInfo estDBInfo)
            {
                if (progress != null)
                { progress.Report(Strings.ProgressActivatingDB); }

                EstStoredProcs.ReactivateDB(estDBInfo);
            }

            return dbInfo;
        }

        /// <summary>
        /// Passes its arguments straight to SqlDBCreator against the instance connection, without
        /// checking them here.
        /// </summary>
        public void CreateEmptyDB(string databaseName, EstimatingDBKind databaseType, string estimateDBName)
        {
            var instanceInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(this.helper.ConnectionInfo);
            SqlDBCreator.CreateDatabase(instanceInfo, databaseName, databaseType, estimateDBName);
        }

        /// <summary>
        /// Lists distinct sessions in the database, skipping sa, a few host programs, and the
        /// caller's own sessions (same login, host process id and machine name).
        /// </summary>
        public IList<DBConnectedUserInfo> ReadConnectedUsersInfoExcludeUser(string databaseName)
        {
            if (databaseName == null)
            { throw new ArgumentNullException("databaseName"); }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidBlankStringMsg, "databaseName"));
            }

            // Placeholders: {0} is the database name with single quotes doubled, {1} this process
            // id as an unquoted number, {2} the upper-cased machine name.
            string sql =
                @"SELECT DISTINCT
                    RTRIM([hostprocess]),
                    RTRIM([loginame]),
                    RTRIM([hostname]),
                    RTRIM([program_name])
                FROM
                    [sys].[sysprocesses]
                WHERE
                    DB_NAME([dbid]) = '{0}'
                    AND RTRIM([loginame]) != 'sa'
                    AND RTRIM([program_name]) NOT IN ('w3wp', 'mmc', 'aspnet_wp')
                    AND NOT
                    (
                        UPPER(RTRIM([loginame])) = UPPER(SUSER_SNAME())
                        AND RTRIM([hostprocess]) = {1}
                        AND UPPER(RTRIM([hostname])) = '{2}'
                    )";
            // For example, database O'Neil becomes 'O''Neil', and process 4120 on machine dev01
            // excludes rows whose hostprocess is 4120 and whose hostname is DEV01.
            sql = string.Format(CultureInfo.InvariantCulture, sql, SqlQueryHelper.DoubleSingleQuotes(databaseName), Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture), Environment.MachineName.ToUpper(CultureInfo.InvariantCulture));

            var results = new List<DBConnectedUserInfo>();
            this.helper.ReadMultipleFromCommandText<DBConnectedUserInfo>(sql, null, results, (IDataRecord reader) =>
            {
                string processId = reader.GetString(0).TrimEnd();
                string loginName = reader.GetString(1).TrimEnd();
                string hostName = reader.GetString(2).TrimEnd();
                string programName = reader.GetString(3).TrimEnd();
                // hostprocess is text; when it parses as an int, a local process with that id
                // supplies a window title, otherwise the name stays empty.
                string processName = int.TryParse(processId, NumberStyles.Integer, CultureInfo.InvariantCulture, out int hostProcessId) ? GetProcessName(hostProcessId) : string.Empty;
                return new DBConnectedUserInfo
                {
                    ProcessId = processId,
                    LoginName = GetProgramUser(loginName),
                    HostName = hostName,
                    ProgramName = GetProgramName(processName, programName)
                };
            });

            return results;
        }

        /// <summary>
        /// Runs the database's index defragmentation procedure in the connection's current database
        /// with a zero delay and no command timeout.
        /// </summary>
        internal static void DefragmentIndexes(SqlConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandTimeout = 0; // infinite
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "[dbo].[dba_indexDefrag_sp]";

                command.Parameters.AddWithValue("@defragDelay", "00:00:00");

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Restores a backup under a new name with its files moved to the server's default data and
        /// log folders. When the login is reported as a SQL admin, it sets the owner to sa and
        /// marks the database trustworthy. It leaves the connection inside the restored database.
        /// </summary>
        internal static void RestoreDB(SqlConnection connection, int commandTimeout, string backupFilePath, string restoreDBName)
        {
            // Logical file names are read from the backup itself, because MOVE clauses must refer
            // to them.
            SqlFileLocationInfo backupFileInfo = SqlCommands.GetBackupLogicalFileInfo(connection, backupFilePath);
            SqlFileLocationInfo defaultFilePath = SqlCommands.GetDefaultFileLocations(connection);

            // A GUID in N format (32 hex digits, no dashes) makes the physical names unique, e.g.
            // Copy_<guid>.mdf and Copy_<guid>_Log.ldf, so repeated restores don't collide.
            string newDBFileName = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture);
            string newDBFilePath = Path.Combine(defaultFilePath.Data, restoreDBName + "_" + newDBFileName + ".mdf");
            string newDBLogFilePath = Path.Combine(defaultFilePath.Log, restoreDBName + "_" + newDBFileName + "_Log.ldf");

            // FILE = 1 picks the first backup set in the file, REPLACE overwrites an existing
            // database of that name, and STATS = 10 reports progress every 10 percent.
            const string MoveDatabaseCommandTextFormat = "RESTORE DATABASE [{0}] FROM DISK = @DiskFile WITH FILE = 1, REPLACE, NOUNLOAD, STATS = 10, MOVE N'{1}' TO N'{2}', MOVE N'{3}' TO N'{4}';";
            string sql = string.Format(CultureInfo.InvariantCulture, MoveDatabaseCommandTextFormat,
                SqlQueryHelper.DoubleCloseBrace(restoreDBName),
                SqlQueryHelper.DoubleSingleQuotes(backupFileInfo.Data),
                SqlQueryHelper.DoubleSingleQuotes(newDBFilePath),
                SqlQueryHelper.DoubleSingleQuotes(backupFileInfo.Log),
                SqlQueryHelper.DoubleSingleQuotes(newDBLogFilePath));

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = commandTimeout;
                command.CommandText = sql;
                command.Parameters.AddWithValue("@DiskFile", backupFilePath);
                command.ExecuteNonQuery();
            }

            // Waits for the restored database to settle before switching into it.
            SqlCommands.WaitForDBSteadyState(connection, restoreDBName);

            // From here on, commands on this connection, including the caller's, run inside the
            // restored database.
            connection.ChangeDatabase(restoreDBName);
            if (SqlUtilities.IsUserSqlAdmin(connection, null))
            {
                SetOwnerSa(connection, commandTimeout);
                SqlUtilities.SetCurrentDBTrustworthy(connection);
            }

            if (SqlUtilities.HasStoredProcedure(connection, "Security", "SetDatabaseIsDefault")
                && SqlUtilities.HasStoredProcedure(connection, "dbo", "est__Construct_Select"))
            {
                // Clear restore options table - for backwards compatibility, only clear estimate databases (those with 'est__Construct_Select' stored procedure): issue 65194
                SqlUtilities.SetDatabaseIsDefault(connection, false);
            }
        }

        /// <summary>
        /// The statement is built in SQL from DB_NAME() and QUOTENAME, so it targets whichever
        /// database the connection is currently in.
        /// </summary>
        private static void SetOwnerSa(SqlConnection connection, int commandTimeout)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandTimeout = commandTimeout;
                command.CommandText = @"
DECLARE @Statement NVARCHAR(MAX) = N'ALTER AUTHORIZATION ON DATABASE::' + QUOTENAME(DB_NAME()) + ' TO [sa];';
EXECUTE sp_executesql @Statement;";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes a copy-only full backup to the server's default backup directory and returns the
        /// file path as the server sees it.
        /// </summary>
        private static string BackupDB(SqlConnection connection, int commandTimeout, string databaseName)
        {
            DateTime now = DateTime.Now;
            // The name is the database name plus a UTC file-time tick count, e.g. "Sales
            // 133000000000000000.bak".
            string backupFileName = string.Format(CultureInfo.InvariantCulture, "{0} {1}.bak", databaseName, now.ToFileTimeUtc());
            string defaultBackupPath = SqlCommands.GetBackupDirectory(connection);
            // An empty backup directory throws DirectoryNotFoundException before any backup is
            // attempted.
            if (string.IsNullOrEmpty(defaultBackupPath))
            {
                throw new DirectoryNotFoundException(SqlDBUpgrader.InvalidBackupDirectoryPathErrorText);
            }

            string backupFilePath = Path.Combine(defaultBackupPath, backupFileName);

            // COPY_ONLY keeps this backup out of the database's regular backup chain; NOINIT
            // appends to a file instead of overwriting it.
            string sql = string.Format(
                CultureInfo.InvariantCulture,
                "BACKUP DATABASE [{0}] TO DISK = @DiskFile WITH {1}, NOFORMAT, NOINIT, NAME = N'{2}-Full Database Backup', SKIP, NOREWIND, NOUNLOAD, STATS = 10",
                SqlQueryHelper.DoubleCloseBrace(databaseName),
                "COPY_ONLY",
                SqlQueryHelper.DoubleSingleQuotes(databaseName));

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandTimeout = commandTimeout;
                command.CommandText = sql;
                command.Parameters.AddWithValue("@DiskFile", backupFilePath);                
                command.ExecuteNonQuery();
            }

            return backupFilePath;
        }

        /// <summary>
        /// With a log path both files are attached; without one, ATTACH_REBUILD_LOG has the server
        /// create a new log. For example, name a]b with data file C:\x\it's.mdf and no log gives
        /// CREATE DATABASE [a]]b] ON (FILENAME = N'C:\x\it''s.mdf') FOR ATTACH_REBUILD_LOG;
        /// </summary>
        private static string GetAttachDBCommandText(AttachDBInfo info)
        {
            string dbName = SqlQueryHelper.DoubleCloseBrace(info.DBName);
            string filename1 = SqlQueryHelper.DoubleSingleQuotes(info.PrimaryDataFilePath);
            string filename2 = SqlQueryHelper.DoubleSingleQuotes(info.LogFilePath);

            if (!string.IsNullOrEmpty(filename2))
            {
                return string.Format(CultureInfo.InvariantCulture, "CREATE DATABASE [{0}] ON (FILENAME = N'{1}'), (FILENAME = N'{2}') FOR ATTACH;", dbName, filename1, filename2);
            }
            else
            {
                return string.Format(CultureInfo.InvariantCulture, "CREATE DATABASE [{0}] ON (FILENAME = N'{1}') FOR ATTACH_REBUILD_LOG;", dbName, filename1);
            }
        }

        /// <summary>
        /// Only a null or empty login is replaced; any other value is returned unchanged.
        /// </summary>
        private static string GetProgramUser(string userName)
        {
            if (!string.IsNullOrEmpty(userName))
            {
                return userName;
            }

            // in case of null/empty data, fall back to unknown named values
            return "<Unknown User>";
        }

        /// <summary>
        /// An empty window title, as for a process with no main window, counts as not found and
        /// falls through to the sysprocesses name.
        /// </summary>
        private static string GetProgramName(string processName, string programName)
        {
            if (string.IsNullOrEmpty(processName))
            {
                // If the specified process id is not found, then fall back to the
                // program name stored in sysprocesses, if that is null or empty, use
                // UnknownProgramName
                if (string.IsNullOrEmpty(programName))
                {
                    return Strings.UnknownProgramName;
                }
                else
                {
                    return programName;
                }
            }
            else
            {
                return processName;
            }
        }

        /// <summary>
        /// Scans every local process for the id and returns its main window title; an id with no
        /// match also yields an empty string.
        /// </summary>
        private static string GetProcessName(int processId)
        {
            foreach (var process in Process.GetProcesses())
            {
                if (process.Id == processId)
                {
                    return process.MainWindowTitle;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Deletes the temporary backup with File.Delete when the instance runs on this machine,
        /// otherwise through xp_delete_file on the server. Any exception is swallowed, so a failed
        /// delete never fails the copy.
        /// </summary>
        private static void DeleteBackupFile(SqlConnection instanceConnection, string backupPath)
        {
            try
            {
                if (SqlCommands.IsLocalMachineInstance(instanceConnection))
                {
                    File.Delete(backupPath);
                }
                else
                {
                    using (SqlCommand deleteCommand = instanceConnection.CreateCommand())
                    {
                        // The path goes into an NVARCHAR(260) variable, so a longer path would be
                        // truncated to 260 characters.
                        deleteCommand.CommandText = @"
DECLARE @FilePath NVARCHAR(260) = @BakFilePath;
EXECUTE [master].[dbo].[xp_delete_file] 0, @FilePath;";
                        deleteCommand.Parameters.AddWithValue("@BakFilePath", backupPath);

                        deleteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                // The .bak file is probably secured/read-only
                // Don't stop execution, just fail to delete the file
            }
        }
    }
}
