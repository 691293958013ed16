/*
 * Upgrades a SQL Server database by running embedded .sql scripts, in version order, from the
 * database's stored version up to a chosen destination or the newest version known for its kind.
 * The upgrade runs either on the calling thread, through the static Upgrade overloads, or on a
 * worker thread through Start, Stop and Wait. Progress goes out through ProgressChanged as
 * completed and total statement counts. Server info messages from the scripts can change the total
 * or mark a script as a duplicate. Security is switched off before the scripts run and back on
 * after they succeed, and the reached version is checked at the end. The class also backs up and
 * restores the database, lists the other sessions on the instance, and can propagate permissions
 * after an upgrade.
 */
using DorriVia.Diagnostics;
using Sage;
using Sage.Platform.EventLogging;
using DorriVia.Resources;
using Sage.Database.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;


namespace DorriVia.Database
{
    /// <summary>
    /// One instance drives one upgrade; its counters and flags are shared between the worker thread
    /// and the caller that calls Stop or reads progress.
    /// </summary>
    internal sealed class SqlDBUpgrader
    {
        /// <summary>
        /// A null destinationVersion means "upgrade to the Tips entry for type". The stored type
        /// picks the scripts and the version checks; Upgrade detects the live kind only to reject
        /// Undefined databases.
        /// </summary>
        public SqlDBUpgrader(InstanceConnectionInfo instanceConnectionInfo, string database, EstimatingDBKind type, DBVersion destinationVersion)
        {
            this.instanceConnectionInfo = instanceConnectionInfo;
            this.Database = database;
            this.type = type;
            this.DestinationVersion = destinationVersion;
        }
        /// <summary>
        /// Raised on whichever thread runs Upgrade, so after Start the handlers run on the worker
        /// thread.
        /// </summary>
        public event EventHandler<UpgradeProgressChangedEventArgs> ProgressChanged;
        /// <summary>
        /// Thrown by BackupDatabase when the server reports an empty or missing default backup
        /// directory.
        /// </summary>
        public static string InvalidBackupDirectoryPathErrorText => "You must define a valid default location for database backup files in SQL Server Management Studio. Refer to the SQL Guide for more information or contact customer support.";
        /// <summary>
        /// Process-wide switch; when true, identity reseeding stops before any environment variable
        /// is read.
        /// </summary>
        public static bool SkipPossibleIdentitySeeding { get; set; }
        /// <summary>
        /// Process-wide switch; when true, PostUpgrade never calls PropagateDBPermissions.
        /// </summary>
        public static bool SuppressPropagateSecurity { get; set; }
        public string Database { get; }
        public DBVersion DestinationVersion { get; }
        /// <summary>
        /// When true, Upgrade skips VerifyDBUpgradable entirely; when false, that check can still
        /// be skipped globally by NonupgradableDBVersionRange.
        /// </summary>
        public bool SkipNonupgradableVersionCheck { get; set; }
        /// <summary>
        /// True only when LowestSupportedBaselineVersion &lt;= version &lt;= the Tips entry for the
        /// kind; a kind missing from Tips makes the dictionary lookup throw KeyNotFoundException.
        /// </summary>
        public static bool IsDBPackageSchemaVersionSupported(EstimatingDBKind databaseType, DBVersion version)
        {
            if(version is null)
            {
                throw new ArgumentNullException(nameof(version));
            }

            DBVersion latestSchemaVersion = GetTargetVersion(databaseType);
            return (version >= SqlDBCreator.LowestSupportedBaselineVersion) ? version <= latestSchemaVersion : false;
        }

        public static DBVersion GetTargetVersion(EstimatingDBKind type)
            => Tips[type];

        /// <summary>
        /// Builds a version-ordered map of every matching embedded script for the kind. Each
        /// resource name loses the base path, its extension and its "&lt;kind&gt;_" or "Common_"
        /// prefix, and the rest is parsed as a version. For example,
        /// "DorriVia.Database.Scripts.Standard_26.01.00.00017.sql" becomes key 26.01.00.00017.
        /// "Initial" and "Final" map to the lowest and highest possible versions, so they sort
        /// first and last.
        /// </summary>
        public static SortedDictionary<DBVersion, List<string>> GetSqlScript(EstimatingDBKind type)
        {
            SortedDictionary<DBVersion, List<string>> scripts = new SortedDictionary<DBVersion, List<string>>();
            string databaseTypeName = type.ToString();

            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach(string resource in assembly.GetManifestResourceNames())
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(resource.Remove(0, BaseResourceScriptPath.Length));
                if(IsMatchingResourceFile(resource, databaseTypeName))
                {
                    if(fileNameWithoutExtension.StartsWith(databaseTypeName, StringComparison.OrdinalIgnoreCase))
                    {
                        // The +1 also removes the separator that follows the kind name.
                        fileNameWithoutExtension = fileNameWithoutExtension.Remove(0, databaseTypeName.Length + 1);  // skip "Standard_"
                    }
                    else if(fileNameWithoutExtension.StartsWith("Common", StringComparison.OrdinalIgnoreCase))
                    {
                        // 7 is the length of "Common_".
                        fileNameWithoutExtension = fileNameWithoutExtension.Remove(0, 7); // skip "Common_"
                    }

                    using(Stream stream = assembly.GetManifestResourceStream(resource))
                    {
                        if(stream == null)
                        {
                            throw new FileLoadException();
                        }

                        using(StreamReader reader = new StreamReader(stream))
                        {
                            DBVersion version;
                            // Only the exact names "Final" and "Initial" are special; any other
                            // remainder must parse as a DBVersion.
                            if(fileNameWithoutExtension == "Final")
                            {
                                version = new DBVersion(int.MaxValue, int.MaxValue, int.MaxValue, 0);
                            }
                            else if(fileNameWithoutExtension == "Initial")
                            {
                                version = new DBVersion(0, 0, 0, 0);
                            }
                            else
                            {
                                version = new DBVersion(fileNameWithoutExtension);
                            }

                            // Each script is stored already split into GO-separated batches, so
                            // the statement counts used for progress are batch counts.
                            List<string> statemets = GetSqlStatements(reader.ReadToEnd());
                            // SortedDictionary.Add throws ArgumentException if two resources give
                            // the same version, for example a kind-specific script and a Common
                            // script with the same number.
                            scripts.Add(version, statemets);
                        }
                    }
                }
            }

            return scripts;
        }

        /// <summary>
        /// Runs on the calling thread with no destination, so the database goes to the newest
        /// version for its detected kind, and the non-upgradable check still applies.
        /// </summary>
        public static void Upgrade(InstanceConnectionInfo instanceConnectionInfo, string database)
            => Upgrade(instanceConnectionInfo, database, false);

        /// <summary>
        /// The kind is read from the database itself. Because no worker thread exists, failures are
        /// rethrown to the caller. PostUpgrade then runs on a fresh connection.
        /// </summary>
        public static void Upgrade(InstanceConnectionInfo instanceConnectionInfo, string database, bool skipNonupgradableVersionCheck)
        {
            EstimatingDBKind databaseType = SqlUtilities.GetDatabaseType(instanceConnectionInfo, database);
            SqlDBUpgrader upgrader = new SqlDBUpgrader(instanceConnectionInfo, database, databaseType, null)
            {
                SkipNonupgradableVersionCheck = skipNonupgradableVersionCheck,
            };
            upgrader.Upgrade();

            PostUpgrade(instanceConnectionInfo, database);
        }

        /// <summary>
        /// Scripts above destination are left out, including the "Final" script, unless destination
        /// equals the newest version for the kind.
        /// </summary>
        public static void Upgrade(InstanceConnectionInfo instanceConnectionInfo, string database, DBVersion destination)
        {
            EstimatingDBKind databaseType = SqlUtilities.GetDatabaseType(instanceConnectionInfo, database);
            SqlDBUpgrader upgrader = new SqlDBUpgrader(instanceConnectionInfo, database, databaseType, destination);
            upgrader.Upgrade();

            PostUpgrade(instanceConnectionInfo, database);
        }

        /// <summary>
        /// Does nothing unless the database is already at the environment's current schema version.
        /// For an Estimate database it then switches the caller's connection to that database,
        /// which stays selected after return, and propagates permissions. Throws if the kind can't
        /// be determined.
        /// </summary>
        public static void PostUpgrade(SqlConnection connection, string database)
        {
            if(connection is null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // Determine database type.
            EstimatingDBKind databaseType = SqlUtilities.GetDatabaseType(connection, database);
            if(databaseType == EstimatingDBKind.Undefined)
            {
                throw new SqlDBNotSupportedException(string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBTypeNotDetermined, database));
            }

            // A database left below or above the current schema version, for example by an upgrade
            // to an explicit older destination, gets no permission propagation.
            if(SqlUtilities.GetDatabaseVersion(connection, database) != SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(databaseType))
            {
                return;
            }

            if(!SuppressPropagateSecurity && databaseType == EstimatingDBKind.Estimate)
            {
                connection.ChangeDatabase(database);

                // Ensures that only users from the managed environment are granted access from the managed database's side.
                SqlUtilities.PropagateDBPermissions(connection);
            }
        }

        /// <summary>
        /// False before Start has been called, and false once the worker has finished.
        /// </summary>
        public bool IsThreadRunning()
            => this.thread != null && this.thread.ThreadState != ThreadState.Stopped;

        /// <summary>
        /// Runs the private Upgrade on a new named thread. Because thread is then non-null,
        /// failures on the worker are logged and reported only through ProgressChanged with
        /// UpgradeChangeKind.Error, not thrown.
        /// </summary>
        public void Start()
        {
            this.thread = new Thread(new ThreadStart(this.Upgrade))
            {
                Name = this.GetType().Name,
            };
            this.thread.Start();
        }

        /// <summary>
        /// Cancellation is cooperative: the flag is checked before each script and before each
        /// statement, so a statement that is already running finishes first.
        /// </summary>
        public void Stop()
            => this.stopRequested = true;

        /// <summary>
        /// Blocks until the worker ends; returns at once if Start was never called.
        /// </summary>
        public void Wait()
        {
            if(this.thread != null)
            {
                this.thread.Join();
            }
        }

        /// <summary>
        /// Writes a full backup to the server's default backup directory, so the returned path is a
        /// path on the SQL Server machine. It is the value RestoreDatabase expects. Afterwards the
        /// log is truncated when the database uses the simple recovery model.
        /// </summary>
        public string BackupDatabase()
        {
            string backup;

            DateTime now = System.DateTime.Now;
            // ToFileTimeUtc gives a count of 100-nanosecond ticks, so the name looks like
            // "<database> 133...<digits>.bak" and changes on each call.
            string fileName = string.Format(CultureInfo.CurrentCulture, "{0} {1}.bak", this.Database, now.ToFileTimeUtc());
            using(SqlConnection connection = this.instanceConnectionInfo.CreateOpenConnection())
            {
                backup = SqlCommands.GetBackupDirectory(connection);
                if(string.IsNullOrEmpty(backup))
                {
                    throw new Exception(SqlDBUpgrader.InvalidBackupDirectoryPathErrorText);
                }

                backup = System.IO.Path.Combine(backup, fileName);

                // Reports whatever completed and total counts the instance holds now, which are
                // zero before any upgrade.
                this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, string.Format(CultureInfo.InvariantCulture, "Backing up \"{0}\".", this.Database), this.completedStatements, this.totalStatements));

                SqlCommands.BackupDatabase(connection, this.Database, backup);

                this.ShrinkLogFilesIfPossible(connection);
            }

            return backup;
        }

        /// <summary>
        /// Lists the sessions on the whole instance, from sp_who2, as formatted strings. It leaves
        /// out sessions logged in as sa, sessions from this connection's application name or SQL
        /// Server Profiler, and sessions in master. Sessions in other user databases are not
        /// filtered out. An empty list means no other sessions matched.
        /// </summary>
        public IList<string> ConnectedUsers()
        {
            List<string> users = new List<string>();

            using(SqlConnection connection = this.instanceConnectionInfo.CreateOpenConnection())
            {
                string currentApplication = new SqlConnectionStringBuilder(connection.ConnectionString).ApplicationName;
                using(SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = 0; // infinity
                    command.CommandText = "sp_who2";
                    using(SqlDataReader reader = command.ExecuteReader())
                    {
                        if(reader.HasRows)
                        {
                            // sp_who2 returns 16 columns. These __columns's indexes__ are important.
                            while(reader.Read())
                            {
                                // The sp_who2 result columns used here are Login (2), HostName
                                // (3), DBName (5) and ProgramName (10).
                                string login = reader.GetString(2);
                                string machine = reader.GetString(3);
                                // Trimmed so that the comparison with the current application name
                                // is not spoiled by padding.
                                string application = reader.GetString(10).Trim();

                                string target = string.Empty;
                                if(!reader.IsDBNull(5))
                                {
                                    target = reader.GetString(5).Trim();
                                }

                                // SQL Server System Login
                                // "Estimating" Application
                                if(login.Equals("sa", StringComparison.InvariantCulture) ||
                                    application.Equals(currentApplication, StringComparison.InvariantCulture) ||
                                    application.StartsWith("SQL Server Profiler", StringComparison.CurrentCultureIgnoreCase) ||
                                    target.Equals("master", StringComparison.InvariantCulture))
                                {
                                    continue;
                                }

                                // login | machine | application
                                string connectedUser = string.Format(CultureInfo.CurrentCulture, "User: '{0}'\t\tMachine: '{1}'\t\tApplication: '{2}'", login, machine, application);
                                // Several sessions from the same login, machine and application
                                // give identical lines, so each appears once.
                                if(!users.Contains(connectedUser))
                                {
                                    users.Add(connectedUser);
                                }
                            }
                        }
                    }
                }
            }

            return users;
        }

        /// <summary>
        /// Restores the backup over this.Database, replacing the current contents; progress uses
        /// the counts held at the time of the call.
        /// </summary>
        public void RestoreDatabase(string backupFilePath)
        {
            using(SqlConnection connection = this.instanceConnectionInfo.CreateOpenConnection())
            {
                this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, string.Format(CultureInfo.InvariantCulture, "Restoring \"{0}\".", this.Database), this.completedStatements, this.totalStatements));

                SqlCommands.RestoreDatabase(connection, backupFilePath, this.Database, true);
            }
        }

        /// <summary>
        /// Splits a script on the whole word GO, in any case, wherever it appears, not only on its
        /// own line, and drops blank pieces. For example, "CREATE TABLE a(x int)\nGO\n\ngo\nSELECT
        /// 1" gives two statements. A standalone GO inside a comment or string literal also splits.
        /// </summary>
        internal static List<string> GetSqlStatements(string script)
        {
            List<string> statements = new List<string>();

            string[] sqlStatements = Regex.Split(script, @"\bGO\b", RegexOptions.IgnoreCase);
            foreach(string s in sqlStatements)
            {
                if(!string.IsNullOrWhiteSpace(s))
                {
                    statements.Add(s);
                }
            }

            return statements;
        }

        /// <summary>
        /// Opens and disposes its own connection, so callers of the public Upgrade overloads need
        /// not pass one.
        /// </summary>
        private static void PostUpgrade(InstanceConnectionInfo instanceConnectionInfo, string database)
        {
            using(SqlConnection connection = instanceConnectionInfo.CreateOpenConnection())
            {
                SqlDBUpgrader.PostUpgrade(connection, database);
            }
        }

        /// <summary>
        /// A resource qualifies only if it has a .sql extension (in any case), lies under the base
        /// script path, has a base name that doesn't end in "Db" or "Db2", and has a base name that
        /// starts with the kind name or "Common".
        /// </summary>
        private static bool IsMatchingResourceFile(string fullResourceName, string databaseTypeName)
        {
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fullResourceName.Remove(0, BaseResourceScriptPath.Length));

            if(!string.Equals(Path.GetExtension(fullResourceName), ".SQL", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if(fileNameWithoutExtension.EndsWith("Db", StringComparison.OrdinalIgnoreCase) ||
                fileNameWithoutExtension.EndsWith("Db2", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // skip higher (and "previous") version files.
            if(!fullResourceName.StartsWith(BaseResourceScriptPath, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return fileNameWithoutExtension.StartsWith(databaseTypeName, StringComparison.OrdinalIgnoreCase) ||
                        fileNameWithoutExtension.StartsWith("Common", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Picks the scripts whose version v satisfies start &lt; v &lt;= end, plus the Initial
        /// script, which is always included. A null start or end leaves that side open. The
        /// statement counts of the picked scripts are added to totalStatements, not written over
        /// it. For example, with start 26.01.00.00015 and end equal to the Tips entry, every script
        /// above 15 runs, then Final.
        /// </summary>
        private static SortedDictionary<DBVersion, List<string>> GetSqlScripts(EstimatingDBKind type, DBVersion start, DBVersion end, ref ulong totalStatements)
        {
            // check for target version
            end = (end == Tips[type]) ? null : end;

            SortedDictionary<DBVersion, List<string>> scripts = new SortedDictionary<DBVersion, List<string>>();

            foreach(KeyValuePair<DBVersion, List<string>> values in SqlDBUpgrader.GetSqlScript(type))
            {
                DBVersion version = values.Key;
                if(version == new DBVersion(0, 0, 0, 0) ||
                    (start == null || version > start) && (end == null || version <= end))
                {
                    List<string> statemets = values.Value;
                    scripts.Add(version, statemets);

                    totalStatements += Convert.ToUInt64(statemets.Count);
                }
            }

            return scripts;
        }

        /// <summary>
        /// Throws NonupgradableDBException when the kind and version fall in a known non-upgradable
        /// range, unless that check is turned off globally.
        /// </summary>
        private static void VerifyDBUpgradable(string databaseName, EstimatingDBKind databaseType, DBVersion currentVersion)
        {
            if(NonupgradableDBVersionRange.SkipNonupgradeableDBVersionCheck())
            {
                return;
            }

            if(NonupgradableDBVersionRange.IsNonupgradeableDBVersion(databaseType, currentVersion))
            {
                throw new NonupgradableDBException(string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBCreatedByNonReleasedVersionExceptionMsg, databaseName));
            }
        }

        /// <summary>
        /// Wraps reseeding so that a catchable failure is only logged and never fails an upgrade
        /// that has already finished.
        /// </summary>
        private static void MaybeReseedTableIdentities(SqlConnection connection)
        {
            try
            {
                MaybeReseedTableIdentitiesNoCatch(connection);
            }
            catch(Exception error) when(ExceptionHelper.IsCatchableExceptionType(error))
            {
                EventLogger.WriteException(EstimatingEventSource.GeneralEvents, error, "Failed to reseed table identities.");
            }
        }

        /// <summary>
        /// Reseeding is opt-in. ENABLE_RANDOM_TABLE_IDENTITY must be "1" or "true" in any case, and
        /// SkipPossibleIdentitySeeding must be false. The seed comes from
        /// RANDOM_TABLE_IDENTITY_SEED when that parses as an int, otherwise from the tick count.
        /// </summary>
        private static void MaybeReseedTableIdentitiesNoCatch(SqlConnection connection)
        {
            if(SkipPossibleIdentitySeeding)
            {
                return;
            }

            // This reseeding is only for the test scenarios. This relies on previous insert pattern, so it is not really usable otherwise, but some highly-skilled users could possibly benefit from it.
            string randomTableIdentityStringValue = Environment.GetEnvironmentVariable(RandomTableIdentityEnvironmentOptionName);
            // An unset variable gives null, which matches neither test, so nothing is reseeded.
            if(randomTableIdentityStringValue != "1" && string.Compare(randomTableIdentityStringValue, "TRUE", StringComparison.OrdinalIgnoreCase) != 0)
            {
                return;
            }

            int seed = Environment.TickCount;
            if(int.TryParse(Environment.GetEnvironmentVariable(TableIdentitySeedEnvironmentOptionName), out int seedFromEnv))
            {
                seed = seedFromEnv;
            }
            else
            {
                // Log the value in case we ever want to reconstruct the state.
                string message = string.Format(CultureInfo.InvariantCulture, "Used random seed {0} for seeding identities of the [{1}].[{2}] database.", seed, connection.DataSource, connection.Database);
                // Only a seed that is not given through the environment is logged, because a given
                // one is already known.
                EventLogger.WriteInfoMessage(EstimatingEventSource.GeneralEvents, message);
            }

            // A fixed seed gives the same sequence of random offsets.
            Random randomizer = new Random(seed);

            ReseedTableIdentities(connection, randomizer);
        }

        /// <summary>
        /// Returns every identity table whose IDENT_CURRENT is 1, with the column's last_value and
        /// the CLR type of that value. A NULL last_value is read as 1 of type int.
        /// </summary>
        private static IList<Tuple<string, long, Type>> ReadIdentityTablesAndCurrentIdentities(SqlConnection connection)
        {
            const string sql = @"
SELECT 
    QUOTENAME(s.[name]) + N'.' + QUOTENAME(t.[name]) AS [TableName],
    c.[last_value]
FROM
    [sys].[schemas] AS s
INNER JOIN [sys].[tables] AS t ON
    s.[schema_id] = t.[schema_id]
INNER JOIN [sys].[identity_columns] AS c ON
    c.[object_id] = t.[object_id]
WHERE
    IDENT_CURRENT(QUOTENAME(s.[name]) + N'.' + QUOTENAME(t.[name])) = 1;
";

            List<Tuple<string, long, Type>> tuples = new List<Tuple<string, long, System.Type>>();

            using(SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using(SqlDataReader reader = command.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        string identityTableName = reader.GetString(0);
                        long lastValue = 1;
                        Type lastValueType = typeof(int);

                        if(!reader.IsDBNull(1))
                        {
                            object lastIdentityValue = reader.GetValue(1);
                            lastValueType = lastIdentityValue.GetType();
                            // last_value keeps the column's own type: int is widened to long, and
                            // any other type is unboxed as long.
                            lastValue = (lastIdentityValue is int value) ? value : (long)lastIdentityValue;
                        }

                        tuples.Add( Tuple.Create(identityTableName, lastValue, lastValueType));
                    }
                }
            }

            return tuples;
        }

        /// <summary>
        /// Reseeds each table found by ReadIdentityTablesAndCurrentIdentities. The new seed is its
        /// last value plus a random 1 to 9,999 (Next excludes its upper bound), plus int.MaxValue
        /// when the value type is long. For example, an int column with last value 1 and a draw of
        /// 500 is reseeded to 501.
        /// </summary>
        private static void ReseedTableIdentities(SqlConnection connection, Random randomizer)
        {
            IList<Tuple<string, long, Type>> tableAndIdentitiesList = ReadIdentityTablesAndCurrentIdentities(connection);

            const string dbccReseedSql = "DBCC CHECKIDENT(@TableName, RESEED, @Offset);";
            using(SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = dbccReseedSql;
                // The command and both parameters are built once and reused, and only the values
                // change for each table.
                SqlParameter tableNameParameter = command.Parameters.Add("@TableName", SqlDbType.NVarChar, 128);
                SqlParameter offsetParameter = command.Parameters.Add("@Offset", SqlDbType.Int);

                foreach(Tuple<string, long, Type> tableAndIdentity in tableAndIdentitiesList)
                {
                    tableNameParameter.Value = tableAndIdentity.Item1;

                    int extraOffset = (tableAndIdentity.Item3 == typeof(long)) ? int.MaxValue : 0;
                    // An identity of 1 usually means it was just bootstrapped. We will reseed +/- 10,000 from the current identity (or the maximum int32 value).
                    offsetParameter.Value = extraOffset + tableAndIdentity.Item2 + randomizer.Next(1, 10000);

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// True only when the definition of either of the two Security permission procedures
        /// mentions SageDBInquiry. Any other scalar result counts as false.
        /// </summary>
        private static bool UninstallSecurityRequiresSageDBInquiryLogin(IDbConnection connection)
        {
            const string hardCodedSageDBInquerryLoginUsageSql =
@"
IF (EXISTS(
    SELECT
        1
    FROM
        [sys].[sql_modules]
    WHERE
        [definition] LIKE N'%SageDBInquiry%' AND
        (
            [object_id] = OBJECT_ID(N'[Security].[AssignAddressBookDatabasePermmisions]') OR
            [object_id] = OBJECT_ID(N'[Security].[AssignStandardDatabasePermmisions]')
        )))
BEGIN    
    SELECT 1;
END
ELSE
BEGIN
    SELECT 0;
END";

            using(IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = hardCodedSageDBInquerryLoginUsageSql;
                return command.ExecuteScalar() is int result ? result == 1 : false;
            }
        }

        /// <summary>
        /// Checks the server principals for a login named SageDBInquiry; ISNULL turns "not found"
        /// into 0.
        /// </summary>
        private static bool SageDBInquiryLoginExist(IDbConnection connection)
        {
            const string sql = @"
SELECT ISNULL((SELECT 1 FROM [master].[sys].[server_principals] WHERE [name] = N'SageDBInquiry'), 0);";

            using(IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteScalar() is int result ? result == 1 : false;
            }
        }

        /// <summary>
        /// Creates the SageDBInquiry login only when the security procedures reference it and it
        /// doesn't exist yet. Returns true only when this call created the login, so the caller
        /// drops only a login it made itself.
        /// </summary>
        private static bool CreateSageDBInquiryIfNeeded(IDbConnection connection)
        {
            if(!UninstallSecurityRequiresSageDBInquiryLogin(connection))
            {
                return false;
            }

            if(SageDBInquiryLoginExist(connection))
            {
                return false;
            }

            string randomPassword = "U3!P9_l*" + Guid.NewGuid().ToString(); // For security, the password value is not constant! Leading to higher chance password policy will not block its creation.

            // this login is not supposed to be used. The client does *not* store it in sessions, nor passes it anywhere later.
            const string sql = @"CREATE LOGIN [SageDBInquiry] WITH PASSWORD = '{0}', DEFAULT_DATABASE = [master];";
                
            using(IDbCommand command = connection.CreateCommand())
            {
                // The password goes into the command text as a literal; the prefix and the GUID
                // contain no single quote, so the quoted literal stays well-formed.
                command.CommandText = string.Format(CultureInfo.InvariantCulture, sql, randomPassword);
                command.ExecuteNonQuery();
            }

            return true;
        }

        /// <summary>
        /// Drops the login if present. Any catchable failure is swallowed, so cleanup can't undo a
        /// security uninstall that has already succeeded.
        /// </summary>
        private static void DeleteSageDBInquiryLogin(IDbConnection connection)
        {
            const string sql = @"
IF (EXISTS(SELECT 1 FROM [sys].[server_principals] WHERE [name] = N'SageDBInquiry'))
    DROP LOGIN [SageDBInquiry];";

            try
            {
                using(IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
            catch(Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
            {
                // We don't want the errors to bubble up.
            }
        }

        /// <summary>
        /// Handlers run synchronously before the caller goes on.
        /// </summary>
        private void OnProgressChanged(UpgradeProgressChangedEventArgs e)
            => this.ProgressChanged?.Invoke(this, e);

        /// <summary>
        /// Runs the whole upgrade on one connection. It disables security, checks that the version
        /// can be upgraded, then runs each chosen script's statements in version order while
        /// counting progress. Security is re-enabled only if it was on before and no exception
        /// happened. A cancel or an exception leaves it disabled. The reached version is then
        /// checked, and identities may be reseeded. Exceptions are rethrown only when no worker
        /// thread is running this method.
        /// </summary>
        private void Upgrade()
        {
            using(SqlConnection connection = this.instanceConnectionInfo.CreateOpenConnection())
            {
                connection.ChangeDatabase(this.Database);
                // Info messages printed by the scripts drive ConnectionInfoMessage, which adjusts
                // totalStatements and sets duplicateScript while a statement runs.
                connection.InfoMessage += this.ConnectionInfoMessage;
                // With false, server errors raise SqlException instead of arriving as info
                // messages, so a failing statement stops the upgrade.
                connection.FireInfoMessageEventOnUserErrors = false;

                // Holds the version of the script in progress so that the error log can name it.
                string script = string.Empty;
                try
                {
                    EstimatingDBKind databaseType = SqlUtilities.GetDatabaseType(connection);
                    if(databaseType != EstimatingDBKind.Undefined)
                    {
                        // Must run before the scripts. Its result decides whether security is
                        // reinstalled at the end.
                        bool securityInstalled = this.UninstallSecurity(connection);

                        DBVersion databaseVersion = SqlUtilities.GetDatabaseVersion(connection);
                        if(!this.SkipNonupgradableVersionCheck)
                        {
                            VerifyDBUpgradable(this.Database, this.type, databaseVersion);
                        }

                        SortedDictionary<DBVersion, List<string>> sqlScripts = SqlDBUpgrader.GetSqlScripts(this.type, databaseVersion, this.DestinationVersion, ref this.totalStatements);

                        System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();

                        using(SqlCommand command = connection.CreateCommand())
                        {
                            // Use infinity when executing commands.
                            command.CommandTimeout = 0;

                            foreach(KeyValuePair<DBVersion, List<string>> sqlScriptKVP in sqlScripts)
                            {
                                // start a timer to track this script.
                                stopWatch.Start();

                                // Reselects the database before each script, since a USE in an
                                // earlier script would leave the connection pointing somewhere
                                // else.
                                connection.ChangeDatabase(this.Database);

                                if(this.stopRequested)
                                {
                                    throw new UserInitiatedCancelException();
                                }

                                DBVersion version = sqlScriptKVP.Key;
                                script = version.ToString();
                                List<string> statements = sqlScriptKVP.Value;
                                int statementsCount = statements.Count;

                                this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, string.Format(CultureInfo.InvariantCulture, "Starting script: {0}", version), this.completedStatements, this.totalStatements));

                                foreach(string statement in statements)
                                {
                                    if(this.stopRequested)
                                    {
                                        throw new UserInitiatedCancelException();
                                    }

                                    // Scripts use the token $IntegratedAuthentication$, which
                                    // becomes "1" or "0" depending on how this instance connects.
                                    command.CommandText = StringHelper.Replace(statement, "$IntegratedAuthentication$", this.instanceConnectionInfo.IntegratedSecurity ? "1" : "0");
                                    this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, command.CommandText, this.completedStatements, this.totalStatements));

                                    command.ExecuteNonQuery();

                                    // Set by a "duplicateScript:" info message during the
                                    // statement just run. The script's remaining statements are
                                    // skipped, and the database version is set to this script's
                                    // version. statementsCount drops by one after each finished
                                    // statement. For example, in a 10-statement script flagged on
                                    // its 3rd statement, count is 8 by then, so
                                    // completedStatements still rises by 10 in total.
                                    if(this.duplicateScript)
                                    {
                                        this.duplicateScript = false;
                                        this.completedStatements += Convert.ToUInt64(statementsCount);

                                        SqlUtilities.SetDatabaseVersion(connection, version);
                                        break;
                                    }
                                    else
                                    {
                                        this.completedStatements++;
                                        statementsCount--;
                                    }
                                }

                                stopWatch.Stop();
                                long ms = stopWatch.ElapsedMilliseconds;
                                stopWatch.Restart();

                                this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, string.Format(CultureInfo.InvariantCulture, "Completed script: {0}", version), this.completedStatements, this.totalStatements));
                            }
                        }

                        // Reached only when every script ran without an exception.
                        if(securityInstalled)
                        {
                            this.InstallSecurity(connection);
                        }
                    }
                    else
                    {
                        // No exception is raised here. Execution goes on to the version check
                        // below, which can report a second error.
                        this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.Error, "Database was wrong type.", this.completedStatements, this.totalStatements));
                    }
                }
                catch(UserInitiatedCancelException userInitiatedCancelException)
                {
                    // A cancel is reported but not rethrown. Execution continues to the version
                    // check and reseeding, so a cancel before the target is followed by a version
                    // Error event.
                    this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.Canceled, userInitiatedCancelException.Message, this.completedStatements, this.totalStatements));
                }
                catch(Exception exception)
                {
                    // only log error from within the worker thread to avoid logging managed exception provoked by
                    // SqlDBUpgrader.Wait() from the UI thread.
                    if(this.thread != null)
                    {
                        StringBuilder errorMessage = new StringBuilder();
                        errorMessage.AppendLine("Date: " + System.DateTime.Today.ToShortDateString());
                        errorMessage.AppendLine("Time: " + System.DateTime.Now.ToShortTimeString());
                        errorMessage.AppendLine("Where: SqlDBUpgrader.Upgrade()");
                        errorMessage.AppendLine();
                        errorMessage.AppendLine("Message:");
                        errorMessage.AppendLine();
                        errorMessage.AppendLine(string.Format(CultureInfo.CurrentCulture, "The {0} script failed with this error:\n\n{1}", script, exception));

                        EventLogger.WriteException(EstimatingEventSource.GeneralEvents, exception, errorMessage.ToString());
                    }

                    this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.Error, exception.Message, this.completedStatements, this.totalStatements));

                    // let synchronous operations know of the error by rethrowing it. Asynchronous operations are expected to use this.ProgressChanged event handler and watch for UpgradeChangeType.Error event.
                    if((this.thread == null) || (this.thread.ThreadState != ThreadState.Running))
                    {
                        throw;
                    }

                    // Skips the version check and reseeding after a failure on the worker.
                    return;
                }

                // Without an explicit destination, the newest version for the stored kind is the
                // goal.
                DBVersion targetVersion = this.DestinationVersion ?? GetTargetVersion(this.type);
                DBVersion currentVersion = SqlUtilities.GetDatabaseVersion(connection);
                // A database above the target passes. Below it, an Error is always reported, and
                // an exception is thrown only on the synchronous path.
                if(currentVersion < targetVersion)
                {
                    this.OnProgressChanged(new UpgradeProgressChangedEventArgs(UpgradeChangeKind.Error, string.Format(CultureInfo.InvariantCulture, "The database {0} is version {1} but should be version {2}.", this.Database, SqlUtilities.GetDatabaseVersion(connection), targetVersion), this.completedStatements, this.totalStatements));

                    // let synchronous operations know of the error by rethrowing it. Asynchronous operations are expected to use this.ProgressChanged event handler and watch for UpgradeChangeKind.Error event.
                    if((this.thread == null) || (this.thread.ThreadState != ThreadState.Running))
                    {
                        throw new Exception(string.Format(CultureInfo.InvariantCulture, "The database {0} is version {1} but should be version {2}.", this.Database, SqlUtilities.GetDatabaseVersion(connection), targetVersion));
                    }
                }

                // Runs only when no exception escaped, including after a cancel.
                MaybeReseedTableIdentities(connection);
            }
        }

        /// <summary>
        /// Reads the scripts' info-message protocol. "stepIncrement:N" adds N to totalStatements
        /// and "stepDecrement:N" subtracts N; 14 is the length of either prefix, so
        /// "stepIncrement:5" yields 5. "duplicateScript:" flags the running script. "status:" and
        /// any other message are ignored.
        /// </summary>
        private void ConnectionInfoMessage(object sender, SqlInfoMessageEventArgs args)
        {
            // determine kind of event.
            string result = args.Message;
            if(result.StartsWith("stepIncrement:", StringComparison.OrdinalIgnoreCase))
            {
                ulong count = Convert.ToUInt32(result.Substring(14, result.Length - 14), CultureInfo.InvariantCulture);
                this.totalStatements += count;
            }
            else if(result.StartsWith("stepDecrement:", StringComparison.OrdinalIgnoreCase))
            {
                ulong count = Convert.ToUInt32(result.Substring(14, result.Length - 14), CultureInfo.InvariantCulture);
                this.totalStatements -= count;
            }
            else if(result.StartsWith("status:", StringComparison.OrdinalIgnoreCase))
            {
                // ignore.
            }
            else if(result.StartsWith("duplicateScript:", StringComparison.OrdinalIgnoreCase))
            {
                this.duplicateScript = true;
            }
        }

        /// <summary>
        /// Returns false and changes nothing when security is off. Otherwise it disables security,
        /// returns true so that Upgrade reinstalls it later, and keeps a SageDBInquiry login in
        /// place during DisableSecurity when the uninstall procedures reference it. A login created
        /// for this purpose is dropped afterwards.
        /// </summary>
        private bool UninstallSecurity(IDbConnection connection)
        {
            // The cast throws InvalidCastException for any connection that is not a SqlConnection.
            SqlConnection sqlConnection = (SqlConnection)connection;
            if(!SqlUtilities.IsSecurityEnabled(sqlConnection))
            {
                return false;
            }

            UpgradeProgressChangedEventArgs e = new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, "Uninstalling security.", 0, this.totalStatements);
            this.OnProgressChanged(e);

            bool sageDBInquiryLoginCreated = CreateSageDBInquiryIfNeeded(connection);

            SqlUtilities.DisableSecurity(sqlConnection);

            if(sageDBInquiryLoginCreated)
            {
                DeleteSageDBInquiryLogin(connection);
            }

            return true;
        }

        private void InstallSecurity(IDbConnection connection)
        {
            // Reported as complete, with completed set to total, since all scripts have run by
            // this point.
            UpgradeProgressChangedEventArgs e = new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, "Installing security.", this.totalStatements, this.totalStatements);
            this.OnProgressChanged(e);
            SqlUtilities.EnableSecurity(connection as SqlConnection);
        }

        /// <summary>
        /// Truncates the log only under the simple recovery model; it switches the connection to
        /// this.Database first, and that stays selected afterwards.
        /// </summary>
        private void ShrinkLogFilesIfPossible(SqlConnection connection)
        {
            if (SqlCommands.ReadRecoveryModel(connection, this.Database) == SqlDBRecoveryModel.Simple)
            {
                UpgradeProgressChangedEventArgs args = new UpgradeProgressChangedEventArgs(UpgradeChangeKind.InProgress, "Shrinking the log file.", this.totalStatements, this.totalStatements);
                this.OnProgressChanged(args);

                connection.ChangeDatabase(this.Database);
                SqlCommands.TruncateLogFiles(connection, this.Database);
            }
        }

        /// <summary>
        /// Prefix of the manifest resource names of the scripts; its length is cut off to get the
        /// file part.
        /// </summary>
        private const string BaseResourceScriptPath = "DorriVia.Database.Scripts.";
        /// <summary>
        /// Environment variable that turns identity reseeding on when it is "1" or "true".
        /// </summary>
        private const string RandomTableIdentityEnvironmentOptionName = "ENABLE_RANDOM_TABLE_IDENTITY";
        /// <summary>
        /// Environment variable that can hold an int seed, so a reseeding run can be repeated.
        /// </summary>
        private const string TableIdentitySeedEnvironmentOptionName = "RANDOM_TABLE_IDENTITY_SEED";

        /// <summary>
        /// The newest schema version for each kind. GetTargetVersion, the supported-version check
        /// and the final version check all read it, and GetSqlScripts treats a destination equal to
        /// an entry as having no upper bound. A kind missing here, such as Undefined, makes a
        /// lookup throw.
        /// </summary>
        private static readonly Dictionary<EstimatingDBKind, DBVersion> Tips = new Dictionary<EstimatingDBKind, DBVersion>
        {
            { EstimatingDBKind.AddressBook, new DBVersion("26.01.00.00015") },
            { EstimatingDBKind.Estimate, new DBVersion("26.01.00.00034") },
            { EstimatingDBKind.ExternalReport, new DBVersion("26.01.00.00016") },
            { EstimatingDBKind.ReportDesign, new DBVersion("26.01.00.00016") },
            { EstimatingDBKind.Standard, new DBVersion("26.01.00.00017") },
        };

        /// <summary>
        /// The kind given to the constructor; it chooses the scripts and the target version.
        /// </summary>
        private readonly EstimatingDBKind type;
        private readonly InstanceConnectionInfo instanceConnectionInfo;
        /// <summary>
        /// Null unless Start was called; Upgrade uses it to choose between logging and rethrowing.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Advanced once per finished statement, or by the rest of a script when that script is
        /// flagged as a duplicate.
        /// </summary>
        private ulong completedStatements;
        /// <summary>
        /// Set by ConnectionInfoMessage and cleared by the statement loop once that loop has acted
        /// on it.
        /// </summary>
        private bool duplicateScript;
        /// <summary>
        /// Set by Stop and read by the worker before each script and each statement.
        /// </summary>
        private bool stopRequested;
        /// <summary>
        /// Set from the chosen scripts' statement counts and then adjusted by step info messages,
        /// so it can change during a run.
        /// </summary>
        private ulong totalStatements;


    }
}
